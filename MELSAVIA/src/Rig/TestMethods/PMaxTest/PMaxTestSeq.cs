/*
 * Runs one repetition of the PMax test in four phases. It reads the bench temperature and pressure
 * sensors, starts the pump, raises or lowers pump power until the downstream pressure is inside
 * the configured band, and then holds for the configured duration while statistics are recorded.
 * Each phase builds a State with its operations, enters it, and polls
 * StateMachine.WaitRunDevsRunOps until the phase's busy event clears, returning early on Error or
 * a UI stop. At the end, compatible meter results in the shared ProcessData.BatchRslts are marked
 * passed with zero error. Execute wraps ExecuteSteps, finishes the statistics and progress
 * reporting, and decides whether to stop the devices.
 */
using System;
using System.Collections.Generic;
using Config.Entities;
using log4net;
using Results;
using Results.Entities;
using MELSAVIA.Rig.ControlBoard.Papouch;
using MELSAVIA.Rig.ControlBoard.Uni;
using MELSAVIA.Rig.Generic;
using MELSAVIA.Rig.Operations;
using MELSAVIA.Rig.Sequences;
using MELSAVIA.Rig.Uni.Diverter;
using MELSAVIA.UiBridge;

namespace MELSAVIA.Rig.TestMethods.PMaxTest
{
    public class PMaxTestSeq : SequenceBase
    {
        static readonly ILog log = LogManager.GetLogger(typeof(MELSAVIA.Rig.TestMethods.PMaxTest.PMaxTestSeq));

        /// <summary>
        /// The test is accepted only when the main control board is a PapouchCB or a UniCB; the
        /// test's name is used only in the rejection message.
        /// </summary>
        public static bool CheckDeviceCaps(Test test, OutputPath devices, out String message)
        {
            if (!(StateMachine.ControlBoardMain is PapouchCB)
            && !(StateMachine.ControlBoardMain is UniCB)) {
                message = String.Format("{0}: {1}", test.Name, Resources.Strings.Test_bench_does_not_suport_selected_test_method);
                return false;
            }
            
            message = string.Empty;
            return true;
        }

        public IList<Event> Execute(Test test, int repetitionNr, bool isLastRepetition, PMaxTestParams testParams)
        {
            var cBoard = StateMachine.ControlBoardMain;
            // These inherited fields are created fresh for each run, and checkUiOp is added to
            // every state this sequence enters.
            checkUiOp = new CheckUIOp(true);
            processDataLoggingOp = new ProcessDataLoggingOp(processDataLogger ,this, false);

            Event result = ExecuteSteps(test, repetitionNr, testParams, cBoard);

            // Runs on every return path of ExecuteSteps, so statistics recording also ends after
            // an early error or stop.
            ProcessData.StopRecordingStatistics();
            Bridge.OnTestProgress(this, new TestProgressEventArgs(test, repetitionNr, Common.Progress.Done));
            // After a Done result that is not the last repetition, the devices keep running into
            // the next repetition. Any of the listed stop or error results stops them, including
            // the RecoverableError returned by the pressure timeout.
            if (isLastRepetition ||
                result == Event.UiCmdStop || result == Event.OpArgumentError || result == Event.RecoverableError ||
                result == Event.ErrorFlagsStop || result == Event.Error || result == Event.ConfigurationError) {
                cBoard.StopAll(false); //stop devices after last test in series or after error or UI stop
            }
            return new List<Event> { result };
        }

