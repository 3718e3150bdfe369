/*
 * Defines the test bench configuration component: a serializable config that holds the bench
 * identity, addresses, approval text, meter and line counts, preferred units and four procedure
 * selection sources, and a runtime component that exposes those values read-only. The config
 * answers the generic parameter interface by integer index: ParamName gives the label, ParamValues
 * gives the choices, ToString shows the current text, ValidateParam checks a new text, and
 * UpdateParam stores it. Editing code is expected to call ValidateParam before UpdateParam,
 * because UpdateParam parses without checking. The factory creates default configs, loads configs
 * from database entities through the shared serializer, and wraps a config in a runtime component.
 */
using Common;
using log4net;
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Xml.Serialization;
using MELSAVIA.Resources;
using MELSAVIA.Rig.Configs.ParamsProvider;
using MELSAVIA.Rig.Generic;
using MELSAVIA.Rig.GenericDevices;
using SharedDatabase;
using EventsDB = Events.DB;

namespace MELSAVIA.Rig.DataContainer.BenchInfo
{
	/// <summary>
	/// A read-only view of the bench configuration. It is null-backed when built through the
	/// parameterless constructor.
	/// </summary>
	public class Component : ComponentBase, IBenchInfo
	{
		/// <summary>
		/// Set by the constructor from the given config through an `as` cast. It is null for a
		/// dummy component, or when the config is not a ComponentCfg, and every getter below reads
		/// it directly.
		/// </summary>
		readonly ComponentCfg myCfg;

		/// <summary>
		/// One logger shared by every instance of this class.
		/// </summary>
		static readonly ILog log = LogManager.GetLogger(typeof(Component));
        public override string ToString()
        {
            // Passes SysDef.AllProperties to the config's ToString(int). For a ComponentCfg that
            // index falls through to the default summary line.
            return string.Format("{0}({1})", ClassName, Cfg.ToString(SysDef.AllProperties));
        }

		/// <summary>
		/// Like every getter in this class, this returns the config's current value on each read,
		/// so edits to the config show up here at once.
		/// </summary>
		public string TestBenchName
		{
			get {return myCfg.TestBenchName;}
		}

        public int TestBenchId
        {
            get { return myCfg.TestBenchId; }
        }

		/// <summary>
		/// The five address lines are free text that is never checked; a new config starts with all
		/// of them empty.
		/// </summary>
		public string Address1
		{
			get {return myCfg.Address1;}
		}

		public string Address2
		{
			get {return myCfg.Address2;}
		}

		public string Address3
		{
			get {return myCfg.Address3;}
		}

		public string Address4
		{
			get {return myCfg.Address4;}
		}

		public string Address5
		{
			get {return myCfg.Address5;}
		}

		/// <summary>
		/// ValidateParam accepts any whole number from 1 to 20, but ParamValues offers only 1–8 and
		/// the even numbers 10–20.
		/// </summary>
		public int WaterMetersCount
		{
			get {return myCfg.WaterMetersCount;}
		}

		/// <summary>
		/// Kept within 1..4 when edited through ValidateParam.
		/// </summary>
		public int LinesCount
		{
			get {return myCfg.LinesCount;}
		}

		/// <summary>
		/// Kept within 0..3 when edited through ValidateParam, so zero compound meters is allowed.
		/// </summary>
		public int CompoundMetersCount
		{
			get {return myCfg.CompoundMetersCount;}
		}

		public Unit VolumeUnit
		{
			get {return myCfg.VolumeUnit;}
		}

		public Unit FlowUnit
		{
			get {return myCfg.FlowUnit;}
		}

		/// <summary>
		/// Shown and edited as the localized yes or no text, and false in a new config.
		/// </summary>
		public bool IsFromToInPct
		{
			get {return myCfg.IsFromToInPct;}
		}

		public Unit MassUnit
		{
			get {return myCfg.MassUnit;}
		}

		public Unit TempUnit
		{
			get {return myCfg.TempUnit;}
		}

		public Unit PressUnit
		{
			get {return myCfg.PressUnit;}
		}

