/*
 * Runs the evacuation test as one transition sequence and records the outcome in the batch
 * results. Execute reports activity and start progress through the Bridge, picks the sequence, and
 * brackets the run with wall-clock and state-machine times kept in ProcessData. It then fills in
 * the test result and each meter's result from whether the transition ended in Done, and raises
 * test completed. It always reports final progress and returns a one-element list holding the
 * transition's event.
 */
using System.Collections.Generic;
using System.Linq;
using System;
using MELSAVIA.UiBridge;
using MELSAVIA.Rig.Sequences;
using Config.Entities;
using System.Windows.Forms;
using System.Timers;
using MELSAVIA.Rig.GenericDevices;
using Results.Entities;
using MELSAVIA.Resources;
using log4net;

namespace MELSAVIA.Rig.TestMethods.Evacuation
{
    /// <summary>
    /// Класс для управления ходом работы стенда во время теста "Evacuation"
    /// </summary>
    public class EvacuationSeq : SequenceBase
    {
        private static readonly ILog log = LogManager.GetLogger(typeof(EvacuationSeq));

		public IList<Event> Execute(Test test, int repetitionNr, bool isLastRepetition, Common.DebugMode debugLevel)
        {
            Bridge.OnActivity(this, Strings.Test_in_progress);

            Bridge.OnTestProgress(this, new TestProgressEventArgs(test, repetitionNr, Common.Progress.Started));

            // The evacuation is run as the transition sequence whose name matches the procedure's
            // transition end; if none exists, the result is None and nothing is run.
            Config.Entities.TransitionSequence tSequence = StateMachine.TransitionSequences.FirstOrDefault(x => x.Name == StateMachine.Procedure.TransitionEnd);

            // Two clocks are kept: DateTime values become the result's start and end stamps, while
            // StateMachine.Time values give the test duration.
            ProcessData.TestStartTime = DateTime.Now;
            ProcessData.StartTime = StateMachine.Time;
            Event testResult = tSequence != null
                ? Transition(tSequence, TransitionContext.PurgeEnd)
                : Event.None;

            // Only Done counts as success; any other event, None included, marks the test
            // and every meter as not done and not passed.
            bool testSucceeded = testResult == Event.Done;

            ProcessData.TestEndTime = DateTime.Now;
            ProcessData.EndTime = StateMachine.Time;

            Bridge.OnActivity(this, Strings.Test_completed);

            // The test name depends on name, repeats and repetition number, and the meter lookups
            // below use the same name.
            string testName = Results.Utils.GetTestName(test.Name, test.Repeats, repetitionNr);
            TestRslt testRslt = ProcessData.BatchRslts.GetTestRslt(testName, test.Part);
            // When no result exists for this name and part, nothing is recorded and no completed
            // event is raised, but final progress is still reported.
            if (testRslt != null)
            {
                Results.Utils.GetCounterStates(testRslt, Program.LocalSettings.Counters);
                UpdateTempPressDensAmb(testRslt);
                testRslt.MethodClass = MelsaviaComponents.FindComponent(test.Method).ClassName;
                testRslt.StartTime = ProcessData.TestStartTime;
                testRslt.EndTime = ProcessData.TestEndTime;
                // Clamps the duration to at least 1, so equal start and end times give 1 rather
                // than 0.
                testRslt.TestTime = Math.Max(1, ProcessData.EndTime - ProcessData.StartTime);
                testRslt.TestDone = testSucceeded;
                // Flags are cleared whatever the outcome; only the done and passed values reflect
                // success.
                testRslt.ErrorFlags = 0;
                testRslt.InfoFlags = 0;

                for (int pos = 0; pos < ProcessData.BatchRslts.WMPositionsCount; pos++)
                {
                    Results.Entities.MeterTestRslt mTestRslt = ProcessData.BatchRslts.GetMeterTestRslt(testName, pos, Common.CompoundMeterId.None);
                    IRegReader registerReader = ProcessData.sensPath.RegisterReaders[pos];
                    // Positions without a meter result or without a register reader are skipped
                    // and keep their earlier values.
                    if ((mTestRslt == null) || (registerReader == null))
                        continue;

                    mTestRslt.TestDone = testSucceeded;
                    mTestRslt.Passed = testSucceeded;
                }

                Bridge.OnTestCompleted(this, new TestCompletedEventArgs(testName, testRslt));
            }
            Bridge.OnTestProgress(this, new TestProgressEventArgs(test, repetitionNr, Common.Progress.TestCompleted));
            return new List<Event> { testResult };
        }
    }
}
