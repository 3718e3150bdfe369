/*
 * Holds the settings of the ambient sensor: its Modbus address, the unit, limits and default of
 * each quantity, the display format and its place in the schematic drawing. Callers reach the 14
 * parameters by index 0 to 13, so paramNames, ParamValues, ToString(int), ValidateParam and
 * UpdateParam must keep the same numbering. UpdateParam parses without checking and uses parsers
 * that throw on bad text, so text should pass ValidateParam first. The object is stored as XML
 * through the static Serializer, and Clone returns a separate copy.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Serialization;
using Common;
using MELSAVIA.Rig.Generic;
using ParamsProvider = MELSAVIA.Rig.Configs.ParamsProvider;
using Config.Entities;

namespace MELSAVIA.Rig.Modbus.Ambient.Comet;

using Shapes = SchematicDrawing.Shape;
using SchematicDrawing;
using Utils = MELSAVIA.Utils;

public class AmbientCfg : ComponentCfgBase, IChildComponentCfg, IDrawingItemWithMeasuredVal, IParamsProvider {

  public int ModbusAddress;
  public Unit TempUnit;
  public double TempLimLo, TempLimHi, DefaultTemp;
  public Unit PressureUnit;
  public double PressureLimLo, PressureLimHi, DefaultPressure;
  public Unit HumiUnit;
  public double HumiLimLo, HumiLimHi, DefaultHumi;
  /// <summary>
  /// ToString(13) writes each newline as &lt;LF&gt; and UpdateParam(13) turns &lt;LF&gt; back into
  /// a newline, so the format fits on one editable line.
  /// </summary>
  public string Format; // string format for the measured values, "\n" is new line

  public override XmlSerializer GetSerializer() => Serializer;

  /// <summary>
  /// The filter string equals what the Modbus.Common factory derives from its namespace, so only
  /// those components are offered as parents.
  /// </summary>
  public IComponentCfgCtrl GetControl(IList<Component> cmpntEntities) {
    // only Modbus.Common are valid as parents:
    var parentEntities = cmpntEntities.Where(x => x.ClassName == "Modbus.Common");
    return new ParamsProvider.ComponentCfgCtrl(this, parentEntities);
  }

  /// <summary>
  /// An entry's position in this array is the parameter index used by every indexed method below.
  /// </summary>
  private string[] paramNames = [
    "Modbus address",
    "Unit of temperature",
    "Temperature limit Lo",
    "Temperature limit Hi",
    "Default temperature",
    "Unit of pressure",
    "Pressure limit Lo",
    "Pressure limit Hi",
    "Default pressure",
    "Unit of rel. humidity",
    "Rel. humidity limit Lo",
    "Rel. humidity limit Hi",
    "Default retl. humidity",
    "Display format"
    ];

  // IDrawingItem members:

  public Shapes Shape { get; set; }
  public int X { get; set; }
  public int Y { get; set; }
  public Sz Sz { get; set; }
  public Orient Orient { get; set; }
  public bool Flip { get; set; }
  public int LblX { get; set; }
  public int LblY { get; set; }
  public Orient LblOrient { get; set; }

  // IDrawingItemWithMeasuredVal members:

  public int MsrdX { get; set; }
  public int MsrdY { get; set; }
  public Orient MsrdOrient { get; set; }

  /// <summary>
  /// These measured-value members are derived and not serialized. The drawing's measured value is
  /// temperature, with the temperature unit and limits.
  /// </summary>
  [XmlIgnore]
  public string MsrdFormat => string.Empty;

  [XmlIgnore]
  public Unit MsrdUnit => TempUnit;

  [XmlIgnore]
  public double MsrdValLimLo => TempLimLo;

  [XmlIgnore]
  public double MsrdValLimHi => TempLimHi;

  [XmlIgnore]
  public IList<GNode> GNodes { get; set; }

  // IDrawingItem i IDrawingItemWithMeasuredVal members.

  private AmbientCfg() {
    GNodes = new List<GNode>();
    Format = string.Empty;
  }

  public AmbientCfg(IComponentFactory factory) : this() {
    Shape = Shapes.Ambient;
    Sz = Sz.M;
    Factory = factory;
    Name = "Ambient";
    ParentName = "Modbus";
    InitializeAll();
  }

  public string ComponentName => Name;

  /// <summary>
  /// Sets the defaults: address 1; 15 to 30 °C with 25 °C; 960 to 1060 mbar with 1013; 20 to 80 R%
  /// with 50. The three-line format follows AltString's order of temperature, pressure, humidity.
  /// </summary>
  public void InitializeAll() {
    ModbusAddress = 1;
    TempUnit = Unit.Degree_C;
    TempLimLo = 15;
    TempLimHi = 30;
    DefaultTemp = 25;
    PressureUnit = Unit.milli_Bar; // = hPa
    PressureLimLo = 960;
    PressureLimHi = 1060;
    DefaultPressure = 1013;
    HumiUnit = Unit.Relative_Humi;
    HumiLimLo = 20;
    HumiLimHi = 80;
    DefaultHumi = 50;
    Format = "{0:F1} °C\n{1:F0} hPa\n{2:F0} R%";
    MsrdY = 22;
  }

  public string ParamName(int i) => paramNames[i];

  public int ParamsCount() => paramNames.Length;

  /// <summary>
  /// Fixed choices exist only for the three unit indexes, and other indexes get null. ValidateParam
  /// requires indexes 1, 5 and 9 to match one of these strings exactly.
  /// </summary>
  public ICollection<string> ParamValues(int i) => i switch {
    1 => ["°C", "°F", "K"],
    5 => ["Pa", "hPa", "mbar", "kPa", "inHg", "psi", "bar", "MPa"],
    9 => ["R%"],
    _ => null
  };

  /// <summary>
  /// Any index outside 0 to 13, such as -1, returns a one-line summary instead of a single value.
  /// </summary>
  public string ToString(int i) => i switch {
    0 => ModbusAddress.ToString(),
    1 => TempUnit.ToDescription(),
    2 => TempLimLo.ToString(),
    3 => TempLimHi.ToString(),
    4 => DefaultTemp.ToString(),
    5 => PressureUnit.ToDescription(),
    6 => PressureLimLo.ToString(),
    7 => PressureLimHi.ToString(),
    8 => DefaultPressure.ToString(),
    9 => HumiUnit.ToDescription(),
    10 => HumiLimLo.ToString(),
    11 => HumiLimHi.ToString(),
    12 => DefaultHumi.ToString(),
    13 => Format.Replace("\n", "<LF>"),
    _ => $"Name={Name}, Parent={(string.IsNullOrEmpty(ParentName) ? "-" : ParentName)}, ModbusAddr={ModbusAddress}"
  };

  public CfgUpdateFlags UpdateParam(int i, string str) {
    switch (i) {
      case 0:
        ModbusAddress = int.Parse(str);
        return CfgUpdateFlags.HardwareChanged;
      case 1:
        // The unit is chosen by comparing the text with each unit's description. If none matches,
        // the loop ends and the method returns NoUpdate with the unit unchanged.
        foreach (var unit in new Unit[] { Unit.Degree_C, Unit.Degree_F, Unit.Kelvin })
          if (str == unit.ToDescription()) {
            TempUnit = unit;
            return CfgUpdateFlags.HardwareChanged;
          }
        break;
      case 2:
        TempLimLo = Utils.ParseSDouble(str);
        return CfgUpdateFlags.HardwareChanged;
      case 3:
        TempLimHi = Utils.ParseSDouble(str);
        return CfgUpdateFlags.HardwareChanged;
      case 4:
        DefaultTemp = Utils.ParseSDouble(str);
        return CfgUpdateFlags.HardwareChanged;
      case 5:
        // Same description match as for temperature, tried in this order over the eight pressure
        // units.
        foreach (var unit in new Unit[] { Unit.Pascal, Unit.milli_Bar, Unit.mBar, Unit.kPascal, Unit.Inch_Hg, Unit.Psi, Unit.Bar, Unit.MPascal })
          if (str == unit.ToDescription()) {
            PressureUnit = unit;
            return CfgUpdateFlags.HardwareChanged;
          }
        break;
      case 6:
        // Pressure and humidity values use ParseUDouble and temperatures use ParseSDouble,
        // mirroring the TryParse checks in ValidateParam.
        PressureLimLo = Utils.ParseUDouble(str);
        return CfgUpdateFlags.HardwareChanged;
      case 7:
        PressureLimHi = Utils.ParseUDouble(str);
        return CfgUpdateFlags.HardwareChanged;
      case 8:
        DefaultPressure = Utils.ParseUDouble(str);
        return CfgUpdateFlags.HardwareChanged;
      case 9:
        foreach (var unit in new Unit[] { Unit.Relative_Humi })
          if (str == unit.ToDescription()) {
            HumiUnit = unit;
            return CfgUpdateFlags.HardwareChanged;
          }
        break;
      case 10:
        HumiLimLo = Utils.ParseUDouble(str);
        return CfgUpdateFlags.HardwareChanged;
      case 11:
        HumiLimHi = Utils.ParseUDouble(str);
        return CfgUpdateFlags.HardwareChanged;
      case 12:
        DefaultHumi = Utils.ParseUDouble(str);
        return CfgUpdateFlags.HardwareChanged;
      case 13:
        Format = str.Replace("<LF>", "\n");
        return CfgUpdateFlags.HardwareChanged;
    }
    return CfgUpdateFlags.NoUpdate;
  }

  /// <summary>
  /// Returns false with a message that names the parameter. An index outside 0 to 13 gets "Invalid
  /// index" before ParamName, which would throw for it, is reached.
  /// </summary>
  public bool ValidateParam(int i, string str, out string message) {
    message = string.Empty;
    switch (i) {
      case 0:
        // Only addresses 1 to 254 pass, so 0 and 255 fail. UpdateParam(0) does no range check of
        // its own.
        if (int.TryParse(str, out int modbusAddr) && modbusAddr >= 1 && modbusAddr <= 254)
          return true;
        break;
      case 1: case 5: case 9:
        if (ParamValues(i).Contains(str))
          return true;
        break;
      case 2: case 3: case 4:
        if (Utils.TryParseSDouble(str, out double sd))
          return true;
        break;
      case 6: case 7: case 8: case 10: case 11: case 12:
        if (Utils.TryParseUDouble(str, out double ud))
          return true;
        break;
      // Any text is accepted for the display format.
      case 13:
        return true;
      default:
        message = "Invalid index";
        return false;
    }
    message = $"{ParamName(i)} is invalid";
    return false;
  }

  /// <summary>
  /// Copies the parent name, the drawing layout and all 14 parameters into prms.
  /// </summary>
  private void CopyContentTo(AmbientCfg prms) {
    prms.ParentName = this.ParentName;

    prms.Shape = this.Shape;
    prms.Sz = this.Sz;
    prms.Orient = this.Orient;
    prms.Flip = this.Flip;
    prms.LblX = this.LblX;
    prms.LblY = this.LblY;
    prms.LblOrient = this.LblOrient;
    prms.MsrdX = this.MsrdX;
    prms.MsrdY = this.MsrdY;
    prms.MsrdOrient = this.MsrdOrient;

    prms.ModbusAddress = ModbusAddress;
    prms.TempUnit = this.TempUnit;
    prms.TempLimLo = this.TempLimLo;
    prms.TempLimHi = this.TempLimHi;
    prms.DefaultTemp = this.DefaultTemp;
    prms.PressureUnit = this.PressureUnit;
    prms.PressureLimLo = this.PressureLimLo;
    prms.PressureLimHi = this.PressureLimHi;
    prms.DefaultPressure = this.DefaultPressure;
    prms.HumiUnit = this.HumiUnit;
    prms.HumiLimLo = this.HumiLimLo;
    prms.HumiLimHi = this.HumiLimHi;
    prms.DefaultHumi = this.DefaultHumi;
    prms.Format = this.Format;
  }

  /// <summary>
  /// The copy is built through the private constructor, so it gets its own new GNodes list.
  /// </summary>
  public IParamsProvider Clone() {
    var prms = new AmbientCfg();
    CopyContentTo(prms);
    return prms;
  }

  public bool UpdateEmbeddedDbEntity() => true;

  /// <summary>
  /// Created once as a static field and shared by GetSerializer and the factory's
  /// CreateFromDbEntity call.
  /// </summary>
  public static XmlSerializer Serializer = XmlSerializer.FromTypes([typeof(AmbientCfg)])[0];

} // class AmbientCfg
