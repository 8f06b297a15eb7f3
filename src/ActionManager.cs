/*
 * Manages the link between this tool and the Warehouse Pro database. It reads connection settings
 * from the registry and an encrypted App.config, builds the shared Database object, makes sure the
 * *_1C mapping tables exist, and moves change sets between the database and XML files inside a
 * transaction. Every data method goes through the static database field, so InitDBSettings and
 * then CreateDBObject (or CreateAndTestConnection) must run before anything that queries. Progress
 * and log text leave the class only through the static events, and HandleException writes errors
 * to ErrorLog.txt and echoes them through AppendSyncInfo.
 */
using System;
using System.IO;
using System.Xml;
using System.Text;
using System.Data;
using System.Windows.Forms;
using System.Data.SqlClient;
using System.Data.OleDb;
using Microsoft.Win32;
using Telbebex.Data;
using DatabaseTypes = Telbebex.Data.Database.DatabaseTypes;
using Telbebex.Common;

namespace WarehousePro_1C
{
    /// <summary>
    /// Holds only static members, so every caller shares the same connection, settings and event
    /// subscribers.
    /// </summary>
    class ActionManager
    {
        /// <summary>
        /// Filled by InitWarehouseProSettings from the Configuration rows whose userID is -1.
        /// </summary>
        public static WHProSettings Settings;
        /// <summary>
        /// Set by CreateDBObject from serverTypeIndex and keeps its default value until that runs.
        /// </summary>
        public static DatabaseTypes serverType;
        /// <summary>
        /// Install folder read from the registry in InitDBSettings. App.config is found by plain
        /// concatenation, so the stored value needs a trailing separator.
        /// </summary>
        public static string warehouseProInstallPath;
        #region DbConnectionSettings
        /// <summary>
        /// Numeric database kind taken from App.config. CreateDBObject maps 0 to Access, 2 to
        /// MySql, 4 to Oracle10g and any other value to MSSql2000.
        /// </summary>
        public static int serverTypeIndex = 0;
        /// <summary>
        /// Used only in the Access case, where the database is opened from a file path rather than
        /// a server.
        /// </summary>
        public static string databasePath = "";
        public static string server = "";
        public static string databaseName = "";
        public static string userName = "";
        public static string password = "";
        /// <summary>
        /// Passed to the Database constructor for server databases; unlike its neighbours it is
        /// private.
        /// </summary>
        private static string oracleSID = "";
        #endregion
        /// <summary>
        /// Shared connection for every query in this class. It is null until CreateDBObject
        /// succeeds, so calling the sync, import or export methods earlier throws a
        /// NullReferenceException.
        /// </summary>
        public static Database database = null;

        #region Events
        /// <summary>
        /// Raised for each log line with a SyncInfoType tag (General, Error or Highlight in this
        /// class).
        /// </summary>
        public static event AppendSyncInfoDelegate appendSyncInfo;
        /// <summary>
        /// The progress events carry no arguments about their source; in this class only the
        /// wrapper methods below raise them.
        /// </summary>
        public static event ProgressIncrementDelegate progressIncrement;
        public static event UpdateProgressInfoDelegate progressSetValue;
        public static event UpdateProgressInfoDelegate progressSetMaxValue;
        #endregion

        #region Methods

        #region Event Methods

        /// <summary>
        /// Each wrapper checks for subscribers first, so raising an event with nobody attached does
        /// nothing instead of invoking a null delegate.
        /// </summary>
        public static void AppendSyncInfo(string info, SyncInfoType type)
        {
            if (appendSyncInfo != null)
                appendSyncInfo(info, type);
        }

        /// <summary>
        /// Shorthand that tags the text as General.
        /// </summary>
        public static void AppendSyncInfo(string info)
        {
            AppendSyncInfo(info, SyncInfoType.General);
        }

        public static void ProgressIncrement()
        {
            if (progressIncrement != null)
                progressIncrement();
        }

        public static void ProgressSetValue(int value)
        {
            if (progressSetValue != null)
                progressSetValue(value);
        }

        /// <summary>
        /// Sets the progress maximum; callers must use the name exactly as it is spelled here.
        /// </summary>
        public static void ProgresSetMaxValue(int value)
        {
            if (progressSetMaxValue != null)
                progressSetMaxValue(value);
        }

        #endregion

        #region Synchronization Tables Methods

