/*
 * Reverses the flow direction of water meters between test phases. It first runs the procedure's
 * end transition, then waits in a state until the operator confirms, tells each iPerl head on the
 * sensor path to change direction, and finally runs the start transition. Progress and activity
 * notices go to the UI through Bridge at each stage. The result is Done only when the transitions
 * and the wait finish without a stop or error, and UiCmdStop otherwise.
 */
using System;
using System.Collections.Generic;
using Common;
using MELSAVIA.Rig.TestMethods.iPerlCommunication.iPerlHead;
using MELSAVIA.Rig.Sequences;
using MELSAVIA.Rig.Operations;
using MELSAVIA.Rig.GenericDevices;
using Config.Entities;
using MELSAVIA.UiBridge;

namespace MELSAVIA.Rig.TestMethods.ChangeFlowDirection
{
    /// <summary>
    /// Sequence performs ChangeFlowDirection test.
    /// </summary>
    public class ChangeFlowDirectionSeq : SequenceBase
    {
#region static
        private static readonly log4net.ILog log = log4net.LogManager.GetLogger(typeof(ChangeFlowDirectionSeq));
#endregion

        /// <summary>
        /// executes the test, provides UI steps, is controlled from the main process
        /// 
        /// used contextes:
        /// PurgeBegin: verification of starts, pre-filling, verification of begin flows
        /// PurgeEnd  :  ending purge sequence for skipped tests.
        /// </summary>
        public IList<Event> Execute(Test test, int repetitionNr, bool isLastRepetition, DebugMode mode)
        {
            // Picks the start and end transitions by the names the procedure gives. If several
            // sequences share a name, the last one wins, and a name with no match leaves the
            // variable null.
            TransitionSequence transitionStart = null;
            TransitionSequence transitionEnd = null;
            foreach (TransitionSequence ts in StateMachine.TransitionSequences)
            {
                if (ts.Name == StateMachine.Procedure.TransitionStart) transitionStart = ts;
                if (ts.Name == StateMachine.Procedure.TransitionEnd) transitionEnd = ts;
            }
            IList<Event> stateResult = new List<Event>();
            checkUiOp = new CheckUIOp(true);

            Bridge.OnTestSelected(this, new TestSelectedEventArgs(test, repetitionNr,
                ProcessData.inPath, ProcessData.benchPath, ProcessData.outPath, ProcessData.sensPath,
                ProcessData.heatMetersPath));

            string testName = Results.Utils.GetTestName(test.Name, test.Repeats, repetitionNr);

            ProcessData.TestStartTime = DateTime.Now;
            Bridge.OnTestProgress(this, new TestProgressEventArgs(test, repetitionNr, Progress.up));            // beginning of test
            // transition
            Event eventResult = Transition(transitionEnd, TransitionContext.PurgeEnd);
            switch (eventResult)
            {
                case Event.UiCmdStop: break;
                case Event.Error: break;
                default:
                    Bridge.OnAdjustmentInProgress(this, new AdjustmentInProgressEventArgs(testName));
                    Bridge.OnTestProgress(this, new TestProgressEventArgs(test, repetitionNr, Progress.adjusting));
                    Bridge.OnActivity(this, test.Method);
                    // The state combines the UI check, the bench waiting operation and a message
                    // box the operator must confirm once the meters are turned.
                    State.Create(string.Format("{0}({1}) : Turn the direction of watermeters", test.Method, test.Name))
                        .AddOperation(checkUiOp)
                        .AddOperation(StateMachine.BenchWaitingOp)
                        .AddOperation(new MessageBoxOp("iPerly jsou otočeny"))
                        .EnterState();
                    while (true)
                    {
                        // A result holding none of Error, a stop or OK just waits again, so the
                        // loop ends only on one of those three.
                        stateResult = StateMachine.WaitRunDevsRunOps(false);
                        Bridge.OnTestProgress(this, new TestProgressEventArgs(test, 1, Progress.adjusting)); // element test repeats is updated here don't update
                        // decode stateResult
                        if (stateResult.Contains(Event.Error)) break;
                        if (TestAndLogUiCmdStop(test, stateResult)) break;
                        if (!stateResult.Contains(Event.OK)) continue;

                        // Only register readers that are IperlHead instances are told to change
                        // direction. Other readers are left alone.
                        foreach (IRegReader head in ProcessData.sensPath.RegisterReaders)
                            if (head is IperlHead) (head as IperlHead).ChangeFlowDirection();
                        Bridge.OnTestProgress(this, new TestProgressEventArgs(test, repetitionNr, Progress.forward));
                        // transition
                        eventResult = Transition(transitionStart, TransitionContext.PurgeBegin);
                        switch (eventResult)
                        {
                            case Event.UiCmdStop: break;
                            case Event.Error: break;
                            default: return new List<Event>() { Event.Done };
                        }
                        break;
                    }
                    break;
            }
            // Reached after an Error or a stop at either transition or during the wait, so errors
            // are also returned as UiCmdStop.
            return new List<Event>() { Event.UiCmdStop };
        }

    }
}
