/*
 * Builds one-file-per-meter writers and their configs for single meters. DefaultConfig creates a
 * config with MetersKind.Single, and CmpntCfgFromCmpntEntity loads a stored config through the
 * shared WriterCfg.Serializer before fixing its kind.
 */
using System;
using System.Collections.Generic;
using MELSAVIA.Rig.Generic;
using Config.Entities;

namespace MELSAVIA.Rig.Output.FileWriters.OneFilePerMeter
{
	public class FactorySingle : IComponentFactory
	{
		public string ClassName { get
		{
			// Drops the "MELSAVIA.Rig." prefix of the namespace, e.g.
			// "MELSAVIA.Rig.Output.FileWriters.OneFilePerMeter" gives
			// "Output.FileWriters.OneFilePerMeter.Single"; moving the class to another root
			// namespace changes this name.
			return GetType().Namespace.Substring("MELSAVIA.Rig.".Length) + ".Single";
		}}

		public override string ToString() { return this.ClassName; }

		public IComponent DummyComponent()
		{ return new Writer(); }

		/// <summary>
		/// Each call returns a new Writer, and the components list is ignored.
		/// </summary>
		public IComponent GetComponent(IComponentCfg cfg,
										IList<IComponent> components)
		{ return new Writer(cfg); }

		public IComponentCfg DefaultConfig()
		{
			return new WriterCfg("FileWriter.OneFilePerMeter.Single", this, Common.MetersKind.Single);
		}

		public IComponentCfg CmpntCfgFromCmpntEntity(Component component)
		{
			// MetersKind is overwritten after loading, so the stored value never decides it.
			IComponentCfg cfg = ComponentCfgBase.CreateFromDbEntity(
				WriterCfg.Serializer, component, this);
			(cfg as WriterCfg).MetersKind = Common.MetersKind.Single;
			return cfg;
		}
	}
}
