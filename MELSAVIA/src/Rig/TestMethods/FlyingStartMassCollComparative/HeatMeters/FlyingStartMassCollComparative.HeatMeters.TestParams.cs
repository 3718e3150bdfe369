/*
 * Holds the HeatMeters variant's sixteen test parameters: error limits, temperature windows and
 * deltas, change-in-time values, a prompt, a flow-pipe flag, and the valve, mass and stability
 * settings. It exposes them by index for editing. ParamName and ParamsCount describe them,
 * ToString formats one, ValidateParam checks entered text and UpdateParam stores it. The same
 * index order runs through paramNames, the three switches and CopyContentTo, so a new parameter
 * has to be added to each of them. Values go to and from XML through the shared Serializer, and
 * UpdateFromDbEntity reloads them from a stored entity.
 */
using System;
using Common;
using System.IO;
using System.Xml.Serialization;
using Config.Entities;
using Results;
using Results.Entities;
using static MELSAVIA.Resources.Strings;

namespace MELSAVIA.Rig.TestMethods.FlyingStartMassCollComparative.HeatMeters
{
	public class TestParams : TestParamsBase, IParamsProvider
	{

		public float ErrorLimitLo;
		public float ErrorLimitHi;
		public bool EvaluateVolume;
		public float TempWarmLo;
		public float TempWarmHi;
		public float TempColdLo;
		public float TempColdHi;
		public bool FlowMeasuredAtHiTempPipe;
		public float DeltaTempWarm;
		public float DeltaTempCold;
		public float ChangeInTimeWarm;
		public float ChangeInTimeCold;
		public string Prompt;
		public string ValveName;
		public double RefMass;
		public int StabTime;
		/// <summary>
		/// Display names for indices 0 to 15, in the order the switches use. ParamName throws
		/// IndexOutOfRangeException for any index outside that range.
		/// </summary>
		string[] paramNames =
		{
			Err_limit_neg_pct_chdr,
			Err_limit_pos_pct_chdr,
			Evaluate_volume,
			"T hi min",
			"T hi max",
			"T lo min",
			"T lo max",
			"Flow measured at high temp.pipe",
			"Delta T warm",
			"Delta T cold",
			"Change in time T warm",
			"Change in time T cold",
			MELSAVIA.Resources.Strings.Prompt,
			"Valve name",
			"Reference mass",
			"Stability time"
		};


		public TestParams() { }

		public TestParams( bool initialize)
		{
			if (initialize)
				InitializeAll();
		}


		public TestParams(ComponentTest testParamsEntity, string componentName, Test test)
		{
			this.testParamsEntity = testParamsEntity;
			this.componentName = componentName;
			this.test = test;
		}


		public static XmlSerializer Serializer = XmlSerializer.FromTypes(new[] { typeof(TestParams) })[0];

		public override XmlSerializer GetSerializer()
		{
			return Serializer;
		}

		/// <summary>
		/// Only four fields are set here. The float limits stay 0, EvaluateVolume stays false and
		/// Prompt stays null until they are edited or loaded from storage.
		/// </summary>
		public override void InitializeAll()
		{
			FlowMeasuredAtHiTempPipe = false;
			ValveName = "M1";
			RefMass = 10.0;
			StabTime = 10;


		}

		public override string ParamName(int i)
		{
			return paramNames[i];
		}

		public override int ParamsCount()
		{
			return paramNames.Length;
		}

		public override string ToString(int i)
		{
			switch (i)
			{
				case 0:
					return ErrorLimitLo.ToString();

				case 1:
					return ErrorLimitHi.ToString();

				case 2:
					// Boolean values show as the yes/no resource strings, the same text that
					// UpdateParam and ValidateParam compare against.
					return EvaluateVolume ? yes : no;

				case 3:
					return TempWarmLo.ToString();

				case 4:
					return TempWarmHi.ToString();

				case 5:
					return TempColdLo.ToString();

				case 6:
					return TempColdHi.ToString();

				case 7:
					return FlowMeasuredAtHiTempPipe ? yes : no;

				case 8:
					return DeltaTempWarm.ToString();

				case 9:
					return DeltaTempCold.ToString();

				case 10:
					return ChangeInTimeWarm.ToString();

				case 11:
					return ChangeInTimeCold.ToString();
				case 12:
					// Null unless it has been set, because InitializeAll leaves Prompt alone.
					return Prompt;

				case 13:
					return ValveName;
				case 14:
					return RefMass.ToString();
				case 15:
					return StabTime.ToString();
				default:
					return string.Empty;
			}
		}

