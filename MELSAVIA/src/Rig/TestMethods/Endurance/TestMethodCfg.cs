/*
 * Configuration of the endurance test method, stored as XML through one shared serializer. Besides
 * the base fields it holds the whole cycle as a single string, which TestMethodCfgCtrl fills from
 * CycleStep.CycleToString.
 */
using System.Collections.Generic;
using System.Xml.Serialization;
using MELSAVIA.Rig.Generic;

namespace MELSAVIA.Rig.TestMethods.Endurance {
    public class TestMethodCfg : ComponentCfgBase, IComponentCfg {
        public static XmlSerializer Serializer = XmlSerializer.FromTypes(new[] { typeof(TestMethodCfg) })[0];

        public string Cycle;

        public override XmlSerializer GetSerializer() { return Serializer; }

        public IComponentCfgCtrl GetControl(IList<Config.Entities.Component> cmpntEntities) { return new TestMethodCfgCtrl(); }

        private TestMethodCfg() { }

        public TestMethodCfg(string name, IComponentFactory factory) : this() {
            Name = name;
            Factory = factory;
            ParentName = string.Empty;
        }

        /// <summary>
        /// Ignores the index and returns only the name.
        /// </summary>
        public string ToString(int i) {
            return string.Format("Name={0}", Name);
        }
    } // end class
} // end namespace
