// Stands in for Oracle.DataAccess.Client.OracleCommand (Oracle's ODP.NET client): runs the given
// SQL on the MariaDB connection, with Oracle's positional placeholders (":1", ":2"...) turned into
// MySql.Data parameters.
using System;
using System.Data;
using System.Text;
using MySql.Data.MySqlClient;

namespace Oracle.DataAccess.Client
{
    /// <summary>
    /// Builds a fresh MySqlCommand on every execution, so parameters added after construction still
    /// count. Placeholders bind strictly by position, whatever their names, and the connection's
    /// open transaction, if there is one, is attached.
    /// </summary>
    public class OracleCommand
    {
        private readonly string commandText;
        private readonly OracleConnection connection;

        public OracleParameterCollection Parameters { get; private set; }

        public OracleCommand(string commandText, OracleConnection connection)
        {
            this.commandText = commandText;
            this.connection = connection;
            Parameters = new OracleParameterCollection();
        }

        public OracleDataReader ExecuteReader()
        {
            return new OracleDataReader(CreateCommand().ExecuteReader());
        }

        public int ExecuteNonQuery()
        {
            return CreateCommand().ExecuteNonQuery();
        }

        /// <summary>
        /// Binds by position, as ODP.NET does by default: the n-th placeholder found outside
        /// quoted text becomes "@pn" and takes the n-th parameter.
        /// </summary>
        private MySqlCommand CreateCommand()
        {
            StringBuilder sql = new StringBuilder(commandText.Length);
            MySqlCommand command = connection.Connection.CreateCommand();
            char quote = '\0';
            int n = 0;
            for (int i = 0; i < commandText.Length; i++)
            {
                char ch = commandText[i];
                if (quote != '\0')
                {
                    if (ch == quote) quote = '\0';
                    sql.Append(ch);
                }
                else if (ch == '\'' || ch == '"')
                {
                    quote = ch;
                    sql.Append(ch);
                }
                else if (ch == ':' && i + 1 < commandText.Length && (char.IsLetterOrDigit(commandText[i + 1]) || commandText[i + 1] == '_'))
                {
                    while (i + 1 < commandText.Length && (char.IsLetterOrDigit(commandText[i + 1]) || commandText[i + 1] == '_'))
                        i++;
                    // Too few parameters throw InvalidOperationException here, whereas ODP.NET
                    // reports ORA-01008 as an OracleException.
                    if (n >= Parameters.Items.Count)
                        throw new InvalidOperationException("Not all variables bound");
                    OracleParameter parameter = Parameters.Items[n++];
                    string name = "@p" + n;
                    sql.Append(name);
                    command.Parameters.Add(new MySqlParameter(name, ToMySqlDbType(parameter.OracleDbType))
                    {
                        Value = parameter.Value ?? DBNull.Value
                    });
                }
                else
                    sql.Append(ch);
            }
            command.CommandText = sql.ToString();
            if (connection.CurrentTransaction != null)
                command.Transaction = connection.CurrentTransaction.Transaction;
            return command;
        }

        private static MySqlDbType ToMySqlDbType(OracleDbType type)
        {
            switch (type)
            {
                case OracleDbType.Int32: return MySqlDbType.Int32;
                case OracleDbType.Varchar2: return MySqlDbType.VarChar;
                default: return MySqlDbType.Decimal;
            }
        }
    }
}
