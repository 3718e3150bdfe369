/*
 * Runtime water meter component. Every metrological property reads through to the ProcParams held
 * by its WaterMeterCfg on each access, so nothing is cached. It also keeps per-run state (serial
 * number, begin and end states, a disabled flag) that is not part of the configuration. Initialize
 * resets that state and logs the component.
 */
namespace MELSAVIA.Rig.WaterMeters.WaterMeter
{
    using MELSAVIA.Rig.Generic;
    using log4net;

    using SchematicDrawing;

    using MELSAVIA.Rig.GenericDevices;
    using Common;

    /// <summary>
    /// Watermeter testing procedures.
    /// </summary>
    public class WaterMeter : ComponentBase, IWaterMeter
    {
        private static readonly ILog log = LogManager.GetLogger(typeof(WaterMeter));

        /// <summary>
        /// Null when the component was built with the parameterless constructor, or with a cfg that
        /// is not a WaterMeterCfg. In either case every read-through property below throws
        /// NullReferenceException.
        /// </summary>
        private readonly WaterMeterCfg waterMeterCfg;

        public WaterMeter()
        {
        }

        /// <summary>
        /// The as cast turns any other configuration type into null instead of throwing.
        /// </summary>
        public WaterMeter(IComponentCfg cfg) : base(cfg)
        {
            this.waterMeterCfg = cfg as WaterMeterCfg;
        }

        /// <summary>
        /// When Cfg is a WaterMeterCfg, ToString(int) ignores the index, so the parenthesised part
        /// reads like "WM  WaterM[0,0]".
        /// </summary>
        public override string ToString()
        {
            return $"{this.ClassName}({this.Cfg.ToString(-1)})";
        }

        /// <summary>
        /// The configuration object is itself the drawing item, so position, shape and size come
        /// from it.
        /// </summary>
        public IDrawingItem DrawingItem => this.waterMeterCfg;

        /// <summary>
        /// These properties follow whatever object is currently in waterMeterCfg.ProcParams,
        /// including a replacement assigned later.
        /// </summary>
        public string ProductName => this.waterMeterCfg.ProcParams.ProductName;

        public string Producer => this.waterMeterCfg.ProcParams.Producer;

        public double PulsesPerLtr => this.waterMeterCfg.ProcParams.PulsesPerLtr;

        public float DN => this.waterMeterCfg.ProcParams.DN;

        public float L => this.waterMeterCfg.ProcParams.L;

        public Mounting Mounting => this.waterMeterCfg.ProcParams.Mounting;

        public FlowNames Qnames => this.waterMeterCfg.ProcParams.Qnames;

        /// <summary>
        /// The property names combine the two label sets ParamName uses for rows 6–9; each maps to
        /// the field with the second name.
        /// </summary>
        public double Q4_Qmax => this.waterMeterCfg.ProcParams.Qmax;

        public double Q3_Qn => this.waterMeterCfg.ProcParams.Qn;

        public double Q2_Qt => this.waterMeterCfg.ProcParams.Qt;

        public double Q1_Qmin => this.waterMeterCfg.ProcParams.Qmin;

        public double ErrLimHiQ => this.waterMeterCfg.ProcParams.ErrLimHiQ;

        public double ErrLimLoQ => this.waterMeterCfg.ProcParams.ErrLimLoQ;

        public string MetrologicalClass => this.waterMeterCfg.ProcParams.MetrologicalClass;

        public TemperatureClass TemperatureClass => this.waterMeterCfg.ProcParams.TemperatureClass;

        public PressureLossClass PressureLossClass => this.waterMeterCfg.ProcParams.PressureLossClass;

        public MaxAdmissiblePressure MaxAdmissiblePressure => this.waterMeterCfg.ProcParams.MaxAdmissiblePressure;

        public FlowProfileSensitivityClass FlowProfileSensitivityClass => this.waterMeterCfg.ProcParams.FlowProfileSensitivityClass;

        public string ApprovalInfo => this.waterMeterCfg.ProcParams.ApprovalInfo;

        public string Certificate => this.waterMeterCfg.ProcParams.Certificate;

        public string Text1 => this.waterMeterCfg.ProcParams.Text1;

        public string Text2 => this.waterMeterCfg.ProcParams.Text2;

        public string Text3 => this.waterMeterCfg.ProcParams.Text3;

        public string Text4 => this.waterMeterCfg.ProcParams.Text4;

        public string Text5 => this.waterMeterCfg.ProcParams.Text5;

        /// <summary>
        /// Exposes ProcParams.WaterTemp under the name Medium.
        /// </summary>
        public Medium Medium => this.waterMeterCfg.ProcParams.WaterTemp;

        /// <summary>
        /// Run-time values held only on the component; ClearData resets them.
        /// </summary>
        public string SerialNr { get; set; }

        public string EndState { get; set; }

        public string BeginState { get; set; }

        public bool Disabled { get; set; }

        /// <summary>
        /// Logs through FatalFormat, so the message is written at Fatal level.
        /// </summary>
        public override void Initialize()
        {
            this.ClearData();
            log.FatalFormat("{0} initialized: {1}", this.Name, this);
        }

        public void ClearData()
        {
            this.SerialNr = string.Empty;
            this.EndState = string.Empty;
            this.BeginState = string.Empty;
            this.Disabled = false;
        }
    }
}
