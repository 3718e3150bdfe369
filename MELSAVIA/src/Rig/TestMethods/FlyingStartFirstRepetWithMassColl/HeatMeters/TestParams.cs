/*
 * Holds the fourteen parameters of the heat meter method. These are a next test volume in litres,
 * two error limits, a volume evaluation switch, four temperature bounds, a flow-pipe switch, two
 * temperature deltas, two change-in-time values and a prompt. An editor reaches each one by index
 * through ParamName, ToString, UpdateParam and ValidateParam. CopyContentTo moves all fourteen
 * between instances, for Clone and for reloading from the XML stored in a ComponentTest entity.
 */
using System;
using System.Windows.Forms;
using System.Xml.Serialization;
using Config.Entities;
using Common;
using MELSAVIA.Rig.GenericDevices;
using MELSAVIA.Rig.Generic;
using MELSAVIA.Resources;

namespace MELSAVIA.Rig.TestMethods.FlyingStartFirstRepetWithMassColl.HeatMeters
{
    public class TestParams : TestParamsBase, IParamsProvider, ITestParams
    {

        public float NextTestVolume;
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
        /// <summary>
        /// Entry order is the index order of every switch below: 0 volume, 1 and 2 error limits, 3
        /// volume evaluation, 4 to 7 temperature bounds, 8 flow pipe, 9 and 10 deltas, 11 and 12
        /// change in time, 13 prompt. Inserting an entry shifts every later case, and CopyContentTo
        /// must list any new field.
        /// </summary>
        private readonly string[] paramNames = new string[]
        {   string.Format("{0} [l]", Strings.Next_test_volume), 
			Strings.Err_limit_neg_pct_chdr,
			Strings.Err_limit_pos_pct_chdr,
			Strings.Evaluate_volume,
			"T hi min", "T hi max", "T lo min", "T lo max",
			"Flow measured at high temp.pipe",
			"Delta T warm", "Delta T cold", 
			"Change in time T warm", "Change in time T cold",
			Strings.Prompt
        };
        public static XmlSerializer Serializer = XmlSerializer.FromTypes(new Type[] { typeof(TestParams) })[0];

        public TestParams()
        {
        }

        public TestParams(bool initialize)
        {
            if (initialize)
            {
                InitializeAll();
            }
        }

        /// <summary>
        /// Stores only the entity context; all values stay at 0, false or null until InitializeAll
        /// or UpdateFromDbEntity sets them.
        /// </summary>
        public TestParams(ComponentTest testParamsEntity, string componentName, Test test)
        {
            this.testParamsEntity = testParamsEntity;
            this.componentName = componentName;
            this.test = test;
        }

        #region FactoryMethods

        public override XmlSerializer GetSerializer()
        {
            return Serializer;
        }

        /// <summary>
        /// Only these two fields get defaults; the rest stay at 0 or false, and Prompt stays null,
        /// so ToString(13) returns null on fresh parameters.
        /// </summary>
        public override void InitializeAll()
        {
            NextTestVolume = 10f;
            FlowMeasuredAtHiTempPipe = false;
        }

        public override string ParamName(int i)
        {
            // An index outside 0 to 13 throws IndexOutOfRangeException.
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
                case 0: return NextTestVolume.ToString();
                case 1: return ErrorLimitLo.ToString();
                case 2: return ErrorLimitHi.ToString();
                // Booleans appear as the localized yes and no strings, the same ones UpdateParam
                // and ValidateParam compare against.
                case 3: return EvaluateVolume ? Strings.yes : Strings.no;
                case 4: return TempWarmLo.ToString();
                case 5: return TempWarmHi.ToString();
                case 6: return TempColdLo.ToString();
                case 7: return TempColdHi.ToString();
                case 8: return FlowMeasuredAtHiTempPipe ? Strings.yes : Strings.no;
                case 9: return DeltaTempWarm.ToString();
                case 10: return DeltaTempCold.ToString();
                case 11: return ChangeInTimeWarm.ToString();
                case 12: return ChangeInTimeCold.ToString();
                case 13: return Prompt;
                default: return string.Empty;
            }
        }

