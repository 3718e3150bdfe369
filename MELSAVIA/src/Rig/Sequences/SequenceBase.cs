/*
 * Supplies the shared steps that bench test sequences are built from: draining a tank, running
 * configured transition sequences, starting the pump and setting the flow, reading sensors,
 * handling the cycle-begin data-entry form, writing a result as a semicolon-separated line, and
 * filling results with simulated values. Valve, timer and measurement steps follow one pattern:
 * State.Create collects operations, EnterState makes the state current, and
 * StateMachine.WaitRunDevsRunOps is called in a loop until its event list shows the wanted event,
 * an error or a stop. checkUiOp goes into most states, and TestAndLogUiCmdStop turns a UiCmdStop
 * event into a logged stop. Static device lists are shared by all sequence instances, while paths,
 * statistics and results are read from and written to ProcessData and its BatchRslts.
 */
using System;
using System.Collections.Generic;
using System.Text;
using log4net;
using MELSAVIA.Boxes;
using MELSAVIA.Rig.ControlBoard;
using MELSAVIA.Rig.ControlBoard.Uni;
using MELSAVIA.Rig.BuiltIn;
using MELSAVIA.Rig.DataEntry;
using MELSAVIA.Rig.GenericDevices;
using MELSAVIA.Rig.Operations;
using MELSAVIA.UiBridge;
using Common;
using Config;
using Config.Entities;
using Results.Entities;
using Results;


namespace MELSAVIA.Rig.Sequences
{
    using Resources = MELSAVIA.Resources.Strings;

    /// <summary>
    /// Derives from ProcessData, so the paths (inPath, benchPath, outPath, heatMetersPath, sensPath
    /// and the next* route), the running statistics, FillState, RefFlow and BatchRslts used below
    /// are reached either unqualified or as ProcessData members. Derived sequences call these
    /// protected helpers; most of them expect StateMachine to hold a current procedure and a main
    /// control board.
    /// </summary>
    public class SequenceBase : ProcessData
    {
        // attributes - protected -------------------------------------------------------

        private static readonly log4net.ILog log = LogManager.GetLogger(typeof(SequenceBase));

        /// <summary>
        /// Used as the timeout for both flow setting operations in SetFlowEtc and for the
        /// overlapped flow setting in Transition. A RegulValveTimeOut event in those waits ends the
        /// wait with an error result.
        /// </summary>
        public const int FlowSettingTimeoutSec = 300; // max. 5 minutes = 300 sec for the flow setting phase
        public const int StableMassMsrmntTimeoutSec = 300; // max. 5 minutes = 300 sec for the stop-time mass measurement phase


        /// <summary>
        /// Static, so every sequence instance works on the same device lists, and a list set up
        /// once is seen by every later sequence.
        /// </summary>
        public static IList<IFlowMeter> FlowMeters;
        /// <summary>
        /// Transition passes this field by ref to Utils.UpdateRegVPositionsFromStr for each step
        /// and then builds positioning operations from it, so whatever that call leaves here is
        /// what the following steps start from.
        /// </summary>
        public static IList<RegValvePosition> RegVPositions;
        /// <summary>
        /// Indexed by the position of each value in a transition step's PumpWithFMPcts list, so the
        /// list order must match that configuration. The stop branch of Transition also switches
        /// every entry off, so the list must not be null there.
        /// </summary>
        public static IList<IPumpFM> PumpsWithFM;
        public static IList<IWaterMeter> WaterMeters;
        public static IList<ICamera> Cameras;
        public static int ReferenceFlowmetersCount = 0;
        public static double[] CalibratedLtrPerRefPulse = null;
        public static double Qrise = 0;
        public static double Qfall = 0;

        /// <summary>
        /// Named log4net loggers, looked up by name so that appenders for process data, all results
        /// and summary results can be set up separately in the log4net configuration.
        /// </summary>
        protected static readonly log4net.ILog processDataLogger = log4net.LogManager.GetLogger("ProcessData");
        protected static readonly log4net.ILog allResults = log4net.LogManager.GetLogger("AllResults");
        protected static readonly log4net.ILog summaryResults = log4net.LogManager.GetLogger("SummaryResults");
        
        /// <summary>
        /// Added, together with processDataLoggingOp, to the reading state in
        /// ReadRegistersTempPressAmbient, and only when realTest is true.
        /// </summary>
        protected IOperation queryEnd1 = null;
        /// <summary>
        /// Put first into most states built below. The stop requests the sequences react to arrive
        /// as UiCmdStop events in the lists that WaitRunDevsRunOps returns.
        /// </summary>
        protected IOperation checkUiOp;
        protected IOperation processDataLoggingOp;
        protected IOperation enduranceDataLoggingOp;
        /// <summary>
        /// Set by OpenCycleBeginForm to the data-entry component named by the current procedure; it
        /// is null before that call or when the found component does not implement IDataEntry.
        /// </summary>
        protected IDataEntry lastDataEntryCmpnt = null;

        /// <summary>
        /// Tells Transition where in the run it is called; the context picks the step title format,
        /// the FillState updates and the extra action after the steps. The two aliases at the end
        /// share the values of AfterTestWithOverlap and AfterTest, so Transition treats them
        /// exactly alike, and a switch cannot list an alias as a separate case.
        /// </summary>
        public enum TransitionContext
        {
            PurgeBegin = 0,
            BeforeTest = 1,
            BetweenTests = 2,
            AfterTest = 3,
            AfterTestWithOverlap = 4,
            PurgeEnd = 5,
            Stop = 6,
            // After a test whose next test starts with a fast-flow transition, the next route is
            // prepared at once, as with the overlap.
            AfterTestFastFlow = AfterTestWithOverlap,
            // After a failed test the bench is brought to its default state, as after any test.
            AfterTestFail = AfterTest,
        }
        
        // methods - protected -------------------------------------------------------

        // Global sequence-related functions -----------------

        protected void OpenValveGrabImage(IControlBoard cBrd, IOperation additionalOperation, IValve triggerValve, IList<Event> e, string stateName)
        {
            // Opens triggerValve in a new state named stateName, together with additionalOperation
            // when one is given, waits until the valves are no longer busy, and then pauses for
            // one second. The diverter state is logged before and after; a board without a
            // diverter skips both log lines.
            IDiverter divrt = cBrd.Devices.Diverter;
            if (divrt != null)
                log.DebugFormat("Diverter state - start Grab Image: {0}, number: {1}", divrt.State ? "-to tank-" : "bypass tank", divrt.DiverterNr);


            // The two branches build the same state and differ only in whether additionalOperation
            // is added to it.
            if (additionalOperation != null)            // par. diverter Set state
            {
                log.Debug("Open Valve GrabImage - with additionalOperation");
                State.Create(stateName)
                    .AddOperation(checkUiOp)
                    .AddOperation(cBrd.SetValvesOp(triggerValve, null))
                    .AddOperation(additionalOperation)
                    .EnterState();
            }
            else
            {
                log.Debug("Open Valve GrabImage - NO additionalOperation");
                State.Create(stateName)
                    .AddOperation(checkUiOp)
                    .AddOperation(cBrd.SetValvesOp(triggerValve, null))
                    .EnterState();
            }

            // Runs device and operation cycles until ValvesBusy is gone from the returned events;
            // an Error event also ends the wait.
            do
            {
                e = StateMachine.WaitRunDevsRunOps(false);
            }
            while (!e.Contains(Event.Error) && e.Contains(Event.ValvesBusy));

            log.Debug("Trigger send, opened valve: " + (triggerValve != null ? triggerValve.Name : null));

            // Holds the sequence thread for 1000 ms after the valve has been set, before the
            // closing diverter log; nothing else runs in this sequence meanwhile.
            System.Threading.Thread.Sleep(1000);

            if (divrt != null)
                log.DebugFormat("Diverter state - after: {0}, diverter number: {1}", divrt.State ? "-to tank-" : "bypass tank", divrt.DiverterNr);
        }

        /// <summary>
        /// Counterpart of OpenValveGrabImage: it first waits two seconds, then closes triggerValve
        /// (passed as the valve to close), adds additionalOperation if given, and waits until the
        /// valves are no longer busy or an error appears. Here the pause comes before the valve
        /// action, whereas the opening helper pauses after it.
        /// </summary>
        protected void CloseValveGrabImage(IControlBoard cBrd, IOperation additionalOperation, IValve triggerValve, IList<Event> e, string stateName)
        {
            IDiverter divrt = cBrd.Devices.Diverter;
            if (divrt != null)
                log.DebugFormat("Diverter state before Grab Image: {0}, number: {1}", divrt.State ? "-to tank-" : "bypass tank", divrt.DiverterNr);


            // Blocks the sequence thread for 2000 ms before the close is issued.
            System.Threading.Thread.Sleep(2000);

            if (additionalOperation != null)            // par. diverter Set state
            {
                log.Debug("Close Valve GrabImage - with additionalOperation");
                State.Create(stateName)
                    .AddOperation(checkUiOp)
                    .AddOperation(cBrd.SetValvesOp(null, triggerValve))
                    .AddOperation(additionalOperation)
                    .EnterState();
            }
            else
            {
                log.Debug("Close Valve GrabImage - NO additionalOperation");
                State.Create(stateName)
                    .AddOperation(checkUiOp)
                    .AddOperation(cBrd.SetValvesOp(null, triggerValve))
                    .EnterState();
            }

            // Same wait as when opening: it ends once ValvesBusy is absent or Error is present.
            do
            {
                e = StateMachine.WaitRunDevsRunOps(false);
            }
            while (!e.Contains(Event.Error) && e.Contains(Event.ValvesBusy));

            log.Debug("Trigger send, closed valve: " + (triggerValve != null ? triggerValve.Name : null));

            if (divrt != null)
                log.DebugFormat("Diverter state - after: {0}, num: {1}", divrt.State ? "-to tank-" : "bypass tank", divrt.DiverterNr);
        }

        /// <summary>
        /// Shows the remaining test time in the activity line. Above 60 seconds the value is split
        /// into minutes and seconds with integer division and remainder: 125 gives 2 min 5 and the
        /// localized seconds word. 60 or less is shown as plain seconds, so 60 gives 60 s rather
        /// than 1 min 0.
        /// </summary>
        protected void ShowRemainingTime(int remainingTime)
        {
            if (remainingTime > 60)
                Bridge.OnActivity(this, string.Format("{0} ... {1} {2} {3} {4}", Resources.Test_in_progress, remainingTime / 60, "min", remainingTime % 60, Resources.sec));
            else
                Bridge.OnActivity(this, string.Format("{0} ... {1} s", Resources.Test_in_progress, remainingTime));
        }

        /// <summary>
        /// Overload with no extra operations; an empty list is passed so the main overload can add
        /// it to each state unchanged.
        /// </summary>
        protected Event DrainTheTank(IScaleOrTank tank)
        {
            return DrainTheTank(tank, new List<IOperation>());
        }

        /// <summary>
        /// Wraps one extra operation in a list so it is added to every drain state; a null
        /// extraOperation is still wrapped as a one-element list.
        /// </summary>
        protected Event DrainTheTank(IScaleOrTank tank, IOperation extraOperation)
        {
            var extraOperations = new List<IOperation>();
            extraOperations.Add(extraOperation);
            return DrainTheTank(tank, extraOperations);
        }

