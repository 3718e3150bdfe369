namespace MELSAVIA.Rig.Modbus.UltrasoundLevelMeter;

using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Serialization;

using global::Common;
using Generic;
using Config.Entities;

using SchematicDrawing;
using Utils = MELSAVIA.Utils;


/// <summary>
/// Configuration of the ultrasound level meter
/// </summary>
public class LevelMeterCfg : ComponentCfgBase, IChildComponentCfg, IDrawingItemWithMeasuredVal, IParamsProvider
{
    /// <summary>
    /// Modbus address of the device
    /// </summary>
    public int ModbusAddress;
    /// <summary>
    /// This default level is stored and edited but not read by LevelMeter.
    /// </summary>
    public double DefaultLevel;

    /// <summary>
    /// The serializer is built once and shared, because creating an XmlSerializer per call is
    /// costly.
    /// </summary>
    public static XmlSerializer Serializer =
        XmlSerializer.FromTypes(new Type[] { typeof(LevelMeterCfg) })[0];

    public override XmlSerializer GetSerializer() { return Serializer; }

    /// <summary>
    /// Gets an IComponentCfgCtrl object that provides controls
    /// to edit parameters. Usually called when user double clicks
    /// in the drawing pane.
    /// </summary>
    /// <returns></returns>
    public IComponentCfgCtrl GetControl(IList<Component> cmpntEntities)
    {
        // Only Modbus.Common components are offered, since they are the only valid parents for
        // this meter.
        var paneInfo =
            from x in cmpntEntities where x.ClassName == "Modbus.Common" select x;
        return new Configs.ParamsProvider.ComponentCfgCtrl(this, paneInfo);
    }

    #region IDrawingItem implementation ==================================
    /// <summary>
    /// The level meter is drawn with the temperature meter's shape (Shape.TempM)
    /// </summary>
    public Shape Shape { get; set; }
    /// <summary>
    /// X coordinate of the left edge of the shape
    /// </summary>
    public int X { get; set; }
    /// <summary>
    /// Y coordinate of the left edge of the shape
    /// </summary>
    public int Y { get; set; }
    /// <summary>
    /// Size (width/height) of the shape
    /// </summary>
    public Sz Sz { get; set; }
    /// <summary>
    /// Text rotation angle
    /// </summary>
    public Orient Orient { get; set; }
    /// <summary>
    /// True if the shape is vertically inverted
    /// </summary>
    public bool Flip { get; set; }
    /// <summary>
    /// X coordinate of the label string
    /// </summary>
    public int LblX { get; set; }
    /// <summary>
    /// Y coordinate of the label string
    /// </summary>
    public int LblY { get; set; }
    /// <summary>
    /// Label text orientation
    /// </summary>
    public Orient LblOrient { get; set; }
    /// <summary>
    /// X coordinate of the measured value string
    /// </summary>
    public int MsrdX { get; set; }
    /// <summary>
    /// Y coordinate of the measured value string
    /// </summary>
    public int MsrdY { get; set; }
    /// <summary>
    /// Measured item text orientation
    /// </summary>
    public Orient MsrdOrient { get; set; }

    /// <summary>
    /// Format to display the measured value in user interface
    /// </summary>
    public string MsrdFormat { get; set; }
    /// <summary>
    /// Unit in which measured value is stored in the database
    /// </summary>
    public Unit MsrdUnit { get; set; }
    /// <summary>
    /// Lower limit of the measured value in MsrdUnit to be shown
    /// in pressure bar mode
    /// </summary>
    public double MsrdValLimLo { get; set; }
    /// <summary>
    /// Upper limit of the measured value in MsrdUnit to be shown
    /// in pressure bar mode
    /// </summary>
    public double MsrdValLimHi { get; set; }
    #endregion

    #region IComponentCfg implementation ==================================

    /// <summary>
    /// Gets a list of schematic diagram nodes if the device is schematic
    /// nodal. Null if the device is not nodal
    /// </summary>
    [XmlIgnore]
    public IList<GNode> GNodes { get; set; }
    #endregion

