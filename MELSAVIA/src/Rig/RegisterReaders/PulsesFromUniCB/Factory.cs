/*
 * Builds this namespace's pulse register readers and their settings: a placeholder reader, a
 * working reader from a saved configuration plus the other components, a default RRCfg, or an
 * RRCfg read back from a database row.
 */
using System.Collections.Generic;
using Config.Entities;
using MELSAVIA.Rig.Generic;

namespace MELSAVIA.Rig.RegisterReaders.PulsesFromUniCB
{
    public class Factory : IComponentFactory
    {
        /// <summary>
        /// Drops the "MELSAVIA.Rig." prefix of the namespace, like the other factories.
        /// </summary>
        public string ClassName { get { return GetType().Namespace.Substring("MELSAVIA.Rig.".Length); } }

        public override string ToString()
        {
            // For the namespace "MELSAVIA.Rig.RegisterReaders.PulsesFromUniCB" this gives
            // "RegisterReaders.PulsesFromUniCB".
            return ClassName;
        }

        public IComponent DummyComponent()
        {
            return new RegisterReader();
        }

        public IComponent GetComponent(IComponentCfg cfg, IList<IComponent> components)
        {
            return new RegisterReader(cfg, components);
        }

        public IComponentCfg DefaultConfig()
        {
            // The result is named "RR1", with parent "UniCB", Position 1, PulsesPerLtr 1.0 and
            // Filter 0.
            return new RRCfg("RR1", this);
        }

        public IComponentCfg CmpntCfgFromCmpntEntity(Component component)
        {
            // ProcParams is marked XmlIgnore, so it is not read from this row's XML.
            return ComponentCfgBase.CreateFromDbEntity(RRCfg.Serializer, component, this);
        }
    }
}