        /// <summary>
        /// Checks for the sync schema by selecting from Goods_1C alone, and the other tables are
        /// assumed to exist or be missing along with it. Only each provider's specific
        /// missing-table code turns the result to false. Any other error of these four exception
        /// types is swallowed and leaves the result true, and exceptions of other types reach the
        /// caller.
        /// </summary>
        private static bool SyncTablesExist()
        {
            bool exist = true;
            IDataReader reader = null;
            try
            {
                // The reader is opened only to see whether the query errors. No rows are read, and
                // the finally block closes the reader.
                reader = database.ExecuteReader("SELECT ID FROM Goods_1C");
            }
            catch (SqlException ex)
            {
                // Example: a SQL Server failure with number 208 returns false, while a login
                // failure with a different number returns true.
                if (ex.Errors[0].Number == 208) // Invalid object name
                    exist = false;
            }
            catch (MySql.Data.MySqlClient.MySqlException ex)
            {
                if (ex.Number == 1146) // Table does not exist
                    exist = false;
            }
            catch (System.Data.OracleClient.OracleException ex)
            {
                if (ex.Code == 942) // table or view does not exist
                    exist = false;
            }
            catch (OleDbException ex)
            {
                // SQLState is compared as text, and only the first error in the collection is
                // checked.
                if (ex.Errors[0].SQLState == "3078")
                    exist = false; // Table not found
            }
            finally
            {
                if (reader != null) reader.Close();
            }
            return exist;
        }

