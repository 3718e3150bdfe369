using System.Collections.Generic;
using MELSAVIA.Rig.Generic;

namespace MELSAVIA.Rig.Uni.FlowMeter 
{
    // Everything that keeps information needed for run-time
    public class Factory : IComponentFactory
    {
        /// <summary>
        /// The class name is the namespace without "MELSAVIA.Rig.Uni.", i.e. "FlowMeter". Renaming
        /// the namespace changes the stored class name.
        /// </summary>
        public string ClassName { get { return this.GetType().Namespace.Substring("MELSAVIA.Rig.Uni.".Length); } }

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
