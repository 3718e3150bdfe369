using System;
using System.Collections.Generic;
using Common;
using NHibernate;

namespace MELSAVIA
{
    /// <summary>
    /// The configuration databases of the bench logged in (DB.CurrentBench, set at login): opens
    /// NHibernate sessions with the configuration mappings (Config.FluentCommon). The bench's own
    /// configuration and procedures database serves every kind but the shared (remote,
    /// production) ones, which are in the bench's users database, the database that the bench
    /// shares with the others.
    /// One session factory is built per database and kept for the program's life.
    /// </summary>
    public static class DB
    {
        private static readonly log4net.ILog log = log4net.LogManager.GetLogger(typeof(DB));

        /// <summary>
        /// The bench logged in: its name and its databases.
        /// </summary>
        public static DatabaseSettings CurrentBench;

        private static readonly Dictionary<string, ISessionFactory> sessionFactories = new Dictionary<string, ISessionFactory>();

        /// <summary>
        /// A session on the bench's own configuration database.
        /// </summary>
        public static ISession CreateSession()
        {
            return CreateSession(DBKind.Config);
        }

        public static ISession CreateSession(DBKind kind)
        {
            DBSettings settings = GetDBSettings(kind);
            return GetSessionFactory(kind, settings).OpenSession();
        }

        /// <summary>
        /// Where the databases of each kind are.
        /// </summary>
        public static DBSettings GetDBSettings(DBKind kind)
        {
            switch (kind)
            {
                case DBKind.Remote:
                case DBKind.Shared:
                case DBKind.ParallelDB:
                case DBKind.Heat:
                    return CurrentBench.UsersDBSettings;
                default:
                    return CurrentBench.ProceduresDBSettings;
            }
        }

        private static ISessionFactory GetSessionFactory(DBKind kind, DBSettings settings)
        {
            if (settings == null || string.IsNullOrEmpty(settings.ConnectionString))
            {
                throw new Exception(String.Format("The database for {0} is not specified", kind));
            }

            string key = settings.DbType + "|" + settings.ConnectionString;
            lock (sessionFactories)
            {
                ISessionFactory factory;
                if (!sessionFactories.TryGetValue(key, out factory))
                {
                    factory = Config.FluentCommon.CreateSessionFactory(kind, settings.DbType, settings.ConnectionString, false);
                    if (factory == null)
                    {
                        // FluentCommon has already told the user why.
                        throw new Exception(String.Format("Cannot open the database {0}", DatabaseSettings.GetDBName(settings.ConnectionString)));
                    }
                    log.InfoFormat("Session factory created for the database {0} ({1})", DatabaseSettings.GetDBName(settings.ConnectionString), kind);
                    sessionFactories.Add(key, factory);
                }
                return factory;
            }
        }
    }
}
