/*
 * Holds the settings for one AdjustableMeter: its bus address, display format, unit and limits,
 * two correction readings, calibration details and drawing layout. A params editor works with it
 * by index 0..7. It takes names from ParamName and ParamsCount, takes the unit choices from
 * ParamValues, checks text with ValidateParam, stores it with UpdateParam and reads it back with
 * ToString(i), so every switch must follow the order of paramNames. GetControl limits the parent
 * choice to Modbus components. Clone copies the settings through CopyContentTo into an instance
 * built by the private constructor.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Serialization;
using Common;
using Config.Entities;
using SchematicDrawing;
using MELSAVIA.Rig.Configs.ParamsProvider;
using MELSAVIA.Rig.Generic;
using MELSAVIA.Rig.GenericDevices;

namespace MELSAVIA.Rig.Modbus.Cydaren.AdjustableScale
{
    /// <summary>
    /// Settings for AdjustableMeter, edited through the params interface by index 0..7, in the same
    /// order as paramNames.
    /// </summary>
    public class AdjustableMeterCfg : ComponentCfgBase, IChildComponentCfg, ICalibInfoCfg, IParamsProvider, IDrawingItemWithMeasuredVal
    {
        /// <summary>
        /// FromTypes returns one serializer per listed type, so [0] is the one for this class; it
        /// is built once and every instance returns it from GetSerializer.
        /// </summary>
        public static XmlSerializer Serializer =
            XmlSerializer.FromTypes(new[] { typeof(AdjustableMeterCfg) })[0];

        /// <summary>
        /// The meter uses this as the first byte of its read request and as the index into the
        /// bus's 256-entry reply queues and name table. Only ValidateParam limits it to 1..254;
        /// UpdateParam stores whatever int.Parse yields.
        /// </summary>
        public int ModbusAddress;
        public double DefaultPressure;
        /// <summary>
        /// The position of each name is its parameter index, so inserting a name shifts every case
        /// number in ToString, UpdateParam and ValidateParam.
        /// </summary>
        private string[] paramNames = new[]
			{
                "Modbus address",
				"Default value",
                "Display format",
                "Unit", 
                "Limit Lo", "Limit Hi",
                "Correction limit Lo", "Correction limit Hi"
		    };

        /// <summary>
        /// Clone uses this constructor directly, and the factory constructor runs it first through
        /// this().
        /// </summary>
        private AdjustableMeterCfg()
        {
            // GNodes is XmlIgnore, so deserialization, which uses this constructor, would
            // otherwise leave it null.
            GNodes = new List<GNode>();		// to have it initialized in any case, even in an array
        }

        public override XmlSerializer GetSerializer()
        {
            return Serializer;
        }

        public IComponentCfgCtrl GetControl(IList<Component> cmpntEntities)
        {
            // Only components whose class name is exactly "Modbus.Common" are offered as the
            // parent.
            IEnumerable<Component> availableParents = cmpntEntities.Where(x => x.ClassName == "Modbus.Common");
            return new ComponentCfgCtrl(this, availableParents);
        }

        /// <summary>
        /// Sets the drawing defaults and the default parent name, then fills the measuring defaults
        /// through InitializeAll.
        /// </summary>
        public AdjustableMeterCfg(IComponentFactory factory)
            : this()
        {
            Shape = Shape.PressM;
            Sz = Sz.S;
            Factory = factory;
            Name = "Ad";
            ParentName = "Modbus";
            InitializeAll();
        }

        public string ComponentName {
            get { return Name; }
        }

        /// <summary>
        /// With both correction values at 0, the meter skips its two-point correction and shows raw
        /// amperes, clamped to nothing; the limits -0.1 and 25 only feed the display and that
        /// correction.
        /// </summary>
        public void InitializeAll()
        {
            ModbusAddress = 49;
            DefaultPressure = 2.34;
            MsrdFormat = "{0:F2} A";
            MsrdUnit = Unit.A;
            MsrdValLimLo = -0.1;
            MsrdValLimHi = 25;
            CorrectionValLo = 0;
            CorrectionValHi = 0;
            MsrdY = 22;
        }

        public string ParamName(int i)
        {
            // No bounds check; an index outside 0..7 throws.
            return paramNames[i];
        }

        public int ParamsCount()
        {
            // Counts the fixed array through LINQ, giving 8.
            return paramNames.Count();
        }

        public ICollection<string> ParamValues(int i)
        {
            // Only the unit parameter has a fixed choice list; null tells the caller that the
            // parameter takes free text.
            switch (i)
            {
                // This list must match the descriptions of the units in UpdateParam, because
                // ValidateParam checks against it and UpdateParam compares with ToDescription.
                case 3: return new string[]{"A","mA","V","mV","Pa","hPa","mbar","kPa","inHg","psi","bar","MPa"};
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
                case 6: return CorrectionValLo.ToString();
                case 7: return CorrectionValHi.ToString();
                // Any index outside 0..7, such as the -1 used by ToString in the meter, gives the
                // summary line.
                default: return String.Format("{0}({1})  address={2}", Name,
                    string.IsNullOrEmpty(ParentName) ? "-" : ParentName, ModbusAddress);
            }
        }

        /// <summary>
        /// Every accepted change returns InitNeeded. Unknown indexes and unit texts return
        /// NotUpdated and leave the settings unchanged. int.Parse and ParseSDouble are called
        /// without a prior check here, so text that ValidateParam would reject can reach them.
        /// </summary>
        public CfgUpdateFlags UpdateParam(int i, string str)
        {
            switch (i)
            {
                case 0:
                    ModbusAddress = int.Parse(str);
                    return CfgUpdateFlags.InitNeeded;
                case 1:
                    DefaultPressure = Utils.ParseSDouble(str);
                    return CfgUpdateFlags.InitNeeded;
                case 2:
                    MsrdFormat = str;
                    return CfgUpdateFlags.InitNeeded;
                case 3:
                    // Keep in step with ParamValues(3); a text that matches no unit leaves
                    // MsrdUnit unchanged.
                    Unit[] supportedUnits = new[] { Unit.A, Unit.mA, Unit.V, Unit.mV, Unit.Pa, Unit.hPa, Unit.mbar, Unit.kPa, Unit.inHg, Unit.psi, Unit.bar, Unit.MPa };
                    foreach (Unit u in supportedUnits)
                    {
                        // The match is exact text against each unit's description. For example,
                        // "mA" selects the unit whose description is "mA", and a differently cased
                        // "MA" matches nothing.
                        if (str == u.ToDescription())
                        {
                            MsrdUnit = u;
                            return CfgUpdateFlags.InitNeeded;
                        }
                    }
                    return CfgUpdateFlags.NotUpdated;
                case 4:
                    MsrdValLimLo = Utils.ParseSDouble(str);
                    return CfgUpdateFlags.InitNeeded;
                case 5:
                    MsrdValLimHi = Utils.ParseSDouble(str);
                    return CfgUpdateFlags.InitNeeded;
                case 6:
                    CorrectionValLo = Utils.ParseSDouble(str);
                    return CfgUpdateFlags.InitNeeded;
                case 7:
                    CorrectionValHi = Utils.ParseSDouble(str);
                    return CfgUpdateFlags.InitNeeded;
                default: return CfgUpdateFlags.NotUpdated;
            }
        }

        /// <summary>
        /// Returns false with a message naming the parameter, for example "Limit Lo is invalid". An
        /// index outside 0..7 returns "Invalid index" early, because ParamName would throw for it.
        /// </summary>
        public bool ValidateParam(int i, string str, out string message)
        {
            message = string.Empty;
            switch (i)
            {
                case 0:
                    {
                        var addr = -1;
                        if (int.TryParse(str, out addr))
                        {
                            // Only addresses 1..254 are accepted; address 0 is used by the bus for
                            // LCD telegrams.
                            if (addr >= 1 && addr <= 254)
                            {
                                return true;
                            }
                        }
                        break;
                    }
                case 1:
                case 4:
                case 5:
                case 6:
                case 7:
                    {
                        var v = 0.0;
                        // The parsed value is thrown away, because only whether the text parses is
                        // checked. No range or ordering is enforced, so a Limit Lo above Limit Hi
                        // passes.
                        if (Utils.TryParseSDouble(str, out v)) return true;
                        break;
                    }
                case 2:
                    // Any text, including an empty one, is accepted as the display format.
                    return true;
                case 3:
                    // ParamValues(3) is never null here, so Contains runs on the unit list.
                    if (ParamValues(i).Contains(str))
                    {
                        return true;
                    }
                    break;
                default:
                    message = "Invalid index";
                    return false;
            }
            message = ParamName(i) + " is invalid";
            return false;
        }

        /// <summary>
        /// X, Y and GNodes are not copied, so a clone keeps default position and an empty node
        /// list.
        /// </summary>
        private void CopyContentTo(AdjustableMeterCfg prms)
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
            prms.CorrectionValLo = CorrectionValLo;
            prms.CorrectionValHi = CorrectionValHi;
        }

        public IParamsProvider Clone()
        {
            // CopyContentTo does not set Name, Factory, X, Y or GNodes. The clone keeps what the
            // private constructor gives them, which for GNodes is an empty list.
            AdjustableMeterCfg cfg = new AdjustableMeterCfg();
            CopyContentTo(cfg);
            return cfg;
        }

        public bool UpdateEmbeddedDbEntity()
        {
            // Always reports success without touching anything.
            return true; // no embedded params to update here
        }

        #region IDrawingItCmpntWithMeasuredVal members
        public string MsrdFormat { get; set; }
        public Unit MsrdUnit { get; set; }
        /// <summary>
        /// The meter converts these limits with Units.ConvertFrom using MsrdUnit and uses them as
        /// the targets of its two correction points.
        /// </summary>
        public double MsrdValLimLo { get; set; }
        public double MsrdValLimHi { get; set; }
        /// <summary>
        /// The meter converts these from amperes, and they become the measurement side of the two
        /// correction points. A nonzero value in either one turns the correction on.
        /// </summary>
        public double CorrectionValLo { get; set; }
        public double CorrectionValHi { get; set; }
        #endregion

        #region ICalibInfoCfg members
        public string CalibCertificateNr { get; set; }
        public string CertPath { get; set; }
        /// <summary>
        /// These are copied by Clone and serialized with the rest of the settings.
        /// </summary>
        public DateTime CalibDate { get; set; }
        public DateTime CalibValidDate { get; set; }
        #endregion

        #region IDrawingItemWithMeasuredVal Members
        public Shape Shape { get; set; }
        /// <summary>
        /// The drawing position is not copied by Clone, so a clone starts at the default position.
        /// </summary>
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
        /// <summary>
        /// Excluded from XML, so a deserialized or cloned configuration gets only the empty list
        /// created in the private constructor.
        /// </summary>
        [XmlIgnore]
        public IList<GNode> GNodes { get; set; }
        #endregion
    }
}
