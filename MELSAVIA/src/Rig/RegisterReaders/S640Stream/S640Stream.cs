using MELSAVIA.Rig.Generic;

namespace MELSAVIA.Rig.RegisterReaders.S640Stream
{
    /// <summary>
    /// Register reader of the S640. The S640 sends its frames over a serial line like the other
    /// stream heads, so it reads them as a SerialStream does (frame format set by the procedure
    /// parameters). Each frame also carries the PCB number of the meter's electronics, in the
    /// characters ahead of the volume field; the last good frame's number is kept in PcbNumber,
    /// which the process page shows as the meter's serial number.
    /// </summary>
    public class S640Stream : SerialStream.SerialStream
    {
        private string pcbNumber = string.Empty;

        /// <summary>
        /// PCB number read from the last good frame, empty until one is received.
        /// </summary>
        public string PcbNumber
        {
            get { return pcbNumber; }
        }

        public S640Stream()
        {
        }

        public S640Stream(IComponentCfg cfg) : base(cfg)
        {
            FrameReceivedHandler += PcbNumberFromFrame;
        }

        private void PcbNumberFromFrame(object sender, SerialStream.FrameReceivedEventArgs args)
        {
            // For example, with the volume field starting at 17, characters 0 to 16 hold the
            // number. A frame whose number field is empty leaves the last number in place.
            int fieldEnd = VolumeFieldStart;
            if (args.Data == null || fieldEnd <= 0 || fieldEnd > args.Data.Length)
                return;
            string nr = args.Data.Substring(0, fieldEnd).Trim();
            if (nr.Length > 0)
                pcbNumber = nr;
        }
    }
}
