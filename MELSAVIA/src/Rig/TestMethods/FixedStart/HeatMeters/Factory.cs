/*
 * Creates heat-meter fixed-start components and their TestMethodCfg, both named from this class's
 * namespace. GetComponent wraps the given config and ignores the other components.
 * CmpntCfgFromCmpntEntity rebuilds a config from a stored entity with TestMethodCfg's shared XML
 * serializer.
 */
using System.Collections.Generic;

using MELSAVIA.Rig.Generic;

using Config.Entities;

namespace MELSAVIA.Rig.TestMethods.FixedStart.HeatMeters 
{
    public class Factory : IComponentFactory
    {
        /// <summary>
        /// For this namespace the result is "TestMethods.FixedStart.HeatMeters".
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

        /// <summary>
        /// For example, the default config is named "FixedStart.HeatMeters".
        /// </summary>
        public IComponentCfg DefaultConfig()
        {
            // Substring("MELSAVIA.Rig.TestMethods.".Length) trims the namespace to form the default config name for the heat
            // method.
            return new TestMethodCfg(GetType().Namespace.Substring("MELSAVIA.Rig.TestMethods.".Length), this);
        }

        public IComponentCfg CmpntCfgFromCmpntEntity(Config.Entities.Component component)
        {
            return ComponentCfgBase.CreateFromDbEntity(TestMethodCfg.Serializer, component, this);
        }
    }
}    
