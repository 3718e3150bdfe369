/*
 * Runs one repetition of a pulse-output test on the bench and records the pulse counts of each
 * water meter against the reference flow meter. Execute first checks that the flow meter can cover
 * the test's temperature limits, then hands control to RunTestSteps. RunTestSteps moves through a
 * fixed chain of states: measure, start the pump, wait, open the stop backflow valve, wait, set
 * the flow, wait for temperature, then measure or simulate. Each state reuses the same UI check
 * and sensor-read operations, and all steps read and write the shared static ProcessData. After
 * RunTestSteps returns, Execute closes any open pulse form and decides whether to stop the control
 * board.
 */
using log4net;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using Config.Entities;
using Results;
using Results.Entities;
using MELSAVIA;
using MELSAVIA.Resources;
using MELSAVIA.Rig.Configs;
using MELSAVIA.Rig.ControlBoard.Uni;
using MELSAVIA.Rig.GenericDevices;
using MELSAVIA.Rig.Operations;
using MELSAVIA.Rig.Sequences;
using MELSAVIA.UiBridge;
using Common;

namespace MELSAVIA.Rig.TestMethods.PulsesTest
{
  public class PulseOutputsTestSeq : SequenceBase
  {
    private static readonly ILog log = LogManager.GetLogger(typeof (PulseOutputsTestSeq));
    /// <summary>
    /// Set on the UI thread by OpenWMPulsesForm. It is cleared in both RunTestSteps and Execute, so
    /// a later close check finds nothing to close.
    /// </summary>
    private Form modelessDlg;

    /// <summary>
    /// Picks the form size from Data.WMsCount. More than 12 gives the 24-position form, 7 to 12
    /// gives the 12-position form, and 6 or fewer gives the basic form; for example, 10 meters
    /// select WMPulsesForm12. The form is stored through myRef but shown through this, so callers
    /// pass the same instance, as the Invoke call does.
    /// </summary>
    private void OpenWMPulsesForm(PulseOutputsTestSeq myRef, IList<IWaterMeter> waterMeters)
    {
      if (Data.WMsCount > 12)
        myRef.modelessDlg = new WMPulsesForm24(waterMeters);
      else if (Data.WMsCount > 6)
        myRef.modelessDlg = new WMPulsesForm12(waterMeters);
      else
        myRef.modelessDlg = new WMPulsesForm(waterMeters);
      this.modelessDlg.Show();
    }

    /// <summary>
    /// Always returns a list with exactly one event: either the result of RunTestSteps or
    /// ConfigurationError.
    /// </summary>
    public IList<Event> Execute(
      Test test,
      int repetitionNr,
      bool isLastRepetition,
      TestParams testParams,
      DebugMode mode)
    {
      // Only a single-range flow meter is checked. When GetRange returns -1 for the test's limits,
      // the method returns before any device is touched or the board is stopped.
      if (ProcessData.outPath.FlowMeter is IFlowMeterSingle && (ProcessData.outPath.FlowMeter as IFlowMeterSingle).GetRange(test.TempLimLo, test.TempLimHi) == -1)
      {
        Bridge.OnError(this, Strings.Flow_meter_temperature_range_does_not_fit_this_test_conditions);
        return new List<Event>()
        {
          Event.ConfigurationError
        };
      }
      // The "as" cast leaves controlBoard null when the main board is not a UniCB. RunTestSteps
      // skips the filter setup in that case.
      UniCB controlBoard = StateMachine.ControlBoardMain as UniCB;
      // New operations are made for each repetition, so no state carries over from an earlier run.
      this.checkUiOp = new CheckUIOp(true);
      this.processDataLoggingOp = new ProcessDataLoggingOp(SequenceBase.processDataLogger, this, false);
      Event eventOut = this.RunTestSteps(test, repetitionNr, testParams, mode, controlBoard);
      // The form is closed only when it reports that it has not completed yet. The reference is
      // dropped either way.
      if (this.modelessDlg is IHasCompleted modelessDlg && !modelessDlg.Completed)
        Bridge.OnCloseModelessForm(this, null);
      this.modelessDlg = null;
      // After a Done or other result on a non-last repetition, the board keeps running for the
      // next repetition. Only the last repetition, or one of the listed stop or error events,
      // stops all outputs.
      if (isLastRepetition || eventOut == Event.UiCmdStop || eventOut == Event.OpArgumentError || eventOut == Event.RecoverableError || eventOut == Event.ErrorFlagsStop || eventOut == Event.Error || eventOut == Event.ConfigurationError)
        controlBoard.StopAll(false);
      return new List<Event>()
      {
        eventOut
      };
    }

