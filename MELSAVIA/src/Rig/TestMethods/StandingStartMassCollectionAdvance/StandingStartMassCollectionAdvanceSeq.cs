/*
 * Runs one repetition of a gravimetric standing start/stop test and turns the weighed water into
 * reference volume, flow and pass results. CheckDeviceCaps accepts or rejects a bench for this
 * method. Execute walks a fixed chain of states: read process data, drain if needed, start the
 * pump, set the flow, wait for temperature, close the start valve and weigh the start mass, run
 * with the valve open until the reference pulse target, then weigh the end mass. Each state is
 * built with State.Create, entered, and polled through StateMachine.WaitRunDevsRunOps until its
 * completion event appears. The process-data list, the standing start/stop operation and the
 * static ProcessData fields are shared by all states and must be set up before Execute is called.
 * Errors and stops jump to one exit that stops statistics and, when needed, all bench devices.
 */
using Common;
using Config.Entities;
using Results;
using Results.Entities;
using System;
using System.Collections.Generic;
using System.IO;
using MELSAVIA.Boxes;
using MELSAVIA.Rig.ControlBoard;
using MELSAVIA.Rig.ControlBoard.Papouch;
using MELSAVIA.Rig.ControlBoard.Uni;
using MELSAVIA.Rig.GenericDevices;
using MELSAVIA.Rig.Network.Camera.RoiForFixedStart;
using MELSAVIA.Rig.Operations;
using MELSAVIA.Rig.Sequences;
using MELSAVIA.Rig.TestMethods.StandingStartMassCollectionAdvance.HeatMeters;
using MELSAVIA.Rig.Uni;
using MELSAVIA.Rig.Uni.Diverter;
using MELSAVIA.UiBridge;
using RegReader = MELSAVIA.Rig.RegisterReaders.StandingStartStop.RegisterReader;

namespace MELSAVIA.Rig.TestMethods.StandingStartMassCollectionAdvance
{
    /// <summary>
    /// The fields and helpers used here without a declaration, such as checkUiOp,
    /// processDataLoggingOp, processDataLogger, TestAndLogUiCmdStop, WaitBeginFormClosed and
    /// DrainTheTank, come from SequenceBase.
    /// </summary>
    public class StandingStartMassCollectionAdvanceSeq : SequenceBase
    {
        /// <summary>
        /// Logger for debug traces of image paths and meter states, and for the warnings that
        /// report valve switch times.
        /// </summary>
        private static readonly log4net.ILog log = log4net.LogManager.GetLogger(typeof(StandingStartMassCollectionAdvanceSeq));

        /// <summary>
        /// Runs its checks in a fixed order and stops at the first one that fails, so only one
        /// message is reported. The capacity check reads devices.Scale only after the IScale check
        /// has passed, so a missing scale never reaches that dereference. The diverter, flow meter
        /// and regulation valve are only checked for null, not for type.
        /// </summary>
        public static bool CheckDeviceCaps(Test test, OutputPath devices, out string message)
        {
            // only multifunction/key benches
            if (!(StateMachine.ControlBoardMain is PapouchCB) && !(StateMachine.ControlBoardMain is UniCB))
            {
                // Every failure message has the form "test name: localized text", so the caller
                // can show it without adding context.
                message = String.Format("{0}: {1}", test.Name, MELSAVIA.Resources.Strings.Test_bench_does_not_suport_selected_test_method);
                return false;
            }

            // single tube bench with single path
            if (!(devices.Scale is IScale))
            {
                message = String.Format("{0}: {1}", test.Name, MELSAVIA.Resources.Strings.Missing_a_scale);
                return false;
            }

            // A 5 % margin is kept below the scale capacity, so a full test volume never takes the
            // reading to the top of its range.
            if (test.Volume > devices.Scale.Capacity * Constants.TankFullFactor)
            {
                message = String.Format("{0}: {1}", test.Name, MELSAVIA.Resources.Strings.Test_volume_exceeds_the_scale_capacity);
                return false;
            }

            // From here on each check is a plain presence test on the output path, and its order
            // decides which missing device is named first.
            if (devices.Diverter == null)
            {
                message = String.Format("{0}: {1}", test.Name, MELSAVIA.Resources.Strings.Missing_a_diverter);
                return false;
            }

            if (devices.FlowMeter == null)
            {
                message = String.Format("{0}: {1}", test.Name, MELSAVIA.Resources.Strings.Missing_a_flow_meter);
                return false;
            }

            if (devices.RegValve == null)
            {
                message = String.Format("{0}: {1}", test.Name, MELSAVIA.Resources.Strings.Missing_a_regulation_valve);
                return false;
            }

            // Success leaves message empty rather than null, so callers can format it without a
            // null check.
            message = String.Empty;
            return true;
        }

