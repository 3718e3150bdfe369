/*
 * Reads the start and end register values for one water-meter position from the data stream loaded
 * by the parent MefImport. Start clears earlier results and begins recording on meter index
 * Position - 1 when the current batch has an enabled meter there. Stop ends the recording, picks a
 * start frame and an end frame inside it, and derives the begin and end states, the volume and the
 * pulse count from them. Frames are fetched on demand through GetFrames, cached in samplesDict,
 * and converted with either the implementation's units or the settings in ProcParams. Position is
 * 1-based in configuration and 0-based toward the device.
 */
using System; 
using System.Collections.Generic;
using System.Linq;

using MELSAVIA.Rig.Generic;
using Config.Entities;
using MELSAVIA.Rig.GenericDevices;
using Common;
using log4net;
using MELSAVIA.Rig.Sequences;
using System.Runtime.CompilerServices;
using System.ComponentModel.Design;
using DataStreamInterface;
using MELSAVIA.Rig.RegisterReaders.DataStream.MefImport;
using Math = System.Math;

namespace MELSAVIA.Rig.RegisterReaders.DataStream.Reader
{
    public class Reader : ComponentBase, IOperation, IRegReaderDatastream
    {
        /// <summary>
        /// Parent component, found by name in the constructor; every device call goes through its
        /// DataStreamIFace.
        /// </summary>
        private MefImport.MefImport mefImport;
	    private readonly ReaderCfg myCfg;

        /// <summary>
        /// The batch that runs now; its meters tell which positions take part.
        /// </summary>
        private static Results.Entities.Batch Batch { get { return ProcessData.BatchRslts.Batch; } }

        public override String ToString()
        {
            return string.Format("{0}({1})", ClassName, Cfg.ToString(-1));
        }

        #region Properties

        private String waterMeterID;

        private long minSamplesCount { get { return mefImport.MinSamplesCount; } }

        public RegisterReaderType RegisterReaderType
        {
            get
            {
                return RegisterReaderType.Datastream;
            }
        }

        public int Position
        {
            get
            {
                // Without a config this falls back to 1, which is device index 0.
                return myCfg?.Position ?? 1;
            }
        }

        
        /// <summary>
        /// Fixed at 1, so wmPulses in Stop equals the rounded volume.
        /// </summary>
        public double PulsesPerLtr
        {
            get
            {
                return 1;
            }
        }

        public double LtrsPerPulse
        {
            get
            {
                return 1;
            }
        }

        /// <summary>
        /// When there is no config or no ProcParams, this and the four properties below fall back
        /// to AsDefined, seconds, litres and factors of 1.
        /// </summary>
        public UnitsSource UnitsSource
        {
            get
            {
                if (myCfg == null)
                    return UnitsSource.AsDefined;
                if (myCfg.ProcParams == null)
                    return UnitsSource.AsDefined;
                return myCfg.ProcParams.UnitsSource;
            }
        }

        public Common.Unit AsDefTimeUnit
        {
            get
            {
                if (myCfg == null)
                    return Common.Unit.Seconds;
                if (myCfg.ProcParams == null)
                    return Common.Unit.Seconds;
                return myCfg.ProcParams.TimeUnit;
            }
        }

        public Common.Unit AsDefVolumeUnit
        {
            get
            {
                if (myCfg == null)
                    return Common.Unit.Litres;
                if (myCfg.ProcParams == null)
                    return Common.Unit.Litres;
                return myCfg.ProcParams.VolumeUnit;
            }
        }

        public double AsDefTimeFactor
        {
            get
            {
                if (myCfg == null)
                    return 1.0;
                if (myCfg.ProcParams == null)
                    return 1.0;
                return myCfg.ProcParams.TimeFactor;
            }
        }

        public double AsDefVolumeFactor
        {
            get
            {
                if (myCfg == null)
                    return 1.0;
                if (myCfg.ProcParams == null)
                    return 1.0;
                return myCfg.ProcParams.VolumeFactor;
            }
        }


        #endregion
        #region Control

        public Reader() { }

        public Reader(IComponentCfg cfg, IList<IComponent> components)
			: base(cfg)
        {
            myCfg = cfg as ReaderCfg;
            // The parent must already exist in components under cfg.ParentName, or construction
            // fails.
            mefImport = MelsaviaComponents.FindComponent(cfg.ParentName, components) as MefImport.MefImport;
            if (mefImport == null)
            {
                throw new Exception("Cannot find " + Name + " parent");
            }
        }

        public override void Initialize()
        {
            if (DebugLevel == DebugMode.Normal)
            {
                // Position must address both a water-meter slot and a meter the implementation
                // reports. For example, with 6 slots and 4 meters, Position 5 throws.
                if (Position < 1 || Position > Math.Min(MELSAVIA.Data.WMsCount, mefImport.DataStreamIFace.GetMetersCount()))
                    throw new ArgumentException("Position is out of range");
                // samplesDict is created again here, so each initialization starts with an
                // empty cache.
                samplesDict = new Dictionary<long, DataFrame>();
                log.FatalFormat("{0} initialized: {1}", Name, this);
            }
            else
            {
                log.FatalFormat("{0} simulated: {1}", Name, this);
            }
        }


