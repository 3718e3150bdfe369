/*
 * Builds the Enhanced printer component for compound meters and its configuration, so the
 * component registry can create, default and reload it. DefaultConfig tags a fresh PrinterCfg with
 * MetersKind.Compound, GetComponent wraps a given config in a Printer, and CmpntCfgFromCmpntEntity
 * rebuilds the config from a stored entity through the shared PrinterCfg serializer.
 */
using System.Drawing.Printing;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Xml.Serialization;
using log4net;
using Config.Entities;
using MELSAVIA.Rig.GenericDevices;
using MELSAVIA.Rig.Generic;
using Common;
using Results.Output.Printers.Enhanced;
using Results.Entities;

namespace MELSAVIA.Rig.Output.Printers.Enhanced
{
  public class FactoryCompound : IComponentFactory
  {
    public string ClassName
    {
      // The namespace minus "MELSAVIA.Rig." plus the suffix gives
      // "Output.Printers.Enhanced.Compound". Moving the class changes this stored name.
      get { return GetType().Namespace.Substring("MELSAVIA.Rig.".Length) + ".Compound"; }
    }

    public override string ToString()
    {
      return ClassName;
    }

    /// <summary>
    /// The returned Printer has no config attached.
    /// </summary>
    public IComponent DummyComponent()
    {
      return new Printer();
    }

    /// <summary>
    /// The components list is not used; only cfg is passed on to the Printer.
    /// </summary>
    public IComponent GetComponent(IComponentCfg cfg, IList<IComponent> components)
    {
      return new Printer(cfg);
    }

    public IComponentCfg DefaultConfig()
    {
      return new PrinterCfg("Printer.Enhanced.Compound", this, MetersKind.Compound);  
    }

    public IComponentCfg CmpntCfgFromCmpntEntity(Component component)
    {
      return ComponentCfgBase.CreateFromDbEntity(PrinterCfg.Serializer, component, this);
    }


  }
}
