/*
 * Holds the settings a NivoTrack LevelMeter reads: the polling address, preamble length and
 * polling period it uses on its parent HART communicator, the level it reports while simulated,
 * and how the bench drawing shows its reading. Settings are edited by index, with ValidateParam
 * checking the text, UpdateParam storing it, and ToString(i) and ParamValues giving the current
 * text and the choice list. GetControl builds the editor and limits the parent choice to HART
 * communicators. Clone copies the edited values into a fresh instance.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Serialization;
using Common;
using Config.Entities;
using SchematicDrawing;
using MELSAVIA.Rig.Generic;
using Utils = MELSAVIA.Utils;

namespace MELSAVIA.Rig.Hart.Nivotrack
{
    /// <summary>
    /// Settings of a NivoTrack level meter: its HART polling address on the parent HART line, how
    /// often it is polled, the level used while simulated, and its display on the bench drawing.
    /// The parameter index order is shared by ParamName, ParamValues, ToString, UpdateParam and
    /// ValidateParam.
    /// </summary>
    public class LevelMeterCfg : ComponentCfgBase, IChildComponentCfg, IParamsProvider, IDrawingItemWithMeasuredVal
    {
        /// <summary>
        /// Built once and shared by every instance, so GetSerializer and the Nivotrack factory hand
        /// out the same serializer.
        /// </summary>
        public static XmlSerializer Serializer = XmlSerializer.FromTypes(new Type[] { typeof(LevelMeterCfg) })[0];

        /// <summary>HART short (polling) address 0..15.</summary>
        public int PollingAddress;
        /// <summary>Number of 0xFF preamble bytes sent before each request.</summary>
        public int PreambleLength;
        /// <summary>A new reading is requested at most this often.</summary>
        public int PollingPeriodMs;
        /// <summary>Level in mm reported while simulated and until the first reply.</summary>
        public double DefaultLevel;

        public override XmlSerializer GetSerializer() { return Serializer; }

        public IComponentCfgCtrl GetControl(IList<Component> cmpntEntities)
        {
            // Only HART communicators can be the parent.
            var parents = cmpntEntities.Where(x => MelsaviaComponents.CmpntFactoryFromClassName(x.ClassName) is Hart.Common.Factory);
            // Where is deferred, so each entity's factory is looked up only when the control
            // enumerates the parent list.
            return new Configs.ParamsProvider.ComponentCfgCtrl(this, parents);
        }

        #region IDrawingItemWithMeasuredVal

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

        /// <summary>
        /// Drawing nodes are not written to XML; the private constructor gives each instance it
        /// builds an empty list.
        /// </summary>
        [XmlIgnore]
        public IList<GNode> GNodes { get; set; }

        #endregion

        /// <summary>
        /// Indexes 0 to 7 map to address, preamble, period, default level, format, unit, low limit
        /// and high limit, so ParamsCount returns 8.
        /// </summary>
        private readonly string[] paramNames = {
            "HART polling address", "Preamble length", "Polling period [ms]", "Default water level [mm]",
            "Display format", "Unit of water level", "Water level limit Lo", "Water level limit Hi"
        };

        /// <summary>
        /// This order is the order of the unit choices offered for index 5, and only these units
        /// can be set through UpdateParam.
        /// </summary>
        private static readonly Unit[] LevelUnits = { Unit.mm, Unit.cm, Unit.m, Unit.inch, Unit.foot };

        /// <summary>
        /// For XmlSerializer and Clone; InitializeAll is not run.
        /// </summary>
        private LevelMeterCfg()
        {
            GNodes = new List<GNode>();
        }

        public LevelMeterCfg(IComponentFactory factory)
            : this()
        {
            Shape = Shape.PressM;
            Sz = Sz.M;

            Factory = factory;
            Name = "LM";
            ParentName = "HART";
            // Parameter defaults are set only on this path. Configs made by the private
            // constructor, such as clones, start from zero values until CopyContentTo fills them.
            InitializeAll();
        }

        public string ComponentName { get { return Name; } }

        public void InitializeAll()
        {
            // The defaults pass ValidateParam: address 0, preamble 5 within 2..20, and period 1000
            // ms at or above the 500 ms floor.
            PollingAddress = 0;
            PreambleLength = 5;
            PollingPeriodMs = 1000;
            DefaultLevel = 1000;

            MsrdFormat = "{0:F0} mm";
            MsrdUnit = Unit.mm;
            MsrdValLimLo = 0;
            MsrdValLimHi = 5000;
            MsrdY = 22;
        }

        public string ParamName(int i)
        {
            return paramNames[i];
        }

        public int ParamsCount()
        {
            return paramNames.Length;
        }

        public ICollection<string> ParamValues(int i)
        {
            // Only the unit has a fixed list of choices; every other index returns null.
            if (i == 5)
                return LevelUnits.Select(x => x.ToDescription()).ToList();
            return null;
        }

        /// <summary>
        /// With the defaults, the summary reads "LM parent=HART addr=0 period=1000ms".
        /// </summary>
        public string ToString(int i)
        {
            switch (i)
            {
                case 0: return PollingAddress.ToString();
                case 1: return PreambleLength.ToString();
                case 2: return PollingPeriodMs.ToString();
                case 3: return DefaultLevel.ToString();
                case 4: return MsrdFormat;
                case 5: return MsrdUnit.ToDescription();
                case 6: return MsrdValLimLo.ToString();
                case 7: return MsrdValLimHi.ToString();
                // -1 and any other index: the summary used by LevelMeter.ToString.
                default: return string.Format("{0} parent={1} addr={2} period={3}ms", Name, ParentName, PollingAddress, PollingPeriodMs);
            }
        }

        /// <summary>
        /// Expects ValidateParam to have accepted the text.
        /// </summary>
        public CfgUpdateFlags UpdateParam(int i, string str)
        {
            // int.Parse throws on text that ValidateParam would reject, so callers must validate
            // first. Every value stored here reports Changed, even if it equals the old one.
            switch (i)
            {
                case 0: PollingAddress = int.Parse(str); return CfgUpdateFlags.Changed;
                case 1: PreambleLength = int.Parse(str); return CfgUpdateFlags.Changed;
                case 2: PollingPeriodMs = int.Parse(str); return CfgUpdateFlags.Changed;
                case 3: DefaultLevel = Utils.ParseUDouble(str); return CfgUpdateFlags.Changed;
                case 4: MsrdFormat = str; return CfgUpdateFlags.Changed;
                // The text is compared with each listed unit's description. Text that matches none
                // leaves MsrdUnit unchanged and reports NoChange.
                case 5:
                    foreach (Unit unit in LevelUnits)
                        if (str == unit.ToDescription())
                        {
                            MsrdUnit = unit;
                            return CfgUpdateFlags.Changed;
                        }
                    return CfgUpdateFlags.NoChange;
                case 6: MsrdValLimLo = Utils.ParseUDouble(str); return CfgUpdateFlags.Changed;
                case 7: MsrdValLimHi = Utils.ParseUDouble(str); return CfgUpdateFlags.Changed;
                default: return CfgUpdateFlags.NoChange;
            }
        }

        public bool ValidateParam(int i, string str, out string message)
        {
            message = string.Empty;
            int n;
            double d;
            switch (i)
            {
                case 0:
                    // LevelMeter masks the address with 0x0F, so 0..15 covers every distinct
                    // address; 16, for example, would be sent as 0.
                    if (int.TryParse(str, out n) && n >= 0 && n <= 15) return true;
                    break;
                case 1:
                    // HART asks for at least 2 preamble bytes; 20 is the most a master sends.
                    if (int.TryParse(str, out n) && n >= 2 && n <= 20) return true;
                    break;
                case 2:
                    // The HART line sends at most one telegram per 500 ms.
                    if (int.TryParse(str, out n) && n >= 500) return true;
                    break;
                case 3:
                case 6:
                case 7:
                    if (Utils.TryParseUDouble(str, out d)) return true;
                    break;
                case 4:
                    return true;
                case 5:
                    // The text must equal one of the unit descriptions that ParamValues(5) lists.
                    if (ParamValues(i).Contains(str)) return true;
                    break;
                // An index outside 0..7 returns here, before ParamName(i) would read past the end
                // of paramNames.
                default:
                    message = "Invalid index";
                    return false;
            }
            // For example, "abc" at index 2 fails the parse and gives "Polling period [ms] is
            // invalid".
            message = ParamName(i) + " is invalid";
            return false;
        }

        /// <summary>
        /// Copies ParentName and the eight values reachable by parameter index. Name, Factory and
        /// the drawing position and shape stay as the target has them.
        /// </summary>
        private void CopyContentTo(LevelMeterCfg prms)
        {
            prms.ParentName = ParentName;
            prms.PollingAddress = PollingAddress;
            prms.PreambleLength = PreambleLength;
            prms.PollingPeriodMs = PollingPeriodMs;
            prms.DefaultLevel = DefaultLevel;
            prms.MsrdFormat = MsrdFormat;
            prms.MsrdUnit = MsrdUnit;
            prms.MsrdValLimLo = MsrdValLimLo;
            prms.MsrdValLimHi = MsrdValLimHi;
        }

        public IParamsProvider Clone()
        {
            // The private constructor skips InitializeAll and gives the clone its own empty GNodes
            // list.
            var clone = new LevelMeterCfg();
            CopyContentTo(clone);
            return clone;
        }

        public bool UpdateEmbeddedDbEntity()
        {
            return true;
        }
    }
}
