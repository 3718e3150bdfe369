using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;

namespace MELSAVIA.Rig.Network.Camera
{
    /// <summary>
    /// One MJPEG picture received over RTP (payload type 26, RFC 2435): the packets carry the
    /// entropy coded scan of a baseline JPEG together with a small header (fragment offset, type,
    /// Q, size); ToImage rebuilds the JPEG headers (quantization and Huffman tables, frame and
    /// scan headers) in front of the scan and decodes the picture.
    /// </summary>
    public class JpegFrame : RtpFrame
    {
        /// <summary>
        /// RTP payload type of JPEG.
        /// </summary>
        public const int JpegPayloadType = 26;

        private const int JpegHeaderLength = 8;
        private const int RestartHeaderLength = 4;

        public JpegFrame() : base(JpegPayloadType)
        {
        }

        /// <summary>
        /// The JPEG file of the frame: SOI, the tables and headers made from the first packet, the
        /// scan data of all packets in fragment offset order, and EOI.
        /// </summary>
        public byte[] ToJpeg()
        {
            if (Packets.Count == 0)
                throw new Exception("Empty frame");

            byte[] first = Packets[0].Payload;
            if (first.Length < JpegHeaderLength)
                throw new Exception("Invalid JPEG payload");

            int type = first[4];
            int q = first[5];
            int width = first[6] * 8;
            int height = first[7] * 8;
            int dri = 0;

            int pos = JpegHeaderLength;
            if (type >= 64 && type <= 127)
            {
                // Restart marker header: the restart interval goes into a DRI segment.
                dri = first[pos] * 256 + first[pos + 1];
                pos += RestartHeaderLength;
            }

            byte[] lqt;
            byte[] cqt;
            if (q >= 128)
            {
                // The first packet carries the tables: MBZ, precision, length, then the tables.
                int precision = first[pos + 1];
                int length = first[pos + 2] * 256 + first[pos + 3];
                pos += 4;
                if (precision != 0 || length < 128)
                    throw new Exception("Unsupported quantization tables");
                lqt = new byte[64];
                cqt = new byte[64];
                Array.Copy(first, pos, lqt, 0, 64);
                Array.Copy(first, pos + 64, cqt, 0, 64);
                pos += length;
            }
            else
            {
                MakeTables(q, out lqt, out cqt);
            }

            var jpeg = new MemoryStream();
            byte[] header = MakeHeaders(type & 0x3F, width, height, lqt, cqt, dri);
            jpeg.Write(header, 0, header.Length);

            // Scan data, each packet's payload after its headers, put at its fragment offset.
            var fragments = new List<KeyValuePair<int, byte[]>>();
            for (int i = 0; i < Packets.Count; i++)
            {
                byte[] payload = Packets[i].Payload;
                int offset = (payload[1] << 16) | (payload[2] << 8) | payload[3];
                int start = JpegHeaderLength;
                if (type >= 64 && type <= 127)
                    start += RestartHeaderLength;
                if (i == 0)
                    start = pos;
                fragments.Add(new KeyValuePair<int, byte[]>(offset, SubArray(payload, start)));
            }
            fragments.Sort((a, b) => a.Key.CompareTo(b.Key));
            foreach (var fragment in fragments)
                jpeg.Write(fragment.Value, 0, fragment.Value.Length);

            byte[] data = jpeg.ToArray();
            if (data.Length < 2 || data[data.Length - 2] != 0xFF || data[data.Length - 1] != 0xD9)
            {
                jpeg.WriteByte(0xFF);
                jpeg.WriteByte(0xD9);
                data = jpeg.ToArray();
            }
            return data;
        }

        /// <summary>
        /// The decoded picture, in its own bitmap (no stream stays open behind it).
        /// </summary>
        public Image ToImage()
        {
            using (var stream = new MemoryStream(ToJpeg()))
            using (var image = Image.FromStream(stream))
            {
                return new Bitmap(image);
            }
        }

