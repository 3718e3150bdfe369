/*
 * Runs one repetition of a standing start/stop meter test for plain, compound or heat meter tests,
 * then writes the meter results. CheckDeviceCaps decides up front whether the rig can run the
 * method at all. Execute walks the rig through a fixed chain of states: pump start, optional
 * waits, flow setting, temperature settling, closing the start valve, begin-state entry with
 * images, the pulse-counted run, closing the valve, end-state entry and result evaluation. Each
 * state gets the UI check, the shared sampling operations and its device operations, and
 * WaitRunDevsRunOps is then polled until a finishing event arrives. Data flows through static
 * ProcessData, boxes filled by valve operations, and begin/end states stored on the register
 * readers. Any error or operator stop jumps to EndFunction, which ends statistics and, when
 * needed, stops the control board.
 */
using Common;
using Config.Entities;
using log4net;
using Results.Entities;
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using MELSAVIA.Boxes;
using MELSAVIA.Properties;
using MELSAVIA.Resources;
using MELSAVIA.Rig.ControlBoard;
using MELSAVIA.Rig.ControlBoard.Uni;
using MELSAVIA.Rig.GenericDevices;
using MELSAVIA.Rig.Network.Camera;
using MELSAVIA.Rig.Network.Camera.RoiForFixedStart;
using MELSAVIA.Rig.Operations;
using MELSAVIA.Rig.RegisterReaders;
using MELSAVIA.Rig.RegisterReaders.StandingStartStop;
using MELSAVIA.Rig.Sequences;
using MELSAVIA.Rig.TestMethods.StandingStart.HeatMeters;
using MELSAVIA.UiBridge;

namespace MELSAVIA.Rig.TestMethods.StandingStart
{
    /// <summary>
    /// Sequence for one standing start/stop repetition; state is kept in ProcessData and the
    /// register readers rather than in fields of this class, apart from the logger.
    /// </summary>
    public class StandingStartSeq : SequenceBase
    {
        /// <summary>
        /// Class-wide logger, used for the valve switch times and for image copy failures, which
        /// are logged and otherwise ignored.
        /// </summary>
        private static readonly ILog log = LogManager.GetLogger(typeof(StandingStartSeq));

        /// <summary>
        /// Check devices.
        /// </summary>
        /// <param name="test"> Check devices for this test. </param>
        /// <param name="devices"> Devices to check. </param>
        /// <param name="message"> if check fails, retunr message with reason. </param>
        /// <returns> Returns true if all needed devices are present and false othewise. </returns>
        public static bool CheckDeviceCaps(Test test, OutputPath devices, out string message)
        {
            // Checks run in a fixed order and the first failure wins, so a rig with a non-UniCB
            // board reports only the board message even when the flow meter is also missing.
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
                // On success the message is empty rather than null, so callers can print it
                // without a null check.
                message = string.Empty;
                return true;
            }
        }

