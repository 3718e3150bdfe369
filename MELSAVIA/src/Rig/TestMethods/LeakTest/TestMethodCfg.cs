/*
 * Holds the leak-test method configuration, serialized to XML and exposed as an IParamsProvider
 * with no editable parameters. Its LeakTestParams are kept out of the XML and created by the
 * private constructor, so every instance, cloned or built, starts with LeakTestParams(true). The
 * public constructor sets the name and factory, and the name decides which tests get UI
 * parameters.
 */
using System;
using System.Collections.Generic;
using MELSAVIA.Rig.Configs;
using MELSAVIA.Rig.Configs.ParamsProvider;
using MELSAVIA.Rig.Generic;
using Newtonsoft.Json.Linq;
using Config.Entities;
using Common;
using System.Xml.Serialization;

namespace MELSAVIA.Rig.TestMethods.LeakTest
{
    public class TestMethodCfg : ComponentCfgBase, IParamsProvider, Generic.IComponentCfg
    {
        [XmlIgnore] public LeakTestParams TestParams = null;

        /// <summary>
        /// Built once and returned by GetSerializer for every instance; FromTypes returns an array
        /// whose single entry is taken.
        /// </summary>
        public static XmlSerializer Serializer = XmlSerializer.FromTypes(new[] { typeof(TestMethodCfg) })[0];
        public override XmlSerializer GetSerializer()
        {
            return Serializer;
        }

        public IComponentCfgCtrl GetControl(IList<Component> cmpntEntities)
        {
            return new ComponentCfgCtrl(this, null);
        }

        public override IParamsProvider GetRuntimeTestParamsProvider()
        {
            return TestParams;
        }

        public override IParamsProvider CreateTestParamsProvider()
        {
            return new LeakTestParams(true);
        }

        public override IParamsProvider GetUITestParamsProvider(Test test)
        {
            // A test whose Method differs from this config's Name, for example anything but
            // "LeakTest" for the default config, gets no UI parameters.
            if (test.Method != Name)
                return null;
            return base.GetUITestParamsProvider(test);
        }

        /// <summary>
        /// Empty, so ParamsCount is 0 and ParamName throws IndexOutOfRangeException for any index.
        /// </summary>
        private String[] paramNames = new String[0];

        private TestMethodCfg()
        {
            TestParams = new LeakTestParams(true);
        }

        public TestMethodCfg(string name, IComponentFactory factory)
            : this()
        {
            Name = name;
            ParentName = String.Empty;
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
            // With no parameters every index is invalid.
            message = "Invalid index";
            return false;
        }

        private void CopyContentTo(TestMethodCfg prms)
        {
        }

        public IParamsProvider Clone()
        {
            // CopyContentTo copies nothing, so the clone keeps only what the private constructor
            // sets: a new LeakTestParams and no Name.
            var result = new TestMethodCfg();
            CopyContentTo(result);
            return result;
        }

        public Boolean UpdateEmbeddedDbEntity()
        {
            return true;
        }
    }
}
