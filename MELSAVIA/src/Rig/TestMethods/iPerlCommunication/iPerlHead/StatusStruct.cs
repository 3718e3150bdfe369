/*
 * Packs and unpacks a 48-byte status record in which multi-byte fields are stored least
 * significant byte first. ToByteArray and FromByteArray use the same fixed offsets, and ToString
 * prints every field for logs.
 */
using System;

namespace MELSAVIA.Rig.TestMethods.iPerlCommunication.iPerlHead
{
    public class StatusStruct
    {
        /// <summary>
        /// Offsets are Version 0 and FlowState 1, then the seven 32-bit counters in declaration
        /// order at 2, 6, 10, 14, 18, 22 and 26. After them come ScaledAvgFlowRate 30, PeakFlowRate
        /// 34, AlarmState 36, RebootCount 38, AlarmCount 39 to 45 and FlipTime 46.
        /// </summary>
        public byte Version;
        public FlowState FlowState;
        public uint BillingVolume;
        public uint ForwardVolume;
        public uint ReverseVolume;
        public uint SecondsActive;
        public uint SecondsIdle;
        public uint SecondsUsed;
        public uint UTC;
        public int ScaledAvgFlowRate;
        public ushort PeakFlowRate;
        public ushort AlarmState;
        public byte RebootCount;
        public Byte[] AlarmCount;
        public ushort FlipTime;

        public StatusStruct() {
            // ToByteArray and FromByteArray index entries 0 to 6, so a replacement array needs at
            // least seven entries.
            AlarmCount = new Byte[7];
        }

        public Byte[] ToByteArray() {
            Byte[] result = new byte[Length];
            result[0] = Version;
            // Only the low byte of FlowState is stored.
            result[1] = (Byte)FlowState;
            // Each 32-bit value is split by shifting 8 bits at a time and keeping the remainder
            // mod 256, low byte first, so 300 gives 44, 1, 0, 0.
            result[2] = (Byte)(BillingVolume % 256);
            result[3] = (Byte)((BillingVolume >> 8) % 256);
            result[4] = (Byte)((BillingVolume >> 16) % 256);
            result[5] = (Byte)((BillingVolume >> 24) % 256);
            result[6] = (Byte)(ForwardVolume % 256);
            result[7] = (Byte)((ForwardVolume >> 8) % 256);
            result[8] = (Byte)((ForwardVolume >> 16) % 256);
            result[9] = (Byte)((ForwardVolume >> 24) % 256);
            result[10] = (Byte)(ReverseVolume % 256);
            result[11] = (Byte)((ReverseVolume >> 8) % 256);
            result[12] = (Byte)((ReverseVolume >> 16) % 256);
            result[13] = (Byte)((ReverseVolume >> 24) % 256);
            result[14] = (Byte)(SecondsActive % 256);
            result[15] = (Byte)((SecondsActive >> 8) % 256);
            result[16] = (Byte)((SecondsActive >> 16) % 256);
            result[17] = (Byte)((SecondsActive >> 24) % 256);
            result[18] = (Byte)(SecondsIdle % 256);
            result[19] = (Byte)((SecondsIdle >> 8) % 256);
            result[20] = (Byte)((SecondsIdle >> 16) % 256);
            result[21] = (Byte)((SecondsIdle >> 24) % 256);
            result[22] = (Byte)(SecondsUsed % 256);
            result[23] = (Byte)((SecondsUsed >> 8) % 256);
            result[24] = (Byte)((SecondsUsed >> 16) % 256);
            result[25] = (Byte)((SecondsUsed >> 24) % 256);
            result[26] = (Byte)(UTC % 256);
            result[27] = (Byte)((UTC >> 8) % 256);
            result[28] = (Byte)((UTC >> 16) % 256);
            result[29] = (Byte)((UTC >> 24) % 256);
            // For the signed rate, % 256 of a negative value is negative, and the cast to Byte
            // wraps it in the default unchecked context. So -1 becomes 255 in all four bytes, its
            // two's complement form.
            result[30] = (Byte)(ScaledAvgFlowRate % 256);
            result[31] = (Byte)((ScaledAvgFlowRate >> 8) % 256);
            result[32] = (Byte)((ScaledAvgFlowRate >> 16) % 256);
            result[33] = (Byte)((ScaledAvgFlowRate >> 24) % 256);
            result[34] = (Byte)(PeakFlowRate % 256);
            result[35] = (Byte)((PeakFlowRate >> 8) % 256);
            result[36] = (Byte)(AlarmState % 256);
            result[37] = (Byte)((AlarmState >> 8) % 256);
            result[38] = RebootCount;
            result[39] = AlarmCount[0];
            result[40] = AlarmCount[1];
            result[41] = AlarmCount[2];
            result[42] = AlarmCount[3];
            result[43] = AlarmCount[4];
            result[44] = AlarmCount[5];
            result[45] = AlarmCount[6];
            result[46] = (Byte)(FlipTime % 256);
            result[47] = (Byte)((FlipTime >> 8) % 256);
            return result;
        }

