/*
 * Integration tests of the Alreno Oracle output against a local MariaDB server, reached through
 * the Oracle client stubs. Two tests build a database from the output's Tables.sql plus a few
 * rows, configure a Database component through its Factory, and check what it writes or reads
 * back. The third matches a procedure's test names against Oracle test points without any
 * database.
 */
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Runtime.CompilerServices;
using MELSAVIA.Rig;
using MELSAVIA.Rig.Generic;
using MELSAVIA.Rig.Output.DB.AlrenoOracle;
using MELSAVIA.Rig.Sequences;
using MySql.Data.MySqlClient;
using Results.Output;
using Xunit;

namespace Tests
{
    /// <summary>
    /// Classes in the "Database" xUnit collection run one after another, so tests sharing the
    /// database server do not interleave.
    /// </summary>
    [Collection("Database")]
    public class AlrenoOracleTests
    {
        [Fact]
        public void BatchIsCountedToThePiecesDoneOfItsOracleOrder()
        {
            // The production database, its tables from the output's Tables.sql, with one order.
            string connStr = TestDatabase.Create("melsavia_test_oracle");
            using (var connection = new MySqlConnection(connStr))
            {
                connection.Open();
                var command = connection.CreateCommand();
                // Tables.sql and the inserts run as one multi-statement batch; order PO-21 starts
                // with sollstueck 100 and iststueck 5.
                command.CommandText = File.ReadAllText(TablesSql()) +
                    "INSERT INTO anbieter_sd VALUES (4, 'Alreno', 'Plant 1');" +
                    "INSERT INTO vt_auftrag_pd (auftragsnummer, anbid, produktion_anbid, status, produktion_usestate, sollstueck, iststueck, znrlaenge) VALUES ('PO-21', 4, 4, 'NEU', 0, 100, 5, 8);" +
                    "INSERT INTO vt_auft_zaehlernr_pd VALUES ('PO-21', 4, 1, 100, 6, 1, 100, '', '', 6);";
                command.ExecuteNonQuery();
            }

            var factory = new Factory();
            var cfg = (DatabaseCfg)factory.DefaultConfig();
            cfg.ProductionDataSource = "127.0.0.1/melsavia_test_oracle";
            cfg.ProductionUserId = "melsavia";
            cfg.ProductionPassword = "melsavia";
            cfg.ProcParams.SaveResults = true;
            var database = (Database)factory.GetComponent(cfg, new List<IComponent>());
            database.Initialize();

            // As the data entry form sets it for the order picked from Oracle.
            ProcessData.OrderInfo = database.ReadOrders().Single(x => x.POName == "PO-21");
            IOperation op = database.ProcessResultsOp(ResultsTests.NewBatch(11).Batch);
            op.Start();
            Assert.Equal(Event.ResultsWritten, op.Run());
            ProcessData.OrderInfo = null;

            using (var connection = new MySqlConnection(connStr))
            {
                connection.Open();
                var command = connection.CreateCommand();
                command.CommandText = "SELECT iststueck FROM vt_auftrag_pd WHERE auftragsnummer = 'PO-21'";
                // iststueck went from 5 to 6, so processing the batch added one to the order's
                // pieces done.
                Assert.Equal(6, System.Convert.ToInt32(command.ExecuteScalar()));
            }
        }

        [Fact]
        public void BenchOnTheQualityDatabaseReadsItsMeterTypes()
        {
            // The quality database, its tables from the output's Tables.sql, with one meter type.
            string connStr = TestDatabase.Create("melsavia_test_oracle_quality");
            using (var connection = new MySqlConnection(connStr))
            {
                connection.Open();
                var command = connection.CreateCommand();
                command.CommandText = File.ReadAllText(TablesSql()) +
                    "INSERT INTO anbieter_sd VALUES (4, 'Alreno', 'Plant 1');" +
                    "INSERT INTO vt_wztyp_sd (id_wztyp, rev_wztyp, wztyp) VALUES (12, 1, 'WM-15');" +
                    "INSERT INTO vt_pruefpunkt_soll_sd VALUES (12, 1, 1, 'Q3', 2.5, 60, 95, 105, -2, 2);";
                command.ExecuteNonQuery();
            }

            var factory = new Factory();
            var cfg = (DatabaseCfg)factory.DefaultConfig();
            // The bench uses the quality database instead of the production one, with its own data
            // source and credentials and DBUsed set to Quality.
            cfg.QualityDataSource = "127.0.0.1/melsavia_test_oracle_quality";
            cfg.QualityUserId = "melsavia";
            cfg.QualityPassword = "melsavia";
            cfg.ProcParams.DBUsed = DBUsed.Quality;
            var database = (Database)factory.GetComponent(cfg, new List<IComponent>());
            database.Initialize();

            // GetOracleTestInfo is given an open connection, so QualityDB is opened and closed
            // around it. For meter type id 12 it yields WM-15 and the single Q3 test point
            // inserted above.
            database.QualityDB.Open();
            VtWztypSd type;
            var tests = database.GetOracleTestInfo(database.QualityDB, 12, out type);
            database.QualityDB.Close();
            Assert.Equal("WM-15", type.Wztyp);
            Assert.Equal("Q3", Assert.Single(tests).QBezeichnungDB);
        }

        [Fact]
        public void ProceduresTestsMatchTheLayoutThatHoldsThemAll()
        {
            // The meter type's test points as GetOracleTestInfo reads them, and the names of a
            // procedure with an adjustment, as the test wizard matches them.
            var oracle = new List<AlrenoTestInfo> {
                new AlrenoTestInfo(3, "Q3", 2.5, 60, -2, 2, Range.R90_100),
                new AlrenoTestInfo(2, "Q2", 0.025, 120, -2, 2, Range.R100_110),
                new AlrenoTestInfo(1, "Q1", 0.016, 300, -5, 5, Range.R100_110) };
            string layout;
            // The procedure's names include Adjustment besides the three points. The best layout
            // is still Just_Q3Q2Q1, and the returned match also carries an Adjustment entry.
            AlrenoTestInfo[] match = AlrenoTestInfo.GetBestMatch(oracle, new List<string> { "Adjustment", "Q3", "Q2", "Q1" }, out layout);
            Assert.Equal("Just_Q3Q2Q1", layout);
            Assert.Contains(match, x => x.TestName == "Adjustment");
        }

        /// <summary>
        /// CallerFilePath fills in this source file's path at compile time, so Tables.sql is found
        /// in the source tree (tests/../MELSAVIA/src/...) and not in the build output folder.
        /// </summary>
        private static string TablesSql([CallerFilePath] string testFile = "")
        {
            return Path.Combine(Path.GetDirectoryName(testFile), "..", "MELSAVIA", "src", "Rig", "Output", "DB", "AlrenoOracle", "Tables.sql");
        }
    }
}