        /// <summary>
        /// Execute test sequence.
        /// </summary>
        /// <param name="test"> Test to perform </param>
        /// <param name="repetitionNr"> Repetition number </param>
        /// <param name="isLastRepetition"> Is last repetition? </param>
        /// <param name="compound"> Is this a compound test? </param>
        /// <param name="heatMetersTestParams"> If null, this is a standard test;
        /// otherwise this is a heat meter test. </param>
        /// <param name="debugLevel"> Debug level. </param>
        /// <returns> Event list. </returns>
        public IList<Event> Execute(Test test, int repetitionNr, bool isLastRepetition, bool compound, TestParams heatMetersTestParams, DebugMode debugLevel)
        {
            // Range check first: a single-range flow meter whose GetRange returns -1 for the
            // test's temperature limits ends the call at once with ConfigurationError. This return
            // bypasses EndFunction, so no state is entered, no statistics are stopped and StopAll
            // is not called.
            IControlBoard controlBoard = StateMachine.ControlBoardMain;
            if ((ProcessData.outPath.FlowMeter is IFlowMeterSingle) &&
                (ProcessData.outPath.FlowMeter as IFlowMeterSingle).GetRange(test.TempLimLo, test.TempLimHi) == -1)
            {
                IList<Event> error1 = new List<Event>()    // Stick to error format used by operations (IOperation)
                {
                    Event.ConfigurationError
                };
                Bridge.OnError(this, Strings.Flow_meter_temperature_range_does_not_fit_this_test_conditions);
                return error1;
            }

            IList<Event> eventsList;
            // Number of positions whose begin state is read from the form for plain tests; taking
            // the minimum keeps the index inside both the bench meter count and the reader array,
            // e.g. 10 meters and 8 readers give 8.
            int outMtrRegRdPntsMax = Math.Min(ProcessData.BenchInfo.WaterMetersCount, ProcessData.sensPath.RegisterReaders.Length);

            // Boxes passed by reference into the start and stop valve operations; they are filled
            // when the valve switches and read back for the test time and diverter values in the
            // results.
            DateTimeBox startTime = new DateTimeBox();
            DateTimeBox endTime = new DateTimeBox();
            MELSAVIA.Boxes.FloatBox startFlowDivVal = new MELSAVIA.Boxes.FloatBox();
            MELSAVIA.Boxes.FloatBox endFlowDivVal = new MELSAVIA.Boxes.FloatBox();

            // Created anew on every call; the same instance is added to every state below, so the
            // UI check runs in each phase of this repetition.
            checkUiOp = new CheckUIOp(true);

            // The last argument is true only for heat meter tests, which log a different
            // process-data layout.
            processDataLoggingOp = new ProcessDataLoggingOp(processDataLogger, this, heatMetersTestParams != null);

            // Setting filters and Pid coefficients
            if (controlBoard is UniCB)
            {
                #region Pid

                // One filter value per pulse input; only readers whose Position is 1 to 8 are
                // stored, at index Position - 1 (Position 3 goes to filters[2]). Other slots keep
                // 0, and readers with a position outside that range are skipped.
                int[] filters = new int[8];
                if (ProcessData.sensPath != null)
                {
                    if (ProcessData.sensPath.RegisterReaders != null)
                    {
                        foreach (var regRead in ProcessData.sensPath.RegisterReaders)
                        {
                            if (regRead is IRegReaderPulses && (regRead as IRegReaderPulses).Position >= 1 && (regRead as IRegReaderPulses).Position <=8)
                            {
                                filters[((IRegReaderPulses)regRead).Position - 1] = ((IRegReaderPulses)regRead).Filter;
                            }
                        }
                    }
                }

                (controlBoard as UniCB).SetFiltersPidShortPulses(filters, ProcessData.outPath.PidCoef, test.ShortPulses);

                #endregion
            }

            #region SampleWaterTempAndPressOps

            // Sampling operations built once and added to every later state, so temperatures and
            // pressures keep updating throughout the test. Each op is bound by ref to a
            // ProcessData field, which the temperature checks, energy sums and results read later.
            IList<IOperation> sampleWaterTempAndPressOps = new List<IOperation>();
            if (ProcessData.benchPath.TempMtrUp != null)
            {
                sampleWaterTempAndPressOps.Add(ProcessData.benchPath.TempMtrUp.ReadTempOp(ref ProcessData.TempUp));
            }
            if (ProcessData.benchPath.TempMtrDown != null)
            {
                sampleWaterTempAndPressOps.Add(ProcessData.benchPath.TempMtrDown.ReadTempOp(ref ProcessData.TempDown));
            }
            if (ProcessData.outPath.TempMtrDiv != null)
            {
                sampleWaterTempAndPressOps.Add(ProcessData.outPath.TempMtrDiv.ReadTempOp(ref ProcessData.TempDiv));
            }
            if (ProcessData.benchPath.PressMtrUp != null)
            {
                sampleWaterTempAndPressOps.Add(ProcessData.benchPath.PressMtrUp.ReadPressureOp(ref ProcessData.PressUp));
            }
            if (ProcessData.benchPath.PressMtrDown != null)
            {
                sampleWaterTempAndPressOps.Add(ProcessData.benchPath.PressMtrDown.ReadPressureOp(ref ProcessData.PressDown));
            }
            if (ProcessData.benchPath.PressMtrDelta != null)
            {
                sampleWaterTempAndPressOps.Add(ProcessData.benchPath.PressMtrDelta.ReadPressureOp(ref ProcessData.PressDelta));
            }
            // The electric meters are read through ReadPressureOp into the Electric fields of
            // ProcessData.
            if (ProcessData.benchPath.ElectricMtrUp != null)
            {
                sampleWaterTempAndPressOps.Add(ProcessData.benchPath.ElectricMtrUp.ReadPressureOp(ref ProcessData.ElectricUp));
            }
            if (ProcessData.benchPath.ElectricMtrDown != null)
            {
                sampleWaterTempAndPressOps.Add(ProcessData.benchPath.ElectricMtrDown.ReadPressureOp(ref ProcessData.ElectricDown));
            }
            if (ProcessData.benchPath.ElectricMtrDelta != null)
            {
                sampleWaterTempAndPressOps.Add(ProcessData.benchPath.ElectricMtrDelta.ReadPressureOp(ref ProcessData.ElectricDelta));

            }
            // With a heat meter path, all four reference thermometers are sampled; the temperature
            // stability loop and the energy sums below depend on these four values.
            if (ProcessData.heatMetersPath != null)
            {
                sampleWaterTempAndPressOps.Add(ProcessData.heatMetersPath.TMeterRefWarm1.ReadTempOp(ref ProcessData.TempRefHi1));
            }
            if (ProcessData.heatMetersPath != null)
            {
                sampleWaterTempAndPressOps.Add(ProcessData.heatMetersPath.TMeterRefWarm2.ReadTempOp(ref ProcessData.TempRefHi2));
            }
            if (ProcessData.heatMetersPath != null)
            {
                sampleWaterTempAndPressOps.Add(ProcessData.heatMetersPath.TMeterRefCold1.ReadTempOp(ref ProcessData.TempRefLo1));
            }
            if (ProcessData.heatMetersPath != null)
            {
                sampleWaterTempAndPressOps.Add(ProcessData.heatMetersPath.TMeterRefCold2.ReadTempOp(ref ProcessData.TempRefLo2));
            }

            #endregion

            // Done is the result unless a later step sets an error, stop or error-flag event; it
            // is what the caller gets back when all steps finish normally.
            Event result = Event.Done;
            // Target pulse count for the run, e.g. Volume 10 and LtrPerPulse 0.01 give 1000;
            // Convert.ToInt32 rounds to the nearest integer, with ties going to the even number.
            int nrOfImpulses = Convert.ToInt32(test.Volume / ProcessData.outPath.FlowMeter.LtrPerPulse);

            // First state only samples data and checks the UI, so the values are current before
            // the test is announced; the loop waits while any operation still reports Busy.
            State sampleWaterTempAndPress = State.Create(string.Format("{0}({1}) : Measuring process data", test.Method, test.Name));
            sampleWaterTempAndPress.AddOperation(checkUiOp);
            sampleWaterTempAndPress.AddOperations(sampleWaterTempAndPressOps).EnterState();

            do
            {
                eventsList = StateMachine.WaitRunDevsRunOps(false);
                if (eventsList.Contains(Event.Error))
                {
                    result = Event.Error;
                    goto EndFunction;
                }
                else if (TestAndLogUiCmdStop(test, eventsList))
                {
                    result = Event.UiCmdStop;
                    goto EndFunction;
                }
            }
            while (eventsList.Contains(Event.Busy));

            // The UI learns the selected test and the device paths only after the first sampling
            // round has finished.
            Bridge.OnTestSelected(
                this,
                new TestSelectedEventArgs(
                    test, repetitionNr, ProcessData.inPath, ProcessData.benchPath, ProcessData.outPath,
                    ProcessData.sensPath, ProcessData.heatMetersPath));

            // Result key for this repetition; the same name is used to look up the test result,
            // the meter results and the CSV line at the end.
            string testName = Results.Utils.GetTestName(test.Name, test.Repeats, repetitionNr);
            // Stays null for plain tests and is passed to AddOperation as is in the following
            // states.
            IOperation messageBoxOp = null;
            // A prompt exists only for heat meter tests. If the operator stops at the begin form,
            // the method jumps to the end with a stop result.
            if (heatMetersTestParams != null && !string.IsNullOrEmpty(heatMetersTestParams.Prompt))
            {
                if (UIFlowControl.Stop == WaitBeginFormClosed())
                {
                    result = Event.UiCmdStop;
                    goto EndFunction;
                }
                messageBoxOp = new MessageBoxOp(heatMetersTestParams.Prompt);
            }

            Bridge.OnActivity(this, Strings.Starting_the_pump);
            Bridge.OnTestProgress(this, new TestProgressEventArgs(test, repetitionNr, Progress.StartingTest));

            // Start of the flow-setting period; flowSetTime below measures from here, so it
            // includes the pump start and every optional wait.
            int startTimeFlow = StateMachine.Time;
            // Pumps of type IPumpFM are switched on with the test's pump power before the valve
            // state; other pumps are only handled through SetValvesOp.
            if (ProcessData.inPath.Pump is IPumpFM)
            {
                (ProcessData.inPath.Pump as IPumpFM).TurnOn(test.PumpPower);
            }

            State startPump = State.Create(string.Format("{0}({1}) : Starting the pump", test.Method, test.Name));
            startPump.AddOperation(checkUiOp);
            startPump.AddOperations(sampleWaterTempAndPressOps);
            startPump.AddOperation(messageBoxOp);
            // The pump's valve setting is added only when a pump exists; the loop below waits
            // until the valves stop reporting ValvesBusy.
            startPump.AddOperation(ProcessData.inPath.Pump != null ? controlBoard.SetValvesOp(ProcessData.inPath.Pump, null) : null);
            startPump.EnterState();

            do
            {
                eventsList = StateMachine.WaitRunDevsRunOps(false);
                Bridge.OnTestProgress(this, new TestProgressEventArgs(test, repetitionNr, Progress.StartingTest));
                // A stop is checked before an error here, so when both arrive in one poll the
                // result is UiCmdStop.
                if (TestAndLogUiCmdStop(test, eventsList))
                {
                    result = Event.UiCmdStop;
                    goto EndFunction;
                }
                else if (eventsList.Contains(Event.Error))
                {
                    result = Event.Error;
                    goto EndFunction;
                }
            }
            while (eventsList.Contains(Event.ValvesBusy));

            // Optional settling time after pump start; the loop ends only on TimerExpired or an
            // operator stop, as errors are not checked in this wait.
            if (test.TimePump2StartV > 0)
            {
                State waitAfterStartPump = State.Create(string.Format("{0}({1}) : Waiting after the pump started", test.Method, test.Name));
                waitAfterStartPump.AddOperation(checkUiOp);
                waitAfterStartPump.AddOperations(sampleWaterTempAndPressOps);
                waitAfterStartPump.AddOperation(new TimerOp(test.TimePump2StartV));
                waitAfterStartPump.AddOperation(messageBoxOp);
                waitAfterStartPump.EnterState();

                do
                {
                    eventsList = StateMachine.WaitRunDevsRunOps(false);
                    Bridge.OnTestProgress(this, new TestProgressEventArgs(test, repetitionNr, Progress.StartingTest));
                    if (TestAndLogUiCmdStop(test, eventsList))
                    {
                        result = Event.UiCmdStop;
                        goto EndFunction;
                    }
                }
                while (!eventsList.Contains(Event.TimerExpired));

            }

            // The stop backflow valve is opened only on benches that have one; the loop waits for
            // ValvesSet rather than for ValvesBusy to clear.
            if (ProcessData.benchPath.StopBFValve != null)
            {
                State kStopBFValve = State.Create(string.Format("{0}({1}) : Opening the stop backflow valve", test.Method, test.Name));
                kStopBFValve.AddOperation(checkUiOp);
                kStopBFValve.AddOperations(sampleWaterTempAndPressOps);
                kStopBFValve.AddOperation(controlBoard.SetValvesOp(ProcessData.benchPath.StopBFValve, null));
                kStopBFValve.AddOperation(messageBoxOp);
                kStopBFValve.EnterState();

                do
                {
                    eventsList = StateMachine.WaitRunDevsRunOps(false);
                    if (TestAndLogUiCmdStop(test, eventsList))
                    {
                        result = Event.UiCmdStop;
                        goto EndFunction;
                    }
                    else if (eventsList.Contains(Event.Error))
                    {
                        result = Event.Error;
                        goto EndFunction;
                    }
                }
                while (!eventsList.Contains(Event.ValvesSet));
            }

            // Optional wait before flow setting, same pattern as the post-pump wait: it ends on
            // TimerExpired or a stop.
            if (test.TimeBeforeFlow > 0)
            {
                State kBeforeFlow = State.Create(string.Format("{0}({1}) : Waiting before flow setting process starts", test.Method, test.Name));
                kBeforeFlow.AddOperation(checkUiOp);
                kBeforeFlow.AddOperations(sampleWaterTempAndPressOps);
                kBeforeFlow.AddOperation(new TimerOp(test.TimeBeforeFlow));
                kBeforeFlow.AddOperation(messageBoxOp);
                kBeforeFlow.EnterState();

                do
                {
                    eventsList = StateMachine.WaitRunDevsRunOps(false);
                    Bridge.OnTestProgress(this, new TestProgressEventArgs(test, repetitionNr, Progress.StartingTest));
                    if (TestAndLogUiCmdStop(test, eventsList))
                    {
                        result = Event.UiCmdStop;
                        goto EndFunction;
                    }
                }
                while (!eventsList.Contains(Event.TimerExpired));
            }

            Bridge.OnActivity(this, Strings.Setting_the_flow);
            // The IPumpFM pump is switched on again with the same power before the flow is set.
            if (ProcessData.inPath.Pump is IPumpFM)
            {
                (ProcessData.inPath.Pump as IPumpFM).TurnOn(test.PumpPower);
            }

            State pumpOn = State.Create(string.Format("{0}({1}) : Pump on", test.Method, test.Name));
            pumpOn.AddOperation(checkUiOp);
            pumpOn.AddOperations(sampleWaterTempAndPressOps);
            // Unlike the pump start state, the pump is used here without a null check.
            pumpOn.AddOperation(StateMachine.ControlBoardMain.SetValvesOp(ProcessData.inPath.Pump, null));
            pumpOn.AddOperation(messageBoxOp);
            pumpOn.EnterState();

            do
            {
                eventsList = StateMachine.WaitRunDevsRunOps(false);
                Bridge.OnTestProgress(this, new TestProgressEventArgs(test, repetitionNr, Progress.StartingTest));
                if (TestAndLogUiCmdStop(test, eventsList))
                {
                    result = Event.UiCmdStop;
                    goto EndFunction;
                }
            }
            while (eventsList.Contains(Event.ValvesBusy));

            // The start valve is opened before regulation so that water flows while the flow is
            // being set.
            State startV = State.Create(string.Format("{0}({1}) : Start valve open", test.Method, test.Name));
            startV.AddOperation(checkUiOp);
            startV.AddOperations(sampleWaterTempAndPressOps);
            startV.AddOperation(controlBoard.OpenStartValveOp());
            startV.AddOperation(messageBoxOp);
            startV.EnterState();

            do
            {
                eventsList = StateMachine.WaitRunDevsRunOps(false);
                Bridge.OnTestProgress(this, new TestProgressEventArgs(test, repetitionNr, Progress.StartingTest));
                if (TestAndLogUiCmdStop(test, eventsList))
                {
                    result = Event.UiCmdStop;
                    goto EndFunction;
                }
            }
            while (eventsList.Contains(Event.ValvesBusy));

            // Regulates towards the test's flow range using the reference flow box; the loop ends
            // on FlowReached or Next. An argument error or a regulation valve timeout ends the
            // test, the latter as RecoverableError with a UI error message.
            State setFlow = State.Create(string.Format("{0}({1}) : Setting the flow", test.Method, test.Name));
            setFlow.AddOperation(checkUiOp);
            setFlow.AddOperations(sampleWaterTempAndPressOps);
            setFlow.AddOperation(controlBoard.SetFlowOp(test.QfromM3ph(), test.QtoM3ph(), ProcessData.RefFlow, 300));
            setFlow.AddOperation(messageBoxOp);
            setFlow.EnterState();

            do
            {
                eventsList = StateMachine.WaitRunDevsRunOps(false);
                Bridge.OnTestProgress(this, new TestProgressEventArgs(test, repetitionNr, Progress.StartingTest));
                if (eventsList.Contains(Event.OpArgumentError))
                {
                    result = Event.OpArgumentError;
                    goto EndFunction;
                }
                else if (TestAndLogUiCmdStop(test, eventsList))
                {
                    result = Event.UiCmdStop;
                    goto EndFunction;
                }
                else if (eventsList.Contains(Event.RegulValveTimeOut))
                {
                    Bridge.OnError(this, Strings.Flow_adjustment_failed);
                    result = Event.RecoverableError;
                    goto EndFunction;
                }
            }
            while (!eventsList.Contains(Event.Next) && !eventsList.Contains(Event.FlowReached));
            // Example: flow reached at machine time 245 with startTimeFlow 200 gives a flow set
            // time of 45.
            int flowSetTime = StateMachine.Time - startTimeFlow;

            // Heat meter tests wait for stable reference temperatures; otherwise, when the test
            // names a temperature control and both bench thermometers exist, the test waits for
            // the water temperature limits. When neither holds, no temperature wait takes place.
            if (heatMetersTestParams != null && ProcessData.heatMetersPath != null)
            {
                Bridge.OnActivity(this, Strings.Setting_temperature);

                // lastOkTime marks the last check, not the last success; the two averages start at
                // 0, so the first check fails the change-in-time condition unless the averages are
                // near 0, and at least two checks more than 10 time units apart are needed.
                int lastOkTime = StateMachine.Time;
                double lastAveWarm = 0.0;
                double lastAveCold = 0.0;
                State checkT = State.Create(string.Format("{0}({1}) : Checking if the temperature is stable", test.Method, test.Name));
                checkT.AddOperation(checkUiOp);
                checkT.AddOperations(sampleWaterTempAndPressOps);
                checkT.AddOperation(messageBoxOp);
                checkT.EnterState();

                while (true)
                {
                    eventsList = StateMachine.WaitRunDevsRunOps(false);
                    if (TestAndLogUiCmdStop(test, eventsList))
                    {
                        result = Event.UiCmdStop;
                        goto EndFunction;
                    }
                    if (eventsList.Contains(Event.Next))
                    {
                        // Either init processes completed or timout expired!
                        break;
                    }
                    // Checks start only once all four reference thermometers report a non-zero
                    // value; until then the loop just keeps polling.
                    if ((ProcessData.TempRefHi1.Val   != 0) && 
                        (ProcessData.TempRefHi2.Val   != 0) && 
                        (ProcessData.TempRefLo1.Val   != 0) && 
                        (ProcessData.TempRefLo2.Val   != 0))
                    {
                        // A check runs when more than 10 time units have passed since the last
                        // one; a negative difference also starts a check.
                        if (StateMachine.Time - lastOkTime > 10 || StateMachine.Time - lastOkTime < 0)
                        {
                            double aveRefHot = (ProcessData.TempRefHi1.Val + ProcessData.TempRefHi2.Val) / 2;
                            double aveRefCold = (ProcessData.TempRefLo1.Val + ProcessData.TempRefLo2.Val) / 2;
                            // Stable means both averages are inside their ranges, each moved no
                            // more than its allowed change since the last check, and each
                            // thermometer pair agrees within its delta. Example: warm 70.2 then
                            // 70.25 with ChangeInTimeWarm 0.1 passes that condition.
                            if (heatMetersTestParams.TempWarmLo <= aveRefHot && aveRefHot <= heatMetersTestParams.TempWarmHi &&
                                heatMetersTestParams.TempColdLo <= aveRefCold && aveRefCold <= heatMetersTestParams.TempColdHi &&
                                Math.Abs(aveRefHot - lastAveWarm) <= heatMetersTestParams.ChangeInTimeWarm &&
                                Math.Abs(aveRefCold - lastAveCold) <= heatMetersTestParams.ChangeInTimeCold &&
                                Math.Abs(ProcessData.TempRefHi1.Val - ProcessData.TempRefHi2.Val) <= heatMetersTestParams.DeltaTempWarm &&
                                Math.Abs(ProcessData.TempRefLo1.Val - ProcessData.TempRefLo2.Val) <= heatMetersTestParams.DeltaTempCold)
                            {
                                break;  // Temperature and temperature change are within limits. Exit from loop.
                            }
                            else
                            {
                                // On failure the current time and averages become the reference
                                // for the next check, so each check compares against the previous
                                // one.
                                lastOkTime = StateMachine.Time;
                                lastAveWarm = aveRefHot;
                                lastAveCold = aveRefCold;
                            }
                        }
                    }
                }

            }
            else if (!string.IsNullOrEmpty(test.TempControl) && 
                     ProcessData.benchPath.TempMtrUp != null && 
                     ProcessData.benchPath.TempMtrDown != null)
            {
                Bridge.OnActivity(this, Strings.Setting_temperature);
                State setTemp = State.Create(string.Format("{0}({1}) : Wait until the water temperature is within limits", test.Method, test.Name));
                setTemp.AddOperation(checkUiOp);
                setTemp.AddOperations(sampleWaterTempAndPressOps);
                setTemp.EnterState();
                do
                {
                    eventsList = StateMachine.WaitRunDevsRunOps(false);
                    if (TestAndLogUiCmdStop(test, eventsList))
                    {
                        result = Event.UiCmdStop;
                        goto EndFunction;
                    }
                }
                // Keeps waiting while no Next arrived and either bench temperature is outside
                // TempLimLo..TempLimHi; e.g. with limits 15..25, TempUp 24 and TempDown 26 keep
                // the loop running.
                while (!eventsList.Contains(Event.Next) && (
                    ProcessData.TempUp.Val < test.TempLimLo || ProcessData.TempUp.Val > test.TempLimHi ||
                    ProcessData.TempDown.Val < test.TempLimLo || ProcessData.TempDown.Val > test.TempLimHi));
            }

            Bridge.OnActivity(this, Strings.Stopping_flow_for_the_fixed_start);
            // This state carries only the UI check and sampling, so the flow-setting operation is
            // not part of it; a single poll is made instead of a loop.
            State stopRegulation = State.Create(string.Format("{0}({1}) : Stop flow regulation", test.Method, test.Name));
            stopRegulation.AddOperation(checkUiOp);
            stopRegulation.AddOperations(sampleWaterTempAndPressOps);
            stopRegulation.EnterState();
            eventsList = StateMachine.WaitRunDevsRunOps(false); ;
            if (eventsList.Contains(Event.Error))
            {
                result = Event.Error;
                goto EndFunction;
            }
            if (TestAndLogUiCmdStop(test, eventsList))
            {
                result = Event.UiCmdStop;
                goto EndFunction;
            }

            // The pulse operation is asked for twice the computed pulse count and is added to
            // every state from here until the valve closes at the end, so the same instance spans
            // the whole run.
            IOperation startValveStartPulsesOp = controlBoard.StandingStartStopTestOp(test, 2 * nrOfImpulses, false);
            // Built here but added only to the measurement state; it takes no 300 timeout like the
            // earlier flow setting, but int.MaxValue and TimeBeforeFlow.
            IOperation StartStopTestOp = controlBoard.SetFlowOp(test.QfromM3ph(), test.QtoM3ph(), ProcessData.RefFlow, int.MaxValue, test.TimeBeforeFlow);

            State startValvePulsesOn = State.Create(string.Format("{0}({1}) : Start the standing start/stop test", test.Method, test.Name));
            startValvePulsesOn.AddOperation(checkUiOp);
            startValvePulsesOn.AddOperations(sampleWaterTempAndPressOps);
            startValvePulsesOn.AddOperation(startValveStartPulsesOp);
            startValvePulsesOn.EnterState();

            // Exactly three polls with the pulse operation running, whatever events arrive, unless
            // an error or stop ends the test.
            for (int i = 0; i < 3; i++)
            {
                // Wait for a few cycles or some other event
                eventsList = StateMachine.WaitRunDevsRunOps(false);
                if (eventsList.Contains(Event.Error))
                {
                    result = Event.Error;
                    goto EndFunction;
                }
                if (TestAndLogUiCmdStop(test, eventsList))
                {
                    result = Event.UiCmdStop;
                    goto EndFunction;
                }
            }

            int refPulsesStart;

            // The start valve is closed for the standing start while the pulse operation keeps
            // running; the loop waits for ValvesSet.
            State closeStart = State.Create(string.Format("{0}({1}) : Close the start/stop valve before test", test.Method, test.Name));
            closeStart.AddOperation(checkUiOp);
            closeStart.AddOperations(sampleWaterTempAndPressOps);
            closeStart.AddOperation(startValveStartPulsesOp);
            closeStart.AddOperation(controlBoard.CloseStartValveOp());
            closeStart.EnterState();

            do
            {
                // Wait fo event
                eventsList = StateMachine.WaitRunDevsRunOps(false);
                if (eventsList.Contains(Event.Error))
                {
                    result = Event.Error;
                    goto EndFunction;
                }
                if (TestAndLogUiCmdStop(test, eventsList))
                {
                    result = Event.UiCmdStop;
                    goto EndFunction;
                }
            }
            while (!eventsList.Contains(Event.ValvesSet));

            LogProcessDataTestInfo(processDataLogger, test.Procedure.Name, test.Name);

            // Baseline for the end-of-test flow and CTV volume, which are computed from
            // controlBoard.RefPulses minus this value.
            refPulsesStart = 0;

            //=== Images ===
            //==============
            IHasWMStatesForm DES = MelsaviaComponents.FindComponent(StateMachine.Procedure.DataEntry) as IHasWMStatesForm;
            // Without a data entry component of type IHasWMStatesForm, no images are taken, no
            // form is shown and no begin or end states are set on the readers.
            if (DES != null)
            {
                string fileName = string.Format("{0}-start.bmp", test.Name);
                if (DES is IDataEntryForCamera)
                {
                    // Every reader position gets a path in the temp folder for its batch and its
                    // one-based position, but only still-camera readers grab an image; other
                    // positions get a path with no file behind it.
                    string[] imageStartPath = new string[ProcessData.sensPath.RegisterReaders.Length];
                    State takeImage = State.Create(string.Format("{0}({1}) : Grabbing images", test.Method, test.Name));
                    takeImage.AddOperation(checkUiOp);
                    takeImage.AddOperations(sampleWaterTempAndPressOps);
                    takeImage.AddOperation(startValveStartPulsesOp);
                    for (int regReadPos = 0; regReadPos < ProcessData.sensPath.RegisterReaders.Length; regReadPos++)
                    {
                        IRegReaderStillCamera regReaderCam = ProcessData.sensPath.RegisterReaders[regReadPos] as IRegReaderStillCamera;
                        if (regReaderCam != null)
                        {
                            string rootTemp = @"C:\Melsavia\Images\Temp\";
                            string dirTemp = Path.Combine(rootTemp, ProcessData.BatchRslts.Batch.BatchNr.ToString(), (regReadPos + 1).ToString());
                            System.IO.Directory.CreateDirectory(dirTemp);
                            imageStartPath[regReadPos] = Path.Combine(dirTemp, fileName);
                            takeImage.AddOperation(regReaderCam.GrabImageOp(imageStartPath[regReadPos]));
                        }
                        else
                        {
                            string rootTemp = @"C:\Melsavia\Images\Temp\";
                            string dirTemp = Path.Combine(rootTemp, ProcessData.BatchRslts.Batch.BatchNr.ToString(), (regReadPos + 1).ToString());
                            System.IO.Directory.CreateDirectory(dirTemp);
                            imageStartPath[regReadPos] = Path.Combine(dirTemp, fileName);                            
                        }
                    }
                    takeImage.EnterState();
                    // An error or stop here ends the test. Otherwise the start images are handed
                    // to the form and the sequence continues to the begin-state form.
                    do
                    {
                        // Wait fo event
                        eventsList = StateMachine.WaitRunDevsRunOps(false);
                        Bridge.OnTestProgress(this, new TestProgressEventArgs(test, repetitionNr, Progress.MeasurementInProgress));
                        if (eventsList.Contains(Event.Error))
                        {
                            result = Event.Error;
                            goto EndFunction;
                        }
                        if (TestAndLogUiCmdStop(test, eventsList))
                        {
                            result = Event.UiCmdStop;
                            goto EndFunction;
                        }
                    }
                    while (eventsList.Contains(Event.CameraBusy));
                    (DES as IDataEntryForCamera).StartImages = imageStartPath;
                }
                Bridge.OnActivity(this, Strings.Enter_water_meter_data);
                // The operator enters the begin states in a modeless form; the loop waits until
                // the form closes, and only a stop ends the test here.
                State showForm = State.Create(string.Format("{0}({1}) : Entering begin-state", test.Method, test.Name));
                showForm.AddOperation(checkUiOp);
                showForm.AddOperations(sampleWaterTempAndPressOps);
                showForm.AddOperation(startValveStartPulsesOp);
                showForm.AddOperation(DES.ShowTestStartFormOp(ProcessData.sensPath.RegisterReaders));
                showForm.EnterState();

                // Wait fo event
                do
                {
                    eventsList = StateMachine.WaitRunDevsRunOps(false);
                    if (TestAndLogUiCmdStop(test, eventsList))
                    {
                        result = Event.UiCmdStop;
                        goto EndFunction;
                    }
                }
                while (!eventsList.Contains(Event.ModelessFormClosed));

                if (heatMetersTestParams != null)
                {
                    for (int i = 0; i < Data.HeatMetersCount; i++)
                    {
                        // Heat meter readers come in pairs per meter: index 2i holds volume and
                        // 2i+1 holds energy, e.g. meter 1 uses readers 2 and 3. The energy begin
                        // state comes from the heat meter form and is cast to float.
                        RegisterReader volReader = ProcessData.sensPath.RegisterReaders[2 * i] as RegisterReader;
                        RegisterReader engReader = ProcessData.sensPath.RegisterReaders[2 * i + 1] as RegisterReader;
                        if (volReader != null)
                        {
                            volReader.BeginWMState = DES.WMStartState(i);
                        }
                        if (engReader != null && DES is IHasHeatMtrStatesForm)
                        {
                            engReader.BeginWMState = (float)(DES as IHasHeatMtrStatesForm).EnergyStartState(i);
                        }
                    }
                }
                else
                {
                    // Plain tests copy the begin state at each position to any of the three reader
                    // types that store one; other reader types are left unchanged.
                    for (int regReadPos = 0; regReadPos < outMtrRegRdPntsMax; regReadPos++)
                    {
                        IRegReader regReader = ProcessData.sensPath.RegisterReaders[regReadPos];
                        if (regReader is RegisterReader)
                        {
                            (regReader as RegisterReader).BeginWMState = DES.WMStartState(regReadPos);
                        }
                        if (regReader is Roi)
                        {
                            (regReader as Roi).BeginWMState = DES.WMStartState(regReadPos);
                        }
                        if (regReader is MELSAVIA.Rig.Network.Camera.RoiForFixedStartKeyence.Roi)
                        {
                            (regReader as MELSAVIA.Rig.Network.Camera.RoiForFixedStartKeyence.Roi).BeginWMState = DES.WMStartState(regReadPos);
                        }
                    }
                }

                // When saving is on, each still-camera image is copied from the temp folder to the
                // permanent folder for the same batch and position, overwriting any existing file.
                // The target name comes from the form, or the temp file name if that is empty;
                // copy errors are logged and skipped.
                if (DES is IDataEntryForCamera && (DES as IDataEntryForCamera).SaveImages)
                {
                    for (int regReadPos = 0; regReadPos < ProcessData.sensPath.RegisterReaders.Length; regReadPos++)
                    {
                        if (ProcessData.sensPath.RegisterReaders[regReadPos] is IRegReaderStillCamera)
                        {
                            string rootTemp = @"C:\Melsavia\Images\Temp\";
                            string dirTemp = Path.Combine(rootTemp, ProcessData.BatchRslts.Batch.BatchNr.ToString(), (regReadPos + 1).ToString());
                            string rootImages = @"C:\Melsavia\Images\";
                            string dir = Path.Combine(rootImages, ProcessData.BatchRslts.Batch.BatchNr.ToString(), (regReadPos + 1).ToString());
                            try
                            {
                                if (File.Exists(Path.Combine(dirTemp, fileName)))
                                {
                                    System.IO.Directory.CreateDirectory(dir);
                                    string s = string.IsNullOrEmpty((DES as IDataEntryForCamera).TestStartImgName(regReadPos, testName)) ? fileName : (DES as IDataEntryForCamera).TestStartImgName(regReadPos, testName);
                                    File.Copy(Path.Combine(dirTemp, fileName), Path.Combine(dir, s), true);
                                }
                            }
                            catch (Exception x)
                            {
                                log.ErrorFormat("Failed to copy image {0} to {1}: {2}", fileName, dir, x.Message);
                            }
                        }
                    }
                }

            }

            // The measurement header layout must match the logging op, which writes the heat meter
            // layout for heat meter tests.
            if (ProcessData.heatMetersPath == null)
            {
                LogProcessDataHeader(processDataLogger, "Measurement");
            }
            else
            {
                LogProcessDataHeaderHeatMeters(processDataLogger, "Measurement");
            }
            Bridge.OnActivity(this, Strings.Test_in_progress);
            // Wall-clock start time for the result, while StartTime below holds the machine time
            // used by the state machine.
            ProcessData.TestStartTime = DateTime.Now;

            ProcessData.StartTime = StateMachine.Time;
            // Used only for the remaining-time display; the run itself ends on the pulse count or
            // on TestCompleted or Next.
            int timeOut = StateMachine.Time + (int)test.TestTime;
            // The last argument is a tenth of the test time, at least 5: TestTime 30 gives 5 and
            // TestTime 120 gives 12.
            ProcessData.StartNewStatistics(ProcessData.outPath.FlowMeter,
                ProcessData.BatchRslts.Batch.BatchNr, test, repetitionNr, Math.Max((int)(test.TestTime / 10), 5));

            // Pulse baseline for the run; the loop stops once controlBoard.RefPulses reaches this
            // baseline plus nrOfImpulses, e.g. 5000 + 1000 = 6000.
            int refImpPassed = ProcessData.RefPulses;
            State passTest = State.Create(string.Format("{0}({1}) : Starting the test", test.Method, test.Name));
            passTest.AddOperation(checkUiOp);
            passTest.AddOperations(sampleWaterTempAndPressOps);
            // Opening the start valve fills startTime and startFlowDivVal, which the results read
            // back as the test time start and DiverterStart.
            passTest.AddOperation(controlBoard.OpenStartValveOp(startTime, startFlowDivVal));
            passTest.AddOperation(startValveStartPulsesOp);
            passTest.AddOperation(StartStopTestOp);
            passTest.AddOperation(processDataLoggingOp);
            passTest.EnterState();

            int localTimeTest;
            do
            {
                eventsList = StateMachine.WaitRunDevsRunOps(false);
                if (eventsList.Contains(Event.OpArgumentError))
                {
                    result = Event.OpArgumentError;
                    goto EndFunction;
                }
                else if (eventsList.Contains(Event.Error))
                {
                    result = Event.Error;
                    goto EndFunction;
                }
                if (TestAndLogUiCmdStop(test, eventsList))
                {
                    result = Event.UiCmdStop;
                    goto EndFunction;
                }
                // Remaining time clamped at 0; above 60 it is shown as minutes and seconds, e.g.
                // 125 shows as 2 min 5 sec, otherwise as plain seconds.
                localTimeTest = Math.Max(timeOut - StateMachine.Time, 0);
                if (localTimeTest > 60)
                {
                    Bridge.OnActivity(this, string.Format("{0} ... {1} {2} {3} {4}", Strings.Test_in_progress, localTimeTest / 60, "min", localTimeTest % 60, Strings.sec));
                }
                else
                {
                    Bridge.OnActivity(this, string.Format("{0} ... {1} s", Strings.Test_in_progress, localTimeTest));
                }
                // Reference frequency and flow are refreshed on each poll before the statistics
                // update, so the flow statistics used in the results come from these readings.
                ProcessData.RefFrequency.Val = controlBoard.RefFrequency;
                ProcessData.RefFlow.Val = ProcessData.outPath.FlowMeter.ReadFlow();
                ProcessData.UpdateAllStatistics();

                if (heatMetersTestParams != null)
                {
                    // A zero lastEnergyUpdateTime marks the first poll; it only records the time
                    // so that energy is summed from the next poll on.
                    if (ProcessData.lastEnergyUpdateTime == 0)
                    {
                        // Do not update on the first time.
                        ProcessData.lastEnergyUpdateTime = StateMachine.Time;
                    }
                    else
                    {
                        // Energy for the pulses since the last update: vol = LtrPerPulse *
                        // RefPulsesDelta. Example: 0.01 * 100 = 1 litre with averages 70 and 40
                        // gives 0.001 * 1 * 30 * k = 0.03k, where k is the heat coefficient.
                        double aveWarm = (ProcessData.TempRefHi1.Val + ProcessData.TempRefHi2.Val) / 2;
                        double aveCold = (ProcessData.TempRefLo1.Val + ProcessData.TempRefLo2.Val) / 2;
                        double vol = ProcessData.outPath.FlowMeter.LtrPerPulse * ProcessData.RefPulsesDelta;
                        double energyPart = 0.001 * vol * (aveWarm - aveCold) * Formulas.HeatCoefficientWater(16, aveWarm, aveCold, heatMetersTestParams.FlowMeasuredAtHiTempPipe);
                        ProcessData.Energy.Update(energyPart);
                        ProcessData.VolumeForEnergy.Update(vol);
                        ProcessData.lastEnergyUpdateTime = StateMachine.Time;
                    }
                }

                Bridge.OnTestProgress(this, new TestProgressEventArgs(test, repetitionNr, Progress.MeasurementInProgress));
            }
            while ((controlBoard.RefPulses < refImpPassed + nrOfImpulses) && !eventsList.Contains(Event.TestCompleted) && !eventsList.Contains(Event.Next));

            // The board's measured valve switch time is logged at warning level so it shows up in
            // normal logs.
            log.WarnFormat("Start valve switch time on test start = {0} ms", controlBoard.ValveOpenCloseTime);
            // Statistics end right after the run; EndFunction stops them again, which also covers
            // early exits.
            ProcessData.StopRecordingStatistics();

            ProcessData.EndTime = StateMachine.Time;
            ProcessData.TestEndTime = DateTime.Now;

            // Closing the start valve fills endTime and endFlowDivVal; the pulse and logging
            // operations keep running until the valve has switched.
            State closeStartValve = State.Create(string.Format("{0}({1}) : Closing the start/stop valve at the end of the standing start/stop test", test.Method, test.Name));
            closeStartValve.AddOperation(checkUiOp);
            closeStartValve.AddOperations(sampleWaterTempAndPressOps);
            closeStartValve.AddOperation(startValveStartPulsesOp);
            closeStartValve.AddOperation(controlBoard.CloseStartValveOp(endTime, endFlowDivVal));
            closeStartValve.AddOperation(processDataLoggingOp);
            closeStartValve.EnterState();

            // Only errors end this wait; an operator stop is not checked until the next state.
            do
            {
                // Wait fo event
                eventsList = StateMachine.WaitRunDevsRunOps(false);
                if (eventsList.Contains(Event.Error))
                {
                    result = Event.Error;
                    goto EndFunction;
                }
            }
            while (eventsList.Contains(Event.ValvesBusy));

            // Single poll with only the UI check and sampling, the same as the state before the
            // start valve closed.
            State stopFLowReg = State.Create(string.Format("{0}({1}) : Stop flow regulation", test.Method, test.Name));
            stopFLowReg.AddOperation(checkUiOp);
            stopFLowReg.AddOperations(sampleWaterTempAndPressOps);
            stopFLowReg.EnterState();
            eventsList = StateMachine.WaitRunDevsRunOps(false);
            if (eventsList.Contains(Event.Error))
            {
                result = Event.Error;
                goto EndFunction;
            }
            if (TestAndLogUiCmdStop(test, eventsList))
            {
                result = Event.UiCmdStop;
                goto EndFunction;
            }

            log.WarnFormat("Start valve switch time on test end = {0} ms", controlBoard.ValveOpenCloseTime);

            // Overwrites the end time taken right after the run, so TestEndTime also includes the
            // valve closing.
            ProcessData.TestEndTime = DateTime.Now;
            int RefPulsesFunc = controlBoard.RefPulses;
            // Mean flow from pulses over the board's test time, e.g. 3.6 * 0.01 * 5000 / 50 = 3.6.
            double flow = 3.6 * ProcessData.outPath.FlowMeter.LtrPerPulse * Convert.ToDouble(RefPulsesFunc - refPulsesStart) / controlBoard.TestTime;
            // The flow meter constant is corrected for the mean flow and the average downstream
            // temperature; that constant gives the CTV volume, e.g. 0.01002 * 5000 = 50.1.
            double corrMasterConst = ProcessData.outPath.FlowMeter.LtrPerPulseCorrected(flow, (float)ProcessData.TempDownStat.Average);
            double volumeCTV = corrMasterConst * Convert.ToDouble(RefPulsesFunc - refPulsesStart);

            // Scales the summed energy to the CTV volume, e.g. Energy.Sum 2, VolumeForEnergy.Sum
            // 100 and volumeCTV 101 give 2.02; it is the energy reference shown in the heat meter
            // end form.
            double refEnergy = ProcessData.Energy.Sum * volumeCTV / ProcessData.VolumeForEnergy.Sum;

            //=== Images ===
            //==============
            if (DES != null)
            {
                string fileName = string.Format("{0}-end.bmp", test.Name);
                if (DES is IDataEntryForCamera)
                {
                    // End images follow the start image layout, with '-end' in the file name
                    // instead of '-start'.
                    string[] imageEndPath = new string[ProcessData.sensPath.RegisterReaders.Length];
                    State takeImage = State.Create(string.Format("{0}({1}) : Grabbing images", test.Method, test.Name));
                    takeImage.AddOperation(checkUiOp);
                    takeImage.AddOperations(sampleWaterTempAndPressOps);
                    for (int regReadPos = 0; regReadPos < ProcessData.sensPath.RegisterReaders.Length; regReadPos++)
                    {
                        IRegReaderStillCamera regReaderCam = ProcessData.sensPath.RegisterReaders[regReadPos] as IRegReaderStillCamera;
                        if (regReaderCam != null)
                        {
                            string rootTemp = @"C:\Melsavia\Images\Temp\";
                            string dirTemp = Path.Combine(rootTemp, ProcessData.BatchRslts.Batch.BatchNr.ToString(), (regReadPos + 1).ToString());
                            System.IO.Directory.CreateDirectory(dirTemp);
                            imageEndPath[regReadPos] = Path.Combine(dirTemp, fileName);
                            takeImage.AddOperation(regReaderCam.GrabImageOp(imageEndPath[regReadPos]));
                        }
                        else
                        {
                            string rootTemp = @"C:\Melsavia\Images\Temp\";
                            string dirTemp = Path.Combine(rootTemp, ProcessData.BatchRslts.Batch.BatchNr.ToString(), (regReadPos + 1).ToString());
                            System.IO.Directory.CreateDirectory(dirTemp);
                            imageEndPath[regReadPos] = Path.Combine(dirTemp, fileName);
                        }
                    }
                    takeImage.EnterState();
                    // Here an error or stop only leaves the wait loop and sets result; the images
                    // are still handed over and the end form still shows, so result may already
                    // hold Error or UiCmdStop.
                    do
                    {
                        // Wait fo event
                        eventsList = StateMachine.WaitRunDevsRunOps(false);
                        Bridge.OnTestProgress(this, new TestProgressEventArgs(test, repetitionNr, Progress.MeasurementInProgress));
                        if (eventsList.Contains(Event.Error))
                        {
                            result = Event.Error;
                            break;
                        }
                        if (TestAndLogUiCmdStop(test, eventsList))
                        {
                            result = Event.UiCmdStop;
                            break;
                        }
                    }
                    while (eventsList.Contains(Event.CameraBusy));
                    (DES as IDataEntryForCamera).EndImages = imageEndPath;
                }

                Bridge.OnActivity(this, Strings.Enter_water_meter_data);
                State showForm = State.Create(string.Format("{0}({1}) : Entering the end-state", test.Method, test.Name));
                // Limits shown in the form are narrowed by the uncertainty on both sides: ErrLimLo
                // -2, ErrLimHi 2 and Uncertainty 0.3 give -1.7 to 1.7, for volume and, in heat
                // meter tests, for energy too.
                if (heatMetersTestParams != null && DES is IHasHeatMtrStatesForm)
                {
                    showForm.AddOperation(
                        (DES as IHasHeatMtrStatesForm).ShowTestEndFormOp(ProcessData.sensPath.RegisterReaders,
                            volumeCTV,
                            test.ErrLimLo + test.Uncertainty,
                            test.ErrLimHi - test.Uncertainty,
                            refEnergy,
                            test.ErrLimLo + test.Uncertainty,
                            test.ErrLimHi - test.Uncertainty));

                }
                else
                {
                    showForm.AddOperation(
                        DES.ShowTestEndFormOp(ProcessData.sensPath.RegisterReaders,
                            volumeCTV,
                            test.ErrLimLo + test.Uncertainty,
                            test.ErrLimHi - test.Uncertainty));
                }
                showForm.AddOperation(checkUiOp);
                showForm.AddOperations(sampleWaterTempAndPressOps);
                showForm.EnterState();

                // Wait fo event
                do
                {
                    // The end form is modeless; only a stop ends the wait before
                    // ModelessFormClosed.
                    eventsList = StateMachine.WaitRunDevsRunOps(false);
                    if (TestAndLogUiCmdStop(test, eventsList))
                    {
                        result = Event.UiCmdStop;
                        goto EndFunction;
                    }
                }
                while (!eventsList.Contains(Event.ModelessFormClosed));

                if (heatMetersTestParams != null)
                {
                    for (int i = 0; i < Data.HeatMetersCount; i++)
                    {
                        // Same reader pairing as for the begin states: volume at 2i and energy at
                        // 2i+1 in the heat meter form.
                        RegisterReader volReader = ProcessData.sensPath.RegisterReaders[2 * i] as RegisterReader;
                        RegisterReader engReader = ProcessData.sensPath.RegisterReaders[2 * i + 1] as RegisterReader;
                        if (volReader != null)
                        {
                            volReader.EndWMState = DES.WMEndState(i);
                        }
                        if (engReader != null && DES is IHasHeatMtrStatesForm)
                        {
                            engReader.EndWMState = (float)(DES as IHasHeatMtrStatesForm).EnergyEndState(i);
                        }
                    }
                }
                else
                {
                    // Uses Data.WMsCount here, while the begin state used outMtrRegRdPntsMax. Only
                    // the reader types that got a begin state receive an end state.
                    for (int regReadPos = 0; regReadPos < Data.WMsCount; regReadPos++)
                    {
                        IRegReader regReader = ProcessData.sensPath.RegisterReaders[regReadPos];
                        if (regReader is RegisterReader)
                        {
                            (regReader as RegisterReader).EndWMState = DES.WMEndState(regReadPos);
                        }
                        if (regReader is Roi)
                        {
                            (regReader as Roi).EndWMState = DES.WMEndState(regReadPos);
                        }
                        if (regReader is MELSAVIA.Rig.Network.Camera.RoiForFixedStartKeyence.Roi)
                        {
                            (regReader as MELSAVIA.Rig.Network.Camera.RoiForFixedStartKeyence.Roi).EndWMState = DES.WMEndState(regReadPos);
                        }
                    }
                }

                // Same copy from temp to the permanent folder as for the start images, using the
                // end image names from the form.
                if (DES is IDataEntryForCamera && (DES as IDataEntryForCamera).SaveImages)
                {
                    for (int regReadPos = 0; regReadPos < ProcessData.sensPath.RegisterReaders.Length; regReadPos++)
                    {
                        if (ProcessData.sensPath.RegisterReaders[regReadPos] is IRegReaderStillCamera)
                        {
                            string rootTemp = @"C:\Melsavia\Images\Temp\";
                            string dirTemp = Path.Combine(rootTemp, ProcessData.BatchRslts.Batch.BatchNr.ToString(), (regReadPos + 1).ToString());
                            string rootImages = @"C:\Melsavia\Images\";
                            string dir = Path.Combine(rootImages, ProcessData.BatchRslts.Batch.BatchNr.ToString(), (regReadPos + 1).ToString());
                            try
                            {
                                if (File.Exists(Path.Combine(dirTemp, fileName)))
                                {
                                    System.IO.Directory.CreateDirectory(dir);
                                    string s = string.IsNullOrEmpty((DES as IDataEntryForCamera).TestEndImgName(regReadPos, testName)) ? fileName : (DES as IDataEntryForCamera).TestEndImgName(regReadPos, testName);
                                    File.Copy(Path.Combine(dirTemp, fileName), Path.Combine(dir, s), true);
                                }
                            }
                            catch (Exception x)
                            {
                                log.ErrorFormat("Failed to copy image {0} to {1}: {2}", fileName, dir, x.Message);
                            }
                        }
                    }
                }

            }

            Bridge.OnActivity(this, Strings.Test_completed);
            
            // Results are evaluated only if the operator did not stop at the form. A stop ends the
            // test as a stop, with no meter results written.
            if (UIFlowControl.Stop != WaitBeginFormClosed())
            {
                // A null result leaves all meter results unwritten, but the CSV line below is
                // still logged.
                Results.Entities.TestRslt testRslt = ProcessData.BatchRslts.GetTestRslt(testName, test.Part);
                bool stopFlagErr = false;
                if (testRslt != null)
                {
                    Results.Utils.GetCounterStates(testRslt, Program.LocalSettings.Counters);
                    UpdateTempPressDensAmb(testRslt);
                    testRslt.MethodClass = MelsaviaComponents.FindComponent(test.Method).ClassName;
                    testRslt.StartTime = ProcessData.TestStartTime;
                    testRslt.EndTime = ProcessData.TestEndTime;
                    testRslt.FlowSetTime = flowSetTime;
                    // Test time from the two valve switch boxes, at least 1, so later divisions by
                    // test time stay defined.
                    testRslt.TestTime = Math.Max(1, DateTimeBox.DurationSec(startTime, endTime));
                    testRslt.PulsesMaster = Convert.ToDouble(controlBoard.RefPulses);
                    // This method weighs nothing, so all mass fields are zero.
                    testRslt.MassStartRaw = 0;
                    testRslt.MassStart = 0;
                    testRslt.MassEndRaw = 0;
                    testRslt.MassEnd = 0;
                    testRslt.MassOfEvapWater = 0;
                    testRslt.Flow = flow;
                    testRslt.ConstMasterRaw = ProcessData.outPath.FlowMeter.LtrPerPulse;
                    // VolumeMaster uses the raw constant and VolumeCTV the corrected one, both on
                    // all board pulses, so refPulsesStart being zero makes VolumeCTV match
                    // volumeCTV above when the count is unchanged.
                    testRslt.VolumeMaster = ProcessData.outPath.FlowMeter.LtrPerPulse * testRslt.PulsesMaster;
                    testRslt.ConstMasterCorr = corrMasterConst;
                    testRslt.ConstMaster = corrMasterConst;
                    testRslt.VolumeCTV = corrMasterConst * testRslt.PulsesMaster;
                    testRslt.ErrorMaster = 0;
                    // Flow statistics are scaled by the ratio of corrected to raw constant, e.g.
                    // ratio 1.002 turns an average of 2.5 into 2.505.
                    testRslt.FlowMean = Convert.ToSingle(testRslt.ConstMaster * ProcessData.RefFlowStat.Average / testRslt.ConstMasterRaw);
                    testRslt.FlowStart = Convert.ToSingle(testRslt.ConstMaster * ProcessData.RefFlowStat.First / testRslt.ConstMasterRaw);
                    testRslt.FlowEnd = Convert.ToSingle(testRslt.ConstMaster * ProcessData.RefFlowStat.Last / testRslt.ConstMasterRaw);
                    testRslt.FlowMin = Convert.ToSingle(testRslt.ConstMaster * ProcessData.RefFlowStat.Min / testRslt.ConstMasterRaw);
                    testRslt.FlowMax = Convert.ToSingle(testRslt.ConstMaster * ProcessData.RefFlowStat.Max / testRslt.ConstMasterRaw);
                    testRslt.DiverterStart = startFlowDivVal.Val;
                    testRslt.DiverterEnd = endFlowDivVal.Val;
                    long infoFlags = 0;
                    // Without an error flag component the flags are 0 and infoFlags stays 0;
                    // stopFlagErr from the component later turns the result into ErrorFlagsStop.
                    testRslt.ErrorFlags = ProcessData.ErrorFlagsComp != null ?
                        ProcessData.ErrorFlagsComp.GetErrorFlags(testRslt, false, true, startFlowDivVal.Val, endFlowDivVal.Val, out infoFlags, out stopFlagErr) :
                        0;
                    testRslt.InfoFlags = infoFlags;


                    if (compound)
                    {
                        // Compound meters use two readers per position, forward at 2p and reverse
                        // at 2p+1; only positions whose part fits the test are evaluated.
                        for (int testBenchPos = 0; testBenchPos < ProcessData.BatchRslts.WMPositionsCount; testBenchPos++)
                        {
                            if (test.IsPartCompatible(Utils.PartNr(testBenchPos + 1, ProcessData.BatchRslts.Batch.Compound)))
                            {
                                MeterTestRslt mtrRslt1 = ProcessData.BatchRslts.GetMeterTestRslt(testName, testBenchPos, CompoundMeterId.Forward);
                                MeterTestRslt mtrRslt2 = ProcessData.BatchRslts.GetMeterTestRslt(testName, testBenchPos, CompoundMeterId.Reverse);
                                for (int i = 0; i <= 1; i++)
                                {
                                    MeterTestRslt mtrRslt = (i == 0 ? mtrRslt1 : mtrRslt2);
                                    IRegReader regRead = ProcessData.sensPath.RegisterReaders[2 * testBenchPos + i];
                                    if (mtrRslt != null && regRead != null)
                                    {
                                        mtrRslt.RegReaderType = (int)regRead.RegisterReaderType;
                                        mtrRslt.PulsesPerLiter = regRead.PulsesPerLtr;
                                        mtrRslt.VolumeStart = regRead.BeginWMState;
                                        mtrRslt.VolumeEnd = regRead.EndWMState;
                                        // The absolute difference makes the volume independent of
                                        // the counting direction, e.g. 120.5 and 130.5 in either
                                        // order give 10.
                                        mtrRslt.VolumeMeter = Math.Abs(mtrRslt.VolumeEnd - mtrRslt.VolumeStart);
                                        mtrRslt.VolumeRef = testRslt.VolumeCTV;
                                        // PulsesMeter holds the meter volume, not a pulse count.
                                        mtrRslt.PulsesMeter = mtrRslt.VolumeMeter;
                                        mtrRslt.PulsesMaster = testRslt.PulsesMaster;
                                        mtrRslt.TestTime = testRslt.TestTime;
                                        mtrRslt.Error = Formulas.ErrorFromVolumes(mtrRslt.VolumeMeter, mtrRslt.VolumeRef);
                                    }
                                }
                                // The compound volume is the sum of the forward and reverse
                                // volumes; its pass result is copied to both parts, which also
                                // need flag-free results, so parts are never judged on their own.
                                MeterTestRslt compRslt = ProcessData.BatchRslts.GetMeterTestRslt(testName, testBenchPos, CompoundMeterId.Compound);
                                if (compRslt != null && mtrRslt1 != null && mtrRslt2 != null)
                                {
                                    compRslt.VolumeRef = testRslt.VolumeCTV;
                                    compRslt.VolumeMeter = mtrRslt1.VolumeMeter + mtrRslt2.VolumeMeter;
                                    compRslt.PulsesMaster = testRslt.PulsesMaster;
                                    compRslt.TestTime = testRslt.TestTime;
                                    compRslt.Error = Formulas.ErrorFromVolumes(compRslt.VolumeMeter, compRslt.VolumeRef);
                                    // Passes when the error lies in the test's limits for this
                                    // volume and time, narrowed by the uncertainty on both sides,
                                    // and no error flags were set.
                                    compRslt.Passed = (compRslt.Error >= test.GetErrLimLo(testRslt.VolumeCTV, testRslt.TestTime) + test.Uncertainty) &&
                                                      (compRslt.Error <= test.GetErrLimHi(testRslt.VolumeCTV, testRslt.TestTime) - test.Uncertainty) &&
                                                      (testRslt.ErrorFlags == 0);
                                    mtrRslt1.Passed = mtrRslt2.Passed = compRslt.Passed;
                                    mtrRslt1.TestDone = mtrRslt2.TestDone = compRslt.TestDone = true;
                                    testRslt.TestDone = true;
                                }
                            }
                        }
                    }
                    else if (heatMetersTestParams != null)
                    {
                        // Same scaling as refEnergy above, but it uses the stored VolumeCTV, which
                        // is based on the total board pulse count.
                        testRslt.RefEnergy = ProcessData.Energy.Sum * testRslt.VolumeCTV / ProcessData.VolumeForEnergy.Sum;
                        // Custom1 to Custom5 hold the warm reference statistics (average, first,
                        // last, min, max), and Custom6 to Custom10 the cold ones.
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

                        for (int testBenchPos = 0; testBenchPos < ProcessData.BatchRslts.WMPositionsCount; testBenchPos++)
                        {
                            if (test.IsPartCompatible(Utils.PartNr(testBenchPos + 1, ProcessData.BatchRslts.Batch.Compound)))
                            {
                                MeterTestRslt mtrRsltVolume = ProcessData.BatchRslts.GetMeterTestRslt(testName, testBenchPos, CompoundMeterId.MtrNom);
                                MeterTestRslt mtrRsltEnergy = ProcessData.BatchRslts.GetMeterTestRslt(testName, testBenchPos, CompoundMeterId.MtrNomEng);
                                // The length checks give null for positions past the end of the
                                // reader array, so those results are skipped instead of failing.
                                IRegReader regReadEnergy = ProcessData.sensPath.RegisterReaders.Length > 2 * testBenchPos + 1 ? ProcessData.sensPath.RegisterReaders[2 * testBenchPos + 1] : null;
                                IRegReader regReadVolume = ProcessData.sensPath.RegisterReaders.Length > 2 * testBenchPos ? ProcessData.sensPath.RegisterReaders[2 * testBenchPos] : null;
                                if (mtrRsltVolume != null && regReadVolume != null)
                                {
                                    mtrRsltVolume.PulsesPerLiter = regReadVolume.PulsesPerLtr;
                                    mtrRsltVolume.VolumeStart = regReadVolume.BeginWMState;
                                    mtrRsltVolume.VolumeEnd = regReadVolume.EndWMState;
                                    // Here the difference is signed, unlike the other branches, so
                                    // a reading that falls gives a negative meter volume.
                                    mtrRsltVolume.VolumeMeter = mtrRsltVolume.VolumeEnd - mtrRsltVolume.VolumeStart;
                                    mtrRsltVolume.VolumeRef = testRslt.VolumeCTV;
                                    mtrRsltVolume.PulsesMeter = mtrRsltVolume.VolumeMeter; // Must be like this 
                                    mtrRsltVolume.PulsesMaster = testRslt.PulsesMaster;
                                    mtrRsltVolume.TestTime = testRslt.TestTime;
                                    mtrRsltVolume.Error = Formulas.ErrorFromVolumes(mtrRsltVolume.VolumeMeter, mtrRsltVolume.VolumeRef);
                                    // && binds tighter than ||, so when EvaluateVolume is false
                                    // the volume always passes; otherwise it must meet the
                                    // narrowed limits and have no error flags.
                                    mtrRsltVolume.Passed = (!heatMetersTestParams.EvaluateVolume) || (mtrRsltVolume.Error >= test.GetErrLimLo(testRslt.VolumeCTV, testRslt.TestTime) + test.Uncertainty) &&
                                              (mtrRsltVolume.Error <= test.GetErrLimHi(testRslt.VolumeCTV, testRslt.TestTime) - test.Uncertainty) &&
                                              (testRslt.ErrorFlags == 0);
                                    mtrRsltVolume.TestDone = true;
                                    testRslt.TestDone = true;
                                }
                                if (mtrRsltEnergy != null && regReadEnergy != null && DES is IHasHeatMtrStatesForm)
                                {
                                    mtrRsltEnergy.PulsesPerLiter = regReadEnergy.PulsesPerLtr;
                                    mtrRsltEnergy.VolumeStart = (DES as IHasHeatMtrStatesForm).EnergyStartState(testBenchPos);
                                    mtrRsltEnergy.VolumeEnd = (DES as IHasHeatMtrStatesForm).EnergyEndState(testBenchPos);
                                    mtrRsltEnergy.VolumeMeter = mtrRsltEnergy.VolumeEnd - mtrRsltEnergy.VolumeStart;
                                    mtrRsltEnergy.VolumeRef = testRslt.RefEnergy;
                                    mtrRsltEnergy.PulsesMeter = mtrRsltEnergy.VolumeMeter;
                                    mtrRsltEnergy.PulsesMaster = testRslt.PulsesMaster;
                                    mtrRsltEnergy.Error = Formulas.ErrorFromVolumes(mtrRsltEnergy.VolumeMeter, mtrRsltEnergy.VolumeRef);
                                    // Energy is judged against the heat meter test's own error
                                    // limits, with no uncertainty margin.
                                    mtrRsltEnergy.Passed = (mtrRsltEnergy.Error >= heatMetersTestParams.ErrorLimitLo) &&
                                              (mtrRsltEnergy.Error <= heatMetersTestParams.ErrorLimitHi) &&
                                              (testRslt.ErrorFlags == 0);
                                    mtrRsltEnergy.TestDone = true;
                                    testRslt.TestDone = true;
                                }
                            }
                        }
                    }
                    else
                    {
                        for (int testBenchPos = 0; testBenchPos < ProcessData.BatchRslts.WMPositionsCount; testBenchPos++)
                        {
                            if (test.IsPartCompatible(Utils.PartNr(testBenchPos + 1, ProcessData.BatchRslts.Batch.Compound)))
                            {
                                MeterTestRslt mtrRslt = ProcessData.BatchRslts.GetMeterTestRslt(testName, testBenchPos, CompoundMeterId.None);
                                // Plain tests use one reader per position, at the same index as
                                // the position.
                                IRegReader regRead = ProcessData.sensPath.RegisterReaders[testBenchPos];
                                if (mtrRslt != null && regRead != null)
                                {
                                    mtrRslt.RegReaderType = (int)regRead.RegisterReaderType;
                                    mtrRslt.PulsesPerLiter = regRead.PulsesPerLtr;
                                    mtrRslt.VolumeStart = regRead.BeginWMState;
                                    mtrRslt.VolumeEnd = regRead.EndWMState;
                                    mtrRslt.VolumeMeter = Math.Abs(mtrRslt.VolumeEnd - mtrRslt.VolumeStart);
                                    mtrRslt.VolumeRef = testRslt.VolumeCTV;
                                    mtrRslt.PulsesMeter = mtrRslt.VolumeMeter;
                                    mtrRslt.PulsesMaster = testRslt.PulsesMaster;
                                    mtrRslt.TestTime = testRslt.TestTime;
                                    mtrRslt.Error = Formulas.ErrorFromVolumes(mtrRslt.VolumeMeter, mtrRslt.VolumeRef);
                                    mtrRslt.Passed = (mtrRslt.Error >= test.GetErrLimLo(testRslt.VolumeCTV, testRslt.TestTime) + test.Uncertainty) &&
                                                     (mtrRslt.Error <= test.GetErrLimHi(testRslt.VolumeCTV, testRslt.TestTime) - test.Uncertainty) &&
                                                     (testRslt.ErrorFlags == 0);
                                    mtrRslt.TestDone = true;
                                    testRslt.TestDone = true;
                                }
                            }
                        }
                    }
                    // When bench info is missing, bench id 1 and the name "testbench" are used;
                    // absent devices give empty names.
                    testRslt.Components = Results.Entities.Components.UpdateList(ProcessData.BatchRslts.ComponentsList,
                                              new Results.Entities.Components(ProcessData.BenchInfo != null ? ProcessData.BenchInfo.TestBenchId : 1,
                                                    ProcessData.BenchInfo != null ? ProcessData.BenchInfo.TestBenchName : "testbench",
                                                    ProcessData.inPath.Pump != null ? ProcessData.inPath.Pump.Name : string.Empty,
                                                    ProcessData.outPath.FlowMeter != null ? ProcessData.outPath.FlowMeter.Name : string.Empty,
                                                    string.Empty,
                                                    ProcessData.outPath.RegValve != null ? ProcessData.outPath.RegValve.Name : string.Empty,
                                                    ProcessData.outPath.Diverter != null ? ProcessData.outPath.Diverter.Name : string.Empty));

                    if (ProcessData.ErrorFlagsComp != null && ProcessData.BatchRslts.Batch != null && ProcessData.BatchRslts.Batch.WaterMeters != null)
                    {
                        for (int i = 0; i < ProcessData.BatchRslts.WMPositionsCount; i++)
                        {
                            // Per-meter flags are rebuilt from each meter's test results; meters
                            // that are null or disabled keep their earlier flags.
                            if (ProcessData.BatchRslts.Batch.WaterMeters[i] != null && !ProcessData.BatchRslts.Batch.WaterMeters[i].Disabled)
                            {
                                long wmtr_infoFlags;
                                ProcessData.BatchRslts.Batch.WaterMeters[i].ErrorFlags = ProcessData.ErrorFlagsComp.GetWMtrErrorFlags(ProcessData.BatchRslts.Batch.WaterMeters[i].MeterTestRslts, out wmtr_infoFlags);
                                ProcessData.BatchRslts.Batch.WaterMeters[i].InfoFlags = wmtr_infoFlags;
                            }
                        }
                    }
                    // The completed event fires only when a test result was found.
                    Bridge.OnTestCompleted(this, new TestCompletedEventArgs(testName, testRslt));
                }
                Bridge.OnTestProgress(this, new TestProgressEventArgs(test, repetitionNr, Progress.LogTestResults));

                // The CSV line is written whenever the form was not stopped, even without a test
                // result.
                allResults.Info(TestResult2CsvLine(testName, test.Part));
                if (stopFlagErr)
                {
                    result = Event.ErrorFlagsStop;
                }
            }
            else
            {
                result = Event.UiCmdStop;
            }

        // Every early exit lands here, so statistics end on all paths.
        EndFunction:
            ProcessData.StopRecordingStatistics();
            // The board is stopped after the last repetition or any non-Done result; a Done result
            // mid-series leaves the rig running for the next repetition.
            if (isLastRepetition || 
                result == Event.UiCmdStop || 
                result == Event.OpArgumentError || 
                result == Event.RecoverableError ||
                result == Event.ErrorFlagsStop || 
                result == Event.Error ||
                result == Event.ConfigurationError)
            {
                controlBoard.StopAll(false);
            }
            // The result is wrapped in a one-element list, the event format used by operations.
            IList<Event> res = new List<Event>();
            res.Add(result);
            return res;
        }
    }
}
