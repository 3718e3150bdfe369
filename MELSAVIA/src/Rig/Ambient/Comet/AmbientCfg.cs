using System;
using System.Collections.Generic;
using System.IO.Ports;
using System.Linq;
using System.Xml.Serialization;
using Common;
using SchematicDrawing;
using MELSAVIA.Resources;
using MELSAVIA.Rig.Configs.ParamsProvider;
using MELSAVIA.Rig.Generic;

namespace MELSAVIA.Rig.Ambient.Comet
{
    /// <summary>
    /// Ambient temperature, pressure, and humidity
    /// </summary>
    public class AmbientCfg : ComponentCfgBase, IComponentCfg, IParamsProvider, IDrawingItemWithMeasuredVal
    {
        ///<summary>Serialization instance</summary>
        public static XmlSerializer Serializer = XmlSerializer.FromTypes(new Type[] { typeof(AmbientCfg) })[0];

        /// <summary>
        /// Serial port number of this ambient
        /// </summary>
        public int ComPortNr;
        /// <summary>
        /// Baud rate
        /// </summary>
        public int BaudRate;
        /// <summary>
        /// Parity
        /// </summary>
        public Parity Parity;
        /// <summary>
        /// Number of data bits
        /// </summary>
        public int DataBits;
        /// <summary>
        /// Stop bits
        /// </summary>
        public StopBits StopBits;
        /// <summary>
        /// Handshake
        /// </summary>
        public Handshake Handshake;
        /// <summary>
        /// Must DTR be set to one
        /// </summary>
        public Boolean SetDtrToOne;


        /// <summary>
        /// Unit of temperature (°C, °F or K)
        /// </summary>
        public Common.Unit TempUnit;
        /// <summary>
        /// Temperature lower limit
        /// </summary>
        public double TempLimLo;
        /// <summary>
        /// Temperature upper limit
        /// </summary>
        public double TempLimHi;
        /// <summary>
        /// Default ambient temperature
        /// </summary>
        public double DefaultTemp;


        /// <summary>
        /// Unit of pressure (Pa, hPa, mbar, kPa, inHg, psi, bar, MPa)
        /// </summary>
        public Common.Unit PressureUnit;
        /// <summary>
        /// Pressure lower limit
        /// </summary>
        public double PressureLimLo;
        /// <summary>
        /// Pressure upper limit
        /// </summary>
        public double PressureLimHi;
        /// <summary>
        /// Default ambient pressure
        /// </summary>
        public double DefaultPressure;


        /// <summary>
        /// Unit of relative humidity (%)
        /// </summary>
        public Common.Unit HumiUnit;
        /// <summary>
        /// Humidity lower limit
        /// </summary>
        public double HumiLimLo;
        /// <summary>
        /// Humidity upper limit
        /// </summary>
        public double HumiLimHi;
        /// <summary>
        /// Default ambient humidity
        /// </summary>
        public double DefaultHumi;


        /// <summary>
        /// Format of temperature, pressure, and humidity
        /// </summary>
        public string Format;


        /// <summary>
        /// Getter of XmlSerializator (for File.WriteXml)
        /// </summary>
        /// <returns>Xml serializer of AmbientCfg</returns>
        public override XmlSerializer GetSerializer()
        {
            // One static serializer is shared by every instance; GetSerializer returns it so file
            // export and database load use the same XML shape.
            return Serializer;
        }



        // *** Factory


        /// <summary>
        /// Create ready-to-use control
        /// </summary>
        /// <returns>Configuration control</returns>
        public IComponentCfgCtrl GetControl(
            IList<Config.Entities.Component> cmpntEntities)
        {
            // The component entity list is not used; the control is built from this configuration
            // alone, with no second argument.
            return new ComponentCfgCtrl(this, null);
        }



        // *** IDrawingItem


        /// <summary>
        /// Shape of the component
        /// </summary>
        public Shape Shape { get; set; }        // Shape of item
        /// <summary>
        /// X-coordinate of the left edge of the item
        /// </summary>
        public Int32 X { get; set; }            // X-coordinate of left edge of the item
        /// <summary>
        /// Y-coordinate of the top edge of the item
        /// </summary>
        public Int32 Y { get; set; }            // Y-coordinate of top edge of the item
        /// <summary>
        /// Size of the item
        /// </summary>
        public Sz Sz { get; set; }              // Size: Sz.Min, Sz.Normal, Sz.Max
        /// <summary>
        /// Orientation of the item (0°, 90°, 180°, and 270°)
        /// </summary>
        public Orient Orient { get; set; }      // Orientation of the item
        /// <summary>
        /// Flag to print the item flipped
        /// </summary>
        public Boolean Flip { get; set; }       // Flag print flipped
        /// <summary>
        /// X-coordinate of the component label
        /// </summary>
        public Int32 LblX { get; set; }          // Labelvisibility, position, orienation
        /// <summary>
        /// Y-coordinate of the component label
        /// </summary>
        public Int32 LblY { get; set; }          // Labelvisibility, position, orienation
        /// <summary>
        /// Orientation of the component label (0°, 90°, or 180°)
        /// </summary>
        public Orient LblOrient { get; set; }    // Labelvisibility, position, orienation



