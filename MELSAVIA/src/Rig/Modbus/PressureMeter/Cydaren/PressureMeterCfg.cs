namespace MELSAVIA.Rig.Modbus.PressureMeter.Cydaren
{
    using global::Common;
    using Config.Entities;
    using log4net;
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Xml.Serialization;
    using MELSAVIA.Rig.Configs.ParamsProvider;
    using MELSAVIA.Rig.Generic;
    using MELSAVIA.Rig.GenericDevices;
    using SchematicDrawing;
    using Utils = MELSAVIA.Utils;

    /// <summary>Configuration of the <see cref="PressureMeter"/>.
    /// </summary>
    /// <remarks>This configuration object is used (1) as part of the 'common' (<c>IComponentCfg</c>) configuration
    /// of the component stored to a separate <c>XML</c> file and (2) as part of an embedded (<c>string</c>)
    /// configuration stored to the database.
    /// </remarks>
    public class PressureMeterCfg : ComponentCfgBase, IChildComponentCfg, ICalibInfoCfg, IParamsProvider, IDrawingItemWithMeasuredVal
    {
        /// <summary>
        /// Accepted from 1 to 254 by ValidateParam, while UpdateParam itself does no range check.
        /// </summary>
        public int ModbusAddress;
        public double DefaultPressure;

        #region SEQUENCE SERIALIZATION
        /// <summary>
        /// Shared serializer built once for this type and used both by GetSerializer and by the
        /// factory.
        /// </summary>
        public static XmlSerializer Serializer = XmlSerializer.FromTypes(new Type[] { typeof(PressureMeterCfg) })[0];

        /// <summary>Overrides the method <see cref="ComponentCfgBase.GetSerializer"/>.</summary>
        /// <remarks><para>The value of <c>XmlSerializer</c> is to be set before
        /// <see cref="ComponentCfgBase.CreateFromDbEntity"/> function figures out the type of a configuration constructor anyhow.
        /// That is why the 'constructor' <c>ComponentCfgBase.CreateFromDbEntity</c> should not require any serialization,
        /// because it is of a generic type and to know the correct serializer the constructor must figure out
        /// which type of configuration is to be created for the component.
        /// </para>
        /// <para>The method also may be used for debugging to check correctness of serialization/deserialization.
        /// </para>
        /// </remarks> 
        public override XmlSerializer GetSerializer() { return Serializer; }
        #endregion

        /// <summary>Returns the user control associated with this configuration.
        /// </summary>
        /// <param name="cmpntEntities">Configurations of components defined by previous components
        /// to be chosen from. Currently, only one property used.
        /// </param>
        /// <returns>A <c>IComponentCfgCtrl</c> object associated with this configuration object.
        /// </returns>
        public IComponentCfgCtrl GetControl(IList<Component> cmpntEntities)
        {
            // Only components whose class name is "Modbus.Common" are offered as parents.
            var parNames = from x in cmpntEntities where x.ClassName == "Modbus.Common" select x;
            return new ComponentCfgCtrl(this, parNames);
        }

        /// <summary>Implements the requirement in the interface.
        /// </summary>
        public string MsrdFormat { get; set; }
        /// <summary>Implements the requirement in the interface.
        /// </summary>
        public Unit MsrdUnit { get; set; }
        /// <summary>Implements the requirement in the interface.
        /// </summary>
        public double MsrdValLimLo { get; set; }
        /// <summary>Implements the requirement in the interface.
        /// </summary>
        public double MsrdValLimHi { get; set; }
        /// <summary>Implements the requirement in the interface.
        /// </summary>
        /// <remarks>Not used.
        /// </remarks> 
        public string CalibCertificateNr { get; set; }
        /// <summary>Implements the requirement in the interface.
        /// </summary>
        /// <remarks>Not used.
        /// </remarks> 
        public string CertPath { get; set; }
        /// <summary>Implements the requirement in the interface.
        /// </summary>
        /// <remarks>Not used.
        /// </remarks> 
        public DateTime CalibDate { get; set; }
        /// <summary>Implements the requirement in the interface.
        /// </summary>
        /// <remarks>Not used.
        /// </remarks> 
        public DateTime CalibValidDate { get; set; }

        #region ISchematicDrawable Members

        public SchematicDrawing.Shape Shape { get; set; }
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
        [XmlIgnore]
        public IList<GNode> GNodes { get; set; }
        #endregion

        #region PARAMETERS

/// <summary>
/// Order matters: the index of each name is the index used by ToString, ParamValues, UpdateParam
/// and ValidateParam.
/// </summary>
string[] paramNames =
{
            "Modbus address",
			"Default pressure",
			"Display format",
			"Unit of pressure",
            "Pressure limit Lo",
            "Pressure limit Hi",
};
        #endregion

        /// <summary>Initializes a new instance of the <see cref="PressureMeterCfg"/> class creating
        /// dynamic functions but not initializing any fields.
        /// </summary>
        PressureMeterCfg() : base()
        {
            // GNodes is XmlIgnore, so deserialized instances also rely on this constructor to get
            // a non-null list.
            GNodes = new List<SchematicDrawing.GNode>();
        }
        /// <summary>Initializes a new instance of the <see cref="PressureMeterCfg"/> class.
        /// </summary>
        /// <param name="factory">References the creator factory which has indispensable information
        /// for a configuration object.
        /// </param>
        /// <remarks>This constructor is public since the corresponding user control is responsible
        /// for instantiation configurations before editing. This module should not call this function directly.
        /// </remarks>
        public PressureMeterCfg(IComponentFactory factory) : this()
        {
            Shape = SchematicDrawing.Shape.PressM;
            Sz = Sz.L;
            Factory = factory;
            Name = "Pr";
            ParentName = "Modbus";
            // Fills the parameter fields after the drawing defaults and the name have been set.
            InitializeAll();
        }

        public string ComponentName { get { return Name; } }

        public void InitializeAll()
        {
            ModbusAddress = 49;
            DefaultPressure = 2.34;
            // The format has one placeholder that takes the measured value, for example 2.34 shows
            // as "2.34 bar".
            MsrdFormat = "{0:F2} bar";
            MsrdUnit = Unit.Bar;
            MsrdValLimLo = -0.1;
            MsrdValLimHi = 25;

            MsrdY = 22;
        }

        #region PARAMETERS
        public string ParamName(int i) { return paramNames[i]; }
        public int ParamsCount() { return paramNames.Length; }
        public ICollection<string> ParamValues(int i)
        {
            switch (i)
            {
                // These strings must equal the ToDescription texts of the units in UpdateParam,
                // otherwise a value that validates would never be applied.
                case 3: return new string[] { "Pa", "hPa", "mbar", "kPa", "inHg", "psi", "bar", "MPa" };
                default: return null;
            }
        }
        public string ToString(int i)
        {
            switch (i)
            {
                case 0: return ModbusAddress.ToString();
                case 1: return DefaultPressure.ToString();
                case 2: return MsrdFormat;
                case 3: return MsrdUnit.ToDescription();
                case 4: return MsrdValLimLo.ToString();
                case 5: return MsrdValLimHi.ToString();
            }
            // Any index outside 0 to 5 gives the summary, with "-" in place of an empty parent.
            return string.Format("{0}({1})  address={2}",
                 Name, string.IsNullOrEmpty(ParentName) ? "-" : ParentName,
                  ModbusAddress);
        }
        public CfgUpdateFlags UpdateParam(int i, string str)
        {
            switch (i)
            {
                case 0: ModbusAddress = int.Parse(str); return CfgUpdateFlags.CfgChanged;
                case 1: DefaultPressure = Utils.ParseSDouble(str); return CfgUpdateFlags.CfgChanged;
                case 2: MsrdFormat = str; return CfgUpdateFlags.CfgChanged;
                // Text that matches none of the unit descriptions leaves the unit unchanged and
                // returns CfgIsValid.
                case 3: foreach (Unit e in new Unit[] { Unit.Pa, Unit.hPa, Unit.mBar, Unit.kPa, Unit.inHg, Unit.psi, Unit.Bar, Unit.MPa })
                        if (str == e.ToDescription()) { MsrdUnit = e; return CfgUpdateFlags.CfgChanged; } break;
                case 4: MsrdValLimLo = Utils.ParseSDouble(str); return CfgUpdateFlags.CfgChanged;
                case 5: MsrdValLimHi = Utils.ParseSDouble(str); return CfgUpdateFlags.CfgChanged;
            }
            // Unknown indices and unmatched units fall through here and report no change.
            return CfgUpdateFlags.CfgIsValid;
        }
        public bool ValidateParam(int i, string str, out string message)
        {
            message = string.Empty;
            switch (i)
            {
                // Address accepted from 1 to 254 inclusive, for example 0 fails and 254 passes.
                case 0: { int val; if (int.TryParse(str, out val) && ((val >= 0001) && (val <= 254))) return true; break; }
                case 1: { double val; if (Utils.TryParseSDouble(str, out val)) return true; break; }
                case 2: return true;
                // Unit text must be one of the fixed list returned by ParamValues.
                case 3: if (ParamValues(i).Contains(str)) return true; break;
                case 4: { double val; if (Utils.TryParseSDouble(str, out val)) return true; break; }
                case 5: { double val; if (Utils.TryParseSDouble(str, out val)) return true; break; }

                default:
                    message = "Invalid index";
                    return false;
            }
            message = ParamName(i) + " is invalid";
            return false;
        }
        #endregion

        #region ICopyable Copy and Cfg Members
        /// <summary>
        /// Name and Factory are not copied, and GNodes stays the fresh list from the constructor.
        /// </summary>
        private void CopyContentTo(PressureMeterCfg prms)
        {
            prms.ParentName = ParentName;
            prms.CalibCertificateNr = CalibCertificateNr;
            prms.CertPath = CertPath;
            prms.CalibDate = CalibDate;
            prms.CalibValidDate = CalibValidDate;
            prms.Shape = Shape;
            prms.Sz = Sz;
            prms.Orient = Orient;
            prms.Flip = Flip;
            prms.LblX = LblX;
            prms.LblY = LblY;
            prms.LblOrient = LblOrient;
            prms.MsrdX = MsrdX;
            prms.MsrdY = MsrdY;
            prms.MsrdOrient = MsrdOrient;
            prms.ModbusAddress = ModbusAddress;
            prms.DefaultPressure = DefaultPressure;
            prms.MsrdFormat = MsrdFormat;
            prms.MsrdUnit = MsrdUnit;
            prms.MsrdValLimLo = MsrdValLimLo;
            prms.MsrdValLimHi = MsrdValLimHi;
        }
        /// <summary>A deep copy of the parameters</summary>
        public IParamsProvider Clone()
        {
            // Uses the parameterless constructor, so the copy starts with no factory.
            PressureMeterCfg cln = new PressureMeterCfg();
            CopyContentTo(cln);
            return cln;
        }

        #endregion

        #region ComponentCfgBase.UpdateDatabaseEntity
        /// <summary>This method serializes configuration to a database entity.
        /// </summary>
        public bool UpdateEmbeddedDbEntity()
        {
            return true;
        }
        #endregion
    }
}