        /// <summary>
        /// Creates eleven tables in the dialect of the current database: nine mapping tables with
        /// ID, ID_1C and Hash columns, and two Operations tables keyed by ID with Acct and OperType
        /// columns. Nothing happens when Goods_1C already exists, so a set that was only partly
        /// created is not completed by a later call.
        /// </summary>
        public static void CheckCreateSyncTables()
        { 
            // The early exit lets imports and exports call this every time without trying to
            // recreate the tables.
            if (SyncTablesExist())
                return;

            // The four branches differ only in syntax: bracket or backtick quoting, type names,
            // and how the Operations index is declared.
            if (database.DatabaseType == DatabaseTypes.MSSql2000)
            {
                // Here and in MySql, Hash holds up to 4000 characters and ID_1C is capped at 40.
                database.ExecuteNonQuery(
                    "CREATE TABLE Currencies_1C(" +
                    "[ID] [int] PRIMARY KEY NOT NULL," +
                    "[ID_1C] [nvarchar](40) NOT NULL," +
                    "[Hash] [nvarchar](4000) NOT NULL)");

                database.ExecuteNonQuery(
                    "CREATE TABLE Goods_1C(" +
                    "[ID] [int] PRIMARY KEY NOT NULL," +
                    "[ID_1C] [nvarchar](40) NOT NULL," +
                    "[Hash] [nvarchar](4000) NOT NULL)");

                database.ExecuteNonQuery(
                    "CREATE TABLE GoodsGroups_1C(" +
                    "[ID] [int] PRIMARY KEY NOT NULL," +
                    "[ID_1C] [nvarchar](40) NOT NULL," +
                    "[Hash] [nvarchar](4000) NOT NULL)");

                database.ExecuteNonQuery(
                    "CREATE TABLE Objects_1C(" +
                    "[ID] [int] PRIMARY KEY NOT NULL," +
                    "[ID_1C] [nvarchar](40) NOT NULL," +
                    "[Hash] [nvarchar](4000) NOT NULL)");

                database.ExecuteNonQuery(
                    "CREATE TABLE ObjectsGroups_1C(" +
                    "[ID] [int] PRIMARY KEY NOT NULL," +
                    "[ID_1C] [nvarchar](40) NOT NULL," +
                    "[Hash] [nvarchar](4000) NOT NULL)");

                database.ExecuteNonQuery(
                    "CREATE TABLE Partners_1C(" +
                    "[ID] [int] PRIMARY KEY NOT NULL," +
                    "[ID_1C] [nvarchar](40) NOT NULL," +
                    "[Hash] [nvarchar](4000) NOT NULL)");

                database.ExecuteNonQuery(
                    "CREATE TABLE PartnersGroups_1C(" +
                    "[ID] [int] PRIMARY KEY NOT NULL," +
                    "[ID_1C] [nvarchar](40) NOT NULL," +
                    "[Hash] [nvarchar](4000) NOT NULL)");

                database.ExecuteNonQuery(
                    "CREATE TABLE Users_1C(" +
                    "[ID] [int] PRIMARY KEY NOT NULL," +
                    "[ID_1C] [nvarchar](40) NOT NULL," +
                    "[Hash] [nvarchar](4000) NOT NULL)");

                database.ExecuteNonQuery(
                    "CREATE TABLE UsersGroups_1C(" +
                    "[ID] [int] PRIMARY KEY NOT NULL," +
                    "[ID_1C] [nvarchar](40) NOT NULL," +
                    "[Hash] [nvarchar](4000) NOT NULL)");

                database.ExecuteNonQuery(
                    "CREATE TABLE Operations_1C(" +
                    "[ID] [int] PRIMARY KEY NOT NULL," +
                    "[ID_1C] [nvarchar](40) NOT NULL," +
                    "[Acct] [int] NOT NULL," +
                    "[Opertype] [int] NOT NULL)");

                // Composite index on Acct then OperType, placed on the PRIMARY filegroup. The
                // pending table gets no index.
                database.ExecuteNonQuery(
                    "CREATE INDEX [IX_Operations_1C] ON Operations_1C(Acct, OperType) ON [Primary]");

                database.ExecuteNonQuery(
                    "CREATE TABLE Operations_1C_Pending(" +
                    "[ID] [int] PRIMARY KEY NOT NULL," +
                    "[ID_1C] [nvarchar](40) NOT NULL," +
                    "[Acct] [int] NOT NULL," +
                    "[Opertype] [int] NOT NULL)");
            }
            else if (database.DatabaseType == DatabaseTypes.MySql)
            {
                database.ExecuteNonQuery(
                    "CREATE TABLE Currencies_1C(" +
                    "`ID` INTEGER NOT NULL," +
                    "`ID_1C` VARCHAR(40) NOT NULL," +
                    "`Hash` VARCHAR(4000) NOT NULL, " +
                    "PRIMARY KEY(`ID`))");

                database.ExecuteNonQuery(
                    "CREATE TABLE Goods_1C(" +
                    "`ID` INTEGER NOT NULL," +
                    "`ID_1C` VARCHAR(40) NOT NULL," +
                    "`Hash` VARCHAR(4000) NOT NULL, " +
                    "PRIMARY KEY(`ID`))");

                database.ExecuteNonQuery(
                    "CREATE TABLE GoodsGroups_1C(" +
                    "`ID` INTEGER NOT NULL," +
                    "`ID_1C` VARCHAR(40) NOT NULL," +
                    "`Hash` VARCHAR(4000) NOT NULL," +
                    " PRIMARY KEY(`ID`))");

                database.ExecuteNonQuery(
                    "CREATE TABLE Objects_1C(" +
                    "`ID` INTEGER NOT NULL," +
                    "`ID_1C` VARCHAR(40) NOT NULL," +
                    "`Hash` VARCHAR(4000) NOT NULL," +
                    " PRIMARY KEY(`ID`))");

                database.ExecuteNonQuery(
                    "CREATE TABLE ObjectsGroups_1C(" +
                    "`ID` INTEGER NOT NULL," +
                    "`ID_1C` VARCHAR(40) NOT NULL," +
                    "`Hash` VARCHAR(4000) NOT NULL," +
                    " PRIMARY KEY(`ID`))");

                database.ExecuteNonQuery(
                    "CREATE TABLE Partners_1C(" +
                    "`ID` INTEGER NOT NULL," +
                    "`ID_1C` VARCHAR(40) NOT NULL," +
                    "`Hash` VARCHAR(4000) NOT NULL," +
                    " PRIMARY KEY(`ID`))");

                database.ExecuteNonQuery(
                    "CREATE TABLE PartnersGroups_1C(" +
                    "`ID` INTEGER NOT NULL," +
                    "`ID_1C` VARCHAR(40) NOT NULL," +
                    "`Hash` VARCHAR(4000) NOT NULL," +
                    " PRIMARY KEY(`ID`))");

                database.ExecuteNonQuery(
                    "CREATE TABLE Users_1C(" +
                    "`ID` INTEGER NOT NULL," +
                    "`ID_1C` VARCHAR(40) NOT NULL," +
                    "`Hash` VARCHAR(4000) NOT NULL," +
                    " PRIMARY KEY(`ID`))");

                database.ExecuteNonQuery(
                    "CREATE TABLE UsersGroups_1C(" +
                    "`ID` INTEGER NOT NULL," +
                    "`ID_1C` VARCHAR(40) NOT NULL," +
                    "`Hash` VARCHAR(4000) NOT NULL," +
                    " PRIMARY KEY(`ID`))");

                // MySql declares two separate single-column indexes inline instead of one
                // composite index.
                database.ExecuteNonQuery(
                    "CREATE TABLE Operations_1C(" +
                    "`ID` INTEGER NOT NULL," +
                    "`ID_1C` VARCHAR(40) NOT NULL," +
                    "`Acct` INTEGER NOT NULL," +
                    "`OperType` INTEGER NOT NULL" +
                    ", PRIMARY KEY(`ID`)" +
                    ", INDEX (`Acct`)" +
                    ",INDEX (`OperType`)" +
                    ")");

                database.ExecuteNonQuery(
                    "CREATE TABLE Operations_1C_Pending(" +
                    "`ID` INTEGER NOT NULL," +
                    "`ID_1C` VARCHAR(40) NOT NULL," +
                    "`Acct` INTEGER NOT NULL," +
                    "`OperType` INTEGER NOT NULL, " +
                    "PRIMARY KEY(`ID`))");
            }
            else if (database.DatabaseType == DatabaseTypes.Oracle10g)
            {
                // Oracle uses NVARCHAR2(2000) for Hash, half the width of the SQL Server and MySql
                // columns, and VARCHAR2 for ID_1C.
                database.ExecuteNonQuery(
                   "CREATE TABLE Currencies_1C (" +
                   "ID INTEGER PRIMARY KEY NOT NULL, " +
                   "ID_1C VARCHAR2(40) NOT NULL, " +
                   "Hash NVARCHAR2(2000) NOT NULL)");

                database.ExecuteNonQuery(
                   "CREATE TABLE Goods_1C (" +
                   "ID INTEGER PRIMARY KEY NOT NULL, " +
                   "ID_1C VARCHAR2(40) NOT NULL, " +
                   "Hash NVARCHAR2(2000) NOT NULL)");

                database.ExecuteNonQuery(
                   "CREATE TABLE GoodsGroups_1C (" +
                   "ID INTEGER PRIMARY KEY NOT NULL, " +
                   "ID_1C VARCHAR2(40) NOT NULL, " +
                   "Hash NVARCHAR2(2000) NOT NULL)");

                database.ExecuteNonQuery(
                   "CREATE TABLE Objects_1C (" +
                   "ID INTEGER PRIMARY KEY NOT NULL, " +
                   "ID_1C VARCHAR2(40) NOT NULL, " +
                   "Hash NVARCHAR2(2000) NOT NULL)");

                database.ExecuteNonQuery(
                   "CREATE TABLE ObjectsGroups_1C (" +
                   "ID INTEGER PRIMARY KEY NOT NULL, " +
                   "ID_1C VARCHAR2(40) NOT NULL, " +
                   "Hash NVARCHAR2(2000) NOT NULL)");

                database.ExecuteNonQuery(
                   "CREATE TABLE Partners_1C (" +
                   "ID INTEGER PRIMARY KEY NOT NULL, " +
                   "ID_1C VARCHAR2(40) NOT NULL, " +
                   "Hash NVARCHAR2(2000) NOT NULL)");

                database.ExecuteNonQuery(
                   "CREATE TABLE PartnersGroups_1C (" +
                   "ID INTEGER PRIMARY KEY NOT NULL, " +
                   "ID_1C VARCHAR2(40) NOT NULL, " +
                   "Hash NVARCHAR2(2000) NOT NULL)");

                database.ExecuteNonQuery(
                   "CREATE TABLE Users_1C (" +
                   "ID INTEGER PRIMARY KEY NOT NULL, " +
                   "ID_1C VARCHAR2(40) NOT NULL, " +
                   "Hash NVARCHAR2(2000) NOT NULL)");

                database.ExecuteNonQuery(
                   "CREATE TABLE UsersGroups_1C (" +
                   "ID INTEGER PRIMARY KEY NOT NULL, " +
                   "ID_1C VARCHAR2(40) NOT NULL, " +
                   "Hash NVARCHAR2(2000) NOT NULL)");

                database.ExecuteNonQuery(
                   "CREATE TABLE Operations_1C (" +
                   "ID INTEGER PRIMARY KEY NOT NULL, " +
                   "ID_1C VARCHAR2(40) NOT NULL, " +
                   "Acct INTEGER NOT NULL, " +
                   "OperType INTEGER NOT NULL)");

                database.ExecuteNonQuery(
                   "CREATE INDEX IX_Operations_1C ON Operations_1C(Acct, OperType)");

                database.ExecuteNonQuery(
                   "CREATE TABLE Operations_1C_Pending (" +
                   "ID INTEGER PRIMARY KEY NOT NULL, " +
                   "ID_1C VARCHAR2(40) NOT NULL, " +
                   "Acct INTEGER NOT NULL, " +
                   "OperType INTEGER NOT NULL)");
            }
            else if (database.DatabaseType == DatabaseTypes.Access) //database is MSAccess
            {
                // Access uses LONGTEXT for Hash, so that column has no length cap.
                database.ExecuteNonQuery(
                    "CREATE TABLE Currencies_1C(" +
                    "[ID] INTEGER PRIMARY KEY NOT NULL," +
                    "[ID_1C] TEXT(40) NOT NULL," +
                    "[Hash] LONGTEXT NOT NULL)");

                database.ExecuteNonQuery(
                    "CREATE TABLE Goods_1C(" +
                    "[ID] INTEGER PRIMARY KEY NOT NULL," +
                    "[ID_1C] TEXT(40) NOT NULL," +
                    "[Hash] LONGTEXT NOT NULL)");

                database.ExecuteNonQuery(
                    "CREATE TABLE GoodsGroups_1C(" +
                    "[ID] INTEGER PRIMARY KEY NOT NULL," +
                    "[ID_1C] TEXT(40) NOT NULL," +
                    "[Hash] LONGTEXT NOT NULL)");

                database.ExecuteNonQuery(
                    "CREATE TABLE Objects_1C(" +
                    "[ID] INTEGER PRIMARY KEY NOT NULL," +
                    "[ID_1C] TEXT(40) NOT NULL," +
                    "[Hash] LONGTEXT NOT NULL)");

                database.ExecuteNonQuery(
                    "CREATE TABLE ObjectsGroups_1C(" +
                    "[ID] INTEGER PRIMARY KEY NOT NULL," +
                    "[ID_1C] TEXT(40) NOT NULL," +
                    "[Hash] LONGTEXT NOT NULL)");

                database.ExecuteNonQuery(
                    "CREATE TABLE Partners_1C(" +
                    "[ID] INTEGER PRIMARY KEY NOT NULL," +
                    "[ID_1C] TEXT(40) NOT NULL," +
                    "[Hash] LONGTEXT NOT NULL)");

                database.ExecuteNonQuery(
                    "CREATE TABLE PartnersGroups_1C(" +
                    "[ID] INTEGER PRIMARY KEY NOT NULL," +
                    "[ID_1C] TEXT(40) NOT NULL," +
                    "[Hash] LONGTEXT NOT NULL)");

                database.ExecuteNonQuery(
                    "CREATE TABLE Users_1C(" +
                    "[ID] INTEGER PRIMARY KEY NOT NULL," +
                    "[ID_1C] TEXT(40) NOT NULL," +
                    "[Hash] LONGTEXT NOT NULL)");

                database.ExecuteNonQuery(
                    "CREATE TABLE UsersGroups_1C(" +
                    "[ID] INTEGER PRIMARY KEY NOT NULL," +
                    "[ID_1C] TEXT(40) NOT NULL," +
                    "[Hash] LONGTEXT NOT NULL)");

                database.ExecuteNonQuery(
                    "CREATE TABLE Operations_1C(" +
                    "[ID] INTEGER PRIMARY KEY NOT NULL," +
                    "[ID_1C] TEXT(40) NOT NULL," +
                    "[Acct] INTEGER NOT NULL," +
                    "[OperType] INTEGER NOT NULL)");

                // Uses the same key order as the SQL Server and Oracle composite indexes.
                database.ExecuteNonQuery(
                    "CREATE INDEX [IX_Operations_1C] ON Operations_1C(Acct, OperType)");

                database.ExecuteNonQuery(
                    "CREATE TABLE Operations_1C_Pending(" +
                    "[ID] INTEGER PRIMARY KEY NOT NULL," +
                    "[ID_1C] TEXT(40) NOT NULL," +
                    "[Acct] INTEGER NOT NULL," +
                    "[OperType] INTEGER NOT NULL)");
            }

            // Seeds Operations_1C with one row: ID 0, a single-space ID_1C, and zero Acct and
            // OperType. It runs only right after the tables are created; a second insert would
            // collide on the ID primary key.
            database.ExecuteNonQuery(
                "INSERT INTO Operations_1C(ID, ID_1C, OperType, Acct) " +
                "VALUES(0,' ', 0, 0)");
        }

