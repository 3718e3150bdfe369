/*
 * Heat-meter test parameters, edited by index. Each index from 0 to 12 maps to one field, one name
 * in paramNames, one case in ToString(int), one parser in UpdateParam and one check in
 * ValidateParam, so all five must change together. Values pass in and out as strings: numbers go
 * through the signed or unsigned float parsers, and flags through the localized yes/no texts.
 * UpdateFromDbEntity loads a stored set from XML, and Clone copies the fields into a new instance.
 */
using System;
using System.Xml.Serialization;
using Common;
using Config.Entities;
using MELSAVIA.Rig.Generic;
using MELSAVIA.Resources;

namespace MELSAVIA.Rig.TestMethods.FixedStart.HeatMeters
{
    public class TestParams : TestParamsBase, ITestParams, IParamsProvider
    {
        public static XmlSerializer Serializer = XmlSerializer.FromTypes(new[] { typeof(TestParams) })[0];

        /// <summary>
        /// The trailing numbers are the indices used by the switches below; the unnumbered fields
        /// take indices 2 and 7.
        /// </summary>
        public float ErrorLimitLo;  // 0
        public float ErrorLimitHi;  // 1

        public bool EvaluateVolume;
        public float TempWarmLo;    // 3
        public float TempWarmHi;    // 4
        public float TempColdLo;    // 5
        public float TempColdHi;    // 6
        public bool FlowMeasuredAtHiTempPipe;
        public float DeltaTempWarm;    // 8
        public float DeltaTempCold;    // 9
        public float ChangeInTimeWarm;// 10
        public float ChangeInTimeCold;// 11

        public string Prompt;       // 12

        /// <summary>
        /// The array order defines the indices. ParamsCount is its length, 13, and ParamName(i)
        /// reads it directly, so an index outside that range throws.
        /// </summary>
        private string[] paramNames = new[]
                                         {   Strings.Err_limit_neg_pct_chdr,   // 0
                                             Strings.Err_limit_pos_pct_chdr,   // 1
                                             Strings.Evaluate_volume,
                                             "T hi min",               // 3
                                             "T hi max",               // 4
                                             "T lo min",               // 5
                                             "T lo max",               // 6
                                             "Flow measured at high temp.pipe",
                                             "Delta T warm",           // 8
                                             "Delta T cold",           // 9
                                             "Change in time T warm",  // 10
                                             "Change in time T cold",  // 11
                                             Strings.Prompt            // 12
                                         };

        #region ITestParams Members

        public override XmlSerializer GetSerializer() { return Serializer; }

        /// <summary>
        /// Only the pipe flag is set; every other field is left as it is.
        /// </summary>
        public override void InitializeAll()
        {
            FlowMeasuredAtHiTempPipe = false;
        }

        public override string ParamName(int i) { return paramNames[i]; }

        public override int ParamsCount() { return paramNames.Length; }

        /// <summary>
        /// An index outside the range returns an empty string instead of throwing.
        /// </summary>
        public override string ToString(int i)
        {
            switch (i)
            {
                case 0: return ErrorLimitLo.ToString();
                case 1: return ErrorLimitHi.ToString();
                case 2: return EvaluateVolume ? Strings.yes : Strings.no;
                case 3: return TempWarmLo.ToString();
                case 4: return TempWarmHi.ToString();
                case 5: return TempColdLo.ToString();
                case 6: return TempColdHi.ToString();
                case 7: return FlowMeasuredAtHiTempPipe ? Strings.yes : Strings.no;
                case 8: return DeltaTempWarm.ToString();
                case 9: return DeltaTempCold.ToString();
                case 10: return ChangeInTimeWarm.ToString();
                case 11: return ChangeInTimeCold.ToString();
                case 12: return Prompt;
                default: return string.Empty;
            }
        }

