/*
 * Gives the component framework Alvovia report writers. It builds a Writer from a config, or a
 * Writer with no config as a dummy. It also creates a default WriterCfg, or rebuilds one from a
 * stored database entity through the shared WriterCfg serializer.
 */
using System;
using System.Collections.Generic;
using Common;
using Config.Entities;
using MELSAVIA.Rig.Generic;

namespace MELSAVIA.Rig.Output.FileWriters.Alvovia
{
    public class FactorySingle : Generic.IComponentFactory
    {
        public string ClassName
        {
            // Drops the "MELSAVIA.Rig." prefix of the namespace, e.g. "MELSAVIA.Rig.Output..." becomes
            // "Output.FileWriters.Alvovia.Single".
            get { return GetType().Namespace.Substring("MELSAVIA.Rig.".Length) + ".Single"; }
        }

        public override String ToString()
        {
            return ClassName;
        }

        public IComponent DummyComponent()
        {
            return new Writer();
        }

        /// <summary>
        /// The components list is not used, because a writer depends only on its own config.
        /// </summary>
        public IComponent GetComponent(IComponentCfg cfg, IList<IComponent> components)
        {
            return new Writer(cfg);
        }
        public IComponentCfg DefaultConfig()
        {
            // The meters kind starts as Unknown.
            return new WriterCfg("FileWriter.Alvovia", this, MetersKind.Unknown);
        }

        public Generic.IComponentCfg CmpntCfgFromCmpntEntity(Component component)
        {
            // MetersKind is XmlIgnore, so it is set explicitly after deserialization.
            var cfg = ComponentCfgBase.CreateFromDbEntity(WriterCfg.Serializer, component, this);
            (cfg as WriterCfg).MetersKind = MetersKind.Unknown;
            return cfg;
        }
    }
}
