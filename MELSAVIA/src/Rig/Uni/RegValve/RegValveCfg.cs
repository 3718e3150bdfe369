/*
 * Holds a regulating valve's serializable settings: board index, category, ADC calibration for the
 * closed and open positions, stability timing and schematic layout. The public constructor chains
 * to the private parameterless one, which only creates the node list, and then fills in the
 * defaults for a new valve whose parent is named UniCB. ToString(int) formats these settings for
 * logging.
 */
using System.Collections.Generic;
using System.Xml.Serialization;
using log4net;
using MELSAVIA.Rig.Generic;
using Common;
using SchematicDrawing;

namespace MELSAVIA.Rig.Uni.RegValve {
  public class RegValveCfg : ComponentCfgBase, IChildComponentCfg, IDrawingItemWithSetpoint {
    // Members
    public static XmlSerializer Serializer = XmlSerializer.FromTypes(new[] { typeof(RegValveCfg) })[0];
    public int Idx1;
    public ValveCategory Category;
    public int AdcValueClosed;
    public int AdcValueOpen;
    public int StableTimeMs;          // default 500ms
    /// <summary>
    /// Example: the default of 500 ms gives (500-200)/50 = 6. Integer division truncates toward
    /// zero, so values below 250 ms give 0 and values of 150 ms or less give negative results.
    /// </summary>
    public int StableTime { get { return (StableTimeMs - 200) / 50; } }
    public int FlowStableSec;         // default 5s
    public bool StoredPositionReuse;  // default false

    // Serialization
    public override XmlSerializer GetSerializer() { return Serializer; }
    public IComponentCfgCtrl GetControl(IList<Config.Entities.Component> cmpntEntities) { 
      return new RegValveCfgCtrl();
    }

    // Setpoint 
    public string SetpFormat { get; set; }

    public Unit SetpUnit { get; set; }

    // IDrawingItem members
    public SchematicDrawing.Shape Shape { get; set; }
    public int X { get; set; }
    public int Y { get; set; }
    public SchematicDrawing.Sz Sz { get; set; }
    public Orient Orient { get; set; }
    public bool Flip { get; set; }
    public int LblX { get; set; }
    public int LblY { get; set; }
    public Orient LblOrient { get; set; }
    public int SetpX { get; set; }
    public int SetpY { get; set; }
    public Orient SetpOrient { get; set; }
    [XmlIgnore] public IList<GNode> GNodes { get; set; }

    private RegValveCfg() : base() { GNodes = new List<GNode>(); }

    public RegValveCfg(string name, IComponentFactory factory) : this() {

      Shape = SchematicDrawing.Shape.RegV;
      Sz = SchematicDrawing.Sz.M;

      SetpFormat = "{0:F0} %";
      SetpUnit = Unit.PctRng;
      Name = name;
      this.Factory = factory;
      ParentName = "UniCB";
      Category = ValveCategory.Output;
      Idx1 = 1;
      // Default calibration: ADC 100 when closed and 500 when open, so Position reads 50% at a
      // reading of 300.
      AdcValueClosed=100;
      AdcValueOpen=500;
      StableTimeMs=500;
      FlowStableSec=5;
      StoredPositionReuse=false;

      LblX = 38;
      SetpX = 38;
      SetpY = 22;

    }

    public string ToString(int i) {
      return $"Name={Name} ({(string.IsNullOrEmpty(ParentName) ? "-" : ParentName)}), Idx1={Idx1}, " +
        $"Cat.={Category}, ADC-Closed={AdcValueClosed}, ADC-Open={AdcValueOpen}, StabTm={StableTimeMs}ms, FlowStable={FlowStableSec}s, PosReuse={StoredPositionReuse}";
    }
  }
}