		/// <summary>
		/// Reads the field spelled LenghtUnit, which is the name stored in the serialized config.
		/// </summary>
		public Unit LengthUnit
		{
			get {return myCfg.LenghtUnit;}
		}
		
	    /// <summary>
	    /// There is no parameter index for this unit. InitializeAll does not set it either, so a
	    /// new config holds default(Unit) until a value is loaded from XML.
	    /// </summary>
	    public Unit ElectricUnit
	    {
            get { return myCfg.ElectricUnit; }
	    }

        /// <summary>
        /// Builds a new array on every call, always in source 1..4 order.
        /// </summary>
        public ICollection<ProcedureSelection> Sources
        {
            get
            {
                // The enum values are copied into the array, so writing to the returned collection
                // does not change the config.
                return new ProcedureSelection[] { myCfg.Source1, myCfg.Source2, myCfg.Source3, myCfg.Source4 };
            }
        }

		/// <summary>
		/// Used by Factory.DummyComponent. Here myCfg stays null, so reading any property throws a
		/// NullReferenceException.
		/// </summary>
		public Component() : base()
        {
		}

		public Component(IComponentCfg cfg) : base(cfg)
		{
			// The base class still receives cfg. Only the typed reference used by the getters
			// comes from this cast.
			myCfg = cfg as ComponentCfg;
		}

        public override void Initialize()
        {
            // Pushes the bench name to the event database on startup. Changing the name takes
            // effect here only after re-initialization.
            EventsDB.SetBenchName(myCfg.TestBenchName);
            // Passing `this` as an argument calls ToString, so the log line contains the config
            // summary.
            log.FatalFormat("{0} initialized: {1}", Name, this);
        }
	}

	/// <summary>
	/// Public fields are written and read by the XmlSerializer. The same fields are edited by index
	/// through the IParamsProvider methods, which switch on ParameterCode values.
	/// </summary>
	public class ComponentCfg : ComponentCfgBase, IComponentCfg, IParamsProvider
	{
		/// <summary>
		/// Built once and shared across all instances.
		/// </summary>
		public static XmlSerializer Serializer = XmlSerializer.FromTypes(new Type[] { typeof(ComponentCfg) })[0];

        public string TestBenchName;
        /// <summary>
        /// ValidateParam requires 0 or more and sets no upper bound.
        /// </summary>
        public int TestBenchId;
        public string Address1;
        public string Address2;
        public string Address3;
        public string Address4;
        public string Address5;
        /// <summary>
        /// ApprovalId, ApprovalDate and ApprovedBy are free text that ValidateParam always accepts,
        /// and they are empty in a new config.
        /// </summary>
        public string ApprovalId;
        /// <summary>
        /// Kept as free text and never parsed as a date.
        /// </summary>
        public string ApprovalDate;
        public string ApprovedBy;


		/// <summary>
		/// A new config starts with 20 water meters, 2 lines and 1 compound meter.
		/// </summary>
		public int WaterMetersCount;
		public int LinesCount;
		public int CompoundMetersCount;
		
		public Unit VolumeUnit;
		public Unit FlowUnit;
		public bool IsFromToInPct;
		public Unit MassUnit;
		public Unit TempUnit;
		public Unit PressUnit;
		/// <summary>
		/// The field name is part of the serialized XML, so renaming it would stop older configs
		/// from loading this value.
		/// </summary>
		public Unit LenghtUnit;
        /// <summary>
        /// Each source is stored as an enum value but is edited by its description text; see
        /// UpdateParam.
        /// </summary>
        public ProcedureSelection Source1;
        public ProcedureSelection Source2;
        public ProcedureSelection Source3;
        public ProcedureSelection Source4;

        /// <summary>
        /// It has no parameter index and is not copied by CopyContentTo.
        /// </summary>
        public Unit ElectricUnit;

		/// <summary>
		/// Returns the single static serializer, so every instance saves and loads with the same
		/// serializer.
		/// </summary>
		public override XmlSerializer GetSerializer() { return Serializer; }

        /// <summary>
        /// The entity list is not used; the control is built from this config alone.
        /// </summary>
        public IComponentCfgCtrl GetControl(IList<Config.Entities.Component> cmpntEntities)
        {
            return new ComponentCfgCtrl(this);
        }

