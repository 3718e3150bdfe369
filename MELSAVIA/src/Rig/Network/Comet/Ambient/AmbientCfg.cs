/*
 * Holds the sensor's network settings, which are serialized to XML through a single serializer
 * shared by the type, and creates the control that edits them.
 */
using System.Collections.Generic;
using System.Xml.Serialization;
using Common;
using MELSAVIA.Rig.Generic;

namespace MELSAVIA.Rig.Network.Comet.Ambient
{
  using Entities = Config.Entities;

  public class AmbientCfg : ComponentCfgBase, IComponentCfg
  {
    public static XmlSerializer Serializer = XmlSerializer.FromTypes(new[] { typeof(AmbientCfg) })[0];


    // Network configuration
    public string IPAddress;
    public int TcpPort;
    public string SerialNr;

    public override XmlSerializer GetSerializer()
    {
      return Serializer;
    }

    public IComponentCfgCtrl GetControl(IList<Entities.Component> cmpntEntities)
    {
      return new AmbientCfgCtrl();
    }

    private AmbientCfg() : base() { }
    /// <summary>
    /// New configurations default to TCP port 502, a fixed address and an empty serial number.
    /// ToString ignores its argument.
    /// </summary>
    public AmbientCfg(string name, IComponentFactory factory) : base()
    {
      Name = name;
      Factory = factory;

      IPAddress = "192.168.0.123";
      TcpPort = 502;
      SerialNr = string.Empty;
    }

    public string ToString(int i)
    {
      return string.Format("Name={0}, IP={1}, Port={2}, s/n={3}", Name, IPAddress, TcpPort, SerialNr);
    }
  }
}
