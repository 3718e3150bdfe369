/*
 * Opens sessions on a users' database through NHibernate in two independent ways. The static
 * ConnectionString and DbType select one database: CreateSession builds its session factory on
 * first use and keeps it in SessionFactory until either setting changes, and CreateEmptyDB builds
 * a factory that creates the schema. GetSessionFactory instead builds and caches one factory per
 * DBSettings, keyed by type and connection string. GetCurrentUserSessionFactories collects those
 * factories for the current user's remote and local databases. LoadSharedData fills the static
 * Users and Groups lists through the first way.
 */
using Common;
using FluentNHibernate.Cfg;
using FluentNHibernate.Cfg.Db;
using log4net;
using NHibernate;
using NHibernate.Cfg;
using NHibernate.Tool.hbm2ddl;
using System;
using System.Collections.Generic;
using System.Data.SqlTypes;
using Users.Entities;
using Users.Mappings;

namespace Users
{
    public static class DB
    {
        private static readonly ILog log = LogManager.GetLogger(typeof(DB));

        /// <summary>
        /// Built on first use by CreateSession and set back to null by both setters below, so the
        /// next session is opened with the new settings.
        /// </summary>
        public static ISessionFactory SessionFactory;
        private static string connectionString;
        private static DBType dbType;

        public static string ConnectionString
        {
            get { return connectionString; }
            set { connectionString = value; SessionFactory = null; }
        }

        public static DBType DbType
        {
            get { return dbType; }
            set { dbType = value; SessionFactory = null; }
        }

        private static ISessionFactory CreateSessionFactory()
        {
            return CreateSessionFactory(false);
        }

        public static ISessionFactory CreateSessionFactory(bool createDB)
        {
            FluentConfiguration cfg = Fluently.Configure();

            // Any DBType other than SQLite falls through to MySQL. For SQLite the connection
            // string is used as a file path.
            switch (dbType)
            {
                case DBType.SQLite:
                    cfg = cfg.Database(SQLiteConfiguration.Standard.UsingFile(connectionString));
                    break;

                case DBType.MySQL:
                default:
                    cfg = cfg.Database(MySQLConfiguration.Standard.ConnectionString(connectionString));
                    break;
            }

            cfg = cfg.Mappings(m => m.FluentMappings.AddFromAssemblyOf<User>());

            // ExposeConfiguration callbacks run while BuildConfiguration executes, so the chosen
            // schema step happens before the factory exists.
            if (createDB)
            {
                return cfg.ExposeConfiguration(BuildSchemaCreate)
                           .BuildConfiguration()
                           .SetProperty("hibernate.connection.connect_timeout", "120")
                           .BuildSessionFactory();
            }
            
            return cfg.ExposeConfiguration(BuildSchema)
                      .BuildConfiguration()
                      .SetProperty("hibernate.connection.connect_timeout", "120")
                      .BuildSessionFactory();
        }

        private static void BuildSchema(NHibernate.Cfg.Configuration config)
        {
            var schemaExport = new SchemaExport(config);
            schemaExport.SetOutputFile("db_schema");
        }

        /// <summary>
        /// SchemaExport.Create(true, true) prints the script and runs it against the database. It
        /// drops the mapped tables before creating them, so existing user data is lost.
        /// </summary>
        private static void BuildSchemaCreate(NHibernate.Cfg.Configuration config)
        {
            var schemaExport = new SchemaExport(config);
            schemaExport.Create(true, true);
        }

        public static ISession CreateSession()
        {
            // Checked before any factory is built, so a missing setting fails here with a plain
            // message rather than inside NHibernate.
            if (string.IsNullOrEmpty(connectionString)) 
            {
                throw new Exception("Connection string was not specified");
            }

            if (SessionFactory == null) SessionFactory = CreateSessionFactory();
            return SessionFactory.OpenSession();
        }

        public static bool CreateEmptyDB()
        {
            ISessionFactory factory = CreateSessionFactory(true);
            if (factory == null) return false;

            // The schema was already created while the factory was built. The empty committed
            // transaction only shows that a connection can be opened and used.
            using (ISession s = factory.OpenSession())
            {
                using (ITransaction tx = s.BeginTransaction())
                    tx.Commit();
            }

            return true;
        }

        public static IList<User> Users;
        public static IList<Group> Groups;

        public static void LoadSharedData()
        {
            // Uses the factory of ConnectionString and DbType, not DBSettings. Each call replaces
            // both lists.
            ISession session = CreateSession();

            Users = session.QueryOver<User>().List();
            Groups = session.QueryOver<Group>().List();
        }

        private static readonly Dictionary<string, ISessionFactory> sessionFactoriesBySettings = new Dictionary<string, ISessionFactory>();

        /// <summary>
        /// The session factory of a users' database given by its settings; one is built per
        /// database and kept.
        /// </summary>
        public static ISessionFactory GetSessionFactory(DBSettings settings)
        {
            // Example: DbType SQLite with file users.db gives the key "SQLite|users.db", so the
            // same file under MySQL settings gets its own factory.
            string key = settings.DbType + "|" + settings.ConnectionString;
            // The lock makes concurrent callers with equal settings share one factory instead of
            // building two. No schema step runs here. If building throws, nothing is stored, so a
            // later call tries again.
            lock (sessionFactoriesBySettings)
            {
                ISessionFactory factory;
                if (!sessionFactoriesBySettings.TryGetValue(key, out factory))
                {
                    FluentConfiguration cfg = Fluently.Configure();
                    switch (settings.DbType)
                    {
                        case DBType.SQLite:
                            cfg = cfg.Database(SQLiteConfiguration.Standard.UsingFile(settings.ConnectionString));
                            break;

                        case DBType.MySQL:
                        default:
                            cfg = cfg.Database(MySQLConfiguration.Standard.ConnectionString(settings.ConnectionString));
                            break;
                    }
                    factory = cfg.Mappings(m => m.FluentMappings.AddFromAssemblyOf<User>())
                                 .BuildSessionFactory();
                    sessionFactoriesBySettings.Add(key, factory);
                }
                return factory;
            }
        }

        /// <summary>
        /// The session factories of the current user's databases, the remote one first, then the
        /// local one: the databases a user is searched in. A database that is not set up, or that
        /// cannot be opened, is left out.
        /// </summary>
        public static ISessionFactory[] GetCurrentUserSessionFactories()
        {
            List<ISessionFactory> factories = new List<ISessionFactory>();
            // The remote database comes first, so callers that search in order find a user there
            // before the local copy.
            foreach (DBSettings settings in new DBSettings[] { CurrentUser.RemoteUsersDB, CurrentUser.LocalUsersDB })
            {
                if (settings == null || string.IsNullOrEmpty(settings.ConnectionString))
                {
                    continue;
                }
                try
                {
                    factories.Add(GetSessionFactory(settings));
                }
                catch (Exception ex)
                {
                    // A database that fails to open is logged and skipped. If both are unset or
                    // fail, the result is an empty array.
                    log.ErrorFormat("Cannot open the users' database: {0}", ex.Message);
                }
            }
            return factories.ToArray();
        }
    }
}
