/*
 * Runs one repetition of a flying-start mass-collection flow test on a universal control board,
 * then turns the weighed water into a reference volume and per-meter errors. Execute first checks
 * the devices and volumes. It then moves the rig through a fixed chain of states: reading process
 * data, draining, starting the pump, optional waits, setting the flow, waiting for the
 * temperature, weighing the start mass, the first test part, weighing the end mass, the second
 * test part and resetting the valves. Each state is built with State.Create and polled through
 * StateMachine.WaitRunDevsRunOps until a closing event arrives, and every early exit goes through
 * EndExecution. Device values, statistics and results live in the static ProcessData, shared by
 * all these steps. The result branch depends on which parameter set is given: compound, heat
 * meters or single meters.
 */
using System;
using System.Collections.Generic;
using Common;
using Config.Entities;
using log4net;
using Results;
using Results.Entities;
using MELSAVIA.Rig.ControlBoard;
using MELSAVIA.Rig.ControlBoard.Uni;
using MELSAVIA.Rig.GenericDevices;
using MELSAVIA.Rig.Operations;
using MELSAVIA.Rig.Sequences;
using MELSAVIA.Rig.TestMethods.FlyingStartMassCollProlonged.Compound;
using MELSAVIA.Rig.TestMethods.FlyingStartMassCollProlonged.HeatMeters;
using MELSAVIA.Rig.TestMethods.FlyingStartMassCollProlonged.Single;
using MELSAVIA.Rig.TestMethods.iPerlCommunication.iPerlHead;
using MELSAVIA.Resources;
using MELSAVIA.UiBridge;

namespace MELSAVIA.Rig.TestMethods.FlyingStartMassCollProlonged
{
  /// <summary>
  /// Sequence for the flying-start mass-collection method. Callers use the static CheckDeviceCaps
  /// to test whether a device set fits, and Execute to run one repetition. The remaining members
  /// are helpers for Execute.
  /// </summary>
  public class FlyingStartMassCollProlongedSeq : SequenceBase
  {
    private static readonly ILog log = LogManager.GetLogger(typeof (FlyingStartMassCollProlongedSeq));

    /// <summary>
    /// Checks, in order, the board type, the scale, the diverter, the flow meter and the regulation
    /// valve. It returns false at the first failed check, with message set to "TestName: reason",
    /// so only one missing device is reported at a time. On success message is empty and the result
    /// is true.
    /// </summary>
    public static bool CheckDeviceCaps(Test test, OutputPath devices, out string message)
    {
      if (!(StateMachine.ControlBoardMain is UniCB))
      {
        message = string.Format("{0}: {1}", test.Name, Strings.Test_bench_does_not_suport_selected_test_method);
        return false;
      }
      if (!(devices.Scale is IScale))
      {
        message = string.Format("{0}: {1}", test.Name, Strings.Missing_a_scale);
        return false;
      }
      if (devices.Diverter == null)
      {
        message = string.Format("{0}: {1}", test.Name, Strings.Missing_a_diverter);
        return false;
      }
      if (devices.FlowMeter == null)
      {
        message = string.Format("{0}: {1}", test.Name, Strings.Missing_a_flow_meter);
        return false;
      }
      if (devices.RegValve == null)
      {
        message = string.Format("{0}: {1}", test.Name, Strings.Missing_a_regulation_valve);
        return false;
      }
      message = string.Empty;
      return true;
    }

