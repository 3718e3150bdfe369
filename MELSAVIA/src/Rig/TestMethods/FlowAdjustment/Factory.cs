using System.Collections.Generic;
using System.Xml.Serialization;
using MELSAVIA.Rig.Configs.NameOnly;
using MELSAVIA.Rig.Generic;

namespace MELSAVIA.Rig.TestMethods.FlowAdjustment
{
  public class Factory : IComponentFactory
  {
    public string ClassName
    {
      // Strips the "MELSAVIA.Rig." prefix of the namespace to form the class name.
      get { return this.GetType().Namespace.Substring("MELSAVIA.Rig.".Length); }
    }

    public override string ToString()
    {
      return ClassName;
    }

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
      // The default config name is the namespace without its "MELSAVIA.Rig.TestMethods." prefix characters, which differs
      // from ClassName's "MELSAVIA.Rig." cut.
      return new TestMethodCfg(this.GetType().Namespace.Substring("MELSAVIA.Rig.TestMethods.".Length), this);
    }

    public IComponentCfg CmpntCfgFromCmpntEntity(Config.Entities.Component component)
    {
      return ComponentCfgBase.CreateFromDbEntity(TestMethodCfg.Serializer, component, this);
    }
  }
}
