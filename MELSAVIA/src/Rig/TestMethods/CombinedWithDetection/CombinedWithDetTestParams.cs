/*
 * Holds the nine editable parameters of the combined-with-detection test and exposes them to a
 * generic editor by index 0–8. The paramNames order, ToString, ValidateParam and UpdateParam all
 * use that same index scheme, so a caller validates a string, applies it with UpdateParam and
 * reads it back with ToString. The two rates are stored as fractions but shown and entered as
 * percents. Values are written as XML through the shared static serializer and restored from a
 * database entity by UpdateFromDbEntity.
 */
using System;
using System.IO;
using System.Xml.Serialization;

using MELSAVIA.Resources;


namespace MELSAVIA.Rig.TestMethods.CombinedWithDetection
{
    ///
    public class CombinedWithDetTestParams : TestParamsBase, Common.IParamsProvider, Generic.ITestParams
    {
        ///
        public static XmlSerializer Serializer = XmlSerializer.FromTypes(new[] { typeof(CombinedWithDetTestParams) })[0];
        ///
        private string[] paramNames = new string[]
        {
            string.Format(Strings.Initial_0, Strings.Q_from + " [m3/h]"),
            string.Format(Strings.Initial_0, Strings.Q_to + " [m3/h]"),
            string.Format(Strings.Target_0, "Q [m3/h]"),
            Strings.RateOfChangePct, Strings.DetectionThresholdPct, "Use A instead of B", "Detected flow shift [m3/h]", "Offset pulses freq.", Strings.SupressWMTrills
        };

        ///
        public double InitQfrom;
        ///
        public double InitQto;
        ///
        public double TargetQ;
        ///
        public float RateOfChange;
        ///
        public float DetectionThreshold;
        ///
        public bool UseAinsteadOfB;
        ///
        public double DetectedFlowShift;
        ///
        public float OffsetPulsesFreq;
        ///
        public bool SupressTrills;

        ///
        public override XmlSerializer GetSerializer()
        {
            // Returns the one static serializer that every instance shares; it is built when the
            // type is first initialized.
            return Serializer;
        }

        ///
        public override void InitializeAll()
        {
            // Defaults are a flow band of 1 to 1.1 m3/h and a target of 3 m3/h. The rate of change
            // is 5% and the detection threshold 25%, stored as the fractions 0.05 and 0.25. The
            // offset pulse frequency is 1, there is no flow shift, and both switches are off.
            InitQfrom = 1;
            InitQto = 1.1;
            TargetQ = 3;
            RateOfChange = 0.05F;
            DetectionThreshold = 0.25F;
            UseAinsteadOfB = false;
            DetectedFlowShift = 0;
            OffsetPulsesFreq = 1F;
            SupressTrills = false;
        }

        ///
        public override string ParamName(int i) { return paramNames[i]; }

        ///
        public override int ParamsCount() { return paramNames.Length; }

        ///
        public override string ToString(int i)
        {
            // Cases follow the paramNames order; any other index yields an empty string rather
            // than throwing.
            switch (i)
            {
                case 0: return InitQfrom.ToString();
                case 1: return InitQto.ToString();
                case 2: return TargetQ.ToString();
                // Fractions are scaled to percents for display, e.g. RateOfChange 0.05 gives "5";
                // UpdateParam divides by 100 to undo this.
                case 3: return (100 * RateOfChange).ToString();
                case 4: return (100 * DetectionThreshold).ToString();
                // Booleans are shown as the localized yes/no strings, which are also the only
                // forms ValidateParam accepts back.
                case 5: return UseAinsteadOfB ? Strings.yes : Strings.no;
                case 6: return DetectedFlowShift.ToString();
                case 7: return OffsetPulsesFreq.ToString();
                case 8: return SupressTrills ? Strings.yes : Strings.no;
                default: return string.Empty;
            }
        }