        private Event ExecuteSteps(Test test, int repetitionNr, PMaxTestParams testParams, MELSAVIA.Rig.ControlBoard.IControlBoard cBoard)
        {
            IList<Event> events;

            // Holds one read op for each sensor that exists, and each op fills the ProcessData
            // field it gets by ref. The same list is added to every later state, so readings keep
            // refreshing through the whole sequence, including the PressDown value used for
            // regulation.
            IList<IOperation> temperOps = new List<IOperation>();
            
            if (ProcessData.benchPath.TempMtrUp != null) {
                temperOps.Add(ProcessData.benchPath.TempMtrUp.ReadTempOp(ref ProcessData.TempUp));
            }
            if (ProcessData.benchPath.TempMtrDown != null) {
                temperOps.Add(ProcessData.benchPath.TempMtrDown.ReadTempOp(ref ProcessData.TempDown));
            }
            if (ProcessData.outPath.TempMtrDiv != null) {
                temperOps.Add(ProcessData.outPath.TempMtrDiv.ReadTempOp(ref ProcessData.TempDiv));
            }
            if (ProcessData.benchPath.PressMtrUp != null) {
                temperOps.Add(ProcessData.benchPath.PressMtrUp.ReadPressureOp(ref ProcessData.PressUp));
            }
            if (ProcessData.benchPath.PressMtrDown != null) {
                temperOps.Add(ProcessData.benchPath.PressMtrDown.ReadPressureOp(ref ProcessData.PressDown));
            }
            if (ProcessData.benchPath.PressMtrDelta != null) {
                temperOps.Add(ProcessData.benchPath.PressMtrDelta.ReadPressureOp(ref ProcessData.PressDelta));
            }
            if (ProcessData.benchPath.ElectricMtrUp != null) {
                temperOps.Add(((MELSAVIA.Rig.GenericDevices.IPressureMeter)ProcessData.benchPath.ElectricMtrUp).ReadPressureOp(ref ProcessData.ElectricUp));
            }
            if (ProcessData.benchPath.ElectricMtrDown != null) {
                temperOps.Add(((MELSAVIA.Rig.GenericDevices.IPressureMeter)ProcessData.benchPath.ElectricMtrDown).ReadPressureOp(ref ProcessData.ElectricDown));
            }
            if (ProcessData.benchPath.ElectricMtrDelta != null) {
                temperOps.Add(((MELSAVIA.Rig.GenericDevices.IPressureMeter)ProcessData.benchPath.ElectricMtrDelta).ReadPressureOp(ref ProcessData.ElectricDelta));
            }
            // Each of the four reference heat meters is read whenever heatMetersPath is set, so
            // all four must be non-null in that case.
            if (ProcessData.heatMetersPath != null) {
                temperOps.Add(ProcessData.heatMetersPath.TMeterRefWarm1.ReadTempOp(ref ProcessData.TempRefHi1));
            }
            if (ProcessData.heatMetersPath != null) {
                temperOps.Add(ProcessData.heatMetersPath.TMeterRefWarm2.ReadTempOp(ref ProcessData.TempRefHi2));
            }
            if (ProcessData.heatMetersPath != null) {
                temperOps.Add(ProcessData.heatMetersPath.TMeterRefCold1.ReadTempOp(ref ProcessData.TempRefLo1));
            }
            if (ProcessData.heatMetersPath != null) {
                temperOps.Add(ProcessData.heatMetersPath.TMeterRefCold2.ReadTempOp(ref ProcessData.TempRefLo2));
            }
            State
                .Create(string.Format("{0}({1}) : Measuring process data", test.Method, test.Name))
                .AddOperation(checkUiOp)
                .AddOperations(temperOps)
                .EnterState();
            // Here Error is checked before a UI stop; in the later loops the order is reversed.
            do { // wait until temperature and pressure is measured
                events = StateMachine.WaitRunDevsRunOps(false);
                if (events.Contains(Event.Error)) {
                    return Event.Error;
                }
                if (TestAndLogUiCmdStop(test, events)) {
                    return Event.UiCmdStop;
                }
            } while (events.Contains(Event.Busy));

            Bridge.OnTestSelected(this, new TestSelectedEventArgs(test, 1,
                ProcessData.inPath, ProcessData.benchPath, ProcessData.outPath, ProcessData.sensPath, ProcessData.heatMetersPath));
            // The name is built for repetition 1, and the result lookup after the hold uses this
            // same name.
            string testName = Results.Utils.GetTestName(test.Name, test.Repeats, 1);
            // This start time is the reference for both the pressure-setting timeout and
            // flowSetTime.
            ProcessData.TestStartTime = DateTime.Now;

            Bridge.OnActivity(this, Resources.Strings.Starting_the_pump);
            // Power is set directly only for an IPumpFM pump; the state below also needs the
            // control board to implement IValveControl, or the cast throws.
            if (ProcessData.inPath.Pump is MELSAVIA.Rig.GenericDevices.IPumpFM) {
                (ProcessData.inPath.Pump as MELSAVIA.Rig.GenericDevices.IPumpFM).TurnOn(test.PumpPower);
            }
            State
                .Create(string.Format("{0}({1}) : Starting the pump", test.Method, test.Name))
                .AddOperation(checkUiOp)
                .AddOperations(temperOps)
                .AddOperation(ProcessData.inPath.Pump != null ? ((MELSAVIA.Rig.GenericDevices.IValveControl)cBoard).SetValvesOp(ProcessData.inPath.Pump, null) : null)
                .EnterState();
            // Waits until the valve operation no longer reports ValvesBusy.
            do { // wait until pump started
                events = StateMachine.WaitRunDevsRunOps(false);
                if (TestAndLogUiCmdStop(test, events)) {
                    return Event.UiCmdStop;
                }
                if (events.Contains(Event.Error)) {
                    return Event.Error;
                }
            } while (events.Contains(Event.ValvesBusy));

            Bridge.OnActivity(this, Resources.Strings.Setting_the_water_pressure);
            Bridge.OnTestProgress(this, new TestProgressEventArgs(test, repetitionNr, Common.Progress.Activity1));

            // Each pass of this loop applies powerPercent, waits on a 5 s timer, and then compares
            // PressDown with the band.
            float powerPercent = test.PumpPower;
            int flowSetTime;
            while (true) {
                if (ProcessData.inPath.Pump is MELSAVIA.Rig.GenericDevices.IPumpFM) {
                    (ProcessData.inPath.Pump as MELSAVIA.Rig.GenericDevices.IPumpFM).TurnOn(powerPercent);
                }
                State
                    .Create(string.Format("{0}({1}) : Setting the water pressure", test.Method, test.Name))
                    .AddOperation(checkUiOp)
                    .AddOperations(temperOps)
                    .AddOperation(new TimerOp(5))
                    .EnterState();
                do {
                    events = StateMachine.WaitRunDevsRunOps(false);
                    if (TestAndLogUiCmdStop(test, events)) {
                        return Event.UiCmdStop;
                    }
                    if (events.Contains(Event.Error)) {
                        return Event.Error;
                    }
                    // The timeout is measured from TestStartTime, so it also counts the
                    // sensor-read and pump-start phases. A value of 0 disables it, leaving only a
                    // UI stop, an error or Next to end regulation.
                    if (testParams.PressSetTimeout>0 && DateTime.Now - ProcessData.TestStartTime >= new TimeSpan(0,0,testParams.PressSetTimeout)) {
                        return Event.RecoverableError;
                    }
                } while (events.Contains(Event.TimerBusy) && !events.Contains(Event.Next));
                // The step shrinks as power rises and is chosen from the power before the change.
                // For example, starting at 30% with pressure below the band gives 34.7, 39.4,
                // 44.1, and then 47.4 once the +3.3 step applies.
                float powerIncrement =
                    powerPercent < 40 ? 4.7f :
                    powerPercent < 60 ? 3.3f :
                    powerPercent < 80 ? 2.2f :
                    powerPercent < 90 ? 1.5f :
                    1.2f;
                // Next ends regulation without checking the band.
                if (events.Contains(Event.Next)) break;
                // The band is inclusive at both ends: below PressureLo raises power up to 100,
                // above PressureHi lowers it down to 0, and anything inside ends regulation.
                if (ProcessData.PressDown.Val < testParams.PressureLo) {
                    powerPercent = Math.Min(powerPercent + powerIncrement, 100);
                }
                else if (ProcessData.PressDown.Val > testParams.PressureHi) {
                    powerPercent = Math.Max(powerPercent - powerIncrement, 0);
                }
                else {
                    break;
                }
            }

            // The whole seconds from TestStartTime until regulation ended, which is stored in the
            // result as FlowSetTime.
            flowSetTime = (int)Math.Round((DateTime.Now - ProcessData.TestStartTime).TotalSeconds);
            // Statistics start only now, so they cover the hold phase and not the pressure
            // setting.
            ProcessData.StartNewStatistics(null, ProcessData.BatchRslts.Batch.BatchNr, test, repetitionNr, 0);
            ProcessData.UpdateAllStatistics();

            // endTime is used only for the countdown text; the TimerOp is what actually ends the
            // phase.
            int endTime = StateMachine.Time + testParams.DurationPMax;
            Bridge.OnActivity(this, Resources.Strings.Test_in_progress);
            Bridge.OnTestProgress(this, new TestProgressEventArgs(test, repetitionNr, Common.Progress.Activity3));
            State
                .Create(string.Format("{0}({1}) : Starting the test", test.Method, test.Name))
                .AddOperation(checkUiOp)
                .AddOperations(temperOps)
                .AddOperation(new TimerOp(testParams.DurationPMax))
                .EnterState();
            do { // wait until the test time elapsed
                events = StateMachine.WaitRunDevsRunOps(false);
                if (events.Contains(Event.Error)) {
                    return Event.Error;
                }
                if (TestAndLogUiCmdStop(test, events)) {
                    return Event.UiCmdStop;
                }
                ProcessData.UpdateAllStatistics();
                int remains = Math.Max(endTime - StateMachine.Time, 0);
                // Remaining time over 60 is shown as minutes and seconds, for example 125 becomes
                // "2 min 5 sec"; anything up to 60 is shown in seconds.
                if (remains > 60) {
                    Bridge.OnActivity(this, String.Format("{0} ... {1} {2} {3} {4}", Resources.Strings.Test_in_progress,
                          remains / 60, "min", remains % 60, Resources.Strings.sec));
                }
                else {
                    Bridge.OnActivity(this, String.Format("{0} ... {1} s", Resources.Strings.Test_in_progress, remains));
                }
            } while (events.Contains(Event.TimerBusy));
            ProcessData.TestEndTime = DateTime.Now;
            ProcessData.StopRecordingStatistics();
            Bridge.OnActivity(this, Resources.Strings.Test_completed);

            // If the user chooses Stop, no results are recorded and the stop is returned.
            if (UIFlowControl.Stop != WaitBeginFormClosed()) {

                // If no result exists for this name and part, nothing is written into the results,
                // but progress and the CSV line are still reported.
                TestRslt rslt = ProcessData.BatchRslts.GetTestRslt(testName, test.Part);
                if (rslt != null) {
                    Results.Utils.GetCounterStates(rslt, Program.LocalSettings.Counters);
                    UpdateTempPressDensAmb(rslt);
                    // No mass, flow, volume or error measurement happens in this sequence, so
                    // those fields are set to zero.
                    rslt.DensityDiv = 0;
                    rslt.MethodClass = MelsaviaComponents.FindComponent(test.Method).ClassName;
                    rslt.StartTime = ProcessData.TestStartTime;
                    rslt.EndTime = ProcessData.TestEndTime;
                    rslt.FlowSetTime = flowSetTime;
                    rslt.TestTime = Convert.ToDouble(testParams.DurationPMax);
                    rslt.PulsesMaster = 0;
                    rslt.MassStartRaw = 0;
                    rslt.MassStart = 0;
                    rslt.MassEndRaw = 0;
                    rslt.MassEnd = 0;
                    rslt.MassOfEvapWater = 0;
                    rslt.Flow = 0;
                    rslt.VolumeMaster = 0;
                    rslt.VolumeCTV = 0;
                    rslt.ConstMasterRaw = 0;
                    rslt.ConstMaster = 0;
                    rslt.ErrorMaster = 0;
                    rslt.ErrorFlags = 0;
                    rslt.InfoFlags = 0;
                    // Positions are counted from 0 here, while PartNr receives the 1-based
                    // position number.
                    for (int id = 0; id < ProcessData.BatchRslts.WMPositionsCount; id++) {
                        if (test.IsPartCompatible(Utils.PartNr(id + 1, ProcessData.BatchRslts.Batch.Compound))) {
                            // Individual meters have one result per position; compound meters have
                            // separate cold, warm and total results.
                            if (StateMachine.Procedure.MetersKind == Common.MetersKind.Individual) {
                                MeterTestRslt meterTestRslt = ProcessData.BatchRslts.GetMeterTestRslt(testName, id, Common.CompoundMeterId.Individual);
                                if (meterTestRslt != null) {
                                    meterTestRslt.TestTime = rslt.TestTime;
                                    meterTestRslt.Error = 0;
                                    meterTestRslt.Passed = true;
                                    meterTestRslt.TestDone = true;
                                    rslt.TestDone = true;
                                }
                            }
                            else {
                                MeterTestRslt meterTestRsltCold = ProcessData.BatchRslts.GetMeterTestRslt(testName, id, Common.CompoundMeterId.Cold);
                                MeterTestRslt meterTestRsltWarm = ProcessData.BatchRslts.GetMeterTestRslt(testName, id, Common.CompoundMeterId.Warm);
                                for (int i = 0; i < 2; i++) {
                                    MeterTestRslt meterTestRslt = i == 0 ? meterTestRsltCold : meterTestRsltWarm;
                                    if (meterTestRslt != null) {
                                        meterTestRslt.TestTime = rslt.TestTime;
                                        meterTestRslt.Error = 0;
                                        meterTestRslt.Passed = true;
                                    }
                                }
                                MeterTestRslt meterTestRsltTotal = ProcessData.BatchRslts.GetMeterTestRslt(testName, id, Common.CompoundMeterId.Total);
                                if (meterTestRsltTotal != null) {
                                    meterTestRsltTotal.TestTime = rslt.TestTime;
                                    meterTestRsltTotal.Error = 0;
                                    meterTestRsltTotal.Passed = true;
                                    // Cold and warm are marked done only through this line, which
                                    // requires both of their results to be non-null whenever the
                                    // total result exists.
                                    meterTestRsltCold.TestDone = meterTestRsltWarm.TestDone = meterTestRsltTotal.TestDone = true;
                                    rslt.TestDone = true;
                                }
                            }
                        }
                    }
                    // When BenchInfo is missing, the bench defaults to id 1 and the name
                    // "testbench"; missing devices are recorded with empty names.
                    rslt.Components = Components.UpdateList(ProcessData.BatchRslts.ComponentsList, new Components(
                        ProcessData.BenchInfo != null ? ProcessData.BenchInfo.TestBenchId : 1,
                        ProcessData.BenchInfo != null ? ProcessData.BenchInfo.TestBenchName : "testbench",
                        ProcessData.inPath.Pump != null ? ProcessData.inPath.Pump.Name : string.Empty,
                        ProcessData.outPath.FlowMeter != null ? ProcessData.outPath.FlowMeter.Name : string.Empty,
                        ProcessData.outPath.Scale != null ? ProcessData.outPath.Scale.Name : string.Empty,
                        ProcessData.outPath.RegValve != null ? ProcessData.outPath.RegValve.Name : string.Empty,
                        ProcessData.outPath.Diverter != null ? ProcessData.outPath.Diverter.Name : string.Empty));
                    Bridge.OnTestCompleted(this, new TestCompletedEventArgs(testName, rslt));
                }
                Bridge.OnTestProgress(this, new TestProgressEventArgs(test, repetitionNr, Common.Progress.Done));
                // Logs one CSV line through allResults for each test that was not stopped at the
                // dialog.
                allResults.Info(TestResult2CsvLine(testName, test.Part));
            }
            else {
                // A Stop from the dialog reaches Execute as UiCmdStop, which stops all devices.
                return Event.UiCmdStop;
            }

            return Event.Done;
        }
    }
}
