/*
 * Holds the fourteen heat-meter test parameters and exchanges them with the parameter grid by
 * index 0–13 and with the database as XML. Each index means the same field in paramNames,
 * ToString, UpdateParam and ValidateParam. For example, index 8 is "Delta T warm", printed from
 * DeltaTempWarm and checked as a UFloat. Adding a field means adding it to all four and to
 * CopyContentTo, in the same position. UpdateFromDbEntity deserializes a stored instance and
 * copies its values in.
 */
using System.IO;
using System.Xml.Serialization;
using Common;
using Config.Entities;
using MELSAVIA.Rig.Generic;
using Utils = Common.Utils;

namespace MELSAVIA.Rig.TestMethods.FlyingStartMassCollection.HeatMeters
{
    public class TestParams : TestParamsBase, IParamsProvider, ITestParams
    {
        #region Members
        public float ErrorLimitLo;
        public float ErrorLimitHi;
        public bool EvaluateVolume;
        public float TempWarmLo, TempWarmHi;
        public float TempColdLo, TempColdHi;
        public bool FlowMeasuredAtHiTempPipe;
        public float DeltaTempWarm;
        public float DeltaTempCold;
        public float ChangeInTimeWarm;
        public float ChangeInTimeCold;
        public string Prompt;
        public bool DelayedStart;
        /// <summary>
        /// One serializer shared by every instance; element 0 of the FromTypes result belongs to
        /// this class.
        /// </summary>
        public static XmlSerializer Serializer = XmlSerializer.FromTypes(new[] { typeof(TestParams) })[0];

        /// <summary>
        /// Fourteen names, so ParamsCount returns 14. ParamName throws for an index outside 0–13,
        /// while ToString returns empty and ValidateParam reports "Invalid index".
        /// </summary>
        private string[] paramNames =
        {
            Resources.Strings.Err_limit_neg_pct_chdr,
            Resources.Strings.Err_limit_pos_pct_chdr,
            Resources.Strings.Evaluate_volume,
            "T hi min", "T hi max",
            "T lo min", "T lo max",     
            "Flow measured at high temp.pipe", 
            "Delta T warm", "Delta T cold",
            "Change in time T warm", "Change in time T cold",
            Resources.Strings.Prompt,
            "Delayed start"
        };
        #endregion

        #region Constructors

        public TestParams()
        {
        }

        public TestParams(bool initialize)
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
        #endregion

        public override XmlSerializer GetSerializer()
        {
            return Serializer;
        }

        public override void InitializeAll()
        {
            // Only the two flags are set here. On a new instance the floats keep their default 0,
            // EvaluateVolume stays false and Prompt stays null.
            FlowMeasuredAtHiTempPipe = false;
            DelayedStart = false;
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
                // Floats are formatted by float.ToString with the current culture, so 2.5 can
                // appear as "2,5".
                case 0: return ErrorLimitLo.ToString();
                case 1: return ErrorLimitHi.ToString();
                case 2: return EvaluateVolume ? Resources.Strings.yes : Resources.Strings.no;
                case 3: return TempWarmLo.ToString();
                case 4: return TempWarmHi.ToString();
                case 5: return TempColdLo.ToString();
                case 6: return TempColdHi.ToString();
                case 7: return FlowMeasuredAtHiTempPipe ? Resources.Strings.yes : Resources.Strings.no;
                case 8: return DeltaTempWarm.ToString();
                case 9: return DeltaTempCold.ToString();
                case 10: return ChangeInTimeWarm.ToString();
                case 11: return ChangeInTimeCold.ToString();
                // Null until a prompt is set or loaded.
                case 12: return Prompt;
                case 13: return DelayedStart ? Resources.Strings.yes : Resources.Strings.no;
                default: return string.Empty;
            }
        }

        public CfgUpdateFlags UpdateParam(int i, string str)
        {
            switch (i)
            {
                // No check is done here: each case assumes ValidateParam accepted the same index
                // and text. Yes/no cases store true only for the exact yes string.
                case 0: ErrorLimitLo = Utils.ParseSFloat(str); break;
                case 1: ErrorLimitHi = Utils.ParseSFloat(str); break;
                case 2: EvaluateVolume = str.Equals(Resources.Strings.yes); break;
                case 3: TempWarmLo = Utils.ParseSFloat(str); break;
                case 4: TempWarmHi = Utils.ParseSFloat(str); break;
                case 5: TempColdLo = Utils.ParseSFloat(str); break;
                case 6: TempColdHi = Utils.ParseSFloat(str); break;
                case 7: FlowMeasuredAtHiTempPipe = str.Equals(Resources.Strings.yes); break;
                case 8: DeltaTempWarm = Utils.ParseUFloat(str); break;
                case 9: DeltaTempCold =  Utils.ParseUFloat(str); break;
                case 10: ChangeInTimeWarm = Utils.ParseUFloat(str); break;
                case 11: ChangeInTimeCold = Utils.ParseUFloat(str); break;
                case 12: Prompt = str; break;
                case 13: DelayedStart = str.Equals(Resources.Strings.yes); break;

                default: break;
            }
            return CfgUpdateFlags.None;
        }

        public bool ValidateParam(int i, string str, out string message)
        {
            message = string.Empty;
            float val;
            // Indices 0, 1 and 3–6 are checked with TryParseSFloat, 8–11 with TryParseUFloat, and
            // 2, 7 and 13 against the yes/no strings. A failure falls through to a message such as
            // "Delta T cold is invalid" for index 9.
            switch (i)
            {
                case 0:
                case 1:
                case 3:
                case 4:
                case 5:
                case 6:
                    if (Utils.TryParseSFloat(str, out val)) return true;
                    break;

                case 2:
                case 7:
                case 13:
                    if (str.Equals(Resources.Strings.yes) ||
                        str.Equals(Resources.Strings.no)) return true;
                    break;

                case 8:
                case 9:
                case 10:
                case 11:
                    if (Utils.TryParseUFloat(str, out val)) return true;
                    break;
                
                case 12:
                    // Any prompt text is accepted, including an empty string.
                    return true;

                default:
                    message = "Invalid index";
                    return false;
            }
            message = ParamName(i) + " is invalid";
            return false;
        }

        /// <summary>
        /// Copies every value field, which is what Clone and UpdateFromDbEntity rely on. A field
        /// missing here would be lost in both, while the entity references are never copied.
        /// </summary>
        private void CopyContentTo(TestParams prms)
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
            prms.DelayedStart = DelayedStart;
        }

        public IParamsProvider Clone()
        {
            TestParams prms = new TestParams();
            CopyContentTo(prms);
            return prms;
        }

        public override void UpdateFromDbEntity(ComponentTest dbEntity)
        {
            if (dbEntity == null)
                return;
            try
            {
                // A throw from deserializing happens before the references below change, so the
                // empty catch leaves the instance untouched. A non-TestParams result updates the
                // references but keeps the values.
                TestParams prms = Serializer.Deserialize(new StringReader(dbEntity.Parameters)) as TestParams;
                testParamsEntity = dbEntity;
                componentName = dbEntity.CmpntName;
                test = dbEntity.Test;

                if (prms != null)
                {
                    prms.CopyContentTo(this);
                }
            }
            catch
            { }
        }
    }
}
