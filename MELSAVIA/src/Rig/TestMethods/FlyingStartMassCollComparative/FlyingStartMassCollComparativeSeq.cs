/*
 * Runs one repetition of a comparative flow test on a bench driven by a UniCB control board. The
 * bench flow meter's pulses bound the run by a flying start and stop, the scale weighs the
 * collected water, and each meter under test is compared with that weighed volume. CheckDeviceCaps
 * is a static check for the needed devices. Execute builds a chain of states with State.Create,
 * adds operations to each and enters it, then loops on StateMachine.WaitRunDevsRunOps until the
 * awaited event appears. Shared values live in static ProcessData fields and in the checkUiOp and
 * processDataLoggingOp fields from SequenceBase, and every early exit except configuration errors
 * passes through the finish label.
 */
using System;
using System.Collections.Generic;

using log4net;

using Common;

using Config;

using Results.Entities;

using MELSAVIA.Boxes;
using MELSAVIA.Rig.Sequences;
using MELSAVIA.Rig.Operations;
using MELSAVIA.Rig.ControlBoard.Uni;
using MELSAVIA.UiBridge;

namespace MELSAVIA.Rig.TestMethods.FlyingStartMassCollComparative
{
    /// <summary>
    /// Sequence for the comparative flying-start mass-collection method. Apart from the static
    /// logger it declares no fields of its own, so each Execute call rebuilds its operations and
    /// reads everything else from ProcessData and StateMachine.
    /// </summary>
    public class FlyingStartMassCollComparativeSeq : SequenceBase
    {
        /// <summary>
        /// Mass values are logged with WarnFormat, so they appear in logs filtered at warning
        /// level.
        /// </summary>
        private static readonly ILog log = LogManager.GetLogger(typeof(FlyingStartMassCollComparativeSeq));

        /// <summary>
        /// Checks that the bench can run this method: a UniCB control board, a scale, a diverter, a
        /// flow meter and a regulation valve. The first missing item is reported through message.
        /// </summary>
        public static bool CheckDeviceCaps(Config.Entities.Test test, OutputPath devices, out string message)
        {
            // The board type comes from StateMachine.ControlBoardMain rather than from devices.
            // Execute casts the same property to UniCB, because the flow setting and the flying
            // test are UniCB operations.
            if (!(StateMachine.ControlBoardMain is UniCB))
            {
                message = string.Format("{0}: {1}", test.Name, Resources.Strings.Test_bench_does_not_suport_selected_test_method);
                return false;
            }

            // The scale is checked by interface, so a scale object of any other type counts as
            // missing. Execute repeats this cast and reports the same message.
            if (!(devices.Scale is GenericDevices.IScale))
            {
                message = string.Format("{0}: {1}", test.Name, Resources.Strings.Missing_a_scale);
                return false;
            }

            // The test volume may use at most 95 % of the scale capacity, to leave headroom.
            if (test.Volume > devices.Scale.Capacity * Constants.TankFullFactor)
            {
                message = string.Format("{0}: {1}", test.Name, Resources.Strings.Test_volume_exceeds_the_scale_capacity);
                return false;
            }

            // The checks run in a fixed order and return at the first failure, so message names
            // only one missing device even when several are absent.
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

            // message is an out parameter, so every path assigns it. On success it carries no text
            // and only the return value matters.
            message = string.Empty;
            return true;
        }

