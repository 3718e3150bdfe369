/*
 * Configuration of the PMax test method. It has no editable parameters of its own, so its
 * IParamsProvider members report zero parameters and reject every update. It carries a
 * PMaxTestParams instance that GetRuntimeTestParamsProvider hands out as the runtime test
 * parameters. TestParams is marked XmlIgnore, so it is not part of this cfg's XML, and every
 * construction starts it from the defaults.
 */
using System;
using System.Collections.Generic;
using System.Xml.Serialization;
using Common;
using Config.Entities;
using MELSAVIA.Rig.Configs.ParamsProvider;
using MELSAVIA.Rig.Generic;

namespace MELSAVIA.Rig.TestMethods.PMaxTest
{
    public class TestMethodCfg : ComponentCfgBase, IParamsProvider, Generic.IComponentCfg
    {
        /// <summary>
        /// With an empty array, ParamsCount is 0 and ParamName throws for any index.
        /// </summary>
        readonly string[] paramNames = new string[0];
        public static readonly XmlSerializer Serializer = XmlSerializer.FromTypes(new Type[] { typeof(TestMethodCfg) })[0];
        [XmlIgnore]
        public PMaxTestParams TestParams;

        public override XmlSerializer GetSerializer()
        {
            return Serializer;
        }

        public IComponentCfgCtrl GetControl(IList<Component> cmpntEntities)
        {
            return new ComponentCfgCtrl(this, null);
        }

        /// <summary>
        /// The public constructor chains here, so TestParams is never null after construction.
        /// </summary>
        private TestMethodCfg()
        {
            TestParams = new PMaxTestParams(true);
        }

        public TestMethodCfg(string name, IComponentFactory factory) : this()
        {
            Name = name;
            ParentName = string.Empty;
            Factory = factory;
            InitializeAll();
        }

        public string ComponentName
        {
            get { return Name; }
        }

        public void InitializeAll()
        {
        }

        public string ParamName(int i)
        {
            return paramNames[i];
        }

        public int ParamsCount()
        {
            return paramNames.Length;
        }

        public ICollection<string> ParamValues(int i)
        {
            return null;
        }

        public string ToString(int i)
        {
            return string.Format("Name={0}", Name);
        }

        public CfgUpdateFlags UpdateParam(int i, string str)
        {
            return CfgUpdateFlags.None;
        }

        public bool ValidateParam(int i, string strValue, out string message)
        {
            message = "Invalid index";
            return false;
        }

        private void CopyContentTo(TestMethodCfg prms)
        {
        }

        /// <summary>
        /// The clone gets fresh default TestParams, and its Name is not copied because
        /// CopyContentTo copies nothing.
        /// </summary>
        public IParamsProvider Clone()
        {
            var testMethod = new TestMethodCfg();
            CopyContentTo(testMethod);
            return testMethod;
        }

        public override IParamsProvider GetRuntimeTestParamsProvider()
        {
            return TestParams;
        }

        /// <summary>
        /// Returns new defaults on each call, separate from the runtime TestParams instance.
        /// </summary>
        public override IParamsProvider CreateTestParamsProvider()
        {
            return new PMaxTestParams(true);
        }

        public override IParamsProvider GetUITestParamsProvider(Test test)
        {
            // Tests of other methods get null; parameters are offered only when test.Method equals
            // this cfg's Name.
            if (test.Method != Name) return null;
            return base.GetUITestParamsProvider(test);
        }

        public bool UpdateEmbeddedDbEntity()
        {
            return true; //cfg is related to one method type only, no need to update
        }
    }
}