    #region IParamsProvider implementation ================================
    /// <summary>
    /// The index order here must match the switch cases in ToString, UpdateParam, ValidateParam and
    /// ParamValues.
    /// </summary>
    private readonly string[] paramNames =
        new string[] {
            "Modbus address",
            "Default water level",
            "Display format",
            "Unit of water level",
            "Water level limit Lo",
            "Water level limit Hi",
        };

    #region Constructors ==================================================
    /// <summary>
    /// This constructor is required for deserialization
    /// DefaultCfg method in the factory is to be used here.
    /// </summary>
    private LevelMeterCfg()
    {
        // GNodes is XmlIgnore'd, so deserialization keeps this empty list.
        GNodes = new List<GNode>();
    }

    /// <summary>
    /// Constructor which sets reasonable initial values
    /// This constructor is used when creating new configurations
    /// </summary>
    public LevelMeterCfg(IComponentFactory factory)
        : this()
    {
        // This shape is shared with the temperature meter config.
        Shape = Shape.TempM;
        Sz = Sz.S;

        Factory = factory;
        Name = "ULM";
        ParentName = "Modbus";
        InitializeAll();
    }
    #endregion

    /// <summary>
    /// Component name from Config.Entities.Component table
    /// </summary>
    public string ComponentName => Name;

    /// <summary>
    /// Sets defaul properties
    /// </summary>
    public void InitializeAll()
    {
        // The default address 1 falls inside the 1–254 range that ValidateParam accepts.
        ModbusAddress = 1;
        DefaultLevel = 1000;

        MsrdFormat = "{0:F0} mm";
        MsrdUnit = Unit.mm;
        MsrdValLimLo = 0;
        MsrdValLimHi = 5000;
        MsrdY = 22;
    }
    /// <summary>
    /// Gets a parameter name
    /// </summary>
    /// <param name="i"></param>
    /// <returns></returns>
    public string ParamName(int i)
    {
        // An index outside 0–5 throws IndexOutOfRangeException.
        return paramNames[i];
    }

    /// <summary>
    /// Number of paramemters
    /// </summary>
    /// <returns></returns>
    public int ParamsCount()
    {
        return paramNames.Length;
    }

    /// <summary>
    /// Gets predefined values for a combobox control,
    /// null if the parameter is not combobox but edit control
    /// </summary>
    /// <param name="i"></param>
    /// <returns></returns>
    public ICollection<string> ParamValues(int i)
    {
        // Index 3 is the unit, and only it is edited through a combobox.
        if (i == 3)
        {
            return new string[] {
                Unit.mm.ToDescription(),
                Unit.cm.ToDescription(),
                Unit.m.ToDescription(),
                Unit.inch.ToDescription(),
                Unit.ft.ToDescription(),
                Unit.yd.ToDescription(),
                Unit.SI.ToDescription()};
        }
        return null;
    }

    /// <summary>
    /// Gets descriptive string form a single parameter
    /// </summary>
    /// <param name="i"></param>
    /// <returns></returns>
    public string ToString(int i)
    {
        switch (i)
        {
            case 0: return ModbusAddress.ToString();
            case 1: return DefaultLevel.ToString();
            case 2: return MsrdFormat;
            case 3: return MsrdUnit.ToDescription();
            case 4: return MsrdValLimLo.ToString();
            case 5: return MsrdValLimHi.ToString();
            // Index -1, and any other unknown index, gives a one-line summary that is used by
            // LevelMeter.ToString.
            default: return string.Format("ModbusAddr={0}", ModbusAddress);
        }
    }

