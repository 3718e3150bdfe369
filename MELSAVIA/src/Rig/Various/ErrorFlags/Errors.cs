/*
 * Turns test measurements into bitmasks of errors and information. GetErrorFlags checks each
 * condition against the test result, the ProcessData statistics and the TestParams limits. It then
 * routes each condition by its configured E mode: 1 sets the info bit, 2 sets the error bit, 3
 * sets the error bit and requests a cycle stop, and any other value sets nothing.
 * GetWMtrErrorFlags finds the Q3, Q2 and Q1 meter results through the configured name lists for
 * the E15 check and merges each result's own indicators. Configuration changes arrive through a
 * static event, and each instance filters it by its own name.
 */
using System;
using System.Collections.Generic;
using log4net;
using Results.Entities;
using MELSAVIA.Rig.Generic;
using MELSAVIA.Rig.GenericDevices;
using MELSAVIA.Rig.Sequences;

namespace MELSAVIA.Rig.Various.ErrorFlags
{
    public class Errors : ComponentBase, IErrorFlags
    {
        /// <summary>
        /// This field is null after the parameterless constructor or when the cfg has another type.
        /// Both flag methods dereference it, so they would throw in that state.
        /// </summary>
        private readonly ErrorsCfg errorsCfg;

        public override string ToString()
        {
            return string.Format("{0}({1})", ClassName, Cfg.ToString(-1));
        }

