using System.Collections.Generic;
using MELSAVIA.Rig.Generic;
using Common;
using log4net;

namespace MELSAVIA.Rig.Output.Printers.OnePerMeter
{
  /// <summary>
  /// Factory for printers of compound meters; the default config is named
  /// "Printer.OnePerMeter.Compound" and carries MetersKind.Compound.
  /// </summary>
  public class FactoryCompound : IComponentFactory
  {
    /// <summary>
    /// Substring("MELSAVIA.Rig.".Length) drops the "MELSAVIA.Rig." prefix of the namespace, so ClassName breaks if the
    /// namespace is shorter than that prefix.
    /// </summary>
    public string ClassName { get { return GetType().Namespace.Substring("MELSAVIA.Rig.".Length) + ".Compound"; } }
    public override string ToString() { return ClassName; }
    public IComponent DummyComponent() { return new Printer(); }
    public IComponent GetComponent(IComponentCfg cfg, IList<IComponent> components) { return new Printer(cfg); }
    public IComponentCfg DefaultConfig() { return new PrinterCfg("Printer.OnePerMeter.Compound", this, MetersKind.Compound); }
    public IComponentCfg CmpntCfgFromCmpntEntity(Config.Entities.Component component) { return ComponentCfgBase.CreateFromDbEntity(PrinterCfg.Serializer, component, this); }
  }
}
