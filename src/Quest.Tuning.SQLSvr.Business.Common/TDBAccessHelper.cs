/*
 * Runs SQL Server queries and stored procedures through a connection profile, one connection per
 * call: ExecuteQuery opens it, loads every row into a DataTable and closes it, and ExecuteScalar,
 * CurrentDatabase, GetDatabaseList and ReadServerInfo all build on that. Server version and
 * edition are read once and cached until ProfileString changes to a different value. Parameters
 * are passed as a flat list of name and value pairs that NewCommand turns into DbParameters.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using Quest.Tuning.SQLSvr.ConnectionPoolWrapper;

namespace Quest.Tuning.SQLSvr.Business.Common
{
    /// <summary>SQL Server access through a connection profile (ADO.NET, the provider of TConnectionManager).</summary>
    public class TDBAccessHelper
    {
        #region Constants
        /// <summary>
        /// One query always returns exactly one row, so ReadServerInfo can take Rows[0] without
        /// checking the count.
        /// </summary>
        private const string C_SqlServerInfo = "SELECT CAST(SERVERPROPERTY('ProductVersion') AS nvarchar(128)) AS ProductVersion, "
            + "CAST(SERVERPROPERTY('Edition') AS nvarchar(128)) AS Edition, CAST(SERVERPROPERTY('EngineEdition') AS int) AS EngineEdition";
        private const string C_SqlDatabaseName = "SELECT DB_NAME() AS DatabaseName";
        private const string C_SqlDatabases = "SELECT name FROM sys.databases ORDER BY name";
        #endregion

        private string FProfileString;
        private string FDatabase;
        private DBVersions FVersion;
        private DBEditions FEdition;
        private bool FServerInfoRead;

        public TDBAccessHelper(string aConnectionProfile)
        {
            FProfileString = aConnectionProfile;
        }

        #region Properties
        public string ProfileString
        {
            get { return FProfileString; }
            set
            {
                // Keeps the cached version and edition only when the same profile is set again;
                // any other profile forces ReadServerInfo to query the new server. FDatabase is
                // not cleared here.
                FServerInfoRead = FServerInfoRead && FProfileString == value;
                FProfileString = value;
            }
        }

        /// <summary>The database the helper works on: the one set, else the profile's (or the login's default).</summary>
        public string CurrentDatabase
        {
            // With no database set, each read opens a connection and asks the server, so the
            // result is whichever database that connection lands in.
            get { return string.IsNullOrEmpty(FDatabase) ? Convert.ToString(ExecuteScalar(C_SqlDatabaseName)) : FDatabase; }
            set { FDatabase = value; }
        }

        public DBVersions SQLSvrVersion
        {
            get
            {
                ReadServerInfo();
                return FVersion;
            }
        }

        public DBEditions SQLSvrEditions
        {
            get
            {
                ReadServerInfo();
                return FEdition;
            }
        }
        #endregion

        #region Server
        public bool CheckConnection()
        {
            return TConnectionManager.CheckConnProfile(FProfileString);
        }

        public List<string> GetDatabaseList()
        {
            List<string> lNames = new List<string>();
            foreach (DataRow lRow in ExecuteQuery(C_SqlDatabases).Rows)
            {
                lNames.Add(Convert.ToString(lRow[0]));
            }
            return lNames;
        }

        /// <summary>
        /// Filled lazily by SQLSvrVersion and SQLSvrEditions; after the first success both fields
        /// are served from the cache.
        /// </summary>
        private void ReadServerInfo()
        {
            if (FServerInfoRead)
            {
                return;
            }
            DataRow lRow = ExecuteQuery(C_SqlServerInfo).Rows[0];
            Version lVersion;
            // An unparsable ProductVersion gives major 0, which then falls through to Unknown
            // unless DBVersions defines 0.
            int lMajor = Version.TryParse(Convert.ToString(lRow["ProductVersion"]), out lVersion) ? lVersion.Major : 0;
            int lEngine = lRow["EngineEdition"] is DBNull ? 0 : Convert.ToInt32(lRow["EngineEdition"]);
            string lEdition = Convert.ToString(lRow["Edition"]);
            bool lCloud = lEngine == 5 || lEngine == 6;
            // Engine edition 5 or 6 wins over the version number. A major above SQL160's value is
            // capped at SQL160, a major equal to a defined DBVersions value is cast directly, and
            // any other major is Unknown.
            FVersion = lCloud ? DBVersions.SQLAzure : lMajor > (int)DBVersions.SQL160 ? DBVersions.SQL160
                : Enum.IsDefined(typeof(DBVersions), lMajor) ? (DBVersions)lMajor : DBVersions.Unknown;
            // Edition checks run in order: cloud, then engine 4 or an Edition text containing
            // "Express", then 3, then 2. A null Edition column converts to an empty string, so
            // Contains does not throw.
            FEdition = lCloud ? DBEditions.SQLSvrAzure : lEngine == 4 || lEdition.Contains("Express") ? DBEditions.SQLSvrExpress
                : lEngine == 3 ? DBEditions.SQLSvrEnterprise : lEngine == 2 ? DBEditions.SQLSvrStandard : DBEditions.Unknown;
            FServerInfoRead = true;
        }
        #endregion

        #region Query and execute
        /// <summary>An open connection on CurrentDatabase (when set).</summary>
        public DbConnection OpenConnection()
        {
            return TConnectionManager.OpenConnection(FProfileString, FDatabase);
        }

        /// <summary>The rows of a query; aParameters are pairs of name and value.</summary>
        public DataTable ExecuteQuery(string aSql, params object[] aParameters)
        {
            // DataTable.Load reads the whole result before the reader, command and connection are
            // disposed, so the returned table does not depend on the closed connection.
            using (DbConnection lConnection = OpenConnection())
            using (DbCommand lCommand = NewCommand(lConnection, CommandType.Text, aSql, aParameters))
            using (DbDataReader lReader = lCommand.ExecuteReader())
            {
                DataTable lTable = new DataTable();
                lTable.Load(lReader);
                return lTable;
            }
        }

        public object ExecuteScalar(string aSql, params object[] aParameters)
        {
            DataTable lTable = ExecuteQuery(aSql, aParameters);
            // An empty result and a SQL NULL both come back as null.
            object lValue = lTable.Rows.Count > 0 ? lTable.Rows[0][0] : null;
            return lValue is DBNull ? null : lValue;
        }

        /// <summary>Runs a stored procedure; aParameters are pairs of name and value.</summary>
        public void ExecuteProcedure(string aProcedure, params object[] aParameters)
        {
            using (DbConnection lConnection = OpenConnection())
            using (DbCommand lCommand = NewCommand(lConnection, CommandType.StoredProcedure, aProcedure, aParameters))
            {
                lCommand.ExecuteNonQuery();
            }
        }

        private static DbCommand NewCommand(DbConnection aConnection, CommandType aType, string aText, object[] aParameters)
        {
            DbCommand lCommand = aConnection.CreateCommand();
            lCommand.CommandType = aType;
            lCommand.CommandText = aText;
            // The loop stops when no value follows a name, so a trailing odd element is ignored:
            // ("@a", 1, "@b") adds only @a. A name that is not a string throws
            // InvalidCastException.
            for (int i = 0; i + 1 < aParameters.Length; i += 2)
            {
                DbParameter lParameter = lCommand.CreateParameter();
                lParameter.ParameterName = (string)aParameters[i];
                // A null value is sent as DBNull.Value.
                lParameter.Value = aParameters[i + 1] ?? DBNull.Value;
                lCommand.Parameters.Add(lParameter);
            }
            return lCommand;
        }
        #endregion
    }
}
