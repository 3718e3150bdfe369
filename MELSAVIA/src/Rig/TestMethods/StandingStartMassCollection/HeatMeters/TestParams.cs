/*
 * Holds the thirteen heat-meter test parameters and exposes them by index. ParamName, ToString,
 * ValidateParam and UpdateParam all use the same order 0–12, so moving or adding a parameter means
 * changing paramNames and all three switches together. UpdateFromDbEntity loads values from a
 * stored ComponentTest's XML. Clone and the loader share CopyContentTo, which copies only these
 * thirteen fields.
 */
using System;
using System.Xml.Serialization;

using MELSAVIA.Rig.Generic;
using Config.Entities;
using Common;
using MELSAVIA.Resources;

namespace MELSAVIA.Rig.TestMethods.StandingStartMassCollection.HeatMeters
{
    public class TestParams : TestParamsBase, IParamsProvider, ITestParams
    {
        public static XmlSerializer Serializer = XmlSerializer.FromTypes(new Type[] { typeof(TestParams) })[0];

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

        #region TestParamsBase members

        public override XmlSerializer GetSerializer() { return Serializer; }

        public override void InitializeAll()
        {
            // Only this flag is set; every other field keeps its default of zero, false or null,
            // so Prompt stays null until it is loaded or edited.
            FlowMeasuredAtHiTempPipe = false;
        }
        #endregion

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

        /// <summary>
        /// An index outside 0–12 throws IndexOutOfRangeException here, whereas ToString returns an
        /// empty string for it.
        /// </summary>
        public override string ParamName(int i) { return paramNames[i]; }

        public override int ParamsCount() { return paramNames.Length; }

        public override string ToString(int i)
        {
            switch (i)
            {
                case 0: return ErrorLimitLo.ToString();
                case 1: return ErrorLimitHi.ToString();
                // Booleans are shown as the localized yes or no strings, the same text UpdateParam
                // and ValidateParam compare against.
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

        public CfgUpdateFlags UpdateParam(int i, string strValue)
        {
            switch (i)
            {
                // Every case returns 0, an unknown index included, so the return value carries no
                // outcome.
                case 0: ErrorLimitLo = Utils.ParseSFloat(strValue); return 0;
                case 1: ErrorLimitHi = Utils.ParseSFloat(strValue); return 0;
                // Any text other than the exact localized yes string stores false, including no
                // and mistyped text.
                case 2: EvaluateVolume = strValue.Equals(Strings.yes); return 0;
                case 3: TempWarmLo = Utils.ParseSFloat(strValue); return 0;
                case 4: TempWarmHi = Utils.ParseSFloat(strValue); return 0;
                case 5: TempColdLo = Utils.ParseSFloat(strValue); return 0;
                case 6: TempColdHi = Utils.ParseSFloat(strValue); return 0;
                case 7: FlowMeasuredAtHiTempPipe = strValue.Equals(Strings.yes); return 0;
                // Indexes 8–11 use the unsigned parser, while 0, 1 and 3–6 use the signed one;
                // ValidateParam applies the same split.
                case 8: DeltaTempWarm = Utils.ParseUFloat(strValue); return 0;
                case 9: DeltaTempCold = Utils.ParseUFloat(strValue); return 0;
                case 10: ChangeInTimeWarm = Utils.ParseUFloat(strValue); return 0;
                case 11: ChangeInTimeCold = Utils.ParseUFloat(strValue); return 0;
                case 12: Prompt = strValue; return 0;
                default: return 0;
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
                    if (Utils.TryParseSFloat(strValue, out _)) return true;
                    break;
                case 2:
                case 7:
                    // Only the exact localized yes or no text passes; a different casing fails,
                    // because Equals compares ordinally.
                    if (strValue.Equals(Strings.yes) || strValue.Equals(Strings.no)) return true;
                    break;
                case 8:
                case 9:
                case 10:
                case 11:
                    if (Utils.TryParseUFloat(strValue, out _)) return true;
                    break;
                case 12:
                    return true;
                default:
                    message = "Invalid index";
                    return false;
            }
            // Reached only for a known index whose text failed its check. For example, i=2 with
            // text matching neither yes nor no gives the Evaluate_volume label followed by " is
            // invalid".
            message = ParamName(i) + " is invalid";
            return false;
        }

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
        }

        public IParamsProvider Clone()
        {
            // The base fields set by the other constructors and by the loader are not carried into
            // the copy.
            TestParams prms = new TestParams();
            CopyContentTo(prms);
            return prms;
        }

        public override void UpdateFromDbEntity(ComponentTest dbEntity)
        {
            if (dbEntity == null) return;
            try
            {
                // Deserializing comes first, so a throw, swallowed below, leaves both the values
                // and the entity links unchanged.
                var o = Serializer.Deserialize(new System.IO.StringReader(dbEntity.Parameters)) as TestParams;
                testParamsEntity = dbEntity;
                componentName = dbEntity.CmpntName;
                test = dbEntity.Test;
                // If the XML holds another root type, the as cast gives null. The entity links are
                // then updated, but the parameter values stay as they were.
                if (o != null) o.CopyContentTo(this);
            }
            catch { }
        }

        public TestParams()
        {
        }
        public TestParams(bool initialize)
        {
            if (initialize) InitializeAll();
        }
        public TestParams(ComponentTest testParamsEntity, string componentName, Test test)
        {
            // Binds to the stored entity without loading any values; UpdateFromDbEntity is what
            // fills them from its Parameters XML.
            this.testParamsEntity = testParamsEntity;
            this.componentName = componentName;
            this.test = test;
        }

    }
}
