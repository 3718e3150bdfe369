using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Serialization;

using Common;
using MELSAVIA.Rig.Generic;
using MELSAVIA.Rig.GenericDevices;
using Config.Entities;

using SchematicDrawing;

namespace MELSAVIA.Rig.Modbus.TempMeter.Cydaren;

/// <summary>
/// Temperature meter configuration class for
/// Cydaren.TempMeter class types
/// </summary>
public class TempMeterCfg : ComponentCfgBase, IChildComponentCfg, ICalibInfoCfg, IDrawingItemWithMeasuredVal, IParamsProvider
{
    /// <summary>
    /// The serializer is built once for all instances.
    /// </summary>
    public static XmlSerializer Serializer =
        XmlSerializer.FromTypes(new Type[] { typeof(TempMeterCfg) })[0];

    public override XmlSerializer GetSerializer() { return Serializer; }

    /// <summary>
    /// Modbus address of this device
    /// </summary>
    public int ModbusAddress;
    /// <summary>
    /// This default temperature is stored and edited but not read by TempMeter.
    /// </summary>
    public double DefaultTemp;

    /// <summary>
    /// Gets an IComponentCfgCtrl object that provides controls
    /// to edit parameters. Usually called when user double clicks
    /// in the drawing pane.
    /// </summary>
    /// <returns></returns>
    public IComponentCfgCtrl GetControl(IList<Component> cmpntEntities)
    {
        // Only Modbus.Common components are listed as possible parents.
        var paneInfo =
            from x in cmpntEntities where x.ClassName == "Modbus.Common" select x;
        return new Configs.ParamsProvider.ComponentCfgCtrl(this, paneInfo);
    }

    #region ICalibInfoCfg ==================================
    /// <summary>
    /// Calibration certificate number
    /// </summary>
    public string CalibCertificateNr { get; set; }

    /// <summary>
    /// The certificate path and calibration date are copied by Clone along with the certificate
    /// number.
    /// </summary>
    public string CertPath { get; set; }

    public DateTime CalibDate { get; set; }
    /// <summary>
    /// Date until which the calibration is valid
    /// </summary>
    public DateTime CalibValidDate { get; set; }
    #endregion
    #region IDrawingItem implementation ==================================
    /// <summary>
    /// Must be set exactly as Shape.LevelMeter in the DrawingPane project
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
    /// The index order must match the switches in ToString, UpdateParam and ValidateParam.
    /// </summary>
    private string[] paramNames =
        new string[] {
            "Modbus address",
            "Default temperature",
            "Display format",
            "Unit of temperature",
            "Temperature limit Lo",
            "Temperature limit Hi",
        };
    #region Constructors ==================================================
    /// <summary>
    /// This constructor is required for deserialization
    /// DefaultCfg method in the factory is to be used here.
    /// </summary>
    private TempMeterCfg()
    {
        // GNodes is XmlIgnore'd, so deserialized configs keep this empty list.
        GNodes = new List<GNode>();
    }

    /// <summary>
    /// Constructor which sets reasonable initial values
    /// This constructor is used when creating new configurations
    /// </summary>
    public TempMeterCfg(IComponentFactory factory) : this()
    {
        // The level meter shape is reused for drawing this sensor.
        Shape = Shape.TempM;
        Sz = Sz.S;

        Factory = factory;
        Name = "T";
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
        // The default address 49 lies within the 1–254 range that ValidateParam accepts.
        ModbusAddress = 49;
        DefaultTemp = 20;

        MsrdFormat = "{0:F1} °C";
        MsrdUnit = Unit.degreeC;
        MsrdValLimLo = 5;
        MsrdValLimHi = 95;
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
        if (i == 3)
        {
            // These are the unit choices in the combobox; UpdateParam also accepts "°K" and "F".
            return new string[] { "°C", "°F", "K" };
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
            case 1: return DefaultTemp.ToString();
            case 2: return MsrdFormat;
            // Any unit other than K or °F is shown as °C.
            case 3: return (MsrdUnit == Unit.degreeK) ? "K" :
                    (MsrdUnit == Unit.degreeF) ? "°F" : "°C";
            case 4: return MsrdValLimLo.ToString();
            case 5: return MsrdValLimHi.ToString();
            // Index -1 gives the summary used by TempMeter.ToString.
            default: return $"{Name}({(string.IsNullOrEmpty(ParentName)? "-" : ParentName)})  address={ModbusAddress}";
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
                // int.Parse throws on bad text, so ValidateParam must be called first.
                ModbusAddress = int.Parse(str); return CfgUpdateFlags.InPlace;
            case 1:
                DefaultTemp = Utils.ParseSDouble(str); return CfgUpdateFlags.InPlace;
            case 2:
                MsrdFormat = str; return CfgUpdateFlags.InPlace;
            case 3:
                // Unrecognised text, including "C" and "°C", maps to Celsius.
                MsrdUnit = (str == "°K" || str == "K") ? Unit.degreeK :
                    (str == "°F" || str == "F") ? Unit.degreeF : Unit.degreeC;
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
                    // Only addresses 1–254 pass, excluding the broadcast address 0 and 255.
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
                // Both degree-marked and bare letters are accepted, such as "°F" and "F".
                if (str == "°K" || str == "K" || str == "°F" || str == "F" || str == "°C" || str == "C") return true; else break;

            default: message = "Invalid index"; return false;
        }
        // This message is reached only for indices 0, 1, 3, 4 and 5 after a failed check.
        message = ParamName(i) + " is invalid";
        return false;
    }

    /// <summary>
    /// Copies everything to the argument
    /// </summary>
    /// <param name="prms"></param>
    private void CopyContentTo(TempMeterCfg prms)
    {
        // Name and Factory are not copied into the clone.
        prms.ParentName = ParentName;

        prms.CalibCertificateNr = CalibCertificateNr;
        prms.CertPath = CertPath;
        prms.CalibDate = CalibDate;
        prms.CalibValidDate = CalibValidDate;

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

        prms.ModbusAddress = ModbusAddress;
        prms.DefaultTemp = DefaultTemp;
        prms.MsrdFormat = MsrdFormat;
        prms.MsrdUnit = MsrdUnit;
        prms.MsrdValLimLo = MsrdValLimLo;
        prms.MsrdValLimHi = MsrdValLimHi;
    }

    /// <summary>
    /// Clone
    /// </summary>
    /// <returns></returns>
    public IParamsProvider Clone()
    {
        // The private constructor skips InitializeAll, so every value comes from the copy.
        var newObj = new TempMeterCfg();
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
