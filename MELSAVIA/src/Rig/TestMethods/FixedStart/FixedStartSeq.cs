/*
 * Runs one repetition of a fixed-start meter test on a bench whose main control board must be a
 * UniCB, as a chain of states whose operations are polled through StateMachine.WaitRunDevsRunOps
 * until an expected event arrives. CheckDeviceCaps reports whether the board and the required
 * devices are present. Execute starts the pump, sets the flow and, when configured, waits for
 * stable temperature. It then closes the start valve, collects begin readings (typed or from
 * camera images), reopens the valve and lets the board count reference pulses up to the test
 * volume, then closes it and collects end readings. Shared state lives in the static ProcessData:
 * device paths, live readings written through ref by the measurement operations, and statistics
 * started before and stopped after the counted run. Results are computed per meter for compound,
 * heat-meter or direct mode, and most stops and errors jump to the Finished label, which stops
 * devices and returns a one-element event list.
 */
using Config.Entities;
using Results.Entities;
using System;
using System.Collections.Generic;
using System.IO;
using System.Windows.Forms;
using MELSAVIA.Resources;
using MELSAVIA.Rig.ControlBoard;
using MELSAVIA.Rig.ControlBoard.Uni;
using MELSAVIA.Rig.Operations;
using MELSAVIA.Rig.Sequences;
using MELSAVIA.Rig.TestMethods.FixedStart.HeatMeters;
using MELSAVIA.UiBridge;
using MELSAVIA.Rig.GenericDevices;
using MELSAVIA.Rig.RegisterReaders.StandingStartStop;
using Common;
using MELSAVIA.Rig.Network.Camera.RoiForFixedStart;

namespace MELSAVIA.Rig.TestMethods.FixedStart
{
    /// <summary>
    /// Sequence for the fixed-start method. Helpers it calls unqualified, such as
    /// TestAndLogUiCmdStop, WaitBeginFormClosed, ReadRegistersTempPressAmbient and the loggers,
    /// come from SequenceBase or its bases; all run data is kept in ProcessData.
    /// </summary>
    public class FixedStartSeq : SequenceBase
    {
        /// <summary>
        /// Class-wide log4net logger, used here for image paths, valve switching times and image
        /// copy failures.
        /// </summary>
        private static readonly log4net.ILog log = log4net.LogManager.GetLogger(typeof(FixedStartSeq));

        /// <summary>
        /// Returns false for the first missing requirement, checked in this order: a UniCB main
        /// board, a flow meter, a regulation valve. The message is prefixed with the test name; on
        /// success it is set to an empty string, so the out value is never null.
        /// </summary>
        public static bool CheckDeviceCaps(Test test, OutputPath devices, out string message)
        {
            // Only a UniCB main board is accepted; any other board fails here regardless of the
            // devices in the path.
            if (!(StateMachine.ControlBoardMain is UniCB))
            {
                message = String.Format("{0}: {1}", test.Name, Strings.Test_bench_does_not_suport_selected_test_method);
                return false;
            }
            
            // The flow meter is the reference for the whole test: its pulses give the volume and
            // flow used in the results.
            if (devices.FlowMeter == null)
            {
                message = String.Format("{0}: {1}", test.Name, Strings.Missing_a_flow_meter);
                return false;
            }

            // A missing regulation valve is the last check; the test is accepted only when all
            // three checks pass.
            if (devices.RegValve == null)
            {
                message = String.Format("{0}: {1}", test.Name, Strings.Missing_a_regulation_valve);
                return false;
            }

            message = String.Empty;
            return true;
        }

