/*
 * Runs one repetition of a flying-start flow test on a bench driven by the Uni control board, or
 * simulates one. The run moves through a fixed series of state-machine states: read process data,
 * start the pump, optional waits, open the backflow valve, set the flow, stabilise temperature,
 * then measure. Each state is built with State.Create, given operations and entered, then polled
 * with StateMachine.WaitRunDevsRunOps until an event ends it. Readings land in shared ProcessData
 * fields, and the controller's pulse count and time then become a corrected reference volume that
 * each meter position is compared against. Apart from the early range refusal, every path leaves
 * through one exit label that stops statistics and the controller and returns a single event.
 */
using System;
using System.Collections.Generic;
using Config.Entities;
using Common;
using Results.Entities;
using MELSAVIA.Rig.GenericDevices;
using MELSAVIA.Rig.Operations;
using MELSAVIA.Rig.Sequences;
using MELSAVIA.Rig.TestMethods.iPerlCommunication.iPerlHead;
using MELSAVIA.UiBridge;
using System.Linq;
using MELSAVIA.Rig.TestMethods.FlyingStart.Compound;
using MELSAVIA.Rig.TestMethods.FlyingStart.HeatMeters;
using log4net;
using MELSAVIA.Resources;
using MELSAVIA.Rig.ControlBoard.Uni;

namespace MELSAVIA.Rig.TestMethods.FlyingStart
{
    /// <summary>
    /// Flying start sequence that inherits its shared state from SequenceBase. That state includes
    /// checkUiOp, processDataLoggingOp, processDataLogger and allResults, plus the helpers used for
    /// UI stop checks, the begin form, CSV result lines and simulated results.
    /// </summary>
    public class FlyingStartSeq : SequenceBase
    {
        private static readonly ILog log = LogManager.GetLogger(typeof(FlyingStartSeq));

        /// <summary>
        /// Flying start needs the Uni control board, a flow meter and a regulation valve; message
        /// is empty only on success.
        /// </summary>
        public static bool CheckDeviceCaps(Test test, OutputPath devices, out string message)
        {
            // The checks run in a fixed order and the first failure returns at once. A bench
            // lacking both a flow meter and a regulation valve therefore reports only the missing
            // flow meter. Each message is prefixed with the test name so several refused tests can
            // be told apart.
            if (!(StateMachine.ControlBoardMain is UniCB))
            {
                message = test.Name + ": " + Strings.Test_bench_does_not_suport_selected_test_method;
                return false;
            }

            if (devices.FlowMeter == null)
            {
                message = test.Name + ": " + Strings.Missing_a_flow_meter;
                return false;
            }

            if (devices.RegValve == null)
            {
                message = test.Name + ": " + Strings.Missing_a_regulation_valve;
                return false;
            }

            message = string.Empty;
            return true;
        }