        private static byte[] SubArray(byte[] data, int start)
        {
            if (start >= data.Length)
                return new byte[0];
            byte[] result = new byte[data.Length - start];
            Array.Copy(data, start, result, 0, result.Length);
            return result;
        }

        #region Tables of RFC 2435

        /// <summary>
        /// Luminance and chrominance quantization tables of the JPEG standard (Q = 50), in zigzag
        /// order as RFC 2435 sends them.
        /// </summary>
        private static readonly int[] JpegLumaQuantizer =
        {
            16, 11, 12, 14, 12, 10, 16, 14,
            13, 14, 18, 17, 16, 19, 24, 40,
            26, 24, 22, 22, 24, 49, 35, 37,
            29, 40, 58, 51, 61, 60, 57, 51,
            56, 55, 64, 72, 92, 78, 64, 68,
            87, 69, 55, 56, 80, 109, 81, 87,
            95, 98, 103, 104, 103, 62, 77, 113,
            121, 112, 100, 120, 92, 101, 103, 99
        };

        private static readonly int[] JpegChromaQuantizer =
        {
            17, 18, 18, 24, 21, 24, 47, 26,
            26, 47, 99, 66, 56, 66, 99, 99,
            99, 99, 99, 99, 99, 99, 99, 99,
            99, 99, 99, 99, 99, 99, 99, 99,
            99, 99, 99, 99, 99, 99, 99, 99,
            99, 99, 99, 99, 99, 99, 99, 99,
            99, 99, 99, 99, 99, 99, 99, 99,
            99, 99, 99, 99, 99, 99, 99, 99
        };

        /// <summary>
        /// The tables for a Q factor of 1 to 99 (the standard tables scaled like the IJG library
        /// does; 50 gives the standard tables).
        /// </summary>
        public static void MakeTables(int q, out byte[] lqt, out byte[] cqt)
        {
            int factor = q;
            if (factor < 1) factor = 1;
            if (factor > 99) factor = 99;
            factor = factor < 50 ? 5000 / factor : 200 - factor * 2;

            lqt = new byte[64];
            cqt = new byte[64];
            for (int i = 0; i < 64; i++)
            {
                int lq = (JpegLumaQuantizer[i] * factor + 50) / 100;
                int cq = (JpegChromaQuantizer[i] * factor + 50) / 100;
                lqt[i] = (byte)Math.Max(1, Math.Min(255, lq));
                cqt[i] = (byte)Math.Max(1, Math.Min(255, cq));
            }
        }