        // *** IDrawingItemWithMeasuredVal


        /// <summary>
        /// X-coordinate of the box displaying value
        /// </summary>
        public Int32 MsrdX { get; set; }
        /// <summary>
        /// Y-coordinate of the box displaying value
        /// </summary>
        public Int32 MsrdY { get; set; }
        /// <summary>
        /// Orientation of the box displaying value (0°, 90°, or 180°)
        /// </summary>
        public Orient MsrdOrient { get; set; }
        /// <summary>
        /// Number format used to display values
        /// </summary>
        [XmlIgnore]
        public string MsrdFormat { get { return string.Empty; } }
        /// <summary>
        /// Default unit of displayed values (i.e. °C)
        /// </summary>
        [XmlIgnore]
        public Unit MsrdUnit { get { return TempUnit; } }
        /// <summary>
        /// Minimum expected value
        /// </summary>
        [XmlIgnore]
        public double MsrdValLimLo { get { return TempLimLo; } }
        /// <summary>
        /// Maximum expected value
        /// </summary>
        [XmlIgnore]
        public double MsrdValLimHi { get { return TempLimHi; } }

        /// <summary>
        /// Nodes (lines and arrows)
        /// </summary>
        [XmlIgnore]        // Exclude from serialization, instance only
        public IList<GNode> GNodes { get; set; }



        // *** IParamsProvider


        private string[] paramNames = new string[] {
            "Serial port number",        // 0
            "Baud rate",                 // 1
            "Parity",                    // 2
            "Data bits",                 // 3
            "Stop bits",                 // 4
            "Handshake",                 // 5
            "Set DTR to one",            // 6
            "Unit of temperature",       // 7
            "Temperature limit Lo",      // 8
            "Temperature limit Hi",      // 9
            "Default temperature",      // 10
            "Unit of pressure",         // 11
            "Pressure limit Lo",        // 12
            "Pressure limit Hi",        // 13
            "Default pressure",         // 14
            "Unit of rel. humidity",    // 15
            "Rel. humidity limit Lo",   // 16
            "Rel. humidity limit Hi",   // 17
            "Default retl. humidity",   // 18
            "Display format"            // 19
        };



        // *** Constructor


        /// <summary>
        /// Private constructor
        /// </summary>
        private AmbientCfg() : base()
        {
            // GNodes is XmlIgnore, so deserialized instances get their node list only here;
            // leaving it out would leave GNodes null after a load or a Clone.
            GNodes = new List<GNode>();
            // Format starts empty so a deserialized object never holds null before the XML sets
            // it; ToString(19) calls Replace on it.
            Format = String.Empty;
        }



        // *** Constructor


        /// <summary>
        /// Parameterized constructor
        /// Hardware parameters are set
        /// </summary>
        /// <param name="name">Name</param>
        /// <param name="factory">Factory</param>
        public AmbientCfg(string name, IComponentFactory factory) : this()
        {
            // Drawing and hardware defaults are set only in the public constructor; the private
            // one is kept bare so the serializer and Clone can fill the fields themselves.
            Shape = Shape.Ambient;
            Sz = Sz.M;
            Factory = factory;
            Name = name;
            ParentName = String.Empty;
            // InitializeAll runs last so its defaults win over anything the constructor chain set
            // before.
            InitializeAll();
        }



        // *** Properties


        /// <summary>
        /// Component name
        /// </summary>
        public string ComponentName
        {
            get
            {
                return Name;
            }
        }



        // *** Methods


