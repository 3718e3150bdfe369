/*
 * Runs one repetition of a standing-start volume test in which the reference volume comes from
 * weighing the collected water. After a static device check, Execute drains the tank if needed,
 * starts the pump, sets the flow and waits for the temperature. It then weighs the start mass with
 * the start/stop valve closed, opens the valve until enough reference pulses arrive, closes it and
 * weighs the end mass. Each phase builds a State from operations, enters it and polls
 * StateMachine.WaitRunDevsRunOps in a loop, reacting to the event flags each cycle returns.
 * Readings, statistics, masses and results are shared through the static ProcessData, and meter
 * start and end states come from a data entry component found by name. Every exit except the early
 * configuration error goes through EndSequence, which stops statistics and decides whether the rig
 * is stopped.
 */
using Common;
using Config.Entities;
using log4net;
using Results.Entities;
using System;
using System.Collections.Generic;
using System.IO;
using MELSAVIA.Boxes;
using MELSAVIA.Resources;
using MELSAVIA.Rig.ControlBoard;
using MELSAVIA.Rig.ControlBoard.Papouch;
using MELSAVIA.Rig.ControlBoard.Uni;
using MELSAVIA.Rig.GenericDevices;
using MELSAVIA.Rig.Network.Camera.RoiForFixedStart;
using MELSAVIA.Rig.Network.Camera.RoiForFixedStartKeyence;
using MELSAVIA.Rig.Operations;
using MELSAVIA.Rig.RegisterReaders.StandingStartStop;
using MELSAVIA.Rig.Sequences;
using MELSAVIA.Rig.Uni.Diverter;
using MELSAVIA.UiBridge;
using Formulas = Common.Formulas;

namespace MELSAVIA.Rig.TestMethods.StandingStartMassCollection
{
  /// <summary>
  /// Builds on SequenceBase, from which it inherits the checkUiOp and processDataLoggingOp fields,
  /// the shared processDataLogger and allResults loggers, and the helpers for UI stop checks, the
  /// begin form, draining and valve-assisted image grabbing. CheckDeviceCaps is static and can be
  /// called before an instance exists. Execute does not repeat those checks and uses the scale and
  /// flow meter directly.
  /// </summary>
  public class StandingStartMassCollectionSeq : SequenceBase
  {
    /// <summary>
    /// Logger for this class. It records the test start, form values written to one Roi reader
    /// type, valve switch times and image copy results.
    /// </summary>
    private static readonly ILog log = LogManager.GetLogger(typeof (StandingStartMassCollectionSeq));

