using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using log4net;
using Common;
using Config.Entities;
using MELSAVIA.Boxes;
using MELSAVIA.Rig.Generic;
using MELSAVIA.Rig.GenericDevices;
using MELSAVIA.Rig.TestMethods.iPerlCommunication.iPerlHead;
using Results;
using Results.Output;

namespace MELSAVIA.Rig.Sequences
{
    /// <summary>
    /// The data of the running process, shared by the main sequence, the test sequences (which
    /// derive from it through SequenceBase), the devices and the UI: the paths of the current and
    /// of the next test, the batch results, the last measured values (boxes written by the read
    /// operations), the statistics of a test run and the values shown on the schematic drawing.
    /// All of it is static: there is one process per program.
    /// </summary>
    public class ProcessData
    {
        private static readonly ILog log = LogManager.GetLogger(typeof(ProcessData));

        #region Batch, procedure and bench

        /// <summary>
        /// Results of the running batch (null before the first procedure is started).
        /// </summary>
        public static BatchResults BatchRslts;

        /// <summary>
        /// The procedure selected on the main window when the batch was started.
        /// </summary>
        public static MELSAVIA.UI.ProcedureInfo SelectedProcedure;

        /// <summary>
        /// Order of the running batch, from the procedure selection or from the tracing database.
        /// </summary>
        public static IOrderInfo OrderInfo;

        /// <summary>
        /// Workflow of the order (tracing database), or null.
        /// </summary>
        public static SharedDatabase.WorkflowSummary WorkflowSummary;

        /// <summary>
        /// Bench components found by StateMachine.InitializeBoardEtc (null when the bench has none).
        /// </summary>
        public static IBenchInfo BenchInfo;
        public static IErrorFlags ErrorFlagsComp;
        public static IStatisticsMonitoring StatisticsMonitoringComp;
        public static Output.DB.AlrenoOracle.Database OracleDB;
        public static Output.DB.ProductionTracing.Tracing TracingDB;
        public static IList<IperlHead> IperlHeads = new List<IperlHead>();

        /// <summary>
        /// Test infos of the Oracle designation: as read, and completed for the procedure.
        /// </summary>
        public static IList<AlrenoTestInfo> RawTestInfos;
        public static AlrenoTestInfo[] CompleteTestInfos;

        /// <summary>
        /// Q2 pre-corrections computed from the history of the iPerl meters.
        /// </summary>
        public static bool IsQ2PreCorrectionCalculated;
        public static int CalculatedQ2PreCorrectionLR;
        public static int CalculatedQ2PreCorrectionRL;

        public static FillState FillState = FillState.Empty;

        /// <summary>
        /// Batch number of the running batch, or 0 when no batch has been started.
        /// </summary>
        public static int BatchNr
        {
            get { return (BatchRslts != null && BatchRslts.Batch != null) ? BatchRslts.Batch.BatchNr : 0; }
        }

        /// <summary>
        /// Number of meter positions of the bench (single and compound meters).
        /// </summary>
        public static int WMsCount { get { return Data.WMsCount; } }
        public static int CompoundWMsCount { get { return Data.CompoundWMsCount; } }

        #endregion

        #region Units of the bench

        // Without a bench info component the units are Unit.None; the UI then shows its defaults.
        public static Unit VolumeUnit { get { return BenchInfo != null ? BenchInfo.VolumeUnit : Unit.None; } }
        public static Unit FlowUnit { get { return BenchInfo != null ? BenchInfo.FlowUnit : Unit.None; } }
        public static Unit MassUnit { get { return BenchInfo != null ? BenchInfo.MassUnit : Unit.None; } }
        public static Unit TempUnit { get { return BenchInfo != null ? BenchInfo.TempUnit : Unit.None; } }
        public static Unit PressUnit { get { return BenchInfo != null ? BenchInfo.PressUnit : Unit.None; } }
        public static Unit LengthUnit { get { return BenchInfo != null ? BenchInfo.LengthUnit : Unit.None; } }
        public static Unit ElectricUnit { get { return BenchInfo != null ? BenchInfo.ElectricUnit : Unit.None; } }
        public static bool IsFromToInPct { get { return BenchInfo != null && BenchInfo.IsFromToInPct; } }

        #endregion

        #region Paths of the current and of the next test

