/*
 * Runs a gravimetric water meter test with a fixed start, in which the meters are read from camera
 * images after the run rather than during it. CheckDeviceCaps screens the bench and output path
 * before the test runs. Execute drives the hardware as a chain of states, each built from the same
 * UI check and sensor-read operations plus one step-specific operation, and polled until an
 * expected event arrives. It fills the shared ProcessData and the batch test record, and passes
 * image paths and the record key on in an IntermediateData. Execute2ndPass takes that
 * IntermediateData, collects the operator's dial states and computes each meter's error and
 * pass/fail.
 */
using System;
using System.Collections.Generic;
using System.IO;
using MELSAVIA.Rig.ControlBoard;
using MELSAVIA.Rig.ControlBoard.Uni;
using MELSAVIA.Rig.GenericDevices;
using MELSAVIA.Rig.Network;
using MELSAVIA.Rig.Operations;
using MELSAVIA.Rig.Sequences;
using MELSAVIA.Rig.TestMethods.FixedStartMassCollDeferredEval.HeatMeters;
using MELSAVIA.UiBridge;

namespace MELSAVIA.Rig.TestMethods.FixedStartMassCollDeferredEval
{
    /// <summary>
    /// Both passes work on the static ProcessData and StateMachine. The test record written by
    /// Execute is found again in Execute2ndPass only through the test name and part carried in
    /// IntermediateData, so the two calls must use the same IntermediateData instance.
    /// </summary>
    public class FixedStartMassCollDeferredEvalSeq: SequenceBase
    {
        /// <summary>
        /// Used for the start and end valve switch time warnings and for image copy failures. Those
        /// failures are logged here rather than thrown.
        /// </summary>
        private static readonly log4net.ILog log = log4net.LogManager
                                                     .GetLogger(typeof(FixedStartMassCollDeferredEvalSeq));

        /// <summary>
        /// Checks whether the bench and the configured output path can run this method. The first
        /// failed check decides the message, and on success message is empty.
        /// </summary>
        public static bool CheckDeviceCaps(
            Config.Entities.Test test,
            OutputPath devices,
            out string message)
        {
            // Only the UniCB control board supports the start-valve and pulse-counting operations
            // this method needs.
            if (!(StateMachine.ControlBoardMain is UniCB))
            {
                // Each message is prefixed with the test name, so in a procedure with several
                // tests the rejected one can be identified from the message alone.
                message = string.Format("{0}: {1}", test.Name,
                    Resources.Strings.Test_bench_does_not_suport_selected_test_method);
                return false;
            }
            // The `is` test also fails for a null scale, so a path without any scale is reported
            // as missing. The capacity check below relies on this check having passed, because it
            // dereferences devices.Scale.
            if (!(devices.Scale is IScale))
            {
                message = string.Format("{0}: {1}", test.Name, Resources.Strings.Missing_a_scale);
                return false;
            }
            // Test volume must fit within 95% of scale capacity. The same margin triggers draining
            // in Execute.
            if (test.Volume > devices.Scale.Capacity*Constants.TankFullFactor)
            {
                message = string.Format("{0}: {1}", test.Name,
                    Resources.Strings.Test_volume_exceeds_the_scale_capacity);
                return false;
            }
            // Execute divides the test volume by the flow meter's litres per pulse and reads the
            // reference flow from it, so a path without a flow meter is refused here, before any
            // hardware runs.
            if (devices.FlowMeter == null)
            {
                message = string.Format("{0}: {1}", test.Name, Resources.Strings.Missing_a_flow_meter);
                return false;
            }
            if (devices.RegValve == null)
            {
                message = string.Format("{0}: {1}", test.Name,
                    Resources.Strings.Missing_a_regulation_valve);
                return false;
            }
            message = string.Empty;
            return true;
        }

