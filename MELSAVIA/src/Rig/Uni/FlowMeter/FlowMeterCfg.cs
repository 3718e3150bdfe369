/*
 * Holds one flow meter's configuration: its place and look on the schematic, the sensor
 * identification number, nominal flow and frequency, units, and five optional calibration ranges.
 * Each range has temperature and pressure limits plus its own certificate number, file path,
 * calibration date and validity date. Editing goes through a flat parameter index 0..31 whose
 * order is fixed by paramNames and must match the switches in ToString(int), ParamValues,
 * ValidateParam and UpdateParam. Range accessors take rangeIx1, where 0 is the default range that
 * applies when no range is enabled and 1..5 pick a range. The public constructor fills defaults
 * through InitializeAll, while Clone copies only ParentName and the indexed parameters.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Serialization;
using SchematicDrawing;
using MELSAVIA.Resources;
using Common;
using MELSAVIA.Rig.Generic;
using System.Collections.Concurrent;
using System.Dynamic;
using MELSAVIA.Rig.Configs.ParamsProvider;

namespace MELSAVIA.Rig.Uni.FlowMeter 
{
    // Everything that keeps information needed for configuration
    // This is XML serialized class and DataGridView data source
    public class FlowMeterCfg : ComponentCfgBase, MELSAVIA.Rig.GenericDevices.ICalibRangesCfg, IParamsProvider, IDrawingItemWithMeasuredVal
    {
        /// <summary>
        /// One serializer is built for the type and shared by all instances. GetSerializer returns
        /// it, and the FlowMeter Factory passes it to ComponentCfgBase.CreateFromDbEntity when
        /// building a config from a stored component entity.
        /// </summary>
        public static XmlSerializer Serializer
            = XmlSerializer.FromTypes(new[] { typeof(FlowMeterCfg) })[0];

        public override XmlSerializer GetSerializer() { return Serializer; }
        /// <summary>
        /// The LINQ query is lazy, so the ClassName filter runs when the sequence is enumerated,
        /// not here. Only entities whose ClassName is exactly "ControlBoard.Uni" are in the
        /// sequence handed to ComponentCfgCtrl.
        /// </summary>
        public IComponentCfgCtrl GetControl(IList <Config.Entities.Component> cmpntEntities)
        {
            var FilteredEntitiesFML = from list in cmpntEntities
                                      where list.ClassName == "ControlBoard.Uni"
                                      select list;
            return new ComponentCfgCtrl(this, FilteredEntitiesFML);
        }

        //////////scheme drawing support start/////////
        public string MsrdFormat { get; set; }
        public Unit MsrdUnit { get; set; }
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
        /// Not written to XML. Both constructors go through the private one, which sets an empty
        /// list, so the property starts non-null.
        /// </summary>
        [XmlIgnore]
        public IList<GNode> GNodes { get; set; }
        /// <summary>
        /// These are the backing fields for the measured-value limits. Both properties are
        /// XmlIgnore'd, so the values live only in memory: InitializeAll sets them to 0 and
        /// NominalFlow, and Clone does not copy them.
        /// </summary>
        private double msrdValLimLo;
        private double msrdValLimHi;
        [XmlIgnore]
        public double MsrdValLimLo
        {
            get { return msrdValLimLo; } 
            set { msrdValLimLo = value;
            }
        }
        [XmlIgnore]
        public double MsrdValLimHi
        { get { return msrdValLimHi; } 
            set { msrdValLimHi = value;
            }
        }
        //////////scheme drawing support end/////////

        public int Idx1; // ident.number of the 1st flow sensor
        /// <summary>
        /// Defaults to 1.0, which InitializeAll also copies into MsrdValLimHi. Changing it later
        /// through UpdateParam leaves that limit as it was.
        /// </summary>
        public double NominalFlow;  // [m3/h]
        public double NominalFreq;  // [Hz]

        /// <summary>
        /// Both units are edited as their ToDescription text and mapped back by
        /// UnitFromDescription; unknown text keeps the current unit.
        /// </summary>
        public Unit TempUnit;
        public Unit PressureUnit;

        /// <summary>
        /// Each range's five fields map to five consecutive parameter indices: the enabled flag at
        /// 7, 12, 17, 22 or 27, then TempLo, TempHi, PressLo and PressHi. For range 3 that gives 17
        /// for Range3Enabled and 18..21 for its limits.
        /// </summary>
        public bool   Range1Enabled;
        public double Temp1Lo;
        public double Temp1Hi;
        public double Press1Lo;
        public double Press1Hi;

        public bool   Range2Enabled;
        public double Temp2Lo;
        public double Temp2Hi;
        public double Press2Lo;
        public double Press2Hi;

        public bool   Range3Enabled;
        public double Temp3Lo;
        public double Temp3Hi;
        public double Press3Lo;
        public double Press3Hi;

        public bool   Range4Enabled;
        public double Temp4Lo;
        public double Temp4Hi;
        public double Press4Lo;
        public double Press4Hi;

        public bool   Range5Enabled;
        public double Temp5Lo;
        public double Temp5Hi;
        public double Press5Lo;
        public double Press5Hi;

        // Calibration certificate properties
        public string CalibCertificateNr;
        public string CalibCertificate1;
        public string CalibCertificate2;
        public string CalibCertificate3;
        public string CalibCertificate4;
        public string CalibCertificate5;

        // Certificate path properties
        public string CertPath;
        public string CertPath1;
        public string CertPath2;
        public string CertPath3;
        public string CertPath4;
        public string CertPath5;

        // Calibration date properties
        public DateTime CalibDate;
        public DateTime CalibDate1;
        public DateTime CalibDate2;
        public DateTime CalibDate3;
        public DateTime CalibDate4;
        public DateTime CalibDate5;

        // Calibration certificate expiration date properties
        public DateTime CalibValidDate;
        public DateTime CalibValidDate1;
        public DateTime CalibValidDate2;
        public DateTime CalibValidDate3;
        public DateTime CalibValidDate4;
        public DateTime CalibValidDate5;


        /// <summary>
        /// Index 0 is the default range and reports enabled only when none of the five explicit
        /// ranges is. With only Range2Enabled set, RangeEnabled(0) is false and RangeEnabled(2) is
        /// true. Any index outside 0..5 returns false.
        /// </summary>
        public bool RangeEnabled(int rangeIx1)
        {
            switch (rangeIx1)
            {
                case 0: return !Range1Enabled && !Range2Enabled && !Range3Enabled && !Range4Enabled && !Range5Enabled;
                case 1: return Range1Enabled;
                case 2: return Range2Enabled;
                case 3: return Range3Enabled;
                case 4: return Range4Enabled;
                case 5: return Range5Enabled;
            }
            return false;
        }

        /// <summary>
        /// Index 0 and any index outside 0..5 give the built-in default. Together with GetTempHi,
        /// GetPressLo and GetPressHi, the default range spans 5..95 for temperature and 0..16 for
        /// pressure.
        /// </summary>
        public double GetTempLo(int rangeIx1)
        {
            switch (rangeIx1)
            {
                case 0: return 5;
                case 1: return Temp1Lo;
                case 2: return Temp2Lo;
                case 3: return Temp3Lo;
                case 4: return Temp4Lo;
                case 5: return Temp5Lo;
            }

            return 5;
        }

        public double GetTempHi(int rangeIx1)
        {
            switch (rangeIx1)
            {
                case 0: return 95;
                case 1: return Temp1Hi;
                case 2: return Temp2Hi;
                case 3: return Temp3Hi;
                case 4: return Temp4Hi;
                case 5: return Temp5Hi;
            }

            return 95;
        }

        public double GetPressLo(int rangeIx1)
        {
            switch (rangeIx1)
            {
                case 0: return 0;
                case 1: return Press1Lo;
                case 2: return Press2Lo;
                case 3: return Press3Lo;
                case 4: return Press4Lo;
                case 5: return Press5Lo;
            }

            return 0;
        }

        public double GetPressHi(int rangeIx1)
        {
            switch (rangeIx1)
            {
                case 0: return 16;
                case 1: return Press1Hi;
                case 2: return Press2Hi;
                case 3: return Press3Hi;
                case 4: return Press4Hi;
                case 5: return Press5Hi;
            }

            return 16;
        }

        /// <summary>
        /// Index 0 and any index outside 0..5 return the unsuffixed CalibCertificateNr, the default
        /// range's certificate. The path and date getters below fall back the same way. None of
        /// these certificate fields are in paramNames.
        /// </summary>
        public string GetCalibCertificate(int rangeIx1)
        {
            switch (rangeIx1)
            {
                case 0: return CalibCertificateNr;
                case 1: return CalibCertificate1;
                case 2: return CalibCertificate2;
                case 3: return CalibCertificate3;
                case 4: return CalibCertificate4;
                case 5: return CalibCertificate5;
            }

            return CalibCertificateNr;
        }

        /// <summary>
        /// Unlike the getter, an index outside 0..5 matches no case and the value is dropped
        /// without error. A later GetCalibCertificate with that index then returns
        /// CalibCertificateNr. The path and date setters behave the same.
        /// </summary>
        public void SetCalibCertificate(int rangeIx1, string certificate)
        {
            switch (rangeIx1)
            {
                case 0: CalibCertificateNr = certificate; break;
                case 1: CalibCertificate1 = certificate; break;
                case 2: CalibCertificate2 = certificate; break;
                case 3: CalibCertificate3 = certificate; break;
                case 4: CalibCertificate4 = certificate; break;
                case 5: CalibCertificate5 = certificate; break;
            }
        }

        // Certificate path getter
        public string GetCertPath(int rangeIx1)
        {
            switch (rangeIx1)
            {
                case 0: return CertPath;
                case 1: return CertPath1;
                case 2: return CertPath2;
                case 3: return CertPath3;
                case 4: return CertPath4;
                case 5: return CertPath5;
            }

            return CertPath;
        }

        // Certificate path setter
        public void SetCertPath(int rangeIx1, string certificate)
        {
            // The argument named certificate holds the path; it goes to CertPath for index 0 and
            // to CertPath1..CertPath5 for 1..5.
            switch (rangeIx1)
            {
                case 0: CertPath = certificate; break;
                case 1: CertPath1 = certificate; break;
                case 2: CertPath2 = certificate; break;
                case 3: CertPath3 = certificate; break;
                case 4: CertPath4 = certificate; break;
                case 5: CertPath5 = certificate; break;
            }
        }

        /// <summary>
        /// InitializeAll sets none of the date fields, so an unset date reads as default(DateTime),
        /// which equals DateTime.MinValue.
        /// </summary>
        public DateTime GetCalibDate(int rangeIx1)
        {
            switch (rangeIx1)
            {
                case 0: return CalibDate;
                case 1: return CalibDate1;
                case 2: return CalibDate2;
                case 3: return CalibDate3;
                case 4: return CalibDate4;
                case 5: return CalibDate5;
            }

            return CalibDate;
        }

        public void SetCalibDate(int rangeIx1, DateTime calibDate)
        {
            switch (rangeIx1)
            {
                case 0: CalibDate = calibDate; break;
                case 1: CalibDate1 = calibDate; break;
                case 2: CalibDate2 = calibDate; break;
                case 3: CalibDate3 = calibDate; break;
                case 4: CalibDate4 = calibDate; break;
                case 5: CalibDate5 = calibDate; break;
            }
        }

        public DateTime GetCalibValidDate(int rangeIx1)
        {
            switch (rangeIx1)
            {
                case 0: return CalibValidDate;
                case 1: return CalibValidDate1;
                case 2: return CalibValidDate2;
                case 3: return CalibValidDate3;
                case 4: return CalibValidDate4;
                case 5: return CalibValidDate5;
            }

            return CalibValidDate;
        }

        public void SetCalibValidDate(int rangeIx1, DateTime calibValidDate)
        {
            switch (rangeIx1)
            {
                case 0: CalibValidDate = calibValidDate; break;
                case 1: CalibValidDate1 = calibValidDate; break;
                case 2: CalibValidDate2 = calibValidDate; break;
                case 3: CalibValidDate3 = calibValidDate; break;
                case 4: CalibValidDate4 = calibValidDate; break;
                case 5: CalibValidDate5 = calibValidDate; break;
            }
        }

        /// <summary>
        /// Each entry's position is its parameter index for every indexed method. Seven general
        /// entries plus five per range make 32, which ParamsCount returns. Inserting or reordering
        /// entries shifts indices that the other switches hard-code.
        /// </summary>
        private string[] paramNames = new[] {
                "Identification number (1 .. 7)",
                "Nominal flow [m3/h]",
                "Nominal frequency [Hz]",
                "Display format",
                "Unit of flow on a display",
                "Unit of temperature",
                "Unit of pressure",

                "Range 1 enabled",
                "Range 1 : Temperature Lo",
                "Range 1 : Temperature Hi",
                "Range 1 : Pressure Lo",
                "Range 1 : Pressure Hi",

                "Range 2 enabled",
                "Range 2 : Temperature Lo",
                "Range 2 : Temperature Hi",
                "Range 2 : Pressure Lo",
                "Range 2 : Pressure Hi",

                "Range 3 enabled",
                "Range 3 : Temperature Lo",
                "Range 3 : Temperature Hi",
                "Range 3 : Pressure Lo",
                "Range 3 : Pressure Hi",

                "Range 4 enabled",
                "Range 4 : Temperature Lo",
                "Range 4 : Temperature Hi",
                "Range 4 : Pressure Lo",
                "Range 4 : Pressure Hi",

                "Range 5 enabled",
                "Range 5 : Temperature Lo",
                "Range 5 : Temperature Hi",
                "Range 5 : Pressure Lo",
                "Range 5 : Pressure Hi",
            };

        /// <summary>
        /// Shared by the public constructor and Clone. It sets only GNodes; other values come from
        /// field initializers and the base class.
        /// </summary>
        private FlowMeterCfg()
        {
            GNodes = new List<GNode>();
        }

        /// <summary>
        /// Sets the drawing shape and size, the owning factory, the name and a fixed ParentName
        /// "UniCB", then loads parameter defaults. The FlowMeter Factory's DefaultConfig calls it
        /// with the name "I".
        /// </summary>
        public FlowMeterCfg(IComponentFactory factory, string name) : this()
        {
            Shape = Shape.FlowM;
            Sz = Sz.M;

            Factory   = factory;
            Name   = name;
            ParentName = "UniCB";
            
            InitializeAll();
        }
        /// <summary>
        /// Get-only, so XmlSerializer skips it; it returns the stored Name.
        /// </summary>
        public string ComponentName { get { return Name; } }

        /// <summary>
        /// Resets the indexed parameters and some label and measured-value offsets. It leaves X, Y,
        /// LblY, the orientations, Flip, Shape, Sz and every certificate, path and date field
        /// untouched. NominalFlow is assigned before MsrdValLimHi reads it, so the upper limit
        /// becomes 1.0. Reversing those lines would copy the previous value instead, which is 0 on
        /// a new object.
        /// </summary>
        public void InitializeAll()
        {
            Idx1           = 1;
            NominalFlow    = 1.0;
            NominalFreq    = 2000.0;  // [Hz]
            
            // If used with string.Format, this default renders 0.5 as "0.500" plus " m3/h", with
            // the culture's decimal separator. The unit text is literal, so switching MsrdUnit to
            // l/h does not change it.
            MsrdFormat     = "{0:F3} m3/h";
            MsrdUnit       = Unit.m3_h;

            MsrdValLimLo = 0;
            MsrdValLimHi = NominalFlow;

            TempUnit = Unit.oC;
            PressureUnit = Unit.Pa;

            // All five ranges start disabled, so RangeEnabled(0) is true and the default limits
            // apply. Each range is still pre-filled with 15..25 and 0..16, so enabling it starts
            // from those values.
            Range1Enabled=false;
            Temp1Lo = 15;
            Temp1Hi = 25;
            Press1Lo = 0;
            Press1Hi = 16;

            Range2Enabled = false;
            Temp2Lo = 15;
            Temp2Hi = 25;
            Press2Lo = 0;
            Press2Hi = 16;

            Range3Enabled = false;
            Temp3Lo = 15;
            Temp3Hi = 25;
            Press3Lo = 0;
            Press3Hi = 16;

            Range4Enabled = false;
            Temp4Lo = 15;
            Temp4Hi = 25;
            Press4Lo = 0;
            Press4Hi = 16;

            Range5Enabled = false;
            Temp5Lo = 15;
            Temp5Hi = 25;
            Press5Lo = 0;
            Press5Hi = 16;

            LblX = 38;
            MsrdX = 38;
            MsrdY = 22;

        }


        /// <summary>
        /// Indexes the array directly, so an index outside 0..31 throws IndexOutOfRangeException.
        /// ValidateParam catches unknown indices in its default branch before it would call this.
        /// </summary>
        public string ParamName(int ix)
        {
            return paramNames[ix];
        }

        public int ParamsCount()
        {
            return paramNames.Length;
        }

        /// <summary>
        /// Returns the allowed texts for choice parameters: identification number, flow unit,
        /// temperature and pressure units, and the five range flags. Free-text parameters such as
        /// nominal flow or the limits get null. Texts for indices 5 and 6 only take effect in
        /// UpdateParam if they equal some Unit's ToDescription.
        /// </summary>
        public ICollection<string> ParamValues(int ix) // list of legal values
        {
            switch(ix)
            {
                case 0: return new string[] { "1", "2", "3", "4", "5", "6", "7" };
                case 4: return new string[] { "m3/h", "l/h" };
                case 5: return new string[] { "°C", "°F", "K" };
                case 6: return new string[] { "Pa", "hPa", "mbar", "kPa", "inHg", "psi", "bar", "MPa" };
                case 7: return new string[] { Strings.yes, Strings.no };
                case 12: return new string[] { Strings.yes, Strings.no };
                case 17: return new string[] { Strings.yes, Strings.no };
                case 22: return new string[] { Strings.yes, Strings.no };
                case 27: return new string[] { Strings.yes, Strings.no };
            }
            return null; 
        }

        /// <summary>
        /// Gives the current value of parameter ix as text; doubles use ToString with the current
        /// culture. An index outside 0..31 returns a summary instead. A freshly constructed default
        /// gives "I(UniCB) FlowM[0,0] Idx1=1, NominalFlow=1".
        /// </summary>
        public string ToString(int ix)
        {
            switch (ix)
            {
                case 0: return Idx1.ToString();
                case 1: return NominalFlow.ToString();
                case 2: return NominalFreq.ToString();
                case 3: return MsrdFormat;
                case 4: return MsrdUnit.ToDescription();
                case 5: return TempUnit.ToDescription();
                case 6: return PressureUnit.ToDescription();

                case 7:  return Range1Enabled ? Strings.yes : Strings.no;
                case 8:  return Temp1Lo.ToString();
                case 9:  return Temp1Hi.ToString();
                case 10: return Press1Lo.ToString();
                case 11: return Press1Hi.ToString();

                case 12: return Range2Enabled ? Strings.yes : Strings.no;
                case 13: return Temp2Lo.ToString();
                case 14: return Temp2Hi.ToString();
                case 15: return Press2Lo.ToString();
                case 16: return Press2Hi.ToString();

                case 17: return Range3Enabled ? Strings.yes : Strings.no;
                case 18: return Temp3Lo.ToString();
                case 19: return Temp3Hi.ToString();
                case 20: return Press3Lo.ToString();
                case 21: return Press3Hi.ToString();

                case 22: return Range4Enabled ? Strings.yes : Strings.no;
                case 23: return Temp4Lo.ToString();
                case 24: return Temp4Hi.ToString();
                case 25: return Press4Lo.ToString();
                case 26: return Press4Hi.ToString();

                case 27: return Range5Enabled ? Strings.yes : Strings.no;
                case 28: return Temp5Lo.ToString();
                case 29: return Temp5Hi.ToString();
                case 30: return Press5Lo.ToString();
                case 31: return Press5Hi.ToString();
            }

            return string.Format("{0}({1}) {2}[{3},{4}] Idx1={5}, NominalFlow={6}",
                Name, string.IsNullOrEmpty(ParentName) ? "-" : ParentName, Shape, X, Y, Idx1, NominalFlow);
        }

        /// <summary>
        /// Searches every Unit value in order, and the first whose description equals str exactly
        /// wins. If none matches, the caller's current unit comes back, so bad text leaves the
        /// setting unchanged.
        /// </summary>
        private static Unit UnitFromDescription(string str, Unit current)
        {
            foreach (Unit unit in Enum.GetValues(typeof(Unit)))
                if (unit.ToDescription() == str)
                    return unit;
            return current;
        }

        /// <summary>
        /// Writes one parameter from its text and returns CfgUpdateFlags.Cfg for each index 0..31,
        /// or CfgUpdateFlags.None otherwise. It does not check ranges itself. int.Parse throws on
        /// non-numeric text for index 0, and the 1..7 bound exists only in ValidateParam, so
        /// validate first. Flow, frequency and pressures use the unsigned parser, temperatures the
        /// signed one, matching ValidateParam.
        /// </summary>
        public CfgUpdateFlags UpdateParam(int ix, string str)
        {
            switch (ix)
            {
                case 0: Idx1 = int.Parse(str); return CfgUpdateFlags.Cfg;
                case 1: NominalFlow = Utils.ParseUDouble(str);
                    return CfgUpdateFlags.Cfg;
                case 2: NominalFreq = Utils.ParseUDouble(str);
                    return CfgUpdateFlags.Cfg;
                case 3: MsrdFormat = str; return CfgUpdateFlags.Cfg;
                case 4: 
                    // Only the exact text "l/h" selects Unit.l_h; every other string selects
                    // Unit.m3_h.
                    MsrdUnit = (str == "l/h") ? Unit.l_h : Unit.m3_h;
                    return CfgUpdateFlags.Cfg;
                case 5: TempUnit = UnitFromDescription(str, TempUnit); return CfgUpdateFlags.Cfg;
                case 6: PressureUnit = UnitFromDescription(str, PressureUnit); return CfgUpdateFlags.Cfg;
                case 7:
                    // Any string other than Strings.yes, including a different spelling, disables
                    // the range.
                    Range1Enabled = (str == Strings.yes);
                    return CfgUpdateFlags.Cfg;
                case 8: Temp1Lo = Utils.ParseSDouble(str); return CfgUpdateFlags.Cfg;
                case 9: Temp1Hi = Utils.ParseSDouble(str); return CfgUpdateFlags.Cfg;
                case 10: Press1Lo = Utils.ParseUDouble(str); return CfgUpdateFlags.Cfg;
                case 11: Press1Hi = Utils.ParseUDouble(str); return CfgUpdateFlags.Cfg;

                case 12:
                    Range2Enabled = (str == Strings.yes);
                    return CfgUpdateFlags.Cfg;
                case 13: Temp2Lo = Utils.ParseSDouble(str); return CfgUpdateFlags.Cfg;
                case 14: Temp2Hi = Utils.ParseSDouble(str); return CfgUpdateFlags.Cfg;
                case 15: Press2Lo = Utils.ParseUDouble(str); return CfgUpdateFlags.Cfg;
                case 16: Press2Hi = Utils.ParseUDouble(str); return CfgUpdateFlags.Cfg;

                case 17:
                    Range3Enabled = (str == Strings.yes);
                    return CfgUpdateFlags.Cfg;
                case 18: Temp3Lo = Utils.ParseSDouble(str); return CfgUpdateFlags.Cfg;
                case 19: Temp3Hi = Utils.ParseSDouble(str); return CfgUpdateFlags.Cfg;
                case 20: Press3Lo = Utils.ParseUDouble(str); return CfgUpdateFlags.Cfg;
                case 21: Press3Hi = Utils.ParseUDouble(str); return CfgUpdateFlags.Cfg;

                case 22:
                    Range4Enabled = (str == Strings.yes);
                    return CfgUpdateFlags.Cfg;
                case 23: Temp4Lo = Utils.ParseSDouble(str); return CfgUpdateFlags.Cfg;
                case 24: Temp4Hi = Utils.ParseSDouble(str); return CfgUpdateFlags.Cfg;
                case 25: Press4Lo = Utils.ParseUDouble(str); return CfgUpdateFlags.Cfg;
                case 26: Press4Hi = Utils.ParseUDouble(str); return CfgUpdateFlags.Cfg;

                case 27:
                    Range5Enabled = (str == Strings.yes);
                    return CfgUpdateFlags.Cfg;
                case 28: Temp5Lo = Utils.ParseSDouble(str); return CfgUpdateFlags.Cfg;
                case 29: Temp5Hi = Utils.ParseSDouble(str); return CfgUpdateFlags.Cfg;
                case 30: Press5Lo = Utils.ParseUDouble(str); return CfgUpdateFlags.Cfg;
                case 31: Press5Hi = Utils.ParseUDouble(str); return CfgUpdateFlags.Cfg;
                default: return CfgUpdateFlags.None;
            }
        }

        public bool ValidateParam(int ix, string str, out string message)
        {
            message = string.Empty;
            switch (ix)
            {
                case 0: int idx1;
                    if (int.TryParse(str, out idx1) && idx1 >= 1 && idx1 <= 7)
                        return true;
                    break;

                case 1: case 2: 
                case 10: case 11: 
                case 15: case 16: 
                case 20: case 21: 
                case 25: case 26: 
                // Nominal flow, nominal frequency and all pressure limits must pass the unsigned
                // parse; the temperatures below use the signed one.
                case 30: case 31: { double x;
                    if (Utils.TryParseUDouble(str, out x))    
                        return true;
                        break; 
                }
                case 8: case 9: 
                case 13: case 14: 
                case 18: case 19: 
                case 23: case 24: 
                case 28: case 29:
                    { double x;
                        if (Utils.TryParseSDouble(str, out x)) 
                            return true;
                        break; 
                }

                case 3: return true; // no validation
                case 4: case 5: case 6: case 7: case 12: case 17: case 22: case 27:
                    // The text must equal one of the ParamValues entries exactly, with
                    // case-sensitive default string equality.
                    if (ParamValues(ix).Contains(str))
                        return true;
                    break;
                default: message = "Invalid index"; return false;
            }
            message = ParamName(ix) + " is invalid";
            return false;
        }
        

        /// <summary>
        /// Copies ParentName and every indexed parameter. It does not copy Name, Factory, drawing
        /// geometry, MsrdValLimLo/Hi, or any certificate, path or date field.
        /// </summary>
        private void CopyContentTo(FlowMeterCfg prms)
        {
            prms.ParentName = this.ParentName;
            prms.Idx1 = this.Idx1;
            prms.NominalFlow = this.NominalFlow;
            prms.NominalFreq = this.NominalFreq;
            prms.MsrdFormat = this.MsrdFormat;
            prms.MsrdUnit = this.MsrdUnit;

            prms.TempUnit = this.TempUnit;
            prms.PressureUnit = this.PressureUnit;

            prms.Range1Enabled = this.Range1Enabled;
            prms.Temp1Lo = this.Temp1Lo;
            prms.Temp1Hi = this.Temp1Hi;
            prms.Press1Lo = this.Press1Lo;
            prms.Press1Hi = this.Press1Hi;

            prms.Range2Enabled = this.Range2Enabled;
            prms.Temp2Lo = this.Temp2Lo;
            prms.Temp2Hi = this.Temp2Hi;
            prms.Press2Lo = this.Press2Lo;
            prms.Press2Hi = this.Press2Hi;

            prms.Range3Enabled = this.Range3Enabled;
            prms.Temp3Lo = this.Temp3Lo;
            prms.Temp3Hi = this.Temp3Hi;
            prms.Press3Lo = this.Press3Lo;
            prms.Press3Hi = this.Press3Hi;

            prms.Range4Enabled = this.Range4Enabled;
            prms.Temp4Lo = this.Temp4Lo;
            prms.Temp4Hi = this.Temp4Hi;
            prms.Press4Lo = this.Press4Lo;
            prms.Press4Hi = this.Press4Hi;

            prms.Range5Enabled = this.Range5Enabled;
            prms.Temp5Lo = this.Temp5Lo;
            prms.Temp5Hi = this.Temp5Hi;
            prms.Press5Lo = this.Press5Lo;
            prms.Press5Hi = this.Press5Hi;
        }
        
        /// <summary>
        /// Built with the private constructor, so InitializeAll does not run and the fields
        /// CopyContentTo skips keep their defaults. GNodes is a fresh empty list, not shared with
        /// this instance.
        /// </summary>
        public IParamsProvider Clone()
        {
            var newClone = new FlowMeterCfg();
            this.CopyContentTo(newClone);
            return newClone;
        }

        /// <summary>
        /// Does nothing and always reports true.
        /// </summary>
        public bool UpdateEmbeddedDbEntity()
        {
            return true;
        }
    }
}
