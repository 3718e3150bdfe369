/*
 * Runs one repetition of a standing start/stop test, where water collected on a scale is the
 * reference for the volume counted by the meters under test, and checks beforehand whether the
 * bench can run it. Execute builds each stage as a State holding a UI-check op, the shared
 * process-data read ops and stage-specific ops, enters it, and polls
 * StateMachine.WaitRunDevsRunOps until a completing event appears, jumping to the failExit label
 * when a stage fails or a stop is requested. The stages run in a fixed order: optional draining,
 * pump start, flow regulation, closing the start/stop valve, start mass and start meter states,
 * opening the valve for a set number of reference pulses, closing it, then end mass and end meter
 * states. Values pass between stages through static ProcessData fields, ops given ref targets, and
 * local boxes handed to the valve ops. The apparent volume from the mass difference then feeds the
 * test and per-meter results, and failExit decides whether the whole board is stopped.
 */
using System;
using System.Collections.Generic;
using System.IO;

using MELSAVIA.Boxes;
using MELSAVIA.Rig;
using MELSAVIA.Rig.ControlBoard;
using MELSAVIA.Rig.GenericDevices;
using MELSAVIA.Rig.Operations;
using MELSAVIA.Rig.Sequences;
using MELSAVIA.Rig.TestMethods;
using MELSAVIA.Resources;
using MELSAVIA.UiBridge;

using Common;
using Config.Entities;
using Results.Entities;

namespace MELSAVIA.Rig.TestMethods.StandingStartMassCollWODiv
{
    /// <summary>
    /// CheckDeviceCaps is static and needs no instance, while Execute assigns the inherited
    /// checkUiOp and processDataLoggingOp on every call before building its states.
    /// </summary>
    public class StandingStartMassCollWODirSeq: SequenceBase
    {
        /// <summary>
        /// Used for the start/stop valve switch times, logged at warning level, and for image copy
        /// failures.
        /// </summary>
        private static readonly log4net.ILog log = log4net.LogManager.GetLogger(typeof(StandingStartMassCollWODirSeq));

        /// <summary>
        /// The checks run in a fixed order and return at the first failure, with the message built
        /// as test name, colon, reason; only when all pass is the message empty and the result
        /// true. The board type comes from StateMachine.ControlBoardMain, not from devices.
        /// </summary>
        public static bool CheckDeviceCaps(Test test, OutputPath devices, out string message)
        {
            // Any other board type, or no board at all, fails here, because an is test on null is
            // false.
            if ((!(StateMachine.ControlBoardMain is MELSAVIA.Rig.ControlBoard.Papouch.PapouchCB)) &&
                (!(StateMachine.ControlBoardMain is MELSAVIA.Rig.ControlBoard.Uni.UniCB)))
            {
                message = string.Format("{0}: {1}", test.Name,
                    MELSAVIA.Resources.Strings.Test_bench_does_not_suport_selected_test_method);
                return false;
            }
                

            // A null scale fails this test as well, so the capacity read below does not see null.
            if (!(devices.Scale is IScale))
            {
                message = string.Format("{0}: {1}", test.Name, MELSAVIA.Resources.Strings.Missing_a_scale);
                return false;
            }
            // The limit is strict: a volume exactly equal to capacity times
            // Constants.TankFullFactor passes, anything larger fails.
            if (test.Volume > (devices.Scale.Capacity * Constants.TankFullFactor))
            {
                message = string.Format("{0}: {1}", test.Name, MELSAVIA.Resources.Strings.Test_volume_exceeds_the_scale_capacity);
                return false;
            }
            // Only presence is checked for the flow meter and the regulation valve; their ranges
            // are handled in Execute.
            if (devices.FlowMeter == null)
            {
                message = string.Format("{0}: {1}", test.Name, MELSAVIA.Resources.Strings.Missing_a_flow_meter);
                return false;
            }
            if (devices.RegValve == null)
            {
                message = string.Format("{0}: {1}", test.Name, MELSAVIA.Resources.Strings.Missing_a_regulation_valve);
                return false;
            }
            // Reached only when all four checks passed.
            message = String.Empty;
            return true;
        }

