/*
 * Holds the settings of one VLT2800 pump: serial line and bus parameters, protocol choice, route
 * bit, and its position and look in the schematic drawing. Public fields and properties are
 * written to and read from XML through one shared serializer. The public constructor fills
 * defaults for a newly added pump. Pump reads these values in Initialize and when it builds
 * telegrams.
 */
using System.Collections.Generic;
using System.Xml.Serialization;
using System.IO.Ports;
using Common;
using Config.Entities;
using SchematicDrawing;
using MELSAVIA.Rig.Generic;


namespace MELSAVIA.Rig.Danfoss.VLT2800
{
  public class PumpCfg : ComponentCfgBase, IComponentCfg, IRouteBasedDrawingItem, IDrawingItem, IDrawingItemWithSetpoint
  {
    #region Fields

    // start of serialization
    public int Delay;
    /// <summary>
    /// Selects the 13-byte CRC telegram (Modbus) or the 8-byte checksum telegram that Pump builds.
    /// </summary>
    public PumpProtocol Protocol;
    /// <summary>
    /// Cast to a single byte in each telegram, so only values 0 to 255 arrive unchanged.
    /// </summary>
    public int BusAddress;
    /// <summary>
    /// Pump opens the port named "COM" followed by this number.
    /// </summary>
    public int ComPortNr;
    public int BaudRate;
    public Parity Parity;
    public int DataBits;
    public StopBits StopBits;
    // end of serialization

    #endregion


    #region Constructor & Factory

    private PumpCfg() : base()
    {
      // The XmlIgnore lists are not restored from XML, so they are created here for both
      // construction paths.
      GNodes = new List<GNode>();
      EdgesToSet = new List<GEdge>();
    }

    public PumpCfg(IComponentFactory factory) : this()
    {
      Shape = SchematicDrawing.Shape.PumpFM;
      Sz = Sz.M;
      // Shows the setpoint without decimals, e.g. 42.6 becomes "43 %".
      SetpFormat = "{0:F0} %";
      SetpUnit = Unit.Percent;

      Name = "Pump-Danfoss";
      Factory = factory;
      ParentName = string.Empty;
      // ToString labels this value in seconds.
      Delay = 1;

      ComPortNr = 3;
      Protocol = PumpProtocol.FC;
      BusAddress = 1;
      BaudRate = 9600;
      DataBits = 8;
      Parity = Parity.Even;
      StopBits = StopBits.One;
    }

    #endregion


    #region ToString


    /// <summary>
    /// The argument is not used; Pump.ToString passes -1.
    /// </summary>
    public string ToString(int i) => $"Name={Name}, Delay={Delay}s, Protocol={Protocol}, BusAddress={BusAddress}, Com{ComPortNr}, {BaudRate}Bd, {DataBits}-bits, parity={Parity}, stopBits={StopBits}";

    #endregion


    #region IComponentCfg


    /// <summary>
    /// Built once for the type and shared by all instances through GetSerializer.
    /// </summary>
    public static XmlSerializer Serializer = XmlSerializer.FromTypes(new[] { typeof(PumpCfg) })[0];
    public override XmlSerializer GetSerializer() => Serializer;

    public IComponentCfgCtrl GetControl(IList<Component> cmpntEntities) { return new PumpCfgCtrl(); }

    #endregion


    #region IDevice Members

    /// <summary>
    /// Route bit that Pump turns into its Mask when it initializes.
    /// </summary>
    public int BitNr { get; set; }
    public bool Inverted { get; set; }

    #endregion


    #region IRouteBasedDrawingItem Members

    public Shape Shape { get; set; }
    public int X { get; set; }
    public int Y { get; set; }
    public Sz Sz { get; set; }
    public Orient Orient { get; set; }
    public bool Flip { get; set; }
    public int LblX { get; set; }
    public int LblY { get; set; }
    public Orient LblOrient {get; set;}
    public int SetpX { get; set; }
    public int SetpY { get; set; }
    public Orient SetpOrient { get; set; }
    public string SetpFormat { get; set; }
    public Unit SetpUnit { get; set; }
    [XmlIgnore]
    public IList<GNode> GNodes { get; set; }
    [XmlIgnore]
    public IList<GEdge> EdgesToSet { get; set; }

    #endregion
  }
}
