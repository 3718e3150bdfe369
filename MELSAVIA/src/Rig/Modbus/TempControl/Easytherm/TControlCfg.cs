/*
 * Holds the settings of one temperature controller: its Modbus address and parent, the formats and
 * units of the measured value and setpoint, the setpoint step, and its placement on the schematic.
 * Seven editable parameters are exposed by index, and ParamName, ParamValues, ToString,
 * ValidateParam and UpdateParam all follow the order of paramNames, so adding one means updating
 * every switch. Settings are stored as XML through a serializer built once in the static
 * constructor; ProcParams and GNodes are left out of it. Clone copies the settings into a fresh
 * instance, and the static DrawingShape fields supply the images TControl picks from.
 */
#pragma warning disable 0659

namespace MELSAVIA.Rig.Modbus.TempControl.Easytherm
{
    using System;
    using System.Collections;
    using System.Collections.Generic;
    using System.Linq;
    using System.Xml.Serialization;
    using Common;
    using global::Common;
    using Configs.ParamsProvider;
    using Generic;
    using log4net;
    using Resources;
    using SchematicDrawing;
    using Utils = MELSAVIA.Utils;

    using Cmpnt = Config.Entities.Component;

    public class TControlCfg : ComponentCfgBase, IDrawingItemWithSetpoint, IComponentCfg, IParamsProvider
    {
        /// <summary>
        /// Shared by all instances; built in the static constructor and used by the factory to read
        /// configs back from stored entities.
        /// </summary>
        public static XmlSerializer Serializer;

        /// <summary>
        /// Device address on the Modbus line; ValidateParam accepts 1 to 254, and TControl sends
        /// only its low byte.
        /// </summary>
        public int ModbusAddress;

        /// <summary>
        /// The index order here fixes the meaning of i in every parameter method below.
        /// </summary>
        private readonly string[] paramNames = new[]
        {
            "Modbus address",
            "Measured temperature format",
            "Unit of measured temperature",
            "Setpoint format",
            "Unit of temperature setpoint",
            "Setpoint step",
            "Round to setpoint step"
        };

        /// <summary>
        /// Runtime process parameters whose temperatures A to E feed TControl's conditions; not
        /// part of the XML.
        /// </summary>
        [XmlIgnore] public ProcParams ProcParams;

        /// <summary>
        /// Every instance, including clones, starts with new ProcParams and an empty GNodes list.
        /// </summary>
        private TControlCfg()
        {
            ProcParams = new ProcParams(true);
            GNodes = new List<GNode>();
        }

        /// <summary>
        /// Defaults for a new config: parent named Modbus, medium size and measured-value limits of
        /// 5 to 95. InitializeAll then sets the editable parameters.
        /// </summary>
        public TControlCfg(IComponentFactory factory) : this()
        {
            Factory = factory;
            Name = "Novus";
            ParentName = "Modbus";
            Shape = Shape.TempM;
            Sz = Sz.M;
            MsrdValLimLo = 5;
            MsrdValLimHi = 95;
            MsrdY = 22;
            InitializeAll();
        }

        #region IComponentCfg

        public string ComponentName => Name;

        /// <summary>
        /// Resets the seven editable parameters: address 49, °C with one decimal for both values,
        /// and step 1 with rounding on.
        /// </summary>
        public void InitializeAll()
        {
            ModbusAddress = 49;
            MsrdFormat = "{0:F1} °C";
            MsrdUnit = Unit.CentiGrade;
            SetpFormat = "{0:F1} °C";
            SetpUnit = Unit.CentiGrade;
            SetpStep = 1;
            RoundToSetpStep = true;
        }

        /// <summary>
        /// Throws for an index outside 0 to 6, unlike ToString and UpdateParam.
        /// </summary>
        public string ParamName(int i) { return paramNames[i]; }

        public int ParamsCount() { return paramNames.Length; }

