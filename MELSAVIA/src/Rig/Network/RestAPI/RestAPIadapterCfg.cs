/*
 * Configuration record for the REST adapter, stored through one XmlSerializer shared by all
 * instances. Path holds the endpoint URL that the adapter and the editing control read and write.
 */
using System.Xml.Serialization;
using MELSAVIA.Rig.Generic;

namespace MELSAVIA.Rig.Network.RestAPI
{
    public class RestAPIadapterCfg : ComponentCfgBase, IComponentCfg
    {
        public static XmlSerializer Serializer = XmlSerializer.FromTypes(new[] { typeof(RestAPIadapterCfg) })[0];

        public string Description;
        public string Path; 
        public string Trigger;

        public override XmlSerializer GetSerializer()
        {
            return Serializer;
        }

        public IComponentCfgCtrl GetControl(System.Collections.Generic.IList<Config.Entities.Component> cmpntEntities)
        {
            return new RestApiCfgCtrl();
        }

        public RestAPIadapterCfg(string name, IComponentFactory factory) : this()
        {
            this.Name = name;
            this.Factory = factory;
            this.ParentName = string.Empty;
        }

        protected RestAPIadapterCfg() { }

        /// <summary>
        /// The argument is ignored; the text holds Name and Description only.
        /// </summary>
        public string ToString(int i)
        {
            return string.Format("Name={0}, Description={1}", Name, Description);
        }
    }
}