        /// <summary>
        /// Paths and transitions of the running test, set by StateMachine.GetPaths.
        /// </summary>
        public static FeedingPath inPath;
        public static BenchPath benchPath;
        public static OutputPath outPath;
        public static MetersPath sensPath;
        public static HeatMetersPath heatMetersPath;
        public static TransitionSequence transitionBefore;
        public static TransitionSequence transitionBetween;
        public static TransitionSequence transitionAfter;

        /// <summary>
        /// The output path whose devices the UI shows (the one of the running test).
        /// </summary>
        public static OutputPath Devices { get { return outPath; } }

        /// <summary>
        /// Register readers of the running test, one slot per meter position (null = not read).
        /// </summary>
        public static IRegReader[] RegisterReaders;

        /// <summary>
        /// Paths and settings of the test that follows, so the running test can prepare it.
        /// </summary>
        public static FeedingPath nextInPath;
        public static BenchPath nextBenchPath;
        public static OutputPath nextOutPath;
        public static MetersPath nextSensPath;
        public static HeatMetersPath nextHeatMetersPath;
        public static TransitionSequence nextTransitionBefore;
        public static float nextPidCoef = 1;
        public static int nextShortPulses;
        public static double nextQfrom;
        public static double nextQto;
        public static float nextPumpPower;

        #endregion

        #region Measured values

        public static DoubleBox TempUp = new DoubleBox();
        public static DoubleBox TempDown = new DoubleBox();
        public static DoubleBox TempDiv = new DoubleBox();
        public static DoubleBox PressUp = new DoubleBox();
        public static DoubleBox PressDown = new DoubleBox();
        public static DoubleBox PressDelta = new DoubleBox();
        public static DoubleBox ElectricUp = new DoubleBox();
        public static DoubleBox ElectricDown = new DoubleBox();
        public static DoubleBox ElectricDelta = new DoubleBox();
        public static DoubleBox TempRefHi1 = new DoubleBox();
        public static DoubleBox TempRefHi2 = new DoubleBox();
        public static DoubleBox TempRefLo1 = new DoubleBox();
        public static DoubleBox TempRefLo2 = new DoubleBox();
        public static DoubleBox StartMass = new DoubleBox();
        public static DoubleBox EndMass = new DoubleBox();
        public static DoubleBox RefFlow = new DoubleBox();
        public static DoubleBox RefFrequency = new DoubleBox();
        public static DoubleBox AmbTemp = new DoubleBox();
        public static DoubleBox AmbPress = new DoubleBox();
        public static DoubleBox AmbHumi = new DoubleBox();
        public static FloatBox Conductivity = new FloatBox();

        /// <summary>
        /// Time stamps of the running test: StateMachine.Time in seconds, and wall clock.
        /// </summary>
        public static int StartTime;
        public static int EndTime;
        public static DateTime TestStartTime;
        public static DateTime TestEndTime;

        /// <summary>
        /// The mass now on the scale of the output path [kg], 0 without a scale.
        /// </summary>
        public static double Mass
        {
            get { return (outPath != null && outPath.Scale is IScale) ? (outPath.Scale as IScale).Mass : 0; }
        }

        /// <summary>
        /// Reference flow meter pulses counted by the main control board in the running test.
        /// </summary>
        public static int RefPulses
        {
            get { return StateMachine.ControlBoardMain != null ? StateMachine.ControlBoardMain.RefPulses : 0; }
        }

        private static int refPulsesAtLastEnergyUpdate;
        private static int energyUpdateTime;

        /// <summary>
        /// Time (StateMachine.Time) of the last energy update of a heat meters test; 0 before the
        /// first one. Setting it also takes the reference pulse count that RefPulsesDelta counts
        /// from.
        /// </summary>
        public static int lastEnergyUpdateTime
        {
            get { return energyUpdateTime; }
            set
            {
                energyUpdateTime = value;
                refPulsesAtLastEnergyUpdate = RefPulses;
            }
        }

        /// <summary>
        /// Reference pulses counted since the last energy update.
        /// </summary>
        public static int RefPulsesDelta
        {
            get { return RefPulses - refPulsesAtLastEnergyUpdate; }
        }

        private static int flowSampleTime = -1;
        private static double flowSampleMass;
        private static double flowFromMassIncrease;

