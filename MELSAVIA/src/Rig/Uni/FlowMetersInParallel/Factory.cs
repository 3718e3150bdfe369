using System.Collections.Generic;
using MELSAVIA.Rig.Generic;

namespace MELSAVIA.Rig.Uni.FlowMetersInParallel
{
    // Everything that keeps information needed for run-time

    public class Factory : IComponentFactory
    {
        /// <summary>
        /// The class name is the namespace without "MELSAVIA.Rig.Uni." ("FlowMetersInParallel"), so
        /// it follows any rename of this namespace.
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
            // The parallel meter uses the same config type and run-time component as a single
            // meter. The two meters are shown only in its default name.
            return new FlowMeterCfg(this, "I11+I12");
        }

        public IComponentCfg CmpntCfgFromCmpntEntity(Config.Entities.Component component)
        {
            return ComponentCfgBase.CreateFromDbEntity(FlowMeterCfg.Serializer, component, this);
        }
    }
}
