/*
 * Holds the XML-serializable configuration of a network adapter component, whose Description field
 * names the adapter that Netadapter looks up. One shared serializer is built for the type and
 * returned by GetSerializer.
 */
using System;
using System.Xml.Serialization;
using MELSAVIA.Rig.Generic;

namespace MELSAVIA.Rig.Network.Adapter
{
	public class NetadapterCfg : ComponentCfgBase, IComponentCfg
	{
		public string Description;

		public static XmlSerializer Serializer =
			XmlSerializer.FromTypes(new[] { typeof(NetadapterCfg) })[0];


		public override XmlSerializer GetSerializer() {
			return Serializer;
		}


        public IComponentCfgCtrl GetControl(System.Collections.Generic.IList<Config.Entities.Component> cmpntEntities)
		{
			return new NetadapterCfgCtrl();
		}


		private NetadapterCfg() { }


        public NetadapterCfg(string name, IComponentFactory factory) : this()
		{
			Name = name;
			this.Factory = factory;
			// The empty ParentName gives this default config no parent.
			ParentName = string.Empty;
		}


		public string ToString(int i)
		{
			return String.Format("Name={0}, Description={1}", Name, Description);
		}
	}
}