        private static readonly byte[] LumDcCodelens = { 0, 1, 5, 1, 1, 1, 1, 1, 1, 0, 0, 0, 0, 0, 0, 0 };
        private static readonly byte[] LumDcSymbols = { 0, 1, 2, 3, 4, 5, 6, 7, 8, 9, 10, 11 };
        private static readonly byte[] LumAcCodelens = { 0, 2, 1, 3, 3, 2, 4, 3, 5, 5, 4, 4, 0, 0, 1, 0x7d };
        private static readonly byte[] LumAcSymbols =
        {
            0x01, 0x02, 0x03, 0x00, 0x04, 0x11, 0x05, 0x12,
            0x21, 0x31, 0x41, 0x06, 0x13, 0x51, 0x61, 0x07,
            0x22, 0x71, 0x14, 0x32, 0x81, 0x91, 0xa1, 0x08,
            0x23, 0x42, 0xb1, 0xc1, 0x15, 0x52, 0xd1, 0xf0,
            0x24, 0x33, 0x62, 0x72, 0x82, 0x09, 0x0a, 0x16,
            0x17, 0x18, 0x19, 0x1a, 0x25, 0x26, 0x27, 0x28,
            0x29, 0x2a, 0x34, 0x35, 0x36, 0x37, 0x38, 0x39,
            0x3a, 0x43, 0x44, 0x45, 0x46, 0x47, 0x48, 0x49,
            0x4a, 0x53, 0x54, 0x55, 0x56, 0x57, 0x58, 0x59,
            0x5a, 0x63, 0x64, 0x65, 0x66, 0x67, 0x68, 0x69,
            0x6a, 0x73, 0x74, 0x75, 0x76, 0x77, 0x78, 0x79,
            0x7a, 0x83, 0x84, 0x85, 0x86, 0x87, 0x88, 0x89,
            0x8a, 0x92, 0x93, 0x94, 0x95, 0x96, 0x97, 0x98,
            0x99, 0x9a, 0xa2, 0xa3, 0xa4, 0xa5, 0xa6, 0xa7,
            0xa8, 0xa9, 0xaa, 0xb2, 0xb3, 0xb4, 0xb5, 0xb6,
            0xb7, 0xb8, 0xb9, 0xba, 0xc2, 0xc3, 0xc4, 0xc5,
            0xc6, 0xc7, 0xc8, 0xc9, 0xca, 0xd2, 0xd3, 0xd4,
            0xd5, 0xd6, 0xd7, 0xd8, 0xd9, 0xda, 0xe1, 0xe2,
            0xe3, 0xe4, 0xe5, 0xe6, 0xe7, 0xe8, 0xe9, 0xea,
            0xf1, 0xf2, 0xf3, 0xf4, 0xf5, 0xf6, 0xf7, 0xf8,
            0xf9, 0xfa
        };
        private static readonly byte[] ChmDcCodelens = { 0, 3, 1, 1, 1, 1, 1, 1, 1, 1, 1, 0, 0, 0, 0, 0 };
        private static readonly byte[] ChmDcSymbols = { 0, 1, 2, 3, 4, 5, 6, 7, 8, 9, 10, 11 };
        private static readonly byte[] ChmAcCodelens = { 0, 2, 1, 2, 4, 4, 3, 4, 7, 5, 4, 4, 0, 1, 2, 0x77 };
        private static readonly byte[] ChmAcSymbols =
        {
            0x00, 0x01, 0x02, 0x03, 0x11, 0x04, 0x05, 0x21,
            0x31, 0x06, 0x12, 0x41, 0x51, 0x07, 0x61, 0x71,
            0x13, 0x22, 0x32, 0x81, 0x08, 0x14, 0x42, 0x91,
            0xa1, 0xb1, 0xc1, 0x09, 0x23, 0x33, 0x52, 0xf0,
            0x15, 0x62, 0x72, 0xd1, 0x0a, 0x16, 0x24, 0x34,
            0xe1, 0x25, 0xf1, 0x17, 0x18, 0x19, 0x1a, 0x26,
            0x27, 0x28, 0x29, 0x2a, 0x35, 0x36, 0x37, 0x38,
            0x39, 0x3a, 0x43, 0x44, 0x45, 0x46, 0x47, 0x48,
            0x49, 0x4a, 0x53, 0x54, 0x55, 0x56, 0x57, 0x58,
            0x59, 0x5a, 0x63, 0x64, 0x65, 0x66, 0x67, 0x68,
            0x69, 0x6a, 0x73, 0x74, 0x75, 0x76, 0x77, 0x78,
            0x79, 0x7a, 0x82, 0x83, 0x84, 0x85, 0x86, 0x87,
            0x88, 0x89, 0x8a, 0x92, 0x93, 0x94, 0x95, 0x96,
            0x97, 0x98, 0x99, 0x9a, 0xa2, 0xa3, 0xa4, 0xa5,
            0xa6, 0xa7, 0xa8, 0xa9, 0xaa, 0xb2, 0xb3, 0xb4,
            0xb5, 0xb6, 0xb7, 0xb8, 0xb9, 0xba, 0xc2, 0xc3,
            0xc4, 0xc5, 0xc6, 0xc7, 0xc8, 0xc9, 0xca, 0xd2,
            0xd3, 0xd4, 0xd5, 0xd6, 0xd7, 0xd8, 0xd9, 0xda,
            0xe2, 0xe3, 0xe4, 0xe5, 0xe6, 0xe7, 0xe8, 0xe9,
            0xea, 0xf2, 0xf3, 0xf4, 0xf5, 0xf6, 0xf7, 0xf8,
            0xf9, 0xfa
        };

