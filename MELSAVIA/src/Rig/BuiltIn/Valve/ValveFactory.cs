using System.Collections.Generic;
using MELSAVIA.Rig.Generic;

namespace MELSAVIA.Rig.BuiltIn.Valve
{
    /// <summary>
    /// Factory for the valve driven by one bit of its parent control board; the tank settings panel
    /// offers the entities of this factory as drain valves.
    /// </summary>
    public class ValveFactory : IComponentFactory
    {
        public string ClassName { get { return "Valve"; } }
        public override string ToString() { return ClassName; }
        public IComponent DummyComponent() { return new Valve(); }
        public IComponent GetComponent(IComponentCfg cfg, IList<IComponent> components) { return new Valve(cfg, components); }
        public IComponentCfg DefaultConfig() { return new ValveCfg(this); }
        public IComponentCfg CmpntCfgFromCmpntEntity(Config.Entities.Component component) { return ComponentCfgBase.CreateFromDbEntity(ValveCfg.Serializer, component, this); }
    }
}
