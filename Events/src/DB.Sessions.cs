using System;
using FluentNHibernate.Cfg;
using FluentNHibernate.Cfg.Db;
using NHibernate;
using NHibernate.Tool.hbm2ddl;
using Common;
using Events.Entities;

namespace Events
{
    /// <summary>
    /// Connection to the events' database: where it is, its session factory, and the creation of
    /// its tables from the mappings.
    /// </summary>
    public static partial class DB
    {
        public static ISessionFactory SessionFactory;
        private static string connectionString;
        private static DBType dbType;

        /// <summary>
        /// Setting it drops the session factory, so the next session uses the new connection.
        /// </summary>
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

        /// <summary>
        /// Builds a session factory for the current connection. With createDB, the tables of the
        /// mappings are dropped and created anew first.
        /// </summary>
        public static ISessionFactory CreateSessionFactory(bool createDB)
        {
            FluentConfiguration cfg = Fluently.Configure();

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

            cfg = cfg.Mappings(m => m.FluentMappings.AddFromAssemblyOf<Event>());

            if (createDB)
            {
                cfg = cfg.ExposeConfiguration(config => new SchemaExport(config).Create(false, true));
            }

            return cfg.BuildSessionFactory();
        }

        /// <summary>
        /// Opens a session on the events' database; the session factory is built on the first call.
        /// </summary>
        public static ISession CreateSession()
        {
            if (string.IsNullOrEmpty(connectionString))
            {
                throw new Exception("Connection string was not specified");
            }

            if (SessionFactory == null) SessionFactory = CreateSessionFactory(false);
            return SessionFactory.OpenSession();
        }

        /// <summary>
        /// Creates the events' tables (Event, Subscriber, EventSubscriber) in the database the
        /// connection string names, dropping any that exist.
        /// </summary>
        public static bool CreateEmptyDB()
        {
            ISessionFactory factory = CreateSessionFactory(true);
            if (factory == null) return false;

            using (ISession s = factory.OpenSession())
            {
                using (ITransaction tx = s.BeginTransaction())
                    tx.Commit();
            }

            return true;
        }
    }
}
