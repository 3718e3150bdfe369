/*
 * Holds the serializable settings of the analog regulating valve, together with its position and
 * label placement on the schematic drawing. The public constructor fills in the defaults used for
 * a new valve. The static serializer reads stored component entities back into this type. The
 * drawing nodes are kept out of the XML.
 */
using System;
using System.Collections.Generic;
using System.Xml.Serialization;

using Common;

using Config.Entities;

using SchematicDrawing;

using MELSAVIA.Rig.Generic;


namespace MELSAVIA.Rig.Uni.RegValveAnalog
{
  public class RegValveCfg : ComponentCfgBase, IChildComponentCfg, IDrawingItemWithSetpoint
  {
    public ValveCategory Category;
    public int StableTimeMs;
    public int FlowStableSec;
    public bool StoredPositionReuse;

    public override XmlSerializer GetSerializer() { return Serializer; }

    public IComponentCfgCtrl GetControl( IList< Component> cmpntEntities) { return new RegValveCfgCtrl(); }

    #region Drawing

    public Shape Shape { get; set; }
    public int X { get; set; }
    public int Y { get; set; }
    public Sz Sz { get; set; }
    public Orient Orient { get; set; }
    public bool Flip { get; set; }

    public int LblX { get; set; }
    public int LblY { get; set; }
    public Orient LblOrient { get; set; }

    public int SetpX { get; set; }
    public int SetpY { get; set; }
    public Orient SetpOrient { get; set; }
    public string SetpFormat { get; set; }
    public Unit SetpUnit { get; set; }

    [XmlIgnore]
    public IList< GNode> GNodes { get; set; }

    #endregion Drawing

    /// <summary>
    /// Converts milliseconds into 50 ms steps counted from 200 ms: the default 500 gives 6, 200
    /// gives 0 and 1500 gives 26.
    /// </summary>
    public int StableTime { get { return ( StableTimeMs - 200)/50; } }

    /// <summary>
    /// Parameterless constructor that XmlSerializer needs; GNodes is XmlIgnore, so it starts here
    /// as an empty list.
    /// </summary>
    private RegValveCfg() : base() { GNodes = new List< GNode> (); }

    public RegValveCfg( string name, IComponentFactory factory)
      : this()
    {
      Shape = Shape.RegV;
      Sz = Sz.L;
      SetpFormat = "{0:F0} %";
      SetpUnit = Unit.Percent;

      // Defaults to parent "CB", an output valve, 500 ms stable time and 5 s flow stability.
      Name = name;
      Factory = factory;
      ParentName = "CB";
      Category = ValveCategory.Output;
      StableTimeMs = 500;
      FlowStableSec = 5;
      StoredPositionReuse = false;
    }

    /// <summary>
    /// Created once and shared by GetSerializer and the factory's database loading.
    /// </summary>
    public static XmlSerializer Serializer = XmlSerializer.FromTypes( new Type[] { typeof( RegValveCfg) })[ 0];

    public string ToString( int i)
    {
      // An empty parent name is shown as "-".
      return string.Format( "Name={0} ({1}), Cat.={2}, StabTm={3}ms, FlowStable={4}s, PosReuse={5}",
        Name, string.IsNullOrEmpty( ParentName) ? "-" : ParentName, Category, StableTimeMs, FlowStableSec, StoredPositionReuse);
    }
  }
}
