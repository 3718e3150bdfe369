namespace Common
{
    /// <summary>
    /// The kind of database server a connection string is for. The settings dialog lists the
    /// values 0 to 2 by their index; Undefined marks a database that is not set up.
    /// </summary>
    public enum DBType
    {
        Undefined = 0,
        MySQL = 1,
        MySQLDB = MySQL,
        SQLite = 2,
        SQLiteDB = SQLite
    }
}