		public CfgUpdateFlags UpdateParam(int i, string strValue)
		{
			switch (i)
			{
				case 0:
					// Indices 0, 1 and 3 to 6 parse with Utils.ParseSFloat, and 8 to 11 with
					// Utils.ParseUFloat. This matches the TryParse checks that ValidateParam
					// applies to the same indices.
					ErrorLimitLo = Utils.ParseSFloat(strValue);
					return CfgUpdateFlags.NoChange;

				case 1:
					ErrorLimitHi = Utils.ParseSFloat(strValue);
					return CfgUpdateFlags.NoChange;

				case 2:
					// True only on an exact, case-sensitive match with yes. Any other text,
					// including no, gives false.
					EvaluateVolume = strValue.Equals(yes);
					return CfgUpdateFlags.NoChange;

				case 3:
					TempWarmLo = Utils.ParseSFloat(strValue);
					return CfgUpdateFlags.NoChange;

				case 4:
					TempWarmHi = Utils.ParseSFloat(strValue);
					return CfgUpdateFlags.NoChange;

				case 5:
					TempColdLo = Utils.ParseSFloat(strValue);
					return CfgUpdateFlags.NoChange;

				case 6:
					TempColdHi = Utils.ParseSFloat(strValue);
					return CfgUpdateFlags.NoChange;

				case 7:
					FlowMeasuredAtHiTempPipe = strValue.Equals(yes);
					return CfgUpdateFlags.NoChange;

				case 8:
					DeltaTempWarm = Utils.ParseUFloat(strValue);
					return CfgUpdateFlags.NoChange;

				case 9:
					DeltaTempCold = Utils.ParseUFloat(strValue);
					return CfgUpdateFlags.NoChange;

				case 10:
					ChangeInTimeWarm = Utils.ParseUFloat(strValue);
					return CfgUpdateFlags.NoChange;

				case 11:
					ChangeInTimeCold = Utils.ParseUFloat(strValue);
					return CfgUpdateFlags.NoChange;
				case 12:
					Prompt = strValue;
					return CfgUpdateFlags.NoChange;

				case 13:
					ValveName = strValue;
					return CfgUpdateFlags.NoChange;
				case 14:
					RefMass = Utils.ParseUDouble(strValue);
					return CfgUpdateFlags.NoChange;
				case 15:
					// int.Parse throws on text that is not an integer. ValidateParam also rejects
					// values below 1.
					StabTime = int.Parse(strValue);
					return CfgUpdateFlags.NoChange;
				default:
					return CfgUpdateFlags.NoChange;
			}
		}

		public bool ValidateParam(int i, string strValue, out string message)
		{
			message = string.Empty;
			switch (i)
			{

				case 0:
				case 1:
				case 3:
				case 4:
				case 5:
				case 6:
					if (Utils.TryParseSFloat(strValue, out _))
						return true;
					break;

				case 2:
				case 7:
					if (strValue.Equals(yes) || strValue.Equals(no))
						return true;
					break;

				case 8:
				case 9:
				case 10:
				case 11:
					if (Utils.TryParseUFloat(strValue, out _))
						return true;
					break;
				// Prompt and valve name accept any text, including an empty string.
				case 12:
				case 13:
					return true;
				case 14:
					if (Utils.TryParseUDouble(strValue, out double res))
						return true;
					break;
				// Must be a positive integer: "10" passes, while "0" and "-3" fail.
				case 15:
					if (int.TryParse(strValue, out int k) && k > 0)
						return true;
					break;



				// Unknown indices return here, before ParamName is reached, because ParamName
				// would throw for them.
				default:
					message = "Invalid index";
					return false;
			}

			// For index 14 with "abc", the message reads "Reference mass is invalid".
			message = ParamName(i) + " is invalid";
			return false;
		}

		void CopyContentTo(TestParams prms)
		{
			prms.ErrorLimitLo = ErrorLimitLo;
			prms.ErrorLimitHi = ErrorLimitHi;
			prms.EvaluateVolume = EvaluateVolume;
			prms.TempWarmLo = TempWarmLo;
			prms.TempWarmHi = TempWarmHi;
			prms.TempColdLo = TempColdLo;
			prms.TempColdHi = TempColdHi;
			prms.FlowMeasuredAtHiTempPipe = FlowMeasuredAtHiTempPipe;
			prms.DeltaTempWarm = DeltaTempWarm;
			prms.DeltaTempCold = DeltaTempCold;
			prms.ChangeInTimeWarm = ChangeInTimeWarm;
			prms.ChangeInTimeCold = ChangeInTimeCold;
			prms.Prompt = Prompt;
			prms.ValveName = ValveName;
			prms.RefMass = RefMass;
			prms.StabTime = StabTime;
		}


		public IParamsProvider Clone()
		{
			// Only the sixteen parameter fields reach the clone. The entity, component name and
			// test are left unset.
			var clone = new TestParams();
			CopyContentTo(clone);
			return clone;
		}


		public override void UpdateFromDbEntity(ComponentTest dbEntity)
		{
			if (dbEntity == null)
				return;
			try
			{
				// A parse failure, or a null Parameters string rejected by StringReader, jumps to
				// the empty catch before the entity fields are set, so this instance is left
				// unchanged. If the XML holds another type, as yields null and no values are
				// copied, but the entity fields are still assigned.
				var testParams = Serializer.Deserialize(new StringReader(dbEntity.Parameters)) as TestParams;
				testParamsEntity = dbEntity;
				componentName = dbEntity.CmpntName;
				test = dbEntity.Test;
				testParams?.CopyContentTo(this);
			}
			catch { }
		}

	}

}
