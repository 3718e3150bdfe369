/*
 * XML-serialized configuration for the pump tandem, naming its two member pumps by component name.
 * An empty string means a member is not set.
 */
using System.Xml.Serialization;
using MELSAVIA.Rig.Generic;

namespace MELSAVIA.Rig.BuiltIn.PumpTandem
{
    public class PumpCfg : ComponentCfgBase, IChildComponentCfg
    {
        /// <summary>
        /// The serializer is built once and shared by GetSerializer and both factories'
        /// CmpntCfgFromCmpntEntity.
        /// </summary>
        public static XmlSerializer Serializer = XmlSerializer.FromTypes(new[] { typeof(PumpCfg) })[0];
        public override XmlSerializer GetSerializer() { return Serializer; }
        public IComponentCfgCtrl GetControl(System.Collections.Generic.IList<Config.Entities.Component> cmpntEntities) { return new PumpCfgCtrl(); }

        // Config
        public string Pump1;
        public string Pump2;

        private PumpCfg()
        {
            Name = "PumpTandem";
            // Parent
            ParentName = string.Empty;
            Pump1 = string.Empty;
            Pump2 = string.Empty;
        }
        public PumpCfg(IComponentFactory factory) : this() { Factory = factory; }
        public string ToString(int i)
        {
            // An empty pump name prints as "-", for example "Name=PumpTandem, Pump1=-, Pump2=-".
            return string.Format("Name={0}, Pump1={1}, Pump2={2}", Name, string.IsNullOrEmpty(Pump1) ? "-" : Pump1, string.IsNullOrEmpty(Pump2) ? "-" : Pump2);
        }
    }
}
