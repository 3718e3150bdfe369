/*
 * Holds the Oracle link's per-procedure settings as an indexed parameter list, where index 0 to 10
 * picks the same field in paramNames, ToString(i), ParamValues, ValidateParam and UpdateParam.
 * UpdateParam parses without checking, so an editor calls ValidateParam on the text first. The
 * settings are stored as XML through the shared Serializer. UpdateFromDbEntity reads them back
 * into this instance, and Clone copies the values through CopyContentTo.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Xml.Serialization;
using Common;
using Results.Output;

namespace MELSAVIA.Rig.Output.DB.AlrenoOracle
{
	/// <summary>
	/// Per-procedure settings of the Oracle link: which database is used, the kind and the
	/// metrological type of the meters tested (-1 = chosen automatically), whether start info is
	/// read and results are saved, and how the test designations are chosen. The order of the
	/// names sets the index used by ToString, UpdateParam and ValidateParam.
	/// </summary>
	public class ProcedureParams : ProcedureParamsBase, MELSAVIA.Rig.Generic.IProcedureParams, IParamsProvider
	{
		/// <summary>
		/// Built once and shared, because serializers made by XmlSerializer.FromTypes are not
		/// cached by the framework.
		/// </summary>
		public static XmlSerializer Serializer = XmlSerializer.FromTypes(new[] { typeof(ProcedureParams) })[0];

		private readonly string[] paramNames = {
			"Database used",
			"Water meter kind",
			"Water meter type ID (-1 = auto)",
			"Create type if missing",
			"Year of manufacture",
			"Save results",
			"Read start info",
			"Start info is required",
			"Designation mode",
			"Designation type",
			"Use serial numbers"
		};

		public DBUsed DBUsed;
		public WMKind WMKind;
		public int WMTypeId;
		public bool CreateWztypIfMissing;
		public int YearOfManufacture;
		public bool SaveResults;
		public bool ReadStartInfo;
		public bool StartInfoIsRequired;
		public DesigMode DesigMode;
		public LogType DesigType;
		/// <summary>
		/// The meters' serial numbers are taken from the order's serial number counter.
		/// </summary>
		public bool UseSerial;

		public ProcedureParams()
		{ }

		public ProcedureParams(bool useSerial)
		{
			UseSerial = useSerial;
		}

		public override XmlSerializer GetSerializer()
		{
			return Serializer;
		}

		public override void InitializeAll()
		{
			DBUsed = DBUsed.Production;
			WMKind = WMKind.iPERL;
			// -1 lets the type be chosen automatically, the one non-positive value ValidateParam
			// accepts.
			WMTypeId = -1;
			CreateWztypIfMissing = false;
			// The current year, which passes ValidateParam only while it lies between 2000 and
			// 2099.
			YearOfManufacture = DateTime.Now.Year;
			SaveResults = false;
			ReadStartInfo = true;
			StartInfoIsRequired = false;
			DesigMode = DesigMode.Auto;
			DesigType = LogType.Just_Q3Q2Q1;
		}

		public override string ParamName(int i)
		{
			return paramNames[i];
		}

		public override int ParamsCount()
		{
			return paramNames.Length;
		}

		/// <summary>
		/// Gives the allowed texts of choice parameters: enum names, or False and True. Indexes 2
		/// and 4 take free numbers and return null, like an unknown index.
		/// </summary>
		public override ICollection<string> ParamValues(int i)
		{
			List<string> values = new List<string>();
			switch (i)
			{
				case 0:
					// Counts from 0 up to, but not including, the Count member, so only the values
					// before Count are listed.
					for (DBUsed v = 0; v < DBUsed.Count; v++) values.Add(v.ToString());
					return values;
				case 1:
					for (WMKind v = 0; v < WMKind.Count; v++) values.Add(v.ToString());
					return values;
				case 3:
				case 5:
				case 6:
				case 7:
				case 10:
					values.Add(bool.FalseString);
					values.Add(bool.TrueString);
					return values;
				case 8:
					for (DesigMode v = 0; v < DesigMode.Count; v++) values.Add(v.ToString());
					return values;
				case 9:
					for (LogType v = 0; v < LogType.Count; v++) values.Add(v.ToString());
					return values;
				default:
					return null;
			}
		}

		public override string ToString(int i)
		{
			switch (i)
			{
				case 0: return DBUsed.ToString();
				case 1: return WMKind.ToString();
				case 2: return WMTypeId.ToString();
				case 3: return CreateWztypIfMissing.ToString();
				case 4: return YearOfManufacture.ToString();
				case 5: return SaveResults.ToString();
				case 6: return ReadStartInfo.ToString();
				case 7: return StartInfoIsRequired.ToString();
				case 8: return DesigMode.ToString();
				case 9: return DesigType.ToString();
				case 10: return UseSerial.ToString();
				default: return string.Empty;
			}
		}

		/// <summary>
		/// Throws on text that does not parse, so ValidateParam must pass first. Other indexes are
		/// ignored.
		/// </summary>
		public CfgUpdateFlags UpdateParam(int i, string str)
		{
			switch (i)
			{
				// Enum.Parse also accepts a numeric string such as "0", which ValidateParam
				// rejects for enum indexes.
				case 0: DBUsed = (DBUsed)Enum.Parse(typeof(DBUsed), str); break;
				case 1: WMKind = (WMKind)Enum.Parse(typeof(WMKind), str); break;
				case 2: WMTypeId = int.Parse(str); break;
				case 3: CreateWztypIfMissing = bool.Parse(str); break;
				case 4: YearOfManufacture = int.Parse(str); break;
				case 5: SaveResults = bool.Parse(str); break;
				case 6: ReadStartInfo = bool.Parse(str); break;
				case 7: StartInfoIsRequired = bool.Parse(str); break;
				case 8: DesigMode = (DesigMode)Enum.Parse(typeof(DesigMode), str); break;
				case 9: DesigType = (LogType)Enum.Parse(typeof(LogType), str); break;
				case 10: UseSerial = bool.Parse(str); break;
			}
			return CfgUpdateFlags.None;
		}

		public bool ValidateParam(int i, string str, out string message)
		{
			message = string.Empty;
			int n;
			bool b;
			switch (i)
			{
				case 0:
				case 1:
				case 8:
				case 9:
					// The name must match a listed value exactly, so "Production" passes and
					// "production" fails.
					if (ParamValues(i).Contains(str))
						return true;
					break;
				case 2:
					// A type ID is positive, or -1 for the automatic choice.
					if (int.TryParse(str, out n) && (n > 0 || n == -1))
						return true;
					break;
				case 3:
				case 5:
				case 6:
				case 7:
				case 10:
					if (bool.TryParse(str, out b))
						return true;
					break;
				case 4:
					// For example, "2024" passes, while "1999" and "abc" fail.
					if (int.TryParse(str, out n) && n >= 2000 && n <= 2099)
						return true;
					break;
				default:
					message = "Invalid index";
					return false;
			}
			// Reached when a known index fails its check, e.g. index 4 with "1999" gives "Year of
			// manufacture is invalid".
			message = ParamName(i) + " is invalid";
			return false;
		}

		/// <summary>
		/// Lists every field, so a field added to the class must be added here too, or Clone and
		/// UpdateFromDbEntity will not carry it.
		/// </summary>
		void CopyContentTo(ProcedureParams prms)
		{
			prms.DBUsed = DBUsed;
			prms.WMKind = WMKind;
			prms.WMTypeId = WMTypeId;
			prms.CreateWztypIfMissing = CreateWztypIfMissing;
			prms.YearOfManufacture = YearOfManufacture;
			prms.SaveResults = SaveResults;
			prms.ReadStartInfo = ReadStartInfo;
			prms.StartInfoIsRequired = StartInfoIsRequired;
			prms.DesigMode = DesigMode;
			prms.DesigType = DesigType;
			prms.UseSerial = UseSerial;
		}

		/// <summary>
		/// Copies the values only; the clone has no database entity or component name.
		/// </summary>
		public IParamsProvider Clone()
		{
			var prms = new ProcedureParams();
			CopyContentTo(prms);
			return prms;
		}

		public override void UpdateFromDbEntity(Config.Entities.ComponentProcedure dbEntity)
		{
			if (dbEntity == null)
				return;

			try
			{
				// If the XML does not parse, Deserialize throws before any field changes, and the
				// catch leaves everything as it was. If the XML holds another type, the as cast
				// gives null and only the entity, name and procedure are taken.
				ProcedureParams prms = Serializer.Deserialize(new StringReader(dbEntity.Parameters)) as ProcedureParams;
				this.procedureParamsEntity = dbEntity;
				this.componentName = dbEntity.CmpntName;
				this.procedure = dbEntity.Procedure;
				// The values are copied into this instance, so callers holding it see them.
				if (prms != null)
					prms.CopyContentTo(this);
			}
			catch
			{
			}
		}
	}
}
