using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using MELSAVIA.Rig.Generic;
using IComponent = MELSAVIA.Rig.Generic.IComponent;
using Config.Entities;

namespace MELSAVIA.Rig.DataContainer.iPerlBenchInfo
{
    public class Factory : IComponentFactory
    {
        /// <summary>
        /// Removes "MELSAVIA.Rig." from the namespace, leaving "DataContainer.iPerlBenchInfo"; the
        /// namespace must stay at least that long.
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
            // Removes "MELSAVIA.Rig.DataContainer." up to its last dot, so the
            // default name is "iPerlBenchInfo".
            return new ComponentCfg(GetType().Namespace.Substring("MELSAVIA.Rig.DataContainer.".Length), this);
        }

        /// <summary>
        /// Create a component configuration from an Component database entity.
        /// </summary>
        /// <param name="component">The Component database entity.</param>
        /// <returns>The new component configuration</returns>
        public IComponentCfg CmpntCfgFromCmpntEntity(Config.Entities.Component component)
        {
            return ComponentCfgBase.CreateFromDbEntity(ComponentCfg.Serializer, component, this);
        }
    }
}
