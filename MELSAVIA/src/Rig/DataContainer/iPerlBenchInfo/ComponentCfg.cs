/*
 * Keeps the test bench description (name and ID, five address lines, approval data, meter and line
 * counts, preferred units, side, test index limit and four procedure sources) plus calibration
 * certificate data. It exposes the 27 indexed settings through IParamsProvider. One index selects
 * the same setting in paramNames, ParamValues, ToString, ValidateParam and UpdateParam, so adding
 * or moving a setting means changing all five together. Values move as strings, with numbers going
 * through int parsing and units and enums through their descriptions. The static serializer stores
 * the public state, and Clone copies it to a new instance.
 */
using Common;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using MELSAVIA.Rig.Generic;
using System.Windows.Forms;
using System.Xml.Serialization;
using MELSAVIA.Rig.Configs.ParamsProvider;
using Config.Entities;
using MELSAVIA.UI;
using Component = Config.Entities.Component;

namespace MELSAVIA.Rig.DataContainer.iPerlBenchInfo
{
    public class ComponentCfg : ComponentCfgBase, IComponentCfg, IParamsProvider, MELSAVIA.Rig.GenericDevices.ICalibInfoCfg
    {
        /// <summary>
        /// Built once for the type; Factory.CmpntCfgFromCmpntEntity uses it to rebuild configs from
        /// stored entities, so the public fields and settable properties here make up the stored
        /// form.
        /// </summary>
        public static XmlSerializer Serializer = XmlSerializer.FromTypes(new[] { typeof(ComponentCfg) })[0];
        public override XmlSerializer GetSerializer()
        {
            return Serializer;
        }

        /// <summary>
        /// returns UserControl for configuration of an instance of this component
        /// The UserControl allows a maximum width of 250 pixels  and it is recommended not to add controlls below y=180
        /// </summary>
        /// <returns></returns>
        public IComponentCfgCtrl GetControl(IList<Config.Entities.Component> cmpntEntities)
        {
            // cmpntEntities is not passed on; the control receives this config and null.
            return new ComponentCfgCtrl(this, null);
        }

        /// <summary>
        /// Parameter index 0; the fields below follow the paramNames order up to ElectricUnit at
        /// 26, while the four calibration properties have no index.
        /// </summary>
        public string TestBenchName; 
        public int TestBenchId;
        public string Address1;
        public string Address2;
        public string Address3;
        public string Address4;
        public string Address5;
        public string ApprovalId;
        public string ApprovalDate;
        public string ApprovedBy;
        public int WaterMetersCount;
        public int LinesCount;
        public int CompoundMetersCount;
        /// <summary>
        /// Unit fields (indexes 13, 14, 16 to 19 and 26) are edited as Unit descriptions and turned
        /// back into units through Units.FromDescription.
        /// </summary>
        public Unit VolumeUnit;
        public Unit FlowUnit;
        public bool IsFromToInPct;
        public Unit MassUnit;
        public Unit TempUnit;
        public Unit PressUnit;
        public Unit LenghtUnit;
        public Side Side;
        public int MaxTestIndex;
        /// <summary>
        /// Indexes 22 to 25; any ProcedureSelection from None up to, but not including, Max can be
        /// chosen.
        /// </summary>
        public ProcedureSelection Source1;
        public ProcedureSelection Source2;
        public ProcedureSelection Source3;
        public ProcedureSelection Source4;
        public Unit ElectricUnit;
        #region Thermometer Cfg
        public string CalibCertificateNr { get; set; }
        public string CertPath { get; set; }
        public DateTime CalibDate { get; set; }
        public DateTime CalibValidDate { get; set; }
        #endregion

        /// <summary>
        /// Display names in index order: 27 entries, 0 to 26, which bound ParamName and set
        /// ParamsCount. Only the Side entry comes from localized resources.
        /// </summary>
        private string[] paramNames = { "Test bench name", "Test bench ID", "Address 1", "Address 2", "Address 3", "Address 4",
                                        "Address 5","Approval", "Approval date", "Approved by",
                                        "Water meters count", "Lines count", "Compound meters count", "Preffered volume unit", "Preffered flow unit",
                                        "Qfrom and Qto preferably in %", "Preffered mass unit", "Preffered temperature unit", "Preffered pressure unit", "Preffered lenght unit", MELSAVIA.Resources.Strings.Side,
                                        "Max.test index", "Procedure selection source 1", "Procedure selection source 2", "Procedure selection source 3", "Procedure selection source 4",
                                        "Preffered electric unit"};

