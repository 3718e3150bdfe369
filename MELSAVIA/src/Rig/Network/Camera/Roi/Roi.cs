/*
 * A camera-based register reader for one region of interest: it registers the ROI with its parent
 * CLP1611 camera and reads the pulse count the camera reports for it, converting pulses to volume
 * with PulsesPerLtr. As an IOperation it returns itself from ReadRegisterOp; Start takes a zero
 * baseline and Run samples volume and elapsed time since then, so Start must come before Run. A
 * RoiDetectionOp receives the RoiX/RoiY/RoiWid/RoiHgh boxes, SetRoi marks the ROI detected, and
 * readings are taken only once it is detected and has a nonzero camera handle. Initialize must run
 * before the boxes are used.
 */
using System;
using Common;
using MELSAVIA.Rig.GenericDevices;
using log4net;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using MELSAVIA.Boxes;
using MELSAVIA.Rig.Generic;

namespace MELSAVIA.Rig.Network.Camera.Roi
{
    public class Roi : ComponentBase, IRegReaderLiveCamera, IRegReaderStillCamera, IOperation
    {
        static readonly ILog log = LogManager.GetLogger(typeof(Roi));

        public override string ToString()
        {
            return string.Format("{0}({1})", ClassName, Cfg.ToString(-1));
        }

        public readonly RoiCfg RoiCfg;
        public readonly Network.Camera.CLP1611.Camera NetCamera;
        /// <summary>
        /// Resolved by name from RoiCfg.PreviousRoi; null when no component of that name is a Roi.
        /// </summary>
        public readonly Roi PreviousRoi;

        public ICamera Camera { get { return NetCamera; } }

        public int Position
        {
            get
            {
                // Parses from the first digit in Name to its end: "Roi12" gives 12, while a name
                // with no digit, or with text after the digits such as "Roi1a", gives 0.
                int i = Name.IndexOfAny(new char[] {'1','2','3','4','5','6','7','8','9','0'});
                if (i >= 0)
                {
                    int n;
                    return int.TryParse(Name.Substring(i), out n) ? n : 0;
                }
                return 0;
            }
        }

        public RegisterReaderType RegisterReaderType { get { return RegisterReaderType.Roi; } }

        #region IRegReaderCamera Impl

        public double PulsesPerLtr { get { return RoiCfg.ProcParams.PulsesPerLtr; } } 
        /// <summary>
        /// Guards against division by zero: PulsesPerLtr 200 makes each pulse 0.005 litre, while 0
        /// or a negative value falls back to 1 litre per pulse.
        /// </summary>
        public double LtrsPerPulse { get { return PulsesPerLtr > float.Epsilon ? (1 / PulsesPerLtr) : 1; } }

        /// <summary>
        /// Raw camera counters; the delta fields hold their negated values from the last Clear, so
        /// the WM properties count from that point.
        /// </summary>
        int cameraPulses;
        int pulsesDelta;
        long cameraTime;
        long timeDelta;
        int wmRefPulses;

        public int WMPulses { get { return cameraPulses + pulsesDelta; } }
        /// <summary>
        /// Elapsed camera time since Clear divided by 1000, so 2500 gives 2.5.
        /// </summary>
        public double WMTestTime { get { return (cameraTime + timeDelta) / 1000.0; } }
        public int WMRefPulses { get { return wmRefPulses; } }
        public double WMVolume { get { return LtrsPerPulse * WMPulses; } }
        public double BeginWMState { get { return 0; } }
        public double EndWMState { get { return WMVolume; } }

        double volumeStart;
        public double VolumeStart { get { return volumeStart; } }

        double volumeEnd;
        public double VolumeEnd { get { return volumeEnd; } }

        double timestampStart;
        public double TimestampStart { get { return timestampStart; } }

        double timestampEnd;
        public double TimestampEnd { get { return timestampEnd; } }

        bool detected;
        public bool Detected { get { return detected; } }

        public void ClearRoi() { detected = false; }
        public void SetRoi(int x, int y, int wid, int hgh)
        {
            RoiX.Val = x;
            RoiY.Val = y;
            RoiWid.Val = wid;
            RoiHgh.Val = hgh;
            detected = true;
        }
        #endregion

        public IntBox RoiX;
        public IntBox RoiY;
        public IntBox RoiWid;
        public IntBox RoiHgh;

        string imgFileNamePrefix;

        public string ImageFileNamePrefix { get { return imgFileNamePrefix; } }

        private int roiHandle;

        /// <summary>
        /// Uses whatever RoiX and RoiY hold, so they must already contain the detected position.
        /// The handle is stored, and UpdatePulses reads nothing while it is 0. ImageTest mode sends
        /// a fixed command string instead.
        /// </summary>
        public void RegisterRoiToCamera()
        {
            if (RoiCfg.DebugLevel == DebugMode.ImageTest)
                roiHandle = Camera.RegisterRoi(string.Format("-roi 1 300 200 134 134 66 66 20 66 0 0 360 360 1 50 0 0 270 0 bkgnd.bmp"));
            else
                roiHandle = Camera.RegisterRoi(string.Format("-roi 1 {0} {1} {2} bkgnd.bmp", RoiX.Val, RoiY.Val, RoiCfg.RoiParams));
        }

        #region Constructors

