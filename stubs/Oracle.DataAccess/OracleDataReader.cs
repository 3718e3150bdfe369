// Stands in for Oracle.DataAccess.Client.OracleDataReader (Oracle's ODP.NET client): reads the
// rows MariaDB returned.
using System;
using MySql.Data.MySqlClient;

namespace Oracle.DataAccess.Client
{
    /// <summary>
    /// Column values by ordinal. As in ODP.NET, reading a NULL column throws an
    /// InvalidCastException; numbers are converted to the type asked for.
    /// </summary>
    public class OracleDataReader
    {
        private readonly MySqlDataReader reader;

        internal OracleDataReader(MySqlDataReader reader)
        {
            this.reader = reader;
        }

        public bool Read()
        {
            return reader.Read();
        }

        public void Close()
        {
            reader.Close();
        }

        public string GetString(int i)
        {
            return Convert.ToString(NotNull(i));
        }

        public int GetInt32(int i)
        {
            return Convert.ToInt32(NotNull(i));
        }

        public DateTime GetDateTime(int i)
        {
            return Convert.ToDateTime(NotNull(i));
        }

        public double GetDouble(int i)
        {
            return Convert.ToDouble(NotNull(i));
        }

        public float GetFloat(int i)
        {
            return Convert.ToSingle(NotNull(i));
        }

        public bool IsDBNull(int i)
        {
            return reader.IsDBNull(i);
        }

        private object NotNull(int i)
        {
            object value = reader.GetValue(i);
            if (value == null || value is DBNull)
                throw new InvalidCastException("Column contains NULL data");
            return value;
        }
    }
}