        /// <summary>
        /// Empties tank by opening its drain valve or valves, waiting on a timer, then closing the
        /// valves, and returns Done, UiCmdStop or Error. With one drain valve the full EmptyTimeSec
        /// is used; with DrainValve2 the time is split into two halves, DrainValve2 is opened first
        /// and DrainValve is added for the second half. Every state also carries extraOperations,
        /// so those operations run throughout the drain.
        /// </summary>
        protected Event DrainTheTank(IScaleOrTank tank, IList<IOperation> extraOperations)
        {
            IList<Event> e;
            // Set when a stop arrives during a timed phase; the valves are still closed before
            // UiCmdStop is returned. An error in a timed phase instead returns Error at once,
            // before the closing steps.
            bool aborted = false;
            Bridge.Bench2UI(ButtonsEtc.StopBtnEn);
            // Receives the running timer value from each TimerOp below; it is read only to build
            // the progress text.
            var tmr = new IntBox();

            Bridge.OnActivity(this, Resources.Emptying_tank);

            // A tank without DrainValve2 is drained in a single timed phase.
            if (tank.DrainValve2 == null)
            {
                // single drainage

                State.Create("SequenceBase : Open the drain valve")
                    .AddOperation(checkUiOp)
                    .AddOperation(StateMachine.ControlBoardMain.SetValvesOp(tank.DrainValve, null))
                    .AddOperations(extraOperations)
                    .EnterState();

                // This wait ends on ValvesSet alone.
                do
                {
                    e = StateMachine.WaitRunDevsRunOps(false);
                }
                while (!e.Contains(Event.ValvesSet));

                // The timer runs the full EmptyTimeSec in this single-valve case.
                State.Create("SequenceBase : Draining the tank")
                    .AddOperation(checkUiOp)
                    .AddOperation(new TimerOp(tank.EmptyTimeSec, tmr))
                    .AddOperations(extraOperations)
                    .EnterState();

                // Ends on TimerExpired, on tank.IsEmpty(), on a stop (recorded in aborted) or, by
                // returning Error, on an error. IsEmpty is checked after each cycle, so a tank
                // that reports empty early cuts the wait short.
                do
                {
                    e = StateMachine.WaitRunDevsRunOps(false);

                    if (e.Contains(Event.Error))
                        return Event.Error;

                    if (TestAndLogUiCmdStop(e))
                    {
                        aborted = true;
                        break;
                    }

                    // Progress is shown only for tanks that are not scales; tmr.Val is split into
                    // minutes and seconds, so 95 shows 1 min 35.
                    if (!(tank is IScale))
                        Bridge.OnActivity(this, string.Format("{0} ... {1} {2} {3} {4}",
                                                     Resources.Emptying_tank,
                                                     tmr.Val / 60, "min", tmr.Val % 60, Resources.sec));

                    if (tank.IsEmpty())
                        break;
                }
                while (!e.Contains(Event.TimerExpired));
            }
            else
            {
                // double drainage

                // first valve

                State.Create("SequenceBase : Open the drain valve")
                    .AddOperation(checkUiOp)
                    .AddOperation(StateMachine.ControlBoardMain.SetValvesOp(tank.DrainValve2, null))
                    .AddOperations(extraOperations)
                    .EnterState();

                do
                {
                    e = StateMachine.WaitRunDevsRunOps(false);
                }
                while (!e.Contains(Event.ValvesSet));

                // First half of the emptying time; the timer writes into the same tmr that the
                // second half reuses.
                State.Create("SequenceBase : Draining the tank")
                    .AddOperation(checkUiOp)
                    .AddOperation(new TimerOp(tank.EmptyTimeSec / 2, tmr))
                    .AddOperations(extraOperations)
                    .EnterState();

                // Unlike the single-valve loop, the emptiness check sits in the loop condition
                // here: the loop ends when the tank is empty, the timer expires or a stop is seen,
                // and returns Error on an error.
                do
                {
                    e = StateMachine.WaitRunDevsRunOps(false);

                    if (e.Contains(Event.Error))
                        return Event.Error;

                    if (TestAndLogUiCmdStop(e))
                    {
                        aborted = true;
                        break;
                    }

                    // In the first phase the text adds EmptyTimeSec / 2 to tmr.Val: with
                    // EmptyTimeSec 240 and tmr.Val 100 it shows 220, that is 3 min 40.
                    if (!(tank is IScale))
                        Bridge.OnActivity(this, string.Format("{0} ... {1} {2} {3} {4}",
                                                     Resources.Emptying_tank,
                                                     (tmr.Val + tank.EmptyTimeSec / 2) / 60, "min", (tmr.Val + tank.EmptyTimeSec / 2) % 60, Resources.sec));

                }
                while (!tank.IsEmpty() && !e.Contains(Event.TimerExpired));

                // The second phase is skipped when the tank emptied during the first one. It is
                // also skipped on a stop, so the closing steps below run at once.
                if (!aborted && !tank.IsEmpty())
                {
                    // second valve

                    State.Create("SequenceBase : Open the 2nd drain valve")
                       .AddOperation(checkUiOp)
                       .AddOperation(StateMachine.ControlBoardMain.SetValvesOp(tank.DrainValve, null))
                       .AddOperations(extraOperations)
                       .EnterState();

                    do
                    {
                        e = StateMachine.WaitRunDevsRunOps(false);
                    }
                    while (!e.Contains(Event.ValvesSet));

                    // Second half: DrainValve has been opened while DrainValve2 was not closed in
                    // between, and the timer starts again with EmptyTimeSec / 2, writing into tmr.
                    State.Create("SequenceBase : Draining the tank")
                        .AddOperation(checkUiOp)
                        .AddOperation(new TimerOp(tank.EmptyTimeSec / 2, tmr))
                        .AddOperations(extraOperations)
                        .EnterState();

                    do
                    {
                        e = StateMachine.WaitRunDevsRunOps(false);

                        if (e.Contains(Event.Error))
                            return Event.Error;

                        if (TestAndLogUiCmdStop(e))
                        {
                            aborted = true;
                            break;
                        }

                        // In this phase the plain tmr.Val is displayed, without the half time
                        // added.
                        if (!(tank is IScale))
                            Bridge.OnActivity(this, string.Format("{0} ... {1} {2} {3} {4}",
                                                         Resources.Emptying_tank,
                                                         tmr.Val / 60, "min", tmr.Val % 60, Resources.sec));
                    }
                    while (!tank.IsEmpty() && !e.Contains(Event.TimerExpired));
                }
            }

            // common part after 1 or 2 drains
            State.Create("SequenceBase : Closing the drain valve")
                    .AddOperation(checkUiOp)
                    .AddOperation(StateMachine.ControlBoardMain.SetValvesOp(null, tank.DrainValve))
                    .AddOperations(extraOperations)
                    .EnterState();

            // Closes DrainValve first. From here on an error returns Error and a stop returns
            // UiCmdStop at once, so with two valves a return in this wait skips the state that
            // closes DrainValve2.
            do
            {
                e = StateMachine.WaitRunDevsRunOps(false);

                if (e.Contains(Event.Error))
                    return Event.Error;

                if (TestAndLogUiCmdStop(e))
                    return Event.UiCmdStop;
            }
            while (!e.Contains(Event.ValvesSet));

            // DrainValve2 is closed as a separate state after DrainValve, only for tanks that have
            // it.
            if (tank.DrainValve2 != null)
            {
                State.Create("SequenceBase : Closing the 2nd drain valve")
                        .AddOperation(checkUiOp)
                        .AddOperation(StateMachine.ControlBoardMain.SetValvesOp(null, tank.DrainValve2))
                        .AddOperations(extraOperations)
                        .EnterState();

                do
                {
                    e = StateMachine.WaitRunDevsRunOps(false);

                    if (e.Contains(Event.Error))
                        return Event.Error;

                    if (TestAndLogUiCmdStop(e))
                        return Event.UiCmdStop;
                }
                while (!e.Contains(Event.ValvesSet));
            }

            // A stop seen during the timed phases is reported only after both valves have been
            // closed.
            if (aborted)
                return Event.UiCmdStop;

            return Event.Done;
        }

        /// <summary>
        /// a temporary solution to prepare the second dimension in the progressBar
        /// </summary>
        protected int GetTransitionTimeEst(TransitionSequence transitionSequence)
        {
            // The estimate does not depend on the sequence's steps: 1 without a sequence and 30
            // with one.
            if (transitionSequence == null)
                return 1;
            return 30;
        }

        /// <summary>
        /// Turns configured regulating valve positions into positioning operations. A null list
        /// gives an empty list, and entries with a negative Position are skipped, so no operation
        /// is made for that valve. Coax valves get the position and -1 as the first two arguments;
        /// other valves get Position minus 3 and Position plus 3, so 40 becomes 37 and 43. The last
        /// argument is 60 in both cases.
        /// </summary>
        private List<IOperation> GetRegVPositioningOps(IList<RegValvePosition> regVPositions)
        {
            var ops = new List<IOperation>();

            if (regVPositions == null)
                return ops;

            foreach (var regVp in regVPositions)
            {
                if (regVp.Position >= 0f)
                {
                    if (regVp.RegValve.IsCoax)
                        ops.Add(regVp.RegValve.SetRegValvePositionOp((double)regVp.Position, -1, 60));
                    else
                        ops.Add(regVp.RegValve.SetRegValvePositionOp((double)regVp.Position - 3, (double)regVp.Position + 3, 60));
                }
            }

            return ops;
        }

        /// <summary>
        /// Runs the steps of transitionSequence, or a default action when it is null, and then,
        /// depending on context and flags, stops the pumps, sets the test route, or prepares the
        /// next test's route and flow. Returns Done, Error or UiCmdStop. A failed or stopped step
        /// ends the step loop, and the stop branch below then turns all pumps off. FillState is
        /// marked Unknown when a purge starts and set to Full or LowFillState only when the whole
        /// call succeeds.
        /// </summary>
        protected Event Transition(TransitionSequence transitionSequence, TransitionContext context)
        {
            // These flags are kept instead of early returns inside the step loop: once set they
            // let the release states run, end the step loop, and steer the method into the stop
            // branch and the final result.
            bool aborted = false;
            bool errFlag = false;
            IList<Event> e;

            string titleFormat;
            // The title formats take the sequence name, the 1-based step number and the step
            // count. The default text has no placeholders, so string.Format returns it unchanged.
            // AfterTestWithOverlap shares the test stop title with AfterTest, and Stop uses the
            // same text.
            switch (context)
            {
                case TransitionContext.PurgeBegin: titleFormat = Resources.Purging_i_n; break;
                case TransitionContext.BeforeTest: titleFormat = Resources.Test_start_sequence_i_n; break;
                case TransitionContext.BetweenTests: titleFormat = Resources.Between_tests_sequence_i_n; break;
                case TransitionContext.AfterTestWithOverlap:
                case TransitionContext.AfterTest: titleFormat = Resources.Test_stop_sequence_i_n; break;
                case TransitionContext.PurgeEnd: titleFormat = Resources.Emptying_i_n; break;
                case TransitionContext.Stop: titleFormat = Resources.Test_stop_sequence_i_n; break;
                default: titleFormat = "Transition"; break;
            }

            // A purge that starts from a full bench keeps Full; from any other state FillState
            // becomes Unknown until the purge succeeds, so a failed purge leaves Unknown. PurgeEnd
            // does the same with LowFillState.
            if (context == TransitionContext.PurgeBegin)
                if (FillState != Common.FillState.Full)
                    FillState = Common.FillState.Unknown;
            if (context == TransitionContext.PurgeEnd)
                if (FillState != Common.FillState.LowFillState)
                    FillState = Common.FillState.Unknown;

            // Without a sequence only the after-test contexts, aliases included, do anything here:
            // the inlet FM pump is turned off and the control board's default open and close valve
            // sets are applied, waiting until ValvesSet. A stop during that wait returns UiCmdStop
            // at once. Other contexts go straight to the branches below.
            if (transitionSequence == null)
            {
                if (context == TransitionContext.AfterTest || context == TransitionContext.AfterTestWithOverlap)
                {
                    log.WarnFormat("Transition(null, context={0}), turning FM pump off and setting valves to defaults", context);

                    // Only an inlet pump of type IPumpFM is switched off here; any other inlet
                    // device is not touched in this step.
                    if (inPath.Pump is IPumpFM)
                        (inPath.Pump as IPumpFM).TurnOff();

                    State.Create("SequenceBase : Transition : TestEnd - Default action")
                        .AddOperation(checkUiOp)
                        .AddOperation(StateMachine.ControlBoardMain.SetValvesOp(StateMachine.DefaultValvesOpen, StateMachine.DefaultValvesClose))
                        .EnterState();

                    do
                    {
                        e = StateMachine.WaitRunDevsRunOps(false);

                        if (TestAndLogUiCmdStop(e))
                            return Event.UiCmdStop;
                    }
                    while (!e.Contains(Event.ValvesSet));
                }
            }
            else
            {
                // Collects the global transition steps whose sequence Id matches, in the order
                // they appear in StateMachine.TransitionSteps. A null global list gives no steps,
                // and the sequence then only logs its name with 0 steps.
                IList<TransitionStep> ssQuoted = new List<TransitionStep>();
                if (StateMachine.TransitionSteps != null)
                    foreach (var p in StateMachine.TransitionSteps)
                        if (p.TransitionSequence != null && p.TransitionSequence.Id == transitionSequence.Id)
                            ssQuoted.Add(p);
                int ssCount = ssQuoted.Count;

                log.WarnFormat("Transition(sequence={0} ({1} steps), context={2})", transitionSequence.Name, ssCount, context);

                foreach (var step in ssQuoted)
                {
                    // For a step with ItemNr 0 in a three-step sequence the format receives 1 and
                    // 3.
                    var stepTitle = string.Format(titleFormat, transitionSequence.Name, step.ItemNr + 1, ssCount);

                    Bridge.OnActivity(this, stepTitle);
                    Bridge.OnMessage(this, step.Message);
                    log.InfoFormat("{0} {1}", stepTitle, step.Message);

                    // One valve operation per step, built from the step's open and close lists and
                    // put into every state of this step.
                    var valveSetOp = StateMachine.ControlBoardMain.SetValvesOp(Utils.ValvesOpen(step), Utils.ValvesClose(step));

                    // An end condition other than None must have the form name~value: the name is
                    // looked up as a component implementing ISequenceCondition and value must
                    // parse as an int, so name~5 gives that component's ConditionOp(5). Any other
                    // form leaves conditionOp null, and the hold below then ends on the timer or a
                    // Next event.
                    IOperation conditionOp = null;
                    if (step.EndCondition != "None")
                    {
                        var p = step.EndCondition.Split('~');
                        if (p.Length == 2)
                        {
                            var sc = MelsaviaComponents.FindComponent(p[0]) as ISequenceCondition;
                            int cv;
                            if (sc != null && int.TryParse(p[1], out cv))
                                conditionOp = sc.ConditionOp(cv);
                        }
                    }

                    log.DebugFormat("step.PumpWithFMPcts = {0}", step.PumpWithFMPcts);
                    float[] pcts = Utils.GetPumpWithFMPcts(step.PumpWithFMPcts);

                    // Each percentage drives the pump with the same index in PumpsWithFM: above 0
                    // it is turned on at that power, exactly 0 turns it off, and a negative value
                    // leaves the pump as it is. A list 50, 0, -1 turns pump 0 on at 50, pump 1 off
                    // and skips pump 2. PumpsWithFM needs at least as many entries as the list.
                    for (int i = 0; i < pcts.Length; i++)
                    {
                        var pct = pcts[i];
                        if (pct > 0f)
                            PumpsWithFM[i].TurnOn(pct);
                        else if (pct == 0f)
                            PumpsWithFM[i].TurnOff();
                    }

                    // The shared RegVPositions are updated from the step's regulating valve text
                    // before the positioning operations are built from them.
                    Utils.UpdateRegVPositionsFromStr(ref RegVPositions, step.RegulValvesPct);
                    var regVPosOps = GetRegVPositioningOps(RegVPositions);

                    // Step duration minus one second per positioning operation, plus 2, never
                    // below 2: Duration 10 with 3 operations gives 9, and Duration 0 with 3
                    // operations gives 2.
                    int valveOpeningTimeSec = Math.Max(2, step.Duration - regVPosOps.Count + 2); // let all the valves end their positioning jobs

                    // j ends as the index of the last positioning operation brought in, or -1 when
                    // there are none, and bounds both the hold state and the release states. It is
                    // set before EnterState, so it also covers an operation whose start cycle
                    // failed.
                    int j = -1;
                    // Positioning operations are brought in one at a time: with operations A, B
                    // and C the start states hold A, then A and B, then A, B and C, each for a
                    // single WaitRunDevsRunOps call. An error, a RegulValveTimeOut or a stop
                    // breaks out of this loop.
                    for (int i = 0; i < regVPosOps.Count; i++)
                    {
                        log.DebugFormat("SequenceBase.Transition() : Step {0} start, opening={1}, closing={2}",
                                step.ItemNr + 1, step.ValvesOpen, step.ValvesClose);
                        var sB = State.Create(string.Format("SequenceBase.Transition() : Step {0} start, opening={1}, closing={2}",
                                step.ItemNr + 1, step.ValvesOpen, step.ValvesClose))
                            .AddOperation(checkUiOp)
                            .AddOperation(conditionOp)
                            .AddOperation(valveSetOp);

                        for (int k = 0; k <= i; k++)
                            sB.AddOperation(regVPosOps[k]);

                        j = i;

                        sB.EnterState();

                        e = StateMachine.WaitRunDevsRunOps(false);

                        if (e.Contains(Event.Error) || e.Contains(Event.RegulValveTimeOut))
                        {
                            errFlag = true;
                            break;
                        }

                        if (TestAndLogUiCmdStop(e))
                        {
                            aborted = true;
                            break;
                        }
                    }

                    // Runs only if starting succeeded: all positioning operations, the valve
                    // settings, the optional end condition and a timer of valveOpeningTimeSec run
                    // together in one state.
                    if (!aborted && !errFlag)
                    {
                        log.DebugFormat("SequenceBase.Transition() : Step {0} delay {1}s, opening={2}, closing={3}",
                                step.ItemNr + 1, valveOpeningTimeSec, step.ValvesOpen, step.ValvesClose);
                        var sB = State.Create(string.Format("SequenceBase.Transition() : Step {0} delay {1}s, opening={2}, closing={3}",
                                step.ItemNr + 1, valveOpeningTimeSec, step.ValvesOpen, step.ValvesClose))
                        .AddOperation(checkUiOp)
                        .AddOperation(conditionOp)
                        .AddOperation(valveSetOp)
                        .AddOperation(new TimerOp(valveOpeningTimeSec));

                        for (int k = 0; k <= j; k++)
                            sB.AddOperation(regVPosOps[k]);

                        sB.EnterState();

                        // cond latches true once ConditionMet has been seen in any cycle, so the
                        // condition need not still hold when the valves finish.
                        bool cond = false;
                        do
                        {
                            e = StateMachine.WaitRunDevsRunOps(false);

                            if (e.Contains(Event.Error) || e.Contains(Event.RegulValveTimeOut))
                            {
                                errFlag = true;
                                break;
                            }

                            if (TestAndLogUiCmdStop(e))
                            {
                                aborted = true;
                                break;
                            }

                            if (e.Contains(Event.ConditionMet))
                                cond = true;
                        }
                        // The hold continues while valves are busy; once they are not, it also
                        // continues while the timer runs, unless the end condition has been met or
                        // a Next event arrives. A met condition can end the step early, but not
                        // before ValvesBusy clears.
                        while ((e.Contains(Event.ValvesBusy)) ||
                                (!cond && e.Contains(Event.TimerBusy) &&
                                !e.Contains(Event.Next)));
                    }

                    // Releases positioning operations from the front, one per state: with A, B and
                    // C this gives B and C, then C alone. It also runs after an error or stop in
                    // the start or hold phase; its own errors and stops only set the flags and do
                    // not cut it short.
                    for (int i = 1; i <= j; i++)
                    {
                        log.DebugFormat("SequenceBase.Transition() : Step {0} stop, opening={1}, closing={2}",
                                step.ItemNr + 1, step.ValvesOpen, step.ValvesClose);

                        var sB = State.Create(string.Format("SequenceBase.Transition() : Step {0} stop, opening={1}, closing={2}",
                                step.ItemNr + 1, step.ValvesOpen, step.ValvesClose))
                            .AddOperation(checkUiOp)
                            .AddOperation(conditionOp)
                            .AddOperation(valveSetOp);

                        for (int k = i; k <= j; k++)
                            sB.AddOperation(regVPosOps[k]);

                        sB.EnterState();

                        e = StateMachine.WaitRunDevsRunOps(false);

                        if (e.Contains(Event.Error) || e.Contains(Event.RegulValveTimeOut))
                            errFlag = true;

                        if (TestAndLogUiCmdStop(e))
                            aborted = true;
                    }

                    // A failed or stopped step ends the sequence, and the remaining steps are
                    // skipped.
                    if (errFlag | aborted)
                        break;
                }

                // Clears the step message in the UI once the steps are done or broken off.
                Bridge.OnMessage(this, string.Empty);
            }


            // Entered for the Stop context and after any failed or stopped step. Every pump in
            // PumpsWithFM is switched off, then the inlet path's pump is sent as a valve to close
            // and the method waits for ValvesSet; an error in that wait returns Error. The flags
            // are then turned into Error or UiCmdStop below.
            if (context == TransitionContext.Stop | errFlag | aborted)    // stop the system - turn off the circulators, close the shutt-off valve - we do not want 
            {                                // any spilled water in the workplace
                log.ErrorFormat("Transition({0}, context={1}) errorFlag={2} stopFlag={3} ... stoppng all pumps off",
                                transitionSequence != null ? transitionSequence.Name : "null", context, errFlag, aborted);

                foreach (var pump in PumpsWithFM)
                    pump.TurnOff();

                if (inPath != null)
                {
                    State.Create("SequenceBase.Transition() : Test stopped -> Stopping the pump")
                        .AddOperation(checkUiOp)
                        .AddOperation(StateMachine.ControlBoardMain.SetValvesOp(null, inPath.Pump))
                        .EnterState();

                    do
                    {
                        e = StateMachine.WaitRunDevsRunOps(false);

                        if (e.Contains(Event.Error))
                            return Event.Error;
                    }
                    while (!e.Contains(Event.ValvesSet));
                }
            }

            else if (context == TransitionContext.BeforeTest && inPath != null && benchPath != null && outPath != null)
            {
                // Before a test the route is the merge of the inlet, bench and outlet path valve
                // lists, while regulating valve positions come only from the inlet and outlet
                // paths. This runs only when all three paths are set; otherwise nothing is done
                // here and Done is returned.
                log.WarnFormat("Transition(any, context={0}), setting the required route before a test", context);

                var rvPosOps = GetRegVPositioningOps(inPath.RegVPositions);
                rvPosOps.AddRange(GetRegVPositioningOps(outPath.RegVPositions));

                // PerformSteps stages the positioning operations the same way as a transition
                // step, without an end condition or a timer; an error or stop there is returned
                // unchanged.
                Event res = PerformSteps(ValveBase.Merge(inPath.ValvesOpen, benchPath.ValvesOpen, outPath.ValvesOpen),
                                    ValveBase.Merge(inPath.ValvesClose, benchPath.ValvesClose, outPath.ValvesClose),
                                    rvPosOps,
                                    "SequenceBase : Transition : TestStart - Default action");

                if (res == Event.Error || res == Event.UiCmdStop)
                    return res;
            }

            else if (context == TransitionContext.AfterTestWithOverlap && nextInPath != null && nextBenchPath != null && nextOutPath != null)
            {
                // With a next route already chosen, the next test's route is set now, followed by
                // its filter and PID settings, its pump power and its flow. The flow wait ends on
                // Busy or FlowReached, so the method can return while the set-and-measure
                // operation still reports Busy.
                log.WarnFormat("Transition(., context={0}), overlapped action (next flow regulation)", context);

                var rvPosOps = GetRegVPositioningOps(nextInPath.RegVPositions);
                rvPosOps.AddRange(GetRegVPositioningOps(nextOutPath.RegVPositions));

                Event res = PerformSteps(ValveBase.Merge(nextInPath.ValvesOpen, nextBenchPath.ValvesOpen, nextOutPath.ValvesOpen),
                                    ValveBase.Merge(nextInPath.ValvesClose, nextBenchPath.ValvesClose, nextOutPath.ValvesClose),
                                    rvPosOps,
                                    "SequenceBase : AfterTestWithOverlap : Default action");

                if (res == Event.Error || res == Event.UiCmdStop)
                    return res;

                // Only a UniCB board gets these settings: eight zero filter values, nextPidCoef,
                // and 1 for short pulses when nextShortPulses is non-zero, else 0.
                if (StateMachine.ControlBoardMain is UniCB)
                {
                    int[] filters = new int[8];
                    (StateMachine.ControlBoardMain as UniCB).SetFiltersPidShortPulses(filters, nextPidCoef, (nextShortPulses != 0 ? 1 : 0));
                }

                if (nextInPath.Pump is IPumpFM)
                    (nextInPath.Pump as IPumpFM).TurnOn(nextPumpPower);

                Bridge.OnActivity(this, Resources.Setting_the_flow);

                State.Create(string.Format("SequenceBase : AfterTestWithOverlap - Setting the flow to {0} - {1} m3/h", nextQfrom, nextQto))
                        .AddOperation(checkUiOp)
                        .AddOperation(nextOutPath.RegValve.SetFlowAndMeasureOp(nextOutPath.FlowMeter, nextQfrom, nextQto, RefFlow, FlowSettingTimeoutSec, 0f))
                        .EnterState();

                // Here OpArgumentError is returned as Error, and a regulating valve timeout shows
                // the flow adjustment error and returns UiCmdStop; SetFlowEtc returns
                // RecoverableError for the same timeout.
                do
                {
                    e = StateMachine.WaitRunDevsRunOps(false);

                    if (e.Contains(Event.OpArgumentError))
                        return Event.Error;

                    if (TestAndLogUiCmdStop(e))
                        return Event.UiCmdStop;

                    if (e.Contains(Event.RegulValveTimeOut))
                    {
                        Bridge.OnError(this, Resources.Flow_adjustment_failed);
                        return Event.UiCmdStop;
                    }
                }
                while (!e.Contains(Event.Busy) && !e.Contains(Event.FlowReached));
            }

            // An error outranks a stop in the result, and only a call that gets past both checks
            // updates FillState.
            if (errFlag)
                return Event.Error;

            if (aborted)
                return Event.UiCmdStop;

            if (context == TransitionContext.PurgeBegin)
                FillState = Common.FillState.Full;
            if (context == TransitionContext.PurgeEnd)
                FillState = Common.FillState.LowFillState;

            return Event.Done;
        }

