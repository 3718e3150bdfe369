/*
 * Holds the settings of one ambient sensor component: serial link parameters, a unit with low and
 * high limits and a default for each of temperature, pressure and relative humidity, a display
 * format, and its place in the schematic drawing. It is stored through the static XmlSerializer
 * and edited by index through IParamsProvider, where positions 0 to 18 mean the same setting in
 * paramNames, ParamValues, ToString, ValidateParam and UpdateParam, so all five must be kept in
 * step when a setting is added or moved. InitializeAll fills the defaults for a new component, and
 * Clone copies the settings into a fresh instance.
 */
using System;
using System.Collections.Generic;
using System.Xml.Serialization;
using System.IO.Ports;
using Dirichlet.Numerics;
using SchematicDrawing;
using Common;

namespace MELSAVIA.Rig.Ambient.Torladex
{
    public class AmbientCfg : ComponentCfgBase, Generic.IComponentCfg, Common.IParamsProvider, SchematicDrawing.IDrawingItemWithMeasuredVal
    {
        /// <summary>
        /// Built once from the type and shared by GetSerializer and by the factory when it loads
        /// stored components.
        /// </summary>
        public static XmlSerializer Serializer = XmlSerializer.FromTypes(new Type[] { typeof(AmbientCfg) })[0];
        public override XmlSerializer GetSerializer() { return Serializer; }

        /// <summary>
        /// XmlSerializer writes and reads these public fields, so renaming one changes the stored
        /// XML.
        /// </summary>
        public int ComPortNr;
        public int BaudRate;
        public Parity Parity;
        public int DataBits;
        public StopBits StopBits;
        public Handshake Handshake;
        public Unit TempUnit;
        public double TempLimLo;
        public double TempLimHi;
        public double DefaultTemp;
        public Unit PressureUnit;
        public double PressureLimLo;
        public double PressureLimHi;
        public double DefaultPressure;
        public Unit HumiUnit;
        public double HumiLimLo;
        public double HumiLimHi;
        public double DefaultHumi;
        /// <summary>
        /// Composite format string given temperature, pressure and humidity as arguments 0, 1 and
        /// 2; a "\n" inside it starts a new display line.
        /// </summary>
        public string Format;

        /// <summary>
        /// The entity list is not used; editing goes through a generic control that is given this
        /// object and null as its second argument.
        /// </summary>
        public Generic.IComponentCfgCtrl GetControl(IList<Config.Entities.Component> cmpntEntities)
        {
            return new Configs.ParamsProvider.ComponentCfgCtrl(this, null);
        }

        // implements SchematicDrawing.IDrawingItem ////////////////////////////////////////
        public Shape Shape { get; set; }
        public int X { get; set; }
        public int Y { get; set; }
        public Sz Sz { get; set; }
        public Orient Orient { get; set; }
        public bool Flip { get; set; }
        public int LblX { get; set; }
        public int LblY { get; set; }
        public Orient LblOrient { get; set; }
        public int MsrdX { get; set; }
        public int MsrdY { get; set; }
        public Orient MsrdOrient { get; set; }

        /// <summary>
        /// Read-only members are marked XmlIgnore so that only the layout and the settings are
        /// stored; GNodes has a setter and would otherwise be serialized too.
        /// </summary>
        [XmlIgnore]
        public string MsrdFormat { get { return string.Empty; } }

        [XmlIgnore]
        public Unit MsrdUnit { get { return TempUnit; } }

        [XmlIgnore]
        public double MsrdValLimLo { get { return TempLimLo; } }
        [XmlIgnore]
        public double MsrdValLimHi { get { return TempLimHi; } }
        [XmlIgnore]
        public IList<GNode> GNodes { get; set; }
        //////////////////////////////////////////////////////////////////////////////

        private string[] paramNames = new string[]
        {
            "Serial port number",
            "Baud rate",
            "Parity",
            "Data bits",
            "Stop bits",
            "Handshake",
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
        };

        /// <summary>
        /// Used by Clone; it sets only GNodes and Format, so the other settings keep their type
        /// defaults until they are copied in.
        /// </summary>
        AmbientCfg()
        {
            GNodes = new List<GNode>();
            Format = string.Empty;
        }

        /// <summary>
        /// Sets a large ambient shape, an empty parent and all the default settings; X and Y stay
        /// 0.
        /// </summary>
        public AmbientCfg(string name, Generic.IComponentFactory factory)
            : this()
        {
            Shape = Shape.Ambient;
            Sz = Sz.L;
            Factory = factory;
            Name = name;
            ParentName = string.Empty;
            InitializeAll();
        }

        public string ComponentName { get { return this.Name; } }

