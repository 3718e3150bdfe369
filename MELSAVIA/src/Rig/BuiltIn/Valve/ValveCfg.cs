/*
 * Holds the XML-serialized settings of one valve: its control-board bit, inversion, drawing
 * placement, category, open/close time, and an optional coupling to another valve with opening and
 * closing lags. Valve reads these when it is built, and its change handler later copies only
 * OpenCloseTime, LagOpening and LagClosing from a config with the same name.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Xml.Serialization;
using log4net;

using MELSAVIA.Rig.ControlBoard.Uni;

using Config.Entities;

using MELSAVIA.Rig.Generic;

using SchematicDrawing;

namespace MELSAVIA.Rig.BuiltIn.Valve
{
  /// <summary>
  /// Configuration of a valve component
  /// </summary>
  public class ValveCfg : ComponentCfgBase, IChildComponentCfg, IRouteBasedDrawingItem
  {
    /// <summary>
    /// Built once and shared by every instance through GetSerializer.
    /// </summary>
    public static XmlSerializer Serializer = XmlSerializer.FromTypes(new[] { typeof(ValveCfg) })[0];

    public override XmlSerializer GetSerializer()
    {
      return Serializer;
    }

    public IComponentCfgCtrl GetControl(IList<Component> cmpntEntities)
    {
      return new ValveCfgCtrl();
    }

    /// <summary>
    /// Valve rejects values outside 0..127 and shifts 1 left by this to make its mask.
    /// </summary>
    public int BitNr { get; set; }
    public bool Inverted { get; set; }
    public Shape Shape { get; set; }
    public int X { get; set; }
    public int Y { get; set; }
    public Sz Sz { get; set; }
    public Orient Orient { get; set; }
    public bool Flip { get; set; }
    public int LblX { get; set; }
    public int LblY { get; set; }
    public Orient LblOrient { get; set; }
    /// <summary>
    /// Left out of the XML; the private constructor starts both as empty lists.
    /// </summary>
    [XmlIgnore]
    public IList<GNode> GNodes { get; set; }
    [XmlIgnore]
    public IList<GEdge> EdgesToSet { get; set; }

    public ValveCategory Category;

    /// <summary>
    /// Seconds; SetValvesOp waits this long after the valve actually changes.
    /// </summary>
    public int OpenCloseTime;

    /// <summary>
    /// Empty means uncoupled; otherwise Valve looks up this name and throws if it is missing.
    /// </summary>
    public string CoupledToName;

    public bool InvertCouple;

    /// <summary>
    /// Seconds added to the coupled valve's switch time; a nonzero lag gets its own switch point.
    /// </summary>
    public int LagOpening;

    public int LagClosing;
    
    private ValveCfg()
    {
      GNodes = new List<GNode>();
      EdgesToSet = new List<GEdge>();
    } 

    public ValveCfg(IComponentFactory factory) : this()
    {
      Shape = Shape.Valve;
      Sz = Sz.L;
      Factory = factory;
      Name = "V";
      ParentName = "UniCB";
      BitNr = 0;
      Category = ValveCategory.None;
      OpenCloseTime = 1;
      Inverted = false;
      CoupledToName = string.Empty;
      InvertCouple = false;
      LagOpening = 0;
      LagClosing = 0;
    }

    public string ToString(int i)
    {
      return string.Format("{0}({1})  {2}[{3},{4}]  bit={5} inv={6} delay={7}s cat={8} coupled to={9} inv.couple={10} lagO={11}s lagC={12}s",
        Name, String.IsNullOrEmpty(ParentName) ? "-" : ParentName, Shape, X, Y, BitNr, Inverted ? "yes" : "no", 
        OpenCloseTime, Category, String.IsNullOrEmpty(CoupledToName) ? "-" : CoupledToName, InvertCouple ? "yes" : "no", LagOpening, LagClosing);
    }
  }
}
