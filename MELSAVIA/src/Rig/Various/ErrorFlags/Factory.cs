/*
 * Creates error-flag components of type Errors and their ErrorsCfg configurations, either fresh or
 * rebuilt from a stored entity through ErrorsCfg's serializer. Unlike the clamping factory, it
 * passes the full component list into each new component.
 */
namespace MELSAVIA.Rig.Various.ErrorFlags
{
    using System.Collections.Generic;
    using Rig.Generic;
    using Config.Entities;

    public class Factory : IComponentFactory
    {
        public string ClassName { get { return GetType().Namespace.Substring("MELSAVIA.Rig.".Length); } }
        public override string ToString() { return ClassName; }

        public IComponent DummyComponent() { return new Errors(); }

        public IComponent GetComponent(IComponentCfg cfg, IList<IComponent> components)
        {
            return new Errors(cfg, components);
        }

        public IComponentCfg DefaultConfig()
        {
            // The default name is the namespace after "MELSAVIA.Rig.Various.", which gives
            // "ErrorFlags".
            return new ErrorsCfg(GetType().Namespace.Substring("MELSAVIA.Rig.Various.".Length), this);
        }

        public IComponentCfg CmpntCfgFromCmpntEntity(Component component)
        {
            return ComponentCfgBase.CreateFromDbEntity(
                ErrorsCfg.Serializer,
                component,
                this);
        }
    }
}
