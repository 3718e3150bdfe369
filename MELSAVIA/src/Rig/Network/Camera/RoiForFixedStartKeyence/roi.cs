/*
 * Ties a region of interest to a camera and a trigger valve. A Roi finds its parent Camera by name
 * when it is built, passes image grabs on to it, and looks up its valve by name in the
 * configuration database. It holds a begin and an end WM state; WMVolume and WMPulses are derived
 * from their difference and PulsesPerLtr, and Initialize and Clear reset both states to zero.
 * RoiCfg stores the trigger name and procedure parameters, and a static configuration event copies
 * a changed trigger name into the matching Roi.
 */
using System;
using System.Windows.Forms;
using System.Collections.Generic;
using System.Linq.Expressions;
using System.Xml.Serialization;
using Config.Entities;
using MELSAVIA.Rig.Generic;
using NHibernate.Criterion;
using MELSAVIA.Rig.BuiltIn;
using MELSAVIA.Rig.GenericDevices;

namespace MELSAVIA.Rig.Network.Camera.RoiForFixedStartKeyence
{
    using Camera = KeyenceIV3G120.Camera;

    public class Roi : ComponentBase, IRegReaderStillCamera
    {
        private readonly RoiCfg roiCfg;
        /// <summary>
        /// Null when the parent named in the configuration is missing or is not a KeyenceIV3G120
        /// Camera. GrabImageOp then returns null.
        /// </summary>
        public readonly Camera FtpCamera;
        private double beginWMState;
        private double endWMState;
        private static readonly log4net.ILog log = log4net.LogManager.GetLogger(typeof(Roi));

        public override string ToString()
        {
            return string.Format("{0}({1})", this.ClassName, this.Cfg.ToString(-1));
        }

        public ICamera Camera
        {
            get { return this.FtpCamera; }
        }

        /// <summary>
        /// Parses everything from the first digit in Name to the end. "Roi12" gives 12, while
        /// "Roi1a" fails to parse and gives 0, as does a name with no digit.
        /// </summary>
        public int Position
        {
            get
            {
                var idx = this.Name.IndexOfAny("1234567890".ToCharArray());
                if (idx >= 0)
                {
                    int i;
                    if (!Int32.TryParse(this.Name.Substring(idx), out i))
                        return 0;
                    return i;
                }
                else
                    return 0;
            }
        }
        public Common.RegisterReaderType RegisterReaderType
        {
            get { return Common.RegisterReaderType.DisplacementTransducerSensorWithCamera; }
        }
        public double PulsesPerLtr
        {
            get { return this.roiCfg.ProcParams.PulsesPerLtr;}
        }
        public double LtrsPerPulse
        {
            // Falls back to 1.0 when PulsesPerLtr is zero, negative or below float.Epsilon, so
            // WMPulses never divides by zero. For example, a PulsesPerLtr of 4 gives 0.25.
            get { return this.PulsesPerLtr > float.Epsilon ? 1.0 / this.PulsesPerLtr : 1.0; }
        }
        public double BeginWMState
        {
            get { return this.beginWMState; }
            set { this.beginWMState = value; }
        }
        public double EndWMState
        {
            get { return this.endWMState; }
            set { this.endWMState = value; }
        }
        /// <summary>
        /// Negative when EndWMState is below BeginWMState. Callers set both values, and Clear sets
        /// them to zero.
        /// </summary>
        public double WMVolume
        {
            get { return this.endWMState - this.beginWMState; }
        }
        public int WMPulses
        {
            // The cast truncates toward zero. With PulsesPerLtr 4, a WMVolume of 2.6 gives 10.4
            // and therefore 10 pulses.
            get { return (int)(this.WMVolume / this.LtrsPerPulse); }
        }
        public int WMRefPulses
        {
            // Read from the state machine's main control board on each access rather than stored
            // in the Roi.
            get { return StateMachine.ControlBoardMain.RefPulses; }
        }

