// Stands in for the Keyence IV3-G120 camera of the bench (Network.Camera.KeyenceIV3G120), which
// is not on this machine. The real camera uploads each picture it takes by FTP into the folder of
// the PC's FTP server, the Path of the bench's Network.AdapterFTP component; this one writes its
// pictures into that folder in the same layout: "camera<index>\" below the folder, file names
// "cam<index>_<yyMMdd>_<HHmmss>.bmp".
// Usage: KeyenceCamera.exe <FTP adapter folder> [camera index = 0] [interval in ms = 1000] [count = 0: endless]
using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Threading;

namespace KeyenceCamera
{
    public static class Program
    {
        private const int Width = 640;
        private const int Height = 480;
        // Only the newest pictures are kept, as the camera's FTP folder is emptied by each grab.
        private const int KeptPictures = 3;

        public static int Main(string[] args)
        {
            if (args.Length < 1)
            {
                Console.Error.WriteLine("Usage: KeyenceCamera.exe <FTP adapter folder> [camera index] [interval ms] [count]");
                return 1;
            }
            int cameraIdx = args.Length > 1 ? int.Parse(args[1]) : 0;
            int interval = args.Length > 2 ? int.Parse(args[2]) : 1000;
            int count = args.Length > 3 ? int.Parse(args[3]) : 0;

            // The same folder name that the camera component reads: adapter folder, then
            // "camera<index>\".
            string folder = args[0].TrimEnd('\\', '/') + Path.DirectorySeparatorChar + "camera" + cameraIdx + @"\";
            Directory.CreateDirectory(folder);
            Console.WriteLine("Camera {0}: pictures to {1}", cameraIdx, folder);

            double volume = 0.0;
            for (int n = 1; count == 0 || n <= count; n++)
            {
                DateTime now = DateTime.Now;
                string name = Path.Combine(folder, string.Format("cam{0}_{1:yyMMdd}_{1:HHmmss}.bmp", cameraIdx, now));
                string tmpName = name + ".part";
                using (Bitmap bitmap = TakePicture(cameraIdx, n, volume, now))
                {
                    bitmap.Save(tmpName, ImageFormat.Bmp);
                }
                // The finished upload appears at once under its name.
                if (File.Exists(name))
                    File.Delete(name);
                File.Move(tmpName, name);
                Console.WriteLine(name);
                RemoveOldPictures(folder);

                volume += 0.0137 * interval / 1000.0;
                Thread.Sleep(Math.Max(interval, 1000));
            }
            return 0;
        }

        /// <summary>
        /// The picture of a water meter's face: the dial with its pointer and the register
        /// (litres) that the camera sees, with the time it was taken.
        /// </summary>
        private static Bitmap TakePicture(int cameraIdx, int number, double volume, DateTime time)
        {
            Bitmap bitmap = new Bitmap(Width, Height, PixelFormat.Format24bppRgb);
            using (Graphics g = Graphics.FromImage(bitmap))
            using (Font big = new Font(FontFamily.GenericMonospace, 28, FontStyle.Bold))
            using (Font small = new Font(FontFamily.GenericSansSerif, 12))
            {
                g.Clear(Color.FromArgb(40, 40, 48));
                Rectangle dial = new Rectangle(Width / 2 - 200, Height / 2 - 200, 400, 400);
                g.FillEllipse(Brushes.WhiteSmoke, dial);
                g.DrawEllipse(new Pen(Color.SteelBlue, 8), dial);

                PointF centre = new PointF(Width / 2f, Height / 2f);
                for (int i = 0; i < 10; i++)
                {
                    double a = Math.PI * 2 * i / 10 - Math.PI / 2;
                    g.DrawString(i.ToString(), small, Brushes.Black,
                        centre.X + (float)(170 * Math.Cos(a)) - 6, centre.Y + (float)(170 * Math.Sin(a)) - 9);
                }

                // The pointer turns once per litre.
                double litres = volume - Math.Floor(volume);
                double angle = Math.PI * 2 * litres - Math.PI / 2;
                g.DrawLine(new Pen(Color.Red, 6), centre,
                    new PointF(centre.X + (float)(140 * Math.Cos(angle)), centre.Y + (float)(140 * Math.Sin(angle))));
                g.FillEllipse(Brushes.Black, centre.X - 10, centre.Y - 10, 20, 20);

                Rectangle register = new Rectangle(Width / 2 - 120, Height / 2 + 40, 240, 50);
                g.FillRectangle(Brushes.Black, register);
                g.DrawString(volume.ToString("00000.000"), big, Brushes.White, register.X + 10, register.Y + 5);

                g.DrawString(string.Format("cam{0}  #{1}  {2:yyyy-MM-dd HH:mm:ss}", cameraIdx, number, time),
                    small, Brushes.Yellow, 8, Height - 26);
            }
            return bitmap;
        }

        private static void RemoveOldPictures(string folder)
        {
            string[] files = Directory.GetFiles(folder, "*.bmp", SearchOption.TopDirectoryOnly);
            Array.Sort(files, StringComparer.Ordinal);
            for (int i = 0; i < files.Length - KeptPictures; i++)
            {
                try { File.Delete(files[i]); }
                catch (IOException) { }
            }
        }
    }
}