		/// <summary>
		/// The text shown for each parameter, selected by its ParameterCode index.
		/// </summary>
		string[] paramNames = new string[] { "Test bench name", "Test bench ID", "Address 1", "Address 2", "Address 3", "Address 4", "Address 5", "Approval", "Approval date", "Approved by",
			"Water meters count", "Lines count", "Compound meters count",
			"Preffered volume unit", "Preffered flow unit", "Qfrom and Qto preferably in %", "Preffered mass unit", "Preffered temperature unit", "Preffered pressure unit", "Preffered lenght unit", 
			"Procedure selection source 1", "Procedure selection source 2", "Procedure selection source 3", "Procedure selection source 4" 
		};
		
		/// <summary>
		/// Clone also uses this constructor, so a clone gets no Name or Factory of its own.
		/// </summary>
		ComponentCfg() { } // needed for XML serialization

		public ComponentCfg(string name, IComponentFactory factory)
			: this()
		{
			// Identity is set before InitializeAll, which writes only the parameter fields and
			// leaves Name, Factory and ParentName alone.
			this.Name = name;
			this.Factory = factory;
			this.ParentName = "";
			InitializeAll();
		}

		public string ComponentName { get { return this.Name; } }

		/// <summary>
		/// Defaults: bench "1" with ID 1, 20 meters, 2 lines, 1 compound meter, SI units, source 1
		/// set to the default gauge and the others to Channel0.
		/// </summary>
		public void InitializeAll()
		{
            // Every field that has a parameter index is given a value here, so a fresh config
            // never holds null strings for those fields.
            this.TestBenchName = "1";
            this.TestBenchId = 1;
            this.Address1 = "";
            this.Address2 = "";
            this.Address3 = "";
            this.Address4 = "";
            this.Address5 = "";
            this.ApprovalId = "";
            this.ApprovalDate = "";
            this.ApprovedBy = "";


			this.WaterMetersCount = 20;
			this.LinesCount = 2;
			this.CompoundMetersCount = 1;
			this.VolumeUnit = Unit.CubMt;
			this.FlowUnit = Unit.CubMtPerHour;
			this.IsFromToInPct = false;
			this.MassUnit = Unit.Kg;
			this.TempUnit = Unit.DegC;
			this.PressUnit = Unit.bar;
			this.LenghtUnit = Unit.mt;
			this.Source1 = ProcedureSelection.DefaultGauge;
            this.Source2 = ProcedureSelection.Channel0;
            this.Source3 = ProcedureSelection.Channel0;
            this.Source4 = ProcedureSelection.Channel0;
		}

		public string ParamName(int i)
		{
			// There are 24 labels, so indexes outside 0..23 throw IndexOutOfRangeException.
			// ValidateParam builds its error text from ParamName(i), so the ParameterCode values
			// it handles must fall inside this array.
			return paramNames[i];
		}

		public int ParamsCount()
		{
			// Returns 24, the number of labels.
			return paramNames.Length;
		}