        /// <summary>
        /// Initialize all data to default values
        /// </summary>
        public void InitializeAll()
        {
            // Defaults are 9600 baud, 8 data bits, no parity, two stop bits and no handshake, on
            // serial port 6.
            ComPortNr = 6;
            BaudRate = 9600;
            Parity = Parity.None;
            DataBits = 8;
            StopBits = StopBits.Two;
            Handshake = Handshake.None;
            SetDtrToOne = false;

            // The default range is 15 to 30 °C around 25 °C; the same limits drive the
            // measured-value box through MsrdValLimLo and MsrdValLimHi.
            TempUnit = Unit.degC;
            TempLimLo = 15.0;
            TempLimHi = 30.0;
            DefaultTemp = 25.0;

            // The default pressure range is 960 to 1060 hPa with 1013 hPa as the default value.
            PressureUnit = Unit.hPa;
            PressureLimLo = 960.0;
            PressureLimHi = 1060.0;
            DefaultPressure = 1013.0;

            HumiUnit = Unit.RPct;
            HumiLimLo = 20;
            HumiLimHi = 80;
            DefaultHumi = 50;

            // The format takes three arguments in a fixed order: {0} temperature, {1} pressure,
            // {2} humidity. For example 24.56, 1012.7 and 48.2 display as "24.6 °C", "1013 hPa"
            // and "48 R%" on three lines.
            Format = "{0:F1} °C\n{1:F0} hPa\n{2:F0} R%";
            // The measured-value box is placed 22 units down so its three lines do not overlap the
            // symbol.
            MsrdY = 22;
        }



        /// <summary>
        /// Parameter name.  Example: ParamName(0) -> Serial port number
        /// </summary>
        /// <param name="i">Index of parameter in this item's params array</param>
        /// <returns></returns>
        public string ParamName(int i)
        {
            // The index must be 0 to 19; any other index throws IndexOutOfRangeException.
            return paramNames[i];
        }



        /// <summary>
        /// Number of parameters
        /// </summary>
        /// <returns>Size of params array</returns>
        public int ParamsCount()
        {
            return paramNames.Length;
        }



        /// <summary>
        /// Values for i-th parameter (per defined order) - set of strings
        /// </summary>
        /// <param name="i">Index of parameter in this item's params array</param>
        /// <returns>Collection of strings</returns>
        public ICollection<string> ParamValues(int i)
        {
            // Only indexes with a fixed set of choices return a list; numeric and free-text
            // parameters return null, and callers must handle that.
            switch (i)
            {
                case 1:  // Baud rate
                    // The entries are plain numbers so UpdateParam can read the selection with
                    // int.Parse.
                    return new string[] { "150", "300", "600", "1200", "2400", "4800", "9600", "19200", "38400", "57600", "76800", "115200" };
                case 2:  // Parity
                    return new string[] { Parity.None.ToString(), Parity.Odd.ToString(), Parity.Even.ToString() };
                case 3:  // DataBits
                    return new string[] { "7", "8" };
                case 4:  // StopBits
                    return new string[] { StopBits.One.ToString(), StopBits.OnePointFive.ToString(), StopBits.Two.ToString() };
                case 5:  // Handshake
                    return new string[] { Handshake.None.ToString(), Handshake.XOnXOff.ToString(), Handshake.RequestToSend.ToString(), Handshake.RequestToSendXOnXOff.ToString() };
                case 6:  // Set DTR to one
                    // The yes and no texts are localized, so UpdateParam(6) compares against
                    // Strings.yes instead of a fixed literal.
                    return new string[] { Strings.yes, Strings.no };
                case 7:  // Unit of temperature
                    // These labels must match Unit.ToDescription() exactly; UpdateParam(7) looks
                    // up the unit by that text.
                    return new string[] { "°C", "°F", "K" };
                case 11:  // Unit of pressure
                    // The order and spelling must match the unit list in UpdateParam(11), which
                    // matches on ToDescription().
                    return new string[] { "Pa", "hPa", "mbar", "kPa", "inHg", "psi", "bar", "MPa" };
                case 15:  // Unit of rel. humidity
                    return new string[] { "R%" };
                default:  // Index out of bounds, double values
                    return null;
            }
        }