        /// <summary>
        /// Sets valvesToOpen and valvesToClose together with the given positioning operations,
        /// using the same staged start, hold and release as a transition step, and returns Done,
        /// UiCmdStop or Error. Unlike Transition, a stop outranks an error in the result. With no
        /// positioning operations j stays -1, so only the hold state runs, with the valve operation
        /// alone.
        /// </summary>
        private
        Event PerformSteps(IList<IValve> valvesToOpen, IList<IValve> valvesToClose, IList<IOperation> rvPosOps, string stateTitle)
        {
            bool aborted = false;
            bool errFlag = false;
            IList<Event> e;
            var valveSetOp = StateMachine.ControlBoardMain.SetValvesOp(valvesToOpen, valvesToClose);

            // j tracks the last operation brought in, as in Transition, and is set before
            // EnterState so a failed start is still released below.
            int j = -1;
            for (int i = 0; i < rvPosOps.Count; i++)
            {
                var sB = State.Create(stateTitle)
                    .AddOperation(checkUiOp)
                    .AddOperation(valveSetOp);

                for (int k = 0; k <= i; k++)
                    sB.AddOperation(rvPosOps[k]);

                j = i;

                sB.EnterState();

                e = StateMachine.WaitRunDevsRunOps(false);

                if (e.Contains(Event.Error) || e.Contains(Event.RegulValveTimeOut))
                {
                    errFlag = true;
                    break;
                }

                if (TestAndLogUiCmdStop(e))
                {
                    aborted = true;
                    break;
                }
            }

            // The hold state contains every operation brought in so far; it is skipped after an
            // error or stop during the start.
            if (!aborted && !errFlag)
            {
                var sB = State.Create(stateTitle)
                    .AddOperation(checkUiOp)
                    .AddOperation(valveSetOp);

                for (int k = 0; k <= j; k++)
                    sB.AddOperation(rvPosOps[k]);

                sB.EnterState();

                // The hold ends once ValvesBusy is absent or a Next event arrives; there is no
                // timer here, so besides an error or stop these are the only exits.
                do
                {
                    e = StateMachine.WaitRunDevsRunOps(false);

                    if (e.Contains(Event.Error) || e.Contains(Event.RegulValveTimeOut))
                    {
                        errFlag = true;
                        break;
                    }

                    if (TestAndLogUiCmdStop(e))
                    {
                        aborted = true;
                        break;
                    }

                }
                while ((e.Contains(Event.ValvesBusy)) && !e.Contains(Event.Next));
            }

            // Releases operations from the front as in Transition: with A, B and C this gives B
            // and C, then C alone. Errors and stops here only set the flags.
            for (int i = 1; i <= j; i++)
            {
                var sB = State.Create(stateTitle)
                    .AddOperation(checkUiOp)
                    .AddOperation(valveSetOp);

                for (int k = i; k <= j; k++)
                    sB.AddOperation(rvPosOps[k]);

                sB.EnterState();

                e = StateMachine.WaitRunDevsRunOps(false);

                if (e.Contains(Event.Error) || e.Contains(Event.RegulValveTimeOut))
                    errFlag = true;

                if (TestAndLogUiCmdStop(e))
                    aborted = true;
            }

            if (aborted)
                return Event.UiCmdStop;

            if (errFlag)
                return Event.Error;

            return Event.Done;
        }

        /// <summary>
        /// Looks up the data-entry component named by the current procedure and, when it offers a
        /// cycle-begin form, shows it through a permanent operation and runs one wait cycle.
        /// Returns false only when that cycle brings a stop; a component without such a form
        /// returns true without entering a state. The component found is kept in
        /// lastDataEntryCmpnt.
        /// </summary>
        protected bool OpenCycleBeginForm()
        {
            lastDataEntryCmpnt = MelsaviaComponents.FindComponent(StateMachine.Procedure.DataEntry) as IDataEntry; // DataEntry fo this cycle

            if (lastDataEntryCmpnt is IHasCycleBeginForm)
            {
                Bridge.OnActivity(this, Resources.Enter_water_meter_data);

                // The form operation is added as permanent; WaitBeginFormClosed and CloseBeginForm
                // call RemovePermanentOperation to take it away again.
                State.Create("MainSeq : Enter begin data")
                    .AddPermanentOperation((lastDataEntryCmpnt as IHasCycleBeginForm).ShowCycleBeginFormOp())
                    .AddOperation(checkUiOp)
                    .EnterState();

                if (TestAndLogUiCmdStop(StateMachine.WaitRunDevsRunOps(false)))
                    return false;
            }

            return true;
        }

        /// <summary>
        /// Waits until the operator closes the modeless begin form, then removes the permanent form
        /// operation, returning Stop if a stop was seen in either wait and Continue otherwise. The
        /// wait is skipped when the last events do not report ModelessFormIsOpen, but the removal
        /// state still runs. Procedures whose data entry has no cycle-begin form return Continue at
        /// once.
        /// </summary>
        protected UIFlowControl WaitBeginFormClosed()
        {
            var dtEntry = MelsaviaComponents.FindComponent(StateMachine.Procedure.DataEntry) as IDataEntry;
            bool sFlag = false;

            if (dtEntry is IHasCycleBeginForm)
            {
                IList<Event> e;

                // Only a form still reported open in State.LastEvents is waited for; the wait then
                // ends on ModelessFormClosed or a stop.
                if (State.LastEvents.Contains(Event.ModelessFormIsOpen))
                {
                    State.Create("MainSeq : Wait until the entry form is closed")
                        .AddOperation(checkUiOp)
                        .EnterState();

                    do
                    {
                        e = StateMachine.WaitRunDevsRunOps(false);

                        if (TestAndLogUiCmdStop(e))
                        {
                            sFlag = true;
                            break;
                        }
                    }
                    while (!e.Contains(Event.ModelessFormClosed));
                }

                // whether closed or STOP pressed (has to be executed yet) - it removes the permanent operation
                State.Create("MainSeq : Stopping modeless form")
                        .AddOperation(checkUiOp)
                        .RemovePermanentOperation(dtEntry as IOperation)
                        .EnterState();

                // One cycle runs the removal state; a stop seen in it also gives Stop.
                e = StateMachine.WaitRunDevsRunOps(false);

                if (TestAndLogUiCmdStop(e))
                    sFlag = true;
            }

            if (!sFlag)
                return UIFlowControl.Continue;

            return UIFlowControl.Stop;
        }

        /// <summary>
        /// Removes the begin form's permanent operation, doing nothing when there is no procedure
        /// or no data entry name. It acts only when the last events report the modeless form as
        /// open or closed, then repeats cycles while the form is still reported open. No checkUiOp
        /// is added here and stops are not tested.
        /// </summary>
        protected void CloseBeginForm()
        {
            if (StateMachine.Procedure == null || StateMachine.Procedure.DataEntry == null)
                return;

            var dtEntry = MelsaviaComponents.FindComponent(StateMachine.Procedure.DataEntry) as IDataEntry;

            if (dtEntry is IHasCycleBeginForm)
            {
                IList<Event> e;

                if (State.LastEvents.Contains(Event.ModelessFormIsOpen) || State.LastEvents.Contains(Event.ModelessFormClosed))
                {
                    State.Create("MainSeq : Stopping modeless form")
                            .RemovePermanentOperation(dtEntry as IOperation)
                            .EnterState();

                    do
                    {
                        e = StateMachine.WaitRunDevsRunOps(false);
                    }
                    while (e.Contains(Event.ModelessFormIsOpen));
                }
            }
        }

