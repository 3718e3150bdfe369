/*
 * Runs the flying-start mass collection test for tests without meters. Execute either passes the
 * test to a new FlyingStartMassCollectionSeq with the configured delayed-start flag, or, in any
 * debug mode, creates simulated results and raises the progress and completion notifications
 * itself.
 */
using System;
using System.Collections.Generic;
using Common;
using Config;
using Config.Entities;
using Results;
using MELSAVIA.Rig.Generic;
using MELSAVIA.Rig.GenericDevices;
using MELSAVIA.UiBridge;
using static MELSAVIA.Rig.Sequences.ProcessData;

namespace MELSAVIA.Rig.TestMethods.FlyingStartMassCollection.Single
{
    public class Component : ComponentBase, ITestMethod
    {
        private static readonly log4net.ILog log = log4net.LogManager.GetLogger(typeof(Component));
        private readonly TestMethodCfg testMethodCfg;

        public override string ToString()
        {
            return string.Format("{0}({1})", ClassName, Cfg.ToString(-1));
        }

        public bool CanTest(MetersKind meters)
        {
            return meters == MetersKind.None;
        }

        public bool DoTransitions()
        {
            return true;
        }

        public bool CheckDeviceCaps(Test test, OutputPath devices, out string message)
        {
            return FlyingStartMassCollectionSeq.CheckDeviceCaps(test, devices, out message);
        }

        public Component()
        {
        }

        public Component(IComponentCfg cfg)
            : base(cfg)
        {
            // Stays null when cfg is not a TestMethodCfg; the non-debug Execute path reads
            // TestParams.DelayedStart through it.
            testMethodCfg = cfg as TestMethodCfg;
            log.Warn(ToString());
        }

        public override void Initialize()
        {
        }

        public IList<Event> Execute(Test test, int repetNr, bool isLastRepetition)
        {
            // invoke the corresponding sequence
            if (DebugLevel == DebugMode.None)
            {
                // The two null arguments and DebugLevel go straight to the sequence, and its
                // returned events are passed back unchanged.
                return new FlyingStartMassCollectionSeq().Execute(test, repetNr, isLastRepetition, testMethodCfg.TestParams.DelayedStart, null, null, DebugLevel);
            }
            else
            {
                // In debug mode no sequence runs: simulated results for test.Part are created,
                // progress is reported as Done, and the completion event carries the result found
                // under the per-repetition test name.
                var s = new FlyingStartMassCollectionSeq();
                s.MakeSimulatedTrivial(test, repetNr, test.Part);
                Bridge.OnTestProgress(this, new TestProgressEventArgs(test, repetNr, Progress.Done));
                Bridge.OnTestCompleted(this, new TestCompletedEventArgs(test.Name, BatchRslts.GetTestRslt(Results.Utils.GetTestName(test.Name, test.Repeats, repetNr), test.Part)));
                return new List<Event>() { Event.Done };
            }
        }
    }
}
