/*
 * Creates the HART communicator component (Hart) and its HartCfg. The config is either a new
 * default named "HART" or rebuilt from a stored component entity with HartCfg.Serializer.
 */
using System.Collections.Generic;
using MELSAVIA.Rig.Generic;

namespace MELSAVIA.Rig.Hart.Common
{
    /// <summary>
    /// Factory of the HART communicator (one serial line shared by the HART devices whose parent it
    /// is).
    /// </summary>
    public class Factory : IComponentFactory
    {
        /// <summary>
        /// Cutting "MELSAVIA.Rig." from the namespace gives "Hart.Common".
        /// </summary>
        public string ClassName { get { return GetType().Namespace.Substring("MELSAVIA.Rig.".Length); } }

        public override string ToString()
        {
            return ClassName;
        }

        public IComponent DummyComponent()
        {
            return new Hart();
        }

        public IComponent GetComponent(IComponentCfg cfg, IList<IComponent> components)
        {
            return new Hart(cfg);
        }

        public IComponentCfg DefaultConfig()
        {
            // "HART" is also the ParentName that LevelMeterCfg gives its level meters by default,
            // so a default level meter finds this communicator.
            return new HartCfg("HART", this);
        }

        public IComponentCfg CmpntCfgFromCmpntEntity(Config.Entities.Component component)
        {
            return ComponentCfgBase.CreateFromDbEntity(HartCfg.Serializer, component, this);
        }
    }
}