    /// <summary>
    /// Returns a list with a single event that tells the caller how the repetition ended: Done,
    /// UiCmdStop, Error, RecoverableError, OpArgumentError, ConfigurationError or ErrorFlagsStop.
    /// The tank volume is taken from the first non-null parameter set, in the order single,
    /// compound, heat meters. Later, a non-null compound or heat-meter set chooses how meter
    /// results are computed.
    /// </summary>
    public IList<Event> Execute(
      Test test,
      int repetitionNr,
      bool isLastRepetition,
      Rig.TestMethods.FlyingStartMassCollProlonged.Single.TestParams singleTestParams,
      Rig.TestMethods.FlyingStartMassCollProlonged.Compound.TestParams compoundTestParams,
      Rig.TestMethods.FlyingStartMassCollProlonged.HeatMeters.TestParams heatMetersTestParams,
      DebugMode debugLevel)
    {
      // In simulated-device mode no hardware state is entered; Simulate fills in fabricated
      // results instead.
      if (debugLevel == DebugMode.SimulatedDevices)
        return Simulate(test, repetitionNr, isLastRepetition, singleTestParams, compoundTestParams, heatMetersTestParams);
      UniCB controlBoardMain = StateMachine.ControlBoardMain as UniCB;
      IScale scale = ProcessData.outPath.Scale as IScale;
      // The temperature-range check runs only for single flow meters. GetRange returning -1 means
      // the test's temperature band fits none of the meter's ranges, and the test stops as a
      // configuration error before any valve moves.
      if (ProcessData.outPath.FlowMeter is IFlowMeterSingle && (ProcessData.outPath.FlowMeter as IFlowMeterSingle).GetRange(test.TempLimLo, test.TempLimHi) == -1)
      {
        Bridge.OnError(this, Strings.Flow_meter_temperature_range_does_not_fit_this_test_conditions);
        return new List<Event>()
        {
          Event.ConfigurationError
        };
      }
      float volumeToTank = singleTestParams != null ? singleTestParams.VolumeToTank : (compoundTestParams != null ? compoundTestParams.VolumeToTank : heatMetersTestParams.VolumeToTank);
      // The float 0.95 is promoted to double here, so the limit is 95 percent of the scale
      // capacity. For example, with a capacity of 200 the largest accepted tank volume is 190.
      if ((double) volumeToTank > 0.949999988079071 * (double) scale.Capacity)
      {
        Bridge.OnError(this, Strings.Volume_to_tank_exceeds_the_scale_capacity);
        return new List<Event>() { Event.ConfigurationError };
      }
      // The tank part is collected inside the flowing test, so it cannot be larger than the whole
      // test volume.
      if ((double) volumeToTank > (double) test.Volume)
      {
        Bridge.OnError(this, Strings.Volume_to_tank_is_larger_then_the_test_volume);
        return new List<Event>() { Event.ConfigurationError };
      }
      IList<Event> events = new List<Event>();
      int massStartTime = 0;
      int massEndTime = 0;
      // A new UI-check operation and a new logging operation are made for each run. The logging
      // operation gets a flag that is true only when heat-meter parameters are present.
      checkUiOp = new Rig.Operations.CheckUIOp(true);
      processDataLoggingOp = new ProcessDataLoggingOp(SequenceBase.processDataLogger, this, heatMetersTestParams != null);
      if (controlBoardMain != null)
      {
        // Eight filter slots, indexed by register-reader Position 1..8. Slots without a pulse
        // reader, and readers whose position falls outside 1..8, stay at filter 0.
        int[] filters = new int[8];
        if (ProcessData.sensPath != null)
        {
          if (ProcessData.sensPath.RegisterReaders != null)
          {
            foreach (IRegReader registerReader in ProcessData.sensPath.RegisterReaders)
            {
              if (registerReader is IRegReaderPulses regReaderPulses && regReaderPulses.Position >= 1 && regReaderPulses.Position <= filters.Length)
                filters[regReaderPulses.Position - 1] = regReaderPulses.Filter;
            }
          }
        }
        // The reader filters, the flow meter's PID coefficients and the short-pulse setting are
        // sent to the board once, before any state is entered.
        controlBoardMain.SetFiltersPidShortPulses(filters, ProcessData.outPath.PidCoef, test.ShortPulses);
      }
      // These read operations are added to nearly every following state, so that temperatures,
      // pressures and electric values keep updating into ProcessData during the whole run. A meter
      // that is not configured adds no operation.
      IList<IOperation> operations = new List<IOperation>();
      if (ProcessData.benchPath.TempMtrUp != null)
        operations.Add(ProcessData.benchPath.TempMtrUp.ReadTempOp(ref ProcessData.TempUp));
      if (ProcessData.benchPath.TempMtrDown != null)
        operations.Add(ProcessData.benchPath.TempMtrDown.ReadTempOp(ref ProcessData.TempDown));
      if (ProcessData.outPath.TempMtrDiv != null)
        operations.Add(ProcessData.outPath.TempMtrDiv.ReadTempOp(ref ProcessData.TempDiv));
      if (ProcessData.benchPath.PressMtrUp != null)
        operations.Add(ProcessData.benchPath.PressMtrUp.ReadPressureOp(ref ProcessData.PressUp));
      if (ProcessData.benchPath.PressMtrDown != null)
        operations.Add(ProcessData.benchPath.PressMtrDown.ReadPressureOp(ref ProcessData.PressDown));
      if (ProcessData.benchPath.PressMtrDelta != null)
        operations.Add(ProcessData.benchPath.PressMtrDelta.ReadPressureOp(ref ProcessData.PressDelta));
      // The electric meters are read through the pressure-meter interface, and their values go
      // into the Electric* fields.
      if (ProcessData.benchPath.ElectricMtrUp != null)
        operations.Add(((IPressureMeter) ProcessData.benchPath.ElectricMtrUp).ReadPressureOp(ref ProcessData.ElectricUp));
      if (ProcessData.benchPath.ElectricMtrDown != null)
        operations.Add(((IPressureMeter) ProcessData.benchPath.ElectricMtrDown).ReadPressureOp(ref ProcessData.ElectricDown));
      if (ProcessData.benchPath.ElectricMtrDelta != null)
        operations.Add(((IPressureMeter) ProcessData.benchPath.ElectricMtrDelta).ReadPressureOp(ref ProcessData.ElectricDelta));
      // When a heat-meter path exists, all four reference thermometers (two warm, two cold) are
      // read. Their values are used by the temperature-stabilisation check and by UpdateEnergy.
      if (ProcessData.heatMetersPath != null)
        operations.Add(ProcessData.heatMetersPath.TMeterRefWarm1.ReadTempOp(ref ProcessData.TempRefHi1));
      if (ProcessData.heatMetersPath != null)
        operations.Add(ProcessData.heatMetersPath.TMeterRefWarm2.ReadTempOp(ref ProcessData.TempRefHi2));
      if (ProcessData.heatMetersPath != null)
        operations.Add(ProcessData.heatMetersPath.TMeterRefCold1.ReadTempOp(ref ProcessData.TempRefLo1));
      if (ProcessData.heatMetersPath != null)
        operations.Add(ProcessData.heatMetersPath.TMeterRefCold2.ReadTempOp(ref ProcessData.TempRefLo2));
      Event evt = Event.Done;
      // Volumes are turned into flow-meter pulses for the board. For example, a test volume of 100
      // L at 0.01 L per pulse gives 10000 pulses, and a tank volume of 50 L gives 5000.
      // Convert.ToInt32 rounds to the nearest integer.
      int testVolumePulses = Convert.ToInt32((double) test.Volume / (double) ProcessData.outPath.FlowMeter.LtrPerPulse);
      int tankVolumePulses = Convert.ToInt32((double) volumeToTank / (double) ProcessData.outPath.FlowMeter.LtrPerPulse);
      // The first state only gathers process data. The loop polls until Busy is no longer
      // reported, returning early on Error or on a UI stop.
      State.Create(string.Format("{0}({1}) : Measuring process data", test.Method, test.Name)).AddOperation(checkUiOp).AddOperations(operations).EnterState();
      do
      {
        events = StateMachine.WaitRunDevsRunOps();
        if (events.Contains(Event.Error))
        {
          evt = Event.Error;
          return EndExecution(evt, isLastRepetition, controlBoardMain);
        }
        else if (TestAndLogUiCmdStop(test, events))
        {
          evt = Event.UiCmdStop;
          return EndExecution(evt, isLastRepetition, controlBoardMain);
        }
      }
      while (events.Contains(Event.Busy));
      // The UI is told about the selected test and its device paths before any actuator is
      // switched.
      Bridge.OnTestSelected(this, new TestSelectedEventArgs(test, repetitionNr, ProcessData.inPath, ProcessData.benchPath, ProcessData.outPath, ProcessData.sensPath, ProcessData.heatMetersPath));
      string testName = Results.Utils.GetTestName(test.Name, test.Repeats, repetitionNr);
      ProcessData.TestStartTime = DateTime.Now;
      Bridge.OnActivity(this, Strings.Checking_tank_capacity);
      // The flag starts as test.DoDraining and is forced true when the current mass plus the tank
      // volume would reach 95 percent of capacity. For example, with capacity 200, mass 150 and
      // volume 45, the sum is 195, which is at least 190, so the drain path is taken even if
      // DoDraining is false.
      bool no_drain_valve = test.DoDraining;
      if (!no_drain_valve && (double) scale.Mass + (double) volumeToTank >= 0.949999988079071 * (double) scale.Capacity)
        no_drain_valve = true;
      if (no_drain_valve)
      {
        // SetValvesOp takes the valves to open first and those to close second; here only the
        // scale's drain valve is opened. The loop waits until the valves are no longer busy.
        State.Create(string.Format("{0}({1}) : Open the drain valve", test.Method, test.Name)).AddOperation(checkUiOp).AddOperations(operations).AddOperation(controlBoardMain.SetValvesOp(scale.DrainValve, (IValve) null)).EnterState();
        do
        {
          events = StateMachine.WaitRunDevsRunOps();
          if (events.Contains(Event.Error))
          {
            evt = Event.Error;
            return EndExecution(evt, isLastRepetition, controlBoardMain);
          }
          else if (TestAndLogUiCmdStop(test, events))
          {
            evt = Event.UiCmdStop;
            return EndExecution(evt, isLastRepetition, controlBoardMain);
          }
        }
        while (events.Contains(Event.ValvesBusy));
      }
      // Stays null unless a heat-meter prompt is configured. When set, the message-box operation
      // is added to each preparation state so the prompt stays shown while the rig prepares.
      Rig.Operations.MessageBoxOp messageBoxOp = null;
      if (heatMetersTestParams != null && !string.IsNullOrEmpty(heatMetersTestParams.Prompt))
      {
        // Stopping here ends the test as a stop.
        if (UIFlowControl.Stop == WaitBeginFormClosed())
          return EndExecution(Event.UiCmdStop, isLastRepetition, controlBoardMain);
        else
          messageBoxOp = new Rig.Operations.MessageBoxOp(heatMetersTestParams.Prompt);
      }
      Bridge.OnActivity(this, Strings.Starting_the_pump);
      Bridge.OnTestProgress(this, new TestProgressEventArgs(test, repetitionNr, Progress.Prepare));
      // The clock value taken here is the start of the flowSetTime measured after the flow is
      // reached.
      int pumpStartTime = StateMachine.Time;
      // A frequency-driven pump is given the test's pump power. The pump is also switched on
      // through the control board as a valve output in the next state.
      if (ProcessData.inPath.Pump is IPumpFM)
        (ProcessData.inPath.Pump as IPumpFM).TurnOn(test.PumpPower);
      // Unlike the earlier loops, this loop checks for a UI stop before checking for an error. It
      // ends once the pump output no longer reports ValvesBusy.
      State.Create(string.Format("{0}({1}) : Starting the pump", test.Method, test.Name)).AddOperation(checkUiOp).AddOperations(operations).AddOperation(messageBoxOp).AddOperation(ProcessData.inPath.Pump != null ? controlBoardMain.SetValvesOp(ProcessData.inPath.Pump, (IValve) null) : (IOperation) null).EnterState();
      do
      {
        events = StateMachine.WaitRunDevsRunOps();
        Bridge.OnTestProgress(this, new TestProgressEventArgs(test, repetitionNr, Progress.Prepare));
        if (TestAndLogUiCmdStop(test, events))
        {
          evt = Event.UiCmdStop;
          return EndExecution(evt, isLastRepetition, controlBoardMain);
        }
        else if (events.Contains(Event.Error))
        {
          evt = Event.Error;
          return EndExecution(evt, isLastRepetition, controlBoardMain);
        }
      }
      while (events.Contains(Event.ValvesBusy));
      // An optional settling wait after the pump starts. Only the timer expiring or a UI stop ends
      // it; errors are not checked in this loop.
      if (test.TimePump2StartV > 0)
      {
        State.Create(string.Format("{0}({1}) : Waiting after the pump started", test.Method, test.Name)).AddOperation(checkUiOp).AddOperation(new TimerOp(test.TimePump2StartV)).AddOperations(operations).AddOperation(messageBoxOp).EnterState();
        do
        {
          events = StateMachine.WaitRunDevsRunOps();
          Bridge.OnTestProgress(this, new TestProgressEventArgs(test, repetitionNr, Progress.Prepare));
          if (TestAndLogUiCmdStop(test, events))
          {
            evt = Event.UiCmdStop;
            return EndExecution(evt, isLastRepetition, controlBoardMain);
          }
        }
        while (!events.Contains(Event.TimerExpired));
      }
      // The stop-backflow valve is opened only if the bench has one. The loop waits for ValvesSet
      // rather than for ValvesBusy to clear.
      if (ProcessData.benchPath.StopBFValve != null)
      {
        State.Create(string.Format("{0}({1}) : Opening the stop backflow valve", test.Method, test.Name)).AddOperation(checkUiOp).AddOperation(controlBoardMain.SetValvesOp(ProcessData.benchPath.StopBFValve, (IValve) null)).AddOperations(operations).AddOperation(messageBoxOp).EnterState();
        do
        {
          events = StateMachine.WaitRunDevsRunOps();
          if (TestAndLogUiCmdStop(test, events))
          {
            evt = Event.UiCmdStop;
            return EndExecution(evt, isLastRepetition, controlBoardMain);
          }
          else if (events.Contains(Event.Error))
          {
            evt = Event.Error;
            return EndExecution(evt, isLastRepetition, controlBoardMain);
          }
        }
        while (!events.Contains(Event.ValvesSet));
      }
      // An optional wait before flow regulation, handled the same way as the pump settling wait.
      if (test.TimeBeforeFlow > 0)
      {
        State.Create(string.Format("{0}({1}) : Waiting before flow setting process starts", test.Method, test.Name)).AddOperation(checkUiOp).AddOperation(new TimerOp(test.TimeBeforeFlow)).AddOperations(operations).AddOperation(messageBoxOp).EnterState();
        do
        {
          events = StateMachine.WaitRunDevsRunOps();
          Bridge.OnTestProgress(this, new TestProgressEventArgs(test, repetitionNr, Progress.Prepare));
          if (TestAndLogUiCmdStop(test, events))
          {
            evt = Event.UiCmdStop;
            return EndExecution(evt, isLastRepetition, controlBoardMain);
          }
        }
        while (!events.Contains(Event.TimerExpired));
      }
      Bridge.OnActivity(this, Strings.Setting_the_flow);
      // SetFlowOp regulates the flow into the band given by QfromM3ph and QtoM3ph, with
      // ProcessData.RefFlow as its measured input. The wait ends on FlowReached or on Next. A
      // regulation-valve timeout ends the repetition as a recoverable error, and an argument error
      // from the operation ends it at once.
      State.Create(string.Format("{0}({1}) : Setting the flow", test.Method, test.Name)).AddOperation(checkUiOp).AddOperation(controlBoardMain.SetFlowOp(test.QfromM3ph(), test.QtoM3ph(), ProcessData.RefFlow, 300)).AddOperations(operations).AddOperation(messageBoxOp).EnterState();
      do
      {
        events = StateMachine.WaitRunDevsRunOps();
        Bridge.OnTestProgress(this, new TestProgressEventArgs(test, repetitionNr, Progress.Prepare));
        if (events.Contains(Event.OpArgumentError))
        {
          evt = Event.OpArgumentError;
          return EndExecution(evt, isLastRepetition, controlBoardMain);
        }
        else if (TestAndLogUiCmdStop(test, events))
        {
          evt = Event.UiCmdStop;
          return EndExecution(evt, isLastRepetition, controlBoardMain);
        }
        else if (events.Contains(Event.RegulValveTimeOut))
        {
          Bridge.OnError(this, Strings.Flow_adjustment_failed);
          evt = Event.RecoverableError;
          return EndExecution(evt, isLastRepetition, controlBoardMain);
        }
      }
      while (!events.Contains(Event.Next) && !events.Contains(Event.FlowReached));
      // Time from the pump start until the flow was reached, in StateMachine.Time units. It is
      // stored later as the result's FlowSetTime.
      int flowSetTime = StateMachine.Time - pumpStartTime;
      // Heat-meter temperature stabilisation. No user timeout applies here; the loop ends on Next,
      // on a UI stop, or when every stabilisation condition holds at the same check.
      if (heatMetersTestParams != null && ProcessData.heatMetersPath != null)
      {
        Bridge.OnActivity(this, Strings.Setting_temperature);
        int lastTempCheckTime = StateMachine.Time;
        double lastTempWarm = 0.0;
        double lastTempCold = 0.0;
        State.Create(string.Format("{0}({1}) : Check temperature stabilized.", test.Method, test.Name)).AddOperation(checkUiOp).AddOperations(operations).AddOperation(messageBoxOp).EnterState();
        while (true)
        {
          events = StateMachine.WaitRunDevsRunOps();
          if (TestAndLogUiCmdStop(test, events))
          {
            evt = Event.UiCmdStop;
            return EndExecution(evt, isLastRepetition, controlBoardMain);
          }
          else if (events.Contains(Event.Next))
          {
            break;
          }
          else if (ProcessData.TempRefHi1.Val != 0.0 && ProcessData.TempRefHi2.Val != 0.0 && ProcessData.TempRefLo1.Val != 0.0 && ProcessData.TempRefLo2.Val != 0.0)
          {
            // Checks run only after more than 10 time units. A negative difference, meaning the
            // clock went backwards, also forces a check so the loop cannot stall.
            if (StateMachine.Time - lastTempCheckTime > 10 || StateMachine.Time - lastTempCheckTime < 0)
            {
              // Each pair of thermometers is averaged. For example, warm readings of 70.2 and 70.0
              // give 70.1, and their spread of 0.2 must not exceed DeltaTempWarm.
              double tempWarm = (ProcessData.TempRefHi1.Val + ProcessData.TempRefHi2.Val) / 2.0;
              double tempCold = (ProcessData.TempRefLo1.Val + ProcessData.TempRefLo2.Val) / 2.0;
              // Each mean must lie within its band, and must have changed no more than
              // ChangeInTime* since the last check. The first check compares against 0.0, so it
              // passes only if the change limit covers the whole temperature value.
              if ((double) heatMetersTestParams.TempWarmLo <= tempWarm && tempWarm <= (double) heatMetersTestParams.TempWarmHi && (double) heatMetersTestParams.TempColdLo <= tempCold && tempCold <= (double) heatMetersTestParams.TempColdHi && Math.Abs(tempWarm - lastTempWarm) <= (double) heatMetersTestParams.ChangeInTimeWarm && Math.Abs(tempCold - lastTempCold) <= (double) heatMetersTestParams.ChangeInTimeCold && Math.Abs(ProcessData.TempRefHi1.Val - ProcessData.TempRefHi2.Val) <= (double) heatMetersTestParams.DeltaTempWarm && Math.Abs(ProcessData.TempRefLo1.Val - ProcessData.TempRefLo2.Val) <= (double) heatMetersTestParams.DeltaTempCold)
                break;
              // The reference values are updated only after a failed check. The next check
              // therefore measures drift over one interval.
              lastTempCheckTime = StateMachine.Time;
              lastTempWarm = tempWarm;
              lastTempCold = tempCold;
            }
          }
        }
      }
      else if (!string.IsNullOrEmpty(test.TempControl) && ProcessData.benchPath.TempMtrUp != null && ProcessData.benchPath.TempMtrDown != null)
      {
        Bridge.OnActivity(this, Strings.Setting_temperature);
        State.Create(string.Format("{0}({1}) : Wait until the water temperature is within limits", test.Method, test.Name)).AddOperation(checkUiOp).AddOperations(operations).EnterState();
        do
        {
          events = StateMachine.WaitRunDevsRunOps();
          if (TestAndLogUiCmdStop(test, events))
          {
            evt = Event.UiCmdStop;
            return EndExecution(evt, isLastRepetition, controlBoardMain);
          }
        }
        while (!events.Contains(Event.Next) && !(test.TempLimLo <= ProcessData.TempUp.Val && ProcessData.TempUp.Val <= test.TempLimHi && test.TempLimLo <= ProcessData.TempDown.Val && ProcessData.TempDown.Val <= test.TempLimHi));
      }
      // Only live-camera readers that report Detected take part in the camera measurement.
      IList<IRegReaderLiveCamera> regReaderLiveCameraList = new List<IRegReaderLiveCamera>();
      foreach (IRegReader registerReader in ProcessData.sensPath.RegisterReaders)
      {
        if (registerReader is IRegReaderLiveCamera liveCameraReader && liveCameraReader.Detected)
          regReaderLiveCameraList.Add(liveCameraReader);
      }
      // Each distinct camera is cleared once, in this loop, before any reader registers its region
      // of interest in the next loop. Readers that share a camera therefore keep all their
      // regions; clearing inside the registration loop would erase the ones registered before.
      IList<ICamera> camList = new List<ICamera>();
      foreach (IRegReaderLiveCamera liveCameraReader in regReaderLiveCameraList)
      {
        if (liveCameraReader.Camera != null && !camList.Contains(liveCameraReader.Camera))
        {
          camList.Add(liveCameraReader.Camera);
          liveCameraReader.Camera.ClearRoiParams();
        }
      }
      foreach (IRegReaderLiveCamera regReaderLiveCamera in regReaderLiveCameraList)
        regReaderLiveCamera.RegisterRoiToCamera();
      // One measurement operation per camera. These are added to the weighing and test states so
      // that images are taken during the measurement.
      IList<IOperation> camOpList = new List<IOperation>();
      foreach (ICamera cam in camList)
        camOpList.Add(cam.MeasurementOp());
      // When the drain path was taken, DrainTheTank runs and only its UiCmdStop and Error results
      // end the repetition. Otherwise the drain valve is closed before weighing starts.
      if (no_drain_valve)
      {
        Bridge.OnActivity(this, Strings.Closing_the_tank);
        Event drainEvent = DrainTheTank(scale, operations);
        if (drainEvent == Event.UiCmdStop)
        {
          evt = Event.UiCmdStop;
          return EndExecution(evt, isLastRepetition, controlBoardMain);
        }
        else if (drainEvent == Event.Error)
        {
          evt = Event.Error;
          return EndExecution(evt, isLastRepetition, controlBoardMain);
        }
      }
      else
      {
        State.Create(string.Format("{0}({1}) : Close the drain valve", test.Method, test.Name)).AddOperation(checkUiOp).AddOperations(operations).AddOperation(controlBoardMain.SetValvesOp((IValve) null, scale.DrainValve)).EnterState();
        do
        {
          events = StateMachine.WaitRunDevsRunOps();
          if (events.Contains(Event.Error))
          {
            evt = Event.Error;
            return EndExecution(evt, isLastRepetition, controlBoardMain);
          }
          else if (TestAndLogUiCmdStop(test, events))
          {
            evt = Event.UiCmdStop;
            return EndExecution(evt, isLastRepetition, controlBoardMain);
          }
        }
        while (events.Contains(Event.ValvesBusy));
      }
      Bridge.OnActivity(this, Strings.Measuring_the_weight);
      // Process-data logging gets a test header, then a "Start mass" section. The heat-meter
      // header is used when a heat-meter path exists.
      LogProcessDataTestInfo(SequenceBase.processDataLogger, test.Procedure.Name, test.Name);
      if (ProcessData.heatMetersPath == null)
        LogProcessDataHeader(SequenceBase.processDataLogger, "Start mass");
      else
        LogProcessDataHeaderHeatMeters(SequenceBase.processDataLogger, "Start mass");
      // ReadStableMassOp waits TimeFlow2Mass, then reads a stable mass into ProcessData.StartMass
      // using the configured method, repeats and spread. A scale timeout ends the repetition as a
      // recoverable error.
      State.Create(string.Format("{0}({1}) : Measuring the start mass", test.Method, test.Name)).AddOperation(checkUiOp).AddOperations(operations).AddOperations(camOpList).AddOperation(scale.ReadStableMassOp(ref ProcessData.StartMass, test.TimeFlow2Mass, test.MassMethod, test.MassRepeats, test.MassSpread)).AddOperation(processDataLoggingOp).EnterState();
      do
      {
        events = StateMachine.WaitRunDevsRunOps();
        if (events.Contains(Event.Error))
        {
          evt = Event.Error;
          return EndExecution(evt, isLastRepetition, controlBoardMain);
        }
        else if (TestAndLogUiCmdStop(test, events))
        {
          evt = Event.UiCmdStop;
          return EndExecution(evt, isLastRepetition, controlBoardMain);
        }
        else if (events.Contains(Event.ScaleTimeout))
        {
          Bridge.OnError(this, Strings.Mass_measurement_timeout);
          evt = Event.RecoverableError;
          return EndExecution(evt, isLastRepetition, controlBoardMain);
        }
      }
      while (!events.Contains(Event.ScaleDone) && !events.Contains(Event.Next));
      // The times of the start and end weighing together give the interval used for the
      // evaporation correction.
      massStartTime = StateMachine.Time;
      log.WarnFormat("Start mass = {0}kg", ProcessData.StartMass);
      // Datastream readers are told the test is about to start before the flying-start operation
      // is created, so they can get ready to sample.
      foreach (IRegReader registerReader in ProcessData.sensPath.RegisterReaders)
      {
        if (registerReader is IRegReaderDatastream readerDatastream)
          readerDatastream.TestIsGoingToStartSoon(test, repetitionNr);
      }
      if (ProcessData.heatMetersPath == null)
        LogProcessDataHeader(SequenceBase.processDataLogger, "Measurement");
      else
        LogProcessDataHeaderHeatMeters(SequenceBase.processDataLogger, "Measurement");
      Bridge.OnActivity(this, Strings.Test_in_progress);
      // The planned end time is used only for the remaining-time display in
      // DoInsideMeasurementLoop.
      int testEndTime = StateMachine.Time + (int) test.TestTime;
      // Flow statistics and both diverter timers are restarted for this batch, test and
      // repetition. Their values feed FlowMean..FlowMax and the diverter switch times in the
      // results.
      ProcessData.StartNewStatistics(ProcessData.outPath.FlowMeter, ProcessData.BatchRslts.Batch.BatchNr, test, repetitionNr, 0);
      ProcessData.DiverterStart.Start(ProcessData.BatchRslts.Batch.BatchNr, test.Name, repetitionNr);
      ProcessData.DiverterEnd.Start(ProcessData.BatchRslts.Batch.BatchNr, test.Name, repetitionNr);
      // A single flying-start operation is created with the total test pulses and the tank pulses.
      // The same instance is added to the first part, the end-mass state and the second part, so
      // it keeps running while the state changes.
      IOperation flyingStartStopTestOp = controlBoardMain.FlyingStartStopTestOp(test, test.QfromM3ph(), test.QtoM3ph(), testVolumePulses, true, false, true, tankVolumePulses, true, ProcessData.DiverterStart, ProcessData.DiverterEnd);
      State.Create(string.Format("{0}({1}) : 1st part of the test is running", test.Method, test.Name)).AddOperation(checkUiOp).AddOperations(operations).AddOperations(camOpList).AddOperation(flyingStartStopTestOp).AddOperation(processDataLoggingOp).EnterState();
      // The first part ends when the board reports TestPart2InProgress or when Next arrives. On
      // every other poll DoInsideMeasurementLoop updates flow, statistics, energy and progress.
      do
      {
        events = StateMachine.WaitRunDevsRunOps();
        if (events.Contains(Event.OpArgumentError))
        {
          evt = Event.OpArgumentError;
          return EndExecution(evt, isLastRepetition, controlBoardMain);
        }
        else if (events.Contains(Event.Error))
        {
          evt = Event.Error;
          return EndExecution(evt, isLastRepetition, controlBoardMain);
        }
        else if (TestAndLogUiCmdStop(test, events))
        {
          evt = Event.UiCmdStop;
          return EndExecution(evt, isLastRepetition, controlBoardMain);
        }
        else
          DoInsideMeasurementLoop(controlBoardMain, heatMetersTestParams, test, repetitionNr, testEndTime);
      }
      while (!events.Contains(Event.TestPart2InProgress) && !events.Contains(Event.Next));
      // The end mass is weighed while the flying-start operation goes on, waiting TimeStop2Mass
      // before reading into ProcessData.EndMass.
      State.Create(string.Format("{0}({1}) : Measuring the end mass", test.Method, test.Name)).AddOperation(checkUiOp).AddOperations(operations).AddOperations(camOpList).AddOperation(flyingStartStopTestOp).AddOperation(scale.ReadStableMassOp(ref ProcessData.EndMass, test.TimeStop2Mass, test.MassMethod, test.MassRepeats, test.MassSpread)).AddOperation(processDataLoggingOp).EnterState();
      do
      {
        events = StateMachine.WaitRunDevsRunOps();
        if (events.Contains(Event.Error))
        {
          evt = Event.Error;
          return EndExecution(evt, isLastRepetition, controlBoardMain);
        }
        else if (TestAndLogUiCmdStop(test, events))
        {
          evt = Event.UiCmdStop;
          return EndExecution(evt, isLastRepetition, controlBoardMain);
        }
        else if (events.Contains(Event.ScaleTimeout))
        {
          Bridge.OnError(this, Strings.Mass_measurement_timeout);
          evt = Event.RecoverableError;
          return EndExecution(evt, isLastRepetition, controlBoardMain);
        }
        else
          DoInsideMeasurementLoop(controlBoardMain, heatMetersTestParams, test, repetitionNr, testEndTime);
      }
      while (!events.Contains(Event.ScaleDone) && !events.Contains(Event.ScaleTimeout) && !events.Contains(Event.Next));
      massEndTime = StateMachine.Time;
      // The second part runs until TestCompleted. If DoDrainingAfter is set, the drain valve is
      // opened at the same time.
      State.Create(string.Format("{0}({1}) : 2nd part of the test is running", test.Method, test.Name)).AddOperation(checkUiOp).AddOperations(operations).AddOperations(camOpList).AddOperation(flyingStartStopTestOp).AddOperation(test.DoDrainingAfter ? controlBoardMain.SetValvesOp(scale.DrainValve, (IValve) null) : (IOperation) null).AddOperation(processDataLoggingOp).EnterState();
      do
      {
        events = StateMachine.WaitRunDevsRunOps();
        if (events.Contains(Event.OpArgumentError))
        {
          evt = Event.OpArgumentError;
          return EndExecution(evt, isLastRepetition, controlBoardMain);
        }
        else if (events.Contains(Event.Error))
        {
          evt = Event.Error;
          return EndExecution(evt, isLastRepetition, controlBoardMain);
        }
        else if (TestAndLogUiCmdStop(test, events))
        {
          evt = Event.UiCmdStop;
          return EndExecution(evt, isLastRepetition, controlBoardMain);
        }
        else
          DoInsideMeasurementLoop(controlBoardMain, heatMetersTestParams, test, repetitionNr, testEndTime);
      }
      while (!events.Contains(Event.TestCompleted) && !events.Contains(Event.Next));
      // Statistics are frozen here so the result calculation below sees only values from the
      // measurement.
      ProcessData.StopRecordingStatistics();
      // Only the last repetition, and only when no transition follows, switches off a
      // frequency-driven pump and sets the default valve pattern. Earlier repetitions leave the
      // flow running for the next one.
      if (isLastRepetition && ProcessData.transitionAfter == null)
      {
        if (ProcessData.inPath.Pump is IPumpFM)
          (ProcessData.inPath.Pump as IPumpFM).TurnOff();
        State.Create(string.Format("SequenceBase : Transition : {0} - Default action", "TestEnd")).AddOperation(checkUiOp).AddOperations(operations).AddOperation(controlBoardMain.SetValvesOp(StateMachine.DefaultValvesOpen, StateMachine.DefaultValvesClose)).EnterState();
        do
        {
          events = StateMachine.WaitRunDevsRunOps();
          if (events.Contains(Event.Error))
          {
            evt = Event.Error;
            return EndExecution(evt, isLastRepetition, controlBoardMain);
          }
          else if (TestAndLogUiCmdStop(events))
          {
            evt = Event.UiCmdStop;
            return EndExecution(evt, isLastRepetition, controlBoardMain);
          }
        }
        while (!events.Contains(Event.ValvesSet));
      }
      Bridge.OnActivity(this, Strings.Test_completed);
      // If a prompt was shown, the begin-form wait already took place before the pump started, and
      // the short-circuit skips it here. Otherwise, stopping at the begin form ends the repetition
      // as UiCmdStop with no results.
      if (messageBoxOp != null || UIFlowControl.Stop != WaitBeginFormClosed())
      {
        // If no result record exists for this test name and part, the calculation is skipped, but
        // progress and the CSV line are still written.
        TestRslt testRslt = ProcessData.BatchRslts.GetTestRslt(testName, test.Part);
        bool flag = false;
        if (testRslt != null)
        {
          Results.Utils.GetCounterStates(testRslt, Program.LocalSettings.Counters);
          UpdateTempPressDensAmb(testRslt);
          // RefPulses counts master pulses over the whole test, and MassRefPulses counts those
          // during mass collection. Their ratio scales the weighed volume up to the whole test.
          double currentRefPulses = (double) controlBoardMain.RefPulses;
          double massRefPulses = (double) controlBoardMain.MassRefPulses;
          testRslt.MethodClass = MelsaviaComponents.FindComponent(test.Method).ClassName;
          testRslt.StartTime = ProcessData.TestStartTime;
          testRslt.EndTime = ProcessData.TestEndTime;
          testRslt.FlowSetTime = flowSetTime;
          testRslt.TestTime = (double) controlBoardMain.TestTime;
          testRslt.PulsesMaster = massRefPulses;
          testRslt.TotalPulsesMstr = currentRefPulses;
          testRslt.MassStartRaw = (double) ProcessData.StartMass.Val;
          testRslt.MassEndRaw = (double) ProcessData.EndMass.Val;
          testRslt.TimeBtwnMassMsrmnts = (double) massEndTime - (double) massStartTime;
          testRslt.ConstMasterRaw = (double) ProcessData.outPath.FlowMeter.LtrPerPulse;
          testRslt.VolumeMaster = testRslt.ConstMasterRaw * massRefPulses;
          // Raw master flow in m³/h when TestTime is in seconds. For example, 0.01 L per pulse
          // times 10000 pulses over 100 s is 1 L/s, which gives 3.6.
          double flow = 3.6 * testRslt.ConstMasterRaw * currentRefPulses / testRslt.TestTime;
          testRslt.MassStart = MeasurementCorrection.CorrectedValue(testRslt.MassStartRaw, scale.Corrections);
          testRslt.MassEnd = MeasurementCorrection.CorrectedValue(testRslt.MassEndRaw, scale.Corrections);
          // Evaporated water is estimated as the time between weighings times the scale's
          // evaporation rate at the mean diverter temperature. It is added back to the mass
          // difference.
          testRslt.MassOfEvapWater = testRslt.TimeBtwnMassMsrmnts * (double) ProcessData.outPath.Scale.EvaporationRate(testRslt.TempDivMean);
          double massDiff = testRslt.MassEnd - testRslt.MassStart + testRslt.MassOfEvapWater;
          testRslt.ConstMasterCorr = (double) ProcessData.outPath.FlowMeter.LtrPerPulseCorrected(flow, testRslt.TempDownMean);
          // The weighed mass becomes litres using buoyancy and line density. For example, with a
          // mass difference of 99.8 kg, buoyancy 1.001 and density 998.2 kg/m³, VolumeCTV is 1000
          // × 1.001 × 99.8 / 998.2 ≈ 100.08 L.
          testRslt.VolumeCTV = 1000.0 * (double) testRslt.Batch.Buoyancy * massDiff / (double) testRslt.DensityLine;
          // The comparison value is the smallest positive float, so this only requires a positive
          // test time. The correction multiplies the volume by (T + ΔT) / T; for example, T = 100
          // s and ΔT = 0.05 s give a factor of 1.0005.
          if (ProcessData.outPath.Diverter != null && testRslt.TestTime > 1.40129846432482E-45)
          {
            testRslt.TestTimeCorrection = ProcessData.outPath.Diverter.TestTimeCorrection(flow);
            testRslt.VolumeCTV *= testRslt.TestTime + testRslt.TestTimeCorrection;
            testRslt.VolumeCTV /= testRslt.TestTime;
          }
          // The flow is computed from the weighed volume extrapolated to all reference pulses,
          // over the test time.
          testRslt.Flow = 3.6 * currentRefPulses * testRslt.VolumeCTV / (massRefPulses * testRslt.TestTime);
          testRslt.ErrorMaster = Formulas.ErrorFromVolumes(testRslt.VolumeMaster, testRslt.VolumeCTV);
          // The corrected meter constant is the weighed volume per master pulse during collection.
          // If no collection pulses were counted, the temperature-corrected nominal constant is
          // used instead.
          testRslt.ConstMaster = massRefPulses != 0.0 ? testRslt.VolumeCTV / massRefPulses : testRslt.ConstMasterCorr;
          // The recorded reference-flow statistics are rescaled by ConstMaster / ConstMasterRaw,
          // which moves them from the nominal constant to the weighed calibration.
          testRslt.FlowMean = Convert.ToSingle(testRslt.ConstMaster * ProcessData.RefFlowStat.Average / testRslt.ConstMasterRaw);
          testRslt.FlowStart = Convert.ToSingle(testRslt.ConstMaster * ProcessData.RefFlowStat.First / testRslt.ConstMasterRaw);
          testRslt.FlowEnd = Convert.ToSingle(testRslt.ConstMaster * ProcessData.RefFlowStat.Last / testRslt.ConstMasterRaw);
          testRslt.FlowMin = Convert.ToSingle(testRslt.ConstMaster * ProcessData.RefFlowStat.Min / testRslt.ConstMasterRaw);
          testRslt.FlowMax = Convert.ToSingle(testRslt.ConstMaster * ProcessData.RefFlowStat.Max / testRslt.ConstMasterRaw);
          // Only the measured diverter switch times are stored; the 10/50/90 percent fields are
          // set to zero. The log shows the switch times in milliseconds.
          testRslt.DiverterStart = (float) ProcessData.outPath.Diverter.SwitchTimeStart.Val;
          testRslt.DivStart10 = 0.0f;
          testRslt.DivStart50 = 0.0f;
          testRslt.DivStart90 = 0.0f;
          testRslt.DiverterEnd = (float) ProcessData.outPath.Diverter.SwitchTimeEnd.Val;
          testRslt.DivEnd90 = 0.0f;
          testRslt.DivEnd50 = 0.0f;
          testRslt.DivEnd10 = 0.0f;
          log.DebugFormat("Diverter switch time [s]: Start: {0}ms ({1} {2} {3}) End: {4}ms ({5} {6} {7})", new object[8]
          {
            (testRslt.DiverterStart * 1000f).ToString("F0"),
            testRslt.DivStart10,
            testRslt.DivStart50,
            testRslt.DivStart90,
            (testRslt.DiverterEnd * 1000f).ToString("F0"),
            testRslt.DivEnd90,
            testRslt.DivEnd50,
            testRslt.DivEnd10
          });
          long infoFlags = 0L;
          // Without an error-flag component both flag sets are zero. Otherwise the component also
          // sets the local flag, which later turns the outcome into ErrorFlagsStop.
          testRslt.ErrorFlags = ProcessData.ErrorFlagsComp == null ? 0L : ProcessData.ErrorFlagsComp.GetErrorFlags(testRslt, true, false, testRslt.DiverterStart, testRslt.DiverterEnd, out infoFlags, out flag);
          testRslt.InfoFlags = infoFlags;
          if (compoundTestParams != null)
          {
            // Compound meters use two register readers per position, at 2·index and 2·index+1, for
            // meter 1 and meter 2. The calculated result adds their volumes.
            for (int index = 0; index < ProcessData.BatchRslts.WMPositionsCount; ++index)
            {
              if (test.IsPartCompatible(Utils.PartNr(index + 1, ProcessData.BatchRslts.Batch.Compound)))
              {
                MeterTestRslt meter1Rslt = ProcessData.BatchRslts.GetMeterTestRslt(testName, index, CompoundMeterId.Meter1);
                MeterTestRslt meter2Rslt = ProcessData.BatchRslts.GetMeterTestRslt(testName, index, CompoundMeterId.Meter2);
                for (int meterNr = 0; meterNr <= 1; ++meterNr)
                {
                  IRegReader readerChannel = ProcessData.sensPath.RegisterReaders[2 * index + meterNr];
                  MeterTestRslt results = meterNr == 0 ? meter1Rslt : meter2Rslt;
                  if (results != null && readerChannel != null)
                  {
                    results.RegReaderType = (int) readerChannel.RegisterReaderType;
                    results.PulsesPerLiter = readerChannel.PulsesPerLtr;
                    // When SupressTrills is set, meter 1's pulses are counted as zero, so its
                    // volume and error are computed from no pulses.
                    results.PulsesMeter = meterNr == 0 && compoundTestParams.SupressTrills ? 0.0 : Convert.ToDouble(readerChannel.WMPulses);
                    results.PulsesMaster = Convert.ToDouble(readerChannel.WMRefPulses);
                    results.TestTime = controlBoardMain.TestTimeWM(readerChannel.Position);
                    results.VolumeStart = 0.0;
                    results.VolumeEnd = 0.0;
                    // The meters' volume is taken over all reference pulses, so is the reference:
                    // the weighed volume covers the mass-collection part only.
                    results.VolumeRef = testRslt.ConstMaster * currentRefPulses;
                    results.VolumeMeter = results.PulsesMeter * (double) readerChannel.LtrsPerPulse;
                    // A reader's volume is extrapolated to the full test by the ratio of all
                    // master pulses to those it saw. For example, 80 L over 8000 of 10000 pulses
                    // becomes 100 L.
                    if (results.PulsesMaster != 0.0)
                      results.VolumeMeter *= currentRefPulses / results.PulsesMaster;
                    results.Error = Formulas.ErrorFromVolumes(results.VolumeMeter, results.VolumeRef);
                  }
                }
                MeterTestRslt calculatedRslt = ProcessData.BatchRslts.GetMeterTestRslt(testName, index, CompoundMeterId.Calculated);
                if (calculatedRslt != null && meter1Rslt != null && meter2Rslt != null)
                {
                  calculatedRslt.VolumeRef = testRslt.ConstMaster * currentRefPulses;
                  calculatedRslt.VolumeMeter = meter1Rslt.VolumeMeter + meter2Rslt.VolumeMeter;
                  calculatedRslt.PulsesMaster = currentRefPulses;
                  calculatedRslt.TestTime = testRslt.TestTime;
                  calculatedRslt.Error = Formulas.ErrorFromVolumes(calculatedRslt.VolumeMeter, calculatedRslt.VolumeRef);
                  // The pass band is narrowed by the uncertainty on both sides. For example,
                  // limits of -2..2 with an uncertainty of 0.3 accept -1.7..1.7, and any test
                  // error flag fails the result. Both physical meters take the calculated verdict.
                  calculatedRslt.Passed = calculatedRslt.Error >= (double) (test.GetErrLimLo(testRslt.VolumeCTV, testRslt.TestTime) + test.Uncertainty) && calculatedRslt.Error <= (double) (test.GetErrLimHi(testRslt.VolumeCTV, testRslt.TestTime) - test.Uncertainty) && testRslt.ErrorFlags == 0L;
                  meter1Rslt.Passed = meter2Rslt.Passed = calculatedRslt.Passed;
                  meter1Rslt.TestDone = meter2Rslt.TestDone = calculatedRslt.TestDone = true;
                  testRslt.TestDone = true;
                }
              }
            }
          }
          else if (heatMetersTestParams != null)
          {
            // The integrated energy is based on flow-meter volume, so it is scaled by VolumeCTV
            // over the volume summed alongside it. The weighed volume sets the reference energy.
            testRslt.RefEnergy = ProcessData.Energy.Sum * testRslt.VolumeCTV / ProcessData.VolumeForEnergy.Sum;
            // Custom1..5 hold the mean, first, last, minimum and maximum of the warm reference
            // temperature; Custom6..10 hold the same for the cold one.
            testRslt.Custom1 = (float) ProcessData.TempRefHiStat.Average;
            testRslt.Custom2 = (float) ProcessData.TempRefHiStat.First;
            testRslt.Custom3 = (float) ProcessData.TempRefHiStat.Last;
            testRslt.Custom4 = (float) ProcessData.TempRefHiStat.Min;
            testRslt.Custom5 = (float) ProcessData.TempRefHiStat.Max;
            testRslt.Custom6 = (float) ProcessData.TempRefLoStat.Average;
            testRslt.Custom7 = (float) ProcessData.TempRefLoStat.First;
            testRslt.Custom8 = (float) ProcessData.TempRefLoStat.Last;
            testRslt.Custom9 = (float) ProcessData.TempRefLoStat.Min;
            testRslt.Custom10 = (float) ProcessData.TempRefLoStat.Max;
            for (int wmPosition = 0; wmPosition < ProcessData.BatchRslts.WMPositionsCount; ++wmPosition)
            {
              if (test.IsPartCompatible(Utils.PartNr(wmPosition + 1, ProcessData.BatchRslts.Batch.Compound)))
              {
                MeterTestRslt volumeRslt = ProcessData.BatchRslts.GetMeterTestRslt(testName, wmPosition, CompoundMeterId.Volume);
                MeterTestRslt energyRslt = ProcessData.BatchRslts.GetMeterTestRslt(testName, wmPosition, CompoundMeterId.Energy);
                // Heat meters also use two readers per position, for volume and energy. An index
                // past the end of the reader array gives null, and that part is skipped.
                IRegReader volumeReader = ProcessData.sensPath.RegisterReaders.Length > 2 * wmPosition ? ProcessData.sensPath.RegisterReaders[2 * wmPosition] : (IRegReader) null;
                IRegReader energyReader = ProcessData.sensPath.RegisterReaders.Length > 2 * wmPosition + 1 ? ProcessData.sensPath.RegisterReaders[2 * wmPosition + 1] : (IRegReader) null;
                if (volumeRslt != null && volumeReader != null)
                {
                  volumeRslt.PulsesPerLiter = volumeReader.PulsesPerLtr;
                  volumeRslt.PulsesMeter = Convert.ToDouble(volumeReader.WMPulses);
                  volumeRslt.PulsesMaster = Convert.ToDouble(volumeReader.WMRefPulses);
                  volumeRslt.VolumeStart = 0.0;
                  volumeRslt.VolumeEnd = 0.0;
                  volumeRslt.VolumeMeter = volumeRslt.PulsesMeter * (double) volumeReader.LtrsPerPulse;
                  volumeRslt.VolumeRef = volumeRslt.PulsesMaster * testRslt.ConstMaster;
                  volumeRslt.TestTime = controlBoardMain.TestTimeWM(wmPosition + 1);
                  volumeRslt.Error = Formulas.ErrorFromVolumes(volumeRslt.VolumeMeter, volumeRslt.VolumeRef);
                  // When EvaluateVolume is false the volume result always passes. Otherwise it
                  // uses the same narrowed band as the water meters.
                  volumeRslt.Passed = !heatMetersTestParams.EvaluateVolume || volumeRslt.Error >= (double) (test.GetErrLimLo(testRslt.VolumeCTV, testRslt.TestTime) + test.Uncertainty) && volumeRslt.Error <= (double) (test.GetErrLimHi(testRslt.VolumeCTV, testRslt.TestTime) - test.Uncertainty) && testRslt.ErrorFlags == 0L;
                  volumeRslt.TestDone = true;
                  testRslt.TestDone = true;
                }
                if (energyRslt != null && energyReader != null)
                {
                  energyRslt.PulsesPerLiter = energyReader.PulsesPerLtr;
                  energyRslt.PulsesMeter = Convert.ToDouble(energyReader.WMPulses);
                  energyRslt.PulsesMaster = Convert.ToDouble(energyReader.WMRefPulses);
                  energyRslt.VolumeStart = 0.0;
                  energyRslt.VolumeEnd = 0.0;
                  // Each energy meter's reference is its share of the reference energy, based on
                  // the master pulses it saw. Its pulse weight is converted from Wh before
                  // multiplying.
                  energyRslt.VolumeRef = testRslt.RefEnergy * (energyRslt.PulsesMaster / currentRefPulses);
                  energyRslt.VolumeMeter = energyRslt.PulsesMeter * (double) Units.ConvertFrom(Unit.Wh, energyReader.LtrsPerPulse);
                  energyRslt.TestTime = controlBoardMain.TestTimeWM(wmPosition + 1);
                  energyRslt.Error = Formulas.ErrorFromVolumes(energyRslt.VolumeMeter, energyRslt.VolumeRef);
                  // Energy is judged against the heat-meter parameters' own limits, without the
                  // uncertainty margin.
                  energyRslt.Passed = energyRslt.Error >= (double) heatMetersTestParams.ErrorLimitLo && energyRslt.Error <= (double) heatMetersTestParams.ErrorLimitHi && testRslt.ErrorFlags == 0L;
                  energyRslt.TestDone = true;
                  testRslt.TestDone = true;
                }
              }
            }
          }
          else
          {
            for (int wmPosition = 0; wmPosition < ProcessData.BatchRslts.WMPositionsCount; ++wmPosition)
            {
              if (test.IsPartCompatible(Utils.PartNr(wmPosition + 1, ProcessData.BatchRslts.Batch.Compound)))
              {
                MeterTestRslt meterTestRslt = ProcessData.BatchRslts.GetMeterTestRslt(testName, wmPosition, CompoundMeterId.None);
                // Single meters use one reader per position, and the reader kind chooses how time
                // and volume are obtained: datastream, live camera, or pulses as the fallback.
                IRegReader registerReader = ProcessData.sensPath.RegisterReaders[wmPosition];
                IRegReaderDatastream readerDatastream = registerReader as IRegReaderDatastream;
                IperlHead iperlHead = registerReader as IperlHead;
                IRegReaderLiveCamera regReaderLiveCamera = registerReader as IRegReaderLiveCamera;
                if (meterTestRslt != null && registerReader != null)
                {
                  meterTestRslt.RegReaderType = (int) registerReader.RegisterReaderType;
                  meterTestRslt.PulsesPerLiter = registerReader.PulsesPerLtr;
                  meterTestRslt.PulsesMeter = Convert.ToDouble(registerReader.WMPulses);
                  log.DebugFormat("Water meter {0}: pulses/liter={1}, meter pulses={2}", wmPosition + 1, meterTestRslt.PulsesPerLiter, meterTestRslt.PulsesMeter);
                  if (readerDatastream != null)
                  {
                    meterTestRslt.TimestampStart = readerDatastream.TimestampSecStart;
                    // If the datastream had no samples, the end time is set to start plus the
                    // board's test time, so the meter's time span equals the full test.
                    meterTestRslt.TimestampEnd = !readerDatastream.NoSamples ? readerDatastream.TimestampSecEnd : readerDatastream.TimestampSecStart + testRslt.TestTime;
                    meterTestRslt.TestTime = meterTestRslt.TimestampEnd - meterTestRslt.TimestampStart;
                    meterTestRslt.VolumeStart = readerDatastream.VolumeLtrStart;
                    meterTestRslt.VolumeEnd = readerDatastream.VolumeLtrEnd;
                    meterTestRslt.VolumeMeter = Math.Abs(readerDatastream.VolumeLtrEnd - readerDatastream.VolumeLtrStart);
                    // The weighed volume is scaled by the meter's share of the test time and by
                    // total-to-collection pulses. For example, with VolumeCTV 100 L, a meter time
                    // of 90 s out of 100 s, and 10000/8000 pulses, VolumeRef is 112.5 L.
                    meterTestRslt.VolumeRef = testRslt.VolumeCTV * meterTestRslt.TestTime * currentRefPulses / (testRslt.TestTime * massRefPulses);
                    meterTestRslt.PulsesMaster = currentRefPulses * meterTestRslt.TestTime / testRslt.TestTime;
                    if (iperlHead != null)
                    {
                      // A non-zero iPERL result code is ORed into the meter's code only while none
                      // of the masked bits are already set. The head then keeps this result and
                      // the previous one.
                      if (iperlHead.ResultCode != 0 && (meterTestRslt.WaterMeter.ResultCode & 50331648L) == 0L)
                        meterTestRslt.WaterMeter.ResultCode = meterTestRslt.WaterMeter.ResultCode | iperlHead.ResultCode;
                      iperlHead.LastTestResult2 = iperlHead.LastTestResult;
                      iperlHead.LastTestResult = meterTestRslt;
                    }
                    log.DebugFormat("Datastream: Tst={0} Tend={1} Tmtr={2} Ttime={3} Vst={4} Vend={5} Vmtr={6} Vref={7}", meterTestRslt.TimestampStart, meterTestRslt.TimestampEnd, meterTestRslt.TestTime, testRslt.TestTime, meterTestRslt.VolumeStart, meterTestRslt.VolumeEnd, meterTestRslt.VolumeMeter, meterTestRslt.VolumeRef);
                  }
                  else if (regReaderLiveCamera != null)
                  {
                    meterTestRslt.TimestampStart = regReaderLiveCamera.TimestampStart;
                    meterTestRslt.TimestampEnd = regReaderLiveCamera.TimestampEnd;
                    meterTestRslt.TestTime = regReaderLiveCamera.TimestampEnd - regReaderLiveCamera.TimestampStart;
                    meterTestRslt.VolumeStart = regReaderLiveCamera.VolumeStart;
                    meterTestRslt.VolumeEnd = regReaderLiveCamera.VolumeEnd;
                    meterTestRslt.VolumeMeter = regReaderLiveCamera.VolumeEnd - regReaderLiveCamera.VolumeStart;
                    meterTestRslt.VolumeRef = testRslt.VolumeCTV * meterTestRslt.TestTime * currentRefPulses / (testRslt.TestTime * massRefPulses);
                    meterTestRslt.PulsesMaster = currentRefPulses * meterTestRslt.TestTime / testRslt.TestTime;
                    log.DebugFormat("Camera: Tst={0} Tend={1} Tmtr={2} Ttime={3} Vst={4} Vend={5} Vmtr={6} Vref={7}", meterTestRslt.TimestampStart, meterTestRslt.TimestampEnd, meterTestRslt.TestTime, testRslt.TestTime, meterTestRslt.VolumeStart, meterTestRslt.VolumeEnd, meterTestRslt.VolumeMeter, meterTestRslt.VolumeRef);
                  }
                  else
                  {
                    // Pulse readers use their own master-pulse count and board test time, so the
                    // reference is their pulse count times the corrected constant.
                    meterTestRslt.PulsesMaster = Convert.ToDouble(registerReader.WMRefPulses);
                    meterTestRslt.TestTime = controlBoardMain.TestTimeWM(wmPosition + 1);
                    meterTestRslt.VolumeStart = 0.0;
                    meterTestRslt.VolumeEnd = 0.0;
                    meterTestRslt.VolumeMeter = meterTestRslt.PulsesMeter * (double) registerReader.LtrsPerPulse;
                    meterTestRslt.VolumeRef = meterTestRslt.PulsesMaster * testRslt.ConstMaster;
                    log.DebugFormat("Pulses:  RefPls4mtrRR={0} Tmtr={1} Ttime={2} Vmtr={3} Vref={4}", meterTestRslt.PulsesMaster, meterTestRslt.TestTime, testRslt.TestTime, meterTestRslt.VolumeMeter, meterTestRslt.VolumeRef);
                  }
                  meterTestRslt.Error = Formulas.ErrorFromVolumes(meterTestRslt.VolumeMeter, meterTestRslt.VolumeRef);
                  meterTestRslt.Passed = meterTestRslt.Error >= (double) (test.GetErrLimLo(testRslt.VolumeCTV, testRslt.TestTime) + test.Uncertainty) && meterTestRslt.Error <= (double) (test.GetErrLimHi(testRslt.VolumeCTV, testRslt.TestTime) - test.Uncertainty) && testRslt.ErrorFlags == 0L;
                  meterTestRslt.TestDone = true;
                  testRslt.TestDone = true;
                }
              }
            }
          }
          // The components used are recorded. When no bench info exists, id 1 and "testbench" are
          // used as defaults.
          testRslt.Components = Components.UpdateList(ProcessData.BatchRslts.ComponentsList, new Components(ProcessData.BenchInfo != null ? ProcessData.BenchInfo.TestBenchId : 1, ProcessData.BenchInfo != null ? ProcessData.BenchInfo.TestBenchName : "testbench", ProcessData.inPath.Pump != null ? ProcessData.inPath.Pump.Name : string.Empty, ProcessData.outPath.FlowMeter != null ? ProcessData.outPath.FlowMeter.Name : string.Empty, scale != null ? scale.Name : string.Empty, ProcessData.outPath.RegValve != null ? ProcessData.outPath.RegValve.Name : string.Empty, ProcessData.outPath.Diverter != null ? ProcessData.outPath.Diverter.Name : string.Empty));
          // Per-meter flags are recomputed over all results of each enabled water meter, not only
          // this test's result.
          if (ProcessData.ErrorFlagsComp != null && ProcessData.BatchRslts.Batch != null && ProcessData.BatchRslts.Batch.WaterMeters != null)
          {
            for (int index = 0; index < ProcessData.BatchRslts.WMPositionsCount; ++index)
            {
              if (ProcessData.BatchRslts.Batch.WaterMeters[index] != null && !ProcessData.BatchRslts.Batch.WaterMeters[index].Disabled)
              {
                ProcessData.BatchRslts.Batch.WaterMeters[index].ErrorFlags = ProcessData.ErrorFlagsComp.GetWMtrErrorFlags(ProcessData.BatchRslts.Batch.WaterMeters[index].MeterTestRslts, out infoFlags);
                ProcessData.BatchRslts.Batch.WaterMeters[index].InfoFlags = infoFlags;
              }
            }
          }
          Bridge.OnTestCompleted(this, new TestCompletedEventArgs(testName, testRslt));
        }
        Bridge.OnTestProgress(this, new TestProgressEventArgs(test, repetitionNr, Progress.Done));
        SequenceBase.allResults.Info(TestResult2CsvLine(testName, test.Part));
        // The flag comes from GetErrorFlags above and stops the run, even though the results are
        // already stored.
        if (flag)
          evt = Event.ErrorFlagsStop;
      }
      else
        evt = Event.UiCmdStop;
      return EndExecution(evt, isLastRepetition, controlBoardMain);
    }

