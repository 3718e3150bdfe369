// Stands in for Gma.QrCodeNet.Encoding.BitMatrix (QrCode.Net), which no registry serves here:
// the modules come from the matrix that QRCoder computed.
using System.Collections;
using QRCoder;

namespace Gma.QrCodeNet.Encoding
{
    /// <summary>
    /// The dark (true) and light (false) modules of a QR code symbol, indexed [column, row].
    /// Like QrCode.Net's matrix it holds the symbol alone: the quiet zone QRCoder adds around it
    /// is left out.
    /// </summary>
    public class BitMatrix
    {
        private readonly bool[,] modules;

        internal BitMatrix(QRCodeData data)
        {
            int size = 4 * data.Version + 17;
            int full = data.ModuleMatrix.Count;
            int quiet = (full - size) / 2;
            modules = new bool[size, size];
            for (int row = 0; row < size; row++)
            {
                BitArray line = data.ModuleMatrix[row + quiet];
                for (int col = 0; col < size; col++)
                    modules[col, row] = line[col + quiet];
            }
        }

        public int Width { get { return modules.GetLength(0); } }

        public int Height { get { return modules.GetLength(1); } }

        public bool this[int i, int j] { get { return modules[i, j]; } }
    }
}
