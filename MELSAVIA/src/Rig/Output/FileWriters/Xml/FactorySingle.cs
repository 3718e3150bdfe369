using Common;
using Config.Entities;
using System.Collections.Generic;
using MELSAVIA.Rig.Generic;

namespace MELSAVIA.Rig.Output.FileWriters.Xml
{
    /// <summary>
    /// Factory for XML result writers of single meters.
    /// </summary>
    public class FactorySingle : IComponentFactory
    {
        /// <summary>
        /// Drops the "MELSAVIA.Rig." prefix of the namespace, so the three writer factories in this
        /// namespace differ only by their suffix.
        /// </summary>
        public string ClassName { get { return GetType().Namespace.Substring("MELSAVIA.Rig.".Length)+ ".Single"; } }
        public override string ToString() { return ClassName; }

        public IComponent DummyComponent() { return new Writer(); }
        public IComponent GetComponent(IComponentCfg cfg, IList<IComponent> components) { return new Writer(cfg); }

        public IComponentCfg DefaultConfig()
        {
            return new WriterCfg("FileWriter.Xml.Single", this, MetersKind.Single);
        }
        /// <summary>
        /// The meters kind is not serialized, so it is set again here after the configuration is
        /// loaded from the entity.
        /// </summary>
        public IComponentCfg CmpntCfgFromCmpntEntity(Component component)
        {
            var cfg = ComponentCfgBase.CreateFromDbEntity(WriterCfg.Serializer, component, this);
            (cfg as WriterCfg).MetersKind = MetersKind.Single;
            return cfg;
        }
    }
}
