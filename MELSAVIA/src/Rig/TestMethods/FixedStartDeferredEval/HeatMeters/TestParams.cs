/*
 * Holds the thirteen heat-meter test parameters and exposes them to a generic editor by index:
 * ParamName gives the label, ToString(i) the text, ValidateParam checks a string and UpdateParam
 * stores it. Each index means the same field in paramNames and in all of these methods, so adding
 * or moving a parameter means editing them together, plus CopyContentTo. Values are stored as XML
 * through the shared Serializer, UpdateFromDbEntity reads that XML back and Clone copies the
 * fields.
 */
using Common;
using Config.Entities;
using System.Xml.Serialization;
using MELSAVIA.Rig.Generic;

namespace MELSAVIA.Rig.TestMethods.FixedStartDeferredEval.HeatMeters
{
    public class TestParams : TestParamsBase, IParamsProvider, ITestParams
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

        public override XmlSerializer GetSerializer()
        {
            return Serializer;
        }

        /// <summary>
        /// Only the flow flag is set here; every other field keeps its default (0, false or a null
        /// Prompt) when TestParams(true) is used.
        /// </summary>
        public override void InitializeAll()
        {
            FlowMeasuredAtHiTempPipe = false;
        }

        #region Property name and value

        /// <summary>
        /// Order defines the parameter indices; for example, index 3, "T hi min", maps to
        /// TempWarmLo and index 5, "T lo min", maps to TempColdLo.
        /// </summary>
        private string[] paramNames = 
        { 
            Resources.Strings.Err_limit_neg_pct_chdr,
            Resources.Strings.Err_limit_pos_pct_chdr,
            Resources.Strings.Evaluate_volume,
            "T hi min" ,
            "T hi max",
            "T lo min",
            "T lo max",
            "Flow measured at high temp.pipe",
            "Delta T warm",
            "Delta T cold",
            "Change in time T warm",
            "Change in time T cold",
            Resources.Strings.Prompt
        };


        #endregion      

        /// <summary>
        /// Array indexing throws for an index outside 0..12, unlike ToString(i), which returns an
        /// empty string.
        /// </summary>
        public override string ParamName(int i) {return paramNames[i];}
        public override int ParamsCount() { return paramNames.Length; }
        public override string ToString(int i) 
        {
            switch (i)
            {
                case 0: return ErrorLimitLo.ToString();
                case 1: return ErrorLimitHi.ToString();
                // Booleans are shown as the localized yes/no strings that UpdateParam and
                // ValidateParam expect back.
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
                case 12: return Prompt;
                default: return string.Empty;
            }
        }

        /// <summary>
        /// Assumes the string has passed ValidateParam; an unknown index changes nothing but still
        /// reports Ok.
        /// </summary>
        public CfgUpdateFlags UpdateParam(int i, string strValue)
        {
            switch (i)
            {
                // Indices 0, 1 and 3 to 6 use ParseSFloat and 8 to 11 use ParseUFloat, matching
                // the TryParse checks in ValidateParam.
                case 0: ErrorLimitLo = Utils.ParseSFloat(strValue); break;
                case 1: ErrorLimitHi = Utils.ParseSFloat(strValue); break;
                // Any string other than the exact yes text, including the no text, sets false.
                case 2: EvaluateVolume = strValue.Equals(Resources.Strings.yes); break;
                case 3: TempWarmLo = Utils.ParseSFloat(strValue); break;
                case 4: TempWarmHi = Utils.ParseSFloat(strValue); break;
                case 5: TempColdLo = Utils.ParseSFloat(strValue); break;
                case 6: TempColdHi = Utils.ParseSFloat(strValue); break;
                case 7: FlowMeasuredAtHiTempPipe = strValue.Equals(Resources.Strings.yes); break;
                case 8: DeltaTempWarm = Utils.ParseUFloat(strValue); break;
                case 9: DeltaTempCold = Utils.ParseUFloat(strValue); break;
                case 10: ChangeInTimeWarm = Utils.ParseUFloat(strValue); break;
                case 11: ChangeInTimeCold = Utils.ParseUFloat(strValue); break;
                case 12: Prompt = strValue; break;
            }
            return CfgUpdateFlags.Ok;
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
                    if (Utils.TryParseSFloat(strValue, out _)) return true;
                    break;
                case 2: 
                case 7:
                    if (strValue.Equals(Resources.Strings.yes) || strValue.Equals(Resources.Strings.no)) return true; 
                    break;
                case 8:
                case 9:
                case 10:
                case 11:
                    if (Utils.TryParseUFloat(strValue, out _)) return true;
                    break;
                case 12: return true;
                default:
                    {
                        // Out-of-range indices return here, so ParamName below is reached only for
                        // 0..11 and cannot throw.
                        message = "Invalid index";
                        return false;
                    }
            }
            // Example: "abc" at index 8 fails TryParseUFloat and gives "Delta T warm is invalid".
            message = ParamName(i) + " is invalid";
            return false;
        }
        #region helpers
        /// <summary>
        /// Copies only the thirteen parameter values; the entity, component name and test are not
        /// copied, so a clone carries none of them.
        /// </summary>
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
        }
        public IParamsProvider Clone()
        {
            // The parameterless constructor skips InitializeAll, and every parameter is
            // overwritten right after.
            TestParams tstP = new TestParams();
            CopyContentTo(tstP);
            return tstP;
        }
        #endregion helpers
        #region NHibernate
        /// <summary>
        /// Update from data base
        /// </summary>
        /// <param name="dbEntity"></param>
        public override void UpdateFromDbEntity(ComponentTest dbEntity)
        {
            if (dbEntity == null) return;
            try
            {
                // The XML is deserialized first, so the entity, component name and test are stored
                // only once this succeeds; a result that is not a TestParams leaves the parameter
                // values as they were.
                TestParams tstP = Serializer.Deserialize(new System.IO.StringReader(dbEntity.Parameters)) as TestParams;
                testParamsEntity = dbEntity;
                componentName = dbEntity.CmpntName;
                test = dbEntity.Test;
                if (tstP != null)
                {
                    tstP.CopyContentTo(this);
                }
            }
            catch { }
        }
        #endregion NHiberate
        #region Constructors

        public TestParams() { }

        public TestParams(bool initialize)
        {
            if (initialize)
                InitializeAll();
        }
        /// <summary>
        /// Links the parameters to a database record without calling InitializeAll, so all values
        /// stay at their defaults.
        /// </summary>
        public TestParams(
            ComponentTest testParamsEntity,
            string componentName,
            Test test)
        {
            this.testParamsEntity = testParamsEntity;
            this.componentName = componentName;
            this.test = test;
        }

        #endregion
        
        #region Serializer static shared instance
        /// <summary>
        /// Shared by GetSerializer and UpdateFromDbEntity; FromTypes returns one serializer per
        /// given type, so [0] is the one for TestParams.
        /// </summary>
        public static XmlSerializer Serializer = 
            XmlSerializer.FromTypes(new[] { typeof(TestParams) })[0];
        #endregion

    }
}
