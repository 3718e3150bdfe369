using System.Collections.Generic;
using MELSAVIA.Rig.Generic;

namespace MELSAVIA.Rig.Uni.FlowMeter 
{
    // Everything that keeps information needed for run-time
    public class Factory : IComponentFactory
    {
        /// <summary>
        /// The class name is the namespace with its first 12 characters removed. Renaming the
        /// namespace changes the stored class name.
        /// </summary>
        public string ClassName { get { return this.GetType().Namespace.Substring(12); } }

        public override string ToString()
        {
            return ClassName;
        }

        public IComponent DummyComponent()
        {
            return new FlowMeter();
        }

        public IComponent GetComponent(IComponentCfg cfg, IList<IComponent> components)
        {
            return new FlowMeter(cfg, components); 
        }

        public IComponentCfg DefaultConfig() 
        {
            // The default config is named "I" and is placed under the parent "UniCB" by the
            // FlowMeterCfg constructor.
            return new FlowMeterCfg(this, "I");
        }

        public IComponentCfg CmpntCfgFromCmpntEntity(Config.Entities.Component component)
        {
            return ComponentCfgBase.CreateFromDbEntity(FlowMeterCfg.Serializer, component, this);
        }
    }
}
