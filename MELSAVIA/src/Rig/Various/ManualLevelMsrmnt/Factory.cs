/*
 * Creates manual level measurement components that use a name-only TestMethodCfg configuration.
 * The default name "ManualLevelMsrmnt" is taken from the namespace, and stored configurations are
 * rebuilt with TestMethodCfg's serializer.
 */
namespace MELSAVIA.Rig.Various.ManualLevelMsrmnt
{
    using System.Collections.Generic;
    using Rig.Configs.NameOnly;
    using Rig.Generic;
    using Config.Entities;

    public class Factory : IComponentFactory
    {
        public string ClassName { get { return GetType().Namespace.Substring("MELSAVIA.Rig.".Length); } }
        public override string ToString() { return ClassName; }

        public IComponent DummyComponent() { return new ManualLevelMsrmnt(); }

        public IComponent GetComponent(IComponentCfg cfg, IList<IComponent> components)
        {
            // The components list is not passed to the new component.
            return new ManualLevelMsrmnt(cfg);
        }

        public IComponentCfg DefaultConfig()
        {
            return new TestMethodCfg(GetType().Namespace.Substring("MELSAVIA.Rig.Various.".Length), this);
        }

        public IComponentCfg CmpntCfgFromCmpntEntity(Component component)
        {
            return ComponentCfgBase.CreateFromDbEntity(
                TestMethodCfg.Serializer,
                component,
                this);
        }
    }
}
