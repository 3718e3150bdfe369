using System.Collections.Generic;
using Common;
using MELSAVIA.Rig.Generic;
using Config.Entities;

namespace MELSAVIA.Rig.Output.FileWriters.XmlBatch {
  /// <summary>
  /// Factory for XML file writers.
  /// </summary>
  public class FactorySingle : IComponentFactory {
    /// <summary>
    /// Full class name of this component factory.
    /// </summary>
    public string ClassName { get { return GetType().Namespace.Substring("MELSAVIA.Rig.".Length) + ".Single"; } }

    /// <summary>
    /// Full class name of this component factory.
    /// </summary>
    /// <returns>full name of this component factory class</returns>
    public override string ToString() { return ClassName; }

    /// <summary>
    /// Create a dummy XmlWriter for validation purpose.
    /// </summary>
    /// <returns>dummy XmlWriter</returns>
    public IComponent DummyComponent() { return new Writer(); }

    /// <summary>
    /// Setup a Writer component.
    /// </summary>
    /// <param name="cfg">configuration</param>
    /// <param name="components">list of other components 
    /// this component is connected to</param>
    /// <returns>Writer component references</returns>
    public IComponent GetComponent(IComponentCfg cfg,
      IList<IComponent> components) { return new Writer(cfg); }

    /// <summary>
    /// Create a default XmlWriter configuration.
    /// </summary>
    /// <returns>XmlWriter configuration</returns>
    public IComponentCfg DefaultConfig() {
      // Every new default configuration starts with the default meters kind.
      return new WriterCfg("FileWriter.XmlBatch", this, default(MetersKind));
    } //DefaultConfig

    /// <summary>
    /// Create component configuration instance from
    /// component configuration entity from database.
    /// </summary>
    /// <param name="component">configuration db entity</param>
    /// <returns>component configuration instance</returns>
    public IComponentCfg CmpntCfgFromCmpntEntity(Component component) {
      // Built from the stored entity through the WriterCfg serializer.
      IComponentCfg cfg = ComponentCfgBase.CreateFromDbEntity(WriterCfg.Serializer,
        component, this);
      (cfg as WriterCfg).MetersKind = default(MetersKind);
      // The meters kind is reset to its default after loading, so any stored value is not kept.
      return cfg;
    } //CmpntCfgFromCmpntEntity
  } //FactorySingle
} //Rig.Output.FileWriters.XmlBatch
