/*
 * Runs one repetition of a sensitivity test on the rig and returns a one-element list holding its
 * outcome event. It checks that the flow meter suits the test temperatures, programs the control
 * board, reads process data, starts the pump and sets an initial flow. It then nudges the
 * regulating valve step by step, keeping rolling buffers of reference flow and per-meter pulse
 * rates, and compares an old and a new window of each buffer to see when each meter reacts. Each
 * stage is a State built with State.Create and EnterState, followed by a loop over
 * StateMachine.WaitRunDevsRunOps that reacts to the returned events. Readings land in the shared
 * ProcessData object, and results go to ProcessData.BatchRslts. Most failures and stops jump to
 * the quit label, which stops statistics recording and may stop all board outputs.
 */
using System;
using System.Collections.Generic;

using Common;
using Config.Entities;
using Results.Entities;
using MELSAVIA.Resources;
using MELSAVIA.Rig.GenericDevices;
using MELSAVIA.Rig.Operations;
using MELSAVIA.Rig.Sequences;
using MELSAVIA.UiBridge;
using log4net;
using MELSAVIA.Rig.ControlBoard;
using MELSAVIA.Rig.ControlBoard.Uni;
using System.Linq;
using MelsaviaComponents= MELSAVIA.Rig.MelsaviaComponents;

namespace MELSAVIA.Rig.TestMethods.SensitivityTest {
    /// <summary>
    /// Test step that ramps the regulating valve until every active meter reacts or the target flow
    /// is passed, then stores for each meter the mean reference flow at which it reacted.
    /// </summary>
    public class SensitivityTestSeq : SequenceBase {
        static private readonly ILog log = LogManager.GetLogger(typeof (SensitivityTestSeq));
        /// <summary>
        /// Holds the newest sample at index 0; two overlapping windows of DetectionKernelSize fit,
        /// the old one at 4..8 and the new one at 0..4, sharing index 4.
        /// </summary>
        private const int DetectionBufferSize = 9;     //2 * KernelSize + 1
        /// <summary>
        /// Length of each averaging window. Reference windows drop their smallest and largest
        /// sample and divide by DetectionKernelSize - 2; meter windows divide by
        /// DetectionKernelSize.
        /// </summary>
        private const int DetectionKernelSize = 5;

