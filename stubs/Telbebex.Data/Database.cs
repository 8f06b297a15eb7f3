// Stand-in for Telbebex.Data.Database from the maker's library, which can't be had here: a small
// working database layer over the ADO.NET providers of the four engines the program opens.
using System;
using System.Data;
using System.Data.OleDb;
using System.Data.OracleClient;
using System.Data.SqlClient;
using System.Text;
using MySql.Data.MySqlClient;

namespace Telbebex.Data
{
    public class Database
    {
        public enum DatabaseTypes
        {
            Access,
            MSSql2000,
            MySql,
            Oracle10g
        }

        private readonly IDbConnection connection;
        private IDbTransaction transaction;

        public DatabaseTypes DatabaseType { get; private set; }

        /// <summary>
        /// Opens an MS Access database file through the Jet OLE DB provider.
        /// </summary>
        public Database(string databasePath)
        {
            DatabaseType = DatabaseTypes.Access;
            connection = new OleDbConnection("Provider=Microsoft.Jet.OLEDB.4.0;Data Source=" + databasePath);
        }

        public Database(string server, string userName, string password, string databaseName, DatabaseTypes type, string oracleSID)
        {
            DatabaseType = type;
            if (type == DatabaseTypes.MySql)
            {
                MySqlConnectionStringBuilder builder = new MySqlConnectionStringBuilder();
                builder.Server = server;
                builder.Database = databaseName;
                builder.UserID = userName;
                builder.Password = password;
                connection = new MySqlConnection(builder.ConnectionString);
            }
            else if (type == DatabaseTypes.Oracle10g)
            {
                OracleConnectionStringBuilder builder = new OracleConnectionStringBuilder();
                builder.DataSource = "(DESCRIPTION=(ADDRESS=(PROTOCOL=TCP)(HOST=" + server + ")(PORT=1521))" +
                    "(CONNECT_DATA=(SID=" + oracleSID + ")))";
                builder.UserID = userName;
                builder.Password = password;
                connection = new OracleConnection(builder.ConnectionString);
            }
            else
            {
                SqlConnectionStringBuilder builder = new SqlConnectionStringBuilder();
                builder.DataSource = server;
                builder.InitialCatalog = databaseName;
                builder.UserID = userName;
                builder.Password = password;
                connection = new SqlConnection(builder.ConnectionString);
            }
        }

        public bool TestConnection()
        {
            try
            {
                Open();
                return true;
            }
            catch
            {
                return false;
            }
        }

        public int ExecuteNonQuery(string sql)
        {
            return CreateCommand(sql).ExecuteNonQuery();
        }

        public IDataReader ExecuteReader(string sql)
        {
            return CreateCommand(sql).ExecuteReader();
        }

        public void BeginTransaction()
        {
            Open();
            transaction = connection.BeginTransaction();
        }

        public void CommitTransaction()
        {
            transaction.Commit();
            transaction = null;
        }

        public void RollBackTransaction()
        {
            transaction.Rollback();
            transaction = null;
        }

        private void Open()
        {
            if (connection.State != ConnectionState.Open)
                connection.Open();
        }

        private IDbCommand CreateCommand(string sql)
        {
            Open();
            IDbCommand command = connection.CreateCommand();
            command.CommandText = Translate(sql);
            command.Transaction = transaction;
            return command;
        }

        /// <summary>
        /// The program writes [bracketed] names for every engine. MySQL quotes names as `name` and
        /// Oracle takes them plain; Access and SQL Server keep the brackets. Quoted literals stay
        /// as they are.
        /// </summary>
        private string Translate(string sql)
        {
            if (DatabaseType != DatabaseTypes.MySql && DatabaseType != DatabaseTypes.Oracle10g)
                return sql;

            string quote = DatabaseType == DatabaseTypes.MySql ? "`" : "";
            StringBuilder result = new StringBuilder();
            bool inLiteral = false;
            foreach (char c in sql)
            {
                if (c == '\'')
                    inLiteral = !inLiteral;
                if (!inLiteral && (c == '[' || c == ']'))
                    result.Append(quote);
                else
                    result.Append(c);
            }
            return result.ToString();
        }
    }
}
