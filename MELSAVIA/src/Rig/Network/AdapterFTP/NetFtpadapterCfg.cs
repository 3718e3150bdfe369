/*
 * Serializable config for the FTP adapter, holding a directory Path, a Description and a Trigger,
 * with no parent component.
 */
using System;
using System.Collections.Generic;
using System.Xml.Serialization;
using Config.Entities;
using MELSAVIA.Rig.Generic;

namespace MELSAVIA.Rig.Network.AdapterFTP
{
	public class NetFtpadapterCfg : ComponentCfgBase, IComponentCfg
	{
		/// <summary>
		/// Created once and shared, and also used by the factory to rebuild configs from database
		/// entities.
		/// </summary>
		public static XmlSerializer Serializer = XmlSerializer.FromTypes(new[] { typeof(NetFtpadapterCfg) })[0];

		#region Config Properties
		public string Description;
		public string Path;
		public string Trigger;		
		#endregion

		public override XmlSerializer GetSerializer()
		{
			return Serializer;
		}

		public IComponentCfgCtrl GetControl(IList<Component> cmpntEntities)
		{
			// Returns an empty control; it shows nothing until its Config property is set.
			return new NetadapterCfgCtrl();
		}

		public NetFtpadapterCfg(string name, IComponentFactory factory) : this()
		{
			Name = name;
			Factory = factory;
			ParentName = string.Empty;
		}

		protected NetFtpadapterCfg()
		{
		}

		public string ToString(int i)
		{
			// The index is ignored, so -1 and every other index give the same summary.
			return String.Format("Name={0}, Description={1}",Name, Description);
		}
	}
}
