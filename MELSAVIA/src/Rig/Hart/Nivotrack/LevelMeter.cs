using System;
using System.Collections.Generic;
using Common;
using Config.Entities;
using log4net;
using MELSAVIA.Boxes;
using MELSAVIA.Rig.Generic;
using MELSAVIA.Rig.GenericDevices;
using MELSAVIA.Rig.Hart.Common;
using SchematicDrawing;

namespace MELSAVIA.Rig.Hart.Nivotrack
{
    /// <summary>
    /// NivoTrack level transmitter read over HART: every PollingPeriodMs it sends command 1 (read
    /// primary variable) through the parent HART communicator, and takes the level from the
    /// replies queued there for its polling address. The level is kept in mm. Unless the debug
    /// level is None it is simulated and reports DefaultLevel.
    /// </summary>
    public class LevelMeter : ComponentBase, IDevice, ILevelMeter, IDrawingItCmpntWithMeasuredVal
    {
        private static readonly ILog log = LogManager.GetLogger(typeof(LevelMeter));

        private readonly LevelMeterCfg myCfg;
        private IHart hart;
        private double level;
        private int lastRequestTime;
        private int msrmntTimeStamp;

        public override string ToString()
        {
            return string.Format("{0}({1})", ClassName, Cfg.ToString(-1));
        }

        #region ILevelMeter, IDrawingItCmpntWithMeasuredVal

        public double Level { get { return level; } }

        public IDrawingItem DrawingItem { get { return myCfg; } }

        public bool MsrmntAvailable { get { return true; } }

        /// <summary>The level in the display unit.</summary>
        public double MeasuredVal { get { return Units.ConvertTo(myCfg.MsrdUnit, level); } }

        public string AltString { get { return string.Empty; } }

        #endregion

        public LevelMeter() { }

        public LevelMeter(IComponentCfg cfg) : base(cfg)
        {
            myCfg = cfg as LevelMeterCfg;
            log.Warn(ToString());
        }

        /// <summary>
        /// The parent HART communicator must be loaded under ParentName.
        /// </summary>
        public override void Initialize()
        {
            level = myCfg.DefaultLevel;
            lastRequestTime = int.MinValue;
            msrmntTimeStamp = 0;

            hart = MelsaviaComponents.FindComponent(myCfg.ParentName) as IHart;
            if (hart == null)
            {
                throw new Exception("Cannot find " + Name + " parent");
            }

            if (myCfg.DebugLevel != DebugMode.None)
            {
                log.FatalFormat("{0} simulated: {1}", Name, this);
                return;
            }
            log.FatalFormat("{0} initialized: {1}", Name, this);
        }

        public double ReadLevel()
        {
            return level;
        }

        public IOperation ReadLevelOp(ref DoubleBox level)
        {
            return new ReadLevelOp(this, ref level);
        }

        public IOperation ReadStableLevelOp(ref DoubleBox level, double sdev)
        {
            return new ReadStableLevelOp(this, ref level, sdev);
        }

        #region HART telegrams

        /// <summary>
        /// Short-frame request master to slave: delimiter 0x02, address (primary master bit and the
        /// polling address), command, byte count 0 and the checksum byte, which
        /// IHart.SendMessage fills in.
        /// </summary>
        public static byte[] BuildRequest(int pollingAddress, Cmd command)
        {
            return new byte[] { (byte)Mark.ShortFrameMaster2Slave, (byte)((byte)Master.Primary | (pollingAddress & 0x0F)), (byte)command, 0, 0 };
        }

        /// <summary>
        /// Level in mm from a reply to command 1 as the HART communicator queues it (preamble
        /// removed): delimiter, address, command 1, byte count, two status bytes, the unit code and
        /// the primary variable as a big-endian IEEE float, then the checksum. Returns false for
        /// another reply, an error status or a unit that is no length.
        /// </summary>
        public static bool TryParseLevelReply(byte[] message, out double levelMm)
        {
            levelMm = 0;
            if (message == null || message.Length < 12 || message[2] != (byte)Cmd.ReadPrimaryVar || message[3] < 7)
                return false;
            // The first status byte is the response code; 0 means success.
            if (message[4] != 0)
                return false;
            byte[] pv = { message[10], message[9], message[8], message[7] };
            double value = BitConverter.ToSingle(pv, 0);
            switch (message[6])
            {
                case 44: levelMm = value * 304.8; return true;     // ft
                case 45: levelMm = value * 1000.0; return true;    // m
                case 47: levelMm = value * 25.4; return true;      // in
                case 48: levelMm = value * 10.0; return true;      // cm
                case 49: levelMm = value; return true;             // mm
                default: return false;
            }
        }

        #endregion

        #region IDevice

        public void RunDeviceBefore()
        {
            if (myCfg.DebugLevel != DebugMode.None)
            {
                msrmntTimeStamp = StateMachine.Time;
                return;
            }

            Queue<byte[]> replies = hart.ReceivedTelegrams[myCfg.PollingAddress & 0x0F];
            while (replies.Count > 0)
            {
                byte[] message = replies.Dequeue();
                double levelMm;
                if (TryParseLevelReply(message, out levelMm))
                {
                    level = levelMm;
                    msrmntTimeStamp = StateMachine.Time;
                    log.DebugFormat("{0} level={1:F1} mm", Name, level);
                }
            }
        }

        public void RunDeviceAfter()
        {
            if (myCfg.DebugLevel != DebugMode.None)
                return;

            int now = StateMachine.Time;
            if (lastRequestTime != int.MinValue && now - lastRequestTime < myCfg.PollingPeriodMs)
                return;
            lastRequestTime = now;
            hart.SendMessage(myCfg.PreambleLength, BuildRequest(myCfg.PollingAddress, Cmd.ReadPrimaryVar));
        }

        public void StopDevice() { }

        public void StopDevice2() { }

        #endregion
    }
}
