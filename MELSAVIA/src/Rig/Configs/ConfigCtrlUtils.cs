using System.Linq;
using System.Windows.Forms;
using Common;

namespace MELSAVIA.Rig.Configs
{
    public class ConfigCtrlUtils : UserControl
    {
        protected PageOrientation GetOrientation(string str)
        {
            if (str.Equals(PageOrientation.Landscape.ToString()))
                return PageOrientation.Landscape;
            if (str.Equals(PageOrientation.Portrait.ToString()))
                return PageOrientation.Portrait;
            // Unknown text yields -1 cast to the enum, which is no named value; callers must check
            // for it. Matching is exact and case-sensitive, and null str throws.
            return (PageOrientation)(-1);
        }
        /// <summary>
        /// Compares two objects and accordingly updates configuration variable.
        /// Returns CfgUpdateFlags.Nothing when nothing is changed.
        /// Otherwise variable is updated and flagsWhenUpdated is returned.
        /// </summary>
        /// <param name="flagsWhenUpdated">Flags User should send when configuration value is changed (Nothing otherwise)</param>
        protected CfgUpdateFlags UpdateDifferent(ref int cfgVar, int intVal, CfgUpdateFlags flagsWhenUpdated)
        {
            if (cfgVar != intVal)
            {
                cfgVar = intVal;
                return flagsWhenUpdated;
            }
            return CfgUpdateFlags.Nothing;
        }
        /// <summary>
        /// Compares string values (parsed as ints) and accordingly updates configuration variable.
        /// Returns CfgUpdateFlags.Nothing when nothing is changed.
        /// Otherwise variable is updated and flagsWhenUpdated is returned.
        /// </summary>
        /// <param name="flagsWhenUpdated">Flags User should send when configuration value is changed (Nothing otherwise)</param>
        protected CfgUpdateFlags UpdateDifferent(ref int cfgVar, string toBeParsedString, CfgUpdateFlags flagsWhenUpdated)
        {
            // Throws FormatException or OverflowException before cfgVar is touched if the text is
            // not a valid int.
            int newValue = int.Parse(toBeParsedString);
            if (cfgVar != newValue)
            {
                cfgVar = newValue;
                return flagsWhenUpdated;
            }
            return CfgUpdateFlags.Nothing;
        }
        /// <summary>
        /// Compares string values (parsed as floats) and accordingly updates configuration variable.
        /// Returns CfgUpdateFlags.Nothing when nothing is changed.
        /// Otherwise variable is updated and flagsWhenUpdated is returned.
        /// </summary>
        /// <param name="flagsWhenUpdated">Flags User should send when configuration value is changed (Nothing otherwise)</param>
        protected CfgUpdateFlags UpdateDifferent(ref float cfgVar, string toBeParsedString, CfgUpdateFlags flagsWhenUpdated)
        {
            float newValue = Utils.ParseSFloat(toBeParsedString);
            // Exact float comparison: a value that parses to the same bits counts as unchanged,
            // NaN always counts as changed.
            if (cfgVar != newValue)
            {
                cfgVar = newValue;
                return flagsWhenUpdated;
            }
            return CfgUpdateFlags.Nothing;
        }
        /// <summary>
        /// Compares string values (parsed as doubles) and accordingly updates configuration variable.
        /// Returns CfgUpdateFlags.Nothing when nothing is changed.
        /// Otherwise variable is updated and flagsWhenUpdated is returned.
        /// </summary>
        /// <param name="flagsWhenUpdated">Flags User should send when configuration value is changed (Nothing otherwise)</param>
        protected CfgUpdateFlags UpdateDifferent(ref double cfgVar, string toBeParsedString, CfgUpdateFlags flagsWhenUpdated)
        {
            double newValue = Utils.ParseSDouble(toBeParsedString);
            if (cfgVar != newValue)
            {
                cfgVar = newValue;
                return flagsWhenUpdated;
            }
            return CfgUpdateFlags.Nothing;
        }
        /// <summary>
        /// Compares two bool parameters and accordingly updates configuration variable.
        /// Returns CfgUpdateFlags.Nothing when nothing is changed.
        /// Otherwise variable is updated and flagsWhenUpdated is returned.
        /// </summary>
        /// <param name="flagsWhenUpdated">Flags User should send when configuration value is changed (Nothing otherwise)</param>
        protected CfgUpdateFlags UpdateDifferent(ref bool cfgVar, bool boolVal, CfgUpdateFlags flagsWhenUpdated)
        {
            if (cfgVar != boolVal)
            {
                cfgVar = boolVal;
                return flagsWhenUpdated;
            }
            return CfgUpdateFlags.Nothing;
        }
        /// <summary>
        /// Compares two string parameters and accordingly updates configuration variable.
        /// Returns CfgUpdateFlags.Nothing when nothing is changed.
        /// Otherwise variable is updated and flagsWhenUpdated is returned.
        /// </summary>
        /// <param name="flagsWhenUpdated">Flags User should send when configuration value is changed (Nothing otherwise)</param>
        protected CfgUpdateFlags UpdateDifferent(ref string cfgVar, string stringVal, CfgUpdateFlags flagsWhenUpdated)
        {
            // String comparison is ordinal and case-sensitive; null and empty are different
            // values.
            if (cfgVar != stringVal)
            {
                cfgVar = stringVal;
                return flagsWhenUpdated;
            }
            return CfgUpdateFlags.Nothing;
        }
        /// <summary>
        /// Compares two string arrays and accordingly updates configuration variable.
        /// Returns CfgUpdateFlags.Nothing when nothing is changed.
        /// Otherwise variable is updated and flagsWhenUpdated is returned.
        /// </summary>
        /// <param name="flagsWhenUpdated">Flags User should send when configuration value is changed (Nothing otherwise)</param>
        protected CfgUpdateFlags UpdateDifferent(ref string[] cfgVar, string[] stringArrVal, CfgUpdateFlags flagsWhenUpdated)
        {
            // Two nulls count as equal; null against any array, including an empty one, counts as
            // a change. The array reference itself is stored, not a copy.
            if (cfgVar == null && stringArrVal == null)
                return CfgUpdateFlags.Nothing;
            if (cfgVar == null || stringArrVal == null || !cfgVar.SequenceEqual(stringArrVal))
            {
                cfgVar = stringArrVal;
                return flagsWhenUpdated;
            }
            return CfgUpdateFlags.Nothing;
        }
    }
}
