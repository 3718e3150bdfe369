/*
 * Component the rig calls for each repetition of a PMax test. It passes the capability check and
 * the execution to PMaxTestSeq, taking the parameters from its TestMethodCfg. With debugging
 * disabled it runs the real sequence. Otherwise it builds a trivial simulated result, reports it,
 * and always returns Done.
 */
using System;
using System.Collections.Generic;
using Config.Entities;
using log4net;
using Results.Entities;
using MELSAVIA.Rig.Generic;
using MELSAVIA.Rig.GenericDevices;
using MELSAVIA.Rig.Operations;
using MELSAVIA.Rig.Sequences;
using MELSAVIA.UiBridge;

namespace MELSAVIA.Rig.TestMethods.PMaxTest
{
    public class TestMethod : ComponentBase, ITestMethod
    {
        static readonly ILog log = LogManager.GetLogger(typeof(MELSAVIA.Rig.TestMethods.PMaxTest.TestMethod));
        readonly TestMethodCfg testMethodCfg;

        public override string ToString()
        {
            return string.Format("{0}({1})", ClassName, Cfg.ToString(-1));
        }

        public TestMethod() : base()
        {
        }

        /// <summary>
        /// testMethodCfg is null when cfg is not a TestMethodCfg, and normal execution reads its
        /// TestParams.
        /// </summary>
        public TestMethod(IComponentCfg cfg) : base(cfg)
        {
            testMethodCfg = cfg as TestMethodCfg;
            log.Warn(ToString());
        }

        public override void Initialize()
        {
        }

        public bool CanTest(Common.MetersKind meters) 
        {
            return true;
        }

        public bool DoTransitions()
        {
            return true;
        }
        
        public bool CheckDeviceCaps(Test test, OutputPath devices, out String message)
        {
            return PMaxTestSeq.CheckDeviceCaps(test, devices, out message);
        }

        public IList<Event> Execute(Test test, int repetNr, bool isLastRepetition)
        {
            // Every debug level other than Disabled takes the simulated path.
            if (DebugLevel == Common.DebugMode.Disabled) {
                //normal execution
                var seq = new PMaxTestSeq();
                return seq.Execute(test, repetNr, isLastRepetition, testMethodCfg.TestParams);
            }
            else {
                //simulated execution
                var seq = new PMaxTestSeq();
                seq.MakeSimulatedTrivial(test, repetNr, test.Part);
                Bridge.OnTestProgress(this, new TestProgressEventArgs(test, 1, Common.Progress.Simulated));
                // The lookup uses the name for repetition 1 of 1 and part 0 whatever repetNr is,
                // while completion is reported under test.Name.
                TestRslt tr = ProcessData.BatchRslts.GetTestRslt(
                    Results.Utils.GetTestName(test.Name, 1, 1), 0);
                Bridge.OnTestCompleted(this, new TestCompletedEventArgs(test.Name, tr));
                return new List<Event> { Event.Done };
            }
        }
    }
}
