/*
 * Test method for dual-channel split-output meters that runs StandingStartMassCollectionAdvanceSeq
 * with HeatMeters test parameters. The configuring constructor keeps the config as a HeatMeters
 * TestMethodCfg, and Execute reads that config's TestParams on every repetition.
 */
using Common;
using Config.Entities;
using System;
using System.Collections.Generic;
using MELSAVIA.Rig.GenericDevices;
using log4net;

namespace MELSAVIA.Rig.TestMethods.StandingStartMassCollectionAdvance.HeatMeters
{
    public class Component : ComponentBase, ITestMethod
    {
        /// <summary>
        /// Null after the parameterless constructor, or when cfg is not a HeatMeters TestMethodCfg,
        /// because the as cast then yields null.
        /// </summary>
        private readonly TestMethodCfg testMethodCfg;
        private static readonly ILog log = LogManager.GetLogger(typeof(Component));

        public override string ToString()
        {
            return String.Format("{0}({1})", ClassName, Cfg.ToString(-1));
        }

        #region ITestMethod

        public bool CanTest(MetersKind meters)
        {
            return (meters == MetersKind.DualChannelSplitOutput);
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
            testMethodCfg = cfg as TestMethodCfg;
            log.Warn(ToString());
        }

        public override void Initialize()
        {
        }

        public IList<Event> Execute(Test test, int repetNr, bool isLastRepetition)
        {
            // Passes false and the config's current TestParams object, so values changed on that
            // object are used from the next repetition on.
            return (new StandingStartMassCollectionAdvanceSeq()).Execute(test, repetNr, isLastRepetition, false, testMethodCfg.TestParams, DebugLevel);
        }

        #endregion
    }
}
