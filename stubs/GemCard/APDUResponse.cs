// Stand-in for the GemCard smart-card library (APDUResponse): a card's answer to a command.
using System;
using System.Text;

namespace GemCard
{
    /// <summary>
    /// The data a card sent back, followed by the two status bytes SW1 SW2.
    /// </summary>
    public class APDUResponse
    {
        private readonly byte[] data;

        /// <summary>
        /// Takes the raw answer: data bytes, then SW1 and SW2.
        /// </summary>
        public APDUResponse(byte[] baData)
        {
            int dataLength = baData.Length >= 2 ? baData.Length - 2 : 0;
            data = new byte[dataLength];
            Array.Copy(baData, data, dataLength);
        }

        /// <summary>
        /// The data bytes as hexadecimal digits, two a byte.
        /// </summary>
        public override string ToString()
        {
            StringBuilder sb = new StringBuilder();
            foreach (byte b in data)
            {
                sb.AppendFormat("{0:X2}", b);
            }
            return sb.ToString();
        }
    }
}
