/*
 * Runs one fixed-start volumetric test in two passes and turns its readings into per-meter
 * results. Execute drives the bench through a chain of states: read process data, start the pump,
 * set and stabilise flow and temperature, and close the start valve. It then grabs start images,
 * runs the board's pulse-counted start/stop test, closes the valve and grabs end images. It stores
 * the reference volume and timing in the batch's test result and returns MakeSecondPass, handing
 * the image paths over in IntermediateData. Execute2ndPass later shows those images in the
 * data-entry form and reads the entered meter states into the register readers. From them it
 * computes each meter's volume, error and pass state. Both passes share the static ProcessData,
 * StateMachine and Bridge objects, so Execute must complete for a test before Execute2ndPass is
 * called with its IntermediateData.
 */
using System;
using System.Collections.Generic;
using Common;
using Results;
using System.IO;
using Results.Entities;
using MELSAVIA.Resources;
using MELSAVIA.UiBridge;
using MELSAVIA.Rig.ControlBoard;
using MELSAVIA.Rig.GenericDevices;
using MELSAVIA.Rig.Operations;
using MELSAVIA.Rig.Sequences;
using MELSAVIA.Rig.Network.Camera.RoiForFixedStart;
using MELSAVIA.Rig.ControlBoard.Uni;
using Config.Entities;
using MELSAVIA.Rig.TestMethods.FixedStartDeferredEval.HeatMeters;

namespace MELSAVIA.Rig.TestMethods.FixedStartDeferredEval
{
    public class FixedStartDeferredEvalSeq : SequenceBase
    {
        private static readonly log4net.ILog log = log4net.LogManager.GetLogger(typeof(FixedStartDeferredEvalSeq));

        /// <summary>
        /// Checks the device set before a test is scheduled and reports only the first problem
        /// found: an unsupported control board, then a missing flow meter, then a missing
        /// regulation valve. The message is prefixed with the test name, and it is empty when true
        /// is returned.
        /// </summary>
        public static bool CheckDeviceCaps(Test test, OutputPath devices, out string message)
        {
            if (!(StateMachine.ControlBoardMain is UniCB))
            {
                message = string.Format("{0}: {1}", test.Name, Strings.Test_bench_does_not_suport_selected_test_method);
                return false;
            }
            else if (devices.FlowMeter == null)
            {
                message = string.Format("{0}: {1}", test.Name, Strings.Missing_a_flow_meter);
                return false;
            }
            else if (devices.RegValve == null)
            {
                message = string.Format("{0}: {1}", test.Name, Strings.Missing_a_regulation_valve);
                return false;
            }
            else
            {
                message = string.Empty;
                return true;
            }
        }

