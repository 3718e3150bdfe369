// Stands in for Gma.QrCodeNet.Encoding.QrEncoder (QrCode.Net), which no registry serves here:
// the encoding itself is handed on to the QRCoder package.
using QRCoder;

namespace Gma.QrCodeNet.Encoding
{
    /// <summary>
    /// Encodes a text into a QR code symbol with error correction level M (QrCode.Net's default).
    /// </summary>
    public class QrEncoder
    {
        public QrEncoder()
        {
        }

        public QrCode Encode(string content)
        {
            QRCodeData data = QRCodeGenerator.GenerateQrCode(content, QRCodeGenerator.ECCLevel.M);
            return new QrCode(new BitMatrix(data));
        }
    }
}
