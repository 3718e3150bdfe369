/*
 * Checks recent test batches for test heads whose failure rate reaches a configured percentage,
 * and raises an attention event for each such head. ProcessStatisticsOp stores the batch number to
 * start from and returns the component as its operation. Start does all the work synchronously,
 * and Run only reports StatisticsProcessed. Configuration changes arrive through a static event
 * shared by all instances, and each instance's handler takes them only when the change names that
 * instance.
 */
namespace MELSAVIA.Rig.Various.StatisticsMonitoring
{
    using System;
    using System.Collections.Generic;
    using MELSAVIA.Rig.Generic;
    using Results.Entities;

    public class ProcessStatistics : ComponentBase, IOperation, MELSAVIA.Rig.GenericDevices.IStatisticsMonitoring
    {
        public override string ToString()
        {
            return string.Format("{0}({1})", ClassName, Cfg.ToString(-1));
        }

        private readonly StatisticsCfg statisticsCfg;

        // Constructors
        public ProcessStatistics() { }
        public ProcessStatistics(IComponentCfg cfg) : base(cfg)
        {
            statisticsCfg = cfg as StatisticsCfg;
        }

        public override void Initialize()
        {

            ApplyConfig();

            log.FatalFormat("{0} initialized: {1}", Name, this);
        }

        private void ApplyConfig()
        {
        }

        /// <summary>
        /// Set by ProcessStatisticsOp and read by Start. If it stays 0, the loop queries batch 0
        /// once and then exits because the batch number is no longer positive.
        /// </summary>
        private int lastBatchNr = 0;

        /// <summary>
        /// The event is static, so one raise reaches every instance that called StartChangeHandler.
        /// An exception is logged here, and it stops the handlers later in the invocation list.
        /// </summary>
        public static void OnCfgChange(object sender, CfgChangeArgs args)
        {
            if (null == CfgChangeHandler)
            {
                return;
            }

            try
            {
                CfgChangeHandler(sender, args);
            }
            catch (Exception ex)
            {
                log.Error("CfgChangeHandler(...) failed", ex);
            }
        }
        public static event EventHandler<CfgChangeArgs> CfgChangeHandler;
        public override void StartChangeHandler()
        {
            // Only a CfgChange command for a StatisticsCfg with this component's name is applied.
            // Only EventSource and the threshold are copied into the existing configuration
            // object; other incoming fields are ignored.
            CfgChangeHandler += delegate (object sender, CfgChangeArgs args)
            {
                if (args.Cfg is StatisticsCfg cfg)
                {
                    if (cfg.Name.Equals(Name) && (args.Command == CfgChangeCmd.CfgChange))
                    {
                        statisticsCfg.EventSource = cfg.EventSource;
                        statisticsCfg.iPerlHeadFailureRateThreshold = cfg.iPerlHeadFailureRateThreshold;
                        ApplyConfig();
                    }
                }
            };
        }

        public IOperation ProcessStatisticsOp(int lastBatchNr)
        {
            // Start scans backwards from this batch number, which is itself included.
            this.lastBatchNr = lastBatchNr;

            return this;
        }

        public void Start()
        {
            Process(this.lastBatchNr, statisticsCfg);
        }

        public Event Run()
        {
            return Event.StatisticsProcessed;
        }
        public void Stop()
        {

        }