		/// <summary>
		/// Returns the allowed choices for list parameters and null for free-text ones. Unit lists
		/// are built by scanning every Unit from uCubMt up to EndOfUnits and keeping those of the
		/// matching quantity.
		/// </summary>
		public System.Collections.Generic.ICollection<string> ParamValues(int i)
		{
			// Shared by the loop-built cases. Each case returns immediately, so the list never
			// mixes quantities.
			List<string> ss = new List<string>();
            // The indexes handled here are the count and list parameters; free-text indexes fall
            // through to the null at the end.
            switch (i)
			{
                    case (int)ParameterCode.ScndrCmpnBenchWaterMtrsCount:
                        // These choices are hard-coded, so changing the range that ValidateParam
                        // accepts does not change this list.
                        return new string[] { "1", "2", "3", "4", "5", "6", "7", "8", "10", "12", "14", "16", "18", "20" };
				case (int)ParameterCode.ScndrCmpnBenchLinesCount:
					return new string[] { "1", "2", "3", "4" };
				case (int)ParameterCode.ScndrCmpnBenchCompMtrsCount:
					return new string[] { "0", "1", "2", "3" };
                case (int)ParameterCode.ScndrCmpnBenchVolumeUnitPreference:
                    // The scan starts at uCubMt and stops before EndOfUnits, so any Unit value
                    // outside that range is never offered. The descriptions are added in enum
                    // order.
                    for (Unit u = Unit.uCubMt; u < Unit.EndOfUnits; ++u)
                        if (Units.IsQuantity(u, Quantity.Volume))
                            ss.Add(GetDescription.ToDescription(u));
                    return ss;
                case (int)ParameterCode.ScndrCmpnBenchFlowUnitPreference:
                    for (Unit u = Unit.uCubMt; u < Unit.EndOfUnits; ++u)
                        if (Units.IsQuantity(u, Quantity.Flowrate))
                            ss.Add(GetDescription.ToDescription(u));
                    return ss;
                case (int)ParameterCode.ScndrCmpnBenchFlowFromToPct:
					// ValidateParam and UpdateParam compare against these same localized strings.
					return new string[]{Strings.yes,Strings.no};
                case (int)ParameterCode.ScndrCmpnBenchMassUnitPreference:
                    for (Unit u = Unit.uCubMt; u < Unit.EndOfUnits; ++u)
                        if (Units.IsQuantity(u, Quantity.Mass))
                            ss.Add(GetDescription.ToDescription(u));
                    return ss;
                case (int)ParameterCode.ScndrCmpnBenchTempUnitPreference:
                    for (Unit u = Unit.uCubMt; u < Unit.EndOfUnits; ++u)
                        if (Units.IsQuantity(u, Quantity.Temperature))
                            ss.Add(GetDescription.ToDescription(u));
                    return ss;
                case (int)ParameterCode.ScndrCmpnBenchPressUnitPreference:
                    for (Unit u = Unit.uCubMt; u < Unit.EndOfUnits; ++u)
                        if (Units.IsQuantity(u, Quantity.Pressure))
                            ss.Add(GetDescription.ToDescription(u));
                    return ss;
                case (int)ParameterCode.ScndrCmpnBenchLengthUnitPreference:
                    for (Unit u = Unit.uCubMt; u < Unit.EndOfUnits; ++u)
                        if (Units.IsQuantity(u, Quantity.Length))
                            ss.Add(GetDescription.ToDescription(u));
                    return ss;
				case (int)ParameterCode.ScndrCmpnBenchProcedureSelectionSource1:
				case (int)ParameterCode.ScndrCmpnBenchProcedureSelectionSource2:
				case (int)ParameterCode.ScndrCmpnBenchProcedureSelectionSource3:
				case (int)ParameterCode.ScndrCmpnBenchProcedureSelectionSource4:
                    // Lists every selection from Channel0 up to EndOfSelections, in enum order.
                    for (ProcedureSelection ps = ProcedureSelection.Channel0; ps < ProcedureSelection.EndOfSelections; ++ps)
                        ss.Add(GetDescription.ToDescription(ps));
					return ss;
			}
			// Reached for free-text parameters, such as the name, ID, addresses and approval
			// fields, and for unknown indexes. Callers should treat null as having no list of
			// choices.
			return null;
		}