        /// <summary>
        /// Resets every setting to its default and also sets MsrdY to 22; shape and position are
        /// left alone.
        /// </summary>
        public void InitializeAll()
        {
            ComPortNr = 6;
            BaudRate = 19200;
            Parity = Parity.None;
            DataBits = 8;
            StopBits = StopBits.One;
            Handshake = Handshake.None;
            TempUnit = Unit.DegC;
            TempLimLo = 15.0;
            TempLimHi = 30.0;
            DefaultTemp = 25.0;
            PressureUnit = Unit.hPa;
            PressureLimLo = 960.0;
            PressureLimHi = 1060.0;
            DefaultPressure = 1013.0;
            HumiUnit = Unit.RelativeHumiFactorReverse;
            HumiLimLo = 20.0;
            HumiLimHi = 80.0;
            DefaultHumi = 50.0;
            // Three lines: temperature with one decimal, pressure and humidity with none, e.g.
            // 25.0 °C, 1013 hPa, 50 R%.
            Format = "{0:F1} °C\n{1:F0} hPa\n{2:F0} R%";
            MsrdY = 22;
        }

        // IParamsProvider
        public string ParamName(int i) { return paramNames[i]; }
        public int ParamsCount() { return paramNames.Length; }
        /// <summary>
        /// Returns the allowed choices for indices 1 to 6, 10 and 14, and null for free-text
        /// settings; for those indices ValidateParam accepts only text that matches one of these
        /// entries.
        /// </summary>
        public ICollection<string> ParamValues(int i)
        {
            switch (i)
            {
                case 1:
                    return new string[] { "150", "300", "600", "1200", "2400", "4800", "9600", "19200", "38400", "57600", "76800", "115200" };
                case 2:
                    return new string[] { Parity.None.ToString(), Parity.Odd.ToString(), Parity.Even.ToString() };
                case 3:
                    return new string[] { "7", "8" };
                case 4:
                    return new string[] { StopBits.One.ToString(), StopBits.OnePointFive.ToString(), StopBits.Two.ToString() };
                case 5:
                    return new string[] { Handshake.None.ToString(), Handshake.XOnXOff.ToString(), Handshake.RequestToSend.ToString(), Handshake.RequestToSendXOnXOff.ToString() };
                case 6:
                    // UpdateParam sets a unit only when the chosen text equals that unit's
                    // description, so these strings must match the descriptions of DegC, DegF and
                    // KelvinT.
                    return new string[] { "°C", "°F", "K" };
                case 10:
                    return new string[] { "Pa", "hPa", "mbar", "kPa", "inHg", "psi", "bar", "MPa" };
                case 14:
                    return new string[] { "R%" };
                default:
                    return null;
            }
        }

        /// <summary>
        /// Gives the current value of setting i as text in the form that ParamValues and
        /// UpdateParam use; units appear as their descriptions.
        /// </summary>
        public string ToString(int i)
        {
            switch (i)
            {
                case 0: return ComPortNr.ToString();
                case 1: return BaudRate.ToString();
                case 2: return Parity.ToString();
                case 3: return DataBits.ToString();
                case 4: return StopBits.ToString();
                case 5: return Handshake.ToString();

                case 6: return Common.GetDescription.ToDescription(TempUnit);
                case 7: return TempLimLo.ToString();
                case 8: return TempLimHi.ToString();
                case 9: return DefaultTemp.ToString();

                case 10: return Common.GetDescription.ToDescription(PressureUnit);
                case 11: return PressureLimLo.ToString();
                case 12: return PressureLimHi.ToString();
                case 13: return DefaultPressure.ToString();

                case 14: return Common.GetDescription.ToDescription(HumiUnit);
                case 15: return HumiLimLo.ToString();
                case 16: return HumiLimHi.ToString();
                case 17: return DefaultHumi.ToString();

                // The newline is shown as "<LF>" so the value stays on one line, and UpdateParam
                // turns "<LF>" back into a newline, so the text round-trips.
                case 18: return Format.Replace("\n", "<LF>");

                // Any other index, e.g. -1, yields a summary; for a new default component named
                // Ambient this is "Ambient Ambient[0,0] Com6, 19200Bd, 8-bits, parity=None,
                // stopBits=One, None".
                default: return string.Format("{0} {1}[{2},{3}] Com{4}, {5}Bd, {6}-bits, parity={7}, stopBits={8}, {9}",
                    Name, Shape, X, Y, ComPortNr, BaudRate, DataBits, Parity.ToString(), StopBits, Handshake);
            }
        }

