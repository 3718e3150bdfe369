using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using MELSAVIA.Rig.Generic;
using IComponent = MELSAVIA.Rig.Generic.IComponent;
using Config.Entities;

namespace MELSAVIA.Rig.DataContainer.Evaporation
{
    public class Factory : IComponentFactory
    {
        /// <summary>
        /// Drops "MELSAVIA.Rig." from the namespace, giving "DataContainer.Evaporation".
        /// </summary>
        public string ClassName { get { return this.GetType().Namespace.Substring("MELSAVIA.Rig.".Length); } }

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
            // Dropping "MELSAVIA.Rig.DataContainer." leaves "Evaporation" as the default component name.
            return new EvaporationCfg(GetType().Namespace.Substring("MELSAVIA.Rig.DataContainer.".Length), this);
        }

        /// <summary>
        /// Create a component configuration from an Component database entity.
        /// </summary>
        /// <param name="component">The Component database entity.</param>
        /// <returns>The new component configuration</returns>
        public IComponentCfg CmpntCfgFromCmpntEntity(Config.Entities.Component component)
        {
            return ComponentCfgBase.CreateFromDbEntity(EvaporationCfg.Serializer, component, this);
        }
    }
}