        /// <summary>
        /// Parameter's value - a string
        /// </summary>
        /// <param name="i">Index of parameter in this item's params array</param>
        /// <returns>Value of i-th parameter</returns>
        public string ToString(int i)
        {
            // The returned texts must round-trip through ValidateParam and UpdateParam with the
            // same index.
            switch (i)
            {
                case 0:
                    return ComPortNr.ToString();
                case 1:
                    return BaudRate.ToString();
                case 2:
                    return Parity.ToString();
                case 3:
                    return DataBits.ToString();
                case 4:
                    return StopBits.ToString();
                case 5:
                    return Handshake.ToString();
                case 6:
                    return SetDtrToOne ? Strings.yes : Strings.no;

                case 7:  // Unit of temperature
                    return TempUnit.ToDescription();
                case 8:
                    return TempLimLo.ToString();
                case 9:
                    return TempLimHi.ToString();
                case 10:
                    return DefaultTemp.ToString();

                case 11:  // Unit of pressure
                    return PressureUnit.ToDescription();
                case 12:
                    return PressureLimLo.ToString();
                case 13:
                    return PressureLimHi.ToString();
                case 14:
                    return DefaultPressure.ToString();

                case 15:
                    return HumiUnit.ToDescription();
                case 16:
                    return HumiLimLo.ToString();
                case 17:
                    return HumiLimHi.ToString();
                case 18:
                    return DefaultHumi.ToString();

                case 19:
                    // Line breaks become the visible token <LF> so the format can be edited as one
                    // line; UpdateParam(19) reverses this.
                    return Format.Replace("\n", "<LF>");

                default:
                    // Any index outside 0 to 19 returns a one-line summary of the serial setup
                    // instead of a single parameter.
                    return string.Format("{0} {1}[{2},{3}] Com{4}, {5}Bd, {6}-bits, parity={7}, stopBits={8}, {9}",
                        Name, Shape.ToString(), X, Y, ComPortNr, BaudRate, DataBits, Parity, StopBits, Handshake);
            }
        }



        /// <summary>
        /// Update i-th parameter
        /// </summary>
        /// <param name="i">Index of parameter in this item's params array</param>
        /// <param name="str">New value of parameter as string</param>
        /// <returns>Indicator of changes</returns>
        public CfgUpdateFlags UpdateParam(int i, string str)
        {
            // Every accepted change returns Device; only an unmatched unit text or a bad index
            // returns None.
            switch (i)
            {
                case 0:
                    // int.Parse throws on bad input, so callers are expected to run ValidateParam
                    // first.
                    ComPortNr = int.Parse(str);
                    return CfgUpdateFlags.Device;
                case 1:
                    BaudRate = int.Parse(str);
                    return CfgUpdateFlags.Device;
                case 2:
                    // Unknown texts fall back to the given default, Parity.None here, instead of
                    // throwing.
                    Parity = Utils.GetParity(str, Parity.None);
                    return CfgUpdateFlags.Device;
                case 3:
                    DataBits = int.Parse(str);
                    return CfgUpdateFlags.Device;
                case 4:
                    // The fallback here is StopBits.One, not the default Two set in InitializeAll.
                    StopBits = Utils.GetStopBits(str, StopBits.One);
                    return CfgUpdateFlags.Device;
                case 5:
                    Handshake = Utils.GetHandshake(str, Handshake.None);
                    return CfgUpdateFlags.Device;
                case 6:
                    // Any text other than the localized yes, including null, sets the flag to
                    // false.
                    SetDtrToOne = (str == Strings.yes);
                    return CfgUpdateFlags.Device;

                case 7:
                    // The unit is matched by its display text; when nothing matches, TempUnit is
                    // left unchanged and None is returned.
                    foreach (Unit unit in new[] { Unit.degC, Unit.degF, Unit.degK })
                    {
                        if (str == unit.ToDescription())
                        {
                            TempUnit = unit;
                            return CfgUpdateFlags.Device;
                        }
                    }
                    return CfgUpdateFlags.None;
                case 8:
                    // ParseSDouble accepts signed values because temperature limits can be
                    // negative; pressure and humidity use ParseUDouble.
                    TempLimLo = str.ParseSDouble();
                    return CfgUpdateFlags.Device;
                case 9:
                    TempLimHi = str.ParseSDouble();
                    return CfgUpdateFlags.Device;
                case 10:
                    DefaultTemp = str.ParseSDouble();
                    return CfgUpdateFlags.Device;

                case 11:
                    foreach (Unit unit in new[] { Unit.Pa, Unit.hPa, Unit.mbar, Unit.kPa, Unit.inHg, Unit.psi, Unit.bar, Unit.MPa })
                    {
                        if (str == unit.ToDescription())
                        {
                            PressureUnit = unit;
                            return CfgUpdateFlags.Device;
                        }
                    }
                    return CfgUpdateFlags.None;
                case 12:
                    PressureLimLo = str.ParseUDouble();
                    return CfgUpdateFlags.Device;
                case 13:
                    PressureLimHi = str.ParseUDouble();
                    return CfgUpdateFlags.Device;
                case 14:
                    DefaultPressure = str.ParseUDouble();
                    return CfgUpdateFlags.Device;

                case 15:
                    foreach (Unit unit in new[] { Unit.RPct })
                    {
                        if (str == unit.ToDescription())
                        {
                            HumiUnit = unit;
                            return CfgUpdateFlags.Device;
                        }
                    }
                    return CfgUpdateFlags.None;
                case 16:
                    HumiLimLo = str.ParseUDouble();
                    return CfgUpdateFlags.Device;
                case 17:
                    HumiLimHi = str.ParseUDouble();
                    return CfgUpdateFlags.Device;
                case 18:
                    DefaultHumi = str.ParseUDouble();
                    return CfgUpdateFlags.Device;

                case 19:
                    // Turns the <LF> token back into real line breaks, the reverse of
                    // ToString(19).
                    Format = str.Replace("<LF>", "\n"); ;
                    return CfgUpdateFlags.Device;

                default:
                    return CfgUpdateFlags.None;
            }
        }



