// Stands in for Oracle.DataAccess.Client.OracleConnection (Oracle's ODP.NET client), which no
// registry serves here and whose server cannot be had: the connection goes to the MariaDB server
// of this machine through MySql.Data.
using System;
using MySql.Data.MySqlClient;

namespace Oracle.DataAccess.Client
{
    /// <summary>
    /// A connection given an Oracle connection string ("Data Source=...;User Id=...;Password=...;").
    /// The data source "host[:port][/service]" names the MariaDB server (port 3306 unless given);
    /// the service names the database used; without one, as Oracle resolves unqualified table
    /// names in the user's own schema, the database used is the one named like the user.
    /// </summary>
    public class OracleConnection : IDisposable
    {
        internal readonly MySqlConnection Connection;
        internal OracleTransaction CurrentTransaction;

        public OracleConnection(string connectionString)
        {
            Connection = new MySqlConnection(ToMySqlConnectionString(connectionString));
        }

        public void Open()
        {
            Connection.Open();
        }

        public void Close()
        {
            CurrentTransaction = null;
            Connection.Close();
        }

        public void Dispose()
        {
            CurrentTransaction = null;
            Connection.Dispose();
        }

        public OracleTransaction BeginTransaction()
        {
            CurrentTransaction = new OracleTransaction(this, Connection.BeginTransaction());
            return CurrentTransaction;
        }

        private static string ToMySqlConnectionString(string oracleConnectionString)
        {
            string dataSource = string.Empty, user = string.Empty, password = string.Empty;
            foreach (string part in oracleConnectionString.Split(';'))
            {
                int eq = part.IndexOf('=');
                if (eq < 0) continue;
                string key = part.Substring(0, eq).Trim().ToLowerInvariant().Replace(" ", string.Empty);
                string value = part.Substring(eq + 1).Trim();
                if (key == "datasource") dataSource = value;
                else if (key == "userid") user = value;
                else if (key == "password") password = value;
            }

            string host = dataSource.TrimStart('/'), database = user;
            int slash = host.IndexOf('/');
            if (slash >= 0)
            {
                database = host.Substring(slash + 1);
                host = host.Substring(0, slash);
            }
            uint port = 3306;
            int colon = host.IndexOf(':');
            if (colon >= 0)
            {
                port = uint.Parse(host.Substring(colon + 1));
                host = host.Substring(0, colon);
            }

            var builder = new MySqlConnectionStringBuilder
            {
                Server = string.IsNullOrEmpty(host) ? "localhost" : host,
                Port = port,
                UserID = user,
                Password = password,
                Database = database
            };
            return builder.ConnectionString;
        }
    }
}
