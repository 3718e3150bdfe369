/*
 * Writes the results of a finished test batch into a sectioned key=value text log, one file per
 * batch, and reports success or failure as a sequence event. ProcessResultsOp stores the batch and
 * builds the file path from the batch start time, Start clears the error flags, Run creates the
 * file and calls WriteLogsToDisk, and Stop frees the writer for the next batch. WriteLogsToDisk
 * emits the header, per-meter, test-data and general sections, and calls WriteOneToDisk once for
 * each logged test. When writing fails and an events database is configured, Run raises an urgent
 * event through the bridge.
 */
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using log4net;
using Results.Entities;
using Results.Output;
using Common;
using MELSAVIA.Rig.Generic;
using MELSAVIA.UiBridge;
using Utils = Common.Utils;
using NHibernate;
using SharedDatabase;
using MELSAVIA.Rig.GenericDevices;
using MELSAVIA.Rig.Output.DB.AlrenoOracle;
using MELSAVIA.Rig.Sequences;
using EventsDB = Events.DB;

namespace MELSAVIA.Rig.Output.FileWriters.IperlLogger
{
    public class Writer : ComponentBase, IOperation, IResultsWriter
    {
        static readonly ILog log = LogManager.GetLogger(typeof(Writer));

        /// <summary>
        /// Only two states exist: None accepts a new ProcessResultsOp, and WriteResults makes Run
        /// do its work; Stop is the only way back to None after a batch.
        /// </summary>
        enum CurrentOp { None, WriteResults }
        /// <summary>
        /// Set only by the configuring constructor; it stays null when the parameterless
        /// constructor is used or the config is of another type, and GetLogFileName then throws,
        /// which ProcessResultsOp turns into an empty fileName.
        /// </summary>
        private WriterCfg writerCfg;
        private CurrentOp currentOp = CurrentOp.None;
        /// <summary>
        /// Guards against writing the file twice while Run is polled; Start clears it and Run sets
        /// it after the first attempt, whatever its outcome.
        /// </summary>
        private bool opCompleted = false;
        /// <summary>
        /// Accumulates any failure of the current batch; Run picks its return event from this flag.
        /// </summary>
        private bool anyError = false;
        private Batch batch;
        /// <summary>
        /// Empty string marks a path that could not be built, which Run treats as an error without
        /// touching the disk.
        /// </summary>
        private string fileName;

        public override string ToString() { return $"{ClassName}({Cfg.ToString(-1)})"; }

        public Writer() { }

        public Writer(IComponentCfg cfg) : base(cfg)
        {
            // The as-cast yields null rather than throwing when cfg is not a WriterCfg.
            writerCfg = cfg as WriterCfg;
        }

        public override void Initialize()
        {
            // Resets the state so the first ProcessResultsOp after initialization is accepted.
            currentOp = CurrentOp.None;
            log.FatalFormat("{0} initialized: {1}", Name, this);
        }

        /// <summary>
        /// Each enabled folder level is created before it is appended to, so every directory in the
        /// returned path exists. Example with all three levels on and a start time of day 7, month
        /// 3, 09:05: the path becomes the root, then the year folder, then 03\, then 07\, and ends
        /// in 09_05.log.
        /// </summary>
        private string GetLogFileName(DateTime time)
        {
            // contruct a path to write to: root path (desig.cfg) + sub-paths (from time)

            var path = writerCfg.DestinationPath;

            // root
            Directory.CreateDirectory(path);

            // year folder
            if (writerCfg.YearFolders)
            {
                // Parts are joined with no separator, so DestinationPath must already end in a
                // backslash for the year folder to land inside it.
                path = $"{path}{time.Year.ToString()}\\";
                Directory.CreateDirectory(path);
            }

            // month folder
            if (writerCfg.MonthFolders)
            {
                // D2 pads to two digits, so month 3 gives folder 03 and folders sort in calendar
                // order.
                path = $"{path}{time.Month.ToString("D2")}\\";
                Directory.CreateDirectory(path);
            }

            // day folder
            if (writerCfg.DayFolders)
            {
                path = $"{path}{time.Day.ToString("D2")}\\";
                Directory.CreateDirectory(path);
            }
            // add file name
            path = $"{path}{time.Hour.ToString("D2")}_{time.Minute.ToString("D2")}.log";

            // The name holds only hour and minute, so two batches starting in the same minute in
            // the same folder get the same path, and File.Create in Run truncates the earlier
            // file.
            return path;
        }