        ///
        public Common.CfgUpdateFlags UpdateParam(int i, string strValue)
        {
            // Expects a string that already passed ValidateParam for the same index; an index
            // outside 0–8 changes nothing.
            switch (i)
            {
                case 0:
                    InitQfrom = Utils.ParseUDouble(strValue);
                    break;
                case 1:
                    InitQto = Utils.ParseUDouble(strValue);
                    break;
                case 2:
                    TargetQ = Utils.ParseUDouble(strValue);
                    break;
                case 3:
                    // An entered percent becomes a fraction, e.g. "25" is stored as 0.25.
                    RateOfChange = Utils.ParseUFloat(strValue) / 100;
                    break;
                case 4:
                    DetectionThreshold = Utils.ParseUFloat(strValue) / 100;
                    break;
                case 5:
                    // This is an exact comparison with the localized yes string, so any other
                    // text, including a differently cased yes, sets false.
                    UseAinsteadOfB = strValue.Equals(Strings.yes);
                    break;
                case 6:
                    // Only the flow shift is parsed as signed, so it alone may be negative.
                    DetectedFlowShift = Utils.ParseSDouble(strValue);
                    break;
                case 7:
                    OffsetPulsesFreq = Utils.ParseUFloat(strValue);
                    break;
                case 8:
                    SupressTrills = strValue.Equals(Strings.yes);
                    break;
            }

            // Returns the zero flags value for every index, so this result does not tell the
            // caller what changed.
            return 0;
        }

        ///
        public bool ValidateParam(int i, string strValue, out string message)
        {
            // Checks only that the text parses with the same helper family UpdateParam uses for
            // that index. No range checks or cross-field checks are made, such as InitQfrom being
            // below InitQto.
            message = string.Empty;

            double dou;
            float f;

            switch (i)
            {
                case 0:
                case 1:
                case 2:
                    if (Utils.TryParseUDouble(strValue, out dou))
                        return true;
                    break;

                case 3:
                case 4:
                case 7:
                    if (Utils.TryParseUFloat(strValue, out f))
                        return true;
                    break;

                case 5:
                case 8:
                    if (strValue.Equals(Strings.yes) || strValue.Equals(Strings.no))
                        return true;
                    break;

                case 6:
                    if (Utils.TryParseSDouble(strValue, out dou))
                        return true;
                    break;

                // Unknown indexes return here, so ParamName below is only reached with 0–8 and
                // cannot index past paramNames.
                default:
                    message = "Invalid index";
                    return false;
            }
            message = ParamName(i) + " is invalid";
            return false;
        }

        ///
        private void CopyContentTo(CombinedWithDetTestParams prms)
        {
            // Copies all nine parameter fields but not the entity, component name or test
            // references.
            prms.InitQfrom = InitQfrom;
            prms.InitQto = InitQto;
            prms.TargetQ = TargetQ;
            prms.RateOfChange = RateOfChange;
            prms.DetectionThreshold = DetectionThreshold;
            prms.UseAinsteadOfB = UseAinsteadOfB;
            prms.DetectedFlowShift = DetectedFlowShift;
            prms.OffsetPulsesFreq = OffsetPulsesFreq;
            prms.SupressTrills = SupressTrills;
        }

        ///
        public Common.IParamsProvider Clone()
        {
            // The clone is built with the parameterless constructor, so it carries parameter
            // values only and no entity references.
            var clone = new CombinedWithDetTestParams();
            CopyContentTo(clone);
            return clone;
        }

        ///
        public override void UpdateFromDbEntity(Config.Entities.ComponentTest dbEntity)
        {
            // A null entity leaves this object unchanged.
            if (dbEntity == null) return;
            try
            {
                // Parameters holds the XML text of a serialized instance. If that text is null or
                // malformed, the exception is swallowed by the empty catch and neither the values
                // nor the entity references change.
                var exemplar = Serializer.Deserialize(new StringReader(dbEntity.Parameters)) as CombinedWithDetTestParams;
                testParamsEntity = dbEntity;
                componentName = dbEntity.CmpntName;
                test = dbEntity.Test;

                // When the XML deserializes to another type, the as cast gives null; the entity
                // references are still updated but the current values are kept.
                if (exemplar != null)
                    exemplar.CopyContentTo(this);
            }
            catch
            {
            }
        }

        /// XML serializer requirement
        public CombinedWithDetTestParams() { }

        ///
        public CombinedWithDetTestParams(bool initialize)
            : this()
        {
            // Without initialize, the fields keep their type defaults of zero and false.
            if (initialize) InitializeAll();
        }

        ///
        public CombinedWithDetTestParams(Config.Entities.ComponentTest testParamsEntity, string componentName,
                                            Config.Entities.Test test)
        {
            // Only binds the entity references; this constructor does not call InitializeAll.
            this.testParamsEntity = testParamsEntity;
            this.componentName = componentName;
            this.test = test;
        }
    }
}