        public Roi()
        {
        }
        /// <summary>
        /// Unlike Camera's constructor, this one does not throw when the parent is missing; it
        /// leaves FtpCamera null.
        /// </summary>
        public Roi(IComponentCfg cfg, IList<IComponent> components)
            : base(cfg)
        {
            this.roiCfg = cfg as RoiCfg;
            this.FtpCamera = MelsaviaComponents.FindComponent(cfg.ParentName, components) as Camera;
            log.Warn(this.ToString());
        }
        public override void Initialize()
        {
            this.Clear();
        }
        public static event EventHandler<CfgChangeArgs> CfgChangeHandler;
        /// <summary>
        /// Shared by all Roi instances and separate from Camera's event of the same name. A
        /// throwing subscriber stops the later ones, and the exception is only logged.
        /// </summary>
        public static void OnCfgChange(object sender, CfgChangeArgs args)
        {
            EventHandler<CfgChangeArgs> key = CfgChangeHandler;
            if (key == null)
                return;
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
        /// Applies only CfgChange commands for a configuration with this Roi's Name, and copies
        /// only TriggerName from it. Each call adds another subscription.
        /// </summary>
        public override void StartChangeHandler()
        {
            //roi cfg change handler
            CfgChangeHandler += (sender, args) =>
            {
                RoiCfg source = args.Cfg as RoiCfg;
                if (source == null || !source.Name.Equals(this.Name) || args.Command != CfgChangeCmd.CfgChange)
                    return;
                this.roiCfg.TriggerName = source.TriggerName;
            };
        }

        public void Clear()
        {
            log.DebugFormat("{0}:Clear()", this.Name);
            this.beginWMState = 0.0;
            this.endWMState = 0.0;
        }
        /// <summary>
        /// Opens a config database session on every call and builds all components, ordered by
        /// ItemNr, before picking out the valves. It returns null when there are no valves, the
        /// valve whose name matches exactly, or otherwise the first valve in the list, so an
        /// unknown name still yields a valve.
        /// </summary>
        public static IValve Valve(string name)
        {
            var allComponents = MelsaviaComponents.LoadComponentsFromDB(DB.CreateSession(Common.DBKind.Config).QueryOver<Component>().OrderBy(x => x.ItemNr).Asc.List());

            IList<IValve> allValves = ValveBase.AllValves(allComponents);

            if (allValves.Count == 0)
            {
                return null;
            }

            foreach (IValve valve in allValves)
            {
                if (valve.Name == name)
                {
                    return valve;
                }
            }

            return allValves[0];
        }

        /// <summary>
        /// Uses black-and-white, low resolution and a rotation of MinusNinety as defaults.
        /// </summary>
        public IOperation GrabImageOp(string imageFileName)
        {
            return GrabImageOp(imageFileName, true, true, Common.ImageRotation.MinusNinety);
        }

        public IOperation GrabImageOp(string imageFileName, bool blackAndWhite, bool lowResolution, Common.ImageRotation imageRotation)
        {
            if (FtpCamera != null)
            {
                return FtpCamera.GrabImagesOp(new[] { imageFileName }, blackAndWhite, lowResolution, imageRotation);
            }
            else
            {
                return null;
            }
        }

        /// <summary>
        /// Returns null when there is no configuration or its TriggerName is null. Otherwise it
        /// returns whatever Valve gives for that name, which can be a valve with a different name.
        /// </summary>
        public IValve GetValve()
        {
            if (roiCfg?.TriggerName != null)
            {
                IValve trgValve = Valve(roiCfg.TriggerName);
                if (trgValve != null)
                {
                    return trgValve;
                }
            }
            return null;
        }
    }

    public class RoiCfg : ComponentCfgBase, IChildComponentCfg
    {
        public static XmlSerializer Serializer = XmlSerializer.FromTypes(new Type[1] { typeof(RoiCfg) })[0];
        /// <summary>
        /// Not written to XML; the private constructor creates a ProcedureParams(true) instead.
        /// </summary>
        [XmlIgnore]
        public ProcedureParams ProcParams;

        private string triggerName;

        public override XmlSerializer GetSerializer()
        {
            return RoiCfg.Serializer;
        }
        public IComponentCfgCtrl GetControl(IList<Component> cmpntEntities)
        {
            return new RoiCfgCtrl();
        }
        public string TriggerName
        {
            get { return triggerName; }
            set { this.triggerName = value; }
        }
        public override Common.IParamsProvider GetRuntimeProcParamsProvider()
        {
            return this.ProcParams;
        }
        /// <summary>
        /// The runtime provider is this configuration's own ProcParams, whereas this method returns
        /// a new ProcedureParams(true) on every call.
        /// </summary>
        public override Common.IParamsProvider CreateProcParamsProvider()
        {
            return new ProcedureParams(true);
        }
        private RoiCfg()
        {
            this.ProcParams = new ProcedureParams(true);
        }
        /// <summary>
        /// ParentName defaults to Camera, the name the Roi constructor searches for, and
        /// TriggerName starts as an empty string.
        /// </summary>
        public RoiCfg(string name, IComponentFactory factory)
            : this()
        {
            this.Name = name;
            this.Factory = factory;
            this.ParentName = "Camera";
            this.triggerName = string.Empty;
            this.DebugLevel = Common.DebugMode.Reg;
        }
        /// <summary>
        /// Name Roi1, parent Camera and trigger V1 give "Roi1 Camera=Camera TriggerV1".
        /// </summary>
        public string ToString(int i)
        {
            return string.Format("{0} Camera={1} Trigger{2}", this.Name, this.ParentName, this.triggerName);
        }
    }
}