    /// <summary>
    /// Checks the board type and the output path devices in a fixed order and stops at the first
    /// failure. On failure it returns false with a message that puts the test name before the
    /// localized reason, for example "T1: " followed by the missing-scale text. On success, message
    /// is set to the empty string and true is returned, so callers can tell the outcome from the
    /// return value alone.
    /// </summary>
    public static bool CheckDeviceCaps(Test test, OutputPath devices, out string message)
    {
      // Only Papouch and Uni control boards can run this method.
      if (!(StateMachine.ControlBoardMain is PapouchCB) && !(StateMachine.ControlBoardMain is UniCB))
      {
        message = string.Format("{0}: {1}", test.Name, Strings.Test_bench_does_not_suport_selected_test_method);
        return false;
      }
      // The is test fails both when Scale is null and when the object does not implement IScale,
      // so one message covers both cases.
      if (!(devices.Scale is IScale))
      {
        message = string.Format("{0}: {1}", test.Name, Strings.Missing_a_scale);
        return false;
      }
      // A test volume is accepted only up to 95 % of the scale capacity, which leaves headroom for
      // the water already in the tank. For example, a 200 kg scale allows at most 190 L.
      if ((double) test.Volume > (double) devices.Scale.Capacity * 0.949999988079071)
      {
        message = string.Format("{0}: {1}", test.Name, Strings.Test_volume_exceeds_the_scale_capacity);
        return false;
      }
      // The diverter, flow meter and regulation valve are only checked for null. Their types are
      // not checked here.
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
    /// Runs one repetition and returns a one-element event list: Done for a normal finish, or the
    /// event that ended it (ConfigurationError, Error, UiCmdStop, OpArgumentError, RecoverableError
    /// or ErrorFlagsStop). A non-null heatMetersTestParams turns on heat meter mode, which adds a
    /// stability wait, energy integration and volume and energy results. compound selects the
    /// large/small/combined result path, and isLastRepetition is passed on to EndSequence.
    /// debugLevel only decides whether the weighed volume is replaced, while the collection loop
    /// reads the board's own DebugLevel.
    /// </summary>
    public IList<Event> Execute(Test test, int repetitionNr, bool isLastRepetition, bool compound, MELSAVIA.Rig.TestMethods.StandingStartMassCollection.HeatMeters.TestParams heatMetersTestParams, DebugMode debugLevel)
    {
      // The board is read once from StateMachine and used for every valve, flow and pulse
      // operation below. The scale is taken from the board's own device set with as.
      IControlBoard mControlBoard = StateMachine.ControlBoardMain;
      IScale scale = mControlBoard.Devices.Scale as IScale;
      // Only flow meters implementing IFlowMeterSingle are checked, and a GetRange result of -1 is
      // reported as a range that does not fit the test temperatures. This exit returns its list
      // directly, so EndSequence, StopAll and the statistics stop are not reached.
      if (ProcessData.outPath.FlowMeter is IFlowMeterSingle && (ProcessData.outPath.FlowMeter as IFlowMeterSingle).GetRange(test.TempLimLo, test.TempLimHi) == -1)
      {
        Bridge.OnError(this, Strings.Flow_meter_temperature_range_does_not_fit_this_test_conditions);
        return new List<Event>()
        {
          Event.ConfigurationError
        };
      }
      // Holds the events of the most recent cycle. Each wait loop overwrites it, and the image
      // helpers receive whatever it holds at the moment they are called.
      IList<Event> flags;
      // Readers beyond the bench's water meter count are not given form states.
      int count = Math.Min(ProcessData.BenchInfo.WaterMetersCount, ProcessData.sensPath.RegisterReaders.Length);
      // The four boxes are filled by the start/stop valve operations: the start pair when the
      // valve opens for collection and the end pair when it closes. The times give the result's
      // TestTime, and the diverter values are stored and passed to the error flag check.
      DateTimeBox startValveTime = new DateTimeBox();
      DateTimeBox endValveTime = new DateTimeBox();
      FloatBox diverterStart = new FloatBox();
      FloatBox diverterEnd = new FloatBox();
      // Both times are in StateMachine.Time units. Their difference is the interval between the
      // weighings, used for evaporation and stored as TimeBtwnMassMsrmnts.
      int startMassTime = 0;
      int endMassTime = 0;
      // A fresh UI check operation and logging operation are created for each repetition, and the
      // same instances are added to the states below. The logging operation is told whether heat
      // meter mode is active.
      this.checkUiOp = new CheckUIOp(true);
      this.processDataLoggingOp = new ProcessDataLoggingOp(SequenceBase.processDataLogger, this, heatMetersTestParams != null);
      // Filters, the PID coefficient and the short-pulse setting are pushed to UniCB boards before
      // any state is entered. Other boards skip this step.
      if (mControlBoard is UniCB)
      {
        // Filter values are sent for positions 1..8 only. Other positions are ignored and unset
        // slots stay 0.
        int[] nowaryWartosciFiltrow = new int[8];
        if (ProcessData.sensPath != null && ProcessData.sensPath.RegisterReaders != null)
        {
          foreach (IRegReader registerReader in ProcessData.sensPath.RegisterReaders)
          {
            IRegReaderPulses regReaderPulses = registerReader as IRegReaderPulses;
            // Only pulse readers take part. For example, a pulse reader at position 3 with filter
            // 5 sets slot 2 to 5, and a second reader at the same position would overwrite that
            // slot.
            if (regReaderPulses != null && regReaderPulses.Position >= 1 && regReaderPulses.Position <= 8)
              nowaryWartosciFiltrow[regReaderPulses.Position - 1] = regReaderPulses.Filter;
          }
        }
        (mControlBoard as UniCB).SetFiltersPidShortPulses(nowaryWartosciFiltrow, ProcessData.outPath.PidCoef, test.ShortPulses);
      }
      // These reading operations are built once. Almost every later state adds the whole list; the
      // end image grab state and the final drain state do not. The drain step extends a copy, so
      // operationList itself never changes after this block.
      IList<IOperation> operationList = new List<IOperation>();
      // The process data reading operations are added to every following state, so sensors keep
      // updating through the whole sequence.
      if (ProcessData.benchPath.TempMtrUp != null)
        operationList.Add(ProcessData.benchPath.TempMtrUp.ReadTempOp(ref ProcessData.TempUp));
      if (ProcessData.benchPath.TempMtrDown != null)
        operationList.Add(ProcessData.benchPath.TempMtrDown.ReadTempOp(ref ProcessData.TempDown));
      if (ProcessData.outPath.TempMtrDiv != null)
        operationList.Add(ProcessData.outPath.TempMtrDiv.ReadTempOp(ref ProcessData.TempDiv));
      if (ProcessData.benchPath.PressMtrUp != null)
        operationList.Add(ProcessData.benchPath.PressMtrUp.ReadPressureOp(ref ProcessData.PressUp));
      if (ProcessData.benchPath.PressMtrDown != null)
        operationList.Add(ProcessData.benchPath.PressMtrDown.ReadPressureOp(ref ProcessData.PressDown));
      if (ProcessData.benchPath.PressMtrDelta != null)
        operationList.Add(ProcessData.benchPath.PressMtrDelta.ReadPressureOp(ref ProcessData.PressDelta));
      // The electric meters are read through the pressure reading operation after a cast to
      // IPressureMeter, and their values go to the Electric fields of ProcessData.
      if (ProcessData.benchPath.ElectricMtrUp != null)
        operationList.Add(((IPressureMeter) ProcessData.benchPath.ElectricMtrUp).ReadPressureOp(ref ProcessData.ElectricUp));
      if (ProcessData.benchPath.ElectricMtrDown != null)
        operationList.Add(((IPressureMeter) ProcessData.benchPath.ElectricMtrDown).ReadPressureOp(ref ProcessData.ElectricDown));
      if (ProcessData.benchPath.ElectricMtrDelta != null)
        operationList.Add(((IPressureMeter) ProcessData.benchPath.ElectricMtrDelta).ReadPressureOp(ref ProcessData.ElectricDelta));
      // When heatMetersPath is present, all four reference probes are read. Their values drive the
      // stability check and the energy sum in heat meter mode.
      if (ProcessData.heatMetersPath != null)
        operationList.Add(ProcessData.heatMetersPath.TMeterRefWarm1.ReadTempOp(ref ProcessData.TempRefHi1));
      if (ProcessData.heatMetersPath != null)
        operationList.Add(ProcessData.heatMetersPath.TMeterRefWarm2.ReadTempOp(ref ProcessData.TempRefHi2));
      if (ProcessData.heatMetersPath != null)
        operationList.Add(ProcessData.heatMetersPath.TMeterRefCold1.ReadTempOp(ref ProcessData.TempRefLo1));
      if (ProcessData.heatMetersPath != null)
        operationList.Add(ProcessData.heatMetersPath.TMeterRefCold2.ReadTempOp(ref ProcessData.TempRefLo2));
      // Stays Done unless one of these events changes it: a stop during the start image grab, an
      // error or stop during the end image grab, an error flag stop, or a Stop on the begin form.
      // The value is what the final EndSequence receives.
      Event result = Event.Done;
      // This is the number of reference flow meter pulses that corresponds to the test volume. For
      // example, 100 L at 0.01 L per pulse gives 10000. Convert.ToInt32 rounds to the nearest
      // integer rather than truncating.
      int pulsesToCollect = Convert.ToInt32((double) test.Volume / (double) ProcessData.outPath.FlowMeter.LtrPerPulse);
      // The first state only reads process data. Its loop repeats while the Busy flag is present
      // and ends early on Error or a UI stop.
      State.Create(string.Format("{0}({1}) : Measuring process data", test.Method, test.Name)).AddOperation(this.checkUiOp).AddOperations(operationList).EnterState();
      do
      {
        // Each loop in this method calls WaitRunDevsRunOps once per pass. From the returned flags
        // it decides whether to continue, finish the state or end the sequence.
        flags = StateMachine.WaitRunDevsRunOps(false);
        if (flags.Contains(Event.Error))
          return this.EndSequence(mControlBoard, Event.Error, isLastRepetition);
        if (this.TestAndLogUiCmdStop(test, flags))
          return this.EndSequence(mControlBoard, Event.UiCmdStop, isLastRepetition);
      }
      while (flags.Contains(Event.Busy));
      // Tells the UI which test and repetition is starting, with all device paths, before any
      // begin form is awaited.
      Bridge.OnTestSelected(this, new TestSelectedEventArgs(test, repetitionNr, ProcessData.inPath, ProcessData.benchPath, ProcessData.outPath, ProcessData.sensPath, ProcessData.heatMetersPath));
      // testName is the key for this repetition's result records, and it also appears in the saved
      // image names and the CSV line at the end.
      string testName = Results.Utils.GetTestName(test.Name, test.Repeats, repetitionNr);
      StandingStartMassCollectionSeq.log.DebugFormat("Start the test - testName: {0}, test -> name: {1} -> Repeats: {2} -> repetitionNr: {3}", testName, test.Name, test.Repeats, repetitionNr);
      // Without a prompt this stays null and is still added to the states.
      IOperation messageBoxOp = null;
      // The begin form is awaited only when a heat meter prompt exists. A Stop there ends the
      // sequence with result, which is still Done at this point.
      if (heatMetersTestParams != null && !string.IsNullOrEmpty(heatMetersTestParams.Prompt))
      {
        if (UIFlowControl.Stop == this.WaitBeginFormClosed())
          return this.EndSequence(mControlBoard, result, isLastRepetition);
        // The message box op is added to the following states up to and including the temperature
        // stability state. Later states no longer carry it.
        messageBoxOp = new MessageBoxOp(heatMetersTestParams.Prompt);
      }
      // Drains before the test when asked to, or when the current mass plus the test volume would
      // reach 95 % of capacity. For example, 120 kg already on a 200 kg scale plus a 70 L test
      // reaches 190, so the tank is drained.
      if (test.DoDraining || (double) scale.Mass + (double) test.Volume >= (double) scale.Capacity * 0.949999988079071)
      {
        // The copy lets the message box op join the drain operations without changing
        // operationList, which the later states reuse.
        IList<IOperation> ops = new List<IOperation>(operationList);
        ops.Add(messageBoxOp);
        // Only UiCmdStop and Error end the sequence. Any other drain result carries on to the
        // valve check.
        Event drainResult = this.DrainTheTank(scale, ops);
        if (drainResult == Event.UiCmdStop)
          return this.EndSequence(mControlBoard, Event.UiCmdStop, isLastRepetition);
        if (drainResult == Event.Error)
          return this.EndSequence(mControlBoard, Event.Error, isLastRepetition);
      }
      // Waits until the drain valve is reported closed before the pump starts.
      State.Create(string.Format("{0}({1}) : Make sure the drain valve is closed", test.Method, test.Name)).AddOperation(this.checkUiOp).AddOperations(operationList).AddOperation(messageBoxOp).AddOperation(((IValveControl) mControlBoard).SetValvesOp((IValve) null, scale.DrainValve)).EnterState();
      // Waits for ValvesSet and reports WaitingForTransition progress on each pass.
      do
      {
        flags = StateMachine.WaitRunDevsRunOps(false);
        Bridge.OnTestProgress(this, new TestProgressEventArgs(test, repetitionNr, Progress.WaitingForTransition));
        if (flags.Contains(Event.Error))
          return this.EndSequence(mControlBoard, Event.Error, isLastRepetition);
        if (this.TestAndLogUiCmdStop(test, flags))
          return this.EndSequence(mControlBoard, Event.UiCmdStop, isLastRepetition);
      }
      while (!flags.Contains(Event.ValvesSet));
      // From here until the flow is set, progress is reported as FlowStarting.
      Bridge.OnActivity(this, Strings.Starting_the_pump);
      Bridge.OnTestProgress(this, new TestProgressEventArgs(test, repetitionNr, Progress.FlowStarting));
      // Start of the flow-setting interval in StateMachine.Time units. flowSetTime is measured
      // from this value.
      int testTimeStart = StateMachine.Time;
      // The frequency-controlled pump is switched on here and again before flow setting.
      if (ProcessData.inPath.Pump is IPumpFM)
        (ProcessData.inPath.Pump as IPumpFM).TurnOn(test.PumpPower);
      // SetValvesOp switches its first argument on and its second off, as the state names here and
      // for the drain valve show. Without a pump a null operation is added, and the loop ends on
      // the first pass that has no ValvesBusy flag.
      State.Create(string.Format("{0}({1}) : Starting the pump", test.Method, test.Name)).AddOperation(this.checkUiOp).AddOperations(operationList).AddOperation(messageBoxOp).AddOperation(ProcessData.inPath.Pump != null ? ((IValveControl) mControlBoard).SetValvesOp(ProcessData.inPath.Pump, (IValve) null) : (IOperation) null).EnterState();
      do
      {
        flags = StateMachine.WaitRunDevsRunOps(false);
        Bridge.OnTestProgress(this, new TestProgressEventArgs(test, repetitionNr, Progress.FlowStarting));
        if (this.TestAndLogUiCmdStop(test, flags))
          return this.EndSequence(mControlBoard, Event.UiCmdStop, isLastRepetition);
        if (flags.Contains(Event.Error))
          return this.EndSequence(mControlBoard, Event.Error, isLastRepetition);
      }
      while (flags.Contains(Event.ValvesBusy));
      // Timer waits are skipped when the configured time is zero or negative. This loop ends only
      // on TimerExpired or a UI stop and does not look for Error.
      if (test.TimePump2StartV > 0)
      {
        State.Create(string.Format("{0}({1}) : Waiting after the pump started", test.Method, test.Name)).AddOperation(this.checkUiOp).AddOperations(operationList).AddOperation(new TimerOp(test.TimePump2StartV)).AddOperation(messageBoxOp).EnterState();
        do
        {
          flags = StateMachine.WaitRunDevsRunOps(false);
          Bridge.OnTestProgress(this, new TestProgressEventArgs(test, repetitionNr, Progress.FlowStarting));
          if (this.TestAndLogUiCmdStop(test, flags))
            return this.EndSequence(mControlBoard, Event.UiCmdStop, isLastRepetition);
        }
        while (!flags.Contains(Event.TimerExpired));
      }
      // Opened only when the bench has a stop backflow valve. The wait ends on ValvesSet, and an
      // error or stop ends the sequence.
      if (ProcessData.benchPath.StopBFValve != null)
      {
        State.Create(string.Format("{0}({1}) : Opening the stop backflow valve", test.Method, test.Name)).AddOperation(this.checkUiOp).AddOperations(operationList).AddOperation(((IValveControl) mControlBoard).SetValvesOp(ProcessData.benchPath.StopBFValve, (IValve) null)).AddOperation(messageBoxOp).EnterState();
        do
        {
          flags = StateMachine.WaitRunDevsRunOps(false);
          if (this.TestAndLogUiCmdStop(test, flags))
            return this.EndSequence(mControlBoard, Event.UiCmdStop, isLastRepetition);
          if (flags.Contains(Event.Error))
            return this.EndSequence(mControlBoard, Event.Error, isLastRepetition);
        }
        while (!flags.Contains(Event.ValvesSet));
      }
      // Same timer pattern as the wait after the pump start, using TimeBeforeFlow.
      if (test.TimeBeforeFlow > 0)
      {
        State.Create(string.Format("{0}({1}) : Waiting before flow setting process starts", test.Method, test.Name)).AddOperation(this.checkUiOp).AddOperations(operationList).AddOperation(new TimerOp(test.TimeBeforeFlow)).AddOperation(messageBoxOp).EnterState();
        do
        {
          flags = StateMachine.WaitRunDevsRunOps(false);
          Bridge.OnTestProgress(this, new TestProgressEventArgs(test, repetitionNr, Progress.FlowStarting));
          if (this.TestAndLogUiCmdStop(test, flags))
            return this.EndSequence(mControlBoard, Event.UiCmdStop, isLastRepetition);
        }
        while (!flags.Contains(Event.TimerExpired));
      }
      Bridge.OnActivity(this, Strings.Setting_the_flow);
      // The pump is turned on again with the same power before the valves are set for flow
      // regulation.
      if (ProcessData.inPath.Pump is IPumpFM)
        (ProcessData.inPath.Pump as IPumpFM).TurnOn(test.PumpPower);
      State.Create(string.Format("{0}({1}) : Pump on", test.Method, test.Name)).AddOperation(this.checkUiOp).AddOperations(operationList).AddOperation(((IValveControl) mControlBoard).SetValvesOp(ProcessData.inPath.Pump, (IValve) null)).AddOperation(messageBoxOp).EnterState();
      do
      {
        flags = StateMachine.WaitRunDevsRunOps(false);
        Bridge.OnTestProgress(this, new TestProgressEventArgs(test, repetitionNr, Progress.FlowStarting));
        if (this.TestAndLogUiCmdStop(test, flags))
          return this.EndSequence(mControlBoard, Event.UiCmdStop, isLastRepetition);
      }
      while (flags.Contains(Event.ValvesBusy));
      // The start/stop valve is opened for flow setting. It is closed again before the start mass
      // is weighed.
      State.Create(string.Format("{0}({1}) : Start valve open", test.Method, test.Name)).AddOperation(this.checkUiOp).AddOperations(operationList).AddOperation(((IValveControl) mControlBoard).OpenStartValveOp()).AddOperation(messageBoxOp).EnterState();
      do
      {
        flags = StateMachine.WaitRunDevsRunOps(false);
        Bridge.OnTestProgress(this, new TestProgressEventArgs(test, repetitionNr, Progress.FlowStarting));
        if (this.TestAndLogUiCmdStop(test, flags))
          return this.EndSequence(mControlBoard, Event.UiCmdStop, isLastRepetition);
      }
      while (flags.Contains(Event.ValvesBusy));
      // Flow setting waits at most 300 units. A regulation valve timeout is treated as a
      // recoverable failure.
      State.Create(string.Format("{0}({1}) : Setting the flow", test.Method, test.Name)).AddOperation(this.checkUiOp).AddOperations(operationList).AddOperation(mControlBoard.SetFlowOp(test.QfromM3ph(), test.QtoM3ph(), ProcessData.RefFlow, 300)).AddOperation(messageBoxOp).EnterState();
      // Next skips regulation and FlowReached ends it normally. OpArgumentError and a regulation
      // valve timeout end the sequence with different results.
      do
      {
        flags = StateMachine.WaitRunDevsRunOps(false);
        Bridge.OnTestProgress(this, new TestProgressEventArgs(test, repetitionNr, Progress.FlowStarting));
        if (flags.Contains(Event.OpArgumentError))
          return this.EndSequence(mControlBoard, Event.OpArgumentError, isLastRepetition);
        if (this.TestAndLogUiCmdStop(test, flags))
          return this.EndSequence(mControlBoard, Event.UiCmdStop, isLastRepetition);
        if (flags.Contains(Event.RegulValveTimeOut))
        {
          Bridge.OnError(this, Strings.Flow_adjustment_failed);
          return this.EndSequence(mControlBoard, Event.RecoverableError, isLastRepetition);
        }
      }
      while (!flags.Contains(Event.Next) && !flags.Contains(Event.FlowReached));
      // Time from pump start until the flow is reached or skipped.
      int flowSetTime = StateMachine.Time - testTimeStart;
      // Heat meter stability is checked only when both the params and the heat meter path exist.
      // Otherwise the plain temperature wait below may run, or no temperature wait at all.
      if (heatMetersTestParams != null && ProcessData.heatMetersPath != null)
      {
        Bridge.OnActivity(this, Strings.Setting_temperature);
        // lastCheckTime starts at the moment of entry, so the first evaluation happens once more
        // than 10 units have passed.
        int lastCheckTime = StateMachine.Time;
        double lastTempWarm = 0.0;
        double lastTempCold = 0.0;
        State.Create(string.Format("{0}({1}) : Checking if the temperature is stable", test.Method, test.Name)).AddOperation(this.checkUiOp).AddOperations(operationList).AddOperation(messageBoxOp).EnterState();
        // Ends only on Next, a UI stop or a stable reading. Errors are not checked in this loop.
        while (true)
        {
          flags = StateMachine.WaitRunDevsRunOps(false);
          if (this.TestAndLogUiCmdStop(test, flags))
            return this.EndSequence(mControlBoard, Event.UiCmdStop, isLastRepetition);
          if (flags.Contains(Event.Next))
            break;
          // Reference temperatures are not judged until all four probes report a non-zero value
          // and more than 10 time units have passed since the last check. A negative time
          // difference also lets the check through.
          if (ProcessData.TempRefHi1.Val == 0.0 || ProcessData.TempRefHi2.Val == 0.0 || ProcessData.TempRefLo1.Val == 0.0 || ProcessData.TempRefLo2.Val == 0.0 || StateMachine.Time - lastCheckTime <= 10 && StateMachine.Time - lastCheckTime >= 0)
            continue;
          // For example, probes at 70.2 and 69.8 give 70.0, and the cold pair is averaged the same
          // way.
          double tempWarm = (ProcessData.TempRefHi1.Val + ProcessData.TempRefHi2.Val) / 2.0;
          double tempCold = (ProcessData.TempRefLo1.Val + ProcessData.TempRefLo2.Val) / 2.0;
          // Stability needs both averages inside their windows, the change since the previous
          // check within the allowed drift, and each probe pair within its allowed spread. The
          // previous averages start at 0, so the first evaluation compares against zero.
          if (heatMetersTestParams.TempWarmLo <= tempWarm && tempWarm <= heatMetersTestParams.TempWarmHi && (heatMetersTestParams.TempColdLo <= tempCold && tempCold <= heatMetersTestParams.TempColdHi) && (Math.Abs(tempWarm - lastTempWarm) <= heatMetersTestParams.ChangeInTimeWarm && Math.Abs(tempCold - lastTempCold) <= heatMetersTestParams.ChangeInTimeCold && Math.Abs(ProcessData.TempRefHi1.Val - ProcessData.TempRefHi2.Val) <= heatMetersTestParams.DeltaTempWarm && Math.Abs(ProcessData.TempRefLo1.Val - ProcessData.TempRefLo2.Val) <= heatMetersTestParams.DeltaTempCold))
            break;
          // The reference point for the drift check moves only when a check fails.
          lastCheckTime = StateMachine.Time;
          // For example, if warm averages of 70.0 and then 70.3 are seen with an allowed drift of
          // 0.5, the second check passes the drift test. The first compared 70.0 against 0 and
          // failed unless the drift limit was at least 70.
          lastTempWarm = tempWarm;
          lastTempCold = tempCold;
        }
      }
      else if (!string.IsNullOrEmpty(test.TempControl) && ProcessData.benchPath.TempMtrUp != null && ProcessData.benchPath.TempMtrDown != null)
      {
        // This wait runs only when the test names a temperature control and both bench meters
        // exist. It ends on Next or when both readings are within TempLimLo..TempLimHi. For
        // example, with limits 15..25, TempUp 20 and TempDown 26 keep it waiting.
        Bridge.OnActivity(this, Strings.Setting_temperature);
        State.Create(string.Format("{0}({1}) : Wait until the water temperature is within limits", test.Method, test.Name)).AddOperation(this.checkUiOp).AddOperations(operationList).EnterState();
        do
        {
          flags = StateMachine.WaitRunDevsRunOps(false);
          if (this.TestAndLogUiCmdStop(test, flags))
            return this.EndSequence(mControlBoard, Event.UiCmdStop, isLastRepetition);
        }
        while (!flags.Contains(Event.Next) && (!(ProcessData.TempUp.Val >= test.TempLimLo) || !(ProcessData.TempUp.Val <= test.TempLimHi) || !(ProcessData.TempDown.Val >= test.TempLimLo) || !(ProcessData.TempDown.Val <= test.TempLimHi)));
      }
      Bridge.OnActivity(this, Strings.Stopping_flow_for_the_fixed_start);
      // This state carries only the UI check and the reading ops, so no flow or valve operation is
      // part of it.
      State.Create(string.Format("{0}({1}) : Stop flow regulation", test.Method, test.Name)).AddOperation(this.checkUiOp).AddOperations(operationList).EnterState();
      // A single cycle only checks for errors and stops before the start mass phase.
      flags = StateMachine.WaitRunDevsRunOps(false);
      if (flags.Contains(Event.Error))
        return this.EndSequence(mControlBoard, Event.Error, isLastRepetition);
      if (this.TestAndLogUiCmdStop(test, flags))
        return this.EndSequence(mControlBoard, Event.UiCmdStop, isLastRepetition);
      // The standing start/stop operation gets twice the pulse target as its own limit. The loop
      // further down ends the test at the single target, so this limit sits beyond the normal end.
      IOperation standingStartStopOp = mControlBoard.StandingStartStopTestOp(test, 2 * pulsesToCollect, ProcessData.Devices.Diverter is Diverter);
      // This flow regulation is built with an int.MaxValue timeout so that it keeps regulating for
      // the whole collection phase. It only runs once it is added to the test-start state.
      IOperation setFlowOp = mControlBoard.SetFlowOp(test.QfromM3ph(), test.QtoM3ph(), ProcessData.RefFlow, int.MaxValue, test.TimeBeforeFlow);
      // The start/stop valve must be closed while the start mass is weighed.
      State.Create(string.Format("{0}({1}) : Close the start/stop valve before measuring the start mass", test.Method, test.Name)).AddOperation(this.checkUiOp).AddOperations(operationList).AddOperation(((IValveControl) mControlBoard).CloseStartValveOp()).EnterState();
      // Ends on ValvesSet. An error or a stop ends the sequence.
      do
      {
        flags = StateMachine.WaitRunDevsRunOps(false);
        if (flags.Contains(Event.Error))
          return this.EndSequence(mControlBoard, Event.Error, isLastRepetition);
        if (this.TestAndLogUiCmdStop(test, flags))
          return this.EndSequence(mControlBoard, Event.UiCmdStop, isLastRepetition);
      }
      while (!flags.Contains(Event.ValvesSet));
      // From here on standingStartStopOp is included in most states, so it keeps running through
      // weighing, collection and form entry.
      State.Create(string.Format("{0}({1}) : Start the standing start/stop test", test.Method, test.Name)).AddOperation(this.checkUiOp).AddOperations(operationList).AddOperation(standingStartStopOp).EnterState();
      // Runs exactly three cycles so the standing start/stop operation can get going before the
      // start mass is read. No completion flag is awaited here.
      for (int index = 0; index < 3; ++index)
      {
        flags = StateMachine.WaitRunDevsRunOps(false);
        if (flags.Contains(Event.Error))
          return this.EndSequence(mControlBoard, Event.Error, isLastRepetition);
        if (this.TestAndLogUiCmdStop(test, flags))
          return this.EndSequence(mControlBoard, Event.UiCmdStop, isLastRepetition);
      }
      Bridge.OnActivity(this, Strings.Measuring_the_weight);
      // The procedure and test names are logged before the first section header, so the logged
      // data of each repetition can be told apart.
      SequenceBase.LogProcessDataTestInfo(SequenceBase.processDataLogger, test.Procedure.Name, test.Name);
      // Section headers split the logged process data into start mass, measurement and end mass
      // parts. The heat meter variant of the header is used when heatMetersPath exists.
      if (ProcessData.heatMetersPath == null)
        SequenceBase.LogProcessDataHeader(SequenceBase.processDataLogger, "Start mass");
      else
        SequenceBase.LogProcessDataHeaderHeatMeters(SequenceBase.processDataLogger, "Start mass");
      // The component is found by the procedure's DataEntry name. When it is not an
      // IHasWMStatesForm, component is null and the start mass is weighed with no form and no
      // images.
      IHasWMStatesForm component = MelsaviaComponents.FindComponent(StateMachine.Procedure.DataEntry) as IHasWMStatesForm;
      // One start mass operation is created and then added to several later states. They all write
      // into ProcessData.StartMass.
      IOperation startMassOp = scale.ReadStableMassOp(ref ProcessData.StartMass, test.TimeFlow2Mass, test.MassMethod, test.MassRepeats, test.MassSpread);
      if (component != null)
      {
        // For a test named "T1" in repetition 2 this gives "T1-2-start.bmp". The same name is used
        // in every reader's folder.
        string startImageName = string.Format("{0}-{1}-start.bmp", test.Name, repetitionNr);
        // valve keeps the last non-null valve returned by a camera reader, and valveOpened makes
        // sure that valve is opened only once. The two done flags let the start form loop end only
        // after both the mass and the form are finished.
        IValve valve = (IValve) null;
        bool valveOpened = false;
        bool startMassDone = false;
        bool startFormClosed = false;
        if (component is IDataEntryForCamera)
        {
          // One path is made per reader, including non-camera readers, so the indexes match
          // RegisterReaders. Only camera readers get a grab operation.
          string[] startImages = new string[ProcessData.sensPath.RegisterReaders.Length];
          // The grab state also carries the start mass and standing start/stop operations, so
          // weighing goes on while the images are taken.
          State grabState = State.Create(string.Format("{0}({1}) : Grab images", test.Method, test.Name)).AddOperation(this.checkUiOp).AddOperations(operationList).AddOperation(startMassOp).AddOperation(standingStartStopOp).AddOperation(this.processDataLoggingOp);
          for (int index = 0; index < ProcessData.sensPath.RegisterReaders.Length; ++index)
          {
            IRegReaderStillCamera registerReader = ProcessData.sensPath.RegisterReaders[index] as IRegReaderStillCamera;
            if (registerReader != null)
            {
              // For example, if only the second of three camera readers returns a valve, the valve
              // is opened while that reader is processed, before its grab op is added.
              valve = registerReader.GetValve() ?? valve;
              if (valve != null && !valveOpened)
              {
                // OpenValveGrabImage is called while the grab state is still being built, so the
                // valve is handled before the grab state is entered.
                this.OpenValveGrabImage(mControlBoard, standingStartStopOp, valve, flags, string.Format("{0}({1}) : Grabbing images - valve open", test.Method, test.Name));
                valveOpened = true;
              }
              // Temporary images are stored per batch number and per 1-based reader position. The
              // same file name is reused for every position.
              System.IO.Directory.CreateDirectory(System.IO.Path.Combine("C:\\Melsavia\\Images\\Temp\\", ProcessData.BatchRslts.Batch.BatchNr.ToString(), (index + 1).ToString()));
              startImages[index] = System.IO.Path.Combine("C:\\Melsavia\\Images\\Temp\\", ProcessData.BatchRslts.Batch.BatchNr.ToString(), (index + 1).ToString(), startImageName);
              grabState.AddOperation(registerReader.GrabImageOp(startImages[index]));
            }
            else
            {
              System.IO.Directory.CreateDirectory(System.IO.Path.Combine("C:\\Melsavia\\Images\\Temp\\", ProcessData.BatchRslts.Batch.BatchNr.ToString(), (index + 1).ToString()));
              startImages[index] = System.IO.Path.Combine("C:\\Melsavia\\Images\\Temp\\", ProcessData.BatchRslts.Batch.BatchNr.ToString(), (index + 1).ToString(), startImageName);
            }
          }
          grabState.EnterState();
          // Loops while CameraBusy is present. A ScaleDone seen here already counts for the start
          // form loop below.
          do
          {
            flags = StateMachine.WaitRunDevsRunOps(false);
            Bridge.OnTestProgress(this, new TestProgressEventArgs(test, repetitionNr, Progress.Testing));
            if (flags.Contains(Event.ScaleDone))
              startMassDone = true;
            // An error while grabbing images ends the sequence. A stop sets result and leaves the
            // loop, and the sequence ends once the valve is closed.
            if (flags.Contains(Event.Error))
            {
              return this.EndSequence(mControlBoard, Event.Error, isLastRepetition);
            }
            else if (this.TestAndLogUiCmdStop(test, flags))
            {
              result = Event.UiCmdStop;
              break;
            }
          }
          while (flags.Contains(Event.CameraBusy));
          (component as IDataEntryForCamera).StartImages = startImages;
        }
        // The valve is closed even after a stop, before the sequence ends.
        if (valve != null)
          this.CloseValveGrabImage(mControlBoard, standingStartStopOp, valve, flags, string.Format("{0}({1}) : Grabbing images - valve close", test.Method, test.Name));
        if (result == Event.UiCmdStop)
          return this.EndSequence(mControlBoard, Event.UiCmdStop, isLastRepetition);
        Bridge.OnActivity(this, Strings.Enter_water_meter_data);
        // startMassOp is added again here, so a ScaleDone from either this state or the grab state
        // satisfies the loop below.
        State.Create(string.Format("{0}({1}) : Enter start states of water meters", test.Method, test.Name)).AddOperation(this.checkUiOp).AddOperations(operationList).AddOperation(startMassOp).AddOperation(standingStartStopOp).AddOperation(component.ShowTestStartFormOp(ProcessData.sensPath.RegisterReaders)).AddOperation(this.processDataLoggingOp).EnterState();
        do
        {
          flags = StateMachine.WaitRunDevsRunOps(false);
          if (this.TestAndLogUiCmdStop(test, flags))
            return this.EndSequence(mControlBoard, Event.UiCmdStop, isLastRepetition);
          if (flags.Contains(Event.ScaleTimeout))
          {
            Bridge.OnError(this, Strings.Mass_measurement_timeout);
            return this.EndSequence(mControlBoard, Event.RecoverableError, isLastRepetition);
          }
          // Next is treated like ScaleDone, so the form loop does not wait for a stable weight
          // after it.
          if (flags.Contains(Event.ScaleDone) || flags.Contains(Event.Next))
            startMassDone = true;
          if (flags.Contains(Event.ModelessFormClosed))
            startFormClosed = true;
        }
        while (!startMassDone || !startFormClosed);
        if (heatMetersTestParams != null)
        {
          // Uses Data.HeatMetersCount rather than count, and reads two readers per meter. A reader
          // that is not a RegisterReader keeps its begin state.
          for (int index = 0; index < Data.HeatMetersCount; ++index)
          {
            // In heat meter mode the readers come in pairs. Index 2·i is the volume register and
            // 2·i+1 is the energy register of meter i.
            RegisterReader volumeReader = ProcessData.sensPath.RegisterReaders[2 * index] as RegisterReader;
            RegisterReader energyReader = ProcessData.sensPath.RegisterReaders[2 * index + 1] as RegisterReader;
            if (volumeReader != null)
              volumeReader.BeginWMState = component.WMStartState(index);
            if (energyReader != null && component is IHasHeatMtrStatesForm)
              energyReader.BeginWMState = (float) (component as IHasHeatMtrStatesForm).EnergyStartState(index);
          }
        }
        else
        {
          // Because the loop runs up to count, readers beyond the bench's water meter count keep
          // their begin state.
          for (int index = 0; index < count; ++index)
          {
            IRegReader registerReader = ProcessData.sensPath.RegisterReaders[index];
            // Only RegisterReader and the two Roi types receive the form value. Other reader types
            // are left unchanged.
            if (registerReader is RegisterReader)
              (registerReader as RegisterReader).BeginWMState = component.WMStartState(index);
            if (registerReader is MELSAVIA.Rig.Network.Camera.RoiForFixedStart.Roi)
              (registerReader as MELSAVIA.Rig.Network.Camera.RoiForFixedStart.Roi).BeginWMState = component.WMStartState(index);
            if (registerReader is MELSAVIA.Rig.Network.Camera.RoiForFixedStartKeyence.Roi)
            {
              (registerReader as MELSAVIA.Rig.Network.Camera.RoiForFixedStartKeyence.Roi).BeginWMState = component.WMStartState(index);
              StandingStartMassCollectionSeq.log.DebugFormat(" StandingStartMassCollectionSeq.cs - BeginWMState [{0}] -> RoiForFixedStartKeyence.Roi", component.WMStartState(index));
            }
          }
        }
        // Start images are copied from the temporary folder to the permanent one only when the
        // form asks for it. Non-camera readers never have an image copied.
        if (component is IDataEntryForCamera && (component as IDataEntryForCamera).SaveImages)
        {
          StandingStartMassCollectionSeq.log.Debug("Save images  WMStartState...");
          for (int index = 0; index < ProcessData.sensPath.RegisterReaders.Length; ++index)
          {
            if (ProcessData.sensPath.RegisterReaders[index] is IRegReaderStillCamera)
            {
              // Both folders are split by batch number and 1-based reader position. For example,
              // batch 12 and reader index 0 give a folder ending in 12\1.
              string tempDir = System.IO.Path.Combine("C:\\Melsavia\\Images\\Temp\\", ProcessData.BatchRslts.Batch.BatchNr.ToString(), (index + 1).ToString());
              string imageDir = System.IO.Path.Combine("C:\\Melsavia\\Images\\", ProcessData.BatchRslts.Batch.BatchNr.ToString(), (index + 1).ToString());
              try
              {
                if (System.IO.File.Exists(System.IO.Path.Combine(tempDir, startImageName)))
                {
                  System.IO.Directory.CreateDirectory(imageDir);
                  // If the form supplies no image name, the temporary file name is kept as the
                  // saved name.
                  string imageName = string.IsNullOrEmpty((component as IDataEntryForCamera).TestStartImgName(index, testName)) ? startImageName : (component as IDataEntryForCamera).TestStartImgName(index, testName);
                  // Overwrites an existing image. Copy failures are only logged and do not stop
                  // the test.
                  System.IO.File.Copy(System.IO.Path.Combine(tempDir, startImageName), System.IO.Path.Combine(imageDir, imageName), true);
                  StandingStartMassCollectionSeq.log.DebugFormat("Save images sourceFile: {0}, destFile: {1} ", System.IO.Path.Combine(tempDir, startImageName), System.IO.Path.Combine(imageDir, imageName));
                }
              }
              catch (Exception ex)
              {
                StandingStartMassCollectionSeq.log.ErrorFormat("Failed to copy image {0} to {1}: {2}", startImageName, imageDir, ex.Message);
              }
            }
          }
        }
      }
      else
      {
        // Without a form, the start mass is weighed directly, and ScaleDone or Next ends the wait.
        State.Create(string.Format("{0}({1}) : Measure the start mass", test.Method, test.Name)).AddOperation(this.checkUiOp).AddOperations(operationList).AddOperation(standingStartStopOp).AddOperation(startMassOp).AddOperation(this.processDataLoggingOp).EnterState();
        do
        {
          flags = StateMachine.WaitRunDevsRunOps(false);
          if (flags.Contains(Event.Error))
            return this.EndSequence(mControlBoard, Event.Error, isLastRepetition);
          if (this.TestAndLogUiCmdStop(test, flags))
            return this.EndSequence(mControlBoard, Event.UiCmdStop, isLastRepetition);
          if (flags.Contains(Event.ScaleTimeout))
          {
            Bridge.OnError(this, Strings.Mass_measurement_timeout);
            return this.EndSequence(mControlBoard, Event.RecoverableError, isLastRepetition);
          }
        }
        while (!flags.Contains(Event.ScaleDone) && !flags.Contains(Event.Next));
      }
      // Taken after the start mass is done, so evaporation covers the interval from here to the
      // end of the second weighing.
      startMassTime = StateMachine.Time;
      if (ProcessData.heatMetersPath == null)
        SequenceBase.LogProcessDataHeader(SequenceBase.processDataLogger, "Measurement");
      else
        SequenceBase.LogProcessDataHeaderHeatMeters(SequenceBase.processDataLogger, "Measurement");
      Bridge.OnActivity(this, Strings.Test_in_progress);
      // The wall-clock times go to the result record. The StateMachine times mark the collection
      // interval for the process data.
      ProcessData.TestStartTime = DateTime.Now;
      ProcessData.StartTime = StateMachine.Time;
      // TestTime is added as an offset in StateMachine.Time units. The value below is shown as a
      // remaining time.
      int testDeadline = StateMachine.Time + (int) test.TestTime;
      // The statistics interval is a tenth of TestTime, but never less than 5. For example, 120
      // gives 12 and 30 gives 5.
      ProcessData.StartNewStatistics(ProcessData.outPath.FlowMeter, ProcessData.BatchRslts.Batch.BatchNr, test, repetitionNr, Math.Max((int) ((double) test.TestTime / 10.0), 5));
      // Pulse baseline taken when the valve-open state is entered. Collection is counted from this
      // value.
      int startPulses = ProcessData.RefPulses;
      // The open-valve operation fills startValveTime and diverterStart. setFlowOp first runs in
      // this state and keeps regulating while water is collected.
      State.Create(string.Format("{0}({1}) : Start the test, open the start/stop valve", test.Method, test.Name)).AddOperation(this.checkUiOp).AddOperations(operationList).AddOperation(((IValveControl) mControlBoard).OpenStartValveOp(startValveTime, diverterStart)).AddOperation(standingStartStopOp).AddOperation(setFlowOp).AddOperation(this.processDataLoggingOp).EnterState();
      while (true)
      {
        flags = StateMachine.WaitRunDevsRunOps(false);
        if (flags.Contains(Event.OpArgumentError))
          return this.EndSequence(mControlBoard, Event.OpArgumentError, isLastRepetition);
        if (flags.Contains(Event.Error))
          return this.EndSequence(mControlBoard, Event.Error, isLastRepetition);
        if (this.TestAndLogUiCmdStop(test, flags))
          return this.EndSequence(mControlBoard, Event.UiCmdStop, isLastRepetition);
        // Clamped at 0 once the deadline has passed. Reaching the deadline does not end
        // collection; it only changes the displayed text.
        int secondsLeft = Math.Max(testDeadline - StateMachine.Time, 0);
        // Values over 60 are split into minutes and seconds. For example, 135 is shown as "2 min
        // 15 sec".
        if (secondsLeft > 60)
          Bridge.OnActivity(this, string.Format("{0} ... {1} {2} {3} {4}", Strings.Test_in_progress, secondsLeft / 60, "min", secondsLeft % 60, Strings.sec));
        else
          Bridge.OnActivity(this, string.Format("{0} ... {1} s", Strings.Test_in_progress, secondsLeft));
        // These updates run on every pass of the collection loop, before the end check. The flow
        // read directly from the meter goes into RefFlow, the same object setFlowOp was given.
        ProcessData.RefFrequency.Val = mControlBoard.RefFrequency;
        ProcessData.RefFlow.Val = ProcessData.outPath.FlowMeter.ReadFlow();
        ProcessData.UpdateAllStatistics();
        if (heatMetersTestParams != null)
        {
          // The first pass only stamps the time. Energy is accumulated from the second pass on.
          if (ProcessData.lastEnergyUpdateTime == 0)
          {
            ProcessData.lastEnergyUpdateTime = StateMachine.Time;
          }
          else
          {
            double avgTempWarm = (ProcessData.TempRefHi1.Val + ProcessData.TempRefHi2.Val) / 2.0;
            double avgTempCold = (ProcessData.TempRefLo1.Val + ProcessData.TempRefLo2.Val) / 2.0;
            // Volume of this pass from the pulse delta. For example, 50 pulses at 0.01 L per pulse
            // gives 0.5 L.
            double volume = ProcessData.outPath.FlowMeter.LtrPerPulse * (double) ProcessData.RefPulsesDelta;
            // Energy increment equals 0.001 × volume × temperature difference × heat coefficient.
            // For example, 0.5 L with 70 °C warm and 50 °C cold gives 0.001·0.5·20·k.
            double energy = 0.001 * volume * (avgTempWarm - avgTempCold) * Formulas.HeatCoefficientWater(16.0, avgTempWarm, avgTempCold, heatMetersTestParams.FlowMeasuredAtHiTempPipe);
            // The Energy and VolumeForEnergy sums built here give refEnergy and RefEnergy after
            // the end mass is known.
            ProcessData.Energy.Update(energy);
            ProcessData.VolumeForEnergy.Update(volume);
            ProcessData.lastEnergyUpdateTime = StateMachine.Time;
          }
        }
        // Outside demo mode, collection ends when the board's pulse count reaches startPulses plus
        // pulsesToCollect, on TestCompleted, or on Next. For example, startPulses 1200 and a
        // target of 10000 end it at 11200 or more.
        Bridge.OnTestProgress(this, new TestProgressEventArgs(test, repetitionNr, Progress.Testing));
        // In the fixed-start demo mode only FlowReached ends collection. Pulse count and
        // TestCompleted are ignored.
        if (mControlBoard.DebugLevel == DebugMode.DemoFixedStartT)
        {
          if (flags.Contains(Event.FlowReached))
            break;
        }
        else if (mControlBoard.RefPulses >= startPulses + pulsesToCollect || flags.Contains(Event.TestCompleted) || flags.Contains(Event.Next))
          break;
      }
      // The board's ValveOpenCloseTime is logged after the opening here and again after the
      // closing below.
      StandingStartMassCollectionSeq.log.WarnFormat("Start valve switch time on test start = {0} ms", mControlBoard.ValveOpenCloseTime);
      // Statistics stop before the valve closes, so the closing transient is not averaged in.
      ProcessData.StopRecordingStatistics();
      ProcessData.EndTime = StateMachine.Time;
      ProcessData.TestEndTime = DateTime.Now;
      // Closing the valve fills endValveTime and diverterEnd. setFlowOp is not part of this state.
      State.Create(string.Format("{0}({1}) : Closing the start/stop valve at the end of the standing start/stop test", test.Method, test.Name)).AddOperation(this.checkUiOp).AddOperations(operationList).AddOperation(standingStartStopOp).AddOperation(((IValveControl) mControlBoard).CloseStartValveOp(endValveTime, diverterEnd)).AddOperation(this.processDataLoggingOp).EnterState();
      do
      {
        // Only Error is checked while the valve closes. A UI stop is not looked for in this loop.
        flags = StateMachine.WaitRunDevsRunOps(false);
        if (flags.Contains(Event.Error))
          return this.EndSequence(mControlBoard, Event.Error, isLastRepetition);
      }
      while (flags.Contains(Event.ValvesBusy));
      StandingStartMassCollectionSeq.log.WarnFormat("Start valve switch time on test end = {0} ms", mControlBoard.ValveOpenCloseTime);
      if (ProcessData.heatMetersPath == null)
        SequenceBase.LogProcessDataHeader(SequenceBase.processDataLogger, "End mass");
      else
        SequenceBase.LogProcessDataHeaderHeatMeters(SequenceBase.processDataLogger, "End mass");
      Bridge.OnActivity(this, Strings.Measuring_the_weight);
      // The 300-unit timer runs alongside the stable mass reading in the same state.
      State.Create(string.Format("{0}({1}) : Measuring the end mass", test.Method, test.Name)).AddOperation(this.checkUiOp).AddOperations(operationList).AddOperation(standingStartStopOp).AddOperation(scale.ReadStableMassOp(ref ProcessData.EndMass, test.TimeStop2Mass, test.MassMethod, test.MassRepeats, test.MassSpread)).AddOperation(new TimerOp(300)).AddOperation(this.processDataLoggingOp).EnterState();
      // Ends on ScaleDone or Next, and a scale timeout is treated as a recoverable error.
      do
      {
        flags = StateMachine.WaitRunDevsRunOps(false);
        if (flags.Contains(Event.Error))
          return this.EndSequence(mControlBoard, Event.Error, isLastRepetition);
        if (this.TestAndLogUiCmdStop(test, flags))
          return this.EndSequence(mControlBoard, Event.UiCmdStop, isLastRepetition);
        if (flags.Contains(Event.ScaleTimeout))
        {
          Bridge.OnError(this, Strings.Mass_measurement_timeout);
          return this.EndSequence(mControlBoard, Event.RecoverableError, isLastRepetition);
        }
      }
      while (!flags.Contains(Event.ScaleDone) && !flags.Contains(Event.Next));
      endMassTime = StateMachine.Time;
      // The final drain state adds neither the reading ops nor the standing start/stop op, and it
      // waits while ValvesBusy is present.
      if (test.DoDrainingAfter)
      {
        State.Create(string.Format("{0}({1}) : Open the drain valve", test.Method, test.Name)).AddOperation(this.checkUiOp).AddOperation(((IValveControl) mControlBoard).SetValvesOp(scale.DrainValve, (IValve) null)).EnterState();
        do
        {
          flags = StateMachine.WaitRunDevsRunOps(false);
          if (flags.Contains(Event.Error))
            return this.EndSequence(mControlBoard, Event.Error, isLastRepetition);
        }
        while (flags.Contains(Event.ValvesBusy));
      }
      // Raw masses are corrected with the scale's correction table. The raw values are still saved
      // separately.
      double massStart = MeasurementCorrection.CorrectedValue(ProcessData.StartMass.Val, scale.Corrections);
      double massEnd = MeasurementCorrection.CorrectedValue(ProcessData.EndMass.Val, scale.Corrections);
      // Density comes from the collected statistics and buoyancy from Formulas. Both feed the
      // volume calculation below.
      double density = ProcessData.WaterDensityFromStats();
      double buoyancy = Formulas.Buoyancy();
      // Evaporation is compensated over the time between the two weighings at the diverter
      // temperature average.
      double evaporatedMass = (double) (endMassTime - startMassTime) * ProcessData.outPath.Scale.EvaporationRate(ProcessData.TempDivStat.Average);
      // Volume in litres equals 1000 × buoyancy × (mass gain + evaporated mass) / density. For
      // example, with a 99.8 kg gain, density 998 and buoyancy 1, this gives 100 L.
      double volumeCtv = 1000.0 * buoyancy * (massEnd - massStart + evaporatedMass) / density;
      // The demo mode replaces the weighed volume with the nominal test volume.
      if (debugLevel == DebugMode.DemoFixedStartT)
        volumeCtv = (double) test.Volume;
      // Scales the integrated energy to the weighed volume. For example, energy sum 8.4 over 99 L,
      // rescaled to 100 L, gives 8.48. If no energy was summed, VolumeForEnergy.Sum is 0 and the
      // division is not guarded.
      double refEnergy = ProcessData.Energy.Sum * volumeCtv / ProcessData.VolumeForEnergy.Sum;
      if (component != null)
      {
        // The end image name follows the start one, for example "T1-2-end.bmp".
        string endImageName = string.Format("{0}-{1}-end.bmp", test.Name, repetitionNr);
        IValve endValve = (IValve) null;
        bool endValveOpened = false;
        State endState;
        if (component is IDataEntryForCamera)
        {
          string[] endImages = new string[ProcessData.sensPath.RegisterReaders.Length];
          // Unlike the start grab state, this state has no mass, reading or logging operation.
          State grabState = State.Create(string.Format("{0}({1}) : Grabbing images", test.Method, test.Name)).AddOperation(this.checkUiOp);
          for (int index = 0; index < ProcessData.sensPath.RegisterReaders.Length; ++index)
          {
            IRegReaderStillCamera registerReader = ProcessData.sensPath.RegisterReaders[index] as IRegReaderStillCamera;
            if (registerReader != null)
            {
              endValve = registerReader.GetValve() ?? endValve;
              if (endValve != null && !endValveOpened)
              {
                this.OpenValveGrabImage(mControlBoard, standingStartStopOp, endValve, flags, string.Format("{0}({1}) : Grabbing images - valve open", test.Method, test.Name));
                endValveOpened = true;
              }
              System.IO.Directory.CreateDirectory(System.IO.Path.Combine("C:\\Melsavia\\Images\\Temp\\", ProcessData.BatchRslts.Batch.BatchNr.ToString(), (index + 1).ToString()));
              endImages[index] = System.IO.Path.Combine("C:\\Melsavia\\Images\\Temp\\", ProcessData.BatchRslts.Batch.BatchNr.ToString(), (index + 1).ToString(), endImageName);
              grabState.AddOperation(registerReader.GrabImageOp(endImages[index]));
              // The standing start/stop operation is added once for each camera reader.
              grabState.AddOperation(standingStartStopOp);
            }
            else
            {
              System.IO.Directory.CreateDirectory(System.IO.Path.Combine("C:\\Melsavia\\Images\\Temp\\", ProcessData.BatchRslts.Batch.BatchNr.ToString(), (index + 1).ToString()));
              endImages[index] = System.IO.Path.Combine("C:\\Melsavia\\Images\\Temp\\", ProcessData.BatchRslts.Batch.BatchNr.ToString(), (index + 1).ToString(), endImageName);
            }
          }
          grabState.EnterState();
          // An error or a stop here only sets result and leaves the loop. The valve is still
          // closed and the end form is still shown. result then reaches the final EndSequence
          // unless the error flags or the begin form replace it.
          do
          {
            flags = StateMachine.WaitRunDevsRunOps(false);
            Bridge.OnTestProgress(this, new TestProgressEventArgs(test, repetitionNr, Progress.Testing));
            if (flags.Contains(Event.Error))
            {
              result = Event.Error;
              break;
            }
            else if (this.TestAndLogUiCmdStop(test, flags))
            {
              result = Event.UiCmdStop;
              break;
            }
          }
          while (flags.Contains(Event.CameraBusy));
          (component as IDataEntryForCamera).EndImages = endImages;
        }
        if (endValve != null)
          this.CloseValveGrabImage(mControlBoard, standingStartStopOp, endValve, flags, string.Format("{0}({1}) : Grabbing images - valve close", test.Method, test.Name));
        Bridge.OnActivity(this, Strings.Enter_water_meter_data);
        // The end form operation is added first, followed by the check, reading and standing
        // start/stop ops.
        endState = State.Create(string.Format("{0}({1}) : Entering the end-state", test.Method, test.Name));
        // The form limits are narrowed by the uncertainty on both sides. For example, ±2 % with
        // 0.3 % uncertainty gives −1.7 % to +1.7 %.
        if (heatMetersTestParams != null && component is IHasHeatMtrStatesForm)
          endState.AddOperation((component as IHasHeatMtrStatesForm).ShowTestEndFormOp(ProcessData.sensPath.RegisterReaders, volumeCtv, test.ErrLimLo + test.Uncertainty, test.ErrLimHi - test.Uncertainty, refEnergy, test.ErrLimLo + test.Uncertainty, test.ErrLimHi - test.Uncertainty));
        else
          endState.AddOperation(component.ShowTestEndFormOp(ProcessData.sensPath.RegisterReaders, volumeCtv, test.ErrLimLo + test.Uncertainty, test.ErrLimHi - test.Uncertainty));
        endState.AddOperation(this.checkUiOp).AddOperations(operationList).AddOperation(standingStartStopOp).EnterState();
        // Ends only when the form is closed or on a UI stop. Errors are not checked here.
        do
        {
          flags = StateMachine.WaitRunDevsRunOps(false);
          if (this.TestAndLogUiCmdStop(test, flags))
            return this.EndSequence(mControlBoard, Event.UiCmdStop, isLastRepetition);
        }
        while (!flags.Contains(Event.ModelessFormClosed));
        // Mirrors the start-state assignment, with two readers per heat meter in heat meter mode
        // and count readers otherwise.
        if (heatMetersTestParams != null)
        {
          for (int index = 0; index < Data.HeatMetersCount; ++index)
          {
            RegisterReader volumeReader = ProcessData.sensPath.RegisterReaders[2 * index] as RegisterReader;
            RegisterReader energyReader = ProcessData.sensPath.RegisterReaders[2 * index + 1] as RegisterReader;
            if (volumeReader != null)
              volumeReader.EndWMState = component.WMEndState(index);
            if (energyReader != null && component is IHasHeatMtrStatesForm)
              energyReader.EndWMState = (float) (component as IHasHeatMtrStatesForm).EnergyEndState(index);
          }
        }
        else
        {
          for (int index = 0; index < count; ++index)
          {
            IRegReader registerReader = ProcessData.sensPath.RegisterReaders[index];
            if (registerReader is RegisterReader)
              (registerReader as RegisterReader).EndWMState = component.WMEndState(index);
            if (registerReader is MELSAVIA.Rig.Network.Camera.RoiForFixedStart.Roi)
              (registerReader as MELSAVIA.Rig.Network.Camera.RoiForFixedStart.Roi).EndWMState = component.WMEndState(index);
            if (registerReader is MELSAVIA.Rig.Network.Camera.RoiForFixedStartKeyence.Roi)
            {
              (registerReader as MELSAVIA.Rig.Network.Camera.RoiForFixedStartKeyence.Roi).EndWMState = component.WMEndState(index);
              StandingStartMassCollectionSeq.log.DebugFormat(" StandingStartMassCollectionSeq.cs - EndWMState [{0}] -> RoiForFixedStartKeyence.Roi", component.WMEndState(index));
            }
          }
        }
        // Same copy as for the start images, using the end image name and TestEndImgName.
        if (component is IDataEntryForCamera && (component as IDataEntryForCamera).SaveImages)
        {
          StandingStartMassCollectionSeq.log.Debug("Save images  EndWMState...");
          for (int index = 0; index < ProcessData.sensPath.RegisterReaders.Length; ++index)
          {
            if (ProcessData.sensPath.RegisterReaders[index] is IRegReaderStillCamera)
            {
              string tempDir = System.IO.Path.Combine("C:\\Melsavia\\Images\\Temp\\", ProcessData.BatchRslts.Batch.BatchNr.ToString(), (index + 1).ToString());
              string imageDir = System.IO.Path.Combine("C:\\Melsavia\\Images\\", ProcessData.BatchRslts.Batch.BatchNr.ToString(), (index + 1).ToString());
              try
              {
                if (System.IO.File.Exists(System.IO.Path.Combine(tempDir, endImageName)))
                {
                  System.IO.Directory.CreateDirectory(imageDir);
                  string imageName = string.IsNullOrEmpty((component as IDataEntryForCamera).TestEndImgName(index, testName)) ? endImageName : (component as IDataEntryForCamera).TestEndImgName(index, testName);
                  System.IO.File.Copy(System.IO.Path.Combine(tempDir, endImageName), System.IO.Path.Combine(imageDir, imageName), true);
                  StandingStartMassCollectionSeq.log.DebugFormat("Save images sourceFile: {0}, destFile: {1} ", System.IO.Path.Combine(tempDir, endImageName), System.IO.Path.Combine(imageDir, imageName));
                }
              }
              catch (Exception ex)
              {
                StandingStartMassCollectionSeq.log.ErrorFormat("Failed to copy image {0} to {1}: {2}", endImageName, imageDir, ex.Message);
              }
            }
          }
        }
      }
      Bridge.OnActivity(this, Strings.Test_completed);
      // Results are written only if the begin form was not closed with Stop. EndSequence runs in
      // either case.
      if (UIFlowControl.Stop != this.WaitBeginFormClosed())
      {
        // Looked up by testName and part. When it is null, nothing is written to a result record,
        // but progress, the CSV line and EndSequence still run.
        TestRslt testRslt = ProcessData.BatchRslts.GetTestRslt(testName, test.Part);
        bool errorFlagsStop = false;
        if (testRslt != null)
        {
          // Counter states, temperature, pressure, density and ambient values are filled in first.
          // The method class name comes from the component registered under test.Method.
          Results.Utils.GetCounterStates(testRslt, Program.LocalSettings.Counters);
          this.UpdateTempPressDensAmb(testRslt);
          testRslt.MethodClass = MelsaviaComponents.FindComponent(test.Method).ClassName;
          testRslt.StartTime = ProcessData.TestStartTime;
          testRslt.EndTime = ProcessData.TestEndTime;
          testRslt.FlowSetTime = flowSetTime;
          // Duration is measured between the valve time stamps and is never below 1 s, so the flow
          // calculation below never divides by zero.
          testRslt.TestTime = Math.Max(1.0, DateTimeBox.DurationSec(startValveTime, endValveTime));
          // PulsesMaster is the board's RefPulses value as read at this point.
          testRslt.PulsesMaster = Convert.ToDouble(mControlBoard.RefPulses);
          testRslt.MassStartRaw = ProcessData.StartMass.Val;
          testRslt.MassEndRaw = ProcessData.EndMass.Val;
          testRslt.TimeBtwnMassMsrmnts = endMassTime - startMassTime;
          testRslt.MassStart = massStart;
          testRslt.MassEnd = massEnd;
          testRslt.MassOfEvapWater = evaporatedMass;
          testRslt.VolumeCTV = volumeCtv;
          // Flow in m³/h equals 3.6 × litres / seconds. For example, 100 L in 60 s gives 6 m³/h.
          testRslt.Flow = 3.6 * volumeCtv / testRslt.TestTime;
          // For example, a ConstMasterRaw of 0.01 with 10000 pulses gives a VolumeMaster of 100 L.
          // With a VolumeCTV of 99.5 L, ConstMaster becomes 0.00995.
          if (mControlBoard is UniCB)
          {
            testRslt.ConstMasterRaw = ProcessData.outPath.FlowMeter.LtrPerPulse;
            // The corrected constant depends on the flow just computed and the mean downstream
            // temperature stored in the result.
            testRslt.ConstMasterCorr = ProcessData.outPath.FlowMeter.LtrPerPulseCorrected(testRslt.Flow, testRslt.TempDownMean);
            testRslt.VolumeMaster = testRslt.ConstMasterRaw * testRslt.PulsesMaster;
            // Scales the raw litres-per-pulse constant by the weighed versus counted volume. If no
            // pulses were counted, the temperature and flow corrected constant is used.
            testRslt.ConstMaster = testRslt.VolumeMaster != 0.0 ? testRslt.ConstMasterRaw * testRslt.VolumeCTV / testRslt.VolumeMaster : testRslt.ConstMasterCorr;
          }
          else
          {
            // Boards other than UniCB have no master pulse volume, so the weighed volume is taken
            // as master and the constants are 1.
            testRslt.VolumeMaster = volumeCtv;
            testRslt.ConstMasterRaw = 1.0;
            testRslt.ConstMasterCorr = 1.0;
            testRslt.ConstMaster = 1.0;
          }
          // Compares the master volume with the weighed one using Formulas.ErrorFromVolumes. For
          // boards other than UniCB the two volumes are equal.
          testRslt.ErrorMaster = Formulas.ErrorFromVolumes(testRslt.VolumeMaster, testRslt.VolumeCTV);
          // The reference flow statistics are stored as float values.
          testRslt.FlowMean = (float) ProcessData.RefFlowStat.Average;
          testRslt.FlowStart = (float) ProcessData.RefFlowStat.First;
          testRslt.FlowEnd = (float) ProcessData.RefFlowStat.Last;
          testRslt.FlowMin = (float) ProcessData.RefFlowStat.Min;
          testRslt.FlowMax = (float) ProcessData.RefFlowStat.Max;
          // The diverter readings from the two valve operations are stored here and also passed to
          // the error flag computation.
          testRslt.DiverterStart = diverterStart.Val;
          testRslt.DiverterEnd = diverterEnd.Val;
          long infoFlags = 0L;
          // Without an error flag component, flags are 0 and errorFlagsStop stays false.
          testRslt.ErrorFlags = ProcessData.ErrorFlagsComp != null ? ProcessData.ErrorFlagsComp.GetErrorFlags(testRslt, false, true, diverterStart.Val, diverterEnd.Val, out infoFlags, out errorFlagsStop) : 0L;
          testRslt.InfoFlags = infoFlags;
          // Only one result path runs: compound, heat meter, or single water meter.
          if (compound)
          {
            for (int position = 0; position < ProcessData.BatchRslts.WMPositionsCount; ++position)
            {
              // Positions are 0-based here, while PartNr gets a 1-based number. Incompatible
              // positions are skipped.
              if (test.IsPartCompatible(Utils.PartNr(position + 1, ProcessData.BatchRslts.Batch.Compound)))
              {
                MeterTestRslt largeRslt = ProcessData.BatchRslts.GetMeterTestRslt(testName, position, CompoundMeterId.Large);
                MeterTestRslt smallRslt = ProcessData.BatchRslts.GetMeterTestRslt(testName, position, CompoundMeterId.Small);
                // part 0 fills the large result and part 1 the small one.
                for (int part = 0; part <= 1; ++part)
                {
                  MeterTestRslt meterRslt = part == 0 ? largeRslt : smallRslt;
                  // Compound meters use two readers per position: 2·position is the large part and
                  // 2·position+1 the small part.
                  IRegReader regReader = ProcessData.sensPath.RegisterReaders[2 * position + part];
                  if (meterRslt != null && regReader != null)
                  {
                    // Reader type, pulses per litre and the begin and end register states are
                    // copied from the reader into the meter result.
                    meterRslt.RegReaderType = (int) regReader.RegisterReaderType;
                    meterRslt.PulsesPerLiter = regReader.PulsesPerLtr;
                    meterRslt.VolumeStart = regReader.BeginWMState;
                    meterRslt.VolumeEnd = regReader.EndWMState;
                    // For water meters the register change is taken as an absolute value, so a
                    // decreasing register still gives a positive volume.
                    meterRslt.VolumeMeter = Math.Abs(meterRslt.VolumeEnd - meterRslt.VolumeStart);
                    meterRslt.VolumeRef = testRslt.VolumeCTV;
                    meterRslt.PulsesMeter = meterRslt.VolumeMeter;
                    meterRslt.PulsesMaster = testRslt.PulsesMaster;
                    meterRslt.TestTime = testRslt.TestTime;
                    meterRslt.Error = Formulas.ErrorFromVolumes(meterRslt.VolumeMeter, meterRslt.VolumeRef);
                  }
                }
                // The combined result is written only when all three results exist. Its meter
                // volume is the sum of both parts, so 95.0 L large plus 4.8 L small gives 99.8 L.
                MeterTestRslt combinedRslt = ProcessData.BatchRslts.GetMeterTestRslt(testName, position, CompoundMeterId.Combined);
                if (combinedRslt != null && largeRslt != null && smallRslt != null)
                {
                  combinedRslt.VolumeRef = testRslt.VolumeCTV;
                  combinedRslt.VolumeMeter = largeRslt.VolumeMeter + smallRslt.VolumeMeter;
                  combinedRslt.PulsesMaster = testRslt.PulsesMaster;
                  combinedRslt.TestTime = testRslt.TestTime;
                  combinedRslt.Error = Formulas.ErrorFromVolumes(combinedRslt.VolumeMeter, combinedRslt.VolumeRef);
                  // The combined result uses the volume-dependent limits narrowed by the
                  // uncertainty. Any error flag fails it.
                  combinedRslt.Passed = combinedRslt.Error >= test.GetErrLimLo(testRslt.VolumeCTV, testRslt.TestTime) + test.Uncertainty && combinedRslt.Error <= test.GetErrLimHi(testRslt.VolumeCTV, testRslt.TestTime) - test.Uncertainty && testRslt.ErrorFlags == 0L;
                  // Both parts inherit the combined verdict rather than their own error.
                  largeRslt.Passed = smallRslt.Passed = combinedRslt.Passed;
                  // TestDone is set on the three results and on the test only in this case.
                  largeRslt.TestDone = smallRslt.TestDone = combinedRslt.TestDone = true;
                  testRslt.TestDone = true;
                }
              }
            }
          }
          else if (heatMetersTestParams != null)
          {
            // This is the same computation as refEnergy above, now based on the stored VolumeCTV.
            testRslt.RefEnergy = ProcessData.Energy.Sum * testRslt.VolumeCTV / ProcessData.VolumeForEnergy.Sum;
            // Custom1 to Custom5 hold the warm reference temperature average, first, last, minimum
            // and maximum. Custom6 to Custom10 hold the same values for the cold side.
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
            for (int position = 0; position < ProcessData.BatchRslts.WMPositionsCount; ++position)
            {
              if (test.IsPartCompatible(Utils.PartNr(position + 1, ProcessData.BatchRslts.Batch.Compound)))
              {
                MeterTestRslt volumeRslt = ProcessData.BatchRslts.GetMeterTestRslt(testName, position, CompoundMeterId.HeatVolume);
                MeterTestRslt energyRslt = ProcessData.BatchRslts.GetMeterTestRslt(testName, position, CompoundMeterId.HeatEnergy);
                // Reader lookups are bounds-checked here, so a missing pair reader simply skips
                // that result.
                IRegReader volumeReader = ProcessData.sensPath.RegisterReaders.Length > 2 * position ? ProcessData.sensPath.RegisterReaders[2 * position] : (IRegReader) null;
                IRegReader energyReader = ProcessData.sensPath.RegisterReaders.Length > 2 * position + 1 ? ProcessData.sensPath.RegisterReaders[2 * position + 1] : (IRegReader) null;
                if (volumeRslt != null && volumeReader != null)
                {
                  volumeRslt.PulsesPerLiter = volumeReader.PulsesPerLtr;
                  volumeRslt.VolumeStart = volumeReader.BeginWMState;
                  volumeRslt.VolumeEnd = volumeReader.EndWMState;
                  // For heat meters no absolute value is taken, so a decreasing register gives a
                  // negative volume.
                  volumeRslt.VolumeMeter = volumeRslt.VolumeEnd - volumeRslt.VolumeStart;
                  volumeRslt.VolumeRef = testRslt.VolumeCTV;
                  volumeRslt.PulsesMeter = volumeRslt.VolumeMeter;
                  volumeRslt.PulsesMaster = testRslt.PulsesMaster;
                  volumeRslt.TestTime = testRslt.TestTime;
                  volumeRslt.Error = Formulas.ErrorFromVolumes(volumeRslt.VolumeMeter, volumeRslt.VolumeRef);
                  // When volume evaluation is off, the volume result always passes.
                  volumeRslt.Passed = !heatMetersTestParams.EvaluateVolume || volumeRslt.Error >= test.GetErrLimLo(testRslt.VolumeCTV, testRslt.TestTime) + test.Uncertainty && volumeRslt.Error <= test.GetErrLimHi(testRslt.VolumeCTV, testRslt.TestTime) - test.Uncertainty && testRslt.ErrorFlags == 0L;
                  volumeRslt.TestDone = true;
                  testRslt.TestDone = true;
                }
                // Energy results need the heat meter form, because start and end energy are read
                // from it by position rather than from the reader.
                if (energyRslt != null && energyReader != null && component is IHasHeatMtrStatesForm)
                {
                  energyRslt.PulsesPerLiter = energyReader.PulsesPerLtr;
                  energyRslt.VolumeStart = (component as IHasHeatMtrStatesForm).EnergyStartState(position);
                  energyRslt.VolumeEnd = (component as IHasHeatMtrStatesForm).EnergyEndState(position);
                  energyRslt.VolumeMeter = energyRslt.VolumeEnd - energyRslt.VolumeStart;
                  // The energy reference is RefEnergy, so the error compares the meter's energy
                  // change with the integrated reference energy.
                  energyRslt.VolumeRef = testRslt.RefEnergy;
                  energyRslt.PulsesMeter = energyRslt.VolumeMeter;
                  energyRslt.PulsesMaster = testRslt.PulsesMaster;
                  energyRslt.Error = Formulas.ErrorFromVolumes(energyRslt.VolumeMeter, energyRslt.VolumeRef);
                  // Energy is judged against the heat meter limits with no uncertainty margin.
                  energyRslt.Passed = energyRslt.Error >= heatMetersTestParams.ErrorLimitLo && energyRslt.Error <= heatMetersTestParams.ErrorLimitHi && testRslt.ErrorFlags == 0L;
                  energyRslt.TestDone = true;
                  testRslt.TestDone = true;
                }
              }
            }
          }
          else
          {
            // Uses the Single result kind and the reader at the same index as the position.
            for (int position = 0; position < ProcessData.BatchRslts.WMPositionsCount; ++position)
            {
              if (test.IsPartCompatible(Utils.PartNr(position + 1, ProcessData.BatchRslts.Batch.Compound)))
              {
                MeterTestRslt meterRslt = ProcessData.BatchRslts.GetMeterTestRslt(testName, position, CompoundMeterId.Single);
                IRegReader regReader = ProcessData.sensPath.RegisterReaders[position];
                if (meterRslt != null && regReader != null)
                {
                  meterRslt.RegReaderType = (int) regReader.RegisterReaderType;
                  meterRslt.PulsesPerLiter = regReader.PulsesPerLtr;
                  meterRslt.VolumeStart = regReader.BeginWMState;
                  meterRslt.VolumeEnd = regReader.EndWMState;
                  meterRslt.VolumeMeter = Math.Abs(meterRslt.VolumeEnd - meterRslt.VolumeStart);
                  meterRslt.VolumeRef = testRslt.VolumeCTV;
                  meterRslt.PulsesMeter = meterRslt.VolumeMeter;
                  meterRslt.PulsesMaster = testRslt.PulsesMaster;
                  meterRslt.TestTime = testRslt.TestTime;
                  meterRslt.Error = Formulas.ErrorFromVolumes(meterRslt.VolumeMeter, meterRslt.VolumeRef);
                  // A meter passes only when its error lies within the volume and time dependent
                  // limits narrowed by the uncertainty, and the test has no error flags. For
                  // example, limits −2 to +2 with an uncertainty of 0.3 accept −1.7 to +1.7.
                  meterRslt.Passed = meterRslt.Error >= test.GetErrLimLo(testRslt.VolumeCTV, testRslt.TestTime) + test.Uncertainty && meterRslt.Error <= test.GetErrLimHi(testRslt.VolumeCTV, testRslt.TestTime) - test.Uncertainty && testRslt.ErrorFlags == 0L;
                  meterRslt.TestDone = true;
                  testRslt.TestDone = true;
                }
              }
            }
          }
          // Falls back to bench id 1 and the name "testbench" when no bench info is loaded.
          testRslt.Components = Components.UpdateList(ProcessData.BatchRslts.ComponentsList, new Components(ProcessData.BenchInfo != null ? ProcessData.BenchInfo.TestBenchId : 1, ProcessData.BenchInfo != null ? ProcessData.BenchInfo.TestBenchName : "testbench", ProcessData.inPath.Pump != null ? ProcessData.inPath.Pump.Name : string.Empty, ProcessData.outPath.FlowMeter != null ? ProcessData.outPath.FlowMeter.Name : string.Empty, scale != null ? scale.Name : string.Empty, ProcessData.outPath.RegValve != null ? ProcessData.outPath.RegValve.Name : string.Empty, ProcessData.outPath.Diverter != null ? ProcessData.outPath.Diverter.Name : string.Empty));
          // Error and info flags are recomputed for each present, enabled meter from its test
          // results, after this test's results are in place.
          if (ProcessData.ErrorFlagsComp != null && ProcessData.BatchRslts.Batch != null && ProcessData.BatchRslts.Batch.WaterMeters != null)
          {
            for (int position = 0; position < ProcessData.BatchRslts.WMPositionsCount; ++position)
            {
              // Meter flags are refreshed only for present, enabled positions.
              if (ProcessData.BatchRslts.Batch.WaterMeters[position] != null && !ProcessData.BatchRslts.Batch.WaterMeters[position].Disabled)
              {
                long meterInfoFlags;
                ProcessData.BatchRslts.Batch.WaterMeters[position].ErrorFlags = ProcessData.ErrorFlagsComp.GetWMtrErrorFlags(ProcessData.BatchRslts.Batch.WaterMeters[position].MeterTestRslts, out meterInfoFlags);
                ProcessData.BatchRslts.Batch.WaterMeters[position].InfoFlags = meterInfoFlags;
              }
            }
          }
          // The completed event is raised only when a result record was found.
          Bridge.OnTestCompleted(this, new TestCompletedEventArgs(testName, testRslt));
        }
        // Completed progress and the CSV line for this test are written whether or not a result
        // record was found.
        Bridge.OnTestProgress(this, new TestProgressEventArgs(test, repetitionNr, Progress.Completed));
        SequenceBase.allResults.Info(this.TestResult2CsvLine(testName, test.Part));
        // A stop request from the error flags overrides the result so that EndSequence halts the
        // rig.
        if (errorFlagsStop)
          result = Event.ErrorFlagsStop;
      }
      else
        result = Event.UiCmdStop;
      return this.EndSequence(mControlBoard, result, isLastRepetition);
    }

    /// <summary>
    /// Every sequence exit other than the early configuration error passes through here. It stops
    /// statistics recording, which after a completed test has already happened once, and returns
    /// result as the only element of a new list.
    /// </summary>
    private IList<Event> EndSequence(IControlBoard controlBoard, Event result, bool isLastRepetition)
    {
      ProcessData.StopRecordingStatistics();
      // Every failure result and the last repetition stop all devices. A normal Done between
      // repetitions leaves the pump and flow running.
      if (isLastRepetition || result == Event.UiCmdStop || result == Event.OpArgumentError || result == Event.RecoverableError || result == Event.ErrorFlagsStop || result == Event.Error || result == Event.ConfigurationError)
        controlBoard.StopAll(false);
      return new List<Event>()
      {
        result
      };
    }
  }
}