        /// <summary>
        /// Flow [m3/h] computed from the increase of the mass on the scale between the ticks of
        /// the state machine (used by simulated flow meters).
        /// </summary>
        public static double FlowFromMassIncrease
        {
            get
            {
                int time = StateMachine.Time;
                double mass = Mass;
                if (flowSampleTime >= 0 && time > flowSampleTime)
                {
                    double density = Formulas.RealDensity();
                    if (density <= 0)
                    {
                        density = 1000.0;
                    }
                    flowFromMassIncrease = Math.Max(0.0, (mass - flowSampleMass) / density * 3600.0 / (time - flowSampleTime));
                }
                if (flowSampleTime < 0 || time > flowSampleTime)
                {
                    flowSampleTime = time;
                    flowSampleMass = mass;
                }
                return flowFromMassIncrease;
            }
        }

        #endregion

        #region Statistics of a test run

        public static Statistics RefFlowStat = new Statistics(new Plotter("RefFlow"));
        public static Statistics TempUpStat = new Statistics(new Plotter("TempUp"));
        public static Statistics TempDownStat = new Statistics(new Plotter("TempDown"));
        public static Statistics TempDivStat = new Statistics(new Plotter("TempDiv"));
        public static Statistics PressUpStat = new Statistics(new Plotter("PressUp"));
        public static Statistics PressDownStat = new Statistics(new Plotter("PressDown"));
        public static Statistics PressDeltaStat = new Statistics(new Plotter("PressDelta"));
        public static Statistics TempRefHiStat = new Statistics(new Plotter("TempRefHi"));
        public static Statistics TempRefLoStat = new Statistics(new Plotter("TempRefLo"));
        public static Statistics ConductStat = new Statistics(new Plotter("Conductivity"));
        public static Statistics AmbTempStat = new Statistics(new Plotter("AmbTemp"));
        public static Statistics AmbPressStat = new Statistics(new Plotter("AmbPress"));
        public static Statistics AmbHumiStat = new Statistics(new Plotter("AmbHumi"));

        /// <summary>
        /// Signatures of the diverter transitions, filled by the control board.
        /// </summary>
        public static Statistics DiverterStart = new Statistics(new Plotter("DiverterStart"));
        public static Statistics DiverterEnd = new Statistics(new Plotter("DiverterEnd"));

        /// <summary>
        /// Sums of the energy and of the volume of a heat meters test (Sum is read).
        /// </summary>
        public static Statistics Energy = new Statistics();
        public static Statistics VolumeForEnergy = new Statistics();

        /// <summary>
        /// The water density at the mean of the upstream and downstream temperature and pressure
        /// averages; the average of a meter that the bench path lacks is left out.
        /// </summary>
        public static double WaterDensityFromStats()
        {
            double temp = benchPath.TempMtrUp == null ? TempDownStat.Average :
                benchPath.TempMtrDown == null ? TempUpStat.Average : (TempUpStat.Average + TempDownStat.Average) / 2.0;
            double press = benchPath.PressMtrUp == null ? PressDownStat.Average :
                benchPath.PressMtrDown == null ? PressUpStat.Average : (PressUpStat.Average + PressDownStat.Average) / 2.0;
            return Formulas.WaterDensityFromTempPress(temp, press);
        }

        /// <summary>
        /// The statistics that StartNewStatistics, UpdateAllStatistics and StopRecordingStatistics
        /// handle, with the box each of them records.
        /// </summary>
        private static IEnumerable<KeyValuePair<Statistics, Func<double?>>> RecordedStatistics()
        {
            yield return Pair(TempUpStat, () => Value(TempUp));
            yield return Pair(TempDownStat, () => Value(TempDown));
            yield return Pair(TempDivStat, () => Value(TempDiv));
            yield return Pair(PressUpStat, () => Value(PressUp));
            yield return Pair(PressDownStat, () => Value(PressDown));
            yield return Pair(PressDeltaStat, () => Value(PressDelta));
            yield return Pair(TempRefHiStat, () => Mean(TempRefHi1, TempRefHi2));
            yield return Pair(TempRefLoStat, () => Mean(TempRefLo1, TempRefLo2));
            yield return Pair(ConductStat, () => Conductivity.Valid ? (double?)Conductivity.Val : null);
            yield return Pair(AmbTempStat, () => Value(AmbTemp));
            yield return Pair(AmbPressStat, () => Value(AmbPress));
            yield return Pair(AmbHumiStat, () => Value(AmbHumi));
        }

