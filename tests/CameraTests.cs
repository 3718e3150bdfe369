/*
 * Tests the Keyence IV3-G120 camera component against pictures saved by hand into the FTP
 * adapter's folder, in the layout the camera uploads. The first test wires the adapter, the camera
 * and the pictures tab together and drives the tab's Stop, Grab and Save image buttons. The second
 * runs one grab operation twice to show that a picture that cannot be moved waits for the next
 * run. Both switch the current directory to a fresh temporary folder and restore it at the end.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using Common;
using MELSAVIA;
using MELSAVIA.Rig;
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
        public void PictureUploadedToTheFtpAdapterFolderIsShownOnThePicturesTabAndItsButtonsReachTheCamera()
        {
            string ftpFolder = Path.Combine(Path.GetTempPath(), "melsavia_camera_" + Guid.NewGuid().ToString("N"));
            string folder = Environment.CurrentDirectory;
            // The images folder is created only after this switch; the old directory is restored
            // in finally.
            Environment.CurrentDirectory = Directory.CreateDirectory(ftpFolder).FullName;
            Directory.CreateDirectory(Program.ImagesDir);
            var picturesTab = new PicturesTabPageCtrl();

            var adapterCfg = (NetFtpadapterCfg)new MELSAVIA.Rig.Network.AdapterFTP.Factory().DefaultConfig();
            adapterCfg.Path = ftpFolder;
            var adapter = new NetFtpAdapter(adapterCfg);
            var cameraCfg = (KeyenceCameraCfg)new MELSAVIA.Rig.Network.Camera.KeyenceIV3G120.Factory().DefaultConfig();
            // The camera finds its FTP adapter in the component list, and that adapter's Path is
            // the temporary folder.
            var camera = new KeyenceCamera(cameraCfg, new List<IComponent> { adapter });
            camera.StartChangeHandler();
            adapter.Initialize();
            camera.Initialize();
            try
            {
                // The camera uploads a picture into "camera<index>\" of the adapter's folder.
                string cameraFolder = Path.Combine(ftpFolder, "camera" + camera.CameraIdx + @"\");
                Directory.CreateDirectory(cameraFolder);
                void Upload(int width, DateTime time)
                {
                    using (var bitmap = new Bitmap(width, 240))
                        bitmap.Save(Path.Combine(cameraFolder, string.Format("cam{0}_{1:yyMMdd}_{1:HHmmss}.bmp", camera.CameraIdx, time)), ImageFormat.Bmp);
                }
                Upload(320, DateTime.Now);
                void Click(string button) => ((Button)picturesTab.Controls.Find(button, true).Single()).PerformClick();

                ICameraPicture picture = ProcessRunTests.Descendants(picturesTab).OfType<ICameraPicture>().Single();
                // Polls up to 100 times at 100 ms, about 10 seconds, for the tab to show the
                // uploaded picture.
                for (int i = 0; i < 100 && picture.Image == null; i++)
                    Thread.Sleep(100);

                Assert.Equal(cameraCfg.Name + "  s/n 1", picture.Caption);
                Assert.NotNull(picture.Image);
                Assert.Equal(320, picture.Image.Width);

                // The tab's buttons (camera -1: all): after Stop a new upload is not shown, Grab
                // shows it, Save image writes it into the images folder.
                Click("stopButton");
                Thread.Sleep(200);
                // The timestamp is one second later so the file name differs from the first,
                // because names carry the time only to the second. The 1 s wait gives a running
                // camera time to pick the picture up, so a width still at 320 shows it did not.
                Upload(160, DateTime.Now.AddSeconds(1));
                Thread.Sleep(1000);
                Assert.Equal(320, picture.Image.Width);
                // Grab takes effect on the click itself: the 160-pixel picture is shown without
                // waiting, and Save image must leave exactly one file.
                Click("grabButton");
                Assert.Equal(160, picture.Image.Width);
                Click("saveImageButton");
                Assert.Equal(160, Image.FromFile(Directory.GetFiles(Program.ImagesDir).Single()).Width);
            }
            finally
            {
                // The current directory is restored before the temporary folder is deleted,
                // because Windows refuses to delete a process's current directory.
                camera.Stop();
                camera.StopDevice2();
                Environment.CurrentDirectory = folder;
                Directory.Delete(ftpFolder, true);
            }
        }

        [Fact]
        public void KeyenceGrabWhoseImageCannotBeMovedIsNotPassedAndIsTakenOnTheNextRun()
        {
            string folder = Environment.CurrentDirectory;
            string work = Path.Combine(Path.GetTempPath(), "melsavia_grab_" + Guid.NewGuid().ToString("N"));
            Environment.CurrentDirectory = Directory.CreateDirectory(work).FullName;
            var adapterCfg = (NetFtpadapterCfg)new MELSAVIA.Rig.Network.AdapterFTP.Factory().DefaultConfig();
            var cameraCfg = (KeyenceCameraCfg)new MELSAVIA.Rig.Network.Camera.KeyenceIV3G120.Factory().DefaultConfig();
            var camera = new KeyenceCamera(cameraCfg, new List<IComponent> { new NetFtpAdapter(adapterCfg) });
            // The camera's picture waits in its upload folder (the camera is not initialized, so it
            // keeps the folder last set); the grab's target folder is missing.
            string source = KeyenceCamera.FtpCameraSource;
            bool sourceMade = !Directory.Exists(source);
            string cameraFolder = source + KeyenceCamera.PrefixCameraFolder + camera.CameraIdx + @"\";
            Directory.CreateDirectory(cameraFolder);
            string target = Path.Combine(work, "images", "grab.bmp");
            try
            {
                using (var bitmap = new Bitmap(320, 240))
                    bitmap.Save(Path.Combine(cameraFolder, string.Format("cam{0}_{1:yyMMdd}_{1:HHmmss}.bmp", camera.CameraIdx, DateTime.Now)), ImageFormat.Bmp);
                IOperation grab = camera.GrabImagesOp(new[] { target }, false, false, ImageRotation.Degrees_0);
                grab.Start();

                // The images folder is still missing, so the move fails and the run gives
                // CameraBusy while the picture stays in the upload folder. Once the folder exists,
                // the second Run takes the same picture and passes.
                Assert.Equal(Event.CameraBusy, grab.Run());
                Directory.CreateDirectory(Path.GetDirectoryName(target));
                Assert.Equal(Event.GrabPassed, grab.Run());
                Assert.True(File.Exists(target));
            }
            finally
            {
                Directory.Delete(cameraFolder, true);
                // The delete is not recursive: with the camera folder gone, a source folder this
                // test made must be empty.
                if (sourceMade && Directory.Exists(source))
                    Directory.Delete(source);
                Environment.CurrentDirectory = folder;
                Directory.Delete(work, true);
            }
        }
    }
}