        /// <summary>
        /// Arms the writer for one batch and returns itself as the operation the sequence will
        /// drive through Start, Run and Stop.
        /// </summary>
        public IOperation ProcessResultsOp(Batch batch)
        {
            // A second call before Stop is rejected, so one batch can never replace another that
            // is still being written.
            if (currentOp != CurrentOp.None) throw new Exception("Sequence error");
            this.batch = batch;
            currentOp = CurrentOp.WriteResults;
            try
            { fileName = GetLogFileName(batch.StartTime); }
            catch
            {
                // Any exception from path building or directory creation is swallowed here; Run
                // later sees the empty name and reports ErrorProcessingResults.
                fileName = string.Empty;
                log.Error($"Unable to create IperlLogger file name");
            }
            return this;
        }

        /// <summary>
        /// Clears only the flags; the batch and fileName from ProcessResultsOp are kept, so
        /// ProcessResultsOp must come first.
        /// </summary>
        public void Start()
        {
            opCompleted = false;
            anyError = false;
        }
        /// <summary>
        /// Returns Event.None unless a batch is armed; otherwise it returns ResultsWritten or
        /// ErrorProcessingResults.
        /// </summary>
        public Event Run()
        {
            if (currentOp == CurrentOp.WriteResults)
            {
                // A batch with no meters counts as written at once: no file is created and no
                // event is raised.
                if (batch.WaterMeters.Count == 0) return Event.ResultsWritten;

                if (!opCompleted)
                {
                    if (!string.IsNullOrEmpty(fileName))
                    {
                        log.Warn($"{Name} : Going to write Iperl Log to file {fileName}");

                        // The outer try catches failures of File.Create itself, such as a missing
                        // folder or denied access; the inner one catches failures while formatting
                        // and writing lines.
                        try
                        {
                        using (TextWriter logger = new StreamWriter(File.Create(fileName)))
                        {
                            // write
                            try
                            {
                                // The || keeps an error already recorded; a Retv other than OK
                                // from WriteLogsToDisk counts as an error even though no exception
                                // was thrown, and the success message below is still logged.
                                anyError = anyError || WriteLogsToDisk(logger, batch) != Retv.OK;
                                logger.Flush();
                                // Close here flushes the stream before the success message is
                                // logged; the using block then disposes the already closed writer.
                                logger.Close();
                                log.Warn($"{Name} : Batch #{batch.BatchNr} written OK");
                            }
                            catch (Exception ex)
                            {
                                anyError = true;
                                log.Warn($"{Name} : Failed to write batch #{batch.BatchNr}: {ex.Message}");
                            }
                        }
                        }
                        catch (Exception ex)
                        {
                            anyError = true;
                            log.Warn($"{Name} : Failed to write batch #{batch.BatchNr}: {ex.Message}");
                        }
                    }
                    else
                    {
                        // No usable path means nothing can be written, so the batch counts as
                        // failed.
                        anyError = true;
                    }

                    // Set on every path through the block, so later Run calls skip the file work
                    // and only repeat the error handling and return.
                    opCompleted = true;
                }

                // in case we couldn't write to spool, events subscribed later on cannot be used so we try event log
                if (anyError && !string.IsNullOrEmpty(EventsDB.ConnectionString))
                {
                    try
                    {
                        // A fresh session is opened and subscribers are loaded before triggering,
                        // so the event reaches the LOG_SCHRAUBE group with urgent severity and the
                        // batch number in both texts.
                        ISession session = EventsDB.CreateSession();
                        EventsDB.LoadSubscribers(session);
                        Bridge.TriggerEvent(session, Name, EventClass.IperlLogger, Severity.S2Urgent,
                            $"Nepodarilo sa uložiť logy pre WZ Datenbank: Číslo dávky={batch.BatchNr}",
                            $"Nepodarilo sa uložiť logy pre WZ Datenbank\r\n" +
                            $"Číslo dávky = {batch.BatchNr}", SubscriberGroup.LOG_SCHRAUBE);
                    }
                    catch (Exception ex)
                    {
                        // A failure to raise the event is only logged; the return value below
                        // still reflects the write error alone.
                        log.ErrorFormat("Triggering event(s) failed: {0}", ex.Message);
                    }
                }

                if (!anyError) { return Event.ResultsWritten; }
                else { return Event.ErrorProcessingResults; }
            }
            return Event.None;
        }
        public void Stop()
        {
            currentOp = CurrentOp.None;
        }