        /// <summary>
        /// Expects a value that has already passed ValidateParam. A flag becomes true only when the
        /// text exactly matches the localized yes, so any other text sets it false. Every index,
        /// known or not, reports EvrythingOk.
        /// </summary>
        public CfgUpdateFlags UpdateParam(int i, string strValue)
        {
            switch (i)
            {
                case 0: ErrorLimitLo = Utils.ParseSFloat(strValue); return CfgUpdateFlags.EvrythingOk;
                case 1: ErrorLimitHi = Utils.ParseSFloat(strValue); return CfgUpdateFlags.EvrythingOk;
                case 2: EvaluateVolume = strValue.Equals(Strings.yes); return CfgUpdateFlags.EvrythingOk;
                case 3: TempWarmLo = Utils.ParseSFloat(strValue); return CfgUpdateFlags.EvrythingOk;
                case 4: TempWarmHi = Utils.ParseSFloat(strValue); return CfgUpdateFlags.EvrythingOk;
                case 5: TempColdLo = Utils.ParseSFloat(strValue); return CfgUpdateFlags.EvrythingOk;
                case 6: TempColdHi = Utils.ParseSFloat(strValue); return CfgUpdateFlags.EvrythingOk;
                case 7: FlowMeasuredAtHiTempPipe = strValue.Equals(Strings.yes); return CfgUpdateFlags.EvrythingOk;
                case 8: DeltaTempWarm = Utils.ParseUFloat(strValue); return CfgUpdateFlags.EvrythingOk;
                case 9: DeltaTempCold = Utils.ParseUFloat(strValue); return CfgUpdateFlags.EvrythingOk;
                case 10: ChangeInTimeWarm = Utils.ParseUFloat(strValue); return CfgUpdateFlags.EvrythingOk;
                case 11: ChangeInTimeCold = Utils.ParseUFloat(strValue); return CfgUpdateFlags.EvrythingOk;
                case 12: Prompt = strValue; return CfgUpdateFlags.EvrythingOk;
                default: return CfgUpdateFlags.EvrythingOk;
            }
        }

        /// <summary>
        /// On success returns true with an empty message. For example, index 8 with "-1" goes to
        /// TryParseUFloat; if that parser rejects it, the switch breaks and the message becomes
        /// "Delta T warm is invalid". An unknown index returns early with "Invalid index", before
        /// ParamName could throw.
        /// </summary>
        public bool ValidateParam(int i, string strValue, out string message)
        {
            message = string.Empty;
            float dummy;
            switch (i)
            {
                case 0:
                case 1:
                case 3:
                case 4:
                case 5:
                case 6:
                    if (Utils.TryParseSFloat(strValue, out dummy)) return true;
                    break;
                case 2:
                case 7:
                    if (strValue.Equals(Strings.yes) || strValue.Equals(Strings.no)) return true;
                    break;
                case 8:
                case 9:
                case 10:
                case 11:
                    if (Utils.TryParseUFloat(strValue, out dummy)) return true;
                    break;
                // Any prompt text is accepted, including an empty one.
                case 12:
                    return true;
                default:
                    message = "Invalid index";
                    return false;
            }
            message = ParamName(i) + " is invalid";
            return false;
        }

        /// <summary>
        /// Copies all thirteen parameter fields, but not testParamsEntity, componentName or test.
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

        /// <summary>
        /// The copy is made with the parameterless constructor, so InitializeAll is skipped and
        /// every field comes from this instance.
        /// </summary>
        public IParamsProvider Clone()
        {
            TestParams prms = new TestParams();
            CopyContentTo(prms);
            return prms;
        }

        /// <summary>
        /// A null entity leaves this unchanged. If reading the XML throws, for example because it
        /// is malformed or Parameters is null, the exception is swallowed before anything is
        /// assigned. Field values are copied only when the result is a TestParams.
        /// </summary>
        public override void UpdateFromDbEntity(ComponentTest dbEntity)
        {
            if (dbEntity == null) return;

            try
            {
                TestParams params2 = Serializer.Deserialize(new System.IO.StringReader(dbEntity.Parameters)) as TestParams;
                testParamsEntity = dbEntity;
                componentName = dbEntity.CmpntName;
                test = dbEntity.Test;
                if (params2 != null) params2.CopyContentTo(this);
            }
            catch { /* Do nothing. */ }
        }

        #endregion

        /// <summary>
        /// The XML serializer and Clone use this constructor; it does not call InitializeAll.
        /// </summary>
        public TestParams()
        {
            ;
        }

        public TestParams(bool initialize)
        {
            if (initialize) InitializeAll();
        }

        /// <summary>
        /// Links the set to a stored entity, component and test, and leaves every parameter field
        /// at its default.
        /// </summary>
        public TestParams(ComponentTest testParamsEntity, string componentName, Test test)
        {
            this.testParamsEntity = testParamsEntity;
            this.componentName = componentName;
            this.test = test;
        }
    }
}
