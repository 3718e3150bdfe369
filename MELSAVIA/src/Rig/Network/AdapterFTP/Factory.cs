/*
 * Factory for the FTP adapter component. The default config is named like ClassName,
 * "Network.AdapterFTP", and GetComponent ignores the component list. Stored components are rebuilt
 * from their database entity with the config's shared serializer.
 */
using System.Collections.Generic;
using Config.Entities;
using MELSAVIA.Rig.Generic;

namespace MELSAVIA.Rig.Network.AdapterFTP
{
	public class Factory : IComponentFactory
	{
		public string ClassName
		{
			get { return GetType().Namespace.Substring("MELSAVIA.Rig.".Length); }
		}

		public override string ToString()
		{
			return ClassName;
		}

		public IComponent DummyComponent()
		{
			return new NetFtpAdapter();
		}

		public IComponent GetComponent(IComponentCfg cfg, IList<IComponent> components)
		{
			return new NetFtpAdapter(cfg);
		}

		public IComponentCfg DefaultConfig()
		{
			return new NetFtpadapterCfg(GetType().Namespace.Substring("MELSAVIA.Rig.".Length), this);
		}

		public IComponentCfg CmpntCfgFromCmpntEntity(Component component)
		{
			return ComponentCfgBase.CreateFromDbEntity(NetFtpadapterCfg.Serializer, component, this);
		}
	}
}
