/*
 * Runs one repetition of a flying-start tank-collection test and turns its readings into meter
 * results. CheckDeviceCaps is a static pre-check of the bench devices. Execute drives the live
 * test as a chain of states. Each state is built from the shared UI-check operation, the
 * device-read operations and one stage-specific operation; it is entered, and then
 * StateMachine.WaitRunDevsRunOps is polled until that stage's completion event arrives. Error,
 * stop or timeout events jump to the shared end label, which stops statistics and, when needed,
 * the control board. Readings and results travel through the static ProcessData object. Simulate
 * replaces the hardware stages when the debug mode is Virtual.
 */
using System;
using System.Collections.Generic;
using Common;
using MELSAVIA.Boxes;
using MELSAVIA.Rig.GenericDevices;
using MELSAVIA.Rig.Operations;
using MELSAVIA.Rig.Sequences;
using MELSAVIA.Rig.TestMethods.iPerlCommunication.iPerlHead;
using MELSAVIA.UiBridge;
using MELSAVIA.Resources;

namespace MELSAVIA.Rig.TestMethods.FlyingStartTankCollection
{
    /// <summary>
    /// Sequence for one test method. The static check can run before any sequence object exists.
    /// The two instance methods assign or use the sequence's operation fields, logger and result
    /// log, so each call to Execute rebuilds those operations before its first state.
    /// </summary>
    public class FlyingStartTankCollectionSeq : SequenceBase
    {
        /// <summary>
        /// Logger used for the measured tank volume and for the diverter switch-time debug line.
        /// </summary>
        private static readonly log4net.ILog log = log4net.LogManager.GetLogger(typeof(FlyingStartTankCollectionSeq));

        #region Check device capabilities

        /// <summary>
        /// Check devices capabilities
        /// </summary>
        /// <param name="test"></param>
        /// <param name="devices"></param>
        /// <param name="message"></param>
        /// <returns>True, when a test method can be used for the test</returns>
        public static bool CheckDeviceCaps(Config.Entities.Test test, OutputPath devices, out string message)
        {
            //Test the control board capabilities
            if (!(StateMachine.ControlBoardMain is ControlBoard.Uni.UniCB))
            {
                // The checks run in a fixed order: board type, volume meter, capacity, diverter,
                // flow meter, regulation valve. The first one that fails sets a message prefixed
                // with the test name and returns false, so only one reason is ever reported.
                message = string.Format("{0}: {1}", test.Name, Strings.Test_bench_does_not_suport_selected_test_method);
                return false;
            }

            //Check the scale capabilities
            if (!(devices.Scale is IVolumeMeter))
            {
                // The scale must also implement IVolumeMeter, because the sequence reads the
                // collected amount as a volume and not as a mass.
                message = string.Format("{0}: {1}", test.Name, Strings.Missing_a_volume_meter);
                return false;
            }

            //Check the volume
            if (test.Volume > devices.Scale.Capacity*Constants.TankFullFactor)
            {
                // The test volume must fit into the usable part of the tank, which is its Capacity
                // multiplied by Constants.TankFullFactor. A volume equal to that limit still
                // passes because the comparison is strict.
                message = string.Format("{0}: {1}", test.Name, Strings.Test_volume_exceeds_the_scale_capacity);
                return false;
            }

            //Check the diverter capabilities
            if (devices.Diverter == null)
            {
                message = string.Format("{0}: {1}", test.Name, Strings.Missing_a_diverter);
                return false;
            }

            //Check the flow meter capabilities
            if (devices.FlowMeter == null)
            {
                message = string.Format("{0}: {1}", test.Name, Strings.Missing_a_flow_meter);
                return false;
            }

            //Check the regulation valve capabilities
            if (devices.RegValve == null)
            {
                message = string.Format("{0}: {1}", test.Name, Strings.Missing_a_regulation_valve);
                return false;
            }

            // On success the message is empty rather than null, so callers can show or concatenate
            // it without a null check.
            message = string.Empty;
            return true;
        }

        #endregion

        #region Test sequence