        private static KeyValuePair<Statistics, Func<double?>> Pair(Statistics statistics, Func<double?> value)
        {
            return new KeyValuePair<Statistics, Func<double?>>(statistics, value);
        }

        private static double? Value(DoubleBox box)
        {
            return box.Valid ? (double?)box.Val : null;
        }

        /// <summary>
        /// Mean of the two boxes that hold a value, or null when neither does.
        /// </summary>
        private static double? Mean(DoubleBox box1, DoubleBox box2)
        {
            if (box1.Valid && box2.Valid) return (box1.Val + box2.Val) / 2.0;
            if (box1.Valid) return box1.Val;
            if (box2.Valid) return box2.Val;
            return null;
        }

        private static bool refFlowRecorded;

        /// <summary>
        /// Starts the statistics of a test run, each skipping its default number of first samples.
        /// </summary>
        public static void StartNewStatistics(IFlowMeter flowMeter, int batchNr, Test test, int repetitionNr)
        {
            StartNewStatistics(flowMeter, batchNr, test, repetitionNr, -1);
        }

        /// <summary>
        /// Starts the statistics of a test run: the first skippedSamplesCount samples of each are
        /// left out (a negative count keeps each statistics' default). The reference flow is
        /// recorded only when a reference flow meter is given. The energy sums and the energy
        /// update time start again from zero.
        /// </summary>
        public static void StartNewStatistics(IFlowMeter flowMeter, int batchNr, Test test, int repetitionNr, int skippedSamplesCount)
        {
            string testName = test != null ? test.Name : string.Empty;
            foreach (var stat in RecordedStatistics())
            {
                Start(stat.Key, batchNr, testName, repetitionNr, skippedSamplesCount);
            }
            refFlowRecorded = flowMeter != null;
            if (refFlowRecorded)
            {
                Start(RefFlowStat, batchNr, testName, repetitionNr, skippedSamplesCount);
            }
            Energy.Start(batchNr, testName, repetitionNr, 0);
            VolumeForEnergy.Start(batchNr, testName, repetitionNr, 0);
            energyUpdateTime = 0;
            refPulsesAtLastEnergyUpdate = RefPulses;
        }

        private static void Start(Statistics statistics, int batchNr, string testName, int repetitionNr, int skippedSamplesCount)
        {
            if (skippedSamplesCount < 0)
            {
                statistics.Start(batchNr, testName, repetitionNr);
            }
            else
            {
                statistics.Start(batchNr, testName, repetitionNr, skippedSamplesCount);
            }
        }

        /// <summary>
        /// Adds the last measured values to the statistics being recorded. A value that has not
        /// been measured is left out.
        /// </summary>
        public static void UpdateAllStatistics()
        {
            foreach (var stat in RecordedStatistics())
            {
                double? value = stat.Value();
                if (value.HasValue)
                {
                    stat.Key.Update(value.Value);
                }
            }
            if (refFlowRecorded && RefFlow.Valid)
            {
                RefFlowStat.Update(RefFlow);
            }
        }

        /// <summary>
        /// Stops recording all the statistics of the test run (calling it twice does no harm).
        /// </summary>
        public static void StopRecordingStatistics()
        {
            foreach (var stat in RecordedStatistics())
            {
                stat.Key.Stop();
            }
            RefFlowStat.Stop();
            Energy.Stop();
            VolumeForEnergy.Stop();
        }

        /// <summary>
        /// Forgets the measured values, so nothing of the previous test is shown or recorded.
        /// </summary>
        public static void ClearProcessValues()
        {
            TempUp.Clear();
            TempDown.Clear();
            TempDiv.Clear();
            PressUp.Clear();
            PressDown.Clear();
            PressDelta.Clear();
            ElectricUp.Clear();
            ElectricDown.Clear();
            ElectricDelta.Clear();
            TempRefHi1.Clear();
            TempRefHi2.Clear();
            TempRefLo1.Clear();
            TempRefLo2.Clear();
            StartMass.Clear();
            EndMass.Clear();
            RefFlow.Clear();
            RefFrequency.Clear();
            AmbTemp.Clear();
            AmbPress.Clear();
            AmbHumi.Clear();
            Conductivity.Clear();
        }

        #endregion

        #region Values of the schematic drawing

