/*
 * Connects the rig to three Oracle databases (production, quality and test) and picks one of them
 * through the configured DBUsed value. Initialize reads the producer row and the meter-type table
 * from that selected database. As an IOperation, a call to ReadStartInfoOp or ProcessResultsOp
 * schedules a job, Start moves it to running, Run is polled and does the work once, and Stop
 * returns to idle. Saving results reads the current order from ProductionDB, adds the batch's
 * enabled meters and writes the count back. When DebugLevel is not none, no database is touched.
 */
using Common;
using log4net;
using NHibernate;
using Oracle.DataAccess.Client;
using Results.Entities;
using Results.Output;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using MELSAVIA.Rig.Generic;
using MELSAVIA.Rig.GenericDevices;
using MELSAVIA.Rig.Sequences;
using MELSAVIA.UiBridge;
using EventsDB = Events.DB;

namespace MELSAVIA.Rig.Output.DB.AlrenoOracle
{
	public class Database : ComponentBase, IOperation, IResultsWriter
	{
		/// <summary>
		/// Static, so every instance shares it and the last constructor run sets it. Every query
		/// here filters on it as the anbid or produktion_anbid value.
		/// </summary>
		public static int ProducerAnbid;

		/// <summary>
		/// A job is first scheduled by ReadStartInfoOp or ProcessResultsOp, then set running by
		/// Start, and returned to None by Stop. A new job can't be scheduled while one is running.
		/// </summary>
		private enum OpState { None = 0, ReadStartInfoScheduled, ReadStartInfoRunning, WriteResultsScheduled, WriteResultsRunning };

		private static readonly ILog log = LogManager.GetLogger(typeof(Database));

		private DatabaseCfg dbCfg;

		private OpState currentOpState;

		/// <summary>
		/// Start resets this flag. Run sets it after doing the work once, so later polls only map
		/// the stored anyError to an event.
		/// </summary>
		private bool opCompleted;

		private bool anyError;

		private IList<WaterMeter> waterMeters;

		private Batch batch;


		public OracleConnection ProductionDB;

		public OracleConnection QualityDB;

		public OracleConnection TestDB;

		// Metrologicky typ
		IList<VtWztypSd> vtWztypSdList;
		int wmTypeId;
		int wmTypeRevision;
		string procedureSignature;

		public override string ToString()
		{
			return string.Format("{0}({1})", ClassName, Cfg.ToString(-1));
		}

		/// <summary>
		/// Each ProcParams-backed property falls back to a default when the configuration or its
		/// ProcParams is missing. For DBUsed that default is None, so SelectedDB is null.
		/// </summary>
		public DBUsed DBUsed { get { return dbCfg == null || dbCfg.ProcParams == null ? DBUsed.None : dbCfg.ProcParams.DBUsed; } }
		public WMKind WMKind { get { return dbCfg == null || dbCfg.ProcParams == null ? WMKind.iPERL : dbCfg.ProcParams.WMKind; } }
		/// <summary>
		/// A configured WMTypeId of -1 means automatic (see IsAutoWMType), so it is clamped to 0
		/// here. For example, -1 gives 0 and 12 gives 12.
		/// </summary>
		public int WMTypeId { get { return dbCfg == null || dbCfg.ProcParams == null ? 0 : Math.Max(0, dbCfg.ProcParams.WMTypeId); } }
		public bool IsAutoWMType { get { return dbCfg != null && dbCfg.ProcParams != null && dbCfg.ProcParams.WMTypeId == -1; } }
		public bool CreateWztypIfMissing { get { return dbCfg != null && dbCfg.ProcParams != null && dbCfg.ProcParams.CreateWztypIfMissing; } }
		public int YearOfManufacture { get { return dbCfg == null || dbCfg.ProcParams == null ? DateTime.Now.Year : dbCfg.ProcParams.YearOfManufacture; } }
		public bool SaveResults { get { return dbCfg != null && dbCfg.ProcParams != null && dbCfg.ProcParams.SaveResults; } }
		/// <summary>
		/// Unlike most flags here, this one defaults to true when there is no configuration.
		/// </summary>
		public bool ReadStartInfo { get { return dbCfg == null || dbCfg.ProcParams == null || dbCfg.ProcParams.ReadStartInfo; } }
		public bool StartInfoIsRequired { get { return dbCfg != null && dbCfg.ProcParams != null && dbCfg.ProcParams.StartInfoIsRequired; } }
		public DesigMode DesigMode { get { return dbCfg == null || dbCfg.ProcParams == null ? DesigMode.Auto : dbCfg.ProcParams.DesigMode; } }
		public LogType DesigType { get { return dbCfg == null || dbCfg.ProcParams == null ? LogType.Just_Q3Q2Q1 : dbCfg.ProcParams.DesigType; } }

