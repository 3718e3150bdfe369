/*
 * Reads eight temperature channels from a device behind a shared Modbus component and turns the
 * raw counts into corrected temperatures. Only the meter configured for channel 0 talks to the
 * bus: it registers with the Modbus parent, sends a fixed request when its polling turn comes, and
 * parses the 28-byte reply into a static array. Every meter instance, whatever its channel, reads
 * its own slot of that array. ReadTemperature feeds the raw count through a fourth-degree
 * polynomial with coefficients A1..A5 and then through the configured corrections. TempMeterCfg
 * holds the settings and exposes twelve indexed parameters for listing, editing and validation,
 * and Factory builds meters and configurations, including from stored entities.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Serialization;

using SchematicDrawing;
using Common;
using Config;
using Config.Entities;
using MELSAVIA.Boxes;
using MELSAVIA.Rig.Generic;
using MELSAVIA.Rig.Configs.ParamsProvider;
using MELSAVIA.Rig.GenericDevices;
using MELSAVIA.UI.Calendar;

namespace MELSAVIA.Rig.Modbus.TempMeter.Groch
{
    public class TempMeter : ComponentBase, ITempMeter, IHasCalendarEvents, IDrawingItCmpntWithMeasuredVal
    {
        /// <summary>
        /// Used only as the default value that InitializeAll writes to the Address parameter.
        /// </summary>
        public const int GrochAddress = 3;

        private readonly TempMeterCfg tempMtrCfg;

        private static readonly log4net.ILog log = log4net.LogManager.GetLogger(typeof(TempMeter));
        private Modbus.Common.Modbus modbus;

        /// <summary>
        /// Polling slot returned by RegisterForPolling in Initialize; RunDeviceAfter sends only
        /// when IsMyTurn accepts this ticket.
        /// </summary>
        private int ticketNumber;

        /// <summary>
        /// Static, so it is shared by all meters. Only the channel-0 instance writes it in
        /// RunDeviceBefore, and every instance reads the element at its own Channel. Values stay at
        /// zero until the first valid reply arrives.
        /// </summary>
        private static int[] tempRaw = new int[TempMeterCfg.ChannelsCount];

        public override string ToString()
        {
            return $"{ClassName}({Cfg.ToString(-1)})";
        }

        private int Channel => tempMtrCfg.Channel;
        private double A1 => tempMtrCfg.A1;
        private double A2 => tempMtrCfg.A2;
        private double A3 => tempMtrCfg.A3;
        private double A4 => tempMtrCfg.A4;
        private double A5 => tempMtrCfg.A5;
        /// <summary>
        /// The dummy meter built without a configuration has no tempMtrCfg, so this returns 0 for
        /// it rather than dereferencing null.
        /// </summary>
        private double DefaultTemp => tempMtrCfg == null ? 0 : Units.ConvertFrom(tempMtrCfg.MsrdUnit, tempMtrCfg.DefaultTemp);
        public IDrawingItem DrawingItem => tempMtrCfg;

        public bool MsrmntAvailable => true;
        /// <summary>
        /// Not cached: each read recomputes the temperature from the latest raw value.
        /// </summary>
        public double MeasuredVal => ReadTemperature();
        public double MsrdValLimLo => Units.ConvertFrom(MsrdUnit, tempMtrCfg.MsrdValLimLo);
        public double MsrdValLimHi => Units.ConvertFrom(MsrdUnit, tempMtrCfg.MsrdValLimHi);
        public string MsrdFormat => tempMtrCfg.MsrdFormat;
        public Unit MsrdUnit => tempMtrCfg.MsrdUnit;
        public string AltString => $"Invalid format";

        public TempMeter() { }
        public TempMeter(IComponentCfg cfg, IList<IComponent> components) : base(cfg)
        {
            tempMtrCfg = cfg as TempMeterCfg;
        }

        /// <summary>
        /// In NoDebug mode the channel-0 meter must run this before RunDeviceBefore and
        /// RunDeviceAfter, because both methods use the modbus reference set here. Meters on other
        /// channels only log. The method throws when the parent is missing or is not a Modbus
        /// component.
        /// </summary>
        public override void Initialize()
        {
            if (DebugLevel == DebugMode.NoDebug)
            {
                if (Channel == 0)
                {
                    modbus = MelsaviaComponents.FindComponent(tempMtrCfg.ParentName) as Modbus.Common.Modbus;
                    if (modbus == null)
                    {
                        throw new Exception("Cannot find " + Name + " parent");
                    }
                    // Index 0 is also the queue index that RunDeviceBefore reads received
                    // telegrams from.
                    modbus.ComponentNames[0] = Name;
                    ticketNumber = modbus.RegisterForPolling();
                }
                log.FatalFormat("{0} initialized: {1}", Name, this);
            }
            else
            {
                log.FatalFormat("{0} simulated: {1}", Name, this);
            }
        }
        /// <summary>
        /// Returns no events when the calibration validity date is not later than MinDate.
        /// Otherwise it always adds the due-date event. An early reminder 35 days before the due
        /// date is added while today is at least 7 days before it. A late reminder 5 days before
        /// the due date, flagged true, is added while today is not past it. For example, with the
        /// due date 6 days away, only the due-date event and the late reminder are returned.
        /// </summary>
        public IList<Config.CalendarEvent.ICalendarEvent> GetCalendarEvents()
        {
            DateTime validityDate = tempMtrCfg.CalibValidDate;
            IList<Config.CalendarEvent.ICalendarEvent> calendarItemList = new List<Config.CalendarEvent.ICalendarEvent>();
            if (validityDate > MELSAVIA.UI.Constants.MinDate)
            {
                calendarItemList.Add(new CalibrationDueDateEvent(validityDate.Date, Name,
                string.Format(MELSAVIA.Resources.Strings.Calibration_due_date_is_0, validityDate.Date.ToString("dd.MM.yyyy"))));
                if (DateTime.Now.Date <= validityDate.AddDays(-7))
                {
                    calendarItemList.Add(new CalibrationReminderEvent(validityDate.Date.AddDays(-35), Name,
                    string.Format(MELSAVIA.Resources.Strings.Calibration_due_date_is_0, validityDate.Date.ToString("dd.MM.yyyy")), false));
                }
                if (DateTime.Now.Date <= validityDate.Date)
                {
                    calendarItemList.Add(new CalibrationReminderEvent(validityDate.AddDays(-5), Name,
                    string.Format(MELSAVIA.Resources.Strings.Calibration_due_date_is_0, validityDate.Date.ToString("dd.MM.yyyy")), true));
                }
            }
            return calendarItemList;
        }
        /// <summary>
        /// Consumes at most one queued telegram per call. A telegram whose length, fixed bytes or
        /// checksum does not match is dropped, and tempRaw keeps its previous values.
        /// </summary>
        public void RunDeviceBefore()
        {
            if ((DebugLevel == DebugMode.NoDebug) && Channel == 0 && modbus.ReceivedTelegrams[0].Count > 0)
            {
                byte[] tgm = modbus.ReceivedTelegrams[0].Dequeue();
                if (tgm.Length == 28)
                {
                    byte check = 0;
                    // The byte sum wraps modulo 256. For example, bytes summing to 300 give a
                    // check value of 44, which must equal byte 27.
                    for (int i = 0; i < 27; i++)
                    {
                        check += tgm[i];
                    }
                    // Fixed values are checked at bytes 0, 1, 2, 3 and 5 and at byte 26. Bytes 4
                    // and 6..9 are not checked.
                    if (tgm[0] == (byte)13 && tgm[1] == (byte)10 && tgm[2] == (byte)3 && tgm[3] == (byte)28 && tgm[5] == (byte)2 && tgm[26] == (byte)3 && tgm[27] == check)
                    {
                        // Each channel is a 16-bit unsigned value, low byte first: tgm[10]=0x34
                        // and tgm[11]=0x12 give 0x1234 = 4660. Bytes 10..25 fill channels 0..7 in
                        // order.
                        tempRaw[0] = tgm[10] + tgm[11] * 256;
                        tempRaw[1] = tgm[12] + tgm[13] * 256;
                        tempRaw[2] = tgm[14] + tgm[15] * 256;
                        tempRaw[3] = tgm[16] + tgm[17] * 256;
                        tempRaw[4] = tgm[18] + tgm[19] * 256;
                        tempRaw[5] = tgm[20] + tgm[21] * 256;
                        tempRaw[6] = tgm[22] + tgm[23] * 256;
                        tempRaw[7] = tgm[24] + tgm[25] * 256;
                        log.WarnFormat("Raw temperature values: {0} {1} {2} {3} {4} {5} {6} {7}", tempRaw[0], tempRaw[1], tempRaw[2], tempRaw[3], tempRaw[4], tempRaw[5], tempRaw[6], tempRaw[7]);
                    }
                }
            }
        }
        /// <summary>
        /// Sends the fixed request only on this meter's polling turn. The reply is picked up by a
        /// later RunDeviceBefore call from ReceivedTelegrams[0].
        /// </summary>
        public void RunDeviceAfter()
        {
            if ((DebugLevel == DebugMode.NoDebug) && Channel == 0 && modbus.IsMyTurn(ticketNumber))
            {
                byte[] telegram = { 32, 32, 32, 32, 0x10, 0x02, 0x01, 0x03, 0x06, 0x16 };
                modbus.SendMessageGroch(telegram, Name);
            }
        }

        public void StopDevice() { }
        public void StopDevice2() { }
        /// <summary>
        /// In NoDebug mode this evaluates A1 + A2·X + A3·X² + A4·X³ + A5·X⁴ in nested form, then
        /// applies Corrections. For example, with A1 = -50, A2 = 0.1, the rest 0 and raw 700, the
        /// result is 20 before correction. With the default all-zero coefficients, every reading is
        /// 0 before correction. FakeTemp mode returns DefaultTemp, and any other debug mode returns
        /// 0.
        /// </summary>
        public double ReadTemperature()
        {
            if (Cfg.DebugLevel == DebugMode.NoDebug)
            {
                // Channel indexes the eight-element array, so a value outside 0..7 throws here.
                // ValidateParam rejects such values, but UpdateParam does not check them itself.
                double X = Convert.ToDouble(tempRaw[Channel]);
                return MeasurementCorrection.CorrectedValue((((A5 * X + A4) * X + A3) * X + A2) * X + A1, Corrections);
            }
            if (Cfg.DebugLevel == DebugMode.FakeTemp)
            {
                return DefaultTemp;
            }
            return (0.0);
        }

        /// <summary>
        /// Wraps this meter and the caller's box in an operation object; the second overload also
        /// passes the completion event.
        /// </summary>
        public IOperation ReadTempOp(ref DoubleBox temp)
        {
            return new ReadTempOp(this, ref temp);
        }
        public IOperation ReadTempOp(ref DoubleBox temp, Event tempDone)
        {
            return new ReadTempOp(this, ref temp, tempDone);
        }
    }

    /// <summary>
    /// Index order is shared across paramNames, ToString(int), UpdateParam, ValidateParam and
    /// ParamValues. Adding or moving a parameter means changing all of them consistently, plus
    /// CopyContentTo.
    /// </summary>
    public class TempMeterCfg : ComponentCfgBase, ICalibInfoCfg, IDrawingItemWithMeasuredVal, IChildComponentCfg, IParamsProvider
    {
        public int Address;
        public int Channel;
        public double A1;
        public double A2;
        public double A3;
        public double A4;
        public double A5;
        public double DefaultTemp;

        /// <summary>
        /// Sizes the shared raw array, bounds Channel in ValidateParam and sets how many choices
        /// ParamValues offers for index 0.
        /// </summary>
        public const int ChannelsCount = 8;

        /// <summary>
        /// Built once and shared by GetSerializer and by Factory.CmpntCfgFromCmpntEntity.
        /// </summary>
        public static XmlSerializer Serializer =
            XmlSerializer.FromTypes(new Type[] { typeof(TempMeterCfg) })[0];

        public override XmlSerializer GetSerializer() { return Serializer; }

        /// <summary>
        /// Offers as possible parents only entities whose class name is "Modbus.Common", which is
        /// the name the factory ClassName rule produces for the MELSAVIA.Rig.Modbus.Common
        /// namespace.
        /// </summary>
        public IComponentCfgCtrl GetControl(IList<Component> cmpntEntities)
        {
            IEnumerable<Component> parentLst = cmpntEntities.Where(x => x.ClassName == "Modbus.Common");
            return new ComponentCfgCtrl(this, parentLst);
        }

        #region ICalibInfoCfg Members
        public string MsrdFormat { get; set; }
        public Unit MsrdUnit { get; set; }
        public double MsrdValLimLo { get; set; }
        public double MsrdValLimHi { get; set; }
        public string CalibCertificateNr { get; set; }
        public string CertPath { get; set; }
        public DateTime CalibDate { get; set; }
        public DateTime CalibValidDate { get; set; }
        #endregion ICalibInfoCfg Members

        #region IDrawingItWithMeasuredVal Members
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
        [XmlIgnore]
        public IList<GNode> GNodes { get; set; }

        #endregion IDrawingItWithMeasuredVal Members

        /// <summary>
        /// The position of each name here is its parameter index.
        /// </summary>
        private string[] paramNames = new string[]
        {
            "Address (0 .. 255)",
            "Channel (0 .. 7)",
            "A1",
            "A2",
            "A3",
            "A4",
            "A5",
            "Default temperature",
            "Display format",
            "Unit of temperature",
            "Temperature limit Lo",
            "Temperature limit Hi"
        };

        /// <summary>
        /// GNodes is XmlIgnore and never deserialized, so it is created here to keep it non-null.
        /// </summary>
        private TempMeterCfg()
        {
            GNodes = new List<GNode>();
        }
        /// <summary>
        /// Sets the drawing shape, size, name and parent name, then resets all parameters to their
        /// defaults.
        /// </summary>
        public TempMeterCfg(IComponentFactory factory)
            : this()
        {
            Shape = Shape.TempM;
            Sz = Sz.M;
            Factory = factory;
            Name = "T";
            ParentName = "Modbus";
            InitializeAll();
        }
        #region IComponentCfg Members
        public string ComponentName { get { return Name; } }
        /// <summary>
        /// Resets only the indexed parameters and MsrdY. Calibration data and the other drawing
        /// positions are left as they are.
        /// </summary>
        public void InitializeAll()
        {
            Address = TempMeter.GrochAddress;
            Channel = 0;
            A1 = 0.0;
            A2 = 0.0;
            A3 = 0.0;
            A4 = 0.0;
            A5 = 0.0;
            DefaultTemp = 20.0;
            MsrdFormat = "{0:F1} °C";
            MsrdUnit = Unit.DegC;
            MsrdValLimLo = 5;
            MsrdValLimHi = 95;
            MsrdY = 22;
        }
        public string ParamName(int i)
        {
            return paramNames[i];
        }
        public int ParamsCount() { return paramNames.Length; }
        /// <summary>
        /// Index 0 lists "0".."7", built from ChannelsCount. Index 9 lists the three unit strings
        /// that ToString(9) can produce. Every other index returns null.
        /// </summary>
        public ICollection<string> ParamValues(int i)
        {
            switch (i)
            {
                case 0:
                    List<string> addresses = new List<string>();
                    for (int j = 0; j < ChannelsCount; j++)
                        addresses.Add(j.ToString());
                    return addresses;
                case 9:
                    return new string[] { "°C", "°F", "K" };
                default:
                    return null;
            }
        }
        /// <summary>
        /// Indices outside 0..11, such as the -1 used by TempMeter.ToString, fall through to a
        /// one-line summary. A null or empty ParentName is shown as "-".
        /// </summary>
        public string ToString(int i)
        {
            switch (i)
            {
                case 0: return Address.ToString();
                case 1: return Channel.ToString();
                case 2: return A1.ToString();
                case 3: return A2.ToString();
                case 4: return A3.ToString();
                case 5: return A4.ToString();
                case 6: return A5.ToString();
                case 7: return DefaultTemp.ToString();
                case 8: return MsrdFormat;
                case 9:
                    switch (MsrdUnit)
                    {
                        case Unit.DegC: return "°C";
                        case Unit.DegF: return "°F";
                        case Unit.K: return "K";
                        // Any unit other than the three listed is displayed as °C.
                        default: return "°C";
                    };
                case 10: return MsrdValLimLo.ToString();
                case 11: return MsrdValLimHi.ToString();
                default: return $"Name={Name}, Parent={((String.IsNullOrEmpty(ParentName)) ? "-" : ParentName)} Address={Address} Channel={Channel} A1={A1} A2={A2} A3={A3} A4={A4} A5={A5} Default={DefaultTemp}";
            }
        }
        /// <summary>
        /// Parses without checking, so int.Parse and the double parsers can throw on bad text.
        /// ValidateParam checks the same indices beforehand. Every valid index returns
        /// SimpleLayout, and any other index returns NoUpdate and changes nothing.
        /// </summary>
        public CfgUpdateFlags UpdateParam(int i, string str)
        {
            switch (i)
            {
                case 0:
                    Address = int.Parse(str);
                    return CfgUpdateFlags.SimpleLayout;
                case 1:
                    Channel = int.Parse(str);
                    return CfgUpdateFlags.SimpleLayout;
                case 2:
                    A1 = Utils.ParseEDouble(str);
                    return CfgUpdateFlags.SimpleLayout;
                case 3:
                    A2 = Utils.ParseEDouble(str);
                    return CfgUpdateFlags.SimpleLayout;
                case 4:
                    A3 = Utils.ParseEDouble(str);
                    return CfgUpdateFlags.SimpleLayout;
                case 5:
                    A4 = Utils.ParseEDouble(str);
                    return CfgUpdateFlags.SimpleLayout;
                case 6:
                    A5 = Utils.ParseEDouble(str);
                    return CfgUpdateFlags.SimpleLayout;
                case 7:
                    DefaultTemp = Utils.ParseSDouble(str);
                    return CfgUpdateFlags.SimpleLayout;
                case 8:
                    MsrdFormat = str;
                    return CfgUpdateFlags.SimpleLayout;
                case 9:
                    // "K" or "°K" maps to kelvin and "F" or "°F" to Fahrenheit. Any other string,
                    // including "C" and "°C", becomes Celsius.
                    MsrdUnit = (str == "°K" || str == "K") ? Unit.K : ((str == "°F" || str == "F") ? Unit.DegF : Unit.DegC);
                    return CfgUpdateFlags.SimpleLayout;
                case 10:
                    MsrdValLimLo = Utils.ParseSDouble(str);
                    return CfgUpdateFlags.SimpleLayout;
                case 11:
                    MsrdValLimHi = Utils.ParseSDouble(str);
                    return CfgUpdateFlags.SimpleLayout;
                default:
                    return CfgUpdateFlags.NoUpdate;
            }
        }
        public bool ValidateParam(int i, string str, out string message)
        {
            message = string.Empty;
            int iRetVal;
            double dRetVal;
            switch (i)
            {
                case 0:
                    if (int.TryParse(str, out iRetVal) && iRetVal >= 0 && iRetVal <= 255)
                        return true;
                    break;
                case 1:
                    if (int.TryParse(str, out iRetVal) && iRetVal >= 0 && iRetVal < ChannelsCount)
                        return true;
                    break;
                case 2:
                case 3:
                case 4:
                case 5:
                case 6:
                    if (Utils.TryParseEDouble(str, out dRetVal))
                        return true;
                    break;
                case 7:
                case 10:
                case 11:
                    if (Utils.TryParseSDouble(str, out dRetVal))
                        return true;
                    break;
                case 8: return true;
                case 9:
                    if (str == "K" || str == "°K" || str == "°F" || str == "F" || str == "°C" || str == "C")
                        return true;
                    break;
                default:
                    message = "Invalid index";
                    return false;
            }
            message = ParamName(i) + " is invalid";
            return false;
        }
        #endregion IComponentCfg Members

        #region IParamsProvider Members
        /// <summary>
        /// Copies every parameter, calibration field and drawing field except X, Y and GNodes. Name
        /// and Factory are not copied either.
        /// </summary>
        private void CopyContentTo(TempMeterCfg prms)
        {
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
            prms.Address = Address;
            prms.Channel = Channel;
            prms.A1 = A1;
            prms.A2 = A2;
            prms.A3 = A3;
            prms.A4 = A4;
            prms.A5 = A5;
            prms.DefaultTemp = DefaultTemp;
            prms.MsrdFormat = MsrdFormat;
            prms.MsrdUnit = MsrdUnit;
            prms.MsrdValLimLo = MsrdValLimLo;
            prms.MsrdValLimHi = MsrdValLimHi;
        }
        /// <summary>
        /// Uses the private constructor, so the clone starts with an empty GNodes list and then
        /// receives the copied fields.
        /// </summary>
        public IParamsProvider Clone()
        {
            TempMeterCfg cfg = new TempMeterCfg();
            CopyContentTo(cfg);
            return cfg;
        }
        /// <summary>
        /// Does no work and always reports true.
        /// </summary>
        public bool UpdateEmbeddedDbEntity()
        {
            return true;
        }
        #endregion IParamsProvider Members
    }

    /// <summary>
    /// Creates meters and meter configurations, either from defaults or from stored component
    /// entities. ClassName for this factory is "Modbus.TempMeter.Groch".
    /// </summary>
    public class Factory : IComponentFactory
    {
        /// <summary>
        /// Drops the "MELSAVIA.Rig." prefix of the namespace to form the class name. Renaming the
        /// namespace changes the stored class name.
        /// </summary>
        public string ClassName { get { return GetType().Namespace.Substring("MELSAVIA.Rig.".Length); } }
        public override string ToString() { return ClassName; }

        #region IComponentFactory Members
        /// <summary>
        /// Uses the parameterless constructor, so the meter has no configuration and its
        /// DefaultTemp reads 0.
        /// </summary>
        public IComponent DummyComponent() { return new TempMeter(); }
        public IComponent GetComponent(IComponentCfg cfg, IList<IComponent> components)
        {
            return new TempMeter(cfg, components);
        }
        public IComponentCfg DefaultConfig() { return new TempMeterCfg(this); }
        /// <summary>
        /// Rebuilds the configuration from the stored entity with the shared TempMeterCfg
        /// serializer.
        /// </summary>
        public IComponentCfg CmpntCfgFromCmpntEntity(Component component)
        {
            return ComponentCfgBase.CreateFromDbEntity(TempMeterCfg.Serializer, component, this);
        }
        #endregion
    }
}