        /// <param name="diverter">Indicates whether diverter E9 and E10 errors will be checked or not</param>
        public long GetErrorFlags(TestRslt testRslt, bool diverter, bool startStopValve,
            float switchTimeStart, float switchTimeEnd, out long infoFlags,
            out bool stopCycle)
        {
            // E1: the test's flow lies outside its Qfrom..Qto range. Values equal to a limit pass.
            bool e1 = testRslt.Flow < testRslt.Qfrom() ||
                      testRslt.Flow > testRslt.Qto();

            // E2: any recorded upstream or downstream temperature extreme lies outside the test's
            // temperature limits.
            bool e2 = ProcessData.TempUpStat.Min < testRslt.TempLimLo() ||
                      ProcessData.TempUpStat.Max > testRslt.TempLimHi() ||
                      ProcessData.TempDownStat.Min < testRslt.TempLimLo() ||
                      ProcessData.TempDownStat.Max > testRslt.TempLimHi();

            // E3: the reference flow strayed from its own average by more than Delta_Q_pct percent
            // in either direction, so the allowed band scales with the average instead of being
            // fixed.
            bool e3 = ProcessData.RefFlowStat.Min < ProcessData.RefFlowStat.Average * (1 - errorsCfg.TestParams.Delta_Q_pct / 100) ||
                      ProcessData.RefFlowStat.Max > ProcessData.RefFlowStat.Average * (1 + errorsCfg.TestParams.Delta_Q_pct / 100);

            // E4: the same stability check for both temperatures, but with an absolute band. For
            // example, an average of 20.0 with Delta_T 0.5 allows readings from 19.5 to 20.5.
            bool e4 = ProcessData.TempUpStat.Min < ProcessData.TempUpStat.Average - errorsCfg.TestParams.Delta_T ||
                      ProcessData.TempUpStat.Max > ProcessData.TempUpStat.Average + errorsCfg.TestParams.Delta_T ||
                      ProcessData.TempDownStat.Min < ProcessData.TempDownStat.Average - errorsCfg.TestParams.Delta_T ||
                      ProcessData.TempDownStat.Max > ProcessData.TempDownStat.Average + errorsCfg.TestParams.Delta_T;

            // E5: the mean upstream and downstream temperatures differ by more than Delta_Tup_Tdn,
            // whichever of the two is higher.
            bool e5 = Math.Abs(ProcessData.TempUpStat.Average -
                               ProcessData.TempDownStat.Average) >
                               errorsCfg.TestParams.Delta_Tup_Tdn;

            // E6 is never raised here, so its bits stay clear whatever its mode is.
            bool e6 = false;

            // E7 and E8: the test time is below the minimum or above the maximum; values equal to
            // a limit pass.
            bool e7 = testRslt.TestTime < errorsCfg.TestParams.TestTime_min;

            bool e8 = testRslt.TestTime > errorsCfg.TestParams.TestTime_max;

            // The switch-time checks run only when diverter is true; otherwise E9 and E10 stay
            // false.
            bool e9 = false;
            bool e10 = false;
            if (diverter)
            {
                // E9: the start and end switch times differ by more than a share of their sum plus
                // an offset. For example, 0.5 and 0.3 with Coef_E9 0.1 and Offset_E9 0.05 give 0.2
                // > 0.08 + 0.05 = 0.13, so E9 is raised.
                e9 = Math.Abs(switchTimeStart - switchTimeEnd) >
                     errorsCfg.TestParams.Coef_E9 *
                         (switchTimeStart + switchTimeEnd) +
                     errorsCfg.TestParams.Offset_E9;

                // E10: the combined switch time exceeds Coef_E10 times the test time. For example,
                // Coef_E10 0.02 and a test time of 60 allow a sum of up to 1.2.
                e10 = (switchTimeStart + switchTimeEnd) >
                      errorsCfg.TestParams.Coef_E10 *
                      testRslt.TestTime;
            }

            bool e11 = false;
            bool e12 = false;
            // E11 and E12 reuse the two diverter formulas for the start/stop valve, but in swapped
            // order: E11 is the sum-versus-test-time check and E12 is the difference check.
            if (startStopValve)
            {
                e11 = (switchTimeStart + switchTimeEnd) >
                            errorsCfg.TestParams.Coef_E11 *
                            testRslt.TestTime;

                e12 = Math.Abs(switchTimeStart - switchTimeEnd) >
                            errorsCfg.TestParams.Coef_E12 *
                            (switchTimeStart + switchTimeEnd) +
                        errorsCfg.TestParams.Offset_E12;
            }

            // E13: the ambient temperature extremes lie outside AmbTemp_min..AmbTemp_max.
            bool e13 = ProcessData.AmbTempStat.Min < errorsCfg.TestParams.AmbTemp_min ||
                       ProcessData.AmbTempStat.Max > errorsCfg.TestParams.AmbTemp_max;

            // E14: either the upstream or the downstream pressure extremes lie outside one shared
            // range.
            bool e14 = ProcessData.PressUpStat.Min < errorsCfg.TestParams.Pressure_min ||
                       ProcessData.PressUpStat.Max > errorsCfg.TestParams.Pressure_max ||
                       ProcessData.PressDownStat.Min < errorsCfg.TestParams.Pressure_min ||
                       ProcessData.PressDownStat.Max > errorsCfg.TestParams.Pressure_max;

            // The flow extremes are scaled by the ratio Flow/FlowMean. For example, FlowMin 9.8
            // with Flow 10.2 and FlowMean 10 gives 9.996. A zero mean leaves the raw extremes
            // unscaled, so no division by zero occurs.
            double Flow_min = testRslt.FlowMean == 0
                ? testRslt.FlowMin
                : testRslt.FlowMin * testRslt.Flow /
                  testRslt.FlowMean;

            double Flow_max = testRslt.FlowMean == 0
                ? testRslt.FlowMax
                : testRslt.FlowMax * testRslt.Flow /
                  testRslt.FlowMean;

            // E21: either scaled flow extreme lies outside Qfrom..Qto.
            bool e21 = Flow_min < testRslt.Qfrom() ||
                      Flow_max > testRslt.Qto();

            // E36: the conductivity extremes lie outside the configured range.
            bool e36 = ProcessData.ConductStat.Min < errorsCfg.TestParams.Conductivity_min ||
                       ProcessData.ConductStat.Max > errorsCfg.TestParams.Conductivity_max;

            // errors
            long errorFlags = 0;
            // Modes 2 and 3 turn a raised condition into an error. The bit for En is 1 shifted
            // left by n−1, for example E14 0x2000, E21 0x100000 (bit 20) and E36 0x800000000 (bit
            // 35).
            if (e1 && (errorsCfg.TestParams.E1 == 2 || errorsCfg.TestParams.E1 == 3))
            {
                errorFlags |= 0x1L;
            }

            if (e2 && (errorsCfg.TestParams.E2 == 2 || errorsCfg.TestParams.E2 == 3))
            {
                errorFlags |= 0x2L;
            }

            if (e3 && (errorsCfg.TestParams.E3 == 2 || errorsCfg.TestParams.E3 == 3))
            {
                errorFlags |= 0x4L;
            }

            if (e4 && (errorsCfg.TestParams.E4 == 2 || errorsCfg.TestParams.E4 == 3))
            {
                errorFlags |= 0x8L;
            }

            if (e5 && (errorsCfg.TestParams.E5 == 2 || errorsCfg.TestParams.E5 == 3))
            {
                errorFlags |= 0x10L;
            }

            if (e6 && (errorsCfg.TestParams.E6 == 2 || errorsCfg.TestParams.E6 == 3))
            {
                errorFlags |= 0x20L;
            }

            if (e7 && (errorsCfg.TestParams.E7 == 2 || errorsCfg.TestParams.E7 == 3))
            {
                errorFlags |= 0x40L;
            }

            if (e8 && (errorsCfg.TestParams.E8 == 2 || errorsCfg.TestParams.E8 == 3))
            {
                errorFlags |= 0x80L;
            }

            if (e9 && (errorsCfg.TestParams.E9 == 2 || errorsCfg.TestParams.E9 == 3))
            {
                errorFlags |= 0x100L;
            }

            if (e10 && (errorsCfg.TestParams.E10 == 2 || errorsCfg.TestParams.E10 == 3))
            {
                errorFlags |= 0x200L;
            }

            if (e11 && (errorsCfg.TestParams.E11 == 2 || errorsCfg.TestParams.E11 == 3))
            {
                errorFlags |= 0x400L;
            }

            if (e12 && (errorsCfg.TestParams.E12 == 2 || errorsCfg.TestParams.E12 == 3))
            {
                errorFlags |= 0x800L;
            }

            if (e13 && (errorsCfg.TestParams.E13 == 2 || errorsCfg.TestParams.E13 == 3))
            {
                errorFlags |= 0x1000L;
            }

            if (e14 && (errorsCfg.TestParams.E14 == 2 || errorsCfg.TestParams.E14 == 3))
            {
                errorFlags |= 0x2000L;
            }

            if (e21 && (errorsCfg.TestParams.E21 == 2 || errorsCfg.TestParams.E21 == 3))
            {
                errorFlags |= 0x100000L;
            }

            if (e36 && (errorsCfg.TestParams.E36 == 2 || errorsCfg.TestParams.E36 == 3))
            {
                errorFlags |= 0x800000000L;
            }

            // info messages
            long infoFlags2 = 0;
            // Mode 1 reports the same bit positions as information only. Because the modes exclude
            // each other, a condition lands in at most one of the two masks.
            if (e1 && errorsCfg.TestParams.E1 == 1)
            {
                infoFlags2 |= 0x1L;
            }

            if (e2 && errorsCfg.TestParams.E2 == 1)
            {
                infoFlags2 |= 0x2L;
            }

            if (e3 && errorsCfg.TestParams.E3 == 1)
            {
                infoFlags2 |= 0x4L;
            }

            if (e4 && errorsCfg.TestParams.E4 == 1)
            {
                infoFlags2 |= 0x8L;
            }

            if (e5 && errorsCfg.TestParams.E5 == 1)
            {
                infoFlags2 |= 0x10L;
            }

            if (e6 && errorsCfg.TestParams.E6 == 1)
            {
                infoFlags2 |= 0x20L;
            }

            if (e7 && errorsCfg.TestParams.E7 == 1)
            {
                infoFlags2 |= 0x40L;
            }

            if (e8 && errorsCfg.TestParams.E8 == 1)
            {
                infoFlags2 |= 0x80L;
            }

            if (e9 && errorsCfg.TestParams.E9 == 1)
            {
                infoFlags2 |= 0x100L;
            }

            if (e10 && errorsCfg.TestParams.E10 == 1)
            {
                infoFlags2 |= 0x200L;
            }

            if (e11 && errorsCfg.TestParams.E11 == 1)
            {
                infoFlags2 |= 0x400L;
            }

            if (e12 && errorsCfg.TestParams.E12 == 1)
            {
                infoFlags2 |= 0x800L;
            }

            if (e13 && errorsCfg.TestParams.E13 == 1)
            {
                infoFlags2 |= 0x1000L;
            }

            if (e14 && errorsCfg.TestParams.E14 == 1)
            {
                infoFlags2 |= 0x2000L;
            }

            if (e21 && errorsCfg.TestParams.E21 == 1)
            {
                infoFlags2 |= 0x100000L;
            }

            if (e36 && errorsCfg.TestParams.E36 == 1)
            {
                infoFlags2 |= 0x800000000L;
            }

            // stop cycle on error
            stopCycle = false;
            // Any raised condition in mode 3 requests a stop. Several can be true at once, and the
            // result is the same.
            if (e1 && errorsCfg.TestParams.E1 == 3) stopCycle = true;
            if (e2 && errorsCfg.TestParams.E2 == 3) stopCycle = true;
            if (e3 && errorsCfg.TestParams.E3 == 3) stopCycle = true;
            if (e4 && errorsCfg.TestParams.E4 == 3) stopCycle = true;
            if (e5 && errorsCfg.TestParams.E5 == 3) stopCycle = true;
            if (e6 && errorsCfg.TestParams.E6 == 3) stopCycle = true;
            if (e7 && errorsCfg.TestParams.E7 == 3) stopCycle = true;
            if (e8 && errorsCfg.TestParams.E8 == 3) stopCycle = true;
            if (e9 && errorsCfg.TestParams.E9 == 3) stopCycle = true;
            if (e10 && errorsCfg.TestParams.E10 == 3) stopCycle = true;
            if (e11 && errorsCfg.TestParams.E11 == 3) stopCycle = true;
            if (e12 && errorsCfg.TestParams.E12 == 3) stopCycle = true;
            if (e13 && errorsCfg.TestParams.E13 == 3) stopCycle = true;
            if (e14 && errorsCfg.TestParams.E14 == 3) stopCycle = true;
            if (e21 && errorsCfg.TestParams.E21 == 3) stopCycle = true;
            if (e36 && errorsCfg.TestParams.E36 == 3) stopCycle = true;

            // out data
            infoFlags = infoFlags2;
            return errorFlags;
        }

