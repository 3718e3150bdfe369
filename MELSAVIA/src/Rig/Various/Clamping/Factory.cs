/*
 * Creates clamping components and their configurations. A default configuration is named by a
 * localized string, a stored entity is rebuilt with the shared XML serializer, and a component
 * wraps a given configuration while the component list is ignored.
 */
namespace MELSAVIA.Rig.Various.Clamping
{
    using System.Collections.Generic;
    using Rig.Generic;
    using Config.Entities;
    using Resources;

    public class Factory : IComponentFactory
    {
        /// <summary>
        /// Strips the "MELSAVIA.Rig." prefix from the namespace, giving "Various.Clamping" here.
        /// </summary>
        public string ClassName { get { return GetType().Namespace.Substring("MELSAVIA.Rig.".Length); } }
        public override string ToString() { return ClassName; }

        public IComponent DummyComponent() { return new Component(); }

        public IComponent GetComponent(IComponentCfg cfg, IList<IComponent> components)
        {
            return new Component(cfg);
        }

        public IComponentCfg DefaultConfig()
        {
            return new Configuration(Strings.Clamping, this);
        }

        public IComponentCfg CmpntCfgFromCmpntEntity(Config.Entities.Component component)
        {
            return ComponentCfgBase.CreateFromDbEntity(
                Configuration.Serializer,
                component,
                this);
        }
    }
}
