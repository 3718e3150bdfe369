/*
 * Runs one repetition of a leak test on a water test bench and records its pass/fail verdict, and
 * holds the test's configurable parameters. LeakTestSeq.Execute drives the bench through a fixed
 * series of states: read sensors, start the pump, regulate pump power until the downstream
 * pressure is in range, close the valve, hold, optionally weigh, run the leak period, optionally
 * weigh again, then write results. Each state is built with State.Create, entered, and then polled
 * through StateMachine.WaitRunDevsRunOps until its busy event clears. Errors and UI stop requests
 * jump to the shared End label, which stops statistics and, when needed, the whole control board.
 * LeakTestParams supplies the pressure window, durations, pump policy and the two pass limits, and
 * edits them by index through the IParamsProvider methods.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Common;
using MELSAVIA.Resources;
using MELSAVIA.Rig.ControlBoard;
using MELSAVIA.Rig.Generic;
using Config.Entities;


namespace MELSAVIA.Rig.TestMethods.LeakTest
{
  using Results.Entities;
  using MELSAVIA.Rig.ControlBoard.Papouch;
  using MELSAVIA.Rig.ControlBoard.Uni;
  using MELSAVIA.Rig.GenericDevices;
  using MELSAVIA.Rig.Operations;
  using MELSAVIA.Rig.Sequences;
  using MELSAVIA.UiBridge;

  public class LeakTestSeq : SequenceBase
    {
        private static readonly log4net.ILog log = log4net.LogManager.GetLogger(System.Reflection.MethodInfo.GetCurrentMethod().DeclaringType);
        /// <summary>
        /// Only the control board type matters here: the bench qualifies when
        /// StateMachine.ControlBoardMain is a PapouchCB or a UniCB, and the devices argument is not
        /// consulted. On failure the message is prefixed with the test name.
        /// </summary>
        public static bool CheckDeviceCaps(Test test, OutputPath devices, out string message)
        {
            if (!(StateMachine.ControlBoardMain is PapouchCB || StateMachine.ControlBoardMain is UniCB))
            {
                message = string.Format("{0}: {1}", test.Name, Strings.Test_bench_does_not_suport_selected_test_method);
                return false;
            }

            message = string.Empty;
            return true;
        }
    
        /// <summary>
        /// Returns a single-element list holding the final event: Done on success, otherwise the
        /// error, stop or configuration event that ended the run. Every exit after the two
        /// configuration guards passes through the End label.
        /// </summary>
        public IList<Event> Execute(Test test, int repetitionNr, bool isLastRepetition, LeakTestParams testParams)
        {
            // A nonzero pressure-drop limit needs the downstream pressure meter, because the
            // verdict reads PressDownStat.
            if (testParams.MaxPressureDrop!=0f && ProcessData.benchPath.PressMtrDown==null)
            {
                Bridge.OnError(this, Strings.Missing_a_pressure_meter);
                return new List<Event>() { Event.ConfigurationError };
            }

            // Holds the output path's scale, despite its name; it is null when no scale is
            // configured or the scale does not implement IScale. A positive mass limit requires
            // it.
            var maxMassIncrease = ProcessData.outPath.Scale as IScale;
            if (testParams.MaxMassIncrease > 0f && maxMassIncrease==null)
            {
                Bridge.OnError(this, Strings.Missing_a_scale);
                return new List<Event>() { Event.ConfigurationError };
            }

            IList<Event> evLst;
            var ev = Event.Done;
            var controlBoard = StateMachine.ControlBoardMain;

            // One CheckUIOp instance is shared by every state below, so UI checks run throughout
            // the sequence.
            checkUiOp = new CheckUIOp(true);
            processDataLoggingOp = new ProcessDataLoggingOp(processDataLogger, this, false);
         
            // These sensor reads are built once and added to every state, so readings keep
            // refreshing in every phase. Each op is passed by ref the ProcessData field its
            // reading belongs to; only meters present on the configured paths are included.
            var readProcDataOps = new List<IOperation>();
            if (ProcessData.benchPath.TempMtrUp != null)
                readProcDataOps.Add(ProcessData.benchPath.TempMtrUp.ReadTempOp(ref ProcessData.TempUp));
            if (ProcessData.benchPath.TempMtrDown != null)
                readProcDataOps.Add(ProcessData.benchPath.TempMtrDown.ReadTempOp(ref ProcessData.TempDown));
            if (ProcessData.outPath.TempMtrDiv != null)
                readProcDataOps.Add(ProcessData.outPath.TempMtrDiv.ReadTempOp(ref ProcessData.TempDiv));
            if (ProcessData.benchPath.PressMtrUp != null)
                readProcDataOps.Add(ProcessData.benchPath.PressMtrUp.ReadPressureOp(ref ProcessData.PressUp));
            if (ProcessData.benchPath.PressMtrDown != null)
                readProcDataOps.Add(ProcessData.benchPath.PressMtrDown.ReadPressureOp(ref ProcessData.PressDown));
            if (ProcessData.benchPath.PressMtrDelta != null)
                readProcDataOps.Add(ProcessData.benchPath.PressMtrDelta.ReadPressureOp(ref ProcessData.PressDelta));

            if (ProcessData.benchPath.ElectricMtrUp != null)
                readProcDataOps.Add(ProcessData.benchPath.ElectricMtrUp.ReadPressureOp(ref ProcessData.ElectricUp));
            if (ProcessData.benchPath.ElectricMtrDown != null)
                readProcDataOps.Add(ProcessData.benchPath.ElectricMtrDown.ReadPressureOp(ref ProcessData.ElectricDown));
            if (ProcessData.benchPath.ElectricMtrDelta != null)
                readProcDataOps.Add(ProcessData.benchPath.ElectricMtrDelta.ReadPressureOp(ref ProcessData.ElectricDelta));

            // All four heat-meter reference thermometers are added whenever heatMetersPath exists.
            if (ProcessData.heatMetersPath != null)
                readProcDataOps.Add(ProcessData.heatMetersPath.TMeterRefWarm1.ReadTempOp(ref ProcessData.TempRefHi1));
            if (ProcessData.heatMetersPath != null)
                readProcDataOps.Add(ProcessData.heatMetersPath.TMeterRefWarm2.ReadTempOp(ref ProcessData.TempRefHi2));
            if (ProcessData.heatMetersPath != null)
                readProcDataOps.Add(ProcessData.heatMetersPath.TMeterRefCold1.ReadTempOp(ref ProcessData.TempRefLo1));
            if (ProcessData.heatMetersPath != null)
                readProcDataOps.Add(ProcessData.heatMetersPath.TMeterRefCold2.ReadTempOp(ref ProcessData.TempRefLo2));

            

            // First state only reads process data; the loop ends once no Busy event is reported.
            // Here an error is checked before a stop request.
            State.Create(string.Format("{0}({1}) : Measuring process data", test.Method, test.Name)).
            AddOperation(checkUiOp).
            AddOperations(readProcDataOps).
            EnterState();
            do
            {
              evLst = StateMachine.WaitRunDevsRunOps(false);
              if (evLst.Contains(Event.Error))
              {
                ev = Event.Error;
                goto End;
              }

              if (TestAndLogUiCmdStop(test, evLst))
              {
                ev = Event.UiCmdStop;
                goto End;
              }
            }
            while (evLst.Contains(Event.Busy));

            

            // The selected-test notification always reports repetition 1, whatever repetitionNr
            // is.
            Bridge.OnTestSelected(this, new TestSelectedEventArgs(test, 1, ProcessData.inPath, ProcessData.benchPath, ProcessData.outPath, ProcessData.sensPath, ProcessData.heatMetersPath));

            // Results are later looked up under this name, which is also built for repetition 1.
            string repeatName = Results.Utils.GetTestName(test.Name, test.Repeats, 1);
            
            Bridge.OnActivity(this, Strings.Starting_the_pump);

            // Only a frequency-controlled pump gets a power setting; any pump is switched on
            // through the valve operation below.
            if (ProcessData.inPath.Pump is IPumpFM)
            {
              (ProcessData.inPath.Pump as IPumpFM).TurnOn(test.PumpPower);
            }

            State.Create(string.Format("{0}({1}) : Starting the pump", test.Method, test.Name)).
            AddOperation(checkUiOp).
            AddOperations(readProcDataOps).
            AddOperation(ProcessData.inPath.Pump != null ? controlBoard.SetValvesOp(ProcessData.inPath.Pump, null) : null).
            EnterState();
            do
            {
              evLst = StateMachine.WaitRunDevsRunOps(false);

              if (TestAndLogUiCmdStop(test, evLst))
              {
                ev = Event.UiCmdStop;
                goto End;
              }

              if (evLst.Contains(Event.Error))
              {
                ev = Event.Error;
                goto End;
              }
            }
            while (evLst.Contains(Event.ValvesBusy));

            Bridge.OnActivity(this, Strings.Setting_the_water_pressure);
            Bridge.OnTestProgress(this, new TestProgressEventArgs(test, repetitionNr, Progress.LeakTest_1));
            // pump holds the current power in percent and starts at test.PumpPower. Each pass sets
            // the power, waits a 5 s timer while sensors refresh, and then adjusts the power from
            // the downstream pressure.
            float pump = test.PumpPower;
            int tEnd = StateMachine.Time;
            while (true)
            {
              if (ProcessData.inPath.Pump is IPumpFM)
              {
                (ProcessData.inPath.Pump as IPumpFM).TurnOn(pump);
              }

              State.Create(string.Format("{0}({1}) : Setting the water pressure", test.Method, test.Name)).
              AddOperation(checkUiOp).
              AddOperations(readProcDataOps).
              AddOperation(new TimerOp(5)).
              EnterState();
              // An Event.Next during the settle timer ends regulation and jumps straight to
              // closing the valve, skipping the pressure comparison.
              do
              {
                evLst = StateMachine.WaitRunDevsRunOps(false);

                if (TestAndLogUiCmdStop(test, evLst))
                {
                  ev = Event.UiCmdStop;
                  goto End;
                }

                if (evLst.Contains(Event.Error))
                {
                  ev = Event.Error;
                  goto End;
                }

                if (evLst.Contains(Event.Next))
                goto Done;
              }
              while (evLst.Contains(Event.TimerBusy));

              // The step shrinks as power rises, so adjustments get finer near full power. For
              // example, pump 35 gives step 4.7, pump 70 gives 2.2, and pump 95 gives 1.2.
              float step = pump < 40 ? 4.7f : pump < 60 ? 3.3f : pump < 80 ? 2.2f : pump < 90 ? 1.5f : 1.2f;
              // Compares the last downstream pressure with the window [PressureLo, PressureHi].
              // Regulation ends when the pressure is inside the window, when it is too low at 100
              // %, or when it is too high at 0 %. No error is raised in the two limit cases.
              if (ProcessData.PressDown.Val < testParams.PressureLo)
              {
                // Pin sens is not within requested limits
                // Increase pump power
                if (pump == 100)
                {
                  // Pump is running at the maximum power
                  // Test has to be finished
                  break;
                }
                else
                {
                  // Clamped so that 100 can be hit exactly and the pump == 100 exit can fire. For
                  // example, 98 + 1.2 = 99.2, the next pass gives 99.2 + 1.2 → 100, and if the
                  // pressure is still low the loop ends.
                  pump = Math.Min(pump + step, 100);
                }

              }
              else if (ProcessData.PressDown.Val > testParams.PressureHi)
              {
                // Pin sens is not within requested limits
                // Decrease pump power
                if (pump == 0)
                {
                  // Pump is stopped already
                  // Test has to be finished
                  break;
                }
                else
                {
                  // Clamped at 0 so that the pump == 0 exit can fire. For example, 3.0 - 4.7 → 0.
                  pump = Math.Max(pump - step, 0);
                }
              }
              else
              {
                // Pin sens is okay, delay is over
                break;
              }
            }
            // Reached either by breaking out of regulation or by Event.Next during a settle timer.
            Done:
            Bridge.OnActivity(this, Strings.Closing_valve_Pump_off);
            State.Create(string.Format("{0}({1}) : Closing the valve", test.Method, test.Name)).
            AddOperation(checkUiOp).
            AddOperations(readProcDataOps).
            AddOperation(controlBoard.CloseStartValveOp()).
            EnterState();
            do
            {
              evLst = StateMachine.WaitRunDevsRunOps(false);

              if (evLst.Contains(Event.Error))
              {
                ev = Event.Error;
                goto End;
              }

              if (TestAndLogUiCmdStop(test, evLst))
              {
                ev = Event.UiCmdStop;
                goto End;
              }
            }
            while (evLst.Contains(Event.ValvesBusy));


            // With IsPumpRunning false the pump is stopped now, before the hold. Otherwise it
            // keeps running through the hold and leak phases and is stopped after them.
            if (!testParams.IsPumpRunning)
            {
              if (ProcessData.inPath.Pump is IPumpFM)
              {
                (ProcessData.inPath.Pump as IPumpFM).TurnOff();
              }

              State.Create(string.Format("{0}({1}) : Stopping the pump", test.Method, test.Name)).
              AddOperation(checkUiOp).
              AddOperations(readProcDataOps).
              AddOperation(controlBoard.SetValvesOp(null, ProcessData.inPath.Pump)).
              EnterState();
              do
              {
                evLst = StateMachine.WaitRunDevsRunOps(false);

                if (evLst.Contains(Event.Error))
                {
                  ev = Event.Error;
                  goto End;
                }

                if (TestAndLogUiCmdStop(test, evLst))
                {
                  ev = Event.UiCmdStop;
                  goto End;
                }
              }
              while (evLst.Contains(Event.ValvesBusy));
            }

            // tEnd is only used for the countdown display; the TimerOp ends the phase. Durations
            // are in the same units as StateMachine.Time, which the display treats as seconds.
            tEnd = StateMachine.Time + testParams.DurationPMax;
            Bridge.OnActivity(this, Strings.Test_in_progress);
            Bridge.OnTestProgress(this, new TestProgressEventArgs(test, repetitionNr, Progress.LeakTest_2));
            State.Create(string.Format("{0}({1}) : Maximum water pressure set", test.Method, test.Name)).
            AddOperation(checkUiOp).
            AddOperations(readProcDataOps).
            AddOperation(new TimerOp(testParams.DurationPMax)).
            EnterState();
            do
            {
              evLst = StateMachine.WaitRunDevsRunOps(false);

              if (evLst.Contains(Event.Error))
              {
                ev = Event.Error;
                goto End;
              }

              if (TestAndLogUiCmdStop(test, evLst))
              {
                ev = Event.UiCmdStop;
                goto End;
              }

              // Clamped at 0 so the display never goes negative. For example, 125 remaining shows
              // "2 min 5 sec", while exactly 60 shows "60 s".
              int tRemain = Math.Max(tEnd - StateMachine.Time, 0);

              if (tRemain > 60)
              {
                Bridge.OnActivity(this, string.Format("{0} ... {1} {2} {3} {4}", Strings.Delay, tRemain/60, "min",tRemain%60, Strings.sec));
              }
              else
              {
                Bridge.OnActivity(this, string.Format("{0} ... {1} s", Strings.Delay, tRemain));
              }
            }
            while (evLst.Contains(Event.TimerBusy));
            // Statistics are started only after the hold phase and are updated during the mass and
            // leak phases below; recording stops at the end of the leak phase.
            ProcessData.StartNewStatistics(null, ProcessData.BatchRslts.Batch.BatchNr, test, repetitionNr, 0);
            ProcessData.UpdateAllStatistics();




            // The start-mass phase ends on ScaleDone or Next. A scale timeout ends the whole test
            // with RecoverableError rather than Error.
            if (testParams.MaxMassIncrease > 0f)
            {
              Bridge.OnActivity(this, Strings.Measuring_the_weight);
              State.Create(string.Format("{0}({1}) : Measuring the start mass", test.Method, test.Name)).
              AddOperation(checkUiOp).
              AddOperations(readProcDataOps).
              AddOperation(maxMassIncrease.ReadStableMassOp(ref ProcessData.StartMass, test.TimeFlow2Mass, test.MassMethod, test.MassRepeats, test.MassSpread)).
              EnterState();

              do
              {
                evLst = StateMachine.WaitRunDevsRunOps(false);

                if (evLst.Contains(Event.Error))
                {
                  ev = Event.Error;
                  goto End;
                }

                if (TestAndLogUiCmdStop(test, evLst))
                {
                  ev = Event.UiCmdStop;
                  goto End;
                }

                if (evLst.Contains(Event.ScaleTimeout))
                {
                  Bridge.OnError(this, Strings.Mass_measurement_timeout);
                  ev = Event.RecoverableError;
                  goto End;
                }

                ProcessData.UpdateAllStatistics();
              }
              while (!evLst.Contains(Event.ScaleDone) && !evLst.Contains(Event.Next));
            }







            // The start time is taken after the start mass is read, so the recorded test window
            // covers only the leak period.
            ProcessData.TestStartTime = DateTime.Now;
            tEnd = StateMachine.Time + testParams.DurationLeak;
            Bridge.OnActivity(this, Strings.Test_in_progress);
            State.Create(string.Format("{0}({1}) : Starting the test", test.Method, test.Name)).
            AddOperation(checkUiOp).
            AddOperations(readProcDataOps).
            AddOperation(new TimerOp(testParams.DurationLeak)).
            EnterState();
            do
            {
              evLst = StateMachine.WaitRunDevsRunOps(false);

              if (evLst.Contains(Event.Error))
              {
                ev = Event.Error;
                goto End;
              }

              if (TestAndLogUiCmdStop(test, evLst))
              {
                ev = Event.UiCmdStop;
                goto End;
              }

              ProcessData.UpdateAllStatistics();

              int tRemain = Math.Max(tEnd - StateMachine.Time, 0);

              if (tRemain > 60)
              {
                Bridge.OnActivity(this, string.Format("{0} ... {1} {2} {3} {4}", Strings.Test_in_progress, tRemain / 60, "min", tRemain % 60, Strings.sec));
              }
              else
              {
                Bridge.OnActivity(this, string.Format("{0} ... {1} s", Strings.Test_in_progress, tRemain));
              }
            }
            while (evLst.Contains(Event.TimerBusy));





            // Mirrors the start-mass phase, using TimeStop2Mass and writing into
            // ProcessData.EndMass.
            if (testParams.MaxMassIncrease > 0f)
            {
              Bridge.OnActivity(this, Strings.Measuring_the_weight);
              State.Create(string.Format("{0}({1}) : Measuring the end mass", test.Method, test.Name)).
              AddOperation(checkUiOp).
              AddOperations(readProcDataOps).
              AddOperation(maxMassIncrease.ReadStableMassOp(ref ProcessData.EndMass, test.TimeStop2Mass, test.MassMethod, test.MassRepeats, test.MassSpread)).
              EnterState();

              do
              {
                evLst = StateMachine.WaitRunDevsRunOps(false);

                if (evLst.Contains(Event.Error))
                {
                  ev = Event.Error;
                  goto End;
                }

                if (TestAndLogUiCmdStop(test, evLst))
                {
                  ev = Event.UiCmdStop;
                  goto End;
                }

                if (evLst.Contains(Event.ScaleTimeout))
                {
                  Bridge.OnError(this, Strings.Mass_measurement_timeout);
                  ev = Event.RecoverableError;
                  goto End;
                }

                ProcessData.UpdateAllStatistics();
              }
              while (!evLst.Contains(Event.ScaleDone) && !evLst.Contains(Event.Next));
            }







            // The statistics stopped here are the ones the pressure-drop verdict later reads. End
            // stops recording again on every exit path.
            ProcessData.TestEndTime = DateTime.Now;
            ProcessData.StopRecordingStatistics();
            Bridge.OnActivity(this, Strings.Test_completed);

            // This is the other half of the pump policy at the hold phase: a pump kept running is
            // stopped only here.
            if (testParams.IsPumpRunning)
            {
              if (ProcessData.inPath.Pump is IPumpFM)
              {
                (ProcessData.inPath.Pump as IPumpFM).TurnOff();
              }

              State.Create(string.Format("{0}({1}) : Stopping the pump", test.Method, test.Name)).
              AddOperation(checkUiOp).
              AddOperations(readProcDataOps).
              AddOperation(controlBoard.SetValvesOp(null, ProcessData.inPath.Pump)).
              EnterState();
              do
              {
                evLst = StateMachine.WaitRunDevsRunOps(false);

                if (evLst.Contains(Event.Error))
                {
                  ev = Event.Error;
                  goto End;
                }

                if (TestAndLogUiCmdStop(test, evLst))
                {
                  ev = Event.UiCmdStop;
                  goto End;
                }
              }
              while (evLst.Contains(Event.ValvesBusy));
            }

            // Results are written only if the begin form was not closed with Stop. Otherwise
            // the stop is returned.
            if (WaitBeginFormClosed() != UIFlowControl.Stop)
            {
              // When no result exists for this name and part, no verdict is written. Progress and
              // the CSV line are still emitted.
              TestRslt rslt = ProcessData.BatchRslts.GetTestRslt(repeatName, test.Part);
              //publish some information
              bool hasMeterErrors2Output = false;

              if (rslt != null)
              {
                Results.Utils.GetCounterStates(rslt, Program.LocalSettings.Counters);
                UpdateTempPressDensAmb(rslt);
                // Fields that belong to flow-based methods are zeroed so the record carries no
                // stale values. TestTime records the hold duration DurationPMax.
                rslt.DensityDiv = 0;
                rslt.MethodClass = MelsaviaComponents.FindComponent(test.Method).ClassName;
                rslt.StartTime = ProcessData.TestStartTime;
                rslt.EndTime = ProcessData.TestEndTime;
                rslt.FlowSetTime = 0;
                rslt.TestTime = Convert.ToDouble(testParams.DurationPMax);
                rslt.PulsesMaster = 0;

                if (testParams.MaxMassIncrease > 0f)
                {
                  rslt.MassStartRaw = ProcessData.StartMass.Val;
                  rslt.MassEndRaw = ProcessData.EndMass.Val;
                  // The stored masses are corrected with the scale's corrections, while the
                  // verdict below compares the uncorrected ProcessData readings.
                  rslt.MassStart = MeasurementCorrection.CorrectedValue(rslt.MassStartRaw, maxMassIncrease.Corrections);
                  rslt.MassEnd = MeasurementCorrection.CorrectedValue(rslt.MassEndRaw, maxMassIncrease.Corrections);
                }
                else
                {
                  rslt.MassStartRaw = 0d;
                  rslt.MassStart = 0d;
                  rslt.MassEndRaw = 0d;
                  rslt.MassEnd = 0d;
                }
                rslt.MassOfEvapWater = 0;
                rslt.Flow = 0;
                rslt.VolumeMaster = 0;
                rslt.VolumeCTV = 0;
                rslt.ConstMasterRaw = 0;
                rslt.ConstMaster = 0;
                rslt.ErrorMaster = 0;
                rslt.ErrorFlags = 0;
                rslt.InfoFlags = 0;




                // A zero limit disables the check. A positive limit requires First - Last to be
                // below it, for example 6.0 - 5.9 = 0.1 < 0.2 passes. A negative limit requires
                // the drop to be above it, so it bounds a pressure rise: First 5.0, Last 5.05
                // gives -0.05 > -0.1, which passes.
                bool testPressDrop = testParams.MaxPressureDrop==0f || 
                  (testParams.MaxPressureDrop>0f ? 
                    ProcessData.PressDownStat.First - ProcessData.PressDownStat.Last < testParams.MaxPressureDrop :
                    ProcessData.PressDownStat.First - ProcessData.PressDownStat.Last > testParams.MaxPressureDrop);

                // A zero limit disables the check. For example, with a limit of 0.05, start 10.00
                // and end 10.03 give 0.03 < 0.05, which passes. With both limits at their defaults
                // of 0, passed is always true.
                bool testMassInc = testParams.MaxMassIncrease==0f || 
                  ProcessData.EndMass.Val - ProcessData.StartMass.Val < testParams.MaxMassIncrease;

                bool passed = testPressDrop && testMassInc;

                // Positions are 0-based here but 1-based for PartNr. Every position compatible
                // with the test's part gets the same verdict, because the bench result is shared.
                for (int pos = 0; pos < ProcessData.BatchRslts.WMPositionsCount; pos++)
                {
                  if (test.IsPartCompatible(Utils.PartNr(pos + 1, ProcessData.BatchRslts.Batch.Compound)))
                  {
                    // A single meter gets one result. For compound meters, WMA, WMB and WMComp all
                    // get the verdict, but TestDone is set only when the WMComp result exists.
                    if (StateMachine.Procedure.MetersKind == Common.MetersKind.WmSingle)
                    {
                      MeterTestRslt meterTestRslt = ProcessData.BatchRslts.GetMeterTestRslt(repeatName, pos, CompoundMeterId.Single);
                      if (meterTestRslt != null)
                      {
                        meterTestRslt.TestTime = rslt.TestTime;
                        meterTestRslt.Error = 0;
                        meterTestRslt.Passed = passed;

                        meterTestRslt.TestDone = true;
                        rslt.TestDone = true;
                      }
                    }
                    
                    else
                    {
                      MeterTestRslt meterTestRsltA = ProcessData.BatchRslts.GetMeterTestRslt(repeatName, pos, CompoundMeterId.WMA);
                      MeterTestRslt meterTestRsltB = ProcessData.BatchRslts.GetMeterTestRslt(repeatName, pos, CompoundMeterId.WMB);

                      for (int WMABIndex = 0; WMABIndex < 2; WMABIndex++)
                      {
                        MeterTestRslt meterTestRslt = WMABIndex == 0 ? meterTestRsltA : meterTestRsltB;
                        if (meterTestRslt != null)
                        {
                          meterTestRslt.TestTime = rslt.TestTime;
                          meterTestRslt.Error = 0;
                          meterTestRslt.Passed = passed;
                        }
                      }

                      MeterTestRslt meterTestRsltComp = ProcessData.BatchRslts.GetMeterTestRslt(repeatName, pos, CompoundMeterId.WMComp);
                      if (meterTestRsltComp != null)
                      {
                        meterTestRsltComp.TestTime = rslt.TestTime;
                        meterTestRsltComp.Error = 0;
                        meterTestRsltComp.Passed = passed;

                        meterTestRsltComp.TestDone = true;
                        meterTestRsltA.TestDone = meterTestRsltB.TestDone = true;
                        rslt.TestDone = true;
                        
                      }
                    }
                  }
                }
                // Records which bench devices took part. Without BenchInfo, id 1 and the name
                // "testbench" are used; missing devices give empty names.
                rslt.Components = Components.UpdateList(ProcessData.BatchRslts.ComponentsList, new Components(ProcessData.BenchInfo != null ? ProcessData.BenchInfo.TestBenchId : 1,
                                                                                                             ProcessData.BenchInfo != null ? ProcessData.BenchInfo.TestBenchName : "testbench",
                                                                                                             ProcessData.inPath.Pump != null ? ProcessData.inPath.Pump.Name : string.Empty,
                                                                                                             ProcessData.outPath.FlowMeter != null ? ProcessData.outPath.FlowMeter.Name : string.Empty,
                                                                                                             ProcessData.outPath.Scale != null ? ProcessData.outPath.Scale.Name : string.Empty,
                                                                                                             ProcessData.outPath.RegValve != null ? ProcessData.outPath.RegValve.Name : string.Empty,
                                                                                                             ProcessData.outPath.Diverter != null ? ProcessData.outPath.Diverter.Name : string.Empty));
                Bridge.OnTestCompleted(this, new TestCompletedEventArgs(repeatName, rslt));
              }
              Bridge.OnTestProgress(this, new TestProgressEventArgs(test, repetitionNr, Progress.LeakTest_3));
              // The CSV line is written whenever the begin form was not stopped, even if rslt was
              // null.
              allResults.Info(TestResult2CsvLine(repeatName, test.Part));
              if (hasMeterErrors2Output)
                ev = Event.ErrorFlagsStop;
            }
            else
              ev = Event.UiCmdStop;
        // All gotos land here, and the success path falls through. On the success path, progress
        // LeakTest_3 is therefore reported twice.
        End:
            ProcessData.StopRecordingStatistics();
            Bridge.OnTestProgress(this, new TestProgressEventArgs(test, repetitionNr, Progress.LeakTest_3));
            // The control board is stopped after the last repetition or on any error or stop
            // event. After a successful non-last repetition it is left running for the next one.
            if (isLastRepetition || ev == Event.UiCmdStop || ev == Event.OpArgumentError || ev == Event.RecoverableError || ev == Event.ErrorFlagsStop || ev == Event.Error || ev == Event.ConfigurationError)
                controlBoard.StopAll(false);

            return new List<Event>() { ev };
        }


    }

    public class LeakTestParams : TestParamsBase, IParamsProvider, ITestParams
    {
        /// <summary>
        /// One serializer is built for the class and shared by all instances through GetSerializer.
        /// </summary>
        public static System.Xml.Serialization.XmlSerializer Serializer = System.Xml.Serialization.XmlSerializer.FromTypes(new Type[] { typeof(LeakTestParams) })[0];
        /// <summary>
        /// Bounds for the downstream pressure during regulation; the parameter names give bar as
        /// the unit.
        /// </summary>
        public float PressureLo, PressureHi;
        /// <summary>
        /// Hold duration after the valve closes; it is also stored as the result's TestTime.
        /// </summary>
        public int DurationPMax;
        public int DurationLeak;
        /// <summary>
        /// Selects whether the pump is stopped before the hold (false) or after the leak period
        /// (true).
        /// </summary>
        public bool IsPumpRunning;
        /// <summary>
        /// Parsed as signed: 0 disables the check, a positive value caps the pressure drop and a
        /// negative value caps a pressure rise.
        /// </summary>
        public float MaxPressureDrop;
        /// <summary>
        /// 0 disables both mass phases and the scale requirement; the parameter name gives kg as
        /// the unit.
        /// </summary>
        public float MaxMassIncrease;

        // Abstract methods
        public override System.Xml.Serialization.XmlSerializer GetSerializer() { return Serializer; }
        /// <summary>
        /// These defaults give a 5–6 bar window, a 10 s hold and a 60 s leak period. Both pass
        /// criteria are disabled, so a run with defaults always passes.
        /// </summary>
        public override void InitializeAll()
        {
            PressureLo = 5.0f;
            PressureHi = 6.0f;
            DurationPMax = 10; // s
            DurationLeak = 60; // s
            IsPumpRunning = false;
            MaxPressureDrop = 0;
            MaxMassIncrease = 0;
        }

        // IParamsProvider methods
        string[] paramNames = new string[7] { 
      Strings.Pressure_lo_bar, 
      Strings.Pressure_hi_bar, 
      Strings.Duration_PMax_s, 
      Strings.Duration_Leak_s, 
      Strings.Pump_is_running, 
      Strings.Max_pressure_drop_bar,
      Strings.Max_mass_increase_kg,
      };
        /// <summary>
        /// An index outside 0–6 throws IndexOutOfRangeException, unlike ToString, which returns an
        /// empty string.
        /// </summary>
        public override string ParamName(int i) { return paramNames[i]; }
        public override int ParamsCount() { return paramNames.Length; }
        /// <summary>
        /// Floats are formatted with the current culture by float.ToString(); the flag becomes the
        /// localized yes/no string.
        /// </summary>
        public override string ToString(int i)
        {
            switch (i)
            {
                case 0: return PressureLo.ToString();
                case 1: return PressureHi.ToString();
                case 2: return DurationPMax.ToString();
                case 3: return DurationLeak.ToString();
                case 4: return IsPumpRunning ? Strings.yes : Strings.no;
                case 5: return MaxPressureDrop.ToString();
                case 6: return MaxMassIncrease.ToString();
                default: return string.Empty;
            }
        }
        /// <summary>
        /// Text is not validated here: int.Parse throws on input that ValidateParam rejects for
        /// indices 2 and 3. For index 4, any text other than the localized yes gives false. Unknown
        /// indices are ignored and the result is always CfgUpdateFlags.None.
        /// </summary>
        public CfgUpdateFlags UpdateParam(int i, string strValue)
        {
            switch (i)
            {
                case 0: PressureLo = Utils.ParseUFloat(strValue); break;
                case 1: PressureHi = Utils.ParseUFloat(strValue); break;
                case 2: DurationPMax = int.Parse(strValue); break;
                case 3: DurationLeak = int.Parse(strValue); break;
                case 4: IsPumpRunning = strValue.Equals(Strings.yes); break;
                case 5: MaxPressureDrop = Utils.ParseSFloat(strValue); break;
                case 6: MaxMassIncrease = Utils.ParseUFloat(strValue); break;
                default: break;
            }
            return CfgUpdateFlags.None;
        }
        /// <summary>
        /// Each case uses the same parser family as UpdateParam. Only MaxPressureDrop accepts a
        /// signed value, matching its negative branch in Execute.
        /// </summary>
        public bool ValidateParam(int i, string strValue, out string message)
        {
            message = string.Empty;

      float f;
            int d;
            switch (i)
            {
                case 0:
                case 1: 
                case 6: if (Utils.TryParseUFloat(strValue, out f)) return true; break;
                case 2:
                case 3: if (int.TryParse(strValue, out d)) return true; break;
                // Only the exact localized yes or no strings are accepted.
                case 4: if (strValue.Equals(Strings.yes) || strValue.Equals(Strings.no)) return true; break;
                case 5: if (Utils.TryParseSFloat(strValue, out f)) return true; break;
                // This returns immediately, so an unknown index never reaches ParamName, which
                // would throw.
                default: message = "Invalid index"; return false;
            }
            message = ParamName(i) + " is invalid";
            return false;
        }
        /// <summary>
        /// Copies only the seven test values; the entity, component name and test reference are
        /// left untouched.
        /// </summary>
        void CopyContentTo(LeakTestParams prms)
        {
            prms.PressureLo = this.PressureLo;
            prms.PressureHi = this.PressureHi;
            prms.DurationPMax = this.DurationPMax;
            prms.DurationLeak = this.DurationLeak;
            prms.IsPumpRunning = this.IsPumpRunning;
            prms.MaxPressureDrop = this.MaxPressureDrop;
            prms.MaxMassIncrease = this.MaxMassIncrease;
        }
        /// <summary>
        /// The clone's entity, component name and test stay unset, because CopyContentTo does not
        /// carry them.
        /// </summary>
        public IParamsProvider Clone()
        {
            LeakTestParams a = new LeakTestParams();
            CopyContentTo(a);
            return a;
        }
        /// <summary>
        /// The Parameters text is deserialized as XML with the shared serializer. Any exception is
        /// swallowed; since the entity fields are assigned after Deserialize, a failed parse leaves
        /// the object unchanged. A result that is not a LeakTestParams still records the entity but
        /// keeps the current values.
        /// </summary>
        public override void UpdateFromDbEntity(ComponentTest dbEntity)
        {
            if (dbEntity == null)
                return;

            try
            {
                LeakTestParams a = Serializer.Deserialize(new System.IO.StringReader(dbEntity.Parameters)) as LeakTestParams;
                testParamsEntity = dbEntity;
                componentName = dbEntity.CmpntName;
                test = dbEntity.Test;
                if (a != null)
                    a.CopyContentTo(this);
            }
            catch
            { }
        }

        // Constructors
        public LeakTestParams() { }
        /// <summary>
        /// Passing false leaves every value at its C# default of 0 or false, as the parameterless
        /// constructor does.
        /// </summary>
        public LeakTestParams(bool initialize) { if (initialize) InitializeAll(); }
        /// <summary>
        /// Binds the object to its entity and test without setting values; they stay 0/false until
        /// InitializeAll or UpdateFromDbEntity runs.
        /// </summary>
        public LeakTestParams(ComponentTest testParamsEntity, string componentName, Test test)
        {
            this.testParamsEntity = testParamsEntity;
            this.componentName = componentName;
            this.test = test;
        }





    }
}
