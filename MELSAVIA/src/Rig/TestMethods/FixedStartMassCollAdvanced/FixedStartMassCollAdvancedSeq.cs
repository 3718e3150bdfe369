/*
 * Runs one repetition of a gravimetric meter test with a fixed start. Flow is started and stopped
 * through a start valve, and the reference volume is taken from the scale's mass difference.
 * CheckDeviceCaps vets the board, scale, flow meter and regulation valve before a test is offered.
 * Execute then steps the bench through a fixed order of states: read process data, drain if
 * needed, close the drain, read the start mass, capture the meters' start states, start the pump,
 * run the board's start/stop test up to a pulse limit, close the valve, read the end mass, capture
 * the end states and compute results. Every state is built with State.Create and polled through
 * StateMachine.WaitRunDevsRunOps. Readings, statistics and batch results are shared through
 * Sequences.ProcessData, and each early return after setup funnels through the exit label, which
 * returns a single event.
 */
using System;
using System.Collections.Generic;

using Config.Entities;

using Common;
using Results.Entities;
using Dirichlet.Numerics;
using Results;
using MELSAVIA.Resources;
using MELSAVIA.Rig.RegisterReaders.StandingStartStop;
using MELSAVIA.Rig.TestMethods.FixedStartMassCollAdvanced.HeatMeters;
using MELSAVIA.UiBridge;

namespace MELSAVIA.Rig.TestMethods.FixedStartMassCollAdvanced
{ // FixedStartMassCollAdvancedSeq

    /// <summary>
    /// A sequence class deriving from SequenceBase. The class is not partial, so checkUiOp,
    /// processDataLoggingOp, processDataLogger, queryEnd1, allResults and helpers such as
    /// TestAndLogUiCmdStop, DrainTheTank and ReadRegistersTempPressAmbient are not declared here
    /// and come from the base.
    /// </summary>
    public class FixedStartMassCollAdvancedSeq : Sequences.SequenceBase
    {
        /// <summary>
        /// Logger for the measured start-valve switch times and for image-copy failures, which are
        /// logged instead of stopping the test.
        /// </summary>
        private static readonly log4net.ILog log = log4net.LogManager.GetLogger(typeof(FixedStartMassCollAdvancedSeq));

