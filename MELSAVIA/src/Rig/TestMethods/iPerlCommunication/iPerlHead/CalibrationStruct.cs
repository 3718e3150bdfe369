namespace MELSAVIA.Rig.TestMethods.iPerlCommunication.iPerlHead
{
    /// <summary>
    /// The calibration record an iPerl reports (MessageID.Calibration), firmware up to version 3:
    /// the firmware version, the meter type it was calibrated as and its calibration factor.
    /// </summary>
    public class CalibrationStruct
    {
        /// <summary>
        /// Layout: 0-2 firmware version (major, minor, build), 3 MeterType, 4-5 Calibration
        /// (little-endian).
        /// </summary>
        public const int Length = 6;

        public byte FWMajor;
        public byte FWMinor;
        public byte FWBuild;
        public MeterType MeterType;
        public ushort Calibration;

        public CalibrationStruct()
        {
            MeterType = MeterType.AutoDetect;
        }

        public string FWVersionStr()
        {
            return string.Format("V{0}.{1}.{2}", FWMajor, FWMinor, FWBuild);
        }

        public byte[] ToByteArray()
        {
            return new byte[]
            {
                FWMajor, FWMinor, FWBuild, (byte)MeterType,
                (byte)(Calibration & 0xff), (byte)((Calibration >> 8) & 0xff)
            };
        }

        /// <summary>
        /// Returns null when the array is not exactly Length bytes long.
        /// </summary>
        public static CalibrationStruct FromByteArray(byte[] data)
        {
            if (data == null || data.Length != Length)
            {
                return null;
            }

            var calibration = new CalibrationStruct();
            calibration.FWMajor = data[0];
            calibration.FWMinor = data[1];
            calibration.FWBuild = data[2];
            calibration.MeterType = (MeterType)data[3];
            calibration.Calibration = (ushort)((((ushort)data[5]) << 8) + data[4]);
            return calibration;
        }

        public override string ToString()
        {
            return string.Format("Calibration: FW={0} Type={1} Calib={2}", FWVersionStr(), MeterType, Calibration);
        }

        public virtual void WriteBinary(System.IO.BinaryWriter writer)
        {
            writer.Write(FWMajor);
            writer.Write(FWMinor);
            writer.Write(FWBuild);
            writer.Write((byte)MeterType);
            writer.Write(Calibration);
        }

        public virtual void ReadBinary(System.IO.BinaryReader reader)
        {
            FWMajor = reader.ReadByte();
            FWMinor = reader.ReadByte();
            FWBuild = reader.ReadByte();
            MeterType = (MeterType)reader.ReadByte();
            Calibration = reader.ReadUInt16();
        }
    }
}
