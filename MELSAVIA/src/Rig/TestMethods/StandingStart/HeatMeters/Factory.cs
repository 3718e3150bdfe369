using System.Collections.Generic;
using System.Xml.Serialization;

using MELSAVIA.Rig.Generic;

namespace MELSAVIA.Rig.TestMethods.StandingStart.HeatMeters
{
  public class Factory: IComponentFactory
  {
    public string ClassName
    {
      // Takes everything after the "MELSAVIA.Rig." prefix of the namespace, so the class name follows the namespace
      // text.
      get { return GetType().Namespace.Substring("MELSAVIA.Rig.".Length); }
    }

    public override string ToString()
    { return ClassName; }

    #region IComponentFactory members

    public IComponent DummyComponent()
    {
      return new Component();
    }

    public IComponent GetComponent(IComponentCfg cfg, IList<IComponent> components)
    {
      return new Component(cfg);
    }

    public IComponentCfg DefaultConfig()
    {
      // The default config name is cut after the "MELSAVIA.Rig.TestMethods." prefix of the namespace, so it changes if the
      // namespace does.
      return new TestMethodCfg(GetType().Namespace.Substring("MELSAVIA.Rig.TestMethods.".Length), this);
    }

    public IComponentCfg CmpntCfgFromCmpntEntity(Config.Entities.Component component)
    {
      return ComponentCfgBase.CreateFromDbEntity(TestMethodCfg.Serializer, component, this);
    }

    #endregion
  }
}
