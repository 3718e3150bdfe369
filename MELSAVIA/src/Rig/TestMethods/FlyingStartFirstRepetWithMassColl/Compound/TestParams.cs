/*
 * Holds the single parameter of the Compound method, the next test volume in litres. A parameter
 * editor reaches it at index 0 through ParamName, ToString, UpdateParam and ValidateParam.
 * CopyContentTo moves the value between instances, both for Clone and when reloading from the XML
 * stored in a ComponentTest entity.
 */
using System;
using System.Windows.Forms;
using System.Xml.Serialization;
using Config.Entities;
using Common;
using MELSAVIA.Rig.GenericDevices;
using MELSAVIA.Rig.Generic;
using MELSAVIA.Resources;

namespace MELSAVIA.Rig.TestMethods.FlyingStartFirstRepetWithMassColl.Compound
{
    public class TestParams : TestParamsBase, IParamsProvider, ITestParams
    {
        public float NextTestVolume;
        /// <summary>
        /// The order of entries sets the parameter indices; a new parameter needs an entry here and
        /// matching cases in ToString, UpdateParam, ValidateParam and CopyContentTo.
        /// </summary>
        private readonly string[] paramNames = new string[]
        { 
            string.Format("{0} [l]", Strings.Next_test_volume),
        };
        public static XmlSerializer Serializer = XmlSerializer.FromTypes(new Type[] { typeof(TestParams) })[0];

        public TestParams()
        {
        }

        public TestParams(bool initialize)
        {
            if (initialize)
            {
                InitializeAll();
            }
        }

        /// <summary>
        /// Stores only the entity context; NextTestVolume stays 0 until InitializeAll or
        /// UpdateFromDbEntity sets it.
        /// </summary>
        public TestParams(ComponentTest testParamsEntity, string componentName, Test test)
        {
            this.testParamsEntity = testParamsEntity;
            this.componentName = componentName;
            this.test = test;
        }

        #region FactoryMethods

        public override XmlSerializer GetSerializer()
        {
            return Serializer;
        }

        public override void InitializeAll()
        {
            NextTestVolume = 10f;
        }

        public override string ParamName(int i)
        {
            // An index outside 0 to ParamsCount() - 1 throws IndexOutOfRangeException.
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
                case 0: return NextTestVolume.ToString();
                default: return string.Empty;
            }
        }

        public CfgUpdateFlags UpdateParam(int i, string strValue)
        {
            switch (i)
            {
                // The lower bound of 0.1 from ValidateParam is not applied here, so the parsed
                // value is stored as it comes.
                case 0: NextTestVolume = Utils.ParseUFloat(strValue); return CfgUpdateFlags.None;

                default: return CfgUpdateFlags.None;
            }
        }

        public bool ValidateParam(int i, string strValue, out string message)
        {
            message = string.Empty;
            switch (i)
            {
                case 0:
                    {
                        float f;
                        if (Utils.TryParseUFloat(strValue, out f))
                        {
                            // The literal is a double. 0.1f widens to about 0.1000000015 and
                            // passes, while 0.09 falls through to "<name> is invalid".
                            if (f >= 0.1)
                                return true;
                        }
                    }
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
            prms.NextTestVolume = NextTestVolume;
        }

        public IParamsProvider Clone()
        {
            // The parameterless constructor skips InitializeAll, and only the volume is copied;
            // entity, component name and test are not carried over.
            TestParams tp = new TestParams();
            CopyContentTo(tp);
            return tp;
        }

        #endregion

        #region DomainSpecific
        #endregion

        public override void UpdateFromDbEntity(Config.Entities.ComponentTest dbEntity)
        {
            if (dbEntity == null)
            {
                return;
            }
            try
            {
                // A null or unreadable Parameters string throws before any field changes, and the
                // empty catch swallows it. If the result is not a TestParams, the entity context
                // is still taken but the volume stays as it was.
                TestParams tp = Serializer.Deserialize(new System.IO.StringReader(dbEntity.Parameters)) as TestParams;
                testParamsEntity = dbEntity;
                componentName = dbEntity.CmpntName;
                test = dbEntity.Test;
                if (tp != null)
                {
                    tp.CopyContentTo(this);
                }
            }
            catch { }

        }
    }
}
