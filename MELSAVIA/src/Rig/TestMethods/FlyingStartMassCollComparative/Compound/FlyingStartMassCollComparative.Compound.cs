/*
 * Runs the Compound variant of the test method. It accepts only compound meters and checks device
 * capabilities through FlyingStartMassCollComparativeSeq. It runs each repetition through a new
 * FlyingStartMassCollComparativeSeq. The constructor keeps the config as a TestMethodCfg. Execute
 * passes that config's TestParams in the second of the sequence's three parameter arguments and
 * sets the other two to null.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;
using System.Windows.Forms.VisualStyles;
using System.Xml.Serialization;
using Config;
using Config.Entities;
using log4net;
using Dirichlet.Numerics;
using NHibernate;
using MELSAVIA.Rig.Generic;
using MELSAVIA.Rig.GenericDevices;
using Results;
using SharedDatabase;
using static MELSAVIA.Resources.Strings;
using Common;
using Component = MELSAVIA.Rig.TestMethods.FlyingStartMassCollComparative.Compound.Component;
using Factory = MELSAVIA.Rig.TestMethods.FlyingStartMassCollComparative.Compound.Factory;
using TestMethodCfg = MELSAVIA.Rig.TestMethods.FlyingStartMassCollComparative.Compound.TestMethodCfg;


namespace MELSAVIA.Rig.TestMethods.FlyingStartMassCollComparative.Compound
{
	public class Component : ComponentBase, ITestMethod
	{
		private static readonly ILog log = LogManager.GetLogger(typeof(Component));
		private readonly TestMethodCfg testMethodCfg;

		public override string ToString()
		{
			return String.Format("{0}({1})", ClassName, Cfg.ToString(-1));
		}

		public bool CanTest(MetersKind meters)
		{
			return meters == MetersKind.Compound;
		}


		public bool DoTransitions()
		{
			return true;
		}

		public bool CheckDeviceCaps(Test test, OutputPath devices, out string message)
		{
			return FlyingStartMassCollComparativeSeq.CheckDeviceCaps(test, devices, out message);
		}

		public Component() { }

		public Component(IComponentCfg cfg) : base(cfg)
		{
			// The as cast yields null for any other config type, and the parameterless constructor
			// never sets this field. Execute therefore needs a TestMethodCfg to have been passed
			// here.
			testMethodCfg = cfg as TestMethodCfg;
			log.Warn(ToString());
		}


		public override void Initialize()
		{ }


		public IList<Event> Execute(Test test, int repetNr, bool isLastRepetition)
		{
			// A fresh sequence object is created for every repetition, so nothing carries over
			// between calls through this component.
			return new FlyingStartMassCollComparativeSeq().Execute(
					test,
					repetNr,
					isLastRepetition,
					null,
					testMethodCfg.TestParams,
					null,
					DebugLevel);
		}


	}
}
