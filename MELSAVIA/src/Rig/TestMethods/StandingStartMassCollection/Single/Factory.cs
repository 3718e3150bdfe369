using MELSAVIA.Rig.Configs.NameOnly;
using MELSAVIA.Rig.Generic;
using System.Collections.Generic;

namespace MELSAVIA.Rig.TestMethods.StandingStartMassCollection.Single
{

    /// <summary>
    /// Factory for the single-meter variant; class name and default config name are cut from its
    /// namespace.
    /// </summary>
    public class Factory : IComponentFactory
    {

        public string ClassName
        {
            get
            {
                // Drops the "MELSAVIA.Rig." prefix of the namespace, so renaming the namespace changes
                // the registered class name.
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
            // Drops the "MELSAVIA.Rig.TestMethods." prefix characters and the ".Single" suffix, so the default name matches
            // the sequence name without the variant.
            return new TestMethodCfg(GetType().Namespace.Substring("MELSAVIA.Rig.TestMethods.".Length).Replace(".Single",""), this);
        }

        public IComponentCfg CmpntCfgFromCmpntEntity(Config.Entities.Component component)
        {
            return ComponentCfgBase.CreateFromDbEntity(TestMethodCfg.Serializer, component, this);
        }
    }
}