		/// <summary>
		/// Gives the display text for each index in the same form that UpdateParam accepts back:
		/// numbers as digits, units and sources as their descriptions, and the flag as localized
		/// yes or no.
		/// </summary>
		public string ToString(int i)
		{
            switch (i)
            {
                case (int)ParameterCode.ScndrCmpnBenchTestBenchName:
                    return this.TestBenchName;
                case (int)ParameterCode.ScndrCmpnBenchTestBenchId:
                    return TestBenchId.ToString();
                case (int)ParameterCode.ScndrCmpnBenchAddress1:
                    return this.Address1;
                case (int)ParameterCode.ScndrCmpnBenchAddress2:
                    return this.Address2;
                case (int)ParameterCode.ScndrCmpnBenchAddress3:
                    return this.Address3;
                case (int)ParameterCode.ScndrCmpnBenchAddress4:
                    return this.Address4;
                case (int)ParameterCode.ScndrCmpnBenchAddress5:
                    return this.Address5;
                case (int)ParameterCode.ScndrCmpnBenchApprovalId:
                    return ApprovalId;
                case (int)ParameterCode.ScndrCmpnBenchApprovalDate:
                    return ApprovalDate;
                case (int)ParameterCode.ScndrCmpnBenchApprovedBy:
                    return ApprovedBy;
                case (int)ParameterCode.ScndrCmpnBenchWaterMtrsCount:
                    return WaterMetersCount.ToString();
                case (int)ParameterCode.ScndrCmpnBenchLinesCount:
                    return LinesCount.ToString();
                case (int)ParameterCode.ScndrCmpnBenchCompMtrsCount:
                    return CompoundMetersCount.ToString();
                case (int)ParameterCode.ScndrCmpnBenchVolumeUnitPreference:
                    return GetDescription.ToDescription (VolumeUnit);
                case (int)ParameterCode.ScndrCmpnBenchFlowUnitPreference:
                    return GetDescription.ToDescription (FlowUnit);
                case (int)ParameterCode.ScndrCmpnBenchFlowFromToPct:
                    // Uses the same localized strings that ParamValues offers, so the shown text
                    // is always one of the listed choices.
                    return (IsFromToInPct == false ? Strings.no : Strings.yes);
                case (int)ParameterCode.ScndrCmpnBenchMassUnitPreference:
                    return GetDescription.ToDescription(MassUnit);
                case (int)ParameterCode.ScndrCmpnBenchTempUnitPreference:
                    return GetDescription.ToDescription(TempUnit);
                case (int)ParameterCode.ScndrCmpnBenchPressUnitPreference:
                    return GetDescription.ToDescription(PressUnit);
                case (int)ParameterCode.ScndrCmpnBenchLengthUnitPreference:
                    return GetDescription.ToDescription(LenghtUnit);
                case (int)ParameterCode.ScndrCmpnBenchProcedureSelectionSource1:
                    return GetDescription.ToDescription(Source1);
                case (int)ParameterCode.ScndrCmpnBenchProcedureSelectionSource2:
                    return GetDescription.ToDescription(Source2);
                case (int)ParameterCode.ScndrCmpnBenchProcedureSelectionSource3:
                    return GetDescription.ToDescription(Source3);
                case (int)ParameterCode.ScndrCmpnBenchProcedureSelectionSource4:
                    return GetDescription.ToDescription(Source4);
                // Any index not matched above, including SysDef.AllProperties, returns this
                // summary line.
                default: return string.Format("{0}: Bench={1}, ID={2}, Mtrs={3}, Lines={4}, Compund mtrs={5}, S1={6}, S2={7}, S3={8}, S4={9}",
                                            Name, TestBenchName, TestBenchId, WaterMetersCount, LinesCount, CompoundMetersCount, 
                                            Source1, Source2, Source3, Source4);
            }
		}