        /// <summary>
        /// Drops the eleven sync tables in a fixed order, but only when Goods_1C is found. Errors
        /// are swallowed, so the first failing DROP silently ends the run and the tables after it
        /// stay in place.
        /// </summary>
        public static void DropSyncTables()
        {
            if (!SyncTablesExist())
                return;

            try
            {
                database.ExecuteNonQuery("DROP TABLE Currencies_1C");
                database.ExecuteNonQuery("DROP TABLE Goods_1C");
                database.ExecuteNonQuery("DROP TABLE GoodsGroups_1C");
                database.ExecuteNonQuery("DROP TABLE Objects_1C");
                database.ExecuteNonQuery("DROP TABLE ObjectsGroups_1C");
                database.ExecuteNonQuery("DROP TABLE Partners_1C");
                database.ExecuteNonQuery("DROP TABLE PartnersGroups_1C");
                database.ExecuteNonQuery("DROP TABLE Users_1C");
                database.ExecuteNonQuery("DROP TABLE UsersGroups_1C");
                database.ExecuteNonQuery("DROP TABLE Operations_1C");
                database.ExecuteNonQuery("DROP TABLE Operations_1C_Pending");
            }
            catch { }
        }

        #endregion

        #region Database management methods

        /// <summary>
        /// Resets every connection field first, so a missing key or registry entry leaves empty
        /// defaults instead of values from an earlier call. It then reads the install path from
        /// HKLM, loads App.config from that folder, and treats the first child of the root as the
        /// settings list.
        /// </summary>
        public static void InitDBSettings()
        {
            serverTypeIndex = 0;
            databasePath = "";
            server = "";
            databaseName = "";
            userName = "";
            password = "";
            oracleSID = "";

            // OpenSubKey returns null when the key is absent. In that case no file is read and the
            // fields stay empty.
            RegistryKey localKey = Registry.LocalMachine.OpenSubKey(@"SOFTWARE\Telbebex\Warehouse Pro");
            try
            {
                if (localKey != null)
                {
                    XmlDocument XmlDoc = new XmlDocument();
                    // The file name is joined without adding a separator, so the install path must
                    // already end in a backslash.
                    warehouseProInstallPath = localKey.GetValue("Install Path").ToString();
                    XmlDoc.Load(warehouseProInstallPath + "App.config");
                    XmlElement root = XmlDoc.DocumentElement;
                    // Index 0 relies on the settings section being the first child node of the
                    // root.
                    XmlNode settings = root.ChildNodes[0];
                
                    // Each child is matched on its key attribute. Keys that match nothing are
                    // ignored, and a key that appears twice keeps its last value.
                    for (int i = 0; i < settings.ChildNodes.Count; i++)
                    {
                        XmlNode node = settings.ChildNodes[i];
                   
                        // Each value is stored encrypted and passed through Crypto.DecryptText.
                        // The databasetype value is then parsed as an integer, so a non-numeric
                        // result throws out of this method.
                        if (node.Attributes["key"].Value == "databasetype")
                             serverTypeIndex = int.Parse(Crypto.DecryptText(node.Attributes["value"].Value));
                        else
                            if (node.Attributes["key"].Value == "databasepath")
                                databasePath = Crypto.DecryptText(node.Attributes["value"].Value);
                        else
                            if (node.Attributes["key"].Value == "servername")
                                server = Crypto.DecryptText(node.Attributes["value"].Value);
                        else
                            if (node.Attributes["key"].Value == "databasename")
                                databaseName = Crypto.DecryptText(node.Attributes["value"].Value);
                        else
                            if (node.Attributes["key"].Value == "username")
                                userName = Crypto.DecryptText(node.Attributes["value"].Value);
                        else
                            if (node.Attributes["key"].Value == "userpassword")
                                password = Crypto.DecryptText(node.Attributes["value"].Value);
                        else
                            if (node.Attributes["key"].Value == "OracleSID")
                                oracleSID = Crypto.DecryptText(node.Attributes["value"].Value);

                    }
                }
            }
            finally
            {
                // Closes the registry handle even when loading the XML or decrypting throws; those
                // exceptions still reach the caller.
                if (localKey != null)
                    localKey.Close();
            }
        }