        #region Constructors
        private ComponentCfg() { }
        public ComponentCfg(string name, IComponentFactory factory)
            : this()
        {
            Factory = factory;
            Name = name;
            ParentName = string.Empty;
            // Fills every parameter with its default so a new config is complete before any edit;
            // the private constructor skips this step.
            InitializeAll();
        }
        #endregion Constructors
        #region IParamsProvider implementation

        public string ComponentName
        {
            // Read-only, so XmlSerializer leaves it out of the stored form; it returns the
            // base-class Name.
            get { return Name; }
        }

        /// <summary>
        /// Resets all indexed parameters plus the certificate number and both dates; CertPath is
        /// left as it is.
        /// </summary>
        public void InitializeAll()
        {
            TestBenchName = "1";
            TestBenchId = 1;
            Address1 = string.Empty;
            Address2 = string.Empty;
            Address3 = string.Empty;
            Address4 = string.Empty;
            Address5 = string.Empty;           
			ApprovalId = string.Empty;
			ApprovalDate = string.Empty;
			ApprovedBy = string.Empty;
            WaterMetersCount = 20;
            LinesCount = 2;
            CompoundMetersCount = 1;
            VolumeUnit = Unit.m3;
            FlowUnit = Unit.kgh;
            IsFromToInPct = false;
            MassUnit = Unit.kg;
            TempUnit = Unit.Cel;
            PressUnit = Unit.bar_gauge;
            LenghtUnit = Unit.mm;
            Side = Side.Left;
            MaxTestIndex = 4;
            Source1 = ProcedureSelection.Calibr;
            Source2 = ProcedureSelection.Conf;
            Source3 = ProcedureSelection.None;
            Source4 = ProcedureSelection.None;
            ElectricUnit = Unit.kW;
            CalibCertificateNr = string.Empty;
            CalibDate = UI.Constants.MinDate;
            CalibValidDate = UI.Constants.MaxDate;
        }

        /// <summary>
        /// Gets i-th  parameter's name
        /// </summary>
        /// <param name="i"></param>
        /// <returns></returns>
        public String ParamName(int i)
        {
            // Throws IndexOutOfRangeException for i outside 0 to 26.
            return paramNames[i];
        }

        /// <summary>
        /// Gets params count in the class
        /// </summary>
        /// <returns></returns>
        public int ParamsCount()
        {
            // Returns 27 with the current table.
            return paramNames.Length;
        }

        /// <summary>
        /// Returns the allowed choices for an index: fixed lists for the counts, Unit descriptions
        /// filtered by quantity for unit fields, and every description for Side and
        /// ProcedureSelection. Free-text and free-number indexes (0 to 9 and 21) get null. Each
        /// call builds a new collection.
        /// </summary>
        public ICollection<string> ParamValues(int i)
        {
            List<string> ret = new List<string>();
            switch (i)
            {
                case  10:
                    // The choices are 1 to 8, then the even values up to 20.
                    return  new[] { "1", "2", "3", "4", "5", "6", "7", "8", "10", "12", "14", "16", "18", "20" };
                case 11:
                    return new[] { "1", "2", "3", "4" };
                case 12:
                    return new[] { "0", "1", "2", "3" };
                case 13:
                    // Walks every Unit strictly between undefined and Max and keeps those of the
                    // volume quantity; the other unit cases repeat this with their own quantity.
                    for (Unit u = Unit.undefined + 1; u < Unit.Max; u++)
                        if (Units.IsQuantity(u, Quantity.Volume))
                        {
                            ret.Add(u.ToDescription());
                        }
                    return ret;
                case 14:
                    for (Unit u = Unit.undefined + 1; u < Unit.Max; u++)
                        if (Units.IsQuantity(u, Quantity.VolumeFlow))
                        {
                            ret.Add(u.ToDescription());
                        }
                    return ret;
                case 15:
                    // Localized yes and no; UpdateParam compares against the same yes string.
                    return (new [] { MELSAVIA.Resources.Strings.yes, MELSAVIA.Resources.Strings.no });
                case 16:
                    for (Unit u = Unit.undefined + 1; u < Unit.Max; u++)
                        if (Units.IsQuantity(u, Quantity.Mass))
                        {
                            ret.Add(u.ToDescription());
                        }
                    return ret;
                case 17:
                    for (Unit u = Unit.undefined + 1; u < Unit.Max; u++)
                        if (Units.IsQuantity(u, Quantity.Temperature))
                        {
                            ret.Add(u.ToDescription());
                        }
                    return ret;
                case 18:
                    for (Unit u = Unit.undefined + 1; u < Unit.Max; u++)
                        if (Units.IsQuantity(u, Quantity.Pressure))
                        {
                            ret.Add(u.ToDescription());
                        }
                    return ret;
				case 19:
					for (Unit u = Unit.undefined + 1; u < Unit.Max; u++)
						if (Units.IsQuantity(u, Quantity.Length))
						{
							ret.Add(u.ToDescription());
						}
					return ret;
				case 20:
                    // Side descriptions from Left up to, but not including, Max; UpdateParam and
                    // ValidateParam match these exact strings.
                    for (Side side = Side.Left; side < Side.Max; side++)
                        ret.Add(side.ToDescription());
                    return ret;
                // All four procedure sources share one choice list.
                case 22:
                case 23:
                case 24:
                case 25:
                    for (ProcedureSelection ps = ProcedureSelection.None; ps < ProcedureSelection.Max; ps++)
                        ret.Add(ps.ToDescription());
                    return ret;
                case 26:
                    // The electric unit may be any electricity or energy unit.
                    for (Unit u = Unit.undefined + 1; u < Unit.Max; u++)
                        if (Units.IsQuantity(u, Quantity.Electricity) || Units.IsQuantity(u, Quantity.Energy))
                        {
                            ret.Add(u.ToDescription());
                        }
                    return ret;
                default:
                    return null;
            }
        }