        /// <summary>
        /// Starts the test flow in stages: pump on, optional wait, optional stop backflow valve,
        /// optional wait, then flow setting. Returns Done when the flow is reached, when the
        /// doNotWait operation reports Busy, or on Next; UiCmdStop on a stop; Error if setting the
        /// pump or backflow valve fails; OpArgumentError for rejected flow arguments; and
        /// RecoverableError, after showing the flow adjustment error, on a regulating valve
        /// timeout. extraOperations are added to every state.
        /// </summary>
        protected Event SetFlowEtc(Test test, IFlowMeter flowMeter, IRegValve regulValve, IValve pump, IValve stopBFValve, IList<IOperation> extraOperations, bool doNotWait)
        { 
            IList<Event> e;
            Event result = Event.Done;

            // FM pumps get the test's PumpPower before the pump valve is set; a null pump puts no
            // valve operation into the state, only checkUiOp and the extras.
            if (pump is IPumpFM)
                (pump as IPumpFM).TurnOn(test.PumpPower);

            State.Create(string.Format("{0}({1}) : Starting the pump", test.Method, test.Name))
                .AddOperation(checkUiOp)
                .AddOperations(extraOperations)
                .AddOperation(pump != null ? StateMachine.ControlBoardMain.SetValvesOp(pump, null) : null)
                .EnterState();

            // Stop is checked before Error in each cycle, so a cycle carrying both returns
            // UiCmdStop.
            do
            {
                e = StateMachine.WaitRunDevsRunOps(false);

                if (TestAndLogUiCmdStop(e))
                    return Event.UiCmdStop;

                if (e.Contains(Event.Error))
                    return Event.Error;
            }
            while (e.Contains(Event.ValvesBusy));


            // ---- Waiting after the pump started, before opening stop backflow valve

            if (test.TimePump2StartV > 0)
            {
                // Runs a timer of TimePump2StartV only when it is positive; this wait ends on
                // TimerExpired or a stop.
                State.Create(string.Format("{0}({1}) : Waiting after the pump started", test.Method, test.Name))
                    .AddOperation(checkUiOp)
                    .AddOperation(new TimerOp(test.TimePump2StartV))
                    .AddOperations(extraOperations)
                    .EnterState();

                do
                {
                    e = StateMachine.WaitRunDevsRunOps(false);

                    if (TestAndLogUiCmdStop(e))
                        return Event.UiCmdStop;
                }
                while (!e.Contains(Event.TimerExpired));
            }

            // The stop backflow valve is opened only when one is given, after the pump and any
            // pause, and the wait ends on ValvesSet, a stop or an error.
            if (stopBFValve != null)
            {
                State.Create(string.Format("{0}({1}) : Opening the stop backflow valve", test.Method, test.Name))
                    .AddOperation(checkUiOp)
                    .AddOperation(StateMachine.ControlBoardMain.SetValvesOp(stopBFValve, null))
                    .AddOperations(extraOperations)
                    .EnterState();

                do
                {
                    e = StateMachine.WaitRunDevsRunOps(false);

                    if (TestAndLogUiCmdStop(e))
                        return Event.UiCmdStop;

                    if (e.Contains(Event.Error))
                        return Event.Error;
                }
                while (!e.Contains(Event.ValvesSet));
            }

            // ---- Waiting before the flow setting

            if (test.TimeBeforeFlow > 0)
            {
                // A second optional pause of TimeBeforeFlow before flow setting starts; like the
                // first, it ends on TimerExpired or a stop.
                State.Create(string.Format("{0}({1}) : Waiting before flow setting process starts", test.Method, test.Name))
                    .AddOperation(checkUiOp)
                    .AddOperation(new TimerOp(test.TimeBeforeFlow))
                    .AddOperations(extraOperations)
                    .EnterState();

                do
                {
                    e = StateMachine.WaitRunDevsRunOps(false);

                    if (TestAndLogUiCmdStop(e))
                        return Event.UiCmdStop;
                }
                while (!e.Contains(Event.TimerExpired));
            }

            // ---- Waiting and flow controlling

            Bridge.OnActivity(this, Resources.Setting_the_flow);

            // doNotWait picks the regulating valve's own set-and-measure operation on the given
            // flow meter, whose Busy event also ends the wait below; otherwise the control board's
            // SetFlowOp is used, and only FlowReached, Next or a failure ends it. Both take the
            // test's flow band from QfromM3ph and QtoM3ph, RefFlow and FlowSettingTimeoutSec.
            State.Create(string.Format("{0}({1}) : Setting the flow", test.Method, test.Name))
                .AddOperation(checkUiOp)
                .AddOperation(doNotWait ?
                              regulValve.SetFlowAndMeasureOp(flowMeter, test.QfromM3ph(), test.QtoM3ph(), RefFlow, FlowSettingTimeoutSec, 0f) :
                              StateMachine.ControlBoardMain.SetFlowOp(test.QfromM3ph(), test.QtoM3ph(), RefFlow, FlowSettingTimeoutSec) )
                .AddOperations(extraOperations)
                .EnterState();

            do
            {
                e = StateMachine.WaitRunDevsRunOps(false);

                // Checks run in this order each cycle: argument error, stop, regulating valve
                // timeout, Next. A cycle with both a stop and a timeout therefore returns
                // UiCmdStop.
                if (e.Contains(Event.OpArgumentError))
                    return Event.OpArgumentError;

                if (TestAndLogUiCmdStop(e))
                    return Event.UiCmdStop;

                if (e.Contains(Event.RegulValveTimeOut))
                {
                    Bridge.OnError(this, Resources.Flow_adjustment_failed);
                    return Event.RecoverableError;
                }
                
                if (e.Contains(Event.Next))
                    return Event.Done;
            }
            while (!e.Contains(Event.FlowReached) && !(doNotWait && e.Contains(Event.Busy)));

            // result is set to Done and not changed, so leaving the loop on FlowReached or Busy
            // returns Done.
            return result;
        }

        /// <summary>
        /// Reads all sensors of the current paths in one state together with measureOperations,
        /// runs one cycle, and returns Error, UiCmdStop, TestCompleted or Done, in that order of
        /// precedence. Each absent meter puts a null in place of its operation. A non-null
        /// heatMetersPath must have all four reference temperature meters, since they are used
        /// without their own checks. When realTest is true, queryEnd1 and processDataLoggingOp join
        /// the same state.
        /// </summary>
        protected Event ReadRegistersTempPressAmbient(IList<IOperation> measureOperations, bool realTest)
        {
            // read all the registers, sensors, counters, inclinometers etc.

            State.Create("Read water meters")
                    .AddOperation(checkUiOp)
                    .AddOperations(measureOperations)
                    .AddOperation(benchPath.TempMtrUp == null ? null : benchPath.TempMtrUp.ReadTempOp(ref ProcessData.TempUp))
                    .AddOperation(benchPath.TempMtrDown == null ? null : benchPath.TempMtrDown.ReadTempOp(ref ProcessData.TempDown))
                    .AddOperation(outPath.TempMtrDiv == null ? null : outPath.TempMtrDiv.ReadTempOp(ref ProcessData.TempDiv))
                    .AddOperation(benchPath.PressMtrUp == null ? null : benchPath.PressMtrUp.ReadPressureOp(ref ProcessData.PressUp))
                    .AddOperation(benchPath.PressMtrDown == null ? null : benchPath.PressMtrDown.ReadPressureOp(ref ProcessData.PressDown))
                    .AddOperation(benchPath.PressMtrDelta == null ? null : benchPath.PressMtrDelta.ReadPressureOp(ref ProcessData.PressDelta))
                    .AddOperation(benchPath.ElectricMtrUp == null ? null : benchPath.ElectricMtrUp.ReadAdjustableOp(ref ProcessData.ElectricUp))
                    .AddOperation(benchPath.ElectricMtrDown == null ? null : benchPath.ElectricMtrDown.ReadAdjustableOp(ref ProcessData.ElectricDown))
                    .AddOperation(benchPath.ElectricMtrDelta == null ? null : benchPath.ElectricMtrDelta.ReadAdjustableOp(ref ProcessData.ElectricDelta))
                    .AddOperation(heatMetersPath == null ? null : heatMetersPath.TMeterRefWarm1.ReadTempOp(ref ProcessData.TempRefHi1))
                    .AddOperation(heatMetersPath == null ? null : heatMetersPath.TMeterRefWarm2.ReadTempOp(ref ProcessData.TempRefHi2))
                    .AddOperation(heatMetersPath == null ? null : heatMetersPath.TMeterRefCold1.ReadTempOp(ref ProcessData.TempRefLo1))
                    .AddOperation(heatMetersPath == null ? null : heatMetersPath.TMeterRefCold2.ReadTempOp(ref ProcessData.TempRefLo2))

                    .AddOperation(realTest ? queryEnd1 : null)
                    .AddOperation(realTest ? processDataLoggingOp : null)

                    .EnterState();

            var e = StateMachine.WaitRunDevsRunOps(false);

            if (e.Contains(Event.Error))
                return Event.Error;

            if (TestAndLogUiCmdStop(e))
                return Event.UiCmdStop;

            // Either TestCompleted or Next in the cycle is reported as TestCompleted.
            if (e.Contains(Event.TestCompleted) || e.Contains(Event.Next))
                return Event.TestCompleted;

            return Event.Done;
        }

        /// <summary>
        /// Copies mean, first, last, minimum and maximum from each running statistic into the
        /// result, each cast to float, so it must run after the statistics have been gathered for
        /// the test. The three densities are then derived from the copied means.
        /// </summary>
        protected void UpdateTempPressDensAmb(TestRslt tstRslt)
        {
            tstRslt.AmbTempMean = (float)AmbTempStat.Average;
            tstRslt.AmbTempStart = (float)AmbTempStat.First;
            tstRslt.AmbTempEnd = (float)AmbTempStat.Last;
            tstRslt.AmbTempMin = (float)AmbTempStat.Min;
            tstRslt.AmbTempMax = (float)AmbTempStat.Max;
            tstRslt.AmbPressMean = (float)AmbPressStat.Average;
            tstRslt.AmbPressStart = (float)AmbPressStat.First;
            tstRslt.AmbPressEnd = (float)AmbPressStat.Last;
            tstRslt.AmbPressMin = (float)AmbPressStat.Min;
            tstRslt.AmbPressMax = (float)AmbPressStat.Max;
            tstRslt.AmbHumiMean = (float)AmbHumiStat.Average;
            tstRslt.AmbHumiStart = (float)AmbHumiStat.First;
            tstRslt.AmbHumiEnd = (float)AmbHumiStat.Last;
            tstRslt.AmbHumiMin = (float)AmbHumiStat.Min;
            tstRslt.AmbHumiMax = (float)AmbHumiStat.Max;

            tstRslt.PressUpMean = (float)PressUpStat.Average;
            tstRslt.PressUpStart = (float)PressUpStat.First;
            tstRslt.PressUpEnd = (float)PressUpStat.Last;
            tstRslt.PressUpMin = (float)PressUpStat.Min;
            tstRslt.PressUpMax = (float)PressUpStat.Max;
            tstRslt.PressDownMean = (float)PressDownStat.Average;
            tstRslt.PressDownStart = (float)PressDownStat.First;
            tstRslt.PressDownEnd = (float)PressDownStat.Last;
            tstRslt.PressDownMin = (float)PressDownStat.Min;
            tstRslt.PressDownMax = (float)PressDownStat.Max;
            tstRslt.PressDeltaMean = (float)PressDeltaStat.Average;
            tstRslt.PressDeltaStart = (float)PressDeltaStat.First;
            tstRslt.PressDeltaEnd = (float)PressDeltaStat.Last;
            tstRslt.PressDeltaMin = (float)PressDeltaStat.Min;
            tstRslt.PressDeltaMax = (float)PressDeltaStat.Max;

            tstRslt.ConductMean = (float)ConductStat.Average;
            tstRslt.ConductStart = (float)ConductStat.First;
            tstRslt.ConductEnd = (float)ConductStat.Last;
            tstRslt.ConductMin = (float)ConductStat.Min;
            tstRslt.ConductMax = (float)ConductStat.Max;

            tstRslt.TempUpMean = (float)TempUpStat.Average;
            tstRslt.TempUpStart = (float)TempUpStat.First;
            tstRslt.TempUpEnd = (float)TempUpStat.Last;
            tstRslt.TempUpMin = (float)TempUpStat.Min;
            tstRslt.TempUpMax = (float)TempUpStat.Max;
            tstRslt.TempDownMean = (float)TempDownStat.Average;
            tstRslt.TempDownStart = (float)TempDownStat.First;
            tstRslt.TempDownEnd = (float)TempDownStat.Last;
            tstRslt.TempDownMin = (float)TempDownStat.Min;
            tstRslt.TempDownMax = (float)TempDownStat.Max;
            tstRslt.TempDivMean = (float)TempDivStat.Average;
            tstRslt.TempDivStart = (float)TempDivStat.First;
            tstRslt.TempDivEnd = (float)TempDivStat.Last;
            tstRslt.TempDivMin = (float)TempDivStat.Min;
            tstRslt.TempDivMax = (float)TempDivStat.Max;

            // Inlet density uses the inlet mean temperature and pressure.
            tstRslt.DensityIn = Formulas.WaterDensityFromTempPress(tstRslt.TempUpMean, tstRslt.PressUpMean);
            // Diverter density uses the diverter mean temperature with pressure 0 instead of a
            // measured pressure.
            tstRslt.DensityDiv = Formulas.WaterDensityFromTempPress(tstRslt.TempDivMean, 0);
            // Line density uses the averages of inlet and outlet: means of 20 and 22 degrees with
            // pressures 4 and 2 give 21 and 3.
            tstRslt.DensityLine = Formulas.WaterDensityFromTempPress((tstRslt.TempUpMean + tstRslt.TempDownMean) / 2,
                                                                    (tstRslt.PressUpMean + tstRslt.PressDownMean) / 2);
        }

        /// <summary>
        /// Looks up the stored result for testName and part; no stored result gives an empty string
        /// instead of a line.
        /// </summary>
        protected string TestResult2CsvLine(string testName, int part)
        {
            var tr = ProcessData.BatchRslts.GetTestRslt(testName, part);
            if (tr == null)
                return string.Empty;
            return TestResult2CsvLine(tr);
        }