        /// <summary>
        /// Returns Retv.Error before writing any line when no usable meter or test list exists or
        /// when the first meter lacks a logged test result; the stream is then left empty. Tests
        /// whose PruefungsNrLog is 0 are skipped in every section.
        /// </summary>
        public Retv WriteLogsToDisk(TextWriter logger, Batch batch)
        {
            //Data from the meter (first meter “with data”)
            WaterMeter firstActiveMeter = batch.WaterMeters.FirstOrDefault(x => x != null && !x.Disabled && x.WaterMeterData != null);
            // The first meter that is not null, not disabled and has WaterMeterData supplies the
            // header data and the test-data section for the whole batch.
            if (firstActiveMeter == null)
            {
                log.Error($"Not a single watermeter in the batch");
                return Retv.Error;
            }
            WaterMeterData wmData = firstActiveMeter.WaterMeterData;

			AlrenoTestInfo[] completeTestInfos = ProcessData.CompleteTestInfos;
			// The cached test list is rebuilt from the current procedure when the Oracle DB is in
			// Based_on_procedure mode, or when nothing is cached but a procedure exists.
			if ((ProcessData.OracleDB != null && ProcessData.OracleDB.DesigMode == DesigMode.Based_on_procedure) || (completeTestInfos == null && StateMachine.Procedure != null))
			{
				completeTestInfos = AlrenoTestInfo.CreateFromProcedure(StateMachine.Procedure);
			}
			if (completeTestInfos == null)
			{
				log.Error($"CompleteTestInfos is null");
				return Retv.Error;
			}

			// this doesn't NEED to be cached within the sequence, it's how the data was structured in the old MPC but we could get it anywhere
			log.Warn("Using CompleteTestInfos:");
            // Dumps every test mapping to the log so the numbers and labels used in the file can
            // be checked afterwards.
            foreach (var sti in completeTestInfos) log.WarnFormat("   Test={0} PrfNrDB={1} QBzDB={2} PrfNrOpto={3} QBzOpto={4} PrfNrLog={5} QBzLog={6} Range={7}", sti.TestName, sti.PruefungsNrDB, sti.QBezeichnungDB, sti.PruefungsNrOpto, sti.QBezeichnungOpto, sti.PruefungsNrLog, sti.QBezeichnungLog, sti.Range);
            // Indexed in step with completeTestInfos; entries for skipped tests stay null.
            MeterTestRslt[] resultsForFlowRates = new MeterTestRslt[completeTestInfos.Length];
            double totalTargetTime = 0;
            int maxPruefungsNr = 0;
            for (int i = 0; i < completeTestInfos.Length; i++)
            {
                if (completeTestInfos[i].PruefungsNrLog != 0)
                {
                    // Negative log numbers count by absolute value, so -7 and 7 both raise the
                    // maximum to 7.
                    if (Math.Abs(completeTestInfos[i].PruefungsNrLog) > maxPruefungsNr) { maxPruefungsNr = Math.Abs(completeTestInfos[i].PruefungsNrLog); }
                    resultsForFlowRates[i] = firstActiveMeter.GetMeterTestRslt(completeTestInfos[i].TestName);
                    // Gesamtprüfzeit is the sum of the target times of all logged tests of the
                    // first meter.
                    if (resultsForFlowRates[i] != null) { totalTargetTime += resultsForFlowRates[i].TargetTime(); }
                    else 
                    {
                        log.ErrorFormat("Missing test result for test {0}", completeTestInfos[i].TestName);
                        // Any missing result aborts the whole file, not only that test's entries.
                        return Retv.Error; 
                    }
				}
            }

            // Warning: Do not change formatting of the numbers - never add thousand separators
            logger.WriteLine("[Wasserzähler-Daten]");
            // Rounds the highest test number up to a bucket of 5, 10, 15 or 20: 0 to 5 gives 5, 6
            // to 10 gives 10, 12 gives 15, and anything above 15 gives 20.
            logger.WriteLine($"PruefPunkte={(maxPruefungsNr > 15 ? 20 : (maxPruefungsNr > 10 ? 15 : (maxPruefungsNr > 5 ? 10 : 5)))}");
            logger.WriteLine($"Typ={batch.ProcedureName}");
            logger.WriteLine($"MetroKlasse={wmData.MetrologicalClass}");
            logger.WriteLine($"Zulassungszeichen={wmData.ApprovalInfo}");
            // Program.AltCulture sets the decimal separator for formatted numbers, while the
            // hard-coded literals in this file already use a comma.
            logger.WriteLine($"Qn={wmData.Q3_Qn.ToString("F1", Program.AltCulture)}");
            logger.WriteLine($"Impulsrate=1");
            logger.WriteLine($"WZid={wmData.WMTypeId}");
            logger.WriteLine($"RevWzTyp={firstActiveMeter.WMTypeRevision}");
            logger.WriteLine($"RevPruefstandWzTyp=2");
            for (int i = 0; i < completeTestInfos.Length; i++)
            {
                if (completeTestInfos[i].PruefungsNrLog != 0)
                {
                    // Positive numbers are padded to two digits and negatives keep their sign: 3
                    // gives 03, 12 gives 12, -2 gives -2; this suffix keys every per-test entry.
                    string sNr = (completeTestInfos[i].PruefungsNrLog).ToString(completeTestInfos[i].PruefungsNrLog > 0? "D2" : "D1");
                    string qBez = completeTestInfos[i].QBezeichnungLog;

                    MeterTestRslt mtr = resultsForFlowRates[i];
                    bool range100_110 = completeTestInfos[i].Range == Range.R100_110;
                    if (mtr != null)
                    {
                        // The flow written is the midpoint of the test's flow band, converted to
                        // cubic metres per hour; Qfrom 1.0 and Qto 1.4 in those units give 1.2.
                        logger.WriteLine($"Durchfluss{sNr}={Units.ConvertTo(Unit.CubicMeterPerHour, (mtr.Qfrom() + mtr.Qto()) / 2).ToString("F1", Program.AltCulture)}");
                        logger.WriteLine($"Prüfzeit{sNr}={mtr.TargetTime().ToString("F0")}");
                        // The 100_110 range writes 1 with bounds 100 and 110; every other range
                        // writes 0 with bounds 90 and 100.
                        logger.WriteLine($"Prüfbereich100_110{sNr}={(range100_110 ? 1 : 0)}");
                        logger.WriteLine($"PrüfbereichMin{sNr}={(range100_110 ? 100 : 90)}");
                        logger.WriteLine($"PrüfbereichMax{sNr}={(range100_110 ? 110 : 100)}");
                        logger.WriteLine($"QBezeichnung{sNr}={qBez}");
                        // Only tests with positive log numbers get error limits.
                        if (completeTestInfos[i].PruefungsNrLog > 0)
                        {
                            // The limits are narrowed by the measurement uncertainty: ErrLimHi 2.0
                            // and Uncertainty 0.3 give 1.7, and ErrLimLo -2.0 gives -1.7.
                            logger.WriteLine($"PosFehlergrenze{sNr}={(mtr.ErrLimHi() - mtr.Uncertainty()).ToString("F1", Program.AltCulture)}");
                            logger.WriteLine($"NegFehlergrenze{sNr}={(mtr.ErrLimLo() + mtr.Uncertainty()).ToString("F1", Program.AltCulture)}");
                            logger.WriteLine($"PosFehlergrenzeWarm{sNr}=0,0");
                            logger.WriteLine($"NegFehlergrenzeWarm{sNr}=0,0");
                        }
                    }
                    else
                    {
                        logger.WriteLine($"Durchfluss{sNr}=0,0");
                        logger.WriteLine($"Prüfzeit{sNr}=0");
                        logger.WriteLine($"Prüfbereich100_110{sNr}=0");
                        logger.WriteLine($"PrüfbereichMin{sNr}=0");
                        logger.WriteLine($"PrüfbereichMax{sNr}=0");
                        logger.WriteLine($"QBezeichnung{sNr}=");
                    }
                }
            }
            logger.WriteLine($"GetriebeImpulse=2,000");
            logger.WriteLine($"OptikAufsetzen=0");
            logger.WriteLine($"Warm_Kalt=0");
            logger.WriteLine($"Füllzeit=0");
            logger.WriteLine($"EvakVorneZeit=0");
            logger.WriteLine($"EvakHintenZeit={0}");
            logger.WriteLine($"Spüllzeit={0}");
            logger.WriteLine($"Spüldurchfluss={0}");
            logger.WriteLine($"Abpresszeit={0}");
            logger.WriteLine($"Abpressdruck={0}");
            logger.WriteLine($"Entwässerzeit={0}");
            logger.WriteLine($"DinA4_Format={0}");
            logger.WriteLine($"Netzwerk_Format={0}");
            logger.WriteLine($"Zählernr_Format={0}");
            logger.WriteLine($"WZ_Gruppe=24");
            logger.WriteLine($"MittelwertTiefe={0}");
            logger.WriteLine($"EndKriterium={0}");
            logger.WriteLine($"Justieren={1}");
            logger.WriteLine($"Bemerkung=");
            // F0 rounds the summed target time to whole units with no separators.
            logger.WriteLine($"Gesamtprüfzeit={totalTargetTime.ToString("F0")}");
            logger.WriteLine($"Gegenprüfung={0}");
            logger.WriteLine($"Geändert_von={6}");
            // This timestamp is the time of writing, not a time taken from the batch.
            logger.WriteLine($"Geändert_am={DateTime.Now:dd.MM.yyyy HH:mm:ss}");
            // One Zählerdaten section per batch slot, in list order, including null and flagged
            // slots.
            for (int i = 0; i < batch.WaterMeters.Count; i++)
            {
                WaterMeter iWm = batch.WaterMeters[i];
                // A null slot, or a meter with any bit of mask 0x0E000000 set in ErrorFlags, gets
                // a stub section marked not tested.
                if (iWm == null || ((iWm.ErrorFlags & 0x0E000000L) != 0))
                {
                    logger.WriteLine();
                    // A null slot has no position, so its one-based index in the list is used
                    // instead: the third slot gives Zählerdaten_3.
                    logger.WriteLine($"[Zählerdaten_{iWm?.WMPosition ?? i + 1}]");
                    logger.WriteLine("geprüft=0");
                }
                else
                {
                    // A meter is marked tested only when it has a result for every logged test;
                    // one gap turns its whole section into a stub.
                    bool missingTestRslt = false;
                    MeterTestRslt[] mtrForFlowRates = new MeterTestRslt[completeTestInfos.Length];
                    for (int j = 0; j < completeTestInfos.Length; j++)
                    {
                        if (completeTestInfos[j].PruefungsNrLog != 0)
                        {
                            mtrForFlowRates[j] = iWm.GetMeterTestRslt(completeTestInfos[j].TestName);
                            if (mtrForFlowRates[j] == null)
                            {
                                missingTestRslt = true;
                            }
                        }
                    }
                    logger.WriteLine();
                    logger.WriteLine($"[Zählerdaten_{iWm.WMPosition}]");
                    if (missingTestRslt)
                    {
                        logger.WriteLine("geprüft=0");
                    }
                    else
                    {
                        logger.WriteLine("geprüft=1");
                        logger.WriteLine($"Zählernummer=");
                        logger.WriteLine($"FertigsNr={iWm.SerialNr}");
                        logger.WriteLine($"bestanden={(iWm.Passed ? 1 : 0)}");
                        logger.WriteLine($"Prüfflag={iWm.HydrPruefung}");
                        logger.WriteLine($"FestWertWZ=0");
                        logger.WriteLine($"Dicht=1");
                        logger.WriteLine($"PrüfIndex={iWm.Pruefindex}");
                        logger.WriteLine($"GeprüftIndex=1");
                        for (int j = 0; j < completeTestInfos.Length; j++)
                        {
                            if (completeTestInfos[j].PruefungsNrLog != 0)
                            {
                                MeterTestRslt mtr = mtrForFlowRates[j];
                                string sNr = (completeTestInfos[j].PruefungsNrLog).ToString(completeTestInfos[j].PruefungsNrLog > 0? "D2" : "D1");
                                if (mtr != null)
                                {
                                    logger.WriteLine($"Q{sNr}bestanden=1");
                                    // The measured flow is converted to cubic metres per hour and
                                    // formatted through Utils.DoubleToStr with 5 and true as
                                    // arguments.
                                    logger.WriteLine($"Durchfluss{sNr}={Utils.DoubleToStr(Units.ConvertTo(Unit.CubicMeterPerHour, mtr.Flow()), 5, true)}");
									logger.WriteLine($"Fehler{sNr}={mtr.Error.ToString(Program.AltCulture)}");
                                    logger.WriteLine($"ZeitImpulse{sNr}={mtr.TestTime.ToString(Program.AltCulture)}");
                                    logger.WriteLine($"Impulse{sNr}={0}");
                                    logger.WriteLine($"Volumen{sNr}={mtr.VolumeMeter.ToString(Program.AltCulture)}");
                                    // The corrected error is written with the same value as the
                                    // plain error.
                                    logger.WriteLine($"KorrFehler{sNr}={mtr.Error.ToString(Program.AltCulture)}");
                                    logger.WriteLine($"KorrDurchfluss{sNr}={0}");
                                    // The corrected-pass flag comes from the result's own Passed
                                    // value, while the Q..bestanden line above is always 1 for a
                                    // written result.
                                    logger.WriteLine($"Q{sNr}KorrBestanden={(mtr.Passed ? 1 : 0)}");
                                    logger.WriteLine($"Anfangsstand{sNr}=" + mtr.VolumeStart.ToString(Program.AltCulture));
                                    logger.WriteLine($"Endstand{sNr}=" + mtr.VolumeEnd.ToString(Program.AltCulture));
                                    logger.WriteLine($"QMittelwert{sNr}={Utils.DoubleToStr(Units.ConvertTo(Unit.CubicMeterPerHour, mtr.Flow()), 5, true)}");
                                    logger.WriteLine($"QStandardAbweichung{sNr}={0}");
                                    logger.WriteLine($"ImpedanzMittelwert{sNr}=0,00000");
                                    logger.WriteLine($"AusfallGrund{sNr}={0}");
                                }
                            }
                        }
                        logger.WriteLine($"AusfallGrundGesamt={0}");
                        logger.WriteLine($"AuftragNum={iWm.PurchaseOrder}");
                        logger.WriteLine($"MaterialNum={38140500}");
                        logger.WriteLine($"Prefix=8SEN");
                        logger.WriteLine($"Suffix=");
                        logger.WriteLine($"Palette={0}");
                        logger.WriteLine($"Umkarton={0}");
                        logger.WriteLine($"ZNr_komplett=");
                        logger.WriteLine($"OptikBewertung=0,00000");
                        logger.WriteLine($"IdProduziert={0}");
                        logger.WriteLine($"Calibration_alt={0}");
                        logger.WriteLine($"Calibration={0}");
                        logger.WriteLine($"Firmware={string.Empty}");
                        logger.WriteLine($"FlexFlowFehler={0}");
                        logger.WriteLine($"FlexFlowAuftrag={0}");
                        logger.WriteLine($"JustierWert=0,2");
                        logger.WriteLine($"Corrected2Hz={0}");
                        logger.WriteLine($"Q2Corrected={0}");
                        logger.WriteLine($"Q2CorrectionRight={0}");
                        logger.WriteLine($"Q2CorrectionLeft={0}");
                        logger.WriteLine($"Q2CorrectionFlowRight={0}");
                        logger.WriteLine($"FlowDirectionRight=1");
                        // Position repeats the number already used in the section header.
                        logger.WriteLine($"Position={iWm.WMPosition}");
                    }
                }
            }
            // Please keep formatting even in case of invalid meter results
            logger.WriteLine();
            logger.WriteLine($"[Prüfdaten]");
            logger.WriteLine($"Startzeit={batch.StartTime.ToString("HH:mm:ss")}");
            logger.WriteLine($"Endezeit={batch.EndTime.ToString("HH:mm:ss")}");
            logger.WriteLine($"Datum={batch.StartTime.ToString("dd.MM.yyyy")}");
            // The batch duration in seconds is written unformatted, so fractional seconds can
            // appear.
            logger.WriteLine($"GesamtDauer={(batch.EndTime - batch.StartTime).TotalSeconds}");
            logger.WriteLine($"Dichtprüfung={0}");
            // Per-test rig data comes from the first active meter's TestRslt, looked up through
            // GetTestRslt rather than the meter result used above.
            foreach (AlrenoTestInfo sti in completeTestInfos)
            {
                if (sti.PruefungsNrLog != 0)
                {
                    string sNr = (sti.PruefungsNrLog).ToString(sti.PruefungsNrLog > 0 ? "D2": "D1");
                    // A test without such a result is only marked not tested; this does not fail
                    // the file.
                    TestRslt tr = firstActiveMeter.GetTestRslt(sti.TestName);
                    if (tr != null)
                    {
                        logger.WriteLine($"Q{sNr}_geprüft=1");
                        WriteOneToDisk(logger, sNr, tr);
                    }
                    else
                    {
                        logger.WriteLine($"Q{sNr}_geprüft=0");
                    }
                }
            }
            logger.WriteLine($"FüllenDruck=0");
            logger.WriteLine($"EvakVorneDruck=0");
            logger.WriteLine($"EvakHintenDruck=0");
            logger.WriteLine($"Spüldurchfluss=0");
            logger.WriteLine($"AbpressDruck=0");
            logger.WriteLine($"AbpressDruckVorne=0");
            logger.WriteLine($"AbpressDruckBeginn=0");
            logger.WriteLine($"EntwässernDruck=0");
            logger.WriteLine($"ZaehlwerktestAnfang={0}");
            logger.WriteLine($"ZaehlwerktestEnde={0}");
            logger.WriteLine($"ZaehlwerktestImpulse={0}");
            logger.WriteLine($"MeldungZaehler={0}");
            // Warning: Please keep values here form [allgemein] section - other applications parse this to create files
            logger.WriteLine();
            // The general section closes the file; its keys keep fixed names and order because
            // other applications parse them.
            logger.WriteLine($"[allgemein]");
            logger.WriteLine($"Prüfer={batch.UserName}");
            logger.WriteLine($"PrüferID={batch.UserNumber}");
            logger.WriteLine($"AuftragKompakt={0}");
            logger.WriteLine($"VariantenCode=IP");
            logger.WriteLine($"SollStückzahl=3");
            logger.WriteLine($"IstStückzahl=3");
            logger.WriteLine($"Bemerkung=§");
            logger.WriteLine($"BetriebsArt=3");
            logger.WriteLine($"BuchstabenVorEtikett=8SEN01");
            logger.WriteLine($"BuchstabenNachEtikett=");
            logger.WriteLine($"StehenderStartStop={0}");
            logger.WriteLine($"ID_WzPruefreihe={batch.BatchNr}");
            // The bench ID written is 18000 plus TestBenchId, so bench 4 gives 18004.
            logger.WriteLine($"ID_Pruefstand={18000 + batch.TestBenchId}");
            logger.WriteLine($"DichteKorrektur=0,00000");
            logger.WriteLine($"LuftauftriebsKorrekturfaktor=1,00000");
            logger.WriteLine($"ProgrammVersion={Program.Version}");
            logger.WriteLine($"LetzteAenderung={Program.BuildDateTime.ToShortDateString()}");
            logger.WriteLine($"QuarzTakt={0}");
            // OK is returned once all sections have been written to the stream; flushing and
            // closing are left to Run.
            return Retv.OK;
        }

