/*
 * Parameters of an endurance test with one yes/no setting, BooleanParam, listed under the
 * SupressWMTrills name. Callers read it through ParamName, ToString and ValidateParam and write it
 * through UpdateParam, always as the localized yes or no strings. The value is stored as XML by
 * the shared serializer, and UpdateFromDbEntity reads it back.
 */
using Common;
using System.IO;
using System.Xml.Serialization;
using Res = MELSAVIA.Resources;
using Entities = Config.Entities;
using MELSAVIA.Rig.Generic;

namespace MELSAVIA.Rig.TestMethods.Endurance {
    public class TestParams : TestParamsBase, IParamsProvider, ITestParams {        
        public static XmlSerializer Serializer = XmlSerializer.FromTypes(new[] { typeof(TestParams) })[0];

        public bool BooleanParam;
        private string[] paramNames = new string[1] {                                                           
            Res.Strings.SupressWMTrills,            
        };

        public TestParams() { }

        /// <summary>
        /// With initialize true, InitializeAll sets the flag to false.
        /// </summary>
        public TestParams(bool initialize) {
            if (initialize) InitializeAll();
        }

        /// <summary>
        /// Only links the object to its database row, component and test. The flag stays false
        /// until UpdateFromDbEntity or UpdateParam sets it.
        /// </summary>
        public TestParams(Entities.ComponentTest testParamsEntity, string componentName, Entities.Test test) {
            this.testParamsEntity = testParamsEntity;
            this.componentName = componentName;
            this.test = test;
        }

        #region TestParamsBase members

        public override XmlSerializer GetSerializer() { return Serializer; }

        public override void InitializeAll() {
            BooleanParam = false;
        }

        public override string ParamName(int i) {
            return paramNames[i];
        }

        public override int ParamsCount() {
            return paramNames.Length;
        }

        public override string ToString(int i) {
            if (i == 0)             
                return (!BooleanParam) ? Res.Strings.no : Res.Strings.yes;            
            return string.Empty;
        }

        /// <summary>
        /// Any text other than the yes string sets the flag to false, and no change flag is ever
        /// reported.
        /// </summary>
        public CfgUpdateFlags UpdateParam(int i, string strValue) {
            if (i == 0) {
                BooleanParam = strValue.Equals(Res.Strings.yes);
                return CfgUpdateFlags.None;
            }
            return CfgUpdateFlags.None;
        }

        /// <summary>
        /// Index 0 accepts only the yes or no strings, and any other text there gives "&lt;name&gt;
        /// is invalid". Any other index gives "Invalid index".
        /// </summary>
        public bool ValidateParam(int i, string strValue, out string message) {
            message = string.Empty;
            if (i == 0) {
                if (strValue.Equals(Res.Strings.yes) || strValue.Equals(Res.Strings.no))
                    return true;
            } else {
                message = "Invalid index";
                return false;
            }
            message = ParamName(i) + " is invalid";
            return false;
        }

        void CopyContentTo(TestParams prms) {
            prms.BooleanParam = BooleanParam;
        }

        /// <summary>
        /// The clone copies only the flag, not the database references.
        /// </summary>
        public IParamsProvider Clone() {
            TestParams params1 = new TestParams();
            CopyContentTo(params1);
            return params1;
        }

        /// <summary>
        /// Deserializes the row's Parameters XML and copies its flag into this object. The
        /// references are taken only once deserialization succeeds, and any exception is swallowed,
        /// leaving the object as it was.
        /// </summary>
        public override void UpdateFromDbEntity(Entities.ComponentTest dbEntity) {
            if (dbEntity == null) return;
            try {
                TestParams prms = Serializer.Deserialize(new StringReader(dbEntity.Parameters)) as TestParams;
                testParamsEntity = dbEntity;
                componentName = dbEntity.CmpntName;
                test = dbEntity.Test;
                if (prms != null) {
                    prms.CopyContentTo(this);
                }
            }
            catch {
            }
        }
        #endregion ITestParams members
    } // end class
} // end namespace
