/*
 * Holds the compound method's two yes/no options, manual level measurement and trill suppression,
 * and converts them by index to and from the localized yes/no strings. Index 0 is
 * ManualLevelMsrmnt and index 1 is SupressTrills in paramNames, ToString, UpdateParam and
 * ValidateParam alike. Values are loaded from a database entity's XML through the shared
 * serializer, and Clone copies only the two flags.
 */
using System;
using Config.Entities;
using Common;
using System.Xml.Serialization;
using System.IO;
using MELSAVIA.Rig.GenericDevices;
namespace MELSAVIA.Rig.TestMethods.FlyingStartTankCollection.Compound {
    public class TestParams: TestParamsBase, IParamsProvider {
        public static XmlSerializer Serializer=XmlSerializer.FromTypes(new Type[] { typeof(TestParams) })[0];
        /// <summary>
        /// This order fixes the index that every other method uses. A new parameter needs matching
        /// cases in ToString, UpdateParam, ValidateParam and CopyContentTo.
        /// </summary>
        private string[] paramNames = new string[] { MELSAVIA.Resources.Strings.Manual_level_measurement 
                                                   , MELSAVIA.Resources.Strings.SupressWMTrills
                                                   };
        public bool ManualLevelMsrmnt;
        public bool SupressTrills;

        #region overrides
        public override XmlSerializer GetSerializer() { return Serializer; }
        public override void InitializeAll()
        { 
            ManualLevelMsrmnt=false;
            SupressTrills=false;
        }

        public override string ParamName(int i)
        {
            // There is no range check, so any index outside 0..1 throws from the array access.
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
                case 0:
                    // Gives the localized yes or no, and ValidateParam and UpdateParam accept
                    // exactly those strings back.
                    return ManualLevelMsrmnt? Resources.Strings.yes : Resources.Strings.no;
                case 1:
                    return SupressTrills ? Resources.Strings.yes : Resources.Strings.no;
                default:
                    return string.Empty;
            }
        }
        public CfgUpdateFlags UpdateParam(int i, string strValue)
        {
            // Only the exact localized yes string sets true, and no or any other text gives false.
            // An unknown index changes nothing and still returns Ok.
            switch (i) {
                case 0:
                    ManualLevelMsrmnt = strValue.Equals(Resources.Strings.yes);
                    return CfgUpdateFlags.Ok;
                case 1:
                    SupressTrills = strValue.Equals(Resources.Strings.yes);
                    return CfgUpdateFlags.Ok;
                default:
                    return CfgUpdateFlags.Ok;
            }
        }
        public bool ValidateParam(int i, string strValue, out string message)
        {
            message=string.Empty;
            // Accepts only indices 0 and 1 with the exact yes or no text. For example, index 2
            // gives Invalid index, and index 0 with other text gives the parameter name followed
            // by is invalid.
            if (i >= 0 && i <= 1)
            {
                if (strValue.Equals(Resources.Strings.yes) || strValue.Equals(Resources.Strings.no))
                {
                    return true;
                }
                else
                {
                    message = ParamName(i) + " is invalid";
                    return false;
                }
            }
            else
            {
                message = "Invalid index";
                return false;
            }
        }

        #endregion overrides

        #region Utility methods
        private void CopyContentTo(TestParams prms)
        {
            prms.ManualLevelMsrmnt = ManualLevelMsrmnt;
            prms.SupressTrills = SupressTrills;
        }
        #endregion Utility Methods

        #region IParamsProvider Members

        public IParamsProvider Clone()
        {
            // The copy gets both flags but not the entity, component name or test that this object
            // holds.
            TestParams result = new TestParams();
            CopyContentTo(result);
            return result;
        }

        public override void UpdateFromDbEntity(ComponentTest dbEntity)
        {
            if (dbEntity == null)
            {
                return;
            }

            try
            {
                // Parses Parameters as XML of this type. If parsing throws, control goes to the
                // empty catch before any field is set, and this object stays unchanged.
                TestParams testParams = Serializer.Deserialize(
                    new StringReader(dbEntity.Parameters)) as TestParams;

                this.testParamsEntity = dbEntity;
                this.componentName = dbEntity.CmpntName;
                this.test = dbEntity.Test;

                // A null result from the as cast keeps the current flags, even though the entity,
                // name and test above are already replaced.
                if (testParams != null)
                {
                    testParams.CopyContentTo(this);
                }
            }
            catch { }
        }
        #endregion IParamsProvider Members

        #region  Constructors

        /// <summary>
        /// Leaves both flags at their default false. Clone and the XML serializer start from this
        /// constructor.
        /// </summary>
        public TestParams() { }

        public TestParams(bool initialize)
        {
            if (initialize)
            {
                this.InitializeAll();
            }
        }

        /// <summary>
        /// Records the entity, component name and test but does not read the entity's stored
        /// parameters; UpdateFromDbEntity does that.
        /// </summary>
        public TestParams(ComponentTest testParamsEntity,
               string componentName, Test test)
            : this()
        {
            this.testParamsEntity = testParamsEntity;
            this.componentName = componentName;
            this.test = test;
        }

        #endregion Constructors
    }
}
