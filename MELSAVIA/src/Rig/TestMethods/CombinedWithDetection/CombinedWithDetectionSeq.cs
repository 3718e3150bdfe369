/*
 * Runs one repetition of a combined water-meter test: it first finds the flow at which the meter
 * under test switches between its two pulse sensors, then measures at a flow derived from that
 * detected flow. CheckDeviceCaps is a static check on the bench hardware. Execute drives the rig
 * through a chain of states; each is built with State.Create and polled with
 * StateMachine.WaitRunDevsRunOps until an expected event arrives, while temperature, pressure and
 * camera operations run alongside. The detection loop steps the regulation valve and compares
 * trimmed averages of older and newer samples. A flying start/stop test between two stable scale
 * readings follows, and the collected data becomes TestRslt and MeterTestRslt values. Every exit
 * jumps to the Conclude label, and the static ProcessData plus the Qrise/Qfall fields carry shared
 * state.
 */
using System;
using System.Collections.Generic;

using log4net;

using Config.Entities;

using MELSAVIA.Rig.GenericDevices;
using MELSAVIA.Rig.Operations;
using MELSAVIA.Rig.Sequences;
using MELSAVIA.Rig.TestMethods;
using MELSAVIA.UiBridge;

using Common;

using Results;
using Results.Entities;

namespace MELSAVIA.Rig.TestMethods.CombinedWithDetection
{
    /// <summary>
    /// Sequence for combined & detection test methods.
    /// </summary>
    public class CombinedWithDetectionSeq : SequenceBase
    {
        #region private fields

        /// <summary>
        /// log4net Logger
        /// </summary>
        static readonly log4net.ILog log = log4net.LogManager.GetLogger(typeof(CombinedWithDetectionSeq));

        #endregion

        #region public methods
        #region constructor

        /// <summary>
        /// Constructor
        /// </summary>
        public CombinedWithDetectionSeq() { }

        #endregion

        /// <summary>
        /// Check the device capabilities for this method.
        /// </summary>
        public static bool CheckDeviceCaps(Test test, OutputPath devices, out string message)
        {
            // this sequence only works with LSM or MSM with LSM, since it needs flying start/stop
            if (! (StateMachine.ControlBoardMain is Rig.ControlBoard.Uni.UniCB))
            {
                // The checks run in a fixed order and the first failing one decides the message,
                // formatted as "<test name>: <reason>". The control-board check comes first, so a
                // bench without a UniCB board reports only that, even if other devices are also
                // absent.
                message = string.Format("{0}: {1}", test.Name, Resources.Strings.Test_bench_does_not_suport_selected_test_method);
                return false;
            }

            // The `is` test is also false for a null scale, so a missing scale and a scale of the
            // wrong type produce the same message.
            if ( !(devices.Scale is IScale))
            {
                message = string.Format("{0}: {1}", test.Name, Resources.Strings.Missing_a_scale);
                return false;
            }

            // The diverter, flow meter and regulation valve only have to be non-null here. Execute
            // later calls members on each of them without further checks.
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

            // On success the out parameter is set to an empty string rather than null, so callers
            // can always format or display it.
            message = string.Empty;
            return true;
        }

   

        #region sequence

        /// <summary>
        /// The buffer holds two kernels of 11 samples that share one sample in the middle: 2 * 11 -
        /// 1 = 21. Index 0 is the newest sample, and index 10 belongs to both the newer kernel
        /// (0..10) and the older kernel (10..20). A C# const may refer to a const declared after
        /// it, so the order of these two lines does not matter.
        /// </summary>
        const int DetectionBufferSize = 2 * DetectionKernelSize - 1;
        const int DetectionKernelSize = 11;