        /// <summary>
        /// Gives the fixed choices for the unit parameters 2 and 4 and for the yes/no parameter 6;
        /// null marks a free-text parameter.
        /// </summary>
        public System.Collections.Generic.ICollection<string> ParamValues(int i)
        {
            switch (i)
            {
                case 2:
                case 4: return new[]
                               { "°C", "°F", "K" };
                case 6: return new[] 
                { Strings.yes, Strings.no };
            }

            return null;
        }

        /// <summary>
        /// Indexes 0 to 6 return the current parameter text, spelled as ParamValues offers it. Any
        /// other index, such as the -1 used by TControl.ToString, returns a summary like
        /// "Name(Modbus)  address=49", with "-" when there is no parent.
        /// </summary>
        public string ToString(int i)
        {
            switch (i)
            {
                case 0: return ModbusAddress.ToString();
                case 1: return MsrdFormat;
                case 2: return MsrdUnit == Unit.Kelvin ? "K" : (MsrdUnit == Unit.Farenheit ? "°F" : "°C");
                case 3: return SetpFormat;
                case 4: return SetpUnit == Unit.Kelvin ? "K" : (SetpUnit == Unit.Farenheit ? "°F" : "°C");
                case 5: return SetpStep.ToString();
                case 6: return RoundToSetpStep ? Strings.yes : Strings.no;
            }

            return string.Format("{0}({1})  address={2}", Name, string.IsNullOrEmpty(ParentName) ? "-" : ParentName,
                ModbusAddress);
        }

        /// <summary>
        /// Stores a parameter and returns DbFlag, or None for an unknown index. Input is expected
        /// to have passed ValidateParam first: int.Parse throws on a non-number, and any unit text
        /// other than K, °K, F or °F falls back to Celsius.
        /// </summary>
        public CfgUpdateFlags UpdateParam(int i, string str)
        {
            switch (i)
            {
                case 0:
                    ModbusAddress = int.Parse(str);
                    return CfgUpdateFlags.DbFlag;
                case 1:
                    MsrdFormat = str;
                    return CfgUpdateFlags.DbFlag;
                case 2:
                    MsrdUnit = str == "°K" || str == "K"
                        ? Unit.Kelvin
                        : (str == "°F" || str == "F" ? Unit.Farenheit : Unit.CentiGrade);
                    return CfgUpdateFlags.DbFlag;
                case 3:
                    SetpFormat = str;
                    return CfgUpdateFlags.DbFlag;
                case 4:
                    SetpUnit = str == "°K" || str == "K"
                        ? Unit.Kelvin
                        : (str == "°F" || str == "F" ? Unit.Farenheit : Unit.CentiGrade);
                    return CfgUpdateFlags.DbFlag;
                case 5:
                    SetpStep = Utils.ParseUDouble(str);
                    return CfgUpdateFlags.DbFlag;
                case 6:
                    // Any text other than the yes string, including the no string, turns rounding
                    // off.
                    RoundToSetpStep = str == Strings.yes;
                    return CfgUpdateFlags.DbFlag;
            }

            return CfgUpdateFlags.None;
        }

        public bool ValidateParam(int i, string str, out string message)
        {
            message = string.Empty;
            switch (i)
            {
                case 0:
                    int k;
                    if (Int32.TryParse(str, out k) && k >= 1 && k <= 254) return true;
                    break;
                case 1:
                case 3: return true;
                case 2:
                case 4:
                    if (str == "°K" || str == "K" || str == "°F" || str == "F" || str == "°C" || str == "C") return true;
                    break;
                case 5:
                    double f;
                    if (Utils.TryParseUDouble(str, out f)) return true;
                    break;
                case 6:
                    if (str == Strings.yes || str == Strings.no) return true;
                    break;
                default:
                    message = "Invalid index";
                    return false;
            }

            message = ParamName(i) + " is invalid";
            return false;
        }

        #endregion

