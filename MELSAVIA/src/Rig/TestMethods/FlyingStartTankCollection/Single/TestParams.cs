/*
 * Holds the single-meter method's one yes/no option, manual level measurement, and converts it at
 * index 0 to and from the localized yes/no strings. ValidateParam accepts only that index with the
 * exact yes or no text, and UpdateParam maps yes to true and anything else to false. The value is
 * loaded from a database entity's XML through the shared serializer, and Clone copies only the
 * flag.
 */
using System;
using Config.Entities;
using Common;
using System.Xml.Serialization;
using System.IO;
namespace MELSAVIA.Rig.TestMethods.FlyingStartTankCollection.Single {
    public class TestParams: TestParamsBase, IParamsProvider {
        public static XmlSerializer Serializer=XmlSerializer.FromTypes(new Type[] { typeof(TestParams) })[0];
        /// <summary>
        /// Its single entry is index 0, the only index that ToString, UpdateParam and ValidateParam
        /// handle.
        /// </summary>
        private string[] paramNames = new string[] { MELSAVIA.Resources.Strings.Manual_level_measurement };
        public bool ManualLevelMsrmnt;
        #region overrides
        public override XmlSerializer GetSerializer() { return Serializer; }
        public override void InitializeAll()
        { 
            ManualLevelMsrmnt=false;
        }

        public override string ParamName(int i)
        {
            // There is no range check, so any index other than 0 throws from the array access.
            return paramNames[i];
        }

        public override int ParamsCount()
        {
            return paramNames.Length;
        }

        public override string ToString(int i)
        {
            // Gives the localized yes or no for index 0, and an empty string for every other
            // index.
            if (i == 0)
            {
                if (!ManualLevelMsrmnt)
                {
                    return Resources.Strings.no;
                }
                else
                {
                    return Resources.Strings.yes;
                }
            }
            else
            return string.Empty;
        }
        public CfgUpdateFlags UpdateParam(int i, string strValue)
        {
            if (i == 0)
            {
                // Only the exact localized yes string sets true, and no or any other text gives
                // false.
                if (strValue.Equals(Resources.Strings.yes))
                {
                    ManualLevelMsrmnt = true;
                }
                else
                {
                    ManualLevelMsrmnt = false;
                }
                return CfgUpdateFlags.Ok;
            }else
            return CfgUpdateFlags.Ok;
        }
        public bool ValidateParam(int i, string strValue, out string message)
        {
            message=string.Empty;
            // For example, index 1 gives Invalid index, and index 0 with text other than yes or no
            // gives the parameter name followed by is invalid.
            if (i == 0)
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
        }
        #endregion Utility Methods

        #region IParamsProvider Members

        public IParamsProvider Clone()
        {
            // The copy gets the flag but not the entity, component name or test that this object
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

                // A null result from the as cast keeps the current flag, even though the entity,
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
        /// Leaves the flag at its default false. Clone and the XML serializer start from this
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