    /// <summary>
    /// Ends every path of Execute. The board is stopped on the last repetition and on any non-Done
    /// outcome; a Done on an earlier repetition leaves it running so the next repetition can start
    /// with the flow already set.
    /// </summary>
    private IList<Event> EndExecution(Event evt, bool isLastRepetition, UniCB controlBoardMain)
    {
      ProcessData.StopRecordingStatistics();
      if (isLastRepetition || evt == Event.UiCmdStop || evt == Event.OpArgumentError || evt == Event.RecoverableError || evt == Event.ErrorFlagsStop || evt == Event.Error || evt == Event.ConfigurationError)
        controlBoardMain.StopAll(false);
      return new List<Event>() { evt };
    }

    /// <summary>
    /// Called on each poll of the three measurement states. It reads the board's reference
    /// frequency and the meter flow into ProcessData, updates every statistic and the energy
    /// totals, then reports the remaining time (never below 0) and progress.
    /// </summary>
    private void DoInsideMeasurementLoop(
      IControlBoard cBrd,
      Rig.TestMethods.FlyingStartMassCollProlonged.HeatMeters.TestParams heatMetersTestParams,
      Test test,
      int repetitionNr,
      int estimtdEndTime,
      bool showRemainingTimeMsg = true)
    {
      ProcessData.RefFrequency.Val = cBrd.RefFrequency;
      ProcessData.RefFlow.Val = ProcessData.outPath.FlowMeter.ReadFlow();
      ProcessData.UpdateAllStatistics();
      UpdateEnergy(heatMetersTestParams);
      if (showRemainingTimeMsg)
        ShowRemainingTime(Math.Max(estimtdEndTime - StateMachine.Time, 0));
      Bridge.OnTestProgress(this, new TestProgressEventArgs(test, repetitionNr, Progress.Measuring));
    }

