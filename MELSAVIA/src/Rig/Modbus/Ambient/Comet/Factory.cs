using System.Collections.Generic;
using Config.Entities;

namespace MELSAVIA.Rig.Modbus.Ambient.Comet;

using Generic;
using GenericDevices;

public class Factory : IComponentFactory {

  /// <summary>
  /// Drops the "MELSAVIA.Rig." prefix of the namespace to give the class name, which parents and
  /// children match on.
  /// </summary>
  public string ClassName => GetType().Namespace.Substring("MELSAVIA.Rig.".Length);

  public override string ToString() => ClassName;

  /// <summary>
  /// A parameterless instance whose configuration stays null.
  /// </summary>
  public IComponent DummyComponent() => new Ambient();

  public IComponent GetComponent(IComponentCfg cfg, IList<IComponent> components) =>
    new Ambient(cfg, components);

  public IComponentCfg DefaultConfig() => new AmbientCfg(this);

  /// <summary>
  /// Rebuilds the configuration from the XML stored in the component entity.
  /// </summary>
  public IComponentCfg CmpntCfgFromCmpntEntity(Component component) =>
    ComponentCfgBase.CreateFromDbEntity(AmbientCfg.Serializer, component, this);

} // class Factory
