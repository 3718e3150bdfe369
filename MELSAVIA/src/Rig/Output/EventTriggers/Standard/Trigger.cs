/*
 * Turns a finished batch of results into notifications through Bridge.TriggerEvent. A caller
 * passes the batch to ProcessResultsOp, which stores it and returns this object as the operation.
 * Start then runs Process, and Run reports Event.ResultsProcessed. Process opens one events
 * session and checks, in turn, the share of failed meters, up to five named reference flowmeters
 * against configured error limits, and selected bits of the batch error and info flags. Config
 * changes reach every instance through a static event and are copied into the held config, so
 * later batches use the new values.
 */
using System;
using MELSAVIA.Rig.Generic;
using log4net;
using log4net.Config;
using System.IO.Ports;
using NHibernate;
using MELSAVIA;
using MELSAVIA.UiBridge;
using Results.Entities;
using Common;
using MELSAVIA.Rig.GenericDevices;
using Config.Entities;
using EventsDB = Events.DB;

namespace MELSAVIA.Rig.Output.EventTriggers.Standard
    {
    public class Trigger : ComponentBase, IOperation, MELSAVIA.Rig.GenericDevices.IEventTrigger, 
        MELSAVIA.Rig.GenericDevices.IResultsProcessor
        {
        static readonly ILog log = LogManager.GetLogger(typeof(Trigger));
        /// <summary>
        /// The config cast in the constructor stays the same object for the component's life, and
        /// the change handler updates its fields in place, so the field can stay readonly.
        /// </summary>
        readonly TriggerCfg triggerCfg;
        /// <summary>
        /// Set by ProcessResultsOp and read by Start and by OnExTriggerEvent for the batch number,
        /// so ProcessResultsOp must run before Start.
        /// </summary>
        Batch batch;

        public override string ToString()
            {
            return string.Format("{0}({1})", ClassName, Cfg.ToString(-1));
            }

        /// <summary>
        /// Read again for every event rather than cached, so an EventSource set by the change
        /// handler applies to the next event.
        /// </summary>
        string src => triggerCfg.EventSource;
        

        #region Construction
        public Trigger()
            {
            }

        public Trigger(IComponentCfg cfg) : base(cfg)
            {
            // The as cast yields null for any other config type.
            triggerCfg = cfg as TriggerCfg;
            log.Warn(ToString());
            }

        public override void Initialize()
            {
            }

        /// <summary>
        /// Static, so one invocation list serves every instance of this class; each instance adds
        /// its own handler in StartChangeHandler and filters by name.
        /// </summary>
        public static event EventHandler<CfgChangeArgs> CfgChangeHandler;
        public static void OnCfgChange(object sender, CfgChangeArgs args)
            {
            if (CfgChangeHandler == null)
                return;
            // A handler that throws is logged here, and the handlers after it in the invocation
            // list are not called for this change.
            try
                {
                CfgChangeHandler(sender, args);
                }
            catch (Exception ex)
                {
                log.Error("CfgChangeHandler(...) failed", ex);
                }
            }

        public override void StartChangeHandler()
            {
            // The lambda is added on every call, so calling StartChangeHandler twice on one
            // instance applies each change twice.
            CfgChangeHandler += (sender, args) =>
                {
                TriggerCfg cfg = args.Cfg as TriggerCfg;
                // Only a TriggerCfg whose Name matches this component, sent with the CfgChange
                // command, is applied; other configs and commands are ignored.
                if ( cfg != null && cfg.Name.Equals(Name) && args.Command == CfgChangeCmd.CfgChange )
                    {
					// Fields are copied one by one because triggerCfg is readonly; any field not
					// listed here keeps its old value.
					triggerCfg.EventSource = cfg.EventSource;
					triggerCfg.FailedWMsPct = cfg.FailedWMsPct;
					triggerCfg.Mid1Name = cfg.Mid1Name;
					triggerCfg.Mid1ErrAfterCorr = cfg.Mid1ErrAfterCorr;
					triggerCfg.Mid1Err = cfg.Mid1Err;
					triggerCfg.Mid2Name = cfg.Mid2Name;
					triggerCfg.Mid2ErrAfterCorr = cfg.Mid2ErrAfterCorr;
					triggerCfg.Mid2Err = cfg.Mid2Err;
					triggerCfg.Mid3Name = cfg.Mid3Name;
					triggerCfg.Mid3ErrAfterCorr = cfg.Mid3ErrAfterCorr;
					triggerCfg.Mid3Err = cfg.Mid3Err;
					triggerCfg.Mid4Name = cfg.Mid4Name;
					triggerCfg.Mid4ErrAfterCorr = cfg.Mid4ErrAfterCorr;
					triggerCfg.Mid4Err = cfg.Mid4Err;
					triggerCfg.Mid5Name = cfg.Mid5Name;
					triggerCfg.Mid5ErrAfterCorr = cfg.Mid5ErrAfterCorr;
					triggerCfg.Mid5Err = cfg.Mid5Err;
					triggerCfg.E1 = cfg.E1;
					triggerCfg.E2 = cfg.E2;
					triggerCfg.E3 = cfg.E3;
					triggerCfg.E4 = cfg.E4;
					triggerCfg.E5 = cfg.E5;
					triggerCfg.E6 = cfg.E6;
					triggerCfg.E7 = cfg.E7;
					triggerCfg.E8 = cfg.E8;
					triggerCfg.E9 = cfg.E9;
					triggerCfg.E10 = cfg.E10;
					triggerCfg.E11 = cfg.E11;
					triggerCfg.E12 = cfg.E12;
					triggerCfg.E13 = cfg.E13;
					triggerCfg.E14 = cfg.E14;
					triggerCfg.E15 = cfg.E15;
					triggerCfg.E16 = cfg.E16;
					triggerCfg.E21 = cfg.E21;
					triggerCfg.E36 = cfg.E36;
                    }
                return;
                };
            }
        #endregion


        #region IResultsProcessor implementation
        /// <summary>
        /// Does no work itself: it keeps the batch and returns this object, so the caller's Start
        /// runs Process on it.
        /// </summary>
        public IOperation ProcessResultsOp(Batch batch)
            {
            this.batch = batch;
            return this;
            }

        public void Start()
            {
            Process(batch);
            }

        public Event Run()
            {
            return Event.ResultsProcessed;
            }

        public void Stop()
            {
            }
        #endregion

        private void Process(Batch batch)
            {
            // A null batch or a missing or empty meter list produces no events and opens no
            // session.
            if ( batch == null || batch.WaterMeters == null || batch.WaterMeters.Count == 0 )
                return;
            try
                {
                // One session serves every event of this batch, and subscribers are loaded into it
                // before any event is triggered.
                var session = EventsDB.CreateSession();
                EventsDB.LoadSubscribers(session);

                #region Process failed meters
                // A percentage of zero or less turns this check off.
                if ( triggerCfg.FailedWMsPct > 0 )
                    {
                    int nFailed = batch.FailedMetersCount();
                    int nPassed = batch.PassedMetersCount();
                    // Compares without dividing. Example: with a limit of 20, 3 failed and 12
                    // passed give 300 >= 300, so the warning fires, while 2 failed and 13 passed
                    // give 200 < 300, so it does not. When both counts are zero, 0 >= 0 holds and
                    // the warning fires.
                    if ( 100 * nFailed >= triggerCfg.FailedWMsPct * (nFailed + nPassed) )
                        {
                        Bridge.TriggerEvent( session,
                            src,
                            EventClass.Results, Severity.Warning,
                            "Príliš veľa chybných kusov v jednej dávke",
                            string.Format("Číslo dávky: {0}\r\nspolu {1} kusov, dobrých {2} ks., chybných {3} ks.",
                                            batch.BatchNr, nPassed + nFailed, nPassed, nFailed ),
                            SubscriberGroup.Management );
                        }
                    }
                #endregion
                #region Check test measurements
                // The three arrays are parallel: index i holds the name, the raw error limit and
                // the after-correction limit of reference slot i+1.
                string[] midNames = new string[] {
                    triggerCfg.Mid1Name, triggerCfg.Mid2Name, triggerCfg.Mid3Name, triggerCfg.Mid4Name, triggerCfg.Mid5Name
                    };
                double[] midErrs = new double[] {
                    triggerCfg.Mid1Err, triggerCfg.Mid2Err, triggerCfg.Mid3Err, triggerCfg.Mid4Err, triggerCfg.Mid5Err
                    };
                double[] midErrsAfCorr = new double[] {
                    triggerCfg.Mid1ErrAfterCorr, triggerCfg.Mid2ErrAfterCorr, triggerCfg.Mid3ErrAfterCorr, triggerCfg.Mid4ErrAfterCorr, triggerCfg.Mid5ErrAfterCorr
                    };
                for ( int i = 0; i < midNames.Length; i++ )
                    {
                    // A null or empty name leaves that slot unchecked.
                    if ( !string.IsNullOrEmpty( midNames[i] ) )
                        {
                        foreach ( var t in batch.TestRslts )
                            {
                            // Every test result for the named flowmeter is checked, so one batch
                            // can raise several alarms for the same slot.
                            if ( t.RefFlowmeter() == midNames[i] )
                                {
                                // The corrected error is computed here from ConstMasterCorr and
                                // ConstMaster, while the raw error below is read directly from
                                // ErrorMaster.
                                var err = Formulas.ErrorFromVolumes(t.ConstMasterCorr,t.ConstMaster);
                                // Both comparisons are signed and inclusive: an error equal to its
                                // limit alarms, and the two checks are independent, so one result
                                // can raise two alarms.
                                if ( err >= midErrsAfCorr[i] )
                                    {
                                    Bridge.TriggerEvent( session,
                                        src,
                                        EventClass.HW, Severity.Alarm,
                                        string.Format("Príliš veľká chyba merača prietoku {0} po KOREKCII oproti váhe", midNames[i] ),
                                        string.Format("Číslo dávky: {0}\r\nPrietokomer: {1}\r\nRelatívna chyba po korekcii: {2}%\r\nMax. dovolená chyba: {3}%",
                                                            batch.BatchNr, midNames[i], MELSAVIA.Utils.DoubleToStr( err, 3 ), midErrsAfCorr[i] ),
                                        SubscriberGroup.Operator );
                                    }
                                if ( t.ErrorMaster >= midErrs[i] )
                                    {
                                    Bridge.TriggerEvent( session,
                                        src,
                                        EventClass.HW, Severity.Alarm,
                                        string.Format("Príliš veľká chyba merača prietoku {0} oproti váhe", midNames[i] ),
                                        string.Format("Číslo dávky: {0}\r\nPrietokomer: {1}\r\nRelatívna chyba: {2}%\r\nMax. dovolená chyba: {3}%",
                                                            batch.BatchNr, midNames[i], MELSAVIA.Utils.DoubleToStr( t.ErrorMaster, 3 ), midErrs[i] ),
                                        SubscriberGroup.Operator );
                                    }
                                }
                            }
                        }
                    }
                #endregion
                #region Process flags
                // Both flag sets are read once and shared by all the enabled checks below.
                long rErrs = batch.ErrorFlags();
                long rInfs = batch.InfoFlags();
                // Only flags switched on in the config are examined; each number is the 1-based
                // bit position that OnExTriggerEvent tests.
                if ( triggerCfg.E1 ) OnExTriggerEvent( session, rErrs, rInfs, 1 );
                if ( triggerCfg.E2 ) OnExTriggerEvent( session, rErrs, rInfs, 2 );
                if ( triggerCfg.E3 ) OnExTriggerEvent( session, rErrs, rInfs, 3 );
                if ( triggerCfg.E4 ) OnExTriggerEvent( session, rErrs, rInfs, 4 );
                if ( triggerCfg.E5 ) OnExTriggerEvent( session, rErrs, rInfs, 5 );
                if ( triggerCfg.E6 ) OnExTriggerEvent( session, rErrs, rInfs, 6 );
                if ( triggerCfg.E7 ) OnExTriggerEvent( session, rErrs, rInfs, 7 );
                if ( triggerCfg.E8 ) OnExTriggerEvent( session, rErrs, rInfs, 8 );
                if ( triggerCfg.E9 ) OnExTriggerEvent( session, rErrs, rInfs, 9 );
                if ( triggerCfg.E10 ) OnExTriggerEvent( session, rErrs, rInfs, 10 );
                if ( triggerCfg.E11 ) OnExTriggerEvent( session, rErrs, rInfs, 11 );
                if ( triggerCfg.E12 ) OnExTriggerEvent( session, rErrs, rInfs, 12 );
                if ( triggerCfg.E13 ) OnExTriggerEvent( session, rErrs, rInfs, 13 );
                if ( triggerCfg.E14 ) OnExTriggerEvent( session, rErrs, rInfs, 14 );
                if ( triggerCfg.E15 ) OnExTriggerEvent( session, rErrs, rInfs, 15 );
                if ( triggerCfg.E16 ) OnExTriggerEvent( session, rErrs, rInfs, 16 );
                if ( triggerCfg.E21 ) OnExTriggerEvent( session, rErrs, rInfs, 21 );
                if ( triggerCfg.E36 ) OnExTriggerEvent( session, rErrs, rInfs, 36 );
                #endregion
                }
            catch (Exception ex)
                {
                // Only the message is logged, and any events not yet triggered for this batch are
                // skipped.
                log.ErrorFormat("Triggering event(s) failed: {0}", ex.Message );
                }
            }

        void OnExTriggerEvent( ISession session, long eFlags, long iFlags, int x )
            {
            // x is 1-based: E1 tests bit 0, E21 tests bit 20, and E36 tests bit 35, which needs
            // the 64-bit shift.
            long mask = 1L << (x-1);
            Severity serv;
            // An error bit takes precedence: when both sets have the bit, one Alarm is sent and no
            // Warning.
            if ( (eFlags & mask) != 0 ) serv = Severity.Alarm;
            else if ( (iFlags & mask) != 0 ) serv = Severity.Warning;
            else return;
            string exName = string.Format("E{0}", x);
            // The batch number comes from the batch field, so this relies on ProcessResultsOp
            // having stored the batch being processed.
            Bridge.TriggerEvent( session,
                src,
                EventClass.Registry, serv,
                string.Format("Príznak chyby procesu E{0} je aktívny",x),
                string.Format("Číslo dávky: {0}\r\n{1}", batch.BatchNr, exName ),
                SubscriberGroup.Management );
            }
        }



    }
