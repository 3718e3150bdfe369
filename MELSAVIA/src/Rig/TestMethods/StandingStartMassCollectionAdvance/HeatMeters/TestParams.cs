/*
 * Parameter set for the HeatMeters test method: thirteen values indexed 0 to 12 in the order of
 * paramNames. ToString, UpdateParam and ValidateParam switch on the same indexes, so each UI row
 * converts to and from text through one index. UpdateFromDbEntity loads values from XML stored
 * with a test. CopyContentTo and Clone copy only the thirteen values, not the entity links.
 */
using System;
using System.Windows.Forms;


using System.IO;
using System.Xml.Serialization;
using System.Xml.Schema;
using log4net;
using Config.Entities;
using MELSAVIA.Rig.Generic;
using MELSAVIA.Rig.GenericDevices;
using Common;


namespace MELSAVIA.Rig.TestMethods.StandingStartMassCollectionAdvance.HeatMeters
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

		public static XmlSerializer Serializer = XmlSerializer.FromTypes(new Type[] { typeof(TestParams) })[0];

		#region ParamsProvider ============================================================

		/// <summary>
		/// The array order fixes each parameter's index. Adding or moving an entry needs matching
		/// cases in ToString, UpdateParam, ValidateParam and CopyContentTo.
		/// </summary>
		private string[] paramNames = { MELSAVIA.Resources.Strings.Err_limit_neg_pct_chdr 
									  , MELSAVIA.Resources.Strings.Err_limit_pos_pct_chdr
									  , MELSAVIA.Resources.Strings.Evaluate_volume
										, "T hi min"
										, "T hi max"
										, "T lo min"
										, "T lo max"
										, "Flow measured at high temp.pipe"
										, "Delta T warm"
										, "Delta T cold"
										, "Change in time T warm"
										, "Change in time T cold"
									  , MELSAVIA.Resources.Strings.Prompt
										};

		public override XmlSerializer GetSerializer()
		{
			return Serializer;
		}

		/// <summary>
		/// Only FlowMeasuredAtHiTempPipe is set. The other fields keep their type defaults: 0 for
		/// floats, false for EvaluateVolume and null for Prompt.
		/// </summary>
		public override void InitializeAll()
		{
            FlowMeasuredAtHiTempPipe = false;
		}

		public override String ParamName(int i)
		{
			// Indexes outside 0..12 throw IndexOutOfRangeException from the array, whereas
			// ToString and UpdateParam return quietly.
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
				case 0: return ErrorLimitLo.ToString();
				case 1: return ErrorLimitHi.ToString();
				// Booleans are shown as the localized yes/no strings that UpdateParam and
				// ValidateParam compare against.
				case 2: return EvaluateVolume ? MELSAVIA.Resources.Strings.yes : MELSAVIA.Resources.Strings.no;
				case 3: return TempWarmLo.ToString();
				case 4: return TempWarmHi.ToString();
				case 5: return TempColdLo.ToString();
				case 6: return TempColdHi.ToString();
				case 7: return FlowMeasuredAtHiTempPipe ? MELSAVIA.Resources.Strings.yes : MELSAVIA.Resources.Strings.no;
				case 8: return DeltaTempWarm.ToString();
				case 9: return DeltaTempCold.ToString();
				case 10: return ChangeInTimeWarm.ToString();
				case 11: return ChangeInTimeCold.ToString();
				case 12: return Prompt;
				// Unknown indexes yield an empty string rather than an error.
				default: return string.Empty;
			}
		}

		public CfgUpdateFlags UpdateParam(int i, string strValue)
		{
			switch (i)
			{
				// Values are parsed without checks here. ValidateParam runs the same parsers as a
				// test: the SFloat parser for indexes 0, 1 and 3-6 and the UFloat parser for 8-11.
				case 0: ErrorLimitLo = Utils.ParseSFloat(strValue); return CfgUpdateFlags.NoFlags;
				case 1: ErrorLimitHi = Utils.ParseSFloat(strValue); return CfgUpdateFlags.NoFlags;
				// Any text other than the localized yes stores false, including the no string or a
				// mistyped value.
				case 2: EvaluateVolume = strValue.Equals(MELSAVIA.Resources.Strings.yes); return CfgUpdateFlags.NoFlags;
				case 3: TempWarmLo = Utils.ParseSFloat(strValue) ; return CfgUpdateFlags.NoFlags;
				case 4: TempWarmHi = Utils.ParseSFloat(strValue) ; return CfgUpdateFlags.NoFlags;
				case 5: TempColdLo = Utils.ParseSFloat(strValue) ; return CfgUpdateFlags.NoFlags;
				case 6: TempColdHi = Utils.ParseSFloat(strValue) ; return CfgUpdateFlags.NoFlags;
				case 7: FlowMeasuredAtHiTempPipe = strValue.Equals(MELSAVIA.Resources.Strings.yes); return CfgUpdateFlags.NoFlags;
				case 8: DeltaTempWarm = Utils.ParseUFloat(strValue); return CfgUpdateFlags.NoFlags;
				case 9: DeltaTempCold = Utils.ParseUFloat(strValue); return CfgUpdateFlags.NoFlags;
				case 10: ChangeInTimeWarm = Utils.ParseUFloat(strValue); return CfgUpdateFlags.NoFlags;
				case 11: ChangeInTimeCold = Utils.ParseUFloat(strValue); return CfgUpdateFlags.NoFlags;
				case 12: Prompt = strValue ; return CfgUpdateFlags.NoFlags;
			}

			// Indexes outside 0..12 change nothing and also report NoFlags.
			return CfgUpdateFlags.NoFlags;
		}

		public bool ValidateParam(int i, string strValue, out string message)
		{
			// Starts empty so that successful cases return no message.
			message = String.Empty;
			float n;
			switch (i)
			{
				case 0:
				case 1:
                case 3:
                case 4:
                case 5:
                case 6: if (Utils.TryParseSFloat(strValue, out n)) return true; break;
				case 2:
                // Only the exact localized yes or no strings pass; Equals compares ordinally, so a
                // difference in letter case fails.
                case 7: if (strValue.Equals(MELSAVIA.Resources.Strings.yes) || strValue.Equals(MELSAVIA.Resources.Strings.no)) return true; break;
				case 8:
				case 9:
				case 10:
				case 11: if (Utils.TryParseUFloat(strValue, out n)) return true; break;
				// The prompt accepts any text.
				case 12: return true;
				default: message = "Invalid index"; return false;
			}
			// Reached by every failed parse. For example, an unparsable value at index 5 gives "T
			// lo min is invalid".
			message = String.Format("{0} is invalid", ParamName(i));
			return false;
		}

		/// <summary>
		/// Copies the thirteen values only; testParamsEntity, componentName and test on the target
		/// stay as they were.
		/// </summary>
		void CopyContentTo (TestParams prms)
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
		}

		public IParamsProvider Clone()
		{
			// The parameterless constructor skips InitializeAll, but every value is overwritten
			// next. The clone carries no entity, component name or test.
			TestParams prms = new TestParams();

			CopyContentTo(prms);

			return prms;
		}

		public override void UpdateFromDbEntity (Config.Entities.ComponentTest dbEntity)
		{
			if (dbEntity == null)
				return;
			
			try
			{
				// Parameters is read as the XML of a whole TestParams object.
				StringReader tpReader = new StringReader(dbEntity.Parameters);
				TestParams prms = Serializer.Deserialize(tpReader) as TestParams;

				// Set only after deserialization returns. A throw leaves this object entirely
				// unchanged, because the empty catch below swallows it.
				this.testParamsEntity = dbEntity;
				this.componentName = dbEntity.CmpntName;
				this.test = dbEntity.Test;

				// If the result is not a TestParams, the current values stay while the entity link
				// above is still updated.
				if (prms != null)
					prms.CopyContentTo(this);
			}
			catch { }
		}

		#endregion
		public TestParams ()
		{
		}

		public TestParams (bool initialize)
		{
			// Passing false leaves every field at its type default, FlowMeasuredAtHiTempPipe
			// included.
			if (initialize)
				InitializeAll();
		}
        

		/// <summary>
		/// Links a stored entity without loading its values; UpdateFromDbEntity does the loading.
		/// </summary>
		public TestParams (ComponentTest testParamsEntity, string componentName, Test test)
		{
			this.testParamsEntity = testParamsEntity;
			this.componentName = componentName;
			this.test = test;
		}

	}
}
