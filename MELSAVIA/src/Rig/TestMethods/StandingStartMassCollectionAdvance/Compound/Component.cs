/*
 * Test method for dual-channel restricted-use meters. It hands device checks and each run to
 * StandingStartMassCollectionAdvanceSeq and keeps no state beyond the configuration held by
 * ComponentBase.
 */
using Common;
using Config.Entities;
using System;
using System.Collections.Generic;
using MELSAVIA.Rig.GenericDevices;
using log4net;

namespace MELSAVIA.Rig.TestMethods.StandingStartMassCollectionAdvance.Compound
{
    public class Component : ComponentBase, ITestMethod {
        private static readonly ILog log = LogManager.GetLogger(typeof(Component));

        public override string ToString()
        {
            return String.Format("{0}({1})", ClassName, Cfg.ToString(-1));
        }

        #region ITestMethod

        public bool CanTest(MetersKind meters)
        {
            // Accepts only MetersKind.DualChannelRestrictedUse; the sibling variants accept
            // DualChannelSplitOutput and Single instead.
            return (meters == MetersKind.DualChannelRestrictedUse);
        }

        public bool DoTransitions()
        {
            return true;
        }

        public bool CheckDeviceCaps(Test test, OutputPath devices, out String message)
        {
            return StandingStartMassCollectionAdvanceSeq.CheckDeviceCaps(test, devices, out message);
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

        public IList<Event> Execute(Test test, int repetNr, bool isLastRepetition
                                  ) 
        {
            // Each repetition runs a fresh sequence. This variant passes true as the fourth
            // argument and no test parameters, where the Single variant passes false and null.
            return (new StandingStartMassCollectionAdvanceSeq()).Execute(test, repetNr, isLastRepetition, true, null, DebugLevel);
        }

        #endregion
    }
}