        /// <summary>
        /// Returns the first name in the semicolon-separated list that matches any result, so the
        /// order of the names sets the priority. With "Q3;Q3a", a Q3 result wins even if a Q3a
        /// result comes earlier in meterTestRslts. Matching is exact and case-sensitive with no
        /// trimming, so "Q3; Q2" searches for " Q2". Null or empty names return null before the
        /// list is touched.
        /// </summary>
        private Results.Entities.MeterTestRslt GetMtrTstRsltFromNames(IList<Results.Entities.MeterTestRslt> meterTestRslts, string testNames)
        {
            if (String.IsNullOrEmpty(testNames)) return null;
            string[] names = testNames.Split(';');
            foreach (var testName in names)
            {
                foreach (var mtrTstRslt in meterTestRslts)
                {
                    if (mtrTstRslt.Name() == testName)
                        return mtrTstRslt;
                }
            }
            return null;
        }

        /// <summary>
        /// Returns the error bits at meter level and passes the E15 info bit out through
        /// infoIndicators.
        /// </summary>
        public long GetWMtrErrorFlags(IList<Results.Entities.MeterTestRslt> meterTestRslts, out long infoIndicators)
        {
            long errorFlags = 0;
            long infoFlags = 0;
            Results.Entities.MeterTestRslt mtrTstRslt_q3 = GetMtrTstRsltFromNames(meterTestRslts, errorsCfg.Q3Names);
            Results.Entities.MeterTestRslt mtrTstRslt_q2 = GetMtrTstRsltFromNames(meterTestRslts, errorsCfg.Q2Names);
            Results.Entities.MeterTestRslt mtrTstRslt_q1 = GetMtrTstRsltFromNames(meterTestRslts, errorsCfg.Q1Names);

            // E15 is checked only when all three results were found and have TestDone set.
            // Otherwise only the per-result indicators below are merged.
            if ((mtrTstRslt_q3 != null) &&
                mtrTstRslt_q3.TestDone &&
                (mtrTstRslt_q2 != null) &&
                mtrTstRslt_q2.TestDone &&
                (mtrTstRslt_q1 != null) &&
                mtrTstRslt_q1.TestDone)
            {
                // Because && binds tighter than ||, this asks whether all three errors exceed half
                // their upper limits or all three fall below half their lower limits. For example,
                // limits of ±2 give thresholds of ±1, and errors of 1.2, 1.5 and 1.1 qualify,
                // while a mix of high and low values does not.
                if ((mtrTstRslt_q3.Error > mtrTstRslt_q3.ErrLimHi() / 2) &&
                    (mtrTstRslt_q2.Error > mtrTstRslt_q2.ErrLimHi() / 2) &&
                    (mtrTstRslt_q1.Error > mtrTstRslt_q1.ErrLimHi() / 2) ||
                    (mtrTstRslt_q3.Error < mtrTstRslt_q3.ErrLimLo() / 2) &&
                    (mtrTstRslt_q2.Error < mtrTstRslt_q2.ErrLimLo() / 2) &&
                    (mtrTstRslt_q1.Error < mtrTstRslt_q1.ErrLimLo() / 2))
                {
                    // Mode 1 gives the info bit and modes 2 or 3 give the error bit 0x4000. Mode 3
                    // causes no stop here, because this method has no stop output.
                    if (errorsCfg.TestParams.E15 == 1)
                        infoFlags |= 0x4000L;
                    if (errorsCfg.TestParams.E15 == 2 || errorsCfg.TestParams.E15 == 3)
                        errorFlags |= 0x4000L;
                }
            }

            // Each result's own ErrorIndicators are OR-ed in whatever the E15 outcome, so bits
            // already recorded on a result pass through unchanged.
            foreach (var mtrTstRslt in meterTestRslts)
            {
                errorFlags |= mtrTstRslt.ErrorIndicators;
            }
            infoIndicators = infoFlags;
            return errorFlags;
        }

