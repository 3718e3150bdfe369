/*
 * Runs one repetition of a flying-start gravimetric flow test on a Uni control board. It checks
 * the rig, reads the sensors, optionally drains the tank, starts the pump and regulates the flow,
 * then weighs the tank before and after a diverter-switched run and turns the masses into a
 * reference volume and per-meter errors. Execute drives every phase the same way: it builds a
 * State from operations, enters it, and polls StateMachine.WaitRunDevsRunOps until a
 * phase-specific event arrives. Any failure or UI stop jumps to one Halt block. The static
 * ProcessData carries the device paths, live readings, masses and statistics that the phases fill
 * and the result calculation reads back.
 */
using Common;
using Config.Entities;
using log4net;
using Results;
using Results.Entities;
using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using MELSAVIA.Boxes;
using MELSAVIA.Rig.ControlBoard;
using MELSAVIA.Rig.ControlBoard.Uni;
using MELSAVIA.Rig.GenericDevices;
using MELSAVIA.Rig.Operations;
using MELSAVIA.Rig.Sequences;
using MELSAVIA.Rig.TestMethods.FlyingStartMassCollection.Compound;
using MELSAVIA.Rig.TestMethods.FlyingStartMassCollection.HeatMeters;
using MELSAVIA.Rig.TestMethods.iPerlCommunication.iPerlHead;
using MELSAVIA.UiBridge;
using Utils = MELSAVIA.Utils;

namespace MELSAVIA.Rig.TestMethods.FlyingStartMassCollection
{
   /// <summary>
   /// Sequence with a static capability gate (CheckDeviceCaps) and an Execute that runs one
   /// repetition, either on hardware or in one of two simulation modes.
   /// </summary>
   public class FlyingStartMassCollectionSeq : SequenceBase
   {
      private static readonly ILog log = LogManager.GetLogger(typeof(FlyingStartMassCollectionSeq));

