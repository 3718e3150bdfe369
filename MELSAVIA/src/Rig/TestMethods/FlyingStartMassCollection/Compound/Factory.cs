using System.Collections.Generic;
using MELSAVIA.Rig.Generic;

namespace MELSAVIA.Rig.TestMethods.FlyingStartMassCollection.Compound
{
    /// <summary>
    /// Names for the combined method come from the namespace with fixed-length prefixes cut off,
    /// "MELSAVIA.Rig." for ClassName and "MELSAVIA.Rig.TestMethods." for the default config. Renaming the namespace changes both.
    /// </summary>
    public class Factory : IComponentFactory
    {
        public string ClassName => GetType().Namespace.Substring("MELSAVIA.Rig.".Length);
        public override string ToString()
        {
            return ClassName;
        }

        /// <summary>
        /// Has no config, so it is not fit to Execute.
        /// </summary>
        public IComponent DummyComponent()
        {
            return new Component();
        }
        public IComponent GetComponent(IComponentCfg cfg, IList<IComponent> components)
        {
            return new Component(cfg);
        }

        public IComponentCfg DefaultConfig()
        { return new TestMethodCfg(GetType().Namespace.Substring("MELSAVIA.Rig.TestMethods.".Length), this); }

        public IComponentCfg CmpntCfgFromCmpntEntity(Config.Entities.Component component)
        {
            return ComponentCfgBase.CreateFromDbEntity(TestMethodCfg.Serializer, component, this);
        }
    }
}