        /// <summary>
        /// Builds a new Database from the fields set by InitDBSettings and stores it in database,
        /// replacing any earlier one. Any constructor exception is swallowed and reported as false,
        /// and database then keeps its previous value.
        /// </summary>
        public static bool CreateDBObject()
        {
            try
            {
                if (serverTypeIndex == 0) //database is MSAccess
                {
                    serverType = DatabaseTypes.Access;
                    database = new Database(databasePath);
                }
                else
                {
                    // Example: an index of 2 gives MySql and 4 gives Oracle10g, while 1, 3 or 7
                    // all fall through to MSSql2000.
                    if (serverTypeIndex == 2)
                       serverType = DatabaseTypes.MySql;
                    else if (serverTypeIndex == 4)
                        serverType = DatabaseTypes.Oracle10g;
                    else
                        serverType = DatabaseTypes.MSSql2000;

                    // Server databases take the server, credentials, database name, the chosen
                    // type and the Oracle SID together.
                    database = new Database(server, userName, password, databaseName, serverType, oracleSID);
                }
            }
            catch
            {
                return false;
            }
            return true;
        }

        /// <summary>
        /// The &amp;&amp; operator short-circuits, so TestConnection runs only after CreateDBObject
        /// has returned true and database is set.
        /// </summary>
        public static bool CreateAndTestConnection()
        {
            return (CreateDBObject() && (database.TestConnection()));
        }

