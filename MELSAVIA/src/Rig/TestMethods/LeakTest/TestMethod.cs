/*
 * Runs one repetition of a leak test as a rig component configured by a TestMethodCfg, whose
 * LeakTestParams it passes on. When DebugLevel is Off, Execute hands the work to a new LeakTestSeq
 * and returns its events. Otherwise it fills simulated data through LeakTestSeq, raises progress
 * and completion on the UI bridge itself, and returns Done. Device-capability checks are also left
 * to LeakTestSeq.
 */
using System;
using System.Collections.Generic;
using Common;
using Config.Entities;
using log4net;
using MELSAVIA.Rig.Generic;
using MELSAVIA.Rig.GenericDevices;
using MELSAVIA.UiBridge;
using Results;
using Test = Config.Entities.Test;

namespace MELSAVIA.Rig.TestMethods.LeakTest
{
    public class TestMethod : ComponentBase, ITestMethod
    {
        private readonly TestMethodCfg testMethodCfg;

        public override string ToString()
        {
            return string.Format("{0}({1})", ClassName, Cfg.ToString(-1));
        }

        public Boolean CanTest(MetersKind meters)
        {
            return true;
        }

        public Boolean DoTransitions()
        {
            return true;
        }

        public Boolean CheckDeviceCaps(Config.Entities.Test test, OutputPath devices, out string message)
        {
            return LeakTestSeq.CheckDeviceCaps(test, devices, out message);
        }

        public TestMethod()
        {
        }

        public TestMethod(IComponentCfg cfg)
            : base(cfg)
        {
            // Execute's real-test path reads TestParams through this field, so cfg must be a
            // TestMethodCfg.
            testMethodCfg = cfg as TestMethodCfg;
            log.Warn(ToString()); // WARN log a configuration at SW start
        }

        public override void Initialize()
        {
        }

        public IList<Event> Execute(Test test, Int32 repetNr, Boolean isLastRepetition)
        {
            if (DebugLevel == DebugMode.Off) // real test
            {
                return new LeakTestSeq().Execute(test, repetNr, isLastRepetition, testMethodCfg.TestParams);
            }

            // simulated test
            new LeakTestSeq().MakeSimulatedTrivial(test, repetNr, test.Part);
            Bridge.OnTestProgress(this, new TestProgressEventArgs(test, 1, Progress.Done));
            // The result is looked up with fixed arguments 1, 1 and 0, so it does not change with
            // repetNr or isLastRepetition.
            Bridge.OnTestCompleted(this, new TestCompletedEventArgs(test.Name, Sequences.ProcessData.BatchRslts.GetTestRslt(Results.Utils.GetTestName(test.Name, 1, 1), 0)));
            return new List<Event> { Event.Done };
        }

        private static readonly ILog log = LogManager.GetLogger(typeof(TestMethod));
    }
}
