/*
 * Derives diverter timing corrections from a finished test batch and stores them on each
 * configured diverter, both in the configuration database and on the live component.
 * ProcessResultsOp records the batch and returns this object as the operation. Start clears the
 * flags, Run writes once and then keeps reporting the outcome, and Stop returns to idle so a new
 * batch is accepted. For each diverter, the old corrections are replaced by new ones, one per flow
 * rate, inside a single transaction that also refreshes calibration certificate data.
 */
using System;
using System.Collections.Generic;
using Common;
using Config.Entities;
using log4net;
using NHibernate;
using Results.Entities;
using MELSAVIA.Rig.Generic;
using MELSAVIA.Rig.GenericDevices;
using MELSAVIA.Rig.Uni.Diverter;
using C = Config.Entities;
using RsltEnt = Results.Entities;

namespace MELSAVIA.Rig.Output.DB.SaveDiverterCorrections
{
    public class SaveDiverterCorr : ComponentBase, IOperation, IResultsWriter, IResultsProcessor
    {
        private SaveDiverterCorrCfg myCfg;
        private enum CurrentOp { None, SaveDiverterCorrections }
        /// <summary>
        /// Guards the call order: ProcessResultsOp accepts a batch only while this is None, and
        /// only Stop sets it back.
        /// </summary>
        private CurrentOp currentOp;
        /// <summary>
        /// Set after the commit, or at once in simulated mode, so further Run calls do not write
        /// again.
        /// </summary>
        private bool opCompleted;
        /// <summary>
        /// Cleared only by Start; once set, Run keeps returning ErrorProcessingResults.
        /// </summary>
        private bool anyError;

        private RsltEnt.Batch batch;
        private IList<C.MeasurementCorrection> newCorrections;

        private static readonly ILog log = LogManager.GetLogger(typeof(SaveDiverterCorr));
        public override string ToString()
        {
            return $"{ClassName}({Cfg.ToString(-1)})";
        }

        public SaveDiverterCorr() { }
        public SaveDiverterCorr(IComponentCfg cfg) : base(cfg)
        {
            myCfg = cfg as SaveDiverterCorrCfg;
            log.Warn(ToString());
        }

        public override void Initialize()
        {
            currentOp = CurrentOp.None;
        }


        /// <summary>
        /// Throws if Stop has not been called since the previous ProcessResultsOp.
        /// </summary>
        public IOperation ProcessResultsOp(Batch batch)
        {
            if (currentOp != CurrentOp.None)
            {
                throw new Exception("Sequence error");
            }

            currentOp = CurrentOp.SaveDiverterCorrections;
            this.batch = batch;
            return this;
        }