        //constructors
        public Roi() { }

        public Roi(IComponentCfg cfg, IList<IComponent> components): base(cfg)
        {
            RoiCfg = cfg as RoiCfg;
            // Both lookups are by name in the list of components already built. The as casts give
            // null when the component is not of that type, and a null camera makes the image and
            // detection methods return null.
            NetCamera = MelsaviaComponents.FindComponent(cfg.ParentName, components) as Network.Camera.CLP1611.Camera;
            PreviousRoi = MelsaviaComponents.FindComponent(RoiCfg.PreviousRoi, components) as Roi;
            log.Warn(ToString());
        }
        #endregion

        #region Implementation of IComponent
        /// <summary>
        /// Creates fresh boxes, so a RoiDetectionOp built earlier keeps the old ones; it also
        /// rebases the counters on the last camera reading.
        /// </summary>
        public override void Initialize()
        {
            detected = false;
            RoiX = new IntBox();
            RoiY = new IntBox();
            RoiWid = new IntBox();
            RoiHgh = new IntBox();
            Clear();
        }

        public void Clear()
        {
            // Negating the last raw readings makes WMPulses and WMTestTime read 0 until the camera
            // reports new values; for example, cameraPulses 500 gives pulsesDelta -500.
            pulsesDelta = -cameraPulses;
            timeDelta = -cameraTime;
            wmRefPulses = 0;
        }

        #endregion


        #region Event tipped by change in configuration


        #region static public events and event processsors
        static public event EventHandler<CfgChangeArgs> CfgChangeHandler;

        /// <summary>
        /// Invokes every subscribed handler; an exception from one is logged, and handlers later in
        /// the multicast list are not called.
        /// </summary>
        static public void OnCfgChange(object sender, CfgChangeArgs args)
        {
            if (CfgChangeHandler == null)
                return;

            try
            {
                CfgChangeHandler(sender, args);
            }
            catch (System.Exception ex)
            {
                log.Error("CfgChangeHandler(...) failed", ex);
            }
        }
        #endregion
        #endregion

        /// <summary>
        /// Copies only the LoadImages and SaveImages flags from a config with this component's
        /// name, and only for the CfgChange command; other settings in the new config are ignored
        /// here.
        /// </summary>
        public override void StartChangeHandler()
        {
            CfgChangeHandler += delegate(object sender, CfgChangeArgs args)
            {
                RoiCfg cfg = args.Cfg as RoiCfg;
                if (cfg != null && cfg.Name.Equals(Name) && args.Command == CfgChangeCmd.CfgChange)
                {
                    RoiCfg.LoadImages = cfg.LoadImages;
                    RoiCfg.SaveImages = cfg.SaveImages;
                }
            };
        }

        public IOperation RoiDetectionOp()
        {
            if (NetCamera == null)
                return null;

            if (RoiCfg.DebugLevel == DebugMode.ImageTest)
                return null;

            // The prefix carries StateMachine.Time and the config name, so images from this
            // detection run are tagged with both.
            imgFileNamePrefix = Path.Combine(
                @"C:\Melsavia\Images\Temp\",
                string.Format("t{0}-{1}-", StateMachine.Time, RoiCfg.Name));
            // The same IntBox objects are handed over, so the detection op can write the ROI it
            // finds back into this component.
            return new RoiDetectionOp(this, NetCamera, imgFileNamePrefix, RoiX, RoiY, RoiWid, RoiHgh);
        }

        public IOperation GrabImageOp(string imageFileName, bool blackAndWhite, bool lowResolution, ImageRotation imageRotation)
        {
            if (NetCamera == null)
                return null;
            return NetCamera.GrabImagesOp(new string[] { imageFileName }, blackAndWhite, lowResolution, imageRotation);
        }

        public IValve GetValve()
        {
            return null;
        }

        public IOperation GrabImageOp(string imageFileName)
        {
            return NetCamera == null ? null : NetCamera.GrabImagesOp(new string[] { imageFileName }, false, true, ImageRotation.Rotations_0);
        }

        /// <summary>
        /// Camera pulses and time are refreshed only when the ROI is detected and registered;
        /// otherwise the previous values remain. Reference pulses are always read from the main
        /// control board.
        /// </summary>
        private void UpdatePulses()
        {
            if (detected && roiHandle != 0)
                cameraPulses = NetCamera.GetResult(roiHandle, out cameraTime);
            wmRefPulses = StateMachine.ControlBoardMain.RefPulses; 
        }
        #region Implementation of IOperation


        public IOperation ReadRegisterOp()
        {
            return this;
        }

        /// <summary>
        /// Calling UpdatePulses before Clear makes the current camera reading the baseline, so
        /// volumeStart and timestampStart are 0 here.
        /// </summary>
        public void Start()
        {
            UpdatePulses();
            Clear();
            volumeStart = WMVolume;
            timestampStart = WMTestTime;
        }

        /// <summary>
        /// Returns ReadRegisterDone after one sample, so the operation finishes in a single Run;
        /// volumeEnd is the volume counted since Start.
        /// </summary>
        public Event Run()
        {
            UpdatePulses();
            volumeEnd = WMVolume;
            timestampEnd = WMTestTime;
            return Event.ReadRegisterDone;
        }

        public void Stop()
        {
        }
        #endregion
    }
}