        /// <summary>
        /// Returns a single-element list holding the outcome event: Done, or the failure or stop
        /// event that made it jump to Conclude. It relies on CheckDeviceCaps having accepted the
        /// bench, because the `as` casts to UniCB and IScale below yield null otherwise.
        /// </summary>
        public IList<Event> Execute(Test test, int repetitionNr, bool isLastRepetition, bool isDelayedStart, TestMethodCfg methodCfg, DebugMode debugLevel)
        {
            // In TestWithoutWaterMeter mode no hardware is touched; the simulated path writes
            // synthetic compound results instead.
            if (debugLevel == DebugMode.TestWithoutWaterMeter)
                return Simulate(test, repetitionNr, isLastRepetition);

            #region Data
            //Detection Configuration
            bool riseDetection = methodCfg.IsRise;

            //shorthand references to standarized components
            Rig.ControlBoard.Uni.UniCB cb = StateMachine.ControlBoardMain as Rig.ControlBoard.Uni.UniCB;
            IScale scale = cb.Devices.Scale as IScale;

            // Only single-range flow meters are checked. A GetRange result of -1 for the test's
            // temperature limits is treated as no fitting range, and the test ends as a
            // configuration error before any device is moved.
            if ((ProcessData.outPath.FlowMeter is IFlowMeterSingle) &&
                (((IFlowMeterSingle)ProcessData.outPath.FlowMeter).GetRange(test.TempLimLo, test.TempLimHi) == -1))
            {
                Bridge.OnError(this, Resources.Strings.Flow_meter_temperature_range_does_not_fit_this_test_conditions);
                return new List<Event>() { Event.ConfigurationError };
            }

            // Part 0 means no specific part (shown as '-'). Values 1..CompoundWMsCount select a
            // meter position, and the part later picks which pulse counter the detection uses.
            if (test.Part < 0 || test.Part > Data.CompoundWMsCount)
            {
                Bridge.OnError(this, string.Format("Test 'Part' should be '-' or 1 .. {0}",Data.CompoundWMsCount));
                return new List<Event>() { Event.ConfigurationError };
            }
            
            // gui events
            IList<Event> events;
            // Stays Done unless some step assigns a failure or stop event before jumping to
            // Conclude.
            Event ret = Event.Done;

            // constants needed for calculation complete
            checkUiOp = new CheckUIOp(true);
            // This logging operation is added only to the start-mass state and the test state, so
            // process-data lines are written from the start mass until the test completes.
            processDataLoggingOp = new ProcessDataLoggingOp(processDataLogger, this, false);

            //configure pulse-detection (IsCombined mode)
            int[] filtersLsm = new int[8];
            // Each pulse reader at bench position 1..8 puts its filter value into slot Position-1.
            // Readers at other positions are ignored, and slots without a reader stay 0.
            if (ProcessData.sensPath != null && ProcessData.sensPath.RegisterReaders != null)
            {
                // The filter array, the flow meter's PID coefficients and the short-pulse flag are
                // sent to the board together before any flow is set.
                foreach (IRegReader rdr in ProcessData.sensPath.RegisterReaders)
                {
                    if (rdr is IRegReaderPulses spm && spm.Position >= 1 && spm.Position <= 8)
                    {
                        filtersLsm[spm.Position - 1] = spm.Filter;
                    }
                }
            }

            cb.SetFiltersPidShortPulses(filtersLsm, ProcessData.outPath.PidCoef, test.ShortPulses);

            // all tests: temperature measurement, pressure measurement (required to be constant through the test)
            IList<IOperation> continuousMeasureOps = new List<IOperation>();

            //temperatures
            if (ProcessData.benchPath.TempMtrUp != null)
                continuousMeasureOps.Add(ProcessData.benchPath.TempMtrUp.ReadTempOp(ref ProcessData.TempUp));
            // Each optional meter that is present adds a read operation that writes into its
            // ProcessData field through ref. These operations go into every state below, so the
            // readings keep updating while the sequence runs.
            if (ProcessData.benchPath.TempMtrDown != null)
                continuousMeasureOps.Add(ProcessData.benchPath.TempMtrDown.ReadTempOp(ref ProcessData.TempDown));
            if (ProcessData.outPath.TempMtrDiv != null)
                continuousMeasureOps.Add(ProcessData.outPath.TempMtrDiv.ReadTempOp(ref ProcessData.TempDiv));
            if (ProcessData.benchPath.PressMtrUp != null)
                continuousMeasureOps.Add(ProcessData.benchPath.PressMtrUp.ReadPressureOp(ref ProcessData.PressUp));
            if (ProcessData.benchPath.PressMtrDown != null)
                continuousMeasureOps.Add(ProcessData.benchPath.PressMtrDown.ReadPressureOp(ref ProcessData.PressDown));
            if (ProcessData.benchPath.PressMtrDelta != null)
                continuousMeasureOps.Add(ProcessData.benchPath.PressMtrDelta.ReadPressureOp(ref ProcessData.PressDelta));
            if (ProcessData.benchPath.ElectricMtrUp != null)
                continuousMeasureOps.Add(((IPressureMeter)ProcessData.benchPath.ElectricMtrUp).ReadPressureOp(ref ProcessData.ElectricUp));
            if (ProcessData.benchPath.ElectricMtrDown != null)
                continuousMeasureOps.Add(((IPressureMeter)ProcessData.benchPath.ElectricMtrDown).ReadPressureOp(ref ProcessData.ElectricDown));
            if (ProcessData.benchPath.ElectricMtrDelta != null)
                continuousMeasureOps.Add(((IPressureMeter)ProcessData.benchPath.ElectricMtrDelta).ReadPressureOp(ref ProcessData.ElectricDelta));
            // When a heat-meter path exists, all four reference thermometers are added. The four
            // separate checks test the same condition.
            if (ProcessData.heatMetersPath != null)
                continuousMeasureOps.Add(ProcessData.heatMetersPath.TMeterRefWarm1.ReadTempOp(ref ProcessData.TempRefHi1));
            if (ProcessData.heatMetersPath != null)
                continuousMeasureOps.Add(ProcessData.heatMetersPath.TMeterRefWarm2.ReadTempOp(ref ProcessData.TempRefHi2));
            if (ProcessData.heatMetersPath != null)
                continuousMeasureOps.Add(ProcessData.heatMetersPath.TMeterRefCold1.ReadTempOp(ref ProcessData.TempRefLo1));
            if (ProcessData.heatMetersPath != null)
                continuousMeasureOps.Add(ProcessData.heatMetersPath.TMeterRefCold2.ReadTempOp(ref ProcessData.TempRefLo2));

            // pressure measurements are not always available!
 
            // start pulse counting
            int[] initPulses = new int[2*Data.CompoundWMsCount];
            // Stops all board activity before the first state is entered, so no counting or valve
            // motion is still running from an earlier repetition.
            cb.StopAll(false);
            #endregion

            #region make sure everything is in the right state and zero the scale
            // Test volume divided by the flow meter's litres per pulse, e.g. 100 L / 0.01 L =
            // 10000. The value is handed to the flying start/stop operation.
            int setTimeMs = Convert.ToInt32(test.Volume / ProcessData.outPath.FlowMeter.LtrPerPulse);
            // The first state only reads process data and checks the UI. The loop below waits
            // until a cycle no longer reports Busy.
            var state = State.Create(string.Format("{0}({1}) : Measuring process data", test.Method, test.Name))
                .AddOperation(checkUiOp)
                .AddOperations(continuousMeasureOps)
                .EnterState();

            IList<Event> evts;
            // wait for the ValvesSet event
            do
            {
                // A stop or error here happens before OnTestSelected, so the UI never sees this
                // repetition as selected.
                evts = StateMachine.WaitRunDevsRunOps(false);
                if (evts.Contains(Event.Error))
                {
                    ret = Event.Error;
                   goto Conclude;
                }
                if (TestAndLogUiCmdStop(test, evts))
                {
                    ret = Event.UiCmdStop;
                    goto Conclude;
                }

            } while (evts.Contains(Event.Busy));

            // Announces the test together with all device paths, so the UI can show the
            // configuration before any water flows.
            Bridge.OnTestSelected(this,
                new TestSelectedEventArgs(
                    test,
                    repetitionNr,
                    ProcessData.inPath,
                    ProcessData.benchPath,
                    ProcessData.outPath,
                    ProcessData.sensPath,
                    ProcessData.heatMetersPath));
            // The repetition-specific name is the key later used to fetch this run's TestRslt and
            // MeterTestRslt records.
            string testName = Results.Utils.GetTestName(test.Name, test.Repeats, repetitionNr);
            ProcessData.TestStartTime = DateTime.Now;
            Bridge.OnTestProgress(this, new TestProgressEventArgs(test, repetitionNr, Progress.TestInProgress));
            // Both fields are reset so that, after this run, only the one value detected now is
            // non-zero and copied into the water-meter records.
            Qrise = 0;
            Qfall = 0;

            // drain the tank if needed
            double tankMassFull = scale.Mass + test.Volume;
            // Drains when the test asks for it or when the expected end mass would reach the full
            // threshold. Example: capacity 200 kg and factor 0.95 give 190; a current mass of 120
            // plus a volume of 80 is 200, so it drains.
            if (test.DoDraining || tankMassFull >= scale.Capacity * Constants.TankFullFactor) // "Full" is 95% of capacity
            {
                // Only a stop or an error from draining ends the test; any other result continues
                // with the measurement.
                Event drainResult = DrainTheTank(scale, continuousMeasureOps);
                if (drainResult == Event.UiCmdStop || drainResult == Event.Error)
                {
                    ret = drainResult;
                    goto Conclude;
                }

            }
            #endregion
            #region measurement with water
            // Start of the wet phase; FlowSetTime is measured from here until the test flow is
            // reached.
            int tStart1 = StateMachine.Time;

            #region get ready for the measurement

            //
            //this is the key list to read all required data
            //
            List<MELSAVIA.Rig.GenericDevices.ICamera> uniqueCameras = new List<MELSAVIA.Rig.GenericDevices.ICamera>();
            {
                // Only readers whose camera was detected take part. Each distinct camera has its
                // ROI parameters cleared once, and only after that does every reader register its
                // ROI, so a camera shared by several readers keeps all their regions.
                List<MELSAVIA.Rig.GenericDevices.IRegReaderLiveCamera> activeReaders = new List<MELSAVIA.Rig.GenericDevices.IRegReaderLiveCamera>();
                foreach (IRegReader reader in ProcessData.sensPath.RegisterReaders)
                {
                    if (reader is IRegReaderLiveCamera rr && rr.Detected)
                    {
                        activeReaders.Add(rr);
                    }
                }
                foreach (IRegReaderLiveCamera rr in activeReaders)
                {
                    if (rr.Camera != null && !uniqueCameras.Contains(rr.Camera))
                    {
                        rr.Camera.ClearRoiParams();
                        uniqueCameras.Add(rr.Camera);
                    }
                }
                foreach (IRegReaderLiveCamera rr in activeReaders)
                {
                    rr.RegisterRoiToCamera();
                }
            }
            IList<IOperation> divOps = new List<IOperation>();

            // camera (All readers)
            foreach (MELSAVIA.Rig.GenericDevices.ICamera cam in uniqueCameras)
            {
                // One measurement operation per distinct camera, not per reader. These operations
                // run in every state from pump start through the test itself, but not in the
                // end-mass or shutdown states.
                divOps.Add(cam.MeasurementOp());
            }

            #endregion

            // detection
            MELSAVIA.UiBridge.Bridge.OnActivity(this, MELSAVIA.Resources.Strings.Switching_flow_detection);

            #region pump start

            // start the pump
            if (ProcessData.inPath.Pump is IPumpFM)
                ((IPumpFM)ProcessData.inPath.Pump).TurnOn(test.PumpPower);

            // Switches on the pump valve; the loop waits for ValvesSet and reports the preparing
            // progress on each cycle.
            State.Create(string.Format("{0}({1}) : Start the pump", test.Method, test.Name))
                .AddOperation(checkUiOp)
                .AddOperations(continuousMeasureOps)
                .AddOperations(divOps)
                .AddOperation(cb.SetValvesOp(ProcessData.inPath.Pump, null))//open the pump valve
                .EnterState();

            do
            {
                evts = StateMachine.WaitRunDevsRunOps(false);
                Bridge.OnTestProgress(this, new TestProgressEventArgs(test, repetitionNr, Progress.TestPreparing));
                if (TestAndLogUiCmdStop(test, evts))
                {
                    ret = Event.UiCmdStop;
                    goto Conclude;
                }
            } while (!evts.Contains(Event.ValvesSet));

            #endregion initial flow
            // Regulates to the initial range InitQfrom..InitQto with a 300 ms timeout. The loop
            // ends on Next or FlowReached, and a regulation-valve timeout becomes a
            // RecoverableError.
            State.Create(string.Format("{0}({1}) : Set the initial flow", test.Method, test.Name))
                .AddOperation(checkUiOp)
                .AddOperations(continuousMeasureOps)
                .AddOperations(divOps)
                .AddOperation(ProcessData.outPath.RegValve.SetFlowAndMeasureOp(ProcessData.outPath.FlowMeter, methodCfg.TestParams.InitQfrom, methodCfg.TestParams.InitQto, ProcessData.RefFlow, 300, test.ShortPulses))    // flowMeter.ReadFlowOp(flowFrom, flowTo, refFlow,timeouts : in ms))
                .EnterState();
            do
            {
                evts = StateMachine.WaitRunDevsRunOps(false);
                Bridge.OnTestProgress(this, new TestProgressEventArgs(test, repetitionNr, Progress.TestPreparing));
                if (TestAndLogUiCmdStop(test, evts))
                {
                    // This exit and the timeout exit below report their outcome to the caller.
                    ret = Event.UiCmdStop;
                    goto Conclude;
                }
                if (evts.Contains(Event.RegulValveTimeOut))
                {
                    MELSAVIA.UiBridge.Bridge.OnError(this, MELSAVIA.Resources.Strings.Flow_adjustment_failed);
                    ret = Event.RecoverableError;
                    goto Conclude;
                }
            } while (!evts.Contains(Event.Next) && !evts.Contains(Event.FlowReached));

            // When the flow was reached without Next, registers, temperatures, pressures and
            // ambient values are read once before the valve starts stepping.
            if (!evts.Contains(Event.Next))
            {
                Event readResult = ReadRegistersTempPressAmbient(divOps, false);
                if (readResult == Event.UiCmdStop || readResult == Event.Error)
                {
                    ret = readResult;
                    goto Conclude;
                }
            }


            #region change flow

            // timeBuf receives the reference flow and flowBuf the pulse rate of the meter's second
            // counter. Slot 0 of timeBuf starts with the current reference flow, and all other
            // slots start at 0.
            double[] timeBuf = new double[DetectionBufferSize];
            double[] flowBuf = new double[DetectionBufferSize];
            timeBuf[0] = ProcessData.RefFlow.Val;
            flowBuf[0] = 0;
            // tStart is used only for the elapsed time shown in the detection log lines.
            int tStart = StateMachine.Time;
            int tLastRead = StateMachine.Time;
            // The valve step per iteration is 5 * RateOfChange, positive for rise detection and
            // negative for fall detection. Example: RateOfChange 0.2 gives +1.0 for rise and -1.0
            // for fall.
            float amp_between = riseDetection ? 0.05f : -0.05f;
            amp_between *= 100 * methodCfg.TestParams.RateOfChange;
            bool detectedFlowBelowTarget = false;
            bool detectedFlowAboveTarget = false;
            double detectedFlow = 0;
            // Detection is held off until more than 15 time units have passed since this moment;
            // StateMachine.Time counts seconds, as the remaining-time display divides it by 60.
            int changeStartTime = StateMachine.Time;

            Bridge.OnTestProgress(this, new TestProgressEventArgs(test, repetitionNr, Progress.TestPreparing));
            {
                // Each iteration moves the valve one step, waits for PositionReached, reads the
                // registers, pushes one new sample into both buffers and then tests for the
                // switch. It repeats until one of the two detection flags becomes true.
                do
                {
                    #region RV  Move
                    State.Create(string.Format("{0}({1}) : Change the RV position", test.Method, test.Name))
                        .AddOperation(checkUiOp)
                        .AddOperations(continuousMeasureOps)
                        .AddOperations(divOps)

                       .AddOperation(ProcessData.outPath.RegValve.ChangeRegValvePositionOp(amp_between))
                       .EnterState();
                    #endregion RV change
                    // Unlike the earlier waits, an Error event here also ends the test, so a
                    // failing valve step does not loop forever.
                    do
                    {
                        evts = StateMachine.WaitRunDevsRunOps(false);
                        Bridge.OnTestProgress(this, new TestProgressEventArgs(test, repetitionNr, Progress.TestPreparing));
                        if (evts.Contains(Event.Error))
                        {
                            ret = Event.Error;
                            goto Conclude;
                        }
                        if (TestAndLogUiCmdStop(test, evts))
                        {
                            ret = Event.UiCmdStop;
                            goto Conclude;
                        }
                    } while (!evts.Contains(Event.PositionReached));


                    //note: first time this function is called (after the first novalve) we are reading registers that may take time to load...

                    for (int k = 0; k < (2 * Data.CompoundWMsCount); k++)
                        initPulses[k] = ProcessData.RegisterReaders[k].WMPulses;

                    // The pulse counts taken just before this read serve as the baseline. The
                    // difference afterwards is the number of pulses counted during the read.
                    Event readResult = ReadRegistersTempPressAmbient(divOps, false);
                    if (readResult == Event.UiCmdStop || readResult == Event.Error)
                    {
                        ret = readResult;
                        goto Conclude;
                    }

                    // Readers come in pairs per position, with A at 2*i and B at 2*i+1, so this
                    // picks B. Part 0 or 1 gives index 1, and part 3 gives index 5.
                    int usedIndex = Math.Max(0, test.Part - 1) * 2 + 1; //we use the pulses from the second sensor
                    double p4 = ProcessData.RegisterReaders[usedIndex].WMPulses - initPulses[usedIndex];//pulse count when test started for counter B
                    // Shifts both buffers one slot toward the old end and drops the oldest sample,
                    // so slot 0 is free for the newest.
                    for (int k = DetectionBufferSize - 1; k >= 1; k--)
                    {
                        timeBuf[k] = timeBuf[k - 1];
                        flowBuf[k] = flowBuf[k - 1];
                    }  //note: index *[0] is most recent, [N-1} is the oldest
                    // Converts the board's reference frequency to a flow with the meter's nominal
                    // ratio, e.g. 500 Hz * 10 / 1000 Hz = 5.
                    timeBuf[0] = (cb.RefFrequency * ProcessData.outPath.FlowMeter.NominalFlow) / ProcessData.outPath.FlowMeter.NominalFreq;
                    // Pulses of counter B divided by the time since the previous sample; tLastRead
                    // then moves to now for the next division.
                    flowBuf[0] = p4 / (StateMachine.Time - tLastRead);
                    tLastRead = StateMachine.Time;

                    //this is detection
                    if (StateMachine.Time - changeStartTime > 15) //give it a few seconds to stabilize...
                    {
                        //get kernels of  DetectionKernelSize
                        //0 ... DetectionKernelSize - 1 correspond to the most recent values
                        //DetectionKernelSize - 1 ... DetectionBufferSize - 1 correspond to the older values
                        if (timeBuf[0] > 0 && timeBuf[DetectionBufferSize - 1] > 0)
                        {
                            // The older kernel takes slots 10..20 (kernel0) and the newer one
                            // slots 0..10 (kernel1).
                            double[] timeKernel0 = new double[DetectionKernelSize];
                            double[] timeKernel1 = new double[DetectionKernelSize];
                            double[] freqKernel0 = new double[DetectionKernelSize];
                            double[] freqKernel1 = new double[DetectionKernelSize];
                            for (int i = 0; i < DetectionKernelSize; i++)
                            {
                                timeKernel0[i] = timeBuf[DetectionKernelSize - 1 + i];
                                freqKernel0[i] = flowBuf[DetectionKernelSize - 1 + i];
                                timeKernel1[i] = timeBuf[i];
                                freqKernel1[i] = flowBuf[i];
                            }
                            //sort kernels
                            //as several points get replaced after detection, keep for log
                            Array.Sort(timeKernel0);
                            // After sorting, the smallest and largest values are replaced by 0 and
                            // the sum is divided by 9, which is a mean without the two extremes.
                            // Example: ten values of 10 and one of 50 give 90 / 9 = 10, so a
                            // single glitch cannot move the average.
                            Array.Sort(timeKernel1);
                            timeKernel0[0] = 0;
                            timeKernel1[0] = 0;
                            timeKernel0[DetectionKernelSize - 1] = 0;
                            timeKernel1[DetectionKernelSize - 1] = 0;
                            double timeP99 = 0;  //maybe a bit exaggerated. could be just the max, but this mens (for example) 1 glitch can trigger detection...
                            double timeP01 = 0;
                            foreach (double d in timeKernel0) timeP99 += d; //sum up the values
                            foreach (double d in timeKernel1) timeP01 += d;
                            // timeP99 is the trimmed mean of the older kernel and timeP01 that of
                            // the newer one.
                            timeP99 /= DetectionKernelSize - 2;            //divide by number of values
                            timeP01 /= DetectionKernelSize - 2;              //divide by number of values                  
                            {
                                double freqP00 = 0;
                                double freqP11 = 0;

                                foreach (double f in freqKernel0) freqP00 += f; //sum up the values for qrise calibration calculation
                                foreach (double f in freqKernel1) freqP11 += f;  //sum up the values for qfall calibration calculation

                                // The frequency averages use all 11 samples untrimmed: freqP00 is
                                // the older mean and freqP11 the newer one.
                                freqP00 /= DetectionKernelSize;            //divide by number of values
                                freqP11 /= DetectionKernelSize;              //divide by number of values 
                                // In this log line aveFlowB and aveFreqB are the older means,
                                // aveFlowA and aveFreqA the newer ones.
                                MELSAVIA.UiBridge.Bridge.OnCompoundDetection(this
                                    , string.Format("time={0}, flow{1}, aveFlowB={2}, aveFlowA={3}, pulseFreq={4}, aveFreqB={5}, aveFreqA={6}"
                                    , StateMachine.Time - tStart
                                    , timeBuf[0].ToString("F2")
                                    , timeP99.ToString("F2")
                                    , timeP01.ToString("F2")
                                    , flowBuf[0].ToString("F2")
                                    , freqP00.ToString("F2")
                                    , freqP11.ToString("F2")));

                                // UseAinsteadOfB selects the newer flow mean instead of the older
                                // one, and the configured shift is then added. The value is
                                // recomputed on every pass, so the pass that ends the loop decides
                                // the result.
                                detectedFlow = methodCfg.TestParams.UseAinsteadOfB ? timeP01 : timeP99;
                                detectedFlow += methodCfg.TestParams.DetectedFlowShift;

                                //detection
                                if (riseDetection)
                                {
                                    // For rising flow the switch counts as found when the newer
                                    // pulse rate drops more than the threshold below the older
                                    // one; e.g. threshold 0.1 and an older rate of 50 trigger
                                    // below 45. It also stops once the mean of both flow averages
                                    // passes TargetQ.
                                    detectedFlowBelowTarget = freqP11 < freqP00 * (1 - methodCfg.TestParams.DetectionThreshold);
                                    detectedFlowAboveTarget = (timeP99 + timeP01) / 2 > methodCfg.TestParams.TargetQ;
                                }
                                else
                                {
                                    // For falling flow the newer rate must exceed (older +
                                    // OffsetPulsesFreq) * (1 + threshold); e.g. 20, 2 and 0.1 give
                                    // 24.2. It also stops once the mean flow falls below TargetQ.
                                    detectedFlowBelowTarget = freqP11 > (freqP00 + methodCfg.TestParams.OffsetPulsesFreq) * (1 + methodCfg.TestParams.DetectionThreshold);
                                    detectedFlowAboveTarget = (timeP99 + timeP01) / 2 < methodCfg.TestParams.TargetQ;
                                }
                            }
                        }
                    }

                } while (!detectedFlowBelowTarget && !detectedFlowAboveTarget);
            }
            // Only the value matching the detection direction is stored; the other one stays at
            // the 0 set before detection.
            if (riseDetection)
                Qrise = detectedFlow;
            else
                Qfall = detectedFlow;
            Bridge.OnCompoundDetection(this, "detected flow=" + detectedFlow.ToString("F2"));

            //**** At this point Qrise or Qfall is known but the flow has not been changed yet
            // now the measurement with the new flow before the RV is moved back

            //Flow parameters
            double newFlowFrom;//flow parameters
            double newFlowTo;
            bool doBackStep;

            // Qfrom and Qto are percentages of the detected flow, e.g. detected 10 with 80 % and
            // 90 % gives 8..9. The back step is taken when the product of the percentages is below
            // 100*100 for rise detection (7200 < 10000 here) or above it for fall detection.
            if (test.IsFromToInPct)
            {
                newFlowFrom = detectedFlow * test.Qfrom / 100.0;
                newFlowTo = detectedFlow * test.Qto / 100.0;
                doBackStep = (riseDetection && ((test.Qfrom * test.Qto) < (100.0 * 100.0))) ||
                    (!riseDetection && ((test.Qfrom * test.Qto) > (100.0 * 100.0)));
            }
            else
            {
                // In absolute mode Qfrom and Qto are offsets from the detected flow. The back step
                // follows the sign of their sum, e.g. -1 and -0.5 sum to -1.5, so a rise test
                // steps back.
                newFlowFrom = detectedFlow + test.Qfrom;
                newFlowTo = detectedFlow + test.Qto;
                doBackStep = (riseDetection && ((test.Qfrom + test.Qto) < (0.0))) ||
                    (!riseDetection && ((test.Qfrom + test.Qto) > (0.0)));
            }


            // The mean of the target range divided by 3.6 gives the time to pass the test volume.
            // Example: 8..9 gives 17 / 7.2 ≈ 2.36, and 100 / 2.36 ≈ 42.4 s.
            double avFlow = (newFlowFrom + newFlowTo) / (3.6 * 2);
            double tRemaining = test.Volume / avFlow;
            Bridge.OnFlowDetected(this, new FlowDetectedEventArgs(detectedFlow, newFlowFrom, newFlowTo, tRemaining, 0));

            Bridge.OnTestProgress(this, new TestProgressEventArgs(test, repetitionNr, Progress.TestInProgress));


            // The back step first returns to the initial flow range and only then goes to the test
            // flow, so the test flow is approached from the side where the valve started.
            if (doBackStep)
            {
                #region back up for small volumes
                State.Create(string.Format("{0}({1}) : Switching flow detected, going back", test.Method, test.Name))
                    .AddOperation(checkUiOp)
                    .AddOperations(continuousMeasureOps)
                    .AddOperations(divOps)
                    .AddOperation(cb.SetFlowOp(methodCfg.TestParams.InitQfrom, methodCfg.TestParams.InitQto, ProcessData.RefFlow, 300))        // cb.SetFlowOp(flowFrom, flowTo, refFlow, timeouts : in ms)
                    .EnterState();
                // This wait ends only on FlowReached. A stop or a valve timeout ends the test, but
                // an Error event does not end it here.
                do
                {
                    evts = StateMachine.WaitRunDevsRunOps(false);
                    Bridge.OnTestProgress(this, new TestProgressEventArgs(test, repetitionNr, Progress.TestInProgress));

                    if (TestAndLogUiCmdStop(test, evts))
                    {
                        ret = Event.UiCmdStop;
                        goto Conclude;
                    }
                    if (evts.Contains(Event.RegulValveTimeOut))
                    {
                        MELSAVIA.UiBridge.Bridge.OnError(this, MELSAVIA.Resources.Strings.Flow_adjustment_failed);
                        ret = Event.RecoverableError;
                        goto Conclude;
                    }
                } while (!evts.Contains(Event.FlowReached));
                #endregion
            }
            #endregion

            #region movement to test

            // move toward the test (flow) and restart the measurement
            State.Create(string.Format("{0}({1}) : Going to the test flow", test.Method, test.Name))
                .AddOperation(checkUiOp)
                .AddOperations(continuousMeasureOps)
                .AddOperations(divOps)
                .AddOperation(ProcessData.outPath.RegValve.SetFlowOp(ProcessData.outPath.FlowMeter, newFlowFrom, newFlowTo, ProcessData.RefFlow, 300, 0))
                .EnterState();
            // Regulates to the range derived from the detected flow with a 300 ms timeout, and
            // waits for FlowReached. Error, stop and valve timeout each end the test with their
            // own event.
            do
            {
                evts = StateMachine.WaitRunDevsRunOps(false);
                Bridge.OnTestProgress(this, new TestProgressEventArgs(test, repetitionNr, Progress.TestInProgress));
                if (evts.Contains(Event.Error))
                {
                    ret = Event.Error;
                    goto Conclude;
                }
                if (TestAndLogUiCmdStop(test, evts))
                {
                    ret = Event.UiCmdStop;
                    goto Conclude;
                }
                if (evts.Contains(Event.RegulValveTimeOut))
                {
                    MELSAVIA.UiBridge.Bridge.OnError(this, MELSAVIA.Resources.Strings.Flow_adjustment_failed);
                    ret = Event.RecoverableError;
                    goto Conclude;
                }
            } while (!evts.Contains(Event.FlowReached));

            #endregion

            // wait till stable flow and record the temperature & pressure
            int tFs = StateMachine.Time - tStart1;
            // tFs is the time spent from the start of the wet phase until the test flow was
            // reached.
            MELSAVIA.UiBridge.Bridge.OnActivity(this, MELSAVIA.Resources.Strings.Measuring_the_weight);

            // Writes the header for the start-mass logging, using the heat-meter layout when a
            // heat-meter path exists.
            LogProcessDataTestInfo(processDataLogger, test.Procedure.Name, test.Name);
            if (ProcessData.heatMetersPath == null)
                LogProcessDataHeader(processDataLogger, "Start mass");
            else
                LogProcessDataHeaderHeatMeters(processDataLogger, "Start mass");

            // measure start mass
            state = State.Create(Resources.Strings.Measure_the_mass)
                .AddOperation(checkUiOp)
                .AddOperations(continuousMeasureOps)
                .AddOperations(divOps)
                .AddOperation(scale.ReadStableMassOp(ref ProcessData.StartMass, test.TimeFlow2Mass, test.MassMethod, test.MassRepeats, test.MassSpread))
                .AddOperation(processDataLoggingOp)
                .EnterState();
            // Waits for a stable start mass; ScaleDone or Next ends the wait, and a scale timeout
            // becomes a RecoverableError.
            do
            {
                evts = StateMachine.WaitRunDevsRunOps(false);
                if (evts.Contains(Event.Error))
                {
                    ret = Event.Error;
                    goto Conclude;
                }
                if (TestAndLogUiCmdStop(test, evts))
                {
                    ret = Event.UiCmdStop;
                    goto Conclude;
                }
                if (evts.Contains(Event.ScaleTimeout))
                {
                    Bridge.OnError(this, MELSAVIA.Resources.Strings.Mass_measurement_timeout);
                    ret = Event.RecoverableError;
                    goto Conclude;
                }
            } while (!(evts.Contains(Event.ScaleDone) || evts.Contains(Event.Next)));


            // collect start measurements
            int tMs = StateMachine.Time;
            // tMs marks the start mass and pairs with tMe after the end mass to give the time over
            // which evaporation is counted.
            Bridge.OnActivity(this, MELSAVIA.Resources.Strings.Test_in_progress);
            // The remaining-time display counts down from this point, e.g. tRemaining 42.4
            // converts to 42 seconds after now.
            int tSet = StateMachine.Time + Convert.ToInt32(tRemaining);      // measure for at least volume/ref flow or flow/ref_flow

            // Statistics collection starts just before the test state, so RefFlowStat holds only
            // samples taken during the test itself.
            ProcessData.StartNewStatistics(ProcessData.outPath.FlowMeter, ProcessData.BatchRslts.Batch.BatchNr, test, repetitionNr, 0);
            //new testparams for divertors
            ProcessData.DiverterStart.Start(ProcessData.BatchRslts.Batch.BatchNr, test.Name, repetitionNr);
            // Both diverter recorders are started with the batch number, test name and repetition
            // before the flying start/stop operation receives them.
            ProcessData.DiverterEnd.Start(ProcessData.BatchRslts.Batch.BatchNr, test.Name, repetitionNr);

            // The flying start/stop operation runs the actual test at the new flow range for
            // setTimeMs, with the two diverter recorders passed to it.
            State.Create(Resources.Strings.Start_the_test)
                .AddOperation(checkUiOp)
                .AddOperations(continuousMeasureOps)
                .AddOperations(divOps)
                .AddOperation(cb.FlyingStartStopTestOp(test, newFlowFrom, newFlowTo, setTimeMs, true, isDelayedStart, false, 0, true, ProcessData.DiverterStart, ProcessData.DiverterEnd))
                .AddOperation(processDataLoggingOp)
                .EnterState();
            // OpArgumentError is checked first so a rejected operation argument is reported as
            // such. Each cycle refreshes the reference frequency and flow, updates statistics and
            // shows the remaining time, e.g. 135 shows as "2 min 15 sec".
            do
            {
                evts = StateMachine.WaitRunDevsRunOps(false);
                if (evts.Contains(Event.OpArgumentError))
                {
                    ret = Event.OpArgumentError;
                    goto Conclude;
                }
                if (evts.Contains(Event.Error))
                {
                    ret = Event.Error;
                    goto Conclude;
                }
                if (TestAndLogUiCmdStop(test, evts))
                {
                    ret = Event.UiCmdStop;
                    goto Conclude;
                }
                int remainTime = Math.Max(tSet - StateMachine.Time, 0);
                if (remainTime > 60)
                    Bridge.OnActivity(this, string.Format("{0} ... {1} {2} {3} {4}", MELSAVIA.Resources.Strings.Test_in_progress, remainTime / 60, "min", remainTime % 60, MELSAVIA.Resources.Strings.sec));
                else
                    Bridge.OnActivity(this, string.Format("{0} ... {1} s", MELSAVIA.Resources.Strings.Test_in_progress, remainTime));

                ProcessData.RefFrequency.Val = cb.RefFrequency;
                ProcessData.RefFlow.Val = ProcessData.outPath.FlowMeter.ReadFlow();
                ProcessData.UpdateAllStatistics();
                MELSAVIA.UiBridge.Bridge.OnTestProgress(this, new TestProgressEventArgs(test, repetitionNr, Progress.TestRunning));
            } while (!evts.Contains(Event.TestCompleted) && !evts.Contains(Event.Next));

            // Ends statistics recording as soon as the test has completed or Next was seen.
            ProcessData.StopRecordingStatistics();

            // disable all devices ?
            if (isLastRepetition && ProcessData.transitionAfter is null)
            {
                // Applies the default valve set after the last repetition when no transition
                // follows. This runs before the end mass is read.
                if (ProcessData.inPath.Pump is IPumpFM)
                    ((IPumpFM)ProcessData.inPath.Pump).TurnOff();

                State.Create(string.Format("SequenceBase : Transition : TestEnd - Default action"))
                    .AddOperation(checkUiOp)
                    .AddOperations(continuousMeasureOps)
                    .AddOperation(cb.SetValvesOp(StateMachine.DefaultValvesOpen, StateMachine.DefaultValvesClose))
                    .EnterState();
                do
                {
                    evts = StateMachine.WaitRunDevsRunOps(false);

                    if (evts.Contains(Event.Error))
                    {
                        ret = Event.Error;
                        goto Conclude;
                    }
                    if (TestAndLogUiCmdStop(test, evts))
                    {
                        ret = Event.UiCmdStop;
                        goto Conclude;
                    }
                } while (!evts.Contains(Event.ValvesSet));
            }

            // measure mass
            MELSAVIA.UiBridge.Bridge.OnActivity(this, MELSAVIA.Resources.Strings.Measuring_the_weight);
            // The end-mass state omits the camera operations and the process-data logging that the
            // start-mass state included.
            state = State.Create(string.Format("{0}({1}) : Measuring the mass", test.Method, test.Name))
                .AddOperation(checkUiOp)
                .AddOperations(continuousMeasureOps)
                .AddOperation(scale.ReadStableMassOp(ref ProcessData.EndMass, test.TimeStop2Mass, test.MassMethod, test.MassRepeats, test.MassSpread))
                .EnterState();
            do
            {
                evts = StateMachine.WaitRunDevsRunOps(false);
                if (evts.Contains(Event.Error))
                {
                    ret = Event.Error;
                    goto Conclude;
                }
                if (TestAndLogUiCmdStop(test, evts))
                {
                    ret = Event.UiCmdStop;
                    goto Conclude;
                }
                if (evts.Contains(Event.ScaleTimeout))
                {
                    Bridge.OnError(this, MELSAVIA.Resources.Strings.Mass_measurement_timeout);
                    ret = Event.RecoverableError;
                    goto Conclude;
                }
            } while (!(evts.Contains(Event.ScaleDone) || evts.Contains(Event.Next)));

            // Time of the end mass; the gap to tMs later feeds the evaporation correction.
            int tMe = StateMachine.Time;
            log.WarnFormat("End mass = {0}kg", ProcessData.EndMass);
            ProcessData.TestEndTime = DateTime.Now;

            // drain ?
            if (test.DoDrainingAfter)
            {
                // Unlike the other valve waits, this one ends as soon as a cycle stops reporting
                // ValvesBusy, not on ValvesSet.
                state = State.Create(string.Format("{0}({1}) : Open the drain valve", test.Method, test.Name))
                    .AddOperation(checkUiOp)
                    .AddOperation(((Rig.GenericDevices.IValveControl)StateMachine.ControlBoardMain).SetValvesOp(scale.DrainValve, null))
                    .AddOperations(continuousMeasureOps)
                    .EnterState();
                do
                {
                    evts = StateMachine.WaitRunDevsRunOps(false);
                    if (evts.Contains(Event.Error))
                    {
                        ret = Event.Error;
                        goto Conclude;
                    }
                    if (TestAndLogUiCmdStop(test, evts))
                    {
                        ret = Event.UiCmdStop;
                        goto Conclude;
                    }

                } while (evts.Contains(Event.ValvesBusy));
            }

            Bridge.OnActivity(this, MELSAVIA.Resources.Strings.Test_completed);

            // stop the pump
            if (ProcessData.inPath.Pump is IPumpFM)
                ((IPumpFM)ProcessData.inPath.Pump).TurnOff();

            // Closes the pump valve after every repetition. The last-repetition block further down
            // closes it again on the same path.
            State.Create(Resources.Strings.Stop_the_pump)
                .AddOperation(checkUiOp)
                .AddOperations(continuousMeasureOps)
                .AddOperation(cb.SetValvesOp(null, ProcessData.inPath.Pump))//close the pump valve
                .EnterState();
            do
            {
                evts = StateMachine.WaitRunDevsRunOps(false);
                if (evts.Contains(Event.Error))
                {
                    ret = Event.Error;
                    goto Conclude;
                }
                if (TestAndLogUiCmdStop(test, evts))
                {
                    ret = Event.UiCmdStop;
                    goto Conclude;
                }
            } while (!evts.Contains(Event.ValvesSet));

            // All board activity is stopped before results are computed from counters such as
            // TestTime and RefPulses.
            cb.StopAll(false);

            // Results are computed only when the begin form was not closed with Stop; otherwise
            // the run ends as UiCmdStop.
            if (UIFlowControl.Stop != WaitBeginFormClosed())
            {
                // When no result record exists for this name and part, nothing is computed, but
                // the finish is still reported and a CSV line is written.
                TestRslt testResult = ProcessData.BatchRslts.GetTestRslt(testName, test.Part);
                bool finishEarly = false;

                if (testResult != null)
                {
                    Results.Utils.GetCounterStates(testResult, Program.LocalSettings.Counters);
                    UpdateTempPressDensAmb(testResult);
                    // Records the class that implements the configured method, looked up from the
                    // test's method name.
                    testResult.MethodClass = MelsaviaComponents.FindComponent(test.Method).ClassName;

                    // times
                    testResult.StartTime = ProcessData.TestStartTime;
                    testResult.EndTime = ProcessData.TestEndTime;
                    testResult.Qdetected = detectedFlow;
                    // Seconds from the start of the wet phase until the test flow was reached.
                    testResult.FlowSetTime = tFs;
                    testResult.TestTime = cb.TestTime;
                    // Reference pulses counted by the board during the test; every volume and flow
                    // below is based on this count and TestTime.
                    testResult.PulsesMaster = Convert.ToDouble(cb.RefPulses);
                    // mass
                    testResult.MassStartRaw = ProcessData.StartMass.Val;
                    testResult.MassEndRaw = ProcessData.EndMass.Val;
                    // Time between the start and end mass readings, used to scale the evaporation
                    // correction.
                    testResult.TimeBtwnMassMsrmnts = tMe - tMs;
                    // volume (refers to corrected at flow temperature)
                    testResult.ConstMasterRaw = ProcessData.outPath.FlowMeter.LtrPerPulse;
                    testResult.VolumeMaster = testResult.ConstMasterRaw * testResult.PulsesMaster;
                    // Mean reference flow in m³/h from litres over seconds, e.g. 100 L in 60 s
                    // gives 6.0. It selects the corrected meter constant and the diverter
                    // correction.
                    double avgFlowRefCorr = 3.6 * testResult.VolumeMaster / testResult.TestTime;
                    // corrections
                    testResult.MassStart = MeasurementCorrection.CorrectedValue(testResult.MassStartRaw, scale.Corrections);
                    // Both masses pass through the scale's correction table. Evaporated water is
                    // then added back to the mass difference before it becomes a volume.
                    testResult.MassEnd = MeasurementCorrection.CorrectedValue(testResult.MassEndRaw, scale.Corrections);
                    testResult.MassOfEvapWater = testResult.TimeBtwnMassMsrmnts * ProcessData.outPath.Scale.EvaporationRate(testResult.TempDivMean);
                    double massDeltaStartEnd = testResult.MassEnd - testResult.MassStart + testResult.MassOfEvapWater;
                    testResult.ConstMasterCorr = ProcessData.outPath.FlowMeter.LtrPerPulseCorrected(avgFlowRefCorr, testResult.TempDownMean);
                    // Converts the corrected mass difference with the batch buoyancy factor and
                    // the line density into litres; this is the reference volume that every error
                    // is judged against.
                    testResult.VolumeCTV = 1000.0 * testResult.Batch.Buoyancy * massDeltaStartEnd / testResult.DensityLine;
                    //diverter
                    if (ProcessData.outPath.Diverter != null)
                    {
                        // When TestTime is too small, the correction is skipped to avoid dividing
                        // by it. Otherwise the volume is scaled by (T + correction) / T, e.g. 60 s
                        // and 0.1 s give ×1.00167.
                        if (testResult.TestTime > float.Epsilon)
                        {
                            testResult.TestTimeCorrection = ProcessData.outPath.Diverter.TestTimeCorrection(avgFlowRefCorr);
                            testResult.VolumeCTV *= testResult.TestTime + testResult.TestTimeCorrection;
                            testResult.VolumeCTV /= testResult.TestTime;
                        }
                    }

                    // Reference flow in m³/h taken from the corrected volume rather than from the
                    // pulse count.
                    testResult.Flow = 3.6 * testResult.VolumeCTV / testResult.TestTime;
                    testResult.ErrorMaster = Formulas.ErrorFromVolumes(testResult.VolumeMaster, testResult.VolumeCTV);

                    // With no reference volume the temperature-corrected constant is used.
                    // Otherwise the raw constant is scaled by the ratio of reference to master
                    // volume, e.g. 0.01 * 101 / 100 = 0.0101.
                    testResult.ConstMaster = (testResult.VolumeMaster == 0)
                        ? testResult.ConstMasterCorr
                        : testResult.ConstMasterRaw * testResult.VolumeCTV / testResult.VolumeMaster;

                    // flow @ meter end conditions
                    testResult.FlowMean = Convert.ToSingle(testResult.ConstMaster * ProcessData.RefFlowStat.Average / testResult.ConstMasterRaw);
                    // Every flow statistic is scaled by ConstMaster / ConstMasterRaw, so mean,
                    // first, last, min and max all reflect the same calibration of the master
                    // meter.
                    testResult.FlowStart = Convert.ToSingle(testResult.ConstMaster * ProcessData.RefFlowStat.First / testResult.ConstMasterRaw);
                    testResult.FlowEnd = Convert.ToSingle(testResult.ConstMaster * ProcessData.RefFlowStat.Last / testResult.ConstMasterRaw);
                    testResult.FlowMin = Convert.ToSingle(testResult.ConstMaster * ProcessData.RefFlowStat.Min / testResult.ConstMasterRaw);
                    testResult.FlowMax = Convert.ToSingle(testResult.ConstMaster * ProcessData.RefFlowStat.Max / testResult.ConstMasterRaw);

                    // diverter
                    testResult.DiverterStart = ProcessData.outPath.Diverter != null ? ProcessData.outPath.Diverter.SwitchTimeStart.Val : 0;
                    // Only the diverter's overall switch times are recorded; the 10/50/90 %
                    // sub-times are set to 0.
                    testResult.DivStart10 = 0;
                    testResult.DivStart50 = 0;
                    testResult.DivStart90 = 0;
                    testResult.DiverterEnd = ProcessData.outPath.Diverter != null ? ProcessData.outPath.Diverter.SwitchTimeEnd.Val : 0;
                    testResult.DivEnd90 = 0;
                    testResult.DivEnd50 = 0;
                    testResult.DivEnd10 = 0;
                    log.DebugFormat("Diverter switch time [s]: Start: {0}ms ({1} {2} {3}) End: {4}ms ({5} {6} {7})",
                        (testResult.DiverterStart * 1000).ToString("F0"),
                        testResult.DivStart10,
                        testResult.DivStart50,
                        testResult.DivStart90,
                        (testResult.DiverterEnd * 1000).ToString("F0"),
                        testResult.DivEnd90,
                        testResult.DivEnd50,
                        testResult.DivEnd10);

                    // error flags
                    long infoFlags = 0;
                    // Without an error-flag component both the flags and finishEarly stay at 0 and
                    // false. Otherwise GetErrorFlags may ask for the remaining repetitions to be
                    // skipped through finishEarly.
                    testResult.ErrorFlags = ProcessData.ErrorFlagsComp == null ? 0 : ProcessData.ErrorFlagsComp.GetErrorFlags(testResult, true, false,
                        testResult.DiverterStart, testResult.DiverterEnd, out infoFlags, out finishEarly);
                    testResult.InfoFlags = infoFlags;

                    // Only positions whose part number is compatible with the test get results;
                    // each position has records for sensor A, sensor B and the compound.
                    for (int i = 0; i < ProcessData.BatchRslts.WMPositionsCount; i++)
                    {
                        if (test.IsPartCompatible(Utils.PartNr(i + 1, ProcessData.BatchRslts.Batch.Compound)))
                        {
                            MeterTestRslt meterTestRsltA = ProcessData.BatchRslts.GetMeterTestRslt(testName, i, CompoundMeterId.A);
                            MeterTestRslt meterTestRsltB = ProcessData.BatchRslts.GetMeterTestRslt(testName, i, CompoundMeterId.B);

                            for (int j = 0; j <= 1; j++)
                            {
                                // Reader 2*i is sensor A and 2*i+1 is sensor B at position i, the
                                // same pairing the detection used to pick counter B.
                                IRegReader reader = ProcessData.sensPath.RegisterReaders[2 * i + j];
                                MeterTestRslt meterTestRslt = (j == 0) ? meterTestRsltA : meterTestRsltB;
                                if ((meterTestRslt != null) && (reader != null))
                                {
                                    meterTestRslt.RegReaderType = (int)reader.RegisterReaderType;
                                    meterTestRslt.PulsesPerLiter = reader.PulsesPerLtr;
                                    // With SupressTrills the A sensor's pulses count as 0, so the
                                    // compound volume comes from B alone.
                                    meterTestRslt.PulsesMeter = (j == 0 && methodCfg.TestParams.SupressTrills) ? 0 : Convert.ToDouble(reader.WMPulses);
                                    meterTestRslt.PulsesMaster = Convert.ToDouble(reader.WMRefPulses);
                                    meterTestRslt.TestTime = cb.TestTime;

                                    // for now dicrete "start" and "end" params are not used
                                    meterTestRslt.VolumeStart = 0;
                                    meterTestRslt.VolumeEnd = 0;

                                    meterTestRslt.VolumeRef = testResult.VolumeCTV;
                                    // Rescales the meter pulses from the reader's own reference
                                    // count to the bench's count, e.g. 990 * 1010 / 1000 = 999.9.
                                    // The records then share one reference, and a reader with no
                                    // reference pulses keeps its raw pulses.
                                    if (meterTestRslt.PulsesMaster != 0)
                                    {
                                        meterTestRslt.PulsesMeter *= testResult.PulsesMaster / meterTestRslt.PulsesMaster;
                                        meterTestRslt.PulsesMaster = testResult.PulsesMaster;
                                    }
                                    meterTestRslt.VolumeMeter = meterTestRslt.PulsesMeter * reader.LtrsPerPulse;
                                    meterTestRslt.Error = Formulas.ErrorFromVolumes(meterTestRslt.VolumeMeter, testResult.VolumeCTV);
                                }
                            }

                            // sum
                            MeterTestRslt meterTestRsltCmd = ProcessData.BatchRslts.GetMeterTestRslt(testName, i, CompoundMeterId.Compound);
                            // The compound record is filled only when all three records exist. Its
                            // volume is the sum of A and B, and its error is taken against the
                            // same reference volume.
                            if (meterTestRsltCmd != null && meterTestRsltA != null && meterTestRsltB != null)
                            {
                                meterTestRsltCmd.VolumeRef = testResult.VolumeCTV;
                                meterTestRsltCmd.VolumeMeter = meterTestRsltA.VolumeMeter + meterTestRsltB.VolumeMeter;
                                meterTestRsltCmd.PulsesMaster = testResult.PulsesMaster;
                                meterTestRsltCmd.TestTime = testResult.TestTime;
                                meterTestRsltCmd.Error = Formulas.ErrorFromVolumes(meterTestRsltCmd.VolumeMeter, meterTestRsltCmd.VolumeRef);
                                // Passes when the error lies inside the limits narrowed by the
                                // uncertainty on both sides and no error flags are set. E.g.
                                // limits -2..2 with uncertainty 0.5 accept -1.5..1.5.
                                meterTestRsltCmd.Passed = ((meterTestRsltCmd.Error >= (test.GetErrLimLo(testResult.VolumeCTV, testResult.TestTime) + test.Uncertainty))
                                    &&
                                    (meterTestRsltCmd.Error <= (test.GetErrLimHi(testResult.VolumeCTV, testResult.TestTime) - test.Uncertainty))
                                    &&
                                    testResult.ErrorFlags == 0);
                                // Sensors A and B take the compound verdict; all three records and
                                // the test are marked done.
                                meterTestRsltA.Passed = meterTestRsltB.Passed = meterTestRsltCmd.Passed;
                                meterTestRsltA.TestDone = meterTestRsltB.TestDone = meterTestRsltCmd.TestDone = true;
                                testResult.TestDone = true;

                                // Only the non-zero one of Qrise and Qfall is written, so a value
                                // stored by an earlier test in the other direction is kept.
                                if (Qrise != 0)
                                {
                                    ProcessData.BatchRslts.Batch.WaterMeters[i].QRise = Qrise;
                                }
                                if (Qfall != 0)
                                {
                                    ProcessData.BatchRslts.Batch.WaterMeters[i].QFall = Qfall;
                                }
                            }
                        }
                    }

                    // components
                    testResult.Components = Components.UpdateList(ProcessData.BatchRslts.ComponentsList,
                        new Components(((ProcessData.BenchInfo != null) ? ProcessData.BenchInfo.TestBenchId : 1),
                            ((ProcessData.BenchInfo != null) ? ProcessData.BenchInfo.TestBenchName : "testbench"),
                            (ProcessData.inPath.Pump != null) ? ProcessData.inPath.Pump.Name : string.Empty,
                            (ProcessData.outPath.FlowMeter != null) ? ProcessData.outPath.FlowMeter.Name : string.Empty,
                            (scale != null) ? scale.Name : string.Empty,
                            (ProcessData.outPath.RegValve != null) ? ProcessData.outPath.RegValve.Name : string.Empty,
                            (ProcessData.outPath.Diverter != null) ? ProcessData.outPath.Diverter.Name : string.Empty));

                    // for every water meter result we need to know its sum of error flags in order to define the main one
                    if (ProcessData.ErrorFlagsComp != null && ProcessData.BatchRslts.Batch != null && ProcessData.BatchRslts.Batch.WaterMeters != null)
                    {
                        // Error and info flags are summed per enabled water meter over all its
                        // test results, so each meter's record reflects every test run so far.
                        for (int i = 0; i < ProcessData.BatchRslts.WMPositionsCount; i++)
                        {
                            if (ProcessData.BatchRslts.Batch.WaterMeters[i] != null && ProcessData.BatchRslts.Batch.WaterMeters[i].Disabled == false)
                            {
                                long infoFlagsWM;
                                ProcessData.BatchRslts.Batch.WaterMeters[i].ErrorFlags = ProcessData.ErrorFlagsComp.GetWMtrErrorFlags(ProcessData.BatchRslts.Batch.WaterMeters[i].MeterTestRslts, out infoFlagsWM);
                                ProcessData.BatchRslts.Batch.WaterMeters[i].InfoFlags = infoFlagsWM;
                            }
                        }
                    }

                    // Raised only when a result record was found and filled.
                    Bridge.OnTestCompleted(this, new TestCompletedEventArgs(testName, testResult));
                }

                // report finish
                Bridge.OnTestProgress(this, new TestProgressEventArgs(test, repetitionNr, Progress.TestFinished));
                // A CSV line for this name and part is written even when no result record was
                // found.
                allResults.Info(TestResult2CsvLine(testName, test.Part));

                // After the last repetition, or when the error flags asked to finish early, the
                // pump is switched off and its valve closed. This wait checks for UiCmdStop
                // directly instead of through TestAndLogUiCmdStop.
                if (isLastRepetition || finishEarly)
                {
                    if (ProcessData.inPath.Pump is IPumpFM)
                        ((IPumpFM)ProcessData.inPath.Pump).TurnOff();

                    state = State.Create(string.Format("{0}({1}) : Test(s) completed -> Stopping the pump", test.Method, test.Name))
                        .AddOperation(checkUiOp)
                        .AddOperation(cb.SetValvesOp(null, ProcessData.inPath.Pump))//close the pump valve
                        .EnterState();
                    do
                    {
                        evts = StateMachine.WaitRunDevsRunOps(false);
                        if (evts.Contains(Event.Error))
                        {
                            ret = Event.Error;
                            goto Conclude;
                        }
                        if (evts.Contains(Event.UiCmdStop))
                        {
                            ret = Event.UiCmdStop;
                            goto Conclude;
                        }
                    } while (!evts.Contains(Event.ValvesSet));
                }
                // Set after the shutdown wait, so a stop or error there takes precedence over
                // ErrorFlagsStop.
                if (finishEarly)
                {
                    ret = Event.ErrorFlagsStop;
                }
            }
            else
            {
                // The begin form was closed with Stop, so no results are computed.
                ret = Event.UiCmdStop;
            }
        #endregion
        //note: this goto jumps in time, but variables before jumping are initialized
        Conclude:

            // make sure it is off
            ProcessData.StopRecordingStatistics();
            // Devices are stopped on the last repetition or on any failure or stop event. A Done
            // result on an earlier repetition leaves the board running for the next one.
            if (isLastRepetition || ret == Event.UiCmdStop || ret == Event.OpArgumentError || ret == Event.RecoverableError ||
                ret == Event.ErrorFlagsStop || ret == Event.Error || ret == Event.ConfigurationError)
            {
                cb.StopAll(false);
            }
            // The caller always gets exactly one event: the outcome stored in ret.
            events = new List<Event>() { ret };
            return events;
        }
        #endregion
        #endregion