        public Errors()
        {
        }

        /// <summary>
        /// The components list is not used, and a cfg of another type leaves errorsCfg null.
        /// </summary>
        public Errors(IComponentCfg cfg, IList<IComponent> components)
            : base(cfg)
        {
            errorsCfg = cfg as ErrorsCfg;
        }

        public override void Initialize()
        {
            // Logs at Fatal level, so the line appears under any log threshold short of Off.
            log.FatalFormat("{0} initialized: {1}", Name, this);
        }

        /// <summary>
        /// This static entry point forwards a change to every subscribed instance. An exception
        /// from a handler is logged and swallowed, and, as with any multicast delegate, the
        /// handlers after the one that threw do not run.
        /// </summary>
        public static void OnCfgChange(object sender, CfgChangeArgs args)
        {
            if (CfgChangeHandler == null) return;
            try
            {
                CfgChangeHandler(sender, args);
            }
            catch (Exception ex)
            {
                log.Error("CfgChangeHandler(...) failed", ex);
            }
        }

        /// <summary>
        /// The event is static, so it serves all Errors instances and each handler must filter by
        /// name itself.
        /// </summary>
        public static event EventHandler<CfgChangeArgs> CfgChangeHandler;

        /// <summary>
        /// Each call adds another handler and this class removes none, so the static event keeps
        /// the instance reachable, and a repeated call would apply every change more than once.
        /// </summary>
        public override void StartChangeHandler()
        {
            CfgChangeHandler += delegate(object sender, CfgChangeArgs args)
            {
                var cfg = args.Cfg as ErrorsCfg;
                // A change is applied only if it is an ErrorsCfg whose Name equals this
                // component's name (a case-sensitive comparison) and the command is CfgChange.
                if (cfg != null && cfg.Name.Equals(Name) && args.Command == CfgChangeCmd.CfgChange)
                {
                    // Only the three name lists are copied into the live configuration; TestParams
                    // and the other fields of the incoming configuration are not.
                    errorsCfg.Q3Names = cfg.Q3Names;
                    errorsCfg.Q2Names = cfg.Q2Names;
                    errorsCfg.Q1Names = cfg.Q1Names;
                }
            };
        }

        private static readonly ILog log = LogManager.GetLogger(typeof(Errors));
    }
}
