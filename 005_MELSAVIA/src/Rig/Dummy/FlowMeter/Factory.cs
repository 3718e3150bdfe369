using Config.Entities;
using System.Collections.Generic;
using MELSAVIA.Rig.Configs.ParamsProvider;
using MELSAVIA.Rig;
using MELSAVIA.Rig.Generic;

namespace MELSAVIA.Rig.Dummy.FlowMeter
{
	public class Factory : IComponentFactory
	{
		/// <summary>
		/// Drops the first 8 characters of the namespace, the "MELSAVIA" prefix, giving for example
		/// "Rig.Dummy.FlowMeter".
		/// </summary>
		public string ClassName => GetType().Namespace.Substring(8);

		public override string ToString() => ClassName;

		public IComponent DummyComponent() => new FlowMeter();

		public IComponent GetComponent(IComponentCfg cfg, IList<IComponent> components) => new FlowMeter(cfg, components);

		/// <summary>
		/// Skips 14 characters to drop "MELSAVIA.Rig.", giving a default name such as
		/// "Dummy.FlowMeter"; renaming the namespace changes both names.
		/// </summary>
		public IComponentCfg DefaultConfig() => new FlowMeterCfg(GetType().Namespace.Substring(14), this);

		public IComponentCfg CmpntCfgFromCmpntEntity(Component component) => ComponentCfgBase.CreateFromDbEntity(FlowMeterCfg.Serializer, component, this);
	}
}
