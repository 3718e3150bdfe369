using System.Collections.Generic;

using MELSAVIA.Rig.Generic;
using MELSAVIA.Rig.Configs.NameOnly;

using Config.Entities;

namespace MELSAVIA.Rig.TestMethods.FixedStart.Single 
{
    public class Factory : IComponentFactory
    {
        /// <summary>
        /// Substring("MELSAVIA.Rig.".Length) drops the "MELSAVIA.Rig." prefix of the namespace to form the class name
        /// shown to users.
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
            // Substring("MELSAVIA.Rig.TestMethods.".Length) plus removing ".Single" yields the default config name, so the single
            // variant's name carries no ".Single" suffix.
            return new TestMethodCfg(GetType().Namespace.Substring("MELSAVIA.Rig.TestMethods.".Length).Replace(".Single", ""), this);
        }

        public IComponentCfg CmpntCfgFromCmpntEntity(Config.Entities.Component component)
        {
            // Rebuilds the config from a stored component entity using the name-only config
            // serializer.
            return ComponentCfgBase.CreateFromDbEntity(TestMethodCfg.Serializer, component, this);
        }
    }
}    
