/*
 * Drives one camera that delivers its pictures as BMP files uploaded by FTP. Each instance gets an
 * index in Initialize, watches the folder camera<index> below its FTP adapter's path on a
 * background thread, and passes each new picture to the UI bridge. Initialize has to run before
 * the listener, the ROI methods or the UI buttons are used, because it sets the index, the shared
 * base folder and the ROI store. Start, Stop and the UI buttons share a per-instance stop flag,
 * the last file shown and the last image. The base folder and the index counter are static and
 * shared by all cameras, and CameraCfg holds the serialized settings the camera is built from.
 */
using Common;
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using System.Threading;
using System.Xml.Serialization;
using MELSAVIA.Rig.Generic;
using MELSAVIA.Rig.GenericDevices;
using MELSAVIA.UiBridge;
using Event = MELSAVIA.Rig.Event;

namespace MELSAVIA.Rig.Network.Camera.KeyenceIV3G120
{
    /// <summary>
    /// The camera serves as its own measurement and live-stream operation, while image grabs go
    /// through a separate GrabImagesOp object.
    /// </summary>
    public class Camera : ComponentBase, ICamera, IDevice, IOperation
    {
        private static readonly log4net.ILog log = log4net.LogManager.GetLogger(typeof(Camera));
        /// <summary>
        /// Null when the constructor receives a configuration of another type, because the cast
        /// uses as.
        /// </summary>
        public readonly CameraCfg CameraCfg;
        /// <summary>
        /// Parent component named by cfg.ParentName. The constructor throws unless it is an
        /// IFTPAdapter, and Initialize takes the picture folder from its Path.
        /// </summary>
        public readonly IFTPAdapter NetAdapter;
        public static string FtpCameraSource => ftpCameraSource;
        public static string PrefixCameraFolder => prefixCameraFolder;
        public static string PrefixCameraName => prefixCameraName;
        public static string ImageExtension => imageExtension;

        /// <summary>
        /// Static and not readonly, so each camera's Initialize overwrites it with its own
        /// adapter's path. All instances and the static getter see the path set by the camera
        /// initialized last.
        /// </summary>
        private static string ftpCameraSource = @"C:\MELSAVIA\camera\";
        private static readonly string prefixCameraFolder = "camera";
        private static readonly string prefixCameraName = "cam";
        private static readonly string imageExtension = "bmp";

        /// <summary>
        /// The stop flag belongs to each camera instance, so stopping one camera stops only its own
        /// listener loop.
        /// </summary>
        private volatile bool stopRtpListenerFlag = false;
        private static bool newImagePuls = false;
        /// <summary>
        /// Shared counter behind GetCameraIdx. Cameras get 0, 1, 2 and so on, in the order their
        /// Initialize runs.
        /// </summary>
        private static int nextCameraIdx = 0;
        /// <summary>
        /// Full path of the file last handed to the bridge. The listener skips a candidate equal to
        /// it so the same picture is not sent twice, and Save image reuses its file name.
        /// </summary>
        private string lastImageRtpListener = "";
        /// <summary>
        /// The image last handed to the bridge, either by the listener or by Grab, kept so Save
        /// image can write it.
        /// </summary>
        private Image lastImage;

        /// <summary>
        /// Thread of the current listener loop. Start checks IsAlive before starting another, and
        /// StopDevice2 joins it.
        /// </summary>
        private Thread rtpListenerThread;

        private int cameraIdx;
        private RoisAndResults roisAndResults;

        /// <summary>
        /// Set by Start. Stop and StopDevice clear it except in the Nothing and BmpFileCameraSim
        /// debug modes, where they return before reaching it.
        /// </summary>
        private bool running;

        /// <summary>
        /// The listener reads these overlay settings on each new picture. It draws a green
        /// rectangle of overlayThickness pixels at overlayRect only when showOverlayRect is true
        /// and the thickness is above zero.
        /// </summary>
        private bool showOverlayRect;
        private Rectangle overlayRect;
        private int overlayThickness;

        /// <summary>
        /// A camera named Cam1 with the default HardwareAddress gives
        /// "Network.Camera.KeyenceIV3G120: Name=Cam1, Addr=1".
        /// </summary>
        public override string ToString()
        {
            // Substring("MELSAVIA.Rig.".Length) drops the "MELSAVIA.Rig." prefix of the namespace in the log text.
            return string.Format("{0}: Name={1}, Addr={2}", this.GetType().Namespace.Substring("MELSAVIA.Rig.".Length), this.CameraCfg.Name, this.CameraCfg.HardwareAddress);
        }

