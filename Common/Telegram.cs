using System.Text;

namespace Common
{
    /// <summary>
    /// Helpers for the byte telegrams of the serial devices: the Modbus RTU CRC (two bytes, low
    /// byte first, at the end of the telegram), the one-byte XOR checksum (HART, Danfoss FC,
    /// KPackE) and a hex dump for the log.
    /// </summary>
    public static class Telegram
    {
        /// <summary>
        /// Modbus RTU CRC-16 (polynomial 0xA001 reflected, start value 0xFFFF) of count bytes
        /// from start.
        /// </summary>
        public static ushort CalculateTelegramCRC(byte[] data, int start, int count)
        {
            ushort crc = 0xFFFF;
            for (int i = start; i < start + count; i++)
            {
                crc ^= data[i];
                for (int bit = 0; bit < 8; bit++)
                {
                    if ((crc & 0x0001) != 0)
                        crc = (ushort)((crc >> 1) ^ 0xA001);
                    else
                        crc >>= 1;
                }
            }
            return crc;
        }

        /// <summary>
        /// Writes the CRC of all bytes but the last two into the last two (low byte first), e.g.
        /// 01 03 00 00 00 01 __ __ becomes 01 03 00 00 00 01 84 0A.
        /// </summary>
        public static void UpdateTelegramCRC(byte[] telegram)
        {
            int len = telegram.Length - 2;
            ushort crc = CalculateTelegramCRC(telegram, 0, len);
            telegram[len] = (byte)(crc & 0xFF);
            telegram[len + 1] = (byte)(crc >> 8);
        }

        /// <summary>
        /// True when the last two bytes of the whole telegram hold the CRC of the bytes before.
        /// </summary>
        public static bool VerifyTelegramCRC(byte[] telegram)
        {
            return VerifyTelegramCRC(0, telegram, telegram.Length);
        }

        /// <summary>
        /// True when the telegram of length bytes that starts at start in data ends with the CRC
        /// of its other bytes. Shorter than 3 bytes is never a telegram.
        /// </summary>
        public static bool VerifyTelegramCRC(int start, byte[] data, int length)
        {
            if (length < 3 || start < 0 || start + length > data.Length)
                return false;
            ushort crc = CalculateTelegramCRC(data, start, length - 2);
            return data[start + length - 2] == (byte)(crc & 0xFF) && data[start + length - 1] == (byte)(crc >> 8);
        }

        /// <summary>
        /// XOR of all bytes of data (the longitudinal parity of HART and of the Danfoss FC
        /// protocol).
        /// </summary>
        public static byte CalculateTelegramChecksum(byte[] data)
        {
            byte sum = 0;
            foreach (byte b in data)
                sum ^= b;
            return sum;
        }

        /// <summary>
        /// Writes the XOR of all bytes but the last into the last byte.
        /// </summary>
        public static void UpdateTelegramChecksum(byte[] telegram)
        {
            byte sum = 0;
            for (int i = 0; i < telegram.Length - 1; i++)
                sum ^= telegram[i];
            telegram[telegram.Length - 1] = sum;
        }

        /// <summary>
        /// True when the last byte of data is the XOR of the bytes from start (past a preamble)
        /// up to it.
        /// </summary>
        public static bool VerifyTelegramChecksum(int start, byte[] data)
        {
            if (data.Length - start < 2)
                return false;
            byte sum = 0;
            for (int i = start; i < data.Length - 1; i++)
                sum ^= data[i];
            return sum == data[data.Length - 1];
        }

        /// <summary>
        /// The prefix followed by every byte in hex, e.g. "Sending 01 03 00 00".
        /// </summary>
        public static string LogTelegram(string prefix, byte[] data)
        {
            return LogTelegram(prefix, data, 0, -1);
        }

        /// <summary>
        /// The prefix followed by count bytes from start in hex; a count of -1 takes every byte to
        /// the end.
        /// </summary>
        public static string LogTelegram(string prefix, byte[] data, int start, int count)
        {
            var sb = new StringBuilder(prefix);
            if (data == null)
                return sb.ToString();
            int end = count < 0 ? data.Length : System.Math.Min(data.Length, start + count);
            for (int i = start; i < end; i++)
            {
                if (i > start)
                    sb.Append(' ');
                sb.Append(data[i].ToString("X2"));
            }
            return sb.ToString();
        }

        /// <summary>
        /// The prefix followed by the code of every character of a received text in hex.
        /// </summary>
        public static string LogTelegram(string prefix, string data)
        {
            var sb = new StringBuilder(prefix);
            if (data == null)
                return sb.ToString();
            for (int i = 0; i < data.Length; i++)
            {
                if (i > 0)
                    sb.Append(' ');
                sb.Append(((int)data[i]).ToString("X2"));
            }
            return sb.ToString();
        }
    }
}