        /// <param name="compound"> Compound Test -> AB test </param>
        public IList<Event> Execute(Test test, int repetitionNr, bool isLastRepetition, bool compound, HeatMeters.TestParams heatMetersTestParams, DebugMode debugLevel)
        {
            // Used only as the timer in the end-mass state. That state's loop waits for ScaleDone
            // or Next, not for the timer to expire.
            const int SettleDelay = 300;            // ms

            // The main board is read once. Every valve, flow and standing start/stop operation,
            // the pulse counters and the final StopAll go through this reference.
            IControlBoard mainCB = StateMachine.ControlBoardMain;
            // The scale is cast with as and is dereferenced later without a null check. Execute
            // therefore relies on the bench having an IScale, which CheckDeviceCaps requires for
            // the path it is given.
            IScale scale = mainCB.Devices.Scale as IScale;

            // single tube bench with single path which has to support flow-mass
            if (ProcessData.outPath.FlowMeter is IFlowMeterSingle &&
                (ProcessData.outPath.FlowMeter as IFlowMeterSingle).GetRange(test.TempLimLo, test.TempLimHi) == -1)
            {
                // This return comes before any state is entered and bypasses the exit block, so
                // neither StopAll nor the statistics stop runs for a configuration error.
                Bridge.OnError(this, MELSAVIA.Resources.Strings.Flow_meter_temperature_range_does_not_fit_this_test_conditions);
                return new List<Event>() { Event.ConfigurationError };
            }

            // Only meters that both the bench and the register readers cover are handled in the
            // per-meter start and end state loops.
            int nWMeters = Math.Min(ProcessData.BenchInfo.WaterMetersCount, ProcessData.sensPath.RegisterReaders.Length);

            // These boxes are filled by the start-valve operations of the measuring phase. The two
            // time boxes give the test duration, and the two float boxes give the diverter
            // readings that are stored in the result and passed to the error flag computer.
            DateTimeBox startTestTime = new DateTimeBox();
            DateTimeBox endTestTime = new DateTimeBox();
            FloatBox startDiverter = new FloatBox();
            FloatBox endDiverter = new FloatBox();

            // Both values hold StateMachine.Time stamps: one after the start weighing and one
            // after the end weighing. Their difference is the filling time used for the
            // evaporation correction.
            int timeGettingMass = 0;
            int timeGettingMassGravimetric = 0;

            // A single event list is reused by every polling loop, so it always holds the events
            // of the latest cycle.
            IList<Event> evs;

            // check UI commands like Stop
            checkUiOp = new CheckUIOp(true);

            // The third argument is true only for heat meter tests, which also choose the heat
            // meter form of the logging headers.
            processDataLoggingOp = new ProcessDataLoggingOp(processDataLogger, this, heatMetersTestParams != null);

            // Set the pulse filters of the register readers
            if (mainCB is UniCB)
            {
                // Slot n-1 holds the filter for the reader at position n; readers outside
                // positions 1 to 8 keep the default filter 0.
                int[] filters = new int[8];
                // If the sensor path or its reader list is missing, the board still receives eight
                // zero filters together with the PID coefficients and the short-pulse setting.
                if (ProcessData.sensPath != null && ProcessData.sensPath.RegisterReaders != null)
                {
                    foreach (IRegReader reader in ProcessData.sensPath.RegisterReaders)
                    {
                        IRegReaderPulses pulsesReader = reader as IRegReaderPulses;
                        // Only pulse readers at positions 1 to 8 are mapped. Example: a reader at
                        // position 3 with filter 5 sets filters[2] to 5.
                        if (pulsesReader != null && pulsesReader.Position >= 1 && pulsesReader.Position <= 8)
                        { filters[pulsesReader.Position - 1] = pulsesReader.Filter; }
                    }
                }
                (mainCB as UniCB).SetFiltersPidShortPulses(filters, ProcessData.outPath.PidCoef, test.ShortPulses);
            }

            // Get process data
            IList<IOperation> processDataOps = new List<IOperation>();

            // Each read operation writes into a ProcessData field passed by ref. Absent meters are
            // skipped, so the list can be empty. The same list is added to almost every later
            // state, so these readings keep refreshing through the whole sequence and feed the
            // statistics and density calculation.
            if (ProcessData.benchPath.TempMtrUp != null)
            { processDataOps.Add(ProcessData.benchPath.TempMtrUp.ReadTempOp(ref ProcessData.TempUp)); }

            if (ProcessData.benchPath.TempMtrDown != null)
            { processDataOps.Add(ProcessData.benchPath.TempMtrDown.ReadTempOp(ref ProcessData.TempDown)); }

            if (ProcessData.outPath.TempMtrDiv != null)
            { processDataOps.Add(ProcessData.outPath.TempMtrDiv.ReadTempOp(ref ProcessData.TempDiv)); }

            if (ProcessData.benchPath.PressMtrUp != null)
            { processDataOps.Add(ProcessData.benchPath.PressMtrUp.ReadPressureOp(ref ProcessData.PressUp)); }

            if (ProcessData.benchPath.PressMtrDown != null)
            { processDataOps.Add(ProcessData.benchPath.PressMtrDown.ReadPressureOp(ref ProcessData.PressDown)); }

            if (ProcessData.benchPath.PressMtrDelta != null)
            { processDataOps.Add(ProcessData.benchPath.PressMtrDelta.ReadPressureOp(ref ProcessData.PressDelta)); }

            if (ProcessData.benchPath.ElectricMtrUp != null)
            { processDataOps.Add(ProcessData.benchPath.ElectricMtrUp.ReadPressureOp(ref ProcessData.ElectricUp)); }

            if (ProcessData.benchPath.ElectricMtrDown != null)
            { processDataOps.Add(ProcessData.benchPath.ElectricMtrDown.ReadPressureOp(ref ProcessData.ElectricDown)); }

            if (ProcessData.benchPath.ElectricMtrDelta != null)
            { processDataOps.Add(ProcessData.benchPath.ElectricMtrDelta.ReadPressureOp(ref ProcessData.ElectricDelta)); }

            // A present heat meter path adds all four reference thermometers without checking each
            // one, so that path must supply every one of them.
            if (ProcessData.heatMetersPath != null)
            { processDataOps.Add(ProcessData.heatMetersPath.TMeterRefWarm1.ReadTempOp(ref ProcessData.TempRefHi1)); }

            if (ProcessData.heatMetersPath != null)
            { processDataOps.Add(ProcessData.heatMetersPath.TMeterRefWarm2.ReadTempOp(ref ProcessData.TempRefHi2)); }

            if (ProcessData.heatMetersPath != null)
            { processDataOps.Add(ProcessData.heatMetersPath.TMeterRefCold1.ReadTempOp(ref ProcessData.TempRefLo1)); }

            if (ProcessData.heatMetersPath != null)
            { processDataOps.Add(ProcessData.heatMetersPath.TMeterRefCold2.ReadTempOp(ref ProcessData.TempRefLo2)); }

            // Test start revived event
            Event startRes = Event.Done;

            // Number of reference flow meter pulses that stands for the test volume. Example: 100
            // L at 0.01 L per pulse gives 10000 pulses. The standing start/stop operation is given
            // twice this count as its limit, so the pulse count alone does not end it early.
            int pulsesRef = Convert.ToInt32(test.Volume / ProcessData.outPath.FlowMeter.LtrPerPulse);


            // The first state only reads process data. Its loop runs until no operation reports
            // Busy.
            State.Create(String.Format("{0}({1}) : Measuring process data", test.Method, test.Name)).
                AddOperation(checkUiOp).
                AddOperations(processDataOps).
                EnterState();

            do
            {
                // Each call returns a list of events that the loop condition and the checks below
                // inspect. An error is tested before a stop command here, so an error wins when
                // both appear in the same cycle.
                evs = StateMachine.WaitRunDevsRunOps(false);

                if (evs.Contains(Event.Error))
                {
                    startRes = Event.Error;
                    goto exit;
                }

                if (TestAndLogUiCmdStop(test,evs))
                {
                    startRes = Event.UiCmdStop;
                    goto exit;
                }
            }
            while (evs.Contains(Event.Busy));


            // Show a Test screen
            Bridge.OnTestSelected(this, new TestSelectedEventArgs(test, repetitionNr, ProcessData.inPath, ProcessData.benchPath, ProcessData.outPath, ProcessData.sensPath, ProcessData.heatMetersPath));

            // .. and Setup process data
            string testName = Results.Utils.GetTestName(test.Name, test.Repeats, repetitionNr);
            // testName combines the test name with the repetition number. It is the key under
            // which the results are looked up at the end.
            log.DebugFormat("Start the test - testName: {0}, test -> name: {1} -> Repeats: {2} -> repetitionNr: {3}", testName, test.Name, test.Repeats, repetitionNr);


            // Stays null unless a heat meter prompt is configured. It is added to every state from
            // closing the drain valve through the heat meter temperature wait, but not to the
            // plain temperature wait or any later state.
            IOperation endPromptOp = null;
            if (heatMetersTestParams != null &&
                !String.IsNullOrEmpty(heatMetersTestParams.Prompt))
            {
                // For a heat meter test with a prompt, the begin form must close before anything
                // moves. A Stop from it ends the test through the exit block.
                if (UIFlowControl.Stop == WaitBeginFormClosed())
                { startRes = Event.UiCmdStop; goto exit; }

                endPromptOp = new MessageBoxOp(heatMetersTestParams.Prompt);
            }


            // See if we need to drain the tank
            if (test.DoDraining || scale.Mass + test.Volume >= scale.Capacity * Constants.TankFullFactor)
            {
                // A copy is made, so adding the prompt operation for draining does not change the
                // shared process-data list used by later states.
                IList<IOperation> drainingOps = new List<IOperation>(processDataOps);
                // endPromptOp may be null here; the other states also add it unchecked, so adding
                // a null operation is expected to be allowed.
                drainingOps.Add(endPromptOp);

                // Only UiCmdStop and Error abort the test. Every other drain result lets the
                // sequence go on. The drain decision above adds test.Volume to the scale mass as
                // it is, so one litre counts as one kilogram there.
                Event drainRes = DrainTheTank(scale, drainingOps);

                // Any result not listed falls through and leaves startRes at Done.
                switch (drainRes)
                {
                    case Event.UiCmdStop: { startRes = Event.UiCmdStop; goto exit; }
                    case Event.Error: { startRes = Event.Error; goto exit; }
                }
            }

            // Make sure that the drain valve is closed / no water flow to the test rig
            State.Create(String.Format("{0}({1}) : Make sure the drain valve is closed", test.Method, test.Name)).
                AddOperation(checkUiOp).
                AddOperations(processDataOps).
                AddOperation(endPromptOp).
                AddOperation(mainCB.SetValvesOp(null, scale.DrainValve)).
                EnterState();

            // Polls until the drain valve change reports ValvesSet. Progress is shown as the
            // condition phase. In the valve operations used throughout, the first argument is the
            // device opened or started and the second the one closed.
            do
            {
                evs = StateMachine.WaitRunDevsRunOps(false);

                Bridge.OnTestProgress(this, new TestProgressEventArgs(test, repetitionNr, Progress.condition));

                if (evs.Contains(Event.Error))
                {
                    startRes = Event.Error;
                    goto exit;
                }

                if (TestAndLogUiCmdStop(test,evs))
                {
                    startRes = Event.UiCmdStop;
                    goto exit;
                }
            }
            while (evs.Contains(Event.ValvesSet) == false);

            // The pump start phase begins here. The progress value stays pump_start through every
            // state until the flow and temperature are set.
            Bridge.OnActivity(this, MELSAVIA.Resources.Strings.Starting_the_pump);
            Bridge.OnTestProgress(this, new TestProgressEventArgs(test, repetitionNr, Progress.pump_start));

            // Baseline for the flow setting time stored in the result. For IPumpFM pumps, power is
            // set directly before the valve operation starts the pump.
            int timePumpStart = StateMachine.Time;
            // turn on the pump
            if (ProcessData.inPath.Pump is IPumpFM)
            {
                (ProcessData.inPath.Pump as IPumpFM).TurnOn(test.PumpPower);
            }

            // Start the pump
            State.Create(String.Format("{0}({1}) : Starting the pump", test.Method, test.Name)).
                AddOperation(checkUiOp).
                AddOperations(processDataOps).
                AddOperation(endPromptOp).
                AddOperation(ProcessData.inPath.Pump != null ? mainCB.SetValvesOp(ProcessData.inPath.Pump, null) : null).
                EnterState();

            // The loop ends once ValvesBusy disappears. Here a stop command is tested before an
            // error.
            do
            {
                evs = StateMachine.WaitRunDevsRunOps(false);

                Bridge.OnTestProgress(this, new TestProgressEventArgs(test, repetitionNr, Progress.pump_start));

                if (TestAndLogUiCmdStop(test, evs))
                {
                    startRes = Event.UiCmdStop;
                    goto exit;
                }

                if (evs.Contains(Event.Error))
                {
                    startRes = Event.Error;
                    goto exit;
                }
            }
            while (evs.Contains(Event.ValvesBusy));


            // The optional wait after the pump start reacts only to a stop command and the timer.
            // No error event ends this loop.
            if (test.TimePump2StartV > 0)
            {
                State.Create(String.Format("{0}({1}) : Waiting after the pump started", test.Method, test.Name)).
                    AddOperation(checkUiOp).
                    AddOperations(processDataOps).
                    AddOperation(new TimerOp(test.TimePump2StartV)).
                    AddOperation(endPromptOp).
                    EnterState();

                do
                {
                    evs = StateMachine.WaitRunDevsRunOps(false);

                    Bridge.OnTestProgress(this, new TestProgressEventArgs(test, repetitionNr, Progress.pump_start));

                    if (TestAndLogUiCmdStop(test, evs))
                    {
                        startRes = Event.UiCmdStop;
                        goto exit;
                    }
                }
                while (evs.Contains(Event.TimerExpired) == false);
            }


            // Stop back flow valve has to be opened before the flow regulation valve opens (because it has larger diameter)
            if (ProcessData.benchPath.StopBFValve != null)
            {
                // The state is skipped entirely on benches without a stop backflow valve. Its loop
                // waits for ValvesSet.
                State.Create(String.Format("{0}({1}) : Opening the stop backflow valve", test.Method, test.Name)).
                AddOperation(checkUiOp).
                AddOperations(processDataOps).
                AddOperation(mainCB.SetValvesOp(ProcessData.benchPath.StopBFValve, null)).
                AddOperation(endPromptOp).
                EnterState();

                do
                {
                    evs = StateMachine.WaitRunDevsRunOps(false);

                    if (TestAndLogUiCmdStop(test,evs))
                    {
                        startRes = Event.UiCmdStop;
                        goto exit;
                    }

                    if (evs.Contains(Event.Error))
                    {
                        startRes = Event.Error;
                        goto exit;
                    }
                }
                while (evs.Contains(Event.ValvesSet) == false);
            }


            // Give time to stabilize water pressure at the input + scale + meter and for vibrations to settle down.
            if (test.TimeBeforeFlow > 0)
            {
                // Same timer pattern as the wait after the pump start, with its length taken from
                // TimeBeforeFlow.
                State.Create(String.Format("{0}({1}) : Waiting before flow setting process starts", test.Method, test.Name)).
                    AddOperation(checkUiOp).
                    AddOperations(processDataOps).
                    AddOperation(new TimerOp(test.TimeBeforeFlow)).
                    AddOperation(endPromptOp).
                    EnterState();

                do
                {
                    evs = StateMachine.WaitRunDevsRunOps(false);

                    Bridge.OnTestProgress(this, new TestProgressEventArgs(test, repetitionNr, Progress.pump_start));

                    if (TestAndLogUiCmdStop(test, evs))
                    {
                        startRes = Event.UiCmdStop;
                        goto exit;
                    }
                }
                while (evs.Contains(Event.TimerExpired) == false);
            }


            // The pump is switched again through the same valve operation. This loop checks only
            // for a stop command and runs until ValvesBusy clears.
            Bridge.OnActivity(this, MELSAVIA.Resources.Strings.Setting_the_flow);

            // turn on the pump
            if (ProcessData.inPath.Pump is IPumpFM)
            {
                (ProcessData.inPath.Pump as IPumpFM).TurnOn(test.PumpPower);
            }

            // Start the flow at the first step value if any or straight to required flow
            State.Create(String.Format("{0}({1}) : Pump on", test.Method, test.Name)).
                AddOperation(checkUiOp).
                AddOperations(processDataOps).
                AddOperation(mainCB.SetValvesOp(ProcessData.inPath.Pump, null)).
                AddOperation(endPromptOp).
                EnterState();

            // No error check is made in this loop, so only a stop command or the end of ValvesBusy
            // leaves it.
            do
            {
                evs = StateMachine.WaitRunDevsRunOps(false);

                Bridge.OnTestProgress(this, new TestProgressEventArgs(test, repetitionNr, Progress.pump_start));

                if (TestAndLogUiCmdStop(test,evs))
                {
                    startRes = Event.UiCmdStop;
                    goto exit;
                }
            }
            while (evs.Contains(Event.ValvesBusy));


            // open the fixed start/stop valve
            State.Create(String.Format("{0}({1}) : Start valve open", test.Method, test.Name)).
                AddOperation(checkUiOp).
                AddOperations(processDataOps).
                AddOperation(mainCB.OpenStartValveOp()).
                AddOperation(endPromptOp).
                EnterState();

            // This opening carries no time or diverter boxes, because water only flows here so the
            // flow can be set. The timed opening comes later, after the start mass is weighed.
            do
            {
                evs = StateMachine.WaitRunDevsRunOps(false);

                Bridge.OnTestProgress(this, new TestProgressEventArgs(test, repetitionNr, Progress.pump_start));

                if (TestAndLogUiCmdStop(test,evs))
                {
                    startRes = Event.UiCmdStop;
                    goto exit;
                }
            }
            while (evs.Contains(Event.ValvesBusy));


            // Regulates toward the test's flow range in m³/h, using the RefFlow box as feedback.
            // The loop ends on FlowReached or when the operator presses Next.
            State.Create(String.Format("{0}({1}) : Setting the flow", test.Method, test.Name)).
                AddOperation(checkUiOp).
                AddOperations(processDataOps).
                AddOperation(mainCB.SetFlowOp(test.QfromM3ph(), test.QtoM3ph(), ProcessData.RefFlow,300)).
                AddOperation(endPromptOp).
                EnterState();

            do
            {
                evs = StateMachine.WaitRunDevsRunOps(false);
                Bridge.OnTestProgress(this, new TestProgressEventArgs(test, repetitionNr, Progress.pump_start));

                // A bad argument to the flow operation ends the test with OpArgumentError. A
                // regulation valve timeout is reported and becomes a RecoverableError. Plain Error
                // events are not tested in this loop.
                if (evs.Contains(Event.OpArgumentError))
                {
                    startRes = Event.OpArgumentError;
                    goto exit;
                }

                if (TestAndLogUiCmdStop(test,evs))
                {
                    startRes = Event.UiCmdStop;
                    goto exit;
                }

                if (evs.Contains(Event.RegulValveTimeOut))
                {
                    Bridge.OnError(this, MELSAVIA.Resources.Strings.Flow_adjustment_failed);
                    startRes = Event.RecoverableError;
                    goto exit;
                }
            }
            while (!(evs.Contains(Event.Next) || evs.Contains(Event.FlowReached)));

            // Flow setting time is measured from the pump start command, so it also counts the
            // waits after the pump and before the flow.
            int timeFlowSetting = StateMachine.Time - timePumpStart;

            // Wait until water temperature is within limits
            if (heatMetersTestParams != null && ProcessData.heatMetersPath != null)
            {
                Bridge.OnActivity(this, MELSAVIA.Resources.Strings.Setting_temperature);

                // tS is the time of the last stability snapshot. tTh and tTc hold the warm and
                // cold means at that snapshot and start at 0.
                int tS = StateMachine.Time;
                double tTh = 0;
                double tTc = 0;

                State.Create(String.Format("{0}({1}) : Checking if the temperature is stable", test.Method, test.Name)).
                    AddOperation(checkUiOp).
                    AddOperations(processDataOps).
                    AddOperation(endPromptOp).
                    EnterState();

                // This loop has no condition of its own. It is left only through a break on
                // stability or Next, or through a goto on a stop command.
                for (; ; )
                {
                    evs = StateMachine.WaitRunDevsRunOps(false);

                    if (TestAndLogUiCmdStop(test, evs))
                    {
                        startRes = Event.UiCmdStop;
                        goto exit;
                    }

                    // skip to the end
                    if (evs.Contains(Event.Next))
                    { break; }

                    // update temperature controll
                    if (ProcessData.TempRefHi1.Val == 0 || ProcessData.TempRefHi2.Val == 0 || ProcessData.TempRefLo1.Val == 0 || ProcessData.TempRefLo2.Val == 0)
                    { continue; }

                    // Mean of each pair of reference thermometers. Example: warm sensors at 70.2
                    // and 69.8 give th = 70.0. Any sensor still at 0 skips the evaluation above,
                    // because it has not delivered a reading yet.
                    double th = (ProcessData.TempRefHi1.Val + ProcessData.TempRefHi2.Val) / 2f;
                    double tc = (ProcessData.TempRefLo1.Val + ProcessData.TempRefLo2.Val) / 2f;

                    // The stability check runs only once more than 10 time units have passed since
                    // the last snapshot. A negative difference means the state machine clock went
                    // backwards, and a fresh snapshot is taken then as well.
                    if (StateMachine.Time - tS > 10 || StateMachine.Time - tS < 0)
                    {
                        // To leave the loop, both mean temperatures must lie within their bands,
                        // each must have drifted no more than the allowed change since the
                        // previous snapshot, and each pair of sensors must agree within its delta.
                        // On the first pass the snapshot is 0, so the drift check normally fails
                        // and one more interval is needed.
                        if (heatMetersTestParams.TempWarmLo <= th && th <= heatMetersTestParams.TempWarmHi &&
                            heatMetersTestParams.TempColdLo <= tc && tc <= heatMetersTestParams.TempColdHi &&
                            Math.Abs(th - tTh) <= heatMetersTestParams.ChangeInTimeWarm && Math.Abs(tc - tTc) <= heatMetersTestParams.ChangeInTimeCold &&
                            Math.Abs(ProcessData.TempRefHi1.Val - ProcessData.TempRefHi2.Val) <= heatMetersTestParams.DeltaTempWarm &&
                            Math.Abs(ProcessData.TempRefLo1.Val - ProcessData.TempRefLo2.Val) <= heatMetersTestParams.DeltaTempCold)
                        { break; }

                        // A failed check moves the snapshot forward, so the drift test always
                        // compares with the means taken one interval earlier.
                        tS = StateMachine.Time;
                        tTh = th;
                        tTc = tc;
                    }
                }
            }
            // Wait until water temperature is within limits
            else
            {
                // Without heat meters, the temperature wait runs only when the test names a
                // temperature control and both bench thermometers exist. Otherwise the sequence
                // goes straight to stopping the flow.
                if (!string.IsNullOrEmpty(test.TempControl) &&
                    ProcessData.benchPath.TempMtrUp != null &&
                    ProcessData.benchPath.TempMtrDown != null)
                {
                    Bridge.OnActivity(this, MELSAVIA.Resources.Strings.Setting_temperature);

                    State.Create(String.Format("{0}({1}) : Wait until the water temperature is within limits", test.Method, test.Name)).
                        AddOperation(checkUiOp).
                        AddOperations(processDataOps).
                        EnterState();

                    do
                    {
                        evs = StateMachine.WaitRunDevsRunOps(false);

                        if (TestAndLogUiCmdStop(test, evs))
                        {
                            startRes = Event.UiCmdStop;
                            goto exit;
                        }
                    }
                    // The loop ends when both the upstream and downstream temperatures lie inside
                    // the test limits, or when the operator presses Next.
                    while ((evs.Contains(Event.Next) == false) &&
                           (((ProcessData.TempUp.Val >= test.TempLimLo) && (ProcessData.TempUp.Val <= test.TempLimHi) &&
                             (ProcessData.TempDown.Val >= test.TempLimLo) && (ProcessData.TempDown.Val <= test.TempLimHi)) == false));
                }
            }

            // Stop the flow to allow the valve to close
            Bridge.OnActivity(this, MELSAVIA.Resources.Strings.Stopping_flow_for_the_fixed_start);

            // This state holds no flow or valve operation, and only one cycle is run in it before
            // the checks below.
            State.Create(String.Format("{0}({1}) : Stop flow regulation", test.Method, test.Name)).
                AddOperation(checkUiOp).
                AddOperations(processDataOps).
                EnterState();

            // Unlike the other states, there is no polling loop here. A single cycle's events
            // decide between error, stop and going on.
            evs = StateMachine.WaitRunDevsRunOps(false);

            if (evs.Contains(Event.Error))
            {
                startRes = Event.Error;
                goto exit;
            }

            if (TestAndLogUiCmdStop(test, evs))
            {
                startRes = Event.UiCmdStop;
                goto exit;
            }

            // Built now but only entered with the start valve opening, so flow regulation resumes
            // in the same state that begins the measurement.
            IOperation setFlow2zero = mainCB.SetFlowOp(test.QfromM3ph(), test.QtoM3ph(), ProcessData.RefFlow, int.MaxValue, test.TimeBeforeFlow);
            // The operation is built once and added to every later state, so one instance runs
            // from the closed valve through to the end weighing.
            IOperation standingStartStopOp = mainCB.StandingStartStopTestOp(test, 2 * pulsesRef, (ProcessData.Devices.Diverter is Diverter));

            // The start valve is closed before the start mass is read, so the weighing is taken
            // while the valve is shut. The loop waits for ValvesSet.
            State.Create(String.Format("{0}({1}) : Close the start/stop valve before measuring the start mass", test.Method, test.Name)).
                AddOperation(checkUiOp).
                AddOperations(processDataOps).
                AddOperation(mainCB.CloseStartValveOp()).
                EnterState();

            do
            {
                evs = StateMachine.WaitRunDevsRunOps(false);

                if (evs.Contains(Event.Error))
                {
                    startRes = Event.Error;
                    goto exit;
                }

                if (TestAndLogUiCmdStop(test, evs))
                {
                    startRes = Event.UiCmdStop;
                    goto exit;
                }
            }
            while (evs.Contains(Event.ValvesSet) == false);

            // The shared standing start/stop operation is first entered here and then stays in
            // every later state up to the end-state entry.
            State.Create(String.Format("{0}({1}) : Start the standing start/stop test", test.Method, test.Name)).
                AddOperation(checkUiOp).
                AddOperations(processDataOps).
                AddOperation(standingStartStopOp).
                EnterState();

            // Wait till valve shuts and the standing valve is ready for the test
            // Ensure our first check moves into a new stab check cycle after flow stop
            for (int retries = 0; retries < 3; retries++)
            {
                // Exactly three cycles are run. Nothing ends these cycles early except an error or
                // a stop command.
                evs = StateMachine.WaitRunDevsRunOps(false);

                if (evs.Contains(Event.Error))
                {
                    startRes = Event.Error;
                    goto exit;
                }

                if (TestAndLogUiCmdStop(test, evs))
                {
                    startRes = Event.UiCmdStop;
                    goto exit;
                }
            }


            // Mass in the fixed start measurement container
            Bridge.OnActivity(this, MELSAVIA.Resources.Strings.Measuring_the_weight);

            // Writes the procedure and test names, then a header whose layout depends on whether
            // heat meters take part.
            LogProcessDataTestInfo(processDataLogger, test.Procedure.Name, test.Name);
            if (ProcessData.heatMetersPath == null)
                LogProcessDataHeader(processDataLogger, "Start mass");
            else
                LogProcessDataHeaderHeatMeters(processDataLogger, "Start mass");

            // The as cast gives null both when no component is found and when it has no states
            // form. A null form selects the plain start-mass weighing; otherwise the start states
            // of the meters are collected with it.
            var statesForm = MelsaviaComponents.FindComponent(StateMachine.Procedure.DataEntry) as IHasWMStatesForm;
            // Created once and used by whichever start-mass branch runs, either with images or
            // without.
            var scaleReadingOp = scale.ReadStableMassOp(ref ProcessData.StartMass, test.TimeFlow2Mass, test.MassMethod, test.MassRepeats, test.MassSpread);

            #region cameras (*)
            // With a data-entry form the start mass is weighed together with the start states of
            // the meters, entered by hand or taken from camera images.
            if (statesForm != null)
            {
                // grab image
                const string tempDir = @"C:\Melsavia\Images\Temp\";
                // Forms without camera support get an empty image name, and the grab block below
                // is skipped for them.
                string imgName = statesForm is IDataEntryForCamera ? (statesForm as IDataEntryForCamera).TestStartImgName(repetitionNr, testName) : String.Empty;
                // Spaces and slashes are replaced so the name can be used as a file name.
                imgName = imgName.Replace(' ', '_').Replace('/', '_');
                // The refill valve found among the camera readers and whether it has already been
                // opened. Both are local to this start-image pass.
                IValve waterRefill = null;
                bool valveOpened = false;
                if (statesForm is IDataEntryForCamera)
                {
                    // One path slot per reader. Readers without a camera still get a path, so the
                    // array index matches the reader index.
                    string[] startImages = 
                        new string[ProcessData.sensPath.RegisterReaders.Length];
                    // The grab state is built first and entered only after a grab operation has
                    // been added for every camera reader.
                    State st = State.Create(String.Format("{0}({1}) : Grab images", test.Method, test.Name)).
                        AddOperation(checkUiOp).
                        AddOperations(processDataOps).
                        AddOperation(scaleReadingOp).
                        AddOperation(standingStartStopOp).
                        AddOperation(processDataLoggingOp);    

                    for (int i = 0; i < ProcessData.sensPath.RegisterReaders.Length; i++)
                    {
                        // Temp files go under one folder per batch and per 1-based reader
                        // position. Example: batch 12, reader index 0 gives the Temp\12\1 folder.
                        string tmpPath = Path.Combine(tempDir, $"{ProcessData.BatchRslts.Batch.BatchNr}", $"{i + 1}");
                        Directory.CreateDirectory(tmpPath);

                        startImages[i] = Path.Combine(tmpPath, imgName);
                        var rrCam = ProcessData.sensPath.RegisterReaders[i] as IRegReaderStillCamera;
                        if (rrCam != null)
                        {
                            // The ?? keeps a valve already found when a later camera reports none.
                            waterRefill = rrCam.GetValve() ?? waterRefill;
                            // The refill valve is opened only once for all cameras, even when
                            // several readers report one.
                            if (waterRefill != null && !valveOpened)
                            {
                                // evs is passed without ref, so this call cannot replace the local
                                // event list.
                                OpenValveGrabImage(mainCB, standingStartStopOp, waterRefill, evs, String.Format("{0}({1}) : Grabbing images - valve open", test.Method, test.Name));
                                valveOpened = true;
                            }
                            // Only camera readers get a grab operation. Other slots keep their
                            // path but no image is taken for them.
                            st.AddOperation(rrCam.GrabImageOp(startImages[i]));

                            log.DebugFormat("Camera GrabImage, startImages[{0}] = {1} ", i, startImages[i]);
                        }
                        else
                        {
                            log.DebugFormat("Camera GrabImage  no ROI - in Simulation Mode, startImages[{0}] = {1} ", i, startImages[i]);
                        }
                    }
                    // The scale reading, the standing start/stop operation and the process logging
                    // run in this state together with the grabs.
                    st.EnterState();

                    do
                    {
                        // Runs while any camera reports CameraBusy. Progress already shows the
                        // measuring phase here.
                        evs = StateMachine.WaitRunDevsRunOps(false);
                        Bridge.OnTestProgress(this, new TestProgressEventArgs(test, repetitionNr, Progress.flow_Q_stop));

                        if (evs.Contains(Event.Error))
                        {
                            startRes = Event.Error;
                            // A break here leaves only the image loop; the sequence carries on
                            // with the error result already set, so the results step can still
                            // see it. A stop ends the test once the valve is closed.
                            break;
                        }
                        if (TestAndLogUiCmdStop(test, evs))
                        {
                            startRes = Event.UiCmdStop;
                            break;
                        }
                    }
                    while (evs.Contains(Event.CameraBusy));

                    (statesForm as IDataEntryForCamera).StartImages = startImages;
                }

                // The refill valve is closed even after an error or stop in the grab loop, before
                // any stop is acted on.
                if (waterRefill != null)
                {
                    CloseValveGrabImage(mainCB, standingStartStopOp, waterRefill, evs, String.Format("{0}({1}) : Grabbing images - valve close", test.Method, test.Name));
                }
                // A stop ends the test here. An error only set startRes and lets the weighing go
                // on.
                if (startRes == Event.UiCmdStop)
                    goto exit;
            #endregion

                // The activity text shown here is the image grabbing message, although this state
                // collects the start states.
                Bridge.OnActivity(this, MELSAVIA.Resources.Strings.Grabbing_images);
                // This loop ends on ScaleDone. It has no error or scale timeout check, so a scale
                // that never settles keeps the sequence here until the operator stops it.
                State.Create(String.Format("{0}({1}) : Enter start states of water meters", test.Method, test.Name)).
                    AddOperation(checkUiOp).
                    AddOperations(processDataOps).
                    AddOperation(scaleReadingOp).
                    AddOperation(standingStartStopOp).
                    AddOperation(processDataLoggingOp).
                    EnterState();

                do
                {
                    evs = StateMachine.WaitRunDevsRunOps(false);

                    if (TestAndLogUiCmdStop(test,evs))
                    {
                        startRes = Event.UiCmdStop;
                        goto exit;
                    }
                }
                while (evs.Contains(Event.ScaleDone) == false);
            

                if (heatMetersTestParams != null)
                {
                    // Needs at least twice HeatMetersCount readers. Readers that are not of the
                    // standing start/stop register type are left unchanged.
                    for (int i = 0; i < Data.HeatMetersCount; i++)
                    {
                        // Heat meter benches pair the readers: the even index holds the water
                        // meter and the next odd index holds the energy register.
                        RegReader rr = ProcessData.sensPath.RegisterReaders[2 * i] as RegReader;
                        RegReader rr2 = ProcessData.sensPath.RegisterReaders[2 * i + 1] as RegReader;

                        // The start state typed by the operator for meter i is copied into the
                        // reader that later reports the meter's volume.
                        if (rr != null)
                            rr.BeginWMState = statesForm.WMStartState(i);

                        if (rr2 != null && statesForm is IHasHeatMtrStatesForm)
                        { rr2.BeginWMState = (float)(statesForm as IHasHeatMtrStatesForm).EnergyStartState(i); }
                    }
                }
                else
                {
                    // Only the first nWMeters readers take start states. Readers outside that
                    // count keep their previous values.
                    for (int i = 0; i < nWMeters; i++)
                    {
                        var reader = ProcessData.sensPath.RegisterReaders[i];

                        // A reader may match more than one of these type tests. Each test runs on
                        // its own and sets the start state on its type.
                        if (reader is RegReader)
                        {
                            (reader as RegReader).BeginWMState = statesForm.WMStartState(i);
                        }

                        if (reader is Roi)
                            (reader as Roi).BeginWMState = statesForm.WMStartState(i);
                        if (reader is MELSAVIA.Rig.Network.Camera.RoiForFixedStartKeyence.Roi)
                        {
                            (reader as MELSAVIA.Rig.Network.Camera.RoiForFixedStartKeyence.Roi).BeginWMState = statesForm.WMStartState(i);
                            log.DebugFormat("BeginWMState [{0}] -> RoiForFixedStartKeyence.Roi", statesForm.WMStartState(i));
                        }
                    }
                }


                #region cameras (*)

                if (statesForm is IDataEntryForCamera)
                {
                    log.Debug("Save images  WMStartState...");
                    // save images: temp to storage
                    for (int i = 0; i < ProcessData.sensPath.RegisterReaders.Length; i++)
                    {
                        // Only camera readers have images to move from the temp folder to
                        // permanent storage.
                        if (ProcessData.sensPath.RegisterReaders[i] is IRegReaderStillCamera)

                        {
                            // Rebuilds the same temp folder used when grabbing, so the copy finds
                            // the file saved there.
                            string tmpPath = Path.Combine(tempDir, $"{ProcessData.BatchRslts.Batch.BatchNr}", $"{i + 1}");

                            const string imgDir = @"C:\Melsavia\Images\";

                            // Permanent images use the same batch and position layout under the
                            // image root.
                            string imgPath = Path.Combine(imgDir, $"{ProcessData.BatchRslts.Batch.BatchNr}", $"{i + 1}");

                            try
                            {
                                // A missing temp file is logged and skipped. The destination
                                // folder is created only when there is something to copy.
                                if (File.Exists($@"{Path.Combine(tmpPath, imgName)}"))
                                {
                                    Directory.CreateDirectory(imgPath);
                                    var filename = string.IsNullOrEmpty(
                                        (statesForm as IDataEntryForCamera).TestStartImgName(i, testName)) ? imgName : (statesForm as IDataEntryForCamera).TestStartImgName(i, testName);
                                    var destFilename = filename.Replace(' ', '_').Replace('/', '_');
                                    // Every image in this pass is read from the same temp name but
                                    // stored under a name per reader where the form supplies one,
                                    // and an existing file is overwritten. A failed copy is only
                                    // logged and does not stop the test.
                                    File.Copy($@"{Path.Combine(tmpPath, imgName)}", $@"{Path.Combine(imgPath, destFilename)}", true);

                                    log.DebugFormat("Save images sourceFile: {0}, destFile: {1} ",
                                        $@"{Path.Combine(tmpPath, imgName)}", $@"{Path.Combine(imgPath, filename)}");
                                }
                                else
                                {
                                    log.DebugFormat("No image file name: {0} to copy from: {1}", imgName, tmpPath);
                                }
                            }
                            catch (Exception ex)
                            {
                                log.ErrorFormat("Failed to copy image {0} to {1} error message: {2}", imgName, imgPath, ex.Message);
                            }
                        }
                    }
                }
                #endregion
            }
            else
            {
                // Without a states form, only the start mass is weighed, along with the standing
                // start/stop operation and logging.
                State.Create(String.Format("{0}({1}) : Measure the start mass", test.Method, test.Name)).
                    AddOperation(checkUiOp).
                    AddOperations(processDataOps).
                    AddOperation(standingStartStopOp).
                    AddOperation(scaleReadingOp).
                    AddOperation(processDataLoggingOp).
                    EnterState();

                // The loop ends on ScaleDone or Next. A scale timeout is reported and ends the
                // test as a RecoverableError.
                do
                {
                    evs = StateMachine.WaitRunDevsRunOps(false);

                    if (evs.Contains(Event.Error))
                    {
                        startRes = Event.Error;
                        goto exit;
                    }

                    if (TestAndLogUiCmdStop(test,evs))
                    {
                        startRes = Event.UiCmdStop;
                        goto exit;
                    }

                    if (evs.Contains(Event.ScaleTimeout))
                    {
                        Bridge.OnError(this, MELSAVIA.Resources.Strings.Mass_measurement_timeout);
                        startRes = Event.RecoverableError;
                        goto exit;
                    }
                }
                while (evs.Contains(Event.ScaleDone) == false && evs.Contains(Event.Next) == false);
            } // end else if( statesForm != null )
            // This is the start of the evaporation window; the end weighing sets its end.
            timeGettingMass = StateMachine.Time;

            // The logging header switches to the measurement section before the start valve opens.
            if (ProcessData.heatMetersPath == null)
                LogProcessDataHeader(processDataLogger, "Measurement");
            else
                LogProcessDataHeaderHeatMeters(processDataLogger, "Measurement");

            Bridge.OnActivity(this, MELSAVIA.Resources.Strings.Test_in_progress);

            // Start the process data statistics
            ProcessData.TestStartTime = DateTime.Now;
            // State machine time at the start of the measurement. The wall-clock start time above
            // goes into the result.
            ProcessData.StartTime = StateMachine.Time;
            // EndTime is used only for the countdown shown to the operator; it does not end the
            // test.
            int EndTime = StateMachine.Time + (int)test.TestTime;
            // The statistics interval is one tenth of the test time, but never less than 5.
            ProcessData.StartNewStatistics(ProcessData.outPath.FlowMeter, ProcessData.BatchRslts.Batch.BatchNr, test, repetitionNr, Math.Max((int)(test.TestTime / 10f), 5));
            // The reference pulse count is taken as a baseline here, so the test ends after
            // pulsesRef more pulses.
            int pulsesStart = ProcessData.RefPulses;

            // To eliminate possible leaks at the time of fill of the measuring cylinder,
            // fill of the hoses leading to it and with the delay of the rise of the flow,
            // should the start valve be opened before the stability of the vessel.
            State.Create(String.Format("{0}({1}) : Start the test, open the start/stop valve", test.Method, test.Name)).
                AddOperation(checkUiOp).
                AddOperations(processDataOps).
                AddOperation(mainCB.OpenStartValveOp(startTestTime, startDiverter)).
                AddOperation(standingStartStopOp).
                AddOperation(setFlow2zero).
                AddOperation(processDataLoggingOp).
                EnterState();

            // wait for the fixed start
            while (true)
            {
                // Each cycle checks for failures first, then updates the countdown, the reference
                // flow, the statistics and the energy sums, and only then tests for completion.
                // Example: pulsesStart 5000 and pulsesRef 10000 end the loop once the board counts
                // 15000 pulses, unless TestCompleted or Next comes first.
                evs = StateMachine.WaitRunDevsRunOps(false);

                if (evs.Contains(Event.OpArgumentError))
                {
                    startRes = Event.OpArgumentError;
                    goto exit;
                }

                if (evs.Contains(Event.Error))
                {
                    startRes = Event.Error;
                    goto exit;
                }

                if (TestAndLogUiCmdStop(test, evs))
                {
                    startRes = Event.UiCmdStop;
                    goto exit;
                }

                // A test that overruns shows 0 remaining rather than a negative count.
                int seconds = Math.Max(EndTime - StateMachine.Time, 0);
                // The remaining time is shown as minutes and seconds above one minute. Example:
                // 125 shows "2 min 5 sec", and 60 shows "60 s".
                if (seconds > 60)
                { Bridge.OnActivity(this, MELSAVIA.Resources.Strings.Test_in_progress + " ... " + (seconds / 60) + " min " + (seconds % 60) + " " + MELSAVIA.Resources.Strings.sec); }
                else
                { Bridge.OnActivity(this, MELSAVIA.Resources.Strings.Test_in_progress + " ... " + seconds + " s"); }

                // Update data statistics
                ProcessData.RefFrequency.Val = mainCB.RefFrequency;
                // RefFlow is read from the flow meter every cycle, so the flow statistics in the
                // result cover the whole measuring phase.
                ProcessData.RefFlow.Val = ProcessData.outPath.FlowMeter.ReadFlow();
                ProcessData.UpdateAllStatistics();


                if (heatMetersTestParams != null)
                {
                    // The first pass only records the time; energy is added from the second pass
                    // on.
                    if (ProcessData.lastEnergyUpdateTime == 0)
                    {
                        // The first cycle only sets the time stamp. Each later cycle adds the
                        // energy for the pulses counted since the previous cycle.
                        ProcessData.lastEnergyUpdateTime = StateMachine.Time;
                    }
                    else
                    {
                        double tH = (ProcessData.TempRefHi1.Val + ProcessData.TempRefHi2.Val) / 2f;
                        double tC = (ProcessData.TempRefLo1.Val + ProcessData.TempRefLo2.Val) / 2f;
                        // Volume since the last update. Example: 0.01 L per pulse and 200 new
                        // pulses give 2 L.
                        double l = ProcessData.outPath.FlowMeter.LtrPerPulse * ProcessData.RefPulsesDelta;
                        // Energy increment from the volume since the last update and the warm/cold
                        // difference: 0.001 * litres * ΔT * heat coefficient. Example: 2 L at 70
                        // and 50 °C gives 0.04 times the coefficient.
                        double Q = 0.001 * l * (tH - tC) * Formulas.HeatCoefficientWater(16, tH, tC, heatMetersTestParams.FlowMeasuredAtHiTempPipe);

                        // Energy and volume are summed in parallel, so the reference energy can
                        // later be rescaled to the weighed volume.
                        ProcessData.Energy.Update(Q);
                        ProcessData.VolumeForEnergy.Update(l);

                        ProcessData.lastEnergyUpdateTime = StateMachine.Time;
                    }
                }

                // Progress is reported before the completion test, so the last cycle is shown as
                // well.
                Bridge.OnTestProgress(this, new TestProgressEventArgs(test, repetitionNr, Progress.flow_Q_stop));

                // In debug mode the loop waits for FlowReached, because no reference pulses are
                // simulated.
                if (mainCB.DebugLevel == DebugMode.DEBUG && evs.Contains(Event.FlowReached) == false)
                    continue;   // No simulation of MasterRefPulses 

                // Test can complete either by time or by reference pulses       ALTERNATIVE
                // --------------------------------------------------------       -----------
                // (note that high flow allows for a very short test time)        (note allso that there is always a timeout)
                if (mainCB.DebugLevel == DebugMode.DEBUG || (mainCB.RefPulses >= pulsesStart + pulsesRef || evs.Contains(Event.TestCompleted) || evs.Contains(Event.Next)))
                    break;
            }

            // CB's average hw delay, for debug interest
            log.WarnFormat("Start valve switch time on test start = {0} ms", mainCB.ValveOpenCloseTime); // not valid for circular fixed start

            // Stop the process data statistics
            ProcessData.StopRecordingStatistics();
            // End times are taken right after the statistics stop. The wall-clock end time goes
            // into the result.
            ProcessData.EndTime = StateMachine.Time;
            ProcessData.TestEndTime = DateTime.Now;

            // Close the fixed start/stop valve
            State.Create(String.Format("{0}({1}) : Closing the start/stop valve at the end of the standing start/stop test", test.Method, test.Name)).
                AddOperation(checkUiOp).
                AddOperations(processDataOps).
                AddOperation(standingStartStopOp).
                AddOperation(mainCB.CloseStartValveOp(endTestTime, endDiverter)).
                AddOperation(processDataLoggingOp).
                EnterState();

            // The closing operation fills the end time and the end diverter reading. Only an error
            // leaves this loop early; a stop command is not tested here.
            do
            {
                evs = StateMachine.WaitRunDevsRunOps(false);

                if (evs.Contains(Event.Error))
                {
                    startRes = Event.Error;
                    goto exit;
                }
            }
            while (evs.Contains(Event.ValvesBusy));


            // Logged after the closing, so it reports the switch time of the closing valve.
            log.WarnFormat("Start valve switch time on test end = {0} ms", mainCB.ValveOpenCloseTime);

            if (ProcessData.heatMetersPath == null)
                LogProcessDataHeader(processDataLogger, "End mass");
            else
                LogProcessDataHeaderHeatMeters(processDataLogger, "End mass");

            // The weighing operation writes the end mass by ref into ProcessData.EndMass.
            Bridge.OnActivity(this, MELSAVIA.Resources.Strings.Measuring_the_weight);

            // Mass in the measuring cylinder
            State.Create(String.Format("{0}({1}) : Measuring the end mass", test.Method, test.Name)).
                AddOperation(checkUiOp).
                AddOperations(processDataOps).
                AddOperation(standingStartStopOp).
                AddOperation(scale.ReadStableMassOp(ref ProcessData.EndMass, test.TimeStop2Mass, test.MassMethod, test.MassRepeats, test.MassSpread)).
                AddOperation(new TimerOp(SettleDelay)).
                AddOperation(processDataLoggingOp).
                EnterState();

            // Ends on ScaleDone or Next. A scale timeout becomes a RecoverableError, as in the
            // start weighing.
            do
            {
                evs = StateMachine.WaitRunDevsRunOps(false);

                if (evs.Contains(Event.Error))
                {
                    startRes = Event.Error;
                    goto exit;
                }

                if (TestAndLogUiCmdStop(test, evs))
                {
                    startRes = Event.UiCmdStop;
                    goto exit;
                }

                if (evs.Contains(Event.ScaleTimeout))
                {
                    Bridge.OnError(this, MELSAVIA.Resources.Strings.Mass_measurement_timeout);
                    startRes = Event.RecoverableError;
                    goto exit;
                }
            }
            while (evs.Contains(Event.ScaleDone) == false && evs.Contains(Event.Next) == false);

            // Stop timing the tank filling and evaporation
            timeGettingMassGravimetric = StateMachine.Time;

            // Open the drain valve
            if (test.DoDrainingAfter)
            {
                // The drain state after the test holds only the UI check and the valve operation,
                // without process data reads.
                State.Create(String.Format("{0}({1}) : Open the drain valve", test.Method, test.Name)).
                    AddOperation(checkUiOp).
                    AddOperation(mainCB.SetValvesOp(scale.DrainValve, null)).
                    EnterState();

                do
                {
                    evs = StateMachine.WaitRunDevsRunOps(false);

                    if (evs.Contains(Event.Error))
                    {
                        startRes = Event.Error;
                        goto exit;
                    }
                }
                while (evs.Contains(Event.ValvesBusy));
            }

            // Get SET mass values
            double StartMassCorrectedVal = MeasurementCorrection.CorrectedValue(ProcessData.StartMass.Val, scale.Corrections);
            // Both raw masses go through the scale's correction table before they are used in the
            // volume formula. The raw values are kept in the result as well.
            double EndMassCorrectedVal = MeasurementCorrection.CorrectedValue(ProcessData.EndMass.Val, scale.Corrections);
            // Density uses the mean of the upstream and downstream temperature and pressure
            // averages gathered during the measurement; if either meter is absent only the other
            // meter's averages are used.
            double density = ProcessData.WaterDensityFromStats();
            // The buoyancy factor enters the volume formula below as a multiplier on the net mass.
            double buoyancy = Formulas.Buoyancy();


            // Calculate evaporation
            double timeFillingTank = timeGettingMassGravimetric - timeGettingMass;
            // The evaporation rate is taken at the mean diverter temperature and scaled by the
            // filling time, so it is zero when no diverter thermometer supplied statistics or when
            // the two weighings share a time stamp.
            double massOfEvapWater = timeFillingTank * ProcessData.outPath.Scale.EvaporationRate(ProcessData.TempDivStat.Average);
            // Reference volume in litres from the net tank mass: 1000 * buoyancy * (end - start +
            // evaporated) / density. Example: end 110.0 kg, start 10.0 kg, evaporation 0.02 kg,
            // buoyancy 1.00106 and density 998.2 kg/m3 give 1000 * 1.00106 * 100.02 / 998.2, about
            // 100.31 L. The evaporated mass is added back because it left the tank between the two
            // weighings.
            double correctedReferenceVolume = 1000 * buoyancy * (EndMassCorrectedVal - StartMassCorrectedVal + massOfEvapWater) / density;
            // In debug mode the weighed volume is replaced by the nominal test volume, so the
            // results stay meaningful without a real scale.
            if (debugLevel == DebugMode.DEBUG)
                correctedReferenceVolume = test.Volume;

            // Evaulate test end
            #region cameras (*)
            if (statesForm != null)
            {
                // The end images use the same temp folder layout as the start images but take the
                // name from TestEndImgName.
                const string tempDir = @"C:\Melsavia\Images\Temp\";
                string imgName = statesForm is IDataEntryForCamera ? (statesForm as IDataEntryForCamera).TestEndImgName(repetitionNr, testName) : String.Empty;

                imgName = imgName.Replace(' ', '_').Replace('/', '_');

                IValve waterRefill = null;
                bool valveOpened = false;
                // grab image
                if (statesForm is IDataEntryForCamera)
                {
                    string[] endImages = new string[ProcessData.sensPath.RegisterReaders.Length];
                    // Unlike the start grab state, this one holds neither process data reads nor
                    // the scale reading, only the UI check and the standing start/stop operation.
                    State st = State.Create(String.Format("{0}({1}) : Grabbing images", test.Method, test.Name)).
                                            AddOperation(checkUiOp).
                                               AddOperation(standingStartStopOp);
                    
                    for (int i = 0; i < ProcessData.sensPath.RegisterReaders.Length; i++)
                    {

                        string tmpPath = Path.Combine(tempDir, $"{ProcessData.BatchRslts.Batch.BatchNr}", $"{i + 1}");
                        Directory.CreateDirectory(tmpPath);
                        endImages[i] = Path.Combine(tmpPath, imgName);
                        var rrCam = ProcessData.sensPath.RegisterReaders[i] as IRegReaderStillCamera;
                        if (rrCam != null)
                        {
                            // Same valve handling as for the start images. The refill valve is
                            // opened once, before the first grab is added.
                            waterRefill = rrCam.GetValve() ?? waterRefill;
                            if (waterRefill != null && !valveOpened)
                            {
                                OpenValveGrabImage(mainCB, standingStartStopOp, waterRefill, evs, String.Format("{0}({1}) : Grabbing images - valve open", test.Method, test.Name));
                                valveOpened = true;
                            }
                            st.AddOperation(rrCam.GrabImageOp(endImages[i]));

                            log.DebugFormat("Camera GrabImage, endImages[{0}] = {1} ", i, endImages[i]);
                        }
                        else
                        {
                            log.DebugFormat("Camera GrabImage no ROI - in Simulation Mode, endImages[{0}] = {1} ", i, endImages[i]);
                        }
                    }
                    // An error or stop only ends the grab loop here. The refill valve is still
                    // closed below.
                    st.EnterState();
                    do
                    {
                        evs = StateMachine.WaitRunDevsRunOps(false);
                        Bridge.OnTestProgress(this, new TestProgressEventArgs(test, repetitionNr, Progress.flow_Q_stop));

                        if (evs.Contains(Event.Error))
                        {
                            startRes = Event.Error;
                            break;
                        }
                        if (TestAndLogUiCmdStop(test, evs))
                        {
                            startRes = Event.UiCmdStop;
                            break;
                       }
                    }
                    while (evs.Contains(Event.CameraBusy));

                    (statesForm as IDataEntryForCamera).EndImages = endImages;
                }

                // Close the fill valve
                if (waterRefill != null)
                {
                    // Closing the refill valve is not followed by a stop check. A stop from the
                    // grab loop is acted on at the end-state entry or at the final exit.
                    CloseValveGrabImage(mainCB, standingStartStopOp, waterRefill, evs, String.Format("{0}({1}) : Grabbing images - valve close", test.Method, test.Name));
                }
            #endregion

                Bridge.OnActivity(this, MELSAVIA.Resources.Strings.Grabbing_images);

                // This loop waits for TestInProgress. Only a stop command ends it early.
                State.Create(String.Format("{0}({1}) : Entering the end-state", test.Method, test.Name)).
                    AddOperation(checkUiOp).
                    AddOperations(processDataOps).
                    AddOperation(standingStartStopOp).
                    EnterState();

                do
                {
                    evs = StateMachine.WaitRunDevsRunOps(false);

                    if (TestAndLogUiCmdStop(test,evs))
                    {
                        startRes = Event.UiCmdStop;
                        goto exit;
                    }
                }
                while (evs.Contains(Event.TestInProgress) == false);

                // Mirrors the start-state assignment. End states fill the same readers at 2i and
                // 2i+1.
                if (heatMetersTestParams != null)
                {
                    for (int i = 0; i < Data.HeatMetersCount; i++)
                    {
                        RegReader rr = ProcessData.sensPath.RegisterReaders[2 * i] as RegReader;
                        RegReader rr2 = ProcessData.sensPath.RegisterReaders[2 * i + 1] as RegReader;

                        if (rr != null)
                            rr.EndWMState = statesForm.WMEndState(i);

                        if (rr2 != null && statesForm is IHasHeatMtrStatesForm)
                            rr2.EndWMState = (float)(statesForm as IHasHeatMtrStatesForm).EnergyEndState(i);


                    }
                }
                else
                {
                    // As for the start states, only the first nWMeters readers get end states.
                    for (int i = 0; i < nWMeters; i++)
                    {
                        var reader = ProcessData.sensPath.RegisterReaders[i];

                        if (reader is RegReader)
                        {
                            RegReader rr = reader as RegReader;
                            rr.EndWMState = statesForm.WMEndState(i);
                        }

                        if (reader is Roi)
                            (reader as Roi).EndWMState = statesForm.WMEndState(i);

                        if (reader is MELSAVIA.Rig.Network.Camera.RoiForFixedStartKeyence.Roi)
                        {
                            (reader as MELSAVIA.Rig.Network.Camera.RoiForFixedStartKeyence.Roi).EndWMState = statesForm.WMEndState(i);
                            log.DebugFormat(" StandingStartMassCollectionAdvanceSeq.cs - EndWMState [{0}] -> RoiForFixedStartKeyence.Roi", statesForm.WMEndState(i));
                        }
                    }
                }

                #region cameras (*)
                if (statesForm is IDataEntryForCamera)
                {
                    log.Debug("Save images  EndWMState...");
                    // save images: temp to storage
                    for (int i = 0; i < ProcessData.sensPath.RegisterReaders.Length; i++)
                    {
                        if (ProcessData.sensPath.RegisterReaders[i] is IRegReaderStillCamera)
                        {
                            string tmpPath = Path.Combine(tempDir, $"{ProcessData.BatchRslts.Batch.BatchNr}", $"{i + 1}");

                            const string imgDir = @"C:\Melsavia\Images\";
                            string imgPath = Path.Combine(imgDir, $"{ProcessData.BatchRslts.Batch.BatchNr}", $"{i + 1}");

                            try
                            {

                                // Here a missing temp file is skipped without a log entry.
                                if (File.Exists($@"{Path.Combine(tmpPath, imgName)}"))
                                {
                                    Directory.CreateDirectory(imgPath);

                                    var filename = string.IsNullOrEmpty(
                                        (statesForm as IDataEntryForCamera).TestEndImgName(i, testName)) ? imgName : (statesForm as IDataEntryForCamera).TestEndImgName(
                                                                                                                            i, testName);

                                    var destFilename = filename.Replace(' ', '_').Replace('/', '_');                                                                                  
                                    File.Copy($@"{Path.Combine(tmpPath, imgName)}", $@"{Path.Combine(imgPath, destFilename)}", true);

                                    log.DebugFormat("Save images sourceFile: {0}, destFile: {1} ",
                                        $@"{Path.Combine(tmpPath, imgName)}", $@"{Path.Combine(imgPath, destFilename)}");
                                }
                            }
                            catch (Exception ex)
                            {
                                log.ErrorFormat("Failed to copy image {0} to {1}: {2}", imgName, imgPath, ex.Message);
                            }
                        }
                    }
                }   // (statesForm is IDataEntryForCamera)
                #endregion
            }

            // Results are computed only when the begin form does not return Stop. Otherwise the
            // test ends as UiCmdStop.
            Bridge.OnActivity(this, MELSAVIA.Resources.Strings.Test_completed);

            // Do we call for confirmation ?
            if (UIFlowControl.Stop != WaitBeginFormClosed())
            {
                // Calculate test results
                Results.Entities.TestRslt tR = ProcessData.BatchRslts.GetTestRslt(testName, test.Part);

                // Set by the error flag computer. When true, it turns the result into
                // ErrorFlagsStop.
                bool errorFlagsOccured = false;
                // Without a result record for this test name and part, no result is computed, but
                // progress and the CSV line are still produced.
                if (tR != null)
                {
                    Results.Utils.GetCounterStates(tR, Program.LocalSettings.Counters);
                    UpdateTempPressDensAmb(tR);

                    // The method class is looked up again from the component registry by the test
                    // method name.
                    tR.MethodClass = MelsaviaComponents.FindComponent(test.Method).ClassName;
                    tR.StartTime = ProcessData.TestStartTime;
                    tR.EndTime = ProcessData.TestEndTime;
                    tR.FlowSetTime = timeFlowSetting;

                    // Test time is at least 1 second, so the flow division below never divides by
                    // zero.
                    tR.TestTime = Math.Max(1,
                       DateTimeBox.DurationSec(startTestTime, endTestTime));

                    // Pulses counted since the baseline taken at the start of the measurement,
                    // stored as double.
                    tR.PulsesMaster = Convert.ToDouble(mainCB.RefPulses - pulsesStart);

                    tR.MassStartRaw = ProcessData.StartMass.Val;
                    tR.MassEndRaw = ProcessData.EndMass.Val;
                    // The same window as the evaporation time, stored so the correction can be
                    // checked later.
                    tR.TimeBtwnMassMsrmnts = timeGettingMassGravimetric - timeGettingMass;

                    tR.MassStart = StartMassCorrectedVal;
                    tR.MassEnd = EndMassCorrectedVal;
                    tR.MassOfEvapWater = massOfEvapWater;
                    tR.VolumeCTV = correctedReferenceVolume;

                    // Mean flow in m3/h from litres and seconds: 3.6 * L / s. Example: 100 L over
                    // 360 s gives 1.0 m3/h.
                    tR.Flow = 3.6 * correctedReferenceVolume / tR.TestTime;

                    // Correct the ref. pulses if the ref. flow meter
                    if (mainCB is UniCB)
                    {
                        // Example: 0.01 L per pulse and 10000 pulses give a VolumeMaster of 100 L.
                        // With a VolumeCTV of 100.31 L, ConstMaster becomes 0.01 × 100.31 / 100 =
                        // 0.010031.
                        tR.ConstMasterRaw = ProcessData.outPath.FlowMeter.LtrPerPulse;
                        tR.ConstMasterCorr = ProcessData.outPath.FlowMeter.LtrPerPulseCorrected(tR.Flow, tR.TempDownMean);
                        tR.VolumeMaster = tR.ConstMasterRaw * tR.PulsesMaster;
                        // The master constant is scaled by the weighed volume over the
                        // pulse-derived volume. With no pulses counted, the temperature- and
                        // flow-corrected constant is used in its place.
                        tR.ConstMaster = tR.VolumeMaster != 0 ? tR.ConstMasterRaw * tR.VolumeCTV / tR.VolumeMaster : tR.ConstMasterCorr;
                    }
                    else
                    {
                        // Without a pulse-counting board the weighed volume is the master volume
                        // and all constants are 1, so ErrorMaster comes out 0.
                        tR.VolumeMaster = correctedReferenceVolume;
                        tR.ConstMasterRaw = 1;
                        tR.ConstMasterCorr = 1;
                        tR.ConstMaster = 1;
                    }

                    // Compares the reference flow meter volume with the weighed volume.
                    tR.ErrorMaster = Formulas.ErrorFromVolumes(tR.VolumeMaster, tR.VolumeCTV);

                    // First, last, minimum and maximum of the reference flow, taken from the
                    // statistics gathered during the measurement.
                    tR.FlowMean = (float)ProcessData.RefFlowStat.Average;
                    tR.FlowStart = (float)ProcessData.RefFlowStat.First;
                    tR.FlowEnd = (float)ProcessData.RefFlowStat.Last;
                    tR.FlowMin = (float)ProcessData.RefFlowStat.Min;
                    tR.FlowMax = (float)ProcessData.RefFlowStat.Max;

                    // Diverter readings from the start-valve opening and closing at the
                    // measurement edges.
                    tR.DiverterStart = startDiverter.Val;
                    tR.DiverterEnd = endDiverter.Val;

                    // Receives the info flags from the error flag computer. Without a computer it
                    // stays 0.
                    long dummyFlags = 0;

                    // Without an error flag computer the flags are 0, and errorFlagsOccured stays
                    // false.
                    tR.ErrorFlags = ProcessData.ErrorFlagsComp != null ? ProcessData.ErrorFlagsComp.GetErrorFlags(tR, false, true, startDiverter.Val, endDiverter.Val, out dummyFlags, out errorFlagsOccured) : 0;

                    tR.InfoFlags = dummyFlags;
                    // Report errors for compound result
                    if (compound)
                    {
                        // Only positions whose part number fits the test are evaluated. Each
                        // position uses the readers at 2i for A and 2i+1 for B.
                        for (int i = 0; i < ProcessData.BatchRslts.WMPositionsCount; i++)
                        {
                            if (test.IsPartCompatible(Utils.PartNr(i + 1, ProcessData.BatchRslts.Batch.Compound)))
                            {
                                Results.Entities.MeterTestRslt mTr1 =
                                    ProcessData.BatchRslts.GetMeterTestRslt(testName, i, Common.CompoundMeterId.A);
                                Results.Entities.MeterTestRslt mTr2 =
                                    ProcessData.BatchRslts.GetMeterTestRslt(testName, i, Common.CompoundMeterId.B);
                                Results.Entities.MeterTestRslt mTrT =
                                    ProcessData.BatchRslts.GetMeterTestRslt(testName, i, Common.CompoundMeterId.AB);

                                for (int j = 0; j <= 1; j++)
                                {
                                    Results.Entities.MeterTestRslt mTr = j == 0 ? mTr1 : mTr2;
                                    // Reader index 2i+j assumes the A/B reader pairs follow one
                                    // another in the sensor path.
                                    IRegReader rr = ProcessData.sensPath.RegisterReaders[2 * i + j];

                                    if (mTr != null && rr != null)
                                    {
                                        mTr.RegReaderType = (int)rr.RegisterReaderType;
                                        mTr.PulsesPerLiter = rr.PulsesPerLtr;
                                        mTr.VolumeStart = 0;
                                        mTr.VolumeEnd = 0;
                                        mTr.VolumeMeter = 0;
                                        mTr.VolumeRef = tR.VolumeCTV;
                                        mTr.PulsesMeter = mTr.VolumeMeter;
                                        mTr.PulsesMaster = tR.PulsesMaster;
                                        mTr.TestTime = tR.TestTime;
                                        mTr.Error = Formulas.ErrorFromVolumes(mTr.VolumeMeter, mTr.VolumeRef);
                                    }
                                }


                                // The AB result needs all three records. Example: limits of −2 and
                                // +2 % with an uncertainty of 0.3 give a pass band of −1.7 to +1.7
                                // %.
                                if (mTrT != null && mTr1 != null && mTr2 != null)
                                {
                                    mTrT.VolumeRef = tR.VolumeCTV;
                                    mTrT.VolumeMeter = mTr1.VolumeMeter + mTr2.VolumeMeter;
                                    mTrT.PulsesMaster = tR.PulsesMaster;
                                    mTrT.TestTime = tR.TestTime;
                                    mTrT.Error = Formulas.ErrorFromVolumes(mTrT.VolumeMeter, mTrT.VolumeRef);
                                    // The pass band is narrowed by the uncertainty at both ends,
                                    // and any error flag on the test fails it.
                                    mTrT.Passed = mTrT.Error >= test.GetErrLimLo(tR.VolumeCTV, tR.TestTime) + test.Uncertainty
                                        && mTrT.Error <= test.GetErrLimHi(tR.VolumeCTV, tR.TestTime) - test.Uncertainty
                                        && tR.ErrorFlags == 0;
                                    // Both compound parts take the verdict of the combined AB
                                    // result.
                                    mTr1.Passed = mTr2.Passed = mTrT.Passed;
                                    // All three compound records and the test are marked done,
                                    // which lets the result be saved.
                                    mTr1.TestDone = mTr2.TestDone = mTrT.TestDone = true;

                                    tR.TestDone = true;  // if any water meter finished the test the result can be saved
                                }
                            }
                        }
                    }
                    else if (heatMetersTestParams != null)
                    {
                        // Reference energy is scaled from the pulse-based volume to the weighed
                        // volume. This fails when no energy samples were taken and the sum is
                        // zero.
                        tR.RefEnergy = ProcessData.Energy.Sum * tR.VolumeCTV / ProcessData.VolumeForEnergy.Sum;

                        // Custom1 to Custom5 hold the warm reference temperature statistics, and
                        // Custom6 to Custom10 the cold ones, each as average, first, last, min and
                        // max.
                        tR.Custom1 = (float)ProcessData.TempRefHiStat.Average;
                        tR.Custom2 = (float)ProcessData.TempRefHiStat.First;
                        tR.Custom3 = (float)ProcessData.TempRefHiStat.Last;
                        tR.Custom4 = (float)ProcessData.TempRefHiStat.Min;
                        tR.Custom5 = (float)ProcessData.TempRefHiStat.Max;

                        tR.Custom6 = (float)ProcessData.TempRefLoStat.Average;
                        tR.Custom7 = (float)ProcessData.TempRefLoStat.First;
                        tR.Custom8 = (float)ProcessData.TempRefLoStat.Last;
                        tR.Custom9 = (float)ProcessData.TempRefLoStat.Min;
                        tR.Custom10 = (float)ProcessData.TempRefLoStat.Max;

                        // Each heat meter position has a water-meter record and an energy record.
                        // Their readers sit at 2i and 2i+1.
                        for (int i = 0; i < ProcessData.BatchRslts.WMPositionsCount; i++)
                        {
                            if (test.IsPartCompatible(Utils.PartNr(i + 1, ProcessData.BatchRslts.Batch.Compound)))
                            {
                                Results.Entities.MeterTestRslt mTr = ProcessData.BatchRslts.GetMeterTestRslt(testName, i, Common.CompoundMeterId.WMeter);
                                Results.Entities.MeterTestRslt mTrH = ProcessData.BatchRslts.GetMeterTestRslt(testName, i, Common.CompoundMeterId.HeatMtr);

                                // The bounds checks give a null reader for positions beyond the
                                // reader list, and the record is then skipped.
                                IRegReader rr = ProcessData.sensPath.RegisterReaders.Length > 2 * i ? ProcessData.sensPath.RegisterReaders[2 * i] : null;
                                IRegReader rrH = ProcessData.sensPath.RegisterReaders.Length > 2 * i + 1 ? ProcessData.sensPath.RegisterReaders[2 * i + 1] : null;

                                if (mTr != null && rr != null)
                                {
                                    mTr.PulsesPerLiter = rr.PulsesPerLtr;
                                    mTr.VolumeStart = 0;
                                    mTr.VolumeEnd = 0;
                                    mTr.VolumeMeter = mTr.VolumeEnd - mTr.VolumeStart;
                                    mTr.VolumeRef = tR.VolumeCTV;
                                    mTr.PulsesMeter = mTr.VolumeMeter;
                                    mTr.PulsesMaster = tR.PulsesMaster;
                                    mTr.TestTime = tR.TestTime;
                                    mTr.Error = 100;

                                    // if heatMetersTestParams.EvaluateVolume is set false then consider volume passed
                                    mTr.Passed = !heatMetersTestParams.EvaluateVolume || (mTr.Error >= test.GetErrLimLo(tR.VolumeCTV, tR.TestTime) + test.Uncertainty
                                        && mTr.Error <= test.GetErrLimHi(tR.VolumeCTV, tR.TestTime) - test.Uncertainty
                                        && tR.ErrorFlags == 0);
                                    mTr.TestDone = true;
                                    tR.TestDone = true;
                                }

                                // The energy record is evaluated only when the form can also
                                // supply energy states.
                                if (mTrH != null && rrH != null && statesForm is IHasHeatMtrStatesForm)
                                {
                                    mTrH.PulsesPerLiter = rrH.PulsesPerLtr;
                                    mTrH.VolumeStart = 0;
                                    mTrH.VolumeEnd = 0;
                                    mTrH.VolumeMeter = mTrH.VolumeEnd - mTrH.VolumeStart;
                                    mTrH.VolumeRef = tR.RefEnergy;
                                    mTrH.PulsesMeter = mTrH.VolumeMeter;
                                    mTrH.PulsesMaster = tR.PulsesMaster;
                                    mTrH.Error = 100;
                                    // Energy pass limits come from the heat meter parameters and
                                    // are not narrowed by the test uncertainty.
                                    mTrH.Passed = mTrH.Error >= heatMetersTestParams.ErrorLimitLo && mTrH.Error <= heatMetersTestParams.ErrorLimitHi
                                        && tR.ErrorFlags == 0;
                                    mTrH.TestDone = true;
                                    tR.TestDone = true;
                                }

                            }
                        }
                    }
                    else
                    {
                        // Report results for individual test
                        for (int i = 0; i < ProcessData.BatchRslts.WMPositionsCount; i++)
                        {
                            // Individual tests map position i directly to reader i.
                            if (test.IsPartCompatible(Utils.PartNr(i + 1, ProcessData.BatchRslts.Batch.Compound)))
                            {
                                Results.Entities.MeterTestRslt mTr = ProcessData.BatchRslts.GetMeterTestRslt(testName, i);
                                IRegReader rr = ProcessData.sensPath.RegisterReaders[i];

                                if (mTr != null && rr != null)
                                {
                                    mTr.RegReaderType = (int)rr.RegisterReaderType;
                                    mTr.PulsesPerLiter = rr.PulsesPerLtr;
                                    mTr.VolumeStart = 0;
                                    mTr.VolumeEnd = 0;
                                    mTr.VolumeMeter = 0;
                                    mTr.VolumeRef = tR.VolumeCTV;
                                    mTr.PulsesMeter = mTr.VolumeMeter;
                                    mTr.PulsesMaster = tR.PulsesMaster;
                                    mTr.TestTime = tR.TestTime;
                                    mTr.Error = 100;
                                    mTr.Passed = mTr.Error >= test.GetErrLimLo(tR.VolumeCTV, tR.TestTime) + test.Uncertainty
                                        && mTr.Error <= test.GetErrLimHi(tR.VolumeCTV, tR.TestTime) - test.Uncertainty
                                        && tR.ErrorFlags == 0;
                                    // Individual results are left as not done and not collected;
                                    // only TestMeasured is set here.
                                    mTr.TestDone = false;
                                    tR.TestDone = false;

                                    // The result is marked as measured but not collected, so later
                                    // steps can still take over this record.
                                    tR.TestMeasured = true;
                                    tR.TestCollected = false;
                                }
                            }
                        }
                    }

                    // Update system table
                    tR.Components = Results.Entities.Components.UpdateList(
                                         ProcessData.BatchRslts.ComponentsList, new Results.Entities.Components(
                                         ProcessData.BenchInfo != null ? ProcessData.BenchInfo.TestBenchId : 1, ProcessData.BenchInfo != null ? ProcessData.BenchInfo.TestBenchName : "testbench",
                                         ProcessData.inPath.Pump != null ? ProcessData.inPath.Pump.Name : String.Empty,
                                         ProcessData.outPath.FlowMeter != null ? ProcessData.outPath.FlowMeter.Name : String.Empty,
                                         scale != null ? scale.Name : String.Empty,
                                         ProcessData.outPath.RegValve != null ? ProcessData.outPath.RegValve.Name : String.Empty,
                                         ProcessData.outPath.Diverter != null ? ProcessData.outPath.Diverter.Name : String.Empty));

                    // Error flags are recomputed per water meter from all of its test results,
                    // after this test's records have been updated.
                    if (ProcessData.ErrorFlagsComp != null && ProcessData.BatchRslts.Batch != null && ProcessData.BatchRslts.Batch.WaterMeters != null)
                    {
                        for (int i = 0; i < ProcessData.BatchRslts.WMPositionsCount; i++)
                        {
                            // Null or disabled meters keep their previous flags.
                            if (ProcessData.BatchRslts.Batch.WaterMeters[i] != null && (!ProcessData.BatchRslts.Batch.WaterMeters[i].Disabled))
                            {

                                long infoFlags; // not valid

                                ProcessData.BatchRslts.Batch.WaterMeters[i].ErrorFlags =
                                    ProcessData.ErrorFlagsComp.GetWMtrErrorFlags(ProcessData.BatchRslts.Batch.WaterMeters[i].MeterTestRslts, out infoFlags);

                                ProcessData.BatchRslts.Batch.WaterMeters[i].InfoFlags = infoFlags;
                            }
                        }
                    }
                    // Raised only when a result record exists, with the updated record.
                    Bridge.OnTestCompleted(this, new TestCompletedEventArgs(testName, tR));
                }

                // Completion is reported and the CSV line is written even when no result record
                // was found.
                Bridge.OnTestProgress(this, new TestProgressEventArgs(test, repetitionNr, Progress.completed));

                // print test results
                SequenceBase.allResults.Info(TestResult2CsvLine(testName, test.Part));

                // Error flags turn a finished test into a stopping result, so the bench is stopped
                // below.
                if (errorFlagsOccured)
                    startRes = Event.ErrorFlagsStop;
            } // end if(UIFlowControl.Stop != WaitBeginFormClosed())
            else
                startRes = Event.UiCmdStop;

            // All early exits jump here; statistics are stopped again in case the jump skipped the
            // normal stop.
            exit: // exit as quickly as possible because UI is waiting for confirm
            ProcessData.StopRecordingStatistics();

            //stop
            if (isLastRepetition || startRes == Event.UiCmdStop || startRes == Event.OpArgumentError ||
                startRes == Event.RecoverableError || startRes == Event.ErrorFlagsStop || startRes == Event.Error || startRes == Event.ConfigurationError)
                mainCB.StopAll(false);
            // Before this return, StopAll runs on the last repetition or on any failing result. A
            // Done result in an earlier repetition leaves the bench running for the next one. The
            // caller always gets a list of exactly one event.
            return new List<Event>() { startRes };
        }
    }
}
