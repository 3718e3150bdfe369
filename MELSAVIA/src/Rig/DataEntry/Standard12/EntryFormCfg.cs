/*
 * Holds the XML-serializable settings of the Standard12 data-entry component. Its four flags
 * decide which forms Start opens and how the beginning form behaves. The type carries one shared
 * serializer and returns a new settings control.
 */
namespace MELSAVIA.Rig.DataEntry.Standard12
{
  using System.Collections.Generic;
  using System.Xml.Serialization;
  using Config.Entities;
  using Generic;

  public class EntryFormCfg : ComponentCfgBase, IComponentCfg
  {
    /// <summary>
    /// Built once and shared by every instance through GetSerializer.
    /// </summary>
    static public XmlSerializer Serializer = XmlSerializer.FromTypes(new[] { typeof(EntryFormCfg) })[0];

    public bool EnterSerialNrsAtTheEnd;
    public bool ShowCycleEndForm;
    public bool AlrenoExtensions;
    public bool PlusKeyIsOK;

    public override XmlSerializer GetSerializer()
    {
      return Serializer;
    }

    public IComponentCfgCtrl GetControl(System.Collections.Generic.IList<Component> cmpntEntities)
    {
      return new EntryFormCfgCtrl();
    }

    /// <summary>
    /// Sets the defaults: a fixed component name, an empty parent name and all four flags false.
    /// The public constructor chains to this one and then sets the factory.
    /// </summary>
    private EntryFormCfg() // for serializer use only
    {
      Name = "DataEntry-Standard-12";
      ParentName = string.Empty;
      EnterSerialNrsAtTheEnd = false;
      ShowCycleEndForm = false;
      AlrenoExtensions = false;
      PlusKeyIsOK = false;
    }

    public EntryFormCfg(IComponentFactory factory)
      : this()
    {
      Factory = factory;
    }

    public string ToString(int i)
    {
      return string.Format("Name={0}, EnterSNsAtTheEnd={1}, ShowEndForm={2}, AlrenoExt={3}", Name, EnterSerialNrsAtTheEnd, ShowCycleEndForm, AlrenoExtensions);
    }

  }
}
