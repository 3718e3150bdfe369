/*
 * Wraps one MySQL connection string with its own NHibernate session factory, built once in the
 * constructor, so each instance opens sessions against its own database. The static Databases list
 * and Count form a shared registry of instances, which the constructor does not add itself to.
 * BuildSchema only sets an output file name and runs no export.
 */
using System;
using Config.Entities;
using FluentNHibernate.Cfg;
using FluentNHibernate.Cfg.Db;
using log4net;
using NHibernate;
using NHibernate.Tool.hbm2ddl;
using Results.Entities;

namespace Results
{
    public class DBase
    {
        private static readonly ILog log = LogManager.GetLogger(typeof(DBase));

        private ISessionFactory sessionFactory; // Nhibernate SessionFactory needed to MySQL database access from any number of concurrent threads
        public static System.Collections.Generic.IList<DBase> Databases;
        public readonly string Name;
        public readonly string ConnectionString;

        static DBase()
        {
            Databases = new System.Collections.Generic.List<DBase>();
        }

        public static int Count { get { return Databases.Count; } } 

        public DBase(string connectionString, string name)
        {
            ConnectionString = connectionString;
            Name = name;

            sessionFactory = Fluently.Configure()
                .Database(MySQLConfiguration.Standard.ConnectionString(
                    connectionString)
                )
                .Mappings(m =>
                    m.FluentMappings.AddFromAssemblyOf<WaterMeterData>())
                    .ExposeConfiguration(BuildSchema)
                .BuildSessionFactory();
        }

        /// <summary>
        /// Same as the main constructor, with an empty Name.
        /// </summary>
        public DBase(string connectionString) : this(connectionString, String.Empty)
        {
        }

        private void BuildSchema(NHibernate.Cfg.Configuration config)
        {
            // this NHibernate tool takes a configuration (with mapping info in)
            // and exports a database schema from it
            new SchemaExport(config)
                .SetOutputFile("db_schema")
            ;
        }

        public ISession OpenSession()
        {
            return sessionFactory.OpenSession();
        }

    }
}