        /// <summary>
        /// Components shown on the schematic drawing, in component order (the order of the
        /// drawing's items), collected by StateMachine.InitializeBoardEtc.
        /// </summary>
        public static IList<SchematicDrawing.IDrawingItCmpntWithMeasuredVal> ComponentsWithMeasuredVal = new List<SchematicDrawing.IDrawingItCmpntWithMeasuredVal>();
        public static IList<SchematicDrawing.IDrawingItCmpntWithSetpoint> ComponentsWithSetpoint = new List<SchematicDrawing.IDrawingItCmpntWithSetpoint>();
        public static IList<SchematicDrawing.IDrawingItCmpntWithCustomBmp> ComponentsWithCustomBmp = new List<SchematicDrawing.IDrawingItCmpntWithCustomBmp>();

        /// <summary>
        /// One element per component of the lists above, filled by UpdateMeasuredValuesAndSetpoints.
        /// </summary>
        public static bool[] MsrmntAvailableFlags = new bool[0];
        public static double[] MeasuredValues = new double[0];
        public static string[] AltStrings = new string[0];
        public static double[] Setpoints = new double[0];
        public static SchematicDrawing.DrawingShape[] CustomBitmaps = new SchematicDrawing.DrawingShape[0];

        /// <summary>
        /// Reads the measured values, setpoints and custom bitmaps of the drawn components into the
        /// arrays sent to the UI on each tick.
        /// </summary>
        public static void UpdateMeasuredValuesAndSetpoints()
        {
            int n = ComponentsWithMeasuredVal.Count;
            if (MsrmntAvailableFlags.Length != n)
            {
                MsrmntAvailableFlags = new bool[n];
                MeasuredValues = new double[n];
                AltStrings = new string[n];
            }
            for (int i = 0; i < n; i++)
            {
                var cmpnt = ComponentsWithMeasuredVal[i];
                MsrmntAvailableFlags[i] = cmpnt.MsrmntAvailable;
                MeasuredValues[i] = cmpnt.MsrmntAvailable ? cmpnt.MeasuredVal : 0;
                AltStrings[i] = cmpnt.AltString;
            }

            if (Setpoints.Length != ComponentsWithSetpoint.Count)
            {
                Setpoints = new double[ComponentsWithSetpoint.Count];
            }
            for (int i = 0; i < Setpoints.Length; i++)
            {
                Setpoints[i] = ComponentsWithSetpoint[i].SetpointVal;
            }

            if (CustomBitmaps.Length != ComponentsWithCustomBmp.Count)
            {
                CustomBitmaps = new SchematicDrawing.DrawingShape[ComponentsWithCustomBmp.Count];
            }
            for (int i = 0; i < CustomBitmaps.Length; i++)
            {
                CustomBitmaps[i] = ComponentsWithCustomBmp[i].GetCustomBitmap();
            }
        }

        #endregion

        #region Process data log

        private static readonly string[] processDataColumns =
        {
            "Time[s]", "RefPulses", "RefFlow", "RefFrequency", "TempUp", "TempDown", "TempDiv",
            "PressUp", "PressDown", "PressDelta", "ElectricUp", "ElectricDown", "ElectricDelta",
            "Mass", "Conductivity", "AmbTemp", "AmbPress", "AmbHumi"
        };

        private static readonly string[] heatMetersColumns =
        {
            "TempRefHi1", "TempRefHi2", "TempRefLo1", "TempRefLo2", "Energy", "VolumeForEnergy"
        };

        /// <summary>
        /// Writes which procedure and test the following process data lines belong to.
        /// </summary>
        public static void LogProcessDataTestInfo(ILog logger, string procedureName, string testName)
        {
            logger.InfoFormat("Batch: {0}; Procedure: {1}; Test: {2}; Started: {3}", BatchNr, procedureName, testName, DateTime.Now);
        }

        /// <summary>
        /// Writes the caption of a measurement phase and the names of the columns that
        /// LogProcessData writes.
        /// </summary>
        public static void LogProcessDataHeader(ILog logger, string caption)
        {
            logger.InfoFormat("{0}{1}{2}", caption, Environment.NewLine, string.Join("; ", processDataColumns));
        }

