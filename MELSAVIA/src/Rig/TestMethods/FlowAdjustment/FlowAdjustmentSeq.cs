/*
 * Runs one repetition of a flow-adjustment test on a Papouch or Uni control board. It starts the
 * pump, optionally waits, opens the stop backflow valve, has the board regulate the flow into the
 * test's range, and optionally waits for the water temperature to reach its limits. Each stage
 * builds a State from the shared UI check, the process-data reads and one stage operation, then
 * polls StateMachine.WaitRunDevsRunOps until an ending event appears. Results get timing and
 * scaled reference-flow statistics with zero pulse volumes. Hardware paths that pass the
 * configuration checks end at SEQ_END, which stops flow regulation. Simulation mode creates
 * simulated results instead.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml;
using System.Xml.Serialization;
using Common;
using Config.Entities;
using log4net;
using Results.Entities;
using MELSAVIA.Rig.ControlBoard;
using MELSAVIA.Rig.ControlBoard.Papouch;
using MELSAVIA.Rig.ControlBoard.Uni;
using MELSAVIA.Rig.Generic;
using MELSAVIA.Rig.GenericDevices;
using MELSAVIA.Rig.Operations;
using MELSAVIA.Rig.Sequences;
using MELSAVIA.UiBridge;
using static Common.Utils;
using static MELSAVIA.Rig.Sequences.ProcessData;
using static MELSAVIA.UiBridge.Bridge;

namespace MELSAVIA.Rig.TestMethods.FlowAdjustment
{
  /// <summary>
  /// Sequence that only brings the flow to the requested range; no pulses or masses are collected,
  /// so the master result carries zero volumes and the water meter positions are only marked done.
  /// </summary>
  public class FlowAdjustmentSeq : SequenceBase
  {
    private static readonly ILog log = LogManager.GetLogger(typeof(FlowAdjustmentSeq));
    #region ITestMethod

    /// <summary>
    /// Checks run in a fixed order: control board type, then flow meter, then regulation valve. The
    /// first failure sets a message prefixed with the test name and returns false. On success the
    /// message is empty. The pump is not checked here.
    /// </summary>
    public static bool CheckDeviceCaps(Test test, OutputPath devices, out string message)
    {
      // Only Papouch and Uni control boards can run this method.
      bool controlBoardIsValid = StateMachine.ControlBoardMain is PapouchCB || StateMachine.ControlBoardMain is UniCB;
      if (!controlBoardIsValid)
      {
        message = $"{test.Name}: {Resources.Strings.Test_bench_does_not_suport_selected_test_method}";
        return false;
      }
      if (devices.FlowMeter == null)
      {
        message = $"{test.Name}: {Resources.Strings.Missing_a_flow_meter}";
        return false;
      }
      if (devices.RegValve == null)
      {
        message = $"{test.Name}: {Resources.Strings.Missing_a_regulation_valve}";
        return false;
      }
      message = String.Empty;
      return true;
    }

    #endregion ITestMethod

    /// <summary>
    /// Returns a one-element list holding the sequence result. repetitionNr feeds progress events
    /// and the result name. isLastRepetition decides whether every device is stopped at the end.
    /// Simulation mode returns before any field below is set or any state is entered.
    /// </summary>
    public IList<Event> Execute(Test test, int repetitionNr, bool isLastRepetition, DebugMode debugLevel)
    {
      if (debugLevel == DebugMode.Simulation)
        return Simulate(test, repetitionNr, isLastRepetition, debugLevel);

      // A single-range flow meter must have a range covering the test temperature limits; -1 means
      // none does, and the test stops before any hardware moves.
      if (outPath.FlowMeter is IFlowMeterSingle &&
          ((IFlowMeterSingle)outPath.FlowMeter).GetRange(test.TempLimLo, test.TempLimHi) == -1)
      {
        OnError(this, Resources.Strings.Flow_meter_temperature_range_does_not_fit_this_test_conditions);
        return new List<Event>() { Event.ConfigurationError };
      }

      IList<Event> events;
      // Starts as Done and is overwritten only by an error, a stop command, a flow-setting failure
      // or error flags.
      Event seqResult = Event.Done;
      IControlBoard cb = StateMachine.ControlBoardMain;

      // checkUiOp is built anew for each run and is added to every hardware state below, so a stop
      // command can be seen in each stage.
      checkUiOp = new CheckUIOp(true);
      processDataLoggingOp = new ProcessDataLoggingOp(processDataLogger, this, false);

      // A Uni board is given the pulse filters, PID coefficients and short-pulse setting before
      // any state runs. For example, a reader at Position 3 with Filter 5 sets f[2] to 5.
      if (cb is UniCB)
      {
        // One filter per pulse input 1..8; readers with positions outside that range are ignored
        // and their slots stay 0.
        int[] f = new int[8];//Filters

        if (sensPath != null && sensPath.RegisterReaders != null)
        {
          foreach (IRegReader regReader in sensPath.RegisterReaders)
          {
            IRegReaderPulses regReaderPulses = regReader as IRegReaderPulses;
            if (regReaderPulses != null && regReaderPulses.Position >= 1 && regReaderPulses.Position <= 8)
              f[regReaderPulses.Position - 1] = regReaderPulses.Filter;
          }
        }

        (cb as UniCB).SetFiltersPidShortPulses(f, outPath.PidCoef, test.ShortPulses);
      }

      // Holds one read operation for each meter that is present, each writing into its ref
      // variable. The same list is added to every state, so the process values keep updating in
      // every stage. When heatMetersPath is set, all four reference thermometers are added without
      // a null check on each one.
      IList<IOperation> readProcessData = new List<IOperation>();
      if (benchPath.TempMtrUp != null) readProcessData.Add(benchPath.TempMtrUp.ReadTempOp(ref TempUp));
      if (benchPath.TempMtrDown != null) readProcessData.Add(benchPath.TempMtrDown.ReadTempOp(ref TempDown));
      if (benchPath.PressMtrUp != null) readProcessData.Add(benchPath.PressMtrUp.ReadPressureOp(ref PressUp));
      if (benchPath.PressMtrDown != null) readProcessData.Add(benchPath.PressMtrDown.ReadPressureOp(ref PressDown));
      if (benchPath.PressMtrDelta != null) readProcessData.Add(benchPath.PressMtrDelta.ReadPressureOp(ref PressDelta));
      if (benchPath.ElectricMtrUp != null) readProcessData.Add(((IPressureMeter)benchPath.ElectricMtrUp).ReadPressureOp(ref ElectricUp));
      if (benchPath.ElectricMtrDown != null) readProcessData.Add(((IPressureMeter)benchPath.ElectricMtrDown).ReadPressureOp(ref ElectricDown));
      if (benchPath.ElectricMtrDelta != null) readProcessData.Add(((IPressureMeter)benchPath.ElectricMtrDelta).ReadPressureOp(ref ElectricDelta));

      if (heatMetersPath != null) readProcessData.Add(heatMetersPath.TMeterRefWarm1.ReadTempOp(ref TempRefHi1));
      if (heatMetersPath != null) readProcessData.Add(heatMetersPath.TMeterRefWarm2.ReadTempOp(ref TempRefHi2));
      if (heatMetersPath != null) readProcessData.Add(heatMetersPath.TMeterRefCold1.ReadTempOp(ref TempRefLo1));
      if (heatMetersPath != null) readProcessData.Add(heatMetersPath.TMeterRefCold2.ReadTempOp(ref TempRefLo2));

      // Example: 100 l at 0.01 l per pulse gives 10000 pulses.
      int volumePulses = Convert.ToInt32(test.Volume / outPath.FlowMeter.LtrPerPulse);
      #region Check environmental conditions

      // This first stage only reads process data and watches the UI. Its loop ends when no Busy
      // event remains.
      State.Create($"{test.Method}({test.Name}) : Measuring process data")
           .AddOperation(checkUiOp)
           .AddOperations(readProcessData)
           .EnterState();

      do
      {
        // Loops until no device reports Busy; errors and a stop command jump straight to the
        // cleanup.
        events = StateMachine.WaitRunDevsRunOps(false);
        if (events.Contains(Event.Error))
        {
          seqResult = Event.Error;
          goto SEQ_END;
        }
        else if (TestAndLogUiCmdStop(test, events))
        {
          seqResult = Event.UiCmdStop;
          goto SEQ_END;
        }
      } while (events.Contains(Event.Busy));
      #endregion Check environmental conditions

      // Listeners learn the selected test only after the process-data reads have settled.
      OnTestSelected(this, new TestSelectedEventArgs(test, repetitionNr, inPath, benchPath, outPath, sensPath, heatMetersPath));

      // This name, built from the name, repeat count and repetition number, is the key for the
      // result lookup and for the CSV line later on.
      string testName = GetTestName(test.Name, test.Repeats, repetitionNr);
      TestStartTime = DateTime.Now;

      OnActivity(this, Resources.Strings.Starting_the_pump);
      #region Set the pump on
      // The pump power is set before the valve state that switches the pump on.
      if (inPath.Pump is IPumpFM) (inPath.Pump as IPumpFM).TurnOn(test.PumpPower);

      State.Create($"{test.Method}({test.Name}) : Starting the pump")
           .AddOperation(checkUiOp)
           .AddOperations(readProcessData)
           .AddOperation(inPath.Pump != null?
                         cb.SetValvesOp(inPath.Pump, null) : null)
           .EnterState();

      // Waits while the valves report ValvesBusy. Here a stop command is checked before an error,
      // which is the reverse of the first stage.
      do
      {
        events = StateMachine.WaitRunDevsRunOps(false);
        OnTestProgress(this, new TestProgressEventArgs(test, repetitionNr, Progress.InitialAdjustment));
        if (TestAndLogUiCmdStop(test, events))
        {
          seqResult = Event.UiCmdStop;
          goto SEQ_END;
        }
        else if (events.Contains(Event.Error))
        {
          seqResult = Event.Error;
          goto SEQ_END;
        }
      } while (events.Contains(Event.ValvesBusy));
      #endregion Set the pump on

      // The optional waits end only on TimerExpired. Their loops react to a stop command but do
      // not check for Error.
      if (test.TimePump2StartV > 0)
      {
        State.Create($"{test.Method}({test.Name}) : Waiting after the pump started")
             .AddOperation(checkUiOp)
             .AddOperations(readProcessData)
             .AddOperation(new TimerOp(test.TimePump2StartV))
             .EnterState();

        do
        {
          events = StateMachine.WaitRunDevsRunOps(false);
          OnTestProgress(this, new TestProgressEventArgs(test, repetitionNr, Progress.InitialAdjustment));
          if (TestAndLogUiCmdStop(test, events))
          {
            seqResult = Event.UiCmdStop;
            goto SEQ_END;
          }
        } while (!events.Contains(Event.TimerExpired));
      }

      // The backflow valve is opened only when the bench has one; the flow is not set until the
      // valves report set.
      if (benchPath.StopBFValve != null)
      {
        #region Opening the stop backflow valve

        State.Create($"{test.Method}({test.Name}) : Opening the stop backflow valve")
             .AddOperation(checkUiOp)
             .AddOperations(readProcessData)
             .AddOperation(cb.SetValvesOp(benchPath.StopBFValve, null))
             .EnterState();

        // Unlike the pump stage, this loop waits for an explicit ValvesSet event instead of the
        // end of ValvesBusy.
        do
        {
          events = StateMachine.WaitRunDevsRunOps(false);
          if (TestAndLogUiCmdStop(test, events))
          {
            seqResult = Event.UiCmdStop;
            goto SEQ_END;
          }
          else if (events.Contains(Event.Error))
          {
            seqResult = Event.Error;
            goto SEQ_END;
          }
        } while (!events.Contains(Event.ValvesSet));
        #endregion Opening the stop backflow valve
      }

      if (test.TimeBeforeFlow > 0)
      {
        State.Create($"{test.Method}({test.Name}) : Waiting before flow setting process starts")
             .AddOperation(checkUiOp)
             .AddOperations(readProcessData)
             .AddOperation(new TimerOp(test.TimeBeforeFlow))
             .EnterState();

        do
        {
          events = StateMachine.WaitRunDevsRunOps(false);
          OnTestProgress(this, new TestProgressEventArgs(test, repetitionNr, Progress.InitialAdjustment));
          if (TestAndLogUiCmdStop(test, events))
          {
            seqResult = Event.UiCmdStop;
            goto SEQ_END;
          }
        } while (!events.Contains(Event.TimerExpired));
      }

      OnActivity(this, Resources.Strings.Setting_the_flow);
      // The start time is reset here, so the reported time covers only flow setting, not the pump
      // start and waits.
      TestStartTime = DateTime.Now;

      // SetFlowOp gets the target range converted to m3/h and RefFlow as the value to read. The
      // loop ends on Next or FlowReached. An OpArgumentError ends the test with that result. A
      // RegulValveTimeOut reports that flow adjustment failed and ends the test with
      // RecoverableError.
      State.Create($"{test.Method}({test.Name}) : Setting the flow")
           .AddOperation(checkUiOp)
           .AddOperations(readProcessData)
           .AddOperation(cb.SetFlowOp(test.QfromM3ph(), test.QtoM3ph(), RefFlow, 300))
           .EnterState();

      do
      {
        events = StateMachine.WaitRunDevsRunOps(false);
        OnTestProgress(this, new TestProgressEventArgs(test, repetitionNr, Progress.InitialAdjustment));
        if (events.Contains(Event.OpArgumentError))
        {
          seqResult = Event.OpArgumentError;
          goto SEQ_END;
        }
        else if (TestAndLogUiCmdStop(test, events))
        {
          seqResult = Event.UiCmdStop;
          goto SEQ_END;
        }
        else if (events.Contains(Event.RegulValveTimeOut))
        {
          OnError(this, Resources.Strings.Flow_adjustment_failed);
          seqResult = Event.RecoverableError;
          goto SEQ_END;
        }
      } while (!events.Contains(Event.Next) &&
               !events.Contains(Event.FlowReached));

      // The end time is taken as soon as the flow is reached, so the temperature wait below is not
      // counted in TestTime.
      TestEndTime = DateTime.Now;

      float flowRefTestVal = (float)RefFlow.Val;
      //Wait until the water temperature is in limits if temperature control is enabled
      #region Temperature control
      if (!String.IsNullOrEmpty(test.TempControl) && benchPath.TempMtrUp != null && benchPath.TempMtrDown != null)
      {
        OnActivity(this, Resources.Strings.Setting_temperature);

        State.Create($"{test.Method}({test.Name}) : Wait until the water temperature is within limits")
             .AddOperation(checkUiOp)
             .AddOperations(readProcessData)
             .EnterState();

        do
        {
          events = StateMachine.WaitRunDevsRunOps(false);
          if (TestAndLogUiCmdStop(test, events))
          {
            seqResult = Event.UiCmdStop;
            goto SEQ_END;
          }
        }
        while (!events.Contains(Event.Next) &&
               (!(test.TempLimLo <= TempUp.Val && TempUp.Val <= test.TempLimHi &&
                  test.TempLimLo <= TempDown.Val && TempDown.Val <= test.TempLimHi)));
      }
      #endregion Temperature control
      // Statistics recording stops before the results read RefFlowStat. SEQ_END calls it again,
      // for the paths that jump straight there.
      StopRecordingStatistics();

      OnActivity(this, Resources.Strings.Test_completed);
      // When no result exists for this name and part, the whole result update and OnTestCompleted
      // are skipped. The Done progress event and the CSV line still follow.
      TestRslt testRslt = BatchRslts.GetTestRslt(testName, test.Part);
      bool errorFlag = false;
      if (testRslt != null)
      {
        #region Update master meter test results

        Results.Utils.GetCounterStates(testRslt, Program.LocalSettings.Counters);

        UpdateTempPressDensAmb(testRslt);

        testRslt.MethodClass = MelsaviaComponents.FindComponent(test.Method).ClassName;
        testRslt.StartTime = TestStartTime;
        testRslt.EndTime = TestEndTime;
        // TestTime runs from the start of flow setting to the moment the flow is reached, in
        // seconds. FlowSetTime rounds it, so 42.6 s gives 43.
        TimeSpan tempTestTime = TestEndTime - TestStartTime;
        testRslt.TestTime = tempTestTime.TotalSeconds;
        testRslt.FlowSetTime = Convert.ToInt32(Math.Round(testRslt.TestTime));
        // No pulses are collected in this method, so the volumes and flow computed from them come
        // out as 0.
        testRslt.PulsesMaster = 0;
        testRslt.MassStartRaw = 0;
        testRslt.MassEndRaw = 0;
        testRslt.TimeBtwnMassMsrmnts = 0;

        testRslt.ConstMasterRaw = outPath.FlowMeter.LtrPerPulse;
        testRslt.VolumeMaster = testRslt.ConstMasterRaw * testRslt.PulsesMaster; 

        // 3.6 converts litres per second to m3/h; for example 10 l over 10 s gives 3.6 m3/h.
        double flowPul = 3.6 * testRslt.VolumeMaster / testRslt.TestTime;

        testRslt.MassStart = 0;
        testRslt.MassEnd = 0;
        testRslt.MassOfEvapWater = 0;
        // The corrected constant is taken from the flow meter at flowPul and the mean downstream
        // temperature. ConstMaster then uses that corrected value.
        testRslt.ConstMasterCorr = outPath.FlowMeter.LtrPerPulseCorrected(flowPul, testRslt.TempDownMean);
        testRslt.ConstMaster = testRslt.ConstMasterCorr;
        testRslt.VolumeCTV = testRslt.ConstMasterCorr * testRslt.PulsesMaster;
        testRslt.Flow = 3.6 * testRslt.VolumeCTV / testRslt.TestTime;
        testRslt.ErrorMaster = 0;

        // The statistics of the reference flow are scaled by corrected over raw constant; example:
        // 1.02 over 1.00 turns a 2.0 mean into 2.04.
        testRslt.FlowMean = Convert.ToSingle(testRslt.ConstMaster * RefFlowStat.Average / testRslt.ConstMasterRaw);
        testRslt.FlowStart = Convert.ToSingle(testRslt.ConstMaster * RefFlowStat.First / testRslt.ConstMasterRaw);
        testRslt.FlowEnd = Convert.ToSingle(testRslt.ConstMaster * RefFlowStat.Last / testRslt.ConstMasterRaw);
        testRslt.FlowMin = Convert.ToSingle(testRslt.ConstMaster * RefFlowStat.Min / testRslt.ConstMasterRaw);
        testRslt.FlowMax = Convert.ToSingle(testRslt.ConstMaster * RefFlowStat.Max / testRslt.ConstMasterRaw);
        testRslt.DiverterStart = 0;
        testRslt.DiverterEnd = 0;

        // Without ErrorFlagsComp, ErrorFlags and InfoFlags stay 0 and errorFlag stays false, so
        // the run cannot end with ErrorFlagsStop.
        long infoFlags = 0;
        testRslt.ErrorFlags = ErrorFlagsComp != null ? ErrorFlagsComp.GetErrorFlags(testRslt, false, 
          false, 0, 0, out infoFlags, out errorFlag) : 0;
        testRslt.InfoFlags = infoFlags;
        #endregion Update master meter test results

        #region Update Water Meter statistics results

        // Positions are 0-based here, but PartNr is given i + 1. testRslt.TestDone becomes true
        // only if at least one compatible position has a meter result.
        for (int i = 0; i < BatchRslts.WMPositionsCount; i++)
        {
          // Every compatible water meter position with a result is marked passed and done, since
          // no meter error is measured here.
          if (test.IsPartCompatible(Utils.PartNr(i + 1, BatchRslts.Batch.Compound)))
          {
            MeterTestRslt partTestResult = BatchRslts.GetMeterTestRslt(testName, i);
            if (partTestResult != null)
            {
              partTestResult.Passed = true;
              partTestResult.TestDone = true;
              testRslt.TestDone = true;
            }
          }
        }
        #endregion Update Water Meter statistics results

        // Records the bench and its devices in the components list. Without BenchInfo the bench is
        // given id 1 and the name "testbench". A missing device is given an empty name.
        testRslt.Components = Results.Entities.Components.
          UpdateList(BatchRslts.ComponentsList, new Results.Entities.Components(BenchInfo != null ? BenchInfo.TestBenchId : 1,
                                                                                BenchInfo != null ? BenchInfo.TestBenchName : "testbench",
                                                                                inPath.Pump != null ? inPath.Pump.Name : string.Empty,
                                                                                outPath.FlowMeter != null ? outPath.FlowMeter.Name : string.Empty,
                                                                                string.Empty,
                                                                                outPath.RegValve != null ? outPath.RegValve.Name : string.Empty,
                                                                                outPath.Diverter != null ? outPath.Diverter.Name : string.Empty));

        // Each present, enabled water meter has its flags recomputed from all of its meter
        // results, not only this test's result.
        if (ErrorFlagsComp != null && BatchRslts.Batch != null && BatchRslts.Batch.WaterMeters != null)
          for (int i = 0; i < BatchRslts.WMPositionsCount; i++)
            if (BatchRslts.Batch.WaterMeters[i] != null && !BatchRslts.Batch.WaterMeters[i].Disabled)
            {
              long infoFlagsWm;
              BatchRslts.Batch.WaterMeters[i].ErrorFlags = ErrorFlagsComp.GetWMtrErrorFlags(BatchRslts.Batch.WaterMeters[i].MeterTestRslts, out infoFlagsWm);
              BatchRslts.Batch.WaterMeters[i].InfoFlags = infoFlagsWm;
            }
        OnTestCompleted(this, new TestCompletedEventArgs(testName, testRslt));
      }

      // Reported even when no result was found, so the UI always sees this repetition as finished.
      OnTestProgress(this, new TestProgressEventArgs(test, repetitionNr, Progress.Done));

      // The CSV line is written with test.Name and test.Part whether or not a result exists.
      allResults.Info(TestResult2CsvLine(testName, test.Part));

      // Error flags from the master result end the run with ErrorFlagsStop, after the results are
      // stored.
      if (errorFlag) seqResult = Event.ErrorFlagsStop;
      // Every path, including errors and stops, goes through here so that flow regulation is
      // always stopped.
      SEQ_END:
      StopRecordingStatistics();

      // This stage asks the board to stop flow regulation and waits for FlowRegulationStopped. An
      // error or stop command here replaces any earlier result; for example, RecoverableError
      // becomes Error.
      State.Create($"{test.Method}({test.Name}) : Stopping flow regulation")
       .AddOperation(checkUiOp)
       .AddOperations(readProcessData)
       .AddOperation(cb.StopFlowRegulationOp())
       .EnterState();

      do
      {
        events = StateMachine.WaitRunDevsRunOps(false);
        if (events.Contains(Event.Error))
        {
          seqResult = Event.Error;
          // Break rather than goto, so the final StopAll still runs.
          break;
        }
        else if (TestAndLogUiCmdStop(test, events))
        {
          seqResult = Event.UiCmdStop;
          break;
        }
      } while (!events.Contains(Event.FlowRegulationStopped));

      // Everything is stopped after the last repetition or any failure; otherwise the pump keeps
      // running into the next repetition.
      if (isLastRepetition ||
          seqResult == Event.UiCmdStop ||
          seqResult == Event.OpArgumentError ||
          seqResult == Event.RecoverableError ||
          seqResult == Event.ErrorFlagsStop ||
          seqResult == Event.Error ||
          seqResult == Event.ConfigurationError)
      {
        // Stops all devices through the control board.
        cb.StopAll(false);
      }

      // The caller always receives exactly one event.
      return new List<Event>() { seqResult };
    }

    /// <summary>
    /// Simulation touches no hardware. It makes a simulated result, raises the same progress and
    /// completion events, writes the CSV line and runs a single state that only watches the UI.
    /// </summary>
    IList<Event> Simulate(Test test, int repetitionNr, bool isLastRepetition, DebugMode debugLevel)
    {
      OnTestProgress(this, new TestProgressEventArgs(test, repetitionNr, Progress.InitialAdjustment));

      // Simulated errors depend on the text "q3", "q2" or "q1" in the test name, checked in that
      // order.
      if (test.Name.ToLower().Contains("q3"))
        MakeSimulated(test, 1, 0, -0.5f);
      else if (test.Name.ToLower().Contains("q2"))
        MakeSimulated(test, 1, 0, 0.5f);
      else if (test.Name.ToLower().Contains("q1"))
        MakeSimulated(test, 1, 0, -5.1f);
      else
        MakeSimulated(test, 1, 0, 0.9f);

      OnTestProgress(this, new TestProgressEventArgs(test, repetitionNr, Progress.FlowAdjusted));

      // The result is looked up as repetition 1 of 1 at part 0. The event carries the plain test
      // name, while the hardware path uses the built test name.
      OnTestCompleted(this, new TestCompletedEventArgs(test.Name, BatchRslts.GetTestRslt(GetTestName(test.Name, 1, 1), 0)));

      allResults.Info(TestResult2CsvLine(test.Name, test.Part));

      OnActivity(this, $"{test.Name} simulation");
      State.Create($"{test.Method}({test.Name}) : Simulating {test.Method}")
           .AddOperation(checkUiOp)
           .EnterState();

      // Called once with no loop. The result is UiCmdStop if a stop command appears in these
      // events, otherwise Done.
      IList<Event> events = StateMachine.WaitRunDevsRunOps(false);

      Event seqResult = TestAndLogUiCmdStop(test, events) ? Event.UiCmdStop : Event.Done;

      return new List<Event>() { seqResult };
    }
  }
}
