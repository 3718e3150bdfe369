// Stands in for Gma.QrCodeNet.Encoding.QrCode (QrCode.Net), which no registry serves here.

namespace Gma.QrCodeNet.Encoding
{
    /// <summary>
    /// One encoded QR code symbol: its module matrix, without the quiet zone.
    /// </summary>
    public class QrCode
    {
        public BitMatrix Matrix { get; private set; }

        internal QrCode(BitMatrix matrix)
        {
            Matrix = matrix;
        }
    }
}
