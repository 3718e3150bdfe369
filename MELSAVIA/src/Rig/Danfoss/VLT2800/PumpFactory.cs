/*
 * Builds Pump components and PumpCfg configurations under the name ClassName returns, which
 * ToString also returns. A configuration read from a database entity goes through
 * ComponentCfgBase.CreateFromDbEntity with PumpCfg.Serializer and this factory.
 */
using System.Collections.Generic;
using Common;
using MELSAVIA.Rig.Generic;

namespace MELSAVIA.Rig.Danfoss.VLT2800
{
  public class PumpFactory : IComponentFactory
  {
    public string ClassName { get { return "Pump-Danfoss-VLT2800"; } }
    public override string ToString() { return ClassName; }

    public IComponent DummyComponent()
    {
      return new Pump();
    }

    public IComponent GetComponent(IComponentCfg cfg, IList<IComponent> components)
    {
      return new Pump(cfg, components);
    }

    public IComponentCfg DefaultConfig() { return new PumpCfg(this); }

    public IComponentCfg CmpntCfgFromCmpntEntity(Config.Entities.Component component)
    {
      return ComponentCfgBase.CreateFromDbEntity(PumpCfg.Serializer, component, this);
    }
  }
}
