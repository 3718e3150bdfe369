/*
 * Runs one repetition of a flying-start flow test on a bench with a UniCB control board, and turns
 * the readings into results in ProcessData.BatchRslts. CheckDeviceCaps checks the bench before the
 * test is chosen. Execute then moves the state machine through a fixed chain of states: pre-reads,
 * optional draining, pump start, waits, flow setting, temperature settling, start mass, the timed
 * test, end mass and optional draining. Each state is entered, then WaitRunDevsRunOps is polled
 * until a completion event arrives, and any failure jumps to the shared fail label. Evaluation
 * splits into compound, heat-meter and single-meter branches. The Simulate method replaces all of
 * this in simulation mode.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using MELSAVIA.Rig.Operations;
using MELSAVIA.Rig.Sequences;
using MELSAVIA.Resources;
using MELSAVIA.UiBridge;
using Config.Entities;
using MELSAVIA.Rig.ControlBoard.Uni;
using MELSAVIA.Rig.TestMethods.iPerlCommunication.iPerlHead;
using Results.Entities;

namespace MELSAVIA.Rig.TestMethods.FlyingStartFirstRepetWithMassColl
{
    /// <summary>
    /// Runs one repetition of a flying-start test. Only repetition 1 weighs the collected water.
    /// Later repetitions reuse the corrected master constant and error from repetition 1, so
    /// repetition 1 must have completed and stored its result first.
    /// </summary>
    public class FlyingStartFirstRepetWithMassCollSeq : SequenceBase
    {
        /// <summary>
        /// Logger for this sequence. Start and end masses go out at Warn level, and the diverter
        /// switch times at Debug level.
        /// </summary>
        private static readonly log4net.ILog log = log4net.LogManager.GetLogger(typeof(FlyingStartFirstRepetWithMassCollSeq));

        /// <summary>
        /// Check if test bench has all devices needed by FlyingStartFirstRepetWithMassCollSeq method.
        /// </summary>
        public static bool CheckDeviceCaps(Test test, OutputPath devices, out string message)
        {
            // The checks run in a fixed order and return on the first failure, so the message
            // names only one missing item. The test name is put before it as "name: text".
            if (!(StateMachine.ControlBoardMain is UniCB))
            {
                message = string.Format("{0}: {1}", test.Name, Strings.Test_bench_does_not_suport_selected_test_method);

                return false;
            }

            if (!(devices.Scale is GenericDevices.IScale))
            {
                message = string.Format("{0}: {1}", test.Name, Strings.Missing_a_scale);

                return false;
            }

            // Keeps 5% of the scale capacity as headroom. For example, a 300 kg scale accepts a
            // test volume of at most 285.
            if (test.Volume > devices.Scale.Capacity * Constants.TankFullFactor)
            {
                message = string.Format("{0}: {1}", test.Name, Strings.Test_volume_exceeds_the_scale_capacity);

                return false;
            }

            // The diverter, flow meter and regulation valve are only checked for being present,
            // not for any interface type.
            if (devices.Diverter == null)
            {
                message = string.Format("{0}: {1}", test.Name, Strings.Missing_a_diverter);

                return false;
            }

            if (devices.FlowMeter == null)
            {
                message = string.Format("{0}: {1}", test.Name, Strings.Missing_a_flow_meter);

                return false;
            }

            if (devices.RegValve == null)
            {
                message = string.Format("{0}: {1}", test.Name, Strings.Missing_a_regulation_valve);

                return false;
            }

            // On success the out message is empty, so callers can tell the result apart by the
            // return value alone.
            message = string.Empty;

            return true;
        }

        /// <summary>
        /// Execute test sequence.
        /// </summary>
        public IList<Event> Execute(Test test, int repetitionNr, bool isLastRepetition,
            Single.TestParams singleTestParams, Compound.TestParams compoundTestParams, HeatMeters.TestParams heatMetersTestParams,
            Common.DebugMode debugLevel)
        {
            // Simulation touches no hardware and returns before any device is cast or checked.
            if (debugLevel == Common.DebugMode.Simulate)
            {
                return Simulate(test, repetitionNr, isLastRepetition,
                    singleTestParams, compoundTestParams, heatMetersTestParams);
            }
            else
            {
                // The as cast gives null when the main board is not a UniCB. The filter setup
                // below tests for that before using it.
                UniCB controlBoard = StateMachine.ControlBoardMain as UniCB;
                GenericDevices.IScale scale = ProcessData.outPath.Scale as GenericDevices.IScale;
                if (scale == null)
                {
                    // These early returns skip the fail label, so StopAll is not called and no
                    // state has been entered yet.
                    Bridge.OnError(this, Strings.Missing_a_scale);

                    return new List<Event>() { Event.ConfigurationError };
                }

                // GetRange returning -1 means no range of a single meter covers
                // TempLimLo..TempLimHi. The test is refused before the pump starts.
                if (ProcessData.outPath.FlowMeter is GenericDevices.IFlowMeterSingle &&
                    (ProcessData.outPath.FlowMeter as GenericDevices.IFlowMeterSingle).GetRange(test.TempLimLo, test.TempLimHi) == -1)
                {
                    Bridge.OnError(this, Strings.Flow_meter_temperature_range_does_not_fit_this_test_conditions);

                    return new List<Event>() { Event.ConfigurationError };
                }

                // Holds Done until some exit path overwrites it. Every goto sets it first, and a
                // normal run changes it only to UiCmdStop or ErrorFlagsStop during evaluation.
                Event lastEvent = Event.Done;
                IList<Event> events;
                // The UI-check operation is added to every state below, so a stop command from the
                // UI is seen in every phase.
                checkUiOp = new CheckUIOp(true);
                // Both values stay 0 on later repetitions, because only repetition 1 weighs. Their
                // difference feeds TimeBtwnMassMsrmnts.
                int massStartTime = 0, massEndTime = 0;

                // One logging operation is shared by the start-mass, test and end-mass states. The
                // flag tells it whether a heat-meter test is running.
                processDataLoggingOp = new ProcessDataLoggingOp(SequenceBase.processDataLogger, this, heatMetersTestParams != null);

                if (controlBoard != null)
                {
                    // The board takes eight filter slots in a fixed order. Pulse readers at
                    // position 1..8 fill slot Position-1. Unused slots and readers outside 1..8
                    // leave a zero.
                    int[] all_8_filters = new int[8];

                    // For example, a pulse reader at Position 3 with Filter 5 sets
                    // all_8_filters[2] to 5. A second reader at the same position overwrites the
                    // first.
                    if (ProcessData.sensPath != null && ProcessData.sensPath.RegisterReaders != null)
                    {
                        foreach (var r in ProcessData.sensPath.RegisterReaders)
                        {
                            if (r is GenericDevices.IRegReaderPulses pulsesReader && pulsesReader.Position >= 1 && pulsesReader.Position <= 8)
                            {
                                all_8_filters[pulsesReader.Position - 1] = pulsesReader.Filter;
                            }
                        }
                    }

                    // Sent once, before any state is entered, together with the output path's PID
                    // coefficients and the test's short-pulse setting.
                    controlBoard.SetFiltersPidShortPulses(all_8_filters, ProcessData.outPath.PidCoef, test.ShortPulses);
                }

                // Built once and added to every later state, so the process-data readings keep
                // refreshing through all phases of the test.
                var operations = new List<IOperation>();

                // Measure temperatures and pressures before starting the test
                if (ProcessData.benchPath.TempMtrUp != null)
                {
                    // Each read operation writes its result back through the ref into the shared
                    // ProcessData field, which later states and evaluation read.
                    operations.Add(ProcessData.benchPath.TempMtrUp.ReadTempOp(ref ProcessData.TempUp));
                }

                if (ProcessData.benchPath.TempMtrDown != null)
                {
                    operations.Add(ProcessData.benchPath.TempMtrDown.ReadTempOp(ref ProcessData.TempDown));
                }

                if (ProcessData.outPath.TempMtrDiv != null)
                {
                    operations.Add(ProcessData.outPath.TempMtrDiv.ReadTempOp(ref ProcessData.TempDiv));
                }

                if (ProcessData.benchPath.PressMtrUp != null)
                {
                    operations.Add(ProcessData.benchPath.PressMtrUp.ReadPressureOp(ref ProcessData.PressUp));
                }

                if (ProcessData.benchPath.PressMtrDown != null)
                {
                    operations.Add(ProcessData.benchPath.PressMtrDown.ReadPressureOp(ref ProcessData.PressDown));
                }

                if (ProcessData.benchPath.PressMtrDelta != null)
                {
                    operations.Add(ProcessData.benchPath.PressMtrDelta.ReadPressureOp(ref ProcessData.PressDelta));
                }

                // Electric meters are read through the pressure-meter interface. The cast throws
                // if the configured device does not implement it.
                if (ProcessData.benchPath.ElectricMtrUp != null)
                {
                    operations.Add(((GenericDevices.IPressureMeter)ProcessData.benchPath.ElectricMtrUp).ReadPressureOp(ref ProcessData.ElectricUp));
                }

                if (ProcessData.benchPath.ElectricMtrDown != null)
                {
                    operations.Add(((GenericDevices.IPressureMeter)ProcessData.benchPath.ElectricMtrDown).ReadPressureOp(ref ProcessData.ElectricDown));
                }

                if (ProcessData.benchPath.ElectricMtrDelta != null)
                {
                    operations.Add(((GenericDevices.IPressureMeter)ProcessData.benchPath.ElectricMtrDelta).ReadPressureOp(ref ProcessData.ElectricDelta));
                }

                // With a heat-meter path, all four reference thermometers must exist. A null one
                // throws here.
                if (ProcessData.heatMetersPath != null)
                {
                    operations.Add(ProcessData.heatMetersPath.TMeterRefWarm1.ReadTempOp(ref ProcessData.TempRefHi1));
                }

                if (ProcessData.heatMetersPath != null)
                {
                    operations.Add(ProcessData.heatMetersPath.TMeterRefWarm2.ReadTempOp(ref ProcessData.TempRefHi2));
                }

                if (ProcessData.heatMetersPath != null)
                {
                    operations.Add(ProcessData.heatMetersPath.TMeterRefCold1.ReadTempOp(ref ProcessData.TempRefLo1));
                }

                if (ProcessData.heatMetersPath != null)
                {
                    operations.Add(ProcessData.heatMetersPath.TMeterRefCold2.ReadTempOp(ref ProcessData.TempRefLo2));
                }

                // Takes NextTestVolume from the first parameter set that is not null. If all three
                // sets are null, this throws.
                var continueTestAftPerm = singleTestParams != null ? singleTestParams.NextTestVolume :
                                          compoundTestParams != null ? compoundTestParams.NextTestVolume :
                                          heatMetersTestParams.NextTestVolume;

                // Repetition 1 runs the full test volume. Later repetitions run the follow-on
                // volume, which also scales the expected test time below.
                var flowSetVolume = repetitionNr == 1 ? test.Volume : continueTestAftPerm;

                // Rounds the target volume to whole reference pulses. For example, 100 l at 0.01
                // l/pulse gives 10000 pulses.
                var _flowSetPulses = Convert.ToInt32(flowSetVolume / ProcessData.outPath.FlowMeter.LtrPerPulse);

                // Every phase follows this pattern: create a named state, add its operations,
                // enter it, then poll WaitRunDevsRunOps until an event shows the phase is
                // finished.
                State.Create(string.Format("{0}({1}) : Measuring process data", test.Method, test.Name)).AddOperation(checkUiOp).AddOperations(operations).EnterState();
                // Repeats until the measurement operations stop reporting Busy, so every reading
                // holds a value before the test is announced.
                do
                {
                    // Here Error is checked before the stop command. Some later loops test them in
                    // the opposite order, and a few do not test Error at all.
                    events = StateMachine.WaitRunDevsRunOps();
                    if (events.Contains(Event.Error))
                    {
                        lastEvent = Event.Error;
                        goto fail;
                    }
                    if (TestAndLogUiCmdStop(test, events))
                    {
                        lastEvent = Event.UiCmdStop;
                        goto fail;
                    }
                } while (events.Contains(Event.Busy));

                // Announces the test and its device paths to the UI only after the first full set
                // of readings exists.
                Bridge.OnTestSelected(this, new TestSelectedEventArgs(test, repetitionNr,
                  ProcessData.inPath, ProcessData.benchPath, ProcessData.outPath, ProcessData.sensPath, ProcessData.heatMetersPath));

                // This name, which includes the repetition number, is the key used later to find
                // this repetition's result in BatchRslts.
                var testName = Results.Utils.GetTestName(test.Name, test.Repeats, repetitionNr);
                // Wall-clock start, stored in the result as StartTime. It is set before draining
                // and pump start, so it includes those phases.
                ProcessData.TestStartTime = DateTime.Now;

                // Stays false on later repetitions. After the drain phase it records that the tank
                // drain was opened and still has to be closed.
                bool doClosing = false;
                // The drain and tank check apply only to repetition 1, because later repetitions
                // collect no mass.
                if (repetitionNr == 1)
                {
                    Bridge.OnActivity(this, Strings.Checking_tank_capacity);

                    // Drains when the options ask for it, or when the current mass plus the test
                    // volume would pass 95% of capacity. For example, 200 kg already in a 300 kg
                    // tank plus 100 l of test volume gives 300, which is at least 285, so it
                    // drains.
                    doClosing = (test.DoDraining || scale.Mass + test.Volume >= scale.Capacity * Constants.TankFullFactor);

                    if (doClosing)
                    {
                        // SetValvesOp takes the outputs to open first and those to close second.
                        // Here the drain valve opens and nothing is closed.
                        State.Create(string.Format("{0}({1}) : Open the drain valve", test.Method, test.Name))
                            .AddOperation(checkUiOp)
                            .AddOperations(operations)
                            .AddOperation(controlBoard.SetValvesOp(scale.DrainValve, null))
                            .EnterState();

                        // Ends once no ValvesBusy event is reported, meaning the valve change has
                        // been applied.
                        do
                        {
                            events = StateMachine.WaitRunDevsRunOps();
                            if (events.Contains(Event.Error))
                            {
                                lastEvent = Event.Error;

                                goto fail;
                            }
                            if (TestAndLogUiCmdStop(test, events))
                            {
                                lastEvent = Event.UiCmdStop;

                                goto fail;
                            }
                        } while (events.Contains(Event.ValvesBusy));

                    }
                }

                // Stays null when there is no heat-meter prompt. When it is set, it is added to
                // each state from the pump start to temperature settling.
                IOperation messageBoxOp = null;

                // A heat-meter prompt first needs the begin form closed. A Stop on the form ends
                // the run as a stop command.
                if (heatMetersTestParams != null &&
                    !string.IsNullOrEmpty(heatMetersTestParams.Prompt))
                {
                    // Waits for the begin form to close before the prompt box is built, so both
                    // are never open at once.
                    if (UIFlowControl.Stop == WaitBeginFormClosed())
                    {
                        lastEvent = Event.UiCmdStop;

                        goto fail;
                    }
                    // Later, a non-null messageBoxOp also skips the second begin-form wait before
                    // evaluation.
                    messageBoxOp = new MessageBoxOp(heatMetersTestParams.Prompt);
                }

                Bridge.OnActivity(this, Strings.Starting_the_pump);
                Bridge.OnTestProgress(this, new TestProgressEventArgs(test, repetitionNr, Common.Progress.Initialization));

                // Marks the start time from pump start, so flowSettingTime covers the pump start,
                // both waits and flow regulation.
                int startTimeMs = StateMachine.Time;

                // Only pumps that implement IPumpFM get a power setting. Other pumps are switched
                // only through the board outputs below.
                if (ProcessData.inPath.Pump is GenericDevices.IPumpFM pumpFM)
                {
                    pumpFM.TurnOn(test.PumpPower);
                }

                // The pump is opened as a board output like a valve. With no pump, a null
                // operation is passed and only the pre-reads run.
                State.Create(string.Format("{0}({1}) : Starting the pump", test.Method, test.Name))
                    .AddOperation(checkUiOp)
                    .AddOperations(operations)
                    .AddOperation(messageBoxOp)
                    .AddOperation(ProcessData.inPath.Pump != null ? controlBoard.SetValvesOp(ProcessData.inPath.Pump, null) : null)
                    .EnterState();

                // Here the stop command is checked before Error. The loop ends when the board no
                // longer reports ValvesBusy.
                do
                {
                    events = StateMachine.WaitRunDevsRunOps();
                    Bridge.OnTestProgress(this, new TestProgressEventArgs(test, repetitionNr, Common.Progress.Initialization));
                    if (TestAndLogUiCmdStop(test, events))
                    {
                        lastEvent = Event.UiCmdStop;

                        goto fail;
                    }
                    if (events.Contains(Event.Error))
                    {
                        lastEvent = Event.Error;

                        goto fail;
                    }
                } while (events.Contains(Event.ValvesBusy));

                if (test.TimePump2StartV > 0)
                {
                    // The pause runs only when TimePump2StartV is positive. A value of 0 or less
                    // skips it.
                    State.Create(string.Format("{0}({1}) : Waiting after the pump started", test.Method, test.Name))
                        .AddOperation(checkUiOp)
                        .AddOperations(operations)
                        .AddOperation(new TimerOp(test.TimePump2StartV))
                        .AddOperation(messageBoxOp)
                        .EnterState();

                    // Only a stop command or the timer's expiry leave this wait. Error events are
                    // not tested inside it.
                    do
                    {
                        events = StateMachine.WaitRunDevsRunOps();
                        Bridge.OnTestProgress(this, new TestProgressEventArgs(test, repetitionNr, Common.Progress.Initialization));
                        if (TestAndLogUiCmdStop(test, events))
                        {
                            lastEvent = Event.UiCmdStop;

                            goto fail;
                        }
                    } while (!events.Contains(Event.TimerExpired));
                }

                if (ProcessData.benchPath.StopBFValve != null)
                {
                    // Opens the stop backflow valve only on benches that have one configured.
                    State.Create(string.Format("{0}({1}) : Opening the stop backflow valve", test.Method, test.Name))
                        .AddOperation(checkUiOp)
                        .AddOperations(operations)
                        .AddOperation(controlBoard.SetValvesOp(ProcessData.benchPath.StopBFValve, null))
                        .AddOperation(messageBoxOp)
                        .EnterState();

                    // This loop waits for a positive ValvesSet event, rather than for ValvesBusy
                    // to clear.
                    do
                    {
                        events = StateMachine.WaitRunDevsRunOps();
                        if (TestAndLogUiCmdStop(test, events))
                        {
                            lastEvent = Event.UiCmdStop;

                            goto fail;
                        }
                        if (events.Contains(Event.Error))
                        {
                            lastEvent = Event.Error;

                            goto fail;
                        }
                    } while (!events.Contains(Event.ValvesSet));
                }

                if (test.TimeBeforeFlow > 0)
                {
                    // An optional settle time before regulation starts. As with the pump wait,
                    // only stop and TimerExpired end it.
                    State.Create(string.Format("{0}({1}) : Waiting before flow setting process starts", test.Method, test.Name))
                        .AddOperation(checkUiOp)
                        .AddOperations(operations)
                        .AddOperation(new TimerOp(test.TimeBeforeFlow))
                        .AddOperation(messageBoxOp)
                        .EnterState();

                    do
                    {
                        events = StateMachine.WaitRunDevsRunOps();
                        Bridge.OnTestProgress(this, new TestProgressEventArgs(test, repetitionNr, Common.Progress.Initialization));
                        if (TestAndLogUiCmdStop(test, events))
                        {
                            lastEvent = Event.UiCmdStop;

                            goto fail;
                        }
                    } while (!events.Contains(Event.TimerExpired));
                }

                Bridge.OnActivity(this, Strings.Setting_the_flow);

                // Regulation aims between the test's lower and upper flow in m³/h and uses
                // ProcessData.RefFlow as its feedback.
                State.Create(string.Format("{0}({1}) : Setting the flow", test.Method, test.Name))
                   .AddOperation(checkUiOp)
                   .AddOperations(operations)
                   .AddOperation(controlBoard.SetFlowOp(test.QfromM3ph(), test.QtoM3ph(), ProcessData.RefFlow, 300))
                   .AddOperation(messageBoxOp)
                   .EnterState();

                // Finished on FlowReached or Next. A bad operation argument fails hard, while a
                // regulation valve timeout is reported as recoverable.
                do
                {
                    events = StateMachine.WaitRunDevsRunOps();
                    Bridge.OnTestProgress(this, new TestProgressEventArgs(test, repetitionNr, Common.Progress.Initialization));
                    if (events.Contains(Event.OpArgumentError))
                    {
                        lastEvent = Event.OpArgumentError;

                        goto fail;
                    }
                    if (TestAndLogUiCmdStop(test, events))
                    {
                        lastEvent = Event.UiCmdStop;

                        goto fail;
                    }
                    if (events.Contains(Event.RegulValveTimeOut))
                    {
                        Bridge.OnError(this, Strings.Flow_adjustment_failed);

                        lastEvent = Event.RecoverableError;

                        goto fail;
                    }
                } while (!events.Contains(Event.Next) && !events.Contains(Event.FlowReached));

                // Time from pump start to the end of flow regulation, in state-machine time units.
                // It is stored as FlowSetTime.
                int flowSettingTime = StateMachine.Time - startTimeMs;

                if (heatMetersTestParams != null && ProcessData.heatMetersPath != null)
                {
                    // Heat-meter tests wait on the four reference thermometers rather than on the
                    // line thermometers used in the else branch.
                    Bridge.OnActivity(this, Strings.Setting_temperature);

                    // The temperature is accepted only when two samples, taken more than 10 time
                    // units apart, both sit inside the limits and differ by less than the allowed
                    // change. On the first comparison the previous means are 0, so the check
                    // normally fails and only stores a baseline.
                    int timeInSteadyTemp = StateMachine.Time;
                    // Despite the names, this holds the hot-side mean from the previous accepted
                    // sample, and the next one holds the cold-side mean.
                    double firstTemperatureReading = 0.0;
                    double secondTemperatureReading = 0.0;

                    State.Create(string.Format("{0}({1}) : Check temperature stabilized.", test.Method, test.Name))
                        .AddOperation(checkUiOp)
                        .AddOperations(operations)
                        .AddOperation(messageBoxOp)
                        .EnterState();

                    // Leaves only on a stop command (as failure), on Next, or when the stability
                    // condition below holds.
                    while (true)
                    {
                        events = StateMachine.WaitRunDevsRunOps();
                        if (TestAndLogUiCmdStop(test, events))
                        {
                            lastEvent = Event.UiCmdStop;
                            goto fail;
                        }

                        if (events.Contains(Event.Next))
                        {
                            break;
                        }

                        // A reading of exactly 0 from any reference thermometer is taken as not
                        // yet measured, and the loop keeps waiting.
                        if (ProcessData.TempRefHi1.Val != 0.0 && ProcessData.TempRefHi2.Val != 0.0 && ProcessData.TempRefLo1.Val != 0.0 && ProcessData.TempRefLo2.Val != 0.0)
                        {
                            // Samples that arrive within 10 time units of the last baseline are
                            // skipped. A negative difference is also compared, so a timer that
                            // wraps around does not stall the loop.
                            if (StateMachine.Time - timeInSteadyTemp <= 10 && StateMachine.Time - timeInSteadyTemp >= 0)
                            {
                                continue;
                            }
                            else
                            {
                                // For example, readings of 55.2 and 54.8 give a hot mean of 55.0,
                                // and their spread of 0.4 is compared with DeltaTempWarm.
                                double meanTempHot = (ProcessData.TempRefHi1.Val + ProcessData.TempRefHi2.Val) / 2;
                                double meanTempCold = (ProcessData.TempRefLo1.Val + ProcessData.TempRefLo2.Val) / 2;

                                // For example, with warm limits 50..60, a previous hot mean of
                                // 54.9, ChangeInTimeWarm 0.2 and a new mean of 55.0, the warm
                                // checks pass. The cold side must pass too.
                                if (heatMetersTestParams.TempWarmLo <= meanTempHot && meanTempHot <= heatMetersTestParams.TempWarmHi &&
                                    heatMetersTestParams.TempColdLo <= meanTempCold && meanTempCold <= heatMetersTestParams.TempColdHi &&
                                    Math.Abs(meanTempHot - firstTemperatureReading) <= heatMetersTestParams.ChangeInTimeWarm &&
                                    Math.Abs(meanTempCold - secondTemperatureReading) <= heatMetersTestParams.ChangeInTimeCold &&
                                    Math.Abs(ProcessData.TempRefHi1.Val - ProcessData.TempRefHi2.Val) <= heatMetersTestParams.DeltaTempWarm &&
                                    Math.Abs(ProcessData.TempRefLo1.Val - ProcessData.TempRefLo2.Val) <= heatMetersTestParams.DeltaTempCold)
                                {
                                    break;
                                }
                                // A failed sample becomes the new baseline, so the next comparison
                                // waits another 10 time units from now.
                                timeInSteadyTemp = StateMachine.Time;
                                firstTemperatureReading = meanTempHot;
                                secondTemperatureReading = meanTempCold;
                            }
                        }
                    }
                }
                else
                {
                    // Temperature waiting happens only when temperature control is set and both
                    // line thermometers exist. Otherwise the test proceeds at whatever temperature
                    // the water has.
                    if (!string.IsNullOrEmpty(test.TempControl) && ProcessData.benchPath.TempMtrUp != null && ProcessData.benchPath.TempMtrDown != null)
                    {
                        Bridge.OnActivity(this, Strings.Setting_temperature);

                        // Without heat-meter parameters, the test waits until both line
                        // thermometers read within TempLimLo..TempLimHi.
                        State.Create(string.Format("{0}({1}) : Wait until the water temperature is within limits", test.Method, test.Name))
                            .AddOperation(checkUiOp)
                            .AddOperations(operations)
                            .EnterState();

                        // Only a stop command fails this wait. Next or both temperatures inside
                        // the limits end it normally.
                        do
                        {
                            events = StateMachine.WaitRunDevsRunOps();
                            if (TestAndLogUiCmdStop(test, events))
                            {
                                lastEvent = Event.UiCmdStop;

                                goto fail;
                            }
                        } while (!events.Contains(Event.Next)
                            && !(test.TempLimLo <= ProcessData.TempUp.Val && ProcessData.TempUp.Val <= test.TempLimHi && test.TempLimLo <= ProcessData.TempDown.Val && ProcessData.TempDown.Val <= test.TempLimHi));
                    }
                }

                // Only live-camera readers reporting Detected take part in camera measurement.
                List<GenericDevices.IRegReaderLiveCamera> registerReadersLCIs = new List<GenericDevices.IRegReaderLiveCamera>();

                foreach (GenericDevices.IRegReader r in ProcessData.sensPath.RegisterReaders)
                {
                    if (r is GenericDevices.IRegReaderLiveCamera rCam && rCam.Detected)
                    {
                        registerReadersLCIs.Add(rCam);
                    }
                }

                // Several readers can share one camera. Each camera is cleared and measured once,
                // and every reader then registers its ROI on it. The clear must come before the
                // registrations.
                List<GenericDevices.ICamera> cameraList = new List<GenericDevices.ICamera>();

                foreach (GenericDevices.IRegReaderLiveCamera rdrLci in registerReadersLCIs)
                {
                    // Contains compares camera references, so each camera is cleared once, however
                    // many readers point to it.
                    if (rdrLci.Camera != null && !cameraList.Contains(rdrLci.Camera))
                    {
                        rdrLci.Camera.ClearRoiParams();
                        cameraList.Add(rdrLci.Camera);
                    }
                }

                foreach (GenericDevices.IRegReaderLiveCamera rdrLci in registerReadersLCIs)
                {
                    // Each detected reader adds its ROI to its camera, after all cameras have been
                    // cleared above.
                    rdrLci.RegisterRoiToCamera();
                }

                // One measurement operation per distinct camera. These run in the start-mass state
                // and in the test state.
                IList<IOperation> opLciMeasurements = new List<IOperation>();

                foreach (GenericDevices.ICamera cam in cameraList)
                {
                    opLciMeasurements.Add(cam.MeasurementOp());
                }

                if (repetitionNr == 1)
                {
                    // close the drain valve unless we have already closed the tank
                    if (doClosing)
                    {
                        // This branch runs only when the drain was opened earlier in this
                        // repetition.
                        Bridge.OnActivity(this, Strings.Closing_the_tank);

                        // The tank was opened for draining earlier. DrainTheTank then closes it,
                        // and only Error or UiCmdStop end the run.
                        var e = DrainTheTank(scale, operations);

                        // Any event from DrainTheTank other than UiCmdStop or Error lets the
                        // sequence go on to weighing.
                        if (e == Event.UiCmdStop || e == Event.Error)
                        {
                            lastEvent = e;

                            goto fail;
                        }

                        // Reset so nothing later treats the tank as still open.
                        doClosing = false;
                    }
                    else
                    {
                        // The tank was not drained, so the drain valve is only closed, to make
                        // sure the tank collects water.
                        State.Create(string.Format("{0}({1}) : Close the drain valve", test.Method, test.Name))
                            .AddOperation(checkUiOp)
                            .AddOperations(operations)
                            .AddOperation(controlBoard.SetValvesOp(null, scale.DrainValve))
                            .EnterState();

                        do
                        {
                            events = StateMachine.WaitRunDevsRunOps();

                            if (events.Contains(Event.Error))
                            {
                                lastEvent = Event.Error;

                                goto fail;
                            }

                            if (TestAndLogUiCmdStop(test, events))
                            {
                                lastEvent = Event.UiCmdStop;

                                goto fail;
                            }
                        } while (events.Contains(Event.ValvesBusy));
                    }

                    Bridge.OnActivity(this, Strings.Measuring_the_weight);

                    // Test identification and a section header are written to the process-data log
                    // before mass readings are logged under it.
                    LogProcessDataTestInfo(SequenceBase.processDataLogger, test.Procedure.Name, test.Name);

                    if (ProcessData.heatMetersPath == null)
                        LogProcessDataHeader(SequenceBase.processDataLogger, "Start mass");
                    else
                        LogProcessDataHeaderHeatMeters(SequenceBase.processDataLogger, "Start mass");

                    // The camera measurements run alongside the start-mass read. The start mass is
                    // waited for until it is stable. ScaleTimeout counts as recoverable so the
                    // repetition can be retried.
                    State.Create(string.Format("{0}({1}) : Measuring the start mass", test.Method, test.Name))
                        .AddOperation(checkUiOp)
                        .AddOperations(operations)
                        .AddOperations(opLciMeasurements)
                        .AddOperation(scale.ReadStableMassOp(ref ProcessData.StartMass, test.TimeFlow2Mass, test.MassMethod, test.MassRepeats, test.MassSpread))
                        .AddOperation(processDataLoggingOp)
                        .EnterState();

                    // Ends on ScaleDone or Next. A scale timeout is reported to the UI and
                    // returned as RecoverableError.
                    do
                    {
                        events = StateMachine.WaitRunDevsRunOps();
                        if (events.Contains(Event.Error))
                        {
                            lastEvent = Event.Error;

                            goto fail;
                        }

                        if (TestAndLogUiCmdStop(test, events))
                        {
                            lastEvent = Event.UiCmdStop;

                            goto fail;
                        }

                        if (events.Contains(Event.ScaleTimeout))
                        {
                            Bridge.OnError(this, Strings.Mass_measurement_timeout);

                            lastEvent = Event.RecoverableError;

                            goto fail;
                        }
                    } while (!events.Contains(Event.ScaleDone) && !events.Contains(Event.Next));

                    // Marks the start of the evaporation interval. It is paired with massEndTime.
                    massStartTime = StateMachine.Time;

                    // The mass is logged at Warn level, so it appears even with a higher log
                    // threshold.
                    log.WarnFormat("Start mass = {0}kg", ProcessData.StartMass);

                }

                // Data-stream readers are told the test and repetition just before the measuring
                // state, on every repetition.
                foreach (GenericDevices.IRegReader r in ProcessData.sensPath.RegisterReaders)
                {
                    if (r is GenericDevices.IRegReaderDatastream)
                    {
                        (r as GenericDevices.IRegReaderDatastream).TestIsGoingToStartSoon(test, repetitionNr);
                    }
                }

                // Starts the "Measurement" section of the process-data log, using the heat-meter
                // column layout when a heat-meter path exists.
                if (ProcessData.heatMetersPath == null)
                    LogProcessDataHeader(SequenceBase.processDataLogger, "Measurement");
                else
                    LogProcessDataHeaderHeatMeters(SequenceBase.processDataLogger, "Measurement");

                Bridge.OnActivity(this, Strings.Test_in_progress);

                // Later repetitions scale the expected time by the ratio of volumes. For example,
                // 60 s × 50 l / 100 l gives 30 s. This time is used only for the countdown text.
                int stopTime = StateMachine.Time + (int)(repetitionNr == 1 ? test.TestTime : test.TestTime * continueTestAftPerm / test.Volume);

                // Starts fresh statistics for this flow meter, batch, test and repetition. The
                // test loop's UpdateAllStatistics feeds them.
                ProcessData.StartNewStatistics(ProcessData.outPath.FlowMeter, ProcessData.BatchRslts.Batch.BatchNr,
                    test, repetitionNr, 0);

                // Both diverter timing objects are started on every repetition, but only
                // repetition 1 hands them to the test operation.
                ProcessData.DiverterStart.Start(ProcessData.BatchRslts.Batch.BatchNr, test.Name, repetitionNr);
                ProcessData.DiverterEnd.Start(ProcessData.BatchRslts.Batch.BatchNr, test.Name, repetitionNr);

                State testState;
                // The state is built in steps so the test operation can differ between repetition
                // 1 and later ones before it is entered.
                testState = State.Create(string.Format("{0}({1}) : FlyingStartStopTest[WithDiv]Op", test.Method, test.Name))
                     .AddOperation(checkUiOp)
                     .AddOperations(operations)
                     .AddOperations(opLciMeasurements);

                if (repetitionNr == 1)
                {
                    // Only repetition 1 passes the diverter timing objects and the true flags,
                    // because only that run switches the diverter into the tank.
                    testState.AddOperation(controlBoard.FlyingStartStopTestOp(test,
                        test.QfromM3ph(), test.QtoM3ph(), _flowSetPulses, true, false, false, 0, true,
                        ProcessData.DiverterStart, ProcessData.DiverterEnd));
                }
                else
                {
                    // Later repetitions pass false flags and no diverter timing objects. The
                    // target pulse count comes from the follow-on volume.
                    testState.AddOperation(controlBoard.FlyingStartStopTestOp(test,
                        test.QfromM3ph(), test.QtoM3ph(), _flowSetPulses, false, false, false, 0, false));
                }

                // The logging operation is added after the test operation, so it comes last in
                // this state's operation list.
                testState.AddOperation(processDataLoggingOp);

                testState.EnterState();

                do
                {
                    // Each pass updates the countdown, reference frequency and flow, statistics
                    // and energy. The loop ends on TestCompleted or Next.
                    events = StateMachine.WaitRunDevsRunOps();
                    if (events.Contains(Event.OpArgumentError))
                    {
                        lastEvent = Event.OpArgumentError;
                        goto fail;
                    }
                    if (events.Contains(Event.Error))
                    {
                        lastEvent = Event.Error;
                        goto fail;
                    }
                    if (TestAndLogUiCmdStop(test, events))
                    {
                        lastEvent = Event.UiCmdStop;
                        goto fail;
                    }

                    {
                        // Clamped at 0, so an overrun shows "0 s" and never a negative count.
                        int timeLeft = Math.Max(stopTime - StateMachine.Time, 0);

                        // For example, 125 time units left show as "2 min 5" followed by the
                        // seconds text, and 45 show as "45 s".
                        if (timeLeft > 60)
                        {
                            Bridge.OnActivity(this, string.Format("{0} ... {1} {2} {3} {4}", Strings.Test_in_progress, timeLeft / 60, "min", timeLeft % 60, Strings.sec));
                        }
                        else
                        {
                            Bridge.OnActivity(this, string.Format("{0} ... {1} s", Strings.Test_in_progress, timeLeft));
                        }
                    }

                    // Reference frequency comes from the board and reference flow from the flow
                    // meter on each pass. RefFlow feeds RefFlowStat used in evaluation.
                    ProcessData.RefFrequency.Val = controlBoard.RefFrequency;
                    ProcessData.RefFlow.Val = ProcessData.outPath.FlowMeter.ReadFlow();

                    // Adds the current readings to the statistics started by StartNewStatistics.
                    ProcessData.UpdateAllStatistics();

                    if (heatMetersTestParams != null)
                    {
                        // The first pass only sets the time base. Energy builds up from the second
                        // pass on, in the increments reported by RefPulsesDelta.
                        if (ProcessData.lastEnergyUpdateTime == 0) //Initialize the start of energy too
                        {
                            ProcessData.lastEnergyUpdateTime = StateMachine.Time;
                        }
                        else
                        {
                            // Each interval uses the current means of the two hot and the two cold
                            // reference thermometers.
                            double meanTempHot = (ProcessData.TempRefHi1.Val + ProcessData.TempRefHi2.Val) / 2;
                            double meanTempCold = (ProcessData.TempRefLo1.Val + ProcessData.TempRefLo2.Val) / 2;

                            // Volume through the master meter in this interval. For example, 0.01
                            // l/pulse × 50 pulses gives 0.5 l.
                            double vol = ProcessData.outPath.FlowMeter.LtrPerPulse * ProcessData.RefPulsesDelta;

                            /*
                             * unit for energy determination is kWh [kWh = kW*s,  s=3600 = h]
                             * therefore kW must be (ltr * ?/ltr / 3600)
                             * then:
                             * 0.001 kW/W = kW/ltr/s * vol (in l)
                             */
                            double interval_kwh = 0.001 * vol * (meanTempHot - meanTempCold) *
                                Common.Formulas.HeatCoefficientWater(16, meanTempHot, meanTempCold,
                                heatMetersTestParams.FlowMeasuredAtHiTempPipe);

                            // Energy and volume are summed in parallel, so RefEnergy can later be
                            // scaled by the weighed volume over this summed volume.
                            ProcessData.Energy.Update(interval_kwh);
                            ProcessData.VolumeForEnergy.Update(vol);

                            ProcessData.lastEnergyUpdateTime = StateMachine.Time;
                        }
                    }

                    // Progress is reported as the Test phase on every pass.
                    Bridge.OnTestProgress(this, new TestProgressEventArgs(test, repetitionNr, Common.Progress.Test));

                } while (!events.Contains(Event.TestCompleted) && !events.Contains(Event.Next));

                // Stops the statistics at the end of the timed test so the mass readings that
                // follow are not included. It runs again at the fail label.
                ProcessData.StopRecordingStatistics();

                if (repetitionNr == 1)
                {
                    // On a last repetition with no follow-up transition, the pump and valves go
                    // back to the default state before the end mass is read. This lets the flow
                    // settle into the tank.
                    if (isLastRepetition && ProcessData.transitionAfter == null)
                    {
                        // The pump is switched off before the default valve state is applied.
                        if (ProcessData.inPath.Pump is GenericDevices.IPumpFM pumpToStop)
                        {
                            pumpToStop.TurnOff();
                        }

                        // Applies the state machine's default open and close sets before the end
                        // mass is read.
                        State.Create("SequenceBase : Transition : TestEnd - Default action")
                        .AddOperation(checkUiOp)
                        .AddOperations(operations)
                        .AddOperation(controlBoard.SetValvesOp(StateMachine.DefaultValvesOpen, StateMachine.DefaultValvesClose))
                        .EnterState();

                        do
                        {
                            events = StateMachine.WaitRunDevsRunOps();
                            if (events.Contains(Event.Error))
                            {
                                lastEvent = Event.Error;

                                goto fail;
                            }
                            // This call uses the overload without the test argument, unlike the
                            // other stop checks in this method.
                            if (TestAndLogUiCmdStop(events))
                            {
                                lastEvent = Event.UiCmdStop;

                                goto fail;
                            }


                        } while (!events.Contains(Event.ValvesSet));
                    }

                    Bridge.OnActivity(this, Strings.Measuring_the_weight);

                    if (ProcessData.heatMetersPath == null)
                        LogProcessDataHeader(SequenceBase.processDataLogger, "End mass");
                    else
                        LogProcessDataHeaderHeatMeters(SequenceBase.processDataLogger, "End mass");

                    // The end mass uses TimeStop2Mass, while the start mass used TimeFlow2Mass.
                    // Mass method, repeats and spread are the same for both.
                    State.Create(string.Format("{0}({1}) : Measuring the end mass", test.Method, test.Name))
                        .AddOperation(checkUiOp)
                        .AddOperations(operations)
                        .AddOperation(scale.ReadStableMassOp(ref ProcessData.EndMass, test.TimeStop2Mass, test.MassMethod, test.MassRepeats, test.MassSpread))
                        .AddOperation(processDataLoggingOp)
                        .EnterState();

                    do
                    {
                        events = StateMachine.WaitRunDevsRunOps();
                        if (events.Contains(Event.Error))
                        {
                            lastEvent = Event.Error;

                            goto fail;
                        }
                        if (TestAndLogUiCmdStop(test, events))
                        {
                            lastEvent = Event.UiCmdStop;

                            goto fail;
                        }

                        if (events.Contains(Event.ScaleTimeout))
                        {
                            Bridge.OnError(this, Strings.Mass_measurement_timeout);

                            lastEvent = Event.RecoverableError;

                            goto fail;
                        }
                    } while (!events.Contains(Event.ScaleDone) && !events.Contains(Event.Next));

                    // For example, a start mark at 1000 and an end mark at 1600 give a
                    // TimeBtwnMassMsrmnts of 600 time units.
                    massEndTime = StateMachine.Time;

                    log.WarnFormat("End mass = {0}kg", ProcessData.EndMass);
                }

                // This branch only checks Error. A stop command is not handled here and goes on to
                // the evaluation.
                if (test.DoDrainingAfter)
                {
                    // Draining after the test runs on any repetition when DoDrainingAfter is set,
                    // after the end mass has been read.
                    State.Create(string.Format("{0}({1}) : Open the drain valve", test.Method, test.Name))
                        .AddOperation(checkUiOp)
                        .AddOperation(controlBoard.SetValvesOp(scale.DrainValve, null))
                        .AddOperations(operations)
                        .EnterState();

                    do
                    {
                        events = StateMachine.WaitRunDevsRunOps();
                        if (events.Contains(Event.Error))
                        {
                            lastEvent = Event.Error;

                            goto fail;
                        }
                    } while (events.Contains(Event.ValvesBusy));
                }

                Bridge.OnActivity(this, Strings.Test_completed);

                // Wall-clock end, stored as EndTime, set after any draining after the test.
                ProcessData.TestEndTime = DateTime.Now;

                // When a prompt was shown, the begin form is not waited for again. Otherwise a
                // Stop on the form skips the evaluation and ends the run as a stop.
                if (messageBoxOp != null || UIFlowControl.Stop != WaitBeginFormClosed())
                {
                    // Looked up by the repetition-specific name. When no result exists, evaluation
                    // is skipped, but progress and the CSV line are still written.
                    TestRslt testRslt = ProcessData.BatchRslts.GetTestRslt(testName, test.Part);
                    bool stopOnErrorFlags = false;

                    if (testRslt != null)
                    {
                        // Counter states and process conditions are copied into the result before
                        // the flows and volumes are computed.
                        Results.Utils.GetCounterStates(testRslt, Program.LocalSettings.Counters);
                        UpdateTempPressDensAmb(testRslt);

                        // The method class is looked up from the component registry by
                        // test.Method.
                        testRslt.MethodClass = MelsaviaComponents.FindComponent(test.Method).ClassName;
                        testRslt.StartTime = ProcessData.TestStartTime;
                        testRslt.EndTime = ProcessData.TestEndTime;
                        testRslt.FlowSetTime = flowSettingTime;
                        // Test time and master pulse count come from the board's own measurement
                        // of the timed test.
                        testRslt.TestTime = controlBoard.TestTime;
                        testRslt.PulsesMaster = Convert.ToDouble(controlBoard.RefPulses);
                        testRslt.ConstMasterRaw = ProcessData.outPath.FlowMeter.LtrPerPulse;

                        // Raw flow in m³/h: litres per second × 3.6. For example, 0.01 l/pulse ×
                        // 10000 pulses / 60 s = 6 m³/h.
                        double rawFlow = 3.6 * testRslt.ConstMasterRaw * testRslt.PulsesMaster / testRslt.TestTime;
                        // The flow meter's constant corrected for the computed raw flow and the
                        // mean line temperature downstream.
                        testRslt.ConstMasterCorr = ProcessData.outPath.FlowMeter.LtrPerPulseCorrected(rawFlow, testRslt.TempDownMean);

                        if (repetitionNr == 1)
                        {
                            // Raw scale readings are stored as read. The corrected values follow
                            // from the scale's correction table.
                            testRslt.MassStartRaw = ProcessData.StartMass.Val;
                            testRslt.MassEndRaw = ProcessData.EndMass.Val;
                            testRslt.TimeBtwnMassMsrmnts = massEndTime - massStartTime;
                            // For example, 0.01 l/pulse × 10000 pulses gives a master volume of
                            // 100 l.
                            testRslt.VolumeMaster = testRslt.ConstMasterRaw * testRslt.PulsesMaster;
                            testRslt.MassStart = MeasurementCorrection.CorrectedValue(testRslt.MassStartRaw, scale.Corrections);
                            testRslt.MassEnd = MeasurementCorrection.CorrectedValue(testRslt.MassEndRaw, scale.Corrections);
                            // Evaporated mass is the weighing interval times the scale's
                            // evaporation rate at the mean diverter temperature.
                            testRslt.MassOfEvapWater = testRslt.TimeBtwnMassMsrmnts * ProcessData.outPath.Scale.EvaporationRate(testRslt.TempDivMean);

                            // Water that evaporated between the two weighings is added back. The
                            // mass is then turned into litres using the air buoyancy factor and
                            // the line density.
                            double collectedMass = testRslt.MassEnd - testRslt.MassStart + testRslt.MassOfEvapWater;
                            testRslt.VolumeCTV = 1000.0 * testRslt.Batch.Buoyancy * collectedMass / testRslt.DensityLine;

                            // The measured volume is stretched by the diverter's timing
                            // correction. For example, with a 60 s test and a +0.1 s correction,
                            // it is multiplied by 60.1/60.
                            if (ProcessData.outPath.Diverter != null && testRslt.TestTime > float.Epsilon)
                            {
                                testRslt.TestTimeCorrection = ProcessData.outPath.Diverter.TestTimeCorrection(rawFlow);
                                testRslt.VolumeCTV *= testRslt.TestTime + testRslt.TestTimeCorrection;
                                testRslt.VolumeCTV /= testRslt.TestTime;
                            }

                            // For example, 100.48 l over 60 s gives 3.6 × 100.48 / 60 ≈ 6.03 m³/h.
                            testRslt.Flow = 3.6 * testRslt.VolumeCTV / testRslt.TestTime;
                            // Relative error of the master volume against the weighed volume.
                            // Later repetitions copy this value.
                            testRslt.ErrorMaster = Common.Formulas.ErrorFromVolumes(testRslt.VolumeMaster, testRslt.VolumeCTV);
                            // The master constant is recalibrated so that master pulses reproduce
                            // the weighed volume. With no master volume, the temperature-corrected
                            // constant is used instead.
                            testRslt.ConstMaster = testRslt.VolumeMaster != 0.0 ? testRslt.ConstMasterRaw * testRslt.VolumeCTV / testRslt.VolumeMaster : testRslt.ConstMasterCorr;

                            // Only the overall diverter switch times are recorded. The 10/50/90
                            // sub-values stay 0.
                            testRslt.DiverterStart = ProcessData.outPath.Diverter.SwitchTimeStart.Val;
                            testRslt.DivStart10 = 0f;
                            testRslt.DivStart50 = 0f;
                            testRslt.DivStart90 = 0f;
                            testRslt.DiverterEnd = ProcessData.outPath.Diverter.SwitchTimeEnd.Val;
                            testRslt.DivEnd90 = 0f;
                            testRslt.DivEnd50 = 0f;
                            testRslt.DivEnd10 = 0f;

                            log.DebugFormat("Diverter switch time [s]: Start: {0}ms ({1} {2} {3}) End: {4}ms ({5} {6} {7})",
                                (testRslt.DiverterStart * 1000f).ToString("F0"), testRslt.DivStart10, testRslt.DivStart50, testRslt.DivStart90,
                                (testRslt.DiverterEnd * 1000f).ToString("F0"), testRslt.DivEnd90, testRslt.DivEnd50, testRslt.DivEnd10);

                            // Without an error-flag component, flags and info flags are 0 and
                            // stopOnErrorFlags stays false.
                            long infoFlags = 0;
                            testRslt.ErrorFlags = ProcessData.ErrorFlagsComp != null ?
                                ProcessData.ErrorFlagsComp.GetErrorFlags(testRslt, true, false, testRslt.DiverterStart, testRslt.DiverterEnd, out infoFlags, out stopOnErrorFlags) : 0;
                            testRslt.InfoFlags = infoFlags;
                        }
                        else
                        {
                            // Later repetitions take the constant and master error stored for
                            // repetition 1. If that result is missing, this throws.
                            TestRslt firstRepetitionRslt = ProcessData.BatchRslts.GetTestRslt(Results.Utils.GetTestName(test.Name, test.Repeats, 1), test.Part);

                            // Later repetitions weigh nothing, so every mass field and the
                            // weighing interval are stored as 0.
                            testRslt.MassStartRaw = 0.0;
                            testRslt.MassEndRaw = 0.0;
                            testRslt.TimeBtwnMassMsrmnts = 0;
                            testRslt.MassOfEvapWater = 0.0;
                            testRslt.MassStart = 0.0;
                            testRslt.MassEnd = 0.0;
                            // For example, repetition 1's constant of 0.010048 l/pulse × 5000
                            // pulses gives 50.24 l as both master and reference volume.
                            testRslt.ConstMaster = firstRepetitionRslt.ConstMaster;
                            testRslt.VolumeMaster = testRslt.ConstMaster * testRslt.PulsesMaster;
                            // The reference volume equals the master volume here, so meter errors
                            // compare against the recalibrated master.
                            testRslt.VolumeCTV = testRslt.VolumeMaster;
                            testRslt.Flow = 3.6 * testRslt.VolumeCTV / testRslt.TestTime;
                            // Copied from repetition 1, because no independent reference exists in
                            // this repetition.
                            testRslt.ErrorMaster = firstRepetitionRslt.ErrorMaster;
                            testRslt.DiverterStart = 0f;
                            testRslt.DivStart10 = 0f;
                            testRslt.DivStart50 = 0f;
                            testRslt.DivStart90 = 0f;
                            testRslt.DiverterEnd = 0f;
                            testRslt.DivEnd90 = 0f;
                            testRslt.DivEnd50 = 0f;
                            testRslt.DivEnd10 = 0f;

                            long infoFlags = 0;
                            testRslt.ErrorFlags = ProcessData.ErrorFlagsComp != null ?
                                ProcessData.ErrorFlagsComp.GetErrorFlags(testRslt, false, false, 0f, 0f, out infoFlags, out stopOnErrorFlags) : 0;
                            testRslt.InfoFlags = infoFlags;
                        }

                        // The reference flow statistics are rescaled from the raw constant to the
                        // calibrated constant.
                        testRslt.FlowMean = Convert.ToSingle(testRslt.ConstMaster * ProcessData.RefFlowStat.Average / testRslt.ConstMasterRaw);
                        // For example, a raw constant of 0.01, a calibrated constant of 0.010048
                        // and a mean flow of 6.0 give 6.0288.
                        testRslt.FlowStart = Convert.ToSingle(testRslt.ConstMaster * ProcessData.RefFlowStat.First / testRslt.ConstMasterRaw);
                        testRslt.FlowEnd = Convert.ToSingle(testRslt.ConstMaster * ProcessData.RefFlowStat.Last / testRslt.ConstMasterRaw);
                        testRslt.FlowMin = Convert.ToSingle(testRslt.ConstMaster * ProcessData.RefFlowStat.Min / testRslt.ConstMasterRaw);
                        testRslt.FlowMax = Convert.ToSingle(testRslt.ConstMaster * ProcessData.RefFlowStat.Max / testRslt.ConstMasterRaw);

                        // Only one branch is chosen, checked in this order: compound, then heat
                        // meters, then single meters.
                        if (compoundTestParams != null)
                        {
                            for (int pos = 0; pos < ProcessData.BatchRslts.WMPositionsCount; pos++)
                            {
                                // Positions whose part number does not match the test are skipped.
                                // PartNr takes a one-based position.
                                if (test.IsPartCompatible(Utils.PartNr(pos + 1, ProcessData.BatchRslts.Batch.Compound)))
                                {
                                    // Either result may be missing. A missing one is skipped, and
                                    // the compound verdict then stays unset.
                                    MeterTestRslt mainRslt = ProcessData.BatchRslts.GetMeterTestRslt(testName, pos, Common.CompoundMeterId.Main);
                                    MeterTestRslt secondaryRslt = ProcessData.BatchRslts.GetMeterTestRslt(testName, pos, Common.CompoundMeterId.Secondary);
                                    MeterTestRslt compoundRslt;

                                    for (int meter = 0; meter <= 1; meter++)
                                    {
                                        // Compound positions use two consecutive readers: index
                                        // 2·pos for the main meter and 2·pos+1 for the secondary
                                        // meter.
                                        GenericDevices.IRegReader reader = ProcessData.sensPath.RegisterReaders[2 * pos + meter];
                                        MeterTestRslt meterRslt = meter == 0 ? mainRslt : secondaryRslt;

                                        if (meterRslt != null && reader != null)
                                        {
                                            // Reader data are copied only when both the result and
                                            // the reader exist.
                                            meterRslt.RegReaderType = (int)reader.RegisterReaderType;
                                            meterRslt.PulsesPerLiter = reader.PulsesPerLtr;
                                            // With SupressTrills set, the main meter's pulses are
                                            // forced to 0, so its volume and error count as zero.
                                            meterRslt.PulsesMeter = meter == 0 && compoundTestParams.SupressTrills ? 0.0 : Convert.ToDouble(reader.WMPulses);
                                            meterRslt.PulsesMaster = Convert.ToDouble(reader.WMRefPulses);
                                            meterRslt.TestTime = testRslt.TestTime;
                                            meterRslt.VolumeStart = 0.0;
                                            meterRslt.VolumeEnd = 0.0;
                                            // Both meters are compared with the whole reference
                                            // volume of the test.
                                            meterRslt.VolumeRef = testRslt.VolumeCTV;
                                            meterRslt.VolumeMeter = meterRslt.PulsesMeter * reader.LtrsPerPulse;

                                            // Meter volume is rescaled when the meter's
                                            // reference-pulse window differs from the whole test
                                            // window.
                                            if (meterRslt.PulsesMaster != 0.0)
                                            {
                                                // For example, 10000 test pulses and 9000
                                                // meter-window pulses multiply the meter volume by
                                                // 10000/9000.
                                                meterRslt.VolumeMeter *= testRslt.PulsesMaster / meterRslt.PulsesMaster;
                                            }

                                            // The error uses the unscaled VolumeCTV, while the
                                            // meter volume is scaled to the test window.
                                            meterRslt.Error = Common.Formulas.ErrorFromVolumes(meterRslt.VolumeMeter, testRslt.VolumeCTV);
                                        }
                                    }

                                    // The compound verdict needs the compound result plus both
                                    // part results. Otherwise none of them is marked done here.
                                    compoundRslt = ProcessData.BatchRslts.GetMeterTestRslt(testName, pos, Common.CompoundMeterId.Compound);

                                    if (compoundRslt != null && mainRslt != null && secondaryRslt != null)
                                    {
                                        compoundRslt.VolumeRef = testRslt.VolumeCTV;
                                        // The compound meter volume is the sum of the main and
                                        // secondary volumes.
                                        compoundRslt.VolumeMeter = mainRslt.VolumeMeter + secondaryRslt.VolumeMeter;
                                        compoundRslt.PulsesMaster = testRslt.PulsesMaster;
                                        compoundRslt.TestTime = testRslt.TestTime;
                                        compoundRslt.Error = Common.Formulas.ErrorFromVolumes(compoundRslt.VolumeMeter, compoundRslt.VolumeRef);
                                        // The acceptance band is narrowed by the uncertainty on
                                        // both sides. Any error flag fails the meter.
                                        compoundRslt.Passed = compoundRslt.Error >= test.GetErrLimLo(testRslt.VolumeCTV, testRslt.TestTime) + test.Uncertainty &&
                                                              compoundRslt.Error <= test.GetErrLimHi(testRslt.VolumeCTV, testRslt.TestTime) - test.Uncertainty &&
                                                              testRslt.ErrorFlags == 0;
                                        // Both part meters take the compound verdict, not one
                                        // based on their own errors.
                                        mainRslt.Passed = secondaryRslt.Passed = compoundRslt.Passed;
                                        // testRslt is marked done as soon as any position is
                                        // evaluated.
                                        mainRslt.TestDone = secondaryRslt.TestDone = compoundRslt.TestDone = true;
                                        testRslt.TestDone = true;
                                    }
                                }
                            }
                        }
                        else if (heatMetersTestParams != null)
                        {
                            // Energy summed over the pulse intervals is scaled to the weighed
                            // volume. Dividing by zero is possible if no volume was summed.
                            testRslt.RefEnergy = ProcessData.Energy.Sum * testRslt.VolumeCTV / ProcessData.VolumeForEnergy.Sum;
                            // Custom1..5 hold the hot reference statistics and Custom6..10 the
                            // cold ones, each as average, first, last, min and max.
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

                            for (int pos = 0; pos < ProcessData.BatchRslts.WMPositionsCount; pos++)
                            {
                                if (test.IsPartCompatible(Utils.PartNr(pos + 1, ProcessData.BatchRslts.Batch.Compound)))
                                {
                                    MeterTestRslt volumeRslt = ProcessData.BatchRslts.GetMeterTestRslt(testName, pos, Common.CompoundMeterId.HeatVolume);
                                    MeterTestRslt energyRslt = ProcessData.BatchRslts.GetMeterTestRslt(testName, pos, Common.CompoundMeterId.HeatEnergy);
                                    // Heat positions use reader 2·pos for volume and 2·pos+1 for
                                    // energy. A shorter reader array gives null and skips that
                                    // result.
                                    GenericDevices.IRegReader volumeReader = ProcessData.sensPath.RegisterReaders.Length > 2 * pos ? ProcessData.sensPath.RegisterReaders[2 * pos] : null;
                                    GenericDevices.IRegReader energyReader = ProcessData.sensPath.RegisterReaders.Length > 2 * pos + 1 ? ProcessData.sensPath.RegisterReaders[2 * pos + 1] : null;

                                    if (volumeRslt != null && volumeReader != null)
                                    {
                                        volumeRslt.PulsesPerLiter = volumeReader.PulsesPerLtr;
                                        volumeRslt.PulsesMeter = Convert.ToDouble(volumeReader.WMPulses);
                                        volumeRslt.PulsesMaster = Convert.ToDouble(volumeReader.WMRefPulses);
                                        volumeRslt.VolumeStart = 0.0;
                                        volumeRslt.VolumeEnd = 0.0;
                                        volumeRslt.VolumeMeter = volumeRslt.PulsesMeter * volumeReader.LtrsPerPulse;
                                        // The volume reference is this meter's window of master
                                        // pulses times the calibrated constant, not VolumeCTV.
                                        volumeRslt.VolumeRef = volumeRslt.PulsesMaster * testRslt.ConstMaster;
                                        // The board's per-position test time, indexed from 1.
                                        volumeRslt.TestTime = controlBoard.TestTimeWM(pos + 1);
                                        volumeRslt.Error = Common.Formulas.ErrorFromVolumes(volumeRslt.VolumeMeter, volumeRslt.VolumeRef);
                                        // With volume evaluation turned off, the volume result
                                        // always passes.
                                        volumeRslt.Passed = !heatMetersTestParams.EvaluateVolume ||
                                                            (volumeRslt.Error >= test.GetErrLimLo(testRslt.VolumeCTV, testRslt.TestTime) + test.Uncertainty &&
                                                             volumeRslt.Error <= test.GetErrLimHi(testRslt.VolumeCTV, testRslt.TestTime) - test.Uncertainty &&
                                                             testRslt.ErrorFlags == 0);
                                        // Marked done whether it passed or not.
                                        volumeRslt.TestDone = true;
                                        testRslt.TestDone = true;
                                    }

                                    if (energyRslt != null && energyReader != null)
                                    {
                                        // Energy meters are evaluated like volume meters, but
                                        // against the scaled reference energy.
                                        energyRslt.PulsesPerLiter = energyReader.PulsesPerLtr;
                                        energyRslt.PulsesMeter = Convert.ToDouble(energyReader.WMPulses);
                                        energyRslt.PulsesMaster = Convert.ToDouble(energyReader.WMRefPulses);
                                        energyRslt.VolumeStart = 0.0;
                                        energyRslt.VolumeEnd = 0.0;
                                        // Reference energy is scaled to this meter's share of the
                                        // master pulses.
                                        energyRslt.VolumeRef = testRslt.RefEnergy * (energyRslt.PulsesMaster / testRslt.PulsesMaster);
                                        // Meter energy is pulses times the reader's per-pulse
                                        // value converted from kWh.
                                        energyRslt.VolumeMeter = energyRslt.PulsesMeter * Common.Units.ConvertFrom(Common.Unit.kWh, energyReader.LtrsPerPulse);
                                        energyRslt.TestTime = controlBoard.TestTimeWM(pos + 1);
                                        energyRslt.Error = Common.Formulas.ErrorFromVolumes(energyRslt.VolumeMeter, energyRslt.VolumeRef);
                                        // Energy uses the heat-meter error limits directly, with
                                        // no uncertainty margin.
                                        energyRslt.Passed = energyRslt.Error >= heatMetersTestParams.ErrorLimitLo &&
                                                            energyRslt.Error <= heatMetersTestParams.ErrorLimitHi &&
                                                            testRslt.ErrorFlags == 0;
                                        energyRslt.TestDone = true;
                                        testRslt.TestDone = true;
                                    }
                                }
                            }
                        }
                        else
                        {
                            for (int pos = 0; pos < ProcessData.BatchRslts.WMPositionsCount; pos++)
                            {
                                if (test.IsPartCompatible(Utils.PartNr(pos + 1, ProcessData.BatchRslts.Batch.Compound)))
                                {
                                    // Single meters use one reader per position, at index pos.
                                    MeterTestRslt meterRslt = ProcessData.BatchRslts.GetMeterTestRslt(testName, pos, Common.CompoundMeterId.Single);
                                    GenericDevices.IRegReader reader = ProcessData.sensPath.RegisterReaders[pos];
                                    var datastreamReader = reader as GenericDevices.IRegReaderDatastream;
                                    var iperlHead = reader as IperlHead;
                                    var cameraReader = reader as GenericDevices.IRegReaderLiveCamera;

                                    if (meterRslt != null && reader != null)
                                    {
                                        // The reader type and pulse values are stored before the
                                        // reader-kind branches fill the time and volume fields.
                                        meterRslt.RegReaderType = (int)reader.RegisterReaderType;
                                        meterRslt.PulsesPerLiter = reader.PulsesPerLtr;
                                        meterRslt.PulsesMeter = Convert.ToDouble(reader.WMPulses);

                                        if (datastreamReader != null)
                                        {
                                            meterRslt.TimestampStart = datastreamReader.TimestampSecStart;
                                            // A data stream with no samples takes the bench test
                                            // time as its end timestamp.
                                            meterRslt.TimestampEnd = datastreamReader.NoSamples ? datastreamReader.TimestampSecStart + testRslt.TestTime : datastreamReader.TimestampSecEnd;
                                            // The window is taken from the reader's own timestamps
                                            // and is used below to scale the reference.
                                            meterRslt.TestTime = meterRslt.TimestampEnd - meterRslt.TimestampStart;
                                            meterRslt.VolumeStart = datastreamReader.VolumeLtrStart;
                                            meterRslt.VolumeEnd = datastreamReader.VolumeLtrEnd;
                                            // The absolute value makes a falling volume register
                                            // count the same as a rising one.
                                            meterRslt.VolumeMeter = Math.Abs(datastreamReader.VolumeLtrEnd - datastreamReader.VolumeLtrStart);
                                            // Datastream and camera readers have their own time
                                            // window. The reference volume and reference pulses
                                            // are scaled to that window: a 30 s window in a 60 s
                                            // test gets half of the weighed volume.
                                            meterRslt.VolumeRef = testRslt.VolumeCTV * meterRslt.TestTime / testRslt.TestTime;
                                            meterRslt.PulsesMaster = testRslt.PulsesMaster * meterRslt.TestTime / testRslt.TestTime;

                                            if (iperlHead != null)
                                            {
                                                // The head's result code is merged into the meter
                                                // only if neither bit of the 0x03000000 mask is set
                                                // yet.
                                                if (iperlHead.ResultCode != 0 && (meterRslt.WaterMeter.ResultCode & 0x03000000) == 0)
                                                {
                                                    meterRslt.WaterMeter.ResultCode |= iperlHead.ResultCode;
                                                }

                                                // Keeps the previous and current results of the
                                                // head, oldest in LastTestResult2.
                                                iperlHead.LastTestResult2 = iperlHead.LastTestResult;
                                                iperlHead.LastTestResult = meterRslt;
                                            }
                                        }
                                        else if (cameraReader != null)
                                        {
                                            // Camera readers give their own window and volumes.
                                            // The volume is end minus start with no absolute
                                            // value.
                                            meterRslt.TimestampStart = cameraReader.TimestampStart;
                                            meterRslt.TimestampEnd = cameraReader.TimestampEnd;
                                            meterRslt.TestTime = cameraReader.TimestampEnd - cameraReader.TimestampStart;
                                            meterRslt.VolumeStart = cameraReader.VolumeStart;
                                            meterRslt.VolumeEnd = cameraReader.VolumeEnd;
                                            meterRslt.VolumeMeter = cameraReader.VolumeEnd - cameraReader.VolumeStart;
                                            meterRslt.VolumeRef = testRslt.VolumeCTV * meterRslt.TestTime / testRslt.TestTime;
                                            meterRslt.PulsesMaster = testRslt.PulsesMaster * meterRslt.TestTime / testRslt.TestTime;
                                        }
                                        else
                                        {
                                            // Plain pulse readers use the board's window for this
                                            // position and the calibrated constant for the
                                            // reference.
                                            meterRslt.TestTime = controlBoard.TestTimeWM(pos + 1);
                                            meterRslt.PulsesMaster = Convert.ToDouble(reader.WMRefPulses);
                                            meterRslt.VolumeStart = 0.0;
                                            meterRslt.VolumeEnd = 0.0;
                                            meterRslt.VolumeMeter = meterRslt.PulsesMeter * reader.LtrsPerPulse;
                                            meterRslt.VolumeRef = meterRslt.PulsesMaster * testRslt.ConstMaster;
                                        }

                                        // The same uncertainty-narrowed band as the compound test.
                                        // Any error flag fails the meter.
                                        meterRslt.Error = Common.Formulas.ErrorFromVolumes(meterRslt.VolumeMeter, meterRslt.VolumeRef);
                                        meterRslt.Passed = meterRslt.Error >= test.GetErrLimLo(testRslt.VolumeCTV, testRslt.TestTime) + test.Uncertainty &&
                                                           meterRslt.Error <= test.GetErrLimHi(testRslt.VolumeCTV, testRslt.TestTime) - test.Uncertainty &&
                                                           testRslt.ErrorFlags == 0;
                                        meterRslt.TestDone = true;
                                        testRslt.TestDone = true;
                                    }
                                }
                            }
                        }

                        // Without bench info, ID 1 and the name "testbench" are used. Devices that
                        // are missing give empty names.
                        testRslt.Components = Results.Entities.Components.UpdateList(ProcessData.BatchRslts.ComponentsList,
                            new Results.Entities.Components(
                                ProcessData.BenchInfo != null ? ProcessData.BenchInfo.TestBenchId : 1,
                                ProcessData.BenchInfo != null ? ProcessData.BenchInfo.TestBenchName : "testbench",
                                ProcessData.inPath.Pump != null ? ProcessData.inPath.Pump.Name : string.Empty,
                                ProcessData.outPath.FlowMeter != null ? ProcessData.outPath.FlowMeter.Name : string.Empty,
                                scale != null ? scale.Name : string.Empty,
                                ProcessData.outPath.RegValve != null ? ProcessData.outPath.RegValve.Name : string.Empty,
                                ProcessData.outPath.Diverter != null ? ProcessData.outPath.Diverter.Name : string.Empty));

                        // Each enabled water meter's flags are recomputed from all of its test
                        // results, not only this repetition's.
                        if (ProcessData.ErrorFlagsComp != null && ProcessData.BatchRslts.Batch != null && ProcessData.BatchRslts.Batch.WaterMeters != null)
                        {
                            for (int pos = 0; pos < ProcessData.BatchRslts.WMPositionsCount; pos++)
                            {
                                var waterMeter = ProcessData.BatchRslts.Batch.WaterMeters[pos];

                                if (waterMeter != null && !waterMeter.Disabled)
                                {
                                    long wmInfoFlags;
                                    waterMeter.ErrorFlags = ProcessData.ErrorFlagsComp.GetWMtrErrorFlags(waterMeter.MeterTestRslts, out wmInfoFlags);
                                    waterMeter.InfoFlags = wmInfoFlags;
                                }
                            }
                        }

                        // Sent only when a result was found and filled.
                        Bridge.OnTestCompleted(this, new TestCompletedEventArgs(testName, testRslt));
                    }

                    // Reported even when no result was found.
                    Bridge.OnTestProgress(this, new TestProgressEventArgs(test, repetitionNr, Common.Progress.Evaluation));

                    // The CSV line is written under the repetition-specific name and part.
                    SequenceBase.allResults.Info(TestResult2CsvLine(testName, test.Part));

                    // Set only when GetErrorFlags asked to stop.
                    if (stopOnErrorFlags)
                    {
                        lastEvent = Event.ErrorFlagsStop;
                    }
                }
                else
                {
                    // A Stop on the begin form skips evaluation and ends the run as a stop
                    // command.
                    lastEvent = Event.UiCmdStop;
                }

                // All failure paths arrive here with lastEvent set. A completed run arrives with
                // Done or ErrorFlagsStop.
                fail:

                ProcessData.StopRecordingStatistics();

                // The board stops after the last repetition or on any failure. Otherwise it keeps
                // running into the next repetition.
                if (isLastRepetition ||
                    lastEvent == Event.UiCmdStop ||
                    lastEvent == Event.OpArgumentError ||
                    lastEvent == Event.RecoverableError ||
                    lastEvent == Event.ErrorFlagsStop ||
                    lastEvent == Event.Error ||
                    lastEvent == Event.ConfigurationError)
                {
                    controlBoard.StopAll(false);
                }

                // Always returns exactly one event, the final value of lastEvent.
                return new List<Event>() { lastEvent };
            }
        }

        /// <summary>
        /// Sequence for simulation in the no device debug mode.
        /// </summary>
        /// <remarks>
        /// This method is the replacement for Execute() method in the no device debug mode operation.
        /// </remarks>
        private IList<Event> Simulate(Test test, int repetitionNr, bool isLastRepetition,
            Single.TestParams singleTestParams, 
            Compound.TestParams compoundTestParams, 
            HeatMeters.TestParams heatMetersTestParams)
        {
            // No devices are touched. Results come from the base class's MakeSimulated helpers,
            // then the same completion events are raised.
            Bridge.OnTestProgress(this, new TestProgressEventArgs(test, repetitionNr, Common.Progress.Initialization));

            if (compoundTestParams != null)
            {
                // Simulated results depend on the test name: "nok" gives a failing compound, and
                // q1/q2/q3 pick the single-meter error. Each repetition shifts the error by 0.1.
                if (test.Name.ToLower().Contains("nok"))
                {
                    // Compound simulation always uses repetition 1, whatever repetitionNr is
                    // passed in.
                    MakeSimulatedCompound(test, 1, 0, 4.7f, 0.9f);
                }
                else
                {
                    MakeSimulatedCompound(test, 1, 0, 0.7f, 1.0f);
                }
            }
            else if(heatMetersTestParams != null)
            {
                // Heat-meter simulation uses the test's error limits and its volume-evaluation
                // flag.
                MakeSimulatedHeatMeters(test, 1, 0, 1.5f, 1000 * 1000,
                    heatMetersTestParams.ErrorLimitLo, heatMetersTestParams.ErrorLimitHi,
                    heatMetersTestParams.EvaluateVolume);
            }
            else
            {
                // Names without q1, q2 or q3 keep -1. The checks are case-insensitive, and q3 is
                // tested first.
                float error = -1;

                if (test.Name.ToLower().Contains("q3"))
                    error = -0.5f;
                else if (test.Name.ToLower().Contains("q2"))
                    error = 0.5f;
                else if (test.Name.ToLower().Contains("q1"))
                    error = -5.1f;

                // For example, a name with "Q2" on repetition 3 simulates 0.5 + 0.3 = 0.8.
                MakeSimulated(test, repetitionNr, 0, error + repetitionNr * .1f);
            }

            Bridge.OnTestProgress(this, new TestProgressEventArgs(test, repetitionNr, Common.Progress.Done));
            // The result is always looked up as repetition 1 of 1, part 0, whatever repetition
            // ran.
            Bridge.OnTestCompleted(this, new TestCompletedEventArgs(test.Name, 
                ProcessData.BatchRslts.GetTestRslt(Results.Utils.GetTestName(test.Name, 1, 1), 0)));

            // The CSV line uses the plain test name and part 0.
            allResults.Info(TestResult2CsvLine(test.Name, 0));

            // Simulate some test duration...
            Bridge.OnActivity(this, string.Format("{0} Simulation", test.Name));

            // A single state with only the UI check gives one state-machine step before returning.
            State.Create(string.Format("{0}({1}) : Simulation", test.Method, test.Name)).AddOperation(checkUiOp).EnterState();
            IList<Event> events = StateMachine.WaitRunDevsRunOps();

            // Waits for one step of the state machine so that a stop command can still be seen.
            return new List<Event>() { TestAndLogUiCmdStop(test, events) ? Event.UiCmdStop : Event.Done };
        }
    }
}