    /// <summary>
    /// Does nothing without heat-meter parameters. The first call only stores the current time;
    /// each later call adds one increment from the pulses since the previous update, and the stored
    /// time serves only to tell the first call apart. The energy is 0.001 × volume × (warm − cold)
    /// × coefficient, so 10 L over 30 K gives 0.3 times the coefficient.
    /// </summary>
    private void UpdateEnergy(
      Rig.TestMethods.FlyingStartMassCollProlonged.HeatMeters.TestParams heatMetersTestParams)
    {
      if (heatMetersTestParams == null)
        return;
      if (ProcessData.lastEnergyUpdateTime == 0)
      {
        ProcessData.lastEnergyUpdateTime = StateMachine.Time;
      }
      else
      {
        double tempWarm = (ProcessData.TempRefHi1.Val + ProcessData.TempRefHi2.Val) / 2.0;
        double tempCold = (ProcessData.TempRefLo1.Val + ProcessData.TempRefLo2.Val) / 2.0;
        double volume = (double) ProcessData.outPath.FlowMeter.LtrPerPulse * ProcessData.RefPulsesDelta;
        double energy = 0.001 * volume * (tempWarm - tempCold) * Formulas.HeatCoefficientWater(16.0, tempWarm, tempCold, heatMetersTestParams.FlowMeasuredAtHiTempPipe);
        ProcessData.Energy.Update(energy);
        ProcessData.VolumeForEnergy.Update(volume);
        ProcessData.lastEnergyUpdateTime = StateMachine.Time;
      }
    }