        /// <summary>
        /// Writes one test's rig block with every key suffixed by id, the same suffix as the
        /// Q..._geprüft line written just before the call.
        /// </summary>
        private void WriteOneToDisk(TextWriter logger, string id, TestRslt tr)
        {
            // The target volume is converted to cubic metres and formatted with
            // Program.AltCulture.
            logger.WriteLine($"Prüfvolumen{id}={Units.ConvertTo(Unit.CubicMeter, tr.TestData.TargetVolume).ToString(Program.AltCulture)}");
            logger.WriteLine($"Prüfmasse{id}={0}");
            logger.WriteLine($"Temp1_P{id}={0}");
            logger.WriteLine($"Temp2_P{id}={0}");
            logger.WriteLine($"Temp3_P{id}={0}");
            logger.WriteLine($"Temp4_P{id}={0}");
            logger.WriteLine($"Temp5_P{id}={0}");
            logger.WriteLine($"Temp6_P{id}={0}");
            logger.WriteLine($"Temp7_P{id}={0}");
            logger.WriteLine($"Temp8_P{id}={0}");
            // Upstream and downstream mean pressures are converted to bar, and the remaining
            // sensor entries are written as fixed zeros.
            logger.WriteLine($"Druck1_P{id}={Units.ConvertTo(Unit.Bar, tr.PressUpMean).ToString(Program.AltCulture)}");
            logger.WriteLine($"Druck2_P{id}={Units.ConvertTo(Unit.Bar, tr.PressDownMean).ToString(Program.AltCulture)}");
            logger.WriteLine($"K-Faktor{id}={0}");
            logger.WriteLine($"Q_Waage{id}={0}");
            logger.WriteLine($"Q_Vergleich{id}={0}");
            logger.WriteLine($"Fehler_Vergleich{id}={0}");
            logger.WriteLine($"VZ_ZeitImpulse{id}={0}");
            logger.WriteLine($"VZ_Impulse{id}={0}");
            logger.WriteLine($"ZeitImpulse_VZ{id}={0}");
            logger.WriteLine($"VorwahlZähler{id}={0}");
            logger.WriteLine($"VZ_Nummer{id}={0}");
            logger.WriteLine($"Anfangsgewicht{id}={0}");
            logger.WriteLine($"Endgewicht{id}={0}");
            // Minimum and maximum flow seen during the test are converted to cubic metres per hour
            // like the flows in the meter sections.
            logger.WriteLine($"MinDurchfluss{id}={Units.ConvertTo(Unit.CubicMeterPerHour, tr.FlowMin).ToString(Program.AltCulture)}");
            logger.WriteLine($"MaxDurchfluss{id}={Units.ConvertTo(Unit.CubicMeterPerHour, tr.FlowMax).ToString(Program.AltCulture)}");
            logger.WriteLine($"Q_Einstellzeit{id}={0}");
            logger.WriteLine($"Pumpennummer{id}={0}");
            logger.WriteLine($"Drehzahl{id}={0}");
            logger.WriteLine($"DAW_Wert{id}={0}");
            logger.WriteLine($"Leitfähigkeit{id}={0}");
            logger.WriteLine($"LuftDruck{id}={0}");
            logger.WriteLine($"LuftFeuchtigkeit{id}=0");
            logger.WriteLine($"HyDruck{id}=0");
            logger.WriteLine($"VorratsDruckHy{id}=0");
            logger.WriteLine($"Anfangsgewicht2_{id}=0");
            logger.WriteLine($"Endgewicht2_{id}=0");
            logger.WriteLine($"Prüfmasse2_{id}=0");
            logger.WriteLine($"GegenWaage{id}=0");
        }
    }
}
