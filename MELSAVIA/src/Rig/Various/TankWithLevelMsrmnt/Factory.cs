/*
 * Creates tank components and their configurations. GetComponent ignores the component list and
 * wraps the given cfg in a Tank. DefaultConfig and CmpntCfgFromCmpntEntity build TankCfg objects,
 * either fresh or from a stored Component entity.
 */
namespace MELSAVIA.Rig.Various.TankWithLevelMsrmnt
{
    using System.Collections.Generic;

    using Component = Config.Entities.Component;

    using MELSAVIA.Rig.Generic;

    public class Factory : IComponentFactory
    {
        /// <summary>
        /// Drops the "MELSAVIA.Rig." prefix of the namespace, so the class name changes whenever the
        /// namespace prefix is renamed.
        /// </summary>
        public string ClassName => this.GetType().Namespace.Substring("MELSAVIA.Rig.".Length);

        public override string ToString()
        {
            return this.ClassName;
        }

        public IComponent DummyComponent()
        {
            return new Tank();
        }

        public IComponent GetComponent(IComponentCfg cfg, IList<IComponent> components)
        {
            return new Tank(cfg);
        }

        public IComponentCfg DefaultConfig()
        {
            // This trims the longer "MELSAVIA.Rig.Various." prefix, so it differs from ClassName.
            // For namespace MELSAVIA.Rig.Various.TankWithLevelMsrmnt this gives
            // "TankWithLevelMsrmnt", while ClassName gives "Various.TankWithLevelMsrmnt".
            return new TankCfg(this.GetType().Namespace.Substring("MELSAVIA.Rig.Various.".Length), this);
        }

        public IComponentCfg CmpntCfgFromCmpntEntity(Component component)
        {
            return ComponentCfgBase.CreateFromDbEntity(TankCfg.Serializer, component, this);
        }
    }
}
