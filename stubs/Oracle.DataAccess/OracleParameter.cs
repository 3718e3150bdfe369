// Stands in for Oracle.DataAccess.Client.OracleParameter (Oracle's ODP.NET client).

namespace Oracle.DataAccess.Client
{
    /// <summary>
    /// A value bound to a placeholder of a command. Parameters are bound by position: the first
    /// placeholder in the SQL text takes the first parameter added, and so on.
    /// </summary>
    public class OracleParameter
    {
        public string ParameterName { get; set; }

        public OracleDbType OracleDbType { get; set; }

        public object Value { get; set; }
    }
}
