using System;
using System.Data.Common;

namespace Common
{
    /// <summary>
    /// One test bench of the local configuration (config.xml): its name, whether this computer
    /// controls it, and where its four databases are (configuration and procedures, water meter
    /// results, events, users). Stored with XmlSerializer, so every member is public and the class
    /// has a parameterless constructor.
    /// </summary>
    [Serializable]
    public class DatabaseSettings : ICloneable
    {
        public string BenchName;
        public bool IsRealBench;
        public DBSettings ProceduresDBSettings;
        public DBSettings WaterMetersDBSettings;
        public DBSettings EventsDBSettings;
        public DBSettings UsersDBSettings;

        public DatabaseSettings()
        {
            BenchName = string.Empty;
            IsRealBench = false;
            ProceduresDBSettings = new DBSettings();
            WaterMetersDBSettings = new DBSettings();
            EventsDBSettings = new DBSettings();
            UsersDBSettings = new DBSettings();
        }

        /// <summary>
        /// A deep copy: the copy's database settings are new objects, so editing the copy leaves
        /// the original as it is.
        /// </summary>
        public object Clone()
        {
            DatabaseSettings copy = (DatabaseSettings)MemberwiseClone();
            copy.ProceduresDBSettings = CloneDBSettings(ProceduresDBSettings);
            copy.WaterMetersDBSettings = CloneDBSettings(WaterMetersDBSettings);
            copy.EventsDBSettings = CloneDBSettings(EventsDBSettings);
            copy.UsersDBSettings = CloneDBSettings(UsersDBSettings);
            return copy;
        }

        private static DBSettings CloneDBSettings(DBSettings settings)
        {
            if (settings == null)
            {
                return new DBSettings();
            }
            return new DBSettings { DbType = settings.DbType, ConnectionString = settings.ConnectionString };
        }

        public override string ToString()
        {
            return BenchName;
        }

        /// <summary>
        /// The database (schema) name of a connection string, e.g. "melsavia_config" of
        /// "Server=127.0.0.1;Database=melsavia_config;Uid=melsavia;Pwd=melsavia".
        /// </summary>
        public static string GetDBName(string connectionString)
        {
            return GetValue(connectionString, "Database", "Initial Catalog");
        }

        public static string GetDBUser(string connectionString)
        {
            return GetValue(connectionString, "Uid", "User Id", "UserId", "User", "Username", "User name");
        }

        public static string GetDBPassword(string connectionString)
        {
            return GetValue(connectionString, "Pwd", "Password");
        }

        public static string GetDBServer(string connectionString)
        {
            return GetValue(connectionString, "Server", "Host", "Data Source", "DataSource", "Address");
        }

        /// <summary>
        /// The value of the first of the keys that the connection string holds (keys are
        /// compared without regard to case); an empty string when it holds none of them.
        /// </summary>
        private static string GetValue(string connectionString, params string[] keys)
        {
            if (string.IsNullOrEmpty(connectionString))
            {
                return string.Empty;
            }

            DbConnectionStringBuilder builder = new DbConnectionStringBuilder();
            builder.ConnectionString = connectionString;
            foreach (string key in keys)
            {
                object value;
                if (builder.TryGetValue(key, out value) && value != null)
                {
                    return value.ToString();
                }
            }
            return string.Empty;
        }
    }
}
