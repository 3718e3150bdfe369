// Stands in for Oracle.DataAccess.Client.OracleParameterCollection (Oracle's ODP.NET client).
using System.Collections.Generic;

namespace Oracle.DataAccess.Client
{
    /// <summary>
    /// The parameters of a command, in the order they were added.
    /// </summary>
    public class OracleParameterCollection
    {
        internal readonly List<OracleParameter> Items = new List<OracleParameter>();

        public OracleParameter Add(OracleParameter parameter)
        {
            Items.Add(parameter);
            return parameter;
        }
    }
}