        /// <summary>
        /// Returns string description of the parameter
        /// </summary>
        /// <param name="i"></param>
        /// <returns></returns>
        public String ToString(int i)
        {
            // Gives each parameter's current value as a string in the form that UpdateParam and
            // ValidateParam accept: numbers via ToString, units and enums via ToDescription, and
            // the percent flag as localized yes or no.
            switch (i)
            {
                case 0: return TestBenchName;
                case 1: return TestBenchId.ToString();
                case 2: return Address1;
                case 3: return Address2;
                case 4: return Address3;
                case 5: return Address4;
                case 6: return Address5;
                case 7: return ApprovalId;
                case 8: return ApprovalDate;
                case 9: return ApprovedBy;
                case 10: return WaterMetersCount.ToString();
                case 11: return LinesCount.ToString();
                case 12: return CompoundMetersCount.ToString();
                case 13: return VolumeUnit.ToDescription();
                case 14: return FlowUnit.ToDescription();
                case 15: return IsFromToInPct ? MELSAVIA.Resources.Strings.yes : MELSAVIA.Resources.Strings.no;
                case 16: return MassUnit.ToDescription();
                case 17: return TempUnit.ToDescription();
                case 18: return PressUnit.ToDescription();
                case 19: return LenghtUnit.ToDescription();
                case 20: return Side.ToDescription();
                case 21: return MaxTestIndex.ToString();
                case 22: return Source1.ToDescription();
                case 23: return Source2.ToDescription();
                case 24: return Source3.ToDescription();
                case 25: return Source4.ToDescription();
                case 26: return ElectricUnit.ToDescription();

                default:

                    // Any other index, such as -1, returns a one-line summary, e.g.
                    // "iPerlBenchInfo: Bench=1, ID=1, Mtrs=20, Lines=2, Compund mtrs=1, S1=Calibr,
                    // S2=Conf, S3=None, S4=None" for a default config; the sources print their
                    // enum names, not their descriptions.
                    return string.Format("{0}: Bench={1}, ID={2}, Mtrs={3}, Lines={4}, Compund mtrs={5}, S1={6}, S2={7}, S3={8}, S4={9}", Name, TestBenchName, TestBenchId, WaterMetersCount, LinesCount, CompoundMetersCount, Source1,Source2,Source3,Source4);
            
            }
        }

