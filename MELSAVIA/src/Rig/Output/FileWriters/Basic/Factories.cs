/*
 * Two factories that both build Writer and WriterCfg. They differ only in their class-name suffix,
 * default config name and meters kind (Mixed or Heat). When a config is loaded from a database
 * entity, its MetersKind is replaced with the factory's own kind, whatever the entity stored.
 */
using Config.Entities;
using System.Collections.Generic;
using MELSAVIA.Rig.Generic;

namespace MELSAVIA.Rig.Output.FileWriters.Basic
{
	public class FactoryCompound : IComponentFactory
	{
		/// <summary>
		/// The "MELSAVIA.Rig." prefix of the namespace is dropped, so the namespace must be longer
		/// than that. For example, "MELSAVIA.Rig.Output.FileWriters.Basic" gives
		/// "Output.FileWriters.Basic.Compound".
		/// </summary>
		public string ClassName => GetType().Namespace.Substring("MELSAVIA.Rig.".Length) + ".Compound";

		public override string ToString() { return ClassName; }
		/// <summary>
		/// DummyComponent returns a Writer without a config. GetComponent ignores the components
		/// list.
		/// </summary>
		public IComponent DummyComponent() { return new Writer(); }
		public IComponent GetComponent(IComponentCfg cfg,
									   IList<IComponent> components) { return new Writer(cfg); }
		public IComponentCfg DefaultConfig()
		{
			return new WriterCfg(
				"FileWriter.Basic.Compound", this, 
				Common.MetersKind.Mixed);
		}
		public IComponentCfg CmpntCfgFromCmpntEntity(Component component)
		{
			IComponentCfg cfg = ComponentCfgBase.CreateFromDbEntity(
													WriterCfg.Serializer, component, this);
			(cfg as WriterCfg).MetersKind = Common.MetersKind.Mixed;
			return cfg;
		}
	}

	public class FactoryHeatMeters : IComponentFactory
	{
		public string ClassName => GetType().Namespace.Substring("MELSAVIA.Rig.".Length) + ".HeatMeters";

		public override string ToString() { return ClassName; }
		public IComponent DummyComponent() { return new Writer(); }
		public IComponent GetComponent(IComponentCfg cfg,
									   IList<IComponent> components) { return new Writer(cfg); }
		/// <summary>
		/// Same as the compound factory's default, but with Heat as the meters kind.
		/// </summary>
		public IComponentCfg DefaultConfig()
		{
			return new WriterCfg(
				"FileWriter.Basic.HeatMeters", this,
				Common.MetersKind.Heat);
		}
		public IComponentCfg CmpntCfgFromCmpntEntity(Component component)
		{
			IComponentCfg cfg = ComponentCfgBase.CreateFromDbEntity(
													WriterCfg.Serializer, component, this);
			(cfg as WriterCfg).MetersKind = Common.MetersKind.Heat;
			return cfg;
		}
	}
}
