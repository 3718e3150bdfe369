using System.Collections.Generic;
using System.Windows.Forms;
using System.Xml.Serialization;

using MELSAVIA.Rig.GenericDevices;
using MELSAVIA.Rig.Generic;
using Config.Entities;
using Results.Entities;
using Results;

using Common;

namespace MELSAVIA.Rig.Output.Printers.MultiLabel
{
  /// <summary>
  /// Handler for the MELSAVIA.Rig.Output.Printers.MultiLabel component.
  /// </summary>
  public class Factory : IComponentFactory
  {
    /// <summary>
    /// The component class name shared by all instances of this class.
    /// </summary>
    public string ClassName => GetType().Namespace.Substring("MELSAVIA.Rig.".Length);

    /// <summary>
    /// Class to string.
    /// </summary>
    /// <returns>Class to string.</returns>
    override public string ToString()
    {
      // The factory's string form is the class name, so anything listing factories by text shows
      // the same name as ClassName.
      return ClassName;
    }

    /// <summary>
    /// Used in configuration tool
    /// </summary>
    /// <returns>Dummy component.</returns>
    public IComponent DummyComponent()
    {
      // Built without a configuration, so printerCfg stays null and only configuration-time
      // members may be used on it.
      return new Printer();
    }

    /// <summary>
    /// Creates a new component of the class with the specified configuration.
    /// </summary>
    /// <param name="cfg">Configuration entity.</param>
    /// <param name="components">All components.</param>
    /// <returns>New component.</returns>
    public IComponent GetComponent(IComponentCfg cfg, IList<IComponent> components)
    {
      // The other components are not used; each instance depends only on its own configuration.
      return new Printer(cfg);
    }

    /// <summary>
    /// Creates a configuration entity for this component with default values.
    /// </summary>
    /// <returns>Configuration entity for this component.</returns>
    public IComponentCfg DefaultConfig()
    {
      // Default components are named from the namespace minus its "MELSAVIA.Rig.Output." prefix, a shorter
      // cut than ClassName takes.
      return new PrinterCfg(GetType().Namespace.Substring("MELSAVIA.Rig.Output.".Length), this);
    }

    /// <summary>
    /// Create cnfg entity from information stored in cmpnt entity.
    /// </summary>
    /// <param name="component">Cmpnt entity holding configuration.</param>
    /// <returns>Config entity.</returns>
    public IComponentCfg CmpntCfgFromCmpntEntity(Component component)
    {
      // Restores a saved configuration through the shared PrinterCfg serializer, so stored
      // entities must match the PrinterCfg field layout.
      return ComponentCfgBase.CreateFromDbEntity(PrinterCfg.Serializer, component, this);
    }
  }
}