    /// <summary>
    /// Each stage builds a State, enters it, then polls StateMachine.WaitRunDevsRunOps until that
    /// stage's exit event appears. A UiCmdStop or error ends the method at once with that event.
    /// Only the non-simulated path fills in results. Both the real and the FakeScript path finish
    /// through the shared tail and return Done.
    /// </summary>
    private Event RunTestSteps(
      Test test,
      int repetitionNr,
      TestParams testParams,
      DebugMode mode,
      UniCB controlBoard)
    {
      float num1 = 4.5f;
      IList<Event> eventList;
      if (controlBoard != null)
      {
        // There are eight filter slots, indexed by reader Position 1 to 8. For example, a pulse
        // reader at position 3 writes filters[2]. Slots with no pulse reader, and readers outside
        // 1 to 8, leave a 0.
        int[] filters = new int[8];
        if (ProcessData.sensPath != null && ProcessData.sensPath.RegisterReaders != null)
        {
          foreach (IRegReader registerReader in (IEnumerable<IRegReader>) ProcessData.sensPath.RegisterReaders)
          {
            if (registerReader is IRegReaderPulses regReader && regReader.Position >= 1 && regReader.Position <= 8)
              filters[regReader.Position - 1] = regReader.Filter;
          }
        }
        controlBoard.SetFiltersPidShortPulses(filters, ProcessData.outPath.PidCoef, test.ShortPulses);
      }
      // Holds one read operation for each sensor that is present, each writing into its
      // ProcessData field by ref. The same list is added to every later state, so readings keep
      // updating throughout the test. The electric meters are read through IPressureMeter. The
      // four reference temperature meters are added whenever heatMetersPath is non-null.
      IList<IOperation> op = new List<IOperation>();
      if (ProcessData.benchPath.TempMtrUp != null)
        op.Add(ProcessData.benchPath.TempMtrUp.ReadTempOp(ref ProcessData.TempUp));
      if (ProcessData.benchPath.TempMtrDown != null)
        op.Add(ProcessData.benchPath.TempMtrDown.ReadTempOp(ref ProcessData.TempDown));
      if (ProcessData.outPath.TempMtrDiv != null)
        op.Add(ProcessData.outPath.TempMtrDiv.ReadTempOp(ref ProcessData.TempDiv));
      if (ProcessData.benchPath.PressMtrUp != null)
        op.Add(ProcessData.benchPath.PressMtrUp.ReadPressureOp(ref ProcessData.PressUp));
      if (ProcessData.benchPath.PressMtrDown != null)
        op.Add(ProcessData.benchPath.PressMtrDown.ReadPressureOp(ref ProcessData.PressDown));
      if (ProcessData.benchPath.PressMtrDelta != null)
        op.Add(ProcessData.benchPath.PressMtrDelta.ReadPressureOp(ref ProcessData.PressDelta));
      if (ProcessData.benchPath.ElectricMtrUp != null)
        op.Add(((IPressureMeter) ProcessData.benchPath.ElectricMtrUp).ReadPressureOp(ref ProcessData.ElectricUp));
      if (ProcessData.benchPath.ElectricMtrDown != null)
        op.Add(((IPressureMeter) ProcessData.benchPath.ElectricMtrDown).ReadPressureOp(ref ProcessData.ElectricDown));
      if (ProcessData.benchPath.ElectricMtrDelta != null)
        op.Add(((IPressureMeter) ProcessData.benchPath.ElectricMtrDelta).ReadPressureOp(ref ProcessData.ElectricDelta));
      if (ProcessData.heatMetersPath != null)
        op.Add(ProcessData.heatMetersPath.TMeterRefWarm1.ReadTempOp(ref ProcessData.TempRefHi1));
      if (ProcessData.heatMetersPath != null)
        op.Add(ProcessData.heatMetersPath.TMeterRefWarm2.ReadTempOp(ref ProcessData.TempRefHi2));
      if (ProcessData.heatMetersPath != null)
        op.Add(ProcessData.heatMetersPath.TMeterRefCold1.ReadTempOp(ref ProcessData.TempRefLo1));
      if (ProcessData.heatMetersPath != null)
        op.Add(ProcessData.heatMetersPath.TMeterRefCold2.ReadTempOp(ref ProcessData.TempRefLo2));
      int testVolumePulses = Convert.ToInt32((double) test.Volume / ProcessData.outPath.FlowMeter.LtrPerPulse);
      Bridge.OnTestSelected(this, new TestSelectedEventArgs(test, repetitionNr, ProcessData.inPath, ProcessData.benchPath, ProcessData.outPath, ProcessData.sensPath, ProcessData.heatMetersPath));
      string testName = Results.Utils.GetTestName(test.Name, test.Repeats, repetitionNr);
      // This first state only measures. The loop ends once no operation reports Busy. Error is
      // checked before the stop command here.
      State.Create(string.Format("{0}({1}) : Measuring process data", test.Method, test.Name)).AddOperation(this.checkUiOp).AddOperations(op).EnterState();
      do
      {
        eventList = StateMachine.WaitRunDevsRunOps(false);
        if (eventList.Contains(Event.Error))
          return Event.Error;
        if (this.TestAndLogUiCmdStop(test, eventList))
          return Event.UiCmdStop;
      }
      while (eventList.Contains(Event.Busy));
      Bridge.OnTestProgress(this, new TestProgressEventArgs(test, repetitionNr, Progress.PreTest));
      // flowSetStartTime marks the start of the pump and flow-setting phase. It is subtracted
      // later to give flowSetTime.
      ProcessData.TestStartTime = DateTime.Now;
      int flowSetStartTime = StateMachine.Time;
      Bridge.OnActivity(this, Strings.Starting_the_pump);
      // Only a pump of type IPumpFM is switched on with the test's power. The valve operation for
      // the pump is added whenever a pump exists. The loop waits until the valves are no longer
      // busy.
      if (ProcessData.inPath.Pump is IPumpFM pump)
        pump.TurnOn(test.PumpPower);
      State.Create(string.Format("{0}({1}) : Starting the pump", test.Method, test.Name)).AddOperation(this.checkUiOp).AddOperations(op).AddOperation(ProcessData.inPath.Pump == null ? (IOperation) null : controlBoard.SetValvesOp(ProcessData.inPath.Pump, (IValve) null)).EnterState();
      do
      {
        eventList = StateMachine.WaitRunDevsRunOps(false);
        Bridge.OnTestProgress(this, new TestProgressEventArgs(test, repetitionNr, Progress.PreTest));
        if (this.TestAndLogUiCmdStop(test, eventList))
          return Event.UiCmdStop;
        if (eventList.Contains(Event.Error))
          return Event.Error;
      }
      while (eventList.Contains(Event.ValvesBusy));
      // The optional waits run only when their time is positive. They end only on TimerExpired and
      // check for stop but not for Error.
      if (test.TimePump2StartV > 0)
      {
        State.Create(string.Format("{0}({1}) : Waiting after the pump started", test.Method, test.Name)).AddOperation(this.checkUiOp).AddOperations(op).AddOperation(new TimerOp(test.TimePump2StartV)).EnterState();
        do
        {
          eventList = StateMachine.WaitRunDevsRunOps(false);
          Bridge.OnTestProgress(this, new TestProgressEventArgs(test, repetitionNr, Progress.PreTest));
          if (this.TestAndLogUiCmdStop(test, eventList))
            return Event.UiCmdStop;
        }
        while (!eventList.Contains(Event.TimerExpired));
      }
      // This step is skipped when the bench has no stop backflow valve. Otherwise it waits for
      // ValvesSet, going through ControlBoardMain cast to IValveControl.
      if (ProcessData.benchPath.StopBFValve != null)
      {
        State.Create(string.Format("{0}({1}) : Opening the stop backflow valve", test.Method, test.Name)).AddOperation(this.checkUiOp).AddOperations(op).AddOperation(((IValveControl) StateMachine.ControlBoardMain).SetValvesOp(ProcessData.benchPath.StopBFValve, (IValve) null)).EnterState();
        do
        {
          eventList = StateMachine.WaitRunDevsRunOps(false);
          if (this.TestAndLogUiCmdStop(test, eventList))
            return Event.UiCmdStop;
          if (eventList.Contains(Event.Error))
            return Event.Error;
        }
        while (!eventList.Contains(Event.ValvesSet));
      }
      if (test.TimeBeforeFlow > 0)
      {
        State.Create(string.Format("{0}({1}) : Waiting before flow setting process starts", test.Method, test.Name)).AddOperation(this.checkUiOp).AddOperations(op).AddOperation(new TimerOp(test.TimeBeforeFlow)).EnterState();
        do
        {
          eventList = StateMachine.WaitRunDevsRunOps(false);
          Bridge.OnTestProgress(this, new TestProgressEventArgs(test, repetitionNr, Progress.PreTest));
          if (this.TestAndLogUiCmdStop(test, eventList))
            return Event.UiCmdStop;
        }
        while (!eventList.Contains(Event.TimerExpired));
      }
      Bridge.OnActivity(this, Strings.Setting_the_flow);
      // The stage ends on Next or FlowReached. OpArgumentError is checked first and returned as
      // is. A regulating-valve timeout shows an error and returns RecoverableError, which Execute
      // treats as a reason to stop the board.
      State.Create(string.Format("{0}({1}) : Setting the flow", test.Method, test.Name)).AddOperation(this.checkUiOp).AddOperations(op).AddOperation(controlBoard.SetFlowOp(test.QfromM3ph(), test.QtoM3ph(), ProcessData.RefFlow, 300)).EnterState();
      do
      {
        eventList = StateMachine.WaitRunDevsRunOps(false);
        Bridge.OnTestProgress(this, new TestProgressEventArgs(test, repetitionNr, Progress.PreTest));
        if (eventList.Contains(Event.OpArgumentError))
          return Event.OpArgumentError;
        if (this.TestAndLogUiCmdStop(test, eventList))
          return Event.UiCmdStop;
        if (eventList.Contains(Event.RegulValveTimeOut))
        {
          Bridge.OnError(this, Strings.Flow_adjustment_failed);
          return Event.RecoverableError;
        }
      }
      while (!eventList.Contains(Event.Next) && !eventList.Contains(Event.FlowReached));
      // Measured in StateMachine.Time units from just before the pump started. It covers the pump,
      // wait, valve and flow stages.
      int flowSetTime = StateMachine.Time - flowSetStartTime;
      // The stage runs only when TempControl is set and both bench temperature meters exist. It
      // ends on Next, or once TempUp and TempDown both lie within the inclusive limits. For
      // example, with limits 20 to 30, TempUp 25 and TempDown 31 keep it waiting.
      if (!string.IsNullOrEmpty(test.TempControl) && ProcessData.benchPath.TempMtrUp != null && ProcessData.benchPath.TempMtrDown != null)
      {
        Bridge.OnActivity(this, Strings.Setting_temperature);
        State.Create(string.Format("{0}({1}) : Wait until the water temperature is within limits", test.Method, test.Name)).AddOperation(this.checkUiOp).AddOperations(op).EnterState();
        do
        {
          eventList = StateMachine.WaitRunDevsRunOps(false);
          if (this.TestAndLogUiCmdStop(test, eventList))
            return Event.UiCmdStop;
        }
        while (!eventList.Contains(Event.Next) && (!((double) test.TempLimLo <= (double) ProcessData.TempUp.Val) || !((double) ProcessData.TempUp.Val <= (double) test.TempLimHi) || !((double) test.TempLimLo <= (double) ProcessData.TempDown.Val) || !((double) ProcessData.TempDown.Val <= (double) test.TempLimHi)));
      }
      // Invoke runs OpenWMPulsesForm synchronously on the main window's thread, because Windows
      // Forms controls belong to the thread that creates them.
      Program.MainWnd.Invoke(new PulseOutputsTestSeq.ErrorsFormDlgt(this.OpenWMPulsesForm), this, SequenceBase.WaterMeters);
      int time3 = StateMachine.Time;
      float val1 = (float)ProcessData.RefFlow.Val;
      // Only live-camera readers that report Detected take part in the camera measurement.
      List<IRegReaderLiveCamera> regReaderLiveCameraList = new List<IRegReaderLiveCamera>();
      foreach (IRegReader registerReader in (IEnumerable<IRegReader>) ProcessData.sensPath.RegisterReaders)
      {
        if (registerReader is IRegReaderLiveCamera register && register.Detected)
          regReaderLiveCameraList.Add(register);
      }
      List<ICamera> iCameraList = new List<ICamera>();
      foreach (IRegReaderLiveCamera regReaderLiveCamera in regReaderLiveCameraList)
      {
        // A camera shared by several readers is cleared only once, and before any reader registers
        // its region. Clearing per reader would wipe the regions already registered by the others.
        if (regReaderLiveCamera.Camera != null && !iCameraList.Contains(regReaderLiveCamera.Camera))
        {
          regReaderLiveCamera.Camera.ClearRoiParams();
          iCameraList.Add(regReaderLiveCamera.Camera);
        }
      }
      foreach (IRegReaderLiveCamera regReaderLiveCamera in regReaderLiveCameraList)
        regReaderLiveCamera.RegisterRoiToCamera();
      List<IOperation> cameraMeasurementOps = new List<IOperation>();
      // There is one measurement operation per distinct camera, not per reader.
      foreach (ICamera iCamera in iCameraList)
        cameraMeasurementOps.Add(iCamera.MeasurementOp());
      Bridge.OnActivity(this, Strings.Test_in_progress);
      // In FakeScript mode a 5-unit timer stands in for the test. No measurement is taken, no
      // result is written, and the method goes straight to the shared tail.
      if (mode == DebugMode.FakeScript)
      {
        num1 *= 0.6f;
        State.Create(string.Format("{0}({1}) : Simulating the test", test.Method, test.Name)).AddOperation(this.checkUiOp).AddOperations(op).AddOperation(new TimerOp(5)).EnterState();
        do
        {
          eventList = StateMachine.WaitRunDevsRunOps(false);
          if (eventList.Contains(Event.Error))
            return Event.Error;
          if (this.TestAndLogUiCmdStop(test, eventList))
            return Event.UiCmdStop;
        }
        while (!eventList.Contains(Event.TimerExpired));
      }
      else
      {
        // The camera measurement operations start together with the test state. The loop waits for
        // the board to report TestInProgress.
        State.Create(string.Format("{0}({1}) : Starting the test", test.Method, test.Name)).AddOperation(this.checkUiOp).AddOperations(op).AddOperations(cameraMeasurementOps).EnterState();
        do
        {
          eventList = StateMachine.WaitRunDevsRunOps(false);
          if (eventList.Contains(Event.Error))
            return Event.Error;
          if (this.TestAndLogUiCmdStop(test, eventList))
            return Event.UiCmdStop;
        }
        while (!eventList.Contains(Event.TestInProgress));
        this.queryEnd1 = controlBoard.QueryMeasurementEndOp();
        ProcessData.StartNewStatistics(ProcessData.outPath.FlowMeter, ProcessData.BatchRslts.Batch.BatchNr, test, repetitionNr, 0);
        // Each pass reads registers, temperatures, pressures and ambient values, then samples the
        // reference frequency and flow into the statistics. RefFlowStat later supplies the flow
        // mean, first, last, min and max. Only TestCompleted leaves the loop normally.
        while (true)
        {
          Event readEvent = this.ReadRegistersTempPressAmbient(cameraMeasurementOps, true);
          if (readEvent == Event.TestCompleted)
            break;
          if (readEvent == Event.UiCmdStop)
            return Event.UiCmdStop;
          if (readEvent == Event.Error)
            return Event.Error;
          ProcessData.RefFrequency.Val = controlBoard.RefFrequency;
          ProcessData.RefFlow.Val = ProcessData.outPath.FlowMeter.ReadFlow();
          ProcessData.UpdateAllStatistics();
          Bridge.OnTestProgress(this, new TestProgressEventArgs(test, repetitionNr, Progress.Running));
        }
        Bridge.OnActivity(this, Strings.Adjustment_in_progress);
        ProcessData.TestEndTime = DateTime.Now;
        // If the operator stops while the begin form is being closed, the method returns UiCmdStop
        // and nothing is recorded.
        if (UIFlowControl.Stop == this.WaitBeginFormClosed())
          return Event.UiCmdStop;
        // When no result exists for this test name and part, nothing is recorded or announced, but
        // the method still ends with Done.
        TestRslt testRslt = ProcessData.BatchRslts.GetTestRslt(testName, test.Part);
        bool estError = false;
        if (testRslt != null)
        {
          Results.Utils.GetCounterStates(testRslt, Program.LocalSettings.Counters);
          this.UpdateTempPressDensAmb(testRslt);
          testRslt.MethodClass = MelsaviaComponents.FindComponent(test.Method).ClassName;
          testRslt.StartTime = ProcessData.TestStartTime;
          testRslt.EndTime = ProcessData.TestEndTime;
          testRslt.FlowSetTime = flowSetTime;
          testRslt.TestTime = controlBoard.TestTime;
          // The master volume is raw litres per pulse times reference pulses. For example, 0.1 ×
          // 5000 = 500, and with TestTime 600 the flow is 3.6 × 500 / 600 = 3.0. This method takes
          // no scale or diverter readings, so those fields are set to zero.
          testRslt.PulsesMaster = (double) controlBoard.RefPulses;
          testRslt.MassStartRaw = 0.0;
          testRslt.MassStart = 0.0;
          testRslt.MassEndRaw = 0.0;
          testRslt.MassEnd = 0.0;
          testRslt.MassOfEvapWater = 0.0;
          testRslt.ConstMasterRaw = ProcessData.outPath.FlowMeter.LtrPerPulse;
          testRslt.VolumeMaster = testRslt.ConstMasterRaw * testRslt.PulsesMaster;
          testRslt.Flow = 3.6 * testRslt.VolumeMaster / testRslt.TestTime;
          // The corrected constant depends on the flow just computed and on TempDownMean already
          // on testRslt, so it must come after Flow. VolumeCTV uses the corrected constant, while
          // VolumeMaster keeps the raw one.
          testRslt.ConstMasterCorr = ProcessData.outPath.FlowMeter.LtrPerPulseCorrected(testRslt.Flow, testRslt.TempDownMean);
          testRslt.ConstMaster = testRslt.ConstMasterCorr;
          testRslt.VolumeCTV = testRslt.ConstMaster * testRslt.PulsesMaster;
          testRslt.ErrorMaster = 0.0;
          testRslt.FlowMean = Convert.ToSingle(ProcessData.RefFlowStat.Average);
          testRslt.FlowStart = Convert.ToSingle(ProcessData.RefFlowStat.First);
          testRslt.FlowEnd = Convert.ToSingle(ProcessData.RefFlowStat.Last);
          testRslt.FlowMin = Convert.ToSingle(ProcessData.RefFlowStat.Min);
          testRslt.FlowMax = Convert.ToSingle(ProcessData.RefFlowStat.Max);
          testRslt.DiverterStart = 0.0f;
          testRslt.DiverterEnd = 0.0f;
          long infoFlags = 0L;
          // Without an error-flag component, both the error and info flags stay 0.
          testRslt.ErrorFlags = ProcessData.ErrorFlagsComp == null ? 0L : ProcessData.ErrorFlagsComp.GetErrorFlags(testRslt, false, false, 0.0f, 0.0f, out infoFlags, out estError);
          testRslt.InfoFlags = infoFlags;
          // Positions are 0-based here, but PartNr and TestTimeWM take 1-based numbers. The reader
          // is taken from the same index as the position. Only positions whose part fits the test
          // are filled.
          for (int index = 0; index < ProcessData.BatchRslts.WMPositionsCount; ++index)
          {
            if (test.IsPartCompatible(Utils.PartNr(index + 1, ProcessData.BatchRslts.Batch.Compound)))
            {
              MeterTestRslt meterTestRslt = ProcessData.BatchRslts.GetMeterTestRslt(testName, index, default (CompoundMeterId));
              IRegReader registerReader = ProcessData.sensPath.RegisterReaders[index];
              if (meterTestRslt != null && registerReader != null)
              {
                meterTestRslt.RegReaderType = (int) registerReader.RegisterReaderType;
                meterTestRslt.PulsesPerLiter = registerReader.PulsesPerLtr;
                meterTestRslt.PulsesMeter = (double) registerReader.WMPulses;
                meterTestRslt.PulsesMaster = (double) registerReader.WMRefPulses;
                meterTestRslt.VolumeStart = 0.0;
                meterTestRslt.VolumeEnd = 0.0;
                meterTestRslt.VolumeMeter = meterTestRslt.PulsesMeter * (double) registerReader.LtrsPerPulse;
                meterTestRslt.VolumeRef = meterTestRslt.PulsesMaster * testRslt.ConstMaster;
                meterTestRslt.TestTime = controlBoard.TestTimeWM(index + 1);
                meterTestRslt.Error = 0.0;
                // Pass or fail rests only on the meter's pulse count, and Error stays 0. For
                // example, with MinPulsesCount 10, a meter that gave 9 pulses fails.
                // testRslt.TestDone becomes true only if at least one meter was filled.
                meterTestRslt.Passed = meterTestRslt.PulsesMeter >= (double) testParams.MinPulsesCount;
                meterTestRslt.TestDone = true;
                testRslt.TestDone = true;
              }
            }
          }
          // When BenchInfo is missing, the bench id defaults to 1 and the name to "testbench".
          // Each absent device is recorded with an empty name.
          testRslt.Components = Components.UpdateList(ProcessData.BatchRslts.ComponentsList, new Components(ProcessData.BenchInfo != null ? ProcessData.BenchInfo.TestBenchId : 1, ProcessData.BenchInfo != null ? ProcessData.BenchInfo.TestBenchName : "testbench", ProcessData.inPath.Pump != null ? ProcessData.inPath.Pump.Name : string.Empty, ProcessData.outPath.FlowMeter != null ? ProcessData.outPath.FlowMeter.Name : string.Empty, ProcessData.outPath.Scale != null ? ProcessData.outPath.Scale.Name : string.Empty, ProcessData.outPath.RegValve != null ? ProcessData.outPath.RegValve.Name : string.Empty, ProcessData.outPath.Diverter != null ? ProcessData.outPath.Diverter.Name : string.Empty));
          if (ProcessData.ErrorFlagsComp != null)
          {
            // Meter-level flags are recomputed from each meter's whole set of test results. Empty
            // or disabled positions are skipped.
            for (int index = 0; index < ProcessData.BatchRslts.WMPositionsCount; ++index)
            {
              if (ProcessData.BatchRslts.Batch.WaterMeters[index] != null && !ProcessData.BatchRslts.Batch.WaterMeters[index].Disabled)
              {
                long infoFlag;
                ProcessData.BatchRslts.Batch.WaterMeters[index].ErrorFlags = ProcessData.ErrorFlagsComp.GetWMtrErrorFlags(ProcessData.BatchRslts.Batch.WaterMeters[index].MeterTestRslts, out infoFlag);
                ProcessData.BatchRslts.Batch.WaterMeters[index].InfoFlags = infoFlag;
              }
            }
          }
          Bridge.OnTestCompleted(this, new TestCompletedEventArgs(testName, testRslt));
        }
      }
      // This shared tail runs after both the simulated and the measured path. It closes the pulse
      // form if it is still open and appends a CSV line for the test to the results log.
      Bridge.OnPulsesTestInProgress(this, new PulsesTestInProgressEventArgs(testName, testParams.MinPulsesCount));
      if (this.modelessDlg is IHasCompleted modelessDlg && !modelessDlg.Completed)
        Bridge.OnCloseModelessForm(this, null);
      this.modelessDlg = null;
      Bridge.OnTestProgress(this, new TestProgressEventArgs(test, repetitionNr, Progress.Ended));
      SequenceBase.allResults.Info(this.TestResult2CsvLine(testName, test.Part));
      return Event.Done;
    }

    /// <summary>
    /// Its signature matches OpenWMPulsesForm, so that method can be passed to Control.Invoke.
    /// </summary>
    private delegate void ErrorsFormDlgt(PulseOutputsTestSeq myRef, IList<IWaterMeter> waterMeters);
  }
}
