/*
 * Holds the backup and security settings for minimum password length and password expiration
 * period in days. The settings are exposed through an indexed parameter interface and serialized
 * to XML through one shared serializer. Index 0 is the length and index 1 is the period, and the
 * name, text, update and validation methods all use the same indices. ValidateParam rejects text
 * that UpdateParam would fail to parse, as well as negative values. Clone gives a separate copy of
 * the two settings.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Xml.Serialization;
using MELSAVIA.Rig.Configs.ParamsProvider;
using MELSAVIA.Rig.Generic;
using Common;
using Config.Entities;

namespace MELSAVIA.Rig.DataContainer.BackupAndSecurityOptions
{
    public class ComponentCfg : ComponentCfgBase, IComponentCfg, IParamsProvider
    {
        public int MinPasswdLength;
        public int PasswdExpirationPeriodDays;

        public override XmlSerializer GetSerializer() { return Serializer; }

        #region IComponentCfg Members

        /// <summary>
        /// The entity list is ignored, and the control is built for this configuration alone.
        /// </summary>
        public IComponentCfgCtrl GetControl(IList<Config.Entities.Component> cmpntEntities)
        {
            return new ComponentCfgCtrl(this, null);
        }
        #endregion /* IComponentCfg Members */

        /// <summary>
        /// The order of these names fixes the parameter indices used throughout the class.
        /// </summary>
        private string[] paramNames = new string[]{"Minimum password length (characters)",
                                                   "Password expiration period (days)",
                                                  };

        /// <summary>
        /// FromTypes returns one serializer per type passed, so element 0 is the one for
        /// ComponentCfg.
        /// </summary>
        public static XmlSerializer Serializer =
            XmlSerializer.FromTypes(new Type[] { typeof(ComponentCfg) })[0];

        private ComponentCfg() { }

        public ComponentCfg(string name, IComponentFactory factory)
            : this()
        {
            Factory = factory;
            Name = name;
            ParentName = string.Empty;
            // Sets the defaults: a minimum length of 6 and an expiration period of 0 days.
            InitializeAll();
        }

        #region IParamsProvider Members

        public string ComponentName { get { return Name; } }

        public void InitializeAll()
        {
            MinPasswdLength = 6;
            PasswdExpirationPeriodDays = 0;
        }

        /// <summary>
        /// An index outside 0..1 throws IndexOutOfRangeException.
        /// </summary>
        public string ParamName(Int32 i) { return paramNames[i]; }

        public Int32 ParamsCount() { return paramNames.Length; }

        /// <summary>
        /// Returns null for every index, so no list of allowed values is offered.
        /// </summary>
        public System.Collections.Generic.ICollection<string> ParamValues(Int32 i) { return null; }

        public string ToString(Int32 i)
        {
            // Index -1 gives a summary such as "Name: Min. password length = 6 characters,
            // Password expiration period = 0 days".
            if (i == -1)
                return string.Format("{0}: Min. password length = {1} characters, Password expiration period = {2} days", Name, MinPasswdLength, PasswdExpirationPeriodDays);

            switch (i)
            {
                case 0: return MinPasswdLength.ToString();
                case 1: return PasswdExpirationPeriodDays.ToString();
                default: return string.Empty;
            }
        }

        public CfgUpdateFlags UpdateParam(Int32 i, string strValue)
        {
            switch (i)
            {
                case 0:
                    // Int32.Parse throws on non-numeric or out-of-range text. It does not reject
                    // negatives, which only ValidateParam checks.
                    MinPasswdLength = Int32.Parse(strValue);
                    return CfgUpdateFlags.DBase;
                case 1:
                    PasswdExpirationPeriodDays = Int32.Parse(strValue);
                    return CfgUpdateFlags.DBase;
                default:
                    return CfgUpdateFlags.NoChange;
            }
        }

        public bool ValidateParam(Int32 i, string strValue, out string message)
        {
            message = string.Empty;
            switch (i)
            {
                case 0:
                case 1:
                    Int32 value;
                    // Zero and positive integers pass. For example, "8" is accepted, while "-3" or
                    // "abc" fall through to the message below.
                    if (Int32.TryParse(strValue, out value) && value >= 0)
                        return true;
                    break;
                default:
                    message = "Invalid index";
                    return false;
            }
            // Example: index 1 with "-5" gives "Password expiration period (days) is invalid".
            message = ParamName(i) + " is invalid";
            return false;
        }
        #endregion

        #region ICloneable Members

        private void CopyContentTo(ComponentCfg prms)
        {
            prms.MinPasswdLength = MinPasswdLength;
            prms.PasswdExpirationPeriodDays = PasswdExpirationPeriodDays;
        }

        public IParamsProvider Clone()
        {
            // Only the two settings are copied. Name, Factory and ParentName are not set on the
            // clone here.
            ComponentCfg clone = new ComponentCfg();
            CopyContentTo(clone);
            return clone;
        }
        #endregion

        public bool UpdateEmbeddedDbEntity() { return true; }
    }
}