        /// <summary>
        /// Writes the parsed string into the field at index i and reports CfgChanged even when the
        /// value is unchanged. Side is the exception and reports NoChanges for an unchanged value.
        /// An unmatched Side or source description gives UpdateFailed, and an unknown index gives
        /// NoChanges. The numeric cases use int.Parse and throw on non-numeric text, so the string
        /// should pass ValidateParam first.
        /// </summary>
        public CfgUpdateFlags UpdateParam(int i, String str)
        {
            switch (i)
            {
                case 0: TestBenchName = str; return CfgUpdateFlags.CfgChanged;
                case 1:
                    // int.Parse throws FormatException on non-numeric text and OverflowException
                    // beyond the int range.
                    TestBenchId = int.Parse(str);
                    return CfgUpdateFlags.CfgChanged;
                case 2:
                    Address1 = str;
                    return CfgUpdateFlags.CfgChanged;
                case 3:
                    Address2 = str;
                    return CfgUpdateFlags.CfgChanged;
                case 4:
                    Address3 = str;
                    return CfgUpdateFlags.CfgChanged;
                case 5:
                    Address4 = str;
                    return CfgUpdateFlags.CfgChanged;
                case 6:
                    Address5 = str;
                    return CfgUpdateFlags.CfgChanged;
                case 7:
                    ApprovalId = str;
                    return CfgUpdateFlags.CfgChanged;
                case 8:
                    ApprovalDate = str;
                    return CfgUpdateFlags.CfgChanged;
                case 9:
                    ApprovedBy = str;
                    return CfgUpdateFlags.CfgChanged;
                case 10:
                    WaterMetersCount = int.Parse(str);
                    return CfgUpdateFlags.CfgChanged;
                case 11:
                    LinesCount = int.Parse(str);
                    return CfgUpdateFlags.CfgChanged;
                case 12:
                    CompoundMetersCount = int.Parse(str);
                    return CfgUpdateFlags.CfgChanged;
                case 13:
                    VolumeUnit = Units.FromDescription(str);
                    return CfgUpdateFlags.CfgChanged;
                case 14:
                    FlowUnit = Units.FromDescription(str);
                    return CfgUpdateFlags.CfgChanged;
                case 15:
                    // Any text other than the localized yes, including no or an empty string, sets
                    // false.
                    IsFromToInPct = (str == MELSAVIA.Resources.Strings.yes);
                    return CfgUpdateFlags.CfgChanged;
                case 16:
                    MassUnit = Units.FromDescription(str);
                    return CfgUpdateFlags.CfgChanged;
                case 17:
                    TempUnit = Units.FromDescription(str);
                    return CfgUpdateFlags.CfgChanged;
                case 18:
                    PressUnit = Units.FromDescription(str);
                    return CfgUpdateFlags.CfgChanged;
				case 19:
					LenghtUnit = Units.FromDescription(str);
					return CfgUpdateFlags.CfgChanged;
					case 20:
                    for (Side side = Side.Left; side < Side.Max; side++)
                        if (str == side.ToDescription())
                        {
                            // Side is the only case that compares with the current value before
                            // writing.
                            if (Side != side)
                            {
                                Side = side;
                                return (CfgUpdateFlags.CfgChanged);
                            }
                            return CfgUpdateFlags.NoChanges;
                        }
                        // This return follows the loop rather than sitting inside it: a matching
                        // Side returns earlier, and no match gives UpdateFailed.
                        return CfgUpdateFlags.UpdateFailed;
                case 21:
                    // Parsed without a range check here; ValidateParam requires at least 0.
                    MaxTestIndex = int.Parse(str);
                    return CfgUpdateFlags.CfgChanged;
                case 22:
                    for (ProcedureSelection ps = ProcedureSelection.None; ps < ProcedureSelection.Max; ps++)
                        if (str == ps.ToDescription())
                        {
                            // The first ProcedureSelection whose description equals str is stored.
                            Source1 = ps;
                            return CfgUpdateFlags.CfgChanged;
                        }
                    // No matching description falls out of the switch to the UpdateFailed return
                    // at the end.
                    break;
                case 23:
                    for (ProcedureSelection ps = ProcedureSelection.None; ps < ProcedureSelection.Max; ps++)
                        if (str == ps.ToDescription())
                        {
                            Source2 = ps;
                            return CfgUpdateFlags.CfgChanged;
                        }
                    break;
                case 24:
                    for (ProcedureSelection ps = ProcedureSelection.None; ps < ProcedureSelection.Max; ps++)
                        if (str == ps.ToDescription())
                        {
                            Source3 = ps;
                            return CfgUpdateFlags.CfgChanged;
                        }
                    break;
                case 25:
                    for (ProcedureSelection ps = ProcedureSelection.None; ps < ProcedureSelection.Max; ps++)
                        if (str == ps.ToDescription())
                        {
                            Source4 = ps;
                            return CfgUpdateFlags.CfgChanged;
                        }
                    break;
                case 26:
                    ElectricUnit = Units.FromDescription(str);
                    return CfgUpdateFlags.CfgChanged;

                // Indexes outside 0 to 26 leave the config untouched.
                default: return CfgUpdateFlags.NoChanges;
            }
            return CfgUpdateFlags.UpdateFailed;
        }

