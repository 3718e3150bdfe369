/*
 * Runs the bench workflow in one long Execute call: startup checks (operator OK, default valves,
 * scale serial reads, draining, zeroing), then repeated rounds of choosing a procedure, building
 * or restoring batch results, filling, running tests singly or as a cycle, and saving, sending and
 * printing results. Each step creates a State with operations, enters it, and polls
 * StateMachine.WaitRunDevsRunOps until a wanted event appears; checkUiOp turns operator buttons
 * into events. Data is shared through the static StateMachine and ProcessData, the simultWith*
 * fields set by CollectSimultSteps, and the modelessDlg form opened on the UI thread. Execute
 * moves between labels with goto, and MakeSelection maps buttons to a Selection.
 */
#region Imports
using System;
using System.Collections.Generic;
using System.IO;
using System.Windows.Forms;
using System.Linq;
using System.Drawing;
using NHibernate;
using MELSAVIA.Boxes;
using MELSAVIA.Rig.Generic;
using MELSAVIA.Rig.GenericDevices;
using MELSAVIA.Rig.Operations;
using MELSAVIA.UiBridge;
using MELSAVIA.Rig.Output.DB;
using MELSAVIA.Rig.TestMethods.iPerlCommunication;
using MELSAVIA.Rig.ControlBoard.Uni;
using MELSAVIA.Rig.TestMethods.S640Communication;
using MELSAVIA.Rig.RegisterReaders.S640Stream;
using Results.Entities;
using Config.Entities;
using Results;
using SharedDatabase;
using SharedDatabase.Entities;
using log4net;
using System.Threading;
using MELSAVIA.Rig.Network.RestAPI;
using MELSAVIA.Rig.Network.RestAPI.facade;
using MELSAVIA.Rig.DataEntry;
using MySql.Data.MySqlClient;
using MELSAVIA.Rig.Output.DB.AlrenoOracle;
using Users.Forms;
using Config;
using WaterMeter = Results.Entities.WaterMeter;
using WaterMeterData = Results.Entities.WaterMeterData;
#endregion

namespace MELSAVIA.Rig.Sequences
{
    #region MainSequence
    /// <summary>
    /// This class represents our StateMachine.MainSequence, which is basically
    /// all what goes on in the test bench, executed in its own thread to enable
    /// parallel processing.
    /// On the background is always Sequences.SequenceBase running.
    /// 
    /// The MachineState field can be MachineState.StoppingAfterTest, in which case
    /// the Sequences.SequenceBase object should do the shutdown procedure.
    /// 
    /// If an error occurs, apart from Error State processing (see where Error is
    /// set) it is useful to save the make the sequence info available in static fields.
    /// This makes along other issues debugging applications easier.
    /// </summary>
    public class MainSeq : SequenceBase
    {
        #region Private Enumerations
        /// <summary>
        /// Tells MakeSelection whether a procedure is loaded yet. ProcedureNotSelected adds the
        /// select-procedure button and may offer restoring an interrupted session. InsideProcedure
        /// adds the Break and reload-and-fix buttons, and it is the only context in which a Break
        /// command is returned.
        /// </summary>
        private enum MKSelContext
        {
            ProcedureNotSelected,
            InsideProcedure,
        }

        /// <summary>
        /// Result of MakeSelection, kept by Execute to route control between its labels.
        /// MakeSelection never returns RestOfCycle. Execute sets RestOfCycle itself when the
        /// operator answers Yes to the continue-in-cycle question after picking a single test, Q1,
        /// Q2 or Q3.
        /// </summary>
        public enum Selection
        {
            PurgeBegin,
            PurgeEnd,
            Break,
            Cycle,
            RestOfCycle,
            Test,
            Q1,
            Q2,
            Q3,
            SaveResults,
            RestoreBatch,
            RestoreAndFixBatch,
            Shutdown,
            RestoreInterruptedSession
        }
        #endregion

        #region Private Methods

        /// <summary>
        ///  Returns next few calendar events found by automation, having action set to specific value.
        ///  Handles toggling "inProgress" and permisions to run.
        /// </summary>
        IList<string> ServeCalendarEventsInvokeXY(Config.CalendarEvent.AutoAction selectedAction, int maxCount = 1)
        {
            // Passes straight through to the calendar tab control. Execute uses only the count of
            // the returned list for InvokeBeforeCycle, and uses the list itself for
            // InvokeInsideCycle as the cycle order given to LoadProcedure.
            return UI.Calendar.CalendarTabPageCtrl.ServeCalendarEventsInvokeXY(selectedAction, maxCount);
        }

        /// <summary>
        /// Wait until the operator presses the Ok button after the system start
        /// </summary>
        private void WaitForOkButton()
        {
            // Each WaitRunDevsRunOps(false) call runs the devices and operations of the current
            // state once and returns the events they raised. The empty loop therefore keeps
            // running the message box until one pass reports OK.
            State.Create("MainSeq : Press OK to start the system").AddOperation(new MessageBoxOp(MELSAVIA.Resources.Strings.Start_the_test_bench, Color.OliveDrab)).EnterState();
            do
            {
            } while (!StateMachine.WaitRunDevsRunOps(false).Contains(Event.OK));
        }

        /// <summary>
        /// Sets valves to default state (valve magnets are powerful enough to keep the
        /// valves open, so we have to make sure they are closed before we start)
        /// </summary>
        private void SetValvesToDefaultState()
        {
            // The loop ends on the first pass that no longer reports ValvesBusy. No Error event is
            // checked here, so a failed valve operation also ends the wait.
            State.Create("MainSeq : Setting valves to default positions").AddOperation(StateMachine.ControlBoardMain.SetValvesOp(StateMachine.DefaultValvesOpen, StateMachine.DefaultValvesClose)).EnterState();
            do
            {
            } while (StateMachine.WaitRunDevsRunOps(false).Contains(Event.ValvesBusy));
        }

        /// <summary>
        /// Calls GetSerNumOp() on all scales to find out if they respond
        /// It's not the most favourable method to find this out,
        /// but currently I see no other.
        /// </summary>
        /// <returns>
        /// true if the communication seems to be OK for all scales
        /// false if there were no responses from some scales
        /// </returns>
        private bool TestCommunicationWithScales(out string scaleName, out string message)
        {
            // Only tanks that are IScale are checked. Plain tanks and null entries fail the type
            // test and are skipped, so a bench without scales passes at once.
            IScaleOrTank[] scOrTanks = { StateMachine.Tank1, StateMachine.Tank2, StateMachine.Tank3 };
            foreach (IScaleOrTank st in scOrTanks)
            {
                if (st is IScale)
                {
                    IScale scale = st as IScale;
                    string sn = string.Empty;
                    IOperation ro = scale.GetSerNumOp(ref sn);
                    // A scale that offers no serial-number operation is not polled and counts as
                    // reachable.
                    if (ro is null)
                    {
                        continue;
                    }
                    // Each scale gets up to three trials. Each trial state runs the read operation
                    // together with a TimerOp(2). The poll loop below repeats while the state
                    // reports Busy. A trial ends early on Error, or on Busy together with
                    // TimerExpired, which means the read did not finish before the timer.
                    const int tryNr = 3;
                    for (int i = 1; i <= tryNr; i++)
                    {
                        State.Create(string.Format("MainSeq : Reading S/N of scale {0} trial {1}", scale.Name, i)).AddOperation(ro).AddOperation(new TimerOp(2)).EnterState();
                        bool done = false;
                        bool timeout = false;
                        IList<Event> events;
                        do
                        {
                            events = StateMachine.WaitRunDevsRunOps(false);
                            if (events.Contains(Event.Error))
                            {
                                // An error on the third trial ends the whole check and names this
                                // scale. On an earlier trial, done is set so the next trial
                                // starts.
                                if (i == tryNr)
                                {
                                    scaleName = scale.Name;
                                    message = MELSAVIA.Resources.Strings.Scale_communication_error;
                                    return false;
                                }
                                else
                                {
                                    done = true;
                                    break;

                                }
                            }
                            else if (events.Contains(Event.Busy) && events.Contains(Event.TimerExpired))
                            {
                                // A timeout on the third trial ends the check with the timeout
                                // message. Earlier timeouts start another trial.
                                if (i == tryNr)
                                {
                                    scaleName = scale.Name;
                                    message = MELSAVIA.Resources.Strings.Scale_communication_timeout;
                                    return false;
                                }
                                else
                                {
                                    timeout = true;
                                    break;
                                }

                            }
                        }
                        while (events.Contains(Event.Busy));
                        // Before retrying, an empty state is entered and run for one pass. This
                        // drops the read operation and timer of the failed trial, so the next
                        // trial starts from a clean state.
                        if (done || timeout)
                        {
                            State.Create(string.Format("MainSeq : Reading S/N of scale {0}", scale.Name)).EnterState();
                            StateMachine.WaitRunDevsRunOps(false);
                            continue;
                        }

                        // Both branches leave the trial loop. The first trial that finishes
                        // without Error or timeout accepts the scale whether or not a serial
                        // number was returned; a returned number is only logged.
                        if (string.IsNullOrEmpty(sn))
                        {
                            break;
                        }
                        else
                        {
                            log.WarnFormat("Scale {0} : s/n = {1}", scale.Name, sn);
                        }

                        break;
                    }
                }
            }
            // Reached only when no scale failed on its last trial, so both out values are empty.
            scaleName = string.Empty;
            message = string.Empty;
            return true;

        }

        /// <summary>
        /// Drains the water from a tank using the drain valve
        /// </summary>
        private bool DrainTanks()
        {
            // Show stop draining buttons
            ButtonsEtc btns =
                (StateMachine.DrainValve1 != null ? ButtonsEtc.StopDrainingTank1 : 0) |
                (StateMachine.DrainValve2 != null ? ButtonsEtc.StopDrainingTank2 : 0) |
                (StateMachine.DrainValve3 != null ? ButtonsEtc.StopDrainingTank3 : 0);
            // Only tanks that have a configured drain valve get a stop-draining button. A missing
            // valve contributes 0 to the flag mask.
            Bridge.Bench2UI(btns);


            IList<Event> events;
            // Select drain valve(s): each valve corresponding to a scale that has DrainValve

            IList<IValve> openDrainValves1Phase = new List<IValve>();
            // A tank with a second drain valve drains in two phases. DrainValve2 opens in phase 1
            // and DrainValve opens in phase 2. A tank with only DrainValve opens it in phase 1.
            // Every valve used goes into closeDrainValves. Contains checks keep a valve shared by
            // several tanks from being listed twice.
            IList<IValve> openDrainValves2Phase = new List<IValve>();
            IList<IValve> closeDrainValves = new List<IValve>();
            int maxEmptying = 0;
            // maxEmptying is the longest EmptyTimeSec of any tank with a drain valve.
            // maxEmptying2Phase only considers two-phase tanks and sets how long phase 1 lasts.
            int maxEmptying2Phase = 0;
            bool is2phase = false;
            foreach (IScaleOrTank s in new IScaleOrTank[] { StateMachine.Tank1, StateMachine.Tank2, StateMachine.Tank3 })
            {
                if (s != null && s.DrainValve is not null)
                {
                    if (s.EmptyTimeSec > maxEmptying)
                    {
                        maxEmptying = s.EmptyTimeSec;
                    }

                    if (s.DrainValve2 != null)
                    {
                        is2phase = true;
                        if (s.EmptyTimeSec > maxEmptying2Phase)
                        {
                            maxEmptying2Phase = s.EmptyTimeSec;
                        }
                        if (!openDrainValves2Phase.Contains(s.DrainValve))
                        {
                            openDrainValves2Phase.Add(s.DrainValve);
                        }

                        if (!openDrainValves1Phase.Contains(s.DrainValve2))
                        {
                            openDrainValves1Phase.Add(s.DrainValve2);
                        }

                        if (!closeDrainValves.Contains(s.DrainValve))
                        {
                            closeDrainValves.Add(s.DrainValve);
                        }
                        if (!closeDrainValves.Contains(s.DrainValve2))
                        {
                            closeDrainValves.Add(s.DrainValve2);
                        }
                    }
                    else
                    {
                        if (!openDrainValves1Phase.Contains(s.DrainValve))
                        {
                            openDrainValves1Phase.Add(s.DrainValve);
                        }
                        if (!closeDrainValves.Contains(s.DrainValve))
                        {
                            closeDrainValves.Add(s.DrainValve);
                        }
                    }

                }
            }
            // With no drain valves, or all emptying times at zero, nothing is opened and the
            // method reports success.
            if (maxEmptying > 0)
            {
                IntBox remainingTime = new IntBox();
                // Phase 1 lasts half of the longest two-phase time, using integer division.
                // Example: maxEmptying2Phase 125 gives phase1 62. Phase 2 then lasts maxEmptying
                // minus phase1, so the two phases together take maxEmptying.
                int phase1 = maxEmptying2Phase / 2; // Half time from 2phase. 

                State
                    .Create(is2phase ? "MainSeq : Drain tanks - phase 1" : "MainSeq : Drain tanks")
                    .AddOperation(this.checkUiOp)
                    .AddOperation(new TimerOp(is2phase ? phase1 : maxEmptying, remainingTime))
                    .AddOperation(StateMachine.ControlBoardMain.SetValvesOp(openDrainValves1Phase, null))
                    .EnterState();
                do
                {
                    // During phase 1 the phase 2 duration is added so the operator sees the total
                    // time left. Example: maxEmptying 300 and phase1 60 give a 240 s phase 2. A
                    // timer value of 10 is shown as 250, that is "4 min 10 sec".
                    int rem_sec = (is2phase ? remainingTime.Val + maxEmptying - phase1 : remainingTime.Val);
                    Bridge.OnActivity(this, string.Format("{0} ... {1} {2} {3} {4}", MELSAVIA.Resources.Strings.Emptying_tank, rem_sec / 60, "min", rem_sec % 60, MELSAVIA.Resources.Strings.sec));
                    events = StateMachine.WaitRunDevsRunOps(false);
                    if (events.Contains(Event.Error))
                    {
                        return false;
                    }

                    else if ((events.Contains(Event.UiCmdStopDrainingTank1) || events.Contains(Event.UiCmdStopDrainingTank2) || events.Contains(Event.UiCmdStopDrainingTank3))
                        && !events.Contains(Event.ValvesBusy) && !events.Contains(Event.CameraBusy))
                    {
                        // A stop-draining command ends the phase only when no valve or camera
                        // operation is busy. When the tanks are two-phase, the code still
                        // continues into phase 2.
                        break;
                    }
                }
                while (events.Contains(Event.TimerBusy) || events.Contains(Event.CameraBusy) || events.Contains(Event.ValvesBusy));

                if (is2phase)
                {
                    // Phase 2 reuses remainingTime, so the displayed value now counts down only
                    // the phase 2 timer.
                    State
                        .Create("MainSeq : Drain tanks - phase 2")
                        .AddOperation(this.checkUiOp)
                        .AddOperation(new TimerOp(maxEmptying - phase1, remainingTime))
                        .AddOperation(StateMachine.ControlBoardMain.SetValvesOp(openDrainValves2Phase, null))
                        .EnterState();
                    do
                    {
                        int rem_sec = remainingTime.Val;
                        Bridge.OnActivity(this, string.Format("{0} ... {1} {2} {3} {4}", MELSAVIA.Resources.Strings.Emptying_tank, rem_sec / 60, "min", rem_sec % 60, MELSAVIA.Resources.Strings.sec));
                        events = StateMachine.WaitRunDevsRunOps(false);
                        if (events.Contains(Event.Error))
                        {
                            return false;
                        }

                        else if ((events.Contains(Event.UiCmdStopDrainingTank1) || events.Contains(Event.UiCmdStopDrainingTank2) || events.Contains(Event.UiCmdStopDrainingTank3))
                            && !events.Contains(Event.ValvesBusy) && !events.Contains(Event.CameraBusy))
                        {
                            break;
                        }
                    }
                    while (events.Contains(Event.TimerBusy) || events.Contains(Event.CameraBusy) || events.Contains(Event.ValvesBusy));
                }

                Bridge.OnActivity(this, MELSAVIA.Resources.Strings.Emptying_tank);
                // All drain valves collected above are closed together. An Error while closing
                // returns false to Execute, which then goes to the error label.
                State
                    .Create("MainSeq : Stop draining water tanks")
                    .AddOperation(this.checkUiOp)
                    .AddOperation(StateMachine.ControlBoardMain.SetValvesOp(null, closeDrainValves))
                    .EnterState();
                do
                {
                    events = StateMachine.WaitRunDevsRunOps(false);
                    if (events.Contains(Event.Error))
                    {
                        return false;
                    }
                }
                while (events.Contains(Event.ValvesBusy));
            }
            return true;
        }