		/// <summary>
		/// Call this only after ValidateParam has accepted the value. The int.Parse calls throw on
		/// non-numeric text, and Units.FromDescription expects one of the listed descriptions.
		/// </summary>
		public CfgUpdateFlags UpdateParam(int i, string str)
		{
			switch (i)
			{
				case (int)ParameterCode.ScndrCmpnBenchTestBenchName:
					this.TestBenchName = str;
					return CfgUpdateFlags.ConfigChanged;
				case (int)ParameterCode.ScndrCmpnBenchTestBenchId:
                    // int.Parse throws FormatException on text that is not a number and
                    // OverflowException on values outside the int range; no range check is made
                    // here.
                    this.TestBenchId = int.Parse(str);
					return CfgUpdateFlags.ConfigChanged;
				case (int)ParameterCode.ScndrCmpnBenchAddress1:
					this.Address1 = str;
					return CfgUpdateFlags.ConfigChanged;
				case (int)ParameterCode.ScndrCmpnBenchAddress2:
					this.Address2 = str;
					return CfgUpdateFlags.ConfigChanged;
				case (int)ParameterCode.ScndrCmpnBenchAddress3:
					this.Address3 = str;
					return CfgUpdateFlags.ConfigChanged;
				case (int)ParameterCode.ScndrCmpnBenchAddress4:
					this.Address4 = str;
					return CfgUpdateFlags.ConfigChanged;
				case (int)ParameterCode.ScndrCmpnBenchAddress5:
					this.Address5 = str;
					return CfgUpdateFlags.ConfigChanged;
				case (int)ParameterCode.ScndrCmpnBenchApprovalId:
					this.ApprovalId = str;
					return CfgUpdateFlags.ConfigChanged;
				case (int)ParameterCode.ScndrCmpnBenchApprovalDate:
					this.ApprovalDate = str;
					return CfgUpdateFlags.ConfigChanged;
				case (int)ParameterCode.ScndrCmpnBenchApprovedBy:
					this.ApprovedBy = str;
					return CfgUpdateFlags.ConfigChanged;
				case (int)ParameterCode.ScndrCmpnBenchWaterMtrsCount:
					// This stores any int that parses. The 1..20 limit is applied only in
					// ValidateParam.
					this.WaterMetersCount = int.Parse(str);
					return CfgUpdateFlags.ConfigChanged;
				case (int)ParameterCode.ScndrCmpnBenchLinesCount:
					this.LinesCount = int.Parse(str);
					return CfgUpdateFlags.ConfigChanged;
				case (int)ParameterCode.ScndrCmpnBenchCompMtrsCount:
					this.CompoundMetersCount = int.Parse(str);
					return CfgUpdateFlags.ConfigChanged;
				case (int)ParameterCode.ScndrCmpnBenchVolumeUnitPreference:
                    // The description is turned back into a Unit with no check that it is a volume
                    // unit. ValidateParam is what keeps the value within the volume list.
                    this.VolumeUnit = Units.FromDescription(str);
					return CfgUpdateFlags.ConfigChanged;
				case (int)ParameterCode.ScndrCmpnBenchFlowUnitPreference:
                    this.FlowUnit = Units.FromDescription(str);
					return CfgUpdateFlags.ConfigChanged;
				case (int)ParameterCode.ScndrCmpnBenchFlowFromToPct:
					// Any text other than the localized "yes" counts as false.
					this.IsFromToInPct = (str == Strings.yes);
					return CfgUpdateFlags.ConfigChanged;
				case (int)ParameterCode.ScndrCmpnBenchMassUnitPreference:
                    this.MassUnit = Units.FromDescription(str);
					return CfgUpdateFlags.ConfigChanged;
				case (int)ParameterCode.ScndrCmpnBenchTempUnitPreference:
                    this.TempUnit = Units.FromDescription(str);
					return CfgUpdateFlags.ConfigChanged;
				case (int)ParameterCode.ScndrCmpnBenchPressUnitPreference:
                    this.PressUnit = Units.FromDescription(str);
					return CfgUpdateFlags.ConfigChanged;
				case (int)ParameterCode.ScndrCmpnBenchLengthUnitPreference:
                    this.LenghtUnit = Units.FromDescription(str);
					return CfgUpdateFlags.ConfigChanged;
				case (int)ParameterCode.ScndrCmpnBenchProcedureSelectionSource1:
                    // The selection is matched by its description text. If nothing matches, the
                    // loop ends and the method returns UpdateFailed without changing the value.
                    for (ProcedureSelection s = ProcedureSelection.Channel0; s < ProcedureSelection.EndOfSelections; ++s)
                    if (str == GetDescription.ToDescription(s))
                    {
                        this.Source1 = s;
                        return CfgUpdateFlags.ConfigChanged;
                    }
                    break;
				case (int)ParameterCode.ScndrCmpnBenchProcedureSelectionSource2:
                    // Same description lookup as for source 1. A text that matches nothing leaves
                    // Source2 as it was and leads to UpdateFailed.
                    for (ProcedureSelection s = ProcedureSelection.Channel0; s < ProcedureSelection.EndOfSelections; ++s)
                        if (str == GetDescription.ToDescription(s))
					{
						this.Source2 = s;
						return CfgUpdateFlags.ConfigChanged;
					}
					break;
				case (int)ParameterCode.ScndrCmpnBenchProcedureSelectionSource3:
                    for (ProcedureSelection s = ProcedureSelection.Channel0; s < ProcedureSelection.EndOfSelections; ++s)
                        if (str == GetDescription.ToDescription(s))
					{
						this.Source3 = s;
						return CfgUpdateFlags.ConfigChanged;
					}
					break;
				case (int)ParameterCode.ScndrCmpnBenchProcedureSelectionSource4:
                    for (ProcedureSelection s = ProcedureSelection.Channel0; s < ProcedureSelection.EndOfSelections; ++s)
                        if (str == GetDescription.ToDescription(s))
					{
						this.Source4 = s;
						return CfgUpdateFlags.ConfigChanged;
					}
					break;
				// Unknown indexes change nothing and return Ok.
				default: return CfgUpdateFlags.Ok;
			}
			// Reached only when a source loop finds no matching description and breaks out of the
			// switch.
			return CfgUpdateFlags.UpdateFailed;
		}

