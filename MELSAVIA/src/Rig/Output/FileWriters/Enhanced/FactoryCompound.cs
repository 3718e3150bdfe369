using System;
using System.Collections.Generic;

using Common;
using Config.Entities;
using MELSAVIA.Rig.Generic;
using MELSAVIA.Rig.Output.FileWriters;


namespace MELSAVIA.Rig.Output.FileWriters.Enhanced
{
	public class FactoryCompound : IComponentFactory
	{
		#region Interfaces
		#region IComponentFactory Members
		/// <summary>
		/// Substring("MELSAVIA.Rig.".Length) drops the "MELSAVIA.Rig." prefix of the namespace, so the result depends on
		/// the namespace keeping its current prefix length.
		/// </summary>
		public String ClassName { get { return GetType().Namespace.Substring("MELSAVIA.Rig.".Length) + ".Compound"; } }

		public override string ToString()
		{
			return ClassName;
		}

		public IComponent DummyComponent() { return new Writer(); }

		public IComponent GetComponent(IComponentCfg cfg, IList<IComponent> components) { return new Writer(cfg); }
		
		public IComponentCfg DefaultConfig()
		{
			return new WriterCfg("FileWriter.Enhanced.Compound", this,
                            MetersKind.WM1); // Old Writer ignores meters kind, use WM1.
		}
        /// <summary>
        /// The meters kind is always forced to WM1 after loading, whatever the stored entity held.
        /// </summary>
        public IComponentCfg CmpntCfgFromCmpntEntity(Component component) // Overwrites IComponentFactory.CmpntCfgFromCmpntEntity(Component)
        {
            IComponentCfg cfg = ComponentCfgBase.CreateFromDbEntity(WriterCfg.Serializer, component, this);
            // The as-cast yields null for any other config type, and the next line would then
            // throw.
            WriterCfg writerCfg = cfg as WriterCfg;
            writerCfg.MetersKind = MetersKind.WM1; // Old Writer ignores meters kind, use WM1.
            return cfg;
        }
        #endregion IComponentFactory Members
		#endregion Interfaces

	}
}
