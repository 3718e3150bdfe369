/*
 * Holds a pump's persisted settings (name, parent board, bit number and delay) together with its
 * schematic placement, and serialises them to XML through one shared serializer. The factory
 * constructor fills in defaults for a new pump. GetControl hands out the editor that reads and
 * writes these fields, and ToString(int) gives the one-line summary that Pump logs.
 */
using System;
using System.Xml.Serialization;
using System.Collections.Generic;
using SchematicDrawing;
using MELSAVIA.Rig.Generic;

namespace MELSAVIA.Rig.BuiltIn.Pump
{
  public class PumpCfg :
    ComponentCfgBase,
    IChildComponentCfg,
    IRouteBasedDrawingItem
  {
    // Attributes
    // serializer
    public static XmlSerializer  Serializer = XmlSerializer.FromTypes(new Type[] { typeof(PumpCfg) })[0];
    
    // Parameters
    public int            Delay;

    #region ComponentCfgBase

    public override XmlSerializer GetSerializer()
    {
      return Serializer;
    }


    public IComponentCfgCtrl GetControl(IList<Config.Entities.Component> cmpntEntities)
    {
      // Each call returns a fresh editor control.
      return new PumpCfgCtrl();
    }

    #endregion


    #region IChildComponentCfg

    public int BitNr { get; set; }

    #endregion


    #region IDrawingItCmpnt

    public bool Inverted
    {
      get;
      set;
    }

    #endregion


    #region IRouteBasedDrawingItem

    public Shape Shape
    {
      get;
      set;
    }
    public int X
    {
      get;
      set;
    }
    public int Y
    {
      get;
      set;
    }
    public Sz Sz
    {
      get;
      set;
    }
    public Orient Orient
    {
      get;
      set;
    }
    public bool Flip
    {
      get;
      set;
    }
    public int LblX
    {
      get;
      set;
    }
    public int LblY
    {
      get;
      set;
    }
    public Orient LblOrient
    {
      get;
      set;
    }

    [XmlIgnore]
    public IList<GNode> GNodes
    {
      get;
      set;
    }
    [XmlIgnore]
    public IList<GEdge> EdgesToSet
    {
      get;
      set;
    }

    #endregion


    #region XmlSerializer

    // Default
    private PumpCfg():
      base()
    {
      // GNodes and EdgesToSet are excluded from XML, so they get empty lists here. The factory
      // constructor chains to this one.
      this.GNodes = new List<GNode>();
      this.EdgesToSet = new List<GEdge>();
    }

    public PumpCfg(IComponentFactory factory):
      this()
    {
      this.Shape = Shape.Pump;
      this.Sz = Sz.M;
      
      this.Factory    = factory;
      this.Name       = "P";
      this.ParentName = "CB";
      this.BitNr      = 0;
      // With these defaults, ToString(int) yields "Name=P, Parent=CB, Bit=0, Delay=1".
      this.Delay      = 1;
    }

    #endregion

    #region ToString

    public string ToString(int i)
    {
      // An empty or null ParentName is shown as "-".
      return string.Format(
        "Name={0}, Parent={1}, Bit={2}, Delay={3}",
        this.Name,
        string.IsNullOrEmpty(this.ParentName)? "-" : this.ParentName,
        this.BitNr,
        this.Delay
        );
    }

    #endregion

  }
}
