using System.Collections.Generic;
using Common;
using MELSAVIA.Boxes;
using MELSAVIA.Rig.Generic;
using MELSAVIA.Rig.GenericDevices;
using MELSAVIA.Rig.ControlBoard.Uni;
using MELSAVIA.Rig.Uni.RegValve;
using MELSAVIA.Rig.Uni.FlowMeter;
using MELSAVIA.Rig.Uni.FlowMetersInParallel;

namespace MELSAVIA.Rig.Uni.RegValveTandem
{
    public class Factory : IComponentFactory
    {
        public string ClassName
        {
            // Drops "MELSAVIA.Rig.Uni." from the namespace ("RegValveTandem"), so the class name depends on the
            // namespace prefix keeping exactly that length; renaming the namespace root changes
            // every stored class name.
            get { return this.GetType().Namespace.Substring("MELSAVIA.Rig.Uni.".Length); }
        }

        public override string ToString()
        {
            return this.ClassName;
        }

        public IComponent DummyComponent()
        {
            return new RegValveTandem();
        }

        public IComponent GetComponent(IComponentCfg cfg, IList<IComponent> components)
        {
            return new RegValveTandem(cfg, components);
        }

        public IComponentCfg DefaultConfig()
        {
            // A fresh default configuration is always named "VR".
            return new RegValveTandemCfg("VR", this);
        }

        public IComponentCfg CmpntCfgFromCmpntEntity(Config.Entities.Component component)
        {
            return ComponentCfgBase.CreateFromDbEntity(RegValveTandemCfg.Serializer, component, this);
        }
    }
}