		IList<AlrenoTestInfo> oracleTestInfo;
		AlrenoTestInfo[] completeTestInfo;

		/// <summary>
		/// A null result makes Initialize and the read branch of Run skip their database work. It
		/// also stops Run's write branch from updating the order.
		/// </summary>
		public OracleConnection SelectedDB
		{
			get
			{
				switch (DBUsed)
				{
					case DBUsed.Production:
						return ProductionDB;
					case DBUsed.Quality:
						return QualityDB;
					case DBUsed.Test:
						return TestDB;
					default:
						return null;
				}
			}
		}

		public Database()
		{
		}

		public Database(Generic.IComponentCfg cfg)
			: base(cfg)
		{
			dbCfg = cfg as DatabaseCfg;
			// A configuration that is not a DatabaseCfg leaves dbCfg null, and the producer id
			// falls back to 4.
			ProducerAnbid = dbCfg != null ? dbCfg.ProducerId : 4;
		}

		public override void Initialize()
		{
			currentOpState = OpState.None;

			// The connections are only built here, not opened. Each method below opens its own
			// connection and closes it when done.
			ProductionDB = new OracleConnection(string.Format("Data Source={0};User Id={1};Password={2};", dbCfg.ProductionDataSource, dbCfg.ProductionUserId, dbCfg.ProductionPassword));
			QualityDB = new OracleConnection(string.Format("Data Source={0};User Id={1};Password={2};", dbCfg.QualityDataSource, dbCfg.QualityUserId, dbCfg.QualityPassword));
			TestDB = new OracleConnection(string.Format("Data Source={0};User Id={1};Password={2};", dbCfg.TestDataSource, dbCfg.TestUserId, dbCfg.TestPassword));

			vtWztypSdList = new List<VtWztypSd>();

			// The producer query and the meter-type load run only against a real selected
			// database. Otherwise the vtWztypSdList stays empty, so GetOracleTestInfo finds no
			// type.
			if (dbCfg.DebugLevel == DebugMode.none && SelectedDB != null)
			{
				DateTime t0 = DateTime.Now;
				SelectedDB.Open();

				string hersteller = "none", standort = "nowhere";
				// This query uses the selected connection opened above.
				OracleCommand cmd = new OracleCommand("SELECT hersteller, standort FROM anbieter_sd WHERE anbid = :1", SelectedDB);
				cmd.Parameters.Add(new OracleParameter() { OracleDbType = OracleDbType.Decimal, Value = ProducerAnbid });
				OracleDataReader rdr = cmd.ExecuteReader();
				// If no producer row matches, the placeholder names stay and are only used in the
				// log line.
				if (rdr.Read())
				{
					hersteller = rdr.GetString(0);
					standort = rdr.GetString(1);
				}
				rdr.Close();


				// This cached list is what GetOracleTestInfo searches. A null result is logged,
				// and a later lookup then returns null.
				vtWztypSdList = VtWztypSd.Read(SelectedDB, true);
				if (vtWztypSdList != null)
				{
					log.DebugFormat("{0} records read from VT_WZTYP_SD", vtWztypSdList.Count);
					foreach (var wzTyp in vtWztypSdList)
						log.Debug(wzTyp.ToString());
				}
				else
					log.Debug("Unable to read from VT_WZTYP_SD");

				SelectedDB.Close();
				// The elapsed time is rounded to whole seconds, so 2.6 s is logged as 3.
				int seconds = Convert.ToInt32(Math.Round((DateTime.Now - t0).TotalSeconds));
				log.FatalFormat("{0} initialized in {1}s: {2} {3} {4}", Name, seconds, hersteller, standort, this);
			}
			else
			{
				log.FatalFormat("{0} simulated: {1}", Name, this);
			}
		}

		public void RunDeviceBefore() { }

		public void RunDeviceAfter() { }

		/// <summary>
		/// Disposing the connections ends their use. Later calls that open them would need a new
		/// Initialize.
		/// </summary>
		public void StopDevice()
		{
			if (TestDB != null) TestDB.Dispose();
			if (QualityDB != null) QualityDB.Dispose();
			if (ProductionDB != null) ProductionDB.Dispose();
		}

