/*
 * Keeps one process-wide NHibernate session factory for the results database. CreateSession builds
 * it lazily from the current connection string and database type, and changing either drops it so
 * the next session picks up the new settings. Three shared lists cache TestData, Components and
 * WaterMeterData rows; LoadSharedData, SaveNewBatch and LoadBatch reload them. UpdateBatchData
 * swaps a batch's references for entries from those lists, after which SaveNewBatch stores new
 * shared rows and the batch in one transaction. LoadBatch reads a batch back by number together
 * with its test results and meters.
 */
using System;
using Common;
using Config.Entities;
using FluentNHibernate.Cfg;
using FluentNHibernate.Cfg.Db;
using log4net;
using NHibernate;
using NHibernate.Tool.hbm2ddl;
using Results.Entities;

namespace Results
{
    public static class DB
    {
        private static readonly ILog log = LogManager.GetLogger(typeof(DB));

        public static ISessionFactory SessionFactory; // Nhibernate SessionFactory needed to MySQL database access from any number of concurrent threads
        private static string connectionString;
        private static DBType dbType;
        public static string ConnectionString
        { 
            get {return connectionString;}
            set
            {
                // Comparing first keeps the cached factory when the same string is assigned again;
                // DbType below drops it on every assignment.
                if (value != connectionString)
                {
                    connectionString = value;
                    SessionFactory = null;
                }
            }
        }
        public static DBType DbType
        {
            get { return dbType; }
            set { dbType = value; SessionFactory = null; }
        }

        // Data tables used simultaniously by several DB sessions (if transactions fail, sessions are closed, caches are lost)
        // These sets are cached to minimise work
        public static System.Collections.Generic.IList<TestData> TestDataList;
        public static System.Collections.Generic.IList<Components> ComponentsList;
        public static System.Collections.Generic.IList<WaterMeterData> WaterMeterDataList;

        private static ISessionFactory CreateSessionFactory()
        {
            return CreateSessionFactory(false);
        }

        public static ISessionFactory CreateSessionFactory(bool createDB)
        {
            FluentConfiguration fluentConfiguration = Fluently.Configure();
            // Any type other than SQLiteDB, unknown values included, falls through to MySQL; for
            // SQLite the connection string is used as a file path.
            switch (dbType)
            {
                case DBType.MySQLDB:
                default:
                    fluentConfiguration = fluentConfiguration.Database(MySQLConfiguration.Standard.ConnectionString(connectionString));
                    break;
                case DBType.SQLiteDB:
                    fluentConfiguration = fluentConfiguration.Database(SQLiteConfiguration.Standard.UsingFile(connectionString));
                    break;
            }
            // Registers all fluent mappings in the assembly that holds WaterMeterData.
            fluentConfiguration = fluentConfiguration.Mappings(m =>m.FluentMappings.AddFromAssemblyOf<WaterMeterData>());
            // Only CreateEmptyDB passes true; the lazy path through CreateSession uses false.
            if (createDB)
            {
                return fluentConfiguration.ExposeConfiguration(BuildSchemaCreate).BuildSessionFactory();
            }
            else
            {
                return fluentConfiguration.ExposeConfiguration(BuildSchema).BuildSessionFactory();
            }

        }

        /// <summary>
        /// Creates an exporter and sets an output file name, but runs no export, so opening
        /// sessions leaves the database schema as it is.
        /// </summary>
        private static void BuildSchema(NHibernate.Cfg.Configuration config)
        {
            // this NHibernate tool takes a configuration (with mapping info in)
            // and exports a database schema from it
            new SchemaExport(config)
                .SetOutputFile("db_schema")
                ;
        }
        
        /// <summary>
        /// Create(true, true) prints the script and executes it against the database, dropping and
        /// recreating the mapped tables, so existing result data is lost.
        /// </summary>
        private static void BuildSchemaCreate(NHibernate.Cfg.Configuration config)
        {
            // this NHibernate tool takes a configuration (with mapping info in)
            // and exports a database schema from it
            new SchemaExport(config)
                .Create(true, true)
                ;
        }


        public static ISession CreateSession()
        {
            // An empty string is rejected before any factory is built.
            if (String.IsNullOrEmpty(connectionString))
            {
                throw new Exception("Connection string was not specified");
            }
            // The factory is built on first use and again after a setting change has cleared it.
            if (SessionFactory == null) SessionFactory = CreateSessionFactory();
            return SessionFactory.OpenSession();
        }

        /* Saves an object to the database.*/
        public static void SaveObject(object obj)
        {
            SaveObject(CreateSession(), obj);
        }

        public static void SaveObject(ISession session, object obj)
        {
            // Start database transaction
            using (ITransaction tx = session.BeginTransaction())
            {
                // SaveOrUpdate runs outside the try, so a failure there is not logged; disposing
                // an uncommitted transaction rolls it back in either case.
                session.SaveOrUpdate(obj);
                try
                {
                    // A failed commit is logged and passed on to the caller.
                    tx.Commit();
                }
                catch (Exception e)
                {
                    log.ErrorFormat("Saving object into the results DB failed: {0}", e.Message);
                    throw;
                }
            }
        }

        public static void DeleteObject(object obj)
        {
            DeleteObject(CreateSession(), obj);
        }

