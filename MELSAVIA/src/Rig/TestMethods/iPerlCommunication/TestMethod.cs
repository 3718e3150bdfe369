using System.Collections.Generic;
using log4net;
using Common;
using Config.Entities;
using MELSAVIA.Rig.Generic;
using MELSAVIA.Rig.GenericDevices;

namespace MELSAVIA.Rig.TestMethods.iPerlCommunication
{
    /// <summary>
    /// Test method that communicates with the iPerl meters through their heads (configuration,
    /// calibration, Q2 corrections, checks), as the test's activity says. A test may run together
    /// with the purging before it or the evacuation after it (SimultWithPrevious, SimultWithNext);
    /// the main sequence then opens the communication form itself.
    /// </summary>
    public class TestMethod : ComponentBase, ISimultTestMethod
    {
        private static readonly ILog log = LogManager.GetLogger(typeof(TestMethod));

        private readonly TestMethodCfg testMethodCfg;

        public override string ToString()
        {
            return string.Format("{0}({1})", ClassName, Cfg.ToString(-1));
        }

        #region ITestMethod Members

        /// <summary>
        /// iPerls are single water meters.
        /// </summary>
        public bool CanTest(MetersKind meters)
        {
            return meters == MetersKind.Single;
        }

        /// <summary>
        /// Communication needs no flow, so no transitions run around it.
        /// </summary>
        public bool DoTransitions()
        {
            return false;
        }

        public bool CheckDeviceCaps(Test test, OutputPath devices, out string message)
        {
            message = string.Empty;
            return true;
        }

        public IList<Event> Execute(Test test, int repetitionNr, bool isLastRepetition)
        {
            return new iPerlCommunicationSeq().Execute(test, repetitionNr, testMethodCfg, testMethodCfg.TestParams);
        }

        #endregion

        #region ISimultTestMethod Members

        /// <summary>
        /// Read from the parameters of the test last loaded (LoadTestParamsFromDB).
        /// </summary>
        public bool SimultWithPrevious
        {
            get { return testMethodCfg != null && testMethodCfg.TestParams != null && testMethodCfg.TestParams.SimultWithPrevious; }
        }

        public bool SimultWithNext
        {
            get { return testMethodCfg != null && testMethodCfg.TestParams != null && testMethodCfg.TestParams.SimultWithNext; }
        }

        #endregion

        /// <summary>
        /// Dummy instance for the factory's compatibility checks; it has no configuration.
        /// </summary>
        public TestMethod()
        {
        }

        public TestMethod(IComponentCfg cfg)
            : base(cfg)
        {
            testMethodCfg = cfg as TestMethodCfg;
            log.Warn(ToString());
        }

        public override void Initialize()
        {
        }
    }
}