        /// <summary>
        /// Copies the parent, address, layout, formats, units, limits and step settings; Name, X,
        /// Y, Factory, ProcParams and GNodes are not copied.
        /// </summary>
        private void CopyContentTo(TControlCfg prms)
        {
            prms.ParentName = ParentName;
            prms.ModbusAddress = ModbusAddress;
            prms.Shape = Shape;
            prms.Sz = Sz;
            prms.Orient = Orient;
            prms.Flip = Flip;
            prms.LblX = LblX;
            prms.LblY = LblY;
            prms.LblOrient = LblOrient;
            prms.SetpX = SetpX;
            prms.SetpY = SetpY;
            prms.SetpOrient = SetpOrient;
            prms.SetpFormat = SetpFormat;
            prms.SetpUnit = SetpUnit;
            prms.MsrdX = MsrdX;
            prms.MsrdY = MsrdY;
            prms.MsrdOrient = MsrdOrient;
            prms.MsrdFormat = MsrdFormat;
            prms.MsrdUnit = MsrdUnit;
            prms.MsrdValLimLo = MsrdValLimLo;
            prms.MsrdValLimHi = MsrdValLimHi;
            prms.SetpStep = SetpStep;
            prms.RoundToSetpStep = RoundToSetpStep;
        }

        #region IParamsProvider

        /// <summary>
        /// The copy gets its own fresh ProcParams and GNodes list from the private constructor.
        /// </summary>
        public IParamsProvider Clone()
        {
            var c = new TControlCfg();
            CopyContentTo(c);
            return c;
        }

        #endregion

        #region IComponentWithDbEntity

        public override XmlSerializer GetSerializer()
        {
            return Serializer;
        }

        public bool UpdateEmbeddedDbEntity() { return true; }

        #endregion

        #region IComponentCfgCtrl
        /// <summary>
        /// Offers as parent choices only the stored entities whose ClassName is Modbus.Common.
        /// </summary>
        public IComponentCfgCtrl GetControl(IList<Cmpnt> cmpntEntities)
        {
            var myIfcCmpnts = from x in cmpntEntities
                              where x.ClassName == "Modbus.Common"
                              select x;
            return new ComponentCfgCtrl(this, myIfcCmpnts);
        }

        #endregion

        #region IComponentWithDrawingItem
        /// <summary>
        /// Static shapes shared by all configs, one for each size and state (idle, heating,
        /// cooling, both). TControl.GetCustomBitmap and GetSampleBitmap choose among them.
        /// </summary>
        public static DrawingShape DSIdleS = new DrawingShape(Shape.TempM, Sz.S, 2, 2,
            null, null, 0, 0, 20, 20, Properties.Resources.TControl_S_idle);

        public static DrawingShape DSHeatingS = new DrawingShape(Shape.TempM, Sz.S, 2, 2,
            null, null, 0, 0, 20, 20, Properties.Resources.TControl_S_heating);

        public static DrawingShape DSCoolingS = new DrawingShape(Shape.TempM, Sz.S, 2, 2,
            null, null, 0, 0, 20, 20, Properties.Resources.TControl_S_cooling);

        public static DrawingShape DSBothS = new DrawingShape(Shape.TempM, Sz.S, 2, 2,
            null, null, 0, 0, 20, 20, Properties.Resources.TControl_S_both);

        public static DrawingShape DSIdleM = new DrawingShape(Shape.TempM, Sz.S, 3, 4,
            null, null, 0, 5, 30, 30, Properties.Resources.TControl_M_idle);

        public static DrawingShape DSHeatingM = new DrawingShape(Shape.TempM, Sz.S, 3, 4,
            null, null, 0, 5, 30, 30, Properties.Resources.TControl_M_heating);

        public static DrawingShape DSCoolingM = new DrawingShape(Shape.TempM, Sz.S, 3, 4,
            null, null, 0, 5, 30, 30, Properties.Resources.TControl_M_cooling);

        public static DrawingShape DSBothM = new DrawingShape(Shape.TempM, Sz.S, 3, 4,
            null, null, 0, 5, 30, 30, Properties.Resources.TControl_M_both);