		public void StopDevice2() { }

		/// <summary>
		/// Maps a meter type's test points to AlrenoTestInfo; returns null when the type is
		/// unknown or has no test points.
		/// </summary>
		public IList<AlrenoTestInfo> GetOracleTestInfo(OracleConnection conn, int wmTypeId, out VtWztypSd found)
		{
			// The lookup uses only the cached list from Initialize. It never queries VT_WZTYP_SD
			// again.
			found = vtWztypSdList == null ? null : vtWztypSdList.FirstOrDefault(x => x.IdWztyp == wmTypeId);
			if (found == null)
				return null;

			// The test points are loaded once per type and stored on the cached object, so later
			// calls for the same type skip the database.
			if (found.ListOfTests == null)
				found.ListOfTests = VtPruefpunktSollSd.Read(conn, wmTypeId, found.RevWztyp);

			if (found.ListOfTests == null || found.ListOfTests.Count == 0)
				return null;

			IList<AlrenoTestInfo> list = new List<AlrenoTestInfo>();
			foreach (var x in found.ListOfTests)
			{
				// Only the exact bounds 90/100, 95/105 and 100/110 map to a range; any other pair
				// gives Range.Undefined.
				Range range = x.Pruefbereichmin == 90 && x.Pruefbereichmax == 100 ? Range.R90_100 :
				 x.Pruefbereichmin == 95 && x.Pruefbereichmax == 105 ? Range.R95_105 :
				 x.Pruefbereichmin == 100 && x.Pruefbereichmax == 110 ? Range.R100_110 :
				 Range.Undefined;

				// Q_soll is converted from m3/h into the program's internal unit. Pruefzeit goes
				// through Convert.ToInt32, which rounds to the nearest even number at .5, so 30.5
				// becomes 30.
				var element = new AlrenoTestInfo(x.Pruefungsnr, x.Qbezeichnung, Units.ConvertFrom(Unit.m3ph, x.Q_soll), Convert.ToInt32(x.Pruefzeit), x.Negfehlerkalt, x.Posfehlerkalt, range);

				list.Add(element);

				log.WarnFormat("VT_PRUEFPUNKT_SOLL_SD info : ID={0} Rev={1} PruefungsNr={2} QBezeichnung={3}", wmTypeId, found.RevWztyp, element.PruefungsNrDB, element.QBezeichnungDB);
			}
			return list;
		}

		#region IOperation

		/// <summary>
		/// This only records the meters and schedules the read; nothing runs until Start and Run.
		/// It throws if any job is running, but it may overwrite a scheduled one.
		/// </summary>
		public IOperation ReadStartInfoOp(IList<WaterMeter> waterMeters)
		{
			if (currentOpState == OpState.ReadStartInfoRunning || currentOpState == OpState.WriteResultsRunning)
				throw new Exception("Sequence error");

			this.waterMeters = waterMeters;
			currentOpState = OpState.ReadStartInfoScheduled;
			return this;
		}

		public IOperation ProcessResultsOp(Batch batch)
		{
			// A null return tells the caller there is no write job when saving is switched off.
			// The state stays unchanged.
			if (!SaveResults)
				return null;

			if (currentOpState == OpState.ReadStartInfoRunning || currentOpState == OpState.WriteResultsRunning)
				throw new Exception("Sequence error");

			this.batch = batch;
			currentOpState = OpState.WriteResultsScheduled;
			return this;
		}

		/// <summary>
		/// If nothing is scheduled, the state stays as it is, and Run then returns Event.None.
		/// </summary>
		public void Start()
		{
			if (currentOpState == OpState.ReadStartInfoScheduled) currentOpState = OpState.ReadStartInfoRunning;
			else if (currentOpState == OpState.WriteResultsScheduled) currentOpState = OpState.WriteResultsRunning;

			opCompleted = false;
			anyError = false;

		}

