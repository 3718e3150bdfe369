/*
 * Describes the tests of a run and ties together three numberings for each test: DB, Opto and Log,
 * each with a number and a label. GetTestInfos builds a fixed table of entries for each LogType.
 * GetBestMatch walks the LogType values and uses the two AreCompatible overloads to keep the
 * largest table whose names all occur in a log and, where possible, whose DB numbers and labels
 * cover a given oracle list; when no table fits it falls back to Just_Q3Q2Q1. CreateFromProcedure
 * builds entries from a configured procedure instead, numbering them downwards through
 * CreateFromTest. WriteBinary and ReadBinary store and restore one entry field by field in the
 * same order, and TableStyle is a separate holder of table print settings.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Printing;
using Common.Printers;

namespace Results.Output
{
    public class AlrenoTestInfo
    {
        /// <summary>
        /// Compared by exact string equality against the test names found in a log; the second
        /// constructor leaves it null.
        /// </summary>
        public string   TestName;
        /// <summary>
        /// The DB number and label are the only fields the oracle check in AreCompatible compares;
        /// the fixed tables use negative numbers for adjustment rows, and 0 with an empty label for
        /// some rows.
        /// </summary>
        public int      PruefungsNrDB;
        public string   QBezeichnungDB;
        /// <summary>
        /// In the tables and in CreateFromTest the Opto label is mostly the number written with two
        /// digits, with '-1' and '-2' for adjustment rows and an empty label where the number is 0.
        /// </summary>
        public int      PruefungsNrOpto;
        public string   QBezeichnungOpto;
        /// <summary>
        /// The Log label often equals the DB label but differs in some tables, for example 'Q-1' in
        /// the JustA0 tables and 'Q3 1/3' in Lordetro_Repeatability.
        /// </summary>
        public int      PruefungsNrLog;
        public string   QBezeichnungLog;
        /// <summary>
        /// Decides which end of the configured flow CreateFromTest stores in Flow; ToString and
        /// WriteBinary carry it along.
        /// </summary>
        public Range    Range;

        /// <summary>
        /// These test data stay 0 or empty in every fixed table. Only the second constructor and
        /// CreateFromTest fill them, and only CreateFromTest sets Uncertainty and TestMethod.
        /// </summary>
        public double   Flow;
        public int      TestTime;
        public double   ErrLimLoFromDB;
        public double   ErrLimHiFromDB;
        public double   Uncertainty;
        public string   TestMethod;

        /// <summary>
        /// Leaves every field at its default, so the strings are null until set; CreateFromTest
        /// fills the fields through an object initializer.
        /// </summary>
        public AlrenoTestInfo () {
        }

        /// <summary>
        /// Sets the name, the three numberings and the Range only; the numeric test data start at 0
        /// and TestMethod starts empty. Every entry of GetTestInfos is built this way.
        /// </summary>
        public AlrenoTestInfo (
            string  tstName,    int  pnDB,   string qbDB,
                                 int  pnOpto, string qbOpto,
                                 int  pnLog,  string qbLog,
                                 Range range) {

            TestName        = tstName;
            PruefungsNrDB   = pnDB;
            QBezeichnungDB  = qbDB;
            PruefungsNrOpto = pnOpto;
            QBezeichnungOpto= qbOpto;
            PruefungsNrLog  = pnLog;
            QBezeichnungLog = qbLog;
            Range           = range;
            Flow            = 0;
            TestTime        = 0;
            ErrLimLoFromDB  = 0;
            ErrLimHiFromDB  = 0;
            Uncertainty     = 0;
            TestMethod      = string.Empty;
        }

        /// <summary>
        /// Sets only the DB numbering and the test data. TestName stays null, so such entries fail
        /// the name check of the first AreCompatible overload unless testNames contains null. The
        /// second overload reads only PruefungsNrDB and QBezeichnungDB.
        /// </summary>
        public AlrenoTestInfo (int pnDB, string qbDB, double flow, int testTime, double errLimLo, double errLimHi, Range range) {
            TestName        = null;
            PruefungsNrDB   = pnDB;
            QBezeichnungDB  = qbDB;
            PruefungsNrOpto = 0;
            QBezeichnungOpto= null;
            PruefungsNrLog  = 0;
            QBezeichnungLog = null;
            Range           = range;
            Flow            = flow;
            TestTime        = testTime;
            ErrLimLoFromDB  = errLimLo;
            ErrLimHiFromDB  = errLimHi;
            Uncertainty     = 0;
            TestMethod      = string.Empty;
        }

        /// <summary>
        /// Returns true when every entry's TestName equals some name in testNames, using
        /// case-sensitive comparison. Extra names in testNames are ignored, and an empty array
        /// passes. Example: the S620 table (Q3, Q2, Q1) passes for log names {Adjustment, Q3, Q2,
        /// Q1}, but JustA0_Q3Q2Q1 fails because Qjust_A0 is missing.
        /// </summary>
        public static bool AreCompatible (AlrenoTestInfo[] completeTestInfo, IList<string> testNames) {
            foreach (AlrenoTestInfo ti in completeTestInfo) {
                bool     isIn = false;
                foreach (string tname in testNames) {
                    if (ti.TestName == tname) { isIn = true; break; }
                }
                if (!isIn) return false;
            }
            return true;
        }

        /// <summary>
        /// Each oracle entry needs a table entry with the same PruefungsNrDB whose QBezeichnungDB
        /// is a substring of the oracle label. A null list fails and an empty list passes. Because
        /// of Contains, oracle 2/'Q2ac' is covered by a table row 2/'Q2', and a row with an empty
        /// label, such as Q2adj's 0/'', covers any oracle entry numbered 0.
        /// </summary>
        public static bool AreCompatible (IList<AlrenoTestInfo> oracleTestInfo, AlrenoTestInfo[] completeTestInfo) {
            if (oracleTestInfo == null) return false;

            // compatibility is defined as: for all tests in the Oracle info exsist a test in the log file
            // identical in Prüfungsnummer and QBezeichnung specified in the Oracle DB

            foreach (AlrenoTestInfo ti in oracleTestInfo) {
                bool     isIn = false;
                foreach (AlrenoTestInfo tiLog in completeTestInfo) {
                    // The direction matters: the oracle label must contain the table label, not
                    // the reverse, so oracle 'Q2' is not covered by a table row labelled 'Q2ac'.
                    if (tiLog.PruefungsNrDB == ti.PruefungsNrDB && ti.QBezeichnungDB.Contains (tiLog.QBezeichnungDB)) {
                        isIn = true; break;
                    }
                }
                if (!isIn) return false;
            }
            return true;
        }

        /// <summary>
        /// Same as the three-argument overload, but the name of the chosen LogType is discarded.
        /// </summary>
        public static AlrenoTestInfo[] GetBestMatch (IList<AlrenoTestInfo> oracleTestInfo, IList<string> testNames) {
            string tInfoName;
            return GetBestMatch (oracleTestInfo, testNames, out tInfoName);
        }

        /// <summary>
        /// Tries the tables that pass both checks first. If none passes, it tries the tables that
        /// pass only the name check, and as a last resort it uses Just_Q3Q2Q1; tInfoName gets the
        /// chosen LogType's name in every case. Example: with log names {Adjustment, Q3, Q2, Q1}
        /// and oracle entries 5/'Q3', 2/'Q2', 1/'Q1', Just_Q3Q2Q1 fails the oracle check because it
        /// has no number 5. Just_Q3Q2Q1_Alt passes with 4 entries and beats S620_Alt, which has 3.
        /// </summary>
        public static AlrenoTestInfo[] GetBestMatch (IList<AlrenoTestInfo> oracleTestInfo, IList<string> testNames, out string tInfoName) {
            // Records which LogType won; if it is still None after both passes, the fallback at
            // the end is used.
            LogType         bestLogType = LogType.None;
            AlrenoTestInfo[] bestTestInfo = null;

            // are there DB comaptible ones?

            int best = 0;
            tInfoName = string.Empty;

            for (LogType l=LogType.Just_Q3Q2Q1; l < LogType.Count; l++) {
                // Each candidate layout must have all its test names in the log and cover each test
                // listed in the Oracle info. Among those that do, the layout with the most
                // entries wins, and on a tie the lowest LogType wins. The search is bounded to the
                // values below Count (20).
                AlrenoTestInfo[]        tstInfo = GetTestInfos (l);

                // The name check makes sure the log holds every row of the table, and the oracle
                // check makes sure the table's DB numbering covers the oracle list.
                if (AreCompatible(tstInfo, testNames) && AreCompatible (oracleTestInfo, tstInfo)) {
                    // The null test accepts the first passing table even while best is still 0;
                    // after that, only a strictly longer table replaces it.
                    if (bestTestInfo == null || tstInfo.Length > best) {
                        bestLogType     = l;
                        bestTestInfo    = tstInfo;
                        best            = tstInfo.Length;
                        tInfoName       = l.ToString();
                    }
                }
            }

            // DB incompatible

            if (bestTestInfo == null) {
                // This pass is reached only when no table passes the oracle check, which includes
                // the case where oracleTestInfo is null. It applies the same longest-wins rule to
                // the name check alone.
                for (LogType l = LogType.Just_Q3Q2Q1; l < LogType.Count; l++) {
                    AlrenoTestInfo[]    tstInfo = GetTestInfos(l);

                    if (AreCompatible(tstInfo, testNames)) {
                        if (bestTestInfo == null || tstInfo.Length > best) {
                            bestLogType     = l;
                            bestTestInfo    = tstInfo;
                            best            = tstInfo.Length;
                            tInfoName       = l.ToString();
                        }
                    }
                }
            }

            // Neither pass found a table, for example when the log has no Q1-style name that a
            // table needs. The default table is returned even though its names may not occur in
            // the log.
            if (bestLogType == LogType.None) {
                tInfoName       = LogType.Just_Q3Q2Q1.ToString();
                return GetTestInfos (LogType.Just_Q3Q2Q1);
            } else
                return bestTestInfo;
        }

        /// <summary>
        /// Builds a new array of new entries on every call, so a caller may change the returned
        /// objects without affecting later calls. Each row gives the log name, the DB, Opto and Log
        /// numbers and labels, and the Range. LogType values without a case here, such as None, get
        /// the same four rows as Just_Q3Q2Q1.
        /// </summary>
        public static AlrenoTestInfo[] GetTestInfos (LogType logType) {
            switch (logType) {
                case LogType.Just_Q3Q2Q1: return new AlrenoTestInfo[4] {
                        new AlrenoTestInfo ("Adjustment", -1, "Just", -1, "-1", -1, "Just", Range.R95_105),
                        new AlrenoTestInfo ("Q3",          3,   "Q3",   3,   "03",  3,   "Q3",   Range.R90_100),
                        new AlrenoTestInfo ("Q2",          2,   "Q2",   2,   "02",  2,   "Q2",   Range.R100_110),
                        new AlrenoTestInfo ("Q1",          1,   "Q1",   1,   "01",  1,   "Q1",   Range.R100_110)
                };

                case LogType.Just_Q3Q2Q1_Alt: return new AlrenoTestInfo[4] {
                        new AlrenoTestInfo ("Adjustment", -1, "Just", -1, "-1", -1, "Just", Range.R95_105),
                        new AlrenoTestInfo ("Q3",          5,   "Q3",   5,   "05",  5,   "Q3",   Range.R90_100),
                        new AlrenoTestInfo ("Q2",          2,   "Q2",   2,   "02",  2,   "Q2",   Range.R100_110),
                        new AlrenoTestInfo ("Q1",          1,   "Q1",   1,   "01",  1,   "Q1",   Range.R100_110)
                };

                // Q2adj has DB number 0 with an empty DB label, while Q2 has Opto number 0 with an
                // empty Opto label. In the oracle check, that empty DB label covers any oracle
                // entry numbered 0.
                case LogType.Just_Q3Q2adjQ1: return new AlrenoTestInfo[5] {
                        new AlrenoTestInfo ("Q2adj",       0,   "",     2,   "02",  0,   "",     Range.R100_110),
                        new AlrenoTestInfo ("Adjustment", -1,   "Just", -1,   "-1", -1,   "Just", Range.R95_105),
                        new AlrenoTestInfo ("Q3",          3,   "Q3",   3,   "03",  3,   "Q3",   Range.R90_100),
                        new AlrenoTestInfo ("Q2",          2,   "Q2",   0,   "",    2,   "Q2",   Range.R100_110),
                        new AlrenoTestInfo ("Q1",          1,   "Q1",   1,   "01",  1,   "Q1",   Range.R100_110)
                };

                case LogType.Just_Q3Q2adjQ1_Alt: return new AlrenoTestInfo[5] {
                        new AlrenoTestInfo ("Q2adj",       0,   "",     2,   "02",  0,   "",     Range.R100_110),
                        new AlrenoTestInfo ("Adjustment", -1,   "Just", -1,   "-1", -1,   "Just", Range.R95_105),
                        new AlrenoTestInfo ("Q3",          5,   "Q3",   5,   "05",  5,   "Q3",   Range.R90_100),
                        new AlrenoTestInfo ("Q2",          2,   "Q2",   0,   "",    2,   "Q2",   Range.R100_110),
                        new AlrenoTestInfo ("Q1",          1,   "Q1",   1,   "01",  1,   "Q1",   Range.R100_110)
                };

                // Here the Opto and Log numbers differ from the DB numbers for Q2adj and Q3; Q3,
                // for instance, is DB 3 but Opto and Log 4.
                case LogType.JustA0A4_Q3Q2adjQ1: return new AlrenoTestInfo[6] {
                        new AlrenoTestInfo ("Q2adj",       0,   "",     3,   "03",  3,   "Q2adj", Range.R100_110),
                        new AlrenoTestInfo ("Qjust_A0",   -1,   "Just", -1,   "-1", -1,   "Q-1",  Range.R95_105),
                        new AlrenoTestInfo ("Qjust_A4",   -2,   "Just", -2,   "-2", -2,   "Q-2",  Range.R95_105),
                        new AlrenoTestInfo ("Q3",          3,   "Q3",   4,   "04",  4,   "Q3",   Range.R90_100),
                        new AlrenoTestInfo ("Q2",          2,   "Q2",   2,   "02",  2,   "Q2",   Range.R100_110),
                        new AlrenoTestInfo ("Q1",          1,   "Q1",   1,   "01",  1,   "Q1",   Range.R100_110)
                };

                case LogType.JustA0A4_Q3Q2Q1: return new AlrenoTestInfo[5] {
                        new AlrenoTestInfo ("Qjust_A0",   -1,   "Just", -1,   "-1", -1,   "Q-1",  Range.R95_105),
                        new AlrenoTestInfo ("Qjust_A4",   -2,   "Just", -2,   "-2", -2,   "Q-2",  Range.R95_105),
                        new AlrenoTestInfo ("Q3",          3,   "Q3",   3,   "03",  3,   "Q3",   Range.R90_100),
                        new AlrenoTestInfo ("Q2",          2,   "Q2",   2,   "02",  2,   "Q2",   Range.R100_110),
                        new AlrenoTestInfo ("Q1",          1,   "Q1",   1,   "01",  1,   "Q1",   Range.R100_110)
                };

                case LogType.JustA0_Q3Q2Q1: return new AlrenoTestInfo[4] {
                        new AlrenoTestInfo ("Qjust_A0",   -1,   "Just", -1,   "-1", -1,   "Q-1",  Range.R95_105),
                        new AlrenoTestInfo ("Q3",          3,   "Q3",   3,   "03",  3,   "Q3",   Range.R90_100),
                        new AlrenoTestInfo ("Q2",          2,   "Q2",   2,   "02",  2,   "Q2",   Range.R100_110),
                        new AlrenoTestInfo ("Q1",          1,   "Q1",   1,   "01",  1,   "Q1",   Range.R100_110)
                };

                case LogType.VALVANIX: return new AlrenoTestInfo[6] {
                        new AlrenoTestInfo ("Adjustment", -1,   "Just", -1,   "-1", -1,   "Just", Range.R95_105),
                        new AlrenoTestInfo ("Q4",          5,   "Q4",   5,   "05",  5,   "Q4",   Range.R90_100),
                        new AlrenoTestInfo ("Q3",          4,   "Q3",   4,   "04",  4,   "Q3",   Range.R90_100),
                        new AlrenoTestInfo ("Q2adj",       3,   "Q2",   3,   "03",  3,   "Q2",   Range.R100_110),
                        new AlrenoTestInfo ("Q2",          2,   "Q2",   2,   "02",  2,   "Q2ac", Range.R100_110),
                        new AlrenoTestInfo ("Q1",          1,   "Q1",   1,   "01",  1,   "Q1",   Range.R100_110)
                };

                // Matches VALVANIX except for the two Q2 rows. Q2adj carries DB 0 with an empty
                // label and Q2est carries Opto 0 with an empty label, following the Q2adj/Q2 split
                // of Just_Q3Q2adjQ1.
                case LogType.VALVANIX_wo_Q2: return new AlrenoTestInfo[6] {
                        new AlrenoTestInfo ("Adjustment", -1,   "Just", -1,   "-1", -1,   "Just", Range.R95_105),
                        new AlrenoTestInfo ("Q4",          5,   "Q4",   5,   "05",  5,   "Q4",   Range.R90_100),
                        new AlrenoTestInfo ("Q3",          4,   "Q3",   4,   "04",  4,   "Q3",   Range.R90_100),
                        new AlrenoTestInfo ("Q2adj",       0,   "",     2,   "02",  0,   "",     Range.R100_110),
                        new AlrenoTestInfo ("Q2est",       2,   "Q2",   0,   "",    2,   "Q2",   Range.R100_110),
                        new AlrenoTestInfo ("Q1",          1,   "Q1",   1,   "01",  1,   "Q1",   Range.R100_110)
                };

                // Numbers 10 to 6 belong to the _rl rows and 5 to 1 to the _lr rows; the numbers 9
                // and 4 do not occur.
                case LogType.Lordetro: return new AlrenoTestInfo[10] {
                        new AlrenoTestInfo ("Qjust_A0",   -1,   "Just", -1,   "-1", -1,   "Just", Range.R95_105),
                        new AlrenoTestInfo ("Qjust_A4",   -2,   "Just", -2,   "-2", -2,   "Just", Range.R95_105),
                        new AlrenoTestInfo ("Q3_rl",      10,   "Q3",   10,   "10", 10,   "Q3",   Range.R90_100),
                        new AlrenoTestInfo ("Q2_rl",       8,   "Q2",    8,   "08",  8,   "Q2",   Range.R100_110),
                        new AlrenoTestInfo ("Q2ac_rl",     7,   "Q2ac",  7,   "07",  7,   "Q2ac", Range.R100_110),
                        new AlrenoTestInfo ("Q1_rl",       6,   "Q1",    6,   "06",  6,   "Q1",   Range.R100_110),
                        new AlrenoTestInfo ("Q3_lr",       5,   "Q3",    5,   "05",  5,   "Q3",   Range.R90_100),
                        new AlrenoTestInfo ("Q2_lr",       3,   "Q2",    3,   "03",  3,   "Q2",   Range.R100_110),
                        new AlrenoTestInfo ("Q2ac_lr",     2,   "Q2ac",  2,   "02",  2,   "Q2ac", Range.R100_110),
                        new AlrenoTestInfo ("Q1_lr",       1,   "Q1",    1,   "01",  1,   "Q1",   Range.R100_110)
                };
                
                // Lordetro without the Q2_rl and Q2_lr rows. Its 8 names are a subset of
                // Lordetro's 10, so when both pass the same checks, Lordetro wins by length.
                case LogType.Lordetro_smart: return new AlrenoTestInfo[8] {
                        new AlrenoTestInfo ("Qjust_A0",   -1,   "Just", -1,   "-1", -1,   "Just", Range.R95_105),
                        new AlrenoTestInfo ("Qjust_A4",   -2,   "Just", -2,   "-2", -2,   "Just", Range.R95_105),
                        new AlrenoTestInfo ("Q3_rl",      10,   "Q3",   10,   "10", 10,   "Q3",   Range.R90_100),
                        new AlrenoTestInfo ("Q2ac_rl",     7,   "Q2ac",  7,   "07",  7,   "Q2ac", Range.R100_110),
                        new AlrenoTestInfo ("Q1_rl",       6,   "Q1",    6,   "06",  6,   "Q1",   Range.R100_110),
                        new AlrenoTestInfo ("Q3_lr",       5,   "Q3",    5,   "05",  5,   "Q3",   Range.R90_100),
                        new AlrenoTestInfo ("Q2ac_lr",     2,   "Q2ac",  2,   "02",  2,   "Q2ac", Range.R100_110),
                        new AlrenoTestInfo ("Q1_lr",       1,   "Q1",    1,   "01",  1,   "Q1",   Range.R100_110)
                };

                // The three repeats of each flow share one DB number and label (5/'Q3', 2/'Q2ac',
                // 1/'Q1'), so the oracle check needs only one oracle entry per flow. Opto and Log
                // numbers 9 down to 1 tell the repeats apart, and the names use the same '(r/n)'
                // suffix that CreateFromProcedure builds.
                case LogType.Lordetro_Repeatability: return new AlrenoTestInfo[9] {
                        new AlrenoTestInfo ("Q3_lr (1/3)", 5,   "Q3",    9,   "09",  9,   "Q3 1/3",   Range.R90_100),
                        new AlrenoTestInfo ("Q3_lr (2/3)", 5,   "Q3",    8,   "08",  8,   "Q3 2/3",   Range.R90_100),
                        new AlrenoTestInfo ("Q3_lr (3/3)", 5,   "Q3",    7,   "07",  7,   "Q3 3/3",   Range.R90_100),
                        new AlrenoTestInfo ("Q2ac_lr (1/3)",2,  "Q2ac",  6,   "06",  6,   "Q2ac 1/3", Range.R100_110),
                        new AlrenoTestInfo ("Q2ac_lr (2/3)",2,  "Q2ac",  5,   "05",  5,   "Q2ac 2/3", Range.R100_110),
                        new AlrenoTestInfo ("Q2ac_lr (3/3)",2,  "Q2ac",  4,   "04",  4,   "Q2ac 3/3", Range.R100_110),
                        new AlrenoTestInfo ("Q1_lr (1/3)", 1,   "Q1",    3,   "03",  3,   "Q1 1/3",   Range.R100_110),
                        new AlrenoTestInfo ("Q1_lr (2/3)", 1,   "Q1",    2,   "02",  2,   "Q1 2/3",   Range.R100_110),
                        new AlrenoTestInfo ("Q1_lr (3/3)", 1,   "Q1",    1,   "01",  1,   "Q1 3/3",   Range.R100_110)
                };

                // The intermediate flow rows carry DB 0 with an empty label, so an oracle entry
                // numbered 0 is covered by any of them; only Q3_lr, Q2ac_lr and Q1_lr have real DB
                // numbers.
                case LogType.Lordetro_EMP_DN15: return new AlrenoTestInfo[12] {
                        new AlrenoTestInfo ("Q4",          0,   "",     12,  "12",  12,  "Q4",       Range.R90_100),
                        new AlrenoTestInfo ("Q3_lr",       5,   "Q3",   11,  "11",  11,  "Q3",       Range.R90_100),
                        new AlrenoTestInfo ("Q1.35",       0,   "",     10,  "10",  10,  "Q1.35",    Range.R95_105),
                        new AlrenoTestInfo ("Q0.7",        0,   "",      9,  "09",   9,  "Q0.7",     Range.R95_105),
                        new AlrenoTestInfo ("Q0.28",       0,   "",      8,  "08",   8,  "Q0.28",    Range.R95_105),
                        new AlrenoTestInfo ("Q0.15",       0,   "",      7,  "07",   7,  "Q0.15",    Range.R95_105),
                        new AlrenoTestInfo ("Q0.08",       0,   "",      6,  "06",   6,  "Q0.08",    Range.R95_105),
                        new AlrenoTestInfo ("Q0.04",       0,   "",      5,  "05",   5,  "Q0.04",    Range.R95_105),
                        new AlrenoTestInfo ("Q0.0236",     0,   "",      4,  "04",   4,  "Q0.0236",  Range.R95_105),
                        new AlrenoTestInfo ("Q0.010",      0,   "",      3,  "03",   3,  "Q0.010",   Range.R95_105),
                        new AlrenoTestInfo ("Q2ac_lr",     2,   "Q2ac",  2,  "02",   2,  "Q2",       Range.R100_110),
                        new AlrenoTestInfo ("Q1_lr",       1,   "Q1",    1,  "01",   1,  "Q1",       Range.R100_110)
                };

                // Same shape as DN15 with different intermediate flows. If a log holds the names
                // of more than one EMP table, those tables tie at 12 entries and the one whose
                // LogType comes first is kept.
                case LogType.Lordetro_EMP_DN20: return new AlrenoTestInfo[12] {
                        new AlrenoTestInfo ("Q4",          0,   "",     12,  "12",  12,  "Q4",       Range.R90_100),
                        new AlrenoTestInfo ("Q3_lr",       5,   "Q3",   11,  "11",  11,  "Q3",       Range.R90_100),
                        new AlrenoTestInfo ("Q2.16",       0,   "",     10,  "10",  10,  "Q2.16",    Range.R95_105),
                        new AlrenoTestInfo ("Q1.35",       0,   "",      9,  "09",   9,  "Q1.35",    Range.R95_105),
                        new AlrenoTestInfo ("Q0.7",        0,   "",      8,  "08",   8,  "Q0.7",     Range.R95_105),
                        new AlrenoTestInfo ("Q0.28",       0,   "",      7,  "07",   7,  "Q0.28",    Range.R95_105),
                        new AlrenoTestInfo ("Q0.15",       0,   "",      6,  "06",   6,  "Q0.15",    Range.R95_105),
                        new AlrenoTestInfo ("Q0.08",       0,   "",      5,  "05",   5,  "Q0.08",    Range.R95_105),
                        new AlrenoTestInfo ("Q0.04",       0,   "",      4,  "04",   4,  "Q0.04",    Range.R95_105),
                        new AlrenoTestInfo ("Q0.02",       0,   "",      3,  "03",   3,  "Q0.02",    Range.R95_105),
                        new AlrenoTestInfo ("Q2ac_lr",     2,   "Q2ac",  2,  "02",   2,  "Q2",       Range.R100_110),
                        new AlrenoTestInfo ("Q1_lr",       1,   "Q1",    1,  "01",   1,  "Q1",       Range.R100_110)
                };

                case LogType.Lordetro_EMP_DN32: return new AlrenoTestInfo[12] {
                        new AlrenoTestInfo ("Q4",          0,   "",     12,  "12",  12,  "Q4",       Range.R90_100),
                        new AlrenoTestInfo ("Q3_lr",       5,   "Q3",   11,  "11",  11,  "Q3",       Range.R90_100),
                        new AlrenoTestInfo ("Q5",          0,   "",     10,  "10",  10,  "Q5",       Range.R95_105),
                        new AlrenoTestInfo ("Q2.5",        0,   "",      9,  "09",   9,  "Q2.5",     Range.R95_105),
                        new AlrenoTestInfo ("Q1.35",       0,   "",      8,  "08",   8,  "Q1.35",    Range.R95_105),
                        new AlrenoTestInfo ("Q0.65",       0,   "",      7,  "07",   7,  "Q0.65",    Range.R95_105),
                        new AlrenoTestInfo ("Q0.35",       0,   "",      6,  "06",   6,  "Q0.35",    Range.R95_105),
                        new AlrenoTestInfo ("Q0.16",       0,   "",      5,  "05",   5,  "Q0.16",    Range.R95_105),
                        new AlrenoTestInfo ("Q0.09",       0,   "",      4,  "04",   4,  "Q0.09",    Range.R95_105),
                        new AlrenoTestInfo ("Q0.04",       0,   "",      3,  "03",   3,  "Q0.04",    Range.R95_105),
                        new AlrenoTestInfo ("Q2ac_lr",     2,   "Q2ac",  2,  "02",   2,  "Q2",       Range.R100_110),
                        new AlrenoTestInfo ("Q1_lr",       1,   "Q1",    1,  "01",   1,  "Q1",       Range.R100_110)
                };

                case LogType.Lordetro_EMP_DN40: return new AlrenoTestInfo[12] {
                        new AlrenoTestInfo ("Q4",          0,   "",     12,  "12",  12,  "Q4",       Range.R90_100),
                        new AlrenoTestInfo ("Q3_lr",       5,   "Q3",   11,  "11",  11,  "Q3",       Range.R90_100),
                        new AlrenoTestInfo ("Q8",          0,   "",     10,  "10",  10,  "Q8",       Range.R95_105),
                        new AlrenoTestInfo ("Q5",          0,   "",      9,  "09",   9,  "Q5",       Range.R95_105),
                        new AlrenoTestInfo ("Q2.5",        0,   "",      8,  "08",   8,  "Q2.5",     Range.R95_105),
                        new AlrenoTestInfo ("Q1.35",       0,   "",      7,  "07",   7,  "Q1.35",    Range.R95_105),
                        new AlrenoTestInfo ("Q0.65",       0,   "",      6,  "06",   6,  "Q0.65",    Range.R95_105),
                        new AlrenoTestInfo ("Q0.35",       0,   "",      5,  "05",   5,  "Q0.35",    Range.R95_105),
                        new AlrenoTestInfo ("Q0.16",       0,   "",      4,  "04",   4,  "Q0.16",    Range.R95_105),
                        new AlrenoTestInfo ("Q0.09",       0,   "",      3,  "03",   3,  "Q0.09",    Range.R95_105),
                        new AlrenoTestInfo ("Q2ac_lr",     2,   "Q2ac",  2,  "02",   2,  "Q2",       Range.R100_110),
                        new AlrenoTestInfo ("Q1_lr",       1,   "Q1",    1,  "01",   1,  "Q1",       Range.R100_110)
                };

                // Unlike the VALVANIX Q2adj row, Q2adj here has its own DB label 'Q2adj', which an
                // oracle label 'Q2' does not contain, so oracle 3/'Q2' is not covered by it.
                case LogType.Greece: return new AlrenoTestInfo[5] {
                        new AlrenoTestInfo ("Adjustment", -1,   "Just", -1,   "-1", -1,   "Just", Range.R95_105),
                        new AlrenoTestInfo ("Q3",          4,   "Q3",   4,   "04",  4,   "Q3",   Range.R90_100),
                        new AlrenoTestInfo ("Q2adj",       3,   "Q2adj",3,   "03",  3,   "Q2adj",Range.R100_110),
                        new AlrenoTestInfo ("Q2",          2,   "Q2",   2,   "02",  2,   "Q2",   Range.R100_110),
                        new AlrenoTestInfo ("Q1",          1,   "Q1",   1,   "01",  1,   "Q1",   Range.R100_110)
                };

                // The three S620 tables have no adjustment row, so a log without an Adjustment or
                // Qjust name can still match them.
                case LogType.S620: return new AlrenoTestInfo[3] {
                        new AlrenoTestInfo ("Q3",          3,   "Q3",   3,   "03",  3,   "Q3",   Range.R90_100),
                        new AlrenoTestInfo ("Q2",          2,   "Q2",   2,   "02",  2,   "Q2",   Range.R100_110),
                        new AlrenoTestInfo ("Q1",          1,   "Q1",   1,   "01",  1,   "Q1",   Range.R100_110)
                };

                case LogType.S620_Alt: return new AlrenoTestInfo[3] {
                        new AlrenoTestInfo ("Q3",          5,   "Q3",   5,   "05",  5,   "Q3",   Range.R90_100),
                        new AlrenoTestInfo ("Q2",          2,   "Q2",   2,   "02",  2,   "Q2",   Range.R100_110),
                        new AlrenoTestInfo ("Q1",          1,   "Q1",   1,   "01",  1,   "Q1",   Range.R100_110)
                };

                // Q4 takes the number 5 that S620_Alt gives to Q3.
                case LogType.S620_Kiwa: return new AlrenoTestInfo[3] {
                        new AlrenoTestInfo ("Q4",          5,   "Q4",   5,   "05",  5,   "Q4",   Range.R90_100),
                        new AlrenoTestInfo ("Q2",          2,   "Q2",   2,   "02",  2,   "Q2",   Range.R100_110),
                        new AlrenoTestInfo ("Q1",          1,   "Q1",   1,   "01",  1,   "Q1",   Range.R100_110)
                };
            }

            return new AlrenoTestInfo[4] {
                        new AlrenoTestInfo ("Adjustment", -1, "Just", -1, "-1", -1, "Just", Range.R95_105),
                        new AlrenoTestInfo ("Q3",          3,   "Q3",   3,   "03",  3,   "Q3",   Range.R90_100),
                        new AlrenoTestInfo ("Q2",          2,   "Q2",   2,   "02",  2,   "Q2",   Range.R100_110),
                        new AlrenoTestInfo ("Q1",          1,   "Q1",   1,   "01",  1,   "Q1",   Range.R100_110)
                };
        }

        /// <summary>
        /// Makes two passes over procedure.Tests: the first collects the distinct names only to
        /// size the array, and the second fills it. Both passes must apply the same filter and
        /// naming, or the array would be too short or end with nulls. Example: included tests Q3
        /// with 3 repeats and Q2 and Q1 with 1 repeat each give 'Q3 (1/3)', 'Q3 (2/3)', 'Q3 (3/3)',
        /// 'Q2' and 'Q1', numbered 5, 4, 3, 2 and 1.
        /// </summary>
        public static AlrenoTestInfo[] CreateFromProcedure (Config.Entities.Procedure procedure) {
            IList<string>           testNames = new List<string>();

            foreach (Config.Entities.Test test in procedure.Tests) {

                if (TestShouldBeIncluded (test)) {
                    for (int r=1; r<=test.Repeats; r++) {
                        // With one repeat the plain test name is used. With more, the name gets a
                        // suffix, for example "Q3 (2/3)", which matches the Lordetro_Repeatability
                        // names.
                        string  fullTestNameWoPart = (test.Repeats == 1) ? test.Name : string.Format ("{0} ({1}/{2})", test.Name, r, test.Repeats);
                        // A name produced twice, for example by two tests with the same name, is
                        // counted once.
                        if (!testNames.Contains (fullTestNameWoPart))
                            testNames.Add (fullTestNameWoPart);
                    }
                }
            }

            AlrenoTestInfo[]    testInfos = new AlrenoTestInfo[testNames.Count];
            int     testInfosCount = 0;
            // Numbers count down from the count of distinct names, so the first kept name gets the
            // highest number and the last gets 1; a skipped duplicate uses up no number.
            int     luid = testNames.Count;

            // The list is reused as the set of names already seen in the second pass, so it must
            // start empty again.
            testNames.Clear();

            foreach (Config.Entities.Test test in procedure.Tests) {

                if (TestShouldBeIncluded (test)) {
                    for (int r = 1; r <= test.Repeats; r++) {
                        string  fullTestNameWoPart = (test.Repeats == 1) ? test.Name : string.Format ("{0} ({1}/{2})", test.Name, r, test.Repeats);
                        if (!testNames.Contains (fullTestNameWoPart)) {
                            testNames.Add (fullTestNameWoPart);
                            testInfos [testInfosCount++] = CreateFromTest (test, r, luid--, fullTestNameWoPart);
                        }
                    }
                }
            }

            return testInfos;
        }

        /// <summary>
        /// The same rule decides inclusion in both passes of CreateFromProcedure. The method name
        /// is lower-cased before the substring test, so any casing of 'iperlcommunication' excludes
        /// the test.
        /// </summary>
        private static bool TestShouldBeIncluded (Config.Entities.Test test) {
            return test.DoEvaluate && test.IsRegular()
                                   && !test.Method.ToLower().Contains ("iperlcommunication");
        }

        /// <summary>
        /// All three numbers are luID, and the DB and Log labels are the full name. The Opto label
        /// is luID formatted with at least two digits, for example 5 gives '05' and 12 gives '12'.
        /// </summary>
        public static AlrenoTestInfo CreateFromTest (Config.Entities.Test test, int repetitionNr, int luID, string fullTestNameWoPart) {
            // Range comes from substrings of the lower-cased name, and the Q4/Qmax group is tested
            // first. 'Q3 (2/3)' gives R90_100, 'Q2ac' gives R100_110, and 'Q0.7' matches neither
            // group and gives R95_105; a name containing both groups, such as 'Q1 to Q3', gets
            // R90_100.
            bool            isQ4Qmax = test.Name.ToLower().Contains ("q4") || test.Name.ToLower().Contains ("q3") || test.Name.ToLower().Contains ("qmax") || test.Name.ToLower().Contains("qn");
            bool            isQ1Qmin = test.Name.ToLower().Contains ("q2") || test.Name.ToLower().Contains ("q1") || test.Name.ToLower().Contains ("qt") || test.Name.ToLower().Contains ("qmin");
            Range           range =     isQ4Qmax        ? Range.R90_100
                                    :   isQ1Qmin        ? Range.R100_110
                                                        : Range.R95_105;
            // Flow follows the range: R100_110 takes QfromM3ph, R90_100 takes QtoM3ph, and R95_105
            // takes the midpoint, so from 0.6 and to 0.8 gives 0.7. TestTime uses Math.Round's
            // default round-half-to-even rule, so 12.5 becomes 12 and 13.5 becomes 14.
            return new AlrenoTestInfo () {
                    TestName            = fullTestNameWoPart,
                    PruefungsNrDB       = luID,
                    QBezeichnungDB      = fullTestNameWoPart,
                    PruefungsNrOpto     = luID,
                    QBezeichnungOpto    = luID.ToString ("D02"),
                    PruefungsNrLog      = luID,
                    QBezeichnungLog     = fullTestNameWoPart,
                    Range               = range,
                    Flow                = (range == Range.R100_110) ? test.QfromM3ph() : ((range == Range.R90_100) ? test.QtoM3ph() : (test.QfromM3ph() + test.QtoM3ph())/2),
                    TestTime            = (int) Math.Round (test.TestTime),
                    ErrLimLoFromDB      = test.ErrLimLo,
                    ErrLimHiFromDB      = test.ErrLimHi,
                    Uncertainty         = test.Uncertainty,
                    TestMethod          = test.Method
            };
        }

        /// <summary>
        /// Gives a one-line summary of the three numberings and the Range, for example Q3 DB=3/'Q3'
        /// Opto=3/'03' Log=3/'Q3'/R90_100. Flow, the limits and TestMethod are left out.
        /// </summary>
        public override string ToString() {
            return string.Format ("{0} DB={1}/'{2}' Opto={3}/'{4}' Log={5}/'{6}'/{7}",
                TestName,   PruefungsNrDB,QBezeichnungDB,
                PruefungsNrOpto, QBezeichnungOpto,
                PruefungsNrLog, QBezeichnungLog, Range
            );
        }

        /// <summary>
        /// Writes the fields in a fixed order that ReadBinary reads back one for one, so changing a
        /// field in one method without the other shifts every later value. BinaryWriter rejects
        /// null strings, so null strings are written as empty and read back as empty rather than
        /// null. Range is stored as its int value.
        /// </summary>
        public void WriteBinary (System.IO.BinaryWriter writer) {
            writer.Write (TestName != null ? TestName : string.Empty);
            writer.Write (PruefungsNrDB);
            writer.Write (QBezeichnungDB != null ? QBezeichnungDB : string.Empty);
            writer.Write (PruefungsNrOpto);
            writer.Write (QBezeichnungOpto != null ? QBezeichnungOpto : string.Empty);
            writer.Write (PruefungsNrLog);
            writer.Write (QBezeichnungLog != null ? QBezeichnungLog : string.Empty);
            writer.Write ((int) Range);
            writer.Write (Flow);
            writer.Write (TestTime);
            writer.Write (ErrLimLoFromDB);
            writer.Write (ErrLimHiFromDB);
            writer.Write (Uncertainty);
            writer.Write (TestMethod != null ? TestMethod : string.Empty);
        }

        /// <summary>
        /// Overwrites this instance from the stream using the same types and order as WriteBinary.
        /// If the stream ends early, a read throws EndOfStreamException and the fields read before
        /// that point are already replaced.
        /// </summary>
        public void ReadBinary (System.IO.BinaryReader reader) {
            TestName = reader.ReadString();
            PruefungsNrDB = reader.ReadInt32();
            QBezeichnungDB = reader.ReadString();
            PruefungsNrOpto = reader.ReadInt32();
            QBezeichnungOpto = reader.ReadString();
            PruefungsNrLog = reader.ReadInt32();
            QBezeichnungLog = reader.ReadString();
            Range = (Range) reader.ReadInt32();
            Flow = reader.ReadDouble();
            TestTime = reader.ReadInt32();
            ErrLimLoFromDB = reader.ReadDouble();
            ErrLimHiFromDB = reader.ReadDouble();
            Uncertainty = reader.ReadDouble();
            TestMethod = reader.ReadString();
        }
    }

    /// <summary>
    /// Carries print settings for a table: margins, the cell and header fonts, how many header rows
    /// and columns there are, the line width, which horizontal and vertical lines to draw, and
    /// optional column widths.
    /// </summary>
    public class TableStyle {
        public float    MarginX, MarginY;
        public Font     Font;
        public Font     HeaderFont;
        public int      TopHeadersCount;
        public int      LeftHeadersCount;
        public float    LineWidth;
        public TableLines HorizLines;
        public TableLines VertLines;

        public float[]  ColumnWidths;       // when != null then specifies the columns' widths
    }
}
