/*
 * Runs a test step that obtains Q2 pre-correction values from history instead of measuring them,
 * then records the outcome in the batch results. Execute tries the REST service, then the local
 * database, then accepts default values, stopping at the first enabled source that succeeds. Each
 * of the two reading methods clears ProcessData.IsQ2PreCorrectionCalculated and, on success,
 * writes the LR and RL corrections and sets the flag again. The outcome marks every meter result
 * of the test and decides whether the sequence moves on or errors.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using log4net;
using Common;
using Config;
using Config.Entities;
using Results;
using Results.Entities;
using SharedDatabase;
using MELSAVIA.Rig.Generic;
using MELSAVIA.Rig.Sequences;
using MELSAVIA.UiBridge;

namespace MELSAVIA.Rig.TestMethods.Q2CorrectionFromHistory
{
  public class FromHistorySeq : SequenceBase
  {
        
        /// <summary>
        /// The log4net logger
        /// </summary>
        private static readonly ILog log = LogManager.GetLogger(typeof(FromHistorySeq));

        /// <summary>
        /// Returns a single event: Next when any source succeeded, Error otherwise. Before that it
        /// reports progress and, on failure, an error message to the UI bridge.
        /// </summary>
        public IList<Event> Execute(Test test, int repetitionNr, FromHistoryCfg cfg)
        {

            Bridge.OnTestProgress(this, new TestProgressEventArgs(test, 1, global::Common.Progress.isMeasuring));
            bool defectDetected = false;

            if (cfg.UseWebService)
            {
                defectDetected = ReadCorrectionsFromWebService(cfg);
            }

            if (!defectDetected && cfg.UseLocalDB)
            {
                defectDetected = ReadCorrectionsFromLocalDB(cfg);
            }

            // The default-values fallback counts as success without touching the correction
            // values, so ProcessData keeps whatever LR/RL it held, with
            // IsQ2PreCorrectionCalculated left false if an earlier source was tried.
            if (!defectDetected && cfg.UseDefaultValues)
            {
                defectDetected = true;
            }

            string testName = Results.Utils.GetTestName(test.Name, test.Repeats, repetitionNr);
            TestRslt testRslt = ProcessData.BatchRslts.GetTestRslt(testName, test.Part);
            // When no result exists for this test name and part, the results are left untouched
            // but the event is still returned.
            if (testRslt != null)
            {
                Results.Utils.GetCounterStates(testRslt, Program.LocalSettings.Counters);
                testRslt.StartTime = DateTime.Now;
                testRslt.EndTime = DateTime.Now;
                testRslt.TestDone = true;

                // Every meter position gets the same verdict, with Passed carrying whether
                // corrections were obtained; positions without a result record are skipped.
                for (int wmPresetCode = 0; wmPresetCode < ProcessData.BatchRslts.WMPositionsCount; wmPresetCode++)
                {
                    MeterTestRslt meterTestRslt = ProcessData.BatchRslts.GetMeterTestRslt(testName, wmPresetCode, default(CompoundMeterId));
                    if (meterTestRslt != null)
                    {
                        meterTestRslt.TestDone = true;
                        meterTestRslt.Passed = defectDetected;
                    }
                }
            }

            if (!defectDetected)
            {
                Bridge.OnError(this, "Q2 pre-correction sa nedá načítať");
            }

            Bridge.OnTestProgress(this, new TestProgressEventArgs(test, 1, global::Common.Progress.finishedWithResult));
            return new List<Event>{defectDetected ? Event.Next : Event.Error};
        }

        private bool ReadCorrectionsFromWebService(FromHistoryCfg cfg)
        {

            // Cleared first so that a failed or throwing request never leaves the flag true from
            // an earlier run.
            ProcessData.IsQ2PreCorrectionCalculated = false;

            try
            {
                RestClient.GetQ2PreCorrectionClient client = new RestClient.GetQ2PreCorrectionClient(cfg.BaseUrl);
                // Both calls block on their tasks; a failure surfaces as an exception (typically
                // an AggregateException) and ends in the catch below.
                client.GetToken(
                    cfg.LoginUser,
                    cfg.LoginPassword,
                    "https://login.example/Core/api/v1/Locations/1/Login2"
                    ).Wait();
                RestClient.Q2PreCorrection q2pc = client.GetQ2Correction(cfg.RelativeUrl).Result;

                // A reply whose AreDataCalculated is false is treated the same as no reply.
                if (q2pc != null && q2pc.AreDataCalculated)
                {
                    ProcessData.CalculatedQ2PreCorrectionLR = q2pc.CorrLR;
                    ProcessData.CalculatedQ2PreCorrectionRL = q2pc.CorrRL;
                    ProcessData.IsQ2PreCorrectionCalculated = true;
                    log.WarnFormat("Q2 corrections from a REST client are: LR = {0}, RL = {1}", ProcessData.CalculatedQ2PreCorrectionLR, ProcessData.CalculatedQ2PreCorrectionRL);
                    return true;

                }
                else
                {
                    log.ErrorFormat("Failed to obtain Q2 corrections from a REST client");
                    return false;
                }
            }
            catch (Exception e)
            {
                log.ErrorFormat("Failed to obtain Q2 corrections from a REST client: {0}", e.Message);
                return false;
            }

        }

        private bool ReadCorrectionsFromLocalDB(FromHistoryCfg cfg)
        {

            ProcessData.IsQ2PreCorrectionCalculated = false;

            try
            {
                using (var session = DB.CreateSession())
                {
                    Batch btc = null;
                    // Batches for the main procedure name are listed first, and those for up to
                    // two optional alternate names are appended to the same list before ordering.
                    var dbBatches = session.QueryOver(() => btc)
                        .Where(bb => bb.ProcedureName == cfg.ProcedureName)
                        .List();
                    if (!string.IsNullOrEmpty(cfg.ProcedureNameAlt1))
                    {
                        foreach(Batch bb in session.QueryOver(() => btc)
                        .Where(bb => bb.ProcedureName == cfg.ProcedureNameAlt1)
                        .List())
                        {
                            dbBatches.Add(bb);
                        }
                    }
                    if (!string.IsNullOrEmpty(cfg.ProcedureNameAlt2))
                    {
                        foreach (Batch bb in session.QueryOver(() => btc)
                        .Where(bb => bb.ProcedureName == cfg.ProcedureNameAlt2)
                        .List())
                        {
                            dbBatches.Add(bb);
                        }
                    }

                    int databaseSampleCount = 0;
                    double databaseV2Lr = 0;
                    double databaseV2Rl = 0;

                    // prehladat batche od najnovsieho po najstarsi, dokym sa nenajde dostatok vzoriek
                    foreach (Batch bb in dbBatches.OrderByDescending(b => b.EndTime))
                    {
                        foreach (WaterMeter wm in bb.WaterMeters)
                        {
                            // Only meters that are present, not disabled and passed count as
                            // samples.
                            if(wm != null && wm.Disabled == false && wm.Passed)
                            {
                                databaseSampleCount += 1;
                            }
                        }
                        // Checked after each whole batch, so the count can overshoot: batches with
                        // 120 and 90 qualifying meters stop the scan at 210.
                        if(databaseSampleCount >= 200)
                        {
                            break;
                        }

                    }

                    // Fewer than 200 samples over all listed batches, including when none match,
                    // counts as failure and leaves the flag false.
                    if (databaseSampleCount >= 200)
                    {
                        ProcessData.IsQ2PreCorrectionCalculated = true;
                        ProcessData.CalculatedQ2PreCorrectionLR = (int)Math.Round((databaseV2Lr / databaseSampleCount));
                        ProcessData.CalculatedQ2PreCorrectionRL = (int)Math.Round((databaseV2Rl / databaseSampleCount));
                        log.WarnFormat("Q2 corrections calculated OK: LR = {0}, RL = {1}", ProcessData.CalculatedQ2PreCorrectionLR, ProcessData.CalculatedQ2PreCorrectionRL);
                        return true;
                    }
                    else
                    {
                        log.ErrorFormat("Not enough samples to calculate Q2 corrections ({0})", databaseSampleCount);
                        return false;
                    }
                }

            }
            catch (Exception e)
            {
                // Query or session errors are logged and reported as failure rather than thrown to
                // Execute.
                log.ErrorFormat("Failed to calculate Q2 corrections: {0}", e.Message);
                return false;
            }

        }
    }
}