        #endregion

        #region WaterMeterState
        private static readonly ILog log = LogManager.GetLogger(typeof(Reader));

        private long storedFramesCount;

        private long startIx;
        private long endIx;
        private Dictionary<long, DataFrame> samplesDict = new Dictionary<long, DataFrame>();


        private DataStreamInterface.Unit timeUnit;
        private DataStreamInterface.Unit volumeUnit;


        public int WMPulses { get { return wmPulses; } }
        public int WMRefPulses { get { return wmRefPulses; } }
        public double WMVolume { get { return wmVolume; } }
        public double BeginWMState { get { return beginWMState; } }
        public double EndWMState { get { return endWMState; } }


        private int wmPulses;
        private int wmRefPulses;
        private double wmVolume;
        private double beginWMState;
        private double endWMState;


        public void TestIsGoingToStartSoon(Test test, int repetitionNr)
        {

        }

        /// <summary>
        /// Setting startIx and endIx to -1 makes NoSamples true and makes the volume and time
        /// properties return 0. Clearing the cache keeps frames from an earlier recording from
        /// being reused. Units fall back to seconds and litres until Start reads them.
        /// </summary>
        public void Clear()
        {
            storedFramesCount = 0;

            startIx = -1;
            endIx = -1;
            beginWMState = 0;
            endWMState = 0;
            wmVolume = 0;
            wmPulses = 0;
            wmRefPulses = 0;

            samplesDict.Clear();

            timeUnit = DataStreamInterface.Unit.s;
            volumeUnit = DataStreamInterface.Unit.l;
        }

        public void TestCompleted()
        {
            mefImport.DataStreamIFace.CloseConnection(Position - 1);
        }

        public IOperation ReadDatastreamOp()
        {
            return this;
        }

        public void Start()
        {
            Clear();
            // The count check comes first so that the indexer stays in range before the entry's
            // null and Disabled checks run. Positions past the batch's meters, empty slots and
            // disabled meters are skipped, and the cleared values remain.
            if (Batch.WaterMeters.Count >= Position &&
                Batch.WaterMeters[Position - 1] != null &&
                !Batch.WaterMeters[Position - 1].Disabled)
            {
                // Read at every start, so that the frame conversions use the implementation's
                // current units when UnitsSource is FromMefComponent.
                timeUnit = mefImport.DataStreamIFace.GetTimeUnits();
                volumeUnit = mefImport.DataStreamIFace.GetVolumeUnits();
                log.DebugFormat("timeUnit = {0}, volumeUnit = {1}", timeUnit, volumeUnit);
                
                // The result is only logged. MefImport returns false without contacting the device
                // unless this index was opened through OpenConnection.
                var b = mefImport.StartMeasurement(Position - 1);
                log.DebugFormat("{0} : mefImport.StartMeasurement({1}) in Start() returned {2}",
                    Name, Position - 1, b);

            }
        }

        /// <summary>
        /// Reads nothing itself; the work is done in Start and Stop, and this only reports
        /// ReadRegisterDone.
        /// </summary>
        public Event Run()
        {
            log.DebugFormat("Run() name={0} position={1}", Name, Position - 1);
            return Event.ReadRegisterDone;
        }

        public void Stop()
        {
            // Same guard as in Start, so Stop touches only positions that Start could have
            // started.
            if (Batch.WaterMeters.Count >= Position &&
                Batch.WaterMeters[Position - 1] != null &&
                !Batch.WaterMeters[Position - 1].Disabled)
            {
                // MefImport writes 0 into storedFramesCount when the index is not connected.
                bool b = mefImport.StopMeasurement(Position - 1, out storedFramesCount);
                log.DebugFormat("{0} : mefImport.StopMeasurement({1}) in Stop() returned {2}, storedFramesCount = {3}", 
                    Name, Position - 1, b, storedFramesCount);
                // With fewer frames than minSamplesCount, startIx and endIx stay at -1, so
                // NoSamples is true and every result stays 0.
                if (storedFramesCount >= minSamplesCount)
                {
                    // Trims a tenth from each end when minSamplesCount is 10. With 1000 stored
                    // frames, startIx = 1000 / 10 = 100 and endIx = 1000 * 9 / 10 - 1 = 899. The
                    // multiplication happens before the integer division.
                    startIx = storedFramesCount / minSamplesCount;
                    endIx = storedFramesCount * (minSamplesCount - 1) / minSamplesCount - 1;

                    // The first reads fetch and cache the two frames, so the reads on the next
                    // line come from samplesDict.
                    beginWMState = VolumeLtrStart;
                    endWMState = VolumeLtrEnd;
                    // Abs keeps the volume positive whether the end value is above or below the
                    // start value.
                    wmVolume = Math.Abs(VolumeLtrEnd - VolumeLtrStart);
                    wmPulses = (int)Math.Round(wmVolume * PulsesPerLtr);
                    // Reference pulses come from the control board, not from the frames.
                    wmRefPulses = StateMachine.ControlBoardMain.RefPulses;

                    log.DebugFormat("Stop() ... Position={0}, wmVolume={1}, wmPulses={2}, wmRefPulses={3}",
                        Position, wmVolume, wmPulses, wmRefPulses);

                }
            }
        }

