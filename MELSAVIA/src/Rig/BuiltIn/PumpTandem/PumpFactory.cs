/*
 * Registers the pump tandem as "PumpTandem": dummies come from the parameterless constructor, real
 * tandems from a config, and saved entities are read back with the tandem's PumpCfg.Serializer.
 */
using System.Collections.Generic;
using MELSAVIA.Rig.Generic;

namespace MELSAVIA.Rig.BuiltIn.PumpTandem
{
    public class PumpFactory : IComponentFactory
    {
        public string ClassName { get { return "PumpTandem"; } }
        public override string ToString() { return ClassName; }
        public IComponent DummyComponent() { return new Pump(); }
        public IComponent GetComponent(IComponentCfg cfg, IList<IComponent> components) { return new Pump(cfg, components); }
        public IComponentCfg DefaultConfig() { return new PumpCfg(this); }
        public IComponentCfg CmpntCfgFromCmpntEntity(Config.Entities.Component component) { return ComponentCfgBase.CreateFromDbEntity(PumpCfg.Serializer, component, this); }
    }
}
