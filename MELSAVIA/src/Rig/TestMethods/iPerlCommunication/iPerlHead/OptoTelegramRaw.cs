using System;
using System.Globalization;

namespace MELSAVIA.Rig.TestMethods.iPerlCommunication.iPerlHead
{
    /// <summary>
    /// One telegram of the iPerl's opto head, as the head streams it on its serial port: ASCII
    /// "VVVVVVVVTTTTTTTTCC" and CR LF (Length characters), where VVVVVVVV is the low 32 bits of the
    /// meter's raw volume counter, TTTTTTTT the low 32 bits of its time counter and CC the checksum
    /// (the sum of the eight data bytes, modulo 256), all hexadecimal. The counters run on from
    /// telegram to telegram; the full (extended) values are rebuilt from the previous ones.
    /// </summary>
    public class OptoTelegramRaw
    {
        /// <summary>Characters of a telegram, CR LF included.</summary>
        public const int Length = 20;
        /// <summary>Raw volume counts per litre of a meter with scaling factor 1.</summary>
        public const double VolumeRawPerLtr = 1000.0;
        /// <summary>Raw time counts per second.</summary>
        public const double TimestampRawPerSec = 1000.0;

        /// <summary>Time (s) of the telegram that starts the test; TimeDelta counts from it.</summary>
        public static decimal TestStartTimestampDec = 0;

        private const long WindowMask = ~0xFFFFFFFFL;
        private const long WrapIncrement = 0x100000000L;
        private const long WrapThreshold = 0x80000000L;

        public OptoTelegramFlags Flags;
        public DateTime DateTime;
        public int Counter;
        /// <summary>Reference flow when the telegram came.</summary>
        public float RefFlow;
        public uint VolumeRaw;
        public long VolumeRawExt;
        public uint Timestamp;
        public long TimestampExt;
        public byte CheckSum;

        public OptoTelegramRaw()
        {
            Flags = OptoTelegramFlags.Illegal;
        }

        public void SetFlags(OptoTelegramFlags flags)
        {
            Flags = flags;
        }

        public decimal TimestampDec()
        {
            return (decimal)TimestampExt / (decimal)TimestampRawPerSec;
        }

        public decimal TimeDelta()
        {
            return TimestampDec() - TestStartTimestampDec;
        }

        /// <summary>Volume in litres of a meter with the scaling factor.</summary>
        public double Volume(double scalingFactor)
        {
            return VolumeRawExt * scalingFactor / VolumeRawPerLtr;
        }

        /// <summary>
        /// Reads the telegram at the start of text (Length characters ending in CR LF). The counters
        /// are extended by the previous values (volumeRawExtLast, timestampExtLast), which are
        /// updated: a counter that wrapped over 32 bits goes on counting. With verifyCheckSum the
        /// checksum must match the data. Returns false, and marks the telegram Illegal, when the text
        /// is no telegram.
        /// </summary>
        public bool UpdateFromString(string text, int counter, float refFlow, ref long volumeRawExtLast, ref long timestampExtLast, bool verifyCheckSum)
        {
            DateTime = DateTime.Now;
            Counter = counter;
            RefFlow = refFlow;

            if (text == null || text.Length < Length || text[Length - 2] != '\r' || text[Length - 1] != '\n')
            {
                Flags = OptoTelegramFlags.Illegal;
                return false;
            }
            if (!uint.TryParse(text.Substring(0, 8), NumberStyles.HexNumber, CultureInfo.InvariantCulture, out VolumeRaw)
                || !uint.TryParse(text.Substring(8, 8), NumberStyles.HexNumber, CultureInfo.InvariantCulture, out Timestamp)
                || !byte.TryParse(text.Substring(16, 2), NumberStyles.HexNumber, CultureInfo.InvariantCulture, out CheckSum))
            {
                Flags = OptoTelegramFlags.Illegal;
                return false;
            }
            if (verifyCheckSum && CheckSum != DataCheckSum(VolumeRaw, Timestamp))
            {
                Flags = OptoTelegramFlags.Illegal;
                return false;
            }

            VolumeRawExt = Extend(VolumeRaw, volumeRawExtLast);
            volumeRawExtLast = VolumeRawExt;
            TimestampExt = Extend(Timestamp, timestampExtLast);
            timestampExtLast = TimestampExt;
            Flags = OptoTelegramFlags.Other;
            return true;
        }

        /// <summary>
        /// The full value of a 32-bit counter: its high bits from the last full value, moved by one
        /// wrap where that brings it nearer to the last value.
        /// </summary>
        private static long Extend(uint raw, long last)
        {
            long ext = (last & WindowMask) | raw;
            if (Math.Abs(ext - last) <= WrapThreshold)
                return ext;
            if (Math.Abs(ext + WrapIncrement - last) <= WrapThreshold)
                return ext + WrapIncrement;
            if (Math.Abs(ext - WrapIncrement - last) <= WrapThreshold)
                return ext - WrapIncrement;
            return ext;
        }

        private static byte DataCheckSum(uint volumeRaw, uint timestamp)
        {
            int sum = 0;
            for (int i = 0; i < 4; i++)
            {
                sum += (int)((volumeRaw >> (8 * i)) & 0xff);
                sum += (int)((timestamp >> (8 * i)) & 0xff);
            }
            return (byte)(sum & 0xff);
        }

        public string Label()
        {
            if (Flags == OptoTelegramFlags.TestStart)
                return "#### start test ####";
            if (Flags == OptoTelegramFlags.TestEnd)
                return "#### end of test ####";
            return string.Empty;
        }

        /// <summary>
        /// One line of the opto data file: time of arrival, counter, volume (l) and its change from
        /// the previous telegram, time (s from the test start), reference flow and the test marks.
        /// </summary>
        public string ToString(double scalingFactor, OptoTelegramRaw previous)
        {
            if (Flags == OptoTelegramFlags.Illegal)
                return string.Format("#{0} : Invalid telegram", Counter.ToString("D6"));
            double volumeDelta = previous != null && previous.Flags != OptoTelegramFlags.Illegal
                ? Volume(scalingFactor) - previous.Volume(scalingFactor) : 0;
            return string.Format(CultureInfo.InvariantCulture, "{0}:{1}:{2}.{3} #{4} : Volume={5} dV={6} Time={7} RefFlow={8} {9}",
                DateTime.Hour.ToString("D2"), DateTime.Minute.ToString("D2"), DateTime.Second.ToString("D2"),
                DateTime.Millisecond.ToString("D3"), Counter.ToString("D6"), Volume(scalingFactor), volumeDelta,
                TimeDelta(), RefFlow, Label());
        }
    }
}
