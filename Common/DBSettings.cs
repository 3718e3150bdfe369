namespace Common
{
    /// <summary>
    /// Where one database lives: the kind of server and the connection string to it.
    /// </summary>
    public class DBSettings
    {
        public DBType DbType { get; set; }
        public string ConnectionString { get; set; }
    }
}