        /// <summary>
        /// Runs the first pass. It sets the flow and temperature, weighs the start mass,
        /// photographs the dials, counts reference pulses with the start valve open, weighs the end
        /// mass, photographs the dials again and stores the reference results. Meter evaluation is
        /// deferred to Execute2ndPass.
        /// </summary>
        public IList<Event> Execute(
            Config.Entities.Test test,
            int repetitionNr,
            bool isLastRepetition,
            bool compound,
            TestParams heatMetersTestParams,
            Common.DebugMode debugLevel,
            out IntermediateData intermediateData)
        {
            // intermediateData is assigned first so it is set on every return path, including the
            // early configuration errors. StartImages and EndImages are added only if the run gets
            // far enough to grab them.
            intermediateData = new IntermediateData
                               {
                                   Compound = compound,
                                   TestName = Results.Utils.GetTestName(test.Name, test.Repeats, repetitionNr),
                                   TestPart = test.Part
                               };
            // The scale is checked again here. A path without an IScale ends the run as a
            // configuration error before any operation is started, and the board is then stopped
            // at ret.
            var scale = ProcessData.outPath.Scale as IScale;
            if (scale == null)
            {
                Bridge.OnError(this, Resources.Strings.Missing_a_scale);
                // Every exit of this method returns a list holding exactly one event, so callers
                // can read the first element as the outcome.
                return new List<Event> { Event.ConfigurationError };
            }
            // GetRange returning -1 means the single flow meter has no range covering the test
            // temperature limits.
            if (ProcessData.outPath.FlowMeter is IFlowMeterSingle &&
                (ProcessData.outPath.FlowMeter as IFlowMeterSingle).GetRange(test.TempLimLo, test.TempLimHi) == -1)
            {
                // Flow meters that are not IFlowMeterSingle skip this range check. For a single
                // meter, a test whose limits no range covers is refused before the pump starts.
                Bridge.OnError(this, Resources.Strings.Flow_meter_temperature_range_does_not_fit_this_test_conditions);
                return new List<Event> { Event.ConfigurationError };
            }
            // The procedure's data entry component is looked up once and reused below for the
            // SaveImages flag and the per-meter image names. Execute2ndPass repeats the same
            // lookup to show the evaluation form.
            IHasWMStatesForm hwmsf = MelsaviaComponents.FindComponent(StateMachine.Procedure.DataEntry) 
                as IHasWMStatesForm;
            // Images for deferred evaluation need a camera-capable data entry form. Without one
            // the second pass would have nothing to show.
            if (!(hwmsf is IDataEntryForCamera))
            {
                // This message is a literal string, unlike the resource strings used for the other
                // configuration errors.
                Bridge.OnError(this, "Wrong DataEntry component");
                return new List<Event> { Event.ConfigurationError };
            }
            IList<Event> events;
            var cb = StateMachine.ControlBoardMain;
            // checkUiOp is created anew on each call and added to every state built in this pass,
            // so one instance watches the UI across all steps of the run.
            checkUiOp = new CheckUIOp(true);
            int tTestBegin = 0, tTestEnd = 0;
            // The logging operation is told whether heat meter parameters were given. It is added
            // only to the start and end mass states, which is where the process data log gets its
            // rows.
            processDataLoggingOp = new ProcessDataLoggingOp(processDataLogger, this, heatMetersTestParams != null);
            // The pulse filters, PID coefficients and short-pulse setting are sent only when the
            // main board is a UniCB. Any other board skips this step.
            if (cb is UniCB)
            {
                // There is one filter slot for each of 8 pulse inputs. Positions are 1-based and
                // those outside 1..8 are ignored, so unset slots stay 0.
                var filters = new int[8];
                // If the sensor path or its reader list is null, all eight filters are sent as 0.
                if (ProcessData.sensPath != null && ProcessData.sensPath.RegisterReaders != null)
                    foreach (var regrdr in ProcessData.sensPath.RegisterReaders)
                    {
                        var regrdrPulses = regrdr as IRegReaderPulses;
                        // Only readers that implement IRegReaderPulses carry a filter. If two
                        // readers share a position, the later one in the list overwrites the
                        // earlier one.
                        if (regrdrPulses != null && regrdrPulses.Position >= 1 && regrdrPulses.Position <= 8)
                            filters[regrdrPulses.Position - 1] = regrdrPulses.Filter;
                    }
                (cb as UniCB).SetFiltersPidShortPulses(filters, ProcessData.outPath.PidCoef, test.ShortPulses);
            }
            // readDataOps holds one read operation per fitted sensor, and each one writes into its
            // ProcessData field by ref. The same list is added to every state of this pass, so
            // temperatures and pressures keep updating through every step, including valve moves
            // and weighings.
            IList<IOperation> readDataOps = new List<IOperation>();
            if (ProcessData.benchPath.TempMtrUp != null)
                readDataOps.Add(ProcessData.benchPath.TempMtrUp.
                    ReadTempOp(ref ProcessData.TempUp));
            if (ProcessData.benchPath.TempMtrDown != null)
                readDataOps.Add(ProcessData.benchPath.TempMtrDown.
                    ReadTempOp(ref ProcessData.TempDown));
            if (ProcessData.outPath.TempMtrDiv != null)
                readDataOps.Add(ProcessData.outPath.TempMtrDiv.
                    ReadTempOp(ref ProcessData.TempDiv));
            if (ProcessData.benchPath.PressMtrUp != null)
                readDataOps.Add(ProcessData.benchPath.PressMtrUp.
                    ReadPressureOp(ref ProcessData.PressUp));
            if (ProcessData.benchPath.PressMtrDown != null)
                readDataOps.Add(ProcessData.benchPath.PressMtrDown.
                    ReadPressureOp(ref ProcessData.PressDown));
            if (ProcessData.benchPath.PressMtrDelta != null)
                readDataOps.Add(ProcessData.benchPath.PressMtrDelta.
                    ReadPressureOp(ref ProcessData.PressDelta));
            // The electric meters are cast to IPressureMeter and read with the pressure read
            // operation into the Electric fields of ProcessData.
            if (ProcessData.benchPath.ElectricMtrUp != null)
                readDataOps.Add((ProcessData.benchPath.ElectricMtrUp as IPressureMeter).
                    ReadPressureOp(ref ProcessData.ElectricUp));
            if (ProcessData.benchPath.ElectricMtrDown != null)
                readDataOps.Add((ProcessData.benchPath.ElectricMtrDown as IPressureMeter).
                    ReadPressureOp(ref ProcessData.ElectricDown));
            if (ProcessData.benchPath.ElectricMtrDelta != null)
                readDataOps.Add((ProcessData.benchPath.ElectricMtrDelta as IPressureMeter).
                    ReadPressureOp(ref ProcessData.ElectricDelta));
            // The four reference thermometers are added only when a heat meter path exists. This
            // path is assumed to have all four.
            if (ProcessData.heatMetersPath != null)
                readDataOps.Add(ProcessData.heatMetersPath.TMeterRefWarm1.
                    ReadTempOp(ref ProcessData.TempRefHi1));
            if (ProcessData.heatMetersPath != null)
                readDataOps.Add(ProcessData.heatMetersPath.TMeterRefWarm2.
                    ReadTempOp(ref ProcessData.TempRefHi2));
            if (ProcessData.heatMetersPath != null)
                readDataOps.Add(ProcessData.heatMetersPath.TMeterRefCold1.
                    ReadTempOp(ref ProcessData.TempRefLo1));
            if (ProcessData.heatMetersPath != null)
                readDataOps.Add(ProcessData.heatMetersPath.TMeterRefCold2.
                    ReadTempOp(ref ProcessData.TempRefLo2));
            // Every jump to ret first sets a specific event, and the normal end sets
            // MakeSecondPass, so this Done value is never what the method returns.
            Event eventToReturn = Event.Done;
            // The 1 ms defaults are kept only if the run aborts before the valve switch times are
            // measured.
            float tDivOpen = 0.001f, tDivClose = 0.001f; // valve switch time on test start and on test end
            // Number of reference pulses after which the run stops. For example 100 L at 0.01 L
            // per pulse gives 10000 pulses. Convert.ToInt32 rounds to the nearest integer, with
            // ties to even, rather than truncating.
            int pulsesToWait = Convert.ToInt32(test.Volume/ProcessData.outPath.FlowMeter.LtrPerPulse);
            // Each step follows the same pattern: create a State, add checkUiOp, readDataOps and
            // the step's own operation, enter it, then poll WaitRunDevsRunOps until the expected
            // event arrives. Errors and stop requests leave through ret. This first state only
            // reads sensors.
            State measOfProcDat = State.Create(
                string.Format("{0}({1}) : Measuring process data", test.Method, test.Name)).AddOperation(checkUiOp)
                .AddOperations(readDataOps);
            measOfProcDat.EnterState();
            do
            {
                // Polling repeats while any event is Busy, so the initial sensor readings are in
                // place before the test is announced and before any valve moves.
                events = StateMachine.WaitRunDevsRunOps(false);
                if (events.Contains(Event.Error))
                {
                    eventToReturn = Event.Error;
                    goto ret;
                }
                if (TestAndLogUiCmdStop(test, events))
                {
                    eventToReturn = Event.UiCmdStop;
                    goto ret;
                }
            } while (events.Contains(Event.Busy));
            // The test and all device paths are announced only after the first readings, so
            // listeners see the path configuration for this repetition.
            Bridge.OnTestSelected(this, new TestSelectedEventArgs(test, repetitionNr, ProcessData.inPath,
                ProcessData.benchPath, ProcessData.outPath, ProcessData.sensPath, ProcessData.heatMetersPath));
            // testName includes the repetition number. It is the key used to find the result
            // record and is passed to the form when it names images. The temp image files, by
            // contrast, are named from test.Name only.
            string testName = Results.Utils.GetTestName(test.Name, test.Repeats, repetitionNr);
            IOperation messageBox = null;
            // With a non-empty prompt, the operator first closes the begin form, and the prompt
            // then becomes a message box operation added to the following states. With no heat
            // meter parameters or an empty prompt, messageBox stays null.
            if (heatMetersTestParams != null && !string.IsNullOrEmpty(heatMetersTestParams.Prompt))
            {
                // Choosing Stop on the begin form ends the run as a UI stop before the tank is
                // drained or any valve is set.
                if (UIFlowControl.Stop == WaitBeginFormClosed())
                {
                    eventToReturn = Event.UiCmdStop;
                    goto ret;
                }
                // The same MessageBoxOp instance is added to each later state until flow
                // regulation, so the prompt stays part of every one of those steps.
                messageBox = new MessageBoxOp(heatMetersTestParams.Prompt);
            }
            // The tank is drained first if draining is requested or if the collected volume would
            // push the scale past 95% of capacity.
            if (test.DoDraining || scale.Mass + test.Volume >= scale.Capacity * Constants.TankFullFactor)
            {
                // A null messageBox may be added to the list. State.AddOperation is also given
                // null elsewhere here.
                var ops = new List<IOperation>(readDataOps) {messageBox};
                // DrainTheTank gets the read operations plus the message box. Only UiCmdStop and
                // Error end the run. Any other result falls through to closing the drain valve.
                switch(DrainTheTank(scale, ops))
                {
                    case Event.UiCmdStop:
                        eventToReturn = Event.UiCmdStop;
                        goto ret;
                    case Event.Error:
                        eventToReturn = Event.Error;
                        goto ret;
                }
            }
            // The drain valve is closed whether or not draining took place, so collection always
            // starts with a known valve state. As the calls in this method show, SetValvesOp takes
            // the valves to open first and the valves to close second.
            State closeDrainValve = State.Create(
                string.Format("{0}({1}) : Make sure the drain valve is closed", test.Method, test.Name))
                .AddOperation(checkUiOp)
                .AddOperations(readDataOps)
                .AddOperation(messageBox)
                .AddOperation(StateMachine.ControlBoardMain.SetValvesOp(null, scale.DrainValve));
            // The loop reports Preparations progress on each poll and ends only on ValvesSet. An
            // Error event or a stop request leaves earlier.
            closeDrainValve.EnterState();
            do
            {
                events = StateMachine.WaitRunDevsRunOps(false);
                Bridge.OnTestProgress(this, new TestProgressEventArgs(test, repetitionNr, Common.Progress.Preparations));
                if (events.Contains(Event.Error))
                {
                    eventToReturn = Event.Error;
                    goto ret;
                }
                if (TestAndLogUiCmdStop(test, events))
                {
                    eventToReturn = Event.UiCmdStop;
                    goto ret;
                }
            } while (!events.Contains(Event.ValvesSet));
            Bridge.OnActivity(this, Resources.Strings.Starting_the_pump);
            Bridge.OnTestProgress(this, new TestProgressEventArgs(test, repetitionNr, Common.Progress.FlowSetting));
            // tStartPumpReal1 marks the pump start. The flow setup time stored in the result runs
            // from here until the flow is reached, so it includes every wait and valve move in
            // between.
            int tStartPumpReal1 = StateMachine.Time;
            // Only an IPumpFM pump is given test.PumpPower. For other pumps, the valve operation
            // in the next state is the only action taken.
            if (ProcessData.inPath.Pump is IPumpFM)
                (ProcessData.inPath.Pump as IPumpFM).TurnOn(test.PumpPower);
            // With no pump configured, a null operation is added and the loop waits only until
            // ValvesBusy clears.
            State openPumpVlvStopBFVlv = State.Create(
                string.Format("{0}({1}) : Starting the pump", test.Method, test.Name))
                .AddOperation(checkUiOp)
                .AddOperations(readDataOps)
                .AddOperation(messageBox)
                .AddOperation(ProcessData.inPath.Pump != null ? cb.SetValvesOp(ProcessData.inPath.Pump, null) : null);
            openPumpVlvStopBFVlv.EnterState();
            do
            {
                events = StateMachine.WaitRunDevsRunOps(false);
                Bridge.OnTestProgress(this, new TestProgressEventArgs(test, repetitionNr, Common.Progress.FlowSetting));
                if (TestAndLogUiCmdStop(test, events))
                {
                    eventToReturn = Event.UiCmdStop;
                    goto ret;
                }
                if (events.Contains(Event.Error))
                {
                    eventToReturn = Event.Error;
                    goto ret;
                }
            } while (events.Contains(Event.ValvesBusy));
            // Wait after the pump was switched on
            if (test.TimePump2StartV > 0)
            {
                // This state runs only for a positive TimePump2StartV. Its TimerOp ends the wait
                // with TimerExpired, and a stop request leaves early.
                State waitPump = State.Create(
                    string.Format("{0}({1}) : Waiting after the pump started", test.Method, test.Name))
                    .AddOperation(checkUiOp)
                    .AddOperations(readDataOps)
                    .AddOperation(new TimerOp(test.TimePump2StartV))
                    .AddOperation(messageBox);
                waitPump.EnterState();
                do
                {
                    events = StateMachine.WaitRunDevsRunOps(false);
                    Bridge.OnTestProgress(this, new TestProgressEventArgs(test, repetitionNr,
                        Common.Progress.FlowSetting));
                    if (TestAndLogUiCmdStop(test, events))
                    {
                        eventToReturn = Event.UiCmdStop;
                        goto ret;
                    }
                } while (!events.Contains(Event.TimerExpired));
            }
            // Some systems don't have a stop backflow valve
            if (ProcessData.benchPath.StopBFValve != null)
            {
                // This wait ends on ValvesSet, unlike the pump states, which end once ValvesBusy
                // clears. Error events and stop requests both leave early.
                State openStopBFValve = State.Create(
                    string.Format("{0}({1}) : Opening the stop backflow valve", test.Method, test.Name))
                    .AddOperation(checkUiOp)
                    .AddOperations(readDataOps)
                    .AddOperation(StateMachine.ControlBoardMain.SetValvesOp(ProcessData.benchPath.StopBFValve, null))
                    .AddOperation(messageBox);
                openStopBFValve.EnterState();
                do
                {
                    events = StateMachine.WaitRunDevsRunOps(false);
                    if (TestAndLogUiCmdStop(test, events))
                    {
                        eventToReturn = Event.UiCmdStop;
                        goto ret;
                    }
                    if (events.Contains(Event.Error))
                    {
                        eventToReturn = Event.Error;
                        goto ret;
                    }
                } while (!events.Contains(Event.ValvesSet));
            }
            // TimeBeforeFlow adds an optional settling delay after the valves are set. With 0 or
            // less, this state is skipped.
            if (test.TimeBeforeFlow > 0)
            {
                State waitState = State.Create(
                    string.Format("{0}({1}) : Waiting before flow setting process starts", test.Method, test.Name))
                    .AddOperation(checkUiOp)
                    .AddOperations(readDataOps)
                    .AddOperation(new TimerOp(test.TimeBeforeFlow))
                    .AddOperation(messageBox);
                waitState.EnterState();
                do
                {
                    events = StateMachine.WaitRunDevsRunOps(false);
                    Bridge.OnTestProgress(this, new TestProgressEventArgs(test, repetitionNr, Common.Progress.FlowSetting));
                    if (TestAndLogUiCmdStop(test, events))
                    {
                        eventToReturn = Event.UiCmdStop;
                        goto ret;
                    }
                } while (!events.Contains(Event.TimerExpired));
            }
            Bridge.OnActivity(this, Resources.Strings.Setting_the_flow);
            // The pump is turned on a second time, at the same power as before the valve opening.
            if (ProcessData.inPath.Pump is IPumpFM)
                (ProcessData.inPath.Pump as IPumpFM).TurnOn(test.PumpPower);
            // The pump valve is opened again together with the second power setting, and the loop
            // ends once no event reports ValvesBusy.
            State setFlow = State.Create(
                string.Format("{0}({1}) : Pump on", test.Method, test.Name))
                .AddOperation(checkUiOp)
                .AddOperations(readDataOps)
                // open the pump valve
                .AddOperation(StateMachine.ControlBoardMain.SetValvesOp(ProcessData.inPath.Pump, null))
                .AddOperation(messageBox);
            setFlow.EnterState();
            do
            {
                events = StateMachine.WaitRunDevsRunOps(false);
                Bridge.OnTestProgress(this, new TestProgressEventArgs(test, repetitionNr, Common.Progress.FlowSetting));
                if (TestAndLogUiCmdStop(test, events))
                {
                    eventToReturn = Event.UiCmdStop;
                    goto ret;
                }
            } while (events.Contains(Event.ValvesBusy));
            // The start valve is opened so water passes through the reference flow meter while the
            // flow is regulated. It is closed again before the start weighing and reopened only
            // after the board begins counting.
            State setStartValve = State.Create(
                string.Format("{0}({1}) : Start valve open", test.Method, test.Name))
                .AddOperation(checkUiOp)
                .AddOperations(readDataOps)
                .AddOperation(cb.OpenStartValveOp())
                .AddOperation(messageBox);
            setStartValve.EnterState();
            do
            {
                events = StateMachine.WaitRunDevsRunOps(false);
                Bridge.OnTestProgress(this, new TestProgressEventArgs(test, repetitionNr, Common.Progress.FlowSetting));
                if (TestAndLogUiCmdStop(test, events))
                {
                    eventToReturn = Event.UiCmdStop;
                    goto ret;
                }
            } while (events.Contains(Event.ValvesBusy));
            // Regulate water flow
            State setFlowState = State.Create(
                string.Format("{0}({1}) : Setting the flow", test.Method, test.Name))
                .AddOperation(checkUiOp)
                .AddOperations(readDataOps)
                .AddOperation(cb.SetFlowOp(test.QfromM3ph(), test.QtoM3ph(), ProcessData.RefFlow, 300))
                .AddOperation(messageBox);
            // SetFlowOp gets the test's flow range in m3/h and the ProcessData.RefFlow value to
            // regulate against. The loop ends on FlowReached, or on Next when the operator skips
            // regulation.
            setFlowState.EnterState();
            do
            {
                events = StateMachine.WaitRunDevsRunOps(false);
                Bridge.OnTestProgress(this, new TestProgressEventArgs(test, repetitionNr, Common.Progress.FlowSetting));
                // An argument error from the flow operation is returned as its own event. At ret
                // this event also causes the board to be stopped.
                if (events.Contains(Event.OpArgumentError))
                {
                    eventToReturn = Event.OpArgumentError;
                    goto ret;
                }
                if (TestAndLogUiCmdStop(test, events))
                {
                    eventToReturn = Event.UiCmdStop;
                    goto ret;
                }
                // A regulation valve timeout is reported as recoverable, so the caller may retry
                // the repetition.
                if (events.Contains(Event.RegulValveTimeOut))
                {
                    Bridge.OnError(this, Resources.Strings.Flow_adjustment_failed);
                    eventToReturn = Event.RecoverableError;
                    goto ret;
                }
            } while (!events.Contains(Event.Next) && !events.Contains(Event.FlowReached));
            // For example, a pump start at 100 and a flow reached at 245 give a flow setup time of
            // 145 StateMachine time units.
            int timeFlowSetup = StateMachine.Time - tStartPumpReal1;
            // Temperature waiting takes one of three forms. With heat meter parameters and a heat
            // meter path, the four reference thermometers are checked for stability. Otherwise,
            // with a named temperature control and both bench thermometers, the bench temperatures
            // must enter the test limits. With neither, the run goes straight to the fixed start.
            if (heatMetersTestParams != null && ProcessData.heatMetersPath != null)
            {
                Bridge.OnActivity(this, Resources.Strings.Setting_temperature);
                // tStart opens the current stability window and is reset whenever any check fails,
                // so only an unbroken run of good readings counts.
                int tStart = StateMachine.Time;
                // The kept averages start at zero, so the first evaluated sample almost always
                // fails the change-in-time check and only seeds the averages. Stability therefore
                // needs at least two windows.
                double avgRefTempWarmKeept = 0, avgRefTempColdKeept = 0;
                // This state has no step-specific operation. The stability decision is made in the
                // loop below from the readings that readDataOps keeps updating.
                State checkTempsStabForXSec = State.Create(
                    string.Format("{0}({1}) : Checking if the temperature is stable", test.Method, test.Name))
                    .AddOperation(checkUiOp)
                    .AddOperations(readDataOps)
                    .AddOperation(messageBox);
                checkTempsStabForXSec.EnterState();
                // The loop ends only on Next, on a stable window, or on a stop request.
                while(true)
                {
                    events = StateMachine.WaitRunDevsRunOps(false);
                    if (TestAndLogUiCmdStop(test, events))
                    {
                        eventToReturn = Event.UiCmdStop;
                        goto ret;
                    }
                    // Next lets the operator skip the temperature stabilisation.
                    if (events.Contains(Event.Next))
                        break;
                    // A zero on any reference thermometer is taken to mean no reading yet, so the
                    // check waits rather than judging an incomplete set.
                    if (ProcessData.TempRefHi1.Val == 0 || ProcessData.TempRefHi2.Val == 0 ||
                        ProcessData.TempRefLo1.Val == 0 || ProcessData.TempRefLo2.Val == 0)
                        continue;
                    // The StateMachine.Time - tStart < 0 check restarts the window if the clock
                    // went backwards. Otherwise the window must cover more than 10 time units
                    // before stability is judged.
                    if (StateMachine.Time - tStart > 10 || StateMachine.Time - tStart < 0)
                    {
                        // Each average is the mean of its sensor pair. For example, 60.2 and 60.4
                        // give a warm average of 60.3.
                        double avgTempRefWarm = (ProcessData.TempRefHi1.Val + ProcessData.TempRefHi2.Val)/2;
                        double avgTempRefCold = (ProcessData.TempRefLo1.Val + ProcessData.TempRefLo2.Val)/2;
                        // Any reading out of range, drifting beyond the allowed change since the
                        // last kept average, or with the two paired sensors disagreeing too much
                        // restarts the stability window from the current averages. Temperatures
                        // are stable only after a full window passes with none of these.
                        if (heatMetersTestParams.TempWarmLo > avgTempRefWarm ||
                            avgTempRefWarm > heatMetersTestParams.TempWarmHi ||
                            heatMetersTestParams.TempColdLo > avgTempRefCold ||
                            avgTempRefCold > heatMetersTestParams.TempColdHi ||
                            Math.Abs(avgTempRefWarm - avgRefTempWarmKeept) > heatMetersTestParams.ChangeInTimeWarm ||
                            Math.Abs(avgTempRefCold - avgRefTempColdKeept) > heatMetersTestParams.ChangeInTimeCold ||
                            Math.Abs(ProcessData.TempRefHi1.Val - ProcessData.TempRefHi2.Val) >
                            heatMetersTestParams.DeltaTempWarm ||
                            Math.Abs(ProcessData.TempRefLo1.Val - ProcessData.TempRefLo2.Val) >
                            heatMetersTestParams.DeltaTempCold)
                        {
                            // A failure stores the current averages as the new reference, so the
                            // next window is judged against them. For example, with
                            // ChangeInTimeWarm 0.1 and a kept 60.30, a new 60.45 differs by 0.15
                            // and resets the window, while 60.35 would not.
                            tStart = StateMachine.Time;
                            avgRefTempWarmKeept = avgTempRefWarm;
                            avgRefTempColdKeept = avgTempRefCold;
                            continue;
                        }
                        else
                            break;   
                    }
                }
            }
            else if (!String.IsNullOrEmpty(test.TempControl) &&
                ProcessData.benchPath.TempMtrUp != null && ProcessData.benchPath.TempMtrDown != null)
            {
                // This branch is used only without heat meter parameters, and it compares the
                // bench up and down thermometers directly against the test limits.
                Bridge.OnActivity(this, Resources.Strings.Setting_temperature);
                // Wait until the water temperature is within limits
                State waitForWater = State.Create(
                    string.Format("{0}({1}) : Wait until the water temperature is within limits", test.Method, test.Name))
                    .AddOperation(checkUiOp)
                    .AddOperations(readDataOps);
                waitForWater.EnterState();
                // Both bench temperatures must lie within TempLimLo to TempLimHi inclusive, or the
                // operator sends Next. For example, with limits 15 to 25, readings of 24.9 and
                // 25.1 keep the loop waiting.
                do
                {
                    events = StateMachine.WaitRunDevsRunOps(false);
                    if (TestAndLogUiCmdStop(test, events))
                    {
                        eventToReturn = Event.UiCmdStop;
                        goto ret;
                    }
                } while (!events.Contains(Event.Next) &&
                    (test.TempLimLo > ProcessData.TempUp.Val || ProcessData.TempUp.Val > test.TempLimHi ||
                     test.TempLimLo > ProcessData.TempDown.Val || ProcessData.TempDown.Val > test.TempLimHi));
            }
            // For the fixed start the flow is stopped before the start weighing, so the scale
            // reads a settled tank.
            Bridge.OnActivity(this, Resources.Strings.Stopping_flow_for_the_fixed_start);
            // The loop waits for ValvesSet, and only an Error event leaves early.
            State closeStartValve = State.Create(
                string.Format("{0}({1}) : Closing the start/stop valve before the fixed start test", test.Method, test.Name))
                .AddOperation(checkUiOp)
                .AddOperations(readDataOps)
                .AddOperation(cb.CloseStartValveOp());
            closeStartValve.EnterState();
            do
            {
                events = StateMachine.WaitRunDevsRunOps(false);
                if (events.Contains(Event.Error))
                {
                    eventToReturn = Event.Error;
                    goto ret;
                }
            } while (!events.Contains(Event.ValvesSet));
            Bridge.OnActivity(this, Resources.Strings.Measuring_the_weight);
            // TestStartTime is wall-clock time for the result record. Durations in this method use
            // StateMachine.Time instead.
            ProcessData.TestStartTime = DateTime.Now;
            // The process data log gets one header per phase (start mass, measurement, end mass),
            // and heat meter runs use the heat meter header layout.
            LogProcessDataTestInfo(processDataLogger, test.Procedure.Name, test.Name);
            if (ProcessData.heatMetersPath == null)
                LogProcessDataHeader(processDataLogger, "Start mass");
            else LogProcessDataHeaderHeatMeters(processDataLogger, "Start mass");
            // ReadStableMassOp writes the start mass into ProcessData.StartMass by ref. It is
            // given TimeFlow2Mass and the test's mass method, repeat count and spread. The end
            // weighing uses the same settings except for the delay.
            State massMeasState = State.Create(
                string.Format("{0}({1}) : Measuring the start mass", test.Method, test.Name))
                .AddOperation(checkUiOp)
                .AddOperations(readDataOps)
                .AddOperation(scale.ReadStableMassOp(
                    ref ProcessData.StartMass, test.TimeFlow2Mass, test.MassMethod, test.MassRepeats, test.MassSpread))
                .AddOperation(processDataLoggingOp);
            massMeasState.EnterState();
            do
            {
                events = StateMachine.WaitRunDevsRunOps(false);
                if (events.Contains(Event.Error))
                {
                    eventToReturn = Event.Error;
                    goto ret;
                }
                if (TestAndLogUiCmdStop(test, events))
                {
                    eventToReturn = Event.UiCmdStop;
                    goto ret;
                }
                // A scale timeout is reported to the UI and returned as RecoverableError, the same
                // as a flow regulation timeout.
                if (events.Contains(Event.ScaleTimeout))
                {
                    Bridge.OnError(this, Resources.Strings.Mass_measurement_timeout);
                    eventToReturn = Event.RecoverableError;
                    goto ret;
                }
            } while (!events.Contains(Event.ScaleDone) && !events.Contains(Event.Next));
            // Evaporation time starts here, after the start mass is stable, and ends when the end
            // mass is stable.
            tTestBegin = StateMachine.Time;
            // Take pictures of read heads and water meter WMs for checking counter's state visually later
            string bmpFileName;
            // The temp image name comes from test.Name only, so every repetition of a test uses
            // the same temp file name under the same batch folder.
            bmpFileName = string.Format("{0}-start.bmp", test.Name);
            // There is one slot per register reader. Readers that are not still cameras keep a
            // null entry.
            var imgs = new string[ProcessData.sensPath.RegisterReaders.Length];
            // Real grabs run unless simulated water meters are configured. In simulated mode,
            // sample images are copied into the same temp paths instead, so the imgs array has the
            // same layout either way.
            if (debugLevel != Common.DebugMode.SimulatedWaterMeters)
            {
                State grabImgState = State.Create(
                    string.Format("{0}({1}) : Grabbing images", test.Method, test.Name))
                    .AddOperation(checkUiOp)
                    .AddOperations(readDataOps);
                // One GrabImageOp per still camera is added to a single state. All cameras are
                // therefore triggered in the same step, and the loop waits until no event reports
                // CameraBusy.
                for (var wmNr = 0; wmNr < ProcessData.sensPath.RegisterReaders.Length; wmNr++)
                {
                    var regReaderAsStillCamera = ProcessData.sensPath.RegisterReaders[wmNr] as IRegReaderStillCamera;
                    if (regReaderAsStillCamera != null)
                    {
                        // Save the images under this directory
                        string tempDir =
                            Path.Combine(
                                @"C:\Melsavia\Images\Temp", ProcessData.BatchRslts.Batch.BatchNr.ToString(),
                                (wmNr + 1).ToString());
                        // Images go under a temp folder named by batch number and 1-based reader
                        // position. For example, batch 42 and reader index 0 give Temp\42\1.
                        // CreateDirectory does nothing if the folder already exists.
                        Directory.CreateDirectory(tempDir);
                        imgs[wmNr] = Path.Combine(tempDir, bmpFileName);
                        grabImgState.AddOperation(regReaderAsStillCamera.GrabImageOp(imgs[wmNr]));
                    }
                }
                // If no reader is a still camera, the state holds only the UI check and the sensor
                // reads.
                grabImgState.EnterState();
                do
                {
                    events = StateMachine.WaitRunDevsRunOps(false);
                    Bridge.OnTestProgress(this, new TestProgressEventArgs(test, repetitionNr,
                                                                          Common.Progress.FlowStabilisation));
                    if (events.Contains(Event.Error))
                    {
                        eventToReturn = Event.Error;
                        goto ret;
                    }
                    if (TestAndLogUiCmdStop(test, events))
                    {
                        eventToReturn = Event.UiCmdStop;
                        goto ret;
                    }
                } while (events.Contains(Event.CameraBusy));
                // Images saved in this branch use the form-chosen names. The copy that follows
                // again copies under the plain name, so both files can exist.
                intermediateData.StartImages = imgs;
                // The copy goes only to readers that are still cameras and only when the temp file
                // exists, so a camera that did not produce a file is silently skipped.
                if (hwmsf is IDataEntryForCamera && (hwmsf as IDataEntryForCamera).SaveImages)
                {
                    for (var wmNr = 0; wmNr < ProcessData.sensPath.RegisterReaders.Length; wmNr++)
                    {
                        if (ProcessData.sensPath.RegisterReaders[wmNr] is IRegReaderStillCamera)
                        {
                            string tempDir =
                            Path.Combine(
                                @"C:\Melsavia\Images\Temp", ProcessData.BatchRslts.Batch.BatchNr.ToString(),
                                (wmNr + 1).ToString());
                            string resultsDir =
                            Path.Combine(
                                @"C:\Melsavia\Images", ProcessData.BatchRslts.Batch.BatchNr.ToString(),
                                (wmNr + 1).ToString());
                            // Any exception during the copy, such as a locked or missing target
                            // folder, is logged with the file name and target folder, and the loop
                            // continues with the next reader.
                            try
                            {
                                if (File.Exists(Path.Combine(tempDir, bmpFileName)))
                                {
                                    Directory.CreateDirectory(resultsDir);
                                    // The form may supply a name for each meter and test. A null
                                    // or empty name falls back to the plain temp name. When it
                                    // does return a name, TestStartImgName is called twice.
                                    var newFileName = string.IsNullOrEmpty(
                                        (hwmsf as IDataEntryForCamera).TestStartImgName(wmNr, testName))
                                            ? bmpFileName
                                            : (hwmsf as IDataEntryForCamera).TestStartImgName(wmNr, testName);
                                    File.Copy(Path.Combine(tempDir, bmpFileName),
                                              Path.Combine(resultsDir, newFileName),
                                              true);
                                }
                            }
                            catch (Exception ex)
                            {
                                log.ErrorFormat("Failed to copy image {0} to {1}: {2}", bmpFileName, resultsDir,
                                                ex.Message);
                            }
                        }
                    }
                }
            }
            else
            {
                for (var wmNr = 0; wmNr < ProcessData.sensPath.RegisterReaders.Length; wmNr++)
                {
                    if (ProcessData.sensPath.RegisterReaders[wmNr] is IRegReaderStillCamera)
                    { // Save the images under this directory
                        string tempDir =
                            Path.Combine(
                                @"C:\Melsavia\Images\Temp", ProcessData.BatchRslts.Batch.BatchNr.ToString(),
                                (wmNr + 1).ToString());
                        Directory.CreateDirectory(tempDir);
                        // The simulated image is read from a fixed sample folder under the same
                        // name as the start image, so a matching sample file must exist. File.Copy
                        // throws if it does not, and that exception is not caught here.
                        imgs[wmNr] = Path.Combine(tempDir, bmpFileName);
                        // In simulated meter mode, sample images stand in for camera grabs so the
                        // second pass has pictures.
                        File.Copy(string.Format(@"C:\MELSAVIA\SampleImages\{0}", bmpFileName), imgs[wmNr], true);
                    }
                }
            }
            // This assignment runs for both branches. In the camera branch the same array was
            // already stored above.
            intermediateData.StartImages = imgs;
            if (hwmsf is IDataEntryForCamera && (hwmsf as IDataEntryForCamera).SaveImages)
            {
                for (var wmNr = 0; wmNr < ProcessData.sensPath.RegisterReaders.Length; wmNr++)
                {
                    if (ProcessData.sensPath.RegisterReaders[wmNr] is IRegReaderStillCamera)
                    {
                        string tempDir =
                        Path.Combine(
                            @"C:\Melsavia\Images\Temp", ProcessData.BatchRslts.Batch.BatchNr.ToString(),
                            (wmNr + 1).ToString());
                        string resultsDir =
                        Path.Combine(
                            @"C:\Melsavia\Images", ProcessData.BatchRslts.Batch.BatchNr.ToString(),
                            (wmNr + 1).ToString());
                        try
                        {
                            if (File.Exists(Path.Combine(tempDir, bmpFileName)))
                            {
                                Directory.CreateDirectory(resultsDir);
                                File.Copy(Path.Combine(tempDir, bmpFileName),
                                          Path.Combine(resultsDir, bmpFileName),
                                          true);
                            }
                        }
                        catch (Exception ex)
                        {
                            log.ErrorFormat("Failed to copy image {0} to {1}: {2}", bmpFileName, resultsDir, ex.Message);
                        }
                    }
                }
            }
            if (ProcessData.heatMetersPath == null)
                LogProcessDataHeader(processDataLogger, "Measurement");
            else LogProcessDataHeaderHeatMeters(processDataLogger, "Measurement");
            Bridge.OnActivity(this, Resources.Strings.Test_in_progress);
            // The board's start/stop test counts the reference pulses of the volume and times them;
            // it reports TestInProgress and, as the test-end query, TestCompleted.
            IOperation startStopTestOp = cb.StandingStartStopTestOp(test, pulsesToWait, false);
            // The same startStopTestOp instance is added to this state and to the next one, so the
            // pulse counting started here keeps running while the start valve opens.
            State starttestState = State.Create(
                string.Format("{0}({1}) : Starting the test", test.Method, test.Name))
                .AddOperation(checkUiOp)
                .AddOperations(readDataOps)
                .AddOperation(startStopTestOp);
            starttestState.EnterState();
            do
            {
                // Timing does not begin until the board reports TestInProgress. Error events and
                // stop requests leave before that.
                events = StateMachine.WaitRunDevsRunOps(false);
                if (events.Contains(Event.Error))
                {
                    eventToReturn = Event.Error;
                    goto ret;
                }
                if (TestAndLogUiCmdStop(test, events))
                {
                    eventToReturn = Event.UiCmdStop;
                    goto ret;
                }
            } while (!events.Contains(Event.TestInProgress));
            // StartTime is taken once the board reports TestInProgress, before the valve opens.
            // The valve switch time is recorded separately in tDivOpen.
            ProcessData.StartTime = StateMachine.Time;
            State setStartValve1 = State.Create(
                string.Format("{0}({1}) : Closing the start/stop valve at the end of the fixed start test", test.Method, test.Name))
                .AddOperation(checkUiOp)
                .AddOperations(readDataOps)
                .AddOperation(cb.OpenStartValveOp())
                .AddOperation(startStopTestOp);
            // The state text says closing, but this opens the start valve to begin collection.
            setStartValve1.EnterState();
            // The loop waits only for ValvesSet. The switch time read below is the value the board
            // measured during this opening.
            do
            {
                events = StateMachine.WaitRunDevsRunOps(false);
                if (events.Contains(Event.Error))
                {
                    eventToReturn = Event.Error;
                    goto ret;
                }
            } while (!events.Contains(Event.ValvesSet));
            // The board reports the switch time in ms, and it is stored in seconds for the
            // diverter correction.
            tDivOpen = 0.001f*cb.ValveOpenCloseTime;
            log.WarnFormat("Start valve switch time on test start = {0} ms", cb.ValveOpenCloseTime);
            // When the board offers no separate end query operation, the start/stop operation is
            // used in its place.
            queryEnd1 = cb.QueryMeasurementEndOp() ?? startStopTestOp;
            // Statistics sampling interval is a tenth of the test time, with a minimum of 5.
            ProcessData.StartNewStatistics(ProcessData.outPath.FlowMeter, 
                ProcessData.BatchRslts.Batch.BatchNr, test, repetitionNr, Math.Max((int)(test.TestTime / 10), 5));
            // Flow and pulsing during the test
            int tEnd = StateMachine.Time + (int)test.TestTime;
            // Reading continues until the board's reference pulse count reaches pulsesToWait or
            // the board reports TestCompleted. tEnd only drives the remaining-time display and
            // never ends the loop. The statistics interval set above is, for example, 30 for
            // TestTime 300, and 5 for TestTime 30, because 3 is below the minimum.
            do
            {
                // ReadRegistersTempPressAmbient returns one event per pass. Only TestCompleted,
                // UiCmdStop and Error change the flow, and any other event continues the loop.
                Event readEvent = ReadRegistersTempPressAmbient(null, true);
                switch (readEvent)
                {
                    case Event.TestCompleted:
                        // TestCompleted jumps past the pulse check but still goes to the normal
                        // shutdown and evaluation at ret2, not to the abort path.
                        goto ret2;
                    case Event.UiCmdStop:
                        eventToReturn = Event.UiCmdStop;
                        goto ret;
                    case Event.Error:
                        eventToReturn = Event.Error;
                        goto ret;
                }
                // Remaining time is clamped at 0 once tEnd has passed. For example, 125 remaining
                // shows 2 min 5 sec, while 45 remaining shows 45 s.
                int timeRemainin = Math.Max(tEnd - StateMachine.Time, 0);
                if (timeRemainin > 60)
                    Bridge.OnActivity(this, string.Format("{0} ... {1} {2} {3} {4}",
                        Resources.Strings.Test_in_progress, timeRemainin / 60, "min", timeRemainin % 60,
                        Resources.Strings.sec));
                else
                    Bridge.OnActivity(this, string.Format("{0} ... {1} s",
                        Resources.Strings.Test_in_progress, timeRemainin));
                // The reference frequency and flow are refreshed on each pass before
                // UpdateAllStatistics, so RefFlowStat, which later gives FlowMean, FlowStart,
                // FlowEnd, FlowMin and FlowMax, is built from these readings.
                ProcessData.RefFrequency.Val = cb.RefFrequency;
                ProcessData.RefFlow.Val = ProcessData.outPath.FlowMeter.ReadFlow();
                ProcessData.UpdateAllStatistics();
                if (heatMetersTestParams != null)
                {
                    // The first pass only stamps the time. Energy is accumulated from the second
                    // sample on.
                    if (ProcessData.lastEnergyUpdateTime == 0)
                        ProcessData.lastEnergyUpdateTime = StateMachine.Time;
                    else
                    {
                        // The same pair averages as in the stability check are used here. Equal
                        // warm and cold averages add zero energy for that sample, whatever volume
                        // has passed.
                        double avgTw = (ProcessData.TempRefHi1.Val + ProcessData.TempRefHi2.Val) / 2;
                        double avgTc = (ProcessData.TempRefLo1.Val + ProcessData.TempRefLo2.Val) / 2;
                        // The pulse delta times litres per pulse gives the volume for this sample.
                        // For example, 50 pulses at 0.01 L give 0.5 L.
                        var volume = ProcessData.outPath.FlowMeter.LtrPerPulse*
                                     ProcessData.RefPulsesDelta;
                        // Energy is volume times the temperature difference times the heat
                        // coefficient. The factor 0.001 scales the result.
                        var energy = 0.001*volume*(avgTw - avgTc)*
                                     Common.Formulas.HeatCoefficientWater(16, avgTw, avgTc,
                                                                          heatMetersTestParams.FlowMeasuredAtHiTempPipe);
                        // For example, 0.5 L with a warm average of 60 and a cold average of 40
                        // gives 0.001*0.5*20 = 0.01 times the heat coefficient. Energy and
                        // VolumeForEnergy are updated with each sample's values.
                        ProcessData.Energy.Update(energy);
                        ProcessData.VolumeForEnergy.Update(volume);
                        ProcessData.lastEnergyUpdateTime = StateMachine.Time;
                    }
                }
                Bridge.OnTestProgress(this, new TestProgressEventArgs(test, repetitionNr,
                                                                      Common.Progress.FlowStabilisation));
            } while (cb.RefPulses < pulsesToWait);
// Reached both when the pulse target is met and when the board reports TestCompleted. Statistics
// stop and EndTime is taken at once, before the start valve closes, so the valve closing time is
// not part of the test time.
ret2:
            // End of observing volume
            ProcessData.StopRecordingStatistics();
            ProcessData.EndTime = StateMachine.Time;
            // Closing the start valve ends collection. The loop ends once no event reports
            // ValvesBusy, and the switch time is then read for the end correction.
            State setStartValve2 = State.Create(
                string.Format("{0}({1}) : Closing the start/stop valve at the end of the fixed start test", test.Method, test.Name))
                .AddOperation(checkUiOp)
                .AddOperations(readDataOps)
                .AddOperation(cb.CloseStartValveOp());
            setStartValve2.EnterState();
            do
            {
                events = StateMachine.WaitRunDevsRunOps(false);
                if (events.Contains(Event.Error))
                {
                    eventToReturn = Event.Error;
                    goto ret;
                }
            } while (events.Contains(Event.ValvesBusy));
            // The closing switch time is converted from ms to seconds, like tDivOpen. For example,
            // 120 ms gives 0.12.
            tDivClose = 0.001f*cb.ValveOpenCloseTime;
            log.WarnFormat("Start valve switch time on test end = {0} ms", cb.ValveOpenCloseTime);
            if (ProcessData.heatMetersPath == null)
                LogProcessDataHeader(processDataLogger, "End mass");
            else LogProcessDataHeaderHeatMeters(processDataLogger, "End mass");
            Bridge.OnActivity(this, Resources.Strings.Measuring_the_weight);
            // The end weighing uses TimeStop2Mass in place of TimeFlow2Mass, with the same mass
            // method, repeats and spread as the start weighing.
            State massMeasState2 = State.Create(
                string.Format("{0}({1}) : Measuring the end mass", test.Method, test.Name))
                .AddOperation(checkUiOp)
                .AddOperations(readDataOps)
                .AddOperation(scale.ReadStableMassOp(
                    ref ProcessData.EndMass, test.TimeStop2Mass, test.MassMethod, test.MassRepeats, test.MassSpread))
                .AddOperation(processDataLoggingOp);
            massMeasState2.EnterState();
            do
            {
                events = StateMachine.WaitRunDevsRunOps(false);
                if (events.Contains(Event.Error))
                {
                    eventToReturn = Event.Error;
                    goto ret;
                }
                if (TestAndLogUiCmdStop(test, events))
                {
                    eventToReturn = Event.UiCmdStop;
                    goto ret;
                }
                if (events.Contains(Event.ScaleTimeout))
                {
                    Bridge.OnError(this, Resources.Strings.Mass_measurement_timeout);
                    eventToReturn = Event.RecoverableError;
                    goto ret;
                }
            } while (!events.Contains(Event.ScaleDone) && !events.Contains(Event.Next));
            // tTestEnd is taken after the end mass is stable, so the evaporation interval spans
            // both weighings and the whole collection.
            tTestEnd = StateMachine.Time;
            ProcessData.TestEndTime = DateTime.Now;
            // Draining after the test is optional. When requested, the drain valve is opened and
            // the loop waits until no valve is busy.
            if (test.DoDrainingAfter)
            {
                State openDrainValve = State.Create(
                    string.Format("{0}({1}) : Open the drain valve", test.Method, test.Name))
                    .AddOperation(checkUiOp)
                    .AddOperation(StateMachine.ControlBoardMain.SetValvesOp(scale.DrainValve, null))
                    .AddOperations(readDataOps);
                openDrainValve.EnterState();
                do
                {
                    events = StateMachine.WaitRunDevsRunOps(false);
                    if (events.Contains(Event.Error))
                    {
                        eventToReturn = Event.Error;
                        goto ret;
                    }
                } while (events.Contains(Event.ValvesBusy));
            }
            // Everything is stopped before evaluation so no flow continues while images and
            // results are handled.
            cb.StopAll(false);
            // The raw masses are stored in the result as they were read, while these corrected
            // values, produced by the scale's correction list, are the ones used to compute the
            // reference volume.
            var massStart = Config.Entities.MeasurementCorrection.CorrectedValue(ProcessData.StartMass.Val, scale.Corrections);
            var massEnd = Config.Entities.MeasurementCorrection.CorrectedValue(ProcessData.EndMass.Val, scale.Corrections);
            var waterDensity = ProcessData.WaterDensityFromStats();
            var buoyancy = Common.Formulas.Buoyancy();
            // For example, 400 time units between the stable weighings at a rate of 0.00002 per
            // unit give 0.008 of evaporated mass, which is added to the net gain.
            var massOfEvapWater = (tTestEnd - tTestBegin)*ProcessData.outPath.Scale.EvaporationRate(ProcessData.TempDivStat.Average);
            // Reference volume in litres from the net mass gain plus the water estimated to have
            // evaporated during the run, corrected for buoyancy and divided by density. For
            // example a 100 kg gain, 0.01 kg evaporated, buoyancy 1.001 and density 998 kg/m3
            // gives about 1000*1.001*100.01/998 = 100.31 L.
            var standardVolume = 1000 * buoyancy * (massEnd - massStart + massOfEvapWater) / waterDensity;
            // In simulated mode the reference equals the nominal volume, so simulated meters show
            // the expected error.
            if (debugLevel == Common.DebugMode.SimulatedWaterMeters)
                standardVolume = test.Volume; // To simulate correct error
            // Take pictures of read heads and water meter WMs for checking counter's state visually later
            bmpFileName = string.Format("{0}-end.bmp", test.Name);
            // The end images use a separate array with the same one-slot-per-reader layout as the
            // start images, under an end image name in the same temp folders.
            var endImgs = new string[ProcessData.sensPath.RegisterReaders.Length];
            if (debugLevel != Common.DebugMode.SimulatedWaterMeters)
            {
                State grabImgState2 = State.Create(
                    string.Format("{0}({1}) : Grabbing images", test.Method, test.Name))
                    .AddOperation(checkUiOp)
                    .AddOperations(readDataOps);
                for (var wmNr = 0; wmNr < ProcessData.sensPath.RegisterReaders.Length; wmNr++)
                {
                    var regReaderAsStillCamera = ProcessData.sensPath.RegisterReaders[wmNr] as IRegReaderStillCamera;
                    if (regReaderAsStillCamera != null)
                    {
                        // Save the images under this directory
                        string tempDir =
                            Path.Combine(
                                @"C:\Melsavia\Images\Temp", ProcessData.BatchRslts.Batch.BatchNr.ToString(),
                                (wmNr + 1).ToString());
                        Directory.CreateDirectory(tempDir);
                        endImgs[wmNr] = Path.Combine(tempDir, bmpFileName);
                        grabImgState2.AddOperation(regReaderAsStillCamera.GrabImageOp(endImgs[wmNr]));
                    }
                }
                // As with the start images, all end grabs run in one state until no event reports
                // CameraBusy.
                grabImgState2.EnterState();
                do
                {
                    events = StateMachine.WaitRunDevsRunOps(false);
                    Bridge.OnTestProgress(this, new TestProgressEventArgs(test, repetitionNr,
                                                                          Common.Progress.FlowStabilisation));
                    if (events.Contains(Event.Error))
                    {
                        eventToReturn = Event.Error;
                        goto ret;
                    }
                    if (TestAndLogUiCmdStop(test, events))
                    {
                        eventToReturn = Event.UiCmdStop;
                        goto ret;
                    }
                } while (events.Contains(Event.CameraBusy));
            }
            else
            {
                for (var wmNr = 0; wmNr < ProcessData.sensPath.RegisterReaders.Length; wmNr++)
                {
                    if (ProcessData.sensPath.RegisterReaders[wmNr] is IRegReaderStillCamera)
                    { // Save the images under this directory
                        string tempDir =
                            Path.Combine(
                                @"C:\Melsavia\Images\Temp", ProcessData.BatchRslts.Batch.BatchNr.ToString(),
                                (wmNr + 1).ToString());
                        Directory.CreateDirectory(tempDir);
                        endImgs[wmNr] = Path.Combine(tempDir, bmpFileName);
                        // In simulated mode, the end sample image must exist under the end image
                        // name in the sample folder.
                        File.Copy(string.Format(@"C:\MELSAVIA\SampleImages\{0}", bmpFileName), endImgs[wmNr], true);
                    }
                }
            }
            // EndImages is set only here, after both grab branches. A run that leaves through ret
            // before this point does not set it.
            intermediateData.EndImages = endImgs;
            if (hwmsf is IDataEntryForCamera && (hwmsf as IDataEntryForCamera).SaveImages)
            {
                for (var wmNr = 0; wmNr < ProcessData.sensPath.RegisterReaders.Length; wmNr++)
                {
                    if (ProcessData.sensPath.RegisterReaders[wmNr] is IRegReaderStillCamera)
                    {
                        string tempDir =
                        Path.Combine(
                            @"C:\Melsavia\Images\Temp", ProcessData.BatchRslts.Batch.BatchNr.ToString(),
                            (wmNr + 1).ToString());
                        string resultsDir =
                        Path.Combine(
                            @"C:\Melsavia\Images", ProcessData.BatchRslts.Batch.BatchNr.ToString(),
                            (wmNr + 1).ToString());
                        try
                        {
                            if (File.Exists(Path.Combine(tempDir, bmpFileName)))
                            {
                                Directory.CreateDirectory(resultsDir);
                                // The form's end image name follows the same fallback as the start
                                // name: a null or empty name keeps the plain temp name.
                                var newFileName = string.IsNullOrEmpty(
                                    (hwmsf as IDataEntryForCamera).TestEndImgName(wmNr, testName))
                                        ? bmpFileName
                                        : (hwmsf as IDataEntryForCamera).TestEndImgName(wmNr, testName);
                                File.Copy(Path.Combine(tempDir, bmpFileName),
                                          Path.Combine(resultsDir, newFileName),
                                          true);
                            }
                        }
                        catch (Exception ex)
                        {
                            log.ErrorFormat("Failed to copy image {0} to {1}: {2}", bmpFileName, resultsDir,
                                            ex.Message);
                        }
                    }
                }
            }
            Bridge.OnActivity(this, Resources.Strings.Test_completed);
            // Stopping at the begin form skips storing results and exits through ret as a stop.
            if (UIFlowControl.Stop == WaitBeginFormClosed())
            {
                eventToReturn = Event.UiCmdStop;
                goto ret;
            }
            // store the results for later publishing
            var testRslt = ProcessData.BatchRslts.GetTestRslt(testName, test.Part);
            bool testAborted = false;
            // If no result record exists for this name and part, nothing is stored, but the pass
            // still returns MakeSecondPass. Execute2ndPass then finds no record and skips
            // evaluation.
            if (testRslt != null)
            {
                Results.Utils.GetCounterStates(testRslt, Program.LocalSettings.Counters);
                UpdateTempPressDensAmb(testRslt);
                // MethodClass is the class name of the component registered under the test's
                // method name.
                testRslt.MethodClass = MelsaviaComponents.FindComponent(test.Method).ClassName;
                testRslt.StartTime = ProcessData.TestStartTime;
                testRslt.EndTime = ProcessData.TestEndTime;
                testRslt.FlowSetTime = timeFlowSetup;
                // TestTime is clamped to at least 1 because it is the divisor in massFlowMaster
                // and Flow below.
                testRslt.TestTime = Math.Max(1, ProcessData.EndTime - ProcessData.StartTime); // Protection of later division by zero
                // This is the same interval used for the evaporated mass, so the stored time and
                // the evaporation correction agree.
                testRslt.TimeBtwnMassMsrmnts = tTestEnd - tTestBegin;
                // The board's reference pulse count is read after the start valve has closed.
                testRslt.PulsesMaster = Convert.ToDouble(cb.RefPulses);
                testRslt.MassStartRaw = ProcessData.StartMass.Val;
                testRslt.MassEndRaw = ProcessData.EndMass.Val;
                testRslt.ConstMasterRaw = ProcessData.outPath.FlowMeter.LtrPerPulse;
                // For example, 0.01 L per pulse times 10000 pulses gives a master volume of 100 L.
                testRslt.VolumeMaster = testRslt.ConstMasterRaw*testRslt.PulsesMaster;
                // The factor 3.6 turns litres per time unit into m3/h if time is in seconds. For
                // example 100 L over 360 s gives 1.0.
                double massFlowMaster = 3.6*testRslt.VolumeMaster/testRslt.TestTime;
                testRslt.MassStart = massStart;
                testRslt.MassEnd = massEnd;
                testRslt.MassOfEvapWater = massOfEvapWater;
                // The corrected constant comes from the flow meter at the measured flow and the
                // downstream mean temperature. It is used in place of the rescaled constant when
                // VolumeMaster is 0.
                testRslt.ConstMasterCorr =
                    ProcessData.outPath.FlowMeter.LtrPerPulseCorrected(massFlowMaster, testRslt.TempDownMean);
                // VolumeCTV holds the gravimetric reference volume, or test.Volume in simulated
                // mode. The second pass compares every meter's volume against this value.
                testRslt.VolumeCTV = standardVolume;
                // For example, 100.31 L over 360 time units gives about 1.003 in the same units as
                // massFlowMaster.
                testRslt.Flow = 3.6d*testRslt.VolumeCTV/testRslt.TestTime;
                // The master error compares the reference meter's pulse volume against the
                // gravimetric volume, with the master volume as the first argument.
                testRslt.ErrorMaster = Common.Formulas.ErrorFromVolumes(testRslt.VolumeMaster, testRslt.VolumeCTV);
                // The master constant is rescaled so that master pulses reproduce the gravimetric
                // volume. For example 0.01 L/pulse with 100.31 L reference and 100 L master gives
                // 0.010031. With no master volume the corrected constant is used, which avoids
                // dividing by zero.
                testRslt.ConstMaster = testRslt.VolumeMaster ==
                                       0 ? testRslt.ConstMasterCorr : testRslt.ConstMasterRaw*testRslt.VolumeCTV/
                                                                      testRslt.VolumeMaster;
                // Correction with the new const
                testRslt.FlowMean = Convert.ToSingle(testRslt.ConstMaster*ProcessData.RefFlowStat.Average/
                                                     testRslt.ConstMasterRaw);
                // Each flow figure is rescaled by ConstMaster/ConstMasterRaw. For example,
                // 0.010031/0.01 = 1.0031 turns a recorded 1.000 into 1.0031.
                testRslt.FlowStart = Convert.ToSingle(testRslt.ConstMaster*ProcessData.RefFlowStat.First/
                                                      testRslt.ConstMasterRaw);
                testRslt.FlowEnd = Convert.ToSingle(testRslt.ConstMaster*ProcessData.RefFlowStat.Last/
                                                    testRslt.ConstMasterRaw);
                testRslt.FlowMin = Convert.ToSingle(testRslt.ConstMaster*ProcessData.RefFlowStat.Min/
                                                    testRslt.ConstMasterRaw);
                testRslt.FlowMax = Convert.ToSingle(testRslt.ConstMaster*ProcessData.RefFlowStat.Max/
                                                    testRslt.ConstMasterRaw);
                // Both diverter times were measured by the time this point is reached, so the 1 ms
                // defaults never reach a stored result.
                testRslt.DiverterStart = tDivOpen;
                testRslt.DiverterEnd = tDivClose;
                // infoFlags stays 0 when there is no error flag computer, so InfoFlags is then 0
                // along with ErrorFlags.
                long infoFlags = 0;
                // Without an error flag computer, flags are 0, which counts as no error in the
                // second-pass pass/fail decision.
                testRslt.ErrorFlags = ProcessData.ErrorFlagsComp != null
                                          ?
                                              ProcessData.ErrorFlagsComp.GetErrorFlags(testRslt, false, true,
                                                                                       tDivOpen, tDivClose,
                                                                                       out infoFlags, out testAborted)
                                          :
                                              0;
                testRslt.InfoFlags = infoFlags;
                // The components entry records the bench and the devices used. Without bench info,
                // it falls back to id 1 and a generic bench name, and any absent device gets an
                // empty name.
                testRslt.Components =
                    Results.Entities.Components.UpdateList(
                        ProcessData.BatchRslts.ComponentsList,
                        new Results.Entities.Components(
                            ProcessData.BenchInfo != null ? ProcessData.BenchInfo.TestBenchId : 1,
                            ProcessData.BenchInfo != null ? ProcessData.BenchInfo.TestBenchName : "testbench",
                            ProcessData.inPath.Pump != null ? ProcessData.inPath.Pump.Name : string.Empty,
                            ProcessData.outPath.FlowMeter != null
                                ? ProcessData.outPath.FlowMeter.Name
                                : string.Empty,
                            scale != null ? scale.Name : string.Empty,
                            ProcessData.outPath.RegValve != null
                                ? ProcessData.outPath.RegValve.Name
                                : string.Empty,
                            ProcessData.outPath.Diverter != null
                                ? ProcessData.outPath.Diverter.Name
                                : string.Empty));
                // TestDone stays false until the second pass has evaluated the meters.
                testRslt.TestDone = false;
            }
            // The first pass always ends with MakeSecondPass on success. Meter errors are computed
            // only after the operator has entered dial states in Execute2ndPass.
            eventToReturn = Event.MakeSecondPass;
            // TestCompleted progress is reported only on the successful path. Early exits jump
            // past it to ret.
            Bridge.OnTestProgress(this, new TestProgressEventArgs(test, repetitionNr, Common.Progress.TestCompleted));
        ret:
            ProcessData.StopRecordingStatistics();
            // The control board is stopped after the last repetition or on any failure. Between
            // successful repetitions the hardware is left running.
            if (isLastRepetition || eventToReturn == Event.UiCmdStop || eventToReturn == Event.OpArgumentError ||
                eventToReturn == Event.RecoverableError || eventToReturn == Event.ErrorFlagsStop ||
                eventToReturn == Event.Error || eventToReturn == Event.ConfigurationError)
                cb.StopAll(false);
            // On success the returned event is MakeSecondPass. Otherwise it is the event set just
            // before the jump to ret.
            return new List<Event> { eventToReturn };
        }

