using System.Collections.Generic;
using Config.Entities;
using MELSAVIA.Rig.Generic;

namespace MELSAVIA.Rig.Modbus.Common;

public class Factory : IComponentFactory {

  /// <summary>
  /// Drops the "MELSAVIA.Rig." prefix of the namespace, so this yields
  /// "Modbus.Common" as the class name.
  /// </summary>
  public string ClassName => GetType().Namespace.Substring("MELSAVIA.Rig.".Length);

  public override string ToString() => ClassName;

  /// <summary>
  /// A parameterless instance with no configuration.
  /// </summary>
  public IComponent DummyComponent() => new Modbus();

  public IComponent GetComponent(IComponentCfg cfg, IList<IComponent> components) =>
    new Modbus(cfg);

  /// <summary>
  /// New configs start with the name "Modbus", which matches the default ParentName of AmbientCfg.
  /// </summary>
  public IComponentCfg DefaultConfig() => new ModbusCfg("Modbus", this);

  public IComponentCfg CmpntCfgFromCmpntEntity(Component component) =>
    ComponentCfgBase.CreateFromDbEntity(ModbusCfg.Serializer, component, this);

} // class Factory
