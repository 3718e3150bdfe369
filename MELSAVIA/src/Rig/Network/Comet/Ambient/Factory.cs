/*
 * Creates Ambient components and their AmbientCfg configs. DummyComponent and GetComponent build
 * Ambient instances, and DefaultConfig makes a config named after the class name.
 * CmpntCfgFromCmpntEntity rebuilds a config from a database entity through the shared AmbientCfg
 * serializer.
 */
using MELSAVIA.Rig.Generic;
using Common;

namespace MELSAVIA.Rig.Network.Comet.Ambient
{
  public class Factory : IComponentFactory
  {
    public string ClassName
    {
      // Drops the first 13 characters of the namespace, the length of "MELSAVIA.Rig.".
      get { return GetType().Namespace.Substring("MELSAVIA.Rig.".Length); }
    }
    public override string ToString()
    {
      return ClassName;
    }

    public IComponent DummyComponent()
    {
      return new Ambient();
    }
    public IComponent GetComponent(IComponentCfg cfg, System.Collections.Generic.IList<IComponent> components)
    {
      return new Ambient(cfg, components);
    }
    public IComponentCfg DefaultConfig()
    {
      // Example: the namespace MELSAVIA.Rig.Network.Comet.Ambient gives the name
      // Network.Comet.Ambient, the same text as ClassName.
      return new AmbientCfg(GetType().Namespace.Substring("MELSAVIA.Rig.".Length), this);
    }

    public IComponentCfg CmpntCfgFromCmpntEntity(Config.Entities.Component component)
    {
      return ComponentCfgBase.CreateFromDbEntity<AmbientCfg>(AmbientCfg.Serializer, component, this);
    }

  }
}