        /// <summary>
        /// A first pass collects the distinct mean flow rates of this diverter's short and long
        /// tests. The second pass finds, for each rate, the short and long tests run at it. A rate
        /// yields a correction only when it has exactly one of each; a missing or repeated test
        /// skips that rate without logging.
        /// </summary>
        private IList<C.MeasurementCorrection> CalculateCorrectionsFromResults(Batch batch, String diverterName) {
            IList<double> correctionFlows = new List<double>();                          // workaround for problem with set containing double value (weird decimal values)
            foreach (TestRslt rslt in batch.TestRslts)
            {
                if (rslt.TestDone && rslt.Evaluate())
                {
                    // find all tests for given diverter
                    if (rslt.Name().Contains(myCfg.PatternForShortTests) || rslt.Name().Contains(myCfg.PatternForLongTests))
                    {
                        if (rslt.Components != null && rslt.Components.Diverter == diverterName) {
                            // Mean of start and end flow, e.g. 10 and 12 m3/h give 11.
                            double flowRate = (rslt.TestData.Qfrom + rslt.TestData.Qto) / 2;
                            if (!correctionFlows.Contains(flowRate))
                            {
                                correctionFlows.Add(flowRate);
                            }
                        }
                    }
                }
            }

            IList<C.MeasurementCorrection> corrections = new List<C.MeasurementCorrection>();

            foreach (double rate in correctionFlows)
            {
                // a) find unique pair of tests for required short and long
                IList<TestRslt> shortTestRslts = new List<TestRslt>();
                IList<TestRslt> longTestRslts = new List<TestRslt>();

                foreach (TestRslt rslt in batch.TestRslts)
                {
                    if (rslt.TestDone && rslt.Evaluate())
                    {
                        if ((rslt.Components != null) && (rslt.Components.Diverter == diverterName))
                        {
                            // Recomputes the rate with the same expression as the first pass, so
                            // exact equality finds the tests it came from.
                            if (rate == (rslt.TestData.Qfrom + rslt.TestData.Qto) / 2)
                            {

                                // A name matching both patterns counts only as a short test.
                                if (rslt.Name().Contains(myCfg.PatternForShortTests))
                                {
                                    shortTestRslts.Add(rslt);
                                }
                                else if (rslt.Name().Contains(myCfg.PatternForLongTests))
                                {
                                    longTestRslts.Add(rslt);
                                }
                            }
                        }
                    }
                }

                if (shortTestRslts.Count == 1 && longTestRslts.Count == 1)
                {
                    var shortRslt = shortTestRslts[0];
                    var longRslt = longTestRslts[0];

                    try
                    {
                        // The long/short pulse ratio times the long/short collected-mass ratio,
                        // minus 1, times the long test's time, divided by the short test's
                        // diversions minus one. With ratios 1 and 101/100, TestTime 90 and 10
                        // diversions: (1.01 - 1) * 90 / 9 = 0.1 s.
                        double correction = (longRslt.PulsesMaster / shortRslt.PulsesMaster * (longRslt.MassEnd - longRslt.MassStart) / (shortRslt.MassEnd - shortRslt.MassStart) - 1) * longRslt.TestTime / (myCfg.ShortTestDiversionsCount - 1);
                        // Measurement holds the flow rate, narrowed to float like the correction.
                        corrections.Add(new MeasurementCorrection() { RangeIx = 0, Measurement = (float)rate, Correction = (float)correction });
                        log.InfoFormat("Calculated diverter correction at {0} m3/h: {1} s", rate, correction);
                    }
                    catch (Exception e)
                    {
                        // Only this rate is dropped; the remaining rates are still calculated.
                        log.ErrorFormat("Error when calculationg diverter correction at {0} m3/h: {1}", rate, e.Message);
                    }
                }
            }


            return corrections;
        }


        /// <summary>
        /// Deletes every stored correction, then gives the database entity and the live component
        /// new empty lists. Expects dbCmpnt.Corrections to be non-null and runtimeCmpnt to be set.
        /// </summary>
        private void DeleteExistingCorrections(ISession session, Component dbCmpnt, IComponent runtimeCmpnt)
        {
            for (int i = dbCmpnt.Corrections.Count - 1; i >= 0; i--)
            {
                session.Delete(dbCmpnt.Corrections[i]);
            }

            dbCmpnt.Corrections = new List<MeasurementCorrection>();
            runtimeCmpnt.Corrections = new List<MeasurementCorrection>();
            session.SaveOrUpdate(dbCmpnt);
        }

