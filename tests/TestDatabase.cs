using System;
using Common;
using Config;
using MELSAVIA;
using MySql.Data.MySqlClient;
using Xunit;

namespace Tests
{
    /// <summary>
    /// A fresh database on this machine's MariaDB for one test (user melsavia, as .ci/database
    /// creates it); returns its connection string.
    /// </summary>
    public static class TestDatabase
    {
        public const string Server = "Server=127.0.0.1;Port=3306;Uid=melsavia;Pwd=melsavia;SslMode=None;AllowPublicKeyRetrieval=true";

        public static string Create(string name)
        {
            using (var connection = new MySqlConnection(Server))
            {
                connection.Open();
                var command = connection.CreateCommand();
                command.CommandText = String.Format("DROP DATABASE IF EXISTS `{0}`; CREATE DATABASE `{0}` CHARACTER SET utf8mb3", name);
                command.ExecuteNonQuery();
            }
            return Server + ";Database=" + name;
        }

        /// <summary>
        /// A fresh, empty configuration database as the current bench's, where the dialogs open
        /// their sessions, and the local settings of a new installation.
        /// </summary>
        public static void CreateBenchConfig(string name)
        {
            string connectionString = Create(name);
            Assert.True(FluentCommon.CreateEmptyConfigDB(DBType.MySQL, connectionString));
            DB.CurrentBench = new DatabaseSettings();
            DB.CurrentBench.ProceduresDBSettings = new DBSettings { DbType = DBType.MySQL, ConnectionString = connectionString };
            Program.LocalSettings = new LocalSettings();
        }
    }
}
