/*
 * Creates OnePerMeter Printer components for the Single meters kind. The default config is named
 * "Printer.OnePerMeter.Single" and tagged MetersKind.Single.
 */
using System.Collections.Generic;
using System.Linq;
using MELSAVIA.Rig.Generic;
using Common;
using log4net;

namespace MELSAVIA.Rig.Output.Printers.OnePerMeter
{
  public class FactorySingle : IComponentFactory
  {
    /// <summary>
    /// Cutting the "MELSAVIA.Rig." prefix from this namespace gives
    /// "Output.Printers.OnePerMeter.Single".
    /// </summary>
    public string ClassName { get { return GetType().Namespace.Substring("MELSAVIA.Rig.".Length) + ".Single"; } }
    public override string ToString() { return ClassName; }
    public IComponent DummyComponent() { return new Printer(); }
    public IComponent GetComponent(IComponentCfg cfg, IList<IComponent> components) { return new Printer(cfg); }
    public IComponentCfg DefaultConfig() { return new PrinterCfg("Printer.OnePerMeter.Single", this, MetersKind.Single); }
    /// <summary>
    /// MetersKind is XmlIgnore'd, so it is not restored by this step.
    /// </summary>
    public IComponentCfg CmpntCfgFromCmpntEntity(Config.Entities.Component component) { return ComponentCfgBase.CreateFromDbEntity(PrinterCfg.Serializer, component, this); }
  }
}
