/*
 * Creates Writer components and WriterCfg configurations for the heat-meter variant of the
 * enhanced file writer. GetComponent wraps the given config in a Writer, and DummyComponent builds
 * one without a config. DefaultConfig and CmpntCfgFromCmpntEntity both yield a WriterCfg whose
 * MetersKind is HeatMeters.
 */
using System;
using System.Collections.Generic;

using Common;
using Config.Entities;
using MELSAVIA.Rig.Generic;
using MELSAVIA.Rig.Output.FileWriters;


namespace MELSAVIA.Rig.Output.FileWriters.Enhanced
{
    public class FactoryHeatMeters : IComponentFactory
    {
        #region Interfaces

        #region IComponentFactory Members
        /// <summary>
        /// Substring("MELSAVIA.Rig.".Length) drops the "MELSAVIA.Rig." prefix of the namespace, so renaming its prefix
        /// changes this class name.
        /// </summary>
        public String ClassName { get { return GetType().Namespace.Substring("MELSAVIA.Rig.".Length) + ".HeatMeters"; } }

        public override string ToString()
        {
            return ClassName;
        }

        public IComponent DummyComponent() { return new Writer(); }

        public IComponent GetComponent(IComponentCfg cfg, IList<IComponent> components) { return new Writer(cfg); }

        public IComponentCfg DefaultConfig()
        {
            return new WriterCfg("FileWriter.Enhanced.HeatMeters", this,
                            MetersKind.HeatMeters);
        }
        public IComponentCfg CmpntCfgFromCmpntEntity(Component component) // Overwrites IComponentFactory.CmpntCfgFromCmpntEntity(Component)
        {
            IComponentCfg cfg = ComponentCfgBase.CreateFromDbEntity(WriterCfg.Serializer, component, this);
            WriterCfg writerCfg = cfg as WriterCfg;
            // Replaces whatever MetersKind the stored entity held, so a config loaded through this
            // factory ends up with HeatMeters set.
            writerCfg.MetersKind = MetersKind.HeatMeters;
            return cfg;
        }
        #endregion IComponentFactory Members

        #endregion Interfaces
    }
}