		/// <summary>
		/// Run is meant to be polled. It does the work for the running job on the first call and on
		/// later calls returns the same event from the stored anyError.
		/// </summary>
		public Event Run()
		{
			if (currentOpState == OpState.ReadStartInfoRunning)
			{
				if (!opCompleted)
				{
					log.WarnFormat("{0} : Run() : currentOp = {1}", Name, currentOpState);

					if (dbCfg.DebugLevel == DebugMode.none && SelectedDB != null)
					{
						if (ReadStartInfo)
						{
							int N = waterMeters.Count;
						}
					}

					// Here a procedure-based or fixed test-designation list replaces
					// ProcessData.CompleteTestInfos. In any other mode, or with a DesigType
					// outside 0 to Count-1, the existing list is kept.
					if (DesigMode == DesigMode.Based_on_procedure && StateMachine.Procedure != null)
					{
						Sequences.ProcessData.CompleteTestInfos = AlrenoTestInfo.CreateFromProcedure(StateMachine.Procedure);
					}
					else if (DesigMode == DesigMode.As_specified && DesigType >= 0 && DesigType < LogType.Count)
					{
						Sequences.ProcessData.CompleteTestInfos = AlrenoTestInfo.GetTestInfos(DesigType);
					}

					opCompleted = true;
				}
				return (anyError) ? Event.InfoNotRead : Event.InfoRead;
			}
			else if (currentOpState == OpState.WriteResultsRunning)
			{
				if (!opCompleted)
				{
					// An empty batch returns before opCompleted is set, so every poll takes this
					// early exit and nothing is written.
					if (batch.WaterMeters.Count == 0)
						return Event.ResultsWritten;

					if (dbCfg.DebugLevel == DebugMode.none && SelectedDB != null)
					{
						log.WarnFormat("{0} : Run() : currentOp = {1}", Name, currentOpState);
						// The batch's meters are added to the pieces done of the Oracle order picked for it.
						OrderDetails order = ProcessData.OrderInfo as OrderDetails;
						// The order's stored piece count is refreshed from the database first, so
						// the increment builds on the database value rather than a stale one in
						// memory.
						if (order != null && ReadOrderDetails(ref order))
						{
							// Only meters that are not disabled count. For example, iststueck 40
							// and a batch of 10 with 2 disabled gives 48.
							order.CurrentPcsCount += batch.WaterMeters.Count(x => !x.Disabled);
							// An update that reports 0 rows, throws, or runs in simulation counts
							// as an error. A failed ReadOrderDetails leaves anyError false.
							anyError = UpdateOrderDetails(order) == 0;
						}
					}

					opCompleted = true;
				}

				// This block is reached on every poll while the error flag is set, so an event can
				// be raised more than once for the same batch.
				if (anyError)
				{
					// Without an events database connection string, the error is only reported
					// through the return value.
					if (!String.IsNullOrEmpty(EventsDB.ConnectionString))
					{
						try
						{
							ISession session = EventsDB.CreateSession();
							EventsDB.LoadSubscribers(session);
							Bridge.TriggerEvent(session,
								Name,
								EventClass.Other,
								Severity.Critical,
								String.Format("Nepodarilo sa uložiť výsledky do Oracle: Číslo dávky={0}", batch.BatchNr),
								String.Format("Nepodarilo sa uložiť výsledky do Oracle\r\nČíslo dávky = {0}", batch.BatchNr),
								(SubscriberGroup)7);
						}
						catch (Exception ex)
						{
							// A failure to raise the event is logged and swallowed, so Run still
							// returns ErrorProcessingResults.
							log.ErrorFormat("Triggering event(s) failed: {0}", ex.Message);
						}
					}
					
				}
				return (anyError) ? Event.ErrorProcessingResults : Event.ResultsWritten;
			}
			return Event.None;
		}

		/// <summary>
		/// Stop clears only the state. opCompleted and anyError are reset by the next Start.
		/// </summary>
		public void Stop()
		{
			currentOpState = OpState.None;
		}

		#endregion

