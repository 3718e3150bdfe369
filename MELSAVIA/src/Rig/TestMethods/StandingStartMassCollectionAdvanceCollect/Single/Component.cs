/*
 * Single-meter collect step that finishes tests whose results are already marked measured. It
 * records the parent procedure it is given and runs a new
 * StandingStartMassCollectionAdvanceCollectSeq with that procedure on each repetition.
 * DefineParentProcess must run before Execute, or null is passed on.
 */
using Common;
using Config;
using Config.Entities;
using System;
using System.Collections.Generic;
using MELSAVIA.Rig.GenericDevices;
using MELSAVIA.Rig.Sequences;
using log4net;

namespace MELSAVIA.Rig.TestMethods.StandingStartMassCollectionAdvanceCollect.Single
{
	public class Component : ComponentBase, ITestMethod, IProcedureCameraCollect
	{
        private static readonly ILog log = LogManager.GetLogger(typeof(Component));
		/// <summary>
		/// Set through IProcedureCameraCollect and handed to each new sequence in Execute.
		/// </summary>
		Procedure parentProcedure;

        #region ToString

        public override string ToString()
        {
            return String.Format("{0}({1})", ClassName, Cfg.ToString(-1));
        }

        #endregion
        #region IProcedureCameraCollect

        public void DefineParentProcess(Procedure parentProcedure)
        {
            this.parentProcedure = parentProcedure;
        }

       #endregion

        #region ITestMethod

        public bool CanTest(MetersKind meters)
        {
            return (meters == MetersKind.Single);
        }
        public bool DoTransitions()
        {
            return (true);
        }

        public bool CheckDeviceCaps(Test test, OutputPath devices, out String message)
        {
            // The collect sequence's check always succeeds with an empty message.
            return StandingStartMassCollectionAdvanceCollectSeq.CheckDeviceCaps(test, devices, out message);
        }

        #endregion

        #region CompoundComponentBase

        public Component()
		{ }

        public Component(Generic.IComponentCfg cfg)
            : base(cfg)
		{ 
            log.Warn(ToString());
		}

        public override void Initialize()
        {
        }

        public IList<Event> Execute(Test test, int repetNr, bool isLastRepetition)
		{
			// A new sequence per repetition carries no state between runs; only parentProcedure
			// carries over.
			StandingStartMassCollectionAdvanceCollectSeq genSeq = new StandingStartMassCollectionAdvanceCollectSeq();
			genSeq.DefineParentProcess(parentProcedure);
			
			return (genSeq.Execute(test, repetNr, isLastRepetition, DebugLevel));
		}

        #endregion
    }
}