        /// <summary>
        /// Test method sequence
        /// </summary>
        /// <param name="test">test structure</param>
        /// <param name="repetitionNr">number of test repetition. 1..n of n repetitions</param>
        /// <param name="isLastRepetition">is this the last repetition</param>
        /// <param name="singleTestParams">Parms for single meter tests</param>
        /// <param name="compoundTestParams">Parms for compound meter tests</param>
        /// <param name="debugLevel">debug level configured in the test</param>
        /// <returns>sequence result event</returns>
        public IList<Event> Execute(
            Config.Entities.Test test,
            int repetitionNr,
            bool isLastRepetition,
            TestMethods.FlyingStartTankCollection.Single.TestParams singleTestParams,
            TestMethods.FlyingStartTankCollection.Compound.TestParams compoundTestParams,
            DebugMode debugLevel)
        {
            // In Virtual debug mode no bench hardware is touched. Simulate reads a volume and
            // produces fabricated results instead.
            if (debugLevel == DebugMode.Virtual)
                return Simulate(test, repetitionNr, isLastRepetition, singleTestParams, compoundTestParams);

            // The 'as' cast yields null when the main board is not a UniCB. Only the filter setup
            // below tests for null; the flow, test and stop stages call controlBoard directly, so
            // this path depends on the board type that CheckDeviceCaps demands.
            var controlBoard = StateMachine.ControlBoardMain as ControlBoard.Uni.UniCB;

            #region Proceed only when data acquisition device is in place
            // Checks the live ProcessData.outPath rather than the device set given to
            // CheckDeviceCaps, and returns ConfigurationError before any state is entered.
            if (ProcessData.outPath.Scale == null || !(ProcessData.outPath.Scale is IVolumeMeter))
            {
                Bridge.OnError(this, Strings.Missing_a_tank_with_volume_measurement);
                return new List<Event> { Event.ConfigurationError };
            }
            // The as-cast cannot be null here because the check above already proved the type.
            var dataAcqDevice = ProcessData.outPath.Scale as IVolumeMeter;
            // Exactly one of the two parameter objects is expected to be set. If singleTestParams
            // is null the compound flag is read, and the same null test later decides between
            // compound and single result evaluation.
            var manualLevelMeasurement = singleTestParams != null
                                             ? singleTestParams.ManualLevelMsrmnt
                                             : compoundTestParams.ManualLevelMsrmnt;
            #endregion

            #region Proceed only with the devices capable of this test method
            // Only a single-range flow meter is asked for a range. GetRange returning -1 means
            // that no range fits between TempLimLo and TempLimHi, and the test stops with
            // ConfigurationError before the pump starts.
            if (ProcessData.outPath.FlowMeter is IFlowMeterSingle && (ProcessData.outPath.FlowMeter as IFlowMeterSingle).GetRange(test.TempLimLo, test.TempLimHi) == -1)
            {
                Bridge.OnError(this, Strings.Flow_meter_temperature_range_does_not_fit_this_test_conditions);
                return new List<Event> { Event.ConfigurationError };
            }

            //Check the volume
            if (test.Volume > ProcessData.outPath.Scale.Capacity * Constants.TankFullFactor)
            {
                // Same capacity rule as in CheckDeviceCaps, applied to the live scale.
                Bridge.OnError(this, Strings.Test_volume_exceeds_the_scale_capacity);
                return new List<Event> { Event.ConfigurationError };
            }
            #endregion
            //------------------------------------------------------------------

            IList<Event> resultEvents;
            // The result starts as Done. Every failure branch overwrites it before jumping to end,
            // so Done is returned only when every stage finished.
            var resultEvent = Event.Done;

            #region setup sequence operations
            // Both operations are created anew for each repetition. The same checkUiOp instance is
            // then added to every state below, and processDataLoggingOp to the test, wait and
            // volume states.
            checkUiOp = new CheckUIOp();
            processDataLoggingOp = new ProcessDataLoggingOp(processDataLogger, this);
            #endregion

            #region Set the process data logging parameters
            if (controlBoard != null)
            {
                // Eight filter slots, one per pulse input. A pulse reader with Position p writes
                // slot p-1 (Position 3 goes to filter[2]). Readers outside 1..8, or readers that
                // do not count pulses, leave their slot at 0.
                var filter = new int[8];

                if (ProcessData.sensPath != null && ProcessData.sensPath.RegisterReaders != null)
                    foreach (var regReader in ProcessData.sensPath.RegisterReaders)
                    {
                        var reader = regReader as IRegReaderPulses;
                        if (reader != null && (reader.Position >= 1 && reader.Position <= 8))
                            filter[reader.Position - 1] = reader.Filter;
                    }
                // The filters, the PID coefficients of the output path and the test's ShortPulses
                // setting are sent to the board before any state runs.
                controlBoard.SetFiltersPidShortPulses(filter, ProcessData.outPath.PidCoef, test.ShortPulses);
            }
            #endregion

            #region define process data reading operations
            // Each read operation receives a ref to a ProcessData field, so running it refreshes
            // that field. The same list is added to every hardware state, which keeps temperatures
            // and pressures live for the whole sequence.
            var readDevicesOps = new List<IOperation>();
            //...... temperatures
            if (ProcessData.benchPath.TempMtrUp != null)
                readDevicesOps.Add(ProcessData.benchPath.TempMtrUp.ReadTempOp(ref ProcessData.TempUp));
            // Each meter is optional, and a missing one simply has no read operation.
            if (ProcessData.benchPath.TempMtrDown != null)
                readDevicesOps.Add(ProcessData.benchPath.TempMtrDown.ReadTempOp(ref ProcessData.TempDown));
            // The diverter-side temperature comes from the output path, while the up and down
            // meters come from the bench path.
            if (ProcessData.outPath.TempMtrDiv != null)
                readDevicesOps.Add(ProcessData.outPath.TempMtrDiv.ReadTempOp(ref ProcessData.TempDiv));
            //...... pressures
            if (ProcessData.benchPath.PressMtrUp != null)
                readDevicesOps.Add(ProcessData.benchPath.PressMtrUp.ReadPressureOp(ref ProcessData.PressUp));
            // Pressure meters follow the same pattern as the temperatures, each filling its own
            // ProcessData value.
            if (ProcessData.benchPath.PressMtrDown != null)
                readDevicesOps.Add(ProcessData.benchPath.PressMtrDown.ReadPressureOp(ref ProcessData.PressDown));
            // The differential pressure is read only if a delta meter is configured.
            if (ProcessData.benchPath.PressMtrDelta != null)
                readDevicesOps.Add(ProcessData.benchPath.PressMtrDelta.ReadPressureOp(ref ProcessData.PressDelta));
            //...... electric values
            if (ProcessData.benchPath.ElectricMtrUp != null)
                readDevicesOps.Add(((IPressureMeter)ProcessData.benchPath.ElectricMtrUp).ReadPressureOp(ref ProcessData.ElectricUp));
            // Electric meters are read through the IPressureMeter interface, just like
            // ElectricMtrUp above. The explicit cast throws if a configured electric meter does
            // not implement it.
            if (ProcessData.benchPath.ElectricMtrDown != null)
                readDevicesOps.Add(((IPressureMeter)ProcessData.benchPath.ElectricMtrDown).ReadPressureOp(ref ProcessData.ElectricDown));
            // Same cast pattern for the electric delta value.
            if (ProcessData.benchPath.ElectricMtrDelta != null)
                readDevicesOps.Add(((IPressureMeter)ProcessData.benchPath.ElectricMtrDelta).ReadPressureOp(ref ProcessData.ElectricDelta));
            //...... other
            if (ProcessData.heatMetersPath != null)
                readDevicesOps.Add(ProcessData.heatMetersPath.TMeterRefWarm1.ReadTempOp(ref ProcessData.TempRefHi1));
            // The four reference thermometers of the heat-meter path are added only when that path
            // exists. Each one is guarded by its own identical check.
            if (ProcessData.heatMetersPath != null)
                readDevicesOps.Add(ProcessData.heatMetersPath.TMeterRefWarm2.ReadTempOp(ref ProcessData.TempRefHi2));
            // The cold references fill TempRefLo1 and TempRefLo2 in the same way.
            if (ProcessData.heatMetersPath != null)
                readDevicesOps.Add(ProcessData.heatMetersPath.TMeterRefCold1.ReadTempOp(ref ProcessData.TempRefLo1));
            // Last reference thermometer, with the same guard as the three before it.
            if (ProcessData.heatMetersPath != null)
                readDevicesOps.Add(ProcessData.heatMetersPath.TMeterRefCold2.ReadTempOp(ref ProcessData.TempRefLo2));
            #endregion

            #region calculate number of sensor pulses
            // The expected master pulse count for the test volume is Volume / LtrPerPulse, rounded
            // by Convert.ToInt32 to the nearest integer (ties go to even). For example 100 L at
            // 0.1 L per pulse gives 1000 pulses. This count is later passed to
            // FlyingStartStopTestOp.
            var dataAcqPulses = Convert.ToInt32(test.Volume / ProcessData.outPath.FlowMeter.LtrPerPulse);
            #endregion

            // A boxed value lets the read-volume operation write the tank volume back by reference
            // after the test.
            DoubleBox volume = new DoubleBox();

            #region measure process data
            // The first state only reads devices and checks the UI. It lets the readings settle
            // before the UI is told that the test started.
            State.Create(string.Format("{0}({1}) : Measuring process data", test.Method, test.Name))
                .AddOperation(checkUiOp)
                .AddOperations(readDevicesOps)
                .EnterState();
            // Repeats while any operation still reports Busy. Error is checked before a UI stop
            // here, while most later loops check the stop first.
            do
            {
                resultEvents = StateMachine.WaitRunDevsRunOps();
                if (resultEvents.Contains(Event.Error))
                {
                    resultEvent = Event.Error;
                    goto end;
                }
                if (TestAndLogUiCmdStop(test, resultEvents))
                {
                    resultEvent = Event.UiCmdStop;
                    goto end;
                }
                //UI acknowledged
            } while (resultEvents.Contains(Event.Busy));
            #endregion

            //Notify UI the test has started
            Bridge.OnTestSelected(this, new TestSelectedEventArgs(test, repetitionNr, ProcessData.inPath, ProcessData.benchPath, ProcessData.outPath, ProcessData.sensPath, ProcessData.heatMetersPath));

            // The name includes the repetition number and is the key used later to find this
            // repetition's results.
            var testName = Results.Utils.GetTestName(test.Name, test.Repeats, repetitionNr);
            // The start time is taken after the initial readings, so any drainage, pump start and
            // flow setting fall inside the recorded test interval.
            ProcessData.TestStartTime = DateTime.Now;

            #region surge tank drainage
            // DrainTheTank returns an event. Only UiCmdStop and Error abort the test; any other
            // value continues to the pump start.
            if (test.DoDraining)
            {
                var drainage = DrainTheTank(ProcessData.outPath.Scale);
                if (drainage == Event.UiCmdStop)
                {
                    resultEvent = Event.UiCmdStop;
                    goto end;
                }
                if (drainage == Event.Error)
                {
                    resultEvent = Event.Error;
                    goto end;
                }
            }
            #endregion
            //------------------------------------------------------------------

            Bridge.OnActivity(this, Strings.Starting_the_pump);
            // The progress notice is sent before the pump state, so the UI shows the stage while
            // the valves are switching.
            Bridge.OnTestProgress(this, new TestProgressEventArgs(test, repetitionNr, Progress.OperationInProgress1));

            #region start the pump
            // The reference point for flowSetTime, which covers pump start, the optional waits and
            // the flow regulation.
            var startTime = StateMachine.Time;

            //turn-on the pump, if it is a frequency-controlled one
            if (ProcessData.inPath.Pump is IPumpFM)
                (ProcessData.inPath.Pump as IPumpFM).TurnOn(test.PumpPower);

            // A frequency-controlled pump was already turned on at the requested power. This state
            // switches the pump valves, and when there is no pump a null takes the place of the
            // valve operation. The loop ends once ValvesBusy is no longer reported.
            State.Create(string.Format("{0}({1}) : Starting the pump", test.Method, test.Name))
                .AddOperation(checkUiOp)
                .AddOperations(readDevicesOps)
                .AddOperation(ProcessData.inPath.Pump != null ? controlBoard.SetValvesOp(ProcessData.inPath.Pump, null) : null)
                .EnterState();
            do
            {
                resultEvents = StateMachine.WaitRunDevsRunOps();
                Bridge.OnTestProgress(this, new TestProgressEventArgs(test, repetitionNr, Progress.OperationInProgress1));

                if (TestAndLogUiCmdStop(test, resultEvents))
                {
                    resultEvent = Event.UiCmdStop;
                    goto end;
                }
                if (resultEvents.Contains(Event.Error))
                {
                    resultEvent = Event.Error;
                    goto end;
                }
            } while (resultEvents.Contains(Event.ValvesBusy));
            //UI acknowledged
            #endregion

            //------------------------------------------------------------------

            #region allow the pump to run before the flow rate control operation starts (it starts if the timer is set to a value > 0)
            if (test.TimePump2StartV > 0)
            {
                // Runs only for a positive TimePump2StartV. The loop waits for TimerExpired and
                // reacts only to a UI stop, not to Error events.
                State.Create(string.Format("{0}({1}) : Waiting after the pump started", test.Method, test.Name))
                    .AddOperation(checkUiOp)
                    .AddOperations(readDevicesOps)
                    .AddOperation(new TimerOp(test.TimePump2StartV))
                    .EnterState();
                do
                {
                    resultEvents = StateMachine.WaitRunDevsRunOps();
                    Bridge.OnTestProgress(this, new TestProgressEventArgs(test, repetitionNr, Progress.OperationInProgress1));

                    if (TestAndLogUiCmdStop(test, resultEvents))
                    {
                        resultEvent = Event.UiCmdStop;
                        goto end;
                    }
                } while (!resultEvents.Contains(Event.TimerExpired));
            }
            #endregion

            #region open the stop backflow valve (positive) to remove air from flow meter
            // Runs only when a stop-backflow valve is configured. It waits for ValvesSet, and
            // Error or a UI stop ends the test.
            if (ProcessData.benchPath.StopBFValve != null)
            {
                State.Create(string.Format("{0}({1}) : Opening the stop backflow valve", test.Method, test.Name))
                    .AddOperation(checkUiOp)
                    .AddOperations(readDevicesOps)
                    .AddOperation(((IValveControl)StateMachine.ControlBoardMain).SetValvesOp(ProcessData.benchPath.StopBFValve, null))
                    .EnterState();
                do
                {
                    resultEvents = StateMachine.WaitRunDevsRunOps();

                    if (TestAndLogUiCmdStop(test, resultEvents))
                    {
                        resultEvent = Event.UiCmdStop;
                        goto end;
                    }
                    if (resultEvents.Contains(Event.Error))
                    {
                        resultEvent = Event.Error;
                        goto end;
                    }
                } while (!(resultEvents.Contains(Event.ValvesSet)));
                //UI acknowledged
            }
            #endregion

            #region timer - wait before the FlowReched event
            // An optional extra delay before flow regulation starts. It is skipped when
            // TimeBeforeFlow is zero or negative.
            if (test.TimeBeforeFlow > 0)
            {
                State.Create(string.Format("{0}({1}) : Waiting before flow setting process starts", test.Method, test.Name))
                    .AddOperation(checkUiOp)
                    .AddOperations(readDevicesOps)
                    .AddOperation(new TimerOp(test.TimeBeforeFlow))
                    .EnterState();
                do
                {
                    resultEvents = StateMachine.WaitRunDevsRunOps();
                    Bridge.OnTestProgress(this, new TestProgressEventArgs(test, repetitionNr, Progress.OperationInProgress1));

                    if (TestAndLogUiCmdStop(test, resultEvents))
                    {
                        resultEvent = Event.UiCmdStop;
                        goto end;
                    }
                } while (!resultEvents.Contains(Event.TimerExpired));
            }
            #endregion

            Bridge.OnActivity(this, Strings.Setting_the_flow);

            #region setting the initial flow
            // The board regulates toward the range QfromM3ph..QtoM3ph and writes the measured flow
            // into ProcessData.RefFlow. The loop ends on FlowReached, or on Next, which skips the
            // wait.
            State.Create(string.Format("{0}({1}) : Setting the flow", test.Method, test.Name))
                .AddOperation(checkUiOp)
                .AddOperations(readDevicesOps)
                .AddOperation(controlBoard.SetFlowOp(test.QfromM3ph(), test.QtoM3ph(), ProcessData.RefFlow, 300))
                .EnterState();
            do
            {
                resultEvents = StateMachine.WaitRunDevsRunOps();
                Bridge.OnTestProgress(this, new TestProgressEventArgs(test, repetitionNr, Progress.OperationInProgress1));

                // An argument error from SetFlowOp is returned as is and stops the board at end.
                if (resultEvents.Contains(Event.OpArgumentError))
                {
                    resultEvent = Event.OpArgumentError;
                    goto end;
                }
                if (TestAndLogUiCmdStop(test, resultEvents))
                {
                    resultEvent = Event.UiCmdStop;
                    goto end;
                }
                // A regulation-valve timeout is reported as a RecoverableError, distinct from the
                // hard Error used elsewhere.
                if (resultEvents.Contains(Event.RegulValveTimeOut))
                {
                    Bridge.OnError(this, Strings.Flow_adjustment_failed);
                    resultEvent = Event.RecoverableError;
                    goto end;
                }
            } while (!resultEvents.Contains(Event.Next) && !resultEvents.Contains(Event.FlowReached));
            #endregion

            // The elapsed StateMachine.Time from pump start until the flow was reached, stored
            // later in the result.
            var flowSetTime = StateMachine.Time - startTime;

            #region set temperature
            var flow = ProcessData.RefFlow.Val;
            // The wait runs only when a temperature control is named and both the upstream and
            // downstream meters exist. It ends on Next, or when both temperatures lie within
            // TempLimLo..TempLimHi inclusive. With limits 15..25, TempUp 20 and TempDown 26 it
            // keeps waiting.
            if (!string.IsNullOrEmpty(test.TempControl) && ProcessData.benchPath.TempMtrUp != null && ProcessData.benchPath.TempMtrDown != null)
            {
                Bridge.OnActivity(this, Strings.Setting_temperature);

                State.Create(string.Format("{0}({1}) : Wait until the water temperature is within limits", test.Method, test.Name))
                    .AddOperation(checkUiOp)
                    .AddOperations(readDevicesOps)
                    .EnterState();
                do
                {
                    resultEvents = StateMachine.WaitRunDevsRunOps();

                    if (TestAndLogUiCmdStop(test, resultEvents))
                    {
                        resultEvent = Event.UiCmdStop;
                        goto end;
                    }
                } while (!resultEvents.Contains(Event.Next)
                         && !(test.TempLimLo <= ProcessData.TempUp.Val && ProcessData.TempUp.Val <= test.TempLimHi &&
                         test.TempLimLo <= ProcessData.TempDown.Val && ProcessData.TempDown.Val <= test.TempLimHi));
            }
            #endregion

            #region Camera data measurement preparation
            //measure the data for each sensor (camera)
            //create register ROI parameters for each sensor (camera)
            var sensors = new List<IRegReaderLiveCamera>();
            // Only live-camera readers that report Detected take part in the camera measurement.
            foreach (var regReader in ProcessData.sensPath.RegisterReaders)
            {
                var sensor = regReader as IRegReaderLiveCamera;
                if (sensor != null && sensor.Detected)
                    sensors.Add(sensor);
            }

            //create separate measure data operation and clear ROI parameters from sensor (camera) records
            var cameras = new List<ICamera>();
            // One camera can serve several sensors. Collecting each camera once and clearing its
            // ROI list before any sensor registers means that the registrations of sensors sharing
            // a camera add up instead of replacing each other.
            foreach (var sensor in sensors)
            {
                if (sensor.Camera != null && !cameras.Contains(sensor.Camera))
                {
                    cameras.Add(sensor.Camera);
                    sensor.Camera.ClearRoiParams();
                }
            }

            //register ROI parameters to camera records
            foreach (var sensor in sensors)
            {
                // Must run after every shared camera has been cleared in the loop above.
                sensor.RegisterRoiToCamera();
            }

            //create the measure data operation
            var measurementOps = new List<IOperation>();
            foreach (var camera in cameras)
            {
                // One measurement operation per distinct camera, added to the test state together
                // with the board operation.
                measurementOps.Add(camera.MeasurementOp());
            }
            #endregion

            #region call measurement start for each sensor

            //let the sensor know it will be measuring soon  (datastream initialization)
            foreach (var sensor in ProcessData.sensPath.RegisterReaders)
            {
                // Datastream readers are told about the test and repetition before it starts.
                // Other reader kinds are ignored here.
                if (sensor is IRegReaderDatastream)
                    (sensor as IRegReaderDatastream).TestIsGoingToStartSoon(test, repetitionNr);
            }

            //process data column headers
            LogProcessDataTestInfo(processDataLogger, test.Procedure.Name, test.Name);
            // The test info and a "Measurement" header open this section of the process-data log.
            // The logging operation in the test state then writes the rows under it.
            LogProcessDataHeader(processDataLogger, "Measurement");

            #endregion

            //start counting process data statistics 
            Bridge.OnActivity(this, Strings.Test_in_progress);

            #region Test
            // The planned end time is used only for the remaining-time text. The end of the test
            // itself comes from the board's TestCompleted event.
            var endTime = StateMachine.Time + (int)test.TestTime;

            //start statistics
            ProcessData.StartNewStatistics(ProcessData.outPath.FlowMeter, ProcessData.BatchRslts.Batch.BatchNr, test, repetitionNr, 0);
            // Statistics and both diverter recorders are keyed by batch number, test name and
            // repetition, so their data can be matched to this repetition's result.
            ProcessData.DiverterStart.Start(ProcessData.BatchRslts.Batch.BatchNr, test.Name, repetitionNr);
            ProcessData.DiverterEnd.Start(ProcessData.BatchRslts.Batch.BatchNr, test.Name, repetitionNr);

            // The board runs the flying start/stop test using the expected pulse count and the two
            // diverter recorders. Camera measurements and process-data logging run alongside it in
            // the same state.
            State.Create(string.Format("{0}({1}) : FlyingStartStopTestWithDivOp is running", test.Method, test.Name))
                .AddOperation(checkUiOp)
                .AddOperations(readDevicesOps)
                .AddOperations(measurementOps)
                .AddOperation(controlBoard.FlyingStartStopTestOp(
                    test,
                    test.QfromM3ph(),
                    test.QtoM3ph(),
                    dataAcqPulses,
                    true,
                    false,
                    false,
                    0,
                    true,
                    ProcessData.DiverterStart,
                    ProcessData.DiverterEnd))
                .AddOperation(processDataLoggingOp)
                .EnterState();
            do
            {
                // The loop ends on TestCompleted or Next. Argument errors, errors and UI stops
                // abort with their own result events.
                resultEvents = StateMachine.WaitRunDevsRunOps();
                if (resultEvents.Contains(Event.OpArgumentError))
                {
                    resultEvent = Event.OpArgumentError;
                    goto end;
                }
                if (resultEvents.Contains(Event.Error))
                {
                    resultEvent = Event.Error;
                    goto end;
                }
                if (TestAndLogUiCmdStop(test, resultEvents))
                {
                    resultEvent = Event.UiCmdStop;
                    goto end;
                }

                //update progress
                var restTestTime = Math.Max(endTime - StateMachine.Time, 0);

                // The remaining time is clamped at 0. Above 60 it is shown as minutes and seconds
                // built from restTestTime / 60 and restTestTime % 60; otherwise it is shown in
                // seconds only.
                if (restTestTime > 60)
                    Bridge.OnActivity(this, String.Format(@"{0} ... {1} {2} {3} {4}", Strings.Test_in_progress,
                                                          restTestTime / 60, "min", restTestTime % 60, Strings.sec));
                else
                    Bridge.OnActivity(this, String.Format(@"{0} ... {1} s", Strings.Test_in_progress, restTestTime));

                //collect measurement and statistics data
                ProcessData.RefFrequency.Val = controlBoard.RefFrequency;
                // RefFlow is overwritten on every pass with the flow meter's reading, before all
                // statistics are updated, so RefFlowStat follows the flow during the test.
                ProcessData.RefFlow.Val = ProcessData.outPath.FlowMeter.ReadFlow();
                ProcessData.UpdateAllStatistics();

                // The progress notice after the statistics update lets the UI show the values just
                // gathered.
                Bridge.OnTestProgress(this, new TestProgressEventArgs(test, repetitionNr, Progress.TestInProgress2));
            } while (!resultEvents.Contains(Event.TestCompleted) && !resultEvents.Contains(Event.Next));
            #endregion

            #region Stop and calculate statistics
            // Statistics stop as soon as the test ends. The end label calls this again, which also
            // covers the aborted paths.
            ProcessData.StopRecordingStatistics();
            #endregion

            #region close flow valve
            // The pump is stopped and the default valve states restored only on the last
            // repetition, and only when no transition follows. Otherwise the flow keeps running
            // for the next repetition or transition.
            if (isLastRepetition && ProcessData.transitionAfter == null)
            {
                //turn-off the pump, if it is a frequency-controlled one
                if (ProcessData.inPath.Pump is IPumpFM)
                    (ProcessData.inPath.Pump as IPumpFM).TurnOff();

                State.Create("SequenceBase : Transition : TestEnd - Default action")
                .AddOperation(checkUiOp)
                .AddOperations(readDevicesOps)
                    .AddOperation(((IValveControl)StateMachine.ControlBoardMain).SetValvesOp(StateMachine.DefaultValvesOpen, StateMachine.DefaultValvesClose))
                .EnterState();
                do
                {
                    resultEvents = StateMachine.WaitRunDevsRunOps();

                    if (resultEvents.Contains(Event.Error))
                    {
                        resultEvent = Event.Error;
                        goto end;
                    }
                    // This stop check uses the overload without the test argument.
                    if (TestAndLogUiCmdStop(resultEvents))
                    {
                        resultEvent = Event.UiCmdStop;
                        goto end;
                    }
                } while (!resultEvents.Contains(Event.ValvesSet));
            }
            #endregion

            Bridge.OnActivity(this, Strings.Wait_please);

            #region wait for measurement stop motor
            // Waits TimeStop2Mass after the test before the level is read, while devices are still
            // read and logged.
            State.Create(string.Format("{0}({1}) : Waiting before the water level measurement", test.Method, test.Name))
                .AddOperation(checkUiOp)
                .AddOperations(readDevicesOps)
                .AddOperation(new TimerOp(test.TimeStop2Mass))
                .AddOperation(processDataLoggingOp)
                .EnterState();
            do
            {
                resultEvents = StateMachine.WaitRunDevsRunOps();
                if (resultEvents.Contains(Event.Error))
                {
                    resultEvent = Event.Error;
                    goto end;
                }
                if (TestAndLogUiCmdStop(test, resultEvents))
                {
                    resultEvent = Event.UiCmdStop;
                    goto end;
                }
            } while (!resultEvents.Contains(Event.TimerExpired));
            #endregion

            #region read volume
            // A separate log header marks the rows written during the level reading.
            LogProcessDataHeader(processDataLogger, "Water level measurement");
            // The level is either entered manually or read as a stable volume, with
            // test.MassSpread as the stability spread. Either way the result lands in volume.
            State.Create(string.Format("{0}({1}) : Water level measurement", test.Method, test.Name))
                .AddOperation(checkUiOp)
                .AddOperations(readDevicesOps)
                .AddOperation(manualLevelMeasurement ? dataAcqDevice.ManualReadVolumeOp(ref volume) : dataAcqDevice.ReadStableVolumeOp(ref volume, test.MassSpread))
                .AddOperation(processDataLoggingOp)
                .EnterState();
            // Repeats until the read operation reports VolumeDone.
            do
            {
                resultEvents = StateMachine.WaitRunDevsRunOps();

                if (resultEvents.Contains(Event.Error))
                {
                    resultEvent = Event.Error;
                    goto end;
                }
                if (TestAndLogUiCmdStop(test, resultEvents))
                {
                    resultEvent = Event.UiCmdStop;
                    goto end;
                }
            } while (!resultEvents.Contains(Event.VolumeDone));
            // The collected volume in litres is logged at warning level for every run.
            log.WarnFormat("Volumes = {0}l", volume.Val);
            #endregion
            //------------------------------------------------------------------

            ProcessData.TestEndTime = DateTime.Now;
            Bridge.OnActivity(this, Strings.Test_completed);

            #region UI release
            // If the begin form closes with Stop, no results are evaluated and the sequence
            // returns UiCmdStop.
            if (UIFlowControl.Stop != WaitBeginFormClosed())
            {
                #region Test result
                // The result may be missing for this name and part. In that case only the progress
                // notice and the CSV line below are produced.
                var rslt = ProcessData.BatchRslts.GetTestRslt(testName, test.Part);
                // Set only by GetErrorFlags below, and turned into ErrorFlagsStop after
                // evaluation.
                var setErrorStop = false;
                if (rslt != null)
                {
                    // Counter states are copied from the local settings into the result before the
                    // measured values are filled in.
                    Results.Utils.GetCounterStates(rslt, Program.LocalSettings.Counters);

                    //pressures and temperatures
                    UpdateTempPressDensAmb(rslt);

                    #region master meter registers
                    // The method class is looked up from the registered components by the test
                    // method name.
                    rslt.MethodClass = MelsaviaComponents.FindComponent(test.Method).ClassName;
                    rslt.StartTime = ProcessData.TestStartTime;
                    rslt.EndTime = ProcessData.TestEndTime;
                    rslt.FlowSetTime = flowSetTime;
                    rslt.TestTime = controlBoard.TestTime;
                    rslt.PulsesMaster = Convert.ToDouble(controlBoard.RefPulses);

                    // The mass fields stay zero because this method measures a volume directly
                    // instead of weighing.
                    rslt.MassStartRaw = 0;
                    rslt.MassEndRaw = 0;
                    rslt.TimeBtwnMassMsrmnts = 0;
                    rslt.ConstMasterRaw = ProcessData.outPath.FlowMeter.LtrPerPulse;
                    // Master volume = litres per pulse × pulses counted by the board. For example
                    // 0.1 × 1000 = 100 L.
                    rslt.VolumeMaster = rslt.ConstMasterRaw * rslt.PulsesMaster;

                    //test temperature correction of the master flow meter
                    var q = 3.6 * rslt.VolumeMaster / rslt.TestTime;
                    rslt.MassStart = 0;
                    rslt.MassEnd = 0;
                    rslt.MassOfEvapWater = 0;
                    // q is 3.6 × VolumeMaster / TestTime, which turns litres per second into m³/h:
                    // 100 L in 360 s gives q = 1.0. The corrected constant is derived from q and
                    // the mean downstream temperature.
                    rslt.ConstMasterCorr = ProcessData.outPath.FlowMeter.LtrPerPulseCorrected(q, rslt.TempDownMean);

                    //volume & error
                    rslt.VolumeCTV = volume.Val;
                    // The tank volume is scaled by (TestTime + correction) / TestTime to account
                    // for diverter switching. With TestTime 360, correction 0.36 and 100 L, this
                    // gives 100.1 L. The epsilon guard keeps TestTime from being a zero divisor.
                    if ((ProcessData.outPath.Diverter != null) && (rslt.TestTime > float.Epsilon))
                    {
                        rslt.TestTimeCorrection = ProcessData.outPath.Diverter.TestTimeCorrection(q);
                        rslt.VolumeCTV *= (rslt.TestTime + rslt.TestTimeCorrection);
                        rslt.VolumeCTV /= rslt.TestTime;
                    }
                    // The flow uses the same 3.6 factor, now with the collected (tank) volume.
                    rslt.Flow = 3.6 * rslt.VolumeCTV / rslt.TestTime;

                    // Master error from the master volume against the tank volume as the
                    // reference.
                    rslt.ErrorMaster = Formulas.ErrorFromVolumes(rslt.VolumeMaster, rslt.VolumeCTV);
                    // The effective master constant rescales the raw constant by tank volume /
                    // master volume: 0.1 × 100.1 / 100 = 0.1001. Without master pulses the
                    // temperature-corrected constant is used instead.
                    rslt.ConstMaster = rslt.VolumeMaster != 0
                                           ? (rslt.ConstMasterRaw * rslt.VolumeCTV / rslt.VolumeMaster)
                                           : rslt.ConstMasterCorr;

                    //flows
                    rslt.FlowMean = Convert.ToSingle(rslt.ConstMaster * ProcessData.RefFlowStat.Average / rslt.ConstMasterRaw);
                    // FlowMean above and these values rescale the RefFlowStat values by
                    // ConstMaster / ConstMasterRaw, so a ratio of 1.001 turns a recorded 1.0 into
                    // 1.001.
                    rslt.FlowStart = Convert.ToSingle(rslt.ConstMaster * ProcessData.RefFlowStat.First / rslt.ConstMasterRaw);
                    rslt.FlowEnd = Convert.ToSingle(rslt.ConstMaster * ProcessData.RefFlowStat.Last / rslt.ConstMasterRaw);
                    rslt.FlowMin = Convert.ToSingle(rslt.ConstMaster * ProcessData.RefFlowStat.Min / rslt.ConstMasterRaw);
                    rslt.FlowMax = Convert.ToSingle(rslt.ConstMaster * ProcessData.RefFlowStat.Max / rslt.ConstMasterRaw);

                    //diverter
                    rslt.DiverterStart = ProcessData.outPath.Diverter.SwitchTimeStart.Val;
                    // Only the total start and end switch times come from the diverter. The
                    // 10/50/90 fields, StartX and EndX, are set to zero.
                    rslt.DivStart10 = 0;
                    rslt.DivStart50 = 0;
                    rslt.DivStart90 = 0;
                    rslt.DiverterEnd = ProcessData.outPath.Diverter.SwitchTimeEnd.Val;
                    rslt.DivEnd90 = 0;
                    rslt.DivEnd50 = 0;
                    rslt.DivEnd10 = 0;
                    // The switch times are logged in milliseconds (seconds × 1000, no decimals)
                    // next to the zeroed partial times.
                    log.DebugFormat("Diverter switch time [s]: Start: {0}ms ({1} {2} {3}) End: {4}ms ({5} {6} {7})", (rslt.DiverterStart * 1000.0).ToString("F0"), rslt.DivStart10, rslt.DivStart50, rslt.DivStart90, (rslt.DiverterEnd * 1000.0).ToString("F0"), rslt.DivEnd90, rslt.DivEnd50, rslt.DivEnd10);

                    //mstr total error flags
                    long errorFlags = 0;
                    // Without an error-flag component ErrorFlags is 0 and errorFlags stays 0.
                    // Otherwise GetErrorFlags also returns info flags and may set setErrorStop.
                    rslt.ErrorFlags = (ProcessData.ErrorFlagsComp != null)
                                          ? ProcessData.ErrorFlagsComp.GetErrorFlags(rslt, true, false,
                                                                                     rslt.DiverterStart, rslt.DiverterEnd,
                                                                                     out errorFlags, out setErrorStop)
                                          : 0;
                    // The info flags come from the out value, not from the returned error flags.
                    rslt.InfoFlags = errorFlags;

                    #endregion

                    #region water meters' registers
                    // Compound parameters mean every position has a large and a small meter, plus
                    // a combined result.
                    if (compoundTestParams != null)
                    {
                        // compound test
                        for (var wmIdx = 0; wmIdx < ProcessData.BatchRslts.WMPositionsCount; wmIdx++)
                        {
                            // Positions whose part number doesn't fit this test are skipped
                            // without results.
                            if (!test.IsPartCompatible(Utils.PartNr(wmIdx + 1, ProcessData.BatchRslts.Batch.Compound))) continue;                            //not tested part
                            // The large and small meter results are fetched once here and reused
                            // by the meter loop and the combined evaluation below.
                            var wMtrRslt = ProcessData.BatchRslts.GetMeterTestRslt(testName, wmIdx, CompoundMeterId.Large);
                            var sMtrRslt = ProcessData.BatchRslts.GetMeterTestRslt(testName, wmIdx, CompoundMeterId.Small);

                            for (var meterId = 0; meterId <= 1; meterId++)
                            {
                                // There are two readers per position: index 2×wmIdx is the large
                                // meter and 2×wmIdx+1 the small one. Position index 2 uses readers
                                // 4 and 5.
                                var regReader = ProcessData.sensPath.RegisterReaders[2 * wmIdx + meterId];
                                var mRslt = meterId == 0 ? wMtrRslt : sMtrRslt;
                                // A missing result or reader skips that meter only. The combined
                                // step below then needs both results to exist.
                                if (mRslt == null || regReader == null) continue;

                                //pulses & volume
                                mRslt.RegReaderType = (int)regReader.RegisterReaderType;
                                mRslt.PulsesPerLiter = regReader.PulsesPerLtr;
                                // With SupressTrills the large meter's pulses count as zero, so
                                // its volume and its share of the combined volume are zero.
                                mRslt.PulsesMeter = meterId == 0 && compoundTestParams.SupressTrills
                                                        ? 0
                                                        : Convert.ToDouble(regReader.WMPulses);
                                // The reference pulses counted by this reader's channel, used
                                // below to scale the meter volume.
                                mRslt.PulsesMaster = Convert.ToDouble(regReader.WMRefPulses);
                                // The test time counted by the board for this reader's position.
                                mRslt.TestTime = controlBoard.TestTimeWM(regReader.Position);
                                mRslt.VolumeStart = 0;
                                mRslt.VolumeEnd = 0;
                                mRslt.VolumeRef = rslt.VolumeCTV;
                                mRslt.VolumeMeter = mRslt.PulsesMeter * regReader.LtrsPerPulse;
                                // Scales the meter volume from its own reference-pulse window to
                                // the whole test. For example 50 L over 900 reference pulses with
                                // 1000 master pulses gives 55.6 L. Zero reference pulses leave the
                                // volume unscaled.
                                if (mRslt.PulsesMaster != 0) mRslt.VolumeMeter *= rslt.PulsesMaster / mRslt.PulsesMaster;
                                // Each part meter is compared with the full tank volume.
                                mRslt.Error = Formulas.ErrorFromVolumes(mRslt.VolumeMeter, rslt.VolumeCTV);
                            }

                            //combined test result
                            var cmbdMtrRslt = ProcessData.BatchRslts.GetMeterTestRslt(testName, wmIdx, CompoundMeterId.Combined);
                            // The combined result needs all three results. Otherwise the position
                            // gets no pass/fail and no TestDone flags.
                            if (cmbdMtrRslt == null || wMtrRslt == null || sMtrRslt == null) continue;

                            cmbdMtrRslt.VolumeRef = rslt.VolumeCTV;
                            // The combined volume is the sum of the large and small meter volumes.
                            cmbdMtrRslt.VolumeMeter = wMtrRslt.VolumeMeter + sMtrRslt.VolumeMeter;
                            cmbdMtrRslt.PulsesMaster = rslt.PulsesMaster;
                            cmbdMtrRslt.TestTime = rslt.TestTime;
                            // The combined error compares the summed volume with the tank volume.
                            cmbdMtrRslt.Error = Formulas.ErrorFromVolumes(cmbdMtrRslt.VolumeMeter, cmbdMtrRslt.VolumeRef);
                            // The pass band is narrowed by Uncertainty on both sides. Limits of
                            // -2..3 with 0.2 give -1.8..2.8. A non-zero master ErrorFlags fails
                            // every meter.
                            cmbdMtrRslt.Passed = cmbdMtrRslt.Error >= test.GetErrLimLo(rslt.VolumeCTV, rslt.TestTime) + test.Uncertainty
                                                 && cmbdMtrRslt.Error <= test.GetErrLimHi(rslt.VolumeCTV, rslt.TestTime) - test.Uncertainty
                                /* provided master meter had no error */ && rslt.ErrorFlags == 0;

                            //set test status flags
                            wMtrRslt.Passed = sMtrRslt.Passed = cmbdMtrRslt.Passed;
                            // The combined verdict is given to both part meters, and all three
                            // results plus the test result are marked done.
                            wMtrRslt.TestDone = sMtrRslt.TestDone = cmbdMtrRslt.TestDone = true;
                            rslt.TestDone = true;
                        }
                    }
                    else
                    {
                        // single test
                        for (var wmIdx = 0; wmIdx < ProcessData.BatchRslts.WMPositionsCount; wmIdx++)
                        {
                            // Single meters use one reader per position, with the same
                            // part-compatibility skip as the compound path.
                            if (!test.IsPartCompatible(Utils.PartNr(wmIdx + 1, ProcessData.BatchRslts.Batch.Compound))) continue;                            //skipped part
                            // A single meter has one result per position, fetched with
                            // CompoundMeterId.None.
                            var mRslt = ProcessData.BatchRslts.GetMeterTestRslt(testName, wmIdx, CompoundMeterId.None);
                            // Reader and position share the same index here, unlike the 2×wmIdx
                            // layout of the compound path.
                            var regReader = ProcessData.sensPath.RegisterReaders[wmIdx];
                            // At most the matching casts are non-null. The datastream branch is
                            // checked first, then the live camera, then plain pulse readers.
                            var regRdrDtSt = regReader as IRegReaderDatastream;
                            var regRdrIpHd = regReader as IperlHead;
                            var regRdrLive = regReader as IRegReaderLiveCamera;
                            #region Timestamps depending on sensor type
                            // A missing result or reader leaves that position without a result and
                            // without TestDone.
                            if (mRslt != null && regReader != null)
                            {
                                mRslt.RegReaderType = (int)regReader.RegisterReaderType;
                                mRslt.PulsesPerLiter = regReader.PulsesPerLtr;
                                mRslt.PulsesMeter = Convert.ToDouble(regReader.WMPulses);

                                if (regRdrDtSt != null)
                                {
                                    // With NoSamples the end timestamp is start plus the master
                                    // test time, so the sensor window is taken to cover the whole
                                    // test.
                                    mRslt.TimestampStart = regRdrDtSt.TimestampSecStart;
                                    mRslt.TimestampEnd = regRdrDtSt.NoSamples ? regRdrDtSt.TimestampSecStart + rslt.TestTime : regRdrDtSt.TimestampSecEnd;
                                    // The sensor's own window length becomes its test time and
                                    // sets the scaling of the reference values below.
                                    mRslt.TestTime = mRslt.TimestampEnd - mRslt.TimestampStart;
                                    mRslt.VolumeStart = regRdrDtSt.VolumeLtrStart;
                                    mRslt.VolumeEnd = regRdrDtSt.VolumeLtrEnd;
                                    // The absolute difference keeps the volume positive even if
                                    // the register reading falls.
                                    mRslt.VolumeMeter = Math.Abs(regRdrDtSt.VolumeLtrEnd - regRdrDtSt.VolumeLtrStart);
                                    // The reference volume is scaled to the sensor's window. A 300
                                    // s window in a 360 s test with 100 L gives 83.3 L.
                                    mRslt.VolumeRef = rslt.VolumeCTV * mRslt.TestTime / rslt.TestTime; //COrrection made for sensors that do not measure the whole test
                                    // Master pulses get the same window scaling as the reference
                                    // volume.
                                    mRslt.PulsesMaster = rslt.PulsesMaster * mRslt.TestTime / rslt.TestTime;


                                    // Set perl specific timestamps if relevant
                                    if (regRdrIpHd != null)
                                    {
                                        // Update pressures in mRslt.WaterMeter if ResultCode affects to pressures
                                        if (regRdrIpHd.ResultCode != 0 && (mRslt.WaterMeter.ResultCode & (Results.WaterMeterResultCodes.StaticPressure | Results.WaterMeterResultCodes.FlowRate)) == 0)
                                            mRslt.WaterMeter.ResultCode |= regRdrIpHd.ResultCode;

                                        // The previous result moves to LastTestResult2 before this
                                        // one is stored, so the head holds the last two results.
                                        regRdrIpHd.LastTestResult2 = regRdrIpHd.LastTestResult;
                                        regRdrIpHd.LastTestResult = mRslt;

                                    }
                                }
                                else if (regRdrLive != null)
                                {
                                    // Live-camera readers supply their own timestamps and register
                                    // volumes.
                                    mRslt.TimestampStart = regRdrLive.TimestampStart;
                                    mRslt.TimestampEnd = regRdrLive.TimestampEnd;
                                    mRslt.VolumeStart = regRdrLive.VolumeStart;
                                    mRslt.VolumeEnd = regRdrLive.VolumeEnd;
                                    mRslt.VolumeMeter = regRdrLive.VolumeEnd - regRdrLive.VolumeStart;
                                    // A camera that saw no volume change is compared over the
                                    // whole test instead of a zero-length window.
                                    if (mRslt.VolumeMeter != 0)
                                    {
                                        mRslt.TestTime = regRdrLive.TimestampEnd - regRdrLive.TimestampStart;
                                        mRslt.VolumeRef = rslt.VolumeCTV * mRslt.TestTime / rslt.TestTime; //COrrection made for sensors that do not measure the whole test
                                        mRslt.PulsesMaster = rslt.PulsesMaster * mRslt.TestTime / rslt.TestTime;

                                    }
                                    else
                                    {
                                        // Whole-test values, used when the camera reported no
                                        // volume change.
                                        mRslt.TestTime = rslt.TestTime;
                                        mRslt.VolumeRef = rslt.VolumeCTV;
                                        mRslt.PulsesMaster = rslt.PulsesMaster;
                                    }
                                }
                                else
                                {
                                    // Plain pulse readers use the reference pulses of their own
                                    // channel and a volume from pulses × litres per pulse.
                                    mRslt.PulsesMaster = Convert.ToDouble(regReader.WMRefPulses);
                                    mRslt.VolumeStart = 0;
                                    mRslt.VolumeEnd = 0;
                                    mRslt.VolumeMeter = mRslt.PulsesMeter * regReader.LtrsPerPulse;
                                    // With at least one meter pulse the reference is the channel's
                                    // master pulses × the effective master constant. Otherwise the
                                    // whole tank volume and test time are used.
                                    if (regReader.WMPulses >= 1)
                                    {
                                        mRslt.TestTime = controlBoard.TestTimeWM(regReader.Position);
                                        // For example 900 channel pulses × 0.1001 L give a
                                        // reference of 90.09 L.
                                        mRslt.VolumeRef = mRslt.PulsesMaster * rslt.ConstMaster; //COrrection made for sensors that do not measure the whole test
                                    }
                                    else
                                    {
                                        mRslt.TestTime = rslt.TestTime;
                                        mRslt.VolumeRef = rslt.VolumeCTV;
                                    }

                                }
                                // The error is relative to the sensor-specific reference volume,
                                // not always to the tank volume.
                                mRslt.Error = Formulas.ErrorFromVolumes(mRslt.VolumeMeter, mRslt.VolumeRef);
                                // Same narrowed pass band and master-error condition as in the
                                // compound path. The limits come from the whole test's volume and
                                // time, not from the sensor window.
                                mRslt.Passed = mRslt.Error >= test.GetErrLimLo(rslt.VolumeCTV, rslt.TestTime) + test.Uncertainty
                                                     && mRslt.Error <= test.GetErrLimHi(rslt.VolumeCTV, rslt.TestTime) - test.Uncertainty
                                /* provided master meter had no error */ && rslt.ErrorFlags == 0;

                                // TestDone is set on both the meter result and the test result
                                // only for positions that were evaluated.
                                mRslt.TestDone = true;
                                rslt.TestDone = true;
                            }
                            #endregion
                        }
                    }
                    #endregion

                    #region Components
                    // Records the bench and device names used for this result. Missing bench info
                    // falls back to id 1 and "testbench", and missing devices to empty names.
                    rslt.Components = Results.Entities.Components.UpdateList(
                        ProcessData.BatchRslts.ComponentsList,
                        new Results.Entities.Components(
                            ProcessData.BenchInfo != null ? ProcessData.BenchInfo.TestBenchId : 1,
                            ProcessData.BenchInfo != null ? ProcessData.BenchInfo.TestBenchName : "testbench",
                            ProcessData.inPath.Pump != null ? ProcessData.inPath.Pump.Name : string.Empty,
                            ProcessData.outPath.FlowMeter != null ? ProcessData.outPath.FlowMeter.Name : string.Empty,
                            ProcessData.outPath.Scale != null ? ProcessData.outPath.Scale.Name : string.Empty,
                            ProcessData.outPath.RegValve != null ? ProcessData.outPath.RegValve.Name : string.Empty,
                            ProcessData.outPath.Diverter != null ? ProcessData.outPath.Diverter.Name : string.Empty
                            ));
                    #endregion

                    #region Components' error flag evaluation
                    // Meter-level flags are evaluated over each meter's accumulated test results,
                    // only when the component, the batch and its meter list all exist.
                    if (ProcessData.ErrorFlagsComp != null
                        && ProcessData.BatchRslts.Batch != null
                        && ProcessData.BatchRslts.Batch.WaterMeters != null)
                    {
                        for (var wmIdx = 0; wmIdx < ProcessData.BatchRslts.WMPositionsCount; wmIdx++)
                        {
                            // Empty or disabled positions keep their flags unchanged.
                            if (ProcessData.BatchRslts.Batch.WaterMeters[wmIdx] == null || ProcessData.BatchRslts.Batch.WaterMeters[wmIdx].Disabled) continue;
                            long wmIRetError;
                            // The return value becomes ErrorFlags and the out value InfoFlags.
                            ProcessData.BatchRslts.Batch.WaterMeters[wmIdx].ErrorFlags = ProcessData.ErrorFlagsComp.GetWMtrErrorFlags(ProcessData.BatchRslts.Batch.WaterMeters[wmIdx].MeterTestRslts, out wmIRetError);
                            ProcessData.BatchRslts.Batch.WaterMeters[wmIdx].InfoFlags = wmIRetError;
                        }
                    }
                    #endregion

                    // Sent only when a result existed.
                    Bridge.OnTestCompleted(this, new TestCompletedEventArgs(testName, rslt));
                }

                // Completion progress and the CSV line are produced even without a result.
                Bridge.OnTestProgress(this, new TestProgressEventArgs(test, repetitionNr, Progress.TestCompleted));
                allResults.Info(TestResult2CsvLine(testName, test.Part));

                // A requested error stop overrides Done and later stops the board at end.
                if (setErrorStop) resultEvent = Event.ErrorFlagsStop;
                #endregion
            }
            else
                resultEvent = Event.UiCmdStop;
            #endregion

        // Every path meets here. Statistics are stopped again, and the board is stopped on the
        // last repetition or on any failure event. A Done result in a middle repetition leaves the
        // board running for the next one.
        end:
            #region Always execute the last repetition when test sequence terminates
            ProcessData.StopRecordingStatistics();
            if (isLastRepetition ||
                resultEvent == Event.UiCmdStop ||
                resultEvent == Event.OpArgumentError ||
                resultEvent == Event.RecoverableError ||
                resultEvent == Event.ErrorFlagsStop ||
                resultEvent == Event.Error ||
                resultEvent == Event.ConfigurationError)
                controlBoard.StopAll(false);
            #endregion

            // The single result event is wrapped in a list to match the sequence interface.
            return new List<Event> { resultEvent };
        }
        #endregion