        /// <summary>
        /// Clear session data on all components that support it
        /// </summary>
        private void ClearSessionData()
        {
            // Every component that supports session data starts a new session. Then the summary
            // columns and the ProcessData values left from the previous batch are reset. Execute
            // calls this only when it is not restoring an interrupted session, because that path
            // reloads ProcessData from the file instead.
            foreach (IComponent c in StateMachine.Components)
            {
                if (c is ISessionDataMngmnt)
                {
                    (c as ISessionDataMngmnt).StartSession();
                }
            }
            DataEntry.DEItem.ClearSummaryColumns();
            ProcessData.IsQ2PreCorrectionCalculated = false;
            ProcessData.CalculatedQ2PreCorrectionLR = 0;
            ProcessData.CalculatedQ2PreCorrectionRL = 0;
            ProcessData.RawTestInfos = null;
            ProcessData.CompleteTestInfos = null;
        }

        /// <summary>
        /// Decides what to do next: some operator has to select what
        /// The main UI is used for this.
        /// </summary>
        private MainSeq.Selection MakeSelection(MKSelContext context)
        {
            log.WarnFormat("MakeSelection({0})", context);
            // Restoring is offered only before a procedure is chosen and only while the process
            // data file still exists. The finish path clears that file after a batch is saved.
            bool restoreInterruptedSession = (context == MKSelContext.ProcedureNotSelected) && File.Exists(ProcessData.PDataFileName);
            bool tank1Draining = false;
            bool tank2Draining = false;
            bool tank3Draining = false;


            // One pass of this loop shows the buttons and waits for a command. Drain toggles are
            // handled at the bottom and loop back with continue. Every other command returns a
            // Selection, and an error returns Shutdown.
            while (true)    // cycle may repeat
            {
                IList<Event> events;


                bool isDraining = tank1Draining || tank2Draining || tank3Draining;
                Bridge.OnActivity(this, isDraining ? MELSAVIA.Resources.Strings.Emptying_tank : context == MKSelContext.ProcedureNotSelected ? MELSAVIA.Resources.Strings.Please_select_a_procedure : MELSAVIA.Resources.Strings.Please_select_a_cycle_a_test_or_empty);
                // The stop-measurement button appears only inside a loaded procedure, and only
                // when the procedure may be left incomplete or all batch tests are already done.
                bool sessisionInProgress = (context == MKSelContext.InsideProcedure)
                    && StateMachine.Procedure != null
                    && (!StateMachine.Procedure.MustBeComplete || ProcessData.BatchRslts.AllTestsDone());
                // While any tank is draining, the shutdown, purge and break buttons are hidden.
                // Each configured drain valve shows either its drain or its stop button, depending
                // on that tank's flag.
                Bridge.Bench2UI(
                    ((context == MKSelContext.ProcedureNotSelected) ? ButtonsEtc.SelectProcedureBtn : 0)
                    | ButtonsEtc.ReloadBatchBtn
                    | (context == MKSelContext.InsideProcedure ? ButtonsEtc.ReloadAndFixBatchBtn : 0)
                    | (restoreInterruptedSession ? ButtonsEtc.RestoreMeasurementBtn : 0)
                    | (sessisionInProgress ? ButtonsEtc.StopMeasurementBtn : 0)
                    | (isDraining ? 0 : ButtonsEtc.ShutdownBtn)
                    | (isDraining ? 0 : ButtonsEtc.PurgeBeginBtn)
                    | (isDraining ? 0 : ButtonsEtc.PurgeEndBtn)
                    | (isDraining ? 0 : context == MKSelContext.InsideProcedure ? ButtonsEtc.BreakBtn : 0)
                    | (StateMachine.DrainValve1 == null ? 0 : (tank1Draining ? ButtonsEtc.StopDrainingTank1 : ButtonsEtc.DrainTank1))
                    | (StateMachine.DrainValve2 == null ? 0 : (tank2Draining ? ButtonsEtc.StopDrainingTank2 : ButtonsEtc.DrainTank2))
                    | (StateMachine.DrainValve3 == null ? 0 : (tank3Draining ? ButtonsEtc.StopDrainingTank3 : ButtonsEtc.DrainTank3))
                    );

                State.Create("MainSeq : Select an activity").AddOperation(checkUiOp).AddOperation(StateMachine.BenchWaitingOp).EnterState();
                do
                {

                    events = StateMachine.WaitRunDevsRunOps(false);
                    // The inner loop leaves to the drain and error handling below on Error, on a
                    // drain or stop request that matches the tank's current state, or when a
                    // draining tank reports empty. Otherwise it checks the commands in a fixed
                    // priority, Shutdown first, and returns the first one found. Passes with no
                    // known command keep waiting.
                    if (events.Contains(Event.Error)
                        || (!tank1Draining && events.Contains(Event.UiCmdDrainTank1))
                        || (!tank2Draining && events.Contains(Event.UiCmdDrainTank2))
                        || (!tank3Draining && events.Contains(Event.UiCmdDrainTank3))
                        || (tank1Draining && events.Contains(Event.UiCmdStopDrainingTank1))
                        || (tank2Draining && events.Contains(Event.UiCmdStopDrainingTank2))
                        || (tank3Draining && events.Contains(Event.UiCmdStopDrainingTank3))
                        || (tank1Draining && StateMachine.Tank1.IsEmpty())
                        || (tank2Draining && StateMachine.Tank2.IsEmpty())
                        || (tank3Draining && StateMachine.Tank3.IsEmpty()))
                    {
                        break;
                    }
                    else
                    {
                        if (events.Contains(Event.UiCmdShutdown))
                        {
                            return Selection.Shutdown;
                        }
                        if (context == MKSelContext.InsideProcedure && events.Contains(Event.UiCmdBreak))
                        {
                            return Selection.Break;
                        }
                        else if (events.Contains(Event.UiCmdPurgeBegin))
                        {
                            return Selection.PurgeBegin;
                        }
                        else if (events.Contains(Event.UiCmdPurgeEnd))
                        {
                            return Selection.PurgeEnd;
                        }
                        else if (events.Contains(Event.UiCmdStartCycle))
                        {
                            return Selection.Cycle;
                        }
                        else if (events.Contains(Event.UiCmdStartTest))
                        {
                            return Selection.Test;
                        }
                        else if (events.Contains(Event.UiCmdStartQ1))
                        {
                            return Selection.Q1;
                        }
                        else if (events.Contains(Event.UiCmdStartQ2))
                        {
                            return Selection.Q2;
                        }
                        else if (events.Contains(Event.UiCmdStartQ3))
                        {
                            return Selection.Q3;
                        }
                        else if (events.Contains(Event.UiCmdAcceptResults))
                        {
                            return Selection.SaveResults;
                        }
                        else if (events.Contains(Event.UiCmdReloadBatch))
                        {
                            return Selection.RestoreBatch;
                        }
                        else if (events.Contains(Event.UiCmdReloadAndFixBatch))
                        {
                            return Selection.RestoreAndFixBatch;
                        }
                        else if (restoreInterruptedSession && events.Contains(Event.UiCmdRestoreSession))
                        {
                            return Selection.RestoreInterruptedSession;
                        }
                    }
                }
                while (true);
                // handling failure
                if (events.Contains(Event.Error))
                {
                    log.Error("Error state in main sequence! ");
                    Bridge.OnActivity(this, MELSAVIA.Resources.Strings.Error);
                    State.Create("MainSeq : ERROR state").AddOperation(checkUiOp).AddOperation(StateMachine.BenchErrorOp).EnterState();
                    do
                    {
                        events = StateMachine.WaitRunDevsRunOps(false);
                    }
                    while (!events.Contains(Event.UiCmdShutdown));
                    return Selection.Shutdown;
                }

                // handling drain buttons
                string st = "MainSeq : ";
                IList<IValve> openDrainValves = new List<IValve>();
                IList<IValve> closeDrainValves = new List<IValve>();
                // At most one valve change is made per pass. The first draining tank, in order 1
                // to 3, that is empty or asked to stop is closed, and the jump skips opening any
                // tank. Otherwise the first idle tank, in order 1 to 3, with a drain request is
                // opened.
                if (tank1Draining)
                {
                    if (StateMachine.Tank1.IsEmpty() || events.Contains(Event.UiCmdStopDrainingTank1))
                    {
                        tank1Draining = false;
                        closeDrainValves.Add(StateMachine.DrainValve1);
                        st += "close tank 1, ";
                        goto skip;
                    }
                }
                if (tank2Draining)
                {
                    if (StateMachine.Tank2.IsEmpty() || events.Contains(Event.UiCmdStopDrainingTank2))
                    {
                        tank2Draining = false;
                        closeDrainValves.Add(StateMachine.DrainValve2);
                        st += "close tank 2, ";
                        goto skip;
                    }
                }
                if (tank3Draining)
                {
                    if (StateMachine.Tank3.IsEmpty() || events.Contains(Event.UiCmdStopDrainingTank3))
                    {
                        tank3Draining = false;
                        closeDrainValves.Add(StateMachine.DrainValve3);
                        st += "close tank 3, ";
                        goto skip;
                    }
                }
                if (!tank1Draining && events.Contains(Event.UiCmdDrainTank1))
                {
                    tank1Draining = true;
                    openDrainValves.Add(StateMachine.DrainValve1);
                    st += "open tank 1, ";
                }
                else if (!tank2Draining && events.Contains(Event.UiCmdDrainTank2))
                {
                    tank2Draining = true;
                    openDrainValves.Add(StateMachine.DrainValve2);
                    st += "open tank 2, ";
                }
                else if (!tank3Draining && events.Contains(Event.UiCmdDrainTank3))
                {
                    tank3Draining = true;
                    openDrainValves.Add(StateMachine.DrainValve3);
                    st += "open tank 3, ";
                }

                skip:

                isDraining = tank1Draining || tank2Draining || tank3Draining;
                if (isDraining)
                {
                    Bridge.OnActivity(this, MELSAVIA.Resources.Strings.Emptying_tank);
                }
                Bridge.Bench2UI(
                    ((context == MKSelContext.ProcedureNotSelected) ? ButtonsEtc.SelectProcedureBtn : 0)
                    | ((StateMachine.DrainValve1 == null) ? ButtonsEtc.None : (tank1Draining ? ButtonsEtc.StopDrainingTank1 : ButtonsEtc.DrainTank1))
                    | ((StateMachine.DrainValve2 == null) ? ButtonsEtc.None : (tank2Draining ? ButtonsEtc.StopDrainingTank2 : ButtonsEtc.DrainTank2))
                    | ((StateMachine.DrainValve3 == null) ? ButtonsEtc.None : (tank3Draining ? ButtonsEtc.StopDrainingTank3 : ButtonsEtc.DrainTank3))
                    );                              // Update drain buttons
                // The state name records the change, for example "MainSeq : open tank 2, ". The
                // loop waits until the valves are no longer busy before the selection pass
                // repeats.
                State.Create(st).AddOperation(StateMachine.ControlBoardMain.SetValvesOp(openDrainValves, closeDrainValves)).EnterState();
                do
                {
                    events = StateMachine.WaitRunDevsRunOps(false);
                }
                while (events.Contains(Event.ValvesBusy));
                continue;
            }
        }

        private void Shutdown(bool skipTankDraining = false)
        {
            log.WarnFormat($"Shutdown(skipTankDraining={skipTankDraining})");
            // ShuttingDown is set and all buttons are hidden first, so no operator command can
            // start anything during the drain and device stop.
            StateMachine.MachineState = MachineState.ShuttingDown;
            Bridge.Bench2UI(ButtonsEtc.None);
            if (!skipTankDraining)
            {
                // The drain time is the longest EmptyTimeSec of all existing tanks, including
                // tanks without a drain valve.
                int maxEmptying = 0;
                if (StateMachine.Tank1 != null && StateMachine.Tank1.EmptyTimeSec > maxEmptying)
                {
                    maxEmptying = StateMachine.Tank1.EmptyTimeSec;
                }

                if (StateMachine.Tank2 != null && StateMachine.Tank2.EmptyTimeSec > maxEmptying)
                {
                    maxEmptying = StateMachine.Tank2.EmptyTimeSec;
                }

                if (StateMachine.Tank3 != null && StateMachine.Tank3.EmptyTimeSec > maxEmptying)
                {
                    maxEmptying = StateMachine.Tank3.EmptyTimeSec;
                }

                // drain valves open
                IList<IValve> drainValves = new List<IValve>();
                if (StateMachine.DrainValve1 != null)
                {
                    drainValves.Add(StateMachine.DrainValve1);
                }

                if (StateMachine.DrainValve2 != null)
                {
                    drainValves.Add(StateMachine.DrainValve2);
                }

                if (StateMachine.DrainValve3 != null)
                {
                    drainValves.Add(StateMachine.DrainValve3);
                }

                if (drainValves.Count > 0)
                {
                    Bridge.OnActivity(this, MELSAVIA.Resources.Strings.Emptying_tank);
                    State.Create("Open all drain valves").AddOperation(StateMachine.ControlBoardMain.SetValvesOp(drainValves, null)).EnterState();
                    do
                    {
                    }
                    while (StateMachine.WaitRunDevsRunOps(false).Contains(Event.ValvesBusy));

                }
                // A tank counts as draining only if both it and its drain valve exist. The wait
                // below ends early once every draining tank reports empty.
                bool tank1Draining = StateMachine.DrainValve1 != null && StateMachine.Tank1 != null;
                bool tank2Draining = StateMachine.DrainValve2 != null && StateMachine.Tank2 != null;
                bool tank3Draining = StateMachine.DrainValve3 != null && StateMachine.Tank3 != null;
                int t0 = StateMachine.Time;
                // Each pass runs checkUiOp once and then checks each tank's level. Example: t0
                // 1000 and maxEmptying 300, read at Time 1075, give dt 225, shown as "3 min 45
                // sec". With no draining tank the loop does not run at all.
                while (StateMachine.Time < t0 + maxEmptying && (tank1Draining | tank2Draining | tank3Draining))
                {
                    int dt = t0 + maxEmptying - StateMachine.Time;
                    Bridge.OnActivity(this, string.Format("{0} ... {1} {2} {3} {4}", MELSAVIA.Resources.Strings.Emptying_tank, dt / 60, "min", dt % 60, MELSAVIA.Resources.Strings.sec));
                    State.Create("MainSeq : Draining tanks").AddOperation(this.checkUiOp).EnterState();
                    StateMachine.WaitRunDevsRunOps(false);
                    if (tank1Draining && StateMachine.Tank1.IsEmpty())
                    {
                        tank1Draining = false;
                    }

                    if (tank2Draining && StateMachine.Tank2.IsEmpty())
                    {
                        tank2Draining = false;
                    }

                    if (tank3Draining && StateMachine.Tank3.IsEmpty())
                    {
                        tank3Draining = false;
                    }
                }

                if (drainValves.Count > 0)
                {
                    // The valves opened above are closed again before the devices stop.
                    State.Create("Close all drain valves").AddOperation(StateMachine.ControlBoardMain.SetValvesOp(null, drainValves)).EnterState();
                    do
                    {
                    }
                    while (StateMachine.WaitRunDevsRunOps(false).Contains(Event.ValvesBusy));
                }
            }
            Bridge.OnActivity(this, MELSAVIA.Resources.Strings.Shutting_down_devices);
            // An empty state and one final WaitRunDevsRunOps(true) pass run before the devices are
            // stopped. A 100 ms pause separates StopDevices from StopDevices2. The error path
            // calls this with skipTankDraining true and goes straight here.
            State.Create("No operations").EnterState();
            StateMachine.WaitRunDevsRunOps(true);

            StateMachine.StopDevices();
            Thread.Sleep(100);
            StateMachine.StopDevices2();
        }