        /// <summary>
        /// Returns one event describing how the run ended; Done means it completed normally.
        /// </summary>
        public IList<Event> Execute(Test test, int repetitionNr, bool isLastRepetition,
            Compound.TestParams compoundTestParams, HeatMeters.TestParams heatMetersTestParams, DebugMode debugLevel)
        {
            // Simulation returns before any hardware is touched, so the range check, filter upload
            // and all real states are skipped.
            if (debugLevel == DebugMode.Simulation)
                return Simulate(test, repetitionNr, isLastRepetition, compoundTestParams, heatMetersTestParams,
                    debugLevel);

            // The as cast yields null when the main board is another type. CheckDeviceCaps refuses
            // such benches, and the states below call uniCb members directly.
            var uniCb = StateMachine.ControlBoardMain as UniCB;

            // A single-range flow meter must have a range covering the test temperature limits; -1
            // means none fits and the test is refused before anything is started.
            if (ProcessData.outPath.FlowMeter is IFlowMeterSingle &&
                ((IFlowMeterSingle)ProcessData.outPath.FlowMeter).GetRange(test.TempLimLo, test.TempLimHi) == -1)
            {
                Bridge.OnError(this, Strings.Flow_meter_temperature_range_does_not_fit_this_test_conditions);
                return new List<Event> { Event.ConfigurationError };
            }

            
            // Holds the outcome returned at the end. It stays Done unless an abort path overwrites
            // it before jumping to the exit label, or error flags request a stop.
            var stopEvent = Event.Done;
            // The same CheckUIOp instance is added to every state created below, so each polling
            // loop gets UI events through one object.
            checkUiOp = new CheckUIOp(true);
            // Built here but added only to the measuring state. The third argument is true when
            // heat meter parameters are given.
            processDataLoggingOp =
                new ProcessDataLoggingOp(processDataLogger, this, heatMetersTestParams != null);
  
          
            // Pulse filters are sent as an 8-slot array indexed by reader position 1 to 8; readers
            // outside that range are ignored and unset slots stay 0.
            if (uniCb != null)
            {    int[] filters = new int[8];

                // Readers that are not pulse readers, or whose position is outside 1 to 8, leave
                // their slot at 0. If two readers share a position, the later one in the array
                // overwrites the earlier filter.
                if (ProcessData.sensPath != null && ProcessData.sensPath.RegisterReaders != null)
                  foreach (var regReader in ProcessData.sensPath.RegisterReaders)
                    if (regReader is IRegReaderPulses && ((IRegReaderPulses)regReader).Position >= 1 &&
                        ((IRegReaderPulses)regReader).Position <= 8
                    )
                    {
                        filters[((IRegReaderPulses)regReader).Position - 1] = ((IRegReaderPulses)regReader).Filter;
                    }

                // Filters, PID coefficients and the short-pulse setting go to the controller in
                // one call, before any state is entered.
                uniCb.SetFiltersPidShortPulses(filters, ProcessData.outPath.PidCoef, test.ShortPulses);
            }

          

            // Each read operation gets a ProcessData field by ref and stores its reading there.
            // The list is built once and re-added to every later state, so those fields keep
            // updating throughout the run.
            var readTempsAndPressures = new List<IOperation>();
            // Each sensor is added only when the bench configures it, so the list may be empty on
            // a bench without these meters.
            if (ProcessData.benchPath.TempMtrUp != null)
                readTempsAndPressures.Add(
                    ProcessData.benchPath.TempMtrUp.ReadTempOp(ref ProcessData.TempUp));
            if (ProcessData.benchPath.TempMtrDown != null)
                readTempsAndPressures.Add(
                    ProcessData.benchPath.TempMtrDown.ReadTempOp(ref ProcessData.TempDown));
            if (ProcessData.benchPath.PressMtrUp != null)
                readTempsAndPressures.Add(
                    ProcessData.benchPath.PressMtrUp.ReadPressureOp(ref ProcessData.PressUp));
            if (ProcessData.benchPath.PressMtrDown != null)
                readTempsAndPressures.Add(
                    ProcessData.benchPath.PressMtrDown.ReadPressureOp(ref ProcessData.PressDown));
            if (ProcessData.benchPath.PressMtrDelta != null)
                readTempsAndPressures.Add(
                    ProcessData.benchPath.PressMtrDelta.ReadPressureOp(ref ProcessData.PressDelta));
            // Electric meters are read through ReadPressureOp into the Electric fields, in the
            // same way as the pressure meters.
            if (ProcessData.benchPath.ElectricMtrUp != null)
                readTempsAndPressures.Add(
                    ProcessData.benchPath.ElectricMtrUp.ReadPressureOp(ref ProcessData.ElectricUp));
            if (ProcessData.benchPath.ElectricMtrDown != null)
                readTempsAndPressures.Add(
                    ProcessData.benchPath.ElectricMtrDown.ReadPressureOp(ref ProcessData.ElectricDown));
            if (ProcessData.benchPath.ElectricMtrDelta != null)
                readTempsAndPressures.Add(
                    ProcessData.benchPath.ElectricMtrDelta.ReadPressureOp(ref ProcessData.ElectricDelta));
            // When a heat meter path exists, all four reference thermometers are added without
            // individual null checks. Their fields feed both the stability check and the energy
            // integration later.
            if (ProcessData.heatMetersPath != null)
                readTempsAndPressures.Add(
                    ProcessData.heatMetersPath.TMeterRefWarm1.ReadTempOp(ref ProcessData.TempRefHi1));
            if (ProcessData.heatMetersPath != null)
                readTempsAndPressures.Add(
                    ProcessData.heatMetersPath.TMeterRefWarm2.ReadTempOp(ref ProcessData.TempRefHi2));
            if (ProcessData.heatMetersPath != null)
                readTempsAndPressures.Add(
                    ProcessData.heatMetersPath.TMeterRefCold1.ReadTempOp(ref ProcessData.TempRefLo1));
            if (ProcessData.heatMetersPath != null)
                readTempsAndPressures.Add(
                    ProcessData.heatMetersPath.TMeterRefCold2.ReadTempOp(ref ProcessData.TempRefLo2));

            // Reference pulse count the controller needs to cover the test volume, rounded to the
            // nearest whole pulse; e.g. 100 L at 0.01 L per pulse gives 10000 pulses.
            var pulsesVolume = Convert.ToInt32(test.Volume / ProcessData.outPath.FlowMeter.LtrPerPulse);

            // First state: it only reads process data and watches the UI, with no actuator
            // operations.
            State.Create(string.Format("{0}({1}) : Measuring process data", test.Method, test.Name))
                .AddOperation(checkUiOp).AddOperations(readTempsAndPressures).EnterState();

            IList<Event> evts;
            // Process data is read until no operation reports Busy, so later states start with
            // valid temperatures and pressures.
            do
            {
                // Error is tested before the UI stop here. In most later loops the UI stop is
                // tested first, so when both occur together the reported event differs by state.
                evts = StateMachine.WaitRunDevsRunOps();

                if (evts.Contains(Event.Error))
                {
                    stopEvent = Event.Error;
                    goto label;
                }

                if (TestAndLogUiCmdStop(test, evts))
                {
                    stopEvent = Event.UiCmdStop;
                    goto label;
                }
            } while (evts.Contains(Event.Busy));

            // The UI is told which test and device paths are in use only after process data has
            // settled, so any values it shows are current.
            Bridge.OnTestSelected(this, new TestSelectedEventArgs(test, repetitionNr, ProcessData.inPath,
                ProcessData.benchPath, ProcessData.outPath, ProcessData.sensPath, ProcessData.heatMetersPath));
            // This name identifies the repetition's result in BatchRslts. It is reused for the
            // per-meter lookups, the completion event and the CSV line.
            var name = Results.Utils.GetTestName(test.Name, test.Repeats, repetitionNr);
            // Wall-clock start time, later copied into the result. StateMachine.Time is used
            // separately for durations.
            ProcessData.TestStartTime = DateTime.Now;

            // A prompt is shown only for heat meter tests that define one; null operations added
            // to a state are left to AddOperation to handle.
            var msgOp = heatMetersTestParams == null || string.IsNullOrEmpty(heatMetersTestParams.Prompt)
                ? null
                : new MessageBoxOp(heatMetersTestParams.Prompt);

            // With a prompt, the begin form is awaited here, before the pump starts. Without one,
            // the short-circuit in the condition after measuring makes WaitBeginFormClosed run
            // there instead, so it is awaited once in either case.
            if (msgOp != null)
            {
                // A Stop on the begin form aborts before any pump or valve has been commanded.
                if (UIFlowControl.Stop == WaitBeginFormClosed())
                {
                    stopEvent = Event.UiCmdStop;
                    goto label;
                }
            }

            // Only pumps implementing IPumpFM get a power setting. Other pumps are handled only
            // through the valve operation in the next state.
            Bridge.OnActivity(this, Strings.Starting_the_pump);
            if (ProcessData.inPath.Pump is IPumpFM)
            {
                ((IPumpFM)ProcessData.inPath.Pump).TurnOn(test.PumpPower);
            }

            // Pump valves are set through the control board; the loop waits until valves are no
            // longer busy.
            State.Create(string.Format("{0}({1}) : Starting the pump", test.Method, test.Name))
                .AddOperation(checkUiOp).AddOperations(readTempsAndPressures)
                .AddOperation(msgOp)
                .AddOperation(ProcessData.inPath.Pump != null ? uniCb.SetValvesOp(ProcessData.inPath.Pump, null) : null)
                .EnterState();
            // The loop ends once no operation reports ValvesBusy, meaning the pump valves have
            // been set.
            do
            {
                evts = StateMachine.WaitRunDevsRunOps();
                Bridge.OnTestProgress(this, new TestProgressEventArgs(test, repetitionNr, Progress.Starting));

                if (TestAndLogUiCmdStop(test, evts))
                {
                    stopEvent = Event.UiCmdStop;
                    goto label;
                }

                if (evts.Contains(Event.Error))
                {
                    stopEvent = Event.Error;
                    goto label;
                }
            } while (evts.Contains(Event.ValvesBusy));
            
            // A zero or negative TimePump2StartV skips this wait entirely. The loop checks only
            // for a UI stop and TimerExpired, not for Error.
            if (test.TimePump2StartV > 0)
            {
                State.Create(string
                        .Format("{0}({1}) : Waiting after the pump started", test.Method, test.Name))
                    .AddOperation(checkUiOp).AddOperations(readTempsAndPressures)
                    .AddOperation(new TimerOp(test.TimePump2StartV)).AddOperation(msgOp).EnterState();
                do
                {
                    // msgOp, when present, stays in this state as it does in the other waiting
                    // states, so the prompt remains active across state changes.
                    evts = StateMachine.WaitRunDevsRunOps();
                    Bridge.OnTestProgress(this, new TestProgressEventArgs(test, repetitionNr, Progress.Starting));

                    if (TestAndLogUiCmdStop(test, evts))
                    {
                        stopEvent = Event.UiCmdStop;
                        goto label;
                    }
                } while (!evts.Contains(Event.TimerExpired));
            }

            // Skipped on benches without a stop backflow valve. Unlike the pump state, this loop
            // waits for an explicit ValvesSet event rather than for ValvesBusy to disappear.
            if (ProcessData.benchPath.StopBFValve != null)
            {
                State.Create(string.Format("{0}({1}) : Opening the stop backflow valve", test.Method,
                        test.Name))
                    .AddOperation(checkUiOp).AddOperations(readTempsAndPressures)
                    .AddOperation(uniCb.SetValvesOp(ProcessData.benchPath.StopBFValve, null))
                    .AddOperation(msgOp)
                    .EnterState();
                do
                {
                    evts = StateMachine.WaitRunDevsRunOps();
                    if (TestAndLogUiCmdStop(test, evts))
                    {
                        stopEvent = Event.UiCmdStop;
                        goto label;
                    }

                    if (evts.Contains(Event.Error))
                    {
                        stopEvent = Event.Error;
                        goto label;
                    }
                } while (!evts.Contains(Event.ValvesSet));
            }

            // Same pattern as the wait after the pump starts: a zero or negative TimeBeforeFlow
            // skips it, and only UI stop or TimerExpired end the loop.
            if (test.TimeBeforeFlow > 0)
            {
                State.Create(string
                        .Format("{0}({1}) : Waiting before flow setting process starts", test.Method,
                            test.Name))
                    .AddOperation(checkUiOp).AddOperations(readTempsAndPressures)
                    .AddOperation(new TimerOp(test.TimeBeforeFlow)).AddOperation(msgOp).EnterState();
                do
                {
                    evts = StateMachine.WaitRunDevsRunOps();
                    Bridge.OnTestProgress(this, new TestProgressEventArgs(test, repetitionNr, Progress.Starting));

                    if (TestAndLogUiCmdStop(test, evts))
                    {
                        stopEvent = Event.UiCmdStop;
                        goto label;
                    }
                } while (!evts.Contains(Event.TimerExpired));
            }

            Bridge.OnActivity(this, Strings.Setting_the_flow);
            // Flow setting time is measured from here to when the flow is reached, and stored in
            // the result.
            var startTime = StateMachine.Time;
            // The flow operation gets the test's lower and upper flow converted to m3/h and the
            // ProcessData.RefFlow value to regulate against.
            State.Create(string.Format("{0}({1}) : Setting the flow", test.Method, test.Name))
                .AddOperation(checkUiOp).AddOperations(readTempsAndPressures)
                .AddOperation(uniCb.SetFlowOp(test.QfromM3ph(), test.QtoM3ph(), ProcessData.RefFlow, 300))
                .AddOperation(msgOp).EnterState();
            do
            {
                // Either Next or FlowReached ends the loop normally. OpArgumentError, a UI stop
                // and a regulation valve timeout abort it, in that order of checking.
                evts = StateMachine.WaitRunDevsRunOps();
                Bridge.OnTestProgress(this, new TestProgressEventArgs(test, repetitionNr, Progress.Starting));

                if (evts.Contains(Event.OpArgumentError))
                {
                    stopEvent = Event.OpArgumentError;
                    goto label;
                }

                if (TestAndLogUiCmdStop(test, evts))
                {
                    stopEvent = Event.UiCmdStop;
                    goto label;
                }
                
                // A valve timeout is reported to the UI and ends the repetition as
                // RecoverableError rather than Error.
                if (evts.Contains(Event.RegulValveTimeOut))
                {
                    Bridge.OnError(this, Strings.Flow_adjustment_failed);
                    stopEvent = Event.RecoverableError;
                    goto label;
                }
            } while (!evts.Contains(Event.Next) && !evts.Contains(Event.FlowReached));

            // The flow setting time is in StateMachine.Time units and is stored unchanged as
            // FlowSetTime in the result.
            var flowSetTime = StateMachine.Time - startTime;

            // Both the heat meter parameters and the heat meter path are needed for the stability
            // routine. Otherwise the simpler temperature window below may apply, or no temperature
            // wait at all.
            if (heatMetersTestParams != null && ProcessData.heatMetersPath != null)
            {
                Bridge.OnActivity(this, Strings.Setting_temperature);
                // The first comparison window opens when flow was reached. Both previous means
                // start at 0.0, so the first stability check compares against zero.
                var timeAtPreviousStability = StateMachine.Time;
                double prevTempRefHi = 0.0;
                double prevTempRefLo = 0.0;

                State.Create(string.Format("{0}({1}) : Checking if the temperature is stable", test.Method,
                        test.Name))
                    .AddOperation(checkUiOp).AddOperations(readTempsAndPressures)
                    .AddOperation(msgOp)
                    .EnterState();

                // This loop has exactly three exits: Next breaks out, a stable reading breaks out,
                // and a UI stop jumps to the exit label. Errors do not end it.
                while (true)
                {
                    evts = StateMachine.WaitRunDevsRunOps();

                    if (TestAndLogUiCmdStop(test, evts))
                    {
                        stopEvent = Event.UiCmdStop;
                        goto label;
                    }

                    if (evts.Contains(Event.Next))
                    {
                        break;
                    }
                    // Stability is judged only once all four reference sensors report a nonzero
                    // value; until then the loop keeps waiting.
                    if (ProcessData.TempRefHi1.Val != 0.0 &&
                    ProcessData.TempRefHi2.Val != 0.0 &&
                    ProcessData.TempRefLo1.Val != 0.0 &&
                    ProcessData.TempRefLo2.Val != 0.0)
                    {
                        // Samples are compared about 10 time units apart; readings inside that
                        // window are skipped. A negative difference falls through to a new
                        // comparison.
                        if (StateMachine.Time - timeAtPreviousStability <= 10 && StateMachine.Time - timeAtPreviousStability >= 0)
                            continue;

                        // The two sensors on each side are averaged. For example, warm readings of
                        // 70.2 and 70.4 give a mean of 70.3.
                        double tempRefHi = (ProcessData.TempRefHi1.Val + ProcessData.TempRefHi2.Val) / 2.0;
                        double tempRefLo = (ProcessData.TempRefLo1.Val + ProcessData.TempRefLo2.Val) / 2.0;

                        // Stable means both mean temperatures are inside their bands, each changed
                        // no more than its limit since the previous check, and each sensor pair
                        // agrees within its delta. The first check compares against 0.0, so it
                        // passes only if the change limits allow it.
                        if (heatMetersTestParams.TempWarmLo <= tempRefHi &&
                            tempRefHi <= heatMetersTestParams.TempWarmHi &&
                            heatMetersTestParams.TempColdLo <= tempRefLo &&
                            tempRefLo <= heatMetersTestParams.TempColdHi &&
                            Math.Abs(tempRefHi - prevTempRefHi) <= heatMetersTestParams.ChangeInTimeWarm &&
                            Math.Abs(tempRefLo - prevTempRefLo) <= heatMetersTestParams.ChangeInTimeCold &&
                            Math.Abs(ProcessData.TempRefHi1.Val - ProcessData.TempRefHi2.Val) <= heatMetersTestParams.DeltaTempWarm &&
                            Math.Abs(ProcessData.TempRefLo1.Val - ProcessData.TempRefLo2.Val) <= heatMetersTestParams.DeltaTempCold
                            ) break;
                        else
                        {
                            // On failure the current values become the new reference for the next
                            // comparison roughly 10 time units later.
                            timeAtPreviousStability = StateMachine.Time;
                            prevTempRefHi = tempRefHi;
                            prevTempRefLo = tempRefLo;
                        }
                    }
                }
            }
            else if (!string.IsNullOrEmpty(test.TempControl) &&
                     ProcessData.benchPath.TempMtrUp != null && ProcessData.benchPath.TempMtrDown != null)
            {
                // Used when the test names a temperature control and both upstream and downstream
                // thermometers exist. It needs no heat meter parameters.
                Bridge.OnActivity(this, Strings.Setting_temperature);
                State.Create(string
                        .Format(
                            "{0}({1}) : Wait until the water temperature is within limits",
                            test.Method, test.Name))
                    .AddOperation(checkUiOp).AddOperations(readTempsAndPressures).EnterState();
                // The loop waits until both upstream and downstream temperatures are inside
                // [TempLimLo, TempLimHi], or until Next arrives. For example, with limits 15 to
                // 25, readings of 24.8 up and 25.3 down keep it waiting. Errors are not checked
                // here.
                do
                {
                    evts = StateMachine.WaitRunDevsRunOps();
                    if (TestAndLogUiCmdStop(test, evts))
                    {
                        stopEvent = Event.UiCmdStop;
                        goto label;
                    }
                } while (!evts.Contains(Event.Next) && !(test.TempLimLo <= ProcessData.TempUp.Val &&
                                                         ProcessData.TempUp.Val <=
                                                         test.TempLimHi &&
                                                         test.TempLimLo <= ProcessData.TempDown.Val &&
                                                         ProcessData.TempDown.Val <= test.TempLimHi));
            }

            // Only live camera readers that report Detected take part in camera measurement;
            // undetected ones are left out of all camera steps.
            var regReaderCameraList = new List<IRegReaderLiveCamera>();
            foreach (var regReader in ProcessData.sensPath.RegisterReaders)
            {
                var camReader = regReader as IRegReaderLiveCamera;
                if (camReader != null)
                {
                    if (camReader.Detected)
                        regReaderCameraList.Add(camReader);
                }
            }

            // Each distinct camera is cleared once before any reader registers its region, so
            // readers sharing a camera do not wipe each other's regions.
            var cameraListUnique = new List<ICamera>();
            foreach (var regReader in regReaderCameraList)
            {
                if (regReader.Camera != null && !cameraListUnique.Contains(regReader.Camera))
                {
                    regReader.Camera.ClearRoiParams();
                    cameraListUnique.Add(regReader.Camera);
                }
            }
            // Regions are registered only after every camera has been cleared, so the order of
            // readers in the list does not matter.
            foreach (var regReader in regReaderCameraList)
            {
                if (regReader != null)
                {
                    regReader.RegisterRoiToCamera();
                }
            }

            // One measurement operation per camera, not per reader.
            var measureCamera = new List<IOperation>();

            // If no camera reader was detected this list stays empty, and adding it to the
            // measuring state adds nothing.
            foreach (var camera in cameraListUnique)
                measureCamera.Add(camera.MeasurementOp());

            // Datastream readers are told the test is about to start before the measuring state is
            // entered.
            foreach (var regReader in ProcessData.sensPath.RegisterReaders)
            {
                if (regReader is IRegReaderDatastream)
                    ((IRegReaderDatastream)regReader).TestIsGoingToStartSoon(test, repetitionNr);
            }

            Bridge.OnActivity(this, Strings.Test_in_progress);
            // Only used for the countdown text; the test itself ends on TestCompleted or Next from
            // the controller operation.
            var stopTime = StateMachine.Time + (int)test.TestTime;


            // Statistics start just before the measuring state, so RefFlowStat and the temperature
            // statistics cover only the measurement. They are stopped after the loop and again at
            // the exit label.
            ProcessData.StartNewStatistics(ProcessData.outPath.FlowMeter,
                ProcessData.BatchRslts.Batch.BatchNr, test, repetitionNr);


            // The measuring state combines process data reads, camera measurements, the
            // controller's flying start operation and process data logging. The controller gets
            // the flow bounds and the pulse count pulsesVolume computed earlier.
            State.Create(string.Format("{0}({1}) : FlyingStartStopTestOp is running", test.Method, test.Name))
                .AddOperation(checkUiOp).AddOperations(readTempsAndPressures).AddOperations(measureCamera)
                .AddOperation(uniCb.FlyingStartStopTestOp(test, test.QfromM3ph(), test.QtoM3ph(), pulsesVolume,
                    false, false, false, 0, false, null, null))
                .AddOperation(this.processDataLoggingOp)
                .EnterState();
            do
            {
                // Checks run in a fixed order: argument error, general error, then UI stop. The
                // first match sets stopEvent and leaves.
                evts = StateMachine.WaitRunDevsRunOps();

                if (evts.Contains(Event.OpArgumentError))
                {
                    stopEvent = Event.OpArgumentError;
                    goto label;
                }

                if (evts.Contains(Event.Error))
                {
                    stopEvent = Event.Error;
                    goto label;
                }

                if (TestAndLogUiCmdStop(test, evts))
                {
                    stopEvent = Event.UiCmdStop;
                    goto label;
                }

                // Clamped at zero so the display never shows negative time.
                var timeLeft = Math.Max(stopTime - StateMachine.Time, 0);
                // Above one minute the countdown is split into minutes and seconds; for example,
                // 125 left shows as 2 min 5 sec. At 60 or less it is shown in seconds only.
                if (timeLeft > 60)
                {
                    Bridge.OnActivity(this,
                        string.Format("{0} ... {1} {2} {3} {4}", Strings.Test_in_progress, timeLeft / 60, "min", timeLeft % 60,
                            Strings.sec));
                }
                else
                {
                    Bridge.OnActivity(this,
                        string.Format("{0} ... {1} s", Strings.Test_in_progress, timeLeft));
                }

                // Each pass copies the controller's reference frequency and the flow meter's
                // reading into ProcessData before updating statistics. RefFlowStat therefore
                // collects one flow sample per pass.
                ProcessData.RefFrequency.Val = uniCb.RefFrequency;
                ProcessData.RefFlow.Val = ProcessData.outPath.FlowMeter.ReadFlow();
                ProcessData.UpdateAllStatistics();

                // Energy is accumulated only for heat meter tests, one increment per polling pass.
                if (heatMetersTestParams != null)
                {
                    // The first pass only sets the start time; energy is integrated from the next
                    // pass on, using the pulses counted since the previous pass.
                    if (ProcessData.lastEnergyUpdateTime == 0)
                    {
                        ProcessData.lastEnergyUpdateTime = StateMachine.Time;
                    }
                    else
                    {
                        // For example, 10 L counted since the last pass with warm mean 70 and cold
                        // mean 40 gives 0.001 times 10 times 30, which is 0.3, times the heat
                        // coefficient.
                        var tempRefHi = (ProcessData.TempRefHi1.Val + ProcessData.TempRefHi2.Val) / 2.0;
                        var tempRefLo = (ProcessData.TempRefLo1.Val + ProcessData.TempRefLo2.Val) / 2.0;
                        var volume =
                            ProcessData.outPath.FlowMeter.LtrPerPulse * ProcessData.RefPulsesDelta;
                        // Energy increment in kWh-scale units: 0.001 times litres times
                        // temperature difference times the water heat coefficient at 16 (pressure
                        // argument), evaluated for the pipe where flow is measured.
                        var energy = 0.001 * volume *
                                     (tempRefHi - tempRefLo) *
                                     Formulas.HeatCoefficientWater(16.0, tempRefHi, tempRefLo,
                                         heatMetersTestParams.FlowMeasuredAtHiTempPipe);
                        // Energy and the volume it was computed from are summed side by side. The
                        // later RefEnergy scaling needs both totals.
                        ProcessData.Energy.Update(energy);
                        ProcessData.VolumeForEnergy.Update(volume);
                        ProcessData.lastEnergyUpdateTime = StateMachine.Time;
                    }
                }

                Bridge.OnTestProgress(this, new TestProgressEventArgs(test, repetitionNr,
                    Progress.Measuring));
            } while (!evts.Contains(Event.TestCompleted) && !evts.Contains(Event.Next));

            // Recording stops as soon as the controller reports completion, so the result
            // calculations below see fixed statistics.
            ProcessData.StopRecordingStatistics();
            Bridge.OnActivity(this, Strings.Test_completed);

            ProcessData.TestEndTime = DateTime.Now;
            // The result block runs when a prompt was used or the begin form was not closed with
            // Stop.
            if (msgOp != null || UIFlowControl.Stop != WaitBeginFormClosed())
            {
                // The result is looked up by repetition name and test part. When none exists,
                // nothing is filled in, but progress and the CSV line are still emitted below.
                var testRslt = ProcessData.BatchRslts.GetTestRslt(name, test.Part);
                var stopTestBecauseOfErrorFlags = false;
                if (testRslt != null)
                {
                    // Counter states and temperature, pressure, density and ambient values are
                    // filled in first. TempDownMean is then available for the constant correction
                    // further down.
                    Results.Utils.GetCounterStates(testRslt, Program.LocalSettings.Counters);

                    UpdateTempPressDensAmb(testRslt);

                    testRslt.MethodClass = MelsaviaComponents.FindComponent(test.Method).ClassName;
                    testRslt.StartTime = ProcessData.TestStartTime;
                    testRslt.EndTime = ProcessData.TestEndTime;
                    testRslt.FlowSetTime = flowSetTime;
                    // Test time and master pulses come from the controller's own counters, not
                    // from StateMachine.Time.
                    testRslt.TestTime = uniCb.TestTime;
                    // The raw master volume is the litres-per-pulse constant times the pulses; for
                    // example, 0.01 L times 5000 pulses gives 50 L.
                    testRslt.PulsesMaster = Convert.ToDouble(uniCb.RefPulses);
                    // No weighing or diverter step runs in this sequence, so the mass fields here
                    // and the diverter fields below are fixed at zero.
                    testRslt.MassStartRaw = 0.0;
                    testRslt.MassEndRaw = 0.0;
                    testRslt.TimeBtwnMassMsrmnts = 0;
                    testRslt.ConstMasterRaw = ProcessData.outPath.FlowMeter.LtrPerPulse;
                    testRslt.VolumeMaster = testRslt.ConstMasterRaw * testRslt.PulsesMaster;
                    // Raw flow in m3/h from litres and seconds: litres per second times 3.6; e.g.
                    // 50 L over 60 s gives 3.0 m3/h. This raw flow selects the correction applied
                    // to the pulse constant.
                    var flowRaw = 3.6 * testRslt.VolumeMaster / testRslt.TestTime;
                    testRslt.MassStart = 0.0;
                    testRslt.MassEnd = 0.0;
                    testRslt.MassOfEvapWater = 0.0;
                    // The corrected litres-per-pulse depends on raw flow and mean downstream
                    // temperature, so flowRaw must be computed from the uncorrected constant
                    // first.
                    testRslt.ConstMasterCorr =
                        ProcessData.outPath.FlowMeter.LtrPerPulseCorrected(flowRaw, testRslt.TempDownMean);
                    // The corrected volume and flow follow the raw ones. For example, a corrected
                    // constant of 0.01002 and 5000 pulses give 50.1 L, and over 60 s that is 3.006
                    // m3/h.
                    testRslt.VolumeCTV = testRslt.ConstMasterCorr * testRslt.PulsesMaster;
                    testRslt.Flow = 3.6 * testRslt.VolumeCTV / testRslt.TestTime;
                    testRslt.ErrorMaster = 0.0;
                    // ConstMaster holds the corrected constant. Every per-meter reference volume
                    // below is built from it.
                    testRslt.ConstMaster = testRslt.ConstMasterCorr;
                    // Reference flow statistics were collected with the raw constant, so each is
                    // scaled by the ratio of corrected to raw constant; e.g. a 1.002 ratio turns
                    // 3.000 m3/h into 3.006 m3/h.
                    testRslt.FlowMean = Convert.ToSingle(testRslt.ConstMaster * ProcessData.RefFlowStat.Average /
                                                         testRslt.ConstMasterRaw);
                    testRslt.FlowStart = Convert.ToSingle(testRslt.ConstMaster * ProcessData.RefFlowStat.First /
                                                          testRslt.ConstMasterRaw);
                    testRslt.FlowEnd = Convert.ToSingle(testRslt.ConstMaster * ProcessData.RefFlowStat.Last /
                                                        testRslt.ConstMasterRaw);
                    testRslt.FlowMin = Convert.ToSingle(testRslt.ConstMaster * ProcessData.RefFlowStat.Min /
                                                        testRslt.ConstMasterRaw);
                    testRslt.FlowMax = Convert.ToSingle(testRslt.ConstMaster * ProcessData.RefFlowStat.Max /
                                                        testRslt.ConstMasterRaw);

                    testRslt.DiverterStart = 0.0f;
                    testRslt.DivStart10 = testRslt.DiverterStart;
                    testRslt.DivStart50 = testRslt.DiverterStart;
                    testRslt.DivStart90 = testRslt.DiverterStart;
                    testRslt.DiverterEnd = 0.0f;
                    testRslt.DivEnd90 = testRslt.DiverterEnd;
                    testRslt.DivEnd50 = testRslt.DiverterEnd;
                    testRslt.DivEnd10 = testRslt.DiverterEnd;
                    // Stays 0 when there is no error flag component, because the out argument is
                    // then never assigned.
                    long infoFlags = 0L;
                    // Without an error flag component the flags are 0, which does not block
                    // passing.
                    testRslt.ErrorFlags = ProcessData.ErrorFlagsComp != null
                      ? ProcessData.ErrorFlagsComp.GetErrorFlags(testRslt, false, false, 0.0f, 0.0f, out infoFlags,
                          out stopTestBecauseOfErrorFlags)
                      : 0L;
                    testRslt.InfoFlags = infoFlags;


                    // When compound parameters are given, no per-meter results are computed here.
                    // The test result still gets its components, meter flags and completion event
                    // below.
                    if (compoundTestParams == null)
                    {
                        if (heatMetersTestParams != null)
                        {
                            // Accumulated energy is scaled by the ratio of the final corrected
                            // volume to the volume summed while integrating energy, so the energy
                            // matches the corrected reference volume.
                            testRslt.RefEnergy = ProcessData.Energy.Sum * testRslt.VolumeCTV /
                                                 ProcessData.VolumeForEnergy.Sum;

                            // Custom1 to Custom5 hold the warm reference temperature statistics:
                            // average, first, last, minimum and maximum. Custom6 to Custom10 hold
                            // the same for the cold side.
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

                            // Every water meter position is visited, but only positions whose part
                            // number is compatible with this test get results.
                            for (var i = 0; i < ProcessData.BatchRslts.WMPositionsCount; i++)
                            {
                                if (test.IsPartCompatible(
                                    Utils.PartNr(i + 1, ProcessData.BatchRslts.Batch.Compound)))
                                {
                                    // Each compound position has two results: one for its flow
                                    // part and one for its heat meter part.
                                    var rsltMtrFlow = ProcessData.BatchRslts.GetMeterTestRslt(name, i,
                                        CompoundMeterId.FlowMeter);
                                    var rsltMtrEnergy = ProcessData.BatchRslts.GetMeterTestRslt(name, i,
                                        CompoundMeterId.HeatMeter);
                                    // In heat meter batches register readers are paired per
                                    // position: index 2*i reads the flow part and 2*i+1 the energy
                                    // part. A reader missing past the array end leaves that part
                                    // of the result unfilled.
                                    var regReaderFlow = ProcessData.sensPath.RegisterReaders.Length > 2 * i
                                        ? ProcessData.sensPath.RegisterReaders[2 * i]
                                        : null;
                                    var regReaderEnergy = ProcessData.sensPath.RegisterReaders.Length > 2 * i + 1
                                        ? ProcessData.sensPath.RegisterReaders[2 * i + 1]
                                        : null;
                                    if (rsltMtrFlow != null && regReaderFlow != null)
                                    {
                                        rsltMtrFlow.PulsesPerLiter = regReaderFlow.PulsesPerLtr;
                                        rsltMtrFlow.PulsesMeter = Convert.ToDouble(regReaderFlow.WMPulses);
                                        rsltMtrFlow.PulsesMaster =
                                            Convert.ToDouble(regReaderFlow.WMRefPulses);
                                        rsltMtrFlow.VolumeStart = 0.0;
                                        rsltMtrFlow.VolumeEnd = 0.0;
                                        // The meter's volume is its pulses times the reader's
                                        // litres per pulse. The reference volume is the master
                                        // pulses seen during that meter's window times the
                                        // corrected constant.
                                        rsltMtrFlow.VolumeMeter =
                                            rsltMtrFlow.PulsesMeter * regReaderFlow.LtrsPerPulse;
                                        rsltMtrFlow.VolumeRef = rsltMtrFlow.PulsesMaster * testRslt.ConstMaster;
                                        rsltMtrFlow.TestTime = testRslt.TestTime;
                                        // The error compares meter volume against reference volume
                                        // through the shared formula, so a meter reading more than
                                        // the reference gives an error of the opposite sign to one
                                        // reading less.
                                        rsltMtrFlow.Error = Formulas.ErrorFromVolumes(rsltMtrFlow.VolumeMeter,
                                            rsltMtrFlow.VolumeRef);
                                        // Volume is judged only when EvaluateVolume is set;
                                        // otherwise the flow part passes whatever its error. The
                                        // limits are narrowed by the uncertainty on both sides,
                                        // and, when judged, any error flag on the test fails it.
                                        rsltMtrFlow.Passed =
                                            !heatMetersTestParams.EvaluateVolume || rsltMtrFlow.Error >=
                                            test.GetErrLimLo(testRslt.VolumeCTV, testRslt.TestTime) +
                                            test.Uncertainty && rsltMtrFlow.Error <=
                                            test.GetErrLimHi(testRslt.VolumeCTV,
                                                testRslt.TestTime) - test.Uncertainty &&
                                            testRslt.ErrorFlags == 0L;
                                        // Marking either part done also marks the whole test
                                        // result done, even if the other part of the position was
                                        // skipped.
                                        rsltMtrFlow.TestDone = true;
                                        testRslt.TestDone = true;
                                    }

                                    if (rsltMtrEnergy != null && regReaderEnergy != null)
                                    {
                                        rsltMtrEnergy.PulsesPerLiter = regReaderEnergy.PulsesPerLtr;
                                        // The energy part follows the same pulse bookkeeping as
                                        // the flow part. Here the reader's per-pulse value stands
                                        // for energy, not volume.
                                        rsltMtrEnergy.PulsesMeter = Convert.ToDouble(regReaderEnergy.WMPulses);
                                        rsltMtrEnergy.PulsesMaster =
                                            Convert.ToDouble(regReaderEnergy.WMRefPulses);
                                        rsltMtrEnergy.VolumeStart = 0.0;
                                        rsltMtrEnergy.VolumeEnd = 0.0;
                                        // Each heat meter's reference energy is the test reference
                                        // energy scaled by its share of master pulses, since its
                                        // counting window may cover fewer pulses than the whole
                                        // test.
                                        rsltMtrEnergy.VolumeRef = testRslt.RefEnergy *
                                                                  (rsltMtrEnergy.PulsesMaster / testRslt.PulsesMaster);
                                        // Meter energy is its pulse count times the per-pulse
                                        // value converted from kWh into the unit used for
                                        // RefEnergy.
                                        rsltMtrEnergy.VolumeMeter = rsltMtrEnergy.PulsesMeter
                                            * Units.ConvertFrom(Unit.kWh, regReaderEnergy.LtrsPerPulse);
                                        rsltMtrEnergy.TestTime = testRslt.TestTime;
                                        rsltMtrEnergy.Error = Formulas.ErrorFromVolumes(rsltMtrEnergy.VolumeMeter,
                                            rsltMtrEnergy.VolumeRef);
                                        // Energy pass/fail uses the heat meter limits directly,
                                        // with no uncertainty margin, plus the same error flag
                                        // condition.
                                        rsltMtrEnergy.Passed = rsltMtrEnergy.Error >= heatMetersTestParams.ErrorLimitLo &&
                                                                rsltMtrEnergy.Error <= heatMetersTestParams.ErrorLimitHi &&
                                                                testRslt.ErrorFlags == 0L;
                                        rsltMtrEnergy.TestDone = true;
                                        testRslt.TestDone = true;
                                    }
                                }
                            }
                        }
                        else
                        {
                            // Plain meter branch: each compatible position gets a Main result,
                            // filled according to the kind of register reader at that position.
                            for (var j = 0; j < ProcessData.BatchRslts.WMPositionsCount; j++)
                            {
                                if (test.IsPartCompatible(
                                    Utils.PartNr(j + 1, ProcessData.BatchRslts.Batch.Compound)))
                                {
                                    var rsltMtr = ProcessData.BatchRslts.GetMeterTestRslt(name, j, CompoundMeterId.Main);
                                    // Outside heat meter mode readers map one-to-one to positions,
                                    // so the array must hold at least WMPositionsCount readers.
                                    var regReader = ProcessData.sensPath.RegisterReaders[j];
                                    var regReaderDataStream = regReader as IRegReaderDatastream;
                                    var regReaderDataStreamComfort =
                                        regReader as IperlHead;
                                    var regReaderLiveCamera = regReader as IRegReaderLiveCamera;
                                    if (rsltMtr != null && regReader != null)
                                    {
                                        // The reader type is stored as an integer so the result
                                        // records how the meter was read.
                                        rsltMtr.RegReaderType = (int)regReader.RegisterReaderType;
                                        rsltMtr.PulsesPerLiter = regReader.PulsesPerLtr;
                                        rsltMtr.PulsesMeter = Convert.ToDouble(regReader.WMPulses);
                                        if (regReaderDataStream != null)
                                        {
                                            rsltMtr.TimestampStart = regReaderDataStream.TimestampSecStart;
                                            // When the datastream yielded no samples, the end
                                            // timestamp is taken as start plus the full test time,
                                            // so the meter window equals the whole test.
                                            rsltMtr.TimestampEnd = regReaderDataStream.NoSamples
                                                ? regReaderDataStream.TimestampSecStart + testRslt.TestTime
                                                : regReaderDataStream.TimestampSecEnd;
                                            // The meter's own test time is the span between its
                                            // timestamps, which can differ from the controller's
                                            // test time.
                                            rsltMtr.TestTime = rsltMtr.TimestampEnd - rsltMtr.TimestampStart;
                                            rsltMtr.VolumeStart = regReaderDataStream.VolumeLtrStart;
                                            rsltMtr.VolumeEnd = regReaderDataStream.VolumeLtrEnd;
                                            // The absolute difference keeps the volume positive
                                            // even when the end reading is below the start
                                            // reading.
                                            rsltMtr.VolumeMeter = Math.Abs(rsltMtr.VolumeEnd - rsltMtr.VolumeStart);
                                            // Datastream and camera meters are read over their own
                                            // time window, so reference volume and pulses are
                                            // scaled by that window's share of the test time; e.g.
                                            // 58 s of a 60 s test gets 58/60 of VolumeCTV.
                                            rsltMtr.VolumeRef = testRslt.VolumeCTV * rsltMtr.TestTime /
                                                                testRslt.TestTime;
                                            rsltMtr.PulsesMaster = testRslt.PulsesMaster * rsltMtr.TestTime /
                                                                   testRslt.TestTime;

                                            if (regReaderDataStreamComfort != null)
                                            {
                                                // The reader's result code is merged in only while
                                                // neither bit of the 0x03000000 mask is already set
                                                // in the meter's result code.
                                                if (regReaderDataStreamComfort.ResultCode != 0 &&
                                                    (rsltMtr.WaterMeter.ResultCode & 0x03000000) == 0)
                                                {
                                                    rsltMtr.WaterMeter.ResultCode |=
                                                        regReaderDataStreamComfort.ResultCode;
                                                }
                                                // The previous result is kept one step back before
                                                // the new one is stored.
                                                regReaderDataStreamComfort.LastTestResult2 =
                                                    regReaderDataStreamComfort.LastTestResult;
                                                regReaderDataStreamComfort.LastTestResult = rsltMtr;
                                            }
                                        }
                                        else if (regReaderLiveCamera != null)
                                        {
                                            // Camera readers supply their own timestamps and start
                                            // and end volumes, in the same way as datastream
                                            // readers.
                                            rsltMtr.TimestampStart = regReaderLiveCamera.TimestampStart;
                                            rsltMtr.TimestampEnd = regReaderLiveCamera.TimestampEnd;
                                            rsltMtr.VolumeStart = regReaderLiveCamera.VolumeStart;
                                            rsltMtr.VolumeEnd = regReaderLiveCamera.VolumeEnd;
                                            rsltMtr.VolumeMeter = regReaderLiveCamera.VolumeEnd - regReaderLiveCamera.VolumeStart;
                                            // With no volume change from the camera there is no
                                            // usable window, so the whole test time and full
                                            // reference volume are used.
                                            if (rsltMtr.VolumeMeter != 0)
                                            { 
                                                rsltMtr.TestTime = regReaderLiveCamera.TimestampEnd - regReaderLiveCamera.TimestampStart;
                                                rsltMtr.VolumeRef = testRslt.VolumeCTV * rsltMtr.TestTime /
                                                                    testRslt.TestTime;
                                                rsltMtr.PulsesMaster = testRslt.PulsesMaster * rsltMtr.TestTime /
                                                                       testRslt.TestTime;
                                            }
                                            else
                                            {
                                                rsltMtr.TestTime = testRslt.TestTime;
                                                rsltMtr.VolumeRef = testRslt.VolumeCTV;
                                                rsltMtr.PulsesMaster = testRslt.PulsesMaster;
                                            }
                                        }
                                        else
                                        {
                                            // Pulse reader branch: master pulses come from the
                                            // reader's own reference pulse count, and volumes are
                                            // derived from pulses rather than read directly.
                                            rsltMtr.PulsesMaster = Convert.ToDouble(regReader.WMRefPulses);
                                            rsltMtr.VolumeStart = 0.0;
                                            rsltMtr.VolumeEnd = 0.0;
                                            rsltMtr.VolumeMeter = rsltMtr.PulsesMeter * regReader.LtrsPerPulse;
                                            // Only meters that produced at least one pulse get
                                            // their own controller timed window; otherwise the
                                            // full test values are used.
                                            if (regReader.WMPulses >= 1)
                                            {
                                                // The controller keeps a separate test time per
                                                // reader position, and a meter with pulses uses that
                                                // time.
                                                rsltMtr.TestTime = uniCb.TestTimeWM(regReader.Position);
                                                rsltMtr.VolumeRef = rsltMtr.PulsesMaster * testRslt.ConstMaster;
                                            }
                                            else
                                            {
                                                rsltMtr.TestTime = testRslt.TestTime;
                                                rsltMtr.VolumeRef = testRslt.VolumeCTV;
                                            }
                                        }

                                        // Pass requires the error to lie inside the test's limits
                                        // at VolumeCTV and TestTime, narrowed by the uncertainty
                                        // on both sides, and no error flags. For example, limits
                                        // of -2 and 2 with an uncertainty of 0.3 leave -1.7 to
                                        // 1.7.
                                        rsltMtr.Error = Formulas.ErrorFromVolumes(rsltMtr.VolumeMeter,
                                            rsltMtr.VolumeRef);
                                        rsltMtr.Passed = rsltMtr.Error >=
                                                         test.GetErrLimLo(testRslt.VolumeCTV, testRslt.TestTime) +
                                                         test.Uncertainty && rsltMtr.Error <=
                                                         test.GetErrLimHi(testRslt.VolumeCTV,
                                                             testRslt.TestTime) - test.Uncertainty &&
                                                         testRslt.ErrorFlags == 0L;
                                        // As in the heat meter branch, any filled meter result
                                        // marks the whole test result done.
                                        rsltMtr.TestDone = true;
                                        testRslt.TestDone = true;
                                    }
                                }
                            }
                        }
                    }


                    // Bench id 1 and a generic name are used when no bench information is present.
                    testRslt.Components = Results.Entities.Components.UpdateList(
                        ProcessData.BatchRslts.ComponentsList, new Results.Entities.Components(
                            ProcessData.BenchInfo != null ? ProcessData.BenchInfo.TestBenchId : 1,
                            ProcessData.BenchInfo != null ? ProcessData.BenchInfo.TestBenchName : "testbench",
                            ProcessData.inPath.Pump != null ? ProcessData.inPath.Pump.Name : string.Empty,
                            ProcessData.outPath.FlowMeter != null ? ProcessData.outPath.FlowMeter.Name : string.Empty,
                            string.Empty,
                            ProcessData.outPath.RegValve != null ? ProcessData.outPath.RegValve.Name : string.Empty,
                            ProcessData.outPath.Diverter != null ? ProcessData.outPath.Diverter.Name : string.Empty));

                    // Meter-level flags are updated only when an error flag component exists and
                    // the batch has water meters.
                    if (ProcessData.ErrorFlagsComp != null && ProcessData.BatchRslts.Batch != null &&
                        ProcessData.BatchRslts.Batch.WaterMeters != null)
                    {
                        // Meter-level flags are recomputed from all of each enabled meter's test
                        // results.
                        for (var index = 0; index < ProcessData.BatchRslts.WMPositionsCount; ++index)
                        {
                            // Null or disabled meter entries keep their previous flags.
                            if (ProcessData.BatchRslts.Batch.WaterMeters[index] != null &&
                                !ProcessData.BatchRslts.Batch.WaterMeters[index].Disabled)
                            {
                                long info;
                                ProcessData.BatchRslts.Batch.WaterMeters[index].ErrorFlags =
                                    ProcessData.ErrorFlagsComp.GetWMtrErrorFlags(
                                        ProcessData.BatchRslts.Batch.WaterMeters[index].MeterTestRslts, out info);
                                ProcessData.BatchRslts.Batch.WaterMeters[index].InfoFlags = info;
                            }
                        }
                    }



                    // The completion event carries the filled result, so listeners see the final
                    // values.
                    Bridge.OnTestCompleted(this, new TestCompletedEventArgs(name, testRslt));
                }

                // Progress and the CSV line are emitted even when no test result was found for
                // this repetition.
                Bridge.OnTestProgress(this, new TestProgressEventArgs(test, repetitionNr, Progress.Completed));
                allResults.Info(TestResult2CsvLine(name, test.Part));
                // Error flags can turn an otherwise finished run into ErrorFlagsStop, so the
                // caller stops.
                if (stopTestBecauseOfErrorFlags)
                    stopEvent = Event.ErrorFlagsStop;
            }
            else
                stopEvent = Event.UiCmdStop;

            // All stop paths jump here, so statistics recording and the controller are stopped
            // whatever the outcome.
            label:
            ProcessData.StopRecordingStatistics(); //make sure we stop

            // Every path that reaches the exit label stops the controller, whether the run
            // completed, was stopped from the UI, or failed.
            uniCb.StopAll(false);

            if (isLastRepetition ||
                stopEvent == Event.UiCmdStop ||
                stopEvent == Event.OpArgumentError ||
                stopEvent == Event.RecoverableError ||
                stopEvent == Event.ErrorFlagsStop ||
                stopEvent == Event.Error ||
                stopEvent == Event.ConfigurationError
            )
                uniCb.StopAll(false);

            // The caller always receives exactly one event, describing how this repetition ended.
            return new List<Event> { stopEvent };
        }

