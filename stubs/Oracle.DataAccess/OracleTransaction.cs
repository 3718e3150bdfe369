// Stands in for Oracle.DataAccess.Client.OracleTransaction (Oracle's ODP.NET client): a local
// transaction of the MariaDB connection behind an OracleConnection.
using MySql.Data.MySqlClient;

namespace Oracle.DataAccess.Client
{
    /// <summary>
    /// As in ODP.NET, every command run on the connection while the transaction is open takes
    /// part in it.
    /// </summary>
    public class OracleTransaction
    {
        private readonly OracleConnection connection;
        internal readonly MySqlTransaction Transaction;

        internal OracleTransaction(OracleConnection connection, MySqlTransaction transaction)
        {
            this.connection = connection;
            Transaction = transaction;
        }

        public void Commit()
        {
            Transaction.Commit();
            if (connection.CurrentTransaction == this) connection.CurrentTransaction = null;
        }

        public void Rollback()
        {
            Transaction.Rollback();
            if (connection.CurrentTransaction == this) connection.CurrentTransaction = null;
        }
    }
}
