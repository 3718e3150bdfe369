using System.Collections.Generic;

using Config.Entities;

using MELSAVIA.Rig.Generic;


namespace MELSAVIA.Rig.Uni.RegValveAnalog
{
  public class Factory : IComponentFactory
  {
    /// <summary>
    /// Drops "MELSAVIA.Rig.Uni." from the namespace ("RegValveAnalog"), so the class name depends
    /// on the namespace prefix keeping exactly that length.
    /// </summary>
    public string ClassName { get { return GetType().Namespace.Substring("MELSAVIA.Rig.Uni.".Length); } }
    public override string ToString() { return ClassName; }

    public IComponent DummyComponent() { return new RegValve(); }

    public IComponent GetComponent( IComponentCfg cfg, IList< IComponent> components)
    {
      return new RegValve( cfg, components);
    }

    /// <summary>
    /// New configurations start with the name "VR" and the defaults set by the RegValveCfg
    /// constructor.
    /// </summary>
    public IComponentCfg DefaultConfig() { return new RegValveCfg( "VR", this); }

    public IComponentCfg CmpntCfgFromCmpntEntity( Component component)
    {
      return ComponentCfgBase.CreateFromDbEntity( RegValveCfg.Serializer, component, this);
    }
  }
}