        /// <summary>
        /// Writes simulated compound results, reports them like a real run and enters a state that
        /// only checks the UI. After one WaitRunDevsRunOps cycle it returns UiCmdStop if a stop was
        /// seen, otherwise Done.
        /// </summary>
        private IList<Event> Simulate(Test test, int repetitionNr, bool isLastRepetition)
        {
            Bridge.OnTestProgress(this, new TestProgressEventArgs(test, repetitionNr, Progress.TestInProgress));

            // The name is matched case-insensitively through ToLower. A name containing "rise" or
            // "steig" passes 0.0 as the last argument, and any other name passes 0.9.
            if (test.Name.ToLower().Contains("rise") || test.Name.ToLower().Contains("steig"))
                MakeSimulatedCompound(test, 1, 0, 0.7f, 0.0f);
            else
                MakeSimulatedCompound(test, 1, 0, 0.7f, 0.9f);

            Bridge.OnTestProgress(this, new TestProgressEventArgs(test, repetitionNr, Progress.TestSimulated));
            Bridge.OnTestCompleted(this, new TestCompletedEventArgs(test.Name, ProcessData.BatchRslts.GetTestRslt(Results.Utils.GetTestName(test.Name, 1, 1), 0)));
            allResults.Info(TestResult2CsvLine(test.Name, 0));

            Bridge.OnActivity(this, string.Format("Simulating {0}", test.Name));

            // move to state
            State.Create(string.Format("{0}({1}) : Simulating {1}", test.Method, test.Name))
                .AddOperation(checkUiOp)
                .EnterState();

            // wait for test done
            IList<Event> evts = StateMachine.WaitRunDevsRunOps(false);
            // Only one cycle is awaited, so a stop issued after that cycle is not seen by this
            // method.
            return new List<Event> { TestAndLogUiCmdStop(test, evts) ? Event.UiCmdStop : Event.Done };

        }
    }
}