        /// <summary>
        /// Builds one semicolon-separated line: fixed test columns in the order named by the
        /// trailing comments, then a block per active meter position, then a closing semicolon.
        /// Values without a format use their default string form, so decimal separators follow the
        /// current culture, and no value is quoted.
        /// </summary>
        protected string TestResult2CsvLine(TestRslt tstRslt)
        {
            bool isPMaxTest = tstRslt.IsPMaxTest();
            bool isStartStop = tstRslt.IsStartStop();
            bool isDiverter = tstRslt.IsDiverter();
            bool isVolumeMethod = tstRslt.IsVolumeMethod();

            var sb = new StringBuilder();
            // The start time goes first in its default string form, followed by batch, name,
            // repeat count and repetition number.
            sb.Append(tstRslt.StartTime);                                       //    "Datetime;" + 
            sb.Append(";");
            sb.Append(tstRslt.Batch.BatchNr);                                   //    "BatchID;" + 
            sb.Append(";");
            sb.Append(tstRslt.Name());                                          //    "TestSituationID;" + 
            sb.Append(";");
            sb.Append(tstRslt.Repeats());                                       //    "CycleNumber;" + 
            sb.Append(";");
            sb.Append(tstRslt.RepetitionNr);                                    //    "Run;" + 
            sb.Append(";");
            sb.Append(tstRslt.Method());                                        //    "TestMethod;" + 
            sb.Append(";");
            sb.Append(tstRslt.TargetVolume());                                  //    "CycleVolume;" + 
            sb.Append(";");
            sb.Append(tstRslt.Qfrom());                                         //    "CycleContiFlowRate_A;" + 
            sb.Append(";");
            sb.Append(tstRslt.Qto());                                           //    "CycleContiFlowRate_B;" + 
            sb.Append(";");
            // The spec limits are the error limits narrowed by the margin on each side: limits -2
            // and 2 with margin 0.5 give -1.5 and 1.5. The simulation methods use the same
            // narrowed band for Passed.
            sb.Append(tstRslt.ErrLimLo() + tstRslt.ErrLimMargin());             //    "LimitSpec_A;" + 
            sb.Append(";");
            sb.Append(tstRslt.ErrLimHi() - tstRslt.ErrLimMargin());             //    "LimitSpec_B;" + 
            sb.Append(";");
            sb.AppendFormat("{0:F1}", tstRslt.TempLimLo());       //    "TemperatureSpecMin;" + 
            sb.Append(";");
            sb.AppendFormat("{0:F1}", tstRslt.TempLimHi());       //    "TemperatureSpecMax;" + 
            sb.Append(";");
            // These two columns hold constant values.
            sb.Append("0");                                                     //    "AgeGroup;" + 
            sb.Append(";");
            sb.Append("16");                                                    //    "TemperatureScenarioID;" +  
            sb.Append(";");
            sb.Append(tstRslt.RefFlowmeter());                                  //    "TypeOfSensor;" + 
            sb.Append(";");
            // Distilled water density at the mean ambient temperature, written with four decimals.
            sb.AppendFormat("{0:F4}", Formulas.DistilledWaterDensityFromTemp(tstRslt.AmbTempMean));   //    "Density;" + 
            sb.Append(";");
            // An empty weighbridge field is written when the result has no Components.
            sb.Append(tstRslt.Components == null ? string.Empty : tstRslt.Components.Scale);      //    "WeighbridgeID;" + 
            sb.Append(";");
            // Ambient start values are converted to C, bar_a and RH before formatting; pressure is
            // written with no decimals, temperature and humidity with one.
            sb.AppendFormat("{0:F1}", Units.ConvertTo(Unit.C, tstRslt.AmbTempStart));     //    "AmbientTemperature_START;" + 
            sb.Append(";");
            sb.AppendFormat("{0:F0}", Units.ConvertTo(Unit.bar_a, tstRslt.AmbPressStart));   //    "AmbientPressure_START;" + 
            sb.Append(";");
            sb.AppendFormat("{0:F1}", Units.ConvertTo(Unit.RH, tstRslt.AmbHumiStart));     //    "AmbientHumidity_START;" + 
            sb.Append(";");
            // Line pressures are converted to MPa; inlet and outlet values have no decimals and
            // the difference has one.
            sb.AppendFormat("{0:F0}", Units.ConvertTo(Unit.MPa, tstRslt.PressUpMean));      //    "PressureInlet_MEAN;" + 
            sb.Append(";");
            sb.AppendFormat("{0:F0}", Units.ConvertTo(Unit.MPa, tstRslt.PressDownMean));    //    "PressureOutlet_MEAN;" + 
            sb.Append(";");
            sb.AppendFormat("{0:F1}", Units.ConvertTo(Unit.MPa, tstRslt.PressDeltaMean));   //    "PressureDifference_MEAN;" + 
            sb.Append(";");
            sb.AppendFormat("{0:F0}", Units.ConvertTo(Unit.MPa, tstRslt.PressUpStart));     //    "PressureInlet_START;" + 
            sb.Append(";");
            sb.AppendFormat("{0:F0}", Units.ConvertTo(Unit.MPa, tstRslt.PressDownStart));   //    "PressureOutlet_START;" + 
            sb.Append(";");
            sb.AppendFormat("{0:F1}", Units.ConvertTo(Unit.MPa, tstRslt.PressDeltaStart));  //    "PressureDifference_START;" + 
            sb.Append(";");
            sb.AppendFormat("{0:F0}", Units.ConvertTo(Unit.MPa, tstRslt.PressUpEnd));       //    "PressureInlet_STOP;" + 
            sb.Append(";");
            sb.AppendFormat("{0:F0}", Units.ConvertTo(Unit.MPa, tstRslt.PressDownEnd));     //    "PressureOutlet_STOP;" + 
            sb.Append(";");
            sb.AppendFormat("{0:F1}", Units.ConvertTo(Unit.MPa, tstRslt.PressDeltaEnd));    //    "PressureDifference_STOP;" + 
            sb.Append(";");
            // Line temperatures are converted to C but written with default formatting, unlike the
            // fixed-decimal ambient columns.
            sb.Append(Units.ConvertTo(Unit.C, tstRslt.TempUpMean));             //    "TemperatureInlet_MEAN;" + 
            sb.Append(";");
            sb.Append(Units.ConvertTo(Unit.C, tstRslt.TempDownMean));           //    "TemperatureOuttlet_MEAN;" + 
            sb.Append(";");
            sb.Append(Units.ConvertTo(Unit.C, tstRslt.TempDivMean));            //    "TemperatureDiverter_MEAN;" + 
            sb.Append(";");

            // Custom1 and Custom6 fill the heat warm and cold mean temperature columns; Custom2,
            // Custom7 and Custom3, Custom8 below do the same for start and stop.
            sb.Append(Units.ConvertTo(Unit.C, tstRslt.Custom1));                //    "TemperatureHeatWarm1_MEAN;" + 
            sb.Append(";");
            sb.Append(Units.ConvertTo(Unit.C, tstRslt.Custom6));                //    "TemperatureHeatCold1_MEAN;" + 
            sb.Append(";");

            sb.Append(Units.ConvertTo(Unit.C, tstRslt.TempUpStart));            //    "TemperatureInlet_START;" + 
            sb.Append(";");
            sb.Append(Units.ConvertTo(Unit.C, tstRslt.TempDownStart));          //    "TemperatureOuttlet_START;" + 
            sb.Append(";");
            sb.Append(Units.ConvertTo(Unit.C, tstRslt.TempDivStart));           //    "TemperatureDiverter_START;" + 
            sb.Append(";");

            sb.Append(Units.ConvertTo(Unit.C, tstRslt.Custom2));                //    "TemperatureHeatWarm1_START;" + 
            sb.Append(";");
            sb.Append(Units.ConvertTo(Unit.C, tstRslt.Custom7));                //    "TemperatureHeatCold1_START;" + 
            sb.Append(";");

            sb.Append(Units.ConvertTo(Unit.C, tstRslt.TempUpEnd));              //    "TemperatureInlet_STOP;" + 
            sb.Append(";");
            sb.Append(Units.ConvertTo(Unit.C, tstRslt.TempDownEnd));            //    "TemperatureOuttlet_STOP;" + 
            sb.Append(";");
            sb.Append(Units.ConvertTo(Unit.C, tstRslt.TempDivEnd));             //    "TemperatureDiverter_STOP;" + 
            sb.Append(";");
            sb.Append(Units.ConvertTo(Unit.C, tstRslt.Custom3));                //    "TemperatureHeatWarm1_STOP;" + 
            sb.Append(";");
            sb.Append(Units.ConvertTo(Unit.C, tstRslt.Custom8));                //    "TemperatureHeatCold1_STOP;" + 
            sb.Append(";");
            sb.Append(tstRslt.MassStartRaw);                                  //    "ScaleMass_raw_START;" + 
            sb.Append(";");
            sb.Append(tstRslt.MassStart);                                     //    "ScaleMass_START;" + 
            sb.Append(";");
            sb.Append(tstRslt.MassEndRaw);                                    //    "ScaleMass_raw_STOP;" + 
            sb.Append(";");
            sb.Append(tstRslt.MassEnd);                                       //    "ScaleMass_STOP;" + 
            sb.Append(";");
            // The mass difference, end minus start, is computed here rather than stored.
            sb.Append(tstRslt.MassEnd - tstRslt.MassStart);                     //    "ScaleMass_DIFF;" + 
            sb.Append(";");
            sb.Append(tstRslt.DensityDiv);                                    //    "Density_DIVERTER;" + 
            sb.Append(";");
            // Line temperature is the plain average of the inlet and outlet means, the same
            // average UpdateTempPressDensAmb uses for DensityLine.
            sb.Append((tstRslt.TempUpMean + tstRslt.TempDownMean) / 2);       //    "Temperature_LINE;" + 
            sb.Append(";");
            sb.Append(tstRslt.DensityLine);                                   //    "Density_LINE;" + 
            sb.Append(";");
            sb.Append(tstRslt.MassOfEvapWater);                               //    "WaterEvaporationMass",
            sb.Append(";");
            sb.Append(tstRslt.Batch.Buoyancy);                                  //    "BuoyancyCorrectionFactor;" + 
            sb.Append(";");
            sb.Append(tstRslt.Batch.SampleDensity);                             //    "Sample_Density;" + 
            sb.Append(";");
            sb.Append(tstRslt.Batch.SampleTemp);                                //    "Sample_Temperature;" + 
            sb.Append(";");
            sb.Append(tstRslt.FlowMax);                                       //    "ActFlowRate_MAX;" + 
            sb.Append(";");
            sb.Append(tstRslt.FlowMin);                                       //    "ActFlowRate_MIN;" + 
            sb.Append(";");
            sb.Append(tstRslt.Flow);                                          //    "ActFlowRate_MEAN;" + 
            sb.Append(";");
            sb.Append(tstRslt.VolumeCTV);                                     //    "VOLUME_VP;" + 
            sb.Append(";");
            sb.Append(tstRslt.VolumeMaster);                                  //    "VOLUME_MASTER;" + 
            sb.Append(";");
            sb.Append(tstRslt.TestTimeCorrection);                            //    "TimeCorrection;" + 
            sb.Append(";");
            sb.Append(tstRslt.TestTime);                                      //    "TestDuration;" + 
            sb.Append(";");
            // For the volume method the deviation compares the corrected master constant with the
            // raw one through ErrorFromVolumes; other methods write ErrorMaster.
            sb.Append(isVolumeMethod ? Formulas.ErrorFromVolumes(tstRslt.ConstMasterCorr, tstRslt.ConstMasterRaw) : tstRslt.ErrorMaster);  //    "DEVIATION_VOLUME;" + 
            sb.Append(";");
            sb.Append(" ");                                                     //    "DEVIATION_TIMESTAMP;" + 
            sb.Append(";");
            // The reciprocal of ConstMasterRaw, with 0 written when it is zero so no division by
            // zero occurs: 0.5 gives 2.
            sb.Append(tstRslt.ConstMasterRaw!=0 ? 1/tstRslt.ConstMasterRaw : 0);                //    "REF_METER_C_FACTOR;" + 
            sb.Append(";");
            sb.Append(" ");                                                     //    "REF_METER_SERIAL;" + 
            sb.Append(";");
            // Counts are scaled by 1000 and written without decimals, so 1.2344 gives 1234. The
            // reference pair is filled for diverter tests and the plain pair for start-stop tests;
            // otherwise each column is 0.
            sb.AppendFormat("{0:F0}", isDiverter ? (1000 * tstRslt.DiverterStart) : 0);   //    "DIVERTERREF_count_START;" + 
            sb.Append(";");
            sb.AppendFormat("{0:F0}", isDiverter ? (1000 * tstRslt.DiverterEnd) : 0);     //    "DIVERTERREF_count_STOP;" + 
            sb.Append(";");
            sb.AppendFormat("{0:F0}", isStartStop ? (1000 * tstRslt.DiverterStart) : 0);  //    "DIVERTER_count_START;" + 
            sb.Append(";");
            sb.AppendFormat("{0:F0}", isStartStop ? (1000 * tstRslt.DiverterEnd) : 0);    //    "DIVERTER_count_STOP;" + 
            sb.Append(";");
            // Maximum and minimum inlet and outlet temperatures, appended as stored without unit
            // conversion.
            sb.Append(tstRslt.TempUpMax);
            sb.Append(";");
            sb.Append(tstRslt.TempDownMax);
            sb.Append(";");
            sb.Append(tstRslt.TempUpMin);
            sb.Append(";");
            sb.Append(tstRslt.TempDownMin);
            sb.Append(";");
            // The test time is written here only for PMax tests.
            sb.Append(isPMaxTest ? tstRslt.TestTime : 0);                       //    "PMAX_timer_START[sec];"
            sb.Append(";");
            sb.AppendFormat("{0:F1}", Units.ConvertTo(Unit.C, tstRslt.AmbTempEnd));       //    "AmbientTemperature_STOP;" + 
            sb.Append(";");
            sb.AppendFormat("{0:F0}", Units.ConvertTo(Unit.bar_a, tstRslt.AmbPressEnd));  //    "AmbientPressure_STOP;" + 
            sb.Append(";");
            sb.AppendFormat("{0:F1}", Units.ConvertTo(Unit.RH, tstRslt.AmbHumiEnd));      //    "AmbientHumidity_STOP;" + 
            sb.Append(";");
            sb.Append(tstRslt.PulsesMaster);
            sb.Append(";");
            // The last fixed column has no separator after it; each meter block below begins with
            // its own semicolon.
            sb.Append(1000 * tstRslt.TestTimeCorrection);

            // The first five summary columns defined for data entry fill the COUNTER_VALUE fields
            // of plain meters; a missing column writes 0.
            var summColumns = DataEntry.DEItem.GetSummaryColumns();

            // Positions with no meter, beyond the batch's meter list or disabled add no columns,
            // and neither does a meter without a stored result, so the column count varies with
            // the number and kind of active meters.
            for (int wmi = 0; wmi < ProcessData.BatchRslts.WMPositionsCount; wmi++)
            {
                if (ProcessData.BatchRslts.Batch.WaterMeters != null &&
                     ProcessData.BatchRslts.Batch.WaterMeters.Count > wmi &&
                     ProcessData.BatchRslts.Batch.WaterMeters[wmi] != null &&
                     !ProcessData.BatchRslts.Batch.WaterMeters[wmi].Disabled)
                {
                    var wm = ProcessData.BatchRslts.Batch.WaterMeters[wmi];

                    // A plain meter with a stored result writes a block of 21 fields.
                    if (!wm.Compound() && !wm.HeatMeter())
                    {
                        // normal water meter

                        var mtr = ProcessData.BatchRslts.GetMeterTestRslt(tstRslt.Name(), wmi, CompoundMeterId.NonCompound);
                        if (mtr != null)
                        {
                            // For counter register readers the position columns hold start and end
                            // volumes in pulses, so 12.5 L at 100 pulses per litre gives 1250;
                            // other readers write the meter position and 0.
                            bool regIsCounter = mtr.RegReaderType == (int)RegReaderType.Counter;

                            sb.Append(";");
                            sb.Append(wm.SerialNr);                                                 // "COUNTER_serial",
                            sb.Append(";");
                            sb.Append(mtr.VolumeStart);                                             // "COUNTER_volume_START", 
                            sb.Append(";");
                            sb.Append(mtr.VolumeEnd);                                               // "COUNTER_volume_STOP", 
                            sb.Append(";");
                            sb.Append(mtr.VolumeMeter);                                             // "COUNTER_VOLUME",
                            sb.Append(";");
                            sb.Append(mtr.VolumeRef);                                               // "MASTER_VOLUME",
                            sb.Append(";");
                            sb.Append(mtr.Error);                                                   // "ERROR",
                            sb.Append(";");
                            // Placeholder fields such as METHOD hold a single space so the column
                            // is still present.
                            sb.Append(" ");                                                         // "METHOD",
                            sb.Append(";");
                            sb.Append(mtr.PulsesMeter);                                             // "COUNTER_pulses",
                            sb.Append(";");
                            sb.Append(mtr.PulsesMaster);                                            // "MASTER_pulses",
                            sb.Append(";");
                            sb.Append(mtr.TestTime);                                                // "CYCLE_timer_duration",
                            sb.Append(";");
                            sb.Append(mtr.Passed ? "OK" : "NOK");                                   // "RESULT",
                            sb.Append(";");
                            sb.Append(mtr.PulsesPerLiter);                                          // "PULSES_per_LITER"
                            sb.Append(";");
                            sb.Append(regIsCounter ? (mtr.VolumeStart * mtr.PulsesPerLiter) : wm.WMPosition);  // "PULSES_PER_POSMTR_START"
                            sb.Append(";");
                            sb.Append(regIsCounter ? (mtr.VolumeEnd * mtr.PulsesPerLiter) : (0));  // "PULSES_PER_POSMTR_STOP"
                            sb.Append(";");
                            sb.Append(mtr.TimestampStart);                                          // "Timestamp_START"
                            sb.Append(";");
                            sb.Append(mtr.TimestampEnd);                                            // "Timestamp_STOP"

                            sb.Append(";");
                            // Each COUNTER_VALUE field reads the matching summary column's content
                            // for this meter.
                            sb.Append((summColumns.Count < 1) ? "0" : DataEntry.DEUtils.GetContent(summColumns[0].Content, wm));  // "COUNTER_VALUE_1"
                            sb.Append(";");
                            sb.Append((summColumns.Count < 2) ? "0" : DataEntry.DEUtils.GetContent(summColumns[1].Content, wm));  // "COUNTER_VALUE_2"
                            sb.Append(";");
                            sb.Append((summColumns.Count < 3) ? "0" : DataEntry.DEUtils.GetContent(summColumns[2].Content, wm));  // "COUNTER_VALUE_3"
                            sb.Append(";");
                            sb.Append((summColumns.Count < 4) ? "0" : DataEntry.DEUtils.GetContent(summColumns[3].Content, wm));  // "COUNTER_VALUE_4"
                            sb.Append(";");
                            sb.Append((summColumns.Count < 5) ? "0" : DataEntry.DEUtils.GetContent(summColumns[4].Content, wm));  // "COUNTER_VALUE_5"
                        }
                    }
                    else if (wm.Compound())
                    {
                        // compound water meter
                        for (byte cmpi = (byte)CompoundMeterId.CMTest1; cmpi <= (byte)CompoundMeterId.CMMain; cmpi++)
                        {
                            // Each compound sub-meter with a stored result writes its own 21-field
                            // block, in the byte order of CompoundMeterId from CMTest1 up to
                            // CMMain.
                            var mtr = ProcessData.BatchRslts.GetMeterTestRslt(tstRslt.Name(), wmi, (CompoundMeterId)cmpi);

                            if (mtr != null)
                            {
                                sb.Append(";");

                                // CMMain and CMTest1 write SerialNr and CMTest2 writes
                                // SerialNrAux; any other id in the range leaves the serial field
                                // empty.
                                switch ((CompoundMeterId)cmpi)
                                {
                                    case CompoundMeterId.CMMain:
                                        sb.Append(wm.SerialNr);
                                        break;

                                    case CompoundMeterId.CMTest2:
                                        sb.Append(wm.SerialNrAux);
                                        break;

                                    case CompoundMeterId.CMTest1:
                                        sb.Append(wm.SerialNr);
                                        break;
                                }

                                sb.Append(";");
                                sb.Append(mtr.VolumeStart);                                             // "COUNTER_volume_START", 
                                sb.Append(";");
                                sb.Append(mtr.VolumeEnd);                                               // "COUNTER_volume_STOP", 
                                sb.Append(";");
                                sb.Append(mtr.VolumeMeter);                                             // "COUNTER_VOLUME",
                                sb.Append(";");
                                sb.Append(mtr.VolumeRef);                                               // "MASTER_VOLUME",
                                sb.Append(";");
                                sb.Append(mtr.Error);                                                   // "ERROR",
                                sb.Append(";");
                                sb.Append(" ");                                                         // "METHOD",
                                sb.Append(";");
                                sb.Append(mtr.PulsesMeter);                                             // "COUNTER_pulses",
                                sb.Append(";");
                                sb.Append(mtr.PulsesMaster);                                            // "MASTER_pulses",
                                sb.Append(";");
                                sb.Append(mtr.TestTime);                                                // "CYCLE_timer_duration",
                                sb.Append(";");
                                sb.Append(mtr.Passed ? "OK" : "NOK");                                   // "RESULT",
                                sb.Append(";");
                                sb.Append(" ");                                                         // "DIVERTER_serial",

                                // Camera readings fill the position, timestamp and
                                // pulses-per-litre fields; other readers write the meter position
                                // followed by zeros.
                                bool isCam = mtr.IsCamera();
                                sb.Append(";");
                                sb.Append(isCam ? (mtr.VolumeStart * mtr.PulsesPerLiter) : wm.WMPosition); // "PULSES_PER_POSMTR_START"
                                sb.Append(";");
                                sb.Append(isCam ? (mtr.VolumeEnd * mtr.PulsesPerLiter) : (0));  // "PULSES_PER_POSMTR_STOP"
                                sb.Append(";");
                                sb.Append(isCam ? mtr.TimestampStart : (0));                            // "Timestamp_START"
                                sb.Append(";");
                                sb.Append(isCam ? mtr.TimestampEnd : (0));                              // "Timestamp_STOP"

                                sb.Append(";");
                                sb.Append(isCam ? mtr.PulsesPerLiter : (0));

                                sb.Append(";");
                                // Four constant 0 fields make the compound block as wide as a
                                // plain meter's.
                                sb.Append(0);
                                sb.Append(";");
                                sb.Append(0);
                                sb.Append(";");
                                sb.Append(0);
                                sb.Append(";");
                                sb.Append(0);
                            }
                        }
                    }
                    else
                    {
                        // heat meters
                        var mtr = ProcessData.BatchRslts.GetMeterTestRslt(tstRslt.Name(), wmi, CompoundMeterId.CMConsEnergy);
                        // Heat meters write the CMConsEnergy result first and the CMInst one
                        // second, each as a 16-field block with start volume and start timestamp
                        // before end volume and end timestamp; a missing result writes nothing.
                        var mtr2 = ProcessData.BatchRslts.GetMeterTestRslt(tstRslt.Name(), wmi, CompoundMeterId.CMInst);

                        if (mtr != null)
                        {
                            sb.Append(";");
                            sb.Append(wm.SerialNr);                                                 // "COUNTER_serial",
                            sb.Append(";");
                            sb.Append(mtr.VolumeStart);                                             // "COUNTER_volume_START", 
                            sb.Append(";");
                            sb.Append(mtr.VolumeEnd);                                               // "COUNTER_volume_STOP", 
                            sb.Append(";");
                            sb.Append(mtr.VolumeMeter);                                             // "COUNTER_VOLUME",
                            sb.Append(";");
                            sb.Append(mtr.VolumeRef);                                               // "MASTER_VOLUME",
                            sb.Append(";");
                            sb.Append(mtr.Error);                                                   // "ERROR",
                            sb.Append(";");
                            sb.Append(" ");                                                         // "METHOD",
                            sb.Append(";");
                            sb.Append(mtr.PulsesMeter);                                             // "COUNTER_pulses",
                            sb.Append(";");
                            sb.Append(mtr.PulsesMaster);                                            // "MASTER_pulses",
                            sb.Append(";");
                            sb.Append(mtr.TestTime);                                                // "CYCLE_timer_duration",
                            sb.Append(";");
                            sb.Append(mtr.Passed ? "OK" : "NOK");                                   // "RESULT",
                            sb.Append(";");
                            sb.Append(" ");                                                         // "DIVERTER_serial",
                            sb.Append(";");
                            sb.Append(mtr.VolumeStart);                                             // "PULSES_PER_POSMTR_START"
                            sb.Append(";");
                            sb.Append(mtr.TimestampStart);                                          // "Timestamp_START"
                            sb.Append(";");
                            sb.Append(mtr.VolumeEnd);                                               // "PULSES_PER_POSMTR_STOP"
                            sb.Append(";");
                            sb.Append(mtr.TimestampEnd);                                            // "Timestamp_STOP"
                        }

                        if (mtr2 != null)
                        {
                            sb.Append(";");
                            sb.Append(wm.SerialNr);                                                 // "COUNTER_serial",
                            sb.Append(";");
                            sb.Append(mtr2.VolumeStart);                                             // "COUNTER_volume_START", 
                            sb.Append(";");
                            sb.Append(mtr2.VolumeEnd);                                               // "COUNTER_volume_STOP", 
                            sb.Append(";");
                            sb.Append(mtr2.VolumeMeter);                                             // "COUNTER_VOLUME",
                            sb.Append(";");
                            sb.Append(mtr2.VolumeRef);                                               // "MASTER_VOLUME",
                            sb.Append(";");
                            sb.Append(mtr2.Error);                                                   // "ERROR",
                            sb.Append(";");
                            sb.Append(" ");                                                         // "METHOD",
                            sb.Append(";");
                            sb.Append(mtr2.PulsesMeter);                                             // "COUNTER_pulses",
                            sb.Append(";");
                            sb.Append(mtr2.PulsesMaster);                                            // "MASTER_pulses",
                            sb.Append(";");
                            sb.Append(mtr2.TestTime);                                                // "CYCLE_timer_duration",
                            sb.Append(";");
                            sb.Append(mtr2.Passed ? "OK" : "NOK");                                   // "RESULT",
                            sb.Append(";");
                            sb.Append(" ");                                                         // "DIVERTER_serial",
                            sb.Append(";");
                            sb.Append(mtr2.VolumeStart);                                             // "PULSES_PER_POSMTR_START"
                            sb.Append(";");
                            sb.Append(mtr2.TimestampStart);                                          // "Timestamp_START"
                            sb.Append(";");
                            sb.Append(mtr2.VolumeEnd);                                               // "PULSES_PER_POSMTR_STOP"
                            sb.Append(";");
                            sb.Append(mtr2.TimestampEnd);                                            // "Timestamp_STOP"
                        }
                    }
                }
            }

            // The closing semicolon ends every line, including one with no meter blocks.
            sb.Append(";");

            return sb.ToString();
        }

