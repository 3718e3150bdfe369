/*
 * Connects the test bench to a MySQL production tracing database through NHibernate. Initialize
 * builds the session factory from the first connection string, loads a default order and registers
 * the workplace, and StopDevice unregisters it. ReadStartInfoOp and ProcessResultsOp each schedule
 * one of two jobs by storing their input and setting currentOpState, and they return this object
 * as the operation. The caller then calls Start, then Run one or more times, then Stop. Run does
 * the database work only on its first call and afterwards returns the stored outcome. ReadOrders,
 * ReadRefRecords and ReadRecords are query helpers that log errors and return empty lists when
 * they fail.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Linq.Expressions;

using log4net;
using NHibernate;
using NHibernate.Cfg;
using NHibernate.Tool.hbm2ddl;
using FluentNHibernate.Cfg;
using FluentNHibernate.Cfg.Db;

using MELSAVIA.Rig.Generic;
using MELSAVIA.Rig.GenericDevices;
using MELSAVIA.Rig.Sequences;
using MELSAVIA.Rig.Network;

using Common;
using Users;
using MELSAVIA.UiBridge;
using SharedDatabase;
using SharedDatabase.Entities;
using TracingDB = SharedDatabase.TracingDB;
using Results.Entities;
using EventsDB = Events.DB;


namespace MELSAVIA.Rig.Output.DB.ProductionTracing {
    public class Tracing : ComponentBase, IOperation, IStartInfoReader, IResultsWriter {

        /// <summary>
        /// Workstep name under which Initialize registers this workplace.
        /// </summary>
        public const string WorkstepName = "Test_bench";

        /// <summary>
        /// First order named "0000001" in state 0 or 1, loaded by Initialize. It is null when no
        /// such order exists or loading fails.
        /// </summary>
        public SharedDatabase.Entities.OrderInfo DefaultOrder;
        
        private MonitoringCfg tracingCfg;
        private IPAddress ipAddress;
        private IPAddress netMask;

        /// <summary>
        /// Scheduled states are set by ReadStartInfoOp and ProcessResultsOp, Running states by
        /// Start, and None by Stop.
        /// </summary>
        private enum OpState { None, CheckPreviousRecordsScheduled, CheckPreviousRecordsRunning, SaveTracingRecordsScheduled, SaveTracingRecordsRunning }
        private OpState currentOpState;
        /// <summary>
        /// Start resets both flags. opCompleted makes Run do the database work once, and anyError
        /// holds the result that later Run calls report.
        /// </summary>
        private bool opCompleted;
        private bool anyError;


        #region Run variables

        /// <summary>
        /// Input of the scheduled job, stored by ReadStartInfoOp or ProcessResultsOp and read by
        /// Run.
        /// </summary>
        IList<WaterMeter> waterMeters;
        Batch batch;

        #endregion

        /// <summary>
        /// Also assigned to TracingDB.SessionFactory. It stays null when Initialize returns early
        /// in NoCommunication1 mode.
        /// </summary>
        public ISessionFactory SessionFactory;


        public override string ToString() {
            return string.Format("{0}({1})", ClassName, Cfg.ToString(-1));
        }

        /// <summary>
        /// Falls back to "TestBench" while no bench info is set.
        /// </summary>
        string workplace { get { return ProcessData.BenchInfo != null ? ProcessData.BenchInfo.TestBenchName : "TestBench"; } }

        public IPAddress IPAddress { get { return ipAddress; } }
        public IPAddress NetMask { get { return netMask; } }


        #region Constructors

        public Tracing() {
        }

        /// <summary>
        /// Throws when cfg is not a MonitoringCfg. The adapter list is refreshed before the
        /// configured adapter is looked up, and its address and mask are cached for the component's
        /// lifetime.
        /// </summary>
        public Tracing(IComponentCfg cfg)
            : base(cfg) {
            tracingCfg = cfg as MonitoringCfg;
            if (tracingCfg == null)
                throw new ArgumentException("tracingCfg");

            AdapterInfo.RefreshNetAdaptersInfo();
            AdapterInfo ai = AdapterInfo.GetNetAdapter(tracingCfg.NetAdapter);
            ipAddress = ai.IPAddress;
            netMask = ai.NetMask;

            currentOpState = OpState.None;

            log.Warn(ToString());
            DefaultOrder = null;
        }

        #endregion // Ctors


        private static readonly ILog log = LogManager.GetLogger(typeof(Tracing));


        public override void Initialize() {
            // In this mode no database connection is made. Run answers without database access in
            // this mode as well.
            if (tracingCfg.DebugLevel == DebugMode.NoCommunication1)
                return;

            GetIPAddress();
            // BuildSchema is passed to ExposeConfiguration and runs on the configuration before
            // the factory is built. This call is outside the try block, so its failures propagate
            // out of Initialize.
            SessionFactory = TracingDB.SessionFactory = Fluently.Configure()
                .Database(
                    MySQLConfiguration.Standard.ConnectionString(tracingCfg.ConnStr)
                )
                .Mappings(m => m.FluentMappings.AddFromAssemblyOf<Process>())
                .ExposeConfiguration(TracingDB.BuildSchema)
                .BuildSessionFactory();
            try {
                using (ISession session = SessionFactory.OpenSession()) {
                    // Only the first matching order is kept.
                    IList<OrderInfo> orders = session.QueryOver<OrderInfo>()
                        .Where(x => x.POName == "0000001").And(x => x.POState == 0 || x.POState == 1).List();
                    if (orders.Count > 0)
                        DefaultOrder = orders[0];

                    // The registration is given an expiry 15 days from now.
                    TracingDB.RegisterWorkplaceObsolete(session, workplace, CurrentUser.UserName(), GetIPAddress(), "<multiple>", WorkstepName,
                        DateTime.Now + new TimeSpan(15, 0, 0, 0));
                    session.Flush();
                    session.Close();
                }
            }
            catch (Exception exc) {
                log.ErrorFormat("Cannot load a default order from a database or regster this workplace: {0}", exc);
                DefaultOrder = null;
                return;
            };
        }

        string GetIPAddress() {
            // A fixed string is returned when the adapter has no address.
            if (ipAddress == null)
                return "1.2.3.4";
            return ipAddress.ToString();
        }

        public void RunDeviceBefore() {
        }

        public void RunDeviceAfter() {
        }

        public void StopDevice() {
            // The workplace is unregistered only in NoCommunication0 mode.
            if (tracingCfg.DebugLevel == DebugMode.NoCommunication0) {
                using (ISession session = SessionFactory.OpenSession()) {
                    SharedDatabase.TracingDB.UnregisterWorkplaceObsolete(session, workplace);
                    session.Flush();
                }
            }
        }

        public void StopDevice2() {
        }



        /// <summary>
        /// Returns orders in state 0 or 1. Because errors yield an empty list, callers cannot tell
        /// a failure from an empty result.
        /// </summary>
        public IList<OrderInfo> ReadOrders() {
            try {
                using (ISession session = SessionFactory.OpenSession()) {

                    IList<OrderInfo> orders = session.QueryOver<OrderInfo>()
                        .Where(x => (x.POState == 0) || (x.POState == 1))
                        .List();
                    session.Close();
                    return orders;
                }
            }
            catch (Exception e) {
                log.ErrorFormat("ReadOrders() failed: {0}", e.Message);
                return new List<OrderInfo>();
            }
        }

        /// <summary>
        /// The caller owns the session, which is not closed here. When both a default order and a
        /// default workflow are given, that order's records for the workflow are appended after the
        /// main results, last query row first.
        /// </summary>
        public IList<ReferenceRecord> ReadRefRecords(ISession session, OrderInfo order, OrderInfo dfltOrder = null, Process dfltWFlow = null) {
            try {
                IList<ReferenceRecord> refRecords = session.QueryOver<ReferenceRecord>()
                    .Where(x => x.POName == order.POName)
                    .List();
                refRecords.Reverse();

                if (dfltOrder != null && dfltWFlow != null) {
                    IList<ReferenceRecord> dflRefRecords = session.QueryOver<ReferenceRecord>()
                        .Where(x => x.POName == dfltOrder.POName).And(x => x.Workflow == dfltWFlow.Name)
                        .List();
                    for (int i = dflRefRecords.Count - 1; i >= 0; i--)
                        refRecords.Add(dflRefRecords[i]);
                }

                return refRecords;
            }
            catch (Exception e) {
                log.ErrorFormat("Cannot read ref.records from the tracing DB: {0}", e.Message);
                return new List<ReferenceRecord>();
            }
        }

        /// <summary>
        /// Selects records whose reference record belongs to the order, through a join on
        /// ReferenceRecord. The default-order records are appended the same way as in
        /// ReadRefRecords.
        /// </summary>
        public IList<Record> ReadRecords(ISession session, OrderInfo order, OrderInfo dfltOrder = null, Process dfltWFlow = null) {
            try {
                IList<Record> records = session.QueryOver<Record>()
                    .JoinQueryOver<ReferenceRecord>(rec => rec.ReferenceRecord)
                    .Where(rr => rr.POName == order.POName)
                    .List();
                records.Reverse();

                if (dfltOrder != null && dfltWFlow != null) {
                    IList<Record> dflRecords = session.QueryOver<Record>()
                        .JoinQueryOver<ReferenceRecord>(rec => rec.ReferenceRecord)
                        .Where(rr => rr.POName == dfltOrder.POName).And(rr => rr.Workflow == dfltWFlow.Name)
                        .List();
                    for (int i = dflRecords.Count - 1; i >= 0; i--)
                        records.Add(dflRecords[i]);
                }

                return records;
            }
            catch (Exception e) {
                log.ErrorFormat("Cannot read records from the tracing DB: {0}", e.Message);
                return new List<Record>();
            }
        }


        #region IStartInfoReader
        /// <summary>
        /// Returns null when the check is disabled, so the caller gets no operation to run. It
        /// throws while a job is running. A job that is scheduled but not yet started is replaced.
        /// </summary>
        public IOperation ReadStartInfoOp(IList<WaterMeter> waterMeters) {
            if (!tracingCfg.CheckPreviousRecords)
                return null;
            if (currentOpState == OpState.CheckPreviousRecordsRunning || currentOpState == OpState.SaveTracingRecordsRunning)
                throw new Exception("Sequence error");
            this.waterMeters = waterMeters;
            currentOpState = OpState.CheckPreviousRecordsScheduled;
            return this;
        }

        #endregion


        #region IResultsWriter Members

        /// <summary>
        /// Same rules as ReadStartInfoOp, for saving the results of a batch.
        /// </summary>
        public IOperation ProcessResultsOp(Results.Entities.Batch batch) {
            if (!tracingCfg.SaveTracingRecords)
                return null;
            if (currentOpState == OpState.CheckPreviousRecordsRunning || currentOpState == OpState.SaveTracingRecordsRunning)
                throw new Exception("Sequence error");
            this.batch = batch;
            currentOpState = OpState.SaveTracingRecordsScheduled;
            return this;
        }

        #endregion

        #region IOperation Members

        /// <summary>
        /// In any other state the state stays the same, but the flags are still reset.
        /// </summary>
        public void Start() {
            if (currentOpState == OpState.CheckPreviousRecordsScheduled)
                currentOpState = OpState.CheckPreviousRecordsRunning;
            else if (currentOpState == OpState.SaveTracingRecordsScheduled)
                currentOpState = OpState.SaveTracingRecordsRunning;
            opCompleted = false;
            anyError = false;
        }

        public Event Run() {
            log.WarnFormat("{0} : Run() : currentOp = {1}", Name, currentOpState);
            // If Start has not been called, the state is still Scheduled and Run falls through to
            // Event.None.
            if (currentOpState == OpState.CheckPreviousRecordsRunning) {
                if(tracingCfg.DebugLevel == DebugMode.NoCommunication1)
                    return Event.InfoRead;
                if (opCompleted) {
                    return anyError ? Event.InfoNotRead : Event.InfoRead;
                } else {
                    opCompleted = true;
                    // CheckPreviousRecords returns Error when no meter is enabled, so an empty or
                    // fully disabled list gives InfoNotRead.
                    if (CheckPreviousRecords(waterMeters) != Retv.OK) anyError = true;
                    return anyError ? Event.InfoNotRead : Event.InfoRead;
                }
            }
            else if (currentOpState == OpState.SaveTracingRecordsRunning) {
                // An empty batch counts as written without opening a session.
                if (tracingCfg.DebugLevel == DebugMode.NoCommunication1 || batch.WaterMeters.Count == 0)
                    return Event.ResultsWritten;
                if (opCompleted) {
                    return anyError ? Event.ErrorProcessingResults : Event.ResultsWritten;
                } else {
                    opCompleted = true;
                    if (SaveTracingRecords(batch) != Retv.OK) anyError = true;
                    // After a failed save, and only when an events database is configured, a
                    // desktop-bench error event that carries the batch number is raised. Any
                    // failure while raising it is only logged and does not change the returned
                    // event.
                    if (anyError && !string.IsNullOrEmpty(EventsDB.ConnectionString)) {
                        try {
                            NHibernate.ISession session = EventsDB.CreateSession();
                            EventsDB.LoadSubscribers(session);
                            UiBridge.Bridge.TriggerEvent(session, Name, EventClass.ErrorDesktopBench, Severity.Error, string.Format("Nepodarilo sa uložiť výsledky do sledovacej DB: Číslo dávky={0}", batch.BatchNr),
                                string.Format("Nepodarilo sa uložiť výsledky do sledovacej DB\r\nČíslo dávky = {0}", batch.BatchNr),
                                Common.SubscriberGroup.DtbOrDesktop);
                        }
                        catch (Exception exc) {
                            log.ErrorFormat("Triggering event(s) failed: {0}", exc.Message);
                        }
                    }
                    return anyError ? Event.ErrorProcessingResults : Event.ResultsWritten;
                }
            }
            else {
                return Event.None;
            }
        }

        /// <summary>
        /// Only the state is reset. opCompleted and anyError keep their values until the next
        /// Start.
        /// </summary>
        public void Stop() {
            currentOpState = OpState.None;
        }

        #endregion

        #region Tracing operation methods

        /// <summary>
        /// Returns Error only when there is no non-null enabled meter. Otherwise it returns OK,
        /// because the per-meter results go into each meter's fields and the per-meter return value
        /// is ignored. Database exceptions are not caught here and propagate out of Run.
        /// </summary>
        Retv CheckPreviousRecords(IList<WaterMeter> waterMeters) {
            Retv ret = Retv.Error;
            if (waterMeters.FirstOrDefault(x => x != null && !x.Disabled) != null) {
                using (ISession session = SessionFactory.OpenSession()) {
                    for (int i = 0; i < waterMeters.Count; i++) {
                        WaterMeter wm = waterMeters[i];
                        if (wm != null && !wm.Disabled)
                            CheckPreviousRecordOfSingleWM(session, wm);
                    }
                    ret = Retv.OK;
                }
            }
            return ret;
        }

        /// <summary>
        /// A meter is marked good (Workflow set, LastRecordIsNok false) only when all of these
        /// hold: it has a serial number, a workflow summary exists, exactly one reference record
        /// has Code1 equal to the serial, that record's Name1 and Name2 equal the summary's part
        /// names, and either PreviousWorkstepName is null or a step record for that workstep
        /// exists. In every other case the meter is marked NOK, for example with zero or two
        /// matching records. The method returns OK either way.
        /// </summary>
        Retv CheckPreviousRecordOfSingleWM(ISession session, WaterMeter wm) {
            if (!string.IsNullOrEmpty(wm.SerialNr) && ProcessData.WorkflowSummary != null) {
                IList<ReferenceRecord> refRecords = session.QueryOver<ReferenceRecord>()
                    .Where(rr => rr.Code1 == wm.SerialNr)
                    .List();
                if (refRecords.Count == 1) {
                    ReferenceRecord refRecord = refRecords[0];
                    // An empty PreviousWorkstepName gives a null prevRecord. Because empty is not
                    // null, the check below then fails.
                    StepRecord prevRecord = string.IsNullOrEmpty(ProcessData.WorkflowSummary.PreviousWorkstepName) ? null : refRecord.StepRecords.FirstOrDefault(x => x.Workstep == ProcessData.WorkflowSummary.PreviousWorkstepName);
                    if (refRecord.Name1 == ProcessData.WorkflowSummary.Part1Name && refRecord.Name2 == ProcessData.WorkflowSummary.Part2Name &&
                        (ProcessData.WorkflowSummary.PreviousWorkstepName == null || prevRecord != null && prevRecord.Workstep == ProcessData.WorkflowSummary.PreviousWorkstepName)) {
                        wm.Workflow = ProcessData.WorkflowSummary.Workflow.Name;
                        wm.LastRecordIsNok = false;
                        return Retv.OK;
                    }
                }
            }
            wm.Workflow = string.Empty;
            wm.LastRecordIsNok = true;
            return Retv.OK;
        }

        /// <summary>
        /// Returns OK without writing anything when there is no order, no workflow summary or no
        /// workstep name, so Run reports the batch as written. All meters are saved in a single
        /// transaction. Any exception rolls back the uncommitted work, is logged and gives Error,
        /// and the session is closed in every case.
        /// </summary>
        Retv SaveTracingRecords(Batch batch) {
            ITransaction transaction = null;
            ISession session = null;
            OrderInfo orderInfo = ProcessData.OrderInfo as OrderInfo;
            if (orderInfo != null && ProcessData.WorkflowSummary != null && !string.IsNullOrEmpty(ProcessData.WorkflowSummary.WorkstepName)) {
                try {
                    session = SessionFactory.OpenSession();
                    transaction = session.BeginTransaction();
                    string workplace = ProcessData.BenchInfo != null ? ProcessData.BenchInfo.TestBenchName : "TestBench";

                    // Disabled meters and meters without a serial are skipped, and SaveSingleWM2DB
                    // adds 0 for meters it refuses. For example, a batch of 5 with 1 disabled
                    // meter logs "4 of 5".
                    int nWMsSaved = 0;
                    foreach (WaterMeter wm in batch.WaterMeters)
                        if (!wm.Disabled && !string.IsNullOrEmpty(wm.SerialNr))
                            nWMsSaved += SaveSingleWM2DB(session, wm, orderInfo.POName, ProcessData.WorkflowSummary, workplace);

                    transaction.Commit();
                    session.Flush();
                    log.WarnFormat("Batch {0}: {1} of {2} watermeters written to the regular production tracing DB", batch.BatchNr, nWMsSaved, batch.WaterMeters.Count);
                }
                catch (Exception e) {
                    if (transaction != null && !transaction.WasCommitted)
                        transaction.Rollback();
                    log.ErrorFormat("Failed to write results of batch {0} to production tracing DB: {1}", batch.BatchNr, e.Message);
                    return Retv.Error;
                }
                finally {
                    if (session != null) {
                        session.Close();
                        session.Dispose();
                    }
                }
            }
            return Retv.OK;
        }

        /// <summary>
        /// Returns 1 when a step record is added. It returns 0 when the workstep name is empty or
        /// when more than one reference record has this serial; the second case is logged.
        /// </summary>
        int SaveSingleWM2DB(ISession session, WaterMeter wm, string poName, WorkflowSummary wflowSummary, string workplace) {

            if (string.IsNullOrEmpty(wflowSummary.WorkstepName))
                return 0;

            IList<ReferenceRecord> refRecords = session.QueryOver<ReferenceRecord>()
                                                                .Where(x => x.Code1 == wm.SerialNr)
                                                                .List();
            if (refRecords.Count > 1) {
                log.ErrorFormat("Multiple reference records exist: Code1 = {0}", wm.SerialNr);
                return 0;
            }

            ReferenceRecord refRecord = null;
            // An existing reference record is moved to the current order and workflow, and its
            // aux, complete and radio codes are overwritten. Its part names and Code1 are kept.
            if (refRecords.Count == 1) {
                refRecord = refRecords[0];
                refRecord.POName = poName;
                refRecord.Workflow = wflowSummary.Workflow.Name;
                refRecord.Code2 = wm.SerialNrAux;
                refRecord.Code3 = wm.CompleteSerialNr;
                refRecord.Code4 = wm.RadioAddress;
            }
            else {
                refRecord = new ReferenceRecord(poName, wflowSummary.Workflow.Name, wflowSummary.Part1Name, wm.SerialNr, wflowSummary.Part2Name, wm.SerialNrAux, wm.CompleteSerialNr, wm.RadioAddress);
            }

            // The step result is 0 when the meter passed its tests and 1 otherwise.
            StepRecord stepRecord = new StepRecord(refRecord, wflowSummary.WorkstepName, workplace, CurrentUser.UserName(), wm.PassedFromTests() ? 0 : 1);
            if (refRecord.StepRecords == null)
                refRecord.StepRecords = new List<StepRecord> { stepRecord };
            else
                refRecord.StepRecords.Add(stepRecord);

            // The reference record is saved before the step record that points to it.
            session.SaveOrUpdate(refRecord);
            session.SaveOrUpdate(stepRecord);
            return 1;
        }

        #endregion // Operation methods

    }
}
