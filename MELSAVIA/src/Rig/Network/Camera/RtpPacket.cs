/*
 * Parses an RTP packet from a raw datagram into read-only header fields and copies the remaining
 * bytes into Payload. Multi-byte fields are read big-endian, and the payload offset skips the
 * 12-byte fixed header, 4 bytes per contributing source and an optional header extension.
 */
using System;
namespace MELSAVIA.Rig.Network.Camera
{
    public class RtpPacket
    {
        public RtpPacket(byte[] data)
        {
            // Datagrams shorter than the 12-byte fixed header are rejected.
            if (data.Length < 12)
                throw new Exception("Packet too short");

            Version = (data[0] >> 6) & 2;
            P = (data[0] & 0x20) != 0;
            X = (data[0] & 0x10) != 0;
            CC = data[0] & 0x0F; //number of contributing sources (typically 0)
            Mark = (data[1] & 0x80)!=0;
            PayloadType = data[1] & 0x7F;
            SequenceNumber = data[2] * 256 + data[3];
            Timestamp = ((data[4] * 256 + data[5]) * 256 + data[6]) * 256 + data[7];
            SsrcId = ((data[8] * 256 + data[9]) * 256 + data[10]) * 256 + data[11];

            int Extension = 0;
            if (X && data.Length >= 16 + 4*CC)
            {
                // The extension length word counts 32-bit words, so it is converted to bytes
                // plus the 4-byte extension header. Length 2 gives Extension = 12.
                Extension = (data[14 + 4*CC] * 256 + data[15 + 4*CC]) * 4 + 4;
            }
            // With CC 1 and a 12-byte extension, the payload starts at 12 + 4 + 12 = 28.
            int PayloadPos = 12 + 4 * CC + Extension;
            int PayloadLen = data.Length - (12 + 4 * CC + Extension);
            // A contributing-source count or extension length larger than the datagram makes the
            // length negative and raises this exception.
            if(PayloadLen<0)
                throw new Exception("Invalid packet");
            Payload = new byte[PayloadLen];
            Array.Copy(data, PayloadPos, Payload, 0, PayloadLen);
        }

        public readonly int Version;
        public readonly bool P;
        public readonly bool X;
        public readonly int CC;
        public readonly bool Mark;
        public readonly int PayloadType;
        public readonly int SequenceNumber;
        public readonly int Timestamp;
        public readonly int SsrcId;
        public readonly byte[] Payload;

    }
}