        /// <summary>
        /// Runs the second pass. The operator enters start and end dial states on the image form,
        /// then each meter's volume and error are computed against the gravimetric reference.
        /// </summary>
        public IList<Event> Execute2ndPass(Config.Entities.Test test, int repetNr, IntermediateData data)
        {
        #region "results"
            IList<Event> events;
            // The record is found by the name and part saved in the first pass. That name already
            // includes the repetition number.
            var testRslt = ProcessData.BatchRslts.GetTestRslt(data.TestName, data.TestPart);
            var iHwmsf = MelsaviaComponents.FindComponent(
                StateMachine.Procedure.DataEntry) as IHasWMStatesForm;
            // Evaluation needs both a result record and a data entry form that implements
            // IDataEntryForCamera. Without either, only the no-op state runs and Done is returned.
            var ida = iHwmsf as IDataEntryForCamera;
            if (testRslt != null && ida != null)
            {
                // The form receives the first-pass image arrays, which hold null entries for
                // readers that are not still cameras.
                ida.StartImages = data.StartImages;
                ida.EndImages = data.EndImages;
                Bridge.OnActivity(this, Resources.Strings.Enter_water_meter_data);
                // The form gets the reference volume and the error band narrowed by the
                // uncertainty on both sides. For example, limits of -2 to 2 with uncertainty 0.3
                // give -1.7 to 1.7.
                State dataForPulseRsltsState = State.Create(
                    string.Format("{0}({1}) : Entering water meter states", test.Method, test.Name))
                    .AddOperation(
                        ida.ShowDeferredTestEvalFormOp(ProcessData.sensPath.RegisterReaders, testRslt.VolumeCTV,
                            test.ErrLimLo + test.Uncertainty, test.ErrLimHi - test.Uncertainty)
                    );
                dataForPulseRsltsState.EnterState();
                // Polling continues until the modeless form is no longer reported open. There is
                // no stop or error exit in this loop.
                do
                {
                    events = StateMachine.WaitRunDevsRunOps(false);
                } while (events.Contains(Event.ModelessFormIsOpen));
                // The loop runs up to Data.WMsCount and uses the same index into RegisterReaders.
                // Only readers of the Roi type receive dial states.
                for (var wmNr = 0; wmNr < Data.WMsCount; wmNr++)
                {
                    var regReader =
                        ProcessData.sensPath.RegisterReaders[wmNr] as MELSAVIA.Rig.Network.Camera.RoiForFixedStart.Roi;
                    if (regReader != null)
                    {
                        // The states entered on the form are stored on the reader, and the result
                        // loops below read BeginWMState and EndWMState from there.
                        regReader.BeginWMState = iHwmsf.WMStartState(wmNr);
                        regReader.EndWMState = iHwmsf.WMEndState(wmNr);
                    }
                }
                // The compound flag saved in the first pass chooses between per-sub-meter
                // evaluation and one reader per meter position.
                if (data.Compound)
                {
                    for (var wm = 0; wm < ProcessData.BatchRslts.WMPositionsCount; wm++)
                    {
                        // Only positions whose part number suits the test are evaluated. PartNr is
                        // given the 1-based position and the batch's compound setting.
                        if (test.IsPartCompatible(Utils.PartNr(wm + 1, ProcessData.BatchRslts.Batch.Compound)))
                        {
                            var testX1 = ProcessData.BatchRslts.GetMeterTestRslt(
                                data.TestName, wm, Common.CompoundMeterId.X1);
                            var testX2 = ProcessData.BatchRslts.GetMeterTestRslt(
                                data.TestName, wm, Common.CompoundMeterId.X2);
                            // x = 0 selects the X1 record and reader 2*wm, and x = 1 selects the
                            // X2 record and reader 2*wm + 1.
                            for (var x = 0; x <= 1; x++)
                            {
                                var testRx = x == 0 ? testX1 : testX2;
                                // Compound positions use two consecutive readers per meter, 2*wm
                                // for X1 and 2*wm+1 for X2.
                                var regRdr = ProcessData.sensPath.RegisterReaders[2 * wm + x];
                                // If a sub-meter record or its reader is null, that sub-meter is
                                // left untouched.
                                if (testRx != null && regRdr != null)
                                {
                                    testRx.RegReaderType = (int)regRdr.RegisterReaderType;
                                    testRx.PulsesPerLiter = regRdr.PulsesPerLtr;
                                    testRx.VolumeStart = regRdr.BeginWMState;
                                    testRx.VolumeEnd = regRdr.EndWMState;
                                    // Abs makes the volume independent of the direction in which
                                    // the dial was read.
                                    testRx.VolumeMeter =
                                        Math.Abs(testRx.VolumeEnd - testRx.VolumeStart);
                                    testRx.VolumeRef = testRslt.VolumeCTV;
                                    // PulsesMeter is derived from the read volume. For example,
                                    // 100 L at 10 pulses per litre gives 1000.
                                    testRx.PulsesMeter = testRx.VolumeMeter*regRdr.PulsesPerLtr;
                                    testRx.PulsesMaster = testRslt.PulsesMaster;
                                    testRx.TestTime = testRslt.TestTime;
                                    // Each sub-meter's error is also stored, though its Passed
                                    // flag is set from the combined result below.
                                    testRx.Error = Common.Formulas.ErrorFromVolumes(testRx.VolumeMeter, testRx.VolumeRef);
                                }
                            }
                            var testXX = ProcessData.BatchRslts.GetMeterTestRslt(
                                data.TestName, wm, Common.CompoundMeterId.XX);
                            // The combined record is evaluated only when all three records exist.
                            // Otherwise X1 and X2 keep their volumes and errors, but Passed and
                            // TestDone are not set for them here.
                            if (testXX != null && testX1 != null && testX2 != null)
                            {
                                testXX.VolumeRef = testRslt.VolumeCTV;
                                // The combined compound result sums both sub-meter volumes and
                                // drives the pass/fail of all three records.
                                testXX.VolumeMeter = testX1.VolumeMeter + testX2.VolumeMeter;
                                testXX.PulsesMaster = testRslt.PulsesMaster;
                                testXX.TestTime = testRslt.TestTime;
                                testXX.Error = Common.Formulas.ErrorFromVolumes(testXX.VolumeMeter, testXX.VolumeRef);
                                // A meter passes when its error lies within the limits narrowed by
                                // the uncertainty and the run had no error flags.
                                testXX.Passed = testXX.Error >= test.GetErrLimLo(testRslt.VolumeCTV, testRslt.TestTime) +
                                                                test.Uncertainty && testXX.Error <=
                                                                test.GetErrLimHi(testRslt.VolumeCTV,
                                                                                 testRslt.TestTime) -
                                                                test.Uncertainty && testRslt.ErrorFlags == 0;
                                // Both sub-meters take the combined verdict, whatever their own
                                // errors are.
                                testX1.Passed = testX2.Passed = testXX.Passed;
                                testX1.TestDone = testX2.TestDone = testXX.TestDone = true;
                            }
                        }
                    }
                    // The test record is marked done after the position loop, even if some meter
                    // records were absent.
                    testRslt.TestDone = true;
                }
                else
                {
                    for (var wm = 0; wm < ProcessData.BatchRslts.WMPositionsCount; wm++)
                    {
                        if (test.IsPartCompatible(Utils.PartNr(wm + 1, ProcessData.BatchRslts.Batch.Compound)))
                        {
                            // Non-compound meter records use the NA meter id.
                            var testX0 = ProcessData.BatchRslts.GetMeterTestRslt(
                                data.TestName, wm, Common.CompoundMeterId.NA);
                            // Non-compound positions use one reader per meter position.
                            var regRdr = ProcessData.sensPath.RegisterReaders[wm];
                            if (testX0 != null && regRdr != null)
                            {
                                testX0.RegReaderType = (int)regRdr.RegisterReaderType;
                                testX0.PulsesPerLiter = regRdr.PulsesPerLtr;
                                testX0.VolumeStart = regRdr.BeginWMState;
                                testX0.VolumeEnd = regRdr.EndWMState;
                                // For example, a start reading of 1234.5 and an end reading of
                                // 1334.8 give 100.3 L. Against a reference of 100.31 L the error
                                // is close to zero.
                                testX0.VolumeMeter = Math.Abs(testX0.VolumeEnd - testX0.VolumeStart);
                                testX0.VolumeRef = testRslt.VolumeCTV;
                                testX0.PulsesMeter = testX0.VolumeMeter * regRdr.PulsesPerLtr;
                                testX0.PulsesMaster = testRslt.PulsesMaster;
                                testX0.TestTime = testRslt.TestTime;
                                testX0.Error = Common.Formulas.ErrorFromVolumes(testX0.VolumeMeter, testX0.VolumeRef);
                                // For example, with limits of -2 to 2 and uncertainty 0.3, an
                                // error of 1.8 fails and 1.6 passes, provided the first pass left
                                // ErrorFlags at 0.
                                testX0.Passed = testX0.Error >= test.GetErrLimLo(testRslt.VolumeCTV, testRslt.TestTime) +
                                                                test.Uncertainty && testX0.Error <=
                                                                test.GetErrLimHi(testRslt.VolumeCTV,
                                                                    testRslt.TestTime) -
                                                                test.Uncertainty && testRslt.ErrorFlags == 0;
                                testX0.TestDone = true;
                            }
                        }
                    }
                    // As in the compound branch, the test record is marked done once all
                    // compatible positions have been visited.
                    testRslt.TestDone = true;
                }
                // Meter-level flags are recomputed over every enabled meter's results, including
                // results from other tests.
                if (ProcessData.ErrorFlagsComp != null && ProcessData.BatchRslts.Batch != null && ProcessData.BatchRslts.Batch.WaterMeters != null)
                    for (var wm = 0; wm < ProcessData.BatchRslts.WMPositionsCount; wm++)
                        if (ProcessData.BatchRslts.Batch.WaterMeters[wm] != null && !ProcessData.BatchRslts.Batch.WaterMeters[wm].Disabled)
                        {
                            long iflgs;
                            // Each enabled meter's flags come from its full list of test results
                            // and are written to the batch's water meter entry, with the info
                            // flags returned alongside.
                            ProcessData.BatchRslts.Batch.WaterMeters[wm].ErrorFlags =
                                ProcessData.ErrorFlagsComp.GetWMtrErrorFlags(
                                    ProcessData.BatchRslts.Batch.WaterMeters[wm].MeterTestRslts, out iflgs);
                            ProcessData.BatchRslts.Batch.WaterMeters[wm].InfoFlags = iflgs;
                        }
                // Listeners receive the finished record first. Then one CSV line for this test is
                // written to the allResults log.
                Bridge.OnTestCompleted(this, new TestCompletedEventArgs(data.TestName, testRslt));
                allResults.Info(TestResult2CsvLine(data.TestName, data.TestPart));
            }
        #endregion
            // A no-op state is entered and run once so the state machine ends in a defined state.
            State stop = State.Create(string.Format("{0}({1}) : No Op.", test.Method, test.Name));
            stop.EnterState();
            // The empty state is polled once, and its events are ignored.
            StateMachine.WaitRunDevsRunOps(false);
            // Done is returned whether or not evaluation took place.
            return new List<Event> { Event.Done };
        }
    }
}
