/*
 * A camera-based component with no register reader and no valve. It finds its parent camera by
 * configured name and passes image grabs to it, using the configured options unless they are given
 * explicitly. Meter-style readings are worked out from begin and end states set from outside, and
 * from the pulses-per-litre procedure parameter. Configuration edits reach instances through a
 * static event that each instance subscribes to.
 */
using System;
using System.Collections.Generic;
using Common;
using log4net;
using MELSAVIA.Rig.GenericDevices;

namespace MELSAVIA.Rig.Network.Camera.RoiForFixedStart
{
    /// <summary>
    /// Component class. Objects of this class are defined by class instances defined by Factory class.
    /// </summary>
    public class Roi : ComponentBase, IRegReaderStillCamera
    {
        private static readonly ILog log = LogManager.GetLogger(typeof(Roi));
        private readonly RoiCfg roiCfg;

        /// <summary>
        /// Telnet interface for camera
        /// </summary>
        public readonly CLP1611.Camera NetCamera;

        private double beginWMState;
        private double endWMState;

        public override string ToString()
        {
            return $"{ClassName}({Cfg.ToString(-1)})";
        }

        public Roi() : base() { }

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="cfg">Component configuration</param>
        public Roi(Generic.IComponentCfg cfg, IList<Generic.IComponent> components)
            : base(cfg)
        {
            this.roiCfg = cfg as RoiCfg;
            // If no component with the parent name exists, or it is not this camera type,
            // NetCamera is null and GrabImageOp returns null.
            this.NetCamera = MelsaviaComponents.FindComponent(cfg.ParentName, components) as CLP1611.Camera;
            log.Warn(ToString());
        }

        public override void Initialize()
        {
            Clear();
        }

        /// <param name="sender"></param>
        /// <param name="args"></param>
        public static void OnCfgChange(Object sender, CfgChangeArgs args)
        {
            // Exceptions from any subscriber are logged and not passed back to the sender.
            if (CfgChangeHandler == null) return;
            try
            {
                CfgChangeHandler(sender, args);
            }
            catch (Exception exc)
            {
                log.Error("CfgChangeHandler(...) failed", exc);
            }
        }

        public static event EventHandler<CfgChangeArgs> CfgChangeHandler;

        public override void StartChangeHandler()
        {
            CfgChangeHandler +=
                delegate (Object sender, CfgChangeArgs args)
                {
                    // Only edits for this component's own name with CfgChange are applied, and
                    // only the three image options are copied.
                    if (args.Cfg is RoiCfg c && c.Name.Equals(Name) && args.Command == CfgChangeCmd.CfgChange)
                    {
                        roiCfg.BlackAndWhite = c.BlackAndWhite;
                        roiCfg.LowResolution = c.LowResolution;
                        roiCfg.ImageRotation = c.ImageRotation;
                    }
                };
        }

        public void Clear()
        {
            log.DebugFormat("{0}:Clear()", Name);
            this.beginWMState = 0;
            this.endWMState = 0;
        }

        /// <param name="imageFileName"></param>
        public IOperation GrabImageOp(string imageFileName)
        {
            return GrabImageOp(imageFileName, roiCfg.BlackAndWhite, roiCfg.LowResolution, roiCfg.ImageRotation);
        }

        /// <param name="imageFileName"></param>
        public IOperation GrabImageOp(string imageFileName, bool blackAndWhite, bool lowResolution, ImageRotation imageRotation)
        {
            return NetCamera?.GrabImagesOp(new string[] { imageFileName }, blackAndWhite, lowResolution, imageRotation);
        }

        public ICamera Camera => NetCamera;

        public int Position
        {
            get
            {
                // Parses from the first digit to the end of the name: "Roi12" gives 12, "Roi2a"
                // fails to parse and gives 0, and a name with no digit gives 0.
                var i = Name.IndexOfAny(new char[] { '1', '2', '3', '4', '5', '6', '7', '8', '9', '0' });
                if (i >= 0)
                {
                    if (!int.TryParse(Name.Substring(i), out var p))
                        return 0;
                    return p;
                }
                return 0;
            }
        }

        public RegisterReaderType RegisterReaderType => RegisterReaderType.NONE;

        public IValve GetValve() { return null; }

        public double PulsesPerLtr { get { return roiCfg.ProcParams.PulsesPerLtr; } }

        /// <summary>
        /// A PulsesPerLtr of 4 gives 0.25 litres per pulse; zero or a negative value falls back to
        /// 1.
        /// </summary>
        public double LtrsPerPulse { get { return PulsesPerLtr > float.Epsilon ? 1.0 / PulsesPerLtr : 1; } }

        public double BeginWMState { get { return beginWMState; } set { beginWMState = value; } }

        public double EndWMState { get { return endWMState; } set { endWMState = value; } }

        public double WMVolume { get { return endWMState - beginWMState; } }

        /// <summary>
        /// Example: begin 10, end 12.5 and 4 pulses per litre give a volume of 2.5, divided by 0.25
        /// that is 10 pulses. The result is truncated toward zero.
        /// </summary>
        public int WMPulses { get { return (int)(WMVolume / LtrsPerPulse); } }

        public int WMRefPulses { get { return StateMachine.ControlBoardMain.RefPulses; } }
    }
}