        /// <summary>
        /// Returns a one-element list holding the final event: Done when every stage finished,
        /// otherwise the reason the run ended. isLastRepetition and the failure events decide at
        /// failExit whether the board is stopped, and DebugMode.DryRun replaces the weighed volume
        /// by the nominal test volume.
        /// </summary>
        public IList<Event> Execute(Test test, int repetitionNr, bool isLastRepetition, DebugMode debugLevel)
        {
            IControlBoard cb = StateMachine.ControlBoardMain;
            // The scale comes from the control board's device set, while the evaporation rate
            // later is read from ProcessData.outPath.Scale.
            IScale scale = cb.Devices.Scale as IScale;
            // For a single-range flow meter, GetRange returning -1 means no range covers the
            // test's temperature limits; the method then returns ConfigurationError at once,
            // before any state is entered and without passing failExit, so StopAll is not called
            // on this path.
            if (ProcessData.outPath.FlowMeter is IFlowMeterSingle)
            {
                if ((ProcessData.outPath.FlowMeter as IFlowMeterSingle).GetRange(test.TempLimLo, test.TempLimHi) == -1)
                {
                    Bridge.OnError(this, Strings.Flow_meter_temperature_range_does_not_fit_this_test_conditions);
                    return new List<Event> { Event.ConfigurationError };
                }
            }
            
            IList<Event> resultEvents;
            // Bounds the loops that copy operator-entered meter states into readers, so the index
            // stays inside both the bench's meter positions and the reader array; for example 10
            // positions and 8 readers give 8.
            int maxSlots = Math.Min(ProcessData.BenchInfo.WaterMetersCount, ProcessData.sensPath.RegisterReaders.Length);
            // The open and close start-valve ops receive these boxes, and the result step reads
            // TestTime from the two timers and DiverterStart and DiverterEnd from the two
            // counters.
            DateTimeBox firstFlowTimer = new DateTimeBox();
            DateTimeBox lastFlowTimer = new DateTimeBox();
            FloatBox firstDeflCounter = new FloatBox();
            FloatBox lastDeflCounter = new FloatBox();
            // Set after each stable mass reading; their difference drives the evaporation
            // correction and TimeBtwnMassMsrmnts.
            int startMassTime = 0;
            int endMassTime = 0;

            // Both ops are created afresh on each call and the same instances are added to many
            // states below: checkUiOp joins every state built here, the logging op only the image,
            // data-entry and measuring stages.
            checkUiOp = new CheckUIOp(true);
            processDataLoggingOp = new ProcessDataLoggingOp(processDataLogger, this, false);

            // set the pid coeff. and filter for short pulses sensors
            if (cb is MELSAVIA.Rig.ControlBoard.Uni.UniCB)
            {
                // create the filter array
                int[] filter = new[] {0, 0, 0, 0, 0, 0, 0, 0};
                // Each pulse reader at position 1 to 8 writes its filter into slot Position-1;
                // readers at other positions or not implementing IRegReaderPulses leave 0.
                // Example: a pulse reader at position 3 with filter 5 sets filter[2] = 5. The PID
                // coefficients and the test's short-pulse setting go to the board in the same
                // call.
                if (ProcessData.sensPath != null && ProcessData.sensPath.RegisterReaders != null)
                {
                    foreach (IRegReader reader in ProcessData.sensPath.RegisterReaders)
                    {
                        IRegReaderPulses pulsesReader = reader as IRegReaderPulses;
                        if (pulsesReader != null && pulsesReader.Position >= 1 && pulsesReader.Position <= 8)
                        {
                            filter[pulsesReader.Position - 1] = pulsesReader.Filter;
                        }
                    }
                }
                // set the filter
                (cb as MELSAVIA.Rig.ControlBoard.Uni.UniCB).SetFiltersPidShortPulses(filter, ProcessData.outPath.PidCoef, test.ShortPulses);
            }

            // read process data
            IList<IOperation> processDataOps = new List<IOperation>();
            // Each read op gets a ref to a ProcessData field as its target, and only meters
            // present on the bench are added. The same list is added to nearly every state below,
            // so process values keep being read through the whole test.
            if (ProcessData.benchPath.TempMtrUp != null)
            {
                processDataOps.Add(ProcessData.benchPath.TempMtrUp.ReadTempOp(ref ProcessData.TempUp));
            }
            if (ProcessData.benchPath.TempMtrDown != null)
            {
                processDataOps.Add(ProcessData.benchPath.TempMtrDown.ReadTempOp(ref ProcessData.TempDown));
            }
            if (ProcessData.outPath.TempMtrDiv != null)
            {
                processDataOps.Add(ProcessData.outPath.TempMtrDiv.ReadTempOp(ref ProcessData.TempDiv));
            }
            if (ProcessData.benchPath.PressMtrUp != null)
            {
                processDataOps.Add(ProcessData.benchPath.PressMtrUp.ReadPressureOp(ref ProcessData.PressUp));
            }
            if (ProcessData.benchPath.PressMtrDown != null)
            {
                processDataOps.Add(ProcessData.benchPath.PressMtrDown.ReadPressureOp(ref ProcessData.PressDown));
            }
            if (ProcessData.benchPath.PressMtrDelta != null)
            {
                processDataOps.Add(ProcessData.benchPath.PressMtrDelta.ReadPressureOp(ref ProcessData.PressDelta));
            }
            if (ProcessData.benchPath.ElectricMtrUp != null)
            {
                processDataOps.Add(ProcessData.benchPath.ElectricMtrUp.ReadAdjustableOp(ref ProcessData.ElectricUp));
            }
            if (ProcessData.benchPath.ElectricMtrDown != null)
            {
                processDataOps.Add(ProcessData.benchPath.ElectricMtrDown.ReadAdjustableOp(ref ProcessData.ElectricDown));
            }
            if (ProcessData.benchPath.ElectricMtrDelta != null)
            {
                processDataOps.Add(ProcessData.benchPath.ElectricMtrDelta.ReadAdjustableOp(ref ProcessData.ElectricDelta));
            }
            // With a heat-meter path, all four reference thermometers are read; the four checks
            // are separate but test the same condition.
            if (ProcessData.heatMetersPath != null)
            {
                processDataOps.Add(ProcessData.heatMetersPath.TMeterRefWarm1.ReadTempOp(ref ProcessData.TempRefHi1));
            }
            if (ProcessData.heatMetersPath != null)
            {
                processDataOps.Add(ProcessData.heatMetersPath.TMeterRefWarm2.ReadTempOp(ref ProcessData.TempRefHi2));
            }
            if (ProcessData.heatMetersPath != null)
            {
                processDataOps.Add(ProcessData.heatMetersPath.TMeterRefCold1.ReadTempOp(ref ProcessData.TempRefLo1));
            }
            if (ProcessData.heatMetersPath != null)
            {
                processDataOps.Add(ProcessData.heatMetersPath.TMeterRefCold2.ReadTempOp(ref ProcessData.TempRefLo2));
            }


            Event failEvent = Event.Done;
            int regulFlowTime;
            // Number of reference pulses that make up the test volume, rounded to the nearest
            // integer by Convert.ToInt32 with ties going to the even value; for example 10 l at
            // 0.01 l per pulse gives 1000. The measuring loop stops once this many pulses have
            // been counted since the start.
            int testPulses = Convert.ToInt32(test.Volume / ProcessData.outPath.FlowMeter.LtrPerPulse);

            // Most stages below follow this pattern: build a State, enter it once, then call
            // WaitRunDevsRunOps repeatedly and inspect the returned events. Here the loop repeats
            // while any op reports Busy, so the first readings are in before the test proceeds.
            State processDataState = State.Create(String.Format("{0}({1}) : Measuring process data",
                                                                     test.Method, test.Name))
                .AddOperation(checkUiOp)
                .AddOperations(processDataOps);

            processDataState.EnterState();
            do
            {
                resultEvents = StateMachine.WaitRunDevsRunOps();
                if (resultEvents.Contains(Event.Error))
                {
                    failEvent = Event.Error;
                    goto failExit;
                }
                if (TestAndLogUiCmdStop(test, resultEvents))
                {
                    failEvent = Event.UiCmdStop;
                    goto failExit;
                }
            } while (resultEvents.Contains(Event.Busy));


            // Tells the UI which test and device paths are active, after the first process
            // readings are in.
            Bridge.OnTestSelected(this, new TestSelectedEventArgs(test, repetitionNr,
                ProcessData.inPath, ProcessData.benchPath, ProcessData.outPath, ProcessData.sensPath,
                ProcessData.heatMetersPath));

            // Repetition-specific name used to look up the test and meter results and passed to
            // the image-name callbacks of the camera form.
            String name = Results.Utils.GetTestName(test.Name, test.Repeats, repetitionNr);

            // open the outlet valve and drain the tank if it's a drain test or the tank is full
            if (test.DoDraining || scale.Mass + test.Volume >= scale.Capacity * Constants.TankFullFactor)
            {
                // The drain condition above adds the volume about to be collected to the current
                // mass, so a tank that cannot take it is drained first. DrainTheTank gets a copy
                // of the read list, so anything added to the copy does not reach processDataOps;
                // only UiCmdStop and Error results abort, any other event lets the test continue.
                IList<IOperation> duringDrainingOps = new List<IOperation>(processDataOps);

                Event evnt = DrainTheTank(scale, duringDrainingOps);
                if (evnt == Event.UiCmdStop)
                {
                    failEvent = Event.UiCmdStop;
                    goto failExit;
                }

                if (evnt == Event.Error)
                {
                    failEvent = Event.Error;
                    goto failExit;
                }
            }

            Bridge.OnActivity(this, Strings.Starting_the_pump);
            Bridge.OnTestProgress(this, new TestProgressEventArgs(test, repetitionNr, Progress.Water2TestResult));

            // start the pump with all the valves closed
            int t0 = StateMachine.Time;
            // valveList holds the pump and the scale's drain valve and is passed as the first
            // SetValvesOp argument here and again in the flow regulation stage; the drain valve
            // appears as the second argument in the stage right before the start mass.
            IList<IValve> valveList = new List<IValve>();
            valveList.Add(ProcessData.inPath.Pump);
            valveList.Add(scale.DrainValve);
            // A variable-speed pump gets the test power before its valve op runs; the same call is
            // repeated before flow regulation.
            if (ProcessData.inPath.Pump is IPumpFM)
            {
                (ProcessData.inPath.Pump as IPumpFM).TurnOn(test.PumpPower);
            }
            State pumpStartState = State.Create(String.Format("{0}({1}) : Starting the pump",
                                                               test.Method, test.Name))
                .AddOperation(checkUiOp)
                .AddOperations(processDataOps)
                .AddOperation(ProcessData.inPath.Pump != null ? cb.SetValvesOp(valveList, null) : null);

            pumpStartState.EnterState();
            do
            {
                resultEvents = StateMachine.WaitRunDevsRunOps();
                Bridge.OnTestProgress(this, new TestProgressEventArgs(test, repetitionNr, Progress.Water2TestResult));
                if (TestAndLogUiCmdStop(test, resultEvents))
                {
                    failEvent = Event.UiCmdStop;
                    goto failExit;
                }
                if (resultEvents.Contains(Event.Error))
                {
                    failEvent = Event.Error;
                    goto failExit;
                }
            } while (resultEvents.Contains(Event.ValvesBusy));

            // wait the pump to be switched on before starting the flow
            if (test.TimePump2StartV > 0)
            {
                // Timed pause after pump start; this loop ends only on TimerExpired and tests for
                // a stop request, not for Error.
                State waitTimePump2StartVState = State.Create(String.Format("{0}({1}) : Waiting after the pump started",
                                                                     test.Method, test.Name))
                    .AddOperation(checkUiOp)
                    .AddOperations(processDataOps)
                    .AddOperation(new TimerOp(test.TimePump2StartV));

                waitTimePump2StartVState.EnterState();
                do
                {
                    resultEvents = StateMachine.WaitRunDevsRunOps();
                    Bridge.OnTestProgress(this, new TestProgressEventArgs(test, repetitionNr, Progress.Water2TestResult));
                    if (TestAndLogUiCmdStop(test, resultEvents))
                    {
                        failEvent = Event.UiCmdStop;
                        goto failExit;
                    }
                } while (resultEvents.Contains(Event.TimerExpired) == false);
            }

            /*
             * If the bench has a stop backflow valve opening it now
             */
            if (ProcessData.benchPath.StopBFValve != null)
            {
                // Unlike the pump stage, this loop waits for a positive ValvesSet event rather
                // than for ValvesBusy to disappear.
                State waitStopBFV = State.Create(String.Format("{0}({1}) : Opening the stop backflow valve",
                                                                     test.Method, test.Name))
                    .AddOperation(checkUiOp)
                    .AddOperations(processDataOps)
                    .AddOperation(cb.SetValvesOp(ProcessData.benchPath.StopBFValve, null));

                waitStopBFV.EnterState();
                do
                {
                    resultEvents = StateMachine.WaitRunDevsRunOps();
                    if (TestAndLogUiCmdStop(test, resultEvents))
                    {
                        failEvent = Event.UiCmdStop;
                        goto failExit;
                    }
                    if (resultEvents.Contains(Event.Error))
                    {
                        failEvent = Event.Error;
                        goto failExit;
                    }

                } while (resultEvents.Contains(Event.ValvesSet) == false);
            }
            
            // wait the flow to establish before opening the start/stop valve
            if (test.TimeBeforeFlow > 0)
            {
                // Same timed pause pattern as after pump start, using TimeBeforeFlow; the same
                // value is also passed to the flow-keeping op used during measurement.
                State waitTimeBeforeFlowState = State.Create(String.Format("{0}({1}) : Waiting before flow setting process starts",
                                                                    test.Method, test.Name))
                    .AddOperation(checkUiOp)
                    .AddOperations(processDataOps)
                    .AddOperation(new TimerOp(test.TimeBeforeFlow));

                waitTimeBeforeFlowState.EnterState();
                do
                {
                    resultEvents = StateMachine.WaitRunDevsRunOps();
                    Bridge.OnTestProgress(this, new TestProgressEventArgs(test, repetitionNr, Progress.Water2TestResult));
                    if (TestAndLogUiCmdStop(test, resultEvents))
                    {
                        failEvent = Event.UiCmdStop;
                        goto failExit;
                    }
                } while (resultEvents.Contains(Event.TimerExpired) == false);
            }

            Bridge.OnActivity(this, Strings.Setting_the_flow);

            // set the flow desired for the fixed start
            if (ProcessData.inPath.Pump is IPumpFM)
            {
                (ProcessData.inPath.Pump as IPumpFM).TurnOn(test.PumpPower);
            }
            // Re-issues the pump and drain valve op from the pump start stage before the start
            // valve is opened.
            State flowRegulationState = State.Create(String.Format("{0}({1}) : Pump on",
                                                                     test.Method, test.Name))
                .AddOperation(checkUiOp)
                .AddOperations(processDataOps)
                .AddOperation(cb.SetValvesOp(valveList, null));

            flowRegulationState.EnterState();
            do
            {
                resultEvents = StateMachine.WaitRunDevsRunOps();
                Bridge.OnTestProgress(this, new TestProgressEventArgs(test, repetitionNr, Progress.Water2TestResult));
                if (TestAndLogUiCmdStop(test, resultEvents))
                {
                    failEvent = Event.UiCmdStop;
                    goto failExit;
                }
            } while (resultEvents.Contains(Event.ValvesBusy));

            // open the start valve until the flow is well established
            State startValveOpenState = State.Create(String.Format("{0}({1}) : Start valve open",
                                                                     test.Method, test.Name))
                .AddOperation(checkUiOp)
                .AddOperations(processDataOps)
                .AddOperation(cb.OpenStartValveOp());

            // Opened without timer or counter boxes: this opening lets the flow settle and is not
            // part of the measured interval.
            startValveOpenState.EnterState();
            do
            {
                resultEvents = StateMachine.WaitRunDevsRunOps();
                Bridge.OnTestProgress(this, new TestProgressEventArgs(test, repetitionNr, Progress.Water2TestResult));
                if (TestAndLogUiCmdStop(test, resultEvents))
                {
                    failEvent = Event.UiCmdStop;
                    goto failExit;
                }
            } while (resultEvents.Contains(Event.ValvesBusy));

            
            // Regulates toward the test's flow range with ProcessData.RefFlow as feedback.
            // FlowReached or Next ends the wait; RegulValveTimeOut is shown as an error and ends
            // the run as RecoverableError, and OpArgumentError ends it as is.
            State flowAdjustState = State.Create(String.Format("{0}({1}) : Setting the flow",
                                                                     test.Method, test.Name))
                .AddOperation(checkUiOp)
                .AddOperations(processDataOps)
                .AddOperation(cb.SetFlowOp(test.QfromM3ph(), test.QtoM3ph(), ProcessData.RefFlow, 300));

            flowAdjustState.EnterState();

            do
            {
                resultEvents = StateMachine.WaitRunDevsRunOps();
                Bridge.OnTestProgress(this, new TestProgressEventArgs(test, repetitionNr, Progress.Water2TestResult));
                if (resultEvents.Contains(Event.OpArgumentError))
                {
                    failEvent = Event.OpArgumentError;
                    goto failExit;
                }
                if (TestAndLogUiCmdStop(test, resultEvents))
                {
                    failEvent = Event.UiCmdStop;
                    goto failExit;
                }
                if (resultEvents.Contains(Event.RegulValveTimeOut))
                {
                    Bridge.OnError(this, Strings.Flow_adjustment_failed);
                    failEvent = Event.RecoverableError;
                    goto failExit; // do not attempt to measure the stable flow but exit
                }
            } while ((resultEvents.Contains(Event.Next) == false) && (resultEvents.Contains(Event.FlowReached) == false));

            // Elapsed StateMachine.Time from pump start to flow reached; for example t0 = 100 and
            // Time = 145 give 45, stored later as FlowSetTime.
            regulFlowTime = StateMachine.Time - t0;

            // The temperature wait runs only when a temperature control is configured and both the
            // upstream and downstream thermometers exist.
            if ((string.IsNullOrEmpty(test.TempControl) == false) &&
                (ProcessData.benchPath.TempMtrUp != null) &&
                (ProcessData.benchPath.TempMtrDown != null))
            {
                Bridge.OnActivity(this, Strings.Setting_temperature);

                State waitTempState = State.Create(String.Format("{0}({1}) : Wait until the water temperature is within limits",
                                                                     test.Method, test.Name))
                    .AddOperation(checkUiOp)
                    .AddOperations(processDataOps);

                // Keeps waiting while either temperature lies outside the inclusive limits, unless
                // Next arrives; with limits 15 and 25, upstream at 24.9 and downstream at 25.1
                // keeps it waiting.
                waitTempState.EnterState();
                do
                {
                    resultEvents = StateMachine.WaitRunDevsRunOps();
                    if (TestAndLogUiCmdStop(test, resultEvents))
                    {
                        failEvent = Event.UiCmdStop;
                        goto failExit;
                    }
                } while ((resultEvents.Contains(Event.Next) == false) &&
                         ((ProcessData.TempUp.Val < test.TempLimLo) || (ProcessData.TempUp.Val > test.TempLimHi) ||
                          (ProcessData.TempDown.Val < test.TempLimLo) || (ProcessData.TempDown.Val > test.TempLimHi)));
            }

            Bridge.OnActivity(this, Strings.Stopping_flow_for_the_fixed_start);

            // This state leaves out the flow-setting op and runs for a single pass; errors and a
            // stop request are still checked.
            State stopRegulationState = State.Create(String.Format("{0}({1}) : Stop flow regulation",
                                                                     test.Method, test.Name))
                .AddOperation(checkUiOp)
                .AddOperations(processDataOps);

            stopRegulationState.EnterState();
            resultEvents = StateMachine.WaitRunDevsRunOps();
            if (resultEvents.Contains(Event.Error))
            {
                failEvent = Event.Error;
                goto failExit;
            }
            if (TestAndLogUiCmdStop(test, resultEvents))
            {
                failEvent = Event.UiCmdStop;
                goto failExit;
            }

            // close the start/stop valve byt preserve flow rate in preparation for the fixed start
            IOperation standingStartStopTestOp = cb.StandingStartStopTestOp(test, 2 * testPulses, false);
            // The standing start/stop op above is created once with twice the test pulse count,
            // e.g. 2000 for 1000 test pulses, and the same instance is added to every state up to
            // the end mass. keepFlowRateOp uses int.MaxValue as its timeout and joins only the
            // measuring stage.
            IOperation keepFlowRateOp = cb.SetFlowOp(test.QfromM3ph(), test.QtoM3ph(), ProcessData.RefFlow, 
                int.MaxValue /*do not timeout*/, test.TimeBeforeFlow);
            State initCloseStartValveState = State.Create(
                String.Format("{0}({1}) : Start the standing start/stop test", 
                test.Method, test.Name))
                .AddOperation(checkUiOp)
                .AddOperations(processDataOps)
                .AddOperation(standingStartStopTestOp);

            initCloseStartValveState.EnterState();
            // The test op runs for exactly three passes before the close-valve op is added, with
            // errors and stop checked on each pass.
            for (int sleep = 0; sleep < 3; sleep++)
            {
                resultEvents = StateMachine.WaitRunDevsRunOps();
                if (resultEvents.Contains(Event.Error))
                {
                    failEvent = Event.Error;
                    goto failExit;
                }
                if (TestAndLogUiCmdStop(test, resultEvents))
                {
                    failEvent = Event.UiCmdStop;
                    goto failExit;
                }
            }
            // The start valve is closed while the standing start/stop op keeps running; the loop
            // waits for ValvesSet.
            State preStartMassMeasState = State.Create(
                String.Format("{0}({1}) : Close the start/stop valve before measuring the start mass",
                test.Method, test.Name))
                .AddOperation(checkUiOp)
                .AddOperations(processDataOps)
                .AddOperation(standingStartStopTestOp)
                .AddOperation(cb.CloseStartValveOp());

            preStartMassMeasState.EnterState();
            do
            {
                resultEvents = StateMachine.WaitRunDevsRunOps();
                if (resultEvents.Contains(Event.Error))
                {
                    failEvent = Event.Error;
                    goto failExit;
                }
                if (TestAndLogUiCmdStop(test, resultEvents))
                {
                    failEvent = Event.UiCmdStop;
                    goto failExit;
                }                
            } while (resultEvents.Contains(Event.ValvesSet) == false);

            LogProcessDataTestInfo(processDataLogger, test.Procedure.Name, test.Name);
            // The header variant depends on whether heat-meter reference thermometers are in use;
            // the same choice is made before measurement and before the end mass.
            if (ProcessData.heatMetersPath == null)
            {
                LogProcessDataHeader(processDataLogger, "Start mass");
            }
            else
            {
                LogProcessDataHeaderHeatMeters(processDataLogger, "Start mass");
            }
            
            // Operator data entry happens only when the procedure's data entry component
            // implements IHasWMStatesForm; otherwise the start and end form stages are skipped and
            // the readers' states are not set here.
            IHasWMStatesForm hasWMStatesForm = MelsaviaComponents.FindComponent(StateMachine.Procedure.DataEntry)
                as IHasWMStatesForm;

            if (hasWMStatesForm != null)
            {
                // start images grabbing
                String filename = String.Format("{0}-start.bmp", test.Name);
                // Camera stations grab images before the start form opens; for a test named T1 the
                // file name is T1-start.bmp.
                if (hasWMStatesForm is IDataEntryForCamera)
                {
                    // One slot per reader, so the form gets an array aligned with reader
                    // positions; every slot receives a path, but only still-camera readers get a
                    // grab op. For batch 42 and the first reader the path is
                    // C:\Melsavia\Images\Temp\42\1\T1-start.bmp.
                    String[] images = new string[ProcessData.sensPath.RegisterReaders.Length];

                    State grabStartImageState = State.Create(String.Format("{0}({1}) : Grab images",
                                                             test.Method, test.Name))
                        .AddOperation(checkUiOp)
                        .AddOperations(processDataOps)
                        .AddOperation(standingStartStopTestOp)
                        .AddOperation(processDataLoggingOp);

                    for (int i = 0; i < ProcessData.sensPath.RegisterReaders.Length; i++)
                    {
                        // check if it's a camera
                        IRegReaderStillCamera reader = ProcessData.sensPath.RegisterReaders[i] as IRegReaderStillCamera;

                        if (reader != null)
                        {
                            // create a path to save the image temporarily
                            string driver = @"C:\Melsavia\Images\Temp\";
                            string path = Path.Combine(driver, ProcessData.BatchRslts.Batch.BatchNr.ToString(), (i + 1).ToString());
                            Directory.CreateDirectory(path);
                            images[i] = Path.Combine(path, filename);
                            grabStartImageState.AddOperation(reader.GrabImageOp(images[i]));
                        }
                        else
                        {
                            // The folder is created for non-camera slots too, so every path handed
                            // to the form has an existing directory.
                            string driver = @"C:\Melsavia\Images\Temp\";
                            string path = Path.Combine(driver, ProcessData.BatchRslts.Batch.BatchNr.ToString(), (i + 1).ToString());
                            Directory.CreateDirectory(path);
                            images[i] = Path.Combine(path, filename);
                        }
                    }

                    grabStartImageState.EnterState();
                    do
                    {
                        // The loop ends when no camera reports CameraBusy, and the start images
                        // are handed to the form even after an error broke out of it.
                        resultEvents = StateMachine.WaitRunDevsRunOps();
                        Bridge.OnTestProgress(this, new TestProgressEventArgs(test, repetitionNr, Progress.GrabImage));
                        if (resultEvents.Contains(Event.Error))
                        {
                            failEvent = Event.Error;
                            // A camera error only breaks out of the grab loop, and operator data
                            // entry still follows. A stop ends the test.
                            break;
                        }
                        if (TestAndLogUiCmdStop(test, resultEvents))
                        {
                            failEvent = Event.UiCmdStop;
                            goto failExit;
                        }
                    } while (resultEvents.Contains(Event.CameraBusy));

                    (hasWMStatesForm as IDataEntryForCamera).StartImages = images;
                }

                Bridge.OnActivity(this, Strings.Enter_water_meter_data);

                // The start form runs alongside the standing start/stop op and data logging; only
                // a stop request aborts, and the stage ends when the modeless form is closed.
                State enterStartDataState = State.Create(String.Format("{0}({1}) : Enter start states of water meters",
                                                                        test.Method, test.Name))
                    .AddOperation(checkUiOp)
                    .AddOperations(processDataOps)
                    .AddOperation(standingStartStopTestOp)
                    .AddOperation(hasWMStatesForm.ShowTestStartFormOp(ProcessData.sensPath.RegisterReaders))
                    .AddOperation(processDataLoggingOp);

                enterStartDataState.EnterState();
                do
                {
                    resultEvents = StateMachine.WaitRunDevsRunOps();
                    if (TestAndLogUiCmdStop(test, resultEvents))
                    {
                        failEvent = Event.UiCmdStop;
                        goto failExit;
                    }
                } while (resultEvents.Contains(Event.ModelessFormClosed) == false);

                // Copies the operator's start reading for each position into the three fixed-start
                // reader types; other reader types keep their BeginWMState unchanged.
                for (int i = 0; i < maxSlots; i++)
                {
                    IRegReader rr = ProcessData.sensPath.RegisterReaders[i];
                    if (rr is MELSAVIA.Rig.RegisterReaders
                        .StandingStartStop.RegisterReader)
                    {
                        (rr as MELSAVIA.Rig.RegisterReaders
                            .StandingStartStop.RegisterReader).BeginWMState = hasWMStatesForm.WMStartState(i);
                    }
                    if (rr is Network.Camera.RoiForFixedStart.Roi)
                    {
                        (rr as Network.Camera.RoiForFixedStart.Roi).BeginWMState = hasWMStatesForm.WMStartState(i);
                    }
                    if (rr is Network.Camera.RoiForFixedStartKeyence.Roi)
                    {
                        (rr as Network.Camera.RoiForFixedStartKeyence.Roi).BeginWMState = hasWMStatesForm.WMStartState(i);
                    }                    
                }

                // save images
                if ((hasWMStatesForm is IDataEntryForCamera) && (hasWMStatesForm as IDataEntryForCamera).SaveImages)
                {
                    // Only when the form asks for it, each still camera's temporary start image is
                    // copied into the permanent folder with the same batch and position
                    // subfolders, overwriting any existing file.
                    for (int i = 0; i < ProcessData.sensPath.RegisterReaders.Length; i++)
                    {
                        if ((ProcessData.sensPath.RegisterReaders[i] is IRegReaderStillCamera))
                        {
                            // the temporary path where the image has been saved
                            string driver = @"C:\Melsavia\Images\Temp\";
                            string path = Path.Combine(driver, ProcessData.BatchRslts.Batch.BatchNr.ToString(), (i + 1).ToString());
                            // the final image path and name
                            string driver2 = @"C:\Melsavia\Images\";
                            string path2 = Path.Combine(driver2, ProcessData.BatchRslts.Batch.BatchNr.ToString(), (i + 1).ToString());

                            try
                            {
                                if (File.Exists(Path.Combine(path, filename)))
                                {
                                    Directory.CreateDirectory(path2);
                                    // The form may supply a name per position; an empty or null
                                    // name falls back to the temporary file name.
                                    String img = String.IsNullOrEmpty((hasWMStatesForm as IDataEntryForCamera).TestStartImgName(i, name))
                                         ? filename
                                         : (hasWMStatesForm as IDataEntryForCamera).TestStartImgName(i, name);
                                    
                                    File.Copy(Path.Combine(path, filename), Path.Combine(path2, img), true);
                                }
                            }
                            catch (Exception ex)
                            {
                                // A copy failure is only logged, so the test goes on without the
                                // saved image.
                                log.ErrorFormat("Failed to copy image {0} to {1}: {2}", filename, path2, ex.Message);
                            }
                        }
                    }
                }
            }


            // close the drain valve just before operating the start/stop valve
            State finalSetStoppedContState = State.Create(String.Format("{0}({1}) : Make sure the drain valve is closed",
                                                                     test.Method, test.Name))
                .AddOperation(checkUiOp)
                .AddOperations(processDataOps)
                .AddOperation(cb.SetValvesOp(null, scale.DrainValve));

            // The loop ends on ValvesSet; Error and a stop request end the run.
            finalSetStoppedContState.EnterState();
            
            do
            {
                resultEvents = StateMachine.WaitRunDevsRunOps();
                Bridge.OnTestProgress(this, new TestProgressEventArgs(test, repetitionNr, Progress.Flow2Temp));
                if (resultEvents.Contains(Event.Error))
                {
                    failEvent = Event.Error;
                    goto failExit;
                }
                if (TestAndLogUiCmdStop(test, resultEvents))
                {
                    failEvent = Event.UiCmdStop;
                    goto failExit;
                }
            } while (resultEvents.Contains(Event.ValvesSet) == false);

            // measure the start weight
            Bridge.OnActivity(this, Strings.Measuring_the_weight);

            // ReadStableMassOp writes into ProcessData.StartMass through its ref argument, using
            // the test's settle time, mass method, repeats and spread, while the standing
            // start/stop op and the logging op keep running.
            State measureStartState = State.Create(String.Format("{0}({1}) : Measure the start mass",
                                                     test.Method, test.Name))
                .AddOperation(checkUiOp)
                .AddOperations(processDataOps)
                .AddOperation(standingStartStopTestOp)
                .AddOperation(scale.ReadStableMassOp(ref ProcessData.StartMass, 
                                                 test.TimeFlow2Mass, 
                                                 test.MassMethod,
                                                 test.MassRepeats, test.MassSpread))
                .AddOperation(processDataLoggingOp);

            measureStartState.EnterState();

            do
            {
                resultEvents = StateMachine.WaitRunDevsRunOps();
                if (resultEvents.Contains(Event.Error))
                {
                    failEvent = Event.Error;
                    goto failExit;
                }
                if (TestAndLogUiCmdStop(test, resultEvents))
                {
                    failEvent = Event.UiCmdStop;
                    goto failExit;
                }
                // A scale that does not settle ends the run as RecoverableError after the error is
                // shown.
                if (resultEvents.Contains(Event.ScaleTimeout))
                {
                    Bridge.OnError(this, Strings.Mass_measurement_timeout);
                    failEvent = Event.RecoverableError;
                    goto failExit;     // do not attempt to measure the mass but exit
                }

            } while ((resultEvents.Contains(Event.ScaleDone) == false) &&
                     (resultEvents.Contains(Event.Next) == false));

            // Taken once the stable start reading is done, not when reading began.
            startMassTime = StateMachine.Time;

            if (ProcessData.heatMetersPath == null)
            {
                LogProcessDataHeader(processDataLogger, "Measurement");
            }
            else
            {
                LogProcessDataHeaderHeatMeters(processDataLogger, "Measurement");
            }

            Bridge.OnActivity(this, Strings.Test_in_progress);
            // Wall-clock and StateMachine times of the measurement start; the wall-clock value is
            // stored as StartTime in the result.
            ProcessData.TestStartTime = DateTime.Now;
            ProcessData.StartTime = StateMachine.Time;

            // endTime only drives the countdown shown to the operator; the loop itself ends on the
            // pulse count.
            int endTime = StateMachine.Time + (int)test.TestTime;

            // Prepare the statistics
            ProcessData.StartNewStatistics(ProcessData.outPath.FlowMeter, ProcessData.BatchRslts.Batch.BatchNr,
                                    test, repetitionNr, Math.Max((int)(test.TestTime / 10.0), 5));

            // Baseline for the pulse count: the loop and PulsesMaster subtract it from
            // cb.RefPulses. The statistics started just above get a tenth of TestTime, at least 5,
            // as their last argument, e.g. 120 gives 12 and 30 gives 5.
            int pulsesOnStart = ProcessData.RefPulses;

            // open the start/stop valve until enough pulses are counted
            State openStartValvePulsesState = State.Create(String.Format("{0}({1}) : Start the test, open the start/stop valve",
                                                                     test.Method, test.Name))
                .AddOperation(checkUiOp)
                .AddOperations(processDataOps)
                .AddOperation(cb.OpenStartValveOp(firstFlowTimer, firstDeflCounter))
                .AddOperation(standingStartStopTestOp)
                .AddOperation(keepFlowRateOp)
                .AddOperation(processDataLoggingOp);

            // The start valve opens with firstFlowTimer and firstDeflCounter attached, and
            // keepFlowRateOp holds the flow while the reference pulses accumulate.
            openStartValvePulsesState.EnterState();
            do
            {
                // The loop ends when the pulses counted since the start reach testPulses, or when
                // TestCompleted or Next arrives.
                resultEvents = StateMachine.WaitRunDevsRunOps();
                if (resultEvents.Contains(Event.OpArgumentError))
                {
                    failEvent = Event.OpArgumentError;
                    goto failExit;
                }
                if (resultEvents.Contains(Event.Error))
                {
                    failEvent = Event.Error;
                    goto failExit;
                }
                if (TestAndLogUiCmdStop(test, resultEvents))
                {
                    failEvent = Event.UiCmdStop;
                    goto failExit;
                }
                // Remaining seconds, floored at 0; above 60 the display splits into minutes and
                // seconds, e.g. 125 shows 2 min 5 sec, otherwise seconds only.
                int secsLeft = Math.Max(endTime - StateMachine.Time, 0);
                if (secsLeft > 60)
                {
                    Bridge.OnActivity(this, (Strings.Test_in_progress + " ... " +
                                             Convert.ToString(secsLeft / 60) + " " + "min" + " " +
                                             Convert.ToString(secsLeft % 60) + " " + Strings.sec));
                }
                else
                {
                    Bridge.OnActivity(this, (Strings.Test_in_progress + " ... " +
                                             Convert.ToString(secsLeft) + " " + "s"));
                }
                // Each pass copies the board's reference frequency and the flow meter's flow into
                // ProcessData, then feeds the running statistics.
                ProcessData.RefFrequency.Val = cb.RefFrequency;
                ProcessData.RefFlow.Val = ProcessData.outPath.FlowMeter.ReadFlow();
                ProcessData.UpdateAllStatistics();

                Bridge.OnTestProgress(this, new TestProgressEventArgs(test, repetitionNr, Progress.GrabImage));
            } while ((cb.RefPulses < pulsesOnStart + testPulses) &&
                     (resultEvents.Contains(Event.TestCompleted) == false) &&
                     (resultEvents.Contains(Event.Next) == false));

            log.WarnFormat("Start valve switch time on test start = {0} ms", cb.ValveOpenCloseTime);

            // Statistics stop here so the closing and weighing stages are not included; failExit
            // calls it again.
            ProcessData.StopRecordingStatistics();
            #region Measure finish
            ProcessData.EndTime = StateMachine.Time;
            ProcessData.TestEndTime = DateTime.Now;
            // close the start/stop valve just before measuring the finish
            State closeStartValveState = State.Create(
                String.Format("{0}({1}) : Closing the start/stop valve at the end of the standing start/stop test", 
                test.Method, test.Name))
                .AddOperation(checkUiOp)
                .AddOperations(processDataOps)
                .AddOperation(standingStartStopTestOp)
                .AddOperation(cb.CloseStartValveOp(lastFlowTimer, lastDeflCounter))
                .AddOperation(processDataLoggingOp);

            // CloseStartValveOp receives lastFlowTimer and lastDeflCounter; this loop ends when no
            // valve is busy and checks Error only, not a stop request.
            closeStartValveState.EnterState();
            do
            {
                resultEvents = StateMachine.WaitRunDevsRunOps();
                if (resultEvents.Contains(Event.Error))
                {
                    failEvent = Event.Error;
                    goto failExit;
                }
            } while (resultEvents.Contains(Event.ValvesBusy));

            log.WarnFormat("Start valve switch time on test end = {0} ms", cb.ValveOpenCloseTime);

            if (ProcessData.heatMetersPath == null)
            {
                LogProcessDataHeader(processDataLogger, "End mass");
            }
            else
            {
                LogProcessDataHeaderHeatMeters(processDataLogger, "End mass");
            }

            Bridge.OnActivity(this, Strings.Measuring_the_weight);
            // End mass: the pump is passed as the second SetValvesOp argument when present, and
            // EndMass is read with TimeStop2Mass as the settle time. The stage ends on ScaleDone
            // or Next, and a ScaleTimeout ends the run as RecoverableError.
            State measureEndState = State.Create(String.Format("{0}({1}) : Measuring the end mass",
                                                     test.Method, test.Name))
                .AddOperation(checkUiOp)
                .AddOperations(processDataOps)
                .AddOperation(standingStartStopTestOp)
                .AddOperation(ProcessData.inPath.Pump != null ? 
                                (cb.SetValvesOp(null, ProcessData.inPath.Pump)) : null)
                .AddOperation(scale.ReadStableMassOp(ref ProcessData.EndMass, 
                                                 test.TimeStop2Mass, 
                                                 test.MassMethod,
                                                 test.MassRepeats, test.MassSpread))
                .AddOperation(new TimerOp(300)) // let vibrations due to panel opening, to pass 
                .AddOperation(processDataLoggingOp);

            measureEndState.EnterState();

            do
            {
                resultEvents = StateMachine.WaitRunDevsRunOps();
                if (resultEvents.Contains(Event.Error))
                {
                    failEvent = Event.Error;
                    goto failExit;
                }
                if (TestAndLogUiCmdStop(test, resultEvents))
                {
                    failEvent = Event.UiCmdStop;
                    goto failExit;
                }
                if (resultEvents.Contains(Event.ScaleTimeout))
                {
                    Bridge.OnError(this, Strings.Mass_measurement_timeout);
                    failEvent = Event.RecoverableError;
                    goto failExit; // do not attempt to measure the mass but exit
                }
            } while ((resultEvents.Contains(Event.ScaleDone) == false) &&
                     (resultEvents.Contains(Event.Next) == false));

            // endMassTime minus startMassTime gives the interval used for evaporation and
            // TimeBtwnMassMsrmnts.
            endMassTime = StateMachine.Time;

            #region Calculate the process data
            if (test.DoDrainingAfter)
            {
                // Optional draining after weighing; this state carries no process-data reads and
                // ends when no valve is busy.
                State DrainAfterState = State.Create(String.Format("{0}({1}) : Open the drain valve",
                                                                     test.Method, test.Name))
                    .AddOperation(checkUiOp)
                    .AddOperation(cb.SetValvesOp(scale.DrainValve, null));
                DrainAfterState.EnterState();

                do
                {
                    resultEvents = StateMachine.WaitRunDevsRunOps();
                    if (resultEvents.Contains(Event.Error))
                    {
                        failEvent = Event.Error;
                        goto failExit;
                    }
                } while (resultEvents.Contains(Event.ValvesBusy));
            }

            // correct masses if needed
            double startMass = MeasurementCorrection.CorrectedValue(
                                    ProcessData.StartMass.Val, scale.Corrections);
            // Both raw masses pass through the scale's corrections; the raw values are kept
            // separately in the result.
            double endMass = MeasurementCorrection.CorrectedValue(
                                    ProcessData.EndMass.Val, scale.Corrections);

            // water density
            double rho = ProcessData.WaterDensityFromStats(); // Temp. distribution is uniform at this point!

            // buoyancy
            double lambda = Common.Formulas.Buoyancy();

            // evaporated water because to and from measurement contributes to masses
            double massOfEvapWater = (endMassTime - startMassTime) * ProcessData.outPath.Scale.EvaporationRate(
                ProcessData.TempDivStat.Average);

             // apparent volume of the test amount of water
            double apparentVolume = 1000.0 * lambda * (endMass - startMass + massOfEvapWater) / rho;
            // The evaporated mass is the time between the two weighings times the scale's rate at
            // the average divert temperature, added to the mass difference. Worked figures: a
            // corrected difference of 10, no evaporation, buoyancy factor 1 and density 1000 give
            // 1000 × 10 / 1000 = 10. In DryRun the nominal test volume replaces this value.
            if (debugLevel == DebugMode.DryRun)
                apparentVolume = test.Volume;
            #endregion

            #region Entering the end state for old camera station
            // End state entry mirrors the start: end images, end form, reader end states and
            // saving, with -end.bmp file names.
            if (hasWMStatesForm != null)
            {
                // start images grabbing
                string filename = String.Format("{0}-end.bmp", test.Name);
                if (hasWMStatesForm is IDataEntryForCamera)
                {
                    String[] images = new string[ProcessData.sensPath.RegisterReaders.Length];

                    State grabEndImageState = State.Create(String.Format("{0}({1}) : Grabbing images",
                                                             test.Method, test.Name))
                        .AddOperation(checkUiOp);

                    for (int i = 0; i < ProcessData.sensPath.RegisterReaders.Length; i++)
                    {
                        // check if it's a camera
                        IRegReaderStillCamera reader = ProcessData.sensPath.RegisterReaders[i] as IRegReaderStillCamera;

                        if (reader != null)
                        {
                            // create a path to save the image temporarily
                            string driver2 = @"C:\Melsavia\Images\Temp\";
                            string path = Path.Combine(driver2, ProcessData.BatchRslts.Batch.BatchNr.ToString(), (i + 1).ToString());
                            Directory.CreateDirectory(path);
                            images[i] = Path.Combine(path, filename);
                            grabEndImageState.AddOperation(reader.GrabImageOp(images[i]));
                        }
                        else
                        {
                            string driver2 = @"C:\Melsavia\Images\Temp\";
                            string path = Path.Combine(driver2, ProcessData.BatchRslts.Batch.BatchNr.ToString(), (i + 1).ToString());
                            Directory.CreateDirectory(path);
                            images[i] = Path.Combine(path, filename);
                        }
                    }

                    grabEndImageState.EnterState();
                    do
                    {
                        resultEvents = StateMachine.WaitRunDevsRunOps();
                        Bridge.OnTestProgress(this, new TestProgressEventArgs(test, repetitionNr, Progress.GrabImage));
                        // Unlike the start grab, both Error and a stop request only break out of
                        // this loop, so the end form is still shown; the event set here is kept
                        // unless error flags later demand a stop.
                        if (resultEvents.Contains(Event.Error))
                        {
                            failEvent = Event.Error;
                            break;
                        }
                        if (TestAndLogUiCmdStop(test, resultEvents))
                        {
                            failEvent = Event.UiCmdStop;
                            break;
                        }
                    } while (resultEvents.Contains(Event.CameraBusy));

                    (hasWMStatesForm as IDataEntryForCamera).EndImages = images;
                }

                Bridge.OnActivity(this, Strings.Enter_water_meter_data);

                // The end form receives the apparent volume and the error limits narrowed by the
                // uncertainty: limits -2 and 2 with uncertainty 0.5 are shown as -1.5 and 1.5.
                State enterEndDataState = State.Create(String.Format("{0}({1}) : Entering the end-state",
                                                                        test.Method, test.Name))
                    .AddOperation(hasWMStatesForm.ShowTestEndFormOp(ProcessData.sensPath.RegisterReaders,
                        apparentVolume, test.ErrLimLo + test.Uncertainty, test.ErrLimHi - test.Uncertainty))
                    .AddOperation(checkUiOp)
                    .AddOperations(processDataOps);

                enterEndDataState.EnterState();

                do
                {
                    resultEvents = StateMachine.WaitRunDevsRunOps();
                    if (TestAndLogUiCmdStop(test, resultEvents))
                    {
                        failEvent = Event.UiCmdStop;
                        goto failExit;
                    }
                } while (resultEvents.Contains(Event.ModelessFormClosed) == false);

                // As for the start state, each fixed-start reader type is given its end state here.
                for (int i = 0; i < maxSlots; i++)
                {
                    // Reader end states are copied from the form the same way as the start states;
                    // other reader types keep their EndWMState.
                    IRegReader rr = ProcessData.sensPath.RegisterReaders[i];
                    if (rr is MELSAVIA.Rig.RegisterReaders
                        .StandingStartStop.RegisterReader)
                    {
                        (rr as MELSAVIA.Rig.RegisterReaders
                            .StandingStartStop.RegisterReader).EndWMState = hasWMStatesForm.WMEndState(i);
                    }
                    if (rr is Network.Camera.RoiForFixedStart.Roi)
                    {
                        (rr as Network.Camera.RoiForFixedStart.Roi).EndWMState = hasWMStatesForm.WMEndState(i);
                    }
                    if (rr is Network.Camera.RoiForFixedStartKeyence.Roi)
                    {
                        (rr as Network.Camera.RoiForFixedStartKeyence.Roi).EndWMState = hasWMStatesForm.WMEndState(i);
                    }
                }

                // save images
                if ((hasWMStatesForm is IDataEntryForCamera) && (hasWMStatesForm as IDataEntryForCamera).SaveImages)
                {
                    // Same copy rules as for the start images, using the end image names.
                    for (int i = 0; i < ProcessData.sensPath.RegisterReaders.Length; i++)
                    {
                        if ((ProcessData.sensPath.RegisterReaders[i] is IRegReaderStillCamera))
                        {
                            // the temporary path where the image has been saved
                            string driver2 = @"C:\Melsavia\Images\Temp\";
                            string path = Path.Combine(driver2, ProcessData.BatchRslts.Batch.BatchNr.ToString(), (i + 1).ToString());
                            // the final image path and name
                            String driver3 = @"C:\Melsavia\Images\";
                            string path2 = Path.Combine(driver3, ProcessData.BatchRslts.Batch.BatchNr.ToString(), (i + 1).ToString());

                            try
                            {
                                if (File.Exists(Path.Combine(path, filename)))
                                {
                                    Directory.CreateDirectory(path2);
                                    String img = String.IsNullOrEmpty((hasWMStatesForm as IDataEntryForCamera).TestEndImgName(i, name))
                                         ? filename
                                         : (hasWMStatesForm as IDataEntryForCamera).TestEndImgName(i, name);

                                    File.Copy(Path.Combine(path, filename), Path.Combine(path2, img), true);
                                }
                            }
                            catch (Exception ex)
                            {
                                log.ErrorFormat("Failed to copy image {0} to {1}: {2}", filename, path2, ex.Message);
                            }
                        }
                    }
                }
            }
            #endregion

            Bridge.OnActivity(this, Strings.Test_completed);

            // update global results class
            if (UIFlowControl.Stop != WaitBeginFormClosed()) // wait here for the enter-data update in the UI thread
            {
                // Results are filled only when WaitBeginFormClosed did not return Stop; this flag
                // is set by GetErrorFlags and turned into ErrorFlagsStop after the CSV line is
                // written.
                bool errorFlagsStop = false;
                // A null result skips all result fields, but the progress update, the CSV line and
                // the final event handling still follow.
                TestRslt testRslt = ProcessData.BatchRslts.GetTestRslt(name, test.Part);

                if (testRslt != null)
                {
                    Results.Utils.GetCounterStates(testRslt, Program.LocalSettings.Counters);
                    UpdateTempPressDensAmb(testRslt);

                    // MethodClass comes from the component registered for the test's method.
                    testRslt.MethodClass = MelsaviaComponents.FindComponent(test.Method).ClassName;

                    testRslt.StartTime = ProcessData.TestStartTime;
                    testRslt.EndTime = ProcessData.TestEndTime;
                    testRslt.FlowSetTime = regulFlowTime;
                    // Measured flow time from the two valve timers, floored at 1 second so the
                    // flow computation below cannot divide by zero; 0.4 s becomes 1.
                    testRslt.TestTime = Convert.ToDouble(Math.Max(1.0,
                        DateTimeBox.DurationSec(firstFlowTimer, lastFlowTimer)));      // [s]

                    // reference master
                    testRslt.PulsesMaster = Convert.ToDouble(cb.RefPulses - pulsesOnStart);     // [-] 

                    // reference mass
                    testRslt.MassStartRaw = ProcessData.StartMass.Val;                          // mass at start
                    testRslt.MassEndRaw = ProcessData.EndMass.Val;                              // mass at end
                    testRslt.TimeBtwnMassMsrmnts = endMassTime - startMassTime;         // time between measurements [s]
                    testRslt.MassStart = startMass;
                    testRslt.MassEnd = endMass;
                    testRslt.MassOfEvapWater = massOfEvapWater;
                    testRslt.VolumeCTV = apparentVolume;                                // [l]
                    // 3.6 converts litres per second to m³/h: 10 l over 36 s gives 1 m³/h.
                    testRslt.Flow = 3.6 * apparentVolume / testRslt.TestTime;           // flow [m^3/h]

                    // reference CTV volumes
                    if (cb is MELSAVIA.Rig.ControlBoard.Uni.UniCB)
                    {
                        // On the Uni board the master volume is the raw constant times the pulses,
                        // and the apparent constant scales the raw one by CTV over master volume:
                        // 0.01 l per pulse and 1000 pulses give 10 l, and a CTV of 10.05 l gives
                        // 0.01005. A zero master volume falls back to the corrected constant.
                        testRslt.ConstMasterRaw = ProcessData.outPath.FlowMeter.LtrPerPulse; // flow meter constant during the test
                        testRslt.ConstMasterCorr = ProcessData.outPath.FlowMeter.LtrPerPulseCorrected(
                            testRslt.Flow, testRslt.TempDownMean);
                        testRslt.VolumeMaster = testRslt.ConstMasterRaw * testRslt.PulsesMaster;
                        // apparent meter constant
                        testRslt.ConstMaster = testRslt.VolumeMaster != 0 ?
                            testRslt.ConstMasterRaw * testRslt.VolumeCTV / testRslt.VolumeMaster : testRslt.ConstMasterCorr;
                    }
                    else
                    {
                        // Other boards give no pulse master here, so the master volume equals the
                        // apparent volume and all three constants are 1.
                        testRslt.VolumeMaster = apparentVolume;
                        testRslt.ConstMasterRaw = (double)1.0;
                        testRslt.ConstMasterCorr = (double)1.0;
                        testRslt.ConstMaster = (double)1.0;
                    }
                    // error
                    testRslt.ErrorMaster = Formulas.ErrorFromVolumes(testRslt.VolumeMaster, testRslt.VolumeCTV);

                    // flow of reference flow meter
                    testRslt.FlowMean = (float)ProcessData.RefFlowStat.Average;
                    // Flow figures come from the reference flow statistics collected during the
                    // measuring loop.
                    testRslt.FlowStart = (float)ProcessData.RefFlowStat.First;
                    testRslt.FlowEnd = (float)ProcessData.RefFlowStat.Last;
                    testRslt.FlowMin = (float)ProcessData.RefFlowStat.Min;
                    testRslt.FlowMax = (float)ProcessData.RefFlowStat.Max;

                    // diverter data
                    testRslt.DiverterStart = firstDeflCounter.Val;
                    // Diverter values are the counters captured when the start valve opened and
                    // closed.
                    testRslt.DiverterEnd = lastDeflCounter.Val;

                    // error flags
                    long infoFlags = 0;
                    // Without an error-flag component the flags are 0, infoFlags stays 0 and
                    // errorFlagsStop stays false.
                    testRslt.ErrorFlags = ProcessData.ErrorFlagsComp == null ?
                        0 : ProcessData.ErrorFlagsComp.GetErrorFlags(testRslt, false, true,
                            firstDeflCounter.Val, lastDeflCounter.Val,
                            out infoFlags, out errorFlagsStop);
                    testRslt.InfoFlags = infoFlags;

                    // Only positions compatible with the test part are filled; past the end of the
                    // reader array the reader is null, which skips the position.
                    for (int i = 0; i < ProcessData.BatchRslts.WMPositionsCount; i++)
                    {
                        if (test.IsPartCompatible(Utils.PartNr(i + 1, ProcessData.BatchRslts.Batch.Compound)))
                        {
                            MeterTestRslt meterRslt = ProcessData.BatchRslts.GetMeterTestRslt(name, i, CompoundMeterId.Primary);
                            IRegReader rr = i < ProcessData.sensPath.RegisterReaders.Length ? ProcessData.sensPath.RegisterReaders[i] : null;
                            if ((meterRslt != null) && (rr != null))
                            {
                                meterRslt.RegReaderType = (int)rr.RegisterReaderType;
                                meterRslt.PulsesPerLiter = rr.PulsesPerLtr;
                                meterRslt.VolumeStart = rr.BeginWMState;
                                meterRslt.VolumeEnd = rr.EndWMState;
                                meterRslt.VolumeMeter = Math.Abs(meterRslt.VolumeEnd - meterRslt.VolumeStart); // in case FRS is counter clock-wise
                                meterRslt.VolumeRef = testRslt.VolumeCTV;
                                // PulsesMeter holds the same volume value as VolumeMeter.
                                meterRslt.PulsesMeter = meterRslt.VolumeMeter;
                                meterRslt.PulsesMaster = testRslt.PulsesMaster;
                                meterRslt.TestTime = testRslt.TestTime;
                                meterRslt.Error = Formulas.ErrorFromVolumes(meterRslt.VolumeMeter, meterRslt.VolumeRef);
                                // Passing needs the error within the volume- and time-dependent
                                // limits narrowed by the uncertainty, bounds included, and no
                                // test-level error flags; limits -2 and 2, uncertainty 0.5 and an
                                // error of 1.6 fail.
                                meterRslt.Passed = (meterRslt.Error >= (test.GetErrLimLo(testRslt.VolumeCTV, 
                                                        testRslt.TestTime) + test.Uncertainty)) &&
                                                   (meterRslt.Error <= (test.GetErrLimHi(testRslt.VolumeCTV,
                                                        testRslt.TestTime) - test.Uncertainty)) &&
                                                    (testRslt.ErrorFlags == 0);
                                meterRslt.TestDone = true;
                                // The test counts as done once any compatible position with a
                                // reader got a result.
                                testRslt.TestDone = true;
                            }
                        }                        
                    }

                    // set components for calibration report
                    testRslt.Components = Components.UpdateList(ProcessData.BatchRslts.ComponentsList, new Components(
                            ProcessData.BenchInfo != null ? ProcessData.BenchInfo.TestBenchId : 1,
                            ProcessData.BenchInfo != null ? ProcessData.BenchInfo.TestBenchName : "testbench", 
                            ProcessData.inPath.Pump != null ? ProcessData.inPath.Pump.Name : String.Empty, 
                            ProcessData.outPath.FlowMeter != null ? ProcessData.outPath.FlowMeter.Name : String.Empty, 
                            scale != null ? scale.Name : String.Empty, 
                            ProcessData.outPath.RegValve != null ? ProcessData.outPath.RegValve.Name : String.Empty, 
                            ProcessData.outPath.Diverter != null ? ProcessData.outPath.Diverter.Name : String.Empty));

                    // After the component list is updated, with id 1 and "testbench" as defaults
                    // when no bench info exists, each enabled meter's flags are recomputed from
                    // all its test results, not only this one.
                    if (ProcessData.ErrorFlagsComp != null &&
                        ProcessData.BatchRslts.Batch != null &&
                        ProcessData.BatchRslts.Batch.WaterMeters != null)
                    {
                        // calculate the error flags for each water meter
                        for (int i = 0; i < ProcessData.BatchRslts.WMPositionsCount; i++)
                        {
                            // Null and disabled meters keep their previous flags.
                            if (ProcessData.BatchRslts.Batch.WaterMeters[i] != null && !ProcessData.BatchRslts.Batch.WaterMeters[i].Disabled)
                            {
                                long infoFlag;
                                ProcessData.BatchRslts.Batch.WaterMeters[i].ErrorFlags =
                                    ProcessData.ErrorFlagsComp.GetWMtrErrorFlags(
                                       ProcessData.BatchRslts.Batch.WaterMeters[i].MeterTestRslts, out infoFlag);
                                ProcessData.BatchRslts.Batch.WaterMeters[i].InfoFlags = infoFlag;
                            }
                        }
                    }

                    // Raised only when a test result was found.
                    Bridge.OnTestCompleted(this, new TestCompletedEventArgs(name, testRslt));
                }

                // update the test measurement progress
                Bridge.OnTestProgress(this, new TestProgressEventArgs(test, repetitionNr, Progress.TestFinished));

                // write result to file
                allResults.Info(TestResult2CsvLine(name, test.Part));


                // notify what to do after the test
                if (errorFlagsStop == true)
                    failEvent = Event.ErrorFlagsStop;

            }
            else
                failEvent = Event.UiCmdStop;
            #endregion

        // Reached by every path except the early configuration return, including the normal end;
        // statistics recording is stopped again here.
        failExit:
            ProcessData.StopRecordingStatistics();

            // The board is stopped on the last repetition or on any listed failure; a Done event
            // on an earlier repetition leaves it running for the next one.
            if (isLastRepetition ||      // stop all when last test
                (failEvent == Event.UiCmdStop) ||  // stop all at user request
                (failEvent == Event.OpArgumentError) || // stop all in case of op argument error
                (failEvent == Event.RecoverableError) || // stop all in case of a recoverable error
                (failEvent == Event.ErrorFlagsStop) ||     // the test not ok and the user chose to stop
                (failEvent == Event.Error) ||
                (failEvent == Event.ConfigurationError))
            {
                cb.StopAll(false);
            }

            // The caller gets exactly one event.
            List<Event> seqResultEvents = new List<Event> { failEvent };

            return seqResultEvents;
        }
    }

}
