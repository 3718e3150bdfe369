/*
 * Holds the pulses test's one setting, a minimum pulse count, and exposes it to a generic
 * parameter editor by index, with XML round-tripping for storage. An editor reads names and values
 * through ParamName, ParamsCount and ToString, checks text with ValidateParam and then writes it
 * with UpdateParam. UpdateFromDbEntity restores the value from a stored entity's XML.
 */
using System.IO;
using System.Xml.Serialization;
using Common;
using Config.Entities;
using MELSAVIA.Rig.Generic;
using SharedDatabase;

namespace MELSAVIA.Rig.TestMethods.PulsesTest
{
    public class TestParams : TestParamsBase, IParamsProvider, ITestParams
    {
        public int MinPulsesCount;

        /// <summary>
        /// Built once and shared by every instance; GetSerializer and UpdateFromDbEntity both use
        /// it.
        /// </summary>
        public static XmlSerializer Serializer = XmlSerializer.FromTypes(new[] { typeof(TestParams) })[0];
        
        /// <summary>
        /// Index 0 here lines up with case 0 in ToString, UpdateParam and ValidateParam, so adding
        /// a parameter means extending all four together.
        /// </summary>
        private string[] paramNames = new[] {"Min. pulses count"};

        /// <summary>
        /// Leaves MinPulsesCount at 0; XmlSerializer needs a parameterless constructor to create
        /// instances while deserializing.
        /// </summary>
        public TestParams() { }

        public TestParams(bool initialize)
        {
            if (initialize)
                InitializeAll();            
        }

        public TestParams(ComponentTest testParamsEntity, string componentName, Test test)
        {
            this.testParamsEntity = testParamsEntity;
            this.componentName = componentName;
            this.test = test;
        }

        public override XmlSerializer GetSerializer()
        {            
            return Serializer;
        }

        public override void InitializeAll()
        {
            MinPulsesCount = 3;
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
                case 0:
                    return this.MinPulsesCount.ToString();
                default:
                    return string.Empty;
            }
        }

        public CfgUpdateFlags UpdateParam(int i, string strValue)
        {
            switch (i)
            {
                case 0:
                    // int.Parse throws on non-numeric text, so callers are expected to pass the
                    // string through ValidateParam first.
                    this.MinPulsesCount = int.Parse(strValue);
                    return CfgUpdateFlags.none;
            }

            return CfgUpdateFlags.none;
        }

        public bool ValidateParam(int i, string strValue, out string message)
        {
            message = string.Empty;
            switch (i)
            {
                case 0:
                    int TESTING_WP_TS_REJECTED_STEP_METERS_COUNT_val;
                    // Accepts only positive integers: "3" passes, while "0", "-2" or "abc" break
                    // out and get the "<name> is invalid" message.
                    if (int.TryParse(strValue, out TESTING_WP_TS_REJECTED_STEP_METERS_COUNT_val) &&
                        TESTING_WP_TS_REJECTED_STEP_METERS_COUNT_val > 0)
                        return true;
                    break;
                default:
                    message = "Invalid index";
                    return false;
            }
            message = ParamName(i) + " is invalid";
            return false;
        }

        private void CopyContentTo(TestParams prms)
        {
            prms.MinPulsesCount = this.MinPulsesCount;
        }

        public IParamsProvider Clone()
        {
            // Only the parameter value is copied; the clone's entity, component name and test
            // references stay unset.
            var retVal = new TestParams();
            CopyContentTo(retVal);

            return retVal;
        }

        public override void UpdateFromDbEntity(ComponentTest dbEntity)
        {
            if (dbEntity == null) return;

            try
            {
                // If the XML in Parameters fails to parse, the exception is swallowed before any
                // field is assigned, so this object keeps its previous state. If it parses to
                // something other than TestParams, the entity references are updated but
                // MinPulsesCount is kept.
                var dbValues = Serializer.Deserialize(new StringReader(dbEntity.Parameters)) as TestParams;
                testParamsEntity = dbEntity;
                componentName = dbEntity.CmpntName;
                test = dbEntity.Test;
                if (dbValues != null)
                    dbValues.CopyContentTo(this);
            }
            catch { }
        }
    }
}
