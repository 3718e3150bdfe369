using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Linq;
using System.Threading;
using MELSAVIA.Rig.Generic;
using MELSAVIA.Rig.Network.AdapterFTP;
using MELSAVIA.UI.Camera;
using Xunit;
using KeyenceCamera = MELSAVIA.Rig.Network.Camera.KeyenceIV3G120.Camera;
using KeyenceCameraCfg = MELSAVIA.Rig.Network.Camera.KeyenceIV3G120.CameraCfg;

namespace Tests
{
    public class CameraTests
    {
        [Fact]
        public void PictureUploadedToTheFtpAdapterFolderIsShownOnThePicturesTab()
        {
            string ftpFolder = Path.Combine(Path.GetTempPath(), "melsavia_camera_" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(ftpFolder);
            var picturesTab = new PicturesTabPageCtrl();

            var adapterCfg = (NetFtpadapterCfg)new MELSAVIA.Rig.Network.AdapterFTP.Factory().DefaultConfig();
            adapterCfg.Path = ftpFolder;
            var adapter = new NetFtpAdapter(adapterCfg);
            var cameraCfg = (KeyenceCameraCfg)new MELSAVIA.Rig.Network.Camera.KeyenceIV3G120.Factory().DefaultConfig();
            var camera = new KeyenceCamera(cameraCfg, new List<IComponent> { adapter });
            adapter.Initialize();
            camera.Initialize();
            try
            {
                // The camera uploads a picture into "camera<index>\" of the adapter's folder.
                string cameraFolder = Path.Combine(ftpFolder, "camera" + camera.CameraIdx + @"\");
                Directory.CreateDirectory(cameraFolder);
                using (var bitmap = new Bitmap(320, 240))
                {
                    bitmap.Save(Path.Combine(cameraFolder, string.Format("cam{0}_{1:yyMMdd}_{1:HHmmss}.bmp", camera.CameraIdx, DateTime.Now)), ImageFormat.Bmp);
                }

                ICameraPicture picture = ProcessRunTests.Descendants(picturesTab).OfType<ICameraPicture>().Single();
                for (int i = 0; i < 100 && picture.Image == null; i++)
                    Thread.Sleep(100);

                Assert.Equal(cameraCfg.Name + "  s/n 1", picture.Caption);
                Assert.NotNull(picture.Image);
                Assert.Equal(320, picture.Image.Width);
            }
            finally
            {
                camera.Stop();
                camera.StopDevice2();
                Directory.Delete(ftpFolder, true);
            }
        }
    }
}