		/// <summary>
		/// Always uses ProductionDB, whatever DBUsed is set to.
		/// </summary>
		public IList<OrderDetails> ReadOrders()
		{
			OracleConnection conn = ProductionDB;
			IList<OrderDetails> poList = new List<OrderDetails>();

			if (dbCfg.DebugLevel == DebugMode.none)
			{
				try
				{
					conn.Open();

					// Two passes, so the orders with status NEU come before those with AKTIV in
					// the list.
					foreach (string status in new string[] { "NEU", "AKTIV" })
					{
						OracleCommand cmd = new OracleCommand("SELECT auftragsnummer, variantencode, erste_zaehlernr, prefix, suffix, zaehlwerk, erfasst_am, sollende, sollstueck, zusatztext, znrlaenge, modul_param FROM vt_auftrag_pd WHERE produktion_anbid=:1 AND status=:2 AND produktion_usestate=0", conn);
						cmd.Parameters.Add(new OracleParameter() { OracleDbType = OracleDbType.Decimal, Value = ProducerAnbid });
						cmd.Parameters.Add(new OracleParameter() { OracleDbType = OracleDbType.Varchar2, Value = status });
						OracleDataReader rdr = cmd.ExecuteReader();
						while (rdr.Read())
						{
							int pos = 0;
							string poname = rdr.GetString(pos++);
							// A null column makes the reader's getter throw, so each optional
							// column falls back to a default. For example, a missing
							// erste_zaehlernr becomes 1.
							string variant; try { variant = rdr.GetString(pos++); } catch { variant = string.Empty; }
							int snfirst; try { snfirst = rdr.GetInt32(pos++); } catch { snfirst = 1; }
							string prefix; try { prefix = rdr.GetString(pos++); } catch { prefix = string.Empty; }
							string suffix; try { suffix = rdr.GetString(pos++); } catch { suffix = string.Empty; }
							int zaehlwerk; try { zaehlwerk = rdr.GetInt32(pos++); } catch { zaehlwerk = 0; }
							DateTime created; try { created = rdr.GetDateTime(pos++); } catch { created = DateTime.Now; }
							DateTime duedate; try { duedate = rdr.GetDateTime(pos++); } catch { duedate = DateTime.Now; }
							// sollstueck and znrlaenge have no fallback. A null there ends the
							// whole read, and the orders already added are still returned.
							int nPcs = rdr.GetInt32(pos++);
							string remark;
							try { remark = rdr.GetString(pos++); }
							catch { remark = string.Empty; }
							int znrlength = rdr.GetInt32(pos++);
							string moduleparam;
							try { moduleparam = rdr.GetString(pos++); }
							catch { moduleparam = string.Empty; }

							poList.Add(new OrderDetails()
							{
								POName = poname,
								VariantCode = variant,
								SNFirst = snfirst,
								SNPrefix = prefix,
								SNSuffix = suffix,
								Zaehlwerk = zaehlwerk,
								Created = created,
								DueDate = duedate,
								PiecesCount = nPcs,
								Remark = remark,
								SNDigitsCount = znrlength,
								ModuleParam = moduleparam
							});
						}
						rdr.Close();
					}

					log.InfoFormat("Oracle DB query SELECT auftragsnummer, sollstueck FROM vt_auftrag_pd WHERE ...  successful. {0} order numbers read", poList.Count);
				}
				catch (Exception ex)
				{
					// An exception is logged and swallowed, so callers can't tell an empty result
					// from a failed query.
					log.ErrorFormat("ERROR: Oracle DB query SELECT auftragsnummer, sollstueck FROM vt_auftrag_pd WHERE ...  failed: {0}", ex.Message);
				}
				if (conn != null) conn.Close();
			}
			else  // simulation
			{
				// Simulation returns two fixed orders so the rest of the program can be run
				// without a database.
				poList = new List<OrderDetails>()
				{
					new OrderDetails() { POName = "1234567", SNFirst = 1, PiecesCount = 100, SNPrefix = "Pre", SNSuffix = "Suf", VariantCode="abeceda" },
					new OrderDetails() { POName = "2345678", SNFirst = 1, PiecesCount = 200, SNPrefix = "Pfx", SNSuffix = "Sfx", VariantCode="zjedla_deda" }
				}; 
			}

			return poList;
		}