		/// <summary>
		/// Text fields accept anything, including empty strings. Counts and IDs must parse within
		/// their ranges, and list parameters must match one of their offered choices exactly.
		/// </summary>
		public bool ValidateParam(int i, string str, out string message)
		{
			message = string.Empty;
			switch (i)
			{
				case (int)ParameterCode.ScndrCmpnBenchTestBenchName: 
				case (int)ParameterCode.ScndrCmpnBenchAddress1: 
				case (int)ParameterCode.ScndrCmpnBenchAddress2: 
				case (int)ParameterCode.ScndrCmpnBenchAddress3: 
				case (int)ParameterCode.ScndrCmpnBenchAddress4: 
				case (int)ParameterCode.ScndrCmpnBenchAddress5: 
				case (int)ParameterCode.ScndrCmpnBenchApprovalId: 
				case (int)ParameterCode.ScndrCmpnBenchApprovalDate: 
				case (int)ParameterCode.ScndrCmpnBenchApprovedBy:
					return true;
				case (int)ParameterCode.ScndrCmpnBenchTestBenchId:
                    {
                        int j;
                        // The ID only has to be 0 or more; there is no upper bound.
                        if (int.TryParse(str, out j) && j>=0) return true;
                        else break;
                    }
				case (int)ParameterCode.ScndrCmpnBenchWaterMtrsCount:
                    {
                        int j;
                        // For example, "0" and "21" fail, "15" passes even though ParamValues does
                        // not list it, and "abc" fails at TryParse.
                        if (int.TryParse(str, out j) && (j>=1 && j<=20)) return true;
                        else break;
                    }
                case (int)ParameterCode.ScndrCmpnBenchLinesCount:
                    {
                        int j;
                        // For example, "5" fails.
                        if (int.TryParse(str, out j) && (j >= 1 && j <= 4))
                            return true;
                        else break;
                    }
                case (int)ParameterCode.ScndrCmpnBenchCompMtrsCount:
                    {
                        int j;
                        // For example, "-1" and "4" fail, while "0" passes.
                        if (int.TryParse(str, out j) && (j>=0 && j<=3)) return true;
                        else break;
                    }
				case (int)ParameterCode.ScndrCmpnBenchVolumeUnitPreference:
                case (int)ParameterCode.ScndrCmpnBenchFlowUnitPreference:
                case (int)ParameterCode.ScndrCmpnBenchFlowFromToPct:
                case (int)ParameterCode.ScndrCmpnBenchMassUnitPreference:
                case (int)ParameterCode.ScndrCmpnBenchTempUnitPreference:
                case (int)ParameterCode.ScndrCmpnBenchPressUnitPreference:
                case (int)ParameterCode.ScndrCmpnBenchLengthUnitPreference:
					// ParamValues returns a non-null list for every index in this group, so
					// Contains is safe to call here.
					if (ParamValues(i).Contains(str)) return true;
					break;
				case (int)ParameterCode.ScndrCmpnBenchProcedureSelectionSource1:
				case (int)ParameterCode.ScndrCmpnBenchProcedureSelectionSource2:
				case (int)ParameterCode.ScndrCmpnBenchProcedureSelectionSource3:
				case (int)ParameterCode.ScndrCmpnBenchProcedureSelectionSource4:
                    // This is the same description scan that UpdateParam runs, so a value accepted
                    // here always finds its match there and never leads to UpdateFailed.
                    for (ProcedureSelection ps = ProcedureSelection.Channel0; ps < ProcedureSelection.EndOfSelections; ++ps)
                    if ( str == GetDescription.ToDescription(ps)) return true;
					break;

				default:
					// ParamName is not called here because an unknown index could fall outside the
					// label array.
					message = "Invalid index";
					return false;
			}
			// Reached only after a case breaks out of the switch, so the text names the rejected
			// parameter, for example "<label> is invalid".
			message = ParamName(i) + " is invalid";
			return false;
		}

