using System.Collections.Generic;
using System.Data;
using Xunit;

// ActionManager is static: the tests share it and run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace WarehousePro_1C.Tests
{
    /// <summary>
    /// The MariaDB database that .ci/run sets up from stubs/warehousepro.sql.
    /// </summary>
    static class TestDb
    {
        public const string Server = "127.0.0.1";
        public const string DatabaseName = "warehousepro";
        public const string UserName = "whpro";
        public const string Password = "Wh)pro10";

        /// <summary>
        /// Connects ActionManager as MainForm does for server type MySQL, then empties the
        /// Warehouse Pro tables and drops the mapping tables.
        /// </summary>
        public static void Connect()
        {
            ActionManager.serverTypeIndex = 2;
            ActionManager.server = Server;
            ActionManager.databaseName = DatabaseName;
            ActionManager.userName = UserName;
            ActionManager.password = Password;
            Assert.True(ActionManager.CreateAndTestConnection());
            ActionManager.DropSyncTables();
            Execute("DELETE FROM Objects");
            Execute("DELETE FROM Configuration");
        }

        public static void Execute(string sql)
        {
            ActionManager.database.ExecuteNonQuery(sql);
        }

        /// <summary>
        /// Each row's columns joined by '|'.
        /// </summary>
        public static List<string> Rows(string sql)
        {
            List<string> rows = new List<string>();
            IDataReader reader = ActionManager.database.ExecuteReader(sql);
            while (reader.Read())
            {
                string[] columns = new string[reader.FieldCount];
                for (int i = 0; i < columns.Length; i++)
                    columns[i] = reader.GetValue(i).ToString();
                rows.Add(string.Join("|", columns));
            }
            reader.Close();
            return rows;
        }
    }
}