        /// <summary>
        /// Runs one repetition. Any failure jumps to finish, which stops statistics and, on errors,
        /// stops the board. Returns a single event describing the outcome.
        /// </summary>
        public IList<Event> Execute(Config.Entities.Test test, int repetitionNr, bool isLastRepetition, Single.TestParams singleTestParams, Compound.TestParams compoundTestParams, HeatMeters.TestParams heatMetersTestParams, DebugMode debugLevel)
        {
            // The scale is cast once and kept in a local. The same object serves the drain valve,
            // all three stable-mass reads, the tank capacity check and the evaporation correction.
            var scale = ProcessData.outPath.Scale as GenericDevices.IScale;
            if (scale == null)
            {
                Bridge.OnError(this, Resources.Strings.Missing_a_scale);
                // Returning here rather than jumping to finish skips StopRecordingStatistics and
                // StopAll, because this call has started nothing yet.
                return new List<Event> { Event.ConfigurationError };
            }
            // cb is null when the main board is not a UniCB, which is the case CheckDeviceCaps
            // reports as unsupported.
            var cb = StateMachine.ControlBoardMain as UniCB;

            // -1 from GetRange means no range of the flow meter covers the test temperature
            // limits.
            if (ProcessData.outPath.FlowMeter is GenericDevices.IFlowMeterSingle && (ProcessData.outPath.FlowMeter as GenericDevices.IFlowMeterSingle).GetRange(test.TempLimLo, test.TempLimHi) == -1)
            {
                Bridge.OnError(this, Resources.Strings.Flow_meter_temperature_range_does_not_fit_this_test_conditions);
                return new List<Event> { Event.ConfigurationError };
            }

            // Parameters are taken from the first non-null set, in the order single, compound,
            // heat meters. One of the three must be non-null.
            var valveName = singleTestParams != null ? singleTestParams.ValveName : compoundTestParams != null ? compoundTestParams.ValveName : heatMetersTestParams.ValveName;
            // All resolved valves are later switched together in one SetValvesOp: opened for the
            // reference-mass reading and closed before the start mass.
            var valves = new List<GenericDevices.IValve>();            
            // Valve names may be separated by ',' or ';'. Names that do not resolve to a valve are
            // skipped silently.
            foreach (var s in valveName.Split(new[] { ',', ';' }))
            {
                // Trim removes spaces around each piece, so "A, B" and "A;B" give the same two
                // lookups.
                var valve = MelsaviaComponents.FindComponent(s.Trim()) as GenericDevices.IValve;
                if (valve != null)
                    valves.Add(valve);
            }
            // Only an empty list is fatal. A partly resolved list runs with the valves that were
            // found.
            if (valves.Count == 0)
            {
                Bridge.OnError(this, Resources.Strings.Missing_a_valve_for_comparative_method);
                return new List<Event> { Event.ConfigurationError };
            }


            // stabTime is the settling time passed to the reference-mass and start-mass reads. The
            // end-mass read uses test.TimeStop2Mass instead.
            var stabTime = singleTestParams != null ? singleTestParams.StabTime : compoundTestParams != null ? compoundTestParams.StabTime : heatMetersTestParams.StabTime;
            // massIncr is the nominal reference mass, in the same unit as the scale readings. It
            // is used both in the 3 % scale check and in the end-mass correction.
            var massIncr = singleTestParams != null ? singleTestParams.RefMass : compoundTestParams != null ? compoundTestParams.RefMass : heatMetersTestParams.RefMass;
            // weight is passed by ref to the reference-mass read. Its Val is then used for the
            // scale check and for the end-mass correction.
            var weight = new DoubleBox(); // reference mass value read from the scale

            IList<Event> retVal;
            // ev starts as Done and is only overwritten on an abort or on an error-flag stop, so a
            // run that completes normally returns Done.
            var ev = Event.Done;
            // Both timestamps are in StateMachine.Time units. Their difference becomes
            // TimeBtwnMassMsrmnts, which scales the evaporation correction.
            var massMeas1Time = 0;
            var massMeas2Time = 0;
            // The same instance is added to every state below, together with readOps.
            checkUiOp = new CheckUIOp(true); //to be checked in each operation

            //log process data
            processDataLoggingOp = new ProcessDataLoggingOp(processDataLogger, this, heatMetersTestParams != null);

            // Pulse filters, PID coefficients and the short-pulse setting are sent to the board
            // before any state runs, so the flying test later counts pulses with these settings.
            if (cb != null)
            {
                // Slot positions 1..8 map to array indexes 0..7. Readers outside that range, or
                // without pulse input, leave a filter of 0.
                var filters = new int[8];

                // Without a sensor path or readers, all eight filters stay 0, but the PID and
                // short-pulse settings are still sent.
                if (ProcessData.sensPath != null && ProcessData.sensPath.RegisterReaders != null)
                {
                    foreach (MELSAVIA.Rig.GenericDevices.IRegReader item in ProcessData.sensPath.RegisterReaders)
                    {
                        var impulsRR = item as MELSAVIA.Rig.GenericDevices.IRegReaderPulses;

                        // Example: a pulse reader at Position 3 writes its Filter into filters[2].
                        // A reader at Position 0 or 9 is ignored.
                        if (impulsRR != null && impulsRR.Position >= 1 && impulsRR.Position <= 8)
                        {
                            filters[impulsRR.Position - 1] = impulsRR.Filter;
                        }
                    }
                }
                cb.SetFiltersPidShortPulses(filters, ProcessData.outPath.PidCoef, test.ShortPulses);
            }

            // readOps collects one read operation per fitted sensor. The same list is added to
            // every later state, so the ProcessData values these operations fill are refreshed in
            // each phase of the run.
            var readOps = new List<IOperation>() { };

            if (ProcessData.benchPath.TempMtrUp != null)
            {
                // Each read operation receives a ProcessData field by ref. The temperature waits,
                // the energy sum and the result means later read those same fields.
                readOps.Add(ProcessData.benchPath.TempMtrUp.ReadTempOp(ref ProcessData.TempUp));
            }

            if (ProcessData.benchPath.TempMtrDown != null)
            {
                readOps.Add(ProcessData.benchPath.TempMtrDown.ReadTempOp(ref ProcessData.TempDown));
            }

            if (ProcessData.outPath.TempMtrDiv != null)
            {
                readOps.Add(ProcessData.outPath.TempMtrDiv.ReadTempOp(ref ProcessData.TempDiv));
            }

            if (ProcessData.benchPath.PressMtrUp != null)
            {
                readOps.Add(ProcessData.benchPath.PressMtrUp.ReadPressureOp(ref ProcessData.PressUp));
            }

            if (ProcessData.benchPath.PressMtrDown != null)
            {
                readOps.Add(ProcessData.benchPath.PressMtrDown.ReadPressureOp(ref ProcessData.PressDown));
            }

            if (ProcessData.benchPath.PressMtrDelta != null)
            {
                readOps.Add(ProcessData.benchPath.PressMtrDelta.ReadPressureOp(ref ProcessData.PressDelta));
            }

            // Electric meters are read through the pressure-meter read operation, which fills the
            // ElectricUp, ElectricDown and ElectricDelta fields.
            if (ProcessData.benchPath.ElectricMtrUp != null)
                readOps.Add((ProcessData.benchPath.ElectricMtrUp as GenericDevices.IPressureMeter).ReadPressureOp(ref ProcessData.ElectricUp));
            if (ProcessData.benchPath.ElectricMtrDown != null)
                readOps.Add((ProcessData.benchPath.ElectricMtrDown as GenericDevices.IPressureMeter).ReadPressureOp(ref ProcessData.ElectricDown));
            if (ProcessData.benchPath.ElectricMtrDelta != null)
                readOps.Add((ProcessData.benchPath.ElectricMtrDelta as GenericDevices.IPressureMeter).ReadPressureOp(ref ProcessData.ElectricDelta));

            // With a heat-meter path, all four reference thermometers are read. They feed the
            // temperature stabilisation check and the energy sum during the flying test.
            if (ProcessData.heatMetersPath != null)
            {
                readOps.Add(ProcessData.heatMetersPath.TMeterRefWarm1.ReadTempOp(ref ProcessData.TempRefHi1));
            }

            if (ProcessData.heatMetersPath != null)
            {
                readOps.Add(ProcessData.heatMetersPath.TMeterRefWarm2.ReadTempOp(ref ProcessData.TempRefHi2));
            }

            if (ProcessData.heatMetersPath != null)
            {
                readOps.Add(ProcessData.heatMetersPath.TMeterRefCold1.ReadTempOp(ref ProcessData.TempRefLo1));
            }

            if (ProcessData.heatMetersPath != null)
            {
                readOps.Add(ProcessData.heatMetersPath.TMeterRefCold2.ReadTempOp(ref ProcessData.TempRefLo2));
            }

            // Test volume is expressed as a master flow-meter pulse count for the flying
            // start/stop operation. Example: 100 L at 0.01 L/pulse gives 10000.
            var mCubes = Convert.ToInt32(test.Volume / ProcessData.outPath.FlowMeter.LtrPerPulse);

            // The first state only reads sensors and waits until no operation reports Busy, so the
            // ProcessData values are filled before the test is announced to the UI.
            State.Create(string.Format("{0}({1}) : Measuring process data", test.Method, test.Name)).
                AddOperation(checkUiOp).AddOperations(readOps).EnterState();
            // The wait loops in this method share one shape: run one cycle, jump to finish on an
            // Error or a UI stop, and repeat until the awaited event shows up.
            do
            {
                retVal = StateMachine.WaitRunDevsRunOps();
                if (retVal.Contains(Event.Error))
                {
                    ev = Event.Error;
                    goto finish;
                }

                if (TestAndLogUiCmdStop(test, retVal))
                {
                    ev = Event.UiCmdStop;
                    goto finish;
                }
            }
            while (retVal.Contains(Event.Busy));

            // The UI learns of the selected test and its device paths only after the first sensor
            // read has finished without an error or a stop.
            Bridge.OnTestSelected(this, new TestSelectedEventArgs(test, repetitionNr,
                ProcessData.inPath, ProcessData.benchPath, ProcessData.outPath, ProcessData.sensPath, ProcessData.heatMetersPath));

            // testName is built from the name, the repeat count and the repetition number. It is
            // the key for the bench and meter result lookups and for the CSV line.
            var testName = Results.Utils.GetTestName(test.Name, test.Repeats, repetitionNr);

            // Wall-clock start time for the result record. Durations inside the sequence use
            // StateMachine.Time instead.
            ProcessData.TestStartTime = DateTime.Now;

            Bridge.OnActivity(this, Resources.Strings.Checking_tank_capacity);
            // DoDraining forces a drain. Otherwise the scale load decides. Example: with a factor
            // of 0.95, Capacity 100, Mass 60 and Volume 40 give 100 >= 95, so the tank is drained.
            bool drain = test.DoDraining;
            if (!drain)
            {
                // The tank is drained first when the test volume would push the scale to 95 % of
                // its capacity or more.
                if (scale.Mass + test.Volume >= scale.Capacity * Constants.TankFullFactor) // >= is important for LC tests (unknown leakage)
                    drain = true;
            }

            // Only the drain valve is opened here. The tank is emptied and closed later by
            // DrainTheTank, after flow and temperature have been set.
            if (drain)
            {
                State.Create(string.Format("{0}({1}) : Open the drain valve", test.Method, test.Name)).
                    AddOperation(checkUiOp).AddOperations(readOps).
                    AddOperation(StateMachine.ControlBoardMain.SetValvesOp(scale.DrainValve, null)).EnterState();
                // This loop ends when ValvesBusy is gone, not when ValvesSet appears.
                do
                {
                    retVal = StateMachine.WaitRunDevsRunOps();
                    if (retVal.Contains(Event.Error))
                    {
                        ev = Event.Error;
                        goto finish;
                    }

                    if (TestAndLogUiCmdStop(test, retVal))
                    {
                        ev = Event.UiCmdStop;
                        goto finish;
                    }
                }
                while (retVal.Contains(Event.ValvesBusy));
            }

            // messageBoxOp stays null when there is no prompt. It is passed as it is to
            // AddOperation in several states, and a null value selects the operator-form wait at
            // the end of the test.
            IOperation messageBoxOp = null;
            if (heatMetersTestParams != null && !string.IsNullOrEmpty(heatMetersTestParams.Prompt))
            {
                // When a prompt is set, the operator form must be closed before the pump starts.
                // Stop ends the run.
                if (UIFlowControl.Stop == WaitBeginFormClosed())
                {
                    ev = Event.UiCmdStop;
                    goto finish;
                }

                // The same MessageBoxOp instance is added to each state from pump start through
                // temperature stabilisation.
                messageBoxOp = new MessageBoxOp(heatMetersTestParams.Prompt);
            }

            Bridge.OnActivity(this, Resources.Strings.Starting_the_pump);
            Bridge.OnTestProgress(this, new TestProgressEventArgs(test, repetitionNr, Progress.Running));

            // startTime marks the pump start. flowSetTime is measured from here, so it includes
            // the pump wait, the backflow valve and the delay before flow setting.
            var startTime = StateMachine.Time;

            // Pumps implementing IPumpFM receive their power setting directly. The pump is also
            // switched as an output through cb in the next state.
            if (ProcessData.inPath.Pump is GenericDevices.IPumpFM)
                (ProcessData.inPath.Pump as GenericDevices.IPumpFM).TurnOn(test.PumpPower);

            State.Create(string.Format("{0}({1}) : Starting the pump", test.Method, test.Name)).
                AddOperation(checkUiOp).AddOperations(readOps).AddOperation(messageBoxOp).
                AddOperation(ProcessData.inPath.Pump != null ? cb.SetValvesOp(ProcessData.inPath.Pump, null) : null).EnterState();
            // In this loop the UI stop is tested before Error, the reverse of the earlier loops.
            // The outcome differs only when both events arrive in the same cycle.
            do
            {
                retVal = StateMachine.WaitRunDevsRunOps();
                Bridge.OnTestProgress(this, new TestProgressEventArgs(test, repetitionNr, Progress.Running));
                if (TestAndLogUiCmdStop(test, retVal))
                {
                    ev = Event.UiCmdStop;
                    goto finish;
                }

                if (retVal.Contains(Event.Error))
                {
                    ev = Event.Error;
                    goto finish;
                }
            }
            while (retVal.Contains(Event.ValvesBusy));

            // The delay is skipped when the setting is 0 or less. This loop ends only on
            // TimerExpired or a UI stop, and Error is not tested here.
            if (test.TimePump2StartV > 0)
            {
                State.Create(string.Format("{0}({1}) : Waiting after the pump started", test.Method, test.Name)).
                    AddOperation(checkUiOp).AddOperations(readOps).
                    AddOperation(new TimerOp(test.TimePump2StartV)).AddOperation(messageBoxOp).EnterState();
                do
                {
                    retVal = StateMachine.WaitRunDevsRunOps();
                    Bridge.OnTestProgress(this, new TestProgressEventArgs(test, repetitionNr, Progress.Running));
                    if (TestAndLogUiCmdStop(test, retVal))
                    {
                        ev = Event.UiCmdStop;
                        goto finish;
                    }
                }
                while (!retVal.Contains(Event.TimerExpired));
            }

            // Runs only on benches with a backflow stop valve. The loop waits for ValvesSet rather
            // than for ValvesBusy to clear.
            if (ProcessData.benchPath.StopBFValve != null)
            {
                State.Create(string.Format("{0}({1}) : Opening the stop backflow valve", test.Method, test.Name)).
                    AddOperation(checkUiOp).AddOperations(readOps).
                    AddOperation(StateMachine.ControlBoardMain.SetValvesOp(ProcessData.benchPath.StopBFValve, null)).AddOperation(messageBoxOp).EnterState();
                do
                {
                    retVal = StateMachine.WaitRunDevsRunOps();
                    if (TestAndLogUiCmdStop(test, retVal))
                    {
                        ev = Event.UiCmdStop;
                        goto finish;
                    }
                    if (retVal.Contains(Event.Error))
                    {
                        ev = Event.Error;
                        goto finish;
                    }
                }
                while (!retVal.Contains(Event.ValvesSet));
            }

            // Same timer pattern as after the pump start: skipped when 0 or less, and ended only
            // by TimerExpired or a UI stop.
            if (test.TimeBeforeFlow > 0)
            {
                State.Create(string.Format("{0}({1}) : Waiting before flow setting process starts", test.Method, test.Name)).
                    AddOperation(checkUiOp).AddOperations(readOps).
                    AddOperation(new TimerOp(test.TimeBeforeFlow)).AddOperation(messageBoxOp).EnterState();
                do
                {
                    retVal = StateMachine.WaitRunDevsRunOps();
                    Bridge.OnTestProgress(this, new TestProgressEventArgs(test, repetitionNr, Progress.Running));
                    if (TestAndLogUiCmdStop(test, retVal))
                    {
                        ev = Event.UiCmdStop;
                        goto finish;
                    }
                }
                while (!retVal.Contains(Event.TimerExpired));
            }

            Bridge.OnActivity(this, Resources.Strings.Setting_the_flow);
            // ProcessData.RefFlow is handed to SetFlowOp and read afterwards as the set point. The
            // value 300 is passed as it stands.
            State.Create(string.Format("{0}({1}) : Setting the flow", test.Method, test.Name)).
                AddOperation(checkUiOp).AddOperations(readOps).
                AddOperation(cb.SetFlowOp(test.QfromM3ph(), test.QtoM3ph(), ProcessData.RefFlow, 300)).AddOperation(messageBoxOp).EnterState();
            // Next lets the operator accept the flow early. A regulation timeout ends the run as a
            // recoverable error, and an argument error is tested before the UI stop.
            do
            {
                retVal = StateMachine.WaitRunDevsRunOps();
                Bridge.OnTestProgress(this, new TestProgressEventArgs(test, repetitionNr, Progress.Running));
                if (retVal.Contains(Event.OpArgumentError))
                {
                    ev = Event.OpArgumentError;
                    goto finish;
                }

                if (TestAndLogUiCmdStop(test, retVal))
                {
                    ev = Event.UiCmdStop;
                    goto finish;
                }

                if (retVal.Contains(Event.RegulValveTimeOut))
                {
                    Bridge.OnError(this, Resources.Strings.Flow_adjustment_failed);
                    ev = Event.RecoverableError;
                    goto finish;
                }

            }
            while (!retVal.Contains(Event.Next) && !retVal.Contains(Event.FlowReached));

            // Example: a pump start at Time 100 and the flow reached at Time 145 give flowSetTime
            // 45.
            var flowSetTime = StateMachine.Time - startTime;

            var flowSetPoint = ProcessData.RefFlow.Val;

            // Heat-meter runs wait for stable reference temperatures. Other runs wait for inlet
            // and outlet temperatures only when TempControl is set and both meters exist, and
            // otherwise do not wait at all.
            if (heatMetersTestParams != null && ProcessData.heatMetersPath != null)
            {
                Bridge.OnActivity(this, Resources.Strings.Setting_temperature);
                // timeOfLastEvent and the two averages persist across loop passes and hold the
                // previous sample for the drift check.
                var timeOfLastEvent = StateMachine.Time;
                var averageTempWarm = 0.0;
                var averageTempCold = 0.0;
                State.Create(string.Format("{0}({1}) : Check temperature stabilized.", test.Method, test.Name)).
                    AddOperation(checkUiOp).AddOperations(readOps).AddOperation(messageBoxOp)
                    .EnterState();
                do
                {
                    // Error is not tested in this loop. It ends only on stable temperatures, Next
                    // or a UI stop.
                    retVal = StateMachine.WaitRunDevsRunOps();
                    if (TestAndLogUiCmdStop(test, retVal))
                    {
                        ev = Event.UiCmdStop;
                        goto finish;
                    }

                    // Next lets the operator skip waiting for stable temperature.
                    if (retVal.Contains(Event.Next))
                        break;

                    // Stabilisation is judged only once all four reference sensors report
                    // non-zero. Readings within 10 s of the last sample are skipped. Each later
                    // sample is compared with the previous one, so the first comparison is against
                    // 0 and normally fails.
                    if (ProcessData.TempRefHi1.Val != 0 && ProcessData.TempRefHi2.Val != 0 &&
                        ProcessData.TempRefLo1.Val != 0 && ProcessData.TempRefLo2.Val != 0)
                    {
                        // Example: a last sample at Time 200 skips passes up to 210, and a pass at
                        // 211 is evaluated. A negative elapsed value also falls through to
                        // evaluation.
                        var elapsed = StateMachine.Time - timeOfLastEvent;
                        if (elapsed >= 0 && elapsed <= 10)
                            continue;

                        // Each side uses the mean of its two sensors. The difference within each
                        // pair is checked separately against DeltaTempWarm and DeltaTempCold.
                        var tempWarm = (ProcessData.TempRefHi1.Val + ProcessData.TempRefHi2.Val) / 2;
                        var tempCold = (ProcessData.TempRefLo1.Val + ProcessData.TempRefLo2.Val) / 2;
                        // All six conditions must hold: both means inside their windows, both
                        // drifts since the previous sample within ChangeInTime, and both pairs in
                        // agreement. Example: warm 60.1 after a previous 60.0 passes a
                        // ChangeInTimeWarm of 0.2.
                        if (heatMetersTestParams.TempWarmLo <= tempWarm && tempWarm <= heatMetersTestParams.TempWarmHi &&
                            heatMetersTestParams.TempColdLo <= tempCold && tempCold <= heatMetersTestParams.TempColdHi &&
                            Math.Abs(tempWarm - averageTempWarm) <= heatMetersTestParams.ChangeInTimeWarm &&
                            Math.Abs(tempCold - averageTempCold) <= heatMetersTestParams.ChangeInTimeCold &&
                            Math.Abs(ProcessData.TempRefHi1.Val - ProcessData.TempRefHi2.Val) <= heatMetersTestParams.DeltaTempWarm &&
                            Math.Abs(ProcessData.TempRefLo1.Val - ProcessData.TempRefLo2.Val) <= heatMetersTestParams.DeltaTempCold)
                            break;

                        // The current sample becomes the baseline for the next drift check, at
                        // least 10 s later.
                        timeOfLastEvent = StateMachine.Time;
                        averageTempWarm = tempWarm;
                        averageTempCold = tempCold;
                    }
                }
                while (true);
            }

            else if (!string.IsNullOrEmpty(test.TempControl) && ProcessData.benchPath.TempMtrUp != null && ProcessData.benchPath.TempMtrDown != null)
            {
                // Here Next ends the wait, or both TempUp and TempDown lying inside
                // TempLimLo..TempLimHi. The values come from the read operations of the latest
                // cycle.
                Bridge.OnActivity(this, Resources.Strings.Setting_temperature);
                State.Create(string.Format("{0}({1}) : Wait until the water temperature is within limits", test.Method, test.Name)).
                    AddOperation(checkUiOp).AddOperations(readOps).EnterState();
                do
                {
                    retVal = StateMachine.WaitRunDevsRunOps();
                    if (TestAndLogUiCmdStop(test, retVal))
                    {
                        ev = Event.UiCmdStop;
                        goto finish;
                    }
                }
                // The bounds are inclusive. Example: limits 15..25 with TempUp 20 and TempDown 26
                // keep the loop waiting until TempDown reaches 25 or less.
                while (!retVal.Contains(Event.Next) &&
                      !(test.TempLimLo <= ProcessData.TempUp.Val && ProcessData.TempUp.Val <= test.TempLimHi &&
                        test.TempLimLo <= ProcessData.TempDown.Val && ProcessData.TempDown.Val <= test.TempLimHi));
            }

            // Only live-camera readers reporting Detected are used, and only their cameras take
            // part in the measurement states.
            var activeLiveCameras = new List<GenericDevices.IRegReaderLiveCamera>();
            
            foreach (MELSAVIA.Rig.GenericDevices.IRegReader item in ProcessData.sensPath.RegisterReaders)
            {
                var cameraReader = item as MELSAVIA.Rig.GenericDevices.IRegReaderLiveCamera;
                if (cameraReader != null && cameraReader.Detected)
                    activeLiveCameras.Add(cameraReader);
            }

            var activeCameras = new List<GenericDevices.ICamera>();

            // A camera may serve several readers. Its ROI list is cleared only once before all
            // readers register again.
            foreach (var item in activeLiveCameras)
            {
                // Contains uses the camera's default equality, so a camera shared by two readers
                // is added and cleared once.
                if (item.Camera != null && !activeCameras.Contains(item.Camera))
                {
                    activeCameras.Add(item.Camera);
                    item.Camera.ClearRoiParams();
                }
            }

            // Registration runs only after every camera has been cleared. Clearing inside the same
            // loop would remove ROIs that an earlier reader had already registered on a shared
            // camera.
            foreach (var item in activeLiveCameras)
                item.RegisterRoiToCamera();

            // One measurement operation per distinct camera. The list joins the reference-mass,
            // start-mass and flying-test states.
            var camRunOps = new List<IOperation>();
            foreach (var item in activeCameras)
                camRunOps.Add(item.MeasurementOp());

            
            // After a drain, DrainTheTank also closes the tank. Otherwise the drain valve is
            // closed explicitly here.
            if (drain)
            {
                // Only UiCmdStop and Error results abort here. Any other event returned by
                // DrainTheTank lets the run continue.
                Bridge.OnActivity(this, Resources.Strings.Closing_the_tank);
                var result = DrainTheTank(scale, readOps);
                if (result == Event.UiCmdStop)
                {
                    ev = Event.UiCmdStop;
                    goto finish;
                }
                else if (result == Event.Error)
                {
                    ev = Event.Error;
                    goto finish;
                }
                drain = false;
            }
            else
            {
                // The drain valve is commanded closed even when this run did not open it, so the
                // tank is closed before collecting starts.
                State.Create(string.Format("{0}({1}) : Close the drain valve", test.Method, test.Name)).
                    AddOperation(checkUiOp).AddOperations(readOps).
                    AddOperation(StateMachine.ControlBoardMain.SetValvesOp(null, scale.DrainValve)).EnterState();
                do
                {
                    retVal = StateMachine.WaitRunDevsRunOps();
                    if (retVal.Contains(Event.Error))
                    {
                        ev = Event.Error;
                        goto finish;
                    }

                    if (TestAndLogUiCmdStop(test, retVal))
                    {
                        ev = Event.UiCmdStop;
                        goto finish;
                    }
                }
                while (retVal.Contains(Event.ValvesBusy));
            }

            Bridge.OnActivity(this, Resources.Strings.Measuring_the_reference_mass);
            // The first SetValvesOp argument opens and the second closes, as the drain-valve
            // states show. All resolved reference valves are opened in one operation.
            State.Create(string.Format("{0}({1}) : Activate ref. mass valve", test.Method, test.Name)).
                AddOperation(checkUiOp).AddOperations(readOps).
                AddOperation(StateMachine.ControlBoardMain.SetValvesOp(valves, null)).EnterState();
            do
            {
                retVal = StateMachine.WaitRunDevsRunOps();
                if (retVal.Contains(Event.Error))
                {
                    ev = Event.Error;
                    goto finish;
                }

                if (TestAndLogUiCmdStop(test, retVal))
                {
                    ev = Event.UiCmdStop;
                    goto finish;
                }
            }
            while (retVal.Contains(Event.ValvesBusy));

            // The process-data log gets a section header before each logged phase. Heat-meter
            // benches use their own header layout.
            if (ProcessData.heatMetersPath == null)
                LogProcessDataHeader(processDataLogger, "Reference mass");
            else
                LogProcessDataHeaderHeatMeters(processDataLogger, "Reference mass");

            // The scale read, the camera operations and the data logging run in one state. The
            // loop ends on ScaleDone or Next, and after Next weight keeps whatever value it holds
            // at that moment.
            State.Create(string.Format("{0}({1}) : Measuring the reference mass", test.Method, test.Name)).
                AddOperation(checkUiOp).AddOperations(readOps).
                AddOperations(camRunOps).
                AddOperation(scale.ReadStableMassOp(ref weight, stabTime, test.MassMethod, test.MassRepeats, test.MassSpread)).
                AddOperation(processDataLoggingOp).EnterState();
            do
            {
                retVal = StateMachine.WaitRunDevsRunOps();
                if (retVal.Contains(Event.Error))
                {
                    ev = Event.Error;
                    goto finish;
                }

                if (TestAndLogUiCmdStop(test, retVal))
                {
                    ev = Event.UiCmdStop;
                    goto finish;
                }

                // A scale timeout takes the same path to finish as an error, but the caller
                // receives RecoverableError.
                if (retVal.Contains(Event.ScaleTimeout))
                {
                    Bridge.OnError(this, Resources.Strings.Mass_measurement_timeout);
                    ev = Event.RecoverableError;
                    goto finish;
                }
            }
            while (!retVal.Contains(Event.ScaleDone) && !retVal.Contains(Event.Next));

            // The reference mass is read before the start mass, while the ref. mass valves are
            // active. The check further down relies on this order.
            log.WarnFormat("Reference mass = {0}kg", weight);

            Bridge.OnActivity(this, Resources.Strings.Measuring_the_weight);
            // Closing the valves before the start-mass read gives the pair of readings that the 3
            // % check compares.
            State.Create(string.Format("{0}({1}) : Deactivate ref. mass valve", test.Method, test.Name)).
                AddOperation(checkUiOp).AddOperations(readOps).
                AddOperation(StateMachine.ControlBoardMain.SetValvesOp(null, valves)).EnterState();
            do
            {
                retVal = StateMachine.WaitRunDevsRunOps();
                if (retVal.Contains(Event.Error))
                {
                    ev = Event.Error;
                    goto finish;
                }

                if (TestAndLogUiCmdStop(test, retVal))
                {
                    ev = Event.UiCmdStop;
                    goto finish;
                }
            }
            while (retVal.Contains(Event.ValvesBusy));

            // Test information is logged once, between the reference-mass section and the
            // start-mass section.
            LogProcessDataTestInfo(processDataLogger, test.Procedure.Name, test.Name);

            if (ProcessData.heatMetersPath == null)
                LogProcessDataHeader(processDataLogger, "Start mass");
            else
                LogProcessDataHeaderHeatMeters(processDataLogger, "Start mass");

            // StartMass is a shared ProcessData box filled by ref in the same way as weight. It is
            // later used for the check, the raw result and the corrected mass.
            State.Create(string.Format("{0}({1}) : Measuring the start mass", test.Method, test.Name)).
                AddOperation(checkUiOp).AddOperations(readOps).
                AddOperations(camRunOps).
                AddOperation(scale.ReadStableMassOp(ref ProcessData.StartMass, stabTime, test.MassMethod, test.MassRepeats, test.MassSpread)).
                AddOperation(processDataLoggingOp).EnterState();
            do
            {
                retVal = StateMachine.WaitRunDevsRunOps();
                if (retVal.Contains(Event.Error))
                {
                    ev = Event.Error;
                    goto finish;
                }

                if (TestAndLogUiCmdStop(test, retVal))
                {
                    ev = Event.UiCmdStop;
                    goto finish;
                }

                if (retVal.Contains(Event.ScaleTimeout))
                {
                    Bridge.OnError(this, Resources.Strings.Mass_measurement_timeout);
                    ev = Event.RecoverableError;
                    goto finish;
                }
            }
            while (!retVal.Contains(Event.ScaleDone) && !retVal.Contains(Event.Next));
            // massMeas1Time is taken when the start mass is done, not when the flying test starts,
            // so the evaporation time spans the whole gap between the two readings.
            massMeas1Time = StateMachine.Time;

            log.WarnFormat("Start mass = {0}kg", ProcessData.StartMass);

            // The scale is verified by comparing the start mass plus the nominal reference mass
            // against the mass read while the reference was applied. A deviation over 3 % of
            // massIncr aborts the run as a stop. Example: a 10 kg reference allows at most 0.3 kg
            // of difference.
            if (Math.Abs(ProcessData.StartMass.Val + massIncr - weight.Val) > 0.03 * massIncr)
            {
                // This failure sets UiCmdStop rather than an error event, so the caller sees the
                // same outcome as an operator stop. The board is still stopped at finish.
                Bridge.OnError(this, Resources.Strings.Reference_mass_measurement_error);
                ev = Event.UiCmdStop;
                goto finish;
            }
            else
            {
                // Datastream readers receive the test and the repetition number just before the
                // flying test starts.
                foreach (var item in ProcessData.sensPath.RegisterReaders)
                {
                    if (item is GenericDevices.IRegReaderDatastream)
                        (item as GenericDevices.IRegReaderDatastream).TestIsGoingToStartSoon(test, repetitionNr);
                }

                if (ProcessData.heatMetersPath == null)
                    LogProcessDataHeader(processDataLogger, "Measurement");
                else
                    LogProcessDataHeaderHeatMeters(processDataLogger, "Measurement");

                // Example: a TestTime of 125.7 gives an endTime 125 s ahead, because the cast to
                // int truncates.
                Bridge.OnActivity(this, Resources.Strings.Test_in_progress);
                // The end time here is only used for the remaining-time display. Completion comes
                // from TestCompleted or Next.
                var endTime = StateMachine.Time + (int)test.TestTime;
                // Statistics and diverter timing must be started before the flying test so they
                // cover the whole measured run.
                ProcessData.StartNewStatistics(ProcessData.outPath.FlowMeter, ProcessData.BatchRslts.Batch.BatchNr, test, repetitionNr, 0);
                // Both diverter timers are started with the batch number, the test name and the
                // repetition. The same objects are then passed to FlyingStartStopTestOp.
                ProcessData.DiverterStart.Start(ProcessData.BatchRslts.Batch.BatchNr, test.Name, repetitionNr);
                ProcessData.DiverterEnd.Start(ProcessData.BatchRslts.Batch.BatchNr, test.Name, repetitionNr);
                // FlyingStartStopTestOp receives the flow range and the mCubes pulse target. The
                // literal flags and the 0 are passed as they stand.
                State.Create(string.Format("{0}({1}) : FlyingStartStopTestWithDivOp is running", test.Method, test.Name)).
                    AddOperation(checkUiOp).AddOperations(readOps).
                    AddOperations(camRunOps).
                    AddOperation(cb.FlyingStartStopTestOp(test, test.QfromM3ph(), test.QtoM3ph(), mCubes, true, false, false, 0, true, ProcessData.DiverterStart, ProcessData.DiverterEnd)).
                    AddOperation(processDataLoggingOp).EnterState();
                do
                {
                    retVal = StateMachine.WaitRunDevsRunOps();
                    if (retVal.Contains(Event.OpArgumentError))
                    {
                        ev = Event.OpArgumentError;
                        goto finish;
                    }
                    if (retVal.Contains(Event.Error))
                    {
                        ev = Event.Error;
                        goto finish;
                    }

                    if (TestAndLogUiCmdStop(test, retVal))
                    {
                        ev = Event.UiCmdStop;
                        goto finish;
                    }

                    // Example: 125 s left shows 2 min 5 sec, exactly 60 s shows 60 s, and a passed
                    // end time shows 0.
                    var secLeft = Math.Max(endTime - StateMachine.Time, 0);
                    if (secLeft > 60)
                        Bridge.OnActivity(this, string.Format("{0} ... {1} {2} {3} {4}", Resources.Strings.Test_in_progress, secLeft / 60, "min", secLeft % 60, Resources.Strings.sec));
                    else
                        Bridge.OnActivity(this, string.Format("{0} ... {1} s", Resources.Strings.Test_in_progress, secLeft));

                    // The flow and the reference frequency are refreshed in each pass, before
                    // UpdateAllStatistics runs in that same pass.
                    ProcessData.RefFlow.Val = ProcessData.outPath.FlowMeter.ReadFlow();
                    ProcessData.RefFrequency.Val = cb.RefFrequency;

                    ProcessData.UpdateAllStatistics();

                    if (heatMetersTestParams != null)
                    {
                        // The first pass only records a timestamp. Energy is accumulated from the
                        // following passes, from the pulse delta of each pass.
                        if (ProcessData.lastEnergyUpdateTime == 0)
                            ProcessData.lastEnergyUpdateTime = StateMachine.Time;
                        else
                        {
                            // Example: 10 L at warm 60 and cold 40 gives 0.001 × 10 × 20 = 0.2,
                            // multiplied by the heat coefficient.
                            var TempWarm = (ProcessData.TempRefHi1.Val + ProcessData.TempRefHi2.Val) / 2;
                            var TempCold = (ProcessData.TempRefLo1.Val + ProcessData.TempRefLo2.Val) / 2;
                            // The same volume slice goes into VolumeForEnergy, so the summed
                            // energy can later be rescaled to the weighed volume.
                            double VolumeForWarmAndColdPipe = ProcessData.outPath.FlowMeter.LtrPerPulse * ProcessData.RefPulsesDelta;
                            // The energy increment is 0.001 × litres × ΔT × heat coefficient. The
                            // first argument 16 is passed to the coefficient formula as it stands.
                            var energyFromFlow = 0.001 * VolumeForWarmAndColdPipe * (TempWarm - TempCold)
                                    * Common.Formulas.HeatCoefficientWater(16, TempWarm, TempCold, heatMetersTestParams.FlowMeasuredAtHiTempPipe);
                            ProcessData.Energy.Update(energyFromFlow);
                            ProcessData.VolumeForEnergy.Update(VolumeForWarmAndColdPipe);
                            ProcessData.lastEnergyUpdateTime = StateMachine.Time;
                        }
                    }

                    Bridge.OnTestProgress(this, new TestProgressEventArgs(test, repetitionNr, Progress.Measurement));

                }
                while (!retVal.Contains(Event.TestCompleted) && !retVal.Contains(Event.Next));

                // Recording stops as soon as the flying test ends, before the valves are reset and
                // the end mass is read, so the settling period is not part of the statistics.
                ProcessData.StopRecordingStatistics();

                // Valves go back to their defaults only after the last repetition without a
                // following transition. Otherwise the flow keeps running for the next test.
                if (isLastRepetition && ProcessData.transitionAfter == null)
                {
                    // The pump motor is turned off before the default valve state is applied.
                    if (ProcessData.inPath.Pump is GenericDevices.IPumpFM)
                        (ProcessData.inPath.Pump as GenericDevices.IPumpFM).TurnOff();

                    State.Create("SequenceBase : Transition : TestEnd - Default action").
                        AddOperation(checkUiOp).AddOperations(readOps).
                        AddOperation(StateMachine.ControlBoardMain.
                        SetValvesOp(StateMachine.DefaultValvesOpen, StateMachine.DefaultValvesClose)).EnterState();
                    do
                    {
                        retVal = StateMachine.WaitRunDevsRunOps();
                        if (retVal.Contains(Event.Error))
                        {
                            ev = Event.Error;
                            goto finish;
                        }

                        // This loop uses the TestAndLogUiCmdStop overload that takes no test
                        // argument.
                        if (TestAndLogUiCmdStop(retVal))
                        {
                            ev = Event.UiCmdStop;
                            goto finish;
                        }
                    }
                    while (!retVal.Contains(Event.ValvesSet));
                }

                Bridge.OnActivity(this, Resources.Strings.Measuring_the_weight);
                if (ProcessData.heatMetersPath == null)
                    LogProcessDataHeader(processDataLogger, "End mass");
                else
                    LogProcessDataHeaderHeatMeters(processDataLogger, "End mass");

                // The end mass waits for TimeStop2Mass so the scale can settle after the flow
                // stops.
                State.Create(string.Format("{0}({1}) : Measuring the end mass", test.Method, test.Name)).
                    AddOperation(checkUiOp).AddOperations(readOps).
                    AddOperation(scale.ReadStableMassOp(ref ProcessData.EndMass, test.TimeStop2Mass, test.MassMethod, test.MassRepeats, test.MassSpread)).
                    AddOperation(processDataLoggingOp).EnterState();
                do
                {
                    retVal = StateMachine.WaitRunDevsRunOps();
                    if (retVal.Contains(Event.Error))
                    {
                        ev = Event.Error;
                        goto finish;
                    }

                    if (TestAndLogUiCmdStop(test, retVal))
                    {
                        ev = Event.UiCmdStop;
                        goto finish;
                    }

                    if (retVal.Contains(Event.ScaleTimeout))
                    {
                        Bridge.OnError(this, Resources.Strings.Mass_measurement_timeout);
                        ev = Event.RecoverableError;
                        goto finish;
                    }
                }
                while (!retVal.Contains(Event.ScaleDone) && !retVal.Contains(Event.Next));
                // Example: a start mass done at Time 300 and an end mass done at 480 give
                // TimeBtwnMassMsrmnts 180.
                massMeas2Time = StateMachine.Time;

                log.WarnFormat("End mass = {0}kg", ProcessData.EndMass);
                ProcessData.TestEndTime = DateTime.Now;

                // Draining after the test only opens the drain valve. It is closed on the next
                // call, either by DrainTheTank or by the close-valve state.
                if (test.DoDrainingAfter)
                {
                    State.Create(string.Format("{0}({1}) : Open the drain valve", test.Method, test.Name)).
                        AddOperation(checkUiOp).
                        AddOperation(StateMachine.ControlBoardMain.SetValvesOp(scale.DrainValve, null)).
                        AddOperations(readOps).EnterState();
                    do
                    {
                        retVal = StateMachine.WaitRunDevsRunOps();
                        if (retVal.Contains(Event.Error))
                        {
                            ev = Event.Error;
                            goto finish;
                        }
                    }
                    while (retVal.Contains(Event.ValvesBusy));
                }

                // From here on no board operation runs. What remains is the optional operator-form
                // wait and the evaluation of the results.
                Bridge.OnActivity(this, Resources.Strings.Test_completed);

                // When no prompt was shown earlier, the operator form is awaited here instead.
                if (messageBoxOp == null && UIFlowControl.Stop == WaitBeginFormClosed())
                {
                    ev = Event.UiCmdStop;
                    goto finish;
                }

                // When no bench result exists for this name and part, all evaluation is skipped,
                // but progress and the CSV line are still written.
                var testRslt = ProcessData.BatchRslts.GetTestRslt(testName, test.Part);
                // errorFlagsStop is set by GetErrorFlags and turns a completed run into
                // ErrorFlagsStop at the end.
                var errorFlagsStop = false;
                if (testRslt != null)
                {
                    Results.Utils.GetCounterStates(testRslt, Program.LocalSettings.Counters);
                    UpdateTempPressDensAmb(testRslt);

                    // The method class is looked up by the test's method name among the registered
                    // components.
                    testRslt.MethodClass = MelsaviaComponents.FindComponent(test.Method).ClassName;
                    testRslt.StartTime = ProcessData.TestStartTime;
                    testRslt.EndTime = ProcessData.TestEndTime;
                    testRslt.FlowSetTime = flowSetTime;
                    // TestTime is the board's measured flying-test duration. It is the divisor for
                    // every flow and time scaling below.
                    testRslt.TestTime = cb.TestTime;

                    // The master pulse count comes from the board and is the basis for
                    // VolumeMaster and for the pulse scaling of the meters.
                    testRslt.PulsesMaster = Convert.ToDouble(cb.RefPulses);
                    testRslt.MassStartRaw = ProcessData.StartMass.Val;
                    testRslt.MassEndRaw = ProcessData.EndMass.Val;
                    testRslt.TimeBtwnMassMsrmnts = massMeas2Time - massMeas1Time;
                    testRslt.ConstMasterRaw = ProcessData.outPath.FlowMeter.LtrPerPulse;
                    // Example: 10000 pulses at 0.01 L/pulse give a VolumeMaster of 100 L.
                    testRslt.VolumeMaster = testRslt.ConstMasterRaw * testRslt.PulsesMaster;
                    // Example: 100 L over 60 s gives 3.6 × 100 / 60 = 6 m3/h.
                    var refFlow = 3.6 * testRslt.VolumeMaster / testRslt.TestTime; // m3/h

                    // MassStart is the raw start mass. Only the end mass receives the
                    // reference-mass correction.
                    testRslt.MassStart = ProcessData.StartMass.Val;
                    // The end mass is corrected by the reference-mass check offset: massIncr minus
                    // the increase actually seen on the scale. Example: a 10 kg reference read as
                    // 9.98 kg above the start mass adds 0.02 kg to the raw end mass.
                    testRslt.MassEnd = ProcessData.EndMass.Val + (massIncr - (weight.Val - ProcessData.StartMass.Val));
                    // EvaporationRate is evaluated at the mean diverter temperature and multiplied
                    // by the time between the two mass readings. Example: a rate of 0.0001 over
                    // 180 s gives 0.018.
                    testRslt.MassOfEvapWater = testRslt.TimeBtwnMassMsrmnts * scale.EvaporationRate(testRslt.TempDivMean);
                    // Water that evaporated between the two mass readings is added back so the
                    // collected mass is not underestimated.
                    var massDelta = (testRslt.MassEnd - testRslt.MassStart + testRslt.MassOfEvapWater);
                    testRslt.ConstMasterCorr = ProcessData.outPath.FlowMeter.LtrPerPulseCorrected(refFlow, testRslt.TempDownMean); //just information, not to be subject for corrections
                    // Mass is converted to litres through buoyancy and line density. The factor
                    // 1000 and the density units decide the scale of VolumeCTV, so all of them
                    // must change together.
                    testRslt.VolumeCTV = 1000 * testRslt.Batch.Buoyancy * massDelta / testRslt.DensityLine;
                    // Example for VolumeCTV: Buoyancy 1.001, massDelta 99.8 and DensityLine 998
                    // give about 100.1. The diverter correction then multiplies by (TestTime +
                    // correction) / TestTime, so TestTime 60 with a correction of 0.06 gives a
                    // factor of 1.001. The float.Epsilon test keeps a zero test time out of that
                    // division.
                    if (ProcessData.outPath.Diverter != null && testRslt.TestTime > float.Epsilon) //uncertainty
                    {
                        testRslt.TestTimeCorrection = ProcessData.outPath.Diverter.TestTimeCorrection(refFlow);
                        testRslt.VolumeCTV *= testRslt.TestTime + testRslt.TestTimeCorrection;
                        testRslt.VolumeCTV /= testRslt.TestTime;
                    }
                    // Flow uses the corrected VolumeCTV. Example: 100.1 L in 60 s gives about
                    // 6.006 m3/h.
                    testRslt.Flow = 3.6 * testRslt.VolumeCTV / testRslt.TestTime; // m3/h test
                    // The bench flow meter is passed as the measured volume and VolumeCTV as the
                    // reference.
                    testRslt.ErrorMaster = Common.Formulas.ErrorFromVolumes(testRslt.VolumeMaster, testRslt.VolumeCTV);

                    // When the master volume is zero, the ratio would divide by zero, so the
                    // temperature-corrected constant is used instead.
                    testRslt.ConstMaster = testRslt.VolumeMaster != 0 ?
                                                testRslt.ConstMasterRaw * testRslt.VolumeCTV / testRslt.VolumeMaster :
                                                testRslt.ConstMasterCorr; //special case, just perform correction by water temperature (volume is 0 - pulses arrrived before mass readout)

                    // The flow statistics were recorded with the raw master constant, so each is
                    // rescaled by ConstMaster / ConstMasterRaw. Example: a ratio of 1.002 turns an
                    // average of 6.0 into 6.012.
                    testRslt.FlowMean = Convert.ToSingle(testRslt.ConstMaster * ProcessData.RefFlowStat.Average / testRslt.ConstMasterRaw);
                    testRslt.FlowStart = Convert.ToSingle(testRslt.ConstMaster * ProcessData.RefFlowStat.First / testRslt.ConstMasterRaw);
                    testRslt.FlowEnd = Convert.ToSingle(testRslt.ConstMaster * ProcessData.RefFlowStat.Last / testRslt.ConstMasterRaw);
                    testRslt.FlowMin = Convert.ToSingle(testRslt.ConstMaster * ProcessData.RefFlowStat.Min / testRslt.ConstMasterRaw);
                    testRslt.FlowMax = Convert.ToSingle(testRslt.ConstMaster * ProcessData.RefFlowStat.Max / testRslt.ConstMasterRaw);

                    // Diverter performance
                    testRslt.DiverterStart = ProcessData.outPath.Diverter.SwitchTimeStart.Val;
                    // The DivStart and DivEnd point fields are set to 0 for this method. Only the
                    // two switching times taken from the diverter are stored.
                    testRslt.DivStart10 = 0;
                    testRslt.DivStart50 = 0;
                    testRslt.DivStart90 = 0;
                    testRslt.DiverterEnd = ProcessData.outPath.Diverter.SwitchTimeEnd.Val;
                    testRslt.DivEnd90 = 0;
                    testRslt.DivEnd50 = 0;
                    testRslt.DivEnd10 = 0;
                    // The switching times are logged in milliseconds, converted by × 1000.
                    log.DebugFormat("Diverter switch time [s]: Start: {0}ms ({1} {2} {3}) End: {4}ms ({5} {6} {7})",
                        (testRslt.DiverterStart * 1000).ToString("F0"), testRslt.DivStart10, testRslt.DivStart50, testRslt.DivStart90,
                        (testRslt.DiverterEnd * 1000).ToString("F0"), testRslt.DivEnd90, testRslt.DivEnd50, testRslt.DivEnd10);

                    var infoFlags = 0L;
                    // Without an ErrorFlagsComp the bench result gets no error flags, infoFlags
                    // stays 0 and errorFlagsStop stays false.
                    testRslt.ErrorFlags = ProcessData.ErrorFlagsComp != null ?
                        ProcessData.ErrorFlagsComp.GetErrorFlags(testRslt, true, false, testRslt.DiverterStart, testRslt.DiverterEnd, out infoFlags, out errorFlagsStop) : 0;
                    testRslt.InfoFlags = infoFlags;

                    //water meters
                    if (compoundTestParams != null)
                    {
                        // Only positions whose part number fits the test are evaluated. Results of
                        // the other positions are left as they are.
                        for (var wmPos = 0; wmPos < ProcessData.BatchRslts.WMPositionsCount; ++wmPos)
                        {
                            if (test.IsPartCompatible(Utils.PartNr(wmPos + 1, ProcessData.BatchRslts.Batch.Compound)))
                            {
                                // Each compound position has a type 1 result and a type 2 result,
                                // read from the two readers described below, and a virtual result
                                // that sums them.
                                var wmtr1TestRslt = ProcessData.BatchRslts.GetMeterTestRslt(testName, wmPos, CompoundMeterId.CompoundWMType1);
                                var wmtr2TestRslt = ProcessData.BatchRslts.GetMeterTestRslt(testName, wmPos, CompoundMeterId.CompoundWMType2);

                                for (var i = 0; i <= 1; ++i)
                                {
                                    // Each compound position uses two consecutive register
                                    // readers: index 2*wmPos for type 1 and 2*wmPos+1 for type 2.
                                    var regReader = ProcessData.sensPath.RegisterReaders[2 * wmPos + i];
                                    var wmtrTestRslt = i == 0 ? wmtr1TestRslt : wmtr2TestRslt;
                                    if (wmtrTestRslt != null && regReader != null)
                                    {
                                        wmtrTestRslt.RegReaderType = (int)regReader.RegisterReaderType;
                                        wmtrTestRslt.PulsesPerLiter = regReader.PulsesPerLtr;
                                        // When SupressTrills is set, pulses of the first meter of
                                        // a compound pair are forced to 0.
                                        wmtrTestRslt.PulsesMeter = ((i == 0) && (compoundTestParams.SupressTrills) ? 0 : Convert.ToDouble(regReader.WMPulses));
                                        wmtrTestRslt.PulsesMaster = Convert.ToDouble(regReader.WMRefPulses);
                                        // Each reader's own test time is taken from the board by
                                        // the reader's slot Position.
                                        wmtrTestRslt.TestTime = cb.TestTimeWM(regReader.Position);
                                        wmtrTestRslt.VolumeStart = 0;
                                        wmtrTestRslt.VolumeEnd = 0;
                                        wmtrTestRslt.VolumeRef = testRslt.VolumeCTV;
                                        // Example: 500 pulses at 0.1 L/pulse give 50 L. With 10000
                                        // bench master pulses and 9990 seen by the reader, this
                                        // becomes 50 × 10000 / 9990 ≈ 50.05 L.
                                        wmtrTestRslt.VolumeMeter = wmtrTestRslt.PulsesMeter * regReader.LtrsPerPulse;
                                        // The meter volume is rescaled to the bench's master pulse
                                        // count when the reader saw its own reference pulses. A
                                        // zero count leaves it unscaled, which avoids dividing by
                                        // zero.
                                        if (wmtrTestRslt.PulsesMaster != 0)
                                            wmtrTestRslt.VolumeMeter *= testRslt.PulsesMaster / wmtrTestRslt.PulsesMaster;
                                        // Both meters of the pair are judged against the same
                                        // VolumeCTV, though each keeps its own error.
                                        wmtrTestRslt.Error = Common.Formulas.ErrorFromVolumes(wmtrTestRslt.VolumeMeter, testRslt.VolumeCTV);
                                    }
                                }

                                var wmtr3TestRslt = ProcessData.BatchRslts.GetMeterTestRslt(testName, wmPos, CompoundMeterId.CompoundWMVirtual);
                                // The virtual result is filled only when all three results exist.
                                // If one is missing, none of the three is marked passed or done
                                // here.
                                if ((wmtr3TestRslt != null) && (wmtr1TestRslt != null) && (wmtr2TestRslt != null))
                                {
                                    wmtr3TestRslt.VolumeRef = testRslt.VolumeCTV;
                                    // Example: 50.05 L on type 1 and 49.9 L on type 2 give a
                                    // virtual 99.95 L against the same VolumeCTV.
                                    wmtr3TestRslt.VolumeMeter = wmtr1TestRslt.VolumeMeter + wmtr2TestRslt.VolumeMeter;
                                    wmtr3TestRslt.PulsesMaster = testRslt.PulsesMaster;
                                    wmtr3TestRslt.TestTime = testRslt.TestTime;
                                    wmtr3TestRslt.Error = Common.Formulas.ErrorFromVolumes(wmtr3TestRslt.VolumeMeter, wmtr3TestRslt.VolumeRef);
                                    // The limits are narrowed by Uncertainty on both sides. Any
                                    // error flag on the bench result fails the meter.
                                    wmtr3TestRslt.Passed = (wmtr3TestRslt.Error >= test.GetErrLimLo(testRslt.VolumeCTV, testRslt.TestTime) + test.Uncertainty) &&
                                                           (wmtr3TestRslt.Error <= test.GetErrLimHi(testRslt.VolumeCTV, testRslt.TestTime) - test.Uncertainty) &&
                                                           (testRslt.ErrorFlags == 0);
                                    // All three compound results share the verdict of the summed
                                    // virtual meter.
                                    wmtr1TestRslt.Passed = wmtr2TestRslt.Passed = wmtr3TestRslt.Passed;
                                    // testRslt is marked done only through a compound position
                                    // that was actually evaluated.
                                    wmtr1TestRslt.TestDone = wmtr2TestRslt.TestDone = wmtr3TestRslt.TestDone = true;
                                    testRslt.TestDone = true;
                                }
                            }

                        }
                    }
                    else if (heatMetersTestParams != null)
                    {
                        // The energy summed over the run is scaled from the flow-meter volume to
                        // the gravimetric volume. If VolumeForEnergy.Sum is zero this division has
                        // no usable result.
                        testRslt.RefEnergy = ProcessData.Energy.Sum * testRslt.VolumeCTV / ProcessData.VolumeForEnergy.Sum;

                        // Example for RefEnergy: an energy sum of 4 with 100 L of flow-meter
                        // volume and a VolumeCTV of 101 L gives 4.04. Custom1 to Custom5 hold the
                        // warm-pair statistics and Custom6 to Custom10 the cold pair, each as
                        // average, first, last, min and max.
                        testRslt.Custom1 = (float)ProcessData.TempRefHiStat.Average;
                        testRslt.Custom2 = (float)ProcessData.TempRefHiStat.First;
                        testRslt.Custom3 = (float)ProcessData.TempRefHiStat.Last;
                        testRslt.Custom4 = (float)ProcessData.TempRefHiStat.Min;
                        testRslt.Custom5 = (float)ProcessData.TempRefHiStat.Max;
                        testRslt.Custom6 = (float)ProcessData.TempRefLoStat.Average;
                        testRslt.Custom7 = (float)ProcessData.TempRefLoStat.First;
                        testRslt.Custom8 = (float)ProcessData.TempRefLoStat.Last;
                        testRslt.Custom9 = (float)ProcessData.TempRefLoStat.Min;
                        testRslt.Custom10 = (float)ProcessData.TempRefLoStat.Max;

                        for (var wmPos = 0; wmPos < ProcessData.BatchRslts.WMPositionsCount; ++wmPos)
                        {
                            if (test.IsPartCompatible(Utils.PartNr(wmPos + 1, ProcessData.BatchRslts.Batch.Compound)))
                            {
                                // Type 3 carries the volume evaluation and type 4 the energy
                                // evaluation of one heat-meter position, read from readers 2*wmPos
                                // and 2*wmPos+1.
                                var wmtrTestRslt = ProcessData.BatchRslts.GetMeterTestRslt(testName, wmPos, CompoundMeterId.CompoundWMType3);
                                var heatMeterAfterTestRslt = ProcessData.BatchRslts.GetMeterTestRslt(testName, wmPos, CompoundMeterId.CompoundWMType4);
                                // Bounds checks here leave a reader null when the array is shorter
                                // than two readers per position.
                                var regReader = (2 * wmPos) < ProcessData.sensPath.RegisterReaders.Length ? ProcessData.sensPath.RegisterReaders[2 * wmPos] : null;
                                var regReader2 = ((2 * wmPos) + 1) < ProcessData.sensPath.RegisterReaders.Length ? ProcessData.sensPath.RegisterReaders[(2 * wmPos) + 1] : null;


                                if (wmtrTestRslt != null && regReader != null)
                                {

                                    wmtrTestRslt.PulsesPerLiter = regReader.PulsesPerLtr;
                                    wmtrTestRslt.PulsesMeter = Convert.ToDouble(regReader.WMPulses);
                                    wmtrTestRslt.PulsesMaster = Convert.ToDouble(regReader.WMRefPulses);
                                    wmtrTestRslt.VolumeStart = 0;
                                    wmtrTestRslt.VolumeEnd = 0;
                                    wmtrTestRslt.VolumeMeter = wmtrTestRslt.PulsesMeter * regReader.LtrsPerPulse;
                                    // Here the reference volume is the reader's master pulses
                                    // times ConstMaster, not VolumeCTV.
                                    wmtrTestRslt.VolumeRef = wmtrTestRslt.PulsesMaster * testRslt.ConstMaster;
                                    // The test time is looked up by wmPos + 1, whereas the
                                    // compound branch uses the reader's Position.
                                    wmtrTestRslt.TestTime = cb.TestTimeWM(wmPos + 1);
                                    wmtrTestRslt.Error = Common.Formulas.ErrorFromVolumes(wmtrTestRslt.VolumeMeter, wmtrTestRslt.VolumeRef);
                                    // When EvaluateVolume is false, the volume meter passes
                                    // whatever its error is.
                                    wmtrTestRslt.Passed = (!heatMetersTestParams.EvaluateVolume || 
                                        (wmtrTestRslt.Error >= test.GetErrLimLo(testRslt.VolumeCTV, testRslt.TestTime) + test.Uncertainty) &&
                                                           (wmtrTestRslt.Error <= test.GetErrLimHi(testRslt.VolumeCTV, testRslt.TestTime) - test.Uncertainty) &&
                                                           (testRslt.ErrorFlags == 0));
                                    wmtrTestRslt.TestDone = true;
                                    testRslt.TestDone = true;
                                }
                                if (heatMeterAfterTestRslt != null && regReader2 != null)
                                {
                                    // Example for the energy share below: a RefEnergy of 4 with
                                    // 4990 of 5000 master pulses gives 4 × 0.998 = 3.992.
                                    heatMeterAfterTestRslt.PulsesPerLiter = regReader2.PulsesPerLtr;
                                    heatMeterAfterTestRslt.PulsesMeter = Convert.ToDouble(regReader2.WMPulses);
                                    heatMeterAfterTestRslt.PulsesMaster = Convert.ToDouble(regReader2.WMRefPulses);
                                    heatMeterAfterTestRslt.VolumeStart = 0;
                                    heatMeterAfterTestRslt.VolumeEnd = 0;
                                    // Reference energy is shared out to this position by its share
                                    // of master pulses. testRslt.PulsesMaster must be non-zero
                                    // here.
                                    heatMeterAfterTestRslt.VolumeRef = testRslt.RefEnergy * (heatMeterAfterTestRslt.PulsesMaster / testRslt.PulsesMaster);
                                    // The heat-meter register reports energy per pulse, which is
                                    // converted from kWh. The result is stored in the volume
                                    // fields so ErrorFromVolumes can be reused.
                                    heatMeterAfterTestRslt.VolumeMeter = heatMeterAfterTestRslt.PulsesMeter * Common.Units.ConvertFrom(Common.Unit.kWh, regReader2.LtrsPerPulse);
                                    heatMeterAfterTestRslt.TestTime = cb.TestTimeWM(wmPos + 1);
                                    // The energy error is computed with the same volume formula,
                                    // the meter energy as the measured value and the shared
                                    // reference energy as the reference.
                                    heatMeterAfterTestRslt.Error = Common.Formulas.ErrorFromVolumes(heatMeterAfterTestRslt.VolumeMeter, heatMeterAfterTestRslt.VolumeRef);
                                    // Heat meters use their own absolute error limits, with no
                                    // uncertainty narrowing.
                                    heatMeterAfterTestRslt.Passed = (heatMeterAfterTestRslt.Error >= heatMetersTestParams.ErrorLimitLo) &&
                                                                    (heatMeterAfterTestRslt.Error <= heatMetersTestParams.ErrorLimitHi) &&
                                                                    (testRslt.ErrorFlags == 0);
                                    heatMeterAfterTestRslt.TestDone = true;
                                    testRslt.TestDone = true;
                                }
                            }
                        }
                    }
                    else
                    {
                        // Plain water-meter runs use one reader per position, indexed directly by
                        // wmPos. The volume source is chosen by reader type: datastream, live
                        // camera or pulse counting.
                        for (var wmPos = 0; wmPos < ProcessData.BatchRslts.WMPositionsCount; ++wmPos)
                        {
                            if (test.IsPartCompatible(Utils.PartNr(wmPos + 1, ProcessData.BatchRslts.Batch.Compound)))
                            {
                                var wmtrTestRslt = ProcessData.BatchRslts.GetMeterTestRslt(testName, wmPos);
                                var regReader = ProcessData.sensPath.RegisterReaders[wmPos];
                                var regReaderDatastream = regReader as GenericDevices.IRegReaderDatastream;
                                // The cast to the iPerl head is used only inside the datastream
                                // branch, for result codes and for the last-result history.
                                var regReaderDatastream2 = regReader as iPerlCommunication.iPerlHead.IperlHead;
                                var regReaderLiveCamera = regReader as GenericDevices.IRegReaderLiveCamera;

                                if (wmtrTestRslt != null && regReader != null)
                                {
                                    wmtrTestRslt.RegReaderType = (int)regReader.RegisterReaderType;
                                    wmtrTestRslt.PulsesPerLiter = regReader.PulsesPerLtr;
                                    wmtrTestRslt.PulsesMeter = Convert.ToDouble(regReader.WMPulses);
                                    if (regReaderDatastream != null) //new and improved, uses raw volumes 
                                    {
                                        // Timestamps come from the reader itself, so the meter's
                                        // window can differ from the bench test time.
                                        wmtrTestRslt.TimestampStart = regReaderDatastream.TimestampSecStart;
                                        // With no samples, the end timestamp is set to start plus
                                        // the bench test time, so the window equals the full test.
                                        wmtrTestRslt.TimestampEnd = regReaderDatastream.NoSamples ? regReaderDatastream.TimestampSecStart + testRslt.TestTime : regReaderDatastream.TimestampSecEnd;
                                        // Example: a start of 12.0 and an end of 70.0 give a
                                        // TestTime of 58.
                                        wmtrTestRslt.TestTime = wmtrTestRslt.TimestampEnd - wmtrTestRslt.TimestampStart;
                                        wmtrTestRslt.VolumeStart = regReaderDatastream.VolumeLtrStart;
                                        wmtrTestRslt.VolumeEnd = regReaderDatastream.VolumeLtrEnd;
                                        // Math.Abs makes the volume positive even when the end
                                        // reading is below the start.
                                        wmtrTestRslt.VolumeMeter = Math.Abs(regReaderDatastream.VolumeLtrEnd - regReaderDatastream.VolumeLtrStart);
                                        // The datastream reader has its own time window, so the
                                        // gravimetric volume and the master pulses are scaled to
                                        // that window. Example: a 58 s window inside a 60 s test
                                        // gets 58/60 of VolumeCTV.
                                        wmtrTestRslt.VolumeRef = testRslt.VolumeCTV * wmtrTestRslt.TestTime / testRslt.TestTime;
                                        wmtrTestRslt.PulsesMaster = testRslt.PulsesMaster * wmtrTestRslt.TestTime / testRslt.TestTime;
                                        if (regReaderDatastream2 != null)
                                        {
                                            // The reader's result code is ORed in only when
                                            // neither station flag bit in 0x03000000 is already
                                            // set. This keeps flags written by the station.
                                            if ((regReaderDatastream2.ResultCode != 0) && ((wmtrTestRslt.WaterMeter.ResultCode & 0x03000000) == 0)) //don't overwrite flags created by the station
                                                wmtrTestRslt.WaterMeter.ResultCode |= regReaderDatastream2.ResultCode;
                                            // The previous result is kept one level deep before
                                            // the current one is stored.
                                            regReaderDatastream2.LastTestResult2 = regReaderDatastream2.LastTestResult;
                                            regReaderDatastream2.LastTestResult = wmtrTestRslt;
                                        }
                                    }
                                    else if (regReaderLiveCamera != null)
                                    {
                                        // Camera readers supply timestamps and start and end
                                        // volumes. Their window is used only when the volume
                                        // difference is non-zero.
                                        wmtrTestRslt.TimestampStart = regReaderLiveCamera.TimestampStart;
                                        wmtrTestRslt.TimestampEnd = regReaderLiveCamera.TimestampEnd;
                                        wmtrTestRslt.VolumeStart = regReaderLiveCamera.VolumeStart;
                                        wmtrTestRslt.VolumeEnd = regReaderLiveCamera.VolumeEnd;
                                        wmtrTestRslt.VolumeMeter = regReaderLiveCamera.VolumeEnd - regReaderLiveCamera.VolumeStart;
                                        // A zero camera volume means no usable timestamps, so the
                                        // full bench test time and volume are used instead.
                                        if (wmtrTestRslt.VolumeMeter != 0)
                                        {
                                            // Example: camera timestamps 5 and 65 in a 60 s bench
                                            // test give a TestTime of 60 and the full VolumeCTV.
                                            wmtrTestRslt.TestTime = regReaderLiveCamera.TimestampEnd - regReaderLiveCamera.TimestampStart;
                                            wmtrTestRslt.VolumeRef = testRslt.VolumeCTV * wmtrTestRslt.TestTime / testRslt.TestTime;
                                            wmtrTestRslt.PulsesMaster = testRslt.PulsesMaster * wmtrTestRslt.TestTime / testRslt.TestTime;
                                        }
                                        else
                                        {
                                            wmtrTestRslt.TestTime = testRslt.TestTime;
                                            wmtrTestRslt.VolumeRef = testRslt.VolumeCTV;
                                            wmtrTestRslt.PulsesMaster = testRslt.PulsesMaster;
                                        }
                                    }
                                    else
                                    {
                                        // Pulse readers take their volume from pulses × litres per
                                        // pulse and their master pulses from the reader's own
                                        // reference count.
                                        wmtrTestRslt.PulsesMaster = Convert.ToDouble(regReader.WMRefPulses);
                                        wmtrTestRslt.VolumeStart = 0;
                                        wmtrTestRslt.VolumeEnd = 0;
                                        wmtrTestRslt.VolumeMeter = wmtrTestRslt.PulsesMeter * regReader.LtrsPerPulse;
                                        // With no meter pulses the per-position test time would be
                                        // meaningless, so the position falls back to the bench
                                        // time and the gravimetric volume.
                                        if (regReader.WMPulses >= 1)
                                        {
                                            // TestTimeWM is called with the reader's slot Position
                                            // here, as in the compound branch.
                                            wmtrTestRslt.TestTime = cb.TestTimeWM(regReader.Position);
                                            // Here the reference volume comes from this position's
                                            // own master pulses times the corrected master
                                            // constant, not from VolumeCTV.
                                            wmtrTestRslt.VolumeRef = wmtrTestRslt.PulsesMaster * testRslt.ConstMaster;
                                        }
                                        else
                                        {
                                            wmtrTestRslt.TestTime = testRslt.TestTime;
                                            wmtrTestRslt.VolumeRef = testRslt.VolumeCTV;
                                        }
                                    }
                                    // All three branches end in the same error calculation and the
                                    // same verdict. Example: limits −2..+2 with an Uncertainty of
                                    // 0.3 accept errors from −1.7 to 1.7, and any bench error flag
                                    // fails the meter.
                                    wmtrTestRslt.Error = Common.Formulas.ErrorFromVolumes(wmtrTestRslt.VolumeMeter, wmtrTestRslt.VolumeRef);
                                    wmtrTestRslt.Passed = (wmtrTestRslt.Error >= test.GetErrLimLo(testRslt.VolumeCTV, testRslt.TestTime) + test.Uncertainty) &&
                                                           (wmtrTestRslt.Error <= test.GetErrLimHi(testRslt.VolumeCTV, testRslt.TestTime) - test.Uncertainty) &&
                                                           (testRslt.ErrorFlags == 0);
                                    wmtrTestRslt.TestDone = true;
                                    testRslt.TestDone = true;
                                }
                            }
                        }
                    }

                    // Bench components are recorded with fallbacks: bench id 1 and the name
                    // "testbench" when BenchInfo is null, and empty names for missing devices.
                    testRslt.Components = Components.UpdateList(ProcessData.BatchRslts.ComponentsList, new Components(
                            ProcessData.BenchInfo == null ? 1 : ProcessData.BenchInfo.TestBenchId,
                            ProcessData.BenchInfo == null ? "testbench" : ProcessData.BenchInfo.TestBenchName,
                            ProcessData.inPath.Pump == null ? string.Empty : ProcessData.inPath.Pump.Name,
                            ProcessData.outPath.FlowMeter == null ? string.Empty : ProcessData.outPath.FlowMeter.Name,
                            scale == null ? string.Empty : scale.Name,
                            ProcessData.outPath.RegValve == null ? string.Empty : ProcessData.outPath.RegValve.Name,
                            ProcessData.outPath.Diverter == null ? string.Empty : ProcessData.outPath.Diverter.Name));

                    // Meter-level flags are recomputed for every enabled meter from its whole
                    // MeterTestRslts collection, and the results are stored on the meter.
                    if (ProcessData.ErrorFlagsComp != null && ProcessData.BatchRslts.Batch != null && ProcessData.BatchRslts.Batch.WaterMeters != null)
                    {
                        for (var wmPos = 0; wmPos < ProcessData.BatchRslts.WMPositionsCount; ++wmPos)
                        {
                            if (ProcessData.BatchRslts.Batch.WaterMeters[wmPos] != null && !ProcessData.BatchRslts.Batch.WaterMeters[wmPos].Disabled)
                            {
                                var errorFlags = ProcessData.ErrorFlagsComp.GetWMtrErrorFlags(ProcessData.BatchRslts.Batch.WaterMeters[wmPos].MeterTestRslts, out infoFlags); //stored in Meter Test Rslt (for comparative API tests, only)
                                ProcessData.BatchRslts.Batch.WaterMeters[wmPos].ErrorFlags = errorFlags;
                                ProcessData.BatchRslts.Batch.WaterMeters[wmPos].InfoFlags = infoFlags;
                            }
                        }
                    }

                    // The completion event is raised only when a bench result exists.
                    Bridge.OnTestCompleted(this, new TestCompletedEventArgs(testName, testRslt));
                }
                Bridge.OnTestProgress(this, new TestProgressEventArgs(test, repetitionNr, Progress.Complete));

                // The CSV line is written on every run that reaches this point, with or without a
                // bench result.
                allResults.Info(TestResult2CsvLine(testName, test.Part));

                // A stop request from the error-flag evaluation replaces Done, so the board is
                // stopped at finish and the caller receives ErrorFlagsStop.
                if (errorFlagsStop)
                    ev = Event.ErrorFlagsStop;
            }

            // Statistics are stopped again so that every early exit also ends recording.
            finish:
            ProcessData.StopRecordingStatistics();

            // The board keeps running between repetitions and is stopped only on the last one or
            // on any abort.
            if (isLastRepetition || ev == Event.UiCmdStop || ev == Event.OpArgumentError ||
                ev == Event.RecoverableError || ev == Event.ErrorFlagsStop || ev == Event.Error || ev == Event.ConfigurationError)
                    cb.StopAll(false);

            // A single event is returned: Done for a completed run, ErrorFlagsStop, or the event
            // that caused the exit to finish.
            return new List<Event> { ev };
        }
    }
}
