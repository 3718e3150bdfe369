/*
 * Builds NHibernate session factories through Fluent NHibernate and seeds a new configuration
 * database. CreateSessionFactory picks the driver from the DBType, registers the fluent mappings
 * of this assembly and of the assembly holding User, and attaches a schema callback chosen by
 * createDB before building the factory. Any failure is shown in a message box and becomes a null
 * result, so callers must test for null. CreateEmptyConfigDB calls it with createDB set, then
 * saves an admin user and its groups in one transaction.
 */
using Common;
using Config.Entities;
using Config.Mappings;
using FluentNHibernate.Cfg;
using FluentNHibernate.Cfg.Db;
using NHibernate;
using System;
using System.Windows.Forms;
using NHibernate.Tool.hbm2ddl;
using NHibernate.Cfg;
using Users.Entities;

namespace Config
{
    public class FluentCommon
    {
        public delegate void BuildSchemaDlgt(Configuration config);

        /// <summary>
        /// Returns null instead of throwing when configuration or factory building fails. For
        /// MySQL, connectionString is a connection string; for SQLite it is a file path.
        /// </summary>
        public static ISessionFactory CreateSessionFactory(
            DBKind database, DBType dbType, string connectionString, bool createDB)
        {
            FluentConfiguration fluent;
            try
            {
                fluent = Fluently.Configure();

                switch (dbType)
                {
                    // Any DBType other than SQLite, including unlisted values, is treated as
                    // MySQL.
                    default:
                    case DBType.MySQL:
                        fluent = fluent.Database(
                            MySQLConfiguration.Standard.ConnectionString(connectionString));
                        break;
                    case DBType.SQLite:
                        fluent = fluent.Database(
                            SQLiteConfiguration.Standard.UsingFile(connectionString));
                        break;
                }

                switch (database)
                {
                    // Every DBKind, including unlisted values, registers the same mapping classes:
                    // those in this assembly, such as the ClassMap types in Config.Mappings.
                    default:
                    case DBKind.Config:
                        fluent = fluent.Mappings(m => m.FluentMappings.AddFromAssemblyOf<FluentCommon>());
                        break;

                    case DBKind.PhysTests:
                        fluent = fluent.Mappings(m => m.FluentMappings.AddFromAssemblyOf<FluentCommon>());
                        break;

                    case DBKind.Feeding:
                        fluent = fluent.Mappings(m => m.FluentMappings.AddFromAssemblyOf<FluentCommon>());
                        break;
                }
                // Added for every kind so the User entity, mapped in another assembly, can be used
                // alongside these entities.
                fluent = fluent.Mappings(m => m.FluentMappings.AddFromAssemblyOf<User>());

                // ExposeConfiguration runs the callback on the Configuration before
                // BuildSessionFactory, so with createDB the schema exists before the factory is
                // returned.
                if (createDB)
                {
                    return fluent.ExposeConfiguration(
                        new Action<Configuration>(BuildSchemaCreate))
                        .BuildSessionFactory();
                }
                else
                {
                    return fluent.ExposeConfiguration(
                        new Action<Configuration>(BuildSchema))
                        .BuildSessionFactory();
                }
            }
            catch (Exception ex)
            {
                // The localized error text has the exception message inserted at placeholder 0.
                MessageBox.Show(string.Format(Resources.Strings.Cannot_open_DB_Cause_0, ex.Message),
                    Resources.Strings.Error, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            return null;
        }

        /// <summary>
        /// Only sets the output file name db_schema on a SchemaExport; no export method is called
        /// here, so nothing is executed against the database.
        /// </summary>
        static void BuildSchema(Configuration config)
        {
            new SchemaExport(config)
                .SetOutputFile("db_schema");
        }

        static void BuildSchemaCreate(Configuration config)
        {
            // The first argument prints the generated DDL to standard output; the second executes
            // it against the configured database.
            new SchemaExport(config).Create(true, true);
        }

        /// <summary>
        /// Returns false only when the factory could not be built. Exceptions from the session or
        /// the commit are not caught here.
        /// </summary>
        public static bool CreateEmptyConfigDB(DBType dbType, string connectionString)
        {
            ISessionFactory sessionFactory = CreateSessionFactory(
                DBKind.Config, dbType, connectionString, true);
            if (sessionFactory == null)
                return false;

            using (var session = sessionFactory.OpenSession())
            {
                using (ITransaction transaction = session.BeginTransaction())
                {
                    User admin = new User()
                    {
                        UserName = "admin",
                        FullName = Resources.Strings.Administrator,
                        LastPwChange = DateTime.Now
                    };
                    admin.SetPassword("CHANGE_ME");

                    // Steps through GID values 0 to 9 by casting. Only the seven listed values get
                    // a Group that is saved and added to admin; any other value is skipped.
                    for (GID g = 0; (int)g < 10; g++)
                    {
                        Group gr = new Group(g);
                        switch (g)
                        {
                            case GID.Admin:
                            case GID.Manager:
                            case GID.Expert:
                            case GID.Techn:
                            case GID.Worker:
                            case GID.Consult:
                            case GID.Quality:
                                admin.AddGroup(gr);
                                session.SaveOrUpdate(gr);
                                break;
                        }
                    }
                    // The groups were saved first, so they are already persistent in this session.
                    // The commit flushes all pending saves together.
                    session.SaveOrUpdate(admin);
                    transaction.Commit();
                }
            }
            return true;
        }
    }

    public class PurchaseResources
    {
    }
}
