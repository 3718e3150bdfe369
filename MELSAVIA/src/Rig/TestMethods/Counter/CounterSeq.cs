/*
 * Counts how often a counter test has run. It increments the persistent count at the given index
 * in local settings and saves the settings at once. It then copies the counts into the batch
 * result for the test and reports the test completed. It always returns Done.
 */
using System.Collections.Generic;
using Common;
using Config.Entities;
using MELSAVIA.Rig.GenericDevices;
using MELSAVIA.Rig.Operations;
using MELSAVIA.UiBridge;
using Results.Entities;
using MELSAVIA.Rig.Sequences;

namespace MELSAVIA.Rig.TestMethods.Counter
{
    /// <summary>
    /// Sequence performs Counter test.
    /// </summary>
    public class CounterSeq : SequenceBase
    {
        /// <summary>
        /// executes the test, is controlled from the main process
        /// </summary>
        public IList<Event> Execute(Test test, int counterIdx0, int repetitionNr, bool isLastRepetition, DebugMode mode)
        {
            // Grows the settings array so counterIdx0 is a valid index, keeping old values. For
            // example, length 2 and index 4 give a new array of length 5: the two old counts
            // followed by three zeros. A null array becomes all zeros.
            if (Program.LocalSettings.Counters == null || Program.LocalSettings.Counters.Length < (counterIdx0 + 1))
            {
                int[] oldCounters = Program.LocalSettings.Counters;
                Program.LocalSettings.Counters = new int[counterIdx0 + 1];
                if (oldCounters != null)
                {
                    for (int i = 0; i < oldCounters.Length; i++)
                        Program.LocalSettings.Counters[i] = oldCounters[i];
                }
            }
            Program.LocalSettings.Counters[counterIdx0]++;

            // save counter immediatly
            Bridge.OnSaveSettings(this, null);

            string testName = Results.Utils.GetTestName(test.Name, test.Repeats, repetitionNr);
            TestRslt testRslt = ProcessData.BatchRslts.GetTestRslt(testName, test.Part);
            Results.Utils.GetCounterStates(testRslt, Program.LocalSettings.Counters);
            // A missing result is not marked, but completion is still reported with the null
            // result.
            if (testRslt != null) testRslt.TestDone = true;
            Bridge.OnTestCompleted(this, new TestCompletedEventArgs(testName, testRslt));



            return new List<Event>() { Event.Done };
        }
#region static
        private static readonly log4net.ILog log = log4net.LogManager.GetLogger(typeof(CounterSeq));
#endregion
    }
}
