/*
 * Holds the heat-meter flying-start parameters: error limits, warm and cold temperature bands,
 * stabilization deltas and times, a volume-evaluation flag and a prompt. It exposes them to the
 * generic parameter grid as thirteen indexed strings. paramNames, ToString, UpdateParam and
 * ValidateParam share one index order, so a parameter added or moved must change in all four and
 * in CopyContentTo. Values arrive from the grid through UpdateParam or from a database
 * ComponentTest through XML deserialization.
 */
using Common;
using Config.Entities;
using System;
using System.IO;
using System.Xml.Serialization;
using MELSAVIA.Resources;

namespace MELSAVIA.Rig.TestMethods.FlyingStart.HeatMeters
{
    public class TestParams : TestParamsBase, IParamsProvider
    {
        #region Xml members

        #region Trending related values

        /// <summary>
        /// Indexes 0 and 1; they are parsed with Utils.ParseSFloat and shown with float.ToString in
        /// the current culture's format.
        /// </summary>
        public float ErrorLimitLo;
        public float ErrorLimitHi;

        #endregion

        #region HeatMeterMethod

        /// <summary>
        /// To evaluate the test through the volume, it will only not let the test to evaluate through power.
        /// </summary>
        public bool EvaluateVolume;
        /// <summary>
        /// Lower temperature limit for the test
        /// </summary>
        public float TempWarmLo;
        /// <summary>
        /// Higher temperature limit for the test
        /// </summary>
        public float TempWarmHi;
        /// <summary>
        /// Lower temperature limit for the test
        /// </summary>
        public float TempColdLo;
        /// <summary>
        /// Higher temperature limit for the test
        /// </summary>
        public float TempColdHi;
        /// <summary>
        /// Temp result used to verify the stability of the flow.
        /// </summary>
        public bool FlowMeasuredAtHiTempPipe;
        /// <summary>
        /// if <FlowMeasuredAtHiTempPipe> is true, the temperature reading
        /// is taken from the high temp. pipe, and then the delta T necessary
        /// will be calculated using this value. It is a difference, or, simply:
        /// if the temp on DeltaTempWarm pipe is 3 and the temp. on T high pipe
        /// is 87, the resulting T high for this test will be 87 - 3 = 84.
        /// </summary>
        public float DeltaTempWarm;
        /// <summary>
        /// same as above
        /// </summary>
        public float DeltaTempCold;
        /// <summary>
        /// Time taken to temperature stabilize on warm line.
        /// </summary>
        public float ChangeInTimeWarm;
        /// <summary>
        /// Time taken to temperature stabilize on cold line.
        /// </summary>
        public float ChangeInTimeCold;
        /// <summary>
        /// Index 12; any text is accepted, and it stays null until set because InitializeAll leaves
        /// it alone, so ToString(12) can return null.
        /// </summary>
        public string Prompt;
        #endregion

        #endregion

        #region IParamsProvider methods

        public override XmlSerializer GetSerializer() { return Serializer; }

        public override void InitializeAll()
        {
            // Only the pipe flag is reset; the limits, temperatures, deltas, times, EvaluateVolume
            // and Prompt keep their current values, which are zero, false or null on a new object.
            FlowMeasuredAtHiTempPipe = false;
        }

        public override string ParamName(int i)
        {
            // Unlike ToString, an index outside 0 to 12 throws here from the array access.
            return paramNames[i];
        }

        /// <summary>
        /// The position is the index used by every other indexed method: 0 and 1 error limits, 2
        /// evaluate volume, 3 to 6 warm and cold bands, 7 pipe flag, 8 to 11 deltas and times, 12
        /// prompt.
        /// </summary>
        private string[] paramNames =
        { 
            Strings.Err_limit_neg_pct_chdr,
            Strings.Err_limit_pos_pct_chdr,
            Strings.Evaluate_volume,
            "T hi min",
            "T hi max",
            "T lo min",
            "T lo max",
            "Flow measured at high temp.pipe",
            "Delta T warm",
            "Delta T cold",
            "Change in time T warm",
            "Change in time T cold",
            Strings.Prompt
        };


        public override int ParamsCount()
        {
            return paramNames.Length;
        }

        public override string ToString(int i)
        {
            // Out-of-range indexes such as 13 or -1 fall to default and return an empty string.
            switch (i)
            {
                case 0:
                    return ErrorLimitLo.ToString();
                case 1:
                    return ErrorLimitHi.ToString();
                case 2:
                    // Booleans are shown as the localized yes or no text, the same texts
                    // UpdateParam and ValidateParam compare against.
                    return (EvaluateVolume) ? Strings.yes : Strings.no;
                case 3:
                    return TempWarmLo.ToString();
                case 4:
                    return TempWarmHi.ToString();
                case 5:
                    return TempColdLo.ToString();
                case 6:
                    return TempColdHi.ToString();
                case 7:
                    return (FlowMeasuredAtHiTempPipe) ? Strings.yes : Strings.no;
                case 8:
                    return DeltaTempWarm.ToString();
                case 9:
                    return DeltaTempCold.ToString();
                case 10:
                    return ChangeInTimeWarm.ToString();
                case 11:
                    return ChangeInTimeCold.ToString();
                case 12:
                    return Prompt;
                default:
                    return string.Empty;
            }
        }

