/*
 * Configuration of the combined-with-detection test method. Name, the base fields and IsRise go
 * through the XML serializer, while TestParams is a runtime-only set seeded with defaults on
 * construction. It gives the UI its edit control, supplies default parameter providers, and offers
 * UI parameters only for tests whose Method equals this config's Name.
 */
using System.Collections.Generic;
using System.Xml.Serialization;

using Config.Entities;

using MELSAVIA.Rig.Generic;

namespace MELSAVIA.Rig.TestMethods.CombinedWithDetection
{
    ///
    public class TestMethodCfg : ComponentCfgBase, IComponentCfg
    {
        ///
        public static XmlSerializer Serializer = XmlSerializer.FromTypes(new[] { typeof(TestMethodCfg) })[0];

        ///
        public bool IsRise;

        /// <summary>
        /// Excluded from XML, so saved configs do not carry these parameters; each new instance
        /// gets defaults from the private constructor.
        /// </summary>
        [XmlIgnore]
        /// 
        public CombinedWithDetTestParams TestParams;

        ///
        public override XmlSerializer GetSerializer()
        {
            return Serializer;
        }

        ///
        public IComponentCfgCtrl GetControl(IList<Component> cmpntEntities)
        {
            // The component entity list is not used; the control reads everything from the config
            // it is later given.
            return new TestMethodCfgCtrl();
        }

        ///
        public override Common.IParamsProvider GetRuntimeTestParamsProvider()
        {
            return TestParams;
        }

        ///
        public override Common.IParamsProvider CreateTestParamsProvider()
        {
            // Each call returns a fresh provider filled with defaults.
            return new CombinedWithDetTestParams(true);
        }

        ///
        public override Common.IParamsProvider GetUITestParamsProvider(Config.Entities.Test test)
        {
            // Returns null for tests that use another method, so parameters are only offered for
            // tests bound to this config's name.
            if (test.Method != Name) return null;
            return base.GetUITestParamsProvider(test);
        }

        /// XML serialization requirement
        private TestMethodCfg()
        {
            // Every construction path, including the public constructor, runs this and starts with
            // default parameters.
            TestParams = new CombinedWithDetTestParams(true);
        }

        ///
        public TestMethodCfg(string name, IComponentFactory factory) : this()
        {
            Name = name;
            ParentName = string.Empty;
            Factory = factory;
        }

        ///
        public string ToString(int i) { return $"Name={Name}"; }
    }
}