    /// <summary>
    /// Fills results without hardware. Compound tests whose names contain "nok" get failing values.
    /// Single tests get an error chosen by the first of "q3", "q2" or "q1" found in the name, plus
    /// 0.1 per repetition; for example, a "q2" test on repetition 2 gets 0.7, and a name with no
    /// match gets -1 plus that amount. One poll of a simulation state allows a UI stop.
    /// </summary>
    private IList<Event> Simulate(
      Test test,
      int repetitionNr,
      bool isLastRepetition,
      Rig.TestMethods.FlyingStartMassCollProlonged.Single.TestParams singleTestParams,
      Rig.TestMethods.FlyingStartMassCollProlonged.Compound.TestParams compoundTestParams,
      Rig.TestMethods.FlyingStartMassCollProlonged.HeatMeters.TestParams heatMetersTestParams)
    {
      Bridge.OnTestProgress(this, new TestProgressEventArgs(test, repetitionNr, Progress.Prepare));
      if (compoundTestParams != null)
      {
        if (test.Name.ToLower().Contains("nok"))
          MakeSimulatedCompound(test, 1, 0, 4.7f, 0.9f);
        else
          MakeSimulatedCompound(test, 1, 0, 0.7f, 1f);
      }
      else if (heatMetersTestParams != null)
        MakeSimulatedHeatMeters(test, 1, 0, 1.5f, 1E+06, heatMetersTestParams.ErrorLimitLo, heatMetersTestParams.ErrorLimitHi, heatMetersTestParams.EvaluateVolume);
      else
      {
        float simulatedError = -1f;
        if (test.Name.ToLower().Contains("q3"))
          simulatedError = -0.5f;
        else if (test.Name.ToLower().Contains("q2"))
          simulatedError = 0.5f;
        else if (test.Name.ToLower().Contains("q1"))
          simulatedError = -5.1f;
        MakeSimulated(test, repetitionNr, 0, simulatedError + (float) repetitionNr * 0.1f);
      }
      Bridge.OnTestProgress(this, new TestProgressEventArgs(test, repetitionNr, Progress.Busy));
      // The completed result is looked up under the name for repetition 1 of 1 and part 0,
      // whatever the actual repetition.
      Bridge.OnTestCompleted(this, new TestCompletedEventArgs(test.Name, ProcessData.BatchRslts.GetTestRslt(Results.Utils.GetTestName(test.Name, 1, 1), 0)));
      SequenceBase.allResults.Info(TestResult2CsvLine(test.Name, 0));
      Bridge.OnActivity(this, string.Format("{0} Simulation", test.Name));
      State.Create(string.Format("{0}({1}) : Simulation", test.Method, test.Name)).AddOperation(checkUiOp).EnterState();
      IList<Event> events = StateMachine.WaitRunDevsRunOps();
      return new List<Event>()
      {
        !TestAndLogUiCmdStop(test, events) ? Event.Done : Event.UiCmdStop
      };
    }
  }
}