        private void Process(int batchNr, StatisticsCfg statisticsCfg)
        {
            // Caps how many batches each head contributes to its rate.
            const int BETWEEN_BATCHES_COUNT = 10;
            // The setting is a percentage; for example 25 becomes 0.25.
            float threshold = statisticsCfg.iPerlHeadFailureRateThreshold / 100.0f;

            int batchCounter = 0;
            // Both arrays are indexed by head position minus one and hold the counted batches and
            // the failures per head.
            int[] batchesCnt = new int[Data.WMsCount];
            int[] batchesErrorsCnt = new int[Data.WMsCount];
            for (int wmPos = 0; wmPos < Data.WMsCount; ++wmPos)
                batchesCnt[wmPos] = batchesErrorsCnt[wmPos] = 0;
            try
            {
                using (var session = Results.DB.CreateSession())
                {
                    // Holds the smallest per-head count. It is reset to 0 on every pass, so a
                    // batch that does not qualify keeps the loop going.
                    int minCountAtLeast10 = 0;
                    do
                    {
                        minCountAtLeast10 = 0;

                        // Each pass loads the batches with the current number and then steps one
                        // number down.
                        IList<Batch> batches = session.QueryOver<Batch>()
                            .Where(x => x.BatchNr == batchNr)
                            .List();

                        batchNr--;

                        // A batch number is counted only when it matches exactly one batch whose
                        // first test result has the method class "TestMethods.iPerlCommunication".
                        // Other batch numbers are skipped and do not count toward the limit of 20.
                        if (1 == batches.Count && batches[0].TestRslts.Count >= 1 && "TestMethods.iPerlCommunication" == batches[0].TestRslts[0].MethodClass)
                        {
                            bool atLeastOneCountIsUpdated = false;
                            foreach (WaterMeter wm in batches[0].WaterMeters)
                            {
                                // WMPosition is 1-based. Out-of-range positions, disabled meters,
                                // meters not completed from tests, and heads that already have 10
                                // batches are all skipped.
                                int wmPos = wm.WMPosition - 1;
                                if (0 <= wmPos && wmPos < Data.WMsCount && batchesCnt[wmPos] < BETWEEN_BATCHES_COUNT
                                    && !wm.Disabled && wm.CompletedFromTests())
                                {
                                    atLeastOneCountIsUpdated = true;
                                    batchesCnt[wmPos]++;
                                    // Pass or fail is judged by the first meter test result only.
                                    if (!wm.MeterTestRslts[0].Passed)
                                        batchesErrorsCnt[wmPos]++;
                                }
                            }

                            // Example: with per-head counts 10, 10 and 7 the minimum is 7, so
                            // scanning continues.
                            minCountAtLeast10 = int.MaxValue;
                            for (int wmPos = 0; wmPos < Data.WMsCount; ++wmPos)
                            {
                                if (minCountAtLeast10 > batchesCnt[wmPos])
                                    minCountAtLeast10 = batchesCnt[wmPos];
                            }

                            // Only batches that raised some head's count move toward the limit of
                            // 20.
                            if (atLeastOneCountIsUpdated)
                                batchCounter++;
                        }
                    } while ((minCountAtLeast10 < BETWEEN_BATCHES_COUNT) && (batchNr > 0 && batchCounter < 20));
                }
            } catch (Exception ex)
            {
                // A database failure keeps the counts gathered so far, and the threshold check
                // below still runs on them.
                log.ErrorFormat("Failed to calculate iPERL head usage statistics: {0}", ex.Message);
            }

            bool triggerEvent = false;
            for (int wmPos = 0; wmPos < Data.WMsCount; ++wmPos)
            {
                // A head with no counted batches, or a threshold that is not positive, never
                // triggers. Example: 3 failures in 10 batches gives 0.3, which meets a 0.25
                // threshold.
                if (batchesCnt[wmPos] > 0 && threshold > 0.0f
                    && (float)batchesErrorsCnt[wmPos] / (float)batchesCnt[wmPos] >= threshold)
                {
                    triggerEvent = true;
                    break;
                }
            }

            // Events are sent only when the events database has a connection string, and the first
            // pass above avoids opening a session when no head qualifies.
            if (triggerEvent && (!string.IsNullOrEmpty(global::Events.DB.ConnectionString)))
            {
                try
                {
                    using (var eventsSession = global::Events.DB.CreateSession())
                    {
                        global::Events.DB.LoadSubscribers(eventsSession);
                        for (int wmPos = 0; wmPos < Data.WMsCount; ++wmPos)
                        {
                            if (batchesCnt[wmPos] > 0 && threshold > 0.0f
                                && (float) batchesErrorsCnt[wmPos] / (float) batchesCnt[wmPos] >= threshold)
                            {
                                // The percentage text uses integer division; for example, 3
                                // failures in 7 batches shows 100*3/7 = 42.
                                UiBridge.Bridge.TriggerEvent(
                                    eventsSession,
                                    statisticsCfg.EventSource,
                                    Common.EventClass.Attention,
                                    Common.Severity.High,
                                    string.Format("Príliš veľa chýb hlavice č. {0}", wmPos + 1),
                                    string.Format("Percento chýb je {0}%", 100*batchesErrorsCnt[wmPos] / batchesCnt[wmPos]),
                                    Common.SubscriberGroup.TestEng);
                            }
                        }
                        // NHibernate writes queued changes only on flush, so events could be lost
                        // if the session were disposed without this call.
                        eventsSession.Flush();
                    }
                }
                catch (Exception ex)
                {
                    // Failures while raising events are logged together with the event source and
                    // do not leave Start.
                    log.ErrorFormat("Failed to trigger events: source = {0}, message = {1}",
                        statisticsCfg.EventSource, ex.Message);
                }
            }
        }
        private static readonly log4net.ILog log =
                log4net.LogManager.GetLogger(typeof(ProcessStatistics));
    }
}