        /// <summary>
        /// Writes simulated results through the base-class helpers instead of running hardware. It
        /// still enters one state, so a UI stop during simulation is reported.
        /// </summary>
        private IList<Event> Simulate(Test test, int repetitionNr, bool isLastRepetition,
            Compound.TestParams compoundTestParams, HeatMeters.TestParams heatMetersTestParams, DebugMode debugLevel)
        {
            Bridge.OnTestProgress(this, new TestProgressEventArgs(test, repetitionNr, Progress.Starting));

            // The simulation kind follows the parameters: compound first, then heat meters, then
            // plain meters. The error used is chosen from the test name.
            if (compoundTestParams != null)
            {
                // Simulation picks the simulated error from the test name: a name containing "nok"
                // gives a failing compound result.
                if (test.Name.ToLower().Contains("nok")) MakeSimulatedCompound(test, 1, 0, 4.7f, 0.9f);
                else MakeSimulatedCompound(test, 1, 0, 0.7f, 1f);
            }
            else if (heatMetersTestParams != null)
            {
                // The heat meter simulation gets the real error limits and the EvaluateVolume
                // setting, so simulated pass/fail follows the configured limits.
                MakeSimulatedHeatMeters(test, 1, 0, 1.5f, 1000000, heatMetersTestParams.ErrorLimitLo,
                    heatMetersTestParams.ErrorLimitHi,
                    heatMetersTestParams.EvaluateVolume);
            }
            else
            {
                // Test names containing q3, q2 or q1 get fixed simulated errors, checked in that
                // order; other names get 0.9.
                if (test.Name.ToLower().Contains("q3")) MakeSimulated(test, 1, 0, -0.5f);
                else if (test.Name.ToLower().Contains("q2")) MakeSimulated(test, 1, 0, 0.5f);
                else if (test.Name.ToLower().Contains("q1")) MakeSimulated(test, 1, 0, -5.1f);
                else MakeSimulated(test, 1, 0, 0.9f);
            }

            // Completion is reported with the result looked up under repetition 1 of 1 and part 0,
            // independent of repetitionNr and test.Part.
            Bridge.OnTestProgress(this, new TestProgressEventArgs(test, repetitionNr, Progress.Done));
            Bridge.OnTestCompleted(this,
                new TestCompletedEventArgs(test.Name,
                    ProcessData.BatchRslts.GetTestRslt(Results.Utils.GetTestName(test.Name, 1, 1), 0)));
            allResults.Info(TestResult2CsvLine(test.Name, 0));


            Bridge.OnActivity(this, string.Format("{0} simulation", test.Name));
            // The simulation state holds only the UI check operation, so a single polling pass
            // decides between Done and UiCmdStop.
            State.Create(string.Format("{0}({1}) : Simulating {0}", test.Method, test.Name))
                .AddOperation(checkUiOp).EnterState();
            IList<Event> evts = StateMachine.WaitRunDevsRunOps();
            // Simulation still runs one state so a UI stop can be reported.
            return new List<Event> { TestAndLogUiCmdStop(test, evts) ? Event.UiCmdStop : Event.Done };
        }
    }
}
