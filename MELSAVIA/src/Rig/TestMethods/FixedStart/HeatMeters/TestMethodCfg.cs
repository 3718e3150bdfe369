/*
 * Holds the heat-meter method's config: a name, its factory, and a TestParams set that is kept out
 * of the XML. GetSerializer and the factory's entity loading both use the one static serializer.
 * GetControl supplies the edit control. The params-provider overrides return either the live
 * TestParams or a new initialized set.
 */
using System.Xml.Serialization;
using System.Windows.Forms;
using System.Collections.Generic;
using Common;
using Config;
using Config.Entities;
using MELSAVIA.Rig.Generic;
using GemCard;
using MELSAVIA.Resources;

namespace MELSAVIA.Rig.TestMethods.FixedStart.HeatMeters
{
    public class TestMethodCfg : ComponentCfgBase, IComponentCfg
    {
        /// <summary>
        /// FromTypes returns one serializer per type passed, so index 0 is the serializer for this
        /// type.
        /// </summary>
        public static XmlSerializer Serializer = XmlSerializer.FromTypes(new[] { typeof(TestMethodCfg) })[0];

        [XmlIgnore] public TestParams TestParams;

        /// <summary>
        /// Parameterless constructor is needed for serialization
        /// </summary>
        private TestMethodCfg()
        {
            TestParams = new TestParams(true);
        }

        public TestMethodCfg(string name, IComponentFactory factory)
            : this()
        {
            Name = name;
            Factory = factory;
            ParentName = string.Empty;
        }

        public string ToString(int i)
        {
            return string.Format("Name={0}", Name);
        }

        public override XmlSerializer GetSerializer()
        {
            return Serializer;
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
            return new TestParams(true);
        }

        public override IParamsProvider GetUITestParamsProvider(Test test)
        {
            // Tests that use another method get no params provider for editing.
            if (test.Method != Name) return null;
            return base.GetUITestParamsProvider(test);
        }
    }
}
