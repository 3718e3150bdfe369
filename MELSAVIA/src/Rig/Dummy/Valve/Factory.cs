using System.Collections.Generic;
using MELSAVIA.Rig.Configs.NameOnly;
using MELSAVIA.Rig.Generic;

namespace MELSAVIA.Rig.Dummy.Valve
{
    public class Factory : IComponentFactory
    {
        /// <summary>
        /// Drops "MELSAVIA.Rig." from the namespace, giving "Dummy.Valve"; renaming the namespace
        /// changes the class name shown and used.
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
            // Drops "MELSAVIA.Rig.Dummy." from the namespace to make the default name ("Valve"), so it
            // also depends on the namespace staying as it is.
            return new TestMethodCfg(GetType().Namespace.Substring("MELSAVIA.Rig.Dummy.".Length), this);
        }

        public IComponentCfg CmpntCfgFromCmpntEntity(Config.Entities.Component component)
        {
            return ComponentCfgBase.CreateFromDbEntity(TestMethodCfg.Serializer, component, this);
        }
    }
}