        private Results.BatchResults CreateNewBatchResults(int newBatchNr, Config.Entities.Procedure procedure, string variant = null, string order =null, string workflow = null, string laserMarking=null)
        {
            // Every configured meter is cleared first, so values from the previous batch cannot
            // leak into the new one.
            foreach (IWaterMeter meter in WaterMeters)
            {
                meter.ClearData();
            }

            bool compound = procedure.MetersKind == Common.MetersKind.Compound;
            bool heat = procedure.MetersKind == Common.MetersKind.Heat;
            // The meter count is limited both by the configured WaterMeters and by the
            // kind-specific count. For compound meters, batch entry i combines WaterMeters[2i] as
            // the main meter and WaterMeters[2i+1] as the auxiliary. Example: 6 WaterMeters and a
            // compound count of 4 give entries 0 (0,1), 1 (2,3), 2 (4,5), and entry 3 stays null
            // because j = 6 is out of range.
            int metersCnt = Math.Min(WaterMeters.Count, heat ? Data.HeatMetersCount : compound ? ProcessData.CompoundWMsCount : ProcessData.WMsCount);
            WaterMeterData[] whMetrs = new WaterMeterData[metersCnt];
            int[] parts = new int[metersCnt];
            for (int i = 0; i < metersCnt; i++)
            {
                int j = compound ? 2 * i : i;
                if (j < WaterMeters.Count)
                {
                    // PartNr is given the 1-based position and the compound flag to get the part
                    // number stored for entry i.
                    parts[i] = MELSAVIA.Utils.PartNr(i + 1, compound);
                    whMetrs[i] = new WaterMeterData
                    {
                        ProductName = WaterMeters[j].ProductName,
                        Producer = WaterMeters[j].Producer,
                        L = WaterMeters[j].L,
                        DN = WaterMeters[j].DN,
                        Mounting = WaterMeters[j].Mounting,
                        Qnames = (sbyte)WaterMeters[j].Qnames,
                        Q4_Qmax = WaterMeters[j].Q4_Qmax,
                        Q3_Qn = WaterMeters[j].Q3_Qn,
                        Q2_Qt = WaterMeters[j].Q2_Qt,
                        Q1_Qmin = WaterMeters[j].Q1_Qmin,
                        ErrLimHiQ = WaterMeters[j].ErrLimHiQ,
                        ErrLimLoQ = WaterMeters[j].ErrLimLoQ,
                        MetrologicalClass = WaterMeters[j].MetrologicalClass,
                        TemperatureClass = WaterMeters[j].TemperatureClass,
                        PressureLossClass = WaterMeters[j].PressureLossClass,
                        MaxAdmissiblePressure = WaterMeters[j].MaxAdmissiblePressure,
                        FlowProfileSensitivityClass = WaterMeters[j].FlowProfileSensitivityClass,
                        ApprovalInfo = WaterMeters[j].ApprovalInfo,
                        Certificate = WaterMeters[j].Certificate,
                        PulsesPerLtr = WaterMeters[j].PulsesPerLtr,
                        Medium = WaterMeters[j].Medium,
                        Text1 = WaterMeters[j].Text1,
                        Text2 = WaterMeters[j].Text2,
                        Text3 = WaterMeters[j].Text3,
                        Text4 = WaterMeters[j].Text4,
                        Text5 = WaterMeters[j].Text5,
                        Compound = compound,
                        HeatMeter = heat
                    };

                }

                // The auxiliary fields are filled from the odd-numbered meter. k is always j + 1,
                // so whenever k is in range the main entry above exists too.
                int k = (2 * i) + 1;
                if (compound && k < WaterMeters.Count)
                {
                    whMetrs[i].ProducerAux = WaterMeters[k].Producer;
                    whMetrs[i].Q3_Qn_Aux = WaterMeters[k].Q3_Qn;
                    whMetrs[i].MetrologicalClassAux = WaterMeters[k].MetrologicalClass;
                    whMetrs[i].ApprovalInfoAux = WaterMeters[k].ApprovalInfo;
                    whMetrs[i].PulsesPerLtrAux = WaterMeters[k].PulsesPerLtr;
                }
            }

            // Without BenchInfo the batch gets bench id 1, the name "testbench" and empty address
            // lines. The legalizator name comes from IsApprovedByLegalizator and is empty unless
            // an approval succeeded.
            return Results.BatchResults.NewFromProcedure(
                newBatchNr,
                ProcessData.BenchInfo is null ? 1 : ProcessData.BenchInfo.TestBenchId,
                ProcessData.BenchInfo is null ? "testbench" : ProcessData.BenchInfo.TestBenchName,
                ProcessData.BenchInfo is null ? string.Empty : ProcessData.BenchInfo.Address1,
                ProcessData.BenchInfo is null ? string.Empty : ProcessData.BenchInfo.Address2,
                ProcessData.BenchInfo is null ? string.Empty : ProcessData.BenchInfo.Address3,
                ProcessData.BenchInfo is null ? string.Empty : ProcessData.BenchInfo.Address4,
                ProcessData.BenchInfo is null ? string.Empty : ProcessData.BenchInfo.Address5,
                Users.CurrentUser.GetEncodedString(legalizatorName),
                Users.CurrentUser.Number(),
                Program.Version,
                procedure, whMetrs, parts, variant, order, workflow, laserMarking, Common.Formulas.RealDensity(), Common.Formulas.AtTemperature(), Common.Formulas.Buoyancy());
        }

        private void RestoreBatchResults(int oriBatchNr, ref Results.BatchResults batchResults)
        {
            // If the original batch number is not in the database, the freshly created results are
            // left unchanged and no images are copied.
            Results.Entities.Batch oriBatch = Results.DB.LoadBatch(oriBatchNr);
            if (oriBatch == null)
            {
                return;
            }

            // The bench id and name are taken from the current bench, not from the original batch.
            batchResults.Batch.StartTime = oriBatch.StartTime.AddMinutes(1); // Over the RealStartTime (was added a minute, when the batch was created)
            batchResults.Batch.TestBenchId = ProcessData.BenchInfo == null ? 1 : ProcessData.BenchInfo.TestBenchId;
            batchResults.Batch.TestBenchName = ProcessData.BenchInfo == null ? "testbench" : ProcessData.BenchInfo.TestBenchName;
            // Each new test result is matched to an original one with the same name, part and
            // repetition number, and its content is copied. Only results with TestDone are marked
            // measured and collected. Unfinished ones stay open, so the restored batch can run
            // them again.
            foreach (Results.Entities.TestRslt rs in batchResults.Batch.TestRslts)
            {
                foreach (TestRslt ortr in oriBatch.TestRslts)
                {
                    if (rs.Name() == ortr.Name() && rs.Part == ortr.Part && rs.RepetitionNr == ortr.RepetitionNr)
                    {
                        rs.CopyContentFrom(ortr);
                        if (!rs.TestDone)   // Measurement is not valid
                        {
                            break;
                        }

                        rs.TestMeasured = true;
                        rs.TestCollected = true;
                        break;
                    }
                }
            }

            // Each new meter is first disabled and is enabled again only if the original batch had
            // a meter at the same WMPosition. Positions absent in the original therefore drop out
            // of the restored batch.
            for (int i = 0; i < batchResults.Batch.WaterMeters.Count; i++)
            {
                WaterMeter wmr = batchResults.Batch.WaterMeters[i];
                wmr.Disabled = true;
                foreach (WaterMeter oriwmr in oriBatch.WaterMeters)
                {
                    if (wmr.WMPosition == oriwmr.WMPosition)
                    {
                        wmr.CopyContentFrom(oriwmr);
                        wmr.Disabled = false;
                        break;
                    }
                }
            }
            CopyImagesToNewPath(oriBatch, batchResults);
        }

        private void CopyImagesToNewPath(Results.Entities.Batch oriBatch, Results.BatchResults batchResults)
        {
            string imagePath = @"C:\MELSAVIA\Images";
            // Images are kept in one folder per batch number. The original batch's folder is
            // copied both to the new batch's folder and to a Temp subfolder. Each copy has its own
            // try, so a failure in the first still lets the second run.
            string oldPath = Path.Combine(@"C:\MELSAVIA\Images", oriBatch.BatchNr.ToString());
            string newPath = Path.Combine(imagePath, batchResults.Batch.BatchNr.ToString());
            string newPathTEMP = Path.Combine(imagePath, "Temp\\" + batchResults.Batch.BatchNr.ToString());
            try
            {
                CopyDirectory(oldPath, newPath);
            }
            catch (Exception ex)
            {
                log.Error("Restore - Image To New Path Failed! Details:", ex);
            }
            try
            {
                CopyDirectory(oldPath, newPathTEMP);// Copy Images to TEMP folder for NEW Protocol
            }
            catch (Exception ex)
            {
                log.Error("Restore - Image To New TEMP Path Failed! Details:", ex);
            }
        }

        /// <summary>
        /// Per-position variant: copies one meter position's image folder of the original batch
        /// only into the Temp folder of the new batch, logging any failure.
        /// </summary>
        private void CopyImagesToNewPath(Results.Entities.Batch oriBatch, Results.BatchResults batchResults, int WMPosition)
        {
            string imagePath = @"C:\MELSAVIA\Images";
            string oldPath = Path.Combine(@"C:\MELSAVIA\Images", oriBatch.BatchNr.ToString() + "\\" + WMPosition.ToString());
            string newPathTEMP = Path.Combine(imagePath, "Temp\\" + batchResults.Batch.BatchNr.ToString() + "\\" + WMPosition.ToString());
            try
            {
                CopyDirectory(oldPath, newPathTEMP);// Copy Images to TEMP folder for NEW Protocol
            }
            catch (Exception ex)
            {
                log.Error("Restore - Image To New Path Failed! Details:", ex);
            }
        }

        /// <summary>
        /// Copies files and then subfolders recursively, overwriting by default. A missing source
        /// only logs a warning. Errors while copying files are logged and the subfolder copy is
        /// still tried. Each recursive call catches its own errors, so nothing is thrown to the
        /// caller.
        /// </summary>
        public static void CopyDirectory(string sourceDir, string destinationDir, bool overwrite = true)
        {
            // Check if source exists
            if (!Directory.Exists(sourceDir))
            {
                log.WarnFormat($"Restore Batch - Source directory not found: {sourceDir}");
                return;
            }

            // Create destination directory if it doesn't exist
            try
            {

                if (!Directory.Exists(destinationDir))
                {
                    Directory.CreateDirectory(destinationDir);
                }

                // Copy all files
                foreach (string file in Directory.GetFiles(sourceDir))
                {
                    string fileName = Path.GetFileName(file);
                    string destFile = Path.Combine(destinationDir, fileName);
                    File.Copy(file, destFile, overwrite);
                }
            }
            catch (Exception ex)
            {
                log.Error("Copy of dir and Files is no succesfull!", ex);
            }
            try
            {
                // Copy subdirectories recursively
                foreach (string subDir in Directory.GetDirectories(sourceDir))
                {
                    string dirName = Path.GetFileName(subDir);
                    string destSubDir = Path.Combine(destinationDir, dirName);
                    CopyDirectory(subDir, destSubDir, overwrite);
                }
            }
            catch (Exception ex)
            {
                log.Error("Copy of sub dirs no successful!", ex);
            }

        }


        /// <summary>
        /// Collect simultaneous steps at the begining and the end of the procedure.
        /// </summary>
        private void CollectSimultSteps()
        {
            // Finds the leading run of tests that run together with purging. Scanning from the
            // first test instance, each test must resolve to a component, be an ISimultTestMethod
            // with SimultWithPrevious, have a meters path, and share the first test's Cfg. The
            // scan stops at the first test that fails any of these.
            simultWithPurgingCount = 0;
            simultWithPurgingCfg = null;
            simultWithPurgingProcParams = null;
            simultWithPurgingTests.Clear();
            simultWithPurgingTestParams.Clear();
            foreach (TestInstance ti in StateMachine.TestInstances)
            {
                IComponent iic = MelsaviaComponents.FindComponent(ti.Test.Method);
                if (iic is null)
                {
                    break;
                }

                // Test parameters are loaded from the database before the runtime parameters are
                // cloned. Each clone then holds that test's own values and is not affected by the
                // next load.
                iic.Cfg.LoadTestParamsFromDB(ti.Test);
                ISimultTestMethod stm = iic as ISimultTestMethod;
                MetersPath ph = StateMachine.GetMetersPath(ti.Test);
                if (stm is null || !stm.SimultWithPrevious || ph is null)
                {
                    break;
                }

                if (simultWithPurgingCount == 0)
                {
                    simultWithPurgingCfg = stm.Cfg;
                    simultWithPurgingProcParams = simultWithPurgingCfg.GetRuntimeProcParamsProvider() as IProcedureParams;
                }
                else if (stm.Cfg != simultWithPurgingCfg)
                {
                    break;
                }

                simultWithPurgingTests.Add(ti.Test);
                simultWithPurgingTestParams.Add(iic.Cfg.GetRuntimeTestParamsProvider() is not null ? iic.Cfg.GetRuntimeTestParamsProvider().Clone() as ITestParams : null);
                simultWithPurgingCount++;
            }


            simultWithEvacuationCount = 0;
            simultWithEvacuationCfg = null;
            simultWithEvacuationProcParams = null;
            simultWithEvacuationTests.Clear();
            simultWithEvacuationTestParams.Clear();
            // The evacuation group is collected backwards from the last instance, using
            // SimultWithNext and the same shared-Cfg rule. The lower bound keeps it from
            // overlapping the purging group. Insert(0, ...) keeps the original order. Example: 6
            // instances, purging count 2, evacuation count 1 leave indexes 2 to 4 for the cycle.
            for (int i = StateMachine.TestInstances.Length - 1; i >= simultWithPurgingCount; i--)     // simultWithPurgingCount is used it fails earlier if there is an overlap with simultWithPurging
            {
                Test t = StateMachine.TestInstances[i].Test;
                IComponent iic = MelsaviaComponents.FindComponent(t.Method);
                if (iic is null)
                {
                    break;
                }

                iic.Cfg.LoadTestParamsFromDB(t);
                ISimultTestMethod stm = iic as ISimultTestMethod;
                MetersPath ph = StateMachine.GetMetersPath(t);
                if (stm is null || !stm.SimultWithNext || ph is null)
                {
                    break;
                }

                if (simultWithEvacuationCount == 0)
                {
                    simultWithEvacuationCfg = stm.Cfg;
                    simultWithEvacuationProcParams = simultWithEvacuationCfg.GetRuntimeProcParamsProvider() as IProcedureParams;
                }
                else if (stm.Cfg != simultWithEvacuationCfg)
                {
                    break;
                }

                simultWithEvacuationTests.Insert(0, t);
                simultWithEvacuationTestParams.Insert(0, iic.Cfg.GetRuntimeTestParamsProvider() is not null ? iic.Cfg.GetRuntimeTestParamsProvider().Clone() as ITestParams : null);
                simultWithEvacuationCount++;
            }
        }