        public static StatusStruct FromByteArray(Byte[] data) {
            // Any length other than 48 yields null rather than a partial record, and a null array
            // throws when its Length is read.
            if (data.Length != Length)
                return null;
            // Bytes are rebuilt from the high byte down by repeated multiply-by-256, so 44, 1, 0,
            // 0 gives ((0*256+0)*256+1)*256+44 = 300. The int rate wraps back to negative the same
            // way in an unchecked context, so 255 in every byte gives -1. The enum cast does not
            // check that the byte names a defined FlowState.
            StatusStruct result = new StatusStruct {
                Version = data[0],
                FlowState = (FlowState)data[1],
                BillingVolume = ((((((uint)data[5]) * 256 + data[4]) * 256) + data[3]) * 256) + data[2],
                ForwardVolume = ((((((uint)data[9]) * 256 + data[8]) * 256) + data[7]) * 256) + data[6],
                ReverseVolume = ((((((uint)data[13]) * 256 + data[12]) * 256) + data[11]) * 256) + data[10],
                SecondsActive = ((((((uint)data[17]) * 256 + data[16]) * 256) + data[15]) * 256) + data[14],
                SecondsIdle = ((((((uint)data[21]) * 256 + data[20]) * 256) + data[19]) * 256) + data[18],
                SecondsUsed = ((((((uint)data[25]) * 256 + data[24]) * 256) + data[23]) * 256) + data[22],
                UTC = ((((((uint)data[29]) * 256 + data[28]) * 256) + data[27]) * 256) + data[26],
                ScaledAvgFlowRate = ((((((int)data[33]) * 256 + data[32]) * 256) + data[31]) * 256) + data[30],
                PeakFlowRate = (ushort)(data[34] + 256 * data[35]),
                AlarmState = (ushort)(data[36] + 256 * data[37]),
                RebootCount = data[38],
            };
            result.AlarmCount[0] = data[39];
            result.AlarmCount[1] = data[40];
            result.AlarmCount[2] = data[41];
            result.AlarmCount[3] = data[42];
            result.AlarmCount[4] = data[43];
            result.AlarmCount[5] = data[44];
            result.AlarmCount[6] = data[45];
            result.FlipTime = (ushort)(data[46] + 256 * data[47]);
            return result;
        }

        public override string ToString() {
            return string.Format( 
                "Status: V{0} Flow={1} BillVol={2} ForwVol={3} RevVol={4} SecActive={5}s SecIdle={6}s SecUsed={7}s UTC={8} AvgFlowRate={9} PeekFlowRate={10} AlarmState={11} RebootCount={12} A0={13} A1={14} A2={15} A3={16} A4={17} A5={18} A6={19} FlipTime={20}", 
                Version, FlowState, BillingVolume, ForwardVolume, ReverseVolume, SecondsActive, SecondsIdle, SecondsUsed, UTC, ScaledAvgFlowRate, 
                PeakFlowRate, AlarmState, RebootCount, AlarmCount[0], AlarmCount[1], AlarmCount[2], AlarmCount[3], AlarmCount[4], AlarmCount[5], AlarmCount[6], FlipTime);
        }

        /// <summary>
        /// Fixed record size, checked by FromByteArray and used to size ToByteArray's buffer.
        /// </summary>
        public static readonly int Length = 48;
    }
}
