using System.Collections.Generic;


using MELSAVIA.Rig.Configs.NameOnly;
using MELSAVIA.Rig.Generic;

namespace MELSAVIA.Rig.TestMethods.StandingStart.Compound
{
  public class Factory: IComponentFactory
  {
    public string ClassName
    {
      // Takes everything after the "MELSAVIA.Rig." prefix of the namespace, so renaming the namespace changes the
      // class name.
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
      // The default config name is cut after the "MELSAVIA.Rig.TestMethods." prefix of the namespace, with no ".Single" stripping
      // as in the single variant.
      return new TestMethodCfg(GetType().Namespace.Substring("MELSAVIA.Rig.TestMethods.".Length), this);
    }

    public IComponentCfg CmpntCfgFromCmpntEntity(Config.Entities.Component component)
    {
      return ComponentCfgBase.CreateFromDbEntity(TestMethodCfg.Serializer, component, this);
    }

    #endregion
  }
}
