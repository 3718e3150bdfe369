using System.Collections.Generic;
using System.ComponentModel.Composition;
using Common;
using Config.Entities;
using log4net;
using MELSAVIA.Rig.Generic;

namespace MELSAVIA.Rig.Uni.RegValve
{
    /// 
    ///   Factory of Regulation Valve
    ///   
    [Export(typeof(IComponentFactory))]
    public class Factory : IComponentFactory  
    {
        /// <summary>
        /// Drops "MELSAVIA.Rig.Uni." from the namespace ("RegValve"), so the name depends on the
        /// namespace prefix keeping that exact length; renaming the root namespace changes every class name.
        /// </summary>
        public string ClassName => GetType().Namespace.Substring("MELSAVIA.Rig.Uni.".Length);

        public override string ToString()
        {
            return ClassName;
        }

        /// <summary>
        /// Built without a config, so it has nothing to drive; it serves only where a placeholder
        /// component is needed.
        /// </summary>
        public IComponent DummyComponent()
        {
            return new RegValve();
        }

        public IComponent GetComponent(IComponentCfg cfg, IList<IComponent> components)
        {
            return new RegValve(cfg, components);
        }

        public IComponentCfg DefaultConfig()
        {
            // Default config named "VR"; the caller may rename it.
            return new RegValveCfg("VR", this);
        }

        public IComponentCfg CmpntCfgFromCmpntEntity(Component component)
        {
            return ComponentCfgBase.CreateFromDbEntity(RegValveCfg.Serializer, component, this);
        }

    }
}
