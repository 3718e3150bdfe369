/*
 * Runs one repetition of a fixed-start volume test. It is built as a chain of state-machine
 * states, each made of operations and polled with StateMachine.WaitRunDevsRunOps until an expected
 * event arrives. The static capability check tests the board type and outlet devices. Execute
 * reads process data, may drain the tank, starts the pump, regulates the flow, stops it, weighs
 * the start mass, lets the board count reference pulses with the start/stop valve open, then
 * closes the valve and weighs the end mass. The reference volume comes from the corrected mass
 * difference and is written with per-meter errors into the shared ProcessData batch results. Every
 * exit jumps to the End label, which stops statistics and, when required, stops the board.
 */
using System;
using System.Collections.Generic;
using Results.Entities;
using MELSAVIA.Rig.Operations;
using MELSAVIA.Rig.Sequences;
using MELSAVIA.Rig.ControlBoard;
using MELSAVIA.Rig.GenericDevices;
using MELSAVIA.Rig.ControlBoard.Uni;
using MELSAVIA.Rig.ControlBoard.Papouch;
using MELSAVIA.Rig.RegisterReaders.StandingStartStop;

namespace MELSAVIA.Rig.TestMethods.FixedStartAdvanced
{
    /// <summary>
    /// A sequence for the standing start/stop method. Its state (checkUiOp, processDataLoggingOp,
    /// queryEnd1) lives in SequenceBase fields, and its device and measurement state lives in the
    /// static ProcessData and StateMachine.
    /// </summary>
    public class FixedStartAdvancedSeq : SequenceBase
    {
        private static readonly log4net.ILog log = log4net.LogManager.GetLogger(typeof(FixedStartAdvancedSeq));

        /// <summary>
        /// Checks three things in order and stops at the first that fails: a PapouchCB or UniCB
        /// main board, then a flow meter, then a regulation valve. On failure it returns false with
        /// a message prefixed by the test name. On success the message is empty. The scale is not
        /// checked here; Execute checks it at run time.
        /// </summary>
        public static bool CheckDeviceCaps(Config.Entities.Test test, OutputPath devices, out string message)
        {
            if (!(StateMachine.ControlBoardMain is PapouchCB) && !(StateMachine.ControlBoardMain is UniCB))
            {
                message = string.Format("{0}: {1}", test.Name, Resources.Strings.Test_bench_does_not_suport_selected_test_method);
                return false;
            }
            if (devices.FlowMeter == null)
            {
                message = string.Format("{0}: {1}", test.Name, Resources.Strings.Missing_a_flow_meter);
                return false;
            }
            if (devices.RegValve == null)
            {
                message = string.Format("{0}: {1}", test.Name, Resources.Strings.Missing_a_regulation_valve);
                return false;
            }
            message = string.Empty;
            return true;
        }

