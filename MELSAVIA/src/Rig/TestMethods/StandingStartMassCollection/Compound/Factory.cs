using MELSAVIA.Rig.Configs.NameOnly;
using MELSAVIA.Rig.Generic;
using System.Collections.Generic;

namespace MELSAVIA.Rig.TestMethods.StandingStartMassCollection.Compound
{

    /// <summary>
    /// Factory for the combined variant; uses the name-only config, as the single variant does.
    /// </summary>
    public class Factory : IComponentFactory
    {

        public string ClassName
        {
            get
            {
                // Drops the "MELSAVIA.Rig." prefix of the namespace to form the class name.
                return GetType().Namespace.Substring("MELSAVIA.Rig.".Length);
            }
        }

        public override string ToString()
        {
            return ClassName;
        }

        public IComponent DummyComponent()
        {
            return new Component();
        }

        public IComponent GetComponent(IComponentCfg cfg, IList<IComponent> components)
        {
            return new Component(cfg);
        }

        public IComponentCfg DefaultConfig()
        {
            // Drops the "MELSAVIA.Rig.TestMethods." prefix of the namespace, so the default name keeps the
            // ".Compound" suffix, unlike the single variant.
            return new TestMethodCfg(GetType().Namespace.Substring("MELSAVIA.Rig.TestMethods.".Length), this);
        }

        public IComponentCfg CmpntCfgFromCmpntEntity(Config.Entities.Component component)
        {
            return ComponentCfgBase.CreateFromDbEntity(TestMethodCfg.Serializer, component, this);
        }
    }
}
