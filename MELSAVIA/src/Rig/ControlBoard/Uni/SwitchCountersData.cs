/*
 * Checks whether a 303-byte switch counters frame starts at a given position of a receive buffer,
 * comparing fixed header bytes and a 16-bit checksum.
 */
namespace MELSAVIA.Rig.ControlBoard.Uni
{
    public class SwitchCountersData
    {
        public const int MessageLen = 303;
        public const byte MessageCode = 0x43;

        /// <summary>
        /// Private, so instances come only from GetData.
        /// </summary>
        private SwitchCountersData()
        {
        }

        /// <summary>
        /// Returns false when the buffer holds fewer than MessageLen bytes from offset, so the
        /// caller can wait for more data. The checksum is the difference of two cumulativeSums
        /// entries, which avoids a loop over the frame. It is compared low byte first against the
        /// last two bytes.
        /// </summary>
        public static bool FrameFitsData(byte[] rcvdData, int[] cumulativeSums, int rcvdBytesCount, int offset)
        {
            if (offset + MessageLen > rcvdBytesCount)
            {
                return false;
            }
            int checkSum = cumulativeSums[offset + MessageLen - 3] - cumulativeSums[offset];
            return rcvdData[offset    ] == Const.STX &&
                   rcvdData[offset + 1] == 0x01 &&
                   rcvdData[offset + 2] == 42 &&
                   rcvdData[offset + 3] == MessageCode &&
                   rcvdData[offset + MessageLen - 2] == (checkSum & 0xFF) &&
                   rcvdData[offset + MessageLen - 1] == (checkSum >> 8 & 0xFF);
        }

        public static SwitchCountersData GetData(byte[] rcvdData, int offset)
        {
            return new SwitchCountersData
            {
            };

        }

        /// <summary>
        /// Header text for a logged table of these frames.
        /// </summary>
        public static string Caption()
        {
            return
                " [---- Switch counters data ------------------------------------------------------------------------------------------------------------------------------------------------------------------------------------------------------------------------------------------------------------------------------------------------------------------------------------------------------------------------------------------------------------------------------------------------------------------------------------------------------------------------------------------------------------------------------------------------------------------------------------------------------------------------------------------------------------------------------------------------------------ Sum]";
        }
    }
}
