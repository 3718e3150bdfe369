/*
 * Holds the configuration of a Novus temperature controller on a Modbus bus, together with the
 * five process temperatures it runs with. TControlCfg keeps the Modbus address, controller type,
 * display formats, units and drawing placement. It exposes eight editable parameters by index
 * through ParamName, ParamValues, ValidateParam, ToString and UpdateParam, and it picks a bitmap
 * for the schematic. ProcParams is the run-time counterpart: it holds temperatures A to E in
 * stored units, converts them to and from ProcessData.TempUnit for display and editing, and loads
 * itself from a database entity's serialized XML. UpdateParam parses without checking, so
 * ValidateParam has to run first.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Xml.Serialization;

using Config.Entities;
using Component = Config.Entities.Component;

using Common;
using SchematicDrawing;
using MELSAVIA.Boxes;
using MELSAVIA.Rig.Configs.ParamsProvider;
using MELSAVIA.Rig.Generic;
using MELSAVIA.Rig.Sequences;

namespace MELSAVIA.Rig.Modbus.TempControl.Novus
{
    #region Componet Configuration
    /// <summary>
    /// Configuration of a Novus temperature controller.
    /// </summary>
    public class TControlCfg : ComponentCfgBase, IParamsProvider,
        IChildComponentCfg, IDrawingItemWithSetpoint, IDrawingItemWithMeasuredVal, IDrawingItemWithCustomBmp
    {
        #region Static shape constants
        /// <summary>
        /// One serializer is built once for the type and shared by every instance through
        /// GetSerializer.
        /// </summary>
        public static XmlSerializer Serializer = XmlSerializer.FromTypes(new[] { typeof(TControlCfg) })[0];
        /// <summary>
        /// Each size has four bitmaps, for the idle, heating, cooling and both states; within one
        /// size all four share the same numeric layout arguments.
        /// </summary>
        public static DrawingShape DSIdleS = new DrawingShape(Shape.TempM, Sz.S, 2, 2, null, null, 0, 0, 20, 20, Properties.Resources.TControl_S_idle);
        public static DrawingShape DSHeatingS = new DrawingShape(Shape.TempM, Sz.S, 2, 2, null, null, 0, 0, 20, 20, Properties.Resources.TControl_S_heating);
        public static DrawingShape DSCoolingS = new DrawingShape(Shape.TempM, Sz.S, 2, 2, null, null, 0, 0, 20, 20, Properties.Resources.TControl_S_cooling);
        public static DrawingShape DSBothS = new DrawingShape(Shape.TempM, Sz.S, 2, 2, null, null, 0, 0, 20, 20, Properties.Resources.TControl_S_both);

        public static DrawingShape DSIdleM = new DrawingShape(Shape.TempM, Sz.S, 3, 4, null, null, 0, 5, 30, 30, Properties.Resources.TControl_M_idle);
        public static DrawingShape DSHeatingM = new DrawingShape(Shape.TempM, Sz.S, 3, 4, null, null, 0, 5, 30, 30, Properties.Resources.TControl_M_heating);
        public static DrawingShape DSCoolingM = new DrawingShape(Shape.TempM, Sz.S, 3, 4, null, null, 0, 5, 30, 30, Properties.Resources.TControl_M_cooling);
        public static DrawingShape DSBothM = new DrawingShape(Shape.TempM, Sz.S, 3, 4, null, null, 0, 5, 30, 30, Properties.Resources.TControl_M_both);

        public static DrawingShape DSIdleL = new DrawingShape(Shape.TempM, Sz.S, 4, 4, null, null, 0, 0, 40, 40, Properties.Resources.TControl_L_idle);
        public static DrawingShape DSHeatingL = new DrawingShape(Shape.TempM, Sz.S, 4, 4, null, null, 0, 0, 40, 40, Properties.Resources.TControl_L_heating);
        public static DrawingShape DSCoolingL = new DrawingShape(Shape.TempM, Sz.S, 4, 4, null, null, 0, 0, 40, 40, Properties.Resources.TControl_L_cooling);
        public static DrawingShape DSBothL = new DrawingShape(Shape.TempM, Sz.S, 4, 4, null, null, 0, 0, 40, 40, Properties.Resources.TControl_L_both);

        public static DrawingShape DSIdleXL = new DrawingShape(Shape.TempM, Sz.S, 5, 6, null, null, 0, 5, 50, 50, Properties.Resources.TControl_XL_idle);
        public static DrawingShape DSHeatingXL = new DrawingShape(Shape.TempM, Sz.S, 5, 6, null, null, 0, 5, 50, 50, Properties.Resources.TControl_XL_heating);
        public static DrawingShape DSCoolingXL = new DrawingShape(Shape.TempM, Sz.S, 5, 6, null, null, 0, 5, 50, 50, Properties.Resources.TControl_XL_cooling);
        public static DrawingShape DSBothXL = new DrawingShape(Shape.TempM, Sz.S, 5, 6, null, null, 0, 5, 50, 50, Properties.Resources.TControl_XL_both);
        #endregion

        #region Runtime Cfg
        /// <summary>
        /// Parameters entities that store process setpoints.
        /// </summary>
        [XmlIgnore]
        public ProcParams ProcParams = new ProcParams(true);
        #endregion

        #region Cfg Parameters
        /// <summary>
        /// Modbus slave address, set to 49 by InitializeAll; ValidateParam accepts only 1 to 254.
        /// Type is the controller model picked from the Type enum.
        /// </summary>
        public int ModbusAddress;
        public Type Type;
        #endregion

        // ----------------------------------------------------------------

        #region Constructor
        public override XmlSerializer GetSerializer()
        {
            return Serializer;
        }

        /// <summary>
        /// Hands the editing control only those components whose ClassName is exactly
        /// Modbus.Common.
        /// </summary>
        public IComponentCfgCtrl GetControl(IList<Component> cmpntEntities)
        {
            var modCmpntEntities = cmpntEntities.Where(x => x.ClassName == "Modbus.Common");
            return new ComponentCfgCtrl(this, modCmpntEntities);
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

        /// <summary>
        /// MsrdValLimLo and MsrdValLimHi default to 5 and 95 in the public constructor, which
        /// matches the 5 to 95 range that ProcParams accepts for entered temperatures.
        /// </summary>
        public int MsrdX { get; set; }
        public int MsrdY { get; set; }
        public Orient MsrdOrient { get; set; }
        public String MsrdFormat { get; set; }
        public Unit MsrdUnit { get; set; }
        public Double MsrdValLimLo { get; set; }
        public Double MsrdValLimHi { get; set; }

        /// <summary>
        /// SetpStep defaults to 1.0 and RoundToSetpStep to true in InitializeAll.
        /// </summary>
        public int SetpX { get; set; }
        public int SetpY { get; set; }
        public Orient SetpOrient { get; set; }
        public String SetpFormat { get; set; }
        public Unit SetpUnit { get; set; }
        public double SetpStep { get; set; }
        public bool RoundToSetpStep { get; set; }


        /// <summary>
        /// Drawing graph nodes are run-time only and are not written to XML.
        /// </summary>
        [XmlIgnore]
        public IList<GNode> GNodes { get; set; }

        /// <summary>
        /// Returns the live instance held in the ProcParams field, so changes made through it
        /// affect this configuration; CreateProcParamsProvider instead returns a new set with
        /// default temperatures.
        /// </summary>
        public override IParamsProvider GetRuntimeProcParamsProvider()
        {
            return this.ProcParams;
        }

        public override IParamsProvider CreateProcParamsProvider()
        {
            return new ProcParams(true);
        }

        /// <summary>
        /// Used by Clone; it gives an instance default process temperatures and an empty node list,
        /// but no factory, name or display defaults.
        /// </summary>
        private TControlCfg()
        {
            this.ProcParams = new ProcParams(true);
            GNodes = new List<GNode>();
        }

        /// <summary>
        /// Sets the name, parent, shape, size, measured-value range of 5 to 95 and the measured
        /// label offset, then calls InitializeAll for the editable parameters.
        /// </summary>
        public TControlCfg(IComponentFactory factory) : this()
        {
            this.Factory = factory;
            this.Name = "Novus";
            ParentName = "Modbus";
            Shape = Shape.TempM;
            Sz = Sz.M;
            MsrdValLimLo = 5.0;
            MsrdValLimHi = 95.0;
            MsrdY = 22;
            InitializeAll();
        }


        #endregion

        #region IComponentCfg Members 

        public string ComponentName { get { return this.Name; } }

        public void InitializeAll()
        {
            // Resets only the eight editable parameters; placement, shape, size and measured range
            // are left as they are.
            ModbusAddress = 49;
            this.Type = MELSAVIA.Rig.Modbus.TempControl.Novus.Type.N1200HC;
            MsrdFormat = "{0:F1} °C";
            MsrdUnit = Unit.CentGrade;
            SetpFormat = "{0:F1} °C";
            SetpUnit = Unit.CentGrade;
            SetpStep = 1.0;
            RoundToSetpStep = true;
        }

        /// <summary>
        /// The position in this array is the parameter index used by every indexed method, so
        /// reordering it means changing each switch below to match.
        /// </summary>
        private string[] paramNames = new string[]
        {
            "Modbus address", "Type", "Measured temperature format", "Unit of measured temperature", "Setpoint format", "Unit of temperature setpoint", "Setpoint step", "Round to setpoint step"
        };

        // Provide information about given parameter (i).
        public String ParamName(int i)
        {
            // Indexes outside 0 to 7 throw from the array access.
            return paramNames[i];
        }

        // Return a number of existing parameters
        public int ParamsCount()
        {
            return paramNames.Length;
        }

        public ICollection<string> ParamValues(int i)
        {
            // Index 1 lists the controller types by enum value, from N1200HC upward while the
            // numeric value stays below 3.
            if (i == 1 /* Type */)
            {
                List<string> ls = new List<string>();
                for (var type = Type.N1200HC; (int)type < 3; type++)
                    ls.Add(type.ToString());
                return ls;
            }
            // Indexes 3 and 5 offer three unit symbols and index 7 the localized yes and no; any
            // other index returns null, so callers cannot count on getting a list.
            if (i == 3 || i == 5 /* Unit */) return new[] { "°C", "°F", "K" };
            if (i == 7) return new[] { Resources.Strings.yes, Resources.Strings.no };
            return null;
        }

        public String ToString(int i)
        {
            switch (i)
            {
                case 0: return ModbusAddress.ToString();
                case 1: return this.Type.ToString();

                case 2: return MsrdFormat;
                // Anything other than Kelvin or Fahrenheit is shown as °C.
                case 3: return (MsrdUnit == Unit.Kelvin) ? "K" : (MsrdUnit == Unit.Fahrenheit) ? "°F" : "°C";

                case 4: return SetpFormat;
                case 5: return (SetpUnit == Unit.Kelvin) ? "K" : (SetpUnit == Unit.Fahrenheit) ? "°F" : "°C";
                case 6: return SetpStep.ToString();
                case 7: return (RoundToSetpStep) ? Resources.Strings.yes : Resources.Strings.no;
            }
            // Any index without a case, negative ones included, gives a summary; with the
            // constructor defaults this reads Novus(Modbus)  address = 49, type = N1200HC, and an
            // empty parent shows as a dash.
            return Name + "(" + (String.IsNullOrEmpty(ParentName) ? "-" : ParentName) + ") " +
                $" address = {ModbusAddress}, type = {Type}";
        }

        public CfgUpdateFlags UpdateParam(int i, string str)
        {
            switch (i)
            {
                // Int32.Parse throws on non-numeric text and does not check the 1 to 254 range, so
                // only ValidateParam keeps the address valid.
                case 0: ModbusAddress = Int32.Parse(str); return CfgUpdateFlags.Name;
                case 1:
                    // Only an exact match with an enum name changes the type; otherwise the type
                    // stays as it was and None tells the caller nothing changed.
                    for (var type = Type.N1200HC; (int)type < 3; type++)
                        if (type.ToString() == str)
                        {
                            this.Type = type;
                            return CfgUpdateFlags.Name;
                        }

                    return CfgUpdateFlags.None;
                case 2: MsrdFormat = str; return CfgUpdateFlags.Name;
                // Maps K or °K to Kelvin and F or °F to Fahrenheit; any other text, such as C or
                // °C, becomes Celsius.
                case 3: MsrdUnit = ((str == "°K") || (str == "K")) ? Unit.Kelvin : ((str == "°F") || (str == "F")) ? Unit.Fahrenheit : Unit.CentGrade; return CfgUpdateFlags.Name;

                case 4: SetpFormat = str; return CfgUpdateFlags.Name;
                case 5: SetpUnit = ((str == "°K") || (str == "K")) ? Unit.Kelvin : ((str == "°F") || (str == "F")) ? Unit.Fahrenheit : Unit.CentGrade; return CfgUpdateFlags.Name;
                case 6: SetpStep = Utils.ParseUDouble(str); return CfgUpdateFlags.Name;
                // Only the exact localized yes string sets true; any other text sets false.
                case 7: RoundToSetpStep = (str == Resources.Strings.yes); return CfgUpdateFlags.Name;
                default: return CfgUpdateFlags.None;
            }
        }


        public bool ValidateParam(int i, string str, out string message)
        {
            message = string.Empty;
            switch (i)
            {
                // For example 49 passes, while 0, 255 or 12a fail and fall through to the
                // is-invalid message.
                case 0: int addr; if (Int32.TryParse(str, out addr) && addr >= 1 && addr <= 254) return true;
                    break;
                case 1:
                    if (ParamValues(i).Contains(str)) return true;
                    break;

                case 2: return true; // measured temperature format
                case 3:
                    // Besides the three listed symbols, C, F and °K are accepted, and UpdateParam
                    // maps each of them to a unit.
                    if (ParamValues(i).Contains(str) || str == "C" || str == "F" || str == "°K")
                        return true;
                    break;

                case 4: return true; // setpoint format

                case 5:
                    if (ParamValues(i).Contains(str) || str == "C" || str == "F" || str == "°K")
                        return true;
                    break;


                case 6:
                    double d;
                    // Only whether the text parses is checked; the parsed value is thrown away.
                    if (Utils.TryParseUDouble(str, out d)) return true;
                    break;

                case 7:
                    if (ParamValues(i).Contains(str)) return true;
                    break;

                // Unknown indexes return here before the final message, which would otherwise call
                // ParamName and throw.
                default:
                    message = "Invalid index";
                    return false;
            }
            message = ParamName(i) + " is invalid";
            return false;
        }

        private void CopyContentTo(TControlCfg prms)
        {
            // Copies the configuration and display fields into the target; the target keeps its
            // own name, factory, process temperatures and graph nodes.
            prms.ParentName = this.ParentName;
            prms.ModbusAddress = this.ModbusAddress;
            prms.Type = this.Type;
            prms.Shape = this.Shape;
            prms.Sz = this.Sz;
            prms.Orient = this.Orient;
            prms.Flip = this.Flip;
            // label display location
            prms.LblX = this.LblX;
            prms.LblY = this.LblY;
            prms.LblOrient = this.LblOrient;

            // setpoint value
            prms.SetpX = this.SetpX;
            prms.SetpY = this.SetpY;
            prms.SetpOrient = this.SetpOrient;
            prms.SetpFormat = this.SetpFormat;
            prms.SetpUnit = this.SetpUnit;

            // measured value
            prms.MsrdX = this.MsrdX;
            prms.MsrdY = this.MsrdY;
            prms.MsrdOrient = this.MsrdOrient;
            prms.MsrdFormat = this.MsrdFormat;
            prms.MsrdUnit = this.MsrdUnit;
            prms.MsrdValLimLo = this.MsrdValLimLo;
            prms.MsrdValLimHi = this.MsrdValLimHi;

            // temperature step
            prms.SetpStep = this.SetpStep;
            prms.RoundToSetpStep = this.RoundToSetpStep;
        }

        public IParamsProvider Clone()
        {
            // The copy gets default process temperatures and an empty node list from the private
            // constructor, not this instance's values.
            TControlCfg prms = new TControlCfg();
            this.CopyContentTo(prms);
            return prms;
        }


        public bool UpdateEmbeddedDbEntity()
        {
            // Reports success without touching any entity.
            return true;
        }
        #endregion

        #region IDrawingItemWithCustomBmp Members

        public DrawingShape GetSampleBitmap()
        {
            // The sample always shows the cooling state; L and any size without its own case fall
            // back to the large bitmap.
            switch (Sz)
            {
                case Sz.S: return DSCoolingS;
                case Sz.M: return DSCoolingM;
                case Sz.XL: return DSCoolingXL;
            }
            return DSCoolingL;
        }
        #endregion
    }
    #endregion

    // ========================================================================

    #region RunTime Parameters
    /// <summary>
    /// The temperature control procedure parameters.
    /// A run-time data object.
    /// </summary>
    public class ProcParams : ProcedureParamsBase, IProcedureParams, IParamsProvider
    {
        #region Variables
        /// <summary>
        /// Process temperatures A to E in stored units; zero means unset and is shown as ---.
        /// </summary>
        public double Temp_A;
        public double Temp_B;
        public double Temp_C;
        public double Temp_D;
        public double Temp_E;

        public static XmlSerializer Serializer = XmlSerializer.FromTypes(new[] { typeof(ProcParams) })[0];

        public override XmlSerializer GetSerializer()
        {
            return Serializer;
        }

        #endregion

        #region Constructor
        public override void InitializeAll()
        {
            // Defaults used when a set is created with initialize true.
            Temp_A = 10d;
            Temp_B = 20d;
            Temp_C = 30d;
            Temp_D = 40d;
            Temp_E = 50d;
        }

        /// <summary>
        /// Leaves every temperature at zero, meaning unset; Clone uses it and then overwrites all
        /// five values.
        /// </summary>
        public ProcParams() { }
        public ProcParams(bool initialize)
        {
            if (initialize) InitializeAll();
        }

        /// <summary>
        /// Links the set to a database entity, component name and procedure without loading any
        /// values; UpdateFromDbEntity does the loading.
        /// </summary>
        public ProcParams(Config.Entities.ComponentProcedure procParamsEntity, string componentName, Procedure procedure)
        {
            this.procedureParamsEntity = procParamsEntity;
            this.componentName = componentName;
            this.procedure = procedure;
        }

        #endregion

        #region IProcsParams Members

        // Provide information about given parameter (i).
        public override String ParamName(int i)
        {
            return paramNames[i];
        }

        // Return a number of existing parameters
        public override int ParamsCount()
        {
            return paramNames.Length;
        }

        public override String ToString(int i)
        {
            switch (i)
            {
                case 0:
                    // Zero is shown as --- instead of being converted; any other value is
                    // converted from stored units into ProcessData.TempUnit for display.
                    return ((Temp_A == 0) ? "---" :
                        Units.ConvertTo(ProcessData.TempUnit, Temp_A).ToString());
                case 1:
                    return ((Temp_B == 0) ? "---" :
                        Units.ConvertTo(ProcessData.TempUnit, Temp_B).ToString());
                case 2:
                    return ((Temp_C == 0) ? "---" :
                        Units.ConvertTo(ProcessData.TempUnit, Temp_C).ToString());
                case 3:
                    return ((Temp_D == 0) ? "---" :
                        Units.ConvertTo(ProcessData.TempUnit, Temp_D).ToString());
                case 4:
                    return ((Temp_E == 0) ? "---" :
                        Units.ConvertTo(ProcessData.TempUnit, Temp_E).ToString());
            }
            // Indexes outside 0 to 4 give an empty string.
            return String.Empty;
        }

        /// <summary>
        /// The labels are built when each instance is created, so they name the temperature unit in
        /// force at that moment; a later unit change does not reach an existing instance.
        /// </summary>
        private string[] paramNames = new string[]
        {
            string.Format("{0} A [{1}]", MELSAVIA.Resources.Strings.Temperature, ProcessData.TempUnit.ToDescription()),
            string.Format("{0} B [{1}]", MELSAVIA.Resources.Strings.Temperature, ProcessData.TempUnit.ToDescription()),
            string.Format("{0} C [{1}]", MELSAVIA.Resources.Strings.Temperature, ProcessData.TempUnit.ToDescription()),
            string.Format("{0} D [{1}]", MELSAVIA.Resources.Strings.Temperature, ProcessData.TempUnit.ToDescription()),
            string.Format("{0} E [{1}]", MELSAVIA.Resources.Strings.Temperature, ProcessData.TempUnit.ToDescription()),
        };

        // The following assumes that setpoint temperature is in ProcessData.TempUnit.

        public CfgUpdateFlags UpdateParam(int i, string str)
        {
            // One, two or three dashes clear the value to zero, the unset marker, without any
            // parsing.
            var shouldBeZero = (str == "-") || (str == "--") || (str == "---");
            switch (i)
            {
                // Otherwise the text is parsed as a value in ProcessData.TempUnit and converted
                // into stored units.
                case 0: Temp_A = shouldBeZero ? 0 : Units.ConvertFrom(ProcessData.TempUnit, Utils.ParseUDouble(str)); return 0;
                case 1: Temp_B = shouldBeZero ? 0 : Units.ConvertFrom(ProcessData.TempUnit, Utils.ParseUDouble(str)); return 0;
                case 2: Temp_C = shouldBeZero ? 0 : Units.ConvertFrom(ProcessData.TempUnit, Utils.ParseUDouble(str)); return 0;
                case 3: Temp_D = shouldBeZero ? 0 : Units.ConvertFrom(ProcessData.TempUnit, Utils.ParseUDouble(str)); return 0;
                case 4: Temp_E = shouldBeZero ? 0 : Units.ConvertFrom(ProcessData.TempUnit, Utils.ParseUDouble(str)); return 0;
            }
            // Every path returns the flags value zero, including unknown indexes, which change
            // nothing.
            return 0;
        }

        // The user enters values in ProcessData.TempUnit.

        public bool ValidateParam(int i, string str, out string message)
        {
            message = string.Empty;
            switch (i)
            {
                case 0:
                case 1:
                case 2:
                case 3:
                case 4:
                    double tdbl;
                    // Accepts the dash forms, zero, or a value from 5 to 95 inclusive, checked as
                    // entered and before unit conversion; for example 4.9 and 96 fail, while 5 and
                    // 95 pass.
                    if ((str == "-") || (str == "--") || (str == "---") ||
                        (Utils.TryParseUDouble(str, out tdbl) && (tdbl == 0 || (tdbl >= 5 && tdbl <= 95)))) return true;
                    break;

                default:
                    message = "Invalid index";
                    return false;
            }
            // Reached only for indexes 0 to 4, so ParamName cannot throw here.
            message = ParamName(i) + " is invalid";
            return false;
        }

        // Assume that setpoint temperature is given in the default units (°C).
        private void CopyContentTo(ProcParams prms)
        {
            // Only the five temperatures are copied; the database entity, component name and
            // procedure stay with the source.
            prms.Temp_A = this.Temp_A;
            prms.Temp_B = this.Temp_B;
            prms.Temp_C = this.Temp_C;
            prms.Temp_D = this.Temp_D;
            prms.Temp_E = this.Temp_E;
        }

        public IParamsProvider Clone()
        {
            var prms = new ProcParams();
            this.CopyContentTo(prms);

            return prms;
        }

        public override void UpdateFromDbEntity(Config.Entities.ComponentProcedure dbEntity)
        {
            // A null entity is ignored and leaves everything unchanged.
            if (dbEntity == null) return;
            // Any exception is swallowed, so the caller gets no error, and a Parameters string
            // that fails to deserialize leaves this object as it was.
            try
            {
                // Deserialization comes first, so the entity links below are set only if it does
                // not throw.
                ProcParams src = Serializer.Deserialize(new System.IO.StringReader(dbEntity.Parameters)) as ProcParams;
                this.procedureParamsEntity = dbEntity;
                this.componentName = dbEntity.CmpntName;
                this.procedure = dbEntity.Procedure;
                // A result that is not a ProcParams leaves the temperatures unchanged, but the
                // links are still updated.
                if (src != null)
                {
                    src.CopyContentTo(this);
                }
            }
            catch (Exception)
            {
            }
        }

        #endregion
    }
    #endregion
}
