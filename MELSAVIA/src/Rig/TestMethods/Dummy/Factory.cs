using Config.Entities;
using System.Collections.Generic;
using MELSAVIA.Rig.Generic;
using Common;
using MELSAVIA.Rig.Configs;
using MELSAVIA.Rig.Sequences;
using MELSAVIA.Rig.Configs.NameOnly;

namespace MELSAVIA.Rig.TestMethods.Dummy
{
    /// <summary>
    /// Builds the placeholder test method and its configuration.
    /// </summary>
    public class Factory : IComponentFactory
    {
        public string ClassName
        {
            get
            {
                // Drops the "MELSAVIA.Rig." prefix of the namespace; the result depends on the
                // namespace prefix staying the same length.
                return GetType().Namespace.Substring("MELSAVIA.Rig.".Length);
            }
        }

        public override string ToString()
        {
            return ClassName;
        }

        /// <summary>
        /// Unconfigured instance, built with the parameterless constructor.
        /// </summary>
        public IComponent DummyComponent()
        {
            return new TestMethod();
        }
        public IComponent GetComponent(IComponentCfg cfg, IList<IComponent> components)
        {
            return new TestMethod(cfg);
        }

        public IComponentCfg DefaultConfig()
        {
            // Drops the "MELSAVIA.Rig.TestMethods." prefix of the namespace to get the default config name, so renaming the
            // namespace changes this name.
            return new TestMethodCfg(GetType().Namespace.Substring("MELSAVIA.Rig.TestMethods.".Length), this);
        }

        public IComponentCfg CmpntCfgFromCmpntEntity(Component component)
        {
            return ComponentCfgBase.CreateFromDbEntity(TestMethodCfg.Serializer, component, this);
        }

    }
}
