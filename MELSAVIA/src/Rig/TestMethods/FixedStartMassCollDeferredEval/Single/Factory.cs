/*
 * Creates the single-variant component, its placeholder instance and its name-only configuration.
 * Names come from the factory's namespace.
 */
using System;
using System.Collections.Generic;
using MELSAVIA.Rig.Generic;

namespace MELSAVIA.Rig.TestMethods.FixedStartMassCollDeferredEval.Single
{
  public class Factory : IComponentFactory
  {
    public string ClassName
    {
      get
      {
        // Gives "TestMethods.FixedStartMassCollDeferredEval.Single", keeping the suffix.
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
      // Removing ".Single" makes the config name the bare "FixedStartMassCollDeferredEval". The
      // other two variants keep their suffixes.
      return new Configs.NameOnly.TestMethodCfg(GetType().Namespace.Substring("MELSAVIA.Rig.TestMethods.".Length).Replace(".Single",""),this);
    }

    public IComponentCfg CmpntCfgFromCmpntEntity(Config.Entities.Component component)
    {
      return ComponentCfgBase.CreateFromDbEntity(Configs.NameOnly.TestMethodCfg.Serializer, component, this);
    }
  }
}