      /// <summary>
      /// The checks run in a fixed order, and the first one that fails returns false with a
      /// localized message prefixed by the test name, so each call reports only one problem. On
      /// success the message is empty. The volume rule uses Capacity times
      /// Constants.TankFullFactor, the same limit Execute later compares the projected mass against
      /// when it decides whether to drain.
      /// </summary>
      public static bool CheckDeviceCaps(Test test, OutputPath devices, out string message)
      {
         // Execute casts the main board to UniCB and uses its filter, flow, valve and flying
         // start/stop operations, so any other board type is rejected before the device checks.
         if (!(StateMachine.ControlBoardMain is UniCB))
         {
            message = string.Format("{0}: {1}", test.Name, Resources.Strings.Test_bench_does_not_suport_selected_test_method);
            return false;
         }

         // An is-test is false for null, so this also catches a path with no scale at all.
         if (!(devices.Scale is IScale))
         {
            message = string.Format("{0}: {1}", test.Name, Resources.Strings.Missing_a_scale);
            return false;
         }

         // Runs only after the scale check, so devices.Scale is non-null here. For example, with
         // Capacity 200 and a factor f, any Volume above 200·f fails.
         if (test.Volume > devices.Scale.Capacity * Constants.TankFullFactor)
         {
            message = string.Format("{0}: {1}", test.Name, Resources.Strings.Test_volume_exceeds_the_scale_capacity);
            return false;
         }

         if (devices.Diverter == null)
         {
            message = string.Format("{0}: {1}", test.Name, Resources.Strings.Missing_a_diverter);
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
      /// Returns a one-element list holding the ending event: Done, UiCmdStop, Error,
      /// RecoverableError, OpArgumentError, ConfigurationError or ErrorFlagsStop. On hardware the
      /// phases run strictly in this order: data gathering, optional drain opening, pump start,
      /// optional waits, flow setting, temperature wait, camera and datastream setup, drain
      /// handling, start mass, flying test, final valve transition, end mass, optional draining,
      /// and result calculation. isLastRepetition selects the end-of-test valve transition and
      /// forces StopAll. isDelayedStart is only passed through to the flying operation.
      /// </summary>
      public IList<Event> Execute(Test test, int repetitionNr, bool isLastRepetition, bool isDelayedStart,
         CombinedTestParams compoundTestParams, TestParams heatMetersTestParams, DebugMode debugLevel)
      {
         //simulation
         if (debugLevel == DebugMode.Sim_proc)
         {
            // Both simulation modes return before the control board is cast or touched. Sim_proc
            // fabricates results at once, and Sim_quit runs a timed loop with synthetic flow.
            return Simulate1(test, repetitionNr, isLastRepetition, compoundTestParams, heatMetersTestParams);
         }

         if (debugLevel == DebugMode.Sim_quit)
         {
            return Simulate2(test, repetitionNr, isLastRepetition, compoundTestParams, heatMetersTestParams);
         }

         // These casts throw InvalidCastException when the board or scale has another type, which
         // CheckDeviceCaps exists to reject beforehand.
         var cb = (UniCB)StateMachine.ControlBoardMain;

         var scale = (IScale)cb.Devices.Scale;

         //check
         if (ProcessData.outPath.FlowMeter is IFlowMeterSingle && (ProcessData.outPath.FlowMeter as IFlowMeterSingle).GetRange(test.TempLimLo, test.TempLimHi) == -1)
         {
            // The check applies only to single flow meters. A GetRange result of -1 for the test's
            // temperature limits ends the run with ConfigurationError through a direct return, so
            // Halt, StopRecordingStatistics and StopAll are all skipped.
            Bridge.OnError(this, Resources.Strings.Flow_meter_temperature_range_does_not_fit_this_test_conditions);

            return new List <Event> { Event.ConfigurationError };
         }

         //local variables
         IList <Event> events;
         Event endingEvent = Event.Done;
         int startMassMeasTime = 0;
         int endMassMeasTime = 0;

         //operations
         checkUiOp = new CheckUIOp(true);
         processDataLoggingOp = new ProcessDataLoggingOp(processDataLogger, this, heatMetersTestParams != null);

         //set pid coef
         int[] shortPulseFilters = new int[8];
         // Builds the eight-slot filter table for short-pulse counting. Position is 1-based, so a
         // pulse reader at Position 3 with Filter 5 sets shortPulseFilters[2] = 5. Readers outside
         // 1..8 are ignored, slots with no reader stay 0, and when two readers share a position
         // the later one wins.
         if (ProcessData.sensPath != null && ProcessData.sensPath.RegisterReaders != null)
         {
            foreach (IRegReader r in ProcessData.sensPath.RegisterReaders)
            {
               if (r is IRegReaderPulses)
               {
                  IRegReaderPulses p = r as IRegReaderPulses;
                  if (p != null && p.Position > 0 && p.Position <= 8)
                  {
                     shortPulseFilters[p.Position - 1] = p.Filter;
                  }
               }
            }
         }
         // The filters go to the board together with the output path's PID coefficients and the
         // test's short-pulse setting before any state runs, so flow regulation and counting below
         // use them.
         cb.SetFiltersPidShortPulses(shortPulseFilters, ProcessData.outPath.PidCoef, test.ShortPulses);

         //set temp meters
         var getTempsOps = new List <IOperation>();
         // Each sensor present on the bench contributes one read op. The same list is added to
         // every later state, so the readings keep updating through all phases. The ProcessData
         // fields passed by ref are the ones read later: TempUp and TempDown in the temperature
         // wait, TempRef* in stabilization and energy integration.
         if (ProcessData.benchPath.TempMtrUp != null)
         {
            getTempsOps.Add(ProcessData.benchPath.TempMtrUp.ReadTempOp(ref ProcessData.TempUp));
         }

         if (ProcessData.benchPath.TempMtrDown != null)
         {
            getTempsOps.Add(ProcessData.benchPath.TempMtrDown.ReadTempOp(ref ProcessData.TempDown));
         }

         if (ProcessData.outPath.TempMtrDiv != null)
         {
            getTempsOps.Add(ProcessData.outPath.TempMtrDiv.ReadTempOp(ref ProcessData.TempDiv));
         }

         if (ProcessData.benchPath.PressMtrUp != null)
         {
            getTempsOps.Add(ProcessData.benchPath.PressMtrUp.ReadPressureOp(ref ProcessData.PressUp));
         }

         if (ProcessData.benchPath.PressMtrDown != null)
         {
            getTempsOps.Add(ProcessData.benchPath.PressMtrDown.ReadPressureOp(ref ProcessData.PressDown));
         }

         if (ProcessData.benchPath.PressMtrDelta != null)
         {
            getTempsOps.Add(ProcessData.benchPath.PressMtrDelta.ReadPressureOp(ref ProcessData.PressDelta));
         }

         if (ProcessData.benchPath.ElectricMtrUp != null)
         {
            // The electric meters are read through the pressure interface by an explicit cast.
            // This throws at setup if the configured device does not implement IPressureMeter.
            getTempsOps.Add(((IPressureMeter)ProcessData.benchPath.ElectricMtrUp).ReadPressureOp(ref ProcessData.ElectricUp));
         }

         if (ProcessData.benchPath.ElectricMtrDown != null)
         {
            getTempsOps.Add(((IPressureMeter)ProcessData.benchPath.ElectricMtrDown).ReadPressureOp(ref ProcessData.ElectricDown));
         }

         if (ProcessData.benchPath.ElectricMtrDelta != null)
         {
            getTempsOps.Add(((IPressureMeter)ProcessData.benchPath.ElectricMtrDelta).ReadPressureOp(ref ProcessData.ElectricDelta));
         }

         if (ProcessData.heatMetersPath != null)
         {
            // With a heat meter path all four reference thermometers are used unconditionally.
            // Both the stabilization check and the energy integration average them in pairs: warm
            // 1 with warm 2, and cold 1 with cold 2.
            getTempsOps.Add(ProcessData.heatMetersPath.TMeterRefWarm1.ReadTempOp(ref ProcessData.TempRefHi1));
         }

         if (ProcessData.heatMetersPath != null)
         {
            getTempsOps.Add(ProcessData.heatMetersPath.TMeterRefWarm2.ReadTempOp(ref ProcessData.TempRefHi2));
         }

         if (ProcessData.heatMetersPath != null)
         {
            getTempsOps.Add(ProcessData.heatMetersPath.TMeterRefCold1.ReadTempOp(ref ProcessData.TempRefLo1));
         }

         if (ProcessData.heatMetersPath != null)
         {
            getTempsOps.Add(ProcessData.heatMetersPath.TMeterRefCold2.ReadTempOp(ref ProcessData.TempRefLo2));
         }

         //calculate number of pulses
         int refPulses = Convert.ToInt32(test.Volume / ProcessData.outPath.FlowMeter.LtrPerPulse);

         //gather data
         var state = State.Create($"{test.Method}({test.Name}) : Measuring process data").AddOperation(checkUiOp).AddOperations(getTempsOps);

         // This first state only gathers data (UI check plus sensor reads), and its loop keeps
         // polling while Busy is reported.
         state.EnterState();

         //waiting for end
         do
         {
            // Each poll returns the events raised in one cycle. Error and a UI stop both jump to
            // Halt, so no later phase runs on a faulted or cancelled sequence. The same pattern
            // repeats in every phase, but the set and order of checks differ from phase to phase.
            events = StateMachine.WaitRunDevsRunOps(false);

            if (events.Contains(Event.Error))
            {
               endingEvent = Event.Error;
               goto Halt;
            }

            if (TestAndLogUiCmdStop(test, events))
            {
               endingEvent = Event.UiCmdStop;
               goto Halt;
            }
         }
         while (events.Contains(Event.Busy));

         //test selected
         Bridge.OnTestSelected(this, new TestSelectedEventArgs(test, repetitionNr, ProcessData.inPath, ProcessData.benchPath, ProcessData.outPath, ProcessData.sensPath, ProcessData.heatMetersPath));


         //do the actual test
         string testResultName = Results.Utils.GetTestName(test.Name, test.Repeats, repetitionNr);
         // Wall-clock start stored later in tr.StartTime. The durations below use
         // StateMachine.Time instead.
         ProcessData.TestStartTime = DateTime.Now;

         //previous is just gathering data, now it starts
         Bridge.OnActivity(this, Resources.Strings.Checking_tank_capacity);

         //decide drain mode
         double projectedMass = scale.Mass + test.Volume;
         // Draining is also forced when the tank would cross the usable limit. For example, a
         // scale reading of 150 plus a Volume of 60 projects 210; if Capacity × TankFullFactor
         // were 200, drain mode is on even with DoDraining false.
         bool drainMode = test.DoDraining || projectedMass >= scale.Capacity * Constants.TankFullFactor;

         if (drainMode)
         {
            // The drain valve is opened early, so the tank can empty while the pump starts and the
            // flow settles. It stays in that state until DrainTheTank runs before the start mass.
            state = State.Create($"{test.Method}({test.Name}) : Open the drain valve").AddOperation(checkUiOp).AddOperation(cb.SetValvesOp(scale.DrainValve, null)).AddOperations(getTempsOps);

            state.EnterState();

            do
            {
               events = StateMachine.WaitRunDevsRunOps(false);

               if (events.Contains(Event.Error))
               {
                  endingEvent = Event.Error;
                  goto Halt;
               }

               if (TestAndLogUiCmdStop(test, events))
               {
                  endingEvent = Event.UiCmdStop;
                  goto Halt;
               }
            }
            while (events.Contains(Event.ValvesBusy));
         }

         //prompt
         IOperation promptOp = null;

         // With a heat meter prompt, the begin form is awaited first, and a Stop there ends the
         // run with UiCmdStop. The message box op then joins every state from pump start through
         // temperature stabilization. A non-null promptOp also makes result saving skip the second
         // begin-form wait.
         if (heatMetersTestParams != null && !string.IsNullOrEmpty(heatMetersTestParams.Prompt))
         {
            if (UIFlowControl.Stop == WaitBeginFormClosed())
            {
               endingEvent = Event.UiCmdStop;
               goto Halt;
            }

            promptOp = new MessageBoxOp(heatMetersTestParams.Prompt);
         }

         //start the pump
         Bridge.OnActivity(this, Resources.Strings.Starting_the_pump);
         Bridge.OnTestProgress(this, new TestProgressEventArgs(test, repetitionNr, Progress.PumpStarting));

         // The time is taken before the pump is switched on, so flowSetTime later covers pump
         // start, both optional waits, the backflow valve and flow regulation.
         int testStartTime = StateMachine.Time;

         if (ProcessData.inPath.Pump is IPumpFM)
         {
            ((ProcessData.inPath.Pump as IPumpFM)).TurnOn(test.PumpPower);
         }

         // The pump itself is driven as an item to open through SetValvesOp. Without a pump the op
         // slot is null and the state name shows "?". The loop ends once ValvesBusy is no longer
         // reported.
         state = State.Create($"{test.Method}({test.Name}) : Starting pump {(ProcessData.inPath.Pump != null?ProcessData.inPath.Pump.Name:"?")}").AddOperation(checkUiOp).AddOperations(getTempsOps).AddOperation(promptOp).
                      AddOperation(ProcessData.inPath.Pump != null?cb.SetValvesOp(ProcessData.inPath.Pump, null):null);

         state.EnterState();

         do
         {
            events = StateMachine.WaitRunDevsRunOps(false);

            Bridge.OnTestProgress(this, new TestProgressEventArgs(test, repetitionNr, Progress.PumpStarting));

            if (TestAndLogUiCmdStop(test, events))
            {
               endingEvent = Event.UiCmdStop;
               goto Halt;
            }

            if (events.Contains(Event.Error))
            {
               endingEvent = Event.Error;
               goto Halt;
            }
         }
         while (events.Contains(Event.ValvesBusy));

         //regvalve TimePump2StartV
         if (test.TimePump2StartV > 0)
         {
            // Optional fixed delay of TimePump2StartV after pump start. Like the TimeBeforeFlow
            // wait below, this loop checks only for a UI stop and ends on TimerExpired.
            state = State.Create($"{test.Method}({test.Name}) : Waiting after the pump started").AddOperation(checkUiOp).
                         AddOperation(new TimerOp(test.TimePump2StartV)).AddOperations(getTempsOps).AddOperation(promptOp);

            state.EnterState();

            do
            {
               events = StateMachine.WaitRunDevsRunOps(false);

               Bridge.OnTestProgress(this, new TestProgressEventArgs(test, repetitionNr, Progress.PumpStarting));

               if (TestAndLogUiCmdStop(test, events))
               {
                  endingEvent = Event.UiCmdStop;
                  goto Halt;
               }
            }
            while (!events.Contains(Event.TimerExpired));
         }

         //backflow valve
         if (ProcessData.benchPath.StopBFValve != null)
         {
            // Unlike the drain and pump phases, this loop ends on an explicit ValvesSet event
            // rather than on ValvesBusy disappearing.
            state = State.Create($"{test.Method}({test.Name}) : Opening the stop backflow valve").AddOperation(checkUiOp).
                         AddOperation(cb.SetValvesOp(ProcessData.benchPath.StopBFValve, null)).AddOperations(getTempsOps).AddOperation(promptOp);

            state.EnterState();

            do
            {
               events = StateMachine.WaitRunDevsRunOps(false);

               if (TestAndLogUiCmdStop(test, events))
               {
                  endingEvent = Event.UiCmdStop;
                  goto Halt;
               }

               if (events.Contains(Event.Error))
               {
                  endingEvent = Event.Error;
                  goto Halt;
               }
            }
            while (!events.Contains(Event.ValvesSet));
         }

         //time from pump-start to flow control start
         if (test.TimeBeforeFlow > 0)
         {
            state = State.Create($"{test.Method}({test.Name}) : Waiting before flow setting process starts").AddOperation(checkUiOp).
                         AddOperation(new TimerOp(test.TimeBeforeFlow)).AddOperations(getTempsOps).AddOperation(promptOp);

            state.EnterState();

            do
            {
               events = StateMachine.WaitRunDevsRunOps(false);

               Bridge.OnTestProgress(this, new TestProgressEventArgs(test, repetitionNr, Progress.PumpStarting));

               if (TestAndLogUiCmdStop(test, events))
               {
                  endingEvent = Event.UiCmdStop;
                  goto Halt;
               }
            }
            while (!events.Contains(Event.TimerExpired));
         }

         //set flow
         Bridge.OnActivity(this, Resources.Strings.Setting_the_flow);

         // SetFlowOp regulates towards the range QfromM3ph..QtoM3ph, with ProcessData.RefFlow as
         // its flow input. The loop ends on FlowReached or on Next (skip). An argument error is
         // checked before a UI stop. A regulation-valve timeout is reported and becomes
         // RecoverableError, which lets a caller distinguish it from a hard Error.
         state = State.Create($"{test.Method}({test.Name}) : Setting the flow").AddOperation(checkUiOp).
                      AddOperation(cb.SetFlowOp(test.QfromM3ph(), test.QtoM3ph(), ProcessData.RefFlow, 300)).AddOperations(getTempsOps).AddOperation(promptOp);

         state.EnterState();

         do
         {
            events = StateMachine.WaitRunDevsRunOps(false);

            Bridge.OnTestProgress(this, new TestProgressEventArgs(test, repetitionNr, Progress.PumpStarting));

            if (events.Contains(Event.OpArgumentError))
            {
               endingEvent = Event.OpArgumentError;
               goto Halt;
            }
            else if (TestAndLogUiCmdStop(test, events))
            {
               endingEvent = Event.UiCmdStop;
               goto Halt;
            }
            else if (events.Contains(Event.RegulValveTimeOut))
            {
               Bridge.OnError(this, Resources.Strings.Flow_adjustment_failed);
               endingEvent = Event.RecoverableError;
               goto Halt;
            }
         }
         while (!events.Contains(Event.Next) && !events.Contains(Event.FlowReached));

         // Example: with the pump started at time 1000 and the flow reached at 1045, FlowSetTime
         // becomes 45 in StateMachine time units.
         int flowSetTime = StateMachine.Time - testStartTime;

         //heat meters
         if (heatMetersTestParams != null && ProcessData.heatMetersPath != null)
         {
            Bridge.OnActivity(this, Resources.Strings.Setting_temperature);

            // lastTempCheckTime starts now, so the first evaluation happens more than 10 time
            // units after the flow is set. Because lastHt and lastLt start at 0, that first
            // evaluation passes the change-in-time tests only when the averages lie within
            // ChangeInTimeWarm and ChangeInTimeCold of zero. Otherwise it just records the
            // averages for the next comparison.
            int lastTempCheckTime = StateMachine.Time;
            double lastHt = 0;
            double lastLt = 0;

            state = State.Create($"{test.Method}({test.Name}) : Check temperature stabilized.").AddOperation(checkUiOp).AddOperations(getTempsOps).AddOperation(promptOp);

            state.EnterState();

            // The loop has no timeout and no Error check. It ends only on stable temperatures, on
            // Next, or on a UI stop.
            while (true)
            {
               events = StateMachine.WaitRunDevsRunOps(false);

               if (TestAndLogUiCmdStop(test, events))
               {
                  endingEvent = Event.UiCmdStop;
                  goto Halt;
               }

               if (events.Contains(Event.Next))
               {
                  break;
               }

               // A zero reading on any of the four reference thermometers skips evaluation
               // entirely, so the check waits until all four report nonzero values.
               if (ProcessData.TempRefHi1.Val != 0)
               {
                  if (ProcessData.TempRefHi2.Val != 0)
                  {
                     if (ProcessData.TempRefLo1.Val != 0)
                     {
                        if (ProcessData.TempRefLo2.Val != 0)
                        {
                           // Evaluation runs when more than 10 time units have passed since the
                           // last one, or when the difference is negative because
                           // StateMachine.Time went backwards. The negative case forces a check
                           // instead of stalling.
                           if (StateMachine.Time - lastTempCheckTime > 10 || StateMachine.Time - lastTempCheckTime < 0)
                           {
                              // Example: Hi1 70.2 and Hi2 70.0 give ht 70.1, and their spread of
                              // 0.2 is compared with DeltaTempWarm. If the previous ht was 70.05,
                              // the change of 0.05 is compared with ChangeInTimeWarm.
                              double ht = (ProcessData.TempRefHi1.Val + ProcessData.TempRefHi2.Val) / 2;
                              double lt = (ProcessData.TempRefLo1.Val + ProcessData.TempRefLo2.Val) / 2;

                              // All six conditions must hold at once. Both averages must lie
                              // inside their inclusive windows, each must have moved no more than
                              // allowed since the last evaluation, and each thermometer pair must
                              // agree within its delta.
                              if (heatMetersTestParams.TempWarmLo <= ht && ht <= heatMetersTestParams.TempWarmHi &&
                                  heatMetersTestParams.TempColdLo <= lt && lt <= heatMetersTestParams.TempColdHi &&
                                  Math.Abs(ht - lastHt) <= heatMetersTestParams.ChangeInTimeWarm &&
                                  Math.Abs(lt - lastLt) <= heatMetersTestParams.ChangeInTimeCold &&
                                  Math.Abs(ProcessData.TempRefHi1.Val - ProcessData.TempRefHi2.Val) <= heatMetersTestParams.DeltaTempWarm &&
                                  Math.Abs(ProcessData.TempRefLo1.Val - ProcessData.TempRefLo2.Val) <= heatMetersTestParams.DeltaTempCold)
                              {
                                 break;
                              }

                              // Reached only when the evaluation fails, so the next comparison is
                              // made against these averages.
                              lastTempCheckTime = StateMachine.Time;
                              lastHt = ht;
                              lastLt = lt;
                           }
                        }
                     }
                  }
               }
            }
         }
         else if (!string.IsNullOrEmpty(test.TempControl) && ProcessData.benchPath.TempMtrUp != null && ProcessData.benchPath.TempMtrDown != null)
         {
            //wait to stabilize temp!
            Bridge.OnActivity(this, Resources.Strings.Setting_temperature);
            // Temperature wait for non-heat tests. It runs only when TempControl is set and both
            // the up and down thermometers exist, and it ends when both readings lie inside the
            // inclusive range [TempLimLo, TempLimHi] or on Next. Errors are not checked here.
            state = State.Create($"{test.Method}({test.Name}) : Wait until the water temperature is within limits").AddOperation(checkUiOp).AddOperations(getTempsOps);

            state.EnterState();

            do
            {
               events = StateMachine.WaitRunDevsRunOps(false);

               if (TestAndLogUiCmdStop(test, events))
               {
                  endingEvent = Event.UiCmdStop;
                  goto Halt;
               }
            }
            while (!events.Contains(Event.Next) && !(ProcessData.TempUp.Val >= test.TempLimLo && ProcessData.TempUp.Val <= test.TempLimHi && ProcessData.TempDown.Val >= test.TempLimLo && ProcessData.TempDown.Val <= test.TempLimHi));
         }

         // Only camera readers that report Detected take part in the measurement.
         var regReaderCameraList = new List <IRegReaderLiveCamera>();

         foreach (IRegReader r in ProcessData.sensPath.RegisterReaders)
         {
            var regReaderCamera = r as IRegReaderLiveCamera;
            if (regReaderCamera != null && regReaderCamera.Detected)
            {
               regReaderCameraList.Add(regReaderCamera);
            }
         }

         var camList = new List <ICamera>();

         // Several readers can share one camera. camList removes duplicates, so each camera's ROI
         // parameters are cleared exactly once. Clearing happens in this separate loop before any
         // reader registers, so no registration is ever followed by a clear of the same camera.
         foreach (IRegReaderLiveCamera reg in regReaderCameraList)
         {
            if (reg.Camera != null && !camList.Contains(reg.Camera))
            {
               camList.Add(reg.Camera);
               reg.Camera.ClearRoiParams();
            }
         }

         foreach (IRegReaderLiveCamera reg in regReaderCameraList)
         {
            reg.RegisterRoiToCamera();
         }

         // One measurement op per distinct camera. The list joins both the start-mass state and
         // the flying-test state.
         var cameraMeasurementOps = new List <IOperation>();

         foreach (ICamera cam in camList)
         {
            cameraMeasurementOps.Add(cam.MeasurementOp());
         }


         var iPerlTimingOps = new List <IOperation>();

         // Each datastream reader is told the test is about to start and supplies a read op. That
         // op is added only to the flying-test state.
         if (ProcessData.sensPath != null && ProcessData.sensPath.RegisterReaders != null)
         {
            foreach (IRegReader r in ProcessData.sensPath.RegisterReaders)
            {
               IRegReaderDatastream reader = r as IRegReaderDatastream;
               if (reader != null)
               {
                  //wake-up logger

                  reader.TestIsGoingToStartSoon(test, repetitionNr);

                  //set timing
                  iPerlTimingOps.Add(reader.ReadDatastreamOp());
               }
            }
         }


         //drain before test
         if (drainMode)
         {
            Bridge.OnActivity(this, Resources.Strings.Closing_the_tank);

            // DrainTheTank's result is mapped onto the ending: UiCmdStop and Error go to Halt, and
            // any other event counts as success.
            Event ev = DrainTheTank(scale, getTempsOps);

            if (ev == Event.UiCmdStop)
            {
               endingEvent = Event.UiCmdStop;
               goto Halt;
            }
            else if (ev == Event.Error)
            {
               endingEvent = Event.Error;
               goto Halt;
            }
            else
            {
               drainMode = false;
            }
         }
         else
         {
            // Without drain mode the drain valve is still commanded closed (passed in the close
            // slot), so it is closed before the start mass is read.
            state = State.Create($"{test.Method}({test.Name}) : Close the drain valve").AddOperation(checkUiOp).AddOperations(getTempsOps).AddOperation(cb.SetValvesOp(null, scale.DrainValve));

            state.EnterState();

            do
            {
               events = StateMachine.WaitRunDevsRunOps(false);

               if (events.Contains(Event.Error))
               {
                  endingEvent = Event.Error;
                  goto Halt;
               }

               if (TestAndLogUiCmdStop(test, events))
               {
                  endingEvent = Event.UiCmdStop;
                  goto Halt;
               }
            }
            while (events.Contains(Event.ValvesBusy));
         }

         //measure the start mass
         Bridge.OnActivity(this, Resources.Strings.Measuring_the_weight);

         // The process-data log gets a test info line, then a section header before each of the
         // start-mass, measurement and end-mass phases. Heat meter benches use their own header
         // layout.
         LogProcessDataTestInfo(processDataLogger, test.Procedure.Name, test.Name);

         if (ProcessData.heatMetersPath == null)
         {
            LogProcessDataHeader(processDataLogger, "Start mass");
         }
         else
         {
            LogProcessDataHeaderHeatMeters(processDataLogger, "Start mass");
         }

         // ReadStableMassOp writes ProcessData.StartMass using the test's settle time
         // TimeFlow2Mass and its mass method, repeat count and spread. Camera measurements and
         // process-data logging run in the same state. The loop ends on ScaleDone or Next, and a
         // scale timeout becomes RecoverableError.
         state = State.Create($"{test.Method}({test.Name}) : Measuring the start mass").AddOperation(checkUiOp).AddOperations(getTempsOps).AddOperations(cameraMeasurementOps).
                      AddOperation(scale.ReadStableMassOp(ref ProcessData.StartMass, test.TimeFlow2Mass, test.MassMethod, test.MassRepeats, test.MassSpread)).AddOperation(processDataLoggingOp);

         state.EnterState();

         do
         {
            events = StateMachine.WaitRunDevsRunOps(false);

            if (events.Contains(Event.Error))
            {
               endingEvent = Event.Error;
               goto Halt;
            }

            if (TestAndLogUiCmdStop(test, events))
            {
               endingEvent = Event.UiCmdStop;
               goto Halt;
            }

            if (events.Contains(Event.ScaleTimeout))
            {
               Bridge.OnError(this, Resources.Strings.Mass_measurement_timeout);
               endingEvent = Event.RecoverableError;
               goto Halt;
            }
         }
         while (!events.Contains(Event.ScaleDone) && !events.Contains(Event.Next));

         //report start mass
         startMassMeasTime = StateMachine.Time;
         // startMassMeasTime was just taken after the stable reading. Together with
         // endMassMeasTime it later sets the interval used for evaporation.
         log.WarnFormat("Start mass = {0}kg", ProcessData.StartMass);

         //actual test
         if (ProcessData.heatMetersPath == null)
         {
            LogProcessDataHeader(processDataLogger, "Measurement");
         }
         else
         {
            LogProcessDataHeaderHeatMeters(processDataLogger, "Measurement");
         }

         Bridge.OnActivity(this, Resources.Strings.Test_in_progress);

         // endTime only feeds the countdown text. The test itself ends on TestCompleted from the
         // flying operation, or on Next. Example: TestTime 300 at time 1000 gives endTime 1300.
         int endTime = StateMachine.Time + Convert.ToInt32(test.TestTime);
         // Statistics recording starts here and is stopped after the test loop and again at Halt.
         // RefFlowStat, which the result's flow mean, min and max rely on, is fed in this loop.
         ProcessData.StartNewStatistics(ProcessData.outPath.FlowMeter, ProcessData.BatchRslts.Batch.BatchNr, test, repetitionNr, 0);

         // Both diverter recorders are started with the batch number, test name and repetition,
         // then handed to the flying operation.
         ProcessData.DiverterStart.Start(ProcessData.BatchRslts.Batch.BatchNr, test.Name, repetitionNr);
         ProcessData.DiverterEnd.Start(ProcessData.BatchRslts.Batch.BatchNr, test.Name, repetitionNr);

         // refPulses is test.Volume divided by LtrPerPulse, rounded to the nearest integer by
         // Convert.ToInt32; for example, 100 l at 0.001 l per pulse gives 100000 target pulses.
         // The test runs between the diverter switches, with the sensor, datastream and camera ops
         // alongside.
         state = State.Create($"{test.Method}({test.Name}) : FlyingStartStopTestWithDivOp is running").AddOperation(checkUiOp).AddOperations(getTempsOps).AddOperations(iPerlTimingOps).
                      AddOperations(cameraMeasurementOps).AddOperation(cb.FlyingStartStopTestOp(test, test.QfromM3ph(), test.QtoM3ph(), refPulses, true, isDelayedStart, false, 0, true, ProcessData.DiverterStart, 
                                                                                               ProcessData.DiverterEnd)).
                      AddOperation(processDataLoggingOp);

         state.EnterState();

         //waiting for end
         do
         {
            // Check order is argument error, then Error, then UI stop. Progress and statistics are
            // updated only on cycles that pass all three.
            events = StateMachine.WaitRunDevsRunOps(false);

            if (events.Contains(Event.OpArgumentError))
            {
               endingEvent = Event.OpArgumentError;
               goto Halt;
            }
            else if (events.Contains(Event.Error))
            {
               endingEvent = Event.Error;
               goto Halt;
            }
            else if (TestAndLogUiCmdStop(test, events))
            {
               endingEvent = Event.UiCmdStop;
               goto Halt;
            }

            // The time left is clamped at 0 once endTime has passed. Example: 125 left shows "2
            // min 5 sec", and 45 left shows "45 s".
            int ttg = Math.Max(endTime - StateMachine.Time, 0);

            if (ttg > 60)
            {
               Bridge.OnActivity(this, string.Format("{0} ... {1} {2} {3} {4}", Resources.Strings.Test_in_progress, ttg / 60, "min", ttg % 60, Resources.Strings.sec));
            }
            else
            {
               Bridge.OnActivity(this, string.Format("{0} ... {1} s", Resources.Strings.Test_in_progress, ttg));
            }

            // The reference frequency and flow are refreshed before UpdateAllStatistics, so every
            // cycle adds a current sample.
            ProcessData.RefFrequency.Val = cb.RefFrequency;
            ProcessData.RefFlow.Val = ProcessData.outPath.FlowMeter.ReadFlow();
            ProcessData.UpdateAllStatistics();

            if (heatMetersTestParams != null)
            {
               // The first pass only stamps the time, so energy accumulates from the second pass
               // on. lastEnergyUpdateTime lives in shared ProcessData, so a nonzero value on entry
               // makes integration start on the first pass.
               if (ProcessData.lastEnergyUpdateTime == 0)
               {
                  ProcessData.lastEnergyUpdateTime = StateMachine.Time;
               }
               else
               {
                  double ht = (ProcessData.TempRefHi1.Val + ProcessData.TempRefHi2.Val) / 2;
                  double lt = (ProcessData.TempRefLo1.Val + ProcessData.TempRefLo2.Val) / 2;

                  // d is the reference volume of this cycle. Example: 0.001 l per pulse × 2000
                  // pulses = 2 l.
                  double d = ProcessData.outPath.FlowMeter.LtrPerPulse * ProcessData.RefPulsesDelta; //[l]
                  // Example: with d = 2 l and ht − lt = 40, the factor 0.001·2·40 = 0.08 is
                  // multiplied by the heat coefficient, which depends on both temperatures and on
                  // which pipe the flow is measured in.
                  double e = 0.001 * d * (ht - lt) * Formulas.HeatCoefficientWater(16, ht, lt, heatMetersTestParams.FlowMeasuredAtHiTempPipe); //[MWh]

                  // Energy and VolumeForEnergy are summed over the run. The result step rescales
                  // Energy.Sum by VolumeCTV / VolumeForEnergy.Sum.
                  ProcessData.Energy.Update(e);
                  ProcessData.VolumeForEnergy.Update(d);

                  ProcessData.lastEnergyUpdateTime = StateMachine.Time;
               }
            }

            Bridge.OnTestProgress(this, new TestProgressEventArgs(test, repetitionNr, Progress.TestInProgress));
         }
         while (!events.Contains(Event.TestCompleted) && !events.Contains(Event.Next));

         //stop recording - so that stop flow and cooling valve messages are not in TEST PROCEDURE

         ProcessData.StopRecordingStatistics();

         // transiton after the test, if transition exists
         if (isLastRepetition && ProcessData.transitionAfter == null)
         {
            // Only after the last repetition, and only when no transition is configured: an
            // IPumpFM pump is turned off and the valves go to the state machine's default open and
            // close sets. This happens before the end mass is read.
            if (ProcessData.inPath.Pump is IPumpFM)
            {
               ((ProcessData.inPath.Pump as IPumpFM)).TurnOff();
            }

            // This loop uses the TestAndLogUiCmdStop overload without the test, and ends on
            // ValvesSet.
            State.Create("SequenceBase : Transition : TestEnd - Default action").
                         AddOperation(checkUiOp).AddOperations(getTempsOps).
                         AddOperation(cb.SetValvesOp(StateMachine.DefaultValvesOpen, StateMachine.DefaultValvesClose)).
                         EnterState();

            do
            {
               events = StateMachine.WaitRunDevsRunOps(false);

               if (events.Contains(Event.Error))
               {
                  endingEvent = Event.Error;
                  goto Halt;
               }
               else if (TestAndLogUiCmdStop(events))
               {
                  endingEvent = Event.UiCmdStop;
                  goto Halt;
               }
            }
            while (!events.Contains(Event.ValvesSet));
         }

         //measurement end mass
         Bridge.OnActivity(this, Resources.Strings.Measuring_the_weight);

         if (ProcessData.heatMetersPath == null)
         {
            LogProcessDataHeader(processDataLogger, "End mass");
         }
         else
         {
            LogProcessDataHeaderHeatMeters(processDataLogger, "End mass");
         }

         // End mass uses TimeStop2Mass as its settle time, with a TimerOp(300) and process logging
         // in the same state. The loop ends only on ScaleDone or Next, and a scale timeout becomes
         // RecoverableError.
         state = State.Create($"{test.Method}({test.Name}) : Measuring the end mass").AddOperation(checkUiOp).AddOperations(getTempsOps).
                      AddOperation(scale.ReadStableMassOp(ref ProcessData.EndMass, test.TimeStop2Mass, test.MassMethod, test.MassRepeats, test.MassSpread)).
                      AddOperation(new TimerOp(300)).AddOperation(processDataLoggingOp);

         state.EnterState();

         do
         {
            events = StateMachine.WaitRunDevsRunOps(false);

            if (events.Contains(Event.Error))
            {
               endingEvent = Event.Error;
               goto Halt;
            }

            if (TestAndLogUiCmdStop(test, events))
            {
               endingEvent = Event.UiCmdStop;
               goto Halt;
            }

            if (events.Contains(Event.ScaleTimeout))
            {
               Bridge.OnError(this, Resources.Strings.Mass_measurement_timeout);
               endingEvent = Event.RecoverableError;
               goto Halt;
            }
         }
         while (!events.Contains(Event.ScaleDone) && !events.Contains(Event.Next));

         //report end mass
         endMassMeasTime = StateMachine.Time;
         log.WarnFormat("End mass = {0}kg", ProcessData.EndMass);


         // Wall-clock end taken after the end mass, stored in tr.EndTime.
         ProcessData.TestEndTime = DateTime.Now;


         if (test.DoDrainingAfter)
         {
            // Post-test draining checks only for Error; a UI stop is not acted on in this loop.
            state = State.Create($"{test.Method}({test.Name}) : Open the drain valve").AddOperation(checkUiOp).
                         AddOperation(cb.SetValvesOp(scale.DrainValve, null)).
                         AddOperations(getTempsOps);

            state.EnterState();

            do
            { 
               events = StateMachine.WaitRunDevsRunOps(false);

               if (events.Contains(Event.Error))
               {
                  endingEvent = Event.Error;
                  goto Halt;
               }
            }
            while (events.Contains(Event.ValvesBusy));
         }


         // Results are computed next when a prompt was used, or otherwise when the begin form does
         // not return Stop. Short-circuit evaluation means WaitBeginFormClosed is called here only
         // when there was no prompt, because the prompt path already waited for it before pump
         // start.
         Bridge.OnActivity(this, Resources.Strings.Test_completed);

         //save the test results
         if (promptOp != null || UIFlowControl.Stop != WaitBeginFormClosed())
         {
            //data
            TestRslt tr = ProcessData.BatchRslts.GetTestRslt(testResultName, test.Part);

            // Set by the error-flag computation. When true, the ending event becomes
            // ErrorFlagsStop.
            bool stopDIEvents = false;

            // With no matching result record, all calculation is skipped, but progress, the CSV
            // line and the stop-flag check still run.
            if (tr != null)
            {
               // Counter states and the mean temperatures, pressures and density are filled before
               // the formulas below, which read tr.TempDivMean, tr.TempDownMean and
               // tr.DensityLine.
               Results.Utils.GetCounterStates(tr, Program.LocalSettings.Counters);
               UpdateTempPressDensAmb(tr);

               tr.MethodClass = MelsaviaComponents.FindComponent(test.Method).ClassName;
               tr.StartTime = ProcessData.TestStartTime;
               tr.EndTime = ProcessData.TestEndTime;

               tr.FlowSetTime = flowSetTime;

               // Test time as counted by the control board. Every volume-to-flow conversion below
               // divides by it.
               tr.TestTime = cb.TestTime; //reference test time!!

               tr.PulsesMaster = Convert.ToDouble(cb.RefPulses);

               tr.MassStartRaw = ProcessData.StartMass.Val;
               tr.MassEndRaw = ProcessData.EndMass.Val;
               // Interval between the two stable mass readings, on StateMachine's clock.
               tr.TimeBtwnMassMsrmnts = endMassMeasTime - startMassMeasTime;

               tr.ConstMasterRaw = ProcessData.outPath.FlowMeter.LtrPerPulse;
               // Flow meter volume. Example: 0.001 l/pulse × 100000 pulses = 100 l.
               tr.VolumeMaster = tr.ConstMasterRaw * tr.PulsesMaster;

               // Multiplying by 3.6 converts l/s to m³/h. Example: 100 l over 36 s gives 10 m³/h.
               double flowraw = (3.6 * tr.VolumeMaster) / tr.TestTime;

               // Both raw masses are corrected with the scale's calibration corrections before the
               // difference is taken.
               tr.MassStart = MeasurementCorrection.CorrectedValue(tr.MassStartRaw, scale.Corrections);
               tr.MassEnd = MeasurementCorrection.CorrectedValue(tr.MassEndRaw, scale.Corrections);
               // Evaporation loss is the mass interval times the scale's evaporation rate at the
               // mean diverter temperature, and it is added back into the mass difference below.
               tr.MassOfEvapWater = tr.TimeBtwnMassMsrmnts * ProcessData.outPath.Scale.EvaporationRate(tr.TempDivMean);

               double deltamass = (tr.MassEnd - tr.MassStart) + tr.MassOfEvapWater;

               // Temperature- and flow-corrected meter constant, evaluated at the raw flow and the
               // mean downstream temperature. It serves as the fallback constant when no master
               // pulses were counted.
               tr.ConstMasterCorr = ProcessData.outPath.FlowMeter.LtrPerPulseCorrected(flowraw, tr.TempDownMean);
               // Gravimetric reference volume in litres. Example: 100 kg, buoyancy 1.001 and line
               // density 998 give 1000·1.001·100/998 ≈ 100.30 l.
               tr.VolumeCTV = 1000 * tr.Batch.Buoyancy * deltamass / tr.DensityLine;

               // Diverter timing correction, applied only with a diverter and a nonzero test time.
               // Example: TestTime 60 and a correction of 0.06 scale VolumeCTV by 60.06/60 =
               // 1.001, so 100.30 l becomes about 100.40 l.
               if (ProcessData.outPath.Diverter != null && tr.TestTime > float.Epsilon)
               {
                  tr.TestTimeCorrection = ProcessData.outPath.Diverter.TestTimeCorrection(flowraw);

                  tr.VolumeCTV *= (tr.TestTime + tr.TestTimeCorrection);
                  tr.VolumeCTV /= tr.TestTime;
               }

               // Reference flow in m³/h from the corrected gravimetric volume, computed the same
               // way as flowraw.
               tr.Flow = (3.6 * tr.VolumeCTV) / tr.TestTime;
               // Flow meter error of VolumeMaster measured against the gravimetric volume.
               tr.ErrorMaster = Formulas.ErrorFromVolumes(tr.VolumeMaster, tr.VolumeCTV);
               // Pulse constant calibrated against the scale. Example: 100.40 l / 100000 pulses =
               // 0.001004 l/pulse. With zero pulses the corrected constant is used instead, to
               // avoid dividing by zero.
               tr.ConstMaster = (tr.PulsesMaster != 0) ? tr.VolumeCTV / tr.PulsesMaster : tr.ConstMasterCorr;

               // Flow statistics from the meter are rescaled by ConstMaster/ConstMasterRaw.
               // Example: 0.001004/0.001 = 1.004, so a raw average of 10 becomes 10.04.
               tr.FlowMean = Convert.ToSingle(tr.ConstMaster * ProcessData.RefFlowStat.Average / tr.ConstMasterRaw);
               tr.FlowStart = Convert.ToSingle(tr.ConstMaster * ProcessData.RefFlowStat.First / tr.ConstMasterRaw);
               tr.FlowEnd = Convert.ToSingle(tr.ConstMaster * ProcessData.RefFlowStat.Last / tr.ConstMasterRaw);
               tr.FlowMin = Convert.ToSingle(tr.ConstMaster * ProcessData.RefFlowStat.Min / tr.ConstMasterRaw);
               tr.FlowMax = Convert.ToSingle(tr.ConstMaster * ProcessData.RefFlowStat.Max / tr.ConstMasterRaw);

               //diverter
               tr.DiverterStart = ProcessData.outPath.Diverter.SwitchTimeStart.Val;
               // The 10/50/90 switch points are not measured by this method and are stored as 0.
               // The log line prints the switch times converted to milliseconds.
               tr.DivStart10 = 0;
               tr.DivStart50 = 0;
               tr.DivStart90 = 0;
               tr.DiverterEnd = ProcessData.outPath.Diverter.SwitchTimeEnd.Val;
               tr.DivEnd90 = 0;
               tr.DivEnd50 = 0;
               tr.DivEnd10 = 0;
               log.DebugFormat("Diverter switch time [s]: Start: {0}ms ({1} {2} {3}) End: {4}ms ({5} {6} {7})", (tr.DiverterStart * 1000).ToString("F0"), tr.DivStart10, tr.DivStart50, tr.DivStart90, (tr.DiverterEnd * 1000).ToString("F0"), tr.DivEnd90, tr.DivEnd50, tr.DivEnd10);

               //errors
               long infoFlags = 0;
               // Without an error-flag component, ErrorFlags is 0 and infoFlags and stopDIEvents
               // keep their initial values. Every pass verdict below also requires ErrorFlags ==
               // 0.
               tr.ErrorFlags = ProcessData.ErrorFlagsComp != null ? ProcessData.ErrorFlagsComp.GetErrorFlags(tr, true, false, tr.DiverterStart, tr.DiverterEnd, out infoFlags, out stopDIEvents) : 0;
               tr.InfoFlags = infoFlags;


               // compund
               if (compoundTestParams != null)
               {
                  // set meter test results
                  for (int j = 0; j < ProcessData.BatchRslts.WMPositionsCount; j++)
                  {
                     // Position j maps to the 1-based part number in the batch's compound layout.
                     // Positions the test is not compatible with get no result.
                     if (test.IsPartCompatible(Utils.PartNr(j + 1, ProcessData.BatchRslts.Batch.Compound)))
                     {
                        // A compound meter has three results per position: ind and mech come from
                        // their own readers, and sum combines them.
                        MeterTestRslt meterRslt0 = ProcessData.BatchRslts.GetMeterTestRslt(testResultName, j, CompoundMeterId.ind);
                        MeterTestRslt meterRslt1 = ProcessData.BatchRslts.GetMeterTestRslt(testResultName, j, CompoundMeterId.mech);

                        for (int i = 0; i <= 1; i++)
                        {
                           // Each position owns two consecutive readers: position 0 uses readers 0
                           // and 1, and position 1 uses readers 2 and 3.
                           IRegReader reg = ProcessData.sensPath.RegisterReaders[2 * j + i];

                           MeterTestRslt meterRslt = (i == 0?meterRslt0:meterRslt1);

                           if (meterRslt != null && reg != null)
                           {
                              meterRslt.RegReaderType = (int)reg.RegisterReaderType;
                              meterRslt.PulsesPerLiter = reg.PulsesPerLtr;

                              // With SupressTrills, the ind sub-meter's pulses are taken as 0, so
                              // its volume and its share of the sum are 0.
                              meterRslt.PulsesMeter = (i == 0 && compoundTestParams.SupressTrills)?0:Convert.ToDouble(reg.WMPulses);
                              meterRslt.PulsesMaster = Convert.ToDouble(reg.WMRefPulses);
                              meterRslt.TestTime = cb.TestTime;

                              meterRslt.VolumeStart = 0;
                              meterRslt.VolumeEnd = 0;
                              meterRslt.VolumeRef = tr.VolumeCTV;

                              // The meter's pulses are rescaled to the whole-test master count.
                              // Example: 990 meter pulses while its own master saw 9900 of tr's
                              // 10000 pulses gives 990·10000/9900 = 1000.
                              if (meterRslt.PulsesMaster != 0)
                              {
                                 meterRslt.PulsesMeter *= tr.PulsesMaster / meterRslt.PulsesMaster;
                                 meterRslt.PulsesMaster = tr.PulsesMaster;
                              }

                              // The sub-meter volume uses the reader's litres per pulse. Its error
                              // is measured against the full gravimetric volume.
                              meterRslt.VolumeMeter = meterRslt.PulsesMeter * reg.LtrsPerPulse;

                              meterRslt.Error = Formulas.ErrorFromVolumes(meterRslt.VolumeMeter, tr.VolumeCTV);
                           }
                        }

                        //wmt result from sub results
                        MeterTestRslt meterRsltOut = ProcessData.BatchRslts.GetMeterTestRslt(testResultName, j, CompoundMeterId.sum);
                        // The sum result is filled only when all three records exist. Its volume
                        // is ind plus mech, and its error is measured against VolumeCTV.
                        if (meterRsltOut != null && meterRslt0 != null && meterRslt1 != null)
                        {
                           meterRsltOut.VolumeRef = tr.VolumeCTV;
                           meterRsltOut.VolumeMeter = meterRslt0.VolumeMeter + meterRslt1.VolumeMeter;
                           meterRsltOut.PulsesMaster = tr.PulsesMaster;
                           meterRsltOut.TestTime = tr.TestTime;
                           meterRsltOut.Error = Formulas.ErrorFromVolumes(meterRsltOut.VolumeMeter, meterRsltOut.VolumeRef);

                           // The pass window is narrowed by the uncertainty on both sides.
                           // Example: limits −2 % and +2 % with an uncertainty of 0.3 accept
                           // errors from −1.7 to 1.7, and only when ErrorFlags is 0.
                           meterRsltOut.Passed = (meterRsltOut.Error >= test.GetErrLimLo(tr.VolumeCTV, tr.TestTime) + test.Uncertainty &&
                                                  meterRsltOut.Error <= test.GetErrLimHi(tr.VolumeCTV, tr.TestTime) - test.Uncertainty &&
                                                  (tr.ErrorFlags == 0));

                           // Both sub-meters inherit the sum's verdict, so a compound meter passes
                           // or fails as one unit.
                           meterRslt0.Passed = meterRslt1.Passed = meterRsltOut.Passed;

                           meterRslt0.TestDone = meterRslt1.TestDone = meterRsltOut.TestDone = true;
                           tr.TestDone                                                       = true;
                        }
                     }
                  }
               }

               // heat meters
               else if (heatMetersTestParams != null)
               {
                  // Energy integrated from flow meter pulses is rescaled to the gravimetric
                  // volume. Example: 0.5 summed over 99 l with VolumeCTV 100 gives 0.5·100/99 ≈
                  // 0.505.
                  tr.RefEnergy = ProcessData.Energy.Sum * tr.VolumeCTV / ProcessData.VolumeForEnergy.Sum;

                  // The Custom fields hold the warm reference temperature statistics in 1–5 and
                  // the cold ones in 6–10, each as average, first, last, min and max.
                  tr.Custom1 = (float)ProcessData.TempRefHiStat.Average;
                  tr.Custom2 = (float)ProcessData.TempRefHiStat.First;
                  tr.Custom3 = (float)ProcessData.TempRefHiStat.Last;
                  tr.Custom4 = (float)ProcessData.TempRefHiStat.Min;
                  tr.Custom5 = (float)ProcessData.TempRefHiStat.Max;

                  tr.Custom6  = (float)ProcessData.TempRefLoStat.Average;
                  tr.Custom7  = (float)ProcessData.TempRefLoStat.First;
                  tr.Custom8  = (float)ProcessData.TempRefLoStat.Last;
                  tr.Custom9  = (float)ProcessData.TempRefLoStat.Min;
                  tr.Custom10 = (float)ProcessData.TempRefLoStat.Max;

                  // set meter test results
                  for (int j = 0; j < ProcessData.BatchRslts.WMPositionsCount; j++)
                  {
                     if (test.IsPartCompatible(Utils.PartNr(j + 1, ProcessData.BatchRslts.Batch.Compound)))
                     {
                        MeterTestRslt meterRslt4 = ProcessData.BatchRslts.GetMeterTestRslt(testResultName, j, CompoundMeterId.heatVol);
                        MeterTestRslt meterRslt5 = ProcessData.BatchRslts.GetMeterTestRslt(testResultName, j, CompoundMeterId.heatEnerg);

                        // Each heat meter position uses readers 2j (volume) and 2j+1 (energy). The
                        // index is bounds-checked, so a short reader array leaves that part
                        // unevaluated.
                        IRegReader reg4 = (ProcessData.sensPath.RegisterReaders.Length > 2 * j    ) ? ProcessData.sensPath.RegisterReaders[2 * j    ] : null;
                        IRegReader reg5 = (ProcessData.sensPath.RegisterReaders.Length > 2 * j + 1) ? ProcessData.sensPath.RegisterReaders[2 * j + 1] : null;

                        if (meterRslt4 != null && reg4 != null)
                        {
                           meterRslt4.PulsesPerLiter = reg4.PulsesPerLtr;
                           meterRslt4.PulsesMeter = Convert.ToDouble(reg4.WMPulses);
                           meterRslt4.PulsesMaster = Convert.ToDouble(reg4.WMRefPulses);

                           meterRslt4.VolumeStart = 0;
                           meterRslt4.VolumeEnd = 0;
                           meterRslt4.VolumeMeter = meterRslt4.PulsesMeter * reg4.LtrsPerPulse;
                           // The volume reference comes from this position's own master pulses
                           // times the calibrated ConstMaster. The test time is the board's
                           // per-position count.
                           meterRslt4.VolumeRef = meterRslt4.PulsesMaster * tr.ConstMaster;
                           meterRslt4.TestTime = cb.TestTimeWM(j + 1);

                           meterRslt4.Error = Formulas.ErrorFromVolumes(meterRslt4.VolumeMeter, meterRslt4.VolumeRef);

                           // When EvaluateVolume is off the volume verdict is true whatever the
                           // error. Otherwise it uses the same narrowed window as plain meters.
                           meterRslt4.Passed = (!heatMetersTestParams.EvaluateVolume ||
                                                (meterRslt4.Error >= test.GetErrLimLo(tr.VolumeCTV, tr.TestTime) + test.Uncertainty &&
                                                 meterRslt4.Error <= test.GetErrLimHi(tr.VolumeCTV, tr.TestTime) - test.Uncertainty &&
                                                 (tr.ErrorFlags == 0)));

                           meterRslt4.TestDone = true;
                           tr.TestDone         = true;
                        }

                        if (meterRslt5 != null && reg5 != null)
                        {
                           meterRslt5.PulsesPerLiter = reg5.PulsesPerLtr;
                           meterRslt5.PulsesMeter = Convert.ToDouble(reg5.WMPulses);
                           meterRslt5.PulsesMaster = Convert.ToDouble(reg5.WMRefPulses);

                           meterRslt5.VolumeStart = 0;
                           meterRslt5.VolumeEnd = 0;
                              
                           // The energy reference is RefEnergy scaled by this position's share of
                           // the master pulses. Example: 9900 of 10000 pulses gives 0.99 ×
                           // RefEnergy.
                           meterRslt5.VolumeRef = tr.RefEnergy * (meterRslt5.PulsesMaster / tr.PulsesMaster);
                           // The meter's energy is its pulse count times the per-pulse value
                           // passed through Units.ConvertFrom with KWh.
                           meterRslt5.VolumeMeter = meterRslt5.PulsesMeter * Units.ConvertFrom(Unit.KWh, reg5.LtrsPerPulse);

                           meterRslt5.TestTime = cb.TestTimeWM(j + 1);
                           meterRslt5.Error = Formulas.ErrorFromVolumes(meterRslt5.VolumeMeter, meterRslt5.VolumeRef);
                           // Energy results use the heat meter parameters' own error limits, with
                           // no uncertainty margin.
                           meterRslt5.Passed = (meterRslt5.Error >= heatMetersTestParams.ErrorLimitLo && meterRslt5.Error <= heatMetersTestParams.ErrorLimitHi && (tr.ErrorFlags == 0));

                           meterRslt5.TestDone = true;
                           tr.TestDone         = true;
                        }
                     }
                  }
               }

               // any meter
               else
               {
                  // set meter test results
                  for (int j = 0; j < ProcessData.BatchRslts.WMPositionsCount; j++)
                  {
                     if (test.IsPartCompatible(Utils.PartNr(j + 1, ProcessData.BatchRslts.Batch.Compound)))
                     {
                        MeterTestRslt meterRslt = ProcessData.BatchRslts.GetMeterTestRslt(testResultName, j, CompoundMeterId.no);
                        // Plain meters use one reader per position, indexed j rather than 2j.
                        IRegReader    reg       = ProcessData.sensPath.RegisterReaders[j];

                        // The type tests pick the data source: datastream first, then camera,
                        // otherwise pulse counting. The head cast matters only inside the
                        // datastream branch.
                        IRegReaderDatastream iperlreg = reg as IRegReaderDatastream;
                        IperlHead            head     = reg as IperlHead;
                        IRegReaderLiveCamera cam      = reg as IRegReaderLiveCamera;

                        if (meterRslt != null && reg != null)
                        {
                           meterRslt.RegReaderType = (int)reg.RegisterReaderType;
                           meterRslt.PulsesPerLiter = reg.PulsesPerLtr;
                           meterRslt.PulsesMeter = Convert.ToDouble(reg.WMPulses);                                                

                           //compatibility with older datastreams
                           if (iperlreg != null)
                           {
                              meterRslt.TimestampStart = iperlreg.TimestampSecStart;
                              // Without samples, the end timestamp falls back to start +
                              // tr.TestTime, so the meter's test time equals the board's.
                              meterRslt.TimestampEnd = (!iperlreg.NoSamples)?iperlreg.TimestampSecEnd:(iperlreg.TimestampSecStart + tr.TestTime);
                              meterRslt.TestTime = meterRslt.TimestampEnd - meterRslt.TimestampStart;

                              meterRslt.VolumeStart = iperlreg.VolumeLtrStart;
                              meterRslt.VolumeEnd = iperlreg.VolumeLtrEnd;
                              // The absolute difference makes the meter volume positive whichever
                              // of the two register readings is larger.
                              meterRslt.VolumeMeter = Math.Abs(iperlreg.VolumeLtrEnd - iperlreg.VolumeLtrStart);

                              // The reference volume and master pulses are prorated to the meter's
                              // own time window. Example: 50 s of a 60 s test with VolumeCTV 120
                              // gives VolumeRef 100.
                              meterRslt.VolumeRef = tr.VolumeCTV * meterRslt.TestTime / tr.TestTime;
                              meterRslt.PulsesMaster = tr.PulsesMaster * meterRslt.TestTime / tr.TestTime;

                             

                              if (head != null)
                              {
                                 if (head.ResultCode != 0)
                                 {
                                    // The head's nonzero result code is ORed into the meter's code
                                    // only when none of the bits selected by the mask 0x03000000
                                    // is already set there.
                                    if ((meterRslt.WaterMeter.ResultCode & 0x03000000) == 0)
                                    {
                                       meterRslt.WaterMeter.ResultCode |= head.ResultCode;
                                    }
                                 }
                                 
                                 // The head keeps its previous result alongside the new one.
                                 head.LastTestResult2 = head.LastTestResult;
                                 head.LastTestResult  = meterRslt;
                              }

                              log.DebugFormat("Datastream: Tst={0} Tend={1} Tmtr={2} Ttime={3} Vst={4} Vend={5} Vmtr={6} Vref={7}", 
                                              meterRslt.TimestampStart, meterRslt.TimestampEnd, meterRslt.TestTime, tr.TestTime, 
                                              meterRslt.VolumeStart, meterRslt.VolumeEnd, meterRslt.VolumeMeter, meterRslt.VolumeRef);
                           }

                           //camera
                           else if (cam != null)
                           {
                              meterRslt.TimestampStart = cam.TimestampStart;
                              meterRslt.TimestampEnd = cam.TimestampEnd;
                              meterRslt.VolumeStart = cam.VolumeStart;
                              meterRslt.VolumeEnd = cam.VolumeEnd;
                              meterRslt.VolumeMeter = cam.VolumeEnd - cam.VolumeStart;

                              // When the camera saw no volume change, its timestamps are not used
                              // and the whole-test time, volume and pulses stand in.
                              if (meterRslt.VolumeMeter != 0)
                              {
                                 meterRslt.TestTime = cam.TimestampEnd - cam.TimestampStart;
                                 meterRslt.VolumeRef = tr.VolumeCTV * meterRslt.TestTime / tr.TestTime;
                                 meterRslt.PulsesMaster = tr.PulsesMaster * meterRslt.TestTime / tr.TestTime;
                              }
                              else
                              {
                                 meterRslt.TestTime = tr.TestTime;
                                 meterRslt.VolumeRef = tr.VolumeCTV;
                                 meterRslt.PulsesMaster = tr.PulsesMaster;
                              }

                              log.DebugFormat("Camera: Tst={0} Tend={1} Tmtr={2} Ttime={3} Vst={4} Vend={5} Vmtr={6} Vref={7}",
                                              meterRslt.TimestampStart, meterRslt.TimestampEnd, meterRslt.TestTime, tr.TestTime,
                                              meterRslt.VolumeStart, meterRslt.VolumeEnd, meterRslt.VolumeMeter, meterRslt.VolumeRef);

                           }

                           //pulse counter + other regreaders
                           else
                           {
                              meterRslt.PulsesMaster = Convert.ToDouble(reg.WMRefPulses);

                              meterRslt.VolumeStart = 0;
                              meterRslt.VolumeEnd = 0;
                              meterRslt.VolumeMeter = meterRslt.PulsesMeter * reg.LtrsPerPulse;

                              // With at least one meter pulse, the per-position board test time is
                              // used (looked up by the reader's Position) and the reference comes
                              // from its master pulses × ConstMaster. Otherwise the whole-test
                              // values are used.
                              if (reg.WMPulses >= 1)
                              {
                                 meterRslt.TestTime = cb.TestTimeWM(reg.Position);
                                 meterRslt.VolumeRef = meterRslt.PulsesMaster * tr.ConstMaster;
                              }
                              else
                              {
                                 meterRslt.TestTime = tr.TestTime;
                                 meterRslt.VolumeRef = tr.VolumeCTV;
                              }

                              log.DebugFormat("Pulses: Pref4meter={0} Vmeter={1} Vref4meter={2} Ttime4meter={3} Ttime={4}", meterRslt.PulsesMaster, meterRslt.VolumeMeter, meterRslt.VolumeRef, meterRslt.TestTime, tr.TestTime);
                           }

                           // The error and the pass verdict are computed the same way for all
                           // three sources, using the window narrowed by the uncertainty and
                           // requiring ErrorFlags == 0.
                           meterRslt.Error = Formulas.ErrorFromVolumes(meterRslt.VolumeMeter, meterRslt.VolumeRef);

                           meterRslt.Passed = (meterRslt.Error >= test.GetErrLimLo(tr.VolumeCTV, tr.TestTime) + test.Uncertainty && 
                                               meterRslt.Error <= test.GetErrLimHi(tr.VolumeCTV, tr.TestTime) - test.Uncertainty && 
                                               (tr.ErrorFlags == 0));  

                           meterRslt.TestDone = true;
                           tr.TestDone = true;
                        }
                     }
                  }
               }

               // The components record lists the bench, pump, flow meter, scale, valve and
               // diverter names. Without BenchInfo it falls back to id 1 and "testbench", and
               // other missing devices give empty names.
               tr.Components = Components.UpdateList(ProcessData.BatchRslts.ComponentsList,
                                                        new Components(
                                                              ProcessData.BenchInfo     != null?ProcessData.BenchInfo.TestBenchId    :1,
                                                              ProcessData.BenchInfo     != null?ProcessData.BenchInfo.TestBenchName  :"testbench",
                                                              ProcessData.inPath.Pump   != null?ProcessData.inPath.Pump.Name          :string.Empty,
                                                              ProcessData.outPath.FlowMeter != null?ProcessData.outPath.FlowMeter.Name:string.Empty,
                                                              cb.Devices.Scale.Name,
                                                              ProcessData.outPath.RegValve != null?ProcessData.outPath.RegValve.Name:string.Empty,
                                                              ProcessData.outPath.Diverter != null?ProcessData.outPath.Diverter.Name:string.Empty
                                              ));

               //wmt errors
               if (ProcessData.ErrorFlagsComp != null && ProcessData.BatchRslts.Batch != null && ProcessData.BatchRslts.Batch.WaterMeters != null)
               {
                  for (int j = 0; j < ProcessData.BatchRslts.WMPositionsCount; j++)
                  {
                     // Null or disabled meters are skipped. Every other meter gets flags computed
                     // over all of its test results, not only this test's.
                     if (ProcessData.BatchRslts.Batch.WaterMeters[j] != null && !ProcessData.BatchRslts.Batch.WaterMeters[j].Disabled)
                     {  
                        long info;
                        ProcessData.BatchRslts.Batch.WaterMeters[j].ErrorFlags = ProcessData.ErrorFlagsComp.GetWMtrErrorFlags(ProcessData.BatchRslts.Batch.WaterMeters[j].MeterTestRslts, out info);
                        ProcessData.BatchRslts.Batch.WaterMeters[j].InfoFlags = info;
                     }
                  }
               }


               // Published only when a result record was found.
               Bridge.OnTestCompleted(this, new TestCompletedEventArgs(testResultName, tr));
            }

            Bridge.OnTestProgress(this, new TestProgressEventArgs(test, repetitionNr, Progress.TestCompleted));

            //log result to csv file
            allResults.Info(TestResult2CsvLine(testResultName, test.Part));


            
            // The error-flag computation can request a stop, which overrides Done as the ending
            // event.
            if (stopDIEvents)
            {
               endingEvent = Event.ErrorFlagsStop;
            }
         }
         else
         {
            // A Stop from the begin form discards the results and ends the run as UiCmdStop.
            endingEvent = Event.UiCmdStop;
         }

         //finish the test properly
         Halt:

         ProcessData.StopRecordingStatistics();

         // The board is stopped after the last repetition or on any error or stop ending. A Done
         // on an earlier repetition is the one ending that leaves it running for the next
         // repetition.
         if (isLastRepetition || endingEvent == Event.UiCmdStop || endingEvent == Event.OpArgumentError || endingEvent == Event.RecoverableError ||
             endingEvent == Event.ErrorFlagsStop || endingEvent == Event.Error || endingEvent == Event.ConfigurationError
            )
         {
            cb.StopAll(false);
         }

         // The caller receives exactly one event.
         return new List <Event> { endingEvent };
      }

      /// <summary>
      /// Fabricates a result without the rig. It notifies datastream readers, runs a UI-check state
      /// for two polls, then picks the compound, heat meter or plain generator from the parameters.
      /// The ending is UiCmdStop if the final poll shows a stop, otherwise Done.
      /// </summary>
      private IList <Event> Simulate1(Test test, int repetitionNr, bool isLastRepetition, CombinedTestParams compoundTestParams, TestParams heatMetersTestParams)
      {
         Bridge.OnTestProgress(this, new TestProgressEventArgs(test, repetitionNr, Progress.PumpStarting));

         //wake-up logger
         foreach (IRegReader r in ProcessData.sensPath.RegisterReaders)
         {
            if (r is IRegReaderDatastream)
            {
               (r as IRegReaderDatastream).TestIsGoingToStartSoon(test, repetitionNr);
            }
         }

         //reading watermeters
         State state = State.Create($"{test.Method}({test.Name}) : Reading watermeters").AddOperation(checkUiOp);

         state.EnterState();
         StateMachine.WaitRunDevsRunOps(false);
         StateMachine.WaitRunDevsRunOps(false);


         if (compoundTestParams != null)
         {
            // A test name containing "nok" passes repetition 1 and different parameters to the
            // compound generator.
            if (test.Name.ToLower().Contains("nok"))
            {
               MakeSimulatedCompound(test, 1, test.Part, 4.7f, 0.9f);
            }
            else
            {
               MakeSimulatedCompound(test, repetitionNr, test.Part, 0.7f, 1);
            }
         }
         else if (heatMetersTestParams != null)
         {
            MakeSimulatedHeatMeters(test, repetitionNr, test.Part, 1.5f, 1000000, heatMetersTestParams.ErrorLimitLo, heatMetersTestParams.ErrorLimitHi, heatMetersTestParams.EvaluateVolume);
         }
         else
         {
            float offset = -1;
            // The name is tested for "q3", then "q2", then "q1", so a name containing several of
            // them takes the first match. Example: a "q2" test on repetition 3 gets an offset of
            // 0.5 + 0.3 = 0.8.
            if (test.Name.ToLower().Contains("q3"))      
            {
               offset = -0.5f;     
            }
            else if (test.Name.ToLower().Contains("q2")) 
            {
               offset =  0.5f;    
            }
            else if (test.Name.ToLower().Contains("q1")) 
            {
               offset = -5.1f;     
            }

            MakeSimulated(test, repetitionNr, test.Part, offset + repetitionNr * 0.1f);
         }


         Bridge.OnTestProgress(this, new TestProgressEventArgs(test, repetitionNr, Progress.Done));
         // The result is looked up by GetTestName(test.Name, 1, 1) and part 0, whatever the
         // repetition and part actually were.
         Bridge.OnTestCompleted(this, new TestCompletedEventArgs(test.Name, ProcessData.BatchRslts.GetTestRslt(Results.Utils.GetTestName(test.Name, 1, 1), 0)));
         allResults.Info(TestResult2CsvLine(test.Name, 0));

         Bridge.OnActivity(this, String.Format("{0} Simulation", test.Name));

         //done
         state = State.Create($"{test.Method}({test.Name}) : Simulation").AddOperation(checkUiOp);

         state.EnterState();
         var events = StateMachine.WaitRunDevsRunOps(false);

         return new List <Event> { (TestAndLogUiCmdStop(test, events)?Event.UiCmdStop:Event.Done) };
      }

      /// <summary>
      /// Timed simulation without the rig. It counts down TestTime through a TimerOp, feeds a
      /// synthetic flow and fixed pressures into the statistics every cycle, and generates a plain
      /// result unless the UI stopped the run.
      /// </summary>
      private IList <Event> Simulate2(Test test, int repetitionNr, bool isLastRepetition, CombinedTestParams compoundTestParams, TestParams heatMetersTestParams)
      {
         IList <Event> events;
         Event endingEvent = Event.Done;

         Bridge.OnTestProgress(this, new TestProgressEventArgs(test, repetitionNr, Progress.PumpStarting));
         // Statistics start with no flow meter attached.
         ProcessData.StartNewStatistics(null, ProcessData.BatchRslts.Batch.BatchNr, test, repetitionNr, 0);


         //waiting for end
         IntBox timeToEnd = new IntBox((int)test.TestTime);

         // The timer writes the remaining time into timeToEnd, which drives both the countdown
         // text and the synthetic flow.
         State state = State.Create($"{test.Method}({test.Name}) : Simulation").AddOperation(checkUiOp).AddOperation(new TimerOp((int)test.TestTime, timeToEnd));

         state.EnterState();

         do
         {
            events = StateMachine.WaitRunDevsRunOps(false);

            if (TestAndLogUiCmdStop(test, events))
            {
               endingEvent = Event.UiCmdStop;
               break;
            }

            Bridge.OnTestProgress(this, new TestProgressEventArgs(test, repetitionNr, Progress.TestInProgress));

            int ttg = timeToEnd.Val;

            if (ttg > 60)
            {
               Bridge.OnActivity(this, string.Format("{0} ... {1} {2} {3} {4}", Resources.Strings.Test_in_progress, ttg / 60, "min", ttg % 60, Resources.Strings.sec));
            }
            else
            {
               Bridge.OnActivity(this, string.Format("{0} ... {1} s", Resources.Strings.Test_in_progress, ttg));
            }

            // The synthetic flow is the midpoint of the test range modulated by ±20 % over one
            // sine period. Example: Qfrom 1 and Qto 3 give a midpoint of 2 that swings between 1.6
            // and 2.4.
            ProcessData.RefFlow.Val = (1 + 0.2 * Math.Sin(2 * Math.PI * (float)timeToEnd.Val / test.TestTime)) * (test.QfromM3ph() + test.QtoM3ph()) / 2;
            ProcessData.PressUp.Val = 2.7f;
            ProcessData.PressDown.Val = 2.2f;
            ProcessData.UpdateAllStatistics();
         }
         while (!events.Contains(Event.TimerExpired));

         ProcessData.StopRecordingStatistics();

         // make result
         if (endingEvent != Event.UiCmdStop)
         {
            // Reached only without a UI stop. Same name-based offset rule as the immediate
            // simulation.
            float offset = -1;
            if (test.Name.ToLower().Contains("q3"))
            {
               offset = -0.5f;
            }
            else if (test.Name.ToLower().Contains("q2"))
            {
               offset = 0.5f;
            }
            else if (test.Name.ToLower().Contains("q1"))
            {
               offset = -5.1f;
            }

            MakeSimulated(test, repetitionNr, test.Part, offset + repetitionNr * 0.1f);       
            Bridge.OnTestProgress(this, new TestProgressEventArgs(test, repetitionNr, Progress.Done));
            Bridge.OnTestCompleted(this, new TestCompletedEventArgs(test.Name, ProcessData.BatchRslts.GetTestRslt(Results.Utils.GetTestName(test.Name, 1, 1), 0)));
            allResults.Info(TestResult2CsvLine(test.Name, 0));
         }

         return new List <Event> { endingEvent };
      }
   }
}