		/// <summary>
		/// Fills the given order in place from ProductionDB. It returns true once both queries ran,
		/// even if neither found a row, which leaves those fields unchanged.
		/// </summary>
		public bool ReadOrderDetails(ref OrderDetails order)
		{
			OracleConnection conn;
			OracleCommand cmd;
			OracleDataReader rdr;
			int pos;

			if (dbCfg.DebugLevel == DebugMode.none)
			{
				conn = ProductionDB;
				try
				{
					conn.Open();

					cmd = new OracleCommand("SELECT iststueck FROM vt_auftrag_pd WHERE auftragsnummer=:1 AND anbid=:2", conn);
					cmd.Parameters.Add(new OracleParameter() { OracleDbType = OracleDbType.Varchar2, Value = order.POName });
					cmd.Parameters.Add(new OracleParameter() { OracleDbType = OracleDbType.Decimal, Value = ProducerAnbid });
					rdr = cmd.ExecuteReader();
					if (rdr.Read())
					{
						// A null iststueck becomes 0, while a missing row keeps the previous
						// CurrentPcsCount.
						try { order.CurrentPcsCount = rdr.GetInt32(0); } catch { order.CurrentPcsCount = 0; }
					}
					rdr.Close();

					cmd = new OracleCommand("SELECT erste_nummer, ltz_nummer, akt_nummer, erste_adresse, ltz_adresse, prefix_adresse, suffix_adresse, akt_adresse FROM vt_auft_zaehlernr_pd WHERE auftragsnummer=:1 AND anbid=:2", conn);
					cmd.Parameters.Add(new OracleParameter() { OracleDbType = OracleDbType.Varchar2, Value = order.POName });
					cmd.Parameters.Add(new OracleParameter() { OracleDbType = OracleDbType.Decimal, Value = ProducerAnbid });
					rdr = cmd.ExecuteReader();
					if (rdr.Read())
					{
						pos = 0;
						order.SNFirst = rdr.GetInt32(pos++);
						order.LastSerialNr = rdr.GetInt32(pos++);
						order.CurrentSN = rdr.GetInt32(pos++);
						order.RAFirst = rdr.GetInt32(pos++);
						order.LastRadioAddress = rdr.GetInt32(pos++);
						try { order.RAPrefix = rdr.GetString(pos++); } catch { order.RAPrefix = string.Empty; }
						try { order.RASuffix = rdr.GetString(pos++); } catch { order.RASuffix = string.Empty; }
						order.CurrentRA = rdr.GetInt32(pos++);
					}
					rdr.Close();

					conn.Close();
					return true;
				}
				catch (Exception ex)
				{
					log.ErrorFormat("ERROR: Oracle DB query SELECT ... FROM vt_auft_zaehlernr_pd WHERE auftragsnummer={0}  failed: {1}", order.POName, ex.Message);
					if (conn != null) conn.Close();
					return false;
				}
			}
			// In simulation nothing is read and false is returned.
			return false;
		}

		/// <summary>
		/// Writes the piece count and the current serial and radio-address numbers. It returns the
		/// smaller of the two updates' row counts, and 0 on an exception or in simulation.
		/// </summary>
		public int UpdateOrderDetails(OrderDetails auftrag)
		{
			OracleConnection conn;
			OracleCommand cmd;
			int retValue, retValue2;

			if (dbCfg.DebugLevel == DebugMode.none)
			{
				conn = ProductionDB;
				try
				{
					conn.Open();

					cmd = new OracleCommand("UPDATE vt_auftrag_pd SET iststueck=:1 WHERE auftragsnummer=:2 AND anbid=:3", conn);
					cmd.Parameters.Add(new OracleParameter() { OracleDbType = OracleDbType.Decimal, Value = auftrag.CurrentPcsCount });
					cmd.Parameters.Add(new OracleParameter() { OracleDbType = OracleDbType.Varchar2, Value = auftrag.POName });
					cmd.Parameters.Add(new OracleParameter() { OracleDbType = OracleDbType.Decimal, Value = ProducerAnbid });
					retValue = cmd.ExecuteNonQuery();

					cmd = new OracleCommand("UPDATE vt_auft_zaehlernr_pd SET akt_nummer=:1, akt_adresse=:2 WHERE auftragsnummer=:3 AND anbid=:4", conn);
					cmd.Parameters.Add(new OracleParameter() { OracleDbType = OracleDbType.Decimal, Value = auftrag.CurrentSN });
					cmd.Parameters.Add(new OracleParameter() { OracleDbType = OracleDbType.Decimal, Value = auftrag.CurrentRA });
					cmd.Parameters.Add(new OracleParameter() { OracleDbType = OracleDbType.Varchar2, Value = auftrag.POName });
					cmd.Parameters.Add(new OracleParameter() { OracleDbType = OracleDbType.Decimal, Value = ProducerAnbid });
					retValue2 = cmd.ExecuteNonQuery();
					// The result is 0 if either update matched no row. For example, 1 and 0 give
					// 0, so the caller treats it as a failure.
					retValue = Math.Min(retValue2, retValue);


					conn.Close();
					return retValue;
				}
				catch (Exception ex)
				{
					log.ErrorFormat("ERROR: Oracle DB query SELECT ... FROM vt_auft_zaehlernr_pd WHERE auftragsnummer={0}  failed: {1}", auftrag.POName, ex.Message);
					if (conn != null) conn.Close();
					return 0;
				}

			}
			return 0;
		}
	}
}
