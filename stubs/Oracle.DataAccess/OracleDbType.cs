// Stands in for Oracle.DataAccess.Client.OracleDbType (Oracle's ODP.NET client).

namespace Oracle.DataAccess.Client
{
    /// <summary>
    /// Oracle types of the parameters; each maps to the MariaDB type of the same kind.
    /// </summary>
    public enum OracleDbType
    {
        Decimal,
        Int32,
        Varchar2
    }
}
