using System;
using System.Collections.Generic;
using System.Linq;
using Common;
using Config.Entities;
using log4net;
using NHibernate;
using Results.Entities;
using MELSAVIA.Rig.Generic;
using MELSAVIA.Rig.GenericDevices;
using C = Config.Entities;
using RsltEnt = Results.Entities;

namespace MELSAVIA.Rig.Output.DB.SaveFlowmeterCorrections
{
    /// <summary>
    /// Calibrates the bench's flowmeters from a batch of gravimetric tests: for each configured
    /// flowmeter, the tests run through it give, per flow rate, the difference between the flow
    /// the weighed water gives and the flow the flowmeter's pulses give. These corrections
    /// replace the flowmeter's stored ones in each range selected for it, and the ranges get a new
    /// certificate number, calibration date and validity date.
    /// </summary>
    public class SaveFlowmeterCorr : ComponentBase, IOperation, IResultsWriter, IResultsProcessor
    {
        private SaveFlowmeterCorrCfg myCfg;
        private enum CurrentOp { None, SaveFlowmeterCorrections }
        private CurrentOp currentOp;
        private bool opCompleted;
        private bool anyError;

        private RsltEnt.Batch batch;

        private static readonly ILog log = LogManager.GetLogger(typeof(SaveFlowmeterCorr));
        public override string ToString()
        {
            return $"{ClassName}({Cfg.ToString(-1)})";
        }

        public SaveFlowmeterCorr() { }
        public SaveFlowmeterCorr(IComponentCfg cfg) : base(cfg)
        {
            myCfg = cfg as SaveFlowmeterCorrCfg;
            log.Warn(ToString());
        }

        public override void Initialize()
        {
            currentOp = CurrentOp.None;
        }

        public IOperation ProcessResultsOp(Batch batch)
        {
            // A second request before Stop resets the operation is rejected.
            if (currentOp != CurrentOp.None)
            {
                throw new Exception("Sequence error");
            }

            currentOp = CurrentOp.SaveFlowmeterCorrections;
            this.batch = batch;
            return this;
        }

        /// <summary>
        /// One correction per flow rate (the middle of a test's flow window) at which the
        /// flowmeter ran: Measurement is the mean flow its pulses gave with the raw constant,
        /// Correction the mean of (flow from the weighed volume - that flow), both in m3/h, so
        /// that raw flow + correction is the true flow. Sorted by Measurement.
        /// </summary>
        private IList<C.MeasurementCorrection> CalculateCorrectionsFromResults(Batch batch, string flowmeterName)
        {
            var perRate = new Dictionary<double, List<TestRslt>>();
            foreach (TestRslt rslt in batch.TestRslts)
            {
                if (rslt.TestDone && rslt.Evaluate() && rslt.Components != null && rslt.Components.Flowmeter == flowmeterName
                    && rslt.TestTime > 0 && rslt.VolumeMaster > 0 && rslt.VolumeCTV > 0)
                {
                    double rate = (rslt.TestData.Qfrom + rslt.TestData.Qto) / 2;
                    if (!perRate.ContainsKey(rate))
                        perRate.Add(rate, new List<TestRslt>());
                    perRate[rate].Add(rslt);
                }
            }

            List<C.MeasurementCorrection> corrections = new List<C.MeasurementCorrection>();
            foreach (var rate in perRate)
            {
                double rawFlow = rate.Value.Average(r => 3.6 * r.VolumeMaster / r.TestTime);
                double correction = rate.Value.Average(r => 3.6 * (r.VolumeCTV - r.VolumeMaster) / r.TestTime);
                corrections.Add(new MeasurementCorrection() { RangeIx = 0, Measurement = rawFlow, Correction = correction });
                log.InfoFormat("Calculated correction of {0} at {1} m3/h: {2} m3/h from {3} test(s)", flowmeterName, rawFlow, correction, rate.Value.Count);
            }
            corrections.Sort();
            return corrections;
        }

        /// <summary>
        /// Replaces the corrections of the given range in the database entity and in the running
        /// component with copies of the new ones.
        /// </summary>
        private void ReplaceCorrections(ISession session, Component dbCmpnt, IComponent runtimeCmpnt, int rangeIx, IList<MeasurementCorrection> corrections)
        {
            if (dbCmpnt.Corrections == null)
            {
                dbCmpnt.Corrections = new List<MeasurementCorrection>();
            }
            if (runtimeCmpnt.Corrections == null)
            {
                runtimeCmpnt.Corrections = new List<MeasurementCorrection>();
            }

            // Deleting from the end keeps indices valid while entities are removed.
            for (int i = dbCmpnt.Corrections.Count - 1; i >= 0; i--)
            {
                if (dbCmpnt.Corrections[i].RangeIx == rangeIx)
                {
                    session.Delete(dbCmpnt.Corrections[i]);
                    dbCmpnt.Corrections.RemoveAt(i);
                }
            }
            for (int i = runtimeCmpnt.Corrections.Count - 1; i >= 0; i--)
            {
                if (runtimeCmpnt.Corrections[i].RangeIx == rangeIx)
                {
                    runtimeCmpnt.Corrections.RemoveAt(i);
                }
            }

            foreach (MeasurementCorrection correction in corrections)
            {
                // The same correction objects are shared by the database entity and the running
                // component, so the running rig uses the new values without a reload.
                var corr = new MeasurementCorrection(rangeIx) { Measurement = correction.Measurement, Correction = correction.Correction };
                dbCmpnt.Corrections.Add(corr);
                runtimeCmpnt.Corrections.Add(corr);
                session.SaveOrUpdate(corr);
            }
        }

