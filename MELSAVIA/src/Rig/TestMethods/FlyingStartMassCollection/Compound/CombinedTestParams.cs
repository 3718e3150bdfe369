/*
 * Holds the two yes/no options of the combined flying-start method and exchanges them with the
 * parameter grid by index and with the database as XML. Index 0 is DelayedStart and index 1 is
 * SupressTrills in paramNames, ToString, UpdateParam and ValidateParam, so these four must stay in
 * step. Values leave as the localized yes/no strings and come back by exact comparison with the
 * yes string. UpdateFromDbEntity deserializes a stored instance with the shared serializer and
 * copies its flags into this one.
 */
using System.IO;
using System.Xml.Serialization;
using Common;
using Config.Entities;
using MELSAVIA.Rig.Generic;
using Utils = Common.Utils;

namespace MELSAVIA.Rig.TestMethods.FlyingStartMassCollection.Compound
{
    public class CombinedTestParams : TestParamsBase, IParamsProvider, ITestParams
    {
        #region Members
        public bool DelayedStart;
        public bool SupressTrills;
        /// <summary>
        /// FromTypes returns one serializer per type passed; element 0 is the one for this class,
        /// shared by every instance and returned by GetSerializer.
        /// </summary>
        public static XmlSerializer Serializer = XmlSerializer.FromTypes(new[] { typeof(CombinedTestParams) })[0];

        /// <summary>
        /// The position of each name is the index the other methods switch on; ParamsCount returns
        /// this length, 2.
        /// </summary>
        private string[] paramNames =
        {
            "Delayed start",
            Resources.Strings.SupressWMTrills,
        };
        #endregion

        #region Constructors

        public CombinedTestParams()
        {
        }

        public CombinedTestParams(bool initialize)
        {
            if (initialize)
                InitializeAll();
        }

        public CombinedTestParams(ComponentTest testParamsEntity, string componentName, Test test)
        {
            this.testParamsEntity = testParamsEntity;
            this.componentName = componentName;
            this.test = test;
        }
        #endregion

        public override XmlSerializer GetSerializer()
        {
            return Serializer;
        }

        public override void InitializeAll()
        {
            DelayedStart = false;
            SupressTrills = false;
        }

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
            switch (i)
            {
                case 0: return DelayedStart ? Resources.Strings.yes : Resources.Strings.no;
                case 1: return SupressTrills ? Resources.Strings.yes : Resources.Strings.no;
                default: return string.Empty;
            }
        }

        public CfgUpdateFlags UpdateParam(int i, string str)
        {
            switch (i)
            {
                // Any text other than the exact yes string, including a misspelling, stores false;
                // only ValidateParam rejects bad text.
                case 0: DelayedStart = str.Equals(Resources.Strings.yes); break;
                case 1: SupressTrills = str.Equals(Resources.Strings.yes); break;
                default: break;
            }
            return CfgUpdateFlags.None;
        }

        public bool ValidateParam(int i, string str, out string message)
        {
            message = string.Empty;
            switch (i)
            {
                case 0:
                case 1:
                    // For index 0 or 1 only the exact yes or no strings pass; other text falls
                    // through to the message below, e.g. "Delayed start is invalid" for index 0.
                    if (str.Equals(Resources.Strings.yes) ||
                        str.Equals(Resources.Strings.no)) return true;
                    break;
                default:
                    message = "Invalid index";
                    return false;
            }
            message = ParamName(i) + " is invalid";
            return false;
        }

        private void CopyContentTo(CombinedTestParams prms)
        {
            prms.DelayedStart = DelayedStart;
            prms.SupressTrills = SupressTrills;
        }

        /// <summary>
        /// The copy carries the two flags only; its entity, component name and test references stay
        /// unset.
        /// </summary>
        public IParamsProvider Clone()
        {
            CombinedTestParams prms = new CombinedTestParams();
            CopyContentTo(prms);
            return prms;
        }

        public override void UpdateFromDbEntity(ComponentTest dbEntity)
        {
            if (dbEntity == null)
                return;
            try
            {
                // If deserializing throws, it does so before the three references below are
                // assigned, so the catch leaves this instance wholly unchanged. A result of
                // another type gives null, which updates the references but keeps the flags.
                CombinedTestParams prms = Serializer.Deserialize(new StringReader(dbEntity.Parameters)) as CombinedTestParams;
                testParamsEntity = dbEntity;
                componentName = dbEntity.CmpntName;
                test = dbEntity.Test;

                if (prms != null)
                {
                    prms.CopyContentTo(this);
                }
            }
            catch
            { }
        }
    }
}
