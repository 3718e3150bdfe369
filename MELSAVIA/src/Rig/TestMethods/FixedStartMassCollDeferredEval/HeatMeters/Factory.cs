/*
 * Creates the heat-meter component and its configuration, taking names from its own namespace. The
 * configuration type it uses carries test parameters.
 */
using System.Collections.Generic;
using MELSAVIA.Rig.Generic;

namespace MELSAVIA.Rig.TestMethods.FixedStartMassCollDeferredEval.HeatMeters
{
  public class Factory : IComponentFactory
  {
    public string ClassName
    {
      get
      {
        // Gives "TestMethods.FixedStartMassCollDeferredEval.HeatMeters".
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
      // Uses this namespace's TestMethodCfg, which carries TestParams, under the name
      // "FixedStartMassCollDeferredEval.HeatMeters".
      return new TestMethodCfg(GetType().Namespace.Substring("MELSAVIA.Rig.TestMethods.".Length), this);
    }

    public IComponentCfg CmpntCfgFromCmpntEntity(Config.Entities.Component component)
    {
      // Must use the serializer of the same TestMethodCfg type that DefaultConfig creates.
      return ComponentCfgBase.CreateFromDbEntity(TestMethodCfg.Serializer, component, this);
    }
  }
}
