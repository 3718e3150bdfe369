/*
 * Holds the four editable parameters of the PMax test: the low and high ends of the pressure band,
 * the hold duration and the pressure-setting timeout. A generic parameter editor reaches them by
 * index, and the index means the same thing in ParamName, ToString(int), UpdateParam and
 * ValidateParam: 0 PressureLo, 1 PressureHi, 2 DurationPMax, 3 PressSetTimeout. The values are
 * stored as XML through the static Serializer. UpdateFromDbEntity reads a stored entity's
 * Parameters string back into this instance. UpdateParam applies no ranges; the ranges are checked
 * only in ValidateParam.
 */
using System;
using System.IO;
using System.Xml.Serialization;
using Common;
using Config.Entities;

namespace MELSAVIA.Rig.TestMethods.PMaxTest
{
    public class PMaxTestParams : TestParamsBase, IParamsProvider
    {
        /// <summary>
        /// The order of these names fixes the index used by every indexed method, and ParamsCount
        /// returns its length, 4.
        /// </summary>
        readonly string[] paramNames = new string[] {
			Resources.Strings.Pressure_lo_bar,
			Resources.Strings.Pressure_hi_bar,
			string.Format("PMaxTest {0}", Resources.Strings.Duration_s),
			"Pressure setting timeout, 0=off [s]"
        };
        /// <summary>
        /// Built once for the type; FromTypes returns an array and element 0 is the serializer for
        /// PMaxTestParams.
        /// </summary>
        public static readonly XmlSerializer Serializer = XmlSerializer.FromTypes(new Type[] { typeof(PMaxTestParams) })[0];
		public float PressureLo;
        public float PressureHi;
        public int DurationPMax;
        public int PressSetTimeout;

        public override XmlSerializer GetSerializer()
        {
            return Serializer;
        }

        public PMaxTestParams()
        {
        }

        public PMaxTestParams(bool initialize)
        {
            if (initialize)
                InitializeAll();
        }

        public PMaxTestParams(ComponentTest testParamsEntity, string componentName, Test test)
        {
            this.testParamsEntity = testParamsEntity;
            this.componentName = componentName;
            this.test = test;
        }

        /// <summary>
        /// Defaults are a 5 to 6 band in the unit named by paramNames, a 60 s hold and a 300 s
        /// timeout.
        /// </summary>
        public override void InitializeAll()
        {
            PressureLo = 5f;
            PressureHi = 6f;
            DurationPMax = 60;
            PressSetTimeout = 300;
        }

        /// <summary>
        /// An index outside 0..3 throws IndexOutOfRangeException from the array access.
        /// </summary>
        public override string ParamName(int i)
        {
            return paramNames[i];
        }

        public override int ParamsCount()
        {
            return paramNames.Length;
        }

        public override string ToString(int i)
        {
            switch (i) {
                case 0: return PressureLo.ToString();
                case 1: return PressureHi.ToString();
                case 2: return DurationPMax.ToString();
                case 3: return PressSetTimeout.ToString();
                // Unlike ParamName, an unknown index gives an empty string instead of throwing.
                default: return string.Empty;
            }
        }

        public CfgUpdateFlags UpdateParam(int i, string strValue)
        {
            switch (i) {
                case 0: PressureLo = Utils.ParseUFloat(strValue); break;
                case 1: PressureHi = Utils.ParseSFloat(strValue); break;
                case 2: DurationPMax = int.Parse(strValue); break;
                case 3: PressSetTimeout = int.Parse(strValue); break;
            }
            // An unknown index changes nothing, and the result is None in every case.
            return CfgUpdateFlags.None;
        }

        /// <summary>
        /// Indexes 0 and 1 accept anything TryParseUFloat accepts, index 2 accepts integers 1..300,
        /// and index 3 accepts integers 0..900. For example, "301" at index 2 fails and the message
        /// becomes "&lt;name&gt; is invalid".
        /// </summary>
        public bool ValidateParam(int i, string strValue, out string message)
        {
            message = string.Empty;
            float x; int n;
            switch (i) {
                case 0:
                case 1:
                    if (Utils.TryParseUFloat(strValue, out x))
                        return true;
                    break;
                case 2:
                    if (int.TryParse(strValue, out n) && n >= 1 && n <= 300)
                        return true;
                    break;
                case 3:
                    if (int.TryParse(strValue, out n) && n >= 0 && n <= 900)
                        return true;
                    break;
                default:
                    // Returns before reaching ParamName, which would throw for this index.
                    message = "Invalid index";
                    return false;
            }
            message = ParamName(i) + " is invalid";
            return false;
        }

        private void CopyContentTo(PMaxTestParams prms)
        {
            prms.PressureLo = PressureLo;
            prms.PressureHi = PressureHi;
            prms.DurationPMax = DurationPMax;
            prms.PressSetTimeout = PressSetTimeout;
        }

        /// <summary>
        /// Only the four values are copied; the entity, component name and test references stay
        /// unset in the copy.
        /// </summary>
        public IParamsProvider Clone()
        {
            var testParams = new PMaxTestParams();
            CopyContentTo(testParams);
            return testParams;
        }

        /// <summary>
        /// A null entity is ignored. Any exception, such as from malformed XML, is swallowed. If
        /// deserialization throws, neither the values nor the entity references change, because the
        /// assignments come after it.
        /// </summary>
        public override void UpdateFromDbEntity(ComponentTest dbEntity)
        {
            if (dbEntity == null) return;
            try {
                var testParams = Serializer.Deserialize(new StringReader(dbEntity.Parameters)) as PMaxTestParams;
                this.testParamsEntity = dbEntity;
                this.componentName = dbEntity.CmpntName;
                this.test = dbEntity.Test;
                if (testParams != null)
                    testParams.CopyContentTo(this);
            }
            catch { }
        }
    }
}
