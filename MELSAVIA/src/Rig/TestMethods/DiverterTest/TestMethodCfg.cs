/*
 * Configuration of the DiverterTest method. It holds a name, an empty parent name and the factory,
 * keeps a TestParams instance for runtime parameters, and supplies the editing control and XML
 * serializer the framework asks for.
 */
using System;
using System.Collections.Generic;
using System.Xml.Serialization;
using Common;
using MELSAVIA.Rig.Generic;
using Config.Entities;
using MELSAVIA.Resources;

namespace MELSAVIA.Rig.TestMethods.DiverterTest
{
    public class TestMethodCfg : ComponentCfgBase, IComponentCfg
    {
        /// <summary>
        /// Left out of the config's XML. The constructor fills it with default values.
        /// </summary>
        [XmlIgnore]
        public TestParams TestParams;

        public override XmlSerializer GetSerializer()
        {
            return TestMethodCfg.Serializer;
        }

        public IComponentCfgCtrl GetControl(IList<Config.Entities.Component> cmpntEntities)
        {
            return new TestMethodCfgCtrl();
        }

        public override IParamsProvider GetRuntimeTestParamsProvider()
        {
            return TestParams;
        }

        public override IParamsProvider CreateTestParamsProvider()
        {
            // Each call gives a new provider holding the defaults, with DivRepetitions set to 10.
            return new TestParams(true);
        }

        public override IParamsProvider GetUITestParamsProvider(Test test)
        {
            // Returns no UI parameters for a test whose Method differs from this config's Name.
            if (test.Method != this.Name) return null;
            return base.GetUITestParamsProvider(test);
        }
        private TestMethodCfg()
        {
            TestParams = new TestParams(true);
        }

        public TestMethodCfg(string name, IComponentFactory factory)
            : this()
        {
            this.Name = name;
            this.ParentName = string.Empty;
            this.Factory = factory;
        }
        public string ToString(int i)
        {
            // The argument is ignored, and only the name is shown.
            return string.Format("Name={0}", Name);
        }
        // Serializer
        public static XmlSerializer Serializer = XmlSerializer.FromTypes(new Type[] { typeof(TestMethodCfg) })[0];
    }
}