        public CfgUpdateFlags UpdateParam(int i, string strValue)
        {
            // Indexes 8 to 11 are parsed with Utils.ParseUFloat and 0, 1 and 3 to 6 with
            // Utils.ParseSFloat, the same split ValidateParam uses. Every branch returns
            // CfgUpdateFlags.none, and an unknown index changes nothing.
            switch (i)
            {
                case 0:
                    ErrorLimitLo = Utils.ParseSFloat(strValue);
                    return CfgUpdateFlags.none;
                case 1:
                    ErrorLimitHi = Utils.ParseSFloat(strValue);
                    return CfgUpdateFlags.none;
                case 2:
                    // Only an exact Strings.yes sets true; any other text, including Strings.no,
                    // sets false.
                    EvaluateVolume = strValue.Equals(Strings.yes);
                    return CfgUpdateFlags.none;
                case 3:
                    TempWarmLo = Utils.ParseSFloat(strValue);
                    return CfgUpdateFlags.none;
                case 4:
                    TempWarmHi = Utils.ParseSFloat(strValue);
                    return CfgUpdateFlags.none;
                case 5:
                    TempColdLo = Utils.ParseSFloat(strValue);
                    return CfgUpdateFlags.none;
                case 6:
                    TempColdHi = Utils.ParseSFloat(strValue);
                    return CfgUpdateFlags.none;
                case 7:
                    FlowMeasuredAtHiTempPipe = strValue.Equals(Strings.yes);
                    return CfgUpdateFlags.none;
                case 8:
                    DeltaTempWarm = Utils.ParseUFloat(strValue);
                    return CfgUpdateFlags.none;
                case 9:
                    DeltaTempCold = Utils.ParseUFloat(strValue);
                    return CfgUpdateFlags.none;
                case 10:
                    ChangeInTimeWarm = Utils.ParseUFloat(strValue);
                    return CfgUpdateFlags.none;
                case 11:
                    ChangeInTimeCold = Utils.ParseUFloat(strValue);
                    return CfgUpdateFlags.none;
                case 12:
                    // Stored as given, without trimming or checks.
                    Prompt = strValue;
                    return CfgUpdateFlags.none;
                default:
                    return CfgUpdateFlags.none;
            }                
        }

        public bool ValidateParam(int i, string strValue, out string message)
        {
            message = string.Empty;

            // f only receives the try-parse result; the parsed value is not kept.
            float f;
            // Cases fall through in groups that share one check. A failed check breaks out to the
            // message below, e.g. index 9 with unparsable text gives "Delta T cold is invalid".
            switch (i)
            {
                case 0:
                case 1:
                case 3:
                case 4:
                case 5:
                case 6:
                    if (Utils.TryParseSFloat(strValue, out f))
                        return true;
                    break;
                case 2:
                case 7:
                    if (strValue.Equals(Strings.yes) ||
                        strValue.Equals(Strings.no))
                        return true;
                    break;
                case 8:
                case 9:
                case 10:
                case 11:
                    if (Utils.TryParseUFloat(strValue, out f))
                        return true;
                    break;
                case 12:
                    // The prompt accepts any text, so index 12 never fails.
                    return true;
                default:
                    // Unknown indexes return here, before ParamName could throw on them.
                    message = "Invalid index";
                    return false;
            }

            message = ParamName(i) + " is invalid";
            return false;
        }

        private void CopyContentTo(TestParams prms)
        {
            // Every Xml member must be listed here; a field left out is lost by both Clone and
            // UpdateFromDbEntity.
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
            // The target starts without InitializeAll, but every parameter is overwritten. The
            // clone's database entity, component name and test stay unset.
            TestParams prms = new TestParams();
            CopyContentTo(prms);
            return prms;
        }

        /// <summary>
        /// Update object from ComponentTest object from database.
        /// </summary>
        public override void UpdateFromDbEntity(Config.Entities.ComponentTest dbEntity)
        {
            if (dbEntity == null)
                return;   // test parameters are not in datebase.
            // Any exception, e.g. malformed XML in Parameters, is swallowed and leaves the object
            // unchanged. The entity, component name and test are stored only after Deserialize
            // returns. Values are copied only when the result is a TestParams.
            try
            {
                // actualize parameters:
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
        #endregion

        #region Constructors

        public TestParams()
        { }

        public TestParams(bool initialize)
        {
            // Without initialize, FlowMeasuredAtHiTempPipe keeps its default of false, which here
            // equals what InitializeAll sets.
            if (initialize)
                InitializeAll();
        }

        public TestParams(Config.Entities.ComponentTest testParamsEntity, string componentName, Config.Entities.Test test)
        {
            // Links the object to its database record only; the parameter values keep their
            // defaults until UpdateFromDbEntity copies stored ones in.
            this.testParamsEntity = testParamsEntity;
            this.componentName = componentName;
            this.test = test;
        }

        #endregion

        /// <summary>
        /// The serializer will only be used on a single process!.
        /// </summary>
        public static XmlSerializer Serializer = XmlSerializer.FromTypes(new[] { typeof(TestParams) })[0];

    }
}
