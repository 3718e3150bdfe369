/*
 * Carries the single compound flying-start parameter, whether trills are suppressed, and exposes
 * it to the generic parameter grid at index 0 as a localized yes/no text. Validation, parsing and
 * formatting all compare against the same Resources.Strings yes and no texts. Copies are made
 * field by field. Values are reloaded from a database ComponentTest whose Parameters hold this
 * type's XML.
 */
using Common;
using System;
using System.IO;
using System.Xml.Serialization;

namespace MELSAVIA.Rig.TestMethods.FlyingStart.Compound
{
    public class TestParams : TestParamsBase, IParamsProvider
    {
        #region Xml members
        public bool SupressTrills;
        #endregion

        #region IParamsProvider methods

        public override XmlSerializer GetSerializer() { return Serializer; }

        public override void InitializeAll()
        {
            // Sets false, the same value a new object already has.
            SupressTrills = false;
        }

        public override string ParamName(int i)
        {
            // paramNames has one entry, so any index other than 0 throws from the array access.
            return paramNames[i];
        }

        private string[] paramNames =
        { Resources.Strings.SupressWMTrills};

        public override int ParamsCount()
        {
            return paramNames.Length;
        }

        public override string ToString(int i)
        {
            if (i == 0)
            { 
                // Index 0 formats as the localized yes or no; every other index yields an empty
                // string.
                return (SupressTrills) ? Resources.Strings.yes : Resources.Strings.no;
            }
            
            return string.Empty;
        }

        public CfgUpdateFlags UpdateParam(int i, string strValue)
        {
            if (i == 0)
            {
                // Only an exact match with Resources.Strings.yes sets true; any other text,
                // including the no text, sets false.
                SupressTrills = strValue.Equals(Resources.Strings.yes);
                return CfgUpdateFlags.none;
            }
            // Every index returns CfgUpdateFlags.none, and indexes other than 0 change nothing.
            return CfgUpdateFlags.none;
        }

        public bool ValidateParam(int i, string strValue, out string message)
        {
            message = string.Empty;
      
            // Index 0 passes only for the exact yes or no text. Anything else falls through to a
            // message built from the parameter name. Other indexes get Invalid index and never
            // reach ParamName, which would throw for them.
            if (i == 0)
            {
                if (strValue.Equals(Resources.Strings.yes) ||
                    strValue.Equals(Resources.Strings.no))
                    return true;                
            }
            else
            {
                message = "Invalid index";
                return false;
            }

            message = ParamName(i) + " is invalid";
            return false;
        }

        private void CopyContentTo(TestParams prms)
        {
            prms.SupressTrills = SupressTrills; 
        }

        public IParamsProvider Clone()
        {
            // The parameterless constructor skips InitializeAll, but CopyContentTo overwrites the
            // value at once. The clone's database entity, component name and test stay unset.
            TestParams prms = new TestParams();
            CopyContentTo(prms);
            return prms;
        }

        /// <summary>
        /// Update object from ComponentTest object from database.
        /// </summary>
        public override void UpdateFromDbEntity(Config.Entities.ComponentTest dbEntity)
        {
            if (dbEntity == null)
                return;   // test parameters are not in datebase.
            // Any exception from deserializing or reading the entity is swallowed, leaving the
            // object unchanged. The entity, component name and test are stored only after
            // Deserialize returns. The value is copied in only when the result is a TestParams.
            try
            {
                // actualize parameters:
                TestParams prms = Serializer.Deserialize(new StringReader(dbEntity.Parameters)) as TestParams;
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
        #endregion

        #region Constructors

        public TestParams()
        {}

        public TestParams(bool initialize)
        {
            // With initialize false the value stays at its default of false.
            if (initialize)
                InitializeAll();
        }

        public TestParams(Config.Entities.ComponentTest testParamsEntity, string componentName, Config.Entities.Test test)
        {
            // Links the object to its database record without touching the parameter value, which
            // keeps its default until UpdateFromDbEntity copies one in.
            this.testParamsEntity = testParamsEntity;
            this.componentName = componentName;
            this.test = test;
        }

        #endregion
        
        /// <summary>
        /// The serializer will only be used on a single process!.
        /// </summary>
        public static XmlSerializer Serializer = XmlSerializer.FromTypes(new[] { typeof(TestParams) })[0];

    }
}