        /// <summary>
        /// Fills the stored result for one test repetition and part with fixed ambient, pressure
        /// and temperature values and derived volumes, so every meter shows zero error and passes,
        /// without touching hardware. Nothing is filled when no stored result exists.
        /// </summary>
        public void MakeSimulatedTrivial(Config.Entities.Test test, int repetitionNr, int part)      // zero errors
        {
            var testName = Results.Utils.GetTestName(test.Name, test.Repeats, repetitionNr);

            var tr = ProcessData.BatchRslts.GetTestRslt(testName, part);
            Results.Utils.GetCounterStates(tr, Program.LocalSettings.Counters);

            if (tr == null) return;

            tr.AmbTempMean = 20;
            tr.AmbPressMean = 1;
            tr.AmbHumiMean = 50;
            tr.PressUpStart = 1;
            tr.PressDownStart = 1;
            tr.TempUpStart = 20;
            tr.TempDownStart = 20;
            tr.TempDivStart = 20;
            tr.PressUpEnd = 1;
            tr.PressDownEnd = 1;
            tr.TempUpEnd = 20;
            tr.TempDownEnd = 20;
            tr.TempDivEnd = 20;
            tr.PressUpMean = 1;
            tr.PressDownMean = 1;
            tr.TempUpMean = 20;
            tr.TempDownMean = 20;
            tr.TempDivMean = 20;
            tr.PressUpMin = 1;
            tr.PressDownMin = 1;
            tr.TempUpMin = 20;
            tr.TempDownMin = 20;
            tr.TempDivMin = 20;
            tr.PressUpMax = 1;
            tr.PressDownMax = 1;
            tr.TempUpMax = 20;
            tr.TempDownMax = 20;
            tr.TempDivMax = 20;
            // Conductivity minimum and maximum both take the current conductivity reading.
            tr.ConductMin = ProcessData.Conductivity.Val;
            tr.ConductMax = ProcessData.Conductivity.Val;
            tr.DensityIn = Formulas.RealDensity();
            tr.DensityLine = Formulas.RealDensity();
            tr.DensityDiv = Formulas.RealDensity();
            tr.MethodClass = MelsaviaComponents.FindComponent(test.Method).ClassName;
            // Start and end times are one second apart; the test time itself comes from
            // TargetTime.
            tr.StartTime = System.DateTime.Now;
            tr.EndTime = System.DateTime.Now + new TimeSpan(0, 0, 1);
            tr.FlowSetTime = 10;
            tr.TestTime = tr.TargetTime();
            // Master pulses are set 0.75 % above the target: 100 L at 0.1 L per pulse gives 1007.5
            // pulses and, below, a master volume of 100.75 L. A LtrPerPulse of 1e-6 or less gives
            // 1 pulse instead of a very large count.
            tr.PulsesMaster = ProcessData.outPath.FlowMeter.LtrPerPulse > 0.000001 ? 1.0075 * tr.TargetVolume() / ProcessData.outPath.FlowMeter.LtrPerPulse : 1;
            tr.MassStartRaw = 0;
            tr.MassStart = Config.Entities.MeasurementCorrection.CorrectedValue(tr.MassStartRaw, ProcessData.outPath.Scale.Corrections);
            // End mass is the target volume times RealDensity divided by 1000, so 100 L at 998.2
            // gives 99.82; the start raw mass is 0, and both pass through the scale's corrections.
            tr.MassEndRaw = tr.TargetVolume() * Formulas.RealDensity() / 1000.0;
            tr.MassEnd = Config.Entities.MeasurementCorrection.CorrectedValue(tr.MassEndRaw, ProcessData.outPath.Scale.Corrections);
            // 3.6 turns litres per second into cubic metres per hour when TestTime is in seconds:
            // 100.75 L over 100 s gives 3.627.
            tr.Flow = (3.6 * ProcessData.outPath.FlowMeter.LtrPerPulse * tr.PulsesMaster) / tr.TestTime;
            tr.MassOfEvapWater = 0;
            // The reference volume from the scale is 1000 times buoyancy times the mass difference
            // over the line density; with no scale correction and buoyancy 1 it equals the target
            // volume, 100 L in the example.
            tr.VolumeCTV = 1000.0 * tr.Batch.Buoyancy * (tr.MassEnd - tr.MassStart) / tr.DensityLine;
            tr.VolumeMaster = ProcessData.outPath.FlowMeter.LtrPerPulse * tr.PulsesMaster;
            tr.ConstMasterRaw = ProcessData.outPath.FlowMeter.LtrPerPulse;
            tr.ConstMasterCorr = ProcessData.outPath.FlowMeter.LtrPerPulseCorrected(tr.Flow, tr.TempDownMean);
            // When VolumeMaster is 0 the corrected constant is used; otherwise the raw constant is
            // scaled by VolumeCTV over VolumeMaster, 0.1 times 100 over 100.75 in the example.
            tr.ConstMaster = tr.VolumeMaster == 0 ? tr.ConstMasterCorr : ProcessData.outPath.FlowMeter.LtrPerPulse * tr.VolumeCTV / tr.VolumeMaster;
            tr.ErrorMaster = Formulas.ErrorFromVolumes(tr.VolumeMaster, tr.VolumeCTV);

            // Flow statistics are copied from RefFlowStat as it stands, not from the simulated
            // flow.
            tr.FlowMean = (float)RefFlowStat.Average;
            tr.FlowStart = (float)RefFlowStat.First;
            tr.FlowEnd = (float)RefFlowStat.Last;
            tr.FlowMin = (float)RefFlowStat.Min;
            tr.FlowMax = (float)RefFlowStat.Max;

            // Each position with both a stored meter result and a register reader gets the target
            // volume exactly, since errPct is 0 here. RegisterReaders must have an entry for every
            // position below WMPositionsCount.
            for (int i = 0; i < ProcessData.BatchRslts.WMPositionsCount; i++)
            {
                float errPct = 0;

                var mtr = ProcessData.BatchRslts.GetMeterTestRslt(testName, i, CompoundMeterId.NonCompound);
                var rr = ProcessData.sensPath.RegisterReaders[i];

                if (mtr != null && rr != null)
                {
                    mtr.VolumeMeter = tr.TargetVolume() * (1d + 0.01 * errPct);
                    mtr.PulsesMeter = rr.PulsesPerLtr * mtr.VolumeMeter;
                    mtr.PulsesMaster = tr.PulsesMaster;
                    mtr.PulsesPerLiter = rr.PulsesPerLtr;

                    mtr.VolumeStart = 0;
                    mtr.VolumeEnd = mtr.VolumeMeter;
                    mtr.VolumeRef = tr.TargetVolume();
                    mtr.TimestampStart = 0;
                    mtr.TimestampEnd = tr.TargetTime();
                    mtr.TestTime = tr.TargetTime();
                    mtr.Error = errPct;
                    mtr.Passed = true;

                    // Both the meter and the test are marked done, so a test with no usable meter
                    // position stays not done.
                    mtr.TestDone = true;

                    tr.TestDone = true;
                }
            }

            // Records the bench and component names with the result; without BenchInfo the id 1
            // and the name testbench are used, and each missing device gives an empty name.
            tr.Components = Components.UpdateList(ProcessData.BatchRslts.ComponentsList,
                    new Components(ProcessData.BenchInfo != null ? ProcessData.BenchInfo.TestBenchId : 1,
                                    ProcessData.BenchInfo != null ? ProcessData.BenchInfo.TestBenchName : "testbench",
                                    ProcessData.inPath.Pump != null ? ProcessData.inPath.Pump.Name : string.Empty,
                                    ProcessData.outPath.FlowMeter != null ? ProcessData.outPath.FlowMeter.Name : string.Empty,
                                    ProcessData.outPath.Scale != null ? ProcessData.outPath.Scale.Name : string.Empty,
                                    ProcessData.outPath.RegValve != null ? ProcessData.outPath.RegValve.Name : string.Empty,
                                    ProcessData.outPath.Diverter != null ? ProcessData.outPath.Diverter.Name : string.Empty));
        }