    /// <summary>
    /// Updates a single parameter
    /// </summary>
    /// <param name="i"></param>
    /// <param name="str"></param>
    public CfgUpdateFlags UpdateParam(int i, string str)
    {
        switch (i)
        {
            case 0:
                // int.Parse throws on bad input, so ValidateParam must run first.
                ModbusAddress = int.Parse(str); return CfgUpdateFlags.InPlace;
            case 1:
                DefaultLevel = Utils.ParseSDouble(str); return CfgUpdateFlags.InPlace;
            case 2:
                MsrdFormat = str; return CfgUpdateFlags.InPlace;
            case 3:
                {
                    // Text that matches no description falls back to mm.
                    MsrdUnit =
                        (str == Unit.SI.ToDescription()) ? Unit.SI :
                        (str == Unit.cm.ToDescription()) ? Unit.cm :
                        (str == Unit.m.ToDescription()) ? Unit.m :
                        (str == Unit.inch.ToDescription()) ? Unit.inch :
                        (str == Unit.ft.ToDescription()) ? Unit.ft :
                        (str == Unit.yd.ToDescription()) ? Unit.yd :
                        Unit.mm;
                }
                return CfgUpdateFlags.InPlace;
            case 4:
                MsrdValLimLo = Utils.ParseSDouble(str); return CfgUpdateFlags.InPlace;
            case 5:
                MsrdValLimHi = Utils.ParseSDouble(str); return CfgUpdateFlags.InPlace;
            default: return CfgUpdateFlags.None;
        }
    }

    /// <summary>
    /// Validates a single parameter
    /// </summary>
    /// <param name="i"></param>
    /// <param name="str"></param>
    /// <param name="message"></param>
    /// <returns></returns>
    public bool ValidateParam(int i, string str, out string message)
    {
        message = string.Empty;
        switch (i)
        {
            case 0:
                {
                    int x;
                    // Only addresses 1–254 are accepted, because 0 is the Modbus broadcast address
                    // and 255 does not fit the valid unit range.
                    if (int.TryParse(str, out x) && x >= 1 && x <= 254) return true; else break;
                }
            case 1:
            case 4:
            case 5:
                {
                    double x;
                    if (Utils.TryParseSDouble(str, out x)) return true; else break;
                }
            case 2: return true;
            case 3:
                // A unit is valid only if it is exactly one of the combobox descriptions.
                if (ParamValues(i).Contains(str)) return true; else break;

            default: message = "Invalid index"; return false;
        }
        // An invalid message is built only for indices 0–5, because other indices return earlier.
        message = ParamName(i) + " is invalid";
        return false;
    }

    /// <summary>
    /// Copies everything to the argument
    /// </summary>
    /// <param name="prms"></param>
    private void CopyContentTo(LevelMeterCfg prms)
    {
        // Name and Factory are not copied, so a clone keeps the values set by the private
        // constructor.
        prms.ModbusAddress = ModbusAddress;
        prms.DefaultLevel = DefaultLevel;
        prms.MsrdFormat = MsrdFormat;
        prms.MsrdUnit = MsrdUnit;
        prms.MsrdValLimLo = MsrdValLimLo;
        prms.MsrdValLimHi = MsrdValLimHi;
        prms.ParentName = ParentName;

        prms.Shape = Shape;
        prms.Sz = Sz;
        prms.Orient = Orient;
        prms.Flip = Flip;
        prms.LblX = LblX;
        prms.LblY = LblY;
        prms.LblOrient = LblOrient;
        prms.MsrdX = MsrdX;
        prms.MsrdY = MsrdY;
        prms.MsrdOrient = MsrdOrient;
    }

    /// <summary>
    /// Clone
    /// </summary>
    /// <returns></returns>
    public IParamsProvider Clone()
    {
        // The private constructor is used, so InitializeAll defaults are not applied before the
        // copy.
        var newObj = new LevelMeterCfg();
        CopyContentTo(newObj);
        return newObj;
    }

    /// <summary>
    /// This function updates the source entity for this configuration that
    /// had been created when this was restored from the database with all
    /// the embedded entities. This function is called when this configuration
    /// is about to be saved to the database after all the embedded entities
    /// are also saved and the IDs are generated for the new entities and
    /// filled in for this source entity to save into db.
    /// </summary>
    /// <returns></returns>
    public bool UpdateEmbeddedDbEntity() { return true; }
    #endregion
}
