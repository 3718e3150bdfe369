using System.Collections.Generic;
using System.Windows.Forms;
using System.Xml.Serialization;
using MELSAVIA.Rig.Generic;
using Config.Entities;
using Common;

namespace MELSAVIA.Rig.Configs.NameOnly
{
    /// <summary>
    /// Configuration holding only a name and factory, with an empty parent; it provides no editable
    /// parameters.
    /// </summary>
    public class TestMethodCfg : ComponentCfgBase, IComponentCfg
    {
        /** ****************************
         * Serialization under protected ancestors is not really supported... (autodetection requires all field and method references
         * to reside within the same class). Support is here much better and is working now.
         * It only requires separate loop of serialized class creation in Versions.cs, like:
         * foreach (var indivialSerializer in XmlSerializer.FromTypes(new[] { typeof(DerivedClass)}))
         * 
         * *************************/
        public static XmlSerializer Serializer = XmlSerializer.FromTypes(new[] { typeof(TestMethodCfg) })[0];
        //We cannot base class as long as xmldeserializer does not support sibling classes (as of 10/2015)...
        public override XmlSerializer GetSerializer()
        {
            return Serializer;
        }

        public IComponentCfgCtrl GetControl(IList<Config.Entities.Component> cmpntEntities)
        {
            return new TestMethodCfgCtrl();
        }

        /// <summary>
        /// Parameterless constructor needed by the XML serializer.
        /// </summary>
        private TestMethodCfg()
        {
        }
        public TestMethodCfg(string name, IComponentFactory factory)
            : this()
        {
            Name = name;
            Factory = factory;
            ParentName = string.Empty;
        }

        /// <summary>
        /// Returns the same text for every index.
        /// </summary>
        public string ToString(int i)
        {
            return $"Name={Name}";
        }
    }
}