        public static void DeleteObject(ISession session, object obj)
        {
            using (ITransaction tx = session.BeginTransaction()) 
            {
                session.Delete(obj);
                // No catch here: a failed delete or commit propagates to the caller, and disposing
                // the transaction rolls it back.
                tx.Commit();
            }
        }

        public static bool CreateEmptyDB()
        {
            // BuildSessionFactory runs the exposed configuration action, so the schema is
            // recreated at this point; the empty transaction below then uses a connection to the
            // new database.
            ISessionFactory factory = CreateSessionFactory(true);

            if (factory == null) return false;
            using (ISession session = factory.OpenSession())
            {
                using (ITransaction tx = session.BeginTransaction())
                {
                    tx.Commit();
                }
            }
            return true;
        }

        public static void LoadSharedData()
        {
            ISession session = CreateSession();
            // Replaces the shared caches with every row of each type; UpdateBatchData matches
            // against these lists.
            TestDataList = session.QueryOver<TestData>().List();
            ComponentsList = session.QueryOver<Components>().List();
            WaterMeterDataList = session.QueryOver<WaterMeterData>().List();
        }

        public static int GetMaxSavedBatchNr()
        {
            ISession session = CreateSession();
            // Reads every batch and keeps the highest BatchNr; an empty table gives 0.
            var batchs = session.QueryOver<Batch>().List();
            int res = 0;
            foreach(Batch batch in batchs)
            {
                if (batch.BatchNr > res) res = batch.BatchNr;
            }
            return res;
        }

        public static bool UpdateBatchData(Batch batch)
        {
            ISession session = CreateSession();
            if (session == null) return false;
            // The shared lists must already be loaded, since they are passed to UpdateList. Each
            // test result and meter ends up pointing at the object UpdateList returns for its
            // data.
            foreach (TestRslt tstRslt in batch.TestRslts)
            {
                tstRslt.TestData = TestData.UpdateList(TestDataList, tstRslt.TestData);
                tstRslt.Components = Components.UpdateList(ComponentsList, tstRslt.Components);
            }
            foreach (WaterMeter wm in batch.WaterMeters)
            {
                wm.WaterMeterData = WaterMeterData.UpdateList(WaterMeterDataList, wm.WaterMeterData);
            }
            return true;
        }

        public static bool SaveNewBatch(Batch batch)
        {
            ISession session = CreateSession();
            // Create a fresh session!
            if (session == null) return false;
            // Reloads the caches from this session so UpdateBatchData links the batch to objects
            // this session has just read.
            TestDataList = session.QueryOver<TestData>().List();
            ComponentsList = session.QueryOver<Components>().List();
            WaterMeterDataList = session.QueryOver<WaterMeterData>().List();
            UpdateBatchData(batch);

            ITransaction tx = session.BeginTransaction();
            if (tx == null) return false;

            try
            {
                // Rows with Id 0 are taken as not yet stored; they are saved before the batch so
                // its references point at stored rows.
                foreach (TestData testData in TestDataList) if (testData.Id == 0) session.SaveOrUpdate(testData);
                foreach (Components components in ComponentsList) if (components.Id == 0) session.SaveOrUpdate(components);
                foreach (WaterMeterData wmData in WaterMeterDataList) if (wmData.Id == 0) session.SaveOrUpdate(wmData);

                
                
                log.Debug(batch.ToString(1));
                foreach (TestRslt tstRslt in batch.TestRslts)
                {
                    log.Debug(tstRslt.ToString(1));
                }
                session.SaveOrUpdate(batch);
                tx.Commit();
            }
            catch (Exception e)
            {
                // Any failure rolls back the whole transaction, so neither the new shared rows nor
                // the batch are kept, and the caller gets false instead of an exception.
                tx.Rollback();
                log.FatalFormat("Saving results of batch #{0} into the results DB failed: {1}", batch.BatchNr, e.Message);
                if (e.InnerException != null && !string.IsNullOrEmpty(e.InnerException.Message))
                {
                    log.FatalFormat("Inner exception message: {0}", e.InnerException.Message);
                }
                return false;
            }
            session.Flush();
            return true;
        }

        public static Batch LoadBatch(int batchNr)
        {
            ISession session = CreateSession();
            if (session == null) return null;
            try
            {
                // Caches are refreshed here too, so later saves match against current rows.
                TestDataList = session.QueryOver<TestData>().List();
                ComponentsList = session.QueryOver<Components>().List();
                WaterMeterDataList = session.QueryOver<WaterMeterData>().List();

                var list = session.QueryOver<Batch>().Where(x => x.BatchNr == batchNr).List();
                foreach (Batch batch in list)
                {
                    // Test results and meters are queried by the batch's Id and assigned
                    // explicitly. If several batches share the number, each is filled but only the
                    // first is returned.
                    batch.TestRslts = session.QueryOver<TestRslt>().Where(x => x.Batch.Id == batch.Id).List();
                    batch.WaterMeters = session.QueryOver<WaterMeter>().Where(x => x.Batch.Id == batch.Id).List();
                }
                return (list.Count > 0) ? list[0] : null;
            }
            catch (Exception e)
            {
                log.FatalFormat("Cannot load batch #{0}: {1}", batchNr, e.Message);
                return null;
            }
        }
    }
}