        public static DrawingShape DSIdleL = new DrawingShape(Shape.TempM, Sz.S, 4, 4,
            null, null, 0, 0, 40, 40, Properties.Resources.TControl_L_idle);

        public static DrawingShape DSHeatingL = new DrawingShape(Shape.TempM, Sz.S, 4, 4,
            null, null, 0, 0, 40, 40, Properties.Resources.TControl_L_heating);

        public static DrawingShape DSCoolingL = new DrawingShape(Shape.TempM, Sz.S, 4, 4,
            null, null, 0, 0, 40, 40, Properties.Resources.TControl_L_cooling);

        public static DrawingShape DSBothL = new DrawingShape(Shape.TempM, Sz.S, 4, 4,
            null, null, 0, 0, 40, 40, Properties.Resources.TControl_L_both);

        public static DrawingShape DSIdleXL = new DrawingShape(Shape.TempM, Sz.S, 5, 6,
            null, null, 0, 5, 50, 50, Properties.Resources.TControl_XL_idle);

        public static DrawingShape DSHeatingXL = new DrawingShape(Shape.TempM, Sz.S, 5, 6,
            null, null, 0, 5, 50, 50, Properties.Resources.TControl_XL_heating);

        public static DrawingShape DSCoolingXL = new DrawingShape(Shape.TempM, Sz.S, 5, 6,
            null, null, 0, 5, 50, 50, Properties.Resources.TControl_XL_cooling);

        public static DrawingShape DSBothXL = new DrawingShape(Shape.TempM, Sz.S, 5, 6,
            null, null, 0, 5, 50, 50, Properties.Resources.TControl_XL_both);

        /// <summary>
        /// Returns the cooling image of the configured size for previews; Sz.L and any other size
        /// use the L image.
        /// </summary>
        public DrawingShape GetSampleBitmap()
        {
            switch (Sz)
            {
                case Sz.S: return DSCoolingS;
                case Sz.M: return DSCoolingM;
                
                case Sz.XL: return DSCoolingXL;
                
            }
            return DSCoolingL;
        }

        public Shape Shape { get; set; }
        public int X { get; set; }
        public int Y { get; set; }
        public Sz Sz { get; set; }
        public Orient Orient { get; set; }
        public bool Flip { get; set; }
        public int LblX { get; set; }
        public int LblY { get; set; }
        public Orient LblOrient { get; set; }
        public int MsrdX { get; set; }
        public int MsrdY { get; set; }
        public Orient MsrdOrient { get; set; }
        public string MsrdFormat { get; set; }
        public Unit MsrdUnit { get; set; }
        public double MsrdValLimLo { get; set; }
        public double MsrdValLimHi { get; set; }

        public int SetpX { get; set; }
        public int SetpY { get; set; }
        public Orient SetpOrient { get; set; }
        public string SetpFormat { get; set; }
        public Unit SetpUnit { get; set; }

        public double SetpStep { get; set; }
        public bool RoundToSetpStep { get; set; }
        
        /// <summary>
        /// Excluded from XML; the private constructor gives every instance an empty list.
        /// </summary>
        [XmlIgnore]
        public IList<GNode> GNodes { get; set; }


        #endregion

        /// <summary>
        /// Returns the live ProcParams that TControl reads for its conditions;
        /// CreateProcParamsProvider instead returns a new set that is not attached.
        /// </summary>
        public override IParamsProvider GetRuntimeProcParamsProvider() { return ProcParams; }
        public override IParamsProvider CreateProcParamsProvider() { return new ProcParams(true); }
        /// <summary>
        /// XmlSerializer.FromTypes returns one serializer per given type, so [0] is the one for
        /// TControlCfg; this runs once, before the type is first used.
        /// </summary>
        static TControlCfg()
        {
            Serializer = XmlSerializer.FromTypes(new[] { typeof(TControlCfg) })[0];
        }
    }
}