        /// <summary>
        /// As LogProcessDataHeader, with the columns of the heat meters references.
        /// </summary>
        public static void LogProcessDataHeaderHeatMeters(ILog logger, string caption)
        {
            logger.InfoFormat("{0}{1}{2}; {3}", caption, Environment.NewLine, string.Join("; ", processDataColumns), string.Join("; ", heatMetersColumns));
        }

        /// <summary>
        /// Writes one line of the current process values ("---" for a value not measured).
        /// </summary>
        public void LogProcessData(ILog logger)
        {
            logger.Info(ProcessDataLine().ToString());
        }

        /// <summary>
        /// Writes one line of the current process values and of the heat meters references.
        /// </summary>
        public void LogProcessDataHeatMeters(ILog logger)
        {
            StringBuilder sb = ProcessDataLine();
            foreach (DoubleBox box in new[] { TempRefHi1, TempRefHi2, TempRefLo1, TempRefLo2 })
            {
                sb.Append("; ").Append(box.ToString());
            }
            sb.Append("; ").Append(Energy.Sum.ToString(System.Globalization.CultureInfo.InvariantCulture));
            sb.Append("; ").Append(VolumeForEnergy.Sum.ToString(System.Globalization.CultureInfo.InvariantCulture));
            logger.Info(sb.ToString());
        }

        private static StringBuilder ProcessDataLine()
        {
            StringBuilder sb = new StringBuilder();
            sb.Append(StateMachine.Time);
            sb.Append("; ").Append(RefPulses);
            foreach (DoubleBox box in new[] { RefFlow, RefFrequency, TempUp, TempDown, TempDiv, PressUp, PressDown, PressDelta, ElectricUp, ElectricDown, ElectricDelta })
            {
                sb.Append("; ").Append(box.ToString());
            }
            sb.Append("; ").Append(Mass.ToString(System.Globalization.CultureInfo.InvariantCulture));
            sb.Append("; ").Append(Conductivity.ToString());
            foreach (DoubleBox box in new[] { AmbTemp, AmbPress, AmbHumi })
            {
                sb.Append("; ").Append(box.ToString());
            }
            return sb;
        }

        /// <summary>
        /// Writes the column names of the endurance log (a new log file).
        /// </summary>
        public static void LogEnduranceHeader(StreamWriter writer)
        {
            StringBuilder sb = new StringBuilder("DateTime; ");
            sb.Append(string.Join("; ", processDataColumns));
            for (int i = 0; i < WMsCount; i++)
            {
                sb.AppendFormat("; WM{0}Pulses", i + 1);
            }
            writer.WriteLine(sb.ToString());
        }

