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
		/// Drops the "MELSAVIA.Rig." prefix of the namespace, giving "Dummy.FlowMeter".
		/// </summary>
		public string ClassName => GetType().Namespace.Substring("MELSAVIA.Rig.".Length);

		public override string ToString() => ClassName;

		public IComponent DummyComponent() => new FlowMeter();

		public IComponent GetComponent(IComponentCfg cfg, IList<IComponent> components) => new FlowMeter(cfg, components);

		/// <summary>
		/// Drops "MELSAVIA.Rig.Dummy.", giving the default name "FlowMeter"; renaming the namespace
		/// changes both names.
		/// </summary>
		public IComponentCfg DefaultConfig() => new FlowMeterCfg(GetType().Namespace.Substring("MELSAVIA.Rig.Dummy.".Length), this);

		public IComponentCfg CmpntCfgFromCmpntEntity(Component component) => ComponentCfgBase.CreateFromDbEntity(FlowMeterCfg.Serializer, component, this);
	}
}