        #endregion

        #region Export/Import

        /// <summary>
        /// Makes sure the folder exists, then writes MIto1C.xml inside it. If that file is already
        /// there, nothing is written and false is returned with no log line. A folder that cannot
        /// be created is logged as an error and also returns false.
        /// </summary>
        public static bool Export(string syncFolderName)
        {
            if (!Directory.Exists(syncFolderName))
            {
                try
                {
                    Directory.CreateDirectory(syncFolderName);
                }
                catch (Exception ex)
                {
                    AppendSyncInfo(
                        string.Format("Unable to create directory {0}!", syncFolderName),
                        SyncInfoType.Error);

                    HandleException(ex);
                    return false;
                }
            }

            // Fixed file name inside the sync folder, joined with a backslash.
            string fileName = syncFolderName + @"\MIto1C.xml";

            if (File.Exists(fileName))
                return false;

            if (!ExportToXmlFile(fileName))
                return false;

            return true;
        }

        /// <summary>
        /// Loads the XML file, turns it into a DBTables.Changes set and saves that set in one
        /// transaction. It returns false when loading or saving throws. CheckCreateSyncTables runs
        /// before the file is read, so even an invalid file leaves the sync tables created.
        /// </summary>
        public static bool ImportFromXmlFile(string XmlFileName)
        {
            CheckCreateSyncTables();

            AppendSyncInfo("Importing data...\r\n");

            XmlDocument doc = new XmlDocument();
            // With no resolver, Load does not fetch external DTDs or entities that the file refers
            // to.
            doc.XmlResolver = null;
            try
            {
                doc.Load(XmlFileName);
            }
            catch (Exception ex)
            {
                AppendSyncInfo("The xml file syntax is not valid! \r\n", SyncInfoType.Error);
                HandleException(ex);
                return false;
            }

            // Parsing into Changes happens outside any try block and before the transaction opens,
            // so an exception here reaches the caller and there is nothing to roll back.
            DBTables.Changes changes = DBTables.Changes.FromXmlDocument(doc);

            database.BeginTransaction();
            try
            {
                changes.SaveToDatabase();
            }
            catch (Exception ex)
            {
                // Undoes the transaction's writes before logging, so a failed save leaves no
                // partial import committed.
                database.RollBackTransaction();
                HandleException(ex);
                return false;
            }
            // Commit is reached only when SaveToDatabase completes without throwing.
            database.CommitTransaction();

            return true;
        }

