using System.Collections.Generic;
using MELSAVIA.Rig.Configs.NameOnly;
using MELSAVIA.Rig.Generic;

namespace MELSAVIA.Rig.Dummy.Valve
{
    public class Factory : IComponentFactory
    {
        /// <summary>
        /// Drops the first 8 characters of the namespace; renaming the namespace changes the class
        /// name shown and used.
        /// </summary>
        public string ClassName { get { return GetType().Namespace.Substring(8); } }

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
            // Drops the first 14 characters of the namespace to make the default name, so it also
            // depends on the namespace staying as it is.
            return new TestMethodCfg(GetType().Namespace.Substring(14), this);
        }

        public IComponentCfg CmpntCfgFromCmpntEntity(Config.Entities.Component component)
        {
            return ComponentCfgBase.CreateFromDbEntity(TestMethodCfg.Serializer, component, this);
        }
    }
}