        #region Test method simulation sequence
        /// <summary>
        /// Simulates the test for the Virtual debug mode. Only the volume reading is run, and the
        /// results come from the simulation helpers, with master errors chosen from the test name
        /// so that pass and fail cases can be exercised.
        /// </summary>
        public IList<Event> Simulate(
            Config.Entities.Test test,
            int repetitionNr,
            bool isLastRepetition,
            TestMethods.FlyingStartTankCollection.Single.TestParams singleTestParams,
            TestMethods.FlyingStartTankCollection.Compound.TestParams compoundTestParams)
        {
            #region Proceed only when data acquisition device is in place
            // The same volume-meter check as in Execute, since Simulate also reads the tank
            // volume.
            if (ProcessData.outPath.Scale == null || !(ProcessData.outPath.Scale is IVolumeMeter))
            {
                Bridge.OnError(this, Strings.Missing_a_tank_with_volume_measurement);
                return new List<Event> { Event.ConfigurationError };
            }
            var dataAcqDevice = ProcessData.outPath.Scale as IVolumeMeter;
            // The same parameter choice as in Execute. The compound parameter object also decides
            // which simulation helper runs.
            var manualLevelMeasurement = singleTestParams != null
                                             ? singleTestParams.ManualLevelMsrmnt
                                             : compoundTestParams.ManualLevelMsrmnt;
            #endregion

            //------------------------------------------------------------------

            Bridge.OnTestProgress(this, new TestProgressEventArgs(test, repetitionNr, Progress.OperationInProgress1));
            // Started empty so the variable is assigned before the loop.
            IList<Event> resultEvents = new List<Event>();
            // Done unless the volume loop reports Error or a UI stop.
            var resultEvent = Event.Done;
            var volume = new DoubleBox();

            #region measurement
            // Only the UI check and the volume reading run. No device-read or logging operations
            // are added.
            State.Create(string.Format("{0}({1}) : Water level measurement", test.Method, test.Name))
                .AddOperation(checkUiOp)
                .AddOperation(manualLevelMeasurement ? dataAcqDevice.ManualReadVolumeOp(ref volume) : dataAcqDevice.ReadStableVolumeOp(ref volume, test.MassSpread))
                .EnterState();
            do
            {
                resultEvents = StateMachine.WaitRunDevsRunOps(false);

                // Error and UI-stop checks match the Execute volume loop and jump straight to the
                // return.
                if (resultEvents.Contains(Event.Error))
                {
                    resultEvent = Event.Error;
                    goto end;
                }
                if (TestAndLogUiCmdStop(test, resultEvents))
                {
                    resultEvent = Event.UiCmdStop;
                    goto end;
                }
            } while (!resultEvents.Contains(Event.VolumeDone));
            // The simulated volume is logged just like the live one.
            log.WarnFormat("Volumes = {0}l", volume.Val);
            #endregion

            // For compound tests the fabricated values depend only on whether the lower-cased name
            // contains "nok".
            if (compoundTestParams != null)
                //fake results of both master and water meters of a compound with small meter error 5<5.1
                if (test.Name.ToLower().Contains("nok"))
                    MakeSimulatedCompound(test, 1, 0, 4.7f, 0.9f);
                else
                    MakeSimulatedCompound(test, 1, 0, 0.7f, 1.0f);
            else
            {
                // Default master error for names with no q marker.
                var masterMtrErr = -1.0f;

                //fake results of both master and water meters
                if (test.Name.ToLower().Contains("q3"))        // q3 1m3/h
                    masterMtrErr = -0.5f;                // limits are -2% to +3% @ 1m3/h
                else if (test.Name.ToLower().Contains("q2"))   // q2 0.1m3/h
                    masterMtrErr = 0.5f;                     // limits are -2% to +3% @ 0.1m3/h
                else if (test.Name.ToLower().Contains("q1"))   // q1 0.01m3/h
                    masterMtrErr = -5.1f;                // limits are -5% to +5% @ 0.01m3/h

                // Each repetition adds 0.1 to the master error: a q3 test in repetition 2 gets
                // -0.5 + 0.2 = -0.3.
                MakeSimulated(
                    test,
                    repetitionNr,
                    0,
                    masterMtrErr + (repetitionNr * 0.1f)
                    );
            }

            //allow for the last update of process data on UI
            Bridge.OnTestProgress(this, new TestProgressEventArgs(test, repetitionNr, Progress.TestInProgress3));
            // The result is looked up under the name for one repeat and repetition 1, with part 0,
            // whatever the actual repetition.
            Bridge.OnTestCompleted(this,
                                   new TestCompletedEventArgs(test.Name,
                                                              ProcessData.BatchRslts.GetTestRslt(
                                                                  Results.Utils.GetTestName(test.Name, 1, 1), 0)));
            // The CSV line uses the plain test name and part 0.
            allResults.Info(TestResult2CsvLine(test.Name, 0));
            Bridge.OnActivity(this, String.Format("{0} {1}", test.Name, "Simulation"));
            // A final UI-check state is entered and waited on once. Its events are not evaluated.
            State.Create(string.Format("{0}({1}) : Simulation", test.Method, test.Name)).AddOperation(checkUiOp).
                EnterState();
            resultEvents = StateMachine.WaitRunDevsRunOps(false);
        // Both the normal and the aborted paths return the single result event from here.
        end:
            return new List<Event> { resultEvent };
        }
        #endregion
    }
}
