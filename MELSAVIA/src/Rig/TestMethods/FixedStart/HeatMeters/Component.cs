/*
 * Heat-meter test method that runs the shared fixed-start sequence with heat-specific parameters.
 * The config constructor keeps the config as a TestMethodCfg so that Execute can pass its
 * TestParams to FixedStartSeq. The parameterless constructor leaves that field null, so Execute
 * needs an instance built with a config. Device checks go to FixedStartSeq unchanged.
 */
using System.Collections.Generic;
using log4net;
using Common;
using Config.Entities;
using MELSAVIA.Rig.Generic;
using MELSAVIA.Rig.GenericDevices;
using GemCard;

namespace MELSAVIA.Rig.TestMethods.FixedStart.HeatMeters
{
    public class Component : ComponentBase, ITestMethod
    {
        private static readonly ILog log = LogManager.GetLogger(typeof(Component));

        readonly TestMethodCfg testMethodCfg;

        public override string ToString()
        {
            return string.Format("{0}({1})", ClassName, Cfg.ToString(-1));
        }

        #region ITestMethod Members

        public bool CanTest(MetersKind meters)
        {
            return meters == MetersKind.Heat;
        }

        public bool DoTransitions()
        {
            return true;
        }

        public bool CheckDeviceCaps(Test test, OutputPath devices, out string message)
        {
            return FixedStartSeq.CheckDeviceCaps(test, devices, out message);
        }

        #endregion

        public Component()
        {
            testMethodCfg = null;
        }

        public Component(IComponentCfg cfg)
            : base(cfg)
        {
            // A config of any other type leaves this null.
            testMethodCfg = cfg as TestMethodCfg;
            log.Warn(ToString());
        }

        public override void Initialize()
        {
        }

        public IList<Event> Execute(Test test, int repetNr, bool isLastRepetition)
        {
            // Builds a new FixedStartSeq for each repetition, so no sequence instance carries over
            // between calls.
            return new FixedStartSeq().Execute(test, repetNr, isLastRepetition, false, testMethodCfg.TestParams, DebugLevel);
        }
    }
}
