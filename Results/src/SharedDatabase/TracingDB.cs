using System;
using System.Linq;
using FluentNHibernate.Cfg;
using NHibernate;
using NHibernate.Tool.hbm2ddl;
using SharedDatabase.Entities;
using NHConfiguration = NHibernate.Cfg.Configuration;

namespace SharedDatabase
{
    /// <summary>
    /// The production tracing database. SessionFactory is null until the tracing output
    /// component of the bench has connected to it.
    /// </summary>
    public static class TracingDB
    {
        public static ISessionFactory SessionFactory;

        /// <summary>
        /// Creates the tracing tables that the database lacks (SharedDatabase.Mappings), leaving
        /// the existing ones and their data as they are. Passed to ExposeConfiguration when the
        /// session factory is built: it uses that configuration's connection.
        /// </summary>
        public static void BuildSchema(NHConfiguration config)
        {
            NHConfiguration tracingConfig = Fluently.Configure(new NHConfiguration().SetProperties(config.Properties))
                .Mappings(m =>
                {
                    foreach (Type type in typeof(Mappings.ProcessMap).Assembly.GetTypes()
                        .Where(t => t.Namespace == typeof(Mappings.ProcessMap).Namespace && !t.IsNested))
                        m.FluentMappings.Add(type);
                })
                .BuildConfiguration();
            new SchemaUpdate(tracingConfig).Execute(false, true);
        }

        /// <summary>
        /// Registers (or renews) the workplace: who works there, from which address, on which
        /// workflows and workstep, until expires. The caller flushes the session.
        /// </summary>
        public static void RegisterWorkplaceObsolete(ISession session, string workplace, string userName, string ipAddress,
            string processes, string workstep, DateTime expires)
        {
            Workplace wp = session.QueryOver<Workplace>()
                .Where(x => x.Name == workplace)
                .List()
                .FirstOrDefault();
            if (wp == null)
                wp = new Workplace { Name = workplace };
            wp.UserName = userName;
            wp.IPAddress = ipAddress;
            wp.Processes = processes;
            wp.Workstep = workstep;
            wp.Registered = DateTime.Now;
            wp.Expires = expires;
            session.SaveOrUpdate(wp);
        }

        /// <summary>
        /// Removes the workplace's registration, if any. The caller flushes the session.
        /// </summary>
        public static void UnregisterWorkplaceObsolete(ISession session, string workplace)
        {
            foreach (Workplace wp in session.QueryOver<Workplace>().Where(x => x.Name == workplace).List())
                session.Delete(wp);
        }
    }
}