        /// <summary>
        /// Validate change if i-th parameter
        /// </summary>
        /// <param name="i">Index of parameter in this item's params array</param>
        /// <param name="str">New value of parameter as string</param>
        /// <param name="message">Error message</param>
        /// <returns>Is param valid</returns>
        public bool ValidateParam(int i, string str, out string message)
        {
            // message stays empty on success and is only filled on failure.
            message = String.Empty;
            int intValue;
            double doubleValue;

            switch (i)
            {
                case 0:
                    // The port number must parse as a positive integer; 0 and negative numbers are
                    // rejected.
                    if (int.TryParse(str, out intValue) && intValue > 0)
                        return true;
                    break;
                case 1:
                case 2:
                case 3:
                case 4:
                case 5:
                case 6:
                case 7:
                case 11:
                case 15:
                    // Choice parameters are valid only if they match a ParamValues entry exactly,
                    // including case and localized text.
                    if (ParamValues(i).Contains(str))
                        return true;
                    break;
                case 8:
                case 9:
                case 10:
                    // Only parsing is checked; the value is not compared with the other limits, so
                    // Lo may end up above Hi.
                    if (Utils.TryParseSDouble(str, out doubleValue))
                        return true;
                    break;
                case 12:
                case 13:
                case 14:
                case 16:
                case 17:
                case 18:
                    if (Utils.TryParseUDouble(str, out doubleValue))
                        return true;
                    break;

                case 19:
                    // The format is not checked here, so a bad placeholder only fails later when
                    // it is used with String.Format.
                    return true;    // Everything is valid

                default:
                    message = "Invalid index";
                    return false;
            }
            message = ParamName(i) + " is invalid";
            return false;
        }


        /// <summary>
        /// Copy content from this to parameter
        /// </summary>
        /// <param name="prms">Clone this entity to this one</param>
        private void CopyContentTo(AmbientCfg prms)
        {
            // Name and Factory are not copied, so a clone made through the private constructor has
            // neither.
            prms.ParentName = ParentName;
            prms.Shape = Shape;
            prms.Sz = Sz;
            prms.Orient = Orient;
            prms.Flip = Flip;
            prms.LblX = LblX;
            prms.LblY = LblY;
            prms.LblOrient = LblOrient;
            prms.MsrdX = MsrdX;                   // Displayed measured value
            prms.MsrdY = MsrdY;
            prms.MsrdOrient = MsrdOrient;

            // Hardware parameters
            prms.ComPortNr = ComPortNr;
            prms.BaudRate = BaudRate;
            prms.Parity = Parity;
            prms.DataBits = DataBits;
            prms.StopBits = StopBits;
            prms.Handshake = Handshake;
            prms.SetDtrToOne = SetDtrToOne;

            prms.TempUnit = TempUnit;
            prms.TempLimLo = TempLimLo;
            prms.TempLimHi = TempLimHi;
            prms.DefaultTemp = DefaultTemp;

            prms.PressureUnit = PressureUnit;
            prms.PressureLimLo = PressureLimLo;
            prms.PressureLimHi = PressureLimHi;
            prms.DefaultPressure = DefaultPressure;

            prms.HumiUnit = HumiUnit;
            prms.HumiLimLo = HumiLimLo;
            prms.HumiLimHi = HumiLimHi;
            prms.DefaultHumi = DefaultHumi;

            prms.Format = Format;
        }



        /// <summary>
        /// Deep copy this to another AmbientCfg
        /// </summary>
        /// <returns>Params provider</returns>
        public IParamsProvider Clone()
        {
            // The private constructor is used so InitializeAll does not run; every field comes
            // from CopyContentTo.
            AmbientCfg prms = new AmbientCfg();
            CopyContentTo(prms);
            return prms;
        }



        /// <summary>
        /// Convert params to Config.Entities.Component and save in database
        /// </summary>
        public Boolean UpdateEmbeddedDbEntity() { return true; }
    }
}