        #region public static methods
        /// <summary>
        /// Check if all capabilities needed by the test are available.
        /// </summary>
        public static bool CheckDeviceCaps(Config.Entities.Test test, OutputPath devices, out string message)
        {
            // check control board more thoroughly ...
            if (!(StateMachine.ControlBoardMain is ControlBoard.Papouch.PapouchCB) && !(StateMachine.ControlBoardMain is ControlBoard.Uni.UniCB))
            {
                // The first failing check decides the message, and each message is prefixed with
                // the test name. Only a PapouchCB or UniCB main board passes this check.
                message = String.Format("{0}: {1}", test.Name, Resources.Strings.Test_bench_does_not_suport_selected_test_method);
                return false;
            }
            // eo check control board
            if (!(devices.Scale is GenericDevices.IScale))
            {
                message = String.Format("{0}: {1}", test.Name, Resources.Strings.Missing_a_scale);
                return false;
            }
            // The test volume is compared with the usable part of the scale, Capacity ×
            // TankFullFactor. A test that could not fit even into an empty tank is rejected before
            // any hardware moves.
            if (test.Volume > devices.Scale.Capacity * Constants.TankFullFactor)
            {
                message = String.Format("{0}: {1}", test.Name, Resources.Strings.Test_volume_exceeds_the_scale_capacity);
                return false;
            }
            if (devices.FlowMeter == null)
            {
                message = String.Format("{0}: {1}", test.Name, Resources.Strings.Missing_a_flow_meter);
                return false;
            }
            if (devices.RegValve == null)
            {
                message = String.Format("{0}: {1}", test.Name, Resources.Strings.Missing_a_regulation_valve);
                return false;
            }
            // On success the out message is empty rather than null, so callers can format it
            // without a null check.
            message = String.Empty;
            return true;
        }
        #endregion public static methods
        #region public methods
        /// <summary>
        /// Does the test under StateMachine.Procedure using StateMachine.Rig.
        /// </summary>
        /// <returns>Exactly one event at the end of the sequence.</returns>
        public IList<Event> Execute(Config.Entities.Test test, int repetitionNr, bool isLastRepetition, bool showDataEntryBeforeTest, bool compound, HeatMeters.TestParams heatMetersTestParams, DebugMode debugLevel)
        {
            // The scale is taken from the board's device set. CheckDeviceCaps only checked the
            // OutputPath handed to it, so both sets must point at the same scale.
            ControlBoard.IControlBoard controlBoard = StateMachine.ControlBoardMain;
            GenericDevices.IScale scale = controlBoard.Devices.Scale as GenericDevices.IScale;

            // check flow meter range vs curr temp
            if (Sequences.ProcessData.outPath.FlowMeter is GenericDevices.IFlowMeterSingle && (Sequences.ProcessData.outPath.FlowMeter as GenericDevices.IFlowMeterSingle).GetRange(test.TempLimLo, test.TempLimHi) == -1)
            {
                Bridge.OnError(this, MELSAVIA.Resources.Strings.Flow_meter_temperature_range_does_not_fit_this_test_conditions);
                return new List<Event>() { Event.ConfigurationError }; ;
            }
            // A simulated flow meter gets its measured-value limits set to the test's flow range
            // in m³/h, so simulated readings land inside the test point. The exit block puts them
            // back to 0..NominalFlow.
            if (Sequences.ProcessData.outPath.FlowMeter is MELSAVIA.Rig.Dummy.FlowMeter.FlowMeter)
            {
                Rig.Dummy.FlowMeter.FlowMeter dummyFlowMeter = Sequences.ProcessData.outPath.FlowMeter as Rig.Dummy.FlowMeter.FlowMeter;
                dummyFlowMeter.MsrdValLimLo = test.QfromM3ph();
                dummyFlowMeter.MsrdValLimHi = test.QtoM3ph();
            }
            IList<Event> events;
            // StateMachine.Time stamps taken right after the start and end mass readings. Their
            // difference drives the evaporation correction and TimeBtwnMassMsrmnts.
            int massTimeStart = 0;
            int massTimeEnd = 0;

            // Both operations are created afresh on each Execute. The logging op is told whether
            // heat meters are tested, which matches the heat-meter header variant chosen before
            // each logged phase.
            checkUiOp = new MELSAVIA.Rig.Operations.CheckUIOp(true);
            processDataLoggingOp = new Operations.ProcessDataLoggingOp(processDataLogger, this, heatMetersTestParams != null);
            // poszukiwanie wplywu sekwencji filtrow na szumy
            if (controlBoard is ControlBoard.Uni.UniCB)
            {
                int[] filter = new int[8];
                if (Sequences.ProcessData.sensPath != null && Sequences.ProcessData.sensPath.RegisterReaders != null)
                {
                    foreach (GenericDevices.IRegReader regReader in Sequences.ProcessData.sensPath.RegisterReaders)
                    {
                        GenericDevices.IRegReaderPulses regReaderPulses = regReader as GenericDevices.IRegReaderPulses;
                        if (regReaderPulses != null && regReaderPulses.Position >= 1 && regReaderPulses.Position <= 8)
                            filter[regReaderPulses.Position - 1] = regReaderPulses.Filter;
                    }
                }
                (controlBoard as ControlBoard.Uni.UniCB).SetFiltersPidShortPulses(filter, Sequences.ProcessData.outPath.PidCoef, test.ShortPulses);
            }
            // eoi

            List<IOperation> readMtrOps = new List<IOperation>();
            if (Sequences.ProcessData.benchPath.TempMtrUp != null) { readMtrOps.Add(Sequences.ProcessData.benchPath.TempMtrUp.ReadTempOp(ref Sequences.ProcessData.TempUp)); }
            if (Sequences.ProcessData.benchPath.TempMtrDown != null) { readMtrOps.Add(Sequences.ProcessData.benchPath.TempMtrDown.ReadTempOp(ref Sequences.ProcessData.TempDown)); }
            if (Sequences.ProcessData.outPath.TempMtrDiv != null) { readMtrOps.Add(Sequences.ProcessData.outPath.TempMtrDiv.ReadTempOp(ref Sequences.ProcessData.TempDiv)); }
            if (Sequences.ProcessData.benchPath.PressMtrUp != null) { readMtrOps.Add(Sequences.ProcessData.benchPath.PressMtrUp.ReadPressureOp(ref Sequences.ProcessData.PressUp)); }
            if (Sequences.ProcessData.benchPath.PressMtrDown != null) { readMtrOps.Add(Sequences.ProcessData.benchPath.PressMtrDown.ReadPressureOp(ref Sequences.ProcessData.PressDown)); }
            if (Sequences.ProcessData.benchPath.PressMtrDelta != null) { readMtrOps.Add(Sequences.ProcessData.benchPath.PressMtrDelta.ReadPressureOp(ref Sequences.ProcessData.PressDelta)); }
            if (Sequences.ProcessData.benchPath.ElectricMtrUp != null) { readMtrOps.Add(Sequences.ProcessData.benchPath.ElectricMtrUp.ReadAdjustableOp(ref Sequences.ProcessData.ElectricUp)); }
            if (Sequences.ProcessData.benchPath.ElectricMtrDown != null) { readMtrOps.Add(Sequences.ProcessData.benchPath.ElectricMtrDown.ReadAdjustableOp(ref Sequences.ProcessData.ElectricDown)); }
            if (Sequences.ProcessData.benchPath.ElectricMtrDelta != null) { readMtrOps.Add(Sequences.ProcessData.benchPath.ElectricMtrDelta.ReadAdjustableOp(ref Sequences.ProcessData.ElectricDelta)); }
            if (Sequences.ProcessData.heatMetersPath != null) { readMtrOps.Add(Sequences.ProcessData.heatMetersPath.TMeterRefWarm1.ReadTempOp(ref Sequences.ProcessData.TempRefHi1)); }
            if (Sequences.ProcessData.heatMetersPath != null) { readMtrOps.Add(Sequences.ProcessData.heatMetersPath.TMeterRefWarm2.ReadTempOp(ref Sequences.ProcessData.TempRefHi2)); }
            if (Sequences.ProcessData.heatMetersPath != null) { readMtrOps.Add(Sequences.ProcessData.heatMetersPath.TMeterRefCold1.ReadTempOp(ref Sequences.ProcessData.TempRefLo1)); }
            if (Sequences.ProcessData.heatMetersPath != null) { readMtrOps.Add(Sequences.ProcessData.heatMetersPath.TMeterRefCold2.ReadTempOp(ref Sequences.ProcessData.TempRefLo2)); }

            // Done is the result unless a later branch overwrites it. Every failure branch sets
            // result before jumping to exit, so exit can decide on the StopAll from it.
            Event result = Event.Done;
            // Diverter times are stored in seconds and default to 1 ms. They are replaced by the
            // board's measured ValveOpenCloseTime, given in milliseconds, once the start valve has
            // opened and again after regulation stops.
            float diverterStart = 0.001f; // [s]
            float diverterEnd = 0.001f;   // [s]
            // evaluate pulses limit for ref meter
            int limit = Convert.ToInt32(test.Volume / Sequences.ProcessData.outPath.FlowMeter.LtrPerPulse);

            // The first state only checks the UI and reads the meters. Waiting until no Busy event
            // remains makes sure the process-data fields hold real readings before the test is
            // announced.
            State.Create(String.Format("{0}({1}) : Measuring process data", test.Method, test.Name))
                .AddOperation(checkUiOp)
                .AddOperations(readMtrOps)
                .EnterState();

            #region wait
            // This is the polling pattern used for every state. Each WaitRunDevsRunOps call
            // returns the events of one pass. Error is tested before a UI stop, and either one
            // jumps to exit with the matching result. The loop condition names the event that
            // completes the state.
            do
            {
                events = StateMachine.WaitRunDevsRunOps(false);
                if (events.Contains(Event.Error))
                {
                    result = Event.Error;
                    goto exit;
                }
                if (TestAndLogUiCmdStop(test, events))
                {
                    result = Event.UiCmdStop;
                    goto exit;
                }
            } while (events.Contains(Event.Busy));
            #endregion wait

            // The UI receives the test together with all five paths; the heat-meter path may be
            // null.
            Bridge.OnTestSelected(this, new TestSelectedEventArgs(test, repetitionNr,
                Sequences.ProcessData.inPath, Sequences.ProcessData.benchPath, Sequences.ProcessData.outPath, Sequences.ProcessData.sensPath, Sequences.ProcessData.heatMetersPath));

            // The repetition-qualified name is the key for the TestRslt and MeterTestRslt lookups,
            // for the image names supplied by the data-entry form and for the CSV line.
            string testName = Results.Utils.GetTestName(test.Name, test.Repeats, repetitionNr);

            #region create message prompt

            // msbox stays null unless the heat-meter parameters carry a prompt. In that case the
            // begin form must first close (a stop there aborts the test), and then the message-box
            // op is added to every state up to the stop backflow valve, so the prompt remains up
            // while the bench prepares.
            IOperation msbox = null;
            if (heatMetersTestParams != null && !String.IsNullOrEmpty(heatMetersTestParams.Prompt))
            {
                if (UIFlowControl.Stop == WaitBeginFormClosed())
                {
                    result = Event.UiCmdStop;
                    goto exit;
                }
                msbox = new MELSAVIA.Rig.Operations.MessageBoxOp(heatMetersTestParams.Prompt);
            }
            #endregion create message prompt

            #region drain the tank if needed
            // The tank is drained when the test asks for it, or when the current mass plus the
            // test volume would reach the usable capacity. For example, 40 on the scale plus a 60
            // volume against a usable capacity of 95 gives 100 ≥ 95, so the tank is drained first.
            if (test.DoDraining || scale.Mass + test.Volume >= scale.Capacity * Constants.TankFullFactor)
            {
                IList<IOperation> operations = new List<IOperation>(readMtrOps);
                operations.Add(msbox);
                Event res = DrainTheTank(scale, operations);
                // Only a stop or an error aborts here. Any other event from DrainTheTank is taken
                // as a finished drain, and the sequence carries on.
                switch (res)
                {
                    case Event.UiCmdStop:
                        result = Event.UiCmdStop;
                        goto exit;
                    case Event.Error:
                        result = Event.Error;
                        goto exit;
                    // drained
                }
            }
            #endregion drain the tank if needed

            #region close the inlet
            // The second argument of SetValvesOp is the valve to close: the drain valve is closed
            // so the collected water stays on the scale. The wait runs until ValvesSet, and
            // progress is reset to zero on each pass.
            State.Create(String.Format("{0}({1}) : Make sure the drain valve is closed", test.Method, test.Name))
                .AddOperation(checkUiOp)
                .AddOperations(readMtrOps)
                .AddOperation(msbox)
                .AddOperation(controlBoard.SetValvesOp(null, scale.DrainValve))
                .EnterState();
            do
            {
                events = StateMachine.WaitRunDevsRunOps(false);
                MELSAVIA.UiBridge.Bridge.OnTestProgress(
                    this,
                    new TestProgressEventArgs(test, repetitionNr, Common.Progress.Zero));
                if (events.Contains(Event.Error))
                {
                    result = Event.Error;
                    goto exit;
                }
                if (TestAndLogUiCmdStop(test, events))
                {
                    result = Event.UiCmdStop;
                    goto exit;
                }
            } while (!events.Contains(Event.ValvesSet));
            #endregion close the inlet

            Bridge.OnActivity(this, Resources.Strings.Measuring_the_weight);

            // TimeFlow2Mass is an optional settling wait before the first mass reading. The same
            // value is also handed to ReadStableMassOp for the start mass.
            if (test.TimeFlow2Mass > 0)
            {
                #region wait before measurement
                State.Create(String.Format("{0}({1}) : Waiting before 1st mass measurement", test.Method, test.Name))
                    .AddOperation(checkUiOp)
                    .AddOperations(readMtrOps)
                    .AddOperation(new Operations.TimerOp(test.TimeFlow2Mass))
                    .EnterState();
                do
                {
                    events = StateMachine.WaitRunDevsRunOps(false);
                    if (events.Contains(Event.Error))
                    {
                        result = Event.Error;
                        goto exit;
                    }
                    if (TestAndLogUiCmdStop(test, events))
                    {
                        result = Event.UiCmdStop;
                        goto exit;
                    }
                } while (!events.Contains(Event.TimerExpired));
                #endregion wait before measurement
            }

            #region read mass
            // The test info and the "Start mass" header go to the process-data log first, so the
            // rows written by processDataLoggingOp during the mass reading fall under that header.
            LogProcessDataTestInfo(processDataLogger, test.Procedure.Name, test.Name);
            if (Sequences.ProcessData.heatMetersPath == null)
                LogProcessDataHeader(processDataLogger, "Start mass");
            else
                LogProcessDataHeaderHeatMeters(processDataLogger, "Start mass");
            // ReadStableMassOp writes the stable start mass into ProcessData.StartMass through
            // ref, using the test's mass method, repeat count and allowed spread. ScaleTimeout
            // ends the test as RecoverableError after an error message. Either ScaleDone or Next
            // ends the wait.
            State.Create(String.Format("{0}({1}) : Measuring the start mass", test.Method, test.Name))
                .AddOperation(checkUiOp)
                .AddOperations(readMtrOps)
                .AddOperation(scale.ReadStableMassOp(ref Sequences.ProcessData.StartMass, test.TimeFlow2Mass, test.MassMethod, test.MassRepeats, test.MassSpread))
                .AddOperation(processDataLoggingOp)
                .EnterState();
            do
            {
                events = StateMachine.WaitRunDevsRunOps(false);
                if (events.Contains(Event.Error))
                {
                    result = Event.Error;
                    goto exit;
                }
                if (TestAndLogUiCmdStop(test, events))
                {
                    result = Event.UiCmdStop;
                    goto exit;
                }
                if (events.Contains(Event.ScaleTimeout))
                {
                    Bridge.OnError(this, MELSAVIA.Resources.Strings.Mass_measurement_timeout);
                    result = Event.RecoverableError;
                    goto exit;
                }
            } while (!events.Contains(Event.ScaleDone) && !events.Contains(Event.Next));
            #endregion read mass
            massTimeStart = StateMachine.Time;

            #region dataentry image and data
            // dataentry image and data
            GenericDevices.IHasWMStatesForm dataEntry = MelsaviaComponents.FindComponent(StateMachine.Procedure.DataEntry) as GenericDevices.IHasWMStatesForm;
            if (dataEntry != null)
            {
                string imgStart = String.Format("{0}-start.bmp", test.Name);
                #region grab images begin
                if (dataEntry is GenericDevices.IDataEntryForCamera)
                {
                    // imgPaths is indexed by reader position, and slots of non-camera readers stay
                    // null. Each camera saves "<test name>-start.bmp" into a temp folder per batch
                    // number and 1-based position. The grab ops for all cameras run in the same
                    // state.
                    string[] imgPaths = new string[Sequences.ProcessData.sensPath.RegisterReaders.Length];
                    State op = State
                        .Create(String.Format("{0}({1}) : Grabbing images", test.Method, test.Name))
                        .AddOperation(checkUiOp)
                        .AddOperations(readMtrOps);

                    for (int pos = 0; pos < Sequences.ProcessData.sensPath.RegisterReaders.Length; pos++)
                    {
                        GenericDevices.IRegReaderStillCamera stillCamera = Sequences.ProcessData.sensPath.RegisterReaders[pos] as GenericDevices.IRegReaderStillCamera;
                        if (stillCamera != null)
                        {
                            string path = System.IO.Path.Combine(@"C:\Melsavia\Images\Temp\", Sequences.ProcessData.BatchRslts.Batch.BatchNr.ToString(), (pos + 1).ToString());
                            System.IO.Directory.CreateDirectory(path);
                            imgPaths[pos] = System.IO.Path.Combine(path, imgStart);
                            op.AddOperation(stillCamera.GrabImageOp(imgPaths[pos]));
                        }
                    }

                    op.EnterState();
                    // The state runs until no camera reports CameraBusy, and a UI stop aborts it.
                    // The path list is handed to the form afterwards so the form can show the
                    // start images.
                    do
                    {
                        events = StateMachine.WaitRunDevsRunOps(false);
                        MELSAVIA.UiBridge.Bridge.OnTestProgress(
                            this,
                            new TestProgressEventArgs(test, repetitionNr, Progress.FiveSixths));
                        if (events.Contains(Event.Error))
                        {
                            result = Event.Error;
                            break;
                        }
                        if (TestAndLogUiCmdStop(test, events))
                        {
                            result = Event.UiCmdStop;
                            goto exit;
                        }
                    } while (events.Contains(Event.CameraBusy));

                    (dataEntry as GenericDevices.IDataEntryForCamera).StartImages = imgPaths;
                }
                #endregion grab images begin
                // The start form is modeless and gets the register readers and the batch's water
                // meters. It ends only on ModelessFormClosed or a UI stop, while the meter reads
                // keep running.
                if (showDataEntryBeforeTest)
                {
                    #region data input for water meters begin
                    Bridge.OnActivity(this, Resources.Strings.Enter_water_meter_data);
                    State.Create(String.Format("{0}({1}) : Entering begin-state", test.Method, test.Name))
                        .AddOperation(checkUiOp)
                        .AddOperations(readMtrOps)
                        .AddOperation(dataEntry.ShowAdvancedTestStartFormOp(Sequences.ProcessData.sensPath.RegisterReaders, Sequences.ProcessData.BatchRslts.Batch.WaterMeters, false))
                        .EnterState();
                    do
                    {
                        events = StateMachine.WaitRunDevsRunOps(false);
                        if (TestAndLogUiCmdStop(test, events))
                        {
                            result = Event.UiCmdStop;
                            goto exit;
                        }
                    } while (!events.Contains(Event.ModelessFormClosed));
                    #endregion data input for water meters end
                }

                // With heat meters the readers come in pairs: index 2i is the volume register and
                // 2i+1 is the energy register of heat meter i. For example, i = 1 uses readers 2
                // and 3. The energy start state is taken only if the form also offers heat-meter
                // states, and it is narrowed to float.
                if (heatMetersTestParams != null)
                {
                    for (int i = 0; i < Data.HeatMetersCount; i++)
                    {
                        RegisterReader reg = (Sequences.ProcessData.sensPath.RegisterReaders[2 * i] as RegisterReader);
                        RegisterReader ene = (Sequences.ProcessData.sensPath.RegisterReaders[2 * i + 1] as RegisterReader);
                        if (reg != null)
                            reg.BeginWMState = dataEntry.WMStartState(i);
                        if (ene != null && dataEntry is GenericDevices.IHasHeatMtrStatesForm)
                            ene.BeginWMState = (float)(dataEntry as GenericDevices.IHasHeatMtrStatesForm).EnergyStartState(i);
                    }
                }
                else
                {
                    // Without heat meters there is one reader per position. The form's start state
                    // is copied into whichever of the three reader types the reader is; other
                    // reader types keep the BeginWMState they already hold.
                    for (int position = 0; position < Data.WMsCount; position++)
                    {
                        GenericDevices.IRegReader regReader = Sequences.ProcessData.sensPath.RegisterReaders[position];
                        if (regReader is RegisterReader)
                            (regReader as RegisterReader).BeginWMState = dataEntry.WMStartState(position);
                        if (regReader is Network.Camera.RoiForFixedStart.Roi)
                            (regReader as Network.Camera.RoiForFixedStart.Roi).BeginWMState = dataEntry.WMStartState(position);
                        if (regReader is Network.Camera.RoiForFixedStartKeyence.Roi)
                            (regReader as Network.Camera.RoiForFixedStartKeyence.Roi).BeginWMState = dataEntry.WMStartState(position);
                    }
                }
                #region copy start images if selected
                // When SaveImages is set, each start image that exists is copied from the temp
                // folder into the permanent folder per batch and position. The copy uses the
                // form's file name, or the default name when that is empty, and overwrites an
                // existing file. A failed copy is only logged, and the test goes on.
                if (dataEntry is GenericDevices.IDataEntryForCamera && (dataEntry as GenericDevices.IDataEntryForCamera).SaveImages)
                {
                    for (int i = 0; i < Sequences.ProcessData.sensPath.RegisterReaders.Length; i++)
                    {
                        if (Sequences.ProcessData.sensPath.RegisterReaders[i] is GenericDevices.IRegReaderStillCamera)
                        {
                            string path = System.IO.Path.Combine(@"C:\Melsavia\Images\Temp\", Sequences.ProcessData.BatchRslts.Batch.BatchNr.ToString(), (i + 1).ToString());
                            string path2 = System.IO.Path.Combine(@"C:\Melsavia\Images\", Sequences.ProcessData.BatchRslts.Batch.BatchNr.ToString(), (i + 1).ToString());
                            try
                            {
                                if (System.IO.File.Exists(System.IO.Path.Combine(path, imgStart)))
                                {
                                    System.IO.Directory.CreateDirectory(path2);
                                    string fileName = String.IsNullOrEmpty((dataEntry as GenericDevices.IDataEntryForCamera).TestStartImgName(i, testName)) ?
                                        imgStart :
                                        (dataEntry as GenericDevices.IDataEntryForCamera).TestStartImgName(i, testName);
                                    System.IO.File.Copy(System.IO.Path.Combine(path, imgStart), System.IO.Path.Combine(path2, fileName), true);
                                }
                            }
                            catch (Exception ex)
                            {
                                log.ErrorFormat("Failed to copy image {0} to {1}: {2}", imgStart, path2, ex.Message);
                            }
                        }
                    }
                }
                #endregion copy start images if selected
            }
            #endregion dataentry image and data

            #region start the pump when the motor is switched by open-close valve
            Bridge.OnActivity(this, Resources.Strings.Starting_the_pump);
            Bridge.OnTestProgress(
                this,
                new TestProgressEventArgs(test, repetitionNr, Progress.Half));
            int time = StateMachine.Time;
            // A frequency-controlled pump gets its power before the state starts. The pump is then
            // switched on as a valve output when it is configured, and the wait ends once valves
            // are no longer busy.
            if (Sequences.ProcessData.inPath.Pump is GenericDevices.IPumpFM)
                (Sequences.ProcessData.inPath.Pump as GenericDevices.IPumpFM).TurnOn(test.PumpPower);
            State.Create(String.Format("{0}({1}) : Starting the pump", test.Method, test.Name))
                .AddOperation(checkUiOp)
                .AddOperations(readMtrOps)
                .AddOperation(msbox)
                .AddOperation(Sequences.ProcessData.inPath.Pump != null ? controlBoard.SetValvesOp(Sequences.ProcessData.inPath.Pump, null) : null)
                .EnterState();
            do
            {
                events = StateMachine.WaitRunDevsRunOps(false);
                Bridge.OnTestProgress(
                    this,
                    new TestProgressEventArgs(test, repetitionNr, Progress.Half));
                if (TestAndLogUiCmdStop(test, events))
                {
                    result = Event.UiCmdStop;
                    goto exit;
                }
                if (events.Contains(Event.Error))
                {
                    result = Event.Error;
                    goto exit;
                }
            } while (events.Contains(Event.ValvesBusy));
            // separate, because pump switches in parallel to the valve
            if (test.TimePump2StartV > 0)
            {
                // An optional wait of TimePump2StartV after the pump start, during which progress
                // stays at half. Only the timer or a UI stop ends it.
                State.Create(String.Format("{0}({1}) : Waiting after the pump started", test.Method, test.Name))
                    .AddOperation(checkUiOp)
                    .AddOperations(readMtrOps)
                    .AddOperation(new Operations.TimerOp(test.TimePump2StartV))
                    .AddOperation(msbox)
                    .EnterState();
                do
                {
                    events = StateMachine.WaitRunDevsRunOps(false);
                    Bridge.OnTestProgress(
                        this,
                        new TestProgressEventArgs(test, repetitionNr, Progress.Half));
                    if (TestAndLogUiCmdStop(test, events))
                    {
                        result = Event.UiCmdStop;
                        goto exit;
                    }
                } while (!events.Contains(Event.TimerExpired));
            }
            #endregion start the pump when the motor is switched by open-close valve

            #region switch stop BF valve if present
            // The stop backflow valve is opened only when the bench has one. Otherwise the
            // sequence goes straight on to the measurement.
            if (Sequences.ProcessData.benchPath.StopBFValve != null)
            {
                State.Create(String.Format("{0}({1}) : Opening the stop backflow valve", test.Method, test.Name))
                    .AddOperation(checkUiOp)
                    .AddOperations(readMtrOps)
                    .AddOperation(controlBoard.SetValvesOp(Sequences.ProcessData.benchPath.StopBFValve, null))
                    .AddOperation(msbox)
                    .EnterState();
                do
                {
                    events = StateMachine.WaitRunDevsRunOps(false);
                    if (TestAndLogUiCmdStop(test, events))
                    {
                        result = Event.UiCmdStop;
                        goto exit;
                    }
                    if (events.Contains(Event.Error))
                    {
                        result = Event.Error;
                        goto exit;
                    }
                } while (!events.Contains(Event.ValvesSet));
            }
            #endregion switch stop BF valve if present

            #region start the test
            if (Sequences.ProcessData.heatMetersPath == null)
                LogProcessDataHeader(processDataLogger, "Measurement");
            else
                LogProcessDataHeaderHeatMeters(processDataLogger, "Measurement");

            Bridge.OnActivity(this, Resources.Strings.Test_in_progress);

            // Both the state-machine time and the wall clock are recorded. The wall-clock pair
            // later gives TestTime in seconds, and it is the divisor of the flow.
            Sequences.ProcessData.StartTime = StateMachine.Time;
            Sequences.ProcessData.TestStartTime = DateTime.Now;
            // The board's start/stop test counts the reference pulses of the volume and times them;
            // it reports TestInProgress and, as the test-end query, TestCompleted.
            IOperation startStopTestOp = controlBoard.StandingStartStopTestOp(test, limit, false);
            // The start valve and the board's start/stop test are entered in one state. The loop
            // continues until ValvesSet and TestInProgress turn up in the same pass's events, so
            // both must be confirmed together.
            State.Create(String.Format("{0}({1}) : Start the test, open the start/stop valve", test.Method, test.Name))
                .AddOperation(checkUiOp)
                .AddOperations(readMtrOps)
                .AddOperation(controlBoard.OpenStartValveOp())
                .AddOperation(startStopTestOp)
                .EnterState();
            do
            {
                events = StateMachine.WaitRunDevsRunOps(false);
                if (events.Contains(Event.Error))
                {
                    result = Event.Error;
                    goto exit;
                }
                if (TestAndLogUiCmdStop(test, events))
                {
                    result = Event.UiCmdStop;
                    goto exit;
                }
            } while (!events.Contains(Event.ValvesSet) || !events.Contains(Event.TestInProgress));
            // The board's measured valve time in milliseconds is converted to seconds. For
            // example, 120 ms gives 0.12 s, which is stored as DiverterStart and handed to the
            // error-flag computation.
            diverterStart = 0.001f * controlBoard.ValveOpenCloseTime;
            log.WarnFormat("Start valve switch time on test start = {0} ms", controlBoard.ValveOpenCloseTime);

            // prepare query measurement
            queryEnd1 = controlBoard.QueryMeasurementEndOp() ?? startStopTestOp;

            // The statistics are restarted for this test. The last argument is TestTime/10,
            // truncated, with a floor of 5: a TestTime of 120 gives 12, and 30 gives 5.
            Sequences.ProcessData.StartNewStatistics(Sequences.ProcessData.outPath.FlowMeter, Sequences.ProcessData.BatchRslts.Batch.BatchNr, test, repetitionNr, Math.Max((int)(test.TestTime / 10d), 5));
            // wait test end or measurement end
            int endTime = StateMachine.Time + (int)test.TestTime;
            do
            {
                // Each pass reads the registers, temperatures, pressures and ambient values.
                // TestCompleted leaves for the end of the test, while a stop or error jumps to
                // exit. Any other event falls through to the per-pass bookkeeping.
                Event readResult = ReadRegistersTempPressAmbient(null, true);
                switch (readResult)
                {
                    case Event.TestCompleted:
                        goto testCompleted;
                    case Event.UiCmdStop:
                        result = Event.UiCmdStop;
                        goto exit;
                    case Event.Error:
                        result = Event.Error;
                        goto exit;
                }

                #region messages
                // The remaining time is clamped at zero. For example, 135 is shown as "2 min 15
                // sec", and 60 or less is shown in seconds only.
                int ttl = Math.Max(endTime - StateMachine.Time, 0);
                if (ttl > 60)
                    Bridge.OnActivity(this, String.Format("{0} ... {1} {2} {3} {4}", Resources.Strings.Test_in_progress, ttl / 60, "min", ttl % 60, Resources.Strings.sec));
                else
                    Bridge.OnActivity(this, String.Format("{0} ... {1} s", Resources.Strings.Test_in_progress, ttl));
                #endregion messages

                #region statistics
                // One sample per pass of the reference frequency and flow goes into the running
                // statistics. RefFlowStat is later scaled into the FlowMean, FlowStart, FlowEnd,
                // FlowMin and FlowMax results.
                Sequences.ProcessData.RefFrequency.Val = controlBoard.RefFrequency;
                Sequences.ProcessData.RefFlow.Val = Sequences.ProcessData.outPath.FlowMeter.ReadFlow();
                Sequences.ProcessData.UpdateAllStatistics();
                #endregion statistics

                #region heat meter
                if (heatMetersTestParams != null)
                {
                    // The first pass only stamps the time. Each later pass adds the heat of the
                    // reference volume since the previous pass, using the means of the two warm
                    // and the two cold reference thermometers. For example, 2 L at 70 and 40 gives
                    // 1e-3 × 2 × 30 × k = 0.06k, where k is the heat coefficient.
                    if (Sequences.ProcessData.lastEnergyUpdateTime == 0)
                        Sequences.ProcessData.lastEnergyUpdateTime = StateMachine.Time;
                    else
                    {
                        double tRefHi = (Sequences.ProcessData.TempRefHi1.Val + Sequences.ProcessData.TempRefHi2.Val) / 2d;
                        double tRefLo = (Sequences.ProcessData.TempRefLo1.Val + Sequences.ProcessData.TempRefLo2.Val) / 2d;
                        double vol = Sequences.ProcessData.outPath.FlowMeter.LtrPerPulse * Sequences.ProcessData.RefPulsesDelta;

                        // This calculation is moved here because Sequences.ProcessData.Energy.Sum is used both here while the test is running
                        // and after the test it is used to calculate the total heat energy of the complete test volume,
                        // e.g. the large average here will cause inaccuracy in this later calculation:
                        double deltaEnergy = 1e-3 * vol * (tRefHi - tRefLo) * Formulas.HeatCoefficientWater(16d, tRefHi, tRefLo, heatMetersTestParams.FlowMeasuredAtHiTempPipe);

                        // Energy and VolumeForEnergy are accumulated together. After the test,
                        // Energy.Sum / VolumeForEnergy.Sum is rescaled to the gravimetric volume.
                        Sequences.ProcessData.Energy.Update(deltaEnergy);
                        Sequences.ProcessData.VolumeForEnergy.Update(vol);
                        Sequences.ProcessData.lastEnergyUpdateTime = StateMachine.Time;
                    }
                }
                #endregion heat meter
                MELSAVIA.UiBridge.Bridge.OnTestProgress(
                    this,
                    new TestProgressEventArgs(test, repetitionNr, Progress.FiveSixths));
            } while (controlBoard.RefPulses < limit);
        // This label is reached both from a TestCompleted event and from the pulse-limit exit of
        // the loop. Statistics stop here, before the valve closes, so the closing transient is not
        // sampled.
        testCompleted:
            Sequences.ProcessData.StopRecordingStatistics();
            Sequences.ProcessData.EndTime = StateMachine.Time;
            Sequences.ProcessData.TestEndTime = DateTime.Now;
            #endregion start the test

            // The start/stop valve is closed and the wait ends once valves are no longer busy. A
            // UI stop is not checked in this wait.
            State.Create(String.Format("{0}({1}) : Closing the start/stop valve at the end of the fixed start test", test.Method, test.Name))
                .AddOperation(checkUiOp)
                .AddOperations(readMtrOps)
                .AddOperation(controlBoard.CloseStartValveOp())
                .EnterState();
            do
            {
                events = StateMachine.WaitRunDevsRunOps(false);
                if (events.Contains(Event.Error))
                {
                    result = Event.Error;
                    goto exit;
                }
            } while (events.Contains(Event.ValvesBusy));
            #region flow regulation stop
            // Flow regulation is stopped only after the valve has closed. The wait ends on
            // FlowRegulationStopped, and the valve time is read afterwards as DiverterEnd.
            State.Create(String.Format("{0}({1}) : Stopping flow regulation", test.Method, test.Name))
                .AddOperation(checkUiOp)
                .AddOperations(readMtrOps)
                .AddOperation(controlBoard.StopFlowRegulationOp())
                .EnterState();
            do
            {
                events = StateMachine.WaitRunDevsRunOps(false);
                if (events.Contains(Event.Error))
                {
                    result = Event.Error;
                    goto exit;
                }
                if (TestAndLogUiCmdStop(test, events))
                {
                    result = Event.UiCmdStop;
                    goto exit;
                }
            } while (!events.Contains(Event.FlowRegulationStopped));
            #endregion flow regulation stop
            diverterEnd = 0.001f * controlBoard.ValveOpenCloseTime;
            log.WarnFormat("Start valve switch time on test end = {0} ms", controlBoard.ValveOpenCloseTime);

            #region read mass
            if (Sequences.ProcessData.heatMetersPath == null)
                LogProcessDataHeader(processDataLogger, "End mass");
            else
                LogProcessDataHeaderHeatMeters(processDataLogger, "End mass");
            Bridge.OnActivity(this, Resources.Strings.Measuring_the_weight);
            // The end mass uses TimeStop2Mass as its settling time, with the same method, repeats
            // and spread as the start mass, and is written into ProcessData.EndMass.
            State.Create(String.Format("{0}({1}) : Measuring the end mass", test.Method, test.Name))
                .AddOperation(checkUiOp)
                .AddOperations(readMtrOps)
                .AddOperation(scale.ReadStableMassOp(ref Sequences.ProcessData.EndMass, test.TimeStop2Mass, test.MassMethod, test.MassRepeats, test.MassSpread))
                .AddOperation(processDataLoggingOp)
                .EnterState();
            do
            {
                events = StateMachine.WaitRunDevsRunOps(false);
                if (events.Contains(Event.Error))
                {
                    result = Event.Error;
                    goto exit;
                }
                if (TestAndLogUiCmdStop(test, events))
                {
                    result = Event.UiCmdStop;
                    goto exit;
                }
                if (events.Contains(Event.ScaleTimeout))
                {
                    Bridge.OnError(this, MELSAVIA.Resources.Strings.Mass_measurement_timeout);
                    result = Event.RecoverableError;
                    goto exit;
                }
            } while (!events.Contains(Event.ScaleDone) && !events.Contains(Event.Next));
            #endregion read mass
            massTimeEnd = StateMachine.Time;

            #region draining after
            // The optional drain after the test starts only after the end mass has been read, so
            // the drained water is not lost from the measurement.
            if (test.DoDrainingAfter)
            {
                State.Create(String.Format("{0}({1}) : Open the drain valve", test.Method, test.Name))
                    .AddOperation(checkUiOp)
                    .AddOperation(controlBoard.SetValvesOp(scale.DrainValve, null))
                    .AddOperations(readMtrOps)
                    .EnterState();
                do
                {
                    events = StateMachine.WaitRunDevsRunOps(false);
                    if (events.Contains(Event.Error))
                    {
                        result = Event.Error;
                        goto exit;
                    }
                } while (events.Contains(Event.ValvesBusy));
            }
            #endregion draining after

            // All board outputs are stopped before the image capture, the form and the result
            // calculation.
            controlBoard.StopAll(false);

            #region dataentry images and data
            // Both raw masses pass through the scale's correction table. The raw values are kept
            // separately as MassStartRaw and MassEndRaw.
            double massStart = Config.Entities.MeasurementCorrection.CorrectedValue(Sequences.ProcessData.StartMass.Val, scale.Corrections);
            double massEnd = Config.Entities.MeasurementCorrection.CorrectedValue(Sequences.ProcessData.EndMass.Val, scale.Corrections);
            // Density is taken at the mean of the upstream and downstream averages for both
            // temperature and pressure over the run; a missing meter's average is left out.
            double water_density = Sequences.ProcessData.WaterDensityFromStats();
            double buoyancy = Formulas.Buoyancy();
            // Water evaporated between the two mass readings: the elapsed StateMachine.Time times
            // the scale's evaporation rate at the mean diverter temperature. It is added back to
            // the mass difference.
            double evaporated = (massTimeEnd - massTimeStart) * Sequences.ProcessData.outPath.Scale.EvaporationRate(Sequences.ProcessData.TempDivStat.Average);
            // for debug :
            double volumeCTV = 1000d * buoyancy * (massEnd - massStart + evaporated) / water_density;
            if (debugLevel == DebugMode.DummyV)
                volumeCTV = test.Volume;
            // The accumulated energy is scaled from the pulse-based volume to the gravimetric
            // volume. For example, a sum of 5 over 100 with volumeCTV 101 gives 5.05.
            double energy = (Sequences.ProcessData.Energy.Sum * volumeCTV) / Sequences.ProcessData.VolumeForEnergy.Sum;

            if (dataEntry != null)
            {
                // End images follow the same layout as the start images but are named "<test
                // name>-end.bmp" and handed to the form as EndImages.
                string imgEnd = String.Format("{0}-end.bmp", test.Name);
                #region grab images end
                if (dataEntry is GenericDevices.IDataEntryForCamera)
                {
                    string[] imgPaths = new string[Sequences.ProcessData.sensPath.RegisterReaders.Length];
                    State op = State
                        .Create(String.Format("{0}({1}) : Grabbing images", test.Method, test.Name))
                        .AddOperation(checkUiOp);

                    for (int pos = 0; pos < Sequences.ProcessData.sensPath.RegisterReaders.Length; pos++)
                    {
                        GenericDevices.IRegReaderStillCamera stillCamera = Sequences.ProcessData.sensPath.RegisterReaders[pos] as GenericDevices.IRegReaderStillCamera;
                        if (stillCamera != null)
                        {
                            string path = System.IO.Path.Combine(@"C:\Melsavia\Images\Temp\", Sequences.ProcessData.BatchRslts.Batch.BatchNr.ToString(), (pos + 1).ToString());
                            System.IO.Directory.CreateDirectory(path);
                            imgPaths[pos] = System.IO.Path.Combine(path, imgEnd);
                            op.AddOperation(stillCamera.GrabImageOp(imgPaths[pos]));
                        }
                    }

                    op.EnterState();
                    do
                    {
                        events = StateMachine.WaitRunDevsRunOps(false);
                        MELSAVIA.UiBridge.Bridge.OnTestProgress(
                            this,
                            new TestProgressEventArgs(test, repetitionNr, Progress.FiveSixths));
                        if (events.Contains(Event.Error))
                        {
                            result = Event.Error;
                            break;
                        }
                        if (TestAndLogUiCmdStop(test, events))
                        {
                            result = Event.UiCmdStop;
                            break;
                        }
                    } while (events.Contains(Event.CameraBusy));

                    (dataEntry as GenericDevices.IDataEntryForCamera).EndImages = imgPaths;
                }
                #endregion grab images end
                #region data input for water meters
                Bridge.OnActivity(this, Resources.Strings.Enter_water_meter_data);
                State state = State.Create(String.Format("{0}({1}) : Entering the end-state", test.Method, test.Name));
                // The form's tolerance is the error limits narrowed by the uncertainty on both
                // sides. For example, limits of -2..2 with an uncertainty of 0.5 are shown as
                // -1.5..1.5. The heat-meter form also gets the reference energy, with the same
                // narrowed limits.
                if (heatMetersTestParams != null && dataEntry is GenericDevices.IHasHeatMtrStatesForm)
                    state.AddOperation((dataEntry as GenericDevices.IHasHeatMtrStatesForm).ShowTestEndFormOp(Sequences.ProcessData.sensPath.RegisterReaders, volumeCTV, test.ErrLimLo + test.Uncertainty, test.ErrLimHi - test.Uncertainty, energy, test.ErrLimLo + test.Uncertainty, test.ErrLimHi - test.Uncertainty));
                else
                    state.AddOperation(dataEntry.ShowTestEndFormOp(Sequences.ProcessData.sensPath.RegisterReaders, volumeCTV, test.ErrLimLo + test.Uncertainty, test.ErrLimHi - test.Uncertainty));
                state.AddOperation(checkUiOp).AddOperations(readMtrOps)
                    .EnterState();
                // The end form is modeless. It ends on ModelessFormClosed or a UI stop, and the
                // meter reads keep running meanwhile.
                do
                {
                    events = StateMachine.WaitRunDevsRunOps(false);
                    if (TestAndLogUiCmdStop(test, events))
                    {
                        result = Event.UiCmdStop;
                        goto exit;
                    }
                } while (!events.Contains(Event.ModelessFormClosed));
                #endregion data input for water meters

                // The end states are taken with the same reader pairing as the start states. Each
                // meter's error therefore compares its own start and end state against the same
                // reference.
                if (heatMetersTestParams != null)
                {
                    for (int i = 0; i < Data.HeatMetersCount; i++)
                    {
                        RegisterReader reg = (Sequences.ProcessData.sensPath.RegisterReaders[2 * i] as RegisterReader);
                        RegisterReader ene = (Sequences.ProcessData.sensPath.RegisterReaders[2 * i + 1] as RegisterReader);
                        if (reg != null)
                            reg.EndWMState = dataEntry.WMEndState(i);
                        if (ene != null && dataEntry is GenericDevices.IHasHeatMtrStatesForm)
                            ene.EndWMState = (float)(dataEntry as GenericDevices.IHasHeatMtrStatesForm).EnergyEndState(i);
                    }
                }
                else
                {
                    for (int position = 0; position < Data.WMsCount; position++)
                    {
                        GenericDevices.IRegReader regReader = Sequences.ProcessData.sensPath.RegisterReaders[position];
                        if (regReader is RegisterReader)
                            (regReader as RegisterReader).EndWMState = dataEntry.WMEndState(position);
                        if (regReader is Network.Camera.RoiForFixedStart.Roi)
                            (regReader as Network.Camera.RoiForFixedStart.Roi).EndWMState = dataEntry.WMEndState(position);
                        if (regReader is Network.Camera.RoiForFixedStartKeyence.Roi)
                            (regReader as Network.Camera.RoiForFixedStartKeyence.Roi).EndWMState = dataEntry.WMEndState(position);
                    }
                }
                #region copy end images if selected
                // Saved end images are copied into the same permanent folders as the start images,
                // with the same default-name and overwrite rules.
                if (dataEntry is GenericDevices.IDataEntryForCamera && (dataEntry as GenericDevices.IDataEntryForCamera).SaveImages)
                {
                    for (int i = 0; i < Sequences.ProcessData.sensPath.RegisterReaders.Length; i++)
                    {
                        if (Sequences.ProcessData.sensPath.RegisterReaders[i] is GenericDevices.IRegReaderStillCamera)
                        {
                            string path = System.IO.Path.Combine(@"C:\Melsavia\Images\Temp\", Sequences.ProcessData.BatchRslts.Batch.BatchNr.ToString(), (i + 1).ToString());
                            string path2 = System.IO.Path.Combine(@"C:\Melsavia\Images\", Sequences.ProcessData.BatchRslts.Batch.BatchNr.ToString(), (i + 1).ToString());
                            try
                            {
                                if (System.IO.File.Exists(System.IO.Path.Combine(path, imgEnd)))
                                {
                                    System.IO.Directory.CreateDirectory(path2);
                                    string fileName = String.IsNullOrEmpty((dataEntry as GenericDevices.IDataEntryForCamera).TestEndImgName(i, testName)) ?
                                        imgEnd :
                                        (dataEntry as GenericDevices.IDataEntryForCamera).TestEndImgName(i, testName);
                                    System.IO.File.Copy(System.IO.Path.Combine(path, imgEnd), System.IO.Path.Combine(path2, fileName), true);
                                }
                            }
                            catch (Exception ex)
                            {
                                log.ErrorFormat("Failed to copy image {0} to {1}: {2}", imgEnd, path2, ex.Message);
                            }
                        }
                    }
                }
                #endregion copy end images if selected
            }
            #endregion dataentry images and data

            Bridge.OnActivity(this, Resources.Strings.Test_completed);

            #region show tolerance & save results
            // The results are saved only if the begin form is not closed with a stop. Otherwise
            // the result becomes UiCmdStop and nothing is stored.
            if (UIFlowControl.Stop != WaitBeginFormClosed())
            {
                // The TestRslt is looked up by the repetition-qualified name and the test part.
                // When there is none, no result fields are filled, but progress and the CSV line
                // are still written.
                TestRslt t = Sequences.ProcessData.BatchRslts.GetTestRslt(testName, test.Part);
                bool stopError = false;
                // we pass global flow meter ltr per pulse only for meters without edge counter
                // for edge counters it is irrelevant - cannot pass null because we need bitstate from flow meter
                if (t != null)
                {
                    Results.Utils.GetCounterStates(t, Program.LocalSettings.Counters);
                    UpdateTempPressDensAmb(t);

                    t.MethodClass = MelsaviaComponents.FindComponent(test.Method).ClassName;

                    t.StartTime = Sequences.ProcessData.TestStartTime;
                    t.EndTime = Sequences.ProcessData.TestEndTime;
                    t.FlowSetTime = 0;
                    #region --- FBE
                    // TestTime is the wall-clock span between the two DateTime.Now stamps, in
                    // seconds.
                    TimeSpan testTimeSpan = Sequences.ProcessData.TestEndTime - Sequences.ProcessData.TestStartTime;
                    t.TestTime = testTimeSpan.TotalSeconds;
                    #endregion --- FBE


                    t.PulsesMaster = Convert.ToDouble(controlBoard.RefPulses);
                    t.MassStartRaw = Sequences.ProcessData.StartMass.Val;
                    t.MassEndRaw = Sequences.ProcessData.EndMass.Val;
                    t.TimeBtwnMassMsrmnts = massTimeEnd - massTimeStart;
                    t.MassStart = massStart;
                    t.MassEnd = massEnd;
                    t.MassOfEvapWater = evaporated;
                    t.VolumeCTV = volumeCTV;

                    // On a Papouch board the gravimetric volume itself serves as the master. The
                    // constants are set to 1 and the master error to 0, so the board's pulse count
                    // does not enter any error.
                    if (controlBoard is ControlBoard.Papouch.PapouchCB)
                    {
                        t.VolumeMaster = t.VolumeCTV;
                        // The factor 3.6 turns litres per second into m³/h.
                        t.Flow = 3.6 * t.VolumeCTV / t.TestTime;
                        t.ConstMasterRaw = 1.0;
                        t.ConstMasterCorr = 1.0;
                        t.ConstMaster = 1.0;
                        t.ErrorMaster = 0.0;
                    }
                    else
                    {
                        // The master volume is pulses × litres per pulse. The effective constant
                        // is rescaled so that the pulses would have given the gravimetric volume.
                        // For example, 10000 pulses at 0.01 give 100 L; with a CTV of 100.5 the
                        // constant is 0.01005. A zero master volume falls back to the corrected
                        // constant.
                        t.ConstMasterRaw = Sequences.ProcessData.outPath.FlowMeter.LtrPerPulse;
                        t.VolumeMaster = Sequences.ProcessData.outPath.FlowMeter.LtrPerPulse * t.PulsesMaster;
                        t.Flow = 3.6 * t.VolumeCTV / t.TestTime;
                        t.ConstMasterCorr = Sequences.ProcessData.outPath.FlowMeter.LtrPerPulseCorrected(t.Flow, t.TempDownMean);
                        t.ConstMaster = t.VolumeMaster == 0 ? t.ConstMasterCorr : t.ConstMasterRaw * t.VolumeCTV / t.VolumeMaster;
                        t.ErrorMaster = Formulas.ErrorFromVolumes(t.VolumeMaster, t.VolumeCTV);
                    }
                    // The flow statistics were sampled with the nominal constant. Scaling them by
                    // ConstMaster / ConstMasterRaw puts them on the gravimetric basis; on a
                    // Papouch board the ratio is 1.
                    t.FlowMean = System.Convert.ToSingle(t.ConstMaster * Sequences.ProcessData.RefFlowStat.Average / t.ConstMasterRaw);
                    t.FlowStart = System.Convert.ToSingle(t.ConstMaster * Sequences.ProcessData.RefFlowStat.First / t.ConstMasterRaw);
                    t.FlowEnd = System.Convert.ToSingle(t.ConstMaster * Sequences.ProcessData.RefFlowStat.Last / t.ConstMasterRaw);
                    t.FlowMin = System.Convert.ToSingle(t.ConstMaster * Sequences.ProcessData.RefFlowStat.Min / t.ConstMasterRaw);
                    t.FlowMax = System.Convert.ToSingle(t.ConstMaster * Sequences.ProcessData.RefFlowStat.Max / t.ConstMasterRaw);
                    t.DiverterStart = diverterStart;
                    t.DiverterEnd = diverterEnd;

                    long flags = 0;

                    // With no error-flag computer configured, ErrorFlags and InfoFlags are 0 and
                    // stopError stays false. A set stopError turns the result into ErrorFlagsStop
                    // after saving.
                    t.ErrorFlags = Sequences.ProcessData.ErrorFlagsComp != null ? Sequences.ProcessData.ErrorFlagsComp.GetErrorFlags(t, false, true, diverterStart, diverterEnd, out flags, out stopError) : 0;
                    t.InfoFlags = flags;

                    if (compound)
                    {
                        #region CompoundResults
                        // In compound mode each position has a primary and a secondary module read
                        // by readers 2·position and 2·position+1. Each module's volume is the
                        // absolute difference of its states, judged against the gravimetric
                        // volume.
                        for (int position = 0; position < Sequences.ProcessData.BatchRslts.WMPositionsCount; position++)
                        {
                            if (test.IsPartCompatible(Utils.PartNr(position + 1, Sequences.ProcessData.BatchRslts.Batch.Compound)))
                            {
                                MeterTestRslt m1 = Sequences.ProcessData.BatchRslts.GetMeterTestRslt(testName, position, CompoundMeterId.PrimaryModule);
                                MeterTestRslt m2 = Sequences.ProcessData.BatchRslts.GetMeterTestRslt(testName, position, CompoundMeterId.SecondaryModule);

                                for (int mn = 0; mn <= 1; mn++) // first primary then secondary
                                {
                                    MeterTestRslt m = mn == 0 ? m1 : m2;
                                    GenericDevices.IRegReader regReader = Sequences.ProcessData.sensPath.RegisterReaders[2 * position + mn];
                                    if (m != null && regReader != null)
                                    {
                                        m.RegReaderType = (int)regReader.RegisterReaderType;
                                        m.PulsesPerLiter = regReader.PulsesPerLtr;
                                        m.VolumeStart = regReader.BeginWMState;
                                        m.VolumeEnd = regReader.EndWMState;
                                        m.VolumeMeter = Math.Abs(m.VolumeEnd - m.VolumeStart);
                                        m.VolumeRef = t.VolumeCTV;
                                        m.PulsesMeter = m.VolumeMeter;
                                        m.PulsesMaster = t.PulsesMaster;
                                        m.TestTime = t.TestTime;
                                        m.Error = Formulas.ErrorFromVolumes(m.VolumeMeter, m.VolumeRef); ;
                                    }
                                }

                                MeterTestRslt sum = Sequences.ProcessData.BatchRslts.GetMeterTestRslt(testName, position, CompoundMeterId.WholeMeter);
                                if (sum != null && m1 != null && m2 != null)
                                {
                                    sum.VolumeRef = t.VolumeCTV;
                                    sum.VolumeMeter = m1.VolumeMeter + m2.VolumeMeter;
                                    sum.PulsesMaster = t.PulsesMaster;
                                    sum.TestTime = t.TestTime;
                                    sum.Error = Formulas.ErrorFromVolumes(sum.VolumeMeter, sum.VolumeRef);
                                    // A compound meter passes when the error of the summed modules
                                    // lies inside the limits narrowed by the uncertainty and no
                                    // error flag is set. Both modules inherit that verdict.
                                    sum.Passed =
                                        (sum.Error >= test.GetErrLimLo(t.VolumeCTV, t.TestTime) + test.Uncertainty) &&
                                        (sum.Error <= test.GetErrLimHi(t.VolumeCTV, t.TestTime) - test.Uncertainty) && t.ErrorFlags == 0;
                                    m1.Passed = m2.Passed = sum.Passed;
                                    m1.TestDone = m2.TestDone = sum.TestDone = true;
                                    t.TestDone = true;
                                }
                            }
                        }
                        #endregion
                    }
                    else if (heatMetersTestParams != null)
                    {
                        // The reference energy is the accumulated energy rescaled to the
                        // gravimetric volume. Custom1–Custom5 hold the average, first, last,
                        // minimum and maximum of the warm reference temperature, and
                        // Custom6–Custom10 the same for the cold one.
                        t.RefEnergy = (Sequences.ProcessData.Energy.Sum * t.VolumeCTV) / Sequences.ProcessData.VolumeForEnergy.Sum;
                        t.Custom1 = (float)Sequences.ProcessData.TempRefHiStat.Average;
                        t.Custom2 = (float)Sequences.ProcessData.TempRefHiStat.First;
                        t.Custom3 = (float)Sequences.ProcessData.TempRefHiStat.Last;
                        t.Custom4 = (float)Sequences.ProcessData.TempRefHiStat.Min;
                        t.Custom5 = (float)Sequences.ProcessData.TempRefHiStat.Max;
                        t.Custom6 = (float)Sequences.ProcessData.TempRefLoStat.Average;
                        t.Custom7 = (float)Sequences.ProcessData.TempRefLoStat.First;
                        t.Custom8 = (float)Sequences.ProcessData.TempRefLoStat.Last;
                        t.Custom9 = (float)Sequences.ProcessData.TempRefLoStat.Min;
                        t.Custom10 = (float)Sequences.ProcessData.TempRefLoStat.Max;
                        for (int position = 0; position < Sequences.ProcessData.BatchRslts.WMPositionsCount; position++)
                        {
                            if (test.IsPartCompatible(Utils.PartNr(position + 1, Sequences.ProcessData.BatchRslts.Batch.Compound)))
                            {
                                MeterTestRslt m1 = Sequences.ProcessData.BatchRslts.GetMeterTestRslt(testName, position, CompoundMeterId.HeatMeterComputerV3);
                                MeterTestRslt m2 = Sequences.ProcessData.BatchRslts.GetMeterTestRslt(testName, position, CompoundMeterId.HeatMeterComputerEnergy);
                                GenericDevices.IRegReader reg;
                                GenericDevices.IRegReader ene;
                                // The reader indices are bounds-checked, so a position without a
                                // volume or energy reader is skipped.
                                reg = Sequences.ProcessData.sensPath.RegisterReaders.Length > 2 * position ? Sequences.ProcessData.sensPath.RegisterReaders[2 * position] : null;
                                ene = Sequences.ProcessData.sensPath.RegisterReaders.Length > 2 * position + 1 ? Sequences.ProcessData.sensPath.RegisterReaders[2 * position + 1] : null;
                                if (m1 != null && reg != null)
                                {
                                    m1.PulsesPerLiter = reg.PulsesPerLtr;
                                    m1.VolumeStart = reg.BeginWMState;
                                    m1.VolumeEnd = reg.EndWMState;
                                    // The heat-meter volume uses the signed difference of the
                                    // states, unlike the simple and compound branches.
                                    m1.VolumeMeter = m1.VolumeEnd - m1.VolumeStart;
                                    m1.VolumeRef = t.VolumeCTV;
                                    m1.PulsesMeter = m1.VolumeMeter;
                                    m1.PulsesMaster = t.PulsesMaster;
                                    m1.TestTime = t.TestTime;
                                    m1.Error = Formulas.ErrorFromVolumes(m1.VolumeMeter, m1.VolumeRef);
                                    // When EvaluateVolume is off, the volume module passes
                                    // regardless of its error.
                                    m1.Passed =
                                        (!heatMetersTestParams.EvaluateVolume) ||
                                        ((m1.Error >= test.GetErrLimLo(t.VolumeCTV, t.TestTime) + test.Uncertainty) &&
                                        (m1.Error <= test.GetErrLimHi(t.VolumeCTV, t.TestTime) - test.Uncertainty) && t.ErrorFlags == 0);
                                    m1.TestDone = true;
                                    t.TestDone = true;
                                }
                                // The energy module's states come from the heat-meter form rather
                                // than the reader, and its reference is RefEnergy. It is judged
                                // against the heat-meter parameters' own error limits, not the
                                // test's limits.
                                if (m2 != null && ene != null && dataEntry is GenericDevices.IHasHeatMtrStatesForm)
                                {
                                    m2.PulsesPerLiter = ene.PulsesPerLtr;
                                    m2.VolumeStart = (dataEntry as GenericDevices.IHasHeatMtrStatesForm).EnergyStartState(position);
                                    m2.VolumeEnd = (dataEntry as GenericDevices.IHasHeatMtrStatesForm).EnergyEndState(position);
                                    m2.VolumeMeter = m2.VolumeEnd - m2.VolumeStart;
                                    m2.VolumeRef = t.RefEnergy;
                                    m2.PulsesMeter = m2.VolumeMeter;
                                    m2.PulsesMaster = t.PulsesMaster;
                                    m2.Error = Formulas.ErrorFromVolumes(m2.VolumeMeter, m2.VolumeRef);
                                    m2.Passed = (m2.Error >= heatMetersTestParams.ErrorLimitLo) && (m2.Error <= heatMetersTestParams.ErrorLimitHi) && t.ErrorFlags == 0;
                                    m2.TestDone = true;
                                    t.TestDone = true;
                                }
                            }
                        }
                    }
                    else
                    {
                        #region SimpleResults
                        // Simple meters have one reader per position. A position whose part the
                        // test does not cover, or whose result or reader is missing, keeps its
                        // previous result.
                        for (int position = 0; position < Sequences.ProcessData.BatchRslts.WMPositionsCount; position++)
                        {
                            if (test.IsPartCompatible(Utils.PartNr(position + 1, Sequences.ProcessData.BatchRslts.Batch.Compound)))
                            {
                                MeterTestRslt m = Sequences.ProcessData.BatchRslts.GetMeterTestRslt(testName, position);
                                GenericDevices.IRegReader regReader = Sequences.ProcessData.sensPath.RegisterReaders[position];

                                if (m != null && regReader != null)
                                {
                                    m.RegReaderType = (int)regReader.RegisterReaderType;
                                    m.PulsesPerLiter = regReader.PulsesPerLtr;
                                    m.VolumeStart = regReader.BeginWMState;
                                    m.VolumeEnd = regReader.EndWMState;
                                    m.VolumeMeter = Math.Abs(m.VolumeEnd - m.VolumeStart);
                                    m.VolumeRef = t.VolumeCTV;
                                    m.PulsesMeter = m.VolumeMeter;
                                    m.PulsesMaster = t.PulsesMaster;
                                    m.TestTime = t.TestTime;
                                    m.Error = Formulas.ErrorFromVolumes(m.VolumeMeter, m.VolumeRef);
                                    m.Passed =
                                        (m.Error >= test.GetErrLimLo(t.VolumeCTV, t.TestTime) + test.Uncertainty) &&
                                        (m.Error <= test.GetErrLimHi(t.VolumeCTV, t.TestTime) - test.Uncertainty) && t.ErrorFlags == 0;
                                    m.TestDone = true;
                                    t.TestDone = true;
                                }
                            }
                        }
                        #endregion
                    }

                    // The bench components used are recorded against the batch list. Missing bench
                    // info gives id 1 and a default name, and missing devices give empty names.
                    t.Components = Components.UpdateList(Sequences.ProcessData.BatchRslts.ComponentsList,
                                                            new Components((Sequences.ProcessData.BenchInfo == null ? 1 : Sequences.ProcessData.BenchInfo.TestBenchId),
                                                                        (Sequences.ProcessData.BenchInfo == null ? "testbench" : Sequences.ProcessData.BenchInfo.TestBenchName),
                                                                        Sequences.ProcessData.inPath.Pump == null ? String.Empty : Sequences.ProcessData.inPath.Pump.Name,
                                                                        Sequences.ProcessData.outPath.FlowMeter == null ? String.Empty : Sequences.ProcessData.outPath.FlowMeter.Name,
                                                                        scale == null ? String.Empty : scale.Name,
                                                                        Sequences.ProcessData.outPath.RegValve == null ? String.Empty : Sequences.ProcessData.outPath.RegValve.Name,
                                                                        Sequences.ProcessData.outPath.Diverter == null ? String.Empty : Sequences.ProcessData.outPath.Diverter.Name
                                                            )
                                    );

                    if (Sequences.ProcessData.ErrorFlagsComp != null && Sequences.ProcessData.BatchRslts.Batch != null && Sequences.ProcessData.BatchRslts.Batch.WaterMeters != null)
                    {
                        // Water-meter flags are recomputed over all the meter's test results for
                        // every enabled meter, so each repetition refreshes the meter's overall
                        // flags.
                        for (int i = 0; i < Sequences.ProcessData.BatchRslts.WMPositionsCount; i++)
                            if (Sequences.ProcessData.BatchRslts.Batch.WaterMeters[i] != null && !Sequences.ProcessData.BatchRslts.Batch.WaterMeters[i].Disabled)
                            {
                                long flag;
                                Sequences.ProcessData.BatchRslts.Batch.WaterMeters[i].ErrorFlags = Sequences.ProcessData.ErrorFlagsComp.GetWMtrErrorFlags(Sequences.ProcessData.BatchRslts.Batch.WaterMeters[i].MeterTestRslts, out flag);
                                Sequences.ProcessData.BatchRslts.Batch.WaterMeters[i].InfoFlags = flag;
                            }
                    }

                    Bridge.OnTestCompleted(this, new TestCompletedEventArgs(testName, t));
                }

                Bridge.OnTestProgress(
                    this,
                    new TestProgressEventArgs(test, repetitionNr, Progress.MaxValue));

                // Logging
                allResults.Info(TestResult2CsvLine(testName, test.Part));
                if (stopError)
                    result = Event.ErrorFlagsStop;
            }
            else
                result = Event.UiCmdStop;
            #endregion show tolerance & save results
        exit:
            Sequences.ProcessData.StopRecordingStatistics();

            // The board is stopped after the last repetition and after any abnormal result. After
            // a normal, non-final repetition it is left as it is for the next repetition.
            if (isLastRepetition || result == Event.UiCmdStop || result == Event.OpArgumentError || result == Event.RecoverableError || result == Event.ErrorFlagsStop || result == Event.Error || result == Event.ConfigurationError)
                controlBoard.StopAll(false);
            if (Sequences.ProcessData.outPath.FlowMeter is Rig.Dummy.FlowMeter.FlowMeter)
            {
                Rig.Dummy.FlowMeter.FlowMeter dummyFlowMeter = Sequences.ProcessData.outPath.FlowMeter as Rig.Dummy.FlowMeter.FlowMeter;
                dummyFlowMeter.MsrdValLimLo = 0;
                dummyFlowMeter.MsrdValLimHi = dummyFlowMeter.NominalFlow;
            }

            // Exactly one event is returned; it is Done unless a branch above replaced it.
            return new List<Event> { result };
        }
        #endregion public methods
    }
}