        /// <summary>
        /// Empties the system, running the steps that are simultaneous with the evacuation.
        /// </summary>
        private Event DoEvacuation(TransitionSequence purgeEnd)
        {
            // When evacuation-simultaneous tests exist, the form type depends on the first
            // non-null register reader of the first test's path. An iPerl head opens the iPerl
            // form and an S640Stream opens the S640 form. Any other reader opens no form. Invoke
            // runs the creation on the main window's UI thread.
            if (simultWithEvacuationCount > 0)
            {
                ProcessData.RegisterReaders = StateMachine.GetMetersPath(simultWithEvacuationTests[0]).RegisterReaders;
                IRegReader iReg = ProcessData.RegisterReaders.FirstOrDefault((x) => x is not null);
                if (iReg is TestMethods.iPerlCommunication.iPerlHead.IperlHead)
                {
                    _ = Program.MainWnd.Invoke(new CommunicationFormDlgt(OpenIPerlCommForm), this, simultWithEvacuationCfg, simultWithEvacuationProcParams, simultWithEvacuationTests, simultWithEvacuationTestParams);
                }
                else if (iReg is S640Stream)
                {
                    _ = Program.MainWnd.Invoke(new CommunicationFormDlgt(OpenS640CommForm), this, simultWithEvacuationCfg, simultWithEvacuationProcParams, simultWithEvacuationTests, simultWithEvacuationTestParams);
                }
            }

            // The end transition runs only when the fill state is not already Evacuated. Stop or
            // Error closes any open communication form and is returned to Execute, which routes to
            // endBatch or error.
            if (ProcessData.FillState != Common.FillState.Evacuated)
            {
                Event purgeEndEvent = Transition(purgeEnd, TransitionContext.PurgeEnd);
                if (purgeEndEvent == Event.UiCmdStop)
                {
                    if (simultWithEvacuationCount > 0)
                    {
                        CloseCommunicationForm();
                    }
                    return Event.UiCmdStop;
                }
                else if (purgeEndEvent == Event.Error)
                {
                    if (simultWithEvacuationCount > 0)
                    {
                        CloseCommunicationForm();
                    }
                    return Event.Error;
                }
            }

            if (simultWithEvacuationCount > 0)
            {
                // A form that does not implement IHasCompleted, including a null form when none
                // was opened, counts as completed. Otherwise the sequence keeps checking the UI
                // until the form reports Completed or the operator presses Stop.
                bool completed = modelessDlg is not IHasCompleted ? true : (modelessDlg as IHasCompleted).Completed;
                if (!completed)
                {
                    State.Create("MainSeq : Wait until the entry form is closed").AddOperation(this.checkUiOp).EnterState();
                    do
                    {
                        if (StateMachine.WaitRunDevsRunOps(false).Contains(Event.UiCmdStop))
                        {
                            CloseCommunicationForm();
                            return Event.UiCmdStop;
                        }
                        completed = (modelessDlg as IHasCompleted).Completed;
                    }
                    while (!completed);
                }

                modelessDlg = null;
            }

            // Done is returned after the empty-bench indicator is shown. modelessDlg has already
            // been released when a form was used.
            Bridge.Bench2UI(ButtonsEtc.ShowBenchEmpty);
            return Event.Done;
        }

        /// <summary>
        /// Approval state cached for the legalizator check. legalizatorName is written into new
        /// batch results by CreateNewBatchResults.
        /// </summary>
        bool isApprovedByLegalizator = false;
        private DateTime lastApprovalByLegalizatorTime;
        private string legalizatorName = string.Empty;
        private bool IsApprovedByLegalizator()
        {
            if (isApprovedByLegalizator)
            {
                // An approval stays valid until midnight after it was given. Example: an approval
                // at 14:30 is accepted again until 00:00 the next day, after which the dialog is
                // shown again.
                DateTime nextLoginTime = lastApprovalByLegalizatorTime.Date.AddDays(1);
                if (DateTime.Now < nextLoginTime)
                {
                    return true;
                }
            }

            // The login dialog accepts only users of the legalizator group. Cancelling clears the
            // stored name and returns false, and Execute then goes back to procedure selection.
            PlainLoginDlg dlg = new PlainLoginDlg(new[] { Common.GID.Legalizator }, "Approval by legalizator");
            if (dlg.ShowDialog() == DialogResult.OK)
            {
                isApprovedByLegalizator = true;
                legalizatorName = dlg.FullName;
                lastApprovalByLegalizatorTime = DateTime.Now;
                return true;
            }

            legalizatorName = string.Empty;
            return false;
        }

        private void OpenIPerlCommForm(MainSeq myRef, IComponentCfg cfg, IProcedureParams procParams, IList<Test> tests, IList<ITestParams> multiTestParams)
        {
            try
            {
                // Runs on the UI thread through Invoke. Each test parameter object is cast to
                // iPerlCommunicationParams, and non-matching entries become null in the list. The
                // form is stored in myRef.modelessDlg and shown modeless, so the sequence thread
                // can poll its Completed state.
                TestMethods.iPerlCommunication.TestMethodCfg iCfg = cfg as TestMethods.iPerlCommunication.TestMethodCfg;
                IList<iPerlCommunicationParams> iParams = new List<iPerlCommunicationParams>();
                foreach (ITestParams itp in multiTestParams)
                {
                    iParams.Add(itp as iPerlCommunicationParams);
                }

                myRef.modelessDlg = new iPerlCommunicationForm(iCfg, tests, iParams);
                myRef.modelessDlg.Show();
            }
            catch (Exception ex)
            {
                // Exceptions are only logged. modelessDlg then stays unset, and the completion
                // checks in Execute and DoEvacuation treat that as completed.
                log.FatalFormat("---------------( MainSeq : OpenIperlCommForm crashed !!! )---------------");
                log.FatalFormat("Message      : {0}", ex.Message);
                if (ex.InnerException != null)
                {
                    log.FatalFormat("InnerMessage : {0}", ex.InnerException.Message);
                }

                log.FatalFormat("StackTrace   : {0}{1}", Environment.NewLine, ex.StackTrace);
                log.Fatal("--------------------------------------");
            }
        }

        private void OpenS640CommForm(MainSeq myRef, IComponentCfg cfg, IProcedureParams procParams, IList<Test> tests, IList<ITestParams> multiTestParams)
        {
            try
            {
                S640Activity activity;
                I640Cfg iCfg;
                // The activity comes from the configuration type: a start configuration means
                // Start and an end configuration means End. Any other configuration returns
                // without opening a form. Every test gets the same activity.
                if (cfg is S640StartCfg)
                {
                    activity = S640Activity.Start;
                    iCfg = cfg as S640StartCfg;
                }
                else if (cfg is S640EndCfg)
                {
                    activity = S640Activity.End;
                    iCfg = cfg as S640EndCfg;
                }
                else
                {
                    return;
                }

                IList<S640Activity> s640Activities = new List<S640Activity>();
                foreach (Test t in tests)
                {
                    s640Activities.Add(activity);
                }

                // The form receives the current batch's water meters, so ProcessData.BatchRslts
                // must already exist when this runs.
                myRef.modelessDlg = new S640CommForm(s640Activities, iCfg, procParams, tests, ProcessData.BatchRslts.Batch.WaterMeters);
                myRef.modelessDlg.Show();
            }
            catch (Exception ex)
            {
                log.FatalFormat("---------------( MainSeq : OpenIperlCommForm crashed !!! )---------------");
                log.FatalFormat("Message      : {0}", ex.Message);
                if (ex.InnerException != null)
                {
                    log.FatalFormat("InnerMessage : {0}", ex.InnerException.Message);
                }

                log.FatalFormat("StackTrace   : {0}{1}", Environment.NewLine, ex.StackTrace);
                log.Fatal("--------------------------------------");
            }
        }
        /// <summary>
        /// Asks the UI, through the bridge, to close the open modeless form and forgets the
        /// reference, so later completion checks see no form.
        /// </summary>
        private void CloseCommunicationForm()
        {
            // Communication form has to be closed
            Bridge.OnCloseModelessForm(this, null);
            modelessDlg = null;
        }

        #endregion

        #region Private Fields
        /// <summary>
        /// Bit mask in a meter's ErrorFlags and a test result's ErrorIndicators that marks a
        /// sealing failure. Only the RestoreAndFixBatch handling in Execute sets, tests or clears
        /// it.
        /// </summary>
        private const long SealingErrorFlag = 0x8000000L;
        /// <summary>
        /// Communication form opened through Invoke. It is set on the UI thread, read for
        /// IHasCompleted on the sequence thread, and set to null once its step ends.
        /// </summary>
        private Form modelessDlg;
        /// <summary>
        /// Signature that lets OpenIPerlCommForm and OpenS640CommForm be passed to MainWnd.Invoke
        /// with the configuration, procedure parameters, tests and per-test parameters.
        /// </summary>
        private delegate void CommunicationFormDlgt(MainSeq myRef, IComponentCfg cfg, IProcedureParams procParams, IList<Test> tests, IList<ITestParams> multiTestParams);
        private static readonly ILog log = LogManager.GetLogger(typeof(MainSeq));
        #endregion

        #region Public Constructors
        /// <summary>
        /// This constructor initialises FillState, 
        /// and creates checkUIOp at the background so that it can be used just like
        /// static fields used by InfDev components.
        /// </summary>
        public MainSeq() : base()
        {
            // The bench starts out counted as Empty, so the first Cycle goes straight to purging
            // without the fill question. The lists are created here so CollectSimultSteps can
            // clear them on every purge.
            ProcessData.FillState = Common.FillState.Empty;
            this.simultWithPurgingCount = 0;
            this.simultWithPurgingCfg = null;
            this.simultWithPurgingProcParams = null;
            this.simultWithPurgingTests = new List<Test>();
            this.simultWithPurgingTestParams = new List<ITestParams>();
            this.simultWithEvacuationCount = 0;
            this.simultWithEvacuationCfg = null;
            this.simultWithEvacuationProcParams = null;
            this.simultWithEvacuationTests = new List<Test>();
            this.simultWithEvacuationTestParams = new List<ITestParams>();
            checkUiOp = new CheckUIOp(true);
        }
        #endregion

        #region Only for debugging
        /// <summary>
        /// This method is here only for debugging purposes. It can be removed
        /// </summary>
        public override string ToString()
        {
            return "Sequences.MainSeq";
        }
        #endregion

        #region Public Methods
        /// <summary>
        /// Results of CollectSimultSteps. The counts trim the ends of the test list that the cycle
        /// loop skips. The Cfg, parameters and test lists are handed to the communication forms
        /// during purging and evacuation.
        /// </summary>
        int simultWithPurgingCount;
        IComponentCfg simultWithPurgingCfg;
        IProcedureParams simultWithPurgingProcParams;
        IList<Test> simultWithPurgingTests;
        IList<ITestParams> simultWithPurgingTestParams;
        int simultWithEvacuationCount;
        IComponentCfg simultWithEvacuationCfg;
        IProcedureParams simultWithEvacuationProcParams;
        IList<Test> simultWithEvacuationTests;
        IList<ITestParams> simultWithEvacuationTestParams;

        /// <summary>
        /// Opens the active group printers processing the lines that are in the selected group
        /// </summary>
        /// <param name="printers">List of printers that are created/chosen in the Procedure editor (each of them is in a row, separeted by '~')</param>
        /// <returns>List of all printers (the ones that are part of a group are replaced by the coresponding set)</returns>
        private string[] ImplementActiveGroupPrinters(string[] printers) => Output.Printers.GroupPrinting.Single.GroupPrinterUtils.GetExpandedGroupPrinters(printers);

