/*
 * Runs one repetition of a manual pulse test on the bench as a chain of states, each built with
 * State.Create, entered, then polled through StateMachine.WaitRunDevsRunOps until an ending event
 * arrives. The first states read the process sensors, start the pump, open valves, set the flow
 * and wait for the temperature. After that a modeless pass/fail form is opened on the UI thread,
 * camera measurement and sampling run, and the results are written into the batch result objects.
 * The measurement block repeats until that form reports Completed. Every failure or stop jumps to
 * PrepareExit, which can stop the whole board, and the method returns a one-element event list.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using NHibernate;
using log4net;
using Common;
using Results;
using Results.Entities;
using MELSAVIA.UiBridge;
using MELSAVIA.Rig.ControlBoard;
using MELSAVIA.Rig.GenericDevices;
using MELSAVIA.Rig.Sequences;
using MELSAVIA.Rig.Operations;

namespace MELSAVIA.Rig.TestMethods.PulsesTestManual
{
    /// <summary>
    /// Reads and writes ProcessData, StateMachine and the bench paths, which are shared with the
    /// rest of the rig, so the order of the states below matters to everything that reads those
    /// values.
    /// </summary>
    public class PulseTestManualSeq : SequenceBase
    {
        /// <summary>
        /// Set by OpenWMErrorsForm. After the measurement it is read for each meter's pass decision
        /// and for the Completed flag that ends the repeat loop, and it is cleared once that loop
        /// ends.
        /// </summary>
        Form modelessDlg = null;
        /// <summary>
        /// Lets OpenWMErrorsForm be called through the main window's Invoke, so the form is created
        /// and shown on the UI thread rather than on the sequence thread.
        /// </summary>
        private delegate void ErrorsFormDlgt(PulseTestManualSeq myRef, IList<IWaterMeter> waterMeters); // delegate for UI thread

        /// <summary>
        /// Picks the form size from Data.WMsCount: more than 12 meters opens the 24-position form,
        /// 7 to 12 opens the 12-position form, and 6 or fewer opens the basic form. For example, 10
        /// meters gives ManualPulsesForm12.
        /// </summary>
        private void OpenWMErrorsForm(PulseTestManualSeq myRef, IList<IWaterMeter> waterMeters)
        {
            if(Data.WMsCount > 12)
                myRef.modelessDlg = new ManualPulsesForm24(waterMeters);
            else if(Data.WMsCount > 6)
                myRef.modelessDlg = new ManualPulsesForm12(waterMeters);
            else
                myRef.modelessDlg = new ManualPulsesForm(waterMeters);
            // The only caller passes this as myRef, so this shows the form just stored. Show is
            // modeless and returns at once, so the test goes on while the operator works in the
            // form.
            modelessDlg.Show();
        }

        private static readonly ILog log = LogManager.GetLogger(typeof(PulseTestManualSeq));

        /// <summary>
        /// the main sequence
        /// </summary>
        /// <returns>list with the end event for the main machine</returns>
        public IList<Event> Execute(Config.Entities.Test test, int repetitionNr, bool isLastRepetition, DebugMode mode)
        {
            #region reference check
            // Runs before any state is entered. A single-range flow meter whose GetRange returns
            // -1 for the test's temperature limits ends the method here with ConfigurationError.
            // This return skips PrepareExit, so StopAll is not called on this path.
            if (ProcessData.outPath.FlowMeter is IFlowMeterSingle && (ProcessData.outPath.FlowMeter as IFlowMeterSingle).GetRange(test.TempLimLo, test.TempLimHi) == -1)
            {
                Bridge.OnError(this, Resources.Strings.Flow_meter_temperature_range_does_not_fit_this_test_conditions);
                return new List<Event> { Event.ConfigurationError };
            }
            #endregion
            // Only changed in simulation mode, where it is multiplied by 0.6 (4.5 becomes 2.7).
            float correction = 4.5f;
            IList<Event> what;
            // Stays Done unless some state jumps to PrepareExit with another event.
            Event ev = Event.Done;
            IControlBoard cb = StateMachine.ControlBoardMain;
            // The same check operation is added to every state below, so UI commands are polled in
            // each of them.
            checkUiOp = new CheckUIOp(true); // a common operation

            processDataLoggingOp = new ProcessDataLoggingOp(processDataLogger, this, false); // prepare the logging operation

            #region state: PROCESSDATA - MEASURING_PROCESS_DATA
            //---------------------------------------------
            bool isUni = cb is MELSAVIA.Rig.ControlBoard.Uni.UniCB;
            // Only the Uni board gets per-position filters. Pulse register readers at positions 1
            // to 8 write their Filter into the zero-based slot; any other position, or a non-pulse
            // reader, leaves 0 there. For example, a reader at Position 3 with Filter 5 sets
            // filters[2] = 5.
            if (isUni)
            {
                int[] filters = new int[8];
                if (ProcessData.sensPath != null && ProcessData.sensPath.RegisterReaders != null)
                {
                    foreach (IRegReader rr in ProcessData.sensPath.RegisterReaders)
                    {
                        IRegReaderPulses x = rr as IRegReaderPulses;
                        if (x != null && x.Position >= 1 && x.Position <= 8)
                        {
                            filters[x.Position - 1] = x.Filter;
                        }
                    }
                }
                (cb as ControlBoard.Uni.UniCB).SetFiltersPidShortPulses(filters, ProcessData.outPath.PidCoef, test.ShortPulses);
            }
            // Every operation is given a ref to a ProcessData field that it fills when it runs.
            // The same list is added to every later state, so temperature, pressure and the other
            // readings keep updating through the whole sequence.
            IList<IOperation> ops = new List<IOperation>();
            if (ProcessData.benchPath.TempMtrUp != null)
                ops.Add(ProcessData.benchPath.TempMtrUp.ReadTempOp(ref ProcessData.TempUp));
            if (ProcessData.benchPath.TempMtrDown != null)
                ops.Add(ProcessData.benchPath.TempMtrDown.ReadTempOp(ref ProcessData.TempDown));
            if (ProcessData.outPath.TempMtrDiv != null)
                ops.Add(ProcessData.outPath.TempMtrDiv.ReadTempOp(ref ProcessData.TempDiv));
            if (ProcessData.benchPath.PressMtrUp != null)
                ops.Add(ProcessData.benchPath.PressMtrUp.ReadPressureOp(ref ProcessData.PressUp));
            if (ProcessData.benchPath.PressMtrDown != null)
                ops.Add(ProcessData.benchPath.PressMtrDown.ReadPressureOp(ref ProcessData.PressDown));
            if (ProcessData.benchPath.PressMtrDelta != null)
                ops.Add(ProcessData.benchPath.PressMtrDelta.ReadPressureOp(ref ProcessData.PressDelta));
            if (ProcessData.benchPath.ElectricMtrUp != null)
                ops.Add(ProcessData.benchPath.ElectricMtrUp.ReadPressureOp(ref ProcessData.ElectricUp));
            if (ProcessData.benchPath.ElectricMtrDown != null)
                ops.Add(ProcessData.benchPath.ElectricMtrDown.ReadPressureOp(ref ProcessData.ElectricDown));
            if (ProcessData.benchPath.ElectricMtrDelta != null)
                ops.Add(ProcessData.benchPath.ElectricMtrDelta.ReadPressureOp(ref ProcessData.ElectricDelta));
            // When heatMetersPath is present, all four of its reference temperature meters are
            // read.
            if (ProcessData.heatMetersPath != null)
                ops.Add(ProcessData.heatMetersPath.TMeterRefWarm1.ReadTempOp(ref ProcessData.TempRefHi1));
            if (ProcessData.heatMetersPath != null)
                ops.Add(ProcessData.heatMetersPath.TMeterRefWarm2.ReadTempOp(ref ProcessData.TempRefHi2));
            if (ProcessData.heatMetersPath != null)
                ops.Add(ProcessData.heatMetersPath.TMeterRefCold1.ReadTempOp(ref ProcessData.TempRefLo1));
            if (ProcessData.heatMetersPath != null)
                ops.Add(ProcessData.heatMetersPath.TMeterRefCold2.ReadTempOp(ref ProcessData.TempRefLo2));
            // Convert.ToInt32 rounds to the nearest integer, for example 10 L at 0.01 L per pulse
            // gives 1000 pulses.
            int volPulses = Convert.ToInt32(test.Volume / ProcessData.outPath.FlowMeter.LtrPerPulse);
            State.Create(String.Format("{0}({1}) : Measuring process data", test.Method, test.Name)).
                AddOperation(checkUiOp). // check UI commands
                AddOperations(ops).
                EnterState();
            // Waits until no event reports Busy. An error is checked before a stop command in this
            // loop.
            do
            {
                what = StateMachine.WaitRunDevsRunOps();
                if (what.Contains(Event.Error))
                {
                    ev = Event.Error; goto PrepareExit;
                }
                if (TestAndLogUiCmdStop(test, what))
                {
                    ev = Event.UiCmdStop; goto PrepareExit;
                }
            }
            while (what.Contains(Event.Busy));
            #endregion

            #region state: PROCESSDATA - PUMP_STARTING
            //-------------------------------------------
            Bridge.OnTestSelected(this, new TestSelectedEventArgs(test, repetitionNr,
                ProcessData.inPath, ProcessData.benchPath, ProcessData.outPath, ProcessData.sensPath, ProcessData.heatMetersPath));

            // The name includes the repetition number. It is the key later used to find this
            // test's result objects and to write the CSV line.
            string testName = Results.Utils.GetTestName(test.Name, test.Repeats, repetitionNr);

            ProcessData.TestStartTime = DateTime.Now;
            Bridge.OnTestProgress(this, new TestProgressEventArgs(test, repetitionNr, Common.Progress.FetchingData));
            // Start point for flowsettimegrouped. The time it measures covers pump start, the
            // optional waits, the backflow valve and flow setting.
            int timer0 = StateMachine.Time;
            Bridge.OnActivity(this, Resources.Strings.Starting_the_pump);
            // Only an IPumpFM pump is turned on with a power value here. Any pump is also switched
            // through the valve operation in the next state.
            if (ProcessData.inPath.Pump is IPumpFM)
                (ProcessData.inPath.Pump as IPumpFM).TurnOn(test.PumpPower);

            // Starting the pump
            State.Create(String.Format("{0}({1}) : Starting the pump", test.Method, test.Name)).
                AddOperation(checkUiOp). // check UI commands
                AddOperations(ops).
                AddOperation(ProcessData.inPath.Pump != null ? cb.SetValvesOp(ProcessData.inPath.Pump, null) : null).
                EnterState();
            // Ends when ValvesBusy no longer appears. Here a stop command is checked before an
            // error.
            do
            {
                what = StateMachine.WaitRunDevsRunOps();
                Bridge.OnTestProgress(this, new TestProgressEventArgs(test, repetitionNr, Common.Progress.FetchingData));
                if (TestAndLogUiCmdStop(test, what))
                {
                    ev = Event.UiCmdStop; goto PrepareExit;
                }
                if (what.Contains(Event.Error))
                {
                    ev = Event.Error; goto PrepareExit;
                }
            }
            while (what.Contains(Event.ValvesBusy));
            // Wait after the pump started
            if (test.TimePump2StartV > 0)
            {
                // Runs only for a positive TimePump2StartV. This loop ends only on TimerExpired or
                // a stop command.
                State.Create(String.Format("{0}({1}) : Waiting after the pump started", test.Method, test.Name)).
                    AddOperation(checkUiOp). // check UI commands
                    AddOperations(ops).
                    AddOperation(new TimerOp(test.TimePump2StartV)).
                    EnterState();
                do
                {
                    what = StateMachine.WaitRunDevsRunOps();
                    Bridge.OnTestProgress(this, new TestProgressEventArgs(test, repetitionNr, Common.Progress.FetchingData));
                    if (TestAndLogUiCmdStop(test, what))
                    {
                        ev = Event.UiCmdStop; goto PrepareExit;
                    }
                }
                while (!what.Contains(Event.TimerExpired));
            }
            // Opening the stop backflow valve
            if (ProcessData.benchPath.StopBFValve != null)
            {
                // Skipped when there is no stop backflow valve. Otherwise the loop waits for
                // ValvesSet.
                State.Create(String.Format("{0}({1}) : Opening the stop backflow valve", test.Method, test.Name)).
                    AddOperation(checkUiOp). // check UI commands
                    AddOperations(ops).
                    AddOperation(StateMachine.ControlBoardMain.SetValvesOp(ProcessData.benchPath.StopBFValve, null)).
                    EnterState();
                do
                {
                    what = StateMachine.WaitRunDevsRunOps();
                    if (TestAndLogUiCmdStop(test, what))
                    {
                        ev = Event.UiCmdStop; goto PrepareExit;
                    }
                    if (what.Contains(Event.Error))
                    {
                        ev = Event.Error; goto PrepareExit;
                    }
                }
                while (!what.Contains(Event.ValvesSet));
            }
            #endregion

            #region state: PROCESSDATA - BEFORE_FLOW_SETTING
            //-------------------------------------------
            if (test.TimeBeforeFlow > 0)
            {
                // An optional delay between the valves and flow setting. It ends on TimerExpired
                // or a stop command.
                State.Create(String.Format("{0}({1}) : Waiting before flow setting process starts", test.Method, test.Name)).
                    AddOperation(checkUiOp). // check UI commands
                    AddOperations(ops).
                    AddOperation(new TimerOp(test.TimeBeforeFlow)).
                    EnterState();
                do
                {
                    what = StateMachine.WaitRunDevsRunOps();
                    Bridge.OnTestProgress(this, new TestProgressEventArgs(test, repetitionNr, Common.Progress.FetchingData));
                    if (TestAndLogUiCmdStop(test, what))
                    {
                        ev = Event.UiCmdStop; goto PrepareExit;
                    }
                }
                while (!what.Contains(Event.TimerExpired));
            }
            #endregion

            #region state: PROCESSDATA - FLOW_SETTING
            //===========================================
            Bridge.OnActivity(this, Resources.Strings.Setting_the_flow);
            // we have the wished flow Qn within the limits min-max

            //---------------------------------------------
            State.Create(String.Format("{0}({1}) : Setting the flow", test.Method, test.Name)).
                AddOperation(checkUiOp). // check UI commands
                AddOperations(ops).
                AddOperation(cb.SetFlowOp(test.QfromM3ph(), test.QtoM3ph(), ProcessData.RefFlow, 300)).
                EnterState();
            // Ends on FlowReached or Next. A regulating valve timeout is reported to the user and
            // ends the method with RecoverableError.
            do
            {
                what = StateMachine.WaitRunDevsRunOps();
                Bridge.OnTestProgress(this, new TestProgressEventArgs(test, repetitionNr, Common.Progress.FetchingData));
                if (what.Contains(Event.OpArgumentError))
                {
                    ev = Event.OpArgumentError; goto PrepareExit;
                }
                if (TestAndLogUiCmdStop(test, what))
                {
                    ev = Event.UiCmdStop; goto PrepareExit;
                }
                if (what.Contains(Event.RegulValveTimeOut))
                {
                    Bridge.OnError(this, Resources.Strings.Flow_adjustment_failed);
                    ev = Event.RecoverableError;
                    goto PrepareExit;
                }
            }
            while (!what.Contains(Event.Next) && !what.Contains(Event.FlowReached));
            // Later stored as the result's FlowSetTime, in StateMachine.Time units.
            int flowsettimegrouped = StateMachine.Time - timer0;
            #endregion

            #region state: PROCESSDATA - TEMP_SETTING
            //===========================================
            if (!String.IsNullOrEmpty(test.TempControl) && ProcessData.benchPath.TempMtrUp != null && ProcessData.benchPath.TempMtrDown != null)
            {
                Bridge.OnActivity(this, Resources.Strings.Setting_temperature);

                // Runs only when TempControl is set and both the upstream and downstream
                // thermometers exist.
                State.Create(String.Format("{0}({1}) : Wait until the water temperature is within limits", test.Method, test.Name)).
                    AddOperation(checkUiOp). // check UI commands
                    AddOperations(ops).
                    EnterState();
                // Keeps waiting while either temperature is outside [TempLimLo, TempLimHi], unless
                // Next arrives. For example, with limits 15 to 25 and TempUp at 26, the loop keeps
                // waiting.
                do
                {
                    what = StateMachine.WaitRunDevsRunOps();
                    if (TestAndLogUiCmdStop(test, what))
                    {
                        ev = Event.UiCmdStop; goto PrepareExit;
                    }
                }
                while (!what.Contains(Event.Next) && (test.TempLimLo > ProcessData.TempUp.Val || ProcessData.TempUp.Val > test.TempLimHi || test.TempLimLo > ProcessData.TempDown.Val || ProcessData.TempDown.Val > test.TempLimHi));
            }
            #endregion


            #region display ManualPulsesForm
            // Invoke blocks until the UI thread has created and shown the form, so modelessDlg is
            // set before the measurement starts.
            Program.MainWnd.Invoke(new ErrorsFormDlgt(OpenWMErrorsForm), new object[] { this, WaterMeters });

            #endregion

            #region state: PROCESSDATA - REGISTERS_LIVE
            //===========================================
            do // if ManualPulsesForm was closed without pass/failure decision, then continue the 'test"
            {
                // amount of seconds the test lasts so far
                int testsec = StateMachine.Time;
                // last valid reference flow
                float ReferenceFlow = (float)ProcessData.RefFlow.Val;
                // continue with the rest of the test process
                List<IRegReaderLiveCamera> cameraRegReaders = new List<IRegReaderLiveCamera>();
                // Only detected live-camera readers take part in the camera measurement.
                foreach (IRegReader regReader in ProcessData.sensPath.RegisterReaders)
                {
                    IRegReaderLiveCamera x = regReader as IRegReaderLiveCamera;
                    if (x != null && x.Detected)
                        cameraRegReaders.Add(x);
                }
                // Collects each camera once, even if several readers share it. Its ROI parameters
                // are cleared before any reader registers, so a shared camera ends up with the
                // ROIs of all its readers.
                List<ICamera> activeCameras = new List<ICamera>();
                foreach (IRegReaderLiveCamera readerCamera in cameraRegReaders)
                {
                    if (readerCamera.Camera != null && !activeCameras.Contains(readerCamera.Camera))
                    {
                        readerCamera.Camera.ClearRoiParams();
                        activeCameras.Add(readerCamera.Camera);
                    }
                }
                foreach (IRegReaderLiveCamera readerCamera in cameraRegReaders)
                    readerCamera.RegisterRoiToCamera();
                // One measurement operation per distinct camera. These operations are passed to
                // the state that starts the test and to each sampling call.
                IList<IOperation> operations = new List<IOperation>();
                foreach (ICamera cam in activeCameras)
                {
                    operations.Add(cam.MeasurementOp());
                }
                Bridge.OnActivity(this, Resources.Strings.Test_in_progress);
                // In simulation mode only a 5-unit timer runs. Sampling and saving results are
                // skipped, and the loop condition below then checks the form again.
                if (mode == DebugMode.UseTimerForSimulation) // simulation of test time
                {
                    correction *= 0.6f;
                    State.Create(String.Format("{0}({1}) : Simulating the test", test.Method, test.Name)).
                        AddOperation(checkUiOp). // check UI commands
                        AddOperations(ops).
                        AddOperation(new TimerOp(5)).
                        EnterState();
                    do
                    {
                        what = StateMachine.WaitRunDevsRunOps();
                        if (what.Contains(Event.Error))
                        {
                            ev = Event.Error; goto PrepareExit;
                        }
                        if (TestAndLogUiCmdStop(test, what))
                        {
                            ev = Event.UiCmdStop; goto PrepareExit;
                        }
                    }
                    while (!what.Contains(Event.TimerExpired));
                }
                else
                {
                    State.Create(String.Format("{0}({1}) : Starting the test", test.Method, test.Name)).
                        AddOperation(checkUiOp). // check UI commands
                        AddOperations(ops).
                        AddOperations(operations).
                        EnterState();
                    // Waits for TestInProgress, which marks the start of the real measurement.
                    do
                    {
                        what = StateMachine.WaitRunDevsRunOps();
                        if (what.Contains(Event.Error))
                        {
                            ev = Event.Error; goto PrepareExit;
                        }
                        if (TestAndLogUiCmdStop(test, what))
                        {
                            ev = Event.UiCmdStop; goto PrepareExit;
                        }
                    }
                    while (!what.Contains(Event.TestInProgress));
                    // measurement has just started, but there are expected some display registers

                    #region Sampling
                    queryEnd1 = cb.QueryMeasurementEndOp();
                    // Statistics are reset for this batch, test and repetition, so RefFlowStat
                    // below covers only this measurement.
                    ProcessData.StartNewStatistics(ProcessData.outPath.FlowMeter, ProcessData.BatchRslts.Batch.BatchNr, test, repetitionNr, 0);
                    // Repeats until the read call returns TestCompleted. A stop command or an
                    // error leaves through PrepareExit, and any other result runs one more
                    // sampling pass.
                    while (true)
                    {
                        Event processDataLoggingOpRslt = ReadRegistersTempPressAmbient(operations, true);
                        if (processDataLoggingOpRslt == Event.TestCompleted)
                            break;
                        if (processDataLoggingOpRslt == Event.UiCmdStop)
                        {
                            ev = Event.UiCmdStop;
                            goto PrepareExit;
                        }
                        if (processDataLoggingOpRslt == Event.Error)
                        {
                            ev = Event.Error;
                            goto PrepareExit;
                        }

                        // Each pass refreshes the reference frequency and flow and then adds them
                        // to the statistics. These statistics give the later FlowMean, FlowStart,
                        // FlowEnd, FlowMin and FlowMax values.
                        ProcessData.RefFrequency.Val = cb.RefFrequency;
                        ProcessData.RefFlow.Val = ProcessData.outPath.FlowMeter.ReadFlow();
                        ProcessData.UpdateAllStatistics();
                        Bridge.OnTestProgress(this,
                            new TestProgressEventArgs(test, repetitionNr, Common.Progress.Measuring));
                    }
                    #endregion

                    Bridge.OnActivity(this, Resources.Strings.Adjustment_in_progress);
                    ProcessData.TestEndTime = DateTime.Now;
                    #region Form closing or waiting if not closed yet 
                    // Waits for the operator's form. A Stop answer leaves without saving results.
                    if (UIFlowControl.Stop == WaitBeginFormClosed())
                    {
                        ev = Event.UiCmdStop; goto PrepareExit;
                    }
                    #endregion
                    #region save results to DB
                    // When no result object exists for this test name and part, nothing below is
                    // saved, but the method still goes on to the final touch.
                    TestRslt rslt = ProcessData.BatchRslts.GetTestRslt(testName, test.Part);
                    bool isOverflow = false;
                    if (rslt != null) // not cancelled before data loggint
                    {
                        // counter states
                        Results.Utils.GetCounterStates(rslt, Program.LocalSettings.Counters);
                        // Temperaturen, Pressure, Density, Ambient
                        UpdateTempPressDensAmb(rslt);
                        rslt.MethodClass = MelsaviaComponents.FindComponent(test.Method).ClassName;
                        rslt.StartTime = ProcessData.TestStartTime;
                        rslt.EndTime = ProcessData.TestEndTime;
                        rslt.FlowSetTime = flowsettimegrouped;
                        rslt.TestTime = cb.TestTime;
                        rslt.PulsesMaster = Convert.ToDouble(cb.RefPulses);		// amount of all the passed pulses of the reference water meter
                        rslt.MassStartRaw = 0d;			// first read-out of the weighing instrument
                        rslt.MassEndRaw = 0d;			// last reading of the weighing instrument
                        rslt.ConstMasterRaw = ProcessData.outPath.FlowMeter.LtrPerPulse;
                        // Pulses times the raw constant gives the volume. For example, 2000 pulses
                        // at 0.01 L/pulse gives 20 L; if TestTime is in seconds and is 60,
                        // flowCalc = 3.6 * 20 / 60 = 1.2, where 3.6 turns L/s into m³/h.
                        rslt.VolumeMaster = rslt.ConstMasterRaw * rslt.PulsesMaster;
                        double flowCalc = 3.6 * rslt.VolumeMaster / rslt.TestTime;
                        rslt.MassStart = 0d;
                        rslt.MassEnd = 0d;
                        rslt.MassOfEvapWater = 0d;
                        // The constant is corrected for the computed flow and the mean downstream
                        // temperature. VolumeCTV, Flow and each meter's VolumeRef all use this
                        // corrected constant.
                        rslt.ConstMasterCorr = ProcessData.outPath.FlowMeter.LtrPerPulseCorrected(flowCalc, rslt.TempDownMean);
                        rslt.ConstMaster = rslt.ConstMasterCorr;
                        rslt.VolumeCTV = rslt.ConstMasterCorr * rslt.PulsesMaster;
                        rslt.Flow = 3.6 * rslt.VolumeCTV / rslt.TestTime;

                        rslt.ErrorMaster = 0d;		// the error of reference water meter calculated in the PC program itself
                        // Raw flow statistics are scaled by the ratio of the corrected to the raw
                        // constant. For example, a mean of 1.2 with constants 0.0101 and 0.01
                        // gives 1.212.
                        rslt.FlowMean = (float)(rslt.ConstMaster * ProcessData.RefFlowStat.Average / rslt.ConstMasterRaw);
                        rslt.FlowStart = (float)(rslt.ConstMaster * ProcessData.RefFlowStat.First / rslt.ConstMasterRaw);
                        rslt.FlowEnd = (float)(rslt.ConstMaster * ProcessData.RefFlowStat.Last / rslt.ConstMasterRaw);
                        rslt.FlowMin = (float)(rslt.ConstMaster * ProcessData.RefFlowStat.Min / rslt.ConstMasterRaw);
                        rslt.FlowMax = (float)(rslt.ConstMaster * ProcessData.RefFlowStat.Max / rslt.ConstMasterRaw);
                        rslt.DiverterStart = 0f;
                        rslt.DiverterEnd = 0f;
                        // error flags
                        long testInfoFlags = 0;
                        // Without an error-flag component, ErrorFlags is 0 and InfoFlags keeps its
                        // value of 0.
                        rslt.ErrorFlags = ProcessData.ErrorFlagsComp != null ?
                            ProcessData.ErrorFlagsComp.GetErrorFlags(
                                rslt, false, false, 0, 0, out testInfoFlags, out isOverflow) :
                            0;
                        rslt.InfoFlags = testInfoFlags;

                        // Meter positions are zero-based here but one-based for PartNr and
                        // TestTimeWM. RegisterReaders is indexed directly by position, so its
                        // order must match the meter positions.
                        for (int wmPosNr = 0; wmPosNr < ProcessData.BatchRslts.WMPositionsCount; wmPosNr++)
                        {
                            if (test.IsPartCompatible(Utils.PartNr(wmPosNr + 1, ProcessData.BatchRslts.Batch.Compound)))
                            {
                                MeterTestRslt mtRslt = ProcessData.BatchRslts.GetMeterTestRslt(testName, wmPosNr, CompoundMeterId.NotCompound);
                                IRegReader regrdr = ProcessData.sensPath.RegisterReaders[wmPosNr];
                                if (mtRslt != null && regrdr != null)
                                {
                                    mtRslt.RegReaderType = (int)regrdr.RegisterReaderType;
                                    mtRslt.PulsesPerLiter = regrdr.PulsesPerLtr;
                                    mtRslt.PulsesMeter = Convert.ToDouble(regrdr.WMPulses);	// meter water meter pulses from register reader
                                    mtRslt.PulsesMaster = Convert.ToDouble(regrdr.WMRefPulses); // master water meter pulses from register reader
                                    mtRslt.VolumeStart = 0d;		// first water volume read-out of the water meter
                                    mtRslt.VolumeEnd = 0d;			// last water volume read-out of the water meter
                                    mtRslt.VolumeMeter = mtRslt.PulsesMeter * regrdr.LtrsPerPulse;
                                    mtRslt.VolumeRef = mtRslt.PulsesMaster * rslt.ConstMaster;
                                    mtRslt.TestTime = cb.TestTimeWM(wmPosNr + 1);							// the duration of the test process
                                    mtRslt.Error = 0;
                                    // The pass/fail decision comes from the operator's form, keyed
                                    // by the zero-based position.
                                    mtRslt.Passed = (modelessDlg as IHasGetPassed).GetPassed(wmPosNr);
                                    // Each meter that gets data here is marked done, and so is the
                                    // test result itself.
                                    mtRslt.TestDone = true;
                                    rslt.TestDone = true;
                                }
                            }
                        }

                        // When BenchInfo is missing, the bench is recorded with id 1 and the name
                        // testbench. A missing device is recorded with an empty name.
                        rslt.Components = Results.Entities.Components.UpdateList(
                            ProcessData.BatchRslts.ComponentsList,
                            new Results.Entities.Components(
                                ProcessData.BenchInfo != null ? ProcessData.BenchInfo.TestBenchId : 1,
                                ProcessData.BenchInfo != null ? ProcessData.BenchInfo.TestBenchName : "testbench",
                                ProcessData.inPath.Pump != null ? ProcessData.inPath.Pump.Name : String.Empty,
                                ProcessData.outPath.FlowMeter != null ? ProcessData.outPath.FlowMeter.Name : String.Empty,
                                ProcessData.outPath.Scale != null ? ProcessData.outPath.Scale.Name : String.Empty,
                                ProcessData.outPath.RegValve != null ? ProcessData.outPath.RegValve.Name : String.Empty,
                                ProcessData.outPath.Diverter != null ? ProcessData.outPath.Diverter.Name : String.Empty
                            ));

                        // meter results error flag updates
                        if (ProcessData.ErrorFlagsComp != null)
                        {
                            // Meter flags are worked out again from each enabled meter's whole
                            // list of test results. Empty or disabled positions keep their old
                            // flags.
                            for (int wmPosNr = 0; wmPosNr < ProcessData.BatchRslts.WMPositionsCount; wmPosNr++)
                            {
                                if (ProcessData.BatchRslts.Batch.WaterMeters[wmPosNr] == null)
                                    continue;
                                if (ProcessData.BatchRslts.Batch.WaterMeters[wmPosNr].Disabled)
                                    continue;
                                long wmInfoFlags;
                                ProcessData.BatchRslts.Batch.WaterMeters[wmPosNr].ErrorFlags =
                                    ProcessData.ErrorFlagsComp.GetWMtrErrorFlags(
                                        ProcessData.BatchRslts.Batch.WaterMeters[wmPosNr].MeterTestRslts,
                                        out wmInfoFlags);
                                ProcessData.BatchRslts.Batch.WaterMeters[wmPosNr].InfoFlags = wmInfoFlags;
                            }
                        }
                        // Raised only when a result object was found and filled.
                        Bridge.OnTestCompleted(this, new TestCompletedEventArgs(testName, rslt));
                    }
                    #endregion
                }
            }
            while ((modelessDlg as IHasCompleted) != null && !(modelessDlg as IHasCompleted).Completed); // if ManualPulsesForm was closed without pass/failure decision, then continue the 'test"
            // Reached once the form reports Completed, or is not an IHasCompleted form. A form
            // closed without a decision has repeated the whole camera measurement and sampling
            // block above.
            modelessDlg = null;
            #endregion

            #region state: PROCESSDATA - Final touch
            Bridge.OnTestProgress(this, new TestProgressEventArgs(test, repetitionNr, Common.Progress.TestFinished));
            // Writes this test's result as one CSV line to the allResults log.
            allResults.Info(TestResult2CsvLine(testName, test.Part));
            #endregion

            #region State: Exit - without state, in place
            // Every jump above lands here. The board is stopped on the last repetition or on any
            // listed error or stop event. A normal Done on an earlier repetition leaves the bench
            // running for the next one.
            PrepareExit:

            if (isLastRepetition || ev == Event.UiCmdStop || ev == Event.OpArgumentError || ev == Event.RecoverableError || ev == Event.ErrorFlagsStop || ev == Event.Error || ev == Event.ConfigurationError)
                cb.StopAll(false); // **** stopping everything - we are here not because close but because repeats, errors etc

            #endregion
            // The single event tells the caller how this repetition ended.
            return new List<Event>() { ev };
        }

    }
}