        /// <summary>
        /// Runs one repetition and returns a single event: Done on success, or the stop or error
        /// event that ended it. repetitionNr goes into the result name, isLastRepetition makes the
        /// end stop all devices, compound selects compound-meter evaluation, and a non-null
        /// heatMetersTestParams switches on the heat-meter steps (temperature stability, energy
        /// integration, heat meter results).
        /// </summary>
        public IList<Event> Execute(Test test, int repetitionNr, bool isLastRepetition, bool compound, TestParams heatMetersTestParams, Common.DebugMode debugLevel)
        {
            // A single-range flow meter must have a range covering the test temperature limits;
            // GetRange returning -1 means none fits. This return happens before anything is
            // started and before Finished, so StopAll is not called.
            if (ProcessData.outPath.FlowMeter is IFlowMeterSingle && (ProcessData.outPath.FlowMeter as IFlowMeterSingle).GetRange(test.TempLimLo, test.TempLimHi) == -1)
            {
                Bridge.OnError(this, Strings.Flow_meter_temperature_range_does_not_fit_this_test_conditions);
                return new List<Event> { Event.ConfigurationError };
            }

            // events holds the latest poll result and is reused by every wait loop; the image
            // valve helpers also receive it.
            IList<Event> events;

            // cb is read once; every valve, flow and counting operation below comes from this
            // board.
            IControlBoard cb = StateMachine.ControlBoardMain;

            // checkUiOp is added to every state below, alongside the measurement operations.
            checkUiOp = new CheckUIOp(true);
            // The logging operation is told whether this is a heat-meter run by whether
            // heatMetersTestParams is present.
            processDataLoggingOp = new ProcessDataLoggingOp(processDataLogger, this, heatMetersTestParams != null);

            // Set filters
            if (cb is UniCB)
            {
                // One filter slot per pulse input, Position 1 to 8 mapping to indices 0 to 7;
                // slots with no pulse reader stay 0. Example: a pulse reader at Position 3 with
                // Filter 5 sets filters[2] = 5. Readers outside 1..8 are ignored, and when two
                // readers share a position the later one wins.
                int[] filters = new int[8];
                // With no sensor path or no readers the array is still sent, all zeros, together
                // with the PID coefficients and the short-pulse setting.
                if (ProcessData.sensPath != null && ProcessData.sensPath.RegisterReaders != null)
                    foreach (IRegReader regReader in ProcessData.sensPath.RegisterReaders)
                    {
                        IRegReaderPulses regReaderPulses = regReader as IRegReaderPulses;
                        if (regReaderPulses != null && regReaderPulses.Position >= 1 && regReaderPulses.Position <= 8)
                            filters[regReaderPulses.Position - 1] = regReaderPulses.Filter;
                    }
                (cb as UniCB).SetFiltersPidShortPulses(filters, ProcessData.outPath.PidCoef, test.ShortPulses);
            }

            // measOps is built once and added to every state, so the readings keep flowing into
            // the ProcessData fields passed by ref through the whole test, not just the first
            // state.
            IList<IOperation> measOps = new List<IOperation>();

            // Each meter is optional; only configured ones get a read operation, and the ref
            // argument is the ProcessData field that operation writes into.
            if (ProcessData.benchPath.TempMtrUp != null) measOps.Add(ProcessData.benchPath.TempMtrUp.ReadTempOp(ref ProcessData.TempUp));
            if (ProcessData.benchPath.TempMtrDown != null) measOps.Add(ProcessData.benchPath.TempMtrDown.ReadTempOp(ref ProcessData.TempDown));
            if (ProcessData.outPath.TempMtrDiv != null) measOps.Add(ProcessData.outPath.TempMtrDiv.ReadTempOp(ref ProcessData.TempDiv));

            if (ProcessData.benchPath.PressMtrUp != null) measOps.Add(ProcessData.benchPath.PressMtrUp.ReadPressureOp(ref ProcessData.PressUp));
            if (ProcessData.benchPath.PressMtrDown != null) measOps.Add(ProcessData.benchPath.PressMtrDown.ReadPressureOp(ref ProcessData.PressDown));
            if (ProcessData.benchPath.PressMtrDelta != null) measOps.Add(ProcessData.benchPath.PressMtrDelta.ReadPressureOp(ref ProcessData.PressDelta));

            if (ProcessData.benchPath.ElectricMtrUp != null) measOps.Add(ProcessData.benchPath.ElectricMtrUp.ReadPressureOp(ref ProcessData.ElectricUp));
            if (ProcessData.benchPath.ElectricMtrDown != null) measOps.Add(ProcessData.benchPath.ElectricMtrDown.ReadPressureOp(ref ProcessData.ElectricDown));
            if (ProcessData.benchPath.ElectricMtrDelta != null) measOps.Add(ProcessData.benchPath.ElectricMtrDelta.ReadPressureOp(ref ProcessData.ElectricDelta));

            // On a heat-meter bench all four reference thermometers, two warm and two cold, are
            // read; the stability check and the energy calculation average each pair.
            if (ProcessData.heatMetersPath != null)
                measOps.Add(ProcessData.heatMetersPath.TMeterRefWarm1.ReadTempOp(ref ProcessData.TempRefHi1));
            if (ProcessData.heatMetersPath != null)
                measOps.Add(ProcessData.heatMetersPath.TMeterRefWarm2.ReadTempOp(ref ProcessData.TempRefHi2));
            if (ProcessData.heatMetersPath != null)
                measOps.Add(ProcessData.heatMetersPath.TMeterRefCold1.ReadTempOp(ref ProcessData.TempRefLo1));
            if (ProcessData.heatMetersPath != null)
                measOps.Add(ProcessData.heatMetersPath.TMeterRefCold2.ReadTempOp(ref ProcessData.TempRefLo2));

            // Read pressure data before we start
            Event finalEvent = Event.Done;

            // Default diverter start time
            float diverterStart = 0.001f;
            // Default diverter stop time, used when flow regulation is stopped before diverter moves to the non-backflow measuring position
            float diverterEnd = 0.001f;

            // Target count of reference pulses for the test volume, rounded to the nearest
            // integer. Example: Volume 100 with LtrPerPulse 0.01 gives 10000 pulses; the counting
            // loop ends when cb.RefPulses reaches it.
            int refPulsesMax = Convert.ToInt32(test.Volume / ProcessData.outPath.FlowMeter.LtrPerPulse);

            // The first state only measures, so temperature and pressure values exist before the
            // pump is touched.
            State.Create(
                string.Format("{0}({1}) : Measuring process data", test.Method, test.Name))
                .AddOperation(checkUiOp).AddOperations(measOps).EnterState();

            // Wait until the process data is measured
            do
            {
                // Loops while any operation still reports Busy; Error or a UI stop leaves through
                // Finished with the matching finalEvent.
                events = StateMachine.WaitRunDevsRunOps(false);

                if (events.Contains(Event.Error))
                {
                    finalEvent = Event.Error;
                    goto Finished;
                }

                if (TestAndLogUiCmdStop(test, events))
                {
                    finalEvent = Event.UiCmdStop;
                    goto Finished;
                }

            } while (events.Contains(Event.Busy));

            // The UI is told about the selected test and all device paths only after the first
            // readings are in.
            Bridge.OnTestSelected(this, new TestSelectedEventArgs(test, repetitionNr, ProcessData.inPath, ProcessData.benchPath, ProcessData.outPath, ProcessData.sensPath, ProcessData.heatMetersPath));

            // testName includes the repetition; it keys the test results, the saved image names
            // and the CSV line.
            string testName = Results.Utils.GetTestName(test.Name, test.Repeats, repetitionNr);
            
            // Construct optional prompt
            IOperation promptOp = null;
            // A prompt is built only when heat-meter params carry non-empty text; otherwise
            // promptOp stays null and the AddOperation(promptOp) calls below are passed null.
            if (heatMetersTestParams != null && !string.IsNullOrEmpty(heatMetersTestParams.Prompt))
            {
                // The prompt is shown only after the begin form is closed. A stop there ends the
                // test as a stop.
                if (UIFlowControl.Stop == WaitBeginFormClosed())
                {
                    finalEvent = Event.UiCmdStop;
                    goto Finished;
                }
                // This one MessageBoxOp instance is added to every following state up to and
                // including the heat-meter temperature check.
                promptOp = new MessageBoxOp(heatMetersTestParams.Prompt);
            }

            // Progress stays FixedStartBegin through pump start, waits, valve and flow setting; it
            // moves to Data only when images are grabbed or the run is counting.
            Bridge.OnActivity(this, Strings.Starting_the_pump);
            Bridge.OnTestProgress(this, new TestProgressEventArgs(test, repetitionNr, Progress.FixedStartBegin));

            // testStartTime, in StateMachine.Time units, is the reference for testFlowSetTime,
            // measured from here to flow reached.
            int testStartTime = StateMachine.Time;

            // Turn on pump with given power or semi open valve manually
            if (ProcessData.inPath.Pump is IPumpFM)
                (ProcessData.inPath.Pump as IPumpFM).TurnOn(test.PumpPower);

            // The pump is switched through the board's valve operation; with no pump that
            // operation is null and the state only measures.
            State.Create(
                string.Format("{0}({1}) : Starting the pump", test.Method, test.Name))
                .AddOperation(checkUiOp)
                .AddOperations(measOps)
                .AddOperation(promptOp)
                .AddOperation(ProcessData.inPath.Pump != null ? cb.SetValvesOp(ProcessData.inPath.Pump, null) : null)
                .EnterState();

            // Repeats while valves report ValvesBusy. The UI stop is tested before Error, so a
            // poll carrying both ends the test as a stop.
            do
            {
                events = StateMachine.WaitRunDevsRunOps(false);
                Bridge.OnTestProgress(this, new TestProgressEventArgs(test, repetitionNr, Progress.FixedStartBegin));

                if (TestAndLogUiCmdStop(test, events))
                {
                    finalEvent = Event.UiCmdStop;
                    goto Finished;
                }
                if (events.Contains(Event.Error))
                {
                    finalEvent = Event.Error;
                    goto Finished;
                }

            } while (events.Contains(Event.ValvesBusy));

            // Wait for a time
            if (test.TimePump2StartV > 0)
            {
                // Optional delay after the pump starts; a zero or negative TimePump2StartV skips
                // it. The loop waits for TimerExpired or a UI stop.
                State.Create(
                    string.Format("{0}({1}) : Waiting after the pump started", test.Method, test.Name))
                    .AddOperation(checkUiOp).AddOperations(measOps)
                    .AddOperation(new TimerOp(test.TimePump2StartV))
                    .AddOperation(promptOp)
                .EnterState();

                // Wait until the timer operation is done
                do
                {
                    events = StateMachine.WaitRunDevsRunOps(false);

                    Bridge.OnTestProgress(this, new TestProgressEventArgs(test, repetitionNr, Progress.FixedStartBegin));

                    if (TestAndLogUiCmdStop(test, events))
                    {
                        finalEvent = Event.UiCmdStop;
                        goto Finished;
                    }
                } while (!events.Contains(Event.TimerExpired));
            }

            // The stop-backflow valve is opened only if the bench has one; the main board is cast
            // to IValveControl for it, and the wait ends on ValvesSet.
            if (ProcessData.benchPath.StopBFValve != null)
            {
                State.Create(
                    string.Format("{0}({1}) : Opening the stop backflow valve", test.Method, test.Name))
                    .AddOperation(checkUiOp)
                    .AddOperations(measOps)
                    .AddOperation(((IValveControl)StateMachine.ControlBoardMain).SetValvesOp(ProcessData.benchPath.StopBFValve, null))
                    .AddOperation(promptOp)
                .EnterState();

                // Wait until the valve is open
                do
                {
                    events = StateMachine.WaitRunDevsRunOps(false);
                    if (TestAndLogUiCmdStop(test, events))
                    {
                        finalEvent = Event.UiCmdStop;
                        goto Finished;
                    }
                    if (events.Contains(Event.Error))
                    {
                        finalEvent = Event.Error;
                        goto Finished;
                    }

                } while (!events.Contains(Event.ValvesSet));
            }

            // Wait before flow setting
            if (test.TimeBeforeFlow > 0)
            {
                // Second optional delay, before flow regulation starts; skipped when
                // TimeBeforeFlow is zero or negative.
                State.Create(
                    string.Format("{0}({1}) : Waiting before flow setting process starts", test.Method, test.Name))
                    .AddOperation(checkUiOp)
                    .AddOperations(measOps)
                    .AddOperation(new TimerOp(test.TimeBeforeFlow))
                    .AddOperation(promptOp)
                .EnterState();

                // Wait until the timer operation is done
                do
                {
                    events = StateMachine.WaitRunDevsRunOps(false);

                    Bridge.OnTestProgress(this, new TestProgressEventArgs(test, repetitionNr, Progress.FixedStartBegin));

                    if (TestAndLogUiCmdStop(test, events))
                    {
                        finalEvent = Event.UiCmdStop;
                        goto Finished;
                    }
                } while (!events.Contains(Event.TimerExpired));
            }

            Bridge.OnActivity(this, Strings.Setting_the_flow);

            // The pump power is applied again before the pump state below, as at pump start.
            if (ProcessData.inPath.Pump is IPumpFM)
                (ProcessData.inPath.Pump as IPumpFM).TurnOn(test.PumpPower);

            // Turn on pump
            State.Create(
                string.Format("{0}({1}) : Pump on", test.Method, test.Name))
                .AddOperation(checkUiOp)
                .AddOperations(measOps)
                .AddOperation(cb.SetValvesOp(ProcessData.inPath.Pump, null))
                .AddOperation(promptOp)
                .EnterState();

            // Waits while valves are ValvesBusy; a UI stop ends the test early.
            do
            {
                events = StateMachine.WaitRunDevsRunOps(false);

                Bridge.OnTestProgress(this, new TestProgressEventArgs(test, repetitionNr, Progress.FixedStartBegin));

                if (TestAndLogUiCmdStop(test, events))
                {
                    finalEvent = Event.UiCmdStop;
                    goto Finished;
                }
            } while (events.Contains(Event.ValvesBusy));

            // Open start valve
            State.Create(
                string.Format("{0}({1}) : Start valve open", test.Method, test.Name))
                .AddOperation(checkUiOp)
                .AddOperations(measOps)
                .AddOperation(cb.OpenStartValveOp())
                .AddOperation(promptOp)
                .EnterState();

            // The start valve is opened so water flows while the flow is regulated; it is closed
            // again before the counted run begins.
            do
            {
                events = StateMachine.WaitRunDevsRunOps(false);
                Bridge.OnTestProgress(this, new TestProgressEventArgs(test, repetitionNr, Progress.FixedStartBegin));
                if (TestAndLogUiCmdStop(test, events))
                {
                    finalEvent = Event.UiCmdStop;
                    goto Finished;
                }

            } while (events.Contains(Event.ValvesBusy));

            // Set the flow
            State.Create(
                string.Format("{0}({1}) : Setting the flow", test.Method, test.Name))
                .AddOperation(checkUiOp)
                .AddOperations(measOps)
                .AddOperation(cb.SetFlowOp(test.QfromM3ph(), test.QtoM3ph(), ProcessData.RefFlow, 300))
                .AddOperation(promptOp)
                .EnterState();

            // Regulation toward QfromM3ph..QtoM3ph takes ProcessData.RefFlow as its flow value and
            // 300 as its last argument. The loop ends on FlowReached or on Next.
            do
            {
                events = StateMachine.WaitRunDevsRunOps(false);
                Bridge.OnTestProgress(this, new TestProgressEventArgs(test, repetitionNr, Progress.FixedStartBegin));
                if (events.Contains(Event.OpArgumentError))
                {
                    finalEvent = Event.OpArgumentError;
                    goto Finished;
                }
                if (TestAndLogUiCmdStop(test, events))
                {
                    finalEvent = Event.UiCmdStop;
                    goto Finished;
                }
                // Flow settings was not able to finish successfully
                if (events.Contains(Event.RegulValveTimeOut))
                {
                    // A regulation timeout is reported to the user and ends the test as
                    // RecoverableError, which makes Finished stop all devices.
                    Bridge.OnError(this, Strings.Flow_adjustment_failed);
                    finalEvent = Event.RecoverableError;
                    goto Finished;
                }
            } while (!events.Contains(Event.Next) && !events.Contains(Event.FlowReached));
            // Example: pump started at time 100 and flow reached at 145 give testFlowSetTime 45,
            // later stored as the result's FlowSetTime.
            int testFlowSetTime = StateMachine.Time - testStartTime;

            // Heat-meter stabilisation needs both heat-meter params and a heat-meter path;
            // otherwise the plain temperature-limit wait below may run instead.
            if (heatMetersTestParams != null && ProcessData.heatMetersPath != null)
            {
                Bridge.OnActivity(this, Strings.Setting_temperature);

                // stableTempInitTime starts the current settle interval; tempHi0 and tempLo0 hold
                // the means from the last failed check and start at 0.
                int stableTempInitTime = StateMachine.Time;
                double tempHi0 = 0;
                double tempLo0 = 0;

                // Keep sequence running until temperature is OK
                State.Create(
                    string.Format("{0}({1}) : Checking if the temperature is stable", test.Method, test.Name))
                    .AddOperation(checkUiOp).AddOperations(measOps)
                    .AddOperation(promptOp)
                .EnterState();

                // Each pass either breaks on Next or on a passed check, or resets the interval and
                // baseline and polls again.
                while (true)
                {
                    events = StateMachine.WaitRunDevsRunOps(false);
                    if (TestAndLogUiCmdStop(test, events))
                    {
                        finalEvent = Event.UiCmdStop;
                        goto Finished;
                    }
                    if (events.Contains(Event.Next))
                        break;

                    // Wait untill operation data is active
                    if (ProcessData.TempRefHi1.Val == 0.0) continue;
                    if (ProcessData.TempRefHi2.Val == 0.0) continue;
                    if (ProcessData.TempRefLo1.Val == 0.0) continue;
                    if (ProcessData.TempRefLo2.Val == 0.0) continue;

                    // After each reset the check waits until more than 10 time units have passed.
                    // A negative difference does not wait and goes straight to the check.
                    if (StateMachine.Time - stableTempInitTime <= 10 && StateMachine.Time - stableTempInitTime >= 0)
                        continue;

                    // Hot and cold temperatures are each the mean of two reference sensors, e.g.
                    // 70.1 and 69.9 give 70.0.
                    double tempHi = 0.5 * (ProcessData.TempRefHi1.Val + ProcessData.TempRefHi2.Val);
                    double tempLo = 0.5 * (ProcessData.TempRefLo1.Val + ProcessData.TempRefLo2.Val);

                    // All six conditions must hold: both means inside their windows, each mean
                    // moved no more than ChangeInTime since the last check, and the two sensors of
                    // each pair within DeltaTemp. Because the baselines start at 0, the first
                    // check fails unless a mean is within ChangeInTime of 0, so it normally just
                    // records a baseline. Example: window 69.8..70.2, previous 70.0, now 70.1,
                    // change limit 0.2, sensors 70.15 and 70.05 with delta 0.2 pass.
                    if (heatMetersTestParams.TempWarmLo <= tempHi && tempHi <= heatMetersTestParams.TempWarmHi &&
                        heatMetersTestParams.TempColdLo <= tempLo && tempLo <= heatMetersTestParams.TempColdHi &&
                        Math.Abs(tempHi - tempHi0) <= heatMetersTestParams.ChangeInTimeWarm &&
                        Math.Abs(tempLo - tempLo0) <= heatMetersTestParams.ChangeInTimeCold &&
                        Math.Abs(ProcessData.TempRefHi1.Val - ProcessData.TempRefHi2.Val) <= heatMetersTestParams.DeltaTempWarm &&
                        Math.Abs(ProcessData.TempRefLo1.Val - ProcessData.TempRefLo2.Val) <= heatMetersTestParams.DeltaTempCold)
                        break;

                    // Failed check: a new interval starts now and these means become the baseline
                    // for the next comparison.
                    stableTempInitTime = StateMachine.Time;
                    tempHi0 = tempHi;
                    tempLo0 = tempLo;
                }
            }
            else if (!String.IsNullOrEmpty(test.TempControl)
                && ProcessData.benchPath.TempMtrUp != null && ProcessData.benchPath.TempMtrDown != null)
            {
                // Without heat-meter params, a named TempControl and both bench thermometers make
                // the sequence wait until upstream and downstream temperatures are within
                // TempLimLo..TempLimHi, or until Next.
                Bridge.OnActivity(this, Strings.Setting_temperature);

                // Keep sequence running until temperature is OK
                State.Create(
                    string.Format("{0}({1}) : Wait until the water temperature is within limits", test.Method, test.Name))
                        .AddOperation(checkUiOp).AddOperations(measOps)
                    .EnterState();
                // Example: limits 15..25, TempUp 20.3 and TempDown 25.4 keep waiting; once
                // TempDown falls to 24.9 the loop exits.
                do
                {
                    events = StateMachine.WaitRunDevsRunOps(false);

                    if (TestAndLogUiCmdStop(test, events))
                    {
                        finalEvent = Event.UiCmdStop;
                        goto Finished;
                    }
                } while (!events.Contains(Event.Next)
                    && !(ProcessData.TempUp.Val >= test.TempLimLo
                    && ProcessData.TempUp.Val <= test.TempLimHi
                    && ProcessData.TempDown.Val >= test.TempLimLo
                    && ProcessData.TempDown.Val <= test.TempLimHi));
            }

            // Closing the start valve stops the flow, so the counted run starts from no flow.
            Bridge.OnActivity(this, Strings.Stopping_flow_for_the_fixed_start);

            State.Create(String.Format("{0}({1}) : Closing the start/stop valve before the fixed start test", test.Method, test.Name))
                .AddOperation(checkUiOp).AddOperations(measOps)
                .AddOperation(cb.CloseStartValveOp()).EnterState();

            // The wait ends on ValvesSet; Error jumps to Finished.
            do
            {
                events = StateMachine.WaitRunDevsRunOps(false);
                if (events.Contains(Event.Error))
                {
                    finalEvent = Event.Error;
                    goto Finished;
                }
            } while (!events.Contains(Event.ValvesSet));

            // Wall-clock start for the result; durations use StateMachine.Time separately.
            ProcessData.TestStartTime = DateTime.Now;

            LogProcessDataTestInfo(processDataLogger, test.Procedure.Name, test.Name);

            // The process is started, asking for begin state from the user if applicable
            int refPulses0 = 0;

            // The procedure's data entry component decides how begin and end readings are
            // collected; when it is not an IHasWMStatesForm both reading steps are skipped.
            IHasWMStatesForm dataEntryCmpnt = MelsaviaComponents.FindComponent(StateMachine.Procedure.DataEntry) as IHasWMStatesForm;
            // hmDataEntryCmpnt is non-null only when the same component also handles heat meter
            // energy states.
            IHasHeatMtrStatesForm hmDataEntryCmpnt = dataEntryCmpnt as IHasHeatMtrStatesForm;
            if (dataEntryCmpnt != null)
            {
                // Begin images are named after the test, e.g. test T1 gives T1-start.bmp, stored
                // in one temp folder per reader position.
                var startImgName = string.Format("{0}-start.bmp", test.Name);
                // The valve is opened once, for the first valve found; regRoiValve then keeps the
                // last non-null valve reported, and that is the valve closed after the grab.
                IValve regRoiValve = null;
                bool roiValveInInitialStateAndOpenned = false;
                if (dataEntryCmpnt is IDataEntryForCamera)
                {
                    // One slot per register reader so indices match reader positions; readers
                    // without a still camera leave their slot null.
                    string[] startImages = new string[ProcessData.sensPath.RegisterReaders.Length];
                    log.Debug("Enter watermeter begin states - dataEntryCmpnt is GenericDevices.IDataEntryForCamera - startImages: " + startImages.Length);

                    State stateGrabImages = State.Create(string.Format("{0}({1}) : Grabbing images", test.Method, test.Name));
                    stateGrabImages.AddOperation(checkUiOp).AddOperations(measOps);
                    // Each camera reader adds its own grab operation to the one grab state, so all
                    // cameras are grabbed in the same state.
                    for (int i = 0; i < ProcessData.sensPath.RegisterReaders.Length; i++)
                    {
                        IRegReaderStillCamera regReader = ProcessData.sensPath.RegisterReaders[i] as IRegReaderStillCamera;
                        if (regReader == null) continue;
                        regRoiValve = regReader.GetValve() ?? regRoiValve;
                        if (regRoiValve != null && !roiValveInInitialStateAndOpenned)
                        {
                            OpenValveGrabImage(cb, null, regRoiValve, events, string.Format("{0}({1}) : Grabbing images - valve open", test.Method, test.Name));
                            roiValveInInitialStateAndOpenned = true;
                        }
                        // The folder is the batch number plus the 1-based reader position, e.g.
                        // reader index 0 of batch 42 goes to subfolder 1 under 42 in the temp
                        // images tree.
                        string imagesPath = @"C:\Melsavia\Images\Temp\" + ProcessData.BatchRslts.Batch.BatchNr + @"\" + (i + 1);
                        // CreateDirectory has no effect when the folder already exists, so later
                        // tests of the batch reuse it.
                        Directory.CreateDirectory(imagesPath);
                        log.Debug("Enter watermeter begin states - roi - created dir: " + imagesPath);
                        startImages[i] = Path.Combine(imagesPath, startImgName);
                        log.Debug("Enter watermeter begin states - roi - st: " + startImgName);
                        stateGrabImages.AddOperation(regReader.GrabImageOp(startImages[i]));
                    }
                    stateGrabImages.EnterState();

                    // Waits while any camera is CameraBusy; the StartImages are handed to the data
                    // entry component afterwards even after an error or a stop.
                    do
                    {
                        events = StateMachine.WaitRunDevsRunOps(false);
                        Bridge.OnTestProgress(this, new TestProgressEventArgs(test, repetitionNr, Progress.Data));
                        if (events.Contains(Event.Error))
                        {
                            finalEvent = Event.Error;
                            // Here a break is used instead of goto Finished, so a camera error
                            // still leads on to data entry and a stop first closes the valve.
                            // finalEvent is kept and can be overwritten later.
                            break;
                        }
                        if (TestAndLogUiCmdStop(test, events))
                        {
                            finalEvent = Event.UiCmdStop;
                            break;
                        }
                    } while (events.Contains(Event.CameraBusy));

                    (dataEntryCmpnt as IDataEntryForCamera).StartImages = startImages;
                }
                if (regRoiValve != null)
                    CloseValveGrabImage(cb, null, regRoiValve, events, string.Format("{0}({1}) : Grabbing images - valve close", test.Method, test.Name));
                if (finalEvent == Event.UiCmdStop)
                    goto Finished;

                Bridge.OnActivity(this, Strings.Enter_water_meter_data);

                // The begin-state form gets all register readers; the sequence waits until it
                // reports ModelessFormClosed.
                State.Create(
                    string.Format("{0}({1}) : Entering begin-state", test.Method, test.Name))
                    .AddOperation(checkUiOp).AddOperations(measOps)
                    .AddOperation(dataEntryCmpnt.ShowTestStartFormOp(ProcessData.sensPath.RegisterReaders))
                .EnterState();

                do
                {
                    events = StateMachine.WaitRunDevsRunOps(false);
                    if (TestAndLogUiCmdStop(test, events))
                    {
                        finalEvent = Event.UiCmdStop;
                        goto Finished;
                    }
                } while (!events.Contains(Event.ModelessFormClosed));

                // Heat-meter layout: readers come in pairs, water meter at 2i and heat meter at
                // 2i+1, e.g. meter 1 uses readers 2 and 3. The water meter gets its volume start
                // state, the heat meter its energy start state cast to float.
                if (heatMetersTestParams != null)
                {
                    for (int i = 0; i < Data.HeatMetersCount; i++)
                    {
                        RegisterReaders.StandingStartStop.RegisterReader regReaderWM = ProcessData.sensPath.RegisterReaders[2 * i] as RegisterReaders.StandingStartStop.RegisterReader;
                        RegisterReaders.StandingStartStop.RegisterReader regReaderHM = ProcessData.sensPath.RegisterReaders[2 * i + 1] as RegisterReaders.StandingStartStop.RegisterReader;
                        if (regReaderWM != null)
                            regReaderWM.BeginWMState = dataEntryCmpnt.WMStartState(i);
                        if (regReaderHM != null && dataEntryCmpnt is IHasHeatMtrStatesForm)
                            regReaderHM.BeginWMState = (float)((dataEntryCmpnt as IHasHeatMtrStatesForm).EnergyStartState(i));
                    }
                }
                else
                {
                    // Direct layout: reader i belongs to water meter i; only the three reader
                    // types with a BeginWMState get the typed value, other readers are left as
                    // they are.
                    for (int i = 0; i < Data.WMsCount; i++)
                    {
                        IRegReader regReader = ProcessData.sensPath.RegisterReaders[i];
                        if (regReader is RegisterReaders.StandingStartStop.RegisterReader)
                            (regReader as RegisterReaders.StandingStartStop.RegisterReader).BeginWMState = dataEntryCmpnt.WMStartState(i);
                        if (regReader is Roi)
                            (regReader as Roi).BeginWMState = dataEntryCmpnt.WMStartState(i);
                        if (regReader is Network.Camera.RoiForFixedStartKeyence.Roi)
                            (regReader as Network.Camera.RoiForFixedStartKeyence.Roi).BeginWMState = dataEntryCmpnt.WMStartState(i);
                    }
                }

                // With SaveImages on, each camera reader's begin image is copied from the temp
                // folder to the batch images folder. The component may supply a name; an empty one
                // falls back to the default name, and an existing file is overwritten.
                if (dataEntryCmpnt is IDataEntryForCamera && (dataEntryCmpnt as IDataEntryForCamera).SaveImages)
                    for (int i = 0; i < ProcessData.sensPath.RegisterReaders.Length; i++)
                    {
                        if (!(ProcessData.sensPath.RegisterReaders[i] is IRegReaderStillCamera)) continue;
                        string imagesPath = @"C:\Melsavia\Images\Temp\" + ProcessData.BatchRslts.Batch.BatchNr + @"\" + (i + 1);
                        string imagesPathDst = @"C:\Melsavia\Images\" + ProcessData.BatchRslts.Batch.BatchNr + @"\" + (i + 1);
                        try
                        {
                            if (File.Exists(Path.Combine(imagesPath, startImgName)))
                            {
                                Directory.CreateDirectory(imagesPathDst);
                                var imgName = string.IsNullOrEmpty((dataEntryCmpnt as IDataEntryForCamera).TestStartImgName(i, testName)) ? startImgName
                                    : (dataEntryCmpnt as IDataEntryForCamera).TestStartImgName(i, testName);
                                File.Copy(Path.Combine(imagesPath, startImgName), Path.Combine(imagesPathDst, imgName), true);
                            }
                        }
                        catch (Exception ex)
                        {
                            // A failed copy is only logged, so an image problem does not end the
                            // test.
                            log.ErrorFormat("Failed to copy image {0} to {1}: {2}", startImgName, imagesPathDst, ex.Message);
                        }
                    }
            }

            // Read the process data and time
            if (ProcessData.heatMetersPath == null)
                LogProcessDataHeader(processDataLogger, "Measurement");
            else
                LogProcessDataHeaderHeatMeters(processDataLogger, "Measurement");

            // Start the test

            Bridge.OnActivity(this, Strings.Test_in_progress);

            // StartTime and EndTime, in StateMachine.Time units, later give the result's TestTime.
            ProcessData.StartTime = StateMachine.Time;

            // The board's start/stop test counts the reference pulses of the volume and times them;
            // it reports TestInProgress and, as the test-end query, TestCompleted.
            IOperation startStopTestOp = cb.StandingStartStopTestOp(test, refPulsesMax, false);
            // The start valve opens and the board's counting test starts in the same state; the
            // loop waits until one poll reports both TestInProgress and ValvesSet.
            State.Create(
                string.Format("{0}({1}) : Starting the test", test.Method, test.Name))
            .AddOperation(checkUiOp).AddOperations(measOps)
                           .AddOperation(cb.OpenStartValveOp())
                           .AddOperation(startStopTestOp)
                       .EnterState();

            do
            {
                events = StateMachine.WaitRunDevsRunOps(false);
                if (events.Contains(Event.Error))
                {
                    finalEvent = Event.Error;
                    goto Finished;
                }

                if (TestAndLogUiCmdStop(test, events))
                {
                    finalEvent = Event.UiCmdStop;
                    goto Finished;
                }

            } while (!(events.Contains(Event.TestInProgress) && events.Contains(Event.ValvesSet)));

            // The valve switching time is converted from ms to s, e.g. 250 ms gives 0.25; it goes
            // into the result and into the error flag check as DiverterStart.
            diverterStart = 0.001f * cb.ValveOpenCloseTime;
            log.WarnFormat("Start valve switch time on test start = {0} ms", cb.ValveOpenCloseTime);

            // === QueryMeasurementEnd operation INIT START

            queryEnd1 = cb.QueryMeasurementEndOp() ?? startStopTestOp;

            // === QueryMeasurementEnd operation INIT END

            ProcessData.StartNewStatistics(ProcessData.outPath.FlowMeter, ProcessData.BatchRslts.Batch.BatchNr, test, repetitionNr, Math.Max((int)(test.TestTime / 10), 5));

            // testEndTime only feeds the countdown text; the run ends on TestCompleted or on the
            // pulse count. Just above, queryEnd1 falls back to the start/stop operation when the
            // board gives no separate end query, and statistics restart with a tenth of TestTime,
            // at least 5, as the last argument (TestTime 30 gives 5, 200 gives 20).
            int testEndTime = StateMachine.Time + (int)test.TestTime;
            // Wait until the pulses end operation is done

            do
            {
                // Registers and ambient data are read and the outcome mapped: TestCompleted jumps
                // to TestEnd, a UI stop or Error to Finished; any other result continues the pass.
                var result = ReadRegistersTempPressAmbient(null, true);
                switch (result)
                {
                    case Event.TestCompleted: goto TestEnd;
                    case Event.UiCmdStop:
                        finalEvent = Event.UiCmdStop;
                        goto Finished;
                    case Event.Error:
                        finalEvent = Event.Error;
                        goto Finished;
                }

                // The countdown is clamped at 0. Example: 125 left shows 2 min 5 sec; 60 or less
                // shows seconds only, e.g. 45 s.
                int timeLeft = Math.Max(testEndTime - StateMachine.Time, 0);
                if (timeLeft > 60)
                    Bridge.OnActivity(this, String.Format("{0} ... {1} {2} {3} {4}", Strings.Test_in_progress, timeLeft / 60, "min", timeLeft % 60, Strings.sec));
                else
                    Bridge.OnActivity(this, String.Format("{0} ... {1} s", Strings.Test_in_progress, timeLeft));

                // Each pass samples the board frequency and the flow meter flow into ProcessData
                // before all running statistics are updated.
                ProcessData.RefFrequency.Val = cb.RefFrequency;
                ProcessData.RefFlow.Val = ProcessData.outPath.FlowMeter.ReadFlow();
                ProcessData.UpdateAllStatistics();

                // Energy is integrated only for heat meters. When lastEnergyUpdateTime is 0 the
                // pass only stamps the time and adds nothing.
                if (heatMetersTestParams != null)
                {
                    // Update energy
                    if (ProcessData.lastEnergyUpdateTime == 0)
                    {
                        ProcessData.lastEnergyUpdateTime = StateMachine.Time;
                    }
                    else
                    {
                        double tempHi = 0.5 * (ProcessData.TempRefHi1.Val + ProcessData.TempRefHi2.Val);
                        double tempLo = 0.5 * (ProcessData.TempRefLo1.Val + ProcessData.TempRefLo2.Val);
                        // The volume step is RefPulsesDelta pulses times litres per pulse; energy
                        // is 0.001 times volume times (hot minus cold) times the heat coefficient.
                        // Example: 200 pulses at 0.01 L give 2 L; 70 and 30 degrees give 0.001 × 2
                        // × 40 = 0.08 times the coefficient.
                        double deltaVol = ProcessData.outPath.FlowMeter.LtrPerPulse * ProcessData.RefPulsesDelta;
                        double deltaEnergy = 0.001 * deltaVol * (tempHi - tempLo)
                            * Formulas.HeatCoefficientWater(16.0, tempHi, tempLo, heatMetersTestParams.FlowMeasuredAtHiTempPipe);

                        // The Energy and VolumeForEnergy sums are used later as a ratio that
                        // scales energy to the corrected test volume.
                        ProcessData.Energy.Update(deltaEnergy);
                        ProcessData.VolumeForEnergy.Update(deltaVol);
                        ProcessData.lastEnergyUpdateTime = StateMachine.Time;
                    }
                }

                // Apart from TestCompleted, the loop ends once the board's pulse count reaches
                // refPulsesMax.
                Bridge.OnTestProgress(this, new TestProgressEventArgs(test, repetitionNr, Progress.Data));
            } while (cb.RefPulses < refPulsesMax);

            // Test ended

            TestEnd:

            ProcessData.StopRecordingStatistics();

            // EndTime is taken after the counted run and before the valve closes; with StartTime
            // it gives the test time, at least 1 in the result.
            ProcessData.EndTime = StateMachine.Time;

            // The start valve closes at the end of the run; the wait ends once valves are no
            // longer ValvesBusy, and Error goes to Finished.
            State.Create(
                string.Format("{0}({1}) : Closing the start/stop valve at the end of the fixed start test", test.Method, test.Name))
            .AddOperation(checkUiOp).AddOperations(measOps)
                           .AddOperation(cb.CloseStartValveOp()).EnterState();

            do
            {
                events = StateMachine.WaitRunDevsRunOps(false);
                if (events.Contains(Event.Error))
                {
                    finalEvent = Event.Error;
                    goto Finished;
                }
            } while (events.Contains(Event.ValvesBusy));

            // Stop the regulation
            State.Create(String.Format("{0}({1}) : Stopping flow regulation", test.Method, test.Name))
                .AddOperation(checkUiOp).AddOperations(measOps)
                .AddOperation(cb.StopFlowRegulationOp()).EnterState();

            // Flow regulation is stopped after the valve has closed; this wait ends on
            // FlowRegulationStopped.
            do
            {
                events = StateMachine.WaitRunDevsRunOps(false);
                if (events.Contains(Event.Error))
                {
                    finalEvent = Event.Error;
                    goto Finished;
                }
                if (TestAndLogUiCmdStop(test, events))
                {
                    finalEvent = Event.UiCmdStop;
                    goto Finished;
                }
            } while (!events.Contains(Event.FlowRegulationStopped));

            // Valve time at test end, in seconds like diverterStart, e.g. 180 ms gives 0.18.
            diverterEnd = 0.001f * cb.ValveOpenCloseTime;
            log.WarnFormat("Start valve switch time on test end = {0} ms", cb.ValveOpenCloseTime);

            ProcessData.TestEndTime = DateTime.Now;

            // Stop all devices
            int refPulses = cb.RefPulses;
            // The pulse count is read before StopAll and kept in refPulses; refPulses0 stays 0, so
            // the counted pulses equal this value.
            cb.StopAll(false);

            // Calculate flow
            double flow = (3600.0 / 1000) * ProcessData.outPath.FlowMeter.LtrPerPulse
                * Convert.ToDouble(refPulses - refPulses0) / cb.TestTime; // [m3/h]

            // The flow above is litres per second times 3.6 with cb.TestTime in seconds, as its
            // m3/h unit implies: 0.01 L/pulse, 10000 pulses and 36 s give 3.6 × 0.01 × 10000 / 36
            // = 10 m3/h. The corrected litres per pulse, ctv, then depends on that flow and the
            // mean downstream temperature.
            double ctv = ProcessData.outPath.FlowMeter.LtrPerPulseCorrected(flow, Convert.ToSingle(ProcessData.TempDownStat.Average));
            double volumeCTV = ctv * Convert.ToDouble(refPulses - refPulses0);
            // The reference energy scales the integrated energy from the integrated volume to the
            // corrected volume, e.g. Energy 5, VolumeForEnergy 98 and volumeCTV 100 give 5 × 100 /
            // 98. Only the heat-meter paths below use it.
            double refEnergy = ProcessData.Energy.Sum * volumeCTV / ProcessData.VolumeForEnergy.Sum;

            // Ask for the end state readings
            if (dataEntryCmpnt != null)
            {
                // End images follow the begin capture, named like T1-end.bmp in the same
                // per-position temp folders.
                var endImgName = string.Format("{0}-end.bmp", test.Name);
                IValve regRoiValve = null;
                bool roiValveInInitialStateAndOpenned = false;
                if (dataEntryCmpnt is IDataEntryForCamera)
                {
                    string[] endImages = new string[ProcessData.sensPath.RegisterReaders.Length];
                    log.Debug("endImages:" + endImages);

                    State stateGrabImages = State.Create(string.Format("{0}({1}) : Grabbing images", test.Method, test.Name));
                    stateGrabImages.AddOperation(checkUiOp).AddOperations(measOps);
                    for (int i = 0; i < ProcessData.sensPath.RegisterReaders.Length; i++)
                    {
                        IRegReaderStillCamera regReader = ProcessData.sensPath.RegisterReaders[i] as IRegReaderStillCamera;
                        if (regReader == null) continue;
                        regRoiValve = regReader.GetValve() ?? regRoiValve;
                        if (regRoiValve != null && !roiValveInInitialStateAndOpenned)
                        {
                            OpenValveGrabImage(cb, null, regRoiValve, events, string.Format("{0}({1}) : Grabbing images - valve open", test.Method, test.Name));
                            roiValveInInitialStateAndOpenned = true;
                        }
                        string imagesPath = @"C:\Melsavia\Images\Temp\" + ProcessData.BatchRslts.Batch.BatchNr + @"\" + (i + 1);
                        Directory.CreateDirectory(imagesPath);
                        endImages[i] = Path.Combine(imagesPath, endImgName);
                        log.Debug("GrabImageOp: " + endImages[i]);
                        stateGrabImages.AddOperation(regReader.GrabImageOp(endImages[i]));
                    }
                    stateGrabImages.EnterState();

                    // Error and a UI stop break out with finalEvent set; unlike the begin capture
                    // there is no jump to Finished afterwards, so the end form is still shown.
                    do
                    {
                        events = StateMachine.WaitRunDevsRunOps(false);
                        Bridge.OnTestProgress(this, new TestProgressEventArgs(test, repetitionNr, Progress.Data));
                        if (events.Contains(Event.Error))
                        {
                            finalEvent = Event.Error;
                            break;
                        }
                        if (TestAndLogUiCmdStop(test, events))
                        {
                            finalEvent = Event.UiCmdStop;
                            break;
                        }
                    } while (events.Contains(Event.CameraBusy));

                    (dataEntryCmpnt as IDataEntryForCamera).EndImages = endImages;
                }
                if (regRoiValve != null)
                    CloseValveGrabImage(cb, null, regRoiValve, events, string.Format("{0}({1}) : Grabbing images - valve close", test.Method, test.Name));

                Bridge.OnActivity(this, Strings.Enter_water_meter_data);

                // The end form gets the corrected volume and the error limits narrowed by the
                // uncertainty on both sides; heat-meter forms also get the reference energy with
                // the same limits. Example: limits -2 and 2 with uncertainty 0.5 become -1.5 and
                // 1.5.
                State stateShowEndFormOp = State.Create(string.Format("{0}({1}) : Entering the end-state", test.Method, test.Name));
                if (heatMetersTestParams != null && hmDataEntryCmpnt != null)
                {
                    stateShowEndFormOp.AddOperation(hmDataEntryCmpnt.ShowTestEndFormOp(
                        ProcessData.sensPath.RegisterReaders, volumeCTV, test.ErrLimLo + test.Uncertainty, test.ErrLimHi - test.Uncertainty,
                        refEnergy, test.ErrLimLo + test.Uncertainty, test.ErrLimHi - test.Uncertainty));
                }
                else
                {
                    stateShowEndFormOp.AddOperation(dataEntryCmpnt.ShowTestEndFormOp(
                        ProcessData.sensPath.RegisterReaders, volumeCTV, test.ErrLimLo + test.Uncertainty, test.ErrLimHi - test.Uncertainty));
                }
                stateShowEndFormOp.AddOperation(checkUiOp).AddOperations(measOps)
                .EnterState();
                // As with the begin form, only ModelessFormClosed or a UI stop ends this wait.
                do
                {
                    events = StateMachine.WaitRunDevsRunOps(false);
                    if (TestAndLogUiCmdStop(test, events))
                    {
                        finalEvent = Event.UiCmdStop;
                        goto Finished;
                    }
                } while (!events.Contains(Event.ModelessFormClosed));

                // End states fill the same reader pairs as the begin states; for heat meters this
                // branch checks only that hmDataEntryCmpnt is non-null.
                if (heatMetersTestParams != null)
                {
                    for (int i = 0; i < Data.HeatMetersCount; i++)
                    {
                        RegisterReaders.StandingStartStop.RegisterReader regReaderWM = ProcessData.sensPath.RegisterReaders[2 * i] as RegisterReaders.StandingStartStop.RegisterReader;
                        RegisterReaders.StandingStartStop.RegisterReader regReaderHM = ProcessData.sensPath.RegisterReaders[2 * i + 1] as RegisterReaders.StandingStartStop.RegisterReader;
                        if (regReaderWM != null)
                            regReaderWM.EndWMState = dataEntryCmpnt.WMEndState(i);
                        if (regReaderHM != null && hmDataEntryCmpnt != null)
                            regReaderHM.EndWMState = (float)hmDataEntryCmpnt.EnergyEndState(i);
                    }
                }
                else
                {
                    // Direct layout end states, set for the same three reader types as the begin
                    // states.
                    for (int i = 0; i < Data.WMsCount; i++)
                    {
                        IRegReader regReader = ProcessData.sensPath.RegisterReaders[i];
                        if (regReader is RegisterReaders.StandingStartStop.RegisterReader)
                            (regReader as RegisterReaders.StandingStartStop.RegisterReader).EndWMState = dataEntryCmpnt.WMEndState(i);
                        if (regReader is Roi)
                            (regReader as Roi).EndWMState = dataEntryCmpnt.WMEndState(i);
                        if (regReader is Network.Camera.RoiForFixedStartKeyence.Roi)
                            (regReader as Network.Camera.RoiForFixedStartKeyence.Roi).EndWMState = dataEntryCmpnt.WMEndState(i);
                    }
                }

                // End images are copied like the begin images, using the component's end-image
                // name when it gives one.
                if (dataEntryCmpnt is IDataEntryForCamera && (dataEntryCmpnt as IDataEntryForCamera).SaveImages)
                    for (int i = 0; i < ProcessData.sensPath.RegisterReaders.Length; i++)
                    {
                        if (!(ProcessData.sensPath.RegisterReaders[i] is IRegReaderStillCamera)) continue;
                        string imagesPath = @"C:\Melsavia\Images\Temp\" + ProcessData.BatchRslts.Batch.BatchNr + @"\" + (i + 1);
                        string imagesPathDst = @"C:\Melsavia\Images\" + ProcessData.BatchRslts.Batch.BatchNr + @"\" + (i + 1);
                        try
                        {
                            if (File.Exists(Path.Combine(imagesPath, endImgName)))
                            {
                                Directory.CreateDirectory(imagesPathDst);
                                var imgName = string.IsNullOrEmpty((dataEntryCmpnt as IDataEntryForCamera).TestEndImgName(i, testName)) ? endImgName
                                    : (dataEntryCmpnt as IDataEntryForCamera).TestEndImgName(i, testName);
                                File.Copy(Path.Combine(imagesPath, endImgName), Path.Combine(imagesPathDst, imgName), true);
                            }
                        }
                        catch (Exception ex)
                        {
                            log.ErrorFormat("Failed to copy image {0} to {1}: {2}", endImgName, imagesPathDst, ex.Message);
                        }
                    }
            }

            Bridge.OnActivity(this, Strings.Test_completed);

            // Results are stored only when the begin form wait does not return Stop; a Stop ends
            // the test as UiCmdStop with no results and no CSV line.
            if (UIFlowControl.Stop != WaitBeginFormClosed())
            {
                // Update test results
                TestRslt testRslt = ProcessData.BatchRslts.GetTestRslt(testName, test.Part);
                // errorFlagsStop is set by the error flag check and later turns finalEvent into
                // ErrorFlagsStop.
                bool errorFlagsStop = false;
                // With no result entry for this test name and part the per-meter work is skipped,
                // but progress and the CSV line are still written.
                if (testRslt != null)
                {
                    // Update counters
                    Results.Utils.GetCounterStates(testRslt, Program.LocalSettings.Counters);
                    UpdateTempPressDensAmb(testRslt);

                    // MethodClass is the class name of the method's component.
                    testRslt.MethodClass = MelsaviaComponents.FindComponent(test.Method).ClassName;

                    testRslt.StartTime = ProcessData.TestStartTime;
                    testRslt.EndTime = ProcessData.TestEndTime;
                    testRslt.FlowSetTime = testFlowSetTime;
                    // TestTime is at least 1, so a zero-length run gives 1 instead of 0 in the
                    // results.
                    testRslt.TestTime = Math.Max(1.0, ProcessData.EndTime - ProcessData.StartTime);

                    // Master pulses are the counted reference pulses; with refPulses0 at 0 this is
                    // the board's final count.
                    testRslt.PulsesMaster = Convert.ToDouble(refPulses - refPulses0);

                    // No mass is measured in this method, so all mass fields are set to 0.
                    testRslt.MassStartRaw = 0.0;
                    testRslt.MassStart = 0.0;
                    testRslt.MassEndRaw = 0.0;
                    testRslt.MassEnd = 0.0;
                    testRslt.MassOfEvapWater = 0.0;

                    testRslt.Flow = flow;

                    // VolumeMaster uses the raw litres per pulse; VolumeCTV below uses the
                    // corrected constant and so matches the volumeCTV computed earlier.
                    testRslt.VolumeMaster = ProcessData.outPath.FlowMeter.LtrPerPulse * testRslt.PulsesMaster;

                    testRslt.ConstMasterRaw = ProcessData.outPath.FlowMeter.LtrPerPulse;
                    testRslt.ConstMasterCorr = ctv; // Corrected for density
                    testRslt.ConstMaster = ctv; // Same as above - corrected for density

                    testRslt.VolumeCTV = testRslt.ConstMaster * testRslt.PulsesMaster;
                    testRslt.ErrorMaster = 0.0;

                    // Flow statistics come from the reference flow samples taken in the counting
                    // loop.
                    testRslt.FlowMean = (float)ProcessData.RefFlowStat.Average;
                    testRslt.FlowStart = (float)ProcessData.RefFlowStat.First;
                    testRslt.FlowEnd = (float)ProcessData.RefFlowStat.Last;
                    testRslt.FlowMin = (float)ProcessData.RefFlowStat.Min;
                    testRslt.FlowMax = (float)ProcessData.RefFlowStat.Max;

                    testRslt.DiverterStart = diverterStart;
                    testRslt.DiverterEnd = diverterEnd;

                    long infoFlags = 0;
                    // Without an ErrorFlagsComp the flags are 0, infoFlags stays 0 and
                    // errorFlagsStop stays false. Non-zero flags fail every meter below except the
                    // water meter of a heat run with EvaluateVolume off.
                    testRslt.ErrorFlags = ProcessData.ErrorFlagsComp != null ? ProcessData.ErrorFlagsComp.GetErrorFlags(testRslt, false, true,
                        diverterStart, diverterEnd, out infoFlags, out errorFlagsStop) : 0L;
                    testRslt.InfoFlags = infoFlags;

                    // Calculate results for every water meter
                    if (compound)
                    {
                        // Results for compound mode
                        for (int i = 0; i < ProcessData.BatchRslts.WMPositionsCount; i++)
                        {
                            // Only positions whose part number is compatible with the test are
                            // evaluated.
                            if (test.IsPartCompatible(Utils.PartNr(i + 1, ProcessData.BatchRslts.Batch.Compound)))
                            {
                                // Compound positions use reader 2i for the first meter and 2i+1
                                // for the second; the three result entries are looked up by test
                                // name and position.
                                MeterTestRslt meterTestRslt1 = ProcessData.BatchRslts.GetMeterTestRslt(testName, i, CompoundMeterId.First);
                                MeterTestRslt meterTestRslt2 = ProcessData.BatchRslts.GetMeterTestRslt(testName, i, CompoundMeterId.Second);

                                for (int j = 0; j <= 1; j++)
                                {
                                    MeterTestRslt meterTestRslt = j == 0 ? meterTestRslt1 : meterTestRslt2;
                                    IRegReader regReader = ProcessData.sensPath.RegisterReaders[2 * i + j];
                                    if (meterTestRslt != null && regReader != null)
                                    {
                                        meterTestRslt.RegReaderType = (int)regReader.RegisterReaderType;
                                        meterTestRslt.PulsesPerLiter = regReader.PulsesPerLtr;
                                        meterTestRslt.VolumeStart = regReader.BeginWMState;
                                        meterTestRslt.VolumeEnd = regReader.EndWMState;
                                        // The meter volume is the absolute register difference, so
                                        // the sign is dropped: begin 120.5 and end 110.5 give
                                        // 10.0. The same value also goes into PulsesMeter.
                                        meterTestRslt.VolumeMeter = Math.Abs(meterTestRslt.VolumeEnd - meterTestRslt.VolumeStart);
                                        meterTestRslt.VolumeRef = testRslt.VolumeCTV;
                                        meterTestRslt.PulsesMeter = meterTestRslt.VolumeMeter;
                                        meterTestRslt.PulsesMaster = testRslt.PulsesMaster;
                                        meterTestRslt.TestTime = testRslt.TestTime;
                                        meterTestRslt.Error = Formulas.ErrorFromVolumes(meterTestRslt.VolumeMeter, meterTestRslt.VolumeRef);
                                    }
                                }

                                MeterTestRslt meterTestRslt3 = ProcessData.BatchRslts.GetMeterTestRslt(testName, i, CompoundMeterId.Compound);
                                if (meterTestRslt3 != null && meterTestRslt1 != null && meterTestRslt2 != null)
                                {
                                    meterTestRslt3.VolumeRef = testRslt.VolumeCTV;
                                    // The compound volume is the sum of both meters, e.g. 8.0 +
                                    // 2.1 = 10.1, compared with the reference volume.
                                    meterTestRslt3.VolumeMeter = meterTestRslt1.VolumeMeter + meterTestRslt2.VolumeMeter;
                                    meterTestRslt3.PulsesMaster = testRslt.PulsesMaster;
                                    meterTestRslt3.TestTime = testRslt.TestTime;
                                    meterTestRslt3.Error = Formulas.ErrorFromVolumes(meterTestRslt3.VolumeMeter, meterTestRslt3.VolumeRef);
                                    // Passing needs the error within the test limits, taken for
                                    // this volume and time and narrowed by the uncertainty, and no
                                    // error flags; the compound verdict is then copied to both
                                    // meters.
                                    meterTestRslt3.Passed =
                                        (meterTestRslt3.Error >= test.GetErrLimLo(testRslt.VolumeCTV, testRslt.TestTime) + test.Uncertainty
                                        && meterTestRslt3.Error <= test.GetErrLimHi(testRslt.VolumeCTV, testRslt.TestTime) - test.Uncertainty
                                        && testRslt.ErrorFlags == 0L);
                                    meterTestRslt1.Passed = meterTestRslt2.Passed = meterTestRslt3.Passed;
                                    // TestDone is set only when all three result entries exist.
                                    meterTestRslt1.TestDone = meterTestRslt2.TestDone = meterTestRslt3.TestDone = true;
                                    testRslt.TestDone = true;
                                }
                            }
                        }
                    }
                    else if (heatMetersTestParams != null)
                    {
                        // Results for heat meters mode
                        testRslt.RefEnergy = refEnergy;

                        // Custom1 to Custom5 hold the average, first, last, min and max of the
                        // warm reference temperature; Custom6 to Custom10 hold the same for the
                        // cold one.
                        testRslt.Custom1 = (float)ProcessData.TempRefHiStat.Average;
                        testRslt.Custom2 = (float)ProcessData.TempRefHiStat.First;
                        testRslt.Custom3 = (float)ProcessData.TempRefHiStat.Last;
                        testRslt.Custom4 = (float)ProcessData.TempRefHiStat.Min;
                        testRslt.Custom5 = (float)ProcessData.TempRefHiStat.Max;

                        testRslt.Custom6 = (float)ProcessData.TempRefLoStat.Average;
                        testRslt.Custom7 = (float)ProcessData.TempRefLoStat.First;
                        testRslt.Custom8 = (float)ProcessData.TempRefLoStat.Last;
                        testRslt.Custom9 = (float)ProcessData.TempRefLoStat.Min;
                        testRslt.Custom10 = (float)ProcessData.TempRefLoStat.Max;

                        for (int i = 0; i < ProcessData.BatchRslts.WMPositionsCount; i++)
                        {
                            if (test.IsPartCompatible(Utils.PartNr(i + 1, ProcessData.BatchRslts.Batch.Compound)))
                            {
                                MeterTestRslt meterTestRslt1 = ProcessData.BatchRslts.GetMeterTestRslt(testName, i, CompoundMeterId.WM);
                                MeterTestRslt meterTestRslt2 = ProcessData.BatchRslts.GetMeterTestRslt(testName, i, CompoundMeterId.HM);

                                // Here reader indices are checked against the array length; a
                                // missing reader skips that meter's result.
                                IRegReader regReaderWM = ProcessData.sensPath.RegisterReaders.Length > 2 * i ? ProcessData.sensPath.RegisterReaders[2 * i] : null;
                                IRegReader regReaderHM = ProcessData.sensPath.RegisterReaders.Length > 2 * i + 1 ? ProcessData.sensPath.RegisterReaders[2 * i + 1] : null;
                                if (meterTestRslt1 != null && regReaderWM != null)
                                {
                                    meterTestRslt1.PulsesPerLiter = regReaderWM.PulsesPerLtr;
                                    meterTestRslt1.VolumeStart = regReaderWM.BeginWMState;
                                    meterTestRslt1.VolumeEnd = regReaderWM.EndWMState;
                                    // In this mode the water meter volume keeps its sign.
                                    meterTestRslt1.VolumeMeter = meterTestRslt1.VolumeEnd - meterTestRslt1.VolumeStart;
                                    meterTestRslt1.VolumeRef = testRslt.VolumeCTV;
                                    meterTestRslt1.PulsesMeter = meterTestRslt1.VolumeMeter;
                                    meterTestRslt1.PulsesMaster = testRslt.PulsesMaster;
                                    meterTestRslt1.TestTime = testRslt.TestTime;
                                    meterTestRslt1.Error = Formulas.ErrorFromVolumes(meterTestRslt1.VolumeMeter, meterTestRslt1.VolumeRef);
                                    // With EvaluateVolume false the water meter passes whatever
                                    // its error.
                                    meterTestRslt1.Passed = !heatMetersTestParams.EvaluateVolume || (
                                        meterTestRslt1.Error >= test.GetErrLimLo(testRslt.VolumeCTV, testRslt.TestTime) + test.Uncertainty
                                        && meterTestRslt1.Error <= test.GetErrLimHi(testRslt.VolumeCTV, testRslt.TestTime) - test.Uncertainty
                                        && testRslt.ErrorFlags == 0L);
                                    meterTestRslt1.TestDone = true;
                                    testRslt.TestDone = true;
                                }
                                // The heat meter result treats energy as its volume: begin and end
                                // come from the form, the reference is RefEnergy, and the limits
                                // are the heat-meter params with no uncertainty margin. TestTime
                                // is not set on this entry.
                                if (meterTestRslt2 != null && regReaderHM != null && hmDataEntryCmpnt != null)
                                {
                                    meterTestRslt2.PulsesPerLiter = regReaderHM.PulsesPerLtr;
                                    meterTestRslt2.VolumeStart = hmDataEntryCmpnt.EnergyStartState(i);
                                    meterTestRslt2.VolumeEnd = hmDataEntryCmpnt.EnergyEndState(i);
                                    meterTestRslt2.VolumeMeter = meterTestRslt2.VolumeEnd - meterTestRslt2.VolumeStart;
                                    meterTestRslt2.VolumeRef = testRslt.RefEnergy;
                                    meterTestRslt2.PulsesMeter = meterTestRslt2.VolumeMeter;
                                    meterTestRslt2.PulsesMaster = testRslt.PulsesMaster;
                                    meterTestRslt2.Error = Formulas.ErrorFromVolumes(meterTestRslt2.VolumeMeter, meterTestRslt2.VolumeRef);
                                    meterTestRslt2.Passed = (meterTestRslt2.Error >= heatMetersTestParams.ErrorLimitLo
                                        && meterTestRslt2.Error <= heatMetersTestParams.ErrorLimitHi
                                        && testRslt.ErrorFlags == 0L);
                                    meterTestRslt2.TestDone = true;
                                    testRslt.TestDone = true;
                                }
                            }
                        }
                    }
                    else
                    {
                        // Results for direct mode
                        for (int i = 0; i < ProcessData.BatchRslts.WMPositionsCount; i++)
                        {
                            if (test.IsPartCompatible(Utils.PartNr(i + 1, ProcessData.BatchRslts.Batch.Compound)))
                            {
                                MeterTestRslt meterTestRslt = ProcessData.BatchRslts.GetMeterTestRslt(testName, i, CompoundMeterId.None);
                                // Direct mode uses reader i for position i.
                                IRegReader regReader = ProcessData.sensPath.RegisterReaders[i];
                                if (meterTestRslt != null && regReader != null)
                                {
                                    meterTestRslt.RegReaderType = (int)regReader.RegisterReaderType;
                                    meterTestRslt.PulsesPerLiter = regReader.PulsesPerLtr;
                                    meterTestRslt.VolumeStart = regReader.BeginWMState;
                                    meterTestRslt.VolumeEnd = regReader.EndWMState;
                                    meterTestRslt.VolumeMeter = Math.Abs(meterTestRslt.VolumeEnd - meterTestRslt.VolumeStart);
                                    meterTestRslt.VolumeRef = testRslt.VolumeCTV;
                                    meterTestRslt.PulsesMeter = meterTestRslt.VolumeMeter;
                                    meterTestRslt.PulsesMaster = testRslt.PulsesMaster;
                                    meterTestRslt.TestTime = testRslt.TestTime;
                                    meterTestRslt.Error = Formulas.ErrorFromVolumes(meterTestRslt.VolumeMeter, meterTestRslt.VolumeRef);
                                    meterTestRslt.Passed =
                                        (meterTestRslt.Error >= test.GetErrLimLo(testRslt.VolumeCTV, testRslt.TestTime) + test.Uncertainty
                                        && meterTestRslt.Error <= test.GetErrLimHi(testRslt.VolumeCTV, testRslt.TestTime) - test.Uncertainty
                                        && testRslt.ErrorFlags == 0L);
                                    meterTestRslt.TestDone = true;
                                    testRslt.TestDone = true;
                                }
                            }
                        }
                    }

                    // Component list entry: bench id 1 and name testbench when there is no
                    // BenchInfo, an empty name for each missing device, and the fifth field is
                    // always empty.
                    testRslt.Components = Results.Entities.Components.UpdateList(ProcessData.BatchRslts.ComponentsList,
                        new Results.Entities.Components(ProcessData.BenchInfo != null ? ProcessData.BenchInfo.TestBenchId : 1,
                            ProcessData.BenchInfo != null ? ProcessData.BenchInfo.TestBenchName : "testbench",
                            ProcessData.inPath.Pump != null ? ProcessData.inPath.Pump.Name : String.Empty,
                            ProcessData.outPath.FlowMeter != null ? ProcessData.outPath.FlowMeter.Name : String.Empty,
                            String.Empty,
                            ProcessData.outPath.RegValve != null ? ProcessData.outPath.RegValve.Name : String.Empty,
                            ProcessData.outPath.Diverter != null ? ProcessData.outPath.Diverter.Name : String.Empty));

                    // Each enabled water meter gets its error and info flags recomputed from its
                    // meter test results.
                    if (ProcessData.ErrorFlagsComp != null && ProcessData.BatchRslts.Batch != null && ProcessData.BatchRslts.Batch.WaterMeters != null)
                    {
                        for (int i = 0; i < ProcessData.BatchRslts.WMPositionsCount; i++)
                            if (ProcessData.BatchRslts.Batch.WaterMeters[i] != null && !ProcessData.BatchRslts.Batch.WaterMeters[i].Disabled)
                            {
                                long wmInfoFlags;
                                ProcessData.BatchRslts.Batch.WaterMeters[i].ErrorFlags = ProcessData.ErrorFlagsComp.GetWMtrErrorFlags(ProcessData.BatchRslts.Batch.WaterMeters[i].MeterTestRslts, out wmInfoFlags);
                                ProcessData.BatchRslts.Batch.WaterMeters[i].InfoFlags = wmInfoFlags;
                            }
                    }

                    // The UI is notified only after the per-meter results and flags are written.
                    Bridge.OnTestCompleted(this, new TestCompletedEventArgs(testName, testRslt));
                }

                Bridge.OnTestProgress(this, new TestProgressEventArgs(test, repetitionNr, Progress.FixedStartEnd));

                // The CSV line is written even when no result entry was found.
                allResults.Info(TestResult2CsvLine(testName, test.Part));

                if (errorFlagsStop)
                    finalEvent = Event.ErrorFlagsStop;
            }
            else
                finalEvent = Event.UiCmdStop;

            // Every jump ends here. Statistics are stopped again because early exits skip TestEnd.
            // On the normal path StopAll already ran after counting, so for Done on an earlier
            // repetition nothing more is stopped.
            Finished:

            ProcessData.StopRecordingStatistics();

            // Stop the process if this was the last repetition
            // or if there was an error that stops this test batch.
            // If an error occurs, also stops flow regulation.
            if (isLastRepetition || finalEvent == Event.UiCmdStop || finalEvent == Event.OpArgumentError ||
                finalEvent == Event.RecoverableError || finalEvent == Event.ErrorFlagsStop || finalEvent == Event.Error || finalEvent == Event.ConfigurationError)
                cb.StopAll(false);

            // Callers always receive exactly one event; Done means the full sequence, including
            // the result update, ran.
            return new List<Event> { finalEvent };
        }
    }
}