        /// <summary>
        /// Reads the pending changes inside a transaction and writes them to xmlFileName. An empty
        /// change set writes no file but still commits and returns true, so the result alone cannot
        /// tell "nothing to export" apart from a written file.
        /// </summary>
        public static bool ExportToXmlFile(string xmlFileName)
        {
            CheckCreateSyncTables();

            AppendSyncInfo("Exporting data...\r\n");

            database.BeginTransaction();
            try
            {
                DBTables.Changes changes = DBTables.Changes.GetFromDatabase();
                XmlDocument doc = changes.ToXmlDocument();
                // The set counts as empty when the root element has no child nodes.
                if (doc.DocumentElement.ChildNodes.Count > 0)
                    doc.Save(xmlFileName);
                else
                    AppendSyncInfo("No data to export! \r\n", SyncInfoType.Highlight);
            }
            catch (Exception ex)
            {
                database.RollBackTransaction();
                HandleException(ex);
                return false;
            }
            // Commits even when nothing was saved, which closes the transaction opened above.
            database.CommitTransaction();

            return true;
        }

        /// <summary>
        /// Deletes the file outright. File.Delete does nothing when the file is already gone, but
        /// throws if its folder does not exist.
        /// </summary>
        public static void UpdateProcessedFile(string fileName)
        {
            File.Delete(fileName);
        }