        /// <summary>
        /// Each correction object is added to both the database and the live list and saved.
        /// Calibration data is then stamped on the diverter's parameters. Reads the batch field, so
        /// ProcessResultsOp must have run first.
        /// </summary>
        private void SaveNewCorrections(ISession session, Component dbCmpnt, IComponent runtimeCmpnt, IList<MeasurementCorrection> corrections)
        {
            // write calculated corrections
            if (dbCmpnt.Corrections == null)
            {
                dbCmpnt.Corrections = new List<MeasurementCorrection>();
            }
            if (runtimeCmpnt != null && runtimeCmpnt.Corrections == null)
            {
                runtimeCmpnt.Corrections = new List<MeasurementCorrection>();
            }

            foreach (MeasurementCorrection correction in corrections)
            {
                correction.RangeIx = 0;
                dbCmpnt.Corrections.Add(correction);
                if (runtimeCmpnt != null)
                {
                    runtimeCmpnt.Corrections.Add(correction);
                }

                session.SaveOrUpdate(correction);
            }

            // update calib. info parameters
            ICalibInfoCfg calibInfoCfg = MelsaviaComponents.CmpntCfgFromCmpntEntity(dbCmpnt) as ICalibInfoCfg;
            if (calibInfoCfg != null)
            {
                // The format receives batch start time as {0}, end time as {1} and batch number as
                // {2}.
                calibInfoCfg.CalibCertificateNr = string.Format(myCfg.CertificateFmt, batch.StartTime, batch.EndTime, batch.BatchNr);
                calibInfoCfg.CalibDate = DateTime.Now;
                calibInfoCfg.CalibValidDate = DateTime.Now + new TimeSpan(myCfg.ValidityDays, 0, 0, 0);

                Component cmpnt = calibInfoCfg.CreateDbEntity();
                // A new entity is built only to copy its serialized parameters onto the entity the
                // session tracks.
                dbCmpnt.Parameters = cmpnt.Parameters;
            }

            // update component
            session.SaveOrUpdate(dbCmpnt);
        }



        public void Start()
        {
            opCompleted = false;
            anyError = false;
        }

        public Event Run()
        {
            // Simulated mode reports success without opening a session.
            if (myCfg.DebugLevel == DebugMode.Simulated)
            {
                opCompleted = true;
                return Event.ResultsWritten;
            }

            if (currentOp == CurrentOp.SaveDiverterCorrections)
            {
                if (!opCompleted)
                {
                    ITransaction transaction = null;
                    try
                    {
                        ISession session = MELSAVIA.DB.CreateSession(DBKind.Config);
                        transaction = session.BeginTransaction();

                        // A slot is used only if its name resolves to a live Diverter.
                        for (int d = 1; d <= myCfg.DivertersCount(); d++)
                        {
                            string diverterName = myCfg.GetDiverterName(d);


                            // diverter found and name is not empty
                            if (MelsaviaComponents.FindComponent(diverterName) is Diverter)
                            {
                                // read existing diverter from DB
                                IList<Component> dbDivList = session.QueryOver<Component>().Where(cmpnt => cmpnt.Name == diverterName).List();
                                IComponent runtimeDiverter = MelsaviaComponents.FindComponent(diverterName);

                                // Exactly one database row must carry this name; otherwise the
                                // diverter is logged and skipped, and its stored corrections stay
                                // unchanged.
                                if (dbDivList.Count != 1 || runtimeDiverter == null)
                                {
                                    log.ErrorFormat("No unique diverter named {0}", diverterName);
                                }
                                else
                                {
                                    newCorrections = CalculateCorrectionsFromResults(batch, diverterName);

                                    // Old corrections are removed even when the calculation
                                    // returned none.
                                    DeleteExistingCorrections(session, dbDivList[0], runtimeDiverter);

                                    // and write calculated
                                    SaveNewCorrections(session, dbDivList[0], runtimeDiverter, newCorrections);
                                }
                            }
                        }

                        // All diverters share one transaction, so a failure on any of them rolls
                        // back the database changes for all of them.
                        transaction.Commit();
                        session.Flush();
                        opCompleted = true;

                        log.WarnFormat("Measurement corrections successfully saved");
                    }
                    catch (Exception e)
                    {
                        if (transaction != null && !transaction.WasCommitted)
                        {
                            transaction.Rollback();
                        }
                        anyError = true;
                        log.ErrorFormat("Failed to write corrections calculated from batch {0}: {1}", batch.BatchNr, e.Message);
                    }
                }

                if (anyError)
                {
                    return Event.ErrorProcessingResults;
                }

                // Later calls after completion return this without writing again.
                return Event.ResultsWritten;
            }

            return Event.None;
        }

        public void Stop()
        {
            // Returns to idle so the next ProcessResultsOp is accepted; the flags stay until the
            // next Start.
            currentOp = CurrentOp.None;
        }
    }
}
