using System;
using System.Collections.Generic;
using Common;
using MELSAVIA.Rig.ControlBoard.Uni;
using MELSAVIA.Rig.Generic;
using MELSAVIA.Rig.GenericDevices;

namespace MELSAVIA.Rig.RegisterReaders.PulsesFromUniCB
{
    /// <summary>
    /// Register reader of a water meter with a pulse output wired to the Uni control board: the
    /// board counts the meter's pulses and the reference pulses of its input (Position, 1-based),
    /// and this reader turns them into the meter's volume with the procedure's pulses per litre.
    /// It is its own read operation.
    /// </summary>
    public class RegisterReader : ComponentBase, IRegReaderPulses, IOperation
    {
        private static readonly log4net.ILog log = log4net.LogManager.GetLogger(typeof(RegisterReader));

        private readonly RRCfg rrCfg;
        private readonly UniCB uniCB;

        public override string ToString()
        {
            return string.Format("{0}({1})", ClassName, Cfg.ToString(-1));
        }

        public RegisterReader()
        {
        }

        public RegisterReader(IComponentCfg cfg, IList<IComponent> components) : base(cfg)
        {
            rrCfg = cfg as RRCfg;
            // The parent must be a Uni control board loaded before this reader.
            uniCB = MelsaviaComponents.FindComponent(cfg.ParentName, components) as UniCB;
            if (uniCB == null)
                throw new Exception("Cannot find " + Name + " parent");
            log.Warn(ToString());
        }

        public override void Initialize()
        {
        }

        #region IRegReader

        public RegisterReaderType RegisterReaderType { get { return RegisterReaderType.RegisterReaderPulse; } }

        public int Position { get { return rrCfg.Position; } }

        public double PulsesPerLtr { get { return rrCfg.ProcParams.PulsesPerLtr; } }

        /// <summary>
        /// Zero or negative pulses per litre falls back to 1 litre per pulse; 4 pulses/L gives
        /// 0.25.
        /// </summary>
        public double LtrsPerPulse { get { return PulsesPerLtr > float.Epsilon ? 1.0 / PulsesPerLtr : 1.0; } }

        public int Filter { get { return rrCfg.ProcParams.Filter; } }

        // Read from the board when asked: the sequences read the counts after the test.
        public int WMPulses { get { return uniCB.PulsesWM(Position); } }

        public int WMRefPulses { get { return uniCB.RefPulsesWM(Position); } }

        /// <summary>
        /// The counters start at zero with each test, so the volume is the pulses counted so far,
        /// e.g. 1000 pulses at 400 pulses/L give 2.5 L.
        /// </summary>
        public double WMVolume { get { return WMPulses * LtrsPerPulse; } }

        public double BeginWMState { get { return 0.0; } }

        public double EndWMState { get { return WMVolume; } }

        #endregion

        #region IOperation

        public IOperation ReadRegisterOp()
        {
            return this;
        }

        public void Start()
        {
        }

        /// <summary>
        /// The counts are the board's, read when asked: the operation is done at once.
        /// </summary>
        public Event Run()
        {
            return Event.ReadRegisterDone;
        }

        public void Stop()
        {
        }

        #endregion
    }
}