        /// <summary>
        /// Certificate number ({0} batch start time, {1} end time, {2} batch number), calibration
        /// date and validity date of the calibrated ranges, written into the entity's parameters.
        /// </summary>
        private void UpdateCalibInfo(Component dbCmpnt, IList<int> rangeIxs)
        {
            ICalibRangesCfg calibCfg = MelsaviaComponents.CmpntCfgFromCmpntEntity(dbCmpnt) as ICalibRangesCfg;
            if (calibCfg == null)
            {
                return;
            }
            foreach (int r in rangeIxs)
            {
                calibCfg.SetCalibCertificate(r, string.Format(myCfg.CertificateFmt ?? string.Empty, batch.StartTime, batch.EndTime, batch.BatchNr));
                calibCfg.SetCalibDate(r, DateTime.Now);
                calibCfg.SetCalibValidDate(r, DateTime.Now + new TimeSpan(myCfg.ValidityDays, 0, 0, 0));
            }
            // Only the parameters are copied back; the tracked entity keeps its identity and
            // corrections.
            Component cmpnt = calibCfg.CreateDbEntity();
            dbCmpnt.Parameters = cmpnt.Parameters;
        }

        public void Start()
        {
            opCompleted = false;
            anyError = false;
        }

        public Event Run()
        {
            // Simulated mode reports success without touching the database.
            if (myCfg.DebugLevel == DebugMode.Simulated)
            {
                opCompleted = true;
                return Event.ResultsWritten;
            }

            if (currentOp == CurrentOp.SaveFlowmeterCorrections)
            {
                if (!opCompleted)
                {
                    ITransaction transaction = null;
                    try
                    {
                        ISession session = MELSAVIA.DB.CreateSession(DBKind.Config);
                        transaction = session.BeginTransaction();

                        // All flowmeters share one transaction, so a failure rolls back every
                        // flowmeter written so far.
                        for (int f = 1; f <= myCfg.FlowmetersCount(); f++)
                        {
                            string flowmeterName = myCfg.GetFlowmeterName(f);
                            if (string.IsNullOrEmpty(flowmeterName) || flowmeterName == "---")
                            {
                                continue;
                            }

                            IComponent runtimeCmpnt = MelsaviaComponents.FindComponent(flowmeterName);
                            IList<Component> dbCmpnts = session.QueryOver<Component>().Where(cmpnt => cmpnt.Name == flowmeterName).List();
                            if (!(runtimeCmpnt is IFlowMeter) || dbCmpnts.Count != 1)
                            {
                                log.ErrorFormat("No unique flowmeter named {0}", flowmeterName);
                                continue;
                            }

                            IList<int> rangeIxs = new List<int>();
                            for (int r = 0; r <= myCfg.RangesCount(); r++)
                            {
                                if (myCfg.FlowmtrRangeEnabled(f, r))
                                {
                                    rangeIxs.Add(r);
                                }
                            }

                            IList<MeasurementCorrection> corrections = CalculateCorrectionsFromResults(batch, flowmeterName);
                            // A flowmeter the batch did not use keeps its calibration.
                            if (corrections.Count == 0)
                            {
                                log.WarnFormat("No tests of batch {0} ran through {1}", batch.BatchNr, flowmeterName);
                                continue;
                            }
                            foreach (int r in rangeIxs)
                            {
                                ReplaceCorrections(session, dbCmpnts[0], runtimeCmpnt, r, corrections);
                            }
                            UpdateCalibInfo(dbCmpnts[0], rangeIxs);
                            session.SaveOrUpdate(dbCmpnts[0]);
                        }

                        transaction.Commit();
                        session.Flush();
                        opCompleted = true;

                        log.WarnFormat("Flowmeter corrections successfully saved");
                    }
                    catch (Exception e)
                    {
                        // Rollback only for an uncommitted transaction; a failure during Flush
                        // after Commit leaves the commit in place.
                        if (transaction != null && !transaction.WasCommitted)
                        {
                            transaction.Rollback();
                        }
                        anyError = true;
                        opCompleted = true;
                        log.ErrorFormat("Failed to write flowmeter corrections calculated from batch {0}: {1}", batch.BatchNr, e.Message);
                    }
                }

                if (anyError)
                {
                    return Event.ErrorProcessingResults;
                }

                return Event.ResultsWritten;
            }

            return Event.None;
        }

        public void Stop()
        {
            // Resets so a new batch can be accepted.
            currentOp = CurrentOp.None;
        }
    }
}
