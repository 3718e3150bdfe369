using NHibernate;

namespace SharedDatabase
{
    /// <summary>
    /// The production tracing database. SessionFactory is null until the tracing output
    /// component of the bench has connected to it.
    /// </summary>
    public static class TracingDB
    {
        public static ISessionFactory SessionFactory;
    }
}