        #endregion

        #region Misc Methods

        /// <summary>
        /// Adds a formatted entry to the top of ErrorLog.txt next to the executable, so the newest
        /// error comes first. The whole log is read into memory and rewritten each time. Every
        /// failure inside this method is swallowed, including one from the final AppendSyncInfo, so
        /// handling an error never throws.
        /// </summary>
        public static void HandleException(Exception ex)
        {
            string errorLogFile = Application.StartupPath + @"\ErrorLog.txt";

            StringBuilder errorLog = null;
            try
            {
                if (File.Exists(errorLogFile))
                {
                    StreamReader reader = new StreamReader(errorLogFile);
                    errorLog = new StringBuilder(reader.ReadToEnd());
                    reader.Close();
                }
                else
                    errorLog = new StringBuilder();

                string formatException =
                        "\r\nDate and time: {0}\r\n\r\nType: {1}\r\n\r\nMessage:\r\n\r\n{2}\r\n\r\nStack:\r\n{3}\r\n\r\n--------------------------------------\r\n";
                string exception = string.Format(formatException,
                                            DateTime.Now,
                                            ex.GetType(),
                                            ex.Message,
                                            ex.StackTrace);

                // Inserting at index 0 is what puts newer entries before older ones.
                errorLog.Insert(0, exception);

                // A StreamWriter opened with only a path overwrites the file, which is why the old
                // text was read in first.
                StreamWriter writer = new StreamWriter(errorLogFile);
                writer.Write(errorLog.ToString());
                writer.Close();

                // Reported last, so this message is skipped if reading or writing the log throws.
                AppendSyncInfo("Error: " + ex.Message + "\r\n", SyncInfoType.Error);
            }
            catch { }
        }

        /// <summary>
        /// Reads three global Configuration rows (userID -1) into Settings. It returns false when
        /// Warehouse Pro has negative quantities or lots turned on, logging one error for each
        /// option that is on. A missing row falls back to a default that differs from key to key.
        /// </summary>
        public static bool InitWarehouseProSettings()
        {
            IDataReader reader = database.ExecuteReader("SELECT Value FROM Configuration WHERE [key]='configkey20' and userID=-1");
            if (reader.Read())
            {
                // Only the exact text "0" turns VAT inclusion off. Any other stored value turns it
                // on, and a missing row leaves it off.
                if (reader.GetString(0) == "0")
                    Settings.VatIsIncluded = false;
                else
                    Settings.VatIsIncluded = true;
            }
            else
                Settings.VatIsIncluded = false;
            reader.Close();

            // A missing row defaults to true for this key, so a database without configkey12 fails
            // the check below.
            reader = database.ExecuteReader("SELECT Value FROM Configuration WHERE [key]='configkey12' and userID=-1");
            if (reader.Read())
            {
                if (reader.GetString(0) == "0")
                    Settings.WorkWithNegativeQttys = false;
                else
                    Settings.WorkWithNegativeQttys = true;
            }
            else
                Settings.WorkWithNegativeQttys = true;
            reader.Close();

            reader = database.ExecuteReader("SELECT Value FROM Configuration WHERE [key]='configkey23' and userID=-1");
            if (reader.Read())
            {
                // Both "0" and "1" mean lots are off. For example, "2" turns them on, and a
                // missing row leaves them off.
                if (reader.GetString(0) == "0" || reader.GetString(0) == "1")
                    Settings.WorkWithLots = false;
                else
                    Settings.WorkWithLots = true;
            }
            else
                Settings.WorkWithLots = false;
            reader.Close();

            // Example: negative quantities on with lots off logs one error and returns false; both
            // off returns true.
            if (Settings.WorkWithLots || Settings.WorkWithNegativeQttys)
            {
                if (Settings.WorkWithNegativeQttys)
                    AppendSyncInfo("Work with negative quantities should be disabled in Warehouse Pro for exchange with 1C!\r\n", SyncInfoType.Error);
                if (Settings.WorkWithLots)
                    AppendSyncInfo("Work with lots should be disabled in Warehouse Pro for exchange with 1C!\r\n", SyncInfoType.Error);
                return false;
            }
            return true;

        }

        #endregion

        #endregion
    }
}