        /// <summary>
        /// Same as MakeSimulatedTrivial, except that each meter gets its own error and a pass mark
        /// judged against the limits.
        /// </summary>
        protected void MakeSimulated(Config.Entities.Test test, int repetitionNr, int part, float errorPctBase)
        {
            var testName = Results.Utils.GetTestName(test.Name, test.Repeats, repetitionNr);

            var tr = ProcessData.BatchRslts.GetTestRslt(testName, part);
            Results.Utils.GetCounterStates(tr, Program.LocalSettings.Counters);

            if (tr == null) return;

            tr.AmbTempMean = 20;
            tr.AmbPressMean = 1;
            tr.AmbHumiMean = 50;
            tr.PressUpStart = 1;
            tr.PressDownStart = 1;
            tr.TempUpStart = 20;
            tr.TempDownStart = 20;
            tr.TempDivStart = 20;
            tr.PressUpEnd = 1;
            tr.PressDownEnd = 1;
            tr.TempUpEnd = 20;
            tr.TempDownEnd = 20;
            tr.TempDivEnd = 20;
            tr.PressUpMean = 1;
            tr.PressDownMean = 1;
            tr.TempUpMean = 20;
            tr.TempDownMean = 20;
            tr.TempDivMean = 20;
            tr.PressUpMin = 1;
            tr.PressDownMin = 1;
            tr.TempUpMin = 20;
            tr.TempDownMin = 20;
            tr.TempDivMin = 20;
            tr.PressUpMax = 1;
            tr.PressDownMax = 1;
            tr.TempUpMax = 20;
            tr.TempDownMax = 20;
            tr.TempDivMax = 20;
            tr.ConductMin = ProcessData.Conductivity.Val;
            tr.ConductMax = ProcessData.Conductivity.Val;
            tr.DensityIn = Formulas.RealDensity();
            tr.DensityLine = Formulas.RealDensity();
            tr.DensityDiv = Formulas.RealDensity();
            tr.MethodClass = MelsaviaComponents.FindComponent(test.Method).ClassName;
            tr.StartTime = System.DateTime.Now;
            tr.EndTime = System.DateTime.Now + new TimeSpan(0, 0, 1);
            tr.FlowSetTime = 10;
            tr.TestTime = tr.TargetTime();
            tr.PulsesMaster = ProcessData.outPath.FlowMeter.LtrPerPulse > 0.000001 ? 1.0075 * tr.TargetVolume() / ProcessData.outPath.FlowMeter.LtrPerPulse : 1;
            tr.MassStartRaw = 0;
            tr.MassStart = Config.Entities.MeasurementCorrection.CorrectedValue(tr.MassStartRaw, ProcessData.outPath.Scale.Corrections);
            tr.MassEndRaw = tr.TargetVolume() * Formulas.RealDensity() / 1000.0;
            tr.MassEnd = Config.Entities.MeasurementCorrection.CorrectedValue(tr.MassEndRaw, ProcessData.outPath.Scale.Corrections);
            tr.Flow = (3.6 * ProcessData.outPath.FlowMeter.LtrPerPulse * tr.PulsesMaster) / tr.TestTime;
            tr.MassOfEvapWater = 0;
            tr.VolumeCTV = 1000.0 * tr.Batch.Buoyancy * (tr.MassEnd - tr.MassStart) / tr.DensityLine;
            tr.VolumeMaster = ProcessData.outPath.FlowMeter.LtrPerPulse * tr.PulsesMaster;
            tr.ConstMasterRaw = ProcessData.outPath.FlowMeter.LtrPerPulse;
            tr.ConstMasterCorr = ProcessData.outPath.FlowMeter.LtrPerPulseCorrected(tr.Flow, tr.TempDownMean);
            tr.ConstMaster = tr.VolumeMaster == 0 ? tr.ConstMasterCorr : ProcessData.outPath.FlowMeter.LtrPerPulse * tr.VolumeCTV / tr.VolumeMaster;
            tr.ErrorMaster = Formulas.ErrorFromVolumes(tr.VolumeMaster, tr.VolumeCTV);

            tr.FlowMean = (float)RefFlowStat.Average;
            tr.FlowStart = (float)RefFlowStat.First;
            tr.FlowEnd = (float)RefFlowStat.Last;
            tr.FlowMin = (float)RefFlowStat.Min;
            tr.FlowMax = (float)RefFlowStat.Max;

            for (int i = 0; i < ProcessData.BatchRslts.WMPositionsCount; i++)
            {
                // Errors rise by 0.05 per position from errorPctBase: base 0.2 gives 0.2, 0.25 and
                // 0.3 for positions 0 to 2, and 0.25 turns 100 L into 100.25 L.
                float errPct = errorPctBase + 0.05f * i;

                var mtr = ProcessData.BatchRslts.GetMeterTestRslt(testName, i, CompoundMeterId.NonCompound);
                var rr = ProcessData.sensPath.RegisterReaders[i];

                if (mtr != null && rr != null)
                {
                    mtr.VolumeMeter = tr.TargetVolume() * (1d + 0.01 * errPct);
                    mtr.PulsesMeter = rr.PulsesPerLtr * mtr.VolumeMeter;
                    mtr.PulsesMaster = tr.PulsesMaster;
                    mtr.PulsesPerLiter = rr.PulsesPerLtr;

                    mtr.VolumeStart = 0;
                    mtr.VolumeEnd = mtr.VolumeMeter;
                    mtr.VolumeRef = tr.TargetVolume();
                    mtr.TimestampStart = 0;
                    mtr.TimestampEnd = tr.TargetTime();
                    mtr.TestTime = tr.TargetTime();
                    mtr.Error = errPct;
                    // Passed needs the error inside the limits narrowed by the margin on both
                    // sides, the same band as the LimitSpec columns of the CSV line.
                    mtr.Passed = mtr.Error >= tr.ErrLimLo() + tr.ErrLimMargin() && mtr.Error <= tr.ErrLimHi() - tr.ErrLimMargin();

                    mtr.TestDone = true;

                    tr.TestDone = true;
                }
            }

            tr.Components = Components.UpdateList(ProcessData.BatchRslts.ComponentsList,
                    new Components(ProcessData.BenchInfo != null ? ProcessData.BenchInfo.TestBenchId : 1,
                                    ProcessData.BenchInfo != null ? ProcessData.BenchInfo.TestBenchName : "testbench",
                                    ProcessData.inPath.Pump != null ? ProcessData.inPath.Pump.Name : string.Empty,
                                    ProcessData.outPath.FlowMeter != null ? ProcessData.outPath.FlowMeter.Name : string.Empty,
                                    ProcessData.outPath.Scale != null ? ProcessData.outPath.Scale.Name : string.Empty,
                                    ProcessData.outPath.RegValve != null ? ProcessData.outPath.RegValve.Name : string.Empty,
                                    ProcessData.outPath.Diverter != null ? ProcessData.outPath.Diverter.Name : string.Empty));
        }