        public CfgUpdateFlags UpdateParam(int i, string strValue)
        {
            switch (i)
            {
                // None of the range or format checks of ValidateParam run here, so it is meant to
                // pass first.
                case 0: NextTestVolume = Utils.ParseUFloat(strValue); return CfgUpdateFlags.None;
                case 1: ErrorLimitLo = Utils.ParseSFloat(strValue); return CfgUpdateFlags.None;
                case 2: ErrorLimitHi = Utils.ParseSFloat(strValue); return CfgUpdateFlags.None;
				// Any text other than an exact, case-sensitive match of Strings.yes gives false,
				// and a null strValue throws NullReferenceException.
				case 3: EvaluateVolume = strValue.Equals(Strings.yes); return CfgUpdateFlags.None;
                case 4: TempWarmLo = Utils.ParseSFloat(strValue); return CfgUpdateFlags.None;
                case 5: TempWarmHi = Utils.ParseSFloat(strValue); return CfgUpdateFlags.None;
                case 6: TempColdLo = Utils.ParseSFloat(strValue); return CfgUpdateFlags.None;
                case 7: TempColdHi = Utils.ParseSFloat(strValue); return CfgUpdateFlags.None;
                case 8: FlowMeasuredAtHiTempPipe = strValue.Equals(Strings.yes); return CfgUpdateFlags.None;
                case 9: DeltaTempWarm = Utils.ParseUFloat(strValue); return CfgUpdateFlags.None;
                case 10: DeltaTempCold = Utils.ParseUFloat(strValue); return CfgUpdateFlags.None;
                case 11: ChangeInTimeWarm = Utils.ParseUFloat(strValue); return CfgUpdateFlags.None;
                case 12: ChangeInTimeCold = Utils.ParseUFloat(strValue); return CfgUpdateFlags.None;
                case 13: Prompt = strValue; return CfgUpdateFlags.None;

                default: return CfgUpdateFlags.None;
            }
        }

        public bool ValidateParam(int i, string strValue, out string message)
        {
            message = string.Empty;
            // Each index is checked on its own, with no comparison between a lower and an upper
            // value. A failed check breaks out to the "<name> is invalid" message at the end.
            switch (i)
            {
                case 0:
                    {
                        float f;
                        if (Utils.TryParseUFloat(strValue, out f))
                        {
                            // The literal is a double. 0.1f widens to about 0.1000000015 and
                            // passes, while 0.09 is rejected.
                            if (f >= 0.1)
                                return true;
                        }
                    }
                    break;
                case 1:
                case 2:
                case 4:
                case 5:
                case 6:
                case 7:
                {
                    float f;
                    // Indices 1, 2 and 4 to 7 pass whenever TryParseSFloat accepts the text, with
                    // no further bound.
                    if (Utils.TryParseSFloat(strValue, out f))
                        return true;
                    break;
                }
                case 3:
                case 8:
                    // Only the exact localized yes or no strings pass; for example, a differently
                    // cased yes fails.
                    if (strValue.Equals(Strings.yes) || strValue.Equals(Strings.no))
                        return true;
                    break;
                case 9:
                case 10:
                case 11:
                case 12:
                {
                    float f;
                    // Any value TryParseUFloat accepts passes, with no lower bound, unlike index 0
                    // which needs at least 0.1.
                    if (Utils.TryParseUFloat(strValue, out f))
                        return true;
                    break;
				}
                case 13:
                    // Any prompt text passes, including an empty one.
                    return true;

                default:
                    message = "Invalid index";
                    return false;
            }
            message = ParamName(i) + " is invalid";
            return false;
        }

        private void CopyContentTo(TestParams prms)
        {
            prms.NextTestVolume = NextTestVolume;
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
            // The parameterless constructor skips InitializeAll, then all fourteen values are
            // copied; entity, component name and test are not carried over.
            TestParams tp = new TestParams();
            CopyContentTo(tp);
            return tp;
        }
        #endregion


        #region DomainSpecific
        #endregion

        public override void UpdateFromDbEntity(Config.Entities.ComponentTest dbEntity)
        {
            if (dbEntity == null)
            {
                return;
            }
            try
            {
                // A null or unreadable Parameters string throws before any field changes, and the
                // empty catch swallows it. If the result is not a TestParams, the entity context
                // is still taken but every value stays as it was.
                TestParams tp = Serializer.Deserialize(new System.IO.StringReader(dbEntity.Parameters)) as TestParams;
                testParamsEntity = dbEntity;
                componentName = dbEntity.CmpntName;
                test = dbEntity.Test;
                if (tp != null)
                {
                    tp.CopyContentTo(this);
                }
            }
            catch { }
        }
    }
}
