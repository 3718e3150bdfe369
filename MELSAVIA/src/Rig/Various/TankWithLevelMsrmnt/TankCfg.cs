/*
 * Holds a tank's settings in an XML-serializable form, supplies the defaults for a new tank and
 * hands out the TankCfgCtrl editor. The XmlSerializer is built once and shared through
 * GetSerializer.
 */
using System;
using System.Collections.Generic;
using System.Xml.Serialization;

using Config.Entities;
using MELSAVIA.Rig.Generic;
using MELSAVIA.UI.Bench.Components;
using MELSAVIA.Rig;

namespace MELSAVIA.Rig.Various.TankWithLevelMsrmnt
{
  public class TankCfg : ComponentCfgBase, MELSAVIA.Rig.GenericDevices.ITankDrainingCfg, IComponentCfg
  {
    /// <summary>
    /// FromTypes returns one serializer per type passed, so index 0 is the one for TankCfg.
    /// </summary>
    static public XmlSerializer Serializer = XmlSerializer.FromTypes(new Type[] { typeof(TankCfg) })[0];

    // Parameters

    private double capacity;   // Tank full capacity
    private double empty;      // Empty threshold Level
    private string drainValve; // Drain valve
    private int drainTimeSec;

    private string evaporation; // OP sets: none, low, high

    /// <summary>
    /// InitializeAll does not set it, so it is null in a new config; the editor shows null or empty
    /// as "---".
    /// </summary>
    public string DrainValve2;  // OP sets if independent draining

    // mesure component config

    public string LevelMeasurement;

    /// <summary>
    /// InitializeAll does not set these, so new configs start at 0, which TankCfgCtrl.VerifyCfg
    /// rejects until positive values are entered.
    /// </summary>
    public float ThldLevel1;
    public float ThldLevel2;
    public float ThldLevel3;
    public float ThldLevel4;

    /// <summary>
    /// File path that Tank.LoadCalibrationTable reads line by line; empty by default.
    /// </summary>
    public string CalibrationTable;

    public override System.Xml.Serialization.XmlSerializer GetSerializer() { return Serializer;  }

    /// <summary>
    /// The entity list is not used; the control gathers its choices from its parent dialog when it
    /// loads.
    /// </summary>
    public IComponentCfgCtrl GetControl(IList<Config.Entities.Component> cmpntEntities)
    {
      return new TankCfgCtrl();
    }

    public double Capacity
    {
      get { return capacity; }
      set { capacity = value; }
    }

    public double Empty
    {
      get { return empty; }
      set { empty = value; }
    }

    public string DrainValve
    {
      get { return drainValve; }
      set { drainValve = value; }
    }

    public int DrainTimeSec
    {
      get { return drainTimeSec; }
      set { drainTimeSec = value; }
    }

    public string Evaporation
    {
      get { return evaporation; }
      set { evaporation = value; }
    }

    // *********** construction/desctruction

    private TankCfg() { }
    public TankCfg(string name, IComponentFactory factory) : this()
    {
      Name = name;
      Factory = factory;
      ParentName = string.Empty;
      InitializeAll();
    }

    // ************ interface implementation

    public string ComponentName { get { return Name; } }

    /// <summary>
    /// Resets only these fields; Evaporation, DrainValve2 and the four thresholds keep their
    /// values.
    /// </summary>
    public void InitializeAll()
    {
      Capacity = 2000;
      Empty = 20;
      DrainValve = "VB1";
      DrainTimeSec = 180;

      LevelMeasurement = string.Empty;
      CalibrationTable = string.Empty;
    }

    /// <summary>
    /// The int argument is not used, and the summary leaves out DrainValve2, Evaporation and the
    /// thresholds.
    /// </summary>
    public String ToString(int i)
    {
      return String.Format("Capacity={0}l, " +
                           "empty={1}l, " +
                           "drainValve={2}, " +
                           "drainTime={3}s, " +
                           "levelMsrmnt={4}, " + 
                           "cal.table={5}",
        Capacity, Empty, DrainValve, DrainTimeSec, LevelMeasurement, CalibrationTable);
    }
  }
}
