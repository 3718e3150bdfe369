/*
 * Makes the dummy components of this namespace and their name-only TestMethodCfg configs.
 * DummyComponent gives a bare Component and GetComponent one built from a config. A config is
 * either a new default or rebuilt from a stored component entity.
 */
using System.Collections.Generic;
using MELSAVIA.Rig.Configs.NameOnly;
using MELSAVIA.Rig.Generic;

namespace MELSAVIA.Rig.Dummy.TempControl
{
    public class Factory : IComponentFactory
    {
        /// <summary>
        /// ClassName and the default name depend on the namespace length in the same way as the
        /// valve factory.
        /// </summary>
        public string ClassName { get { return GetType().Namespace.Substring("MELSAVIA.Rig.".Length); } }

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
            // Cutting "MELSAVIA.Rig.Dummy." leaves "TempControl" as the default component name,
            // while ClassName keeps "Dummy.TempControl".
            return new TestMethodCfg(GetType().Namespace.Substring("MELSAVIA.Rig.Dummy.".Length), this);
        }

        public IComponentCfg CmpntCfgFromCmpntEntity(Config.Entities.Component component)
        {
            return ComponentCfgBase.CreateFromDbEntity(TestMethodCfg.Serializer, component, this);
        }
    }
}