        /// <summary>
        /// SOI, DQT, SOF0, DHT, DRI (when the interval is not 0) and SOS of a baseline JPEG of
        /// three components; type 0 is 4:2:2 and type 1 is 4:2:0 sampling of the luminance.
        /// </summary>
        public static byte[] MakeHeaders(int type, int width, int height, byte[] lqt, byte[] cqt, int dri)
        {
            var p = new MemoryStream();
            p.WriteByte(0xFF); p.WriteByte(0xD8);          // SOI

            MakeQuantHeader(p, lqt, 0);
            MakeQuantHeader(p, cqt, 1);

            if (dri != 0)
            {
                p.WriteByte(0xFF); p.WriteByte(0xDD);      // DRI
                p.WriteByte(0x00); p.WriteByte(0x04);
                p.WriteByte((byte)(dri >> 8)); p.WriteByte((byte)(dri & 0xFF));
            }

            p.WriteByte(0xFF); p.WriteByte(0xC0);          // SOF0
            p.WriteByte(0x00); p.WriteByte(0x11);          // length 17
            p.WriteByte(0x08);                             // 8-bit precision
            p.WriteByte((byte)(height >> 8)); p.WriteByte((byte)(height & 0xFF));
            p.WriteByte((byte)(width >> 8)); p.WriteByte((byte)(width & 0xFF));
            p.WriteByte(0x03);                             // number of components
            p.WriteByte(0x00);                             // component 0 (Y)
            p.WriteByte((byte)(type == 0 ? 0x21 : 0x22));  // horizontal 2, vertical 1 or 2
            p.WriteByte(0x00);                             // quantization table 0
            p.WriteByte(0x01);                             // component 1 (Cb)
            p.WriteByte(0x11);
            p.WriteByte(0x01);
            p.WriteByte(0x02);                             // component 2 (Cr)
            p.WriteByte(0x11);
            p.WriteByte(0x01);

            MakeHuffmanHeader(p, LumDcCodelens, LumDcSymbols, 0, 0);
            MakeHuffmanHeader(p, LumAcCodelens, LumAcSymbols, 0, 1);
            MakeHuffmanHeader(p, ChmDcCodelens, ChmDcSymbols, 1, 0);
            MakeHuffmanHeader(p, ChmAcCodelens, ChmAcSymbols, 1, 1);

            p.WriteByte(0xFF); p.WriteByte(0xDA);          // SOS
            p.WriteByte(0x00); p.WriteByte(0x0C);          // length 12
            p.WriteByte(0x03);                             // 3 components
            p.WriteByte(0x00); p.WriteByte(0x00);          // Y: DC 0, AC 0
            p.WriteByte(0x01); p.WriteByte(0x11);          // Cb: DC 1, AC 1
            p.WriteByte(0x02); p.WriteByte(0x11);          // Cr: DC 1, AC 1
            p.WriteByte(0x00);                             // first DCT coefficient
            p.WriteByte(0x3F);                             // last DCT coefficient
            p.WriteByte(0x00);                             // successive approximation

            return p.ToArray();
        }

        private static void MakeQuantHeader(Stream p, byte[] qt, int tableNo)
        {
            p.WriteByte(0xFF); p.WriteByte(0xDB);          // DQT
            p.WriteByte(0x00); p.WriteByte(0x43);          // length 67
            p.WriteByte((byte)tableNo);
            p.Write(qt, 0, 64);
        }

        private static void MakeHuffmanHeader(Stream p, byte[] codelens, byte[] symbols, int tableNo, int tableClass)
        {
            int length = 3 + codelens.Length + symbols.Length;
            p.WriteByte(0xFF); p.WriteByte(0xC4);          // DHT
            p.WriteByte((byte)(length >> 8)); p.WriteByte((byte)(length & 0xFF));
            p.WriteByte((byte)((tableClass << 4) | tableNo));
            p.Write(codelens, 0, codelens.Length);
            p.Write(symbols, 0, symbols.Length);
        }

        #endregion
    }
}