        /// <summary>
        /// Writes one line of the endurance log: the time, the process values and the pulses of
        /// each meter's register reader ("---" where there is none).
        /// </summary>
        public void LogEnduranceData(StreamWriter writer)
        {
            StringBuilder sb = new StringBuilder();
            sb.Append(DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss")).Append("; ");
            sb.Append(ProcessDataLine());
            IRegReader[] regReaders = sensPath != null ? sensPath.RegisterReaders : null;
            for (int i = 0; i < WMsCount; i++)
            {
                IRegReader regReader = (regReaders != null && i < regReaders.Length) ? regReaders[i] : null;
                sb.Append("; ").Append(regReader != null ? regReader.WMPulses.ToString() : "---");
            }
            writer.WriteLine(sb.ToString());
        }

        #endregion

        #region Backup of an interrupted session

        /// <summary>
        /// File that keeps the running batch, so that a session interrupted by a crash or a power
        /// cut can be restored.
        /// </summary>
        public static readonly string PDataFileName = @"C:\Melsavia\Cfg\ProcessData.bin";

        /// <summary>
        /// Saves the running batch (after each completed test). The header tells the batch
        /// number, the program version, the procedure and whether it came from the heat
        /// database; LoadProcessDataHeader reads it back.
        /// </summary>
        public static void SaveProcessData()
        {
            if (BatchRslts == null || BatchRslts.Batch == null || StateMachine.Procedure == null)
            {
                return;
            }
            try
            {
                string tmpFileName = PDataFileName + ".tmp";
                using (BinaryWriter writer = new BinaryWriter(File.Open(tmpFileName, FileMode.Create)))
                {
                    writer.Write(BatchRslts.Batch.BatchNr);
                    writer.Write(Program.Version ?? string.Empty);
                    writer.Write(StateMachine.Procedure.Name ?? string.Empty);
                    writer.Write(StateMachine.IsRemoteProcedure);

                    BatchRslts.WriteBinary(writer);
                    writer.Write((int)FillState);
                    writer.Write(IsQ2PreCorrectionCalculated);
                    writer.Write(CalculatedQ2PreCorrectionLR);
                    writer.Write(CalculatedQ2PreCorrectionRL);
                    writer.Write(IperlHeads == null ? 0 : IperlHeads.Count);
                    if (IperlHeads != null)
                    {
                        foreach (IperlHead head in IperlHeads)
                        {
                            head.WriteBinary(writer);
                        }
                    }
                }
                // The old backup is replaced only by a complete new one.
                if (File.Exists(PDataFileName))
                {
                    File.Delete(PDataFileName);
                }
                File.Move(tmpFileName, PDataFileName);
            }
            catch (Exception ex)
            {
                log.ErrorFormat("SaveProcessData() failed: {0}", ex.Message);
            }
        }

        /// <summary>
        /// Reads the header of the saved session; false when there is none or it cannot be read.
        /// </summary>
        public static bool LoadProcessDataHeader(out int batchNr, out string programVersion, out string procedureName, out bool isHeatProcedure)
        {
            batchNr = 0;
            programVersion = string.Empty;
            procedureName = string.Empty;
            isHeatProcedure = false;
            try
            {
                using (BinaryReader reader = new BinaryReader(File.OpenRead(PDataFileName)))
                {
                    ReadHeader(reader, out batchNr, out programVersion, out procedureName, out isHeatProcedure);
                }
                return true;
            }
            catch (Exception ex)
            {
                log.ErrorFormat("LoadProcessDataHeader() failed: {0}", ex.Message);
                return false;
            }
        }

        private static void ReadHeader(BinaryReader reader, out int batchNr, out string programVersion, out string procedureName, out bool isHeatProcedure)
        {
            batchNr = reader.ReadInt32();
            programVersion = reader.ReadString();
            procedureName = reader.ReadString();
            isHeatProcedure = reader.ReadBoolean();
        }

        /// <summary>
        /// Restores the saved batch results and session values; false when they cannot be read.
        /// The meter heads are restored in the order of IperlHeads, only when their count matches.
        /// </summary>
        public static bool LoadProcessData()
        {
            try
            {
                using (BinaryReader reader = new BinaryReader(File.OpenRead(PDataFileName)))
                {
                    ReadHeader(reader, out int batchNr, out string programVersion, out string procedureName, out bool isHeatProcedure);

                    BatchResults batchResults = new BatchResults();
                    batchResults.ReadBinary(reader);
                    FillState fillState = (FillState)reader.ReadInt32();
                    bool isQ2PreCorrectionCalculated = reader.ReadBoolean();
                    int q2PreCorrectionLR = reader.ReadInt32();
                    int q2PreCorrectionRL = reader.ReadInt32();
                    int headsCount = reader.ReadInt32();
                    if (IperlHeads != null && headsCount == IperlHeads.Count)
                    {
                        foreach (IperlHead head in IperlHeads)
                        {
                            head.ReadBinary(reader);
                        }
                    }
                    else if (headsCount != 0)
                    {
                        log.WarnFormat("LoadProcessData(): {0} saved meter heads do not match {1} configured ones, not restored", headsCount, IperlHeads == null ? 0 : IperlHeads.Count);
                    }

                    BatchRslts = batchResults;
                    FillState = fillState;
                    IsQ2PreCorrectionCalculated = isQ2PreCorrectionCalculated;
                    CalculatedQ2PreCorrectionLR = q2PreCorrectionLR;
                    CalculatedQ2PreCorrectionRL = q2PreCorrectionRL;
                }
                return true;
            }
            catch (Exception ex)
            {
                log.ErrorFormat("LoadProcessData() failed: {0}", ex.Message);
                return false;
            }
        }

        /// <summary>
        /// Deletes the backup when the batch has been completed and saved.
        /// </summary>
        public static void ClearProcessDataFile()
        {
            try
            {
                if (File.Exists(PDataFileName))
                {
                    File.Delete(PDataFileName);
                }
            }
            catch (Exception ex)
            {
                log.ErrorFormat("ClearProcessDataFile() failed: {0}", ex.Message);
            }
        }

        #endregion
    }
}