        /// <summary>
        /// This parameterless constructor leaves CameraCfg and NetAdapter null.
        /// </summary>
        public Camera()
        {
        }
        /// <summary>
        /// Looks up the parent named in cfg.ParentName among the components already built. It
        /// throws ArgumentNullException when that parent is missing or is not an IFTPAdapter, so
        /// the adapter must already be in the list.
        /// </summary>
        public Camera(IComponentCfg cfg, IList<IComponent> components)
            : base(cfg)
        {
            this.CameraCfg = cfg as CameraCfg;
            this.NetAdapter = MelsaviaComponents.FindComponent(cfg.ParentName, components) as IFTPAdapter;
            if (this.NetAdapter == null)
                throw new ArgumentNullException("no network adapter");
        }
        public int CameraIdx
        {
            get { return this.cameraIdx; }
        }
        /// <summary>
        /// The post-increment returns the current counter value and then advances it, so the first
        /// call yields 0.
        /// </summary>
        private static int GetCameraIdx()
        {
            return nextCameraIdx++;
        }
        /// <summary>
        /// Static, so one event serves all cameras, and subscribers filter by the configuration's
        /// Name.
        /// </summary>
        public static event EventHandler<CfgChangeArgs> CfgChangeHandler;
        public static void OnCfgChange(object sender, CfgChangeArgs args)
        {
            // Copying the delegate first makes the null check and the call use the same invocation
            // list, even if a handler unsubscribes in between.
            EventHandler<CfgChangeArgs> key = CfgChangeHandler;
            if (key == null)
                return;
            // If one subscriber throws, the subscribers after it in the list are not called, and
            // the exception is only logged.
            try
            {
                key(sender, args);
            }
            catch (Exception ex)
            {
                log.Error("CfgChangeHandler(...) failed", ex);
            }
        }
        /// <summary>
        /// Subscribes this instance to the static configuration event and to the bridge's camera UI
        /// commands. Each call adds one more subscription to both.
        /// </summary>
        public override void StartChangeHandler()
        {
            CfgChangeHandler += (sender, args) =>
            {
                var cameraCfg = args.Cfg as CameraCfg;
                if (cameraCfg != null && cameraCfg.Name.Equals(Name))
                {
                    var command = args.Command;
                }
            };
            // The Pictures tab's buttons, for all cameras (-1) or this one: Grab triggers the
            // camera and shows its newest picture, Live and Stop start and stop the listener, Save
            // image writes the picture last shown into the images folder.
            Bridge.CameraUICmdHandler += (sender, args) =>
            {
                if (args.CameraIdx != -1 && args.CameraIdx != this.cameraIdx)
                    return;
                if (args.CameraUICmd == CameraUICmd.Grab)
                {
                    new CameraUtils().CallTrigger();
                    // Unlike the listener, Grab takes the newest of all .bmp files in the camera's
                    // folder without applying the name pattern. It calls
                    // CameraUtils.WaitForImageCompleteOnDisk on that file before loading it.
                    string newest = CameraUtils.GetLastCreationTimeCandidate(Directory.GetFiles(ftpCameraSource + prefixCameraFolder + this.cameraIdx + @"\", "*.bmp", SearchOption.TopDirectoryOnly));
                    CameraUtils.WaitForImageCompleteOnDisk(newest);
                    // Recording the file as lastImageRtpListener makes the listener treat it as
                    // already shown, so the bridge does not receive it a second time.
                    Bridge.OnImage(this.cameraIdx, this.lastImage = CreateCopyOfImage(lastImageRtpListener = newest));
                }
                else if (args.CameraUICmd == CameraUICmd.Live)
                    Start();
                else if (args.CameraUICmd == CameraUICmd.Stop)
                    Stop();
                else if (args.CameraUICmd == CameraUICmd.SaveImage)
                    this.lastImage.Save(Path.Combine(Program.ImagesDir, Path.GetFileName(lastImageRtpListener)), System.Drawing.Imaging.ImageFormat.Bmp);
            };
        }
        public override void Initialize()
        {
            // The index, and with it the folder camera<index> that this camera reads, depends on
            // the order in which cameras run Initialize.
            this.cameraIdx = Camera.GetCameraIdx();
            // The camera uploads its images by FTP into the folder of its FTP adapter.
            ftpCameraSource = this.NetAdapter.Path.TrimEnd('\\', '/') + Path.DirectorySeparatorChar;
            // The ROI methods below delegate to this store, so they need Initialize to have run
            // first.
            this.roisAndResults = new RoisAndResults();

            // useMjpeg is fixed to true. A DebugLevel of Camera is therefore rewritten to
            // MJpegRtpCameraSim, and the listener is started further down.
            bool useMjpeg = true;
            if (this.CameraCfg.DebugLevel == Common.DebugMode.Camera)
                this.CameraCfg.DebugLevel = useMjpeg ? Common.DebugMode.MJpegRtpCameraSim : Common.DebugMode.BmpFileCameraSim;
            else if (!useMjpeg)
            {
                throw new Exception(string.Format("{0}={1}", Resources.Strings.Address, this.CameraCfg.HardwareAddress));
            }

            if (useMjpeg)
            {
                // Sends the name and HardwareAddress to the UI as the camera's info line, for
                // example "Cam1  s/n 1" with two spaces.
                MELSAVIA.UiBridge.Bridge.OnCameraInfo(this.cameraIdx, string.Format("{0}  s/n {1}", this.Name, this.CameraCfg.HardwareAddress));
                // Initialize already starts one listener thread. Start creates another only when
                // this one is no longer running.
                StartRtpListener();
            }
        }

        #region Roi implementation
        public void ClearRoiParams()
        {
            roisAndResults.ClearRoiParams();
        }
        public int RegisterRoi(string roiParams)
        {
            return roisAndResults.RegisterRoi(roiParams);
        }
        /// <summary>
        /// Returns the store's result for a handle obtained from RegisterRoi, and passes the
        /// store's time out through timeMs.
        /// </summary>
        public int GetResult(int roiHandle, out long timeMs)
        {
            return roisAndResults.GetResult(roiHandle, out timeMs);
        }
        #endregion


        public bool Running
        {
            get
            {
                return this.running;
            }
        }

        #region Operation
        /// <summary>
        /// The camera is its own measurement operation, so Start, Run and Stop below serve it.
        /// </summary>
        public IOperation MeasurementOp()
        {
            return this;
        }
        /// <summary>
        /// The live stream is the listener that hands every new image to the UI bridge: the camera
        /// itself is the operation (Start starts the listener, Stop ends it). Both resolutions
        /// show the images as the camera writes them.
        /// </summary>
        public IOperation LiveStreamOp(bool hiRes)
        {
            return this;
        }
        /// <summary>
        /// Builds a GrabImagesOp from this camera and the requested file names, with null and
        /// default(DateTime) as its last two arguments.
        /// </summary>
        public IOperation GrabImagesOp(string[] imgFileNames, bool blackAndWhite, bool lowResolution, ImageRotation imageRotation)
        {
            return new GrabImagesOp(this, imgFileNames, null, default(DateTime));
        }
        #endregion

        #region Device
        public void RunDeviceBefore()
        {
            if (this.CameraCfg.DebugLevel == DebugMode.Nothing || this.CameraCfg.DebugLevel == DebugMode.Camera)
                return;
        }
        public void RunDeviceAfter() { }
        /// <summary>
        /// Ends the listener only through the flag. The thread is not joined here; StopDevice2 does
        /// that.
        /// </summary>
        public void StopDevice()
        {
            // Setting the flag ends this camera's listener loop at its next check.
            stopRtpListenerFlag = true;
            if (this.CameraCfg.DebugLevel == DebugMode.Nothing || this.CameraCfg.DebugLevel == DebugMode.BmpFileCameraSim)
                return;
                this.running = false;
        }
        public void StopDevice2()
        {
            if (this.CameraCfg.DebugLevel == DebugMode.Nothing || this.CameraCfg.DebugLevel == DebugMode.BmpFileCameraSim)
                return;
            // Waits at most 50 ms for the listener to leave its loop. If it has not left yet, the
            // call returns anyway and the thread ends on its own at its next flag check.
            if (rtpListenerThread != null)
                rtpListenerThread.Join(50);
        }

        #endregion
        #region IOperation Members (new async)

        public bool ShowOverlayRect
        {
            set { this.showOverlayRect = value; }
        }
        public Rectangle OverlayRect
        {
            set { this.overlayRect = value; }
        }
        public int OverlayThickness
        {
            set { this.overlayThickness = value; }
        }

        /// <summary>
        /// The flag is cleared before the IsAlive check. If an earlier loop has not yet seen a
        /// Stop, that same thread keeps running and no second listener is started.
        /// </summary>
        public void Start()
        {
            this.running = true;
            stopRtpListenerFlag = false;
            if (this.rtpListenerThread == null || !this.rtpListenerThread.IsAlive)
                StartRtpListener();

            log.DebugFormat("Camera Start() - new implementation! ");
        }

        /// <summary>
        /// Returns Event.Continue on every call. Pictures arrive through the listener thread, not
        /// through Run.
        /// </summary>
        public Event Run()
        {            
            log.DebugFormat("Camera Run() - new implementation! ");
            return Event.Continue;
        }

        /// <summary>
        /// Sets the flag in every debug mode. In the Nothing and BmpFileCameraSim modes it returns
        /// before clearing running, so Running stays true.
        /// </summary>
        public void Stop()
        {
            stopRtpListenerFlag = true;
            if (this.CameraCfg.DebugLevel == DebugMode.Nothing || this.CameraCfg.DebugLevel == DebugMode.BmpFileCameraSim)
                return;
            this.running = false;
        }
        #endregion

        /// <summary>
        /// Replaces the stored thread reference. Any earlier thread is not stopped here.
        /// </summary>
        private void StartRtpListener()
        {
            this.rtpListenerThread = new Thread(RtpListener);
            this.rtpListenerThread.Start();
        }

        /// <summary>
        /// Polls the camera's folder until the stop flag is set. On each pass it lists the .bmp
        /// files, keeps those matching the name pattern, and takes the candidate returned by
        /// CameraUtils.GetLastCreationTimeCandidate. A candidate other than the last one shown is
        /// loaded as a copy, given the overlay if one is set, and handed to Bridge.OnImage. Errors
        /// in a pass are logged, and the loop goes on with the next pass.
        /// </summary>
        public void RtpListener()
        {
            log.Debug($"RtpListener - started, stopRtpListenerFlag: {stopRtpListenerFlag}");
            #region RtpLisnterFields
            // Used to draw the over lay on top of the image.
            int rectangleWidth = 1;
            // The pen is kept across passes and recreated only when overlayThickness changes;
            // rectangleWidth remembers the width of the current pen.
            Pen UiThroughputBarPen = new Pen(Color.Green, rectangleWidth);

            // Used to find image in the saved location
            string savedLocationOfCameraImages = ftpCameraSource + prefixCameraFolder + cameraIdx + @"\";

            // Used for sorting what images to use for the camera.
            string imagePattern = "^.*" + prefixCameraName + cameraIdx + @"_[\w]{0,5}[\d]{6}_[\d]{6}\.(?i)bmp$"; // (?i) är ingen skriv skillad.
            #endregion 

            while (!stopRtpListenerFlag)
            {
                try
                {
                    #region FindJpegnames
                    // Directory.GetFiles throws when the folder does not exist. The outer catch
                    // logs this, and the next pass tries again.
                    string[] allBmpImages = Directory.GetFiles(savedLocationOfCameraImages, "*.bmp", SearchOption.TopDirectoryOnly);
                    // When the folder holds only the picture already shown, nothing is new and the
                    // pass ends before the pattern filter. The continue goes straight back to the
                    // stop-flag check.
                    if (allBmpImages == null || allBmpImages.Length == 1 && allBmpImages.Any(pic => pic == lastImageRtpListener))
                        continue;
                    allBmpImages = allBmpImages.Where(pic => Regex.IsMatch(pic, imagePattern)).ToArray();
                    #endregion FindJpegnames

                    if (allBmpImages != null && allBmpImages.Length > 0)
                    {
                        Image loadedImage = null;
                        string newCandidate = CameraUtils.GetLastCreationTimeCandidate(allBmpImages);
                        // Only a file name different from the last one shown counts as new, so a
                        // picture rewritten under the same name is not shown again.
                        if (newCandidate == lastImageRtpListener)
                        {
                            continue;
                        }

                        log.Debug($"RtpListener - in Cycle, newCandidate: {newCandidate}");
                        
                        // If loading fails, loadedImage stays null and lastImageRtpListener keeps
                        // its old value, so the same file is tried again on the next pass.
                        try
                        {
                            log.DebugFormat("Image copy starting! Image exist: {0}", loadedImage != null ? "true" : "false");

                            CameraUtils.WaitForImageCompleteOnDisk(newCandidate);
                            loadedImage = CreateCopyOfImage(newCandidate);
                        }
                        catch (OutOfMemoryException oomEx)
                        {
                            log.Error("Out of memory error when loading image: " + oomEx.Message);
                            loadedImage = null;
                        }
                        catch (Exception ex)
                        {
                            log.Error("Error loading image: " + ex.Message);
                            loadedImage = null;
                        }

                        // The rectangle is drawn into the copied image itself, so it also appears
                        // in a later Save image.
                        if (this.showOverlayRect && overlayThickness > 0)
                        {
                            using (Graphics graphics = Graphics.FromImage(loadedImage))
                            {
                                // Ändra grön rektangel i bildtagningssteget
                                if (rectangleWidth != this.overlayThickness)
                                {
                                    rectangleWidth = this.overlayThickness;
                                    UiThroughputBarPen = new Pen(Color.Green, rectangleWidth);
                                }
                                graphics.DrawRectangle(UiThroughputBarPen, this.overlayRect);
                            }
                        }

                        if (loadedImage != null)
                        {
                            // Only a picture the bridge accepted becomes the last one shown. If
                            // OnImage throws, the copy is disposed and the file remains a
                            // candidate on the next pass.
                            try
                            {
                                Bridge.OnImage(this.cameraIdx, loadedImage);
                                lastImageRtpListener = newCandidate;
                                this.lastImage = loadedImage;
                                log.Debug("Image success!, size: " + loadedImage?.Size);
                            }
                            catch (Exception ex)
                            {
                                log.ErrorFormat("Exception in MJpeg RTP calling Bridge.OnImage(): {0}", ex.StackTrace);
                                loadedImage?.Dispose();
                                log.Error("Exception in MJpeg RTP calling Bridge.OnImage() dispose cleanUp done!");
                            }

                        }
                    }

                }
                catch (Exception ex)
                {
                    string message = string.Format("Exception in MJpeg RTP listener thread: {0}", ex.Message);
                    log.Error(message);
                }
            }
            log.Debug($"RtpListener - finished, stopRtpListenerFlag: {stopRtpListenerFlag}");
        }

        /// <summary>
        /// Image.FromFile keeps the file locked until the image is disposed, so the picture is
        /// copied into a new Bitmap and then cloned. Both using blocks dispose their objects and
        /// release the file, while the returned clone stays usable.
        /// </summary>
        private Image CreateCopyOfImage(string newCandidate)
        {
            using (Image myImage = Image.FromFile(newCandidate)) // loading from a file, you can also load from a stream.
            using (Bitmap tempImage = new Bitmap(myImage)) // creating a copy
            {
                return tempImage.Clone() as Image;
            }
        }
    }

    /// <summary>
    /// Serialized settings of one camera. The camera's constructor reads ParentName to find its FTP
    /// adapter, and Initialize reads HardwareAddress and DebugLevel.
    /// </summary>
    public class CameraCfg : ComponentCfgBase, IChildComponentCfg
    {
        /// <summary>
        /// Created once and shared by all CameraCfg instances, so serialization does not build a
        /// new XmlSerializer on each call.
        /// </summary>
        public static XmlSerializer Serializer = XmlSerializer.FromTypes(new Type[1] { typeof(CameraCfg) })[0];
        public int HardwareAddress;

        public override XmlSerializer GetSerializer()
        {
            return CameraCfg.Serializer;
        }
        public IComponentCfgCtrl GetControl(IList<Config.Entities.Component> cmpntEntities)
        {
            return new CameraCfgCtrl();
        }
        private CameraCfg()
        {
        }
        /// <summary>
        /// A new configuration defaults to the parent Network.AdapterFTP, address 1, and the Camera
        /// debug mode, which Initialize turns into MJpegRtpCameraSim.
        /// </summary>
        public CameraCfg(string name, IComponentFactory factory)
            : this()
        {
            this.Name = name;
            this.Factory = factory;
            this.ParentName = "Network.AdapterFTP";
            this.HardwareAddress = 1;
            this.DebugLevel = Common.DebugMode.Camera;
        }
        /// <summary>
        /// For a new default configuration named Cam1 this gives "Name=Cam1, s/n=1,
        /// Parent=Network.AdapterFTP".
        /// </summary>
        public string ToString(int i)
        {
            return string.Format("Name={0}, s/n={1}, Parent={2}", this.Name, this.HardwareAddress, this.ParentName);
        }
    }
}