        /// <summary>
        /// This is the main method od the seq. Only the end is visible for device
        /// developers, everything else is handled inside.
        /// </summary>
        public void Execute()
        {
            // Events of the most recent polling pass. The labels below read it to decide where to
            // go next.
            IList<Event> events = new List<Event>();

            Bridge.OnActivity(this, MELSAVIA.Resources.Strings.Starting_system);

            // The startup order is fixed: operator confirmation, default valve positions, scale
            // communication, draining, then zeroing the scales.
            WaitForOkButton();
            SetValvesToDefaultState();

            // Scale or drain failures jump to the error label. That label waits for the operator's
            // shutdown command and then shuts down without draining.
            if (!TestCommunicationWithScales(out string sName, out string tscResponse))
            {
                log.ErrorFormat("Error state on scale:{0} : {1}", sName, tscResponse);
                Bridge.OnError(this, $"{sName} : {tscResponse}");
                goto error;
            }

            if (!DrainTanks())
            {
                Bridge.OnError(this, "Error when draining tanks");
                goto error;
            }

            Bridge.OnActivity(this, MELSAVIA.Resources.Strings.Resetting_scales);
            Bridge.Bench2UI(ButtonsEtc.StopBtnEn);
            // Each scale tank adds its zero operation and non-scale tanks add null. The poll ends
            // when nothing is busy. Stop goes to endBatch, which resets the valves and returns to
            // procedure selection.
            State
                .Create("MainSeq : Reset scales")
                .AddOperation(this.checkUiOp)
                .AddOperation(StateMachine.Tank1 is IScale ? (StateMachine.Tank1 as IScale).ZeroOp() : null)
                .AddOperation(StateMachine.Tank2 is IScale ? (StateMachine.Tank2 as IScale).ZeroOp() : null)
                .AddOperation(StateMachine.Tank3 is IScale ? (StateMachine.Tank3 as IScale).ZeroOp() : null)
                .EnterState();
            do
            {
                events = StateMachine.WaitRunDevsRunOps(false);
                if (events.Contains(Event.Error))
                {
                    goto error;
                }
                else if (events.Contains(Event.UiCmdStop))
                {
                    // Close Begin Form and Go to Idle state
                    goto endBatch;
                }
            }
            while (events.Contains(Event.Busy));

            Selection selection;
            bool restoreInterruptedSession;
            string procText;
            IList<string> cycleOrder;
        // Procedure selection: the begin form is closed, then the loop repeats until a procedure
        // has loaded.
        selectProcedure:
            CloseBeginForm();
            for (; ; )  // There is always a chance to restart the procedure if something went wrong
            {
                // Shutdown here ends Execute and with it the sequence thread.
                selection = MakeSelection(MKSelContext.ProcedureNotSelected);
                if (Selection.Shutdown == selection)
                {
                    Shutdown(false);
                    return;
                }
                else
                {
                    // Select procedure - new or modified version from the
                    // MainForm (browse for a definition file) or a stored one
                    // from DB
                    IList<SharedDatabase.Entities.OrderInfo> procedures = null;
                    // Order data comes either directly from OrderDetails, or by looking up the
                    // purchase order name in the tracing database. The lookup is used only if
                    // exactly one order matches, and the workflow summary is read for that same
                    // order. Any failure leaves both values null.
                    ProcessData.SelectedProcedure = Program.MainWnd.SelectedProcedure;
                    if (ProcessData.SelectedProcedure is not null && ProcessData.SelectedProcedure.OrderInfo is OrderDetails)
                    {
                        ProcessData.OrderInfo = ProcessData.SelectedProcedure.OrderInfo;
                    }
                    else if (ProcessData.SelectedProcedure is not null && ProcessData.SelectedProcedure.OrderInfo is SharedDatabase.Entities.OrderInfo && ProcessData.TracingDB is not null)   //Expected when Scanned through MELSAVIA in Tracing
                    {
                        try
                        {
                            using ISession ts = ProcessData.TracingDB.SessionFactory.OpenSession();
                            procedures = ts.QueryOver<SharedDatabase.Entities.OrderInfo>().Where(x => x.POName == ProcessData.SelectedProcedure.OrderInfo.POName).List();
                            ProcessData.OrderInfo = procedures.Count == 1 ? procedures[0] : null;
                            ProcessData.WorkflowSummary = SharedDatabase.WorkflowSummary.ReadFromDB(procedures.Count == 1 ? procedures[0].Workflow : null, "test", ts);
                            ts.Close();
                        }
                        catch (Exception ex)
                        {
                            log.ErrorFormat("Unable to load order, workflow or workstep: {0}", ex);
                            ProcessData.OrderInfo = null;
                            ProcessData.WorkflowSummary = null;
                        }
                    }

                    // procText names the test to run later. The Q buttons map to "Q1" to "Q3",
                    // otherwise the test name from the control panel is used. Test instances are
                    // later found by comparing this text with their Name.
                    procText = (selection == Selection.Q3) ? "Q3" : (selection == Selection.Q2) ? "Q2" : (selection == Selection.Q1) ? "Q1" : Program.MainWnd.BenchControlPanel.TestName;
                    cycleOrder = new List<string>();
                    restoreInterruptedSession = false;
                    string dbName = string.Empty;
                    bool isHeatProcedure = false;
                    #region Load procedure from File (selection == Selection.RestoreInterruptedSession)
                    // Restoring needs a readable process data header whose program version and
                    // batch number match the running program and local settings. Any mismatch
                    // jumps to except with Procedure null, so the selection loop repeats.
                    if (selection == Selection.RestoreInterruptedSession)
                    {
                        StateMachine.Procedure = null;
                        if (!ProcessData.LoadProcessDataHeader(out int batchNr, out string programVersion, out dbName, out isHeatProcedure))
                        {
                            Bridge.OnError(this, "Invalid process data");
                            goto except;
                        }

                        if (programVersion != Program.Version)
                        {
                            Bridge.OnError(this, MELSAVIA.Resources.Strings.Program_version_does_not_match);
                            goto except;
                        }

                        if (batchNr != Program.LocalSettings.BatchNr)
                        {
                            Bridge.OnError(this, MELSAVIA.Resources.Strings.Invalid_batch_number);
                            goto except;
                        }

                        restoreInterruptedSession = true;
                    }
                    #endregion

                    // Paths and transitions always come from the main database. The procedure
                    // itself comes from the heat or main database, depending on the header or the
                    // selected source.
                    try
                    {
                        using (ISession session = DB.CreateSession(Common.DBKind.Main))
                        {
                            StateMachine.LoadPathsAndTransitions(session);
                        }
                        if (restoreInterruptedSession)
                        {
                            using (ISession session = DB.CreateSession(isHeatProcedure ? Common.DBKind.Heat : Common.DBKind.Main))
                            {
                                StateMachine.LoadProcedure(session, dbName, isHeatProcedure);
                                StateMachine.LoadProcedureParams(StateMachine.Procedure);
                                int allCounters = 0;
                                foreach (Test testTemp in StateMachine.Procedure.Tests)
                                {
                                    allCounters += testTemp.MoreParams.Count;
                                }
                            }
                        }
                        else
                        {
                            // A new procedure loads only when a source and a resolved name were
                            // selected. Otherwise Procedure stays null and the operator is asked
                            // again.
                            if (ProcessData.SelectedProcedure is not null && (ProcessData.SelectedProcedure.ResolvedSource != Common.ProcedureSelection.Undefined) && !string.IsNullOrEmpty(ProcessData.SelectedProcedure.ResolvedName))
                            {

                                // For a cycle, unless the calendar returns exactly one
                                // InvokeBeforeCycle event, its InvokeInsideCycle events give the
                                // cycle order passed to LoadProcedure. An empty list is passed
                                // otherwise.
                                if (selection == Selection.Cycle)
                                {
                                    if (ServeCalendarEventsInvokeXY(Config.CalendarEvent.AutoAction.InvokeBeforeCycle).Count != 1)
                                    {                   // automated Start action 
                                        cycleOrder = ServeCalendarEventsInvokeXY(Config.CalendarEvent.AutoAction.InvokeInsideCycle);
                                    }
                                }

                                using (ISession session = DB.CreateSession(ProcessData.SelectedProcedure.ResolvedSource == Common.ProcedureSelection.HeatDB ? Common.DBKind.Heat : Common.DBKind.Main))
                                {
                                    StateMachine.LoadProcedure(session, ProcessData.SelectedProcedure.ResolvedName, ProcessData.SelectedProcedure.ResolvedSource == Common.ProcedureSelection.HeatDB, cycleOrder);
                                    StateMachine.LoadProcedureParams(StateMachine.Procedure);
                                    int allCounters = 0;
                                    foreach (Test testTemp in StateMachine.Procedure.Tests)
                                    {
                                        allCounters += testTemp.MoreParams.Count;
                                    }
                                }
                            }
                            else
                            {
                                StateMachine.Procedure = null;
                            }
                        }
                    }
                    catch (Exception ex)
                    {
                        // Any failure while loading leaves Procedure null, so the loop asks for a
                        // selection again.
                        string msg = ex.Message;
                        StateMachine.Procedure = null;
                    }
                except:;
                    // The selection loop is left only once a procedure is loaded.
                    if (StateMachine.Procedure is not null)
                    {
                        break;
                    }
                }
            }
            // A procedure with an AltProcName needs legalizator approval. A refusal goes back to
            // procedure selection.
            if (!string.IsNullOrEmpty(StateMachine.Procedure.AltProcName) && !IsApprovedByLegalizator())
            {
                goto selectProcedure;
            }
            int length = StateMachine.Procedure.Tests.Count;
            Bridge.OnError(this, string.Empty);

            // An interrupted session reloads all process data, including the batch results, from
            // its file. Every other start clears session data instead.
            if (selection == Selection.RestoreInterruptedSession)
            {
                if (!ProcessData.LoadProcessData())
                {
                    Bridge.OnError(this, "Restorig interrupted session failed");
                    goto endBatch;
                }
            }
            else
            {
                ClearSessionData();
            }


            // Create new batch results
            int nextBatchNr = Program.LocalSettings.BatchNr;
            // The batch number comes from the local settings and is raised only after a batch is
            // saved in finish. A batch abandoned before saving leaves the number for the next one.
            if (StateMachine.ControlBoardMain is UniCB)
            {
                (StateMachine.ControlBoardMain as UniCB).IsUIBlocked = StateMachine.Procedure.ManualCtrlDisabled;
            }
            Bridge.Bench2UI(ButtonsEtc.StopBtnEn);

            log.FatalFormat("New measurement session started: batch = {0}, procedure = {1}", nextBatchNr, StateMachine.Procedure.Name);

            // A restored batch is built fresh for the current procedure and then overlaid with the
            // stored batch whose number the UI holds in Bridge.BatchNr.
            if (selection == Selection.RestoreBatch)
            {
                ProcessData.BatchRslts = CreateNewBatchResults(nextBatchNr, StateMachine.Procedure);
                RestoreBatchResults(Bridge.BatchNr, ref ProcessData.BatchRslts);
            }
            else if (selection == Selection.RestoreAndFixBatch)
            {
                ProcessData.BatchRslts = CreateNewBatchResults(nextBatchNr, StateMachine.Procedure);
                RestoreBatchResults(Bridge.BatchNr, ref ProcessData.BatchRslts);
                // RestoreAndFixBatch keeps enabled only meters that failed with the sealing flag
                // set. Meters that passed, or failed without that flag, are disabled, so only
                // sealing failures are tested again.
                for (int i = 0; i < ProcessData.BatchRslts.Batch.WaterMeters.Count; i++)
                {
                    WaterMeter wmr = ProcessData.BatchRslts.Batch.WaterMeters[i];
                    if (wmr is null || wmr.Disabled)
                    {
                        continue;
                    }

                    if (wmr.Passed)
                    {
                        wmr.Disabled = true;
                        continue;
                    }

                    if ((wmr.ErrorFlags & SealingErrorFlag) == 0)        // Not Passed, and failed different way then sealing
                    {
                        wmr.Disabled = true;
                        continue;
                    }

                    if (!wmr.Disabled)
                    {
                        // For a fixed list of user names, the sealing flag is cleared at once.
                        // Their evaluated "Kontrola montaze" results from the iPerlCommunication
                        // method are then marked done and passed.
                        if (Users.CurrentUser.UserName() == "operator_a" || Users.CurrentUser.UserName() == "operator_b" || Users.CurrentUser.UserName() == "operator_c"|| Users.CurrentUser.UserName() == "operator_d")
                        {
                            wmr.ErrorFlags &= ~SealingErrorFlag;
                            foreach (MeterTestRslt mtr in wmr.MeterTestRslts)
                            {
                                if (mtr.TestData().Evaluate && mtr.TestData().Name == "Kontrola montaze" && mtr.TestData().Method == "iPerlCommunication")
                                {
                                    mtr.TestDone = true;
                                    mtr.Passed = true;
                                }
                            }
                        }
                    }
                }
            }
            else if (selection == Selection.RestoreInterruptedSession)
            {
                // BatchRslts were loaded with ProcessData
            }
            else
            {
                // A new batch takes variant, order name, workflow and laser marking from the
                // selected procedure. Without a selection these stay empty strings.
                string selectedVariant = "";
                string selectedOrder ="";
                string workflow = "";
                string laserMarking = "";
                if (ProcessData.SelectedProcedure != null)
                {
                    selectedVariant = ProcessData.SelectedProcedure.Variant;
                    selectedOrder = ProcessData.SelectedProcedure.OrderInfo != null ? ProcessData.SelectedProcedure.OrderInfo.POName : string.Empty;
                    workflow = ProcessData.SelectedProcedure.Workflow;
                    laserMarking = ProcessData.SelectedProcedure.LaserMarking;
                }
                ProcessData.BatchRslts = CreateNewBatchResults(nextBatchNr, StateMachine.Procedure, selectedVariant, selectedOrder, workflow, laserMarking);
            }
            // The remote flag and the cycle start time are copied from the state machine and the
            // batch, after every branch has set BatchRslts.
            ProcessData.BatchRslts.Batch.IsRemoteProcedure = StateMachine.IsRemoteProcedure;
            StateMachine.CycleStartTimeStamp = ProcessData.BatchRslts.Batch.StartTime;

            Bridge.OnProcedureSelected(this, new ProcedureSelectedEventArgs(StateMachine.Procedure));
            // Only new batches open the cycle begin form. Restored batches skip it. If the form is
            // not opened, the batch ends through endBatch.
            if (selection != Selection.RestoreBatch && selection != Selection.RestoreAndFixBatch && selection != Selection.RestoreInterruptedSession && !OpenCycleBeginForm())
            {
                goto endBatch;
            }

            // Start
            List<IOperation> inOps = new List<IOperation>();
            // The '~'-separated ResultsWriter list is read as component names. Each one that is an
            // IStartInfoReader adds an operation reading start info for the batch meters. A reader
            // that throws is reported and skipped, and the session continues.
            string[] startInfoReaders = StateMachine.Procedure.ResultsWriter is not null ? StateMachine.Procedure.ResultsWriter.Split('~') : new string[0];
            foreach (string s in startInfoReaders)
            {
                if ((MelsaviaComponents.FindComponent(s) as IStartInfoReader) is IStartInfoReader iir)
                {
                    try
                    {
                        IOperation ro = iir.ReadStartInfoOp(ProcessData.BatchRslts.Batch.WaterMeters);
                        if (ro is not null)
                        {
                            inOps.Add(ro);
                        }
                    }
                    catch (Exception ex)
                    {
                        Bridge.OnError(this, string.Format(MELSAVIA.Resources.Strings.Component_0_crashed_Results_not_saved, s));
                        log.FatalFormat("StartInfoReader {0} crashed: {1}", s, ex.Message);
                    }
                }

            }
            // The start and end transitions are looked up by the names stored in the procedure. If
            // a name repeats, the last match wins. A missing name leaves null.
            TransitionSequence transBeg = null;
            TransitionSequence transEnd = null;
            foreach (TransitionSequence t1 in StateMachine.TransitionSequences)
            {
                if (t1.Name == StateMachine.Procedure.TransitionStart)
                {
                    transBeg = t1;
                }

                if (t1.Name == StateMachine.Procedure.TransitionEnd)
                {
                    transEnd = t1;
                }
            }

            // Q1 to Q3, single tests and restored interrupted sessions go straight to purged,
            // skipping both the fill question and purging.
            if (selection == Selection.Q1 || selection == Selection.Q2 || selection == Selection.Q3 || selection == Selection.Test || selection == Selection.RestoreInterruptedSession)
            {
                goto purged;
            }
            // A cycle on an already filled bench, and any restored batch, asks whether to fill
            // with water. No skips purging, Stop returns to procedure selection and Yes continues
            // with the purge. A cycle on a bench that is not filled purges without asking.
            if ((selection == Selection.Cycle && ProcessData.FillState == Common.FillState.Filled)
                || selection == Selection.RestoreBatch || selection == Selection.RestoreAndFixBatch || selection == Selection.RestoreInterruptedSession)
            {
                State.Create("MainSeq : Answer a question").AddOperation(new AskYesNoOp(MELSAVIA.Resources.Strings.Fill_with_water)).AddOperation(this.checkUiOp).EnterState();
                do
                {
                    events = StateMachine.WaitRunDevsRunOps(false);
                    if (events.Contains(Event.No))
                    {
                        goto purged;
                    }
                    else if (events.Contains(Event.UiCmdStop))
                    {
                        goto selectProcedure;
                    }

                }
                while (!events.Contains(Event.Yes));
            }





            // Purge water from the system including Work test cycle content
        purge:
            CollectSimultSteps();
            // Purging: the simultaneous groups are collected again. If any test runs with the
            // purge, the begin form must be closed first and the communication form is opened on
            // the UI thread before the start transition runs.
            if (simultWithPurgingCount > 0)
            {
                #region CollectSimultSteps

                if (WaitBeginFormClosed() == UIFlowControl.Stop)
                {
                    goto endBatch;
                }

                ProcessData.RegisterReaders = StateMachine.GetMetersPath(simultWithPurgingTests[0]).RegisterReaders;
                IRegReader iReg = ProcessData.RegisterReaders.FirstOrDefault((x) => x is not null);
                if (iReg is TestMethods.iPerlCommunication.iPerlHead.IperlHead)
                {
                    _ = Program.MainWnd.Invoke(new CommunicationFormDlgt(OpenIPerlCommForm), this, simultWithPurgingCfg, simultWithPurgingProcParams, simultWithPurgingTests, simultWithPurgingTestParams);
                }
                else if (iReg is S640Stream)
                {
                    _ = Program.MainWnd.Invoke(new CommunicationFormDlgt(OpenS640CommForm), this, simultWithPurgingCfg, simultWithPurgingProcParams, simultWithPurgingTests, simultWithPurgingTestParams);
                }

                #endregion
            }
            // The start transition fills and purges the system. Stop or Error closes a
            // communication form opened above before jumping.
            Event purge_end = Transition(transBeg, TransitionContext.PurgeBegin);
            if (purge_end == Event.UiCmdStop)
            {
                if (simultWithPurgingCount > 0)
                {
                    CloseCommunicationForm();
                }

                goto endBatch;
            }
            else if (purge_end == Event.Error)
            {
                if (simultWithPurgingCount > 0)
                {
                    CloseCommunicationForm();
                }

                goto error;
            }

            // When a communication form or start-info reads are in use, the sequence waits until
            // the form and the last data entry component, if set, both report completion. Stop
            // closes the form and ends the batch.
            if (simultWithPurgingCount > 0 || inOps.Count > 0)
            {
                bool completed = modelessDlg is not IHasCompleted ? true : (modelessDlg as IHasCompleted).Completed;
                if (lastDataEntryCmpnt != null)
                {
                    completed = completed && lastDataEntryCmpnt.Completed;
                }

                if (!completed)
                {
                    State.Create("MainSeq : Wait until the entry form is closed").AddOperation(this.checkUiOp).EnterState();
                    do
                    {
                        events = StateMachine.WaitRunDevsRunOps(false);
                        if (events.Contains(Event.UiCmdStop))
                        {
                            CloseCommunicationForm();
                            goto endBatch;
                        }
                        completed = modelessDlg is not IHasCompleted ? true : (modelessDlg as IHasCompleted).Completed;
                        if (lastDataEntryCmpnt != null)
                        {
                            completed = completed && lastDataEntryCmpnt.Completed;
                        }
                    }
                    while (!completed);
                }

                modelessDlg = null;
            }

        // purged: from here on the bench counts as filled, whether it was purged or purging was
        // skipped.
        purged:
            ProcessData.FillState = Common.FillState.Filled;
            Bridge.Bench2UI(ButtonsEtc.ShowBenchFilled);

            // Start-info reads run only for cycles and restored batches, after filling. Stop ends
            // the batch and Error goes to the error label.
            if (selection == Selection.Cycle || selection == Selection.RestoreBatch || selection == Selection.RestoreAndFixBatch)
            {

                if (inOps.Count > 0)
                {
                    State.Create("MainSeq : Reading start info from DB").AddOperations(inOps).AddOperation(this.checkUiOp).EnterState();
                    do
                    {
                        events = StateMachine.WaitRunDevsRunOps(false);
                        if (events.Contains(Event.Error))
                        {
                            goto error;
                        }
                        else if (events.Contains(Event.UiCmdStop))
                        {
                            goto endBatch;
                        }
                    }
                    while (events.Contains(Event.Busy));
                    // A failed start-info read is only logged, and the session continues.
                    if (events.Contains(Event.InfoNotRead))
                    {
                        log.ErrorFormat("StartInfoReader failed to read data from the database");
                    }
                    else if (selection == Selection.RestoreAndFixBatch && Users.CurrentUser.UserName() != "operator_a")
                    {
                        // For RestoreAndFixBatch with any user other than one fixed name, the
                        // sealing flag of each enabled meter is set from LastRecordIsNok. Its
                        // evaluated "Kontrola montaze" iPerlCommunication results then pass or
                        // fail to match, with the sealing bit added to failed ones.
                        for (int i = 0; i < ProcessData.BatchRslts.Batch.WaterMeters.Count; i++)
                        {
                            WaterMeter wmr = ProcessData.BatchRslts.Batch.WaterMeters[i];
                            if (wmr is null || wmr.Disabled)
                            {
                                continue;
                            }

                            foreach (MeterTestRslt mtr in wmr.MeterTestRslts)
                            {
                                if (mtr.TestData().Evaluate && mtr.TestData().Name == "Kontrola montaze" && mtr.TestData().Method == "iPerlCommunication")
                                {
                                    if (wmr.LastRecordIsNok)
                                    {
                                        wmr.ErrorFlags |= SealingErrorFlag;
                                    }
                                    else
                                    {
                                        wmr.ErrorFlags &= ~SealingErrorFlag;
                                    }

                                    if ((wmr.ErrorFlags & SealingErrorFlag) != 0)      // Not Passed, and failed different way then sealing
                                    {
                                        mtr.ErrorIndicators |= SealingErrorFlag;
                                        mtr.Passed = false;
                                    }
                                    else
                                    {
                                        mtr.Passed = true;
                                    }
                                }
                            }
                        }
                    }
                    // An empty completed-test notification lets the UI refresh after the start
                    // info has been read.
                    Bridge.OnTestCompleted(this, new TestCompletedEventArgs(string.Empty, null));

                }
            }

            // Cycle, single test and Q selections run at once. Restored batches and sessions first
            // wait for the operator's next choice.
            if (selection == Selection.Cycle || selection == Selection.RestOfCycle || selection == Selection.Test || selection == Selection.Q1 || selection == Selection.Q2 || selection == Selection.Q3)
            {
                goto randomNumbers;
            }
            else if (selection == Selection.RestoreInterruptedSession)
            {
                // Progress is replayed for every restored test result, so the UI shows what the
                // interrupted session had already done.
                foreach (TestRslt tr in ProcessData.BatchRslts.Batch.TestRslts)
                {
                    Bridge.OnTestProgress(this, new TestProgressEventArgs(tr));
                }
            }

        // The reason for the 'non-beautiful' repetition of the
        // following block is that we have to let the user see what
        // tests are meant to be run (pictures & description) before he
        // selects any of them, but his selection - as the only one - tells
        // us what do do next. So we have to wait for the procedure
        // to be uploaded first before we can let him make his selection
        makeSelection:
            selection = MakeSelection(MKSelContext.InsideProcedure);
            // The selection repeats here after each test, cycle or error recovery. Shutdown ends
            // Execute.
            if (Selection.Shutdown == selection)
            {
                Shutdown(false);
                return;
            }
            procText = (selection == Selection.Q1) ? "Q1" : (selection == Selection.Q2) ? "Q2" : (selection == Selection.Q3) ? "Q3" : Program.MainWnd.BenchControlPanel.TestName;
            Bridge.OnError(this, string.Empty);
            // PurgeBegin fills again and collects the simultaneous groups again. PurgeEnd marks
            // the bench Empty and evacuates, then asks again. Break unblocks the UI and ends the
            // procedure without saving. SaveResults goes to finish. All other selections run
            // tests.
            if (Selection.PurgeBegin == selection)
            {
                goto purge;
            }
            else if (Selection.PurgeEnd == selection)
            {
                // Empty system
                ProcessData.FillState = Common.FillState.Empty;

                Event evacuation = DoEvacuation(transEnd);
                if (evacuation == Event.UiCmdStop)
                {
                    goto endBatch;
                }
                else if (evacuation == Event.Error)
                {
                    goto error;
                }

                goto makeSelection;
            }

            else if (Selection.Break == selection)
            {
                if (StateMachine.ControlBoardMain is UniCB)
                {
                    (StateMachine.ControlBoardMain as UniCB).IsUIBlocked = false;   // Downward compatibility
                }
                Bridge.Bench2UI(ButtonsEtc.ShowBenchEmpty);
                Bridge.OnProcedureCompleted(this, new ProcedureCompletedEventArgs(StateMachine.Procedure));
                goto selectProcedure;
            }
            else if (Selection.SaveResults == selection)
            {
                goto finish;
            }
            randomNumbers:
            Bridge.OnError(this, string.Empty);
            // Tests do not start while the begin form is open. Stopping it ends only the cycle,
            // keeping the batch.
            if (UIFlowControl.Stop == WaitBeginFormClosed())
            {
                goto endCycle;
            }

            Bridge.Bench2UI(ButtonsEtc.StopBtnEn);
            // After a single test or Q selection, the operator may continue the cycle from that
            // test: Yes gives RestOfCycle, No runs only that test, and Stop returns to procedure
            // selection.
            if (selection != Selection.Cycle)
            {
                State
                    .Create("MainSeq : Continue in the cycle?")
                    .AddOperation(new Operations.AskYesNoOp(MELSAVIA.Resources.Strings.Continue_in_the_cycle))
                    .AddOperation(this.checkUiOp)
                    .EnterState();
                do
                {
                    events = StateMachine.WaitRunDevsRunOps(false);
                    if (events.Contains(Event.Yes))
                    {
                        selection = Selection.RestOfCycle;
                        break;
                    }
                    else if (events.Contains(Event.No))
                    {
                        break;
                    }
                    else if (events.Contains(Event.UiCmdStop))
                    {
                        goto selectProcedure;
                    }
                }
                while (1 == 1);
            }

            if (selection == Selection.Cycle || selection == Selection.RestOfCycle)
            {
                // Second-pass evaluations requested by tests are collected here and run only after
                // the last test of the cycle.
                IList<DeferredTestEvaluationData> deferredEvals = new List<DeferredTestEvaluationData>();
                bool firstTest = true;
                int start = -1;
                // RestOfCycle starts at the first instance named by procText. That index must be
                // outside both simultaneous groups. Example: 8 instances, purging count 1 and
                // evacuation count 2 allow only indexes 1 to 5. Otherwise the operator must choose
                // again.
                if (selection == Selection.RestOfCycle)
                {
                    for (int i = 0; i < StateMachine.TestInstances.Length; ++i)
                    {
                        if (procText == StateMachine.TestInstances[i].Name)
                        {
                            start = i;
                            break;
                        }
                    }
                    if (start < simultWithPurgingCount || start >= StateMachine.TestInstances.Length - simultWithEvacuationCount)
                    {
                        Bridge.OnError(this, string.Format("No test specified"));
                        goto makeSelection;
                    }
                }
                else
                {
                    start = simultWithPurgingCount;
                }

                // Get TEST time estimate
                double estimateCycleTime = 0;
                // Before any test runs, each remaining test gets 10 added to its TestTime in the
                // estimate, and its paths are checked. Outer-loop start and end components skip
                // the path check. A path error aborts the cycle before anything moves.
                for (int i = start; i < StateMachine.TestInstances.Length - simultWithEvacuationCount; i++)
                {
                    Test test = StateMachine.TestInstances[i].Test;
                    estimateCycleTime += test.TestTime + 10;
                    IComponent comp = MelsaviaComponents.FindComponent(test.Method);
                    if (comp is not Rig.TestMethods.OuterLoop.Start.Component && comp is not Rig.TestMethods.OuterLoop.End.Component && (!StateMachine.GetPaths(test, StateMachine.Procedure.MetersKind == Common.MetersKind.Heat, out ProcessData.inPath, out ProcessData.benchPath, out ProcessData.outPath, out ProcessData.sensPath, out ProcessData.heatMetersPath, out ProcessData.transitionBefore, out ProcessData.transitionBetween, out ProcessData.transitionAfter, out string message)))
                    {
                        Bridge.OnError(this, message);
                        goto makeSelection;
                    }
                }

                bool collectorShouldRun = false;
                IComponent collectorComp = MelsaviaComponents.FindFirstSequenceComponentImpl<IProcedureCameraCollect>();
                // Main cycle loop over the tests between the two simultaneous groups. It reports
                // progress, runs transitions and routes results to the labels.
                for (int i = start; i < StateMachine.TestInstances.Length - simultWithEvacuationCount; i++)
                {
                    #region Nastaveni ProcessData.   nextInPath, nextBenchPath, nextOutPath, nextSensPath, nextTransitionBefore=null

                    Test testTemp = null;
                    // The next test whose method does transitions is found so its paths, flow
                    // range, pump power, short pulses and PID coefficient can be put in
                    // ProcessData. The current test can then prepare for it. Without one, the next
                    // paths are cleared.
                    for (int j = i + 1; j < StateMachine.TestInstances.Length - simultWithEvacuationCount; j++)
                    {
                        Test test = StateMachine.TestInstances[j].Test;
                        if (test is null)
                        {
                            continue;
                        }

                        if (!(MelsaviaComponents.FindComponent(test.Method) is ITestMethod nextTestMethod && nextTestMethod.DoTransitions()))
                        {
                            continue;
                        }

                        testTemp = test;
                        break;
                    }
                    if (testTemp is not null)
                    {
                        IComponent comp = MelsaviaComponents.FindComponent(testTemp.Method);
                        if (comp is not Rig.TestMethods.OuterLoop.Start.Component && comp is not Rig.TestMethods.OuterLoop.End.Component && !StateMachine.GetPaths(testTemp, StateMachine.Procedure.MetersKind == Common.MetersKind.Heat, out ProcessData.nextInPath, out ProcessData.nextBenchPath, out ProcessData.nextOutPath, out ProcessData.nextSensPath, out ProcessData.nextHeatMetersPath, out ProcessData.nextTransitionBefore, out TransitionSequence tbet, out TransitionSequence tafter, out string message))
                        {
                            Bridge.OnError(this, message);
                            goto makeSelection;
                        }

                        ProcessData.nextQfrom = testTemp.QfromM3ph();
                        ProcessData.nextQto = testTemp.QtoM3ph();
                        ProcessData.nextPumpPower = testTemp.PumpPower;
                        ProcessData.nextShortPulses = testTemp.ShortPulses;
                        // Without a next outlet path the PID coefficient defaults to 1.
                        ProcessData.nextPidCoef = ProcessData.nextOutPath is not null ? ProcessData.nextOutPath.PidCoef : 1;
                    }
                    else
                    {
                        ProcessData.nextInPath = null;
                        ProcessData.nextBenchPath = null;
                        ProcessData.nextOutPath = null;
                        ProcessData.nextSensPath = null;
                        ProcessData.nextHeatMetersPath = null;
                        ProcessData.nextTransitionBefore = null;
                    }
                    #endregion
                    TestInstance ti = StateMachine.TestInstances[i];

                    IComponent comp2 = MelsaviaComponents.FindComponent(ti.Test.Method);
                    // The current test's paths are written into ProcessData for the test method to
                    // read. Failure reports the message and returns to the selection.
                    if (!StateMachine.GetPaths(ti.Test, StateMachine.Procedure.MetersKind == Common.MetersKind.Heat, out ProcessData.inPath, out ProcessData.benchPath, out ProcessData.outPath, out ProcessData.sensPath, out ProcessData.heatMetersPath, out ProcessData.transitionBefore, out ProcessData.transitionBetween, out ProcessData.transitionAfter, out string msg))
                    {
                        Bridge.OnError(this, msg);
                        goto makeSelection;
                    }

                    // The start and end masses use the outlet scale's display format when it
                    // defines one.
                    if (ProcessData.outPath is not null && ProcessData.outPath.Scale is not null && !string.IsNullOrEmpty(ProcessData.outPath.Scale.Format))
                    {
                        ProcessData.StartMass.Format = ProcessData.outPath.Scale.Format;
                        ProcessData.EndMass.Format = ProcessData.outPath.Scale.Format;
                    }

                    // The method must support the procedure's meter kind. Otherwise the cycle
                    // stops with the cannot-be-used message and the operator is asked again.
                    if (comp2 is ITestMethod testMethod && testMethod.CanTest(StateMachine.Procedure.MetersKind))
                    {
                        StateMachine.LoadTestParams(ti.Test);

                        if (!testMethod.CheckDeviceCaps(ti.Test, ProcessData.outPath, out string message))
                        {
                            Bridge.OnError(this, message);
                            goto makeSelection;
                        }

                        // The control board is pointed at the outlet path's devices, and register
                        // readers come from the sensor path, or null when it has none.
                        StateMachine.ControlBoardMain.Devices = ProcessData.outPath;
                        ProcessData.RegisterReaders = ProcessData.sensPath is not null && ProcessData.sensPath.RegisterReaders is not null ? ProcessData.sensPath.RegisterReaders : null;

                        if (MelsaviaComponents.FindComponent(ti.Test.TempControl) is ITempControl tc)
                        {
                            // The temperature setpoint is the midpoint of the test's limits, for
                            // example limits 15 and 25 give 20.
                            tc.SetTemperatureSetpoint((ti.Test.TempLimLo + ti.Test.TempLimHi) / 2);
                        }

                        Event eventsBefore = Event.Done;
                        Event eventsBetween = Event.Done;
                        Event eventsAfter = Event.Done;

                        // Methods without transitions get 1 for the before and after estimates.
                        // The array passed to SetEstimatedTimes mixes these with fixed values and
                        // the test time plus 15.
                        int timeBefore = testMethod.DoTransitions() ? GetTransitionTimeEst(ProcessData.transitionBefore) : 1;
                        if (testMethod.DoTransitions()) GetTransitionTimeEst(ProcessData.transitionBetween);
                        int timeAfter = testMethod.DoTransitions() ? GetTransitionTimeEst(ProcessData.transitionAfter) : 1;

                        TestProgressEventArgs.SetEstimatedTimes(new[] { 1, timeBefore, 1, 30, 0, Convert.ToInt32(ti.Test.TestTime) + 15, timeAfter, 0 });
                        Bridge.OnTestProgress(this, new TestProgressEventArgs(ti.Test, ti.Repetition, Common.Progress.TestStarting));

                        bool repeatTest = true;
                        // Repetitions of one Test share transitions. The before transition runs
                        // only on the first run of a test, meaning the first cycle index, a test
                        // differing from the previous instance, or the first test executed in this
                        // pass. The between or after transition follows only the last run, meaning
                        // the last index or a differing next instance.
                        bool isFirstRun = (i == simultWithPurgingCount || ti.Test != StateMachine.TestInstances[i - 1].Test) || firstTest;
                        bool isLastRun = i == StateMachine.TestInstances.Length - simultWithEvacuationCount - 1 || ti.Test != StateMachine.TestInstances[i + 1].Test;
                        firstTest = false;
                        if (testMethod.DoTransitions())
                        {
                            // On repeated runs a null transition is passed, so no before
                            // transition takes place.
                            eventsBefore = Transition(isFirstRun ? ProcessData.transitionBefore : null, TransitionContext.BeforeTest);
                            log.InfoFormat("Test {0}: Transition({1}, BeforeTest) returned {2}", ti.Name, ProcessData.transitionBefore is null ? "null" : ProcessData.transitionBefore.Name, eventsBefore);
                        }

                        // A failed before transition sends Error to the error label and Stop to
                        // endCycle. Any other non-Done result leaves the loop without running
                        // further tests, and the deferred evaluations below still run.
                        if (eventsBefore != Event.Done)
                        {
                            if (eventsBefore == Event.Error)
                            {
                                goto error;
                            }
                            else if (eventsBefore == Event.UiCmdStop)
                            {
                                goto endCycle;
                            }
                            break;      // Do not execute any test               
                        }

                        log.InfoFormat("Test {0}: Execute(., {1}, {2})", ti.Name, ti.Repetition, isLastRun);
                        // Tests that request a second pass and implement it have their
                        // intermediate data stored for evaluation after the whole cycle.
                        events = testMethod.Execute(ti.Test, ti.Repetition, isLastRun);
                        if (testMethod is IProcedureCameraShowAfter)
                        {
                            collectorShouldRun = collectorShouldRun || (testMethod as IProcedureCameraShowAfter).IsSupportedCollector(collectorComp);
                            log.InfoFormat("Set After test method done! Name: {0}, Do collect: {1}", testMethod.Name, collectorShouldRun);
                        }

                        if (events.Contains(Event.MakeSecondPass) && testMethod is ITestMethodWith2ndPass)
                        {
                            deferredEvals.Add(new DeferredTestEvaluationData(ti.Test, ti.Repetition, (testMethod as ITestMethodWith2ndPass).IntermediateData));
                        }
                        // repeatTest is true when the before transition finished and the test
                        // reported no error, configuration error, argument error or stop. It picks
                        // the progress shown and the transition that follows.
                        repeatTest = eventsBefore == Event.Done
                            && !events.Contains(Event.Error) && !events.Contains(Event.ConfigurationError) && !events.Contains(Event.OpArgumentError) && !events.Contains(Event.UiCmdStop);

                        Bridge.OnTestProgress(this, new TestProgressEventArgs(ti.Test, ti.Repetition, repeatTest ? Common.Progress.TestDone : Common.Progress.TestFailed));

                        // A RecoverableError skips transitions entirely. A successful run that is
                        // not the last and has no ErrorFlagsStop takes the between-tests
                        // transition. Every other case takes the after transition.
                        if (testMethod.DoTransitions() && !events.Contains(Event.RecoverableError))
                        {
                            if (repeatTest && !isLastRun && !events.Contains(Event.ErrorFlagsStop))
                            {
                                // Make transition before next test if necessary only
                                eventsBetween = Transition(ProcessData.transitionBetween, TransitionContext.BetweenTests);
                                log.InfoFormat("Test {0}: Transition({1}, BetweenTests) returned {2}", ti.Name, ProcessData.transitionBetween is null ? "null" : ProcessData.transitionBetween.Name, eventsBetween);
                            }
                            else
                            {
                                // Make transition after only if cycle is done or stopped
                                TransitionContext afterContext = repeatTest ? (ProcessData.nextTransitionBefore is not null && ProcessData.nextTransitionBefore.Name.ToLower().Contains("fastflow")) ? TransitionContext.AfterTestFastFlow : TransitionContext.AfterTest : TransitionContext.AfterTestFail;
                                // After a success, the context is AfterTestFastFlow when the next
                                // before transition's name contains "fastflow" in any case.
                                // Otherwise it is AfterTest, and a failure uses AfterTestFail.
                                eventsAfter = Transition(ProcessData.transitionAfter, afterContext);
                                log.InfoFormat("Test {0}: Transition({1}, {2}) returned {3}", ti.Name, ProcessData.transitionAfter is null ? "null" : ProcessData.transitionAfter.Name, afterContext, eventsAfter);
                            }
                        }

                        // The order matters: EndSession on the last cycle test saves results
                        // first. Then Error goes to the error label, ConfigurationError back to
                        // the selection, and OpArgumentError to its dialog. Stop, RecoverableError
                        // or ErrorFlagsStop end the cycle and reset valves.
                        if (i == StateMachine.TestInstances.Length - simultWithEvacuationCount - 1 && events.Contains(Event.EndSession))
                        {
                            goto finish;
                        }
                        else if (eventsBefore == Event.Error || eventsBetween == Event.Error || events.Contains(Event.Error))
                        {
                            goto error;
                        }
                        else if (events.Contains(Event.ConfigurationError))
                        {
                            goto makeSelection;
                        }
                        else if (events.Contains(Event.OpArgumentError))
                        {
                            goto opArgError;
                        }
                        else if (eventsBefore == Event.UiCmdStop || events.Contains(Event.UiCmdStop) || events.Contains(Event.RecoverableError))
                        {
                            goto endCycle;
                        }
                        else if (events.Contains(Event.ErrorFlagsStop))
                        {
                            goto endCycle;
                        }

                    }
                    else
                    {
                        Bridge.OnError(this, string.Format(MELSAVIA.Resources.Strings.Method_0_cannot_be_used, ti.Test.Method));
                        goto makeSelection;
                    }

                }
                // Second passes run in cycle order. The paths of each deferred test are restored
                // before its evaluation. Error, argument error or Stop interrupt the rest.
                foreach (DeferredTestEvaluationData data in deferredEvals)
                {
                    _ = StateMachine.GetPaths(data.Test, StateMachine.Procedure.MetersKind == Common.MetersKind.Heat, out ProcessData.inPath, out ProcessData.benchPath, out ProcessData.outPath, out ProcessData.sensPath, out ProcessData.heatMetersPath, out ProcessData.transitionBefore, out ProcessData.transitionBetween, out ProcessData.transitionAfter, out string message);

                    if (MelsaviaComponents.FindComponent(data.Test.Method) is ITestMethodWith2ndPass testMethodWith2ndPass && testMethodWith2ndPass.CanTest(StateMachine.Procedure.MetersKind))
                    {
                        StateMachine.LoadTestParams(data.Test);
                        StateMachine.ControlBoardMain.Devices = ProcessData.outPath;
                        ProcessData.RegisterReaders = ProcessData.sensPath is not null && ProcessData.sensPath.RegisterReaders is not null ? ProcessData.sensPath.RegisterReaders : null;
                        events = testMethodWith2ndPass.Execute2ndPass(data.Test, data.RepetNr, data.IntermediateData);
                        if (events.Contains(Event.Error))
                        {
                            goto error;
                        }
                        else if (events.Contains(Event.OpArgumentError))
                        {
                            goto opArgError;
                        }
                        else if (events.Contains(Event.UiCmdStop))
                        {
                            goto endCycle;
                        }
                    }
                }
                deferredEvals.Clear();

                // The camera collector runs once over all tests up to the evacuation group, but
                // only if a test reported that it supports the collector. Each test's exception is
                // logged and the rest continue.
                if ((collectorComp != null) && (true == collectorShouldRun))    // Run collector in Cycle
                {
                    (collectorComp as IProcedureCameraCollect).DefineParentProcess(StateMachine.Procedure);
                    for (int i = 0; i < StateMachine.TestInstances.Length - simultWithEvacuationCount; i++)   // Camera will take all passed data from results or from procedure.
                    {
                        try
                        {
                            TestInstance ti = StateMachine.TestInstances[i];
                            ITestMethod testMethod = collectorComp as ITestMethod;
                            log.InfoFormat("Test {0}: Execute(., {1}, {2})", ti.Name, ti.Repetition, true);
                            events = testMethod.Execute(ti.Test, ti.Repetition, true);
                        }
                        catch (Exception ex)
                        {
                            log.ErrorFormat("Read ", ex);
                        }
                    }
                }
                // After a cycle the operator chooses again. Results are saved only through
                // SaveResults or an EndSession event.
                goto makeSelection;
            }


            else // A procedure test only
            {
                // A single test is looked up by name. If none matches, an error is shown and the
                // operator is asked again.
                int testIndex = -1;
                for (int i = 0; i < StateMachine.TestInstances.Length; ++i)
                {
                    if (procText == StateMachine.TestInstances[i].Name)
                    {
                        testIndex = i;
                        break;
                    }
                }
                if (testIndex < 0)
                {
                    Bridge.OnError(this, string.Format("No test specified"));
                    goto makeSelection;
                }

                Test test = StateMachine.TestInstances[testIndex].Test;
                int repetNr = StateMachine.TestInstances[testIndex].Repetition;
                IComponent comp2 = MelsaviaComponents.FindComponent(test.Method);
                if (comp2 is not Rig.TestMethods.OuterLoop.Start.Component && comp2 is not Rig.TestMethods.OuterLoop.End.Component && !StateMachine.GetPaths(test, StateMachine.Procedure.MetersKind == Common.MetersKind.Heat, out ProcessData.inPath, out ProcessData.benchPath, out ProcessData.outPath, out ProcessData.sensPath, out ProcessData.heatMetersPath, out ProcessData.transitionBefore, out ProcessData.transitionBetween, out ProcessData.transitionAfter, out string message))
                {
                    Bridge.OnError(this, message);
                    goto makeSelection;
                }

                // Single tests always use three-decimal mass formatting, without looking at the
                // scale's own format.
                ProcessData.StartMass.Format = "F3";
                ProcessData.EndMass.Format = "F3";

                bool collectorShouldRun = false;
                IComponent collectorComp = MelsaviaComponents.FindFirstSequenceComponentImpl<IProcedureCameraCollect>();
                // Same preparation as in the cycle. Here the before transition always runs for
                // transition methods, and a second pass, if requested, runs straight after the
                // test.
                if (MelsaviaComponents.FindComponent(test.Method) is ITestMethod testMethod && testMethod.CanTest(StateMachine.Procedure.MetersKind))
                {
                    StateMachine.LoadTestParams(test);
                    if (!testMethod.CheckDeviceCaps(test, ProcessData.outPath, out message))
                    {
                        Bridge.OnError(this, message);
                        goto makeSelection;
                    }

                    StateMachine.ControlBoardMain.Devices = ProcessData.outPath;
                    ProcessData.RegisterReaders = ProcessData.sensPath is not null && ProcessData.sensPath.RegisterReaders is not null ? ProcessData.sensPath.RegisterReaders : null;

                    if (MelsaviaComponents.FindComponent(test.TempControl) is ITempControl tc)
                    {
                        tc.SetTemperatureSetpoint((test.TempLimLo + test.TempLimHi) / 2);
                    }

                    Event eventsBefore = Event.Done;
                    int timeBefore = testMethod.DoTransitions() ? GetTransitionTimeEst(ProcessData.transitionBefore) : 1;
                    if (testMethod.DoTransitions()) GetTransitionTimeEst(ProcessData.transitionBetween);
                    int timeAfter = testMethod.DoTransitions() ? GetTransitionTimeEst(ProcessData.transitionAfter) : 1;

                    TestProgressEventArgs.SetEstimatedTimes(new[] { 1, timeBefore, 1, 30, 0, Convert.ToInt32(test.TestTime) + 15, timeAfter, 0 });
                    Bridge.OnTestProgress(this, new TestProgressEventArgs(test, repetNr, Common.Progress.TestStarting));


                    if (testMethod.DoTransitions())
                        eventsBefore = Transition(ProcessData.transitionBefore, TransitionContext.BeforeTest);
                    if (eventsBefore == Event.Done)
                    {
                        events = testMethod.Execute(test, repetNr, true);
                        if (testMethod is IProcedureCameraShowAfter)
                        {
                            collectorShouldRun = collectorShouldRun || (testMethod as IProcedureCameraShowAfter).IsSupportedCollector(collectorComp);
                            log.InfoFormat("Set After test method done! Name: {0}, Do collect: {1}", testMethod.Name, collectorShouldRun);
                        }

                        if (events.Contains(Event.MakeSecondPass) && testMethod is ITestMethodWith2ndPass)
                        {
                            ITestMethodWith2ndPass testMethodWith2ndPass = testMethod as ITestMethodWith2ndPass;
                            events = testMethodWith2ndPass.Execute2ndPass(test, repetNr, testMethodWith2ndPass.IntermediateData);
                        }
                    }
                    // endCompleted decides the progress state, whether the collector runs and the
                    // after-transition context.
                    bool endCompleted = eventsBefore == Event.Done && !events.Contains(Event.Error) && !events.Contains(Event.ConfigurationError) && !events.Contains(Event.OpArgumentError) && !events.Contains(Event.UiCmdStop);


                    Bridge.OnTestProgress(this, new TestProgressEventArgs(test, repetNr, endCompleted ? Common.Progress.TestDone : Common.Progress.TestFailed));
                    // The collector runs only after a successful test. When RunCollector returns
                    // null, the test's own events are kept.
                    if (endCompleted && collectorComp != null && true == collectorShouldRun)        // Run collector in single test
                    {
                        events = RunCollector(collectorComp, test, repetNr) ?? events;
                    }

                    if (testMethod.DoTransitions())
                    {
                        TransitionContext afterContext = endCompleted ? TransitionContext.AfterTest : TransitionContext.AfterTestFail;
                        Transition(ProcessData.transitionAfter, afterContext);
                    }

                    Bridge.OnTestProgress(this, new TestProgressEventArgs(test, repetNr, endCompleted ? Common.Progress.TestDone : Common.Progress.TestFailed));

                    // Unlike the cycle, a ConfigurationError here also opens the
                    // configuration-error dialog. A successful test returns to the selection.
                    if (eventsBefore == Event.Error || events.Contains(Event.Error))
                    {
                        goto error;
                    }
                    else if (events.Contains(Event.ConfigurationError) || events.Contains(Event.OpArgumentError))
                    {
                        goto opArgError;
                    }
                    else if (eventsBefore == Event.UiCmdStop)
                    {
                        goto endCycle;
                    }
                    else if (events.Contains(Event.UiCmdStop))
                    {
                        goto endCycle;
                    }

                    goto makeSelection;
                }
                else
                {
                    Bridge.OnError(this, string.Format("{0} cannot be used", test.Method));
                    goto makeSelection;
                }
            }

        // Finish a test = the whole procedure or
        // cycle cannot be resumed, only started anew
        // Results are stored, pico-collect etc.

        finish:
            Bridge.OnError(this, string.Empty);
            // Finish: a begin form still open must be closed before results are handled. If the
            // last events show it already closed, it is released.
            Bridge.Bench2UI(ButtonsEtc.StopBtnEn);
            if (State.LastEvents.Contains(Event.ModelessFormIsOpen))
            {
                if (UIFlowControl.Stop == WaitBeginFormClosed())
                {
                    goto endBatch;
                }
            }
            else if (State.LastEvents.Contains(Event.ModelessFormClosed))
            {
                CloseBeginForm();
            }
            Bridge.OnActivity(this, MELSAVIA.Resources.Strings.Enter_protocol_data);

            // A data entry component with a cycle end form shows it for the batch meters. The
            // sequence waits until the form reports closed, and Stop abandons the batch without
            // saving.
            GenericDevices.IDataEntry iDataEntry = MelsaviaComponents.FindComponent(StateMachine.Procedure.DataEntry) as GenericDevices.IDataEntry;
            if (iDataEntry is GenericDevices.IHasCycleEndForm)
            {
                IOperation cycleEndOp = (iDataEntry as GenericDevices.IHasCycleEndForm).ShowCycleEndFormOp(ProcessData.BatchRslts.Batch.WaterMeters);
                if (cycleEndOp is not null)
                {
                    State.Create("MainSeq : Enter end data").AddOperation(cycleEndOp).AddOperation(this.checkUiOp).EnterState();
                    do
                    {
                        events = StateMachine.WaitRunDevsRunOps(false);
                        if (events.Contains(Event.UiCmdStop))
                        {
                            goto endBatch;
                        }
                    }
                    while (!events.Contains(Event.ModelessFormClosed));
                }
            }

            // One pass with only checkUiOp lets a pending Stop still cancel the save.
            State.Create("MainSeq : Collector").AddOperation(this.checkUiOp).EnterState();
            events = StateMachine.WaitRunDevsRunOps(false);
            if (events.Contains(Event.UiCmdStop))
            {
                goto endBatch;
            }

            // Collect and close the batch results, save them
            // to the database and print results
            IComponent finalCollectorComp = MelsaviaComponents.FindFirstSequenceComponentImpl<IProcedureCameraCollect>();
            // The final collector runs once for every test instance, including both simultaneous
            // groups.
            if (finalCollectorComp is not null)
            {
                for (int i = 0; i < StateMachine.TestInstances.Length; ++i) // Camera will take all passed data from results or from procedure. repetNr not needed
                {
                    int testIndex = i;
                    Test test = StateMachine.TestInstances[testIndex].Test;
                    int repetNr = StateMachine.TestInstances[testIndex].Repetition;
                    events = RunCollector(finalCollectorComp, test, repetNr);
                }
            }

            // The batch end time is the latest test end time. With no test results it stays
            // DateTime.MinValue.
            DateTime testTime = DateTime.MinValue;
            if (ProcessData.BatchRslts.Batch.TestRslts is not null)
            {
                foreach (TestRslt tr in ProcessData.BatchRslts.Batch.TestRslts)
                {
                    if (tr.EndTime > testTime)
                    {
                        testTime = tr.EndTime;
                    }
                }
            }

            ProcessData.BatchRslts.Batch.EndTime = testTime;
            ProcessData.BatchRslts.Batch.SaveTime = DateTime.Now;
            Results.Utils.GetCounterStates(ProcessData.BatchRslts.Batch, Program.LocalSettings.Counters);

            // Results whose Publish is Normal or ErrorsOnly and that do not evaluate are removed,
            // from both the batch test list and each meter's list. Results with other publish
            // settings are kept. Indexes run backwards so RemoveAt does not skip entries.
            for (int i1 = ProcessData.BatchRslts.Batch.TestRslts.Count - 1; i1 >= 0; i1--)  // Remove disabled meterTestRslt
            {
                foreach (WaterMeter wmr in ProcessData.BatchRslts.Batch.WaterMeters)
                {
                    for (int j1 = wmr.MeterTestRslts.Count - 1; j1 >= 0; j1--)
                    {
                        MeterTestRslt mtr = wmr.MeterTestRslts[j1];
                        if (mtr.Publish() == Common.Publish.Normal || mtr.Publish() == Common.Publish.ErrorsOnly)
                        {
                            if (!mtr.Evaluate())
                            {
                                wmr.MeterTestRslts.RemoveAt(j1);
                            }
                        }
                    }
                }

                TestRslt tr = ProcessData.BatchRslts.Batch.TestRslts[i1];
                if (tr.Publish() == Common.Publish.Normal || tr.Publish() == Common.Publish.ErrorsOnly)
                {
                    if (!tr.Evaluate())
                    {
                        ProcessData.BatchRslts.Batch.TestRslts.RemoveAt(i1);
                    }
                }

            }

            // Disabled meters are removed from the saved batch. Each remaining meter's Passed is
            // worked out again from its test results.
            for (int i = ProcessData.BatchRslts.Batch.WaterMeters.Count - 1; i >= 0; i--)
            {
                WaterMeter wmr = ProcessData.BatchRslts.Batch.WaterMeters[i];
                if (wmr.Disabled)
                {
                    ProcessData.BatchRslts.Batch.WaterMeters.RemoveAt(i);
                }
                else
                {
                    wmr.Passed = wmr.PassedFromTests();
                }
            }
            Bridge.OnActivity(this, MELSAVIA.Resources.Strings.Saving_and_printing_results);

            // The batch is saved with RsltsSent false. It is set true in the database only if the
            // REST step did not flag ErrorProcessingResults.
            ProcessData.BatchRslts.Batch.RsltsSent = false;
            Results.DB.SaveNewBatch(ProcessData.BatchRslts.Batch);


            string[] writers = StateMachine.Procedure.ResultsWriter is not null ? StateMachine.Procedure.ResultsWriter.Split('~') : new string[0];
            string[] printers = StateMachine.Procedure.ResultsPrinter is not null ? StateMachine.Procedure.ResultsPrinter.Split('~') : new string[0];
            printers = ImplementActiveGroupPrinters(printers);
            string[] events_arr = StateMachine.Procedure.EventTriggers is not null ? StateMachine.Procedure.EventTriggers.Split('~') : new string[0];
            // Writers, expanded printers and event triggers are joined in that order into one list
            // of component names. Each name that resolves to an IResultsProcessor adds its
            // operation to a single state. The poll ends when nothing is busy or an error occurs.
            string[] resultsProcessors = new string[writers.Length + printers.Length + events_arr.Length];
            writers.CopyTo(resultsProcessors, 0);
            printers.CopyTo(resultsProcessors, writers.Length);
            events_arr.CopyTo(resultsProcessors, writers.Length + printers.Length);
            int index = 0;
            try
            {
                State state = State.Create("MainSeq : Saving and printing results");
                for (index = 0; index < resultsProcessors.Length; ++index)
                {
                    IResultsProcessor rp = MelsaviaComponents.FindComponent(resultsProcessors[index]) as IResultsProcessor;
                    if (rp is not null)
                    {
                        _ = state.AddOperation(rp.ProcessResultsOp(ProcessData.BatchRslts.Batch));
                    }
                }
                state.EnterState();
                do
                {
                    events = StateMachine.WaitRunDevsRunOps(false);

                }
                while (!events.Contains(Event.Error) && events.Contains(Event.Busy));
            }
            catch (Exception ex)
            {
                // index names the processor that threw while the operations were being built. An
                // exception after the loop leaves index at the list length and shows "???".
                string resultsProcessor = index < resultsProcessors.Length ? resultsProcessors[index] : "???";
                Bridge.OnError(this, string.Format(MELSAVIA.Resources.Strings.Component_0_crashed_Results_not_saved, resultsProcessor));
                log.FatalFormat("FileWriter {0} crashed: {1}", resultsProcessor, ex.Message);
                goto error;
            }
            if (events.Contains(Event.Error))
            {
                goto error;
            }

            try
            {
                // Results are sent only when a REST adapter component exists. The poll repeats
                // while Busy and Starting are both reported and no Error is.
                IRestAPIAdapter iRestApi = MelsaviaComponents.FindFirstComponentImpl<IRestAPIAdapter>() as IRestAPIAdapter;
                if (iRestApi is not null)
                {
                    State state2 = State.Create("MainSeq : Send data via REST API");
                    _ = state2.AddOperation(new ApiMessageOp(
                           iRestApi,
                           new ApiDataLoad(ProcessData.BatchRslts)
                        ));
                    state2.EnterState();
                    do
                    {
                        events = StateMachine.WaitRunDevsRunOps(false);
                    }
                    while (!events.Contains(Event.Error) && (!events.Contains(Event.Error) && (events.Contains(Event.Busy) && events.Contains(Event.Starting))));
                }
            }
            catch (Exception ex)
            {
                Bridge.OnError(this, string.Format(MELSAVIA.Resources.Strings.Component_0_crashed_Results_not_saved, "API REST"));
                log.FatalFormat("API call crashed: {0}", ex.Message);
                // A crash in the REST step marks ErrorProcessingResults, which leaves RsltsSent
                // false but lets the rest of finish continue.
                events.Add(Event.ErrorProcessingResults);
            }

            if (!events.Contains(Event.ErrorProcessingResults))
            {
                try
                {
                    // The sent flag is set with a parameterized MySQL update. Exactly one row must
                    // change. Any other count, or an exception, goes to the error label before the
                    // batch number is raised.
                    MySqlConnection connection = new MySqlConnection(Results.DB.ConnectionString);
                    connection.Open();
                    MySqlCommand command = connection.CreateCommand();
                    command.CommandText = "UPDATE `batch` SET `RsltsSent` = '1' WHERE `batch`.`BatchNr` = @batchNr;";
                    command.Parameters.AddWithValue("@batchNr", ProcessData.BatchRslts.Batch.BatchNr);
                    int returnVal = command.ExecuteNonQuery();
                    command.Dispose();
                    connection.Close();
                    if (returnVal != 1)
                    {
                        string msg = $"Unable to update Batch.RsltsSent in local MySQL DB, BatchNr = {ProcessData.BatchRslts.Batch.BatchNr}";
                        Bridge.OnError(this, msg);
                        log.Fatal(msg);
                        goto error;
                    }
                }
                catch (Exception ex)
                {
                    string msg = $"Unable to update Batch.RsltsSent in local MySQL DB, BatchNr = {ProcessData.BatchRslts.Batch.BatchNr}";
                    Bridge.OnError(this, msg);
                    log.FatalFormat("{0}: {1}", msg, ex.Message);
                    goto error;
                }
            }

            // One summary CSV line is logged per test result, in batch order.
            log.WarnFormat("Saving SummaryResults of batch {0}", ProcessData.BatchRslts.Batch.BatchNr);
            foreach (TestRslt testRslt in ProcessData.BatchRslts.Batch.TestRslts)  // So that results are grouped and not influenced by repetitions
            {
                summaryResults.Info(TestResult2CsvLine(testRslt));
            }

            // Clear process data

            ProcessData.ClearProcessDataFile();

            // Increase batch number
            Program.LocalSettings.BatchNr++;
            // The process data file is cleared, so restoring an interrupted session is no longer
            // offered. The next batch number is then saved to the local settings.
            Program.LocalSettings.Save();

            log.FatalFormat("Measurement session saved: batch = {0}, procedure = {1}, next batch nr. = {2}", ProcessData.BatchRslts.Batch.BatchNr, ProcessData.BatchRslts.Batch.ProcedureName, Program.LocalSettings.BatchNr);

            if (StateMachine.ControlBoardMain is UniCB)
            {
                (StateMachine.ControlBoardMain as UniCB).IsUIBlocked = false;   // Downward compatibility
            }

            // Empty system, and close valves,
            Event ev = DoEvacuation(transEnd);

            // Calculate statistics
            if (ProcessData.StatisticsMonitoringComp is not null)
            {
                // Evacuation runs before statistics, but its result is checked only after the
                // statistics have been processed and the procedure reported completed.
                Bridge.OnActivity(this, MELSAVIA.Resources.Strings.Processing_statistics);
                State.Create("MainSeq : Processing statistics").AddOperation(ProcessData.StatisticsMonitoringComp.ProcessStatisticsOp(ProcessData.BatchRslts.Batch.BatchNr)).AddOperation(this.checkUiOp).EnterState();
                do
                {
                    events = StateMachine.WaitRunDevsRunOps(false);
                    if (events.Contains(Event.UiCmdStop))
                    {
                        goto endBatch;
                    }
                }
                while (events.Contains(Event.Busy));
            }
            Bridge.OnProcedureCompleted(this, new ProcedureCompletedEventArgs(StateMachine.Procedure));

            // Continue
            if (ev == Event.UiCmdStop)
            {
                // A stopped evacuation ends the batch and a failed one goes to the error label.
                // Otherwise the next procedure is chosen.
                goto endBatch;
            }
            else if (ev == Event.Error)
            {
                goto error;
            }

            goto selectProcedure;

        // Here ends what was marked as 'InProgress'
        endCycle:

            State.Create("MainSeq : Turning IDLE -> Closing the valves").AddOperation(this.checkUiOp).AddOperation(StateMachine.ControlBoardMain.SetValvesOp(StateMachine.DefaultValvesOpen, StateMachine.DefaultValvesClose)).EnterState();
            // endCycle resets the valves to their default positions and waits for ValvesSet. The
            // loaded procedure and batch are kept, and the operator chooses the next test. Error
            // goes to the error label.
            do
            {
                events = StateMachine.WaitRunDevsRunOps(false);
                if (events.Contains(Event.Error))
                {
                    goto error;
                }
            }
            while (!events.Contains(Event.ValvesSet));
            goto makeSelection;

        // endBatch resets valves the same way but returns to procedure selection, dropping the
        // current batch unless it was already saved.
        endBatch:
            State.Create("MainSeq : Turning IDLE -> Closing the valves").AddOperation(this.checkUiOp).AddOperation(StateMachine.ControlBoardMain.SetValvesOp(StateMachine.DefaultValvesOpen, StateMachine.DefaultValvesClose)).EnterState();
            do
            {
                events = StateMachine.WaitRunDevsRunOps(false);
                if (events.Contains(Event.Error))
                {
                    goto error;
                }
            }
            while (!events.Contains(Event.ValvesSet));
            goto selectProcedure;

        // Shows the configuration error with the bench error indicator, waits for OK and returns
        // to test selection with the batch kept.
        opArgError:

            // Done. GoTo should work extremly seldom,
            // only if errors occured
            State
                .Create("MainSeq : Procedure configuration error")
                .AddOperation(this.checkUiOp)
                .AddOperation(StateMachine.BenchErrorOp)
                .AddOperation(new MessageBoxOp("Test configuration error"))
                .EnterState();
            do
            {
                events = StateMachine.WaitRunDevsRunOps(false);
            } while (!events.Contains(Event.OK));
            goto makeSelection;

        // Valves are reset while the bench error indicator is shown. The wait ends on ValvesSet or
        // on another Error. The bench then stays in the error state until the operator asks for
        // shutdown, which skips draining.
        error:
            // Go to ERROR state and wait until shut down is initiated
            log.Error("Error tag in MainSequence!");
            State.Create("MainSeq : ERROR -> Closing the valves").AddOperation(this.checkUiOp).AddOperation(StateMachine.BenchErrorOp).AddOperation(StateMachine.ControlBoardMain.SetValvesOp(StateMachine.DefaultValvesOpen, StateMachine.DefaultValvesClose)).EnterState();
            do
            {
                events = StateMachine.WaitRunDevsRunOps(false);
            } while (!events.Contains(Event.ValvesSet) && !events.Contains(Event.Error));

            State.Create("MainSeq : ERROR state").AddOperation(this.checkUiOp).AddOperation(StateMachine.BenchErrorOp).EnterState();
            do
            {
                events = StateMachine.WaitRunDevsRunOps(false);
            }
            while (!events.Contains(Event.UiCmdShutdown));

            // Go to shutdown state	
            Shutdown(true);
        }

        private static IList<Event> RunCollector(IComponent collector, Test test, int repetNr)
        {
            // The collector gets the current procedure as its parent and runs as an ITestMethod
            // for this test and repetition. Null is returned when it is not a test method, cannot
            // test this meter kind, or throws; Execute then keeps its previous events.
            IProcedureCameraCollect camCloseInterface = collector as IProcedureCameraCollect;
            camCloseInterface.DefineParentProcess(StateMachine.Procedure);
            ITestMethod testMethod = collector as ITestMethod;
            IList<Event> events0 = null;
            if (testMethod is not null && testMethod.CanTest(StateMachine.Procedure.MetersKind))
            {
                try
                {
                    log.InfoFormat("Test single {0}: Execute(., {1}, {2})", test.Name, repetNr, true);
                    events0 = testMethod.Execute(test, repetNr, true);
                    log.DebugFormat("Collector with name: {0} done with Events:{1} ", test.Name, events0);
                }
                catch (Exception ex)
                {
                    log.ErrorFormat("Read ", ex);
                }
            }
            return events0;
        }
        #endregion
    }
    #endregion
}
