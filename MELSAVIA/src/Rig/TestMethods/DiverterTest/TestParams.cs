/*
 * Parameter set of the DiverterTest method with a single integer, DivRepetitions, exposed to the
 * framework at index 0 under a localized name. Values are checked as positive integers, converted
 * to and from text, cloned, and read back from a stored ComponentTest entity whose Parameters
 * field holds this class as XML.
 */
using System;
using Common;
using System.Windows.Forms;
using System.IO;
using System.Xml.Serialization;
using Config.Entities;
using MELSAVIA.Rig.Generic;
using MELSAVIA.Resources;

namespace MELSAVIA.Rig.TestMethods.DiverterTest
{
    /// <summary>
    /// class to hold Repeats as parametrs of a Test
    /// </summary>
    public class TestParams : TestParamsBase, IParamsProvider, ITestParams
    {
        public int DivRepetitions;

        public override XmlSerializer GetSerializer()
        {
            return TestParams.Serializer;
        }

        public override void InitializeAll()
        {
            // The default applied by TestParams(true). The parameterless constructor leaves the
            // value at 0.
            DivRepetitions = 10;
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
                case 0: return DivRepetitions.ToString();
                // Indexes other than 0 yield an empty string.
                default: return string.Empty;
            }
        }

        public CfgUpdateFlags UpdateParam(int i, string strValue)
        {
            switch (i)
            {
                case 0:
                    // int.Parse throws on text that is not an integer and accepts 0 or negatives,
                    // so the value is expected to have passed ValidateParam first. Every index
                    // returns None.
                    DivRepetitions = int.Parse(strValue);
                    return CfgUpdateFlags.None;
                default:
                    return CfgUpdateFlags.None;
            }
        }

        public bool ValidateParam(int i, string strValue, out string message)
        {
            message = string.Empty;
            switch (i)
            {
                case 0:
                    int repeats;
                    // For example, "5" passes. "0" or "abc" breaks out and gets the parameter name
                    // plus " is invalid". An unknown index gets "Invalid index" instead.
                    if (int.TryParse(strValue, out repeats) && (repeats > 0))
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
            prms.DivRepetitions = DivRepetitions;
        }
        public IParamsProvider Clone()
        {
            // The copy starts without defaults and receives only DivRepetitions, not the entity,
            // component name or test held here.
            TestParams prms = new TestParams();
            CopyContentTo(prms);
            return prms;
        }

        public override void UpdateFromDbEntity(ComponentTest dbEntity)
        {
            if (dbEntity == null) return;
            try
            {
                // If deserialization throws, the catch leaves this object untouched. If it yields
                // no TestParams, the entity references are still updated but the value is kept.
                TestParams temp = TestParams.Serializer.Deserialize(new StringReader(dbEntity.Parameters)) as TestParams;
                testParamsEntity = dbEntity;
                componentName = dbEntity.CmpntName;
                test = dbEntity.Test;
                if (temp != null)
                    temp.CopyContentTo(this);
            }
            catch { }
        }

#region static

        private string[] paramNames = new string[] { Strings.Repeats_nr_chdr };
        public TestParams()
        {
        }
        public TestParams(bool initialize):this()
        {
            if (initialize) InitializeAll();
        }
        /// <summary>
        /// Does not call InitializeAll, so DivRepetitions stays 0 until it is updated.
        /// </summary>
        public TestParams(ComponentTest testParamsEntity, string componentName, Test test)
        {
            this.testParamsEntity = testParamsEntity;
            this.componentName = componentName;
            this.test = test;
        }

        /// <summary>
        /// Built once and shared by all instances, and returned by GetSerializer.
        /// </summary>
        public static XmlSerializer Serializer = XmlSerializer.FromTypes(new Type[] { typeof(TestParams) })[0];
#endregion
    }
}