        /// <summary>
        /// Returns a one-element list holding the final event. That event is Done unless a stop,
        /// error or error-flag condition replaced it on the way. The pass or fail of each meter is
        /// written into ProcessData.BatchRslts, not returned.
        /// </summary>
        public IList<Event> Execute(Config.Entities.Test test, int repetitionNr, bool isLastRepetition)
        {
            // The cast with as gives null for a missing scale or one that is not an IScale. Both
            // cases end with ConfigurationError before any state is entered or any hardware is
            // touched.
            IScale scale = ProcessData.outPath.Scale as IScale;
            if (scale == null)
            {
                UiBridge.Bridge.OnError(this, Resources.Strings.Missing_a_scale);
                return new List<Event>() { Event.ConfigurationError };
            }
            // This applies only to single flow meters. When GetRange returns -1 for the test's
            // temperature limits, the test ends with ConfigurationError before the flow is set.
            if (ProcessData.outPath.FlowMeter is IFlowMeterSingle
                && (ProcessData.outPath.FlowMeter as IFlowMeterSingle).GetRange(test.TempLimLo, test.TempLimHi) == -1)
            {
                UiBridge.Bridge.OnError(this, Resources.Strings.Flow_meter_temperature_range_does_not_fit_this_test_conditions);
                return new List<Event>() { Event.ConfigurationError };
            }

            IList<Event> waitResults;
            IControlBoard controlBoard = StateMachine.ControlBoardMain;
            int flowMeasurementEndTime, endMassStartTime;
            // New operation instances are created on each call. The same instance is added to
            // every state below, so UI checks and process-data logging keep running across state
            // changes.
            checkUiOp = new CheckUIOp(true);
            processDataLoggingOp = new ProcessDataLoggingOp(SequenceBase.processDataLogger, this, false);
            // Stays Done on the normal path; every abort path sets it before jumping to End.
            Event result = Event.Done;
            // These two fixed values have no diverter step in this method. They are only copied
            // into the result and passed to the error-flag computation.
            float _DiverterStart = 0.001f;
            float _DiverterEnd = 0.001f;

            // The number of reference pulses that ends the test is the test volume divided by the
            // flow meter's litres per pulse, rounded to the nearest integer. For example, 10 L at
            // 0.01 L/pulse gives 1000 pulses.
            int timerEndPulses = Convert.ToInt32(test.Volume / ProcessData.outPath.FlowMeter.LtrPerPulse);

            // Only the Uni board gets pulse filters, PID coefficients and the short-pulse setting.
            // Slot n of the eight-element array takes the filter of the pulse reader at Position
            // n+1. Slots with no such reader stay 0, and a later reader with the same position
            // overwrites an earlier one.
            if (controlBoard is UniCB)
            {
                int[] filters = new int[8];
                if (ProcessData.sensPath != null && ProcessData.sensPath.RegisterReaders != null)
                {
                    foreach (IRegReader reader in ProcessData.sensPath.RegisterReaders)
                    {
                        IRegReaderPulses readerPulses = reader as IRegReaderPulses;
                        if (readerPulses != null
                            && readerPulses.Position >= 1 && readerPulses.Position <= 8)
                        {
                            // Position is 1-based, so a reader at Position 3 fills filters[2].
                            filters[readerPulses.Position - 1] = readerPulses.Filter;
                        }
                    }
                }
                (controlBoard as UniCB).SetFiltersPidShortPulses(filters, ProcessData.outPath.PidCoef, test.ShortPulses);
            }

            #region read temperature, pressure ... before the test
            // Builds one read operation per meter that is present. Each one writes into a
            // ProcessData field passed by ref. The same list is added to every state this method
            // enters, so temperatures, pressures and electric values keep refreshing throughout
            // the test.
            IList<IOperation> measOps = new List<IOperation>();
            if (ProcessData.benchPath.TempMtrUp != null)
                measOps.Add(ProcessData.benchPath.TempMtrUp.ReadTempOp(ref ProcessData.TempUp));
            if (ProcessData.benchPath.TempMtrDown != null)
                measOps.Add(ProcessData.benchPath.TempMtrDown.ReadTempOp(ref ProcessData.TempDown));
            if (ProcessData.outPath.TempMtrDiv != null)
                measOps.Add(ProcessData.outPath.TempMtrDiv.ReadTempOp(ref ProcessData.TempDiv));

            if (ProcessData.benchPath.PressMtrUp != null)
                measOps.Add(ProcessData.benchPath.PressMtrUp.ReadPressureOp(ref ProcessData.PressUp));
            if (ProcessData.benchPath.PressMtrDown != null)
                measOps.Add(ProcessData.benchPath.PressMtrDown.ReadPressureOp(ref ProcessData.PressDown));
            if (ProcessData.benchPath.PressMtrDelta != null)
                measOps.Add(ProcessData.benchPath.PressMtrDelta.ReadPressureOp(ref ProcessData.PressDelta));

            if (ProcessData.benchPath.ElectricMtrUp != null)
                measOps.Add(ProcessData.benchPath.ElectricMtrUp.ReadAdjustableOp(ref ProcessData.ElectricUp));
            if (ProcessData.benchPath.ElectricMtrDown != null)
                measOps.Add(ProcessData.benchPath.ElectricMtrDown.ReadAdjustableOp(ref ProcessData.ElectricDown));
            if (ProcessData.benchPath.ElectricMtrDelta != null)
                measOps.Add(ProcessData.benchPath.ElectricMtrDelta.ReadAdjustableOp(ref ProcessData.ElectricDelta));

            // The four reference temperature meters are added only when a heat-meter path is
            // configured; each pair of lines tests the same path.
            if (ProcessData.heatMetersPath != null)
                measOps.Add(ProcessData.heatMetersPath.TMeterRefWarm1.ReadTempOp(ref ProcessData.TempRefHi1));
            if (ProcessData.heatMetersPath != null)
                measOps.Add(ProcessData.heatMetersPath.TMeterRefWarm2.ReadTempOp(ref ProcessData.TempRefHi2));
            if (ProcessData.heatMetersPath != null)
                measOps.Add(ProcessData.heatMetersPath.TMeterRefCold1.ReadTempOp(ref ProcessData.TempRefLo1));
            if (ProcessData.heatMetersPath != null)
                measOps.Add(ProcessData.heatMetersPath.TMeterRefCold2.ReadTempOp(ref ProcessData.TempRefLo2));

            // First state: read all process values once. The loop below leaves it when no
            // operation reports Busy any more. An Error event or a UI stop leads to End.
            State.Create(string.Format("{0}({1}) : Measuring process data", test.Method, test.Name))
                .AddOperation(checkUiOp)
                .AddOperations(measOps)
                .EnterState();
            do
            {
                waitResults = StateMachine.WaitRunDevsRunOps(false);
                if (waitResults.Contains(Event.Error))
                {
                    result = Event.Error; goto End;
                }
                if (TestAndLogUiCmdStop(test, waitResults))
                {
                    result = Event.UiCmdStop; goto End;
                }
            }
            while (waitResults.Contains(Event.Busy));
            #endregion

            UiBridge.Bridge.OnTestSelected(this,
                new UiBridge.TestSelectedEventArgs(test, repetitionNr,
                    ProcessData.inPath, ProcessData.benchPath, ProcessData.outPath, ProcessData.sensPath, ProcessData.heatMetersPath));

            // The name includes the repetition number. It is the key used later to look up the
            // result record and to write the CSV line.
            string testName = Results.Utils.GetTestName(test.Name, test.Repeats, repetitionNr);
            // This is set again after the start mass is read, so the stored start time is that
            // later moment.
            ProcessData.TestStartTime = DateTime.Now;

            #region empty mass is not enough for a full test
            // Drains when the test asks for it, or when the current mass plus the test volume
            // reaches the TankFullFactor share of the scale capacity. For example, mass 60 and
            // volume 30 give 90, which is compared with 100 × TankFullFactor for a capacity of
            // 100.
            if (test.DoDraining || scale.Mass + test.Volume >= scale.Capacity * Constants.TankFullFactor)
            {
                Event evnt = DrainTheTank(scale, measOps);
                // Only UiCmdStop and Error abort. Any other event from the drain goes on to flow
                // setting.
                switch (evnt)
                {
                    case Event.UiCmdStop: result = Event.UiCmdStop; goto End;
                    case Event.Error: result = Event.Error; goto End;
                }
            }
            #endregion

            UiBridge.Bridge.OnActivity(this, Resources.Strings.Setting_the_flow);
            UiBridge.Bridge.OnTestProgress(this, new UiBridge.TestProgressEventArgs(test, repetitionNr, Common.Progress.NewTest));

            // The reference point for the flow-setting time, stored later as FlowSetTime.
            int timeStart = StateMachine.Time;

            #region set the flow
            //---------- before
            if (ProcessData.inPath.Pump is IPumpFM)
                (ProcessData.inPath.Pump as IPumpFM).TurnOn(test.PumpPower);

            // Waits five timer units after the pump is switched on. Only a UI stop can end this
            // wait early; the loop otherwise runs until TimerExpired.
            State.Create("FixedStartAdvanced : Waiting 5 sec")
                .AddOperation(checkUiOp)
                .AddOperations(measOps)
                .AddOperation(new TimerOp(5))
                .EnterState();
            do 
            {
                waitResults = StateMachine.WaitRunDevsRunOps(false);
                UiBridge.Bridge.OnTestProgress(this, new UiBridge.TestProgressEventArgs(test, repetitionNr, Common.Progress.NewTest));
                if (TestAndLogUiCmdStop(test, waitResults))
                {
                    result = Event.UiCmdStop; goto End;
                }
            }
            while (!waitResults.Contains(Event.TimerExpired));

            //---------- midway
            State.Create("FixedStartAdvanced : Starting the pump")
                .AddOperation(checkUiOp)
                .AddOperations(measOps)
                .AddOperation(((IValveControl)controlBoard).SetValvesOp(ProcessData.inPath.Pump, null))
                .EnterState();
            // Waits until the board reports that the valve state for the pump has been set.
            do
            {
                waitResults = StateMachine.WaitRunDevsRunOps(false);
                UiBridge.Bridge.OnTestProgress(this, new UiBridge.TestProgressEventArgs(test, repetitionNr, Common.Progress.NewTest));
                if (TestAndLogUiCmdStop(test, waitResults))
                {
                    result = Event.UiCmdStop; goto End;
                }
            }
            while (!waitResults.Contains(Event.ValvesSet));
                
            //---------- after
            UiBridge.Bridge.OnActivity(this, Resources.Strings.Setting_the_flow);
            // Pump power and the pump valve state are requested a second time. The wait again ends
            // only on ValvesSet or a UI stop.
            if (ProcessData.inPath.Pump is IPumpFM)
                (ProcessData.inPath.Pump as IPumpFM).TurnOn(test.PumpPower);

            State.Create("FixedStartAdvanced : Starting the pump")
                .AddOperation(checkUiOp)
                .AddOperations(measOps)
                .AddOperation(((IValveControl)controlBoard).SetValvesOp(ProcessData.inPath.Pump, null))
                .EnterState();
            do
            {
                waitResults = StateMachine.WaitRunDevsRunOps(false);
                UiBridge.Bridge.OnTestProgress(this, new UiBridge.TestProgressEventArgs(test, repetitionNr, Common.Progress.NewTest));
                if (TestAndLogUiCmdStop(test, waitResults))
                {
                    result = Event.UiCmdStop; goto End;
                }
            }
            while (!waitResults.Contains(Event.ValvesSet));
            #endregion

            #region set the flow
            // The board regulates the flow into the range from QfromM3ph to QtoM3ph, with
            // ProcessData.RefFlow as the measured value. The last argument is passed as given.
            State.Create("FixedStartAdvanced : Setting the flow")
                .AddOperation(checkUiOp)
                .AddOperations(measOps)
                .AddOperation(controlBoard.SetFlowOp(test.QfromM3ph(), test.QtoM3ph(), ProcessData.RefFlow, 300))
                .EnterState();

            do
            {
                waitResults = StateMachine.WaitRunDevsRunOps(false);
                UiBridge.Bridge.OnTestProgress(this, new UiBridge.TestProgressEventArgs(test, repetitionNr, Common.Progress.NewTest));

                // A rejected argument ends the test with OpArgumentError. A regulation-valve
                // timeout is reported and ends with RecoverableError. Either Next or FlowReached
                // counts as a settled flow.
                if (waitResults.Contains(Event.OpArgumentError))
                {
                    result = Event.OpArgumentError; 
                    goto End;
                }

                if (TestAndLogUiCmdStop(test, waitResults))
                {
                    result = Event.UiCmdStop; goto End;
                }

                if (waitResults.Contains(Event.RegulValveTimeOut))
                {
                    UiBridge.Bridge.OnError(this, Resources.Strings.Flow_adjustment_failed);
                    result = Event.RecoverableError; goto End;
                }
            }
            while (!waitResults.Contains(Event.Next) && !waitResults.Contains(Event.FlowReached));
            #endregion

            int timeFlowMeasureStart = StateMachine.Time;
            // The time spent setting the flow is the difference of two StateMachine.Time readings.
            // For example, a start at 120 and a flow reached at 165 give 45.
            flowMeasurementEndTime = timeFlowMeasureStart - timeStart;

            UiBridge.Bridge.OnActivity(this, Resources.Strings.Stopping_flow_for_the_fixed_start);

            // The flow is stopped before the start mass is weighed, so the measured volume starts
            // from standstill. This loop checks only for Error and ValvesSet; a UI stop is not
            // tested here.
            State.Create("FixedStartAdvanced : Closing the start/stop valve before the fixed start test")
                .AddOperation(checkUiOp)
                .AddOperations(measOps)
                .AddOperation(((IValveControl)controlBoard).CloseStartValveOp())
                .EnterState();
            do
            {
                waitResults = StateMachine.WaitRunDevsRunOps(false);
                if (waitResults.Contains(Event.Error))
                {
                    result = Event.Error; goto End;
                }
                if (waitResults.Contains(Event.ValvesSet))
                {
                    break;
                }
            }
            while (true);

            #region Clear previous ROIs
            // Only live-camera readers that report Detected take part in camera measurement.
            List<IRegReaderLiveCamera> liveCamRegReaders = new List<IRegReaderLiveCamera>();
            foreach (IRegReader regReader in ProcessData.sensPath.RegisterReaders)
            {
                IRegReaderLiveCamera regReaderLiveCam = regReader as IRegReaderLiveCamera;
                if (regReaderLiveCam != null && regReaderLiveCam.Detected)
                    liveCamRegReaders.Add(regReaderLiveCam);
            }
            // Several readers can share one camera. Each distinct camera is cleared exactly once,
            // before any reader registers its region. Because of that order, clearing cannot
            // remove a region another reader has already added.
            List<ICamera> cameras = new List<ICamera>();
            foreach (IRegReaderLiveCamera regReaderLiveCam in liveCamRegReaders)
            {
                if (regReaderLiveCam.Camera != null && !cameras.Contains(regReaderLiveCam.Camera))
                {
                    regReaderLiveCam.Camera.ClearRoiParams();
                    cameras.Add(regReaderLiveCam.Camera);
                }
            }
            // Defining ROIs
            foreach (IRegReaderLiveCamera regReaderLiveCam in liveCamRegReaders)
            {
                regReaderLiveCam.RegisterRoiToCamera();
            }
            // Reset counters and start camera computers
            IList<IOperation> cameraOps = new List<IOperation>();
            // One measurement operation per distinct camera. They run in the start-mass and test
            // states, but not in the end-mass state.
            foreach (ICamera camera in cameras)
            {
                cameraOps.Add(camera.MeasurementOp()); 
            } 
            #endregion 

            #region enter begin data
            // When the data-entry component offers no begin/end form, the manual register entry
            // steps are skipped and the readers' states are not set here.
            IHasWMStatesForm whmsf = MelsaviaComponents
                .FindComponent(StateMachine.Procedure.DataEntry) as IHasWMStatesForm;

            if (whmsf != null)
            {
                UiBridge.Bridge.OnActivity(this, Resources.Strings.Enter_water_meter_data);
                State.Create("FixedStartAdvanced : Enter begin-state")
                    .AddOperation(checkUiOp)
                    .AddOperations(measOps)
                    .AddOperation(whmsf.ShowTestStartFormOp(ProcessData.sensPath.RegisterReaders))
                    .EnterState();
                do
                {
                    waitResults = StateMachine.WaitRunDevsRunOps(false);
                    if (TestAndLogUiCmdStop(test, waitResults))
                    {
                        result = Event.UiCmdStop; goto End;
                    }
                }
                while (!waitResults.Contains(Event.ModelessFormClosed));

                // Copies the entered begin state into the first Data.WMsCount readers. This needs
                // RegisterReaders to have at least that many entries; readers that are not
                // RegisterReader are skipped.
                for (int i = 0; i < Data.WMsCount; i++)
                {
                    RegisterReader regReader = ProcessData.sensPath.RegisterReaders[i] as RegisterReader;
                    if (regReader != null)
                        regReader.BeginWMState = whmsf.WMStartState(i);
                }
            }
            #endregion 

            #region Measure the start-mass
            UiBridge.Bridge.OnActivity(this, Resources.Strings.Measuring_the_weight);
            // Reads a stable start mass into ProcessData.StartMass by ref. It uses the test's
            // flow-to-mass time and its mass method, repeats and spread. Camera operations and
            // process-data logging run alongside.
            State.Create("FixedStartAdvanced : Measuring the start mass")
                .AddOperation(checkUiOp)
                .AddOperations(measOps)
                .AddOperations(cameraOps)
                .AddOperation(scale.ReadStableMassOp(ref ProcessData.StartMass, test.TimeFlow2Mass, test.MassMethod, test.MassRepeats, test.MassSpread))
                .AddOperation(processDataLoggingOp)
                .EnterState();
            do
            {
                waitResults = StateMachine.WaitRunDevsRunOps(false);
                if (waitResults.Contains(Event.Error))
                {
                    result = Event.Error; goto End;
                }
                if (TestAndLogUiCmdStop(test, waitResults))
                {
                    result = Event.UiCmdStop; goto End;
                }

                // A scale timeout is shown to the user and ends the repetition with
                // RecoverableError rather than Error.
                if (waitResults.Contains(Event.ScaleTimeout))
                {
                    UiBridge.Bridge.OnError(this, Resources.Strings.Mass_measurement_timeout);
                    result = Event.RecoverableError; goto End;
                }
            }
            while(!waitResults.Contains(Event.ScaleDone) && !waitResults.Contains(Event.Next));
            #endregion

            ProcessData.TestStartTime = DateTime.Now;

            // Start of the time window used for the evaporation correction. It closes at
            // endMassEndTime, after the end mass is read.
            endMassStartTime = StateMachine.Time;
            UiBridge.Bridge.OnActivity(this, Resources.Strings.Test_in_progress);
            // The board's start/stop test counts the reference pulses of the volume and times them;
            // it reports TestInProgress and, as the test-end query, TestCompleted.
            IOperation startStopTestOp = controlBoard.StandingStartStopTestOp(test, timerEndPulses, false);
            // The start/stop valve is opened only after the board reports TestInProgress. This
            // loop ends on that event, on Error or on a UI stop.
            State.Create("FixedStartAdvanced : Starting the test")
                .AddOperation(checkUiOp)
                .AddOperations(measOps)
                .AddOperations(cameraOps)
                .AddOperation(startStopTestOp)
                .EnterState();
            do
            {
                waitResults = StateMachine.WaitRunDevsRunOps(false);
                if (waitResults.Contains(Event.Error))
                {
                    result = Event.Error; goto End;
                }
                if (TestAndLogUiCmdStop(test, waitResults))
                {
                    result = Event.UiCmdStop; goto End;
                }
                if (waitResults.Contains(Event.TestInProgress))
                {
                    break;
                }
            }
            while (true);

            // The same startStopTestOp instance is added again, so the board's counting operation
            // keeps running while the valve opens.
            State.Create("FixedStartAdvanced : Opening the start/stop valve at the beginning of the fixed start test")
                .AddOperation(checkUiOp)
                .AddOperations(measOps)
                .AddOperation(((IValveControl)controlBoard).OpenStartValveOp())
                .AddOperation(startStopTestOp)
                .EnterState();
            do
            {
                waitResults = StateMachine.WaitRunDevsRunOps(false);
                if (waitResults.Contains(Event.Error))
                {
                    result = Event.Error; goto End;
                }
                if (waitResults.Contains(Event.ValvesSet))
                {
                    break;
                }
            }
            while (true);

            // The board's own end-query operation is used when it provides one; otherwise the
            // start/stop test operation takes that role.
            queryEnd1 = controlBoard.QueryMeasurementEndOp() ?? startStopTestOp;

            // The last argument is TestTime/10, truncated, but at least 5. For example, 120 gives
            // 12 and 30 gives 5.
            ProcessData.StartNewStatistics(ProcessData.outPath.FlowMeter, ProcessData.BatchRslts.Batch.BatchNr,
                test, repetitionNr, Math.Max((int)(test.TestTime / 10),5));

            // Used only for the countdown text. The measurement ends on the pulse count or on
            // TestCompleted, not on this time.
            int timeMeasurementEnd = StateMachine.Time + (int)test.TestTime;
            int remainingTime;

            // Each pass reads registers and process data, updates the UI and statistics, and
            // repeats until the board's RefPulses reach timerEndPulses.
            do
            {
                
                // TestCompleted jumps straight to MeasEnd, skipping the rest of the pass.
                // UiCmdStop and Error end the repetition.
                Event evnt = ReadRegistersTempPressAmbient(cameraOps, true);

                switch (evnt)
                {
                    case Event.TestCompleted: goto MeasEnd;
                    case Event.UiCmdStop: result = Event.UiCmdStop; goto End;
                }
                if (evnt == Event.Error)
                {
                    result = Event.Error; goto End;
                }

                // Clamped at 0, so an overrun shows 0 s instead of a negative time.
                remainingTime = Math.Max(timeMeasurementEnd - StateMachine.Time, 0);

                #region updating info string
                // Above 60 s the text shows minutes and seconds; for example, 125 gives "2 min 5
                // sec".
                if (remainingTime > 60)
                    UiBridge.Bridge.OnActivity(this, string.Format("{0} ... {1} {2} {3} {4}", Resources.Strings.Test_in_progress, remainingTime / 60, "min", remainingTime % 60, Resources.Strings.sec));
                else
                    UiBridge.Bridge.OnActivity(this, string.Format("{0} ... {1} s", Resources.Strings.Test_in_progress, remainingTime));
                #endregion

                // The live reference frequency and flow are refreshed before UpdateAllStatistics,
                // so each statistics sample uses this pass's values.
                ProcessData.RefFrequency.Val = (float)controlBoard.RefFrequency;

                ProcessData.RefFlow.Val = ProcessData.outPath.FlowMeter.ReadFlow();

                ProcessData.UpdateAllStatistics();
              
                UiBridge.Bridge.OnTestProgress(this, new UiBridge.TestProgressEventArgs(test, repetitionNr, Common.Progress.TestInProgress));

            } while (controlBoard.RefPulses < timerEndPulses);

              // Reached either when the pulse target is met or through TestCompleted. Statistics
              // stop before the valve closes, so the averages used for density and evaporation
              // cover only the measurement period.
              MeasEnd:
            ProcessData.StopRecordingStatistics();

            // Closes the start/stop valve, waiting while the valves report ValvesBusy. Only Error
            // aborts here.
            State.Create("FixedStartAdvanced : Closing the start/stop valve at the end of the fixed start test")
                .AddOperation(checkUiOp)
                .AddOperations(measOps)
                .AddOperation(((IValveControl)controlBoard).CloseStartValveOp())
                .EnterState();
            do
            {
                waitResults = StateMachine.WaitRunDevsRunOps(false);
                if (waitResults.Contains(Event.Error))
                {
                    result = Event.Error; goto End;
                }
            }
            while (waitResults.Contains(Event.ValvesBusy));

            UiBridge.Bridge.OnActivity(this, Resources.Strings.Measuring_the_weight);
            // Same stable-mass read as at the start, but it uses the stop-to-mass time and writes
            // into ProcessData.EndMass.
            State.Create("FixedStartAdvanced : Measuring the end mass")
                .AddOperation(checkUiOp)
                .AddOperations(measOps)
                .AddOperation(scale.ReadStableMassOp(ref ProcessData.EndMass, test.TimeStop2Mass, test.MassMethod, test.MassRepeats, test.MassSpread))
                .AddOperation(processDataLoggingOp)
                .EnterState();
            do
            {
                waitResults = StateMachine.WaitRunDevsRunOps(false);
                if (waitResults.Contains(Event.Error))
                {
                    result = Event.Error; goto End;
                }
                if (TestAndLogUiCmdStop(test, waitResults))
                {
                    result = Event.UiCmdStop; goto End;
                }

                if (waitResults.Contains(Event.ScaleTimeout))
                {
                    UiBridge.Bridge.OnError(this, Resources.Strings.Mass_measurement_timeout);
                    result = Event.RecoverableError; goto End;
                }
            }
            while (!waitResults.Contains(Event.ScaleDone) && !waitResults.Contains(Event.Next));

            // Closes the evaporation window.
            int endMassEndTime = StateMachine.Time;
            ProcessData.TestEndTime = DateTime.Now;

            #region empty the tank
            // Opens the scale's drain valve after the measurement when the test asks for it. The
            // loop waits while the valves report ValvesBusy.
            if (test.DoDrainingAfter)
            {
                State.Create(string.Format("{0}({1}) : Open the drain valve", test.Method, test.Name))
                    .AddOperation(checkUiOp)
                    .AddOperation(((IValveControl)StateMachine.ControlBoardMain).SetValvesOp(scale.DrainValve, null))
                    .AddOperations(measOps)
                    .EnterState();
                do
                {
                    waitResults = StateMachine.WaitRunDevsRunOps(false);
                    if (waitResults.Contains(Event.Error))
                    {
                        result = Event.Error; goto End;
                    }
                }
                while (waitResults.Contains(Event.ValvesBusy));
            }
            #endregion

            #region Calculate the CTV
            // The board is stopped before the results are computed; controlBoard.TestTime and
            // RefPulses are still read from it afterwards.
            controlBoard.StopAll(false);
            // Both raw masses pass through the scale's correction table; the raw values are stored
            // separately in the result.
            double massStart = Config.Entities.MeasurementCorrection.CorrectedValue(ProcessData.StartMass.Val, scale.Corrections);
            double massEnd = Config.Entities.MeasurementCorrection.CorrectedValue(ProcessData.EndMass.Val, scale.Corrections);

            // Density comes from the mean upstream and downstream temperature and pressure over
            // the statistics period; a missing meter's average is left out.
            double dens = ProcessData.WaterDensityFromStats();
            double bouyancy = Common.Formulas.Buoyancy();

            // Evaporated mass is the elapsed time multiplied by the scale's evaporation rate at
            // the mean diverter temperature. For example, 40 time units at a rate of 0.0001 give
            // 0.004.
            double massEvap = (double)(endMassEndTime - endMassStartTime) * ProcessData.outPath.Scale.EvaporationRate(ProcessData.TempDivStat.Average);

            // The reference volume is 1000 × buoyancy × (corrected mass difference + evaporation)
            // / density. For example, 110.0 − 10.0 + 0.004 with buoyancy 1.001 and density 998.2
            // gives about 100.28.
            double volume = 1000.0 * bouyancy * (massEnd - massStart + massEvap) / dens;
            #endregion

            // The end form gets the computed volume and the error limits narrowed by the
            // uncertainty on both sides. For example, limits of −2..2 with uncertainty 0.3 are
            // shown as −1.7..1.7.
            if (whmsf != null)
            {
                UiBridge.Bridge.OnActivity(this, Resources.Strings.Enter_water_meter_data);
                State.Create("FixedStartAdvanced : Enter end-state")
                    .AddOperation(checkUiOp)
                    .AddOperations(measOps)
                    .AddOperation(whmsf.ShowTestEndFormOp(ProcessData.sensPath.RegisterReaders, volume,
                        test.ErrLimLo + test.Uncertainty, test.ErrLimHi - test.Uncertainty))
                    .EnterState();
                do
                {
                    waitResults = StateMachine.WaitRunDevsRunOps(false);
                    if (TestAndLogUiCmdStop(test, waitResults))
                    {
                        result = Event.UiCmdStop; goto End;
                    }
                }
                while (!waitResults.Contains(Event.ModelessFormClosed));

                // Copies the entered end states into the same readers that received begin states.
                for (int i = 0; i < Data.WMsCount; i++)
                {
                    RegisterReader regReader = ProcessData.sensPath.RegisterReaders[i] as RegisterReader;
                    if (regReader != null)
                        regReader.EndWMState = whmsf.WMEndState(i);
                }
            }

            #region UI end-form
            UiBridge.Bridge.OnActivity(this, Resources.Strings.Test_completed);
            // If the begin-form wait returns Stop, no results are written and the repetition ends
            // as UiCmdStop.
            if (UIFlowControl.Stop != WaitBeginFormClosed())
            {
                // Looked up by the repetition-specific name and the test part. When none is found,
                // the result fields are skipped, but progress and the CSV line are still written.
                TestRslt testRslt = ProcessData.BatchRslts.GetTestRslt(testName, test.Part);
                bool stopTest = false;
                if (testRslt!= null)
                {
                    Results.Utils.GetCounterStates(testRslt, Program.LocalSettings.Counters);
                    UpdateTempPressDensAmb(testRslt);
                    testRslt.MethodClass = MelsaviaComponents.FindComponent(test.Method).ClassName;

                    testRslt.StartTime = ProcessData.TestStartTime;
                    testRslt.EndTime = ProcessData.TestEndTime;
                    testRslt.FlowSetTime = flowMeasurementEndTime;
                    // The board's measured test time is stored, not the planned test.TestTime.
                    testRslt.TestTime = controlBoard.TestTime;
                    testRslt.PulsesMaster = Convert.ToDouble(controlBoard.RefPulses);

                    testRslt.MassStartRaw = ProcessData.StartMass.Val;
                    testRslt.MassEndRaw = ProcessData.EndMass.Val;
                    testRslt.TimeBtwnMassMsrmnts = endMassEndTime - endMassStartTime;

                    testRslt.ConstMasterRaw = ProcessData.outPath.FlowMeter.LtrPerPulse;
                    testRslt.VolumeMaster = testRslt.ConstMasterRaw * testRslt.PulsesMaster;
                    testRslt.MassStart = massStart;
                    testRslt.MassEnd = massEnd;
                    testRslt.MassOfEvapWater = massEvap;
                    testRslt.VolumeCTV = volume;
                    // Mean flow is 3.6 × volume / time. With litres and seconds that is m³/h; for
                    // example, 100 L over 120 s gives 3.0.
                    testRslt.Flow = 3.6 * testRslt.VolumeCTV / testRslt.TestTime;
                    // The corrected constant comes from the meter's correction at the measured
                    // flow and the mean downstream temperature. It is the fallback for the value
                    // below.
                    testRslt.ConstMasterCorr = ProcessData.outPath.FlowMeter.LtrPerPulseCorrected(testRslt.Flow, testRslt.TempDownMean);
                    // With no counted master volume, the corrected constant is used. Otherwise the
                    // raw constant is scaled by CTV/master. For example, 0.01 L/pulse, a master
                    // volume of 100 L and a CTV of 100.5 L give 0.01005.
                    testRslt.ConstMaster = testRslt.VolumeMaster == 0 ? testRslt.ConstMasterCorr
                        : testRslt.ConstMasterRaw * testRslt.VolumeCTV / testRslt.VolumeMaster;
                    testRslt.ErrorMaster = Common.Formulas.ErrorFromVolumes(testRslt.VolumeMaster, testRslt.VolumeCTV);

                    testRslt.FlowMean = (float)ProcessData.RefFlowStat.Average;
                    testRslt.FlowStart = (float)ProcessData.RefFlowStat.First;
                    testRslt.FlowEnd = (float)ProcessData.RefFlowStat.Last;
                    testRslt.FlowMin = (float)ProcessData.RefFlowStat.Min;
                    testRslt.FlowMax = (float)ProcessData.RefFlowStat.Max;

                    testRslt.DiverterStart = _DiverterStart;
                    testRslt.DiverterEnd = _DiverterEnd;

                    // Without an error-flag component, ErrorFlags and InfoFlags stay 0 and
                    // stopTest stays false.
                    long infoFlags = 0;
                    testRslt.ErrorFlags = ProcessData.ErrorFlagsComp != null
                        ? ProcessData.ErrorFlagsComp.GetErrorFlags(testRslt, false, true, _DiverterStart, _DiverterEnd, out infoFlags, out stopTest)
                        : 0;
                    testRslt.InfoFlags = infoFlags;

                    // Fills a meter result only for positions whose part number fits the test part
                    // and that have both a result record and a register reader.
                    for (int i = 0; i < ProcessData.BatchRslts.WMPositionsCount; i++)
                    {
                        if (test.IsPartCompatible(Utils.PartNr(i + 1, ProcessData.BatchRslts.Batch.Compound)))
                        {
                            var mtrTestRslt = ProcessData.BatchRslts.GetMeterTestRslt(testName, i, Common.CompoundMeterId.Unknown);
                            var rr = ProcessData.sensPath.RegisterReaders[i];
                            if (mtrTestRslt != null && rr != null)
                            {
                                mtrTestRslt.RegReaderType = (int)rr.RegisterReaderType;
                                mtrTestRslt.PulsesPerLiter = 1.0;
                                mtrTestRslt.VolumeStart = rr.BeginWMState;
                                mtrTestRslt.VolumeEnd = rr.EndWMState;
                                // The meter volume is the absolute difference of the entered
                                // register states, so reversed entries still count as positive.
                                // For example, 1234.5 and 1334.9 give 100.4. PulsesPerLiter is 1,
                                // so PulsesMeter equals this volume.
                                mtrTestRslt.VolumeMeter = Math.Abs(mtrTestRslt.VolumeEnd - mtrTestRslt.VolumeStart);
                                mtrTestRslt.VolumeRef = testRslt.VolumeCTV;
                                mtrTestRslt.PulsesMeter = mtrTestRslt.VolumeMeter;
                                mtrTestRslt.PulsesMaster = testRslt.PulsesMaster;
                                mtrTestRslt.TestTime = testRslt.TestTime;
                                mtrTestRslt.Error = Common.Formulas.ErrorFromVolumes(mtrTestRslt.VolumeMeter, mtrTestRslt.VolumeRef);
                                // Passes only when the error lies inside the volume- and
                                // time-dependent limits narrowed by the uncertainty, and the test
                                // itself has no error flags.
                                mtrTestRslt.Passed = mtrTestRslt.Error >= test.GetErrLimLo(testRslt.VolumeCTV, testRslt.TestTime) + test.Uncertainty
                                    && mtrTestRslt.Error <= test.GetErrLimHi(testRslt.VolumeCTV, testRslt.TestTime) - test.Uncertainty && testRslt.ErrorFlags == 0;
                                mtrTestRslt.TestDone = true;
                                // The test is marked done only when at least one meter result was
                                // filled.
                                testRslt.TestDone = true;
                            }
                        }
                    }

                    // Records the bench and device names used. A missing BenchInfo falls back to
                    // id 1 and the name "testbench", and a missing device gets an empty name.
                    testRslt.Components = Results.Entities.Components.UpdateList(ProcessData.BatchRslts.ComponentsList,
                                            new Results.Entities.Components(ProcessData.BenchInfo == null ? 1 : ProcessData.BenchInfo.TestBenchId, ProcessData.BenchInfo == null ? "testbench" : ProcessData.BenchInfo.TestBenchName,
                                                ProcessData.inPath.Pump == null ? string.Empty : ProcessData.inPath.Pump.Name,
                                                ProcessData.outPath.FlowMeter == null ? string.Empty : ProcessData.outPath.FlowMeter.Name,
                                                scale == null ? string.Empty : scale.Name,
                                                ProcessData.outPath.RegValve == null ? string.Empty : ProcessData.outPath.RegValve.Name,
                                                ProcessData.outPath.Diverter == null ? string.Empty : ProcessData.outPath.Diverter.Name));

                    // Recomputes error and info flags for each water meter from all of that
                    // meter's test results, not only from this repetition.
                    if (ProcessData.ErrorFlagsComp != null && ProcessData.BatchRslts.Batch != null && ProcessData.BatchRslts.Batch.WaterMeters != null)
                    {
                        long infoFlagsFinal;
                        for (int i = 0; i < ProcessData.BatchRslts.WMPositionsCount; i++)
                        {
                            if (ProcessData.BatchRslts.Batch.WaterMeters[i] != null)
                            {
                                ProcessData.BatchRslts.Batch.WaterMeters[i].ErrorFlags = ProcessData.ErrorFlagsComp
                                    .GetWMtrErrorFlags(ProcessData.BatchRslts.Batch.WaterMeters[i].MeterTestRslts, out infoFlagsFinal);
                                ProcessData.BatchRslts.Batch.WaterMeters[i].InfoFlags = infoFlagsFinal;
                            }
                        }
                    }
                    UiBridge.Bridge.OnTestCompleted(this, new UiBridge.TestCompletedEventArgs(testName, testRslt));
                }

                UiBridge.Bridge.OnTestProgress(this, new UiBridge.TestProgressEventArgs(test, repetitionNr, Common.Progress.TestCompleted));
                // Written even when no result record was found.
                allResults.Info(TestResult2CsvLine(testName, test.Part));

                // Error flags that request a stop turn this into ErrorFlagsStop, which End treats
                // as a reason to stop the board.
                if (stopTest)
                    result = Event.ErrorFlagsStop;
            }
            else
                result = Event.UiCmdStop;
            #endregion

            // Every path leads here. Statistics are stopped again, because abort jumps can skip
            // MeasEnd.
            End:
            {
                ProcessData.StopRecordingStatistics();
                // A normal Done in a repetition that is not the last leaves the board running for
                // the next repetition; every other listed result stops it.
                if (isLastRepetition || result == Event.UiCmdStop || result == Event.OpArgumentError
                    || result == Event.RecoverableError || result == Event.ErrorFlagsStop
                    || result == Event.Error || result == Event.ConfigurationError)
                {
                    controlBoard.StopAll(false);
                }
            }

            // The caller gets exactly one event.
            return new List<Event>() { result };
        }

    }
}