        /// <summary>
        /// Stores the text for setting i and returns ADC when a value was set, or None when a unit
        /// text matches no listed unit or i is out of range. int.Parse throws on non-integer text,
        /// which ValidateParam rejects beforehand.
        /// </summary>
        public CfgUpdateFlags UpdateParam(int i, string str)
        {
            switch (i)
            {
                case 0:
                    ComPortNr = int.Parse(str);
                    return CfgUpdateFlags.ADC;

                case 1:
                    BaudRate = int.Parse(str);
                    return CfgUpdateFlags.ADC;

                case 2:
                    Parity = Utils.GetParity(str, Parity.None);
                    return CfgUpdateFlags.ADC;

                case 3:
                    DataBits = int.Parse(str);
                    return CfgUpdateFlags.ADC;

                case 4:
                    StopBits = Utils.GetStopBits(str, StopBits.One);
                    return CfgUpdateFlags.ADC;

                case 5:
                    Handshake = Utils.GetHandshake(str, Handshake.None);
                    return CfgUpdateFlags.ADC;

                case 6:
                    // Units are matched by description rather than by enum name, e.g. "°F" selects
                    // DegF only if that is DegF's description.
                    foreach (Unit unit in new Unit[] { Unit.DegC, Unit.DegF, Unit.KelvinT })
                    {
                        if (str == Common.GetDescription.ToDescription(unit))
                        {
                            TempUnit = unit;
                            return CfgUpdateFlags.ADC;
                        }
                    }
                    return CfgUpdateFlags.None;

                case 7:
                    // Temperatures are parsed with ParseSDouble, and pressure and humidity values
                    // with ParseUDouble, matching the TryParse that ValidateParam uses for the
                    // same indices.
                    TempLimLo = Utils.ParseSDouble(str);
                    return CfgUpdateFlags.ADC;

                case 8:
                    TempLimHi = Utils.ParseSDouble(str);
                    return CfgUpdateFlags.ADC;

                case 9:
                    DefaultTemp = Utils.ParseSDouble(str);
                    return CfgUpdateFlags.ADC;

                case 10:
                    foreach (Unit unit in new Unit[] { Unit.Pa, Unit.hPa, Unit.mbar, Unit.kPa, Unit.inHg, Unit.psi, Unit.bar, Unit.MPa })
                    {
                        if (str == Common.GetDescription.ToDescription(unit))
                        {
                            PressureUnit = unit;
                            return CfgUpdateFlags.ADC;
                        }
                    }
                    return CfgUpdateFlags.None;

                case 11:
                    PressureLimLo = Utils.ParseUDouble(str);
                    return CfgUpdateFlags.ADC;

                case 12:
                    PressureLimHi = Utils.ParseUDouble(str);
                    return CfgUpdateFlags.ADC;

                case 13:
                    DefaultPressure = Utils.ParseUDouble(str);
                    return CfgUpdateFlags.ADC;

                case 14:
                    // Only one humidity unit is listed, so any other text leaves HumiUnit
                    // unchanged.
                    foreach (Unit unit in new Unit[] { Unit.RelativeHumiFactorReverse })
                    {
                        if (str == Common.GetDescription.ToDescription(unit))
                        {
                            HumiUnit = unit;
                            return CfgUpdateFlags.ADC;
                        }
                    }
                    return CfgUpdateFlags.None;

                case 15:
                    HumiLimLo = Utils.ParseUDouble(str);
                    return CfgUpdateFlags.ADC;

                case 16:
                    HumiLimHi = Utils.ParseUDouble(str);
                    return CfgUpdateFlags.ADC;

                case 17:
                    DefaultHumi = Utils.ParseUDouble(str);
                    return CfgUpdateFlags.ADC;

                case 18:
                    // "<LF>" typed by the user becomes a newline in the stored format, the reverse
                    // of ToString(18).
                    Format = str.Replace("<LF>", "\n");
                    return CfgUpdateFlags.ADC;

                default: return CfgUpdateFlags.None;
            }
        }

        /// <summary>
        /// Checks the text for setting i without storing it and writes the reason to message; e.g.
        /// i = 0 with "0" fails the positive test and gives "Serial port number is invalid", while
        /// i = 19 gives "Invalid index". Low limits are not compared with high ones.
        /// </summary>
        public bool ValidateParam(int i, string str, out string message)
        {
            message = string.Empty;
            int n;
            double v;
            switch (i)
            {
                case 0:
                    if (int.TryParse(str, out n) && (n > 0)) { return true; }
                    break;
                case 1:
                case 2:
                case 3:
                case 4:
                case 5:
                case 6:
                case 10:
                case 14:
                    // For index 1, "19200" passes but "14400" fails, because only the listed rates
                    // are allowed.
                    if (ParamValues(i).Contains(str)) { return true; };
                    break;
                case 7:
                case 8:
                case 9:
                    if (Utils.TryParseSDouble(str, out v)) { return true; }
                    break;
                case 11:
                case 12:
                case 13:
                case 15:
                case 16:
                case 17:
                    if (Utils.TryParseUDouble(str, out v)) { return true; }
                    break;
                case 18:
                    // The format text is not checked here; an invalid placeholder makes
                    // string.Format throw when the display text is built.
                    return true;
                default:
                    message = "Invalid index";
                    return false;
            }
            message = ParamName(i) + " is invalid";
            return false;
        }

        /// <summary>
        /// Copies every setting and the drawing layout except X, Y, Name, Factory and GNodes, which
        /// the target keeps.
        /// </summary>
        void CopyContentTo(AmbientCfg prms)
        {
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

            prms.ComPortNr = ComPortNr;
            prms.BaudRate = BaudRate;
            prms.Parity = Parity;
            prms.DataBits = DataBits;
            prms.StopBits = StopBits;
            prms.Handshake = Handshake;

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

        public IParamsProvider Clone()
        {
            // Built with the private constructor, so the clone has its own empty GNodes list, and
            // X, Y, Name and Factory keep their defaults because they are not copied.
            AmbientCfg clone = new AmbientCfg();
            CopyContentTo(clone);
            return clone;
        }

        /// <summary>
        /// Always reports success and does nothing else.
        /// </summary>
        public bool UpdateEmbeddedDbEntity() { return true; }
    }
}