        /// <summary>
        /// repetitionNr only feeds naming and progress events. isLastRepetition decides whether the
        /// pump is switched off and the board stopped at the end. debugLevel is checked only for
        /// Init.
        /// </summary>
        public IList<Event> Execute(Test test, int repetitionNr, bool isLastRepetition, TestParams testParams, DebugMode debugLevel) {
            // In Init mode the method returns Done without reading ProcessData or touching
            // hardware.
            if (debugLevel == DebugMode.Init) {
                return new List<Event> { Event.Done };
            }
            // A single-range flow meter returns -1 when no range covers the test temperature
            // limits, so the step stops before any hardware moves.
            if (ProcessData.outPath.FlowMeter is IFlowMeterSingle && (ProcessData.outPath.FlowMeter as IFlowMeterSingle).GetRange(test.TempLimLo, test.TempLimHi) == -1) {
                Bridge.OnError(this, Strings.Flow_meter_temperature_range_does_not_fit_this_test_conditions);
                // This return comes before the quit label, so neither StopRecordingStatistics nor
                // StopAll runs on this path.
                return new List<Event> { Event.ConfigurationError };
            }

            IList<Event> rcvdEvents;
            var ret = Event.Done;
            var cb = StateMachine.ControlBoardMain;
            // The same checkUiOp instance is added to every state created below, and
            // TestAndLogUiCmdStop then inspects the events it produces.
            checkUiOp = new CheckUIOp(true);
            processDataLoggingOp = new ProcessDataLoggingOp(processDataLogger, this);

            // Pulse filters are indexed by reader position 1..8; readers outside that range or
            // without pulse input leave a zero filter in their slot.
            if (cb is UniCB) {
                // Zero-filled, so positions with no pulse reader send a filter value of 0 to the
                // board.
                int[] filters = new int[8];
                if (ProcessData.sensPath != null && ProcessData.sensPath.RegisterReaders != null) {
                    foreach (IRegReader rr in ProcessData.sensPath.RegisterReaders) {
                        var rbPulses = rr as IRegReaderPulses;
                        if (rbPulses != null && rbPulses.Position >= 1 && rbPulses.Position <= 8) {
                            filters[rbPulses.Position - 1] = rbPulses.Filter;
                        }
                    }
                }
                (cb as UniCB).SetFiltersPidShortPulses(filters, ProcessData.outPath.PidCoef, test.ShortPulses);
            }

            // Each read operation gets a ref to a ProcessData field, which receives its value. The
            // same list is added to the pump start, initial flow, valve-step and pump stop states,
            // so these readings keep refreshing during the whole test.
            var preRunOps = new List<IOperation>();
            if (ProcessData.benchPath.TempMtrUp != null)
                preRunOps.Add(ProcessData.benchPath.TempMtrUp.ReadTempOp(ref ProcessData.TempUp));
            if (ProcessData.benchPath.TempMtrDown != null)
                preRunOps.Add(ProcessData.benchPath.TempMtrDown.ReadTempOp(ref ProcessData.TempDown));
            if (ProcessData.outPath.TempMtrDiv != null)
                preRunOps.Add(ProcessData.outPath.TempMtrDiv.ReadTempOp(ref ProcessData.TempDiv));
            if (ProcessData.benchPath.PressMtrUp != null)
                preRunOps.Add(ProcessData.benchPath.PressMtrUp.ReadPressureOp(ref ProcessData.PressUp));
            if (ProcessData.benchPath.PressMtrDown != null)
                preRunOps.Add(ProcessData.benchPath.PressMtrDown.ReadPressureOp(ref ProcessData.PressDown));
            if (ProcessData.benchPath.PressMtrDelta != null)
                preRunOps.Add(ProcessData.benchPath.PressMtrDelta.ReadPressureOp(ref ProcessData.PressDelta));
            if (ProcessData.benchPath.ElectricMtrUp != null)
                preRunOps.Add(ProcessData.benchPath.ElectricMtrUp.ReadPressureOp(ref ProcessData.ElectricUp));
            if (ProcessData.benchPath.ElectricMtrDown != null)
                preRunOps.Add(ProcessData.benchPath.ElectricMtrDown.ReadPressureOp(ref ProcessData.ElectricDown));
            if (ProcessData.benchPath.ElectricMtrDelta != null)
                preRunOps.Add(ProcessData.benchPath.ElectricMtrDelta.ReadPressureOp(ref ProcessData.ElectricDelta));
            // Only heatMetersPath itself is tested here; its four reference thermometers are used
            // directly, so all four are added whenever the path is set.
            if (ProcessData.heatMetersPath != null)
                preRunOps.Add(ProcessData.heatMetersPath.TMeterRefWarm1.ReadTempOp(ref ProcessData.TempRefHi1));
            if (ProcessData.heatMetersPath != null)
                preRunOps.Add(ProcessData.heatMetersPath.TMeterRefWarm2.ReadTempOp(ref ProcessData.TempRefHi2));
            if (ProcessData.heatMetersPath != null)
                preRunOps.Add(ProcessData.heatMetersPath.TMeterRefCold1.ReadTempOp(ref ProcessData.TempRefLo1));
            if (ProcessData.heatMetersPath != null)
                preRunOps.Add(ProcessData.heatMetersPath.TMeterRefCold2.ReadTempOp(ref ProcessData.TempRefLo2));

            // Both values are fixed and are only passed to the result record and the error-flag
            // computation.
            float diverterStart = 0.001f;
            float diverterEnd = 0.001f;
            // Per-position pulse counts taken at the start of each valve step; the later
            // difference against WMPulses gives the pulses counted during that step.
            var wMPulsesRef = new int[Data.WMsCount];

            // Clears any outputs left running by an earlier step before process data is read.
            cb.StopAll(false);

            // Not read again in this method.
            var lastSetPulse = Convert.ToInt32(test.Volume / ProcessData.outPath.FlowMeter.LtrPerPulse);
            // This state moves no hardware; it only runs the UI check and the pre-run reads so
            // process data is filled before the pump starts.
            State.Create(string.Format("{0}({1}) : Measuring process data", test.Method, test.Name))
                 .AddOperation(checkUiOp)
                 .AddOperations(preRunOps)
                 .EnterState();

            // Repeats until the pre-run reads no longer report Busy; an error or a stop from the
            // UI leaves through quit.
            while (true) {
                // An Error event wins over a UI stop when both arrive together, because it is
                // checked first.
                rcvdEvents = StateMachine.WaitRunDevsRunOps();
                if (rcvdEvents.Contains(Event.Error)) {
                    ret = Event.Error;
                    goto quit;
                }
                if (TestAndLogUiCmdStop(test, rcvdEvents)) {
                    ret = Event.UiCmdStop;
                    goto quit;
                }
                if (!rcvdEvents.Contains(Event.Busy))
                    break;
            }

            // Tells the UI which test and repetition are starting, together with every path
            // object, before the pump starts.
            Bridge.OnTestSelected(this, new TestSelectedEventArgs(test, repetitionNr, ProcessData.inPath, ProcessData.benchPath, ProcessData.outPath, ProcessData.sensPath, ProcessData.heatMetersPath));
            // testNameRep is the key for finding the test and meter results and the name written
            // to the CSV line, so it must match what BatchRslts holds.
            var testNameRep = Results.Utils.GetTestName(test.Name, test.Repeats, repetitionNr);

            // Copied into rslt.StartTime when the results are written.
            ProcessData.TestStartTime = DateTime.Now;
            // Qrise is zeroed at the start of each repetition.
            Qrise = 0;

            var listReadCameras = new List<IRegReaderLiveCamera>();
            // Only cameras that were detected take part in image capture.
            foreach (IRegReader iRegReader in ProcessData.sensPath.RegisterReaders) {
                var camera = iRegReader as IRegReaderLiveCamera;
                if (camera == null || !camera.Detected)
                    continue;
                listReadCameras.Add(camera);
            }

            var listCameras = new List<ICamera>();
            // Several readers can share one camera, so each camera's ROI list is cleared once,
            // before any reader registers its ROI.
            foreach (IRegReaderLiveCamera  camera in listReadCameras) {
                if (camera.Camera == null || listCameras.Contains(camera.Camera))
                    continue;
                camera.Camera.ClearRoiParams();
                listCameras.Add(camera.Camera);
            }

            foreach (IRegReaderLiveCamera  camera in listReadCameras) {
                // Runs only after every shared camera's ROI list has been cleared, so each camera
                // ends with exactly the ROIs of its detected readers.
                camera.RegisterRoiToCamera();
            }

            var createVisImageOps = new List<IOperation>();
            // One measurement operation per distinct camera. The list is added to every later
            // running state and passed to each register read.
            foreach (ICamera camera in listCameras) {
                createVisImageOps.Add(camera.MeasurementOp());
            }

            // Reset again once the initial flow is reached, so FlowSetTime covers only the valve
            // ramp.
            var stopwatchTime = StateMachine.Time;
            Bridge.OnActivity(this, Strings.Switching_flow_detection);
            // AddOperation receives null when the pump is not an IPumpFM; only the valve operation
            // then drives the ValvesSet event.
            State.Create(string.Format("{0}({1}) : Start the pump", test.Method, test.Name))
                 .AddOperation(checkUiOp)
                 .AddOperations(preRunOps)
                 .AddOperations(createVisImageOps)
                 .AddOperation((ProcessData.inPath.Pump is IPumpFM) ? (ProcessData.inPath.Pump as IPumpFM).TurnOnOp(test.PumpPower) : null)
                 .AddOperation(cb.SetValvesOp(ProcessData.inPath.Pump, null))
                 .EnterState();
            // Only a UI stop or ValvesSet changes course here; any other event set makes the loop
            // wait again and raise another Started progress event.
            for (;;) {
                rcvdEvents = StateMachine.WaitRunDevsRunOps();
                Bridge.OnTestProgress(this, new TestProgressEventArgs(test, repetitionNr, Progress.Started));
                if (TestAndLogUiCmdStop(test, rcvdEvents)) {
                    ret = Event.UiCmdStop;
                    goto quit;
                }
                else if (rcvdEvents.Contains(Event.ValvesSet)) {
                    // Asks the regulating valve to reach a flow inside the test's range, measured
                    // through the outlet flow meter into ProcessData.RefFlow.
                    State.Create(string.Format("{0}({1}) : Set the initial flow", test.Method, test.Name))
                         .AddOperation(checkUiOp)
                         .AddOperations(preRunOps)
                         .AddOperations(createVisImageOps)
                         .AddOperation(ProcessData.outPath.RegValve.SetFlowAndMeasureOp(ProcessData.outPath.FlowMeter, test.QfromM3ph(), test.QtoM3ph(),
                                                                                        ProcessData.RefFlow, 300, test.ShortPulses))
                         .EnterState();
                    // A valve timeout ends with RecoverableError; Next leaves without a register
                    // read; FlowReached first reads registers, temperatures, pressures and ambient
                    // values, then leaves.
                    for (;;) {
                        rcvdEvents = StateMachine.WaitRunDevsRunOps();
                        Bridge.OnTestProgress(this, new TestProgressEventArgs(test, repetitionNr, Progress.Started));
                        if (TestAndLogUiCmdStop(test, rcvdEvents)) {
                            ret = Event.UiCmdStop;
                            goto quit;
                        }
                        else if (rcvdEvents.Contains(Event.RegulValveTimeOut)) {
                            Bridge.OnError(this, Strings.Flow_adjustment_failed);
                            ret = Event.RecoverableError;
                            goto quit;
                        }
                        else if (rcvdEvents.Contains(Event.Next)) {
                            break;
                        }
                        else if (rcvdEvents.Contains(Event.FlowReached)) {
                            // Only Error and UiCmdStop end the test; any other returned event lets
                            // the ramp begin.
                            var evt = ReadRegistersTempPressAmbient(createVisImageOps, false);
                            if (evt != Event.UiCmdStop) {
                                if (evt == Event.Error) {
                                    ret = Event.Error;
                                    goto quit;
                                }
                            }
                            else {
                                ret = Event.UiCmdStop;
                                goto quit;
                            }
                            break;
                        }
                    }

                    // Restarts the timer for FlowSetTime now that the initial flow is set.
                    stopwatchTime = StateMachine.Time;


                    // Both buffers shift one slot per valve step, so index k holds the sample from
                    // k steps ago.
                    double[] qCtv = new double[DetectionBufferSize];
                    // One row per meter position, laid out the same way as qCtv.
                    var qWM = new double[Data.WMsCount, DetectionBufferSize];

                    // Seeds the newest slot with the current reference flow; the other slots stay
                    // 0 until the buffer fills.
                    qCtv[0] = ProcessData.RefFlow.Val;
                    for (var i = 0; i < Data.WMsCount; i++) {
                        qWM[i, 0] = 0;
                    }

                    var dt = StateMachine.Time;
                    // Start of the current step interval; the pulse rate divides by the time since
                    // this mark, so it covers the valve move and the register read.
                    var startwatchTime = StateMachine.Time;

                    // The valve moves up when TargetQ is above the middle of the flow range and
                    // down otherwise; the sign of delta later picks the detection direction.
                    // Example: RateOfChange 0.2 gives delta = 100 * 0.05 * 0.2 = 1.0.
                    var delta = testParams.TargetQ > ((test.QfromM3ph() + test.QtoM3ph()) / 2.0) ? 0.05f : -0.05f;//setting delta of valve as regulation error per one second 0.05 qmax==1,0
                    delta = 100 * delta * testParams.RateOfChange;
                    // New C# arrays already hold false and 0, so the loop below leaves them
                    // unchanged.
                    var detected = new bool[Data.WMsCount];
                    var detectedMeanQ = new double[Data.WMsCount];
                    for (var i = 0; i < detectedMeanQ.Length; i++) {
                        detected[i] = false;
                        detectedMeanQ[i] = 0;
                    }

                    // The ramp ends when every eligible meter has reacted (detectionCmplt) or the
                    // smoothed reference flow passes TargetQ (targetQReached).
                    var detectionCmplt = false;
                    var targetQReached = false;

                    // Fixed ramp start used for the 15-second hold-off. startwatchTime, by
                    // contrast, moves on each step.
                    var startStopwatch = StateMachine.Time;
                    Bridge.OnTestProgress(this, new TestProgressEventArgs(test, repetitionNr, Progress.Started));
                    // Each pass moves the valve by delta, waits for PositionReached, takes pulse
                    // baselines, shifts the buffers, reads registers, stores new samples and runs
                    // detection.
                    do  {
                        State.Create(string.Format("{0}({1}) : Changing the RV position", test.Method, test.Name))
                             .AddOperation(checkUiOp)
                             .AddOperations(preRunOps)
                             .AddOperations(createVisImageOps)
                             .AddOperation(ProcessData.outPath.RegValve.ChangeRegValvePositionOp(delta))
                             .EnterState();
                        // Events other than PositionReached or a UI stop, including errors, make
                        // this loop wait again.
                        for (;;) {
                            rcvdEvents = StateMachine.WaitRunDevsRunOps();
                            Bridge.OnTestProgress(this, new TestProgressEventArgs(test, repetitionNr, Progress.Started));
                            if (TestAndLogUiCmdStop(test, rcvdEvents)) {
                                ret = Event.UiCmdStop;
                                goto quit;
                            }
                            if (rcvdEvents.Contains(Event.PositionReached)) {
                                break;
                            }
                        }

                        // Pulse counts are taken before the register read so the difference spans
                        // this step only.
                        for (var i = 0; i < Data.WMsCount; i++)  {
                            if (ProcessData.RegisterReaders[i] != null) {
                                // Readers that are null keep their previous baseline, and their
                                // rate is forced to 0 below.
                                wMPulsesRef[i] = ProcessData.RegisterReaders[i].WMPulses;
                            }
                        }

                        // Shifts from the end backwards so no sample is overwritten before it is
                        // copied; the oldest sample at index 8 is dropped.
                        for (var j = DetectionBufferSize - 2; j >= 0; j--) {
                            // After the shift qCtv[1] holds the previous newest sample. Index 0
                            // still holds a copy of it until the new reference flow and pulse
                            // rates overwrite it.
                            qCtv[j + 1] = qCtv[j];
                            for (var i = 0; i < Data.WMsCount; i++) {
                                qWM[i, j + 1] = qWM[i, j];
                            }
                        }

                        // The pulse counts read after this call are compared with the baselines
                        // taken before the shift.
                        var evt = ReadRegistersTempPressAmbient(createVisImageOps, false);
                        if (evt != Event.UiCmdStop) {
                            if (evt == Event.Error) {
                                ret = Event.Error;
                                goto quit;
                            }
                        }
                        else {
                            ret = Event.UiCmdStop;
                            goto quit;
                        }


                        //Pocitat take ctv prutok
                        qCtv[0]=cb.RefFrequency*ProcessData.outPath.FlowMeter.NominalFlow/ProcessData.outPath.FlowMeter.NominalFreq;

                        // The new reference sample scales the board's reference frequency linearly
                        // by NominalFlow / NominalFreq. For example, 250 Hz with NominalFlow 10 at
                        // NominalFreq 1000 gives 2.5. Each meter's newest slot then gets its own
                        // pulse rate over the same step.
                        for (var i = 0; i < Data.WMsCount; i++) {
                            // Example: a reader that went from 1200 to 1240 pulses over a 2-second
                            // step gives deltaPulse 40 and a rate of 20 pulses per second.
                            double deltaPulse = ((ProcessData.RegisterReaders[i] != null) ? ProcessData.RegisterReaders[i].WMPulses - wMPulsesRef[i] : 0);
                            // Pulses per second since the previous step; a reader that is missing
                            // counts as 0 flow.
                            qWM[i, 0] = deltaPulse / (StateMachine.Time - startwatchTime);
                        }
                        // Moves the interval mark so the next step's rate covers only that step.
                        startwatchTime = StateMachine.Time;


                        // Detection waits 15 s after the ramp starts and until both the newest and
                        // oldest reference samples are positive, so the seeded zeros never enter
                        // the windows.
                        if ((StateMachine.Time - startStopwatch > 15) && qCtv[0] > 0 && qCtv[8] > 0) {
                            // dif copies the newest window (indices 0..4) and dif2 the oldest
                            // (4..8); sample 4 lies in both.
                            var dif = new double[DetectionKernelSize];
                            var dif2 = new double[DetectionKernelSize];
                            for (var i = 0; i < DetectionKernelSize; i++) {
                                dif[i] = qCtv[0 + i];
                                dif2[i] = qCtv[4 + i];
                            }
                            // Sorting works on the copies, so the order of the buffers is kept.
                            Array.Sort(dif);
                            Array.Sort(dif2);
                            // After sorting, the smallest and largest sample in each window are
                            // set to zero, so the sum holds the middle three and is divided by 3.
                            dif[0] = dif[4] = dif2[0] = dif2[4] = 0;
                            // Example window 1.0, 1.2, 1.1, 5.0, 0.9 sorts to 0.9, 1.0, 1.1, 1.2,
                            // 5.0; zeroing both ends leaves 3.3, and 3.3 / 3 gives 1.1, so one
                            // spike does not move the mean.
                            var averageNewQ = 0.0;
                            var averageOldQ = 0.0;
                            foreach (var flowItem in dif) {
                                averageNewQ += flowItem;
                            }
                            foreach (var flowItem in dif2) {
                                averageOldQ += flowItem;
                            }
                            averageNewQ = averageNewQ / (DetectionKernelSize - 2);
                            averageOldQ = averageOldQ / (DetectionKernelSize - 2);
                            for (var i = 0; i < Data.WMsCount; i++) {
                                // Only meters that are present, enabled, have a reader and have
                                // not yet reacted are checked; once set, a meter's detectedMeanQ
                                // stays fixed.
                                if (ProcessData.BatchRslts.Batch.WaterMeters[i] != null && !ProcessData.BatchRslts.Batch.WaterMeters[i].Disabled && ProcessData.RegisterReaders[i] != null && !detected[i]) {
                                    // Meter windows are not sorted or trimmed, so a single
                                    // outlying pulse rate shifts the mean.
                                    var difWm = new double[DetectionKernelSize];
                                    var difWm2 = new double[DetectionKernelSize];
                                    for (var j = 0; j < DetectionKernelSize; j++) {
                                        difWm[j] = qWM[i, 0 + j];
                                        difWm2[j] = qWM[i, 4 + j];
                                    }
                                    var wmFlow = 0.0;
                                    var oldWmFlow = 0.0;
                                    foreach (var flowItem in difWm) {
                                        wmFlow += flowItem;
                                    }
                                    foreach (var flowItem in difWm2) {
                                        oldWmFlow += flowItem;
                                    }
                                    // Unlike the reference windows, meter windows use a plain mean
                                    // of all five samples.
                                    wmFlow = wmFlow / DetectionKernelSize;
                                    oldWmFlow = oldWmFlow / DetectionKernelSize;
                                    // The valve direction picks the comparison. delta is positive
                                    // only when TargetQ lies above the middle of the test's flow
                                    // range.
                                    if (delta > 0) {
                                        // With rising flow a meter reacts when its old mean is
                                        // below the new mean reduced by DetectionThreshold.
                                        // Example: threshold 0.1, new 10, old below 9.
                                        detected[i] = (oldWmFlow < wmFlow * (1 - testParams.DetectionThreshold));
                                        // targetQReached is only updated while at least one meter
                                        // is still undetected, so with no eligible meter the loop
                                        // cannot end on target flow.
                                        targetQReached = (averageNewQ + averageOldQ) / 2 > testParams.TargetQ;
                                    } else {
                                        // With falling flow a meter reacts when its old mean is
                                        // above the new mean raised by DetectionThreshold.
                                        // Example: threshold 0.1 and new mean 10 need an old mean
                                        // above 11.
                                        detected[i] = (oldWmFlow > wmFlow * (1 + testParams.DetectionThreshold));
                                        // Uses the mean of the two trimmed reference means, like
                                        // the rising case, but tests for dropping below TargetQ.
                                        targetQReached = (averageNewQ + averageOldQ) / 2 < testParams.TargetQ;
                                    }
                                    if (detected[i]) {
                                        // The stored value is the trimmed reference mean of the
                                        // newest window at the step where the meter reacted. A
                                        // meter that never reacts keeps 0.
                                        detectedMeanQ[i] = averageNewQ;
                                    }
                                }
                            }
                            // With no eligible meter this stays true after the first pass past 15
                            // s, and the ramp ends.
                            detectionCmplt = true;
                            // Uses the same eligibility test as the detection loop, so disabled,
                            // absent or reader-less positions never hold the ramp open.
                            for (var i = 0; i < Data.WMsCount; i++) {
                                if (ProcessData.BatchRslts.Batch.WaterMeters[i] != null && !ProcessData.BatchRslts.Batch.WaterMeters[i].Disabled && ProcessData.RegisterReaders[i] != null && !detected[i]) {
                                    detectionCmplt = false;
                                }
                            }
                        }
                    } while (!detectionCmplt && !targetQReached);

                    // Marks the end of the ramp; the difference from stopwatchTime becomes
                    // FlowSetTime.
                    var flowSetTime = StateMachine.Time;


                    // Tells the UI the measuring phase is over before the pump is stopped.
                    Bridge.OnTestProgress(this, new TestProgressEventArgs(test, repetitionNr, Progress.Stopping));
                    ProcessData.TestEndTime = DateTime.Now;
                    Bridge.OnActivity(this, Strings.Test_completed);
                    // Switches the pump off if it is frequency-controlled and sets the valves with
                    // the pump passed as the second argument, the reverse of the start state.
                    State.Create(string.Format("{0}({1}) : {2}", test.Method, test.Name, Strings.Stop_the_pump))
                        .AddOperation(checkUiOp)
                        .AddOperations(preRunOps)
                        .AddOperation((ProcessData.inPath != null && ProcessData.inPath.Pump is IPumpFM) ? (ProcessData.inPath.Pump as IPumpFM).TurnOffOp() : null)
                        .AddOperation(cb.SetValvesOp(null,ProcessData.inPath.Pump))
                        .EnterState();
                    // Only a UI stop or ValvesSet leaves this loop; other events make it wait
                    // again.
                    for (;;) {
                        rcvdEvents = StateMachine.WaitRunDevsRunOps();
                        if (TestAndLogUiCmdStop(test, rcvdEvents)) {
                            ret = Event.UiCmdStop;
                            goto quit;
                        }
                        else if (rcvdEvents.Contains(Event.ValvesSet)) {
                            // Runs each time the stop state reports ValvesSet, before the begin
                            // form is awaited and results are written.
                            cb.StopAll(false);

                            // Results are written only when the begin form was not closed with
                            // Stop.
                            if (UIFlowControl.Stop != WaitBeginFormClosed()) {
                                // If no result matches testNameRep and the part, no result fields
                                // are written, but progress Completed and the CSV line still
                                // follow.
                                var rslt = ProcessData.BatchRslts.GetTestRslt(testNameRep, test.Part);

                                // Stays false when there is no result or no error-flag component,
                                // so the normal Done return is taken.
                                bool errorFlagsStop = false;
                                if (rslt != null) {
                                    Results.Utils.GetCounterStates(rslt, Program.LocalSettings.Counters);

                                    UpdateTempPressDensAmb(rslt);
                                    
                                    // The FindComponent result is used directly, so the test
                                    // method must name a registered component.
                                    rslt.MethodClass = MelsaviaComponents.FindComponent(test.Method).ClassName;
                                    rslt.StartTime = ProcessData.TestStartTime;
                                    rslt.EndTime = ProcessData.TestEndTime;
                                    // Measured in StateMachine.Time units and covers only the
                                    // valve ramp.
                                    rslt.FlowSetTime = flowSetTime - stopwatchTime;
                                    rslt.TestTime = cb.TestTime;
                                    //--------------------------
                                    rslt.PulsesMaster = 0.0;
                                    //--------------------------
                                    rslt.MassStartRaw = 0.0;
                                    rslt.MassStart = 0.0;
                                    rslt.MassEndRaw = 0.0;
                                    rslt.MassEnd = 0.0;
                                    rslt.MassOfEvapWater = 0.0;
                                    rslt.Flow = 0.0;
                                    rslt.VolumeCTV = 0.0;
                                    rslt.VolumeMaster = 0.0;
                                    rslt.ConstMasterRaw = 0.0;
                                    rslt.ConstMaster = 0.0;
                                    rslt.ErrorMaster = 0.0;
                                    // Flow statistics are converted with Convert.ToSingle before
                                    // being stored.
                                    rslt.FlowMean = Convert.ToSingle(ProcessData.RefFlowStat.Average);
                                    rslt.FlowStart = Convert.ToSingle(ProcessData.RefFlowStat.First);
                                    rslt.FlowEnd = Convert.ToSingle(ProcessData.RefFlowStat.Last);
                                    rslt.FlowMin = Convert.ToSingle(ProcessData.RefFlowStat.Min);
                                    rslt.FlowMax = Convert.ToSingle(ProcessData.RefFlowStat.Max);
                                    rslt.DiverterStart = diverterStart;
                                    rslt.DiverterEnd = diverterEnd;
                                    Int64 infoFlags = 0;
                                    // With no error-flag component, ErrorFlags becomes 0,
                                    // infoFlags stays 0 and errorFlagsStop stays false.
                                    rslt.ErrorFlags = (ProcessData.ErrorFlagsComp != null ? ProcessData.ErrorFlagsComp.GetErrorFlags(rslt, true, false, diverterStart,diverterEnd, out infoFlags, out errorFlagsStop) : 0);
                                    rslt.InfoFlags = infoFlags;

                                    // Uses sensPath.RegisterReaders for the reader type and pulse
                                    // rate, while detection used ProcessData.RegisterReaders for
                                    // pulse counts.
                                    for (var i = 0; i < ProcessData.BatchRslts.WMPositionsCount; i++) {
                                        MeterTestRslt mtRslt = ProcessData.BatchRslts.GetMeterTestRslt(testNameRep, i, CompoundMeterId.Single);
                                        IRegReader rr = ProcessData.sensPath.RegisterReaders[i];

                                        if (mtRslt != null && rr != null) {
                                            mtRslt.RegReaderType = (int)rr.RegisterReaderType;
                                            mtRslt.PulsesPerLiter = rr.PulsesPerLtr;
                                            // The meter's Error field holds the reference flow at
                                            // detection and is compared against the test's error
                                            // limits; 0 means the meter never reacted.
                                            mtRslt.Error = detectedMeanQ[i];
                                            // Both limits are inclusive. Example: limits 0.01 and
                                            // 0.03 pass a meter detected at 0.02; an undetected
                                            // meter (0) passes only when ErrLimLo is 0 or less.
                                            mtRslt.Passed = rslt.TestData.ErrLimLo <= detectedMeanQ[i] && detectedMeanQ[i] <= rslt.TestData.ErrLimHi;
                                            mtRslt.TestDone = true;
                                            // rslt.TestDone is set only when at least one position
                                            // has both a meter result and a reader.
                                            rslt.TestDone = true;
                                        }
                                    }


                                    // Missing devices give empty names. Without BenchInfo the
                                    // bench id 1 and the name "testbench" are recorded.
                                    rslt.Components = Results.Entities.Components.UpdateList(
                                        ProcessData.BatchRslts.ComponentsList,
                                        new Results.Entities.Components(
                                            ProcessData.BenchInfo != null ? ProcessData.BenchInfo.TestBenchId : 1, ProcessData.BenchInfo != null ? ProcessData.BenchInfo.TestBenchName : "testbench",
                                            ProcessData.inPath.Pump != null ? ProcessData.inPath.Pump.Name : string.Empty,
                                            ProcessData.outPath.FlowMeter != null ? ProcessData.outPath.FlowMeter.Name : string.Empty,
                                            ProcessData.outPath.Scale != null ? ProcessData.outPath.Scale.Name : string.Empty,
                                            ProcessData.outPath.RegValve != null ? ProcessData.outPath.RegValve.Name : string.Empty,
                                            ProcessData.outPath.Diverter != null ? ProcessData.outPath.Diverter.Name : string.Empty));

                                    // Each present meter's flags are recomputed from all of its
                                    // stored test results, not only this test's.
                                    if ((ProcessData.ErrorFlagsComp != null) && (ProcessData.BatchRslts.Batch != null) && (ProcessData.BatchRslts.Batch.WaterMeters != null)) {
                                        for (var i = 0; i < ProcessData.BatchRslts.WMPositionsCount; i++) {
                                            if (ProcessData.BatchRslts.Batch.WaterMeters[i] != null) {
                                                long infoFlagsMtr;
                                                ProcessData.BatchRslts.Batch.WaterMeters[i].ErrorFlags = ProcessData.ErrorFlagsComp.GetWMtrErrorFlags(ProcessData.BatchRslts.Batch.WaterMeters[i].MeterTestRslts, out infoFlagsMtr);
                                                ProcessData.BatchRslts.Batch.WaterMeters[i].InfoFlags = infoFlagsMtr;
                                            }
                                        }
                                    }

                                    // Raised only when a result was found and filled.
                                    Bridge.OnTestCompleted(this, new TestCompletedEventArgs(testNameRep, rslt));
                                }

                                Bridge.OnTestProgress(this, new TestProgressEventArgs(test, repetitionNr, Progress.Completed));
                                // The CSV line goes to the allResults logger for every completed
                                // repetition, whether or not a result was found.
                                allResults.Info(TestResult2CsvLine(testNameRep, test.Part));

                                // Non-short-circuit OR; both operands are plain booleans, so the
                                // result is the same as with ||.
                                if (isLastRepetition | errorFlagsStop) {
                                    // Runs on the last repetition or when the error flags demand a
                                    // stop; other repetitions leave the pump and valves for the
                                    // next run.
                                    State.Create(string.Format("{0}({1}) : Test(s) completed -> Stopping the pump", test.Method, test.Name))
                                        .AddOperation(checkUiOp)
                                        .AddOperation(cb.SetValvesOp(null, ProcessData.inPath.Pump))
                                        .AddOperation((ProcessData.inPath != null && ProcessData.inPath.Pump is IPumpFM) ? (ProcessData.inPath.Pump as IPumpFM).TurnOffOp() : null)
                                        .EnterState();
                                    // An Error event leaves through quit; ValvesSet, plus the
                                    // pump's on/off event for a frequency-controlled pump, ends
                                    // the wait.
                                    for (;;) {
                                        rcvdEvents = StateMachine.WaitRunDevsRunOps();
                                        if (rcvdEvents.Contains(Event.Error)) {
                                            ret = Event.Error;
                                            goto quit;
                                        }
                                        // Without a frequency-controlled pump, valves alone mark
                                        // completion.
                                        if (rcvdEvents.Contains(Event.ValvesSet) && (!(ProcessData.inPath.Pump is IPumpFM) || rcvdEvents.Contains(Event.TurnPumpOnOffDone))) {
                                            break;
                                        }
                                    }
                                }

                                // Both returns skip the quit label, so StopRecordingStatistics and
                                // its StopAll do not run on these paths.
                                if (!errorFlagsStop) {
                                    return new List<Event> { Event.Done };
                                }
                                else {
                                    return new List<Event> { Event.ErrorFlagsStop };
                                }
                            }
                            // Reached when the begin form was closed with Stop; no result is
                            // written and control leaves through quit.
                            ret = Event.UiCmdStop;
                            break;
                        }
                    }
                    // Leaves the pump start loop after the stop stage; the only way here sets ret
                    // to UiCmdStop first.
                    break;
                }
            }

            // Every goto lands here, as does the begin-form Stop path, so statistics recording
            // ends on all of them.
            quit:
            ProcessData.StopRecordingStatistics();
            // The board outputs stay running between repetitions and are stopped only on the last
            // one or on a failing exit.
            if (isLastRepetition || ret == Event.UiCmdStop || ret == Event.OpArgumentError || ret == Event.RecoverableError || ret == Event.ErrorFlagsStop || ret == Event.Error || ret == Event.ConfigurationError) {
                cb.StopAll(false);
            }
            // The outcome is always a list with a single event.
            return new List<Event> { ret };
        }
    }
}
