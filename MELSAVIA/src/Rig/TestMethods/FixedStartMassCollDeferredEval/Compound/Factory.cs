/*
 * Creates the compound component, its placeholder instance and its name-only configuration. It
 * takes every name from its own namespace.
 */
using System.Collections.Generic;
using MELSAVIA.Rig.Generic;

namespace MELSAVIA.Rig.TestMethods.FixedStartMassCollDeferredEval.Compound
{
  public class Factory : IComponentFactory
  {
    public string ClassName
    {
      get
      {
        // Strips the "MELSAVIA.Rig." prefix, giving
        // "TestMethods.FixedStartMassCollDeferredEval.Compound".
        return GetType().Namespace.Substring("MELSAVIA.Rig.".Length);
      }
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
      // The config name becomes "FixedStartMassCollDeferredEval.Compound". It uses the shared
      // name-only config type, so no test params are attached.
      return new Configs.NameOnly.TestMethodCfg(GetType().Namespace.Substring("MELSAVIA.Rig.TestMethods.".Length), this);
    }

    public IComponentCfg CmpntCfgFromCmpntEntity(Config.Entities.Component component)
    {
      return ComponentCfgBase.CreateFromDbEntity(Configs.NameOnly.TestMethodCfg.Serializer, component, this);
    }
  }
}