        /// <summary>
        /// Simulates compound meters: the total volume, raised by errorPct, is split between two
        /// sub-meters by mainPart, and the main entry receives their sum. Test-level values come
        /// directly from the target volume and time, with no offset on the master and ErrorMaster
        /// set to 0.
        /// </summary>
        protected void MakeSimulatedCompound(Config.Entities.Test test, int repetitionNr, int part, float errorPct, float mainPart)
        {
            var testName = Results.Utils.GetTestName(test.Name, test.Repeats, repetitionNr);
            var tr = ProcessData.BatchRslts.GetTestRslt(testName, part);
            if (tr == null) return;

            tr.MethodClass = MelsaviaComponents.FindComponent(test.Method).ClassName;
            tr.StartTime = System.DateTime.Now;
            tr.EndTime = System.DateTime.Now + new TimeSpan(0, 0, 1);
            tr.FlowSetTime = 10;
            tr.TestTime = tr.TargetTime();

            tr.ConstMasterRaw = ProcessData.outPath.FlowMeter.LtrPerPulse;
            tr.ConstMaster = ProcessData.outPath.FlowMeter.LtrPerPulse;
            // Master pulses here are the plain target volume over the constant, so 100 L at 0.1 L
            // per pulse gives 1000.
            tr.PulsesMaster = tr.ConstMasterRaw > 0.000001 ? tr.TargetVolume() / tr.ConstMasterRaw : 1;

            tr.MassStartRaw = 0;
            tr.MassStart = 0;
            tr.MassEndRaw = tr.TargetVolume() * Formulas.RealDensity() / 1000.0;
            tr.MassEnd = tr.MassEndRaw;
            tr.DensityIn = Formulas.RealDensity();
            tr.DensityLine = Formulas.RealDensity();
            tr.DensityDiv = Formulas.RealDensity();
            tr.MassOfEvapWater = 0;
            // Flow is the target volume over the target time, and VolumeCTV and VolumeMaster both
            // equal the target volume.
            tr.Flow = tr.TargetVolume() / tr.TargetTime();
            tr.VolumeCTV = tr.TargetVolume();

            tr.VolumeMaster = tr.TargetVolume();
            tr.ErrorMaster = 0;

            tr.AmbTempMean = 20;
            tr.AmbPressMean = 1;
            tr.AmbHumiMean = 50;
            tr.PressUpStart = 1;
            tr.PressDownStart = 1;
            tr.TempUpStart = 20;
            tr.TempDownStart = 20;
            tr.TempDivStart = 20;
            tr.PressUpEnd = 1;
            tr.PressDownEnd = 1;
            tr.TempUpEnd = 20;
            tr.TempDownEnd = 20;
            tr.TempDivEnd = 20;
            tr.PressUpMean = 1;
            tr.PressDownMean = 1;
            tr.TempUpMean = 20;
            tr.TempDownMean = 20;
            tr.TempDivMean = 20;
            tr.PressUpMin = 1;
            tr.PressDownMin = 1;
            tr.TempUpMin = 20;
            tr.TempDownMin = 20;
            tr.TempDivMin = 20;
            tr.PressUpMax = 1;
            tr.PressDownMax = 1;
            tr.TempUpMax = 20;
            tr.TempDownMax = 20;
            tr.TempDivMax = 20;
            tr.ConductMin = ProcessData.Conductivity.Val;
            tr.ConductMax = ProcessData.Conductivity.Val;

            tr.FlowMean = (float)RefFlowStat.Average;
            tr.FlowStart = (float)RefFlowStat.First;
            tr.FlowEnd = (float)RefFlowStat.Last;
            tr.FlowMin = (float)RefFlowStat.Min;
            tr.FlowMax = (float)RefFlowStat.Max;

            for (int i = 0; i < ProcessData.BatchRslts.WMPositionsCount; i++)
            {
                var mtrComp = ProcessData.BatchRslts.GetMeterTestRslt(testName, i, CompoundMeterId.CMMain);
                var mtrAux = ProcessData.BatchRslts.GetMeterTestRslt(testName, i, CompoundMeterId.CMTest1);
                var mtrTst2 = ProcessData.BatchRslts.GetMeterTestRslt(testName, i, CompoundMeterId.CMTest2);

                // With 100 L, errorPct 1 and mainPart 0.8: total 101 L, 80.8 L to the CMTest1
                // result and 20.2 L to the CMTest2 result.
                var vTot = tr.TargetVolume() * (1d + 0.01 * errorPct);
                var vComp = vTot * mainPart;
                var vAux = vTot * (1 - mainPart);

                for (int j = 0; j <= 1; j++)
                {
                    // Register readers sit in pairs per position, 2i for CMTest1 and 2i+1 for
                    // CMTest2, so position 1 uses readers 2 and 3; the array must hold twice as
                    // many entries as there are positions.
                    var rr = ProcessData.sensPath.RegisterReaders[2 * i + j];
                    var mtr = (j == 0) ? mtrAux : mtrTst2;

                    if (mtr != null && rr != null)
                    {
                        mtr.VolumeMeter = (j == 0) ? vComp : vAux;
                        mtr.PulsesMeter = rr.PulsesPerLtr * mtr.VolumeMeter;
                        mtr.PulsesMaster = tr.PulsesMaster;
                        mtr.PulsesPerLiter = rr.PulsesPerLtr;

                        mtr.VolumeStart = 0;
                        mtr.VolumeEnd = mtr.VolumeMeter;
                        mtr.VolumeRef = tr.TargetVolume();
                        mtr.TimestampStart = 0;
                        mtr.TimestampEnd = tr.TargetTime();
                        mtr.TestTime = tr.TargetTime();
                        mtr.Error = Formulas.ErrorFromVolumes(mtr.VolumeMeter, tr.VolumeCTV);
                        // Sub-meters pass on errorPct against the narrowed limits, not on their
                        // own Error, which compares a partial volume with the whole reference
                        // volume.
                        mtr.Passed = errorPct >= tr.ErrLimLo() + tr.ErrLimMargin() && errorPct <= tr.ErrLimHi() - tr.ErrLimMargin();

                        mtr.TestDone = true;
                    }
                }

                // The main entry and both sub-meter results must exist at every position, since
                // they are used here without a check. Its volume is the sub-meter sum, 101 L in
                // the example, and its Passed follows from its own error.
                mtrComp.VolumeRef = tr.VolumeCTV;
                mtrComp.VolumeMeter = mtrAux.VolumeMeter + mtrTst2.VolumeMeter;
                mtrComp.PulsesMaster = tr.PulsesMaster;
                mtrComp.TestTime = tr.TargetTime();
                mtrComp.Error = Formulas.ErrorFromVolumes(mtrComp.VolumeMeter, tr.VolumeCTV);

                mtrComp.Passed = mtrComp.Error >= tr.ErrLimLo() + tr.ErrLimMargin() && mtrComp.Error <= tr.ErrLimHi() - tr.ErrLimMargin();
                mtrComp.TestDone = true;

                tr.TestDone = true;
            }

            tr.Components = Components.UpdateList(ProcessData.BatchRslts.ComponentsList,
                    new Components(ProcessData.BenchInfo != null ? ProcessData.BenchInfo.TestBenchId : 1,
                                    ProcessData.BenchInfo != null ? ProcessData.BenchInfo.TestBenchName : "testbench",
                                    ProcessData.inPath.Pump != null ? ProcessData.inPath.Pump.Name : string.Empty,
                                    ProcessData.outPath.FlowMeter != null ? ProcessData.outPath.FlowMeter.Name : string.Empty,
                                    ProcessData.outPath.Scale != null ? ProcessData.outPath.Scale.Name : string.Empty,
                                    ProcessData.outPath.RegValve != null ? ProcessData.outPath.RegValve.Name : string.Empty,
                                    ProcessData.outPath.Diverter != null ? ProcessData.outPath.Diverter.Name : string.Empty));
        }

        /// <summary>
        /// Simulates heat meters: per position a volume result (CMConsEnergy) and an energy result
        /// (CMInst), both raised by errorPct. Volume passes on the narrowed volume limits, or
        /// whenever evaluateVolume is false; energy passes on energyErrLimLo and energyErrLimHi
        /// with no margin.
        /// </summary>
        protected void MakeSimulatedHeatMeters(Config.Entities.Test test, int repetitionNr, int part, float errorPct, double energy,
                                                float energyErrLimLo, float energyErrLimHi, bool evaluateVolume)
        {
            var testName = Common.Utils.GetTestName(test.Name, test.Repeats, repetitionNr);
            var tr = ProcessData.BatchRslts.GetTestRslt(testName, part);
            if (tr == null) return;

            tr.MethodClass = MelsaviaComponents.FindComponent(test.Method).ClassName;
            tr.StartTime = System.DateTime.Now;
            tr.EndTime = System.DateTime.Now + new TimeSpan(0, 0, 1);
            tr.FlowSetTime = 10;
            tr.TestTime = tr.TargetTime();

            tr.ConstMasterRaw = ProcessData.outPath.FlowMeter.LtrPerPulse;
            tr.ConstMaster = ProcessData.outPath.FlowMeter.LtrPerPulse;
            tr.PulsesMaster = tr.ConstMasterRaw > 0.000001 ? tr.TargetVolume() / tr.ConstMasterRaw : 1;

            tr.MassStartRaw = 0;
            tr.MassStart = 0;
            tr.MassEndRaw = tr.TargetVolume() * Formulas.RealDensity() / 1000.0;
            tr.MassEnd = tr.MassEndRaw;
            tr.DensityIn = Formulas.RealDensity();
            tr.DensityLine = Formulas.RealDensity();
            tr.DensityDiv = Formulas.RealDensity();
            tr.MassOfEvapWater = 0;
            tr.Flow = tr.TargetVolume() / tr.TargetTime();
            tr.VolumeCTV = tr.TargetVolume();

            tr.VolumeMaster = tr.TargetVolume();
            tr.ErrorMaster = 0;

            tr.AmbTempMean = 20;
            tr.AmbPressMean = 1;
            tr.AmbHumiMean = 50;
            tr.PressUpStart = 1;
            tr.PressDownStart = 1;
            tr.TempUpStart = 20;
            tr.TempDownStart = 20;
            tr.TempDivStart = 20;
            tr.PressUpEnd = 1;
            tr.PressDownEnd = 1;
            tr.TempUpEnd = 20;
            tr.TempDownEnd = 20;
            tr.TempDivEnd = 20;
            tr.PressUpMean = 1;
            tr.PressDownMean = 1;
            tr.TempUpMean = 20;
            tr.TempDownMean = 20;
            tr.TempDivMean = 20;
            tr.PressUpMin = 1;
            tr.PressDownMin = 1;
            tr.TempUpMin = 20;
            tr.TempDownMin = 20;
            tr.TempDivMin = 20;
            tr.PressUpMax = 1;
            tr.PressDownMax = 1;
            tr.TempUpMax = 20;
            tr.TempDownMax = 20;
            tr.TempDivMax = 20;
            tr.ConductMin = ProcessData.Conductivity.Val;
            tr.ConductMax = ProcessData.Conductivity.Val;

            // Flow mean and maximum are set to 0 rather than copied from RefFlowStat; the other
            // flow fields are not set here.
            tr.FlowMean = 0;
            tr.FlowMax = 0;

            for (int i = 0; i < ProcessData.BatchRslts.WMPositionsCount; i++)
            {
                var mtrEnergy = ProcessData.BatchRslts.GetMeterTestRslt(testName, i, CompoundMeterId.CMInst);
                var mtrVolume = ProcessData.BatchRslts.GetMeterTestRslt(testName, i, CompoundMeterId.CMConsEnergy);
                // Readers are paired as in the compound case, 2i for volume and 2i+1 for energy,
                // but a short array gives null here and that result is skipped.
                var rrVolume = (ProcessData.sensPath.RegisterReaders.Length > 2 * i) ? ProcessData.sensPath.RegisterReaders[2 * i] : null;
                var rrEnergy = (ProcessData.sensPath.RegisterReaders.Length > 2 * i + 1) ? ProcessData.sensPath.RegisterReaders[2 * i + 1] : null;

                var vVolume = tr.TargetVolume() * (1d + 0.01 * errorPct);
                // An energy of 10 with errorPct 2 gives 10.2, written as both the meter reading
                // and the end value.
                var vEnergy = energy * (1d + 0.01 * errorPct);

                if (mtrVolume != null && rrVolume != null)
                {
                    mtrVolume.VolumeMeter = vVolume;
                    mtrVolume.PulsesMeter = rrVolume.PulsesPerLtr * mtrVolume.VolumeMeter;
                    mtrVolume.PulsesMaster = tr.PulsesMaster;
                    mtrVolume.PulsesPerLiter = rrVolume.PulsesPerLtr;

                    mtrVolume.VolumeStart = 0;
                    mtrVolume.VolumeEnd = vVolume;
                    mtrVolume.VolumeRef = tr.TargetVolume();
                    mtrVolume.TimestampStart = 0;
                    mtrVolume.TimestampEnd = tr.TargetTime();
                    mtrVolume.TestTime = tr.TargetTime();
                    mtrVolume.Error = Formulas.ErrorFromVolumes(vVolume, tr.VolumeCTV);
                    // With evaluateVolume false the volume result passes whatever errorPct is,
                    // while its Error is still computed.
                    mtrVolume.Passed = (!evaluateVolume) || (errorPct >= tr.ErrLimLo() + tr.ErrLimMargin() && errorPct <= tr.ErrLimHi() - tr.ErrLimMargin());

                    mtrVolume.TestDone = true;

                    tr.TestDone = true;
                }

                if (mtrEnergy != null && rrEnergy != null)
                {
                    mtrEnergy.VolumeMeter = vEnergy;
                    mtrEnergy.PulsesMeter = rrEnergy.PulsesPerLtr * mtrEnergy.VolumeMeter;
                    mtrEnergy.PulsesMaster = tr.PulsesMaster;
                    mtrEnergy.PulsesPerLiter = rrEnergy.PulsesPerLtr;

                    mtrEnergy.VolumeStart = 0;
                    mtrEnergy.VolumeEnd = vEnergy;
                    mtrEnergy.VolumeRef = energy;
                    mtrEnergy.TimestampStart = 0;
                    mtrEnergy.TimestampEnd = tr.TargetTime();
                    mtrEnergy.TestTime = tr.TargetTime();
                    mtrEnergy.Error = Formulas.ErrorFromVolumes(vEnergy, energy);
                    // The energy limits are compared with errorPct directly, with no margin
                    // applied.
                    mtrEnergy.Passed = errorPct >= energyErrLimLo && errorPct <= energyErrLimHi;

                    mtrEnergy.TestDone = true;

                    tr.TestDone = true;
                }
            }

            tr.Components = Components.UpdateList(ProcessData.BatchRslts.ComponentsList,
                    new Components(ProcessData.BenchInfo != null ? ProcessData.BenchInfo.TestBenchId : 1,
                                    ProcessData.BenchInfo != null ? ProcessData.BenchInfo.TestBenchName : "testbench",
                                    ProcessData.inPath.Pump != null ? ProcessData.inPath.Pump.Name : string.Empty,
                                    ProcessData.outPath.FlowMeter != null ? ProcessData.outPath.FlowMeter.Name : string.Empty,
                                    ProcessData.outPath.Scale != null ? ProcessData.outPath.Scale.Name : string.Empty,
                                    ProcessData.outPath.RegValve != null ? ProcessData.outPath.RegValve.Name : string.Empty,
                                    ProcessData.outPath.Diverter != null ? ProcessData.outPath.Diverter.Name : string.Empty));
        }

        /// <summary>
        /// Overload for waits with no test at hand; only the short stop line is logged.
        /// </summary>
        protected bool TestAndLogUiCmdStop(IList<Event> e)
        {
            return TestAndLogUiCmdStop(null, e);
        }

        /// <summary>
        /// Returns true when the event list carries UiCmdStop and logs the stop at fatal level with
        /// procedure, test and state names; with a test it also logs the method, paths, pump,
        /// regulating valve, flow, mass and pulse counts. Every call that sees the stop logs again,
        /// so repeated checks during one stop write several entries.
        /// </summary>
        protected bool TestAndLogUiCmdStop(Test test, IList<Event> e)
        {
            if (!e.Contains(Event.UiCmdStop))
                return false;

            // A missing procedure or test appears as a question mark in the log line.
            log.FatalFormat("STOP pressed: Procedure={0}, Test={1}, State={2}", StateMachine.Procedure == null ? "?" : StateMachine.Procedure.Name, test == null ? "?" : test.Name, State.CurrentState.Name);

            if (test != null)
            {
                log.FatalFormat("Process values:");
                log.FatalFormat("   Method: {0}", test.Method);
                log.FatalFormat("   Test start time: {0}", ProcessData.TestStartTime.ToShortTimeString());
                log.FatalFormat("   Feeding path: {0}", ProcessData.inPath != null ? ProcessData.inPath.ToString() : "none");
                log.FatalFormat("   Bench path: {0}", ProcessData.benchPath != null ? ProcessData.benchPath.ToString() : "none");
                log.FatalFormat("   Output path: {0}", ProcessData.outPath != null ? ProcessData.outPath.ToString() : "none");
                // With a test, inPath and outPath must be set, since their Pump and RegValve are
                // read without a check on the path. A pump of type IPump logs its power; any other
                // inlet device logs whether it is open.
                if (ProcessData.inPath.Pump is IPump)
                    log.FatalFormat("   Pump power: {0}%", (ProcessData.inPath.Pump as IPump).Power);
                else if (ProcessData.inPath.Pump != null)
                    log.FatalFormat("   Feeding valve: {0}", ProcessData.inPath.Pump.State ? "open" : "close");
                if (ProcessData.outPath.RegValve != null)
                    log.FatalFormat("   Regulation valve position: {0}%", ProcessData.outPath.RegValve.Position);
                log.FatalFormat("   Flow: {0}", ProcessData.RefFlow);
                // Mass is read only from an IScale; other tank types log 0.
                log.FatalFormat("   Mass: {0}", ProcessData.outPath.Scale is IScale ? (ProcessData.outPath.Scale as IScale).Mass : 0);
                log.FatalFormat("   Start mass: {0}", ProcessData.StartMass);
                log.FatalFormat("   Reference pulses: {0}", ProcessData.RefPulses);
            }

            return true;
        }
    }
}