        /// <summary>
        /// First pass of the test. Each step builds a State from the UI check, the shared
        /// measurement ops and the step's own operation. It then polls WaitRunDevsRunOps until the
        /// step's completion event appears. A stop or error jumps to labelEnd, which returns a
        /// single-event list: MakeSecondPass on success, or the event that ended the run.
        /// </summary>
        public IList<Event> Execute(Test test, int repetitionNr, bool isLastRepetition, bool compound, TestParams heatMetersTestParams, Common.DebugMode debugLevel, out IntermediateData intermediateData)
        {
            // Filled in before any check, so the caller gets a non-null IntermediateData even when
            // the method returns a configuration error straight away.
            intermediateData = new IntermediateData()
            {
                Compound = compound,
                TestName = Results.Utils.GetTestName(test.Name, test.Repeats, repetitionNr),
                TestPart = test.Part
            };
            // GetRange returns -1 when no range of a single-range flow meter covers
            // TempLimLo..TempLimHi, and the test is then refused before any device moves. Flow
            // meters that are not IFlowMeterSingle skip this check.
            if ((ProcessData.outPath.FlowMeter is IFlowMeterSingle) &&
                ((ProcessData.outPath.FlowMeter as IFlowMeterSingle).GetRange(test.TempLimLo, test.TempLimHi) == -1))
            {
                Bridge.OnError(this, Strings.Flow_meter_temperature_range_does_not_fit_this_test_conditions);
                return new List<Event>() { Event.ConfigurationError };
            }
            // The procedure's data-entry component must support camera images, because the second
            // pass shows the grabbed images in it. Any other component ends the run with
            // ConfigurationError.
            IHasWMStatesForm dataEntryForm = MelsaviaComponents.FindComponent(StateMachine.Procedure.DataEntry) as IHasWMStatesForm;
            if (!(dataEntryForm is IDataEntryForCamera))
            {
                Bridge.OnError(this, "Wrong DataEntry component");
                return new List<Event>() { Event.ConfigurationError };
            }
            IList<Event> res;
            IControlBoard controlBoard = StateMachine.ControlBoardMain;
            checkUiOp = new CheckUIOp(true);
            // The last argument tells the logging op whether heat-meter data are being logged. The
            // op itself is only added to the state that waits after the valve closes at the end of
            // the test.
            processDataLoggingOp = new ProcessDataLoggingOp(processDataLogger, this, heatMetersTestParams != null);

            if (controlBoard is UniCB)
            {
                // The board takes one filter value per pulse input. A pulse reader at Position p
                // writes slot p-1, so Position 3 fills index 2. Positions outside 1..8 are
                // ignored, slots with no reader stay 0, and when two readers share a position the
                // later one in the list wins.
                int[] filtersPidShortPulses = new int[8];
                if ((ProcessData.sensPath != null) && (ProcessData.sensPath.RegisterReaders != null))
                {
                    foreach (IRegReader rr in ProcessData.sensPath.RegisterReaders)
                        if ((rr is IRegReaderPulses) &&
                            ((rr as IRegReaderPulses).Position >= 1) && ((rr as IRegReaderPulses).Position <= 8))
                        {
                            filtersPidShortPulses[(rr as IRegReaderPulses).Position - 1] = (rr as IRegReaderPulses).Filter;
                        }
                }
                (controlBoard as UniCB).SetFiltersPidShortPulses(filtersPidShortPulses, ProcessData.outPath.PidCoef, test.ShortPulses);
            }

            // Built once and added to every state below, so temperatures, pressures and electric
            // readings keep updating the shared ProcessData values through the whole run. Absent
            // devices contribute no op.
            IList<IOperation> measurementOps = new List<IOperation>();
            if (ProcessData.benchPath.TempMtrUp != null)
            {
                measurementOps.Add(ProcessData.benchPath.TempMtrUp.ReadTempOp(ref ProcessData.TempUp));
            }
            if (ProcessData.benchPath.TempMtrDown != null)
            {
                measurementOps.Add(ProcessData.benchPath.TempMtrDown.ReadTempOp(ref ProcessData.TempDown));
            }
            if (ProcessData.outPath.TempMtrDiv != null)
            {
                measurementOps.Add(ProcessData.outPath.TempMtrDiv.ReadTempOp(ref ProcessData.TempDiv));
            }
            if (ProcessData.benchPath.PressMtrUp != null)
            {
                measurementOps.Add(ProcessData.benchPath.PressMtrUp.ReadPressureOp(ref ProcessData.PressUp));
            }
            if (ProcessData.benchPath.PressMtrDown != null)
            {
                measurementOps.Add(ProcessData.benchPath.PressMtrDown.ReadPressureOp(ref ProcessData.PressDown));
            }
            if (ProcessData.benchPath.PressMtrDelta != null)
            {
                measurementOps.Add(ProcessData.benchPath.PressMtrDelta.ReadPressureOp(ref ProcessData.PressDelta));
            }
            if (ProcessData.benchPath.ElectricMtrUp != null)
            {
                measurementOps.Add(ProcessData.benchPath.ElectricMtrUp.ReadAdjustableOp(ref ProcessData.ElectricUp));
            }
            if (ProcessData.benchPath.ElectricMtrDown != null)
            {
                measurementOps.Add(ProcessData.benchPath.ElectricMtrDown.ReadAdjustableOp(ref ProcessData.ElectricDown));
            }
            if (ProcessData.benchPath.ElectricMtrDelta != null)
            {
                measurementOps.Add(ProcessData.benchPath.ElectricMtrDelta.ReadAdjustableOp(ref ProcessData.ElectricDelta));
            }
            // heat meter test
            if (ProcessData.heatMetersPath != null)
            {
                // The four reference thermometers for warm and cold pipes are read only on
                // heat-meter benches. The stability check and the energy sum later average them in
                // pairs.
                measurementOps.Add(ProcessData.heatMetersPath.TMeterRefWarm1.ReadTempOp(ref ProcessData.TempRefHi1));
            }
            if (ProcessData.heatMetersPath != null)
            {
                measurementOps.Add(ProcessData.heatMetersPath.TMeterRefWarm2.ReadTempOp(ref ProcessData.TempRefHi2));
            }
            if (ProcessData.heatMetersPath != null)
            {
                measurementOps.Add(ProcessData.heatMetersPath.TMeterRefCold1.ReadTempOp(ref ProcessData.TempRefLo1));
            }
            if (ProcessData.heatMetersPath != null)
            {
                measurementOps.Add(ProcessData.heatMetersPath.TMeterRefCold2.ReadTempOp(ref ProcessData.TempRefLo2));
            }

            Event error = Event.Done;
            // Start at 0.001 and are replaced by the measured valve switch times. They are
            // converted from the board's millisecond value, so 250 becomes 0.25.
            float timeValveCloseFirst = 0.001f;
			float timeValveCloseSecond = 0.001f;
            // Number of reference pulses that make up the test volume, rounded to the nearest
            // integer. For example, a volume of 100 with 0.01 litres per pulse gives 10000.
            int finalPulses = Convert.ToInt32(test.Volume / ProcessData.outPath.FlowMeter.LtrPerPulse);
            State.Create(string.Format("{0}({1}) : Measuring process data", test.Method, test.Name))
                .AddOperation(checkUiOp)
                .AddOperations(measurementOps)
                .EnterState();
            // Keeps polling until no operation reports Busy, so the first set of process values is
            // in place before the test is announced to the UI.
            do
            {
                res = StateMachine.WaitRunDevsRunOps(false);
                if (res.Contains(Event.Error))
                {
                    error = Event.Error;
                    goto labelEnd;
                }
                if (TestAndLogUiCmdStop(test, res))
                {
                    error = Event.UiCmdStop;
                    goto labelEnd;
                }
            }
            while (res.Contains(Event.Busy));
            // Announced only after the first readings, so the UI receives the current device paths
            // and values of this repetition.
            Bridge.OnTestSelected(this, new TestSelectedEventArgs(test, repetitionNr, ProcessData.inPath, ProcessData.benchPath, ProcessData.outPath, ProcessData.sensPath, ProcessData.heatMetersPath));

            string testName = Results.Utils.GetTestName(test.Name, test.Repeats, repetitionNr);
            IOperation questionOpInterupt = null;
            // With a heat-meter prompt, the run waits for the begin form first. The prompt then
            // becomes a message box op added to each setup state until the flow and temperature
            // are set. Without a prompt, questionOpInterupt stays null and is passed as null to
            // those AddOperation calls.
            if (heatMetersTestParams != null && !String.IsNullOrEmpty(heatMetersTestParams.Prompt))
            {
                // A stop from the begin form skips the whole run as a stop.
                if (UIFlowControl.Stop == WaitBeginFormClosed())
                {
                    error = Event.UiCmdStop;
                    goto labelEnd;
                }
                questionOpInterupt = new MessageBoxOp(heatMetersTestParams.Prompt);
            }
            Bridge.OnActivity(this, Strings.Starting_the_pump);
            Bridge.OnTestProgress(this, new TestProgressEventArgs(test, repetitionNr, Progress.SETTING_FLOW));
            // Start mark for flowSetTime. The measured span covers pump start, the optional waits,
            // the valve moves and the flow regulation.
            int timeId1 = StateMachine.Time;
            // A pump with its own power input is switched on with the test's power here and again
            // before flow setting. Other pumps are only driven through their valve outputs.
            if (ProcessData.inPath.Pump is IPumpFM)
            {
                (ProcessData.inPath.Pump as IPumpFM).TurnOn(test.PumpPower);
            }
            State.Create(string.Format("{0}({1}) : Starting the pump", test.Method, test.Name))
                .AddOperation(checkUiOp)
                .AddOperations(measurementOps)
                .AddOperation(questionOpInterupt)
                .AddOperation((ProcessData.inPath.Pump != null) ? controlBoard.SetValvesOp(ProcessData.inPath.Pump, null) : null)
                .EnterState();
            // Waits only for the valve outputs to settle; a stop or error leaves the run.
            do
            {
                res = StateMachine.WaitRunDevsRunOps(false);
                Bridge.OnTestProgress(this, new TestProgressEventArgs(test, repetitionNr, Progress.SETTING_FLOW));
                if (TestAndLogUiCmdStop(test, res))
                {
                    error = Event.UiCmdStop;
                    goto labelEnd;
                }
                if (res.Contains(Event.Error))
                {
                    error = Event.Error;
                    goto labelEnd;
                }
            }
            while (res.Contains(Event.ValvesBusy));
            // Optional settle time after the pump starts. This loop ends only on TimerExpired or a
            // UI stop.
            if (test.TimePump2StartV > 0)
            {
                State.Create(string.Format("{0}({1}) : Waiting after the pump started", test.Method, test.Name))
                    .AddOperation(checkUiOp)
                    .AddOperations(measurementOps)
                    .AddOperation(new TimerOp(test.TimePump2StartV))
                    .AddOperation(questionOpInterupt)
                    .EnterState();
                do
                {
                    res = StateMachine.WaitRunDevsRunOps(false);
                    Bridge.OnTestProgress(this, new TestProgressEventArgs(test, repetitionNr, Progress.SETTING_FLOW));
                    if (TestAndLogUiCmdStop(test, res))
                    {
                        error = Event.UiCmdStop;
                        goto labelEnd;
                    }
                }
                while (!res.Contains(Event.TimerExpired));
            }
            if (ProcessData.benchPath.StopBFValve != null)
            {
                State.Create(string.Format("{0}({1}) : Opening the stop backflow valve", test.Method, test.Name))
                    .AddOperation(checkUiOp)
                    .AddOperations(measurementOps)
                    .AddOperation(StateMachine.ControlBoardMain.SetValvesOp(ProcessData.benchPath.StopBFValve, null))
                    .AddOperation(questionOpInterupt)
                    .EnterState();
                // Unlike the other valve waits, this one needs a positive ValvesSet event rather
                // than just the absence of ValvesBusy.
                do
                {
                    res = StateMachine.WaitRunDevsRunOps(false);
                    if (TestAndLogUiCmdStop(test, res))
                    {
                        error = Event.UiCmdStop;
                        goto labelEnd;
                    }
                    if (res.Contains(Event.Error))
                    {
                        error = Event.Error;
                        goto labelEnd;
                    }
                }
                while (!res.Contains(Event.ValvesSet));
            }
            if (test.TimeBeforeFlow > 0)
            {
                State.Create(string.Format("{0}({1}) : Waiting before flow setting process starts", test.Method, test.Name))
                    .AddOperation(checkUiOp)
                    .AddOperations(measurementOps)
                    .AddOperation(new TimerOp(test.TimeBeforeFlow))
                    .AddOperation(questionOpInterupt)
                    .EnterState();
                do
                {
                    res = StateMachine.WaitRunDevsRunOps(false);
                    Bridge.OnTestProgress(this, new TestProgressEventArgs(test, repetitionNr, Progress.SETTING_FLOW));
                    if (TestAndLogUiCmdStop(test, res))
                    {
                        error = Event.UiCmdStop;
                        goto labelEnd;
                    }
                }
                while (!res.Contains(Event.TimerExpired));
            }
            Bridge.OnActivity(this, Strings.Setting_the_flow);
            if (ProcessData.inPath.Pump is IPumpFM)
            {
                (ProcessData.inPath.Pump as IPumpFM).TurnOn(test.PumpPower);
            }
            // The pump valve outputs are set a second time, after the optional waits, just before
            // the start valve opens.
            State.Create(string.Format("{0}({1}) : Pump on", test.Method, test.Name))
                .AddOperation(checkUiOp)
                .AddOperations(measurementOps)
                .AddOperation(StateMachine.ControlBoardMain.SetValvesOp(ProcessData.inPath.Pump, null))
                .AddOperation(questionOpInterupt)
                .EnterState();
            do
            {
                res = StateMachine.WaitRunDevsRunOps(false);
                Bridge.OnTestProgress(this, new TestProgressEventArgs(test, repetitionNr, Progress.SETTING_FLOW));
                if (TestAndLogUiCmdStop(test, res))
                {
                    error = Event.UiCmdStop;
                    goto labelEnd;
                }
            }
            while (res.Contains(Event.ValvesBusy));
            // Opens the start/stop valve so that water flows through the line while the regulation
            // valve is adjusted.
            State.Create(string.Format("{0}({1}) : Start valve open", test.Method, test.Name))
                .AddOperation(checkUiOp)
                .AddOperations(measurementOps)
                .AddOperation(controlBoard.OpenStartValveOp())
                .AddOperation(questionOpInterupt)
                .EnterState();
            do
            {
                res = StateMachine.WaitRunDevsRunOps(false);
                Bridge.OnTestProgress(this, new TestProgressEventArgs(test, repetitionNr, Progress.SETTING_FLOW));
                if (TestAndLogUiCmdStop(test, res))
                {
                    error = Event.UiCmdStop;
                    goto labelEnd;
                }
            }
            while (res.Contains(Event.ValvesBusy));
            // Regulates towards a flow between the test's lower and upper flow, converted to cubic
            // metres per hour, using RefFlow as feedback. The loop ends on FlowReached or Next. A
            // regulation timeout reports an error and ends as RecoverableError, and an argument
            // error from the op ends as OpArgumentError.
            State.Create(string.Format("{0}({1}) : Setting the flow", test.Method, test.Name))
                .AddOperation(checkUiOp)
                .AddOperations(measurementOps)
                .AddOperation(controlBoard.SetFlowOp(test.QfromM3ph(), test.QtoM3ph(), ProcessData.RefFlow, 300))
                .AddOperation(questionOpInterupt)
                .EnterState();
            do
            {
                res = StateMachine.WaitRunDevsRunOps(false);
                Bridge.OnTestProgress(this, new TestProgressEventArgs(test, repetitionNr, Progress.SETTING_FLOW));
                if (res.Contains(Event.OpArgumentError))
                {
                    error = Event.OpArgumentError;
                    goto labelEnd;
                }
                if (TestAndLogUiCmdStop(test, res))
                {
                    error = Event.UiCmdStop;
                    goto labelEnd;
                }
                if (res.Contains(Event.RegulValveTimeOut))
                {
                    Bridge.OnError(this, Strings.Flow_adjustment_failed);
                    error = Event.RecoverableError;
                    goto labelEnd;
                }
            }
            while (!res.Contains(Event.Next) && !res.Contains(Event.FlowReached));
            // Elapsed state-machine time since the pump-start mark, stored later as the test's
            // flow set time.
            int flowSetTime = StateMachine.Time - timeId1;
            // Heat-meter benches wait for both pipe temperatures to be in range and steady, and
            // the loop only ends on a stop, Next or a passing check. Other benches with
            // temperature control wait for the up and down temperatures instead. Benches with
            // neither skip straight to closing the valve.
            if (heatMetersTestParams != null && ProcessData.heatMetersPath != null)
            {
                Bridge.OnActivity(this, Strings.Setting_temperature);
                int timeId2 = StateMachine.Time;
                // Baseline averages from the previous check. They start at 0, so with real
                // temperatures and small allowed changes the first check after 10 s normally fails
                // and only records a baseline; the next check 10 s later can pass.
                double lastAvgHi = 0.0, lastAvgLo = 0.0;
                State.Create(string.Format("{0}({1}) : Checking if the temperature is stable", test.Method, test.Name))
                    .AddOperation(checkUiOp)
                    .AddOperations(measurementOps)
                    .AddOperation(questionOpInterupt)
                    .EnterState();
                for (; ; )
                {
                    res = StateMachine.WaitRunDevsRunOps(false);
                    if (TestAndLogUiCmdStop(test, res))
                    {
                        error = Event.UiCmdStop;
                        goto labelEnd;
                    }
                    if (res.Contains(Event.Next))
                        break;
                    // A reading of exactly 0.0 counts as not yet measured, and the check waits for
                    // all four thermometers.
                    if (ProcessData.TempRefHi1.Val == 0.0 || ProcessData.TempRefHi2.Val == 0.0 || ProcessData.TempRefLo1.Val == 0.0 || ProcessData.TempRefLo2.Val == 0.0)
                        continue;
                    // we want to check stability in time, not just difference between two sensors
                    // so we check this every 10s
                    if (StateMachine.Time - timeId2 <= 10 && StateMachine.Time - timeId2 >= 0)
                        continue;
                    // For example, warm readings 70.2 and 69.8 give avgHi 70.0. That passes a
                    // 69..71 window and a 0.5 sensor-difference limit, and it also needs to be
                    // within ChangeInTimeWarm of the previous avgHi.
                    double avgHi = (ProcessData.TempRefHi1.Val + ProcessData.TempRefHi2.Val) / 2;
                    double avgLo = (ProcessData.TempRefLo1.Val + ProcessData.TempRefLo2.Val) / 2;
                    // All six conditions must hold at once: both averages in their windows, both
                    // averages steady since the last check, and both sensor pairs agreeing. Any
                    // failure restarts the 10 s window with the current averages as the new
                    // baseline.
                    if (heatMetersTestParams.TempWarmLo <= avgHi && avgHi <= heatMetersTestParams.TempWarmHi &&
                        heatMetersTestParams.TempColdLo <= avgLo && avgLo <= heatMetersTestParams.TempColdHi &&
                        Math.Abs(avgHi - lastAvgHi) <= heatMetersTestParams.ChangeInTimeWarm &&
                        Math.Abs(avgLo - lastAvgLo) <= heatMetersTestParams.ChangeInTimeCold &&
                        Math.Abs(ProcessData.TempRefHi1.Val - ProcessData.TempRefHi2.Val) <= heatMetersTestParams.DeltaTempWarm &&
                        Math.Abs(ProcessData.TempRefLo1.Val - ProcessData.TempRefLo2.Val) <= heatMetersTestParams.DeltaTempCold
                        )
                        break;
                    else
                    {
                        // start again
                        timeId2 = StateMachine.Time;
                        lastAvgHi = avgHi;
                        lastAvgLo = avgLo;
                    }
                }
            }
            else if (!String.IsNullOrEmpty(test.TempControl) && ProcessData.benchPath.TempMtrUp != null && ProcessData.benchPath.TempMtrDown != null)
            {
                // wait until we have desired heating/cooling medium temps
                Bridge.OnActivity(this, Strings.Setting_temperature);
                State.Create(string.Format("{0}({1}) : Wait until the water temperature is within limits", test.Method, test.Name))
                    .AddOperation(checkUiOp)
                    .AddOperations(measurementOps)
                    .EnterState();
                // Loops until Next or until both TempUp and TempDown lie within
                // TempLimLo..TempLimHi inclusive. For example, with limits 14..16, readings of
                // 15.2 and 16.3 keep it waiting until the down reading drops to 16 or below.
                do
                {
                    res = StateMachine.WaitRunDevsRunOps(false);
                    if (TestAndLogUiCmdStop(test, res))
                    {
                        error = Event.UiCmdStop;
                        goto labelEnd;
                    }
                }
                while (!res.Contains(Event.Next) &&
                       (!(test.TempLimLo <= ProcessData.TempUp.Val) || !(ProcessData.TempUp.Val <= test.TempLimHi) || !(test.TempLimLo <= ProcessData.TempDown.Val) || !(ProcessData.TempDown.Val <= test.TempLimHi)));
            }
            // Closing the start valve stops the flow, so the fixed-start test begins from
            // standstill. This wait watches only for an error or ValvesSet, with no UI stop check.
            Bridge.OnActivity(this, Strings.Stopping_flow_for_the_fixed_start);
            State.Create(string.Format("{0}({1}) : Closing the start/stop valve before the fixed start test", test.Method, test.Name))
                .AddOperation(checkUiOp)
                .AddOperations(measurementOps)
                .AddOperation(controlBoard.CloseStartValveOp())
                .EnterState();
            do
            {
                res = StateMachine.WaitRunDevsRunOps(false);
                if (res.Contains(Event.Error))
                {
                    error = Event.Error;
                    goto labelEnd;
                }
            }
            while (!res.Contains(Event.ValvesSet));
            if (test.TimeFlow2Mass > 0)
            {
                State.Create(string.Format("{0}({1}) : Waiting before grabbing images", test.Method, test.Name))
                    .AddOperation(checkUiOp)
                    .AddOperations(measurementOps)
                    .AddOperation(new TimerOp(test.TimeFlow2Mass))
                    .EnterState();
                do
                {
                    res = StateMachine.WaitRunDevsRunOps(false);
                    if (res.Contains(Event.Error))
                    {
                        error = Event.Error;
                        goto labelEnd;
                    }
                    if (TestAndLogUiCmdStop(test, res))
                    {
                        error = Event.UiCmdStop;
                        goto labelEnd;
                    }
                }
                while (!res.Contains(Event.TimerExpired));
            }
            // Wall-clock start of the test for the result record. The state-machine StartTime is
            // taken later, once the board reports the test running.
            ProcessData.TestStartTime = DateTime.Now;
            LogProcessDataTestInfo(processDataLogger, test.Procedure.Name, test.Name);
            int pulsesFirst = 0;
            Bridge.OnActivity(this, Strings.Grabbing_images);
            string startImgName = string.Format("{0}-start.bmp", test.Name);
            // One slot per register reader, indexed like RegisterReaders. Slots of readers that
            // are not still cameras stay null, and the second pass receives the array as is.
            string[] startImgs = new string[ProcessData.sensPath.RegisterReaders.Length];
            // In MeasureVolume debug mode no camera is triggered. Stored sample images named after
            // the test are copied into the same temp folders instead, so the rest of the flow sees
            // the same paths.
            if (debugLevel != DebugMode.MeasureVolume)
            {
                State sm1 = State.Create(string.Format("{0}({1}) : Grabbing images", test.Method, test.Name))
                    .AddOperation(checkUiOp)
                    .AddOperations(measurementOps);
                for (int i = 0; i < ProcessData.sensPath.RegisterReaders.Length; ++i)
                {
                    IRegReaderStillCamera camera = ProcessData.sensPath.RegisterReaders[i] as IRegReaderStillCamera;
                    if (camera != null)
                    {
                        // One temp folder per batch and per 1-based reader position. For example,
                        // batch 42 and reader index 0 give a folder whose last two parts are 42
                        // and 1. Existing files of the same name are overwritten by the grab.
                        string imagesFolder = Path.Combine(@"C:\Melsavia\Images\Temp\", ProcessData.BatchRslts.Batch.BatchNr.ToString(), (i + 1).ToString());
                        Directory.CreateDirectory(imagesFolder);
                        startImgs[i] = Path.Combine(imagesFolder, startImgName);
                        sm1.AddOperation(camera.GrabImageOp(startImgs[i]));
                    }
                }
                sm1.EnterState();
                // Waits until no camera reports busy. Progress is already shown as running,
                // because the grab happens right before the test starts.
                do
                {
                    res = StateMachine.WaitRunDevsRunOps(false);
                    Bridge.OnTestProgress(this, new TestProgressEventArgs(test, repetitionNr, Progress.TEST_RUNNING));
                    if (res.Contains(Event.Error))
                    {
                        error = Event.Error;
                        goto labelEnd;
                    }
                    if (TestAndLogUiCmdStop(test, res))
                    {
                        error = Event.UiCmdStop;
                        goto labelEnd;
                    }
                }
                while (res.Contains(Event.CameraBusy));
                intermediateData.StartImages = startImgs;
                // keep images if configured
                if (dataEntryForm is IDataEntryForCamera && (dataEntryForm as IDataEntryForCamera).SaveImages)
                {
                    for (int i = 0; i < ProcessData.sensPath.RegisterReaders.Length; ++i)
                    {
                        if (ProcessData.sensPath.RegisterReaders[i] is IRegReaderStillCamera)
                        {
                            string imagesFolder = Path.Combine(@"C:\Melsavia\Images\Temp\", ProcessData.BatchRslts.Batch.BatchNr.ToString(), (i + 1).ToString());
                            string imagesFolderKeeper = Path.Combine(@"C:\Melsavia\Images\", ProcessData.BatchRslts.Batch.BatchNr.ToString(), (i + 1).ToString());
                            try
                            {
                                if (File.Exists(Path.Combine(imagesFolder, startImgName)))
                                {
                                    Directory.CreateDirectory(imagesFolderKeeper);
                                    string strImageName = string.IsNullOrEmpty((dataEntryForm as IDataEntryForCamera).TestStartImgName(i, testName)) ?
                                         startImgName : (dataEntryForm as IDataEntryForCamera).TestStartImgName(i, testName);
                                    File.Copy(Path.Combine(imagesFolder, startImgName), Path.Combine(imagesFolderKeeper, strImageName), true);
                                }
                            }
                            catch (Exception ex)
                            {
                                log.ErrorFormat("Failed to copy image {0} to {1}: {2}", startImgName, imagesFolderKeeper, ex.Message);
                            }
                        }
                    }
                }
            }
            else
            {
                // make example images
                for (int i = 0; i < ProcessData.sensPath.RegisterReaders.Length; ++i)
                {
                    if (ProcessData.sensPath.RegisterReaders[i] is IRegReaderStillCamera)
                    {
                        string imagesFolder = Path.Combine(@"C:\Melsavia\Images\Temp\", ProcessData.BatchRslts.Batch.BatchNr.ToString(), (i + 1).ToString());
                        Directory.CreateDirectory(imagesFolder);
                        startImgs[i] = Path.Combine(imagesFolder, startImgName);
                        File.Copy(string.Format(@"C:\MELSAVIA\SampleImages\{0}", startImgName), startImgs[i], true);
                    }
                }
            }
            intermediateData.StartImages = startImgs;
            // keep images if configured
            if (dataEntryForm is IDataEntryForCamera && (dataEntryForm as IDataEntryForCamera).SaveImages)
            {
                for (int i = 0; i < ProcessData.sensPath.RegisterReaders.Length; ++i)
                {
                    if (ProcessData.sensPath.RegisterReaders[i] is IRegReaderStillCamera)
                    {
                        string imagesFolder = Path.Combine(@"C:\Melsavia\Images\Temp\", ProcessData.BatchRslts.Batch.BatchNr.ToString(), (i + 1).ToString());
                        string imagesFolderKeeper = Path.Combine(@"C:\Melsavia\Images\", ProcessData.BatchRslts.Batch.BatchNr.ToString(), (i + 1).ToString());
                        try
                        {
                            if (File.Exists(Path.Combine(imagesFolder, startImgName)))
                            {
                                Directory.CreateDirectory(imagesFolderKeeper);
                                File.Copy(Path.Combine(imagesFolder, startImgName), Path.Combine(imagesFolderKeeper, startImgName), true);
                            }
                        }
                        catch (Exception ex)
                        {
                            log.ErrorFormat("Failed to copy image {0} to {1}: {2}", startImgName, imagesFolderKeeper, ex.Message);
                        }
                    }
                }
            }
            // The measurement log header differs for heat-meter benches, matching the extra energy
            // and reference temperature data logged there.
            if (ProcessData.heatMetersPath == null)
                LogProcessDataHeader(processDataLogger, @"Measurement");
            else
                LogProcessDataHeaderHeatMeters(processDataLogger, @"Measurement");
            Bridge.OnActivity(this, Strings.Test_in_progress);
            // The board's start/stop test counts the reference pulses of the volume and times them;
            // it reports TestInProgress and, as the test-end query, TestCompleted.
            IOperation startStopTestOp = controlBoard.StandingStartStopTestOp(test, finalPulses, false);
            // The start/stop test op is started first, with the valve still closed, and the run
            // continues once the board reports TestInProgress.
            State.Create(string.Format("{0}({1}) : Starting the test", test.Method, test.Name))
                .AddOperation(checkUiOp)
                .AddOperations(measurementOps)
                .AddOperation(startStopTestOp)
                .EnterState();
            do
            {
                res = StateMachine.WaitRunDevsRunOps(false);
                if (res.Contains(Event.Error))
                {
                    error = Event.Error;
                    goto labelEnd;
                }
                if (TestAndLogUiCmdStop(test, res))
                {
                    error = Event.UiCmdStop;
                    goto labelEnd;
                }
            }
            while (!res.Contains(Event.TestInProgress));
            // State-machine start mark for TestTime. It is taken after the board confirms the
            // test, before the valve opens.
            ProcessData.StartTime = StateMachine.Time;
            // Opens the start valve with startStopTestOp still active, so the board counts the
            // pulses of the flow it starts. The wait needs ValvesSet and exits only on an error,
            // with no UI stop check.
            State.Create(string.Format("{0}({1}) : Closing the start/stop valve at the end of the fixed start test", test.Method, test.Name))
                .AddOperation(checkUiOp)
                .AddOperations(measurementOps)
                .AddOperation(controlBoard.OpenStartValveOp())
                .AddOperation(startStopTestOp)
                .EnterState();
            do
            {
                res = StateMachine.WaitRunDevsRunOps(false);
                if (res.Contains(Event.Error))
                {
                    error = Event.Error;
                    goto labelEnd;
                }
            }
            while (!res.Contains(Event.ValvesSet));
            // The board's measured valve switch time for this opening is kept as the diverter
            // start time and logged as a warning so it shows in default logs.
            timeValveCloseFirst = 0.001f * controlBoard.ValveOpenCloseTime;
            log.WarnFormat("Start valve switch time on test start = {0} ms", controlBoard.ValveOpenCloseTime);
            // Kept in the inherited queryEnd1 field. When the board offers no separate end query
            // op, the start/stop test op is used instead.
            queryEnd1 = controlBoard.QueryMeasurementEndOp() ?? startStopTestOp;
            // The statistics sample interval is a tenth of the planned test time, but never below
            // 5. For example, TestTime 120 gives 12 and TestTime 30 gives 5.
            ProcessData.StartNewStatistics(ProcessData.outPath.FlowMeter, ProcessData.BatchRslts.Batch.BatchNr, test, repetitionNr, Math.Max((int)(test.TestTime / 10), 5));
            int estimatedEndTime = StateMachine.Time + (int)test.TestTime;
            // Runs until the board's reference pulse count reaches finalPulses or the register
            // read reports TestCompleted, which jumps past the condition. UiCmdStop and Error end
            // the run, and other events just continue the loop.
            do
            {
                switch (ReadRegistersTempPressAmbient(null, true))
                {
                    case Event.TestCompleted:
                        goto labelEndTestRun1;
                    case Event.UiCmdStop:
                        error = Event.UiCmdStop;
                        goto labelEnd;
                    case Event.Error:
                        error = Event.Error;
                        goto labelEnd;
                }
                // Shown as minutes and seconds above 60 s. For example, 125 shows as 2 min 5 sec
                // and 40 shows as 40 s; it is clamped at 0 once the estimate passes.
                int remainingTime = Math.Max(estimatedEndTime - StateMachine.Time, 0);
                if (remainingTime > 60)
                    Bridge.OnActivity(this, string.Format("{0} ... {1} {2} {3} {4}", Strings.Test_in_progress, remainingTime / 60, "min", remainingTime % 60, Strings.sec));
                else
                    Bridge.OnActivity(this, string.Format("{0} ... {1} s", Strings.Test_in_progress, remainingTime));
                // Reference frequency and flow are copied into ProcessData each cycle, so that
                // UpdateAllStatistics includes them.
                ProcessData.RefFrequency.Val = controlBoard.RefFrequency;
                ProcessData.RefFlow.Val = ProcessData.outPath.FlowMeter.ReadFlow();
                ProcessData.UpdateAllStatistics();
                if (heatMetersTestParams != null)
                {
                    // The first pass through only sets the marker. Later passes add energy for the
                    // pulses counted since the last update, RefPulsesDelta, at the current warm
                    // and cold averages. The energy is the volume in litres times the temperature
                    // difference times the water heat coefficient, scaled by 0.001.
                    if (ProcessData.lastEnergyUpdateTime == 0)
                    {
                        // first time
                        ProcessData.lastEnergyUpdateTime = StateMachine.Time;
                    }
                    else
                    { 
                        // energy per time still unknown because it's time dependant (pulses stopped)
                        // so we need to define small time intervals which are multiplied with current energy rate
                        double TempWarm = (ProcessData.TempRefHi1.Val + ProcessData.TempRefHi2.Val) / 2;    // we use average for rate calculation
                        double TempCold = (ProcessData.TempRefLo1.Val + ProcessData.TempRefLo2.Val) / 2;
                        // The volume of the new pulses. For example, 50 pulses at 0.01 litres per
                        // pulse add 0.5 litres to VolumeForEnergy.
                        double VolumePulsesDelta = ProcessData.outPath.FlowMeter.LtrPerPulse * ProcessData.RefPulsesDelta;
                        double EnergyDelta = 0.001 * VolumePulsesDelta * (TempWarm - TempCold) *
                                       Formulas.HeatCoefficientWater(16.0, TempWarm, TempCold, heatMetersTestParams.FlowMeasuredAtHiTempPipe);
                        ProcessData.Energy.Update(EnergyDelta);
                        ProcessData.VolumeForEnergy.Update(VolumePulsesDelta);
                        ProcessData.lastEnergyUpdateTime = StateMachine.Time;
                    }
                }
                Bridge.OnTestProgress(this, new TestProgressEventArgs(test, repetitionNr, Progress.TEST_RUNNING));
            }
            while (controlBoard.RefPulses < finalPulses);
        labelEndTestRun1: ;
            // Statistics stop before the valve closes, so the flow averages cover only the
            // counting period.
            ProcessData.StopRecordingStatistics();
            // Closes the start valve at the end of the counted volume. It waits only while
            // ValvesBusy, and only an error leaves early.
            State.Create(string.Format("{0}({1}) : Closing the start/stop valve at the end of the fixed start test", test.Method, test.Name))
                .AddOperation(checkUiOp)
                .AddOperations(measurementOps)
                .AddOperation(controlBoard.CloseStartValveOp())
                .EnterState();
            do
            {
                res = StateMachine.WaitRunDevsRunOps(false);
                if (res.Contains(Event.Error))
                {
                    error = Event.Error;
                    goto labelEnd;
                }
            }
            while (res.Contains(Event.ValvesBusy));
            ProcessData.EndTime = StateMachine.Time;
            ProcessData.TestEndTime = DateTime.Now;
            // Optional wait before the end images, with the process-data logging op running
            // alongside the timer.
            if (test.TimeStop2Mass > 0)
            {
                State.Create(string.Format("{0}({1}) : Waiting before grabbing images", test.Method, test.Name))
                    .AddOperation(checkUiOp)
                    .AddOperations(measurementOps)
                    .AddOperation(processDataLoggingOp)
                    .AddOperation(new TimerOp(test.TimeStop2Mass))
                    .EnterState();
                do
                {
                    res = StateMachine.WaitRunDevsRunOps(false);
                    if (res.Contains(Event.Error))
                    {
                        error = Event.Error;
                        goto labelEnd;
                    }
                    if (TestAndLogUiCmdStop(test, res))
                    {
                        error = Event.UiCmdStop;
                        goto labelEnd;
                    }
                }
                while (!res.Contains(Event.TimerExpired));
            }
            // pulsesFirst stays 0, so the master pulse count is the board's reference count read
            // after the valve has closed and after the optional wait.
            int pulsesLast = controlBoard.RefPulses;
            // The valve switch time of the closing move becomes the diverter end time.
            timeValveCloseSecond = 0.001f * controlBoard.ValveOpenCloseTime;
            log.WarnFormat("Start valve switch time on test end = {0} ms", controlBoard.ValveOpenCloseTime);
            controlBoard.StopAll(false);
            // Mean flow from the counted volume over the board's test time. For example, 10000
            // pulses at 0.01 litres per pulse over 360 gives 3.6 * 100 / 360 = 1.0.
            double flow = 3.6 * ProcessData.outPath.FlowMeter.LtrPerPulse * Convert.ToDouble(pulsesLast - pulsesFirst) / controlBoard.TestTime;
            // The pulse constant is corrected for this flow and for the average downstream
            // temperature. The master volume is then the corrected constant times the pulses.
            double lpp = ProcessData.outPath.FlowMeter.LtrPerPulseCorrected(flow, Convert.ToSingle(ProcessData.TempDownStat.Average));
            double volMaster = lpp * Convert.ToDouble(pulsesLast - pulsesFirst);
            
            // In MeasureVolume debug mode the nominal test volume replaces the measured one, so
            // the results match the sample images.
            if (debugLevel == DebugMode.MeasureVolume)
                volMaster = test.Volume;
            Bridge.OnActivity(this, Strings.Grabbing_images);


            // The end images follow the start-image pattern: a grab into the same temp folders or
            // a copy of the sample images, with `-end` in place of `-start` in the file name.
            string endImgName = string.Format("{0}-end.bmp", test.Name);
            string[] endImgs = new string[ProcessData.sensPath.RegisterReaders.Length];
            if (debugLevel != DebugMode.MeasureVolume)
            {
                State sm2 = State.Create(string.Format("{0}({1}) : Grabbing images", test.Method, test.Name))
                    .AddOperation(checkUiOp)
                    .AddOperations(measurementOps);
                for (int i = 0; i < ProcessData.sensPath.RegisterReaders.Length; ++i)
                {
                    IRegReaderStillCamera camera = ProcessData.sensPath.RegisterReaders[i] as IRegReaderStillCamera;
                    if (camera != null)
                    {
                        string imagesFolder = Path.Combine(@"C:\Melsavia\Images\Temp\", ProcessData.BatchRslts.Batch.BatchNr.ToString(), (i + 1).ToString());
                        Directory.CreateDirectory(imagesFolder);
                        endImgs[i] = Path.Combine(imagesFolder, endImgName);
                        sm2.AddOperation(camera.GrabImageOp(endImgs[i]));
                    }
                }
                sm2.EnterState();
                do
                {
                    res = StateMachine.WaitRunDevsRunOps(false);
                    Bridge.OnTestProgress(this, new TestProgressEventArgs(test, repetitionNr, Progress.TEST_RUNNING));
                    if (res.Contains(Event.Error))
                    {
                        error = Event.Error;
                        goto labelEnd;
                    }
                    if (TestAndLogUiCmdStop(test, res))
                    {
                        error = Event.UiCmdStop;
                        goto labelEnd;
                    }
                } while (res.Contains(Event.CameraBusy));
            }
            else
            {
                // make example images
                for (int i = 0; i < ProcessData.sensPath.RegisterReaders.Length; ++i)
                {
                    if (ProcessData.sensPath.RegisterReaders[i] is IRegReaderStillCamera)
                    {
                        string imagesFolder = Path.Combine(@"C:\Melsavia\Images\Temp\", ProcessData.BatchRslts.Batch.BatchNr.ToString(), (i + 1).ToString());
                        Directory.CreateDirectory(imagesFolder);
                        endImgs[i] = Path.Combine(imagesFolder, endImgName);
                        File.Copy(string.Format(@"C:\MELSAVIA\SampleImages\{0}", endImgName), endImgs[i], true);
                    }
                }
            }

            intermediateData.EndImages = endImgs;
            // keep images if configured
            if (dataEntryForm is IDataEntryForCamera && (dataEntryForm as IDataEntryForCamera).SaveImages)
            {
                // Copies each end image to the permanent batch folder under the form's
                // TestEndImgName, or the default end name when that is empty. Copy failures are
                // only logged.
                for (int i = 0; i < ProcessData.sensPath.RegisterReaders.Length; ++i)
                {
                    if (ProcessData.sensPath.RegisterReaders[i] is IRegReaderStillCamera)
                    {
                        string imagesFolder = Path.Combine(@"C:\Melsavia\Images\Temp\", ProcessData.BatchRslts.Batch.BatchNr.ToString(), (i + 1).ToString());
                        string imagesFolderKeeper = Path.Combine(@"C:\Melsavia\Images\", ProcessData.BatchRslts.Batch.BatchNr.ToString(), (i + 1).ToString());
                        try
                        {
                            if (File.Exists(Path.Combine(imagesFolder, endImgName)))
                            {
                                Directory.CreateDirectory(imagesFolderKeeper);
                                string strImageName = string.IsNullOrEmpty((dataEntryForm as IDataEntryForCamera).TestEndImgName(i, testName)) ?
                                     endImgName : (dataEntryForm as IDataEntryForCamera).TestEndImgName(i, testName);
                                File.Copy(Path.Combine(imagesFolder, endImgName), Path.Combine(imagesFolderKeeper, strImageName), true);
                            }
                        }
                        catch (Exception ex)
                        {
                            log.ErrorFormat("Failed to copy image {0} to {1}: {2}", endImgName, imagesFolderKeeper, ex.Message);
                        }
                    }
                }
            }
            Bridge.OnActivity(this, Strings.Test_completed);
            // Results are filled only when the begin form is not stopped; otherwise the first pass
            // returns a stop without results.
            if (UIFlowControl.Stop != WaitBeginFormClosed())
            {
                // If no result record exists for this test name and part, nothing is filled in,
                // but the run still returns MakeSecondPass.
                Results.Entities.TestRslt tst = ProcessData.BatchRslts.GetTestRslt(testName, test.Part);
                bool errorsCandidate = false;
                if (tst != null)
                {
                    Results.Utils.GetCounterStates(tst, Program.LocalSettings.Counters);
                    UpdateTempPressDensAmb(tst);
                    tst.MethodClass = MelsaviaComponents.FindComponent(test.Method).ClassName;
                    tst.StartTime = ProcessData.TestStartTime;
                    tst.EndTime = ProcessData.TestEndTime;
                    tst.FlowSetTime = flowSetTime;
                    // Clamped to at least 1, so a zero or negative span between the two
                    // state-machine marks still stores a positive duration.
                    tst.TestTime = Math.Max(1, ProcessData.EndTime - ProcessData.StartTime);
                    // The volumetric method has no weighing, so every mass field is zero.
                    tst.TimeBtwnMassMsrmnts = 0;
                    tst.PulsesMaster = Convert.ToDouble(pulsesLast - pulsesFirst);
                    tst.MassStartRaw = 0;
                    tst.MassStart = 0;
                    tst.MassEndRaw = 0;
                    tst.MassEnd = 0;
                    tst.MassOfEvapWater = 0;
                    tst.Flow = flow;
                    // VolumeMaster uses the raw pulse constant, and VolumeCTV uses the corrected
                    // volume, which the second pass uses as the reference for every meter.
                    tst.VolumeMaster = ProcessData.outPath.FlowMeter.LtrPerPulse * tst.PulsesMaster;
                    tst.VolumeCTV = volMaster;

                    tst.ConstMasterRaw = ProcessData.outPath.FlowMeter.LtrPerPulse;
                    tst.ConstMasterCorr = lpp;
                    tst.ConstMaster = lpp;
                    tst.ErrorMaster = 0;
                    tst.FlowMean = (float)ProcessData.RefFlowStat.Average;
                    tst.FlowStart = (float)ProcessData.RefFlowStat.First;
                    tst.FlowEnd = (float)ProcessData.RefFlowStat.Last;
                    tst.FlowMin = (float)ProcessData.RefFlowStat.Min;
                    tst.FlowMax = (float)ProcessData.RefFlowStat.Max;
                    // The valve switch times go into the diverter fields, which the error-flag
                    // check also receives.
                    tst.DiverterStart = timeValveCloseFirst;
                    tst.DiverterEnd = timeValveCloseSecond;
                    long infoFlags = 0;
                    // Without an error-flag component, the flags and info flags are 0. The
                    // errorsCandidate output is computed but not used further in this method.
                    tst.ErrorFlags = (ProcessData.ErrorFlagsComp != null) ?
                                         ProcessData.ErrorFlagsComp.GetErrorFlags(tst, false, true, timeValveCloseFirst, timeValveCloseSecond, out infoFlags, out errorsCandidate) :
                                         0;
                    tst.InfoFlags = infoFlags;
                    // Bench id 1 and the generic bench name stand in when no bench info is
                    // configured. Absent devices are listed with empty names.
                    tst.Components = Results.Entities.Components.UpdateList(ProcessData.BatchRslts.ComponentsList,
                        new Results.Entities.Components(
                            (ProcessData.BenchInfo != null) ? ProcessData.BenchInfo.TestBenchId : 1,
                            (ProcessData.BenchInfo != null) ? ProcessData.BenchInfo.TestBenchName : "testbench",
                            (ProcessData.inPath.Pump != null) ? ProcessData.inPath.Pump.Name : string.Empty,
                            (ProcessData.outPath.FlowMeter != null) ? ProcessData.outPath.FlowMeter.Name : string.Empty,
                            string.Empty,
                            (ProcessData.outPath.RegValve != null) ? ProcessData.outPath.RegValve.Name : string.Empty,
                            (ProcessData.outPath.Diverter != null) ? ProcessData.outPath.Diverter.Name : string.Empty));
                    // The result stays unfinished until the second pass has the meter readings and
                    // sets TestDone.
                    tst.TestDone = false;
                }
                error = Event.MakeSecondPass;
                Bridge.OnTestProgress(this, new TestProgressEventArgs(test, repetitionNr, Progress.TEST_DONE_FIRST_PASS));
            }
            else
                error = Event.UiCmdStop;
        // Common exit for every path. The board is stopped after the last repetition and after any
        // stop or error. Between successful repetitions it is left running.
        labelEnd:
            ProcessData.StopRecordingStatistics();
            if (isLastRepetition || error == Event.UiCmdStop || error == Event.OpArgumentError ||
                error == Event.RecoverableError || error == Event.ErrorFlagsStop || error == Event.Error ||
                error == Event.ConfigurationError)
                controlBoard.StopAll(false);
            return new List<Event>() { error };
        }

        /// <summary>
        /// Second pass: shows the start and end images with the reference volume and the narrowed
        /// error band, and waits for the operator's meter readings. It then derives each meter's
        /// volume, error and pass state from those readings and the first-pass test result. It does
        /// nothing when the result or a camera-capable data-entry form is missing. It always
        /// returns Done.
        /// </summary>
        public IList<Event> Execute2ndPass(Test test, int repetNr, IntermediateData data)
        {
            IList<Event> res;
            Results.Entities.TestRslt tstRslt = ProcessData.BatchRslts.GetTestRslt(data.TestName, data.TestPart);
            IHasWMStatesForm wmStatesPromptForm = MelsaviaComponents.FindComponent(StateMachine.Procedure.DataEntry) as IHasWMStatesForm;
            IDataEntryForCamera dataForm = (wmStatesPromptForm as IDataEntryForCamera);
            if ((tstRslt != null) && (dataForm != null))
            {
                // The form gets the image paths the first pass stored, including null slots for
                // readers without a camera.
                dataForm.StartImages = data.StartImages;
                dataForm.EndImages = data.EndImages;
                Bridge.OnActivity(this, Strings.Enter_water_meter_data);
                // The band shown to the operator is shrunk by the uncertainty on both sides. For
                // example, limits -2..+2 with uncertainty 0.3 show as -1.7..+1.7.
                State.Create(string.Format("{0}({1}) : Entering water meter states", test.Method, test.Name))
                    .AddOperation(dataForm.ShowDeferredTestEvalFormOp(ProcessData.sensPath.RegisterReaders, tstRslt.VolumeCTV, test.ErrLimLo + test.Uncertainty, test.ErrLimHi - test.Uncertainty))
                    .EnterState();
                // Polls until the modeless data-entry form reports closed.
                do
                {
                    res = StateMachine.WaitRunDevsRunOps(false);
                }
                while (res.Contains(Event.ModelessFormIsOpen));
                // Copies the entered start and end states into each reader that is a Roi. The
                // meter calculations below read them back from BeginWMState and EndWMState.
                for (int j = 0; j < Data.WMsCount; ++j)
                {
                    Roi roi = ProcessData.sensPath.RegisterReaders[j] as Roi;
                    if (roi != null)
                    {
                        roi.BeginWMState = wmStatesPromptForm.WMStartState(j);
                        roi.EndWMState = wmStatesPromptForm.WMEndState(j);
                    }
                }
                // A compound position has two physical meters, A and B, each with its own reader.
                // The compound result judges their summed volume.
                if (data.Compound)
                {
                    for (int i = 0; i < ProcessData.BatchRslts.WMPositionsCount; ++i)
                    {
                        if (test.IsPartCompatible(Utils.PartNr(i + 1, ProcessData.BatchRslts.Batch.Compound)))
                        {
                            Results.Entities.MeterTestRslt mterA = ProcessData.BatchRslts.GetMeterTestRslt(data.TestName, i, CompoundMeterId.A_STANDARD_METER_OF_COMPOUND);
                            Results.Entities.MeterTestRslt mterB = ProcessData.BatchRslts.GetMeterTestRslt(data.TestName, i, CompoundMeterId.B_VERIFYING_METER_OF_COMPOUND);
                            for (int j = 0; j <= 1; ++j)
                            {
                                Results.Entities.MeterTestRslt mter = (j == 0) ? mterA : mterB;
                                // Readers are paired by position: position i uses reader 2*i for
                                // meter A and 2*i+1 for meter B. So position 0 uses readers 0 and
                                // 1, and position 3 uses readers 6 and 7.
                                IRegReader regReader = ProcessData.sensPath.RegisterReaders[2 * i + j];
                                if ((mter != null) && (regReader != null))
                                {
                                    mter.RegReaderType = (int)regReader.RegisterReaderType;
                                    mter.PulsesPerLiter = regReader.PulsesPerLtr;
                                    mter.VolumeStart = regReader.BeginWMState;
                                    mter.VolumeEnd = regReader.EndWMState;
                                    // The absolute difference makes the volume positive even if
                                    // the end state is below the start. For example, 100.5 and
                                    // 110.5 give 10.0.
                                    mter.VolumeMeter = Math.Abs(mter.VolumeEnd - mter.VolumeStart);
                                    mter.VolumeRef = tstRslt.VolumeCTV;
                                    // Meter pulses are derived from the entered volume rather than
                                    // counted. For example, 10.0 litres at 100 pulses per litre
                                    // gives 1000.
                                    mter.PulsesMeter = mter.VolumeMeter * regReader.PulsesPerLtr;
                                    mter.PulsesMaster = tstRslt.PulsesMaster;
                                    mter.TestTime = tstRslt.TestTime;
                                    mter.Error = Common.Formulas.ErrorFromVolumes(mter.VolumeMeter, mter.VolumeRef);
                                }
                            }
                            // The compound result is filled only when the A, B and compound
                            // records all exist. Otherwise no pass state or TestDone is set for
                            // that position.
                            Results.Entities.MeterTestRslt mterComp = ProcessData.BatchRslts.GetMeterTestRslt(data.TestName, i, CompoundMeterId.COMPOUND);
                            if ((mterComp != null) && (mterA != null) && (mterB != null))
                            {
                                mterComp.VolumeRef = tstRslt.VolumeCTV;
                                // For example, A reading 9.0 litres and B reading 1.05 litres give
                                // 10.05 litres. This is compared with the reference volume.
                                mterComp.VolumeMeter = mterA.VolumeMeter + mterB.VolumeMeter;
                                mterComp.PulsesMaster = tstRslt.PulsesMaster;
                                mterComp.TestTime = tstRslt.TestTime;
                                mterComp.Error = Common.Formulas.ErrorFromVolumes(mterComp.VolumeMeter, mterComp.VolumeRef);
                                // Passes only when the error lies inside the volume- and
                                // time-dependent limits, each narrowed by the uncertainty, and the
                                // first pass raised no error flags.
                                mterComp.Passed = (mterComp.Error >= test.GetErrLimLo(tstRslt.VolumeCTV, tstRslt.TestTime) + test.Uncertainty) &&
                                                  (mterComp.Error <= test.GetErrLimHi(tstRslt.VolumeCTV, tstRslt.TestTime) - test.Uncertainty) &&
                                                  (tstRslt.ErrorFlags == 0);
                                // Both member meters take the compound verdict; their own errors
                                // are not judged separately.
                                mterA.Passed = mterB.Passed = mterComp.Passed;
                                mterA.TestDone = mterB.TestDone = mterComp.TestDone = true;
                            }
                        }
                    }
                    tstRslt.TestDone = true;
                }
                else
                {
                    for (int i = 0; i < ProcessData.BatchRslts.WMPositionsCount; ++i)
                    {
                        if (test.IsPartCompatible(Utils.PartNr(i + 1, ProcessData.BatchRslts.Batch.Compound)))
                        {
                            Results.Entities.MeterTestRslt mter = ProcessData.BatchRslts.GetMeterTestRslt(data.TestName, i, CompoundMeterId.NOT_COMPOUND);
                            // For single meters the reader index equals the position index.
                            IRegReader regReader = ProcessData.sensPath.RegisterReaders[i];
                            if ((mter != null) && (regReader != null))
                            {
                                mter.RegReaderType = (int)regReader.RegisterReaderType;
                                mter.PulsesPerLiter = regReader.PulsesPerLtr;
                                mter.VolumeStart = regReader.BeginWMState;
                                mter.VolumeEnd = regReader.EndWMState;
                                mter.VolumeMeter = Math.Abs(mter.VolumeEnd - mter.VolumeStart);
                                mter.VolumeRef = tstRslt.VolumeCTV;
                                mter.PulsesMeter = mter.VolumeMeter * regReader.PulsesPerLtr;
                                mter.PulsesMaster = tstRslt.PulsesMaster;
                                mter.TestTime = tstRslt.TestTime;
                                mter.Error = Common.Formulas.ErrorFromVolumes(mter.VolumeMeter, mter.VolumeRef);
                                // The same narrowed limits and error-flag rule as for compound
                                // meters. For example, limits -2..+2 with uncertainty 0.3 make an
                                // error of 1.8 fail.
                                mter.Passed = (mter.Error >= test.GetErrLimLo(tstRslt.VolumeCTV, tstRslt.TestTime) + test.Uncertainty) &&
                                              (mter.Error <= test.GetErrLimHi(tstRslt.VolumeCTV, tstRslt.TestTime) - test.Uncertainty) &&
                                              (tstRslt.ErrorFlags == 0);

                                mter.TestDone = true;
                            }
                        }
                    }
                    tstRslt.TestDone = true;
                }
                // Recomputes the overall error and info flags of every enabled meter in the batch
                // from all its test results, not only from this test.
                if ((ProcessData.ErrorFlagsComp != null) && (ProcessData.BatchRslts.Batch != null) && (ProcessData.BatchRslts.Batch.WaterMeters != null))
                {
                    for (int i = 0; i < ProcessData.BatchRslts.WMPositionsCount; ++i)
                    {
                        if ((ProcessData.BatchRslts.Batch.WaterMeters[i] != null) && (!ProcessData.BatchRslts.Batch.WaterMeters[i].Disabled))
                        {
                            long infoFlags;
                            ProcessData.BatchRslts.Batch.WaterMeters[i].ErrorFlags = ProcessData.ErrorFlagsComp.GetWMtrErrorFlags(ProcessData.BatchRslts.Batch.WaterMeters[i].MeterTestRslts, out infoFlags);
                            ProcessData.BatchRslts.Batch.WaterMeters[i].InfoFlags = infoFlags;
                        }
                    }
                }

                Bridge.OnTestCompleted(this, new TestCompletedEventArgs(data.TestName, tstRslt));// invalidates batchrestult cache
                SequenceBase.allResults.Info(TestResult2CsvLine(data.TestName, data.TestPart)); // restores cache
            }
            // Enters a state with no operations and runs one cycle of it before returning, on both
            // the filled and the skipped path.
            State.Create(string.Format("{0}({1}) : No Op.", test.Method, test.Name)).EnterState();
            StateMachine.WaitRunDevsRunOps(false);
            return new List<Event> { Event.Done };
        }
    }
}