		/// <summary>
		/// Copies every editable parameter, but not ElectricUnit, Name, Factory or ParentName.
		/// </summary>
		void CopyContentTo(ComponentCfg prms)
		{
			// Every copied field is a string, number, bool or enum. Strings cannot be changed in
			// place, so the target can be edited without affecting this config.
			prms.TestBenchName	= this.TestBenchName		;
            prms.TestBenchId    = this.TestBenchId          ;
            prms.Address1       = this.Address1       ;
            prms.Address2       = this.Address2       ;
            prms.Address3       = this.Address3      ;
			prms.Address4		= this.Address4;
			prms.Address5		= this.Address5;
			prms.ApprovalId		= this.ApprovalId		;
			prms.ApprovalDate	= this.ApprovalDate		;
			prms.ApprovedBy		= this.ApprovedBy		;
			prms.WaterMetersCount				= this.WaterMetersCount						;
			prms.LinesCount						= this.LinesCount;
			prms.CompoundMetersCount			= this.CompoundMetersCount					;
			prms.VolumeUnit						= this.VolumeUnit							;
			prms.FlowUnit						= this.FlowUnit								;
			prms.IsFromToInPct					= this.IsFromToInPct						;
			prms.MassUnit						= this.MassUnit								;
			prms.TempUnit						= this.TempUnit								;
			prms.PressUnit						= this.PressUnit							;
			prms.LenghtUnit						= this.LenghtUnit							;
			prms.Source1						= this.Source1								;
			prms.Source2						= this.Source2								;
			prms.Source3						= this.Source3								;
			prms.Source4						= this.Source4								;
		}

		public IParamsProvider Clone()
		{
			// Built through the private constructor, so InitializeAll does not run. The fields get
			// their values only from CopyContentTo.
			ComponentCfg ret = new ComponentCfg();
			CopyContentTo(ret);
			return ret;
		}

        public bool UpdateEmbeddedDbEntity()
        {
            // Always returns true.
            return true;
        }
	}

	public class Factory : IComponentFactory
	{
		/// <summary>
		/// For the namespace MELSAVIA.Rig.DataContainer.BenchInfo this yields
		/// "DataContainer.BenchInfo". Substring throws if the namespace is shorter than the prefix.
		/// </summary>
		public string ClassName
		{
			// The class name is the namespace without "MELSAVIA.Rig.".
			get { return this.GetType().Namespace.Substring("MELSAVIA.Rig.".Length); }
		}
		public override string ToString()
		{
			return ClassName;
		}
        /// <summary>
        /// The returned component has no config, so any of its properties throws if read.
        /// </summary>
        public IComponent DummyComponent()
        {
            return new Component();
        }
		public IComponent GetComponent(IComponentCfg cfg, IList<IComponent> components)
		{
			// The list of other components is ignored; the component depends only on its own
			// config.
			return new Component(cfg); 
		}

        public IComponentCfg DefaultConfig()
        {
            // The default config name is the namespace without "MELSAVIA.Rig.DataContainer.".
            return new ComponentCfg(GetType().Namespace.Substring("MELSAVIA.Rig.DataContainer.".Length), this);
        }

        public IComponentCfg CmpntCfgFromCmpntEntity(Config.Entities.Component component)
        {
            // Loads the config with the shared serializer and this factory. The ComponentCfgBase
            // helper that does this is not part of this class.
            return ComponentCfgBase.CreateFromDbEntity(ComponentCfg.Serializer, component, this);
        }
    }
}
