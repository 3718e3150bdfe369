/*
 * Drives the Camera class, built from a "Camera0" CameraCfg and a Factory with null as the second
 * constructor argument. Neither test asserts anything, so each passes unless a call throws.
 */
using Microsoft.VisualStudio.TestTools.UnitTesting;
using log4net;
using log4net.Config;
using System.Threading;
using MELSAVIA.Rig.Network.Camera.KeyenceIV3G120;
using MELSAVIA.Rig.Generic;


namespace ObneVik.Rig.Network.Camera.KeyenceIV3G120
{
    [TestClass]      
    public class CameraTest
    {
        [TestInitialize]
        public void Setup()
        {
            // Runs before each test and sends log4net output of every level to the console, so
            // camera activity can be seen.
            Log4NetSetup.ConfigureLog4Net();
        }

        [TestMethod]
        public void Initialize()
        {
            Factory fac = new Factory();
            IComponentCfg cfg = new CameraCfg("Camera0", fac);

            MELSAVIA.Rig.Network.Camera.KeyenceIV3G120.Camera camera = 
                new MELSAVIA.Rig.Network.Camera.KeyenceIV3G120.Camera(cfg, null);
            camera.Initialize();

            // Lets the camera run for 10 seconds before Stop, and the second pause keeps the
            // process alive another 10 seconds afterwards.
            Thread.Sleep(10000);

            camera.Stop();

            Thread.Sleep(10000);
        }

        [TestMethod]
        public void RtpListener()
        {
            Factory fac = new Factory();
            IComponentCfg cfg = new CameraCfg("Camera0", fac);

            MELSAVIA.Rig.Network.Camera.KeyenceIV3G120.Camera camera = 
                new MELSAVIA.Rig.Network.Camera.KeyenceIV3G120.Camera(cfg, null);
            camera.RtpListener();

            camera.Stop();
        }
    }
}
