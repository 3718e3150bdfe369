using Config.Entities;
using System.Collections.Generic;
using MELSAVIA.Rig.Generic;
using Common;
using MELSAVIA.Rig.Configs;
using MELSAVIA.Rig.Sequences;

namespace MELSAVIA.Rig.TestMethods.DiverterTest
{
    /// <summary>
    /// Builds the diverter test method and its configuration.
    /// </summary>
    public class Factory : IComponentFactory
    {
        public string ClassName
        {
            get
            {
                // Drops the "MELSAVIA.Rig." prefix of the namespace, so the namespace prefix must keep
                // its length.
                return GetType().Namespace.Substring("MELSAVIA.Rig.".Length);
            }
        }

        public override string ToString()
        {
            return ClassName;
        }

        public IComponent DummyComponent()
        {
            // Unconfigured instance, not meant to execute.
            return new Component();
        }
        public IComponent GetComponent(IComponentCfg cfg, IList<IComponent> components)
        {
            return new Component(cfg);
        }

        public IComponentCfg DefaultConfig()
        {
            // Drops the "MELSAVIA.Rig.TestMethods." prefix of the namespace for the default config name.
            return new TestMethodCfg(GetType().Namespace.Substring("MELSAVIA.Rig.TestMethods.".Length), this);
        }

        /// <summary>
        /// Fully qualified because the Component class in this namespace has the same name as the
        /// entity.
        /// </summary>
        public IComponentCfg CmpntCfgFromCmpntEntity(Config.Entities.Component component)
        {
            return ComponentCfgBase.CreateFromDbEntity(TestMethodCfg.Serializer, component, this);
        }

    }
}