        public bool NoSamples
        {
            get
            {
                // Also true after a Start with no following Stop, because Clear leaves both
                // indexes at -1.
                return storedFramesCount < minSamplesCount || startIx < 0 || endIx < 0;
            }
        }

        public double VolumeLtrStart
        {
            get
            {
                if (startIx < 0)
                    return 0;
                return GetVolumeFromSamples(startIx);
            }
        }

        public double VolumeLtrEnd
        {
            get
            {
                if (endIx < 0)
                    return 0;
                return GetVolumeFromSamples(endIx);
            }
        }

        public double TimestampSecStart
        {
            get
            {
                if (startIx < 0)
                    return 0;
                return GetTimeFromSamples(startIx);
            }
        }

        public double TimestampSecEnd
        {
            get
            {
                if (endIx < 0)
                    return 0;
                return GetTimeFromSamples(endIx);
            }
        }

        /// <summary>
        /// Looks ix up in samplesDict first. Otherwise it requests exactly one frame at ix from
        /// meter Position - 1 and caches it. A reply of any other length is not cached and gives 0,
        /// so the next call asks the device again.
        /// </summary>
        private double GetTimeFromSamples(long ix)
        {
            DataFrame f;

            if (samplesDict.TryGetValue(ix, out f))
            {
                // FromMefComponent converts with the unit the implementation reported in Start.
                // Otherwise the configured unit is converted and the result scaled by
                // AsDefTimeFactor.
                double d = UnitsSource == UnitsSource.FromMefComponent ?
                    DataStreamInterface.Units.ConvertFrom(timeUnit, f.Time) :
                    AsDefTimeFactor * Common.Units.ConvertFrom(AsDefTimeUnit, f.Time);
                log.DebugFormat("GetTimeFromSamples({0}) returns {1} ... value from dictionary", ix, d);
                return d;
            }

            DataFrame[] fs = mefImport.DataStreamIFace.GetFrames(Position - 1, ix, 1);
            if (fs.Length == 1)
            {
                samplesDict.Add(ix, fs[0]);
                double dt = UnitsSource == UnitsSource.FromMefComponent ?
                    DataStreamInterface.Units.ConvertFrom(timeUnit, fs[0].Time) :
                    AsDefTimeFactor * Common.Units.ConvertFrom(AsDefTimeUnit, fs[0].Time);
                log.DebugFormat("GetTimeFromSamples({0}) returns {1} ... " +
                    "value obtained by DataStreamIFace.GetFrames({2}, {0}, 1)", 
                    ix, dt, Position - 1);
                return dt;
            }
            log.DebugFormat("GetTimeFromSamples({0}) returns 0", ix);
            return 0;
        }

        /// <summary>
        /// Same lookup, caching and unit choice as GetTimeFromSamples, applied to the frame's
        /// Volume. Both methods share samplesDict, so a frame fetched for a time is reused for the
        /// volume at the same index.
        /// </summary>
        private double GetVolumeFromSamples(long ix)
        {
            DataFrame f;

            if (samplesDict.TryGetValue(ix, out f))
            {
                double d = UnitsSource == UnitsSource.FromMefComponent ?
                    DataStreamInterface.Units.ConvertFrom(volumeUnit, f.Volume) :
                    AsDefVolumeFactor * Common.Units.ConvertFrom(AsDefVolumeUnit, f.Volume);
                log.DebugFormat("GetVolumeFromSamples({0}) returns {1} ... value from dictionary", ix, d);
                return d;
            }

            DataFrame[] fs = mefImport.DataStreamIFace.GetFrames(Position - 1, ix, 1);
            if (fs.Length == 1)
            {
                samplesDict.Add(ix, fs[0]);
                double dv = UnitsSource == UnitsSource.FromMefComponent ?
                    DataStreamInterface.Units.ConvertFrom(volumeUnit, fs[0].Volume) :
                    AsDefVolumeFactor * Common.Units.ConvertFrom(AsDefVolumeUnit, fs[0].Volume);
                log.DebugFormat("GetVolumeFromSamples({0}) returns {1} ... " +
                    "value obtained by DataStreamIFace.GetFrames({2}, {0}, 1)", 
                    ix, dv, Position - 1);
                return dv;
            }

            log.DebugFormat("GetVolumeFromSamples({0}) returns 0", ix);
            return 0;        
        }

        #endregion

    }
}