        /// <summary>
        /// Checks a string for index i without changing anything and puts a reason in message on
        /// failure. Text fields 0 and 2 to 9 accept anything, and chosen values must match a
        /// ParamValues entry or a description exactly.
        /// </summary>
        public bool ValidateParam(int i, String str, out String message)
        {
            message = string.Empty;
            int o;
            switch (i)
            {
                case 0:
                case 2:
                case 3:
                case 4:
                case 5:
                case 6:
                case 7:
                case 8:
                case 9: return true;
                case 1:
                // Test bench ID and water meter count share the 1 to 20 range: "20" passes, while
                // "0", "21" or "x" fails.
                case 10:
                    if (int.TryParse(str, out o))
                        if(o >= 1 && o <= 20) return true;
                    break;
                case 11:
                    // Lines count must be 1 to 4, and compound meter count 0 to 3.
                    if (int.TryParse(str, out o))
                        if (o >= 1 && o <= 4) return true;
                    break;
                case 12:
                    if (int.TryParse(str, out o))
                        if (o >= 0 && o <= 3) return true;
                    break;
                case 13:
                case 14: 
                case 15: 
                case 16: 
                case 17: 
                case 18: 
				case 19: 
                    // Matching is exact and case-sensitive against freshly built choice lists; for
                    // index 15 that means the localized yes or no.
                    if (ParamValues(i).Contains(str)) return true;
                    break;
                case 20:
                    for (Side side = Side.Left; side < Side.Max; side++)
                        if (str == side.ToDescription())
                        {
                            return true;
                        }
                    break;
                case 21:
                    // Max test index accepts any integer from 0 upward.
                    if (int.TryParse(str, out o))
                        if (o >= 0) return true;
                    break;
                case 22:
                case 23:
                case 24:
                case 25:
                    for (ProcedureSelection ps = ProcedureSelection.None; ps < ProcedureSelection.Max; ps++)
                        if (str == ps.ToDescription())
                        {
                            return true;
                        }
                    break;
                case 26:
                    if (ParamValues(i).Contains(str)) return true;
                    break;

                default:
                    // Returns before ParamName, which would throw for an index outside paramNames.
                    message = "Invalid index";
                    return false;
            }
            // For example, "0" at index 11 yields the message "Lines count is invalid".
            message = ParamName(i) + " is invalid";
            return false;
        }

        /// <summary>
        /// Copies every indexed parameter and the four calibration properties; Name, Factory and
        /// ParentName are not copied.
        /// </summary>
        private void CopyContentTo(ComponentCfg prms)
        {
            prms.TestBenchName = TestBenchName;
            prms.TestBenchId = TestBenchId;
            prms.Address1 = Address1;
            prms.Address2 = Address2;
            prms.Address3 = Address3;
            prms.Address4 = Address4;
            prms.Address5 = Address5;
            prms.ApprovalId = ApprovalId;
            prms.ApprovalDate = ApprovalDate;
            prms.ApprovedBy = ApprovedBy;
            prms.WaterMetersCount = WaterMetersCount;
            prms.LinesCount = LinesCount;
            prms.CompoundMetersCount = CompoundMetersCount;
            prms.VolumeUnit = VolumeUnit;
            prms.FlowUnit = FlowUnit;
            prms.IsFromToInPct = IsFromToInPct;
            prms.MassUnit = MassUnit;
            prms.TempUnit = TempUnit;
            prms.PressUnit = PressUnit;
            prms.LenghtUnit = LenghtUnit;
            prms.Side = Side;
            prms.MaxTestIndex = MaxTestIndex;
            prms.Source1 = Source1;
            prms.Source2 = Source2;
            prms.Source3 = Source3;
            prms.Source4 = Source4;
            prms.ElectricUnit = ElectricUnit;
            prms.CalibCertificateNr = CalibCertificateNr;
            prms.CertPath = CertPath;
            prms.CalibDate = CalibDate;
            prms.CalibValidDate = CalibValidDate;
        }

        #endregion IParamsProvider implementation

        public IParamsProvider Clone()
        {
            // The private constructor skips InitializeAll, so the clone holds exactly the copied
            // values, and its Name, Factory and ParentName are not assigned here.
            ComponentCfg clone = new ComponentCfg();
            CopyContentTo(clone);
            return clone;
        }

        public bool UpdateEmbeddedDbEntity()
        {
            return true;
        }
    }
}
