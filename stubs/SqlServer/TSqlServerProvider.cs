// Stands in for SQL Server (the host of the plan guides), which cannot run here: an ADO.NET provider of its own
// (invariant name "SqlServerStandIn", chosen by the appSettings key SqlClientProvider) that keeps each server in
// one XML file <DataFolder>/<server>.xml and answers only the T-SQL that the Plan Guide Manager sends: server
// properties, DB_NAME(), sys.databases, sys.plan_guides, sys.fn_validate_plan_guide, OBJECT_DEFINITION,
// sp_create_plan_guide and sp_control_plan_guide (ENABLE, DISABLE, DROP). Changes are written back to the file.
// A connection with a SQL login (User ID, Password) opens only for a <Login Name Password> of the server file.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Configuration;
using System.Data;
using System.Data.Common;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using System.Xml.Linq;

namespace SqlServerStandIn
{
    #region TSqlServerFactory
    /// <summary>
    /// A data-only imitation of the SqlClient provider. The factory hands out this file's
    /// connection, command and parameter types, and the enumerator lists one server for each XML
    /// file in the data folder. Opening a connection parses its string, then loads the server file
    /// once to check the login and the database. Each command then reloads the file under one
    /// static lock and matches its whitespace-normalised text against a few fixed statement
    /// patterns. It answers from the XML and saves the file only when a stored procedure ran
    /// without error. Every result is a DataTable whose columns are all typed object, and readers
    /// are made from those tables.
    /// </summary>
    public sealed class TSqlServerFactory : DbProviderFactory
    {
        public static readonly TSqlServerFactory Instance = new TSqlServerFactory();
        private static string FDataFolder;

        /// <summary>The folder of the server files: set by tests, else appSettings SqlServerStandInData
        /// (relative to the program's folder), else "data".</summary>
        public static string DataFolder
        {
            get
            {
                return FDataFolder ?? Path.Combine(AppDomain.CurrentDomain.BaseDirectory,
                    ConfigurationManager.AppSettings["SqlServerStandInData"] ?? "data");
            }
            set { FDataFolder = value; }
        }

        public override DbConnection CreateConnection() => new TSqlServerConnection();
        public override DbCommand CreateCommand() => new TSqlServerCommand();
        public override DbParameter CreateParameter() => new TSqlServerParameter();
        /// <summary>
        /// Gives a plain DbConnectionStringBuilder, which has no typed or validated keys, where
        /// SqlClientFactory gives a SqlConnectionStringBuilder.
        /// </summary>
        public override DbConnectionStringBuilder CreateConnectionStringBuilder() => new DbConnectionStringBuilder();
        public override bool CanCreateDataSourceEnumerator => true;
        public override DbDataSourceEnumerator CreateDataSourceEnumerator() => new TSqlServerEnumerator();
    }

    /// <summary>The servers that have a file in the data folder, as SqlDataSourceEnumerator lists them.</summary>
    public sealed class TSqlServerEnumerator : DbDataSourceEnumerator
    {
        /// <summary>
        /// Lists one row per XML file, named by the file, with an empty InstanceName and
        /// IsClustered "No", where SqlDataSourceEnumerator searches the network for visible
        /// instances.
        /// </summary>
        public override DataTable GetDataSources()
        {
            DataTable lTable = TSqlServerCommand.NewTable("ServerName", "InstanceName", "IsClustered", "Version");
            if (Directory.Exists(TSqlServerFactory.DataFolder))
            {
                foreach (string lFile in Directory.GetFiles(TSqlServerFactory.DataFolder, "*.xml").OrderBy(f => f))
                {
                    lTable.Rows.Add(Path.GetFileNameWithoutExtension(lFile), "", "No",
                        (string)XDocument.Load(lFile).Root.Attribute("ProductVersion"));
                }
            }
            return lTable;
        }
    }
    #endregion

    #region TSqlServerException
    /// <summary>An error that SQL Server raises, with its message number as the error code.</summary>
    public sealed class TSqlServerException : DbException
    {
        public TSqlServerException(int aNumber, string aMessage) : base(aMessage, aNumber)
        {
        }
    }
    #endregion

    #region TSqlServerConnection
    public sealed class TSqlServerConnection : DbConnection
    {
        private string FConnectionString = "";
        private string FServer = "";
        private string FDatabase = "";
        private string FUser = "";
        private string FPassword = "";
        private string FVersion = "";
        private ConnectionState FState = ConnectionState.Closed;

        public override string ConnectionString
        {
            get { return FConnectionString; }
            set
            {
                FConnectionString = value ?? "";
                DbConnectionStringBuilder lBuilder = new DbConnectionStringBuilder { ConnectionString = FConnectionString };
                FServer = Value(lBuilder, "Data Source", "Server", "Address", "Addr");
                FDatabase = Value(lBuilder, "Initial Catalog", "Database");
                bool lIntegrated = new[] { "true", "yes", "sspi" }.Contains(Value(lBuilder, "Integrated Security", "Trusted_Connection").ToLowerInvariant());
                FUser = lIntegrated ? "" : Value(lBuilder, "User ID", "UID", "User");
                FPassword = Value(lBuilder, "Password", "PWD");
            }
        }

        public override string Database => FDatabase;
        public override string DataSource => FServer;
        /// <summary>
        /// Keeps the version from the last successful Open even after Close, and is empty before
        /// any Open; SqlConnection throws instead when the connection is closed.
        /// </summary>
        public override string ServerVersion => FVersion;
        public override ConnectionState State => FState;

        /// <summary>
        /// Runs again without error on a connection that is already open, where SqlConnection.Open
        /// throws InvalidOperationException for a connection that is not closed.
        /// </summary>
        public override void Open()
        {
            string lDatabase = FDatabase;
            TSqlServerCommand.Run(FServer, null, (aServer, aDb) =>
            {
                // a SQL login (User ID) must be one of the server's logins, with its password; Windows authentication is accepted
                if (FUser != "" && !aServer.Elements("Login").Any(l => (string)l.Attribute("Name") == FUser && (string)l.Attribute("Password") == FPassword))
                {
                    throw new TSqlServerException(18456, string.Format("Login failed for user '{0}'.", FUser));
                }
                FVersion = (string)aServer.Attribute("ProductVersion");
                lDatabase = string.IsNullOrEmpty(lDatabase) ? (string)aServer.Attribute("DefaultDatabase") ?? "master" : lDatabase;
                if (TSqlServerCommand.FindDatabase(aServer, lDatabase) == null)
                {
                    throw new TSqlServerException(4060, string.Format("Cannot open database \"{0}\" requested by the login. The login failed.", lDatabase));
                }
                return false;
            });
            FDatabase = lDatabase;
            FState = ConnectionState.Open;
        }

        /// <summary>
        /// Stores the name first and then reruns Open, so it also works on a closed connection and
        /// leaves it open; SqlConnection.ChangeDatabase throws unless the connection is open.
        /// </summary>
        public override void ChangeDatabase(string aDatabase)
        {
            FDatabase = aDatabase;
            Open();
        }

        public override void Close()
        {
            FState = ConnectionState.Closed;
        }

        /// <summary>
        /// Every request for a transaction throws here, where SqlConnection starts a
        /// SqlTransaction.
        /// </summary>
        protected override DbTransaction BeginDbTransaction(IsolationLevel aIsolationLevel)
        {
            throw new NotSupportedException("The SQL Server stand-in has no transactions.");
        }

        protected override DbCommand CreateDbCommand() => new TSqlServerCommand { Connection = this };

        private static string Value(DbConnectionStringBuilder aBuilder, params string[] aKeys)
        {
            object lValue;
            foreach (string lKey in aKeys)
            {
                if (aBuilder.TryGetValue(lKey, out lValue))
                {
                    return Convert.ToString(lValue);
                }
            }
            return "";
        }
    }
    #endregion

    #region TSqlServerParameter
    public sealed class TSqlServerParameter : DbParameter
    {
        public override DbType DbType { get; set; } = DbType.String;
        public override ParameterDirection Direction { get; set; } = ParameterDirection.Input;
        public override bool IsNullable { get; set; } = true;
        public override string ParameterName { get; set; } = "";
        public override int Size { get; set; }
        public override string SourceColumn { get; set; } = "";
        public override bool SourceColumnNullMapping { get; set; }
        public override DataRowVersion SourceVersion { get; set; } = DataRowVersion.Current;
        public override object Value { get; set; }
        public override void ResetDbType()
        {
            DbType = DbType.String;
        }
    }

    public sealed class TSqlServerParameterCollection : DbParameterCollection
    {
        private readonly List<DbParameter> FItems = new List<DbParameter>();

        public override int Count => FItems.Count;
        public override object SyncRoot => FItems;
        public override int Add(object aValue)
        {
            FItems.Add((DbParameter)aValue);
            return FItems.Count - 1;
        }
        public override void AddRange(Array aValues)
        {
            foreach (object lValue in aValues)
            {
                Add(lValue);
            }
        }
        public override void Clear() => FItems.Clear();
        public override bool Contains(object aValue) => FItems.Contains(aValue);
        public override bool Contains(string aName) => IndexOf(aName) >= 0;
        public override void CopyTo(Array aArray, int aIndex) => ((ICollection)FItems).CopyTo(aArray, aIndex);
        public override IEnumerator GetEnumerator() => FItems.GetEnumerator();
        public override int IndexOf(object aValue) => FItems.IndexOf((DbParameter)aValue);
        public override int IndexOf(string aName) => FItems.FindIndex(p => Key(p.ParameterName) == Key(aName));
        public override void Insert(int aIndex, object aValue) => FItems.Insert(aIndex, (DbParameter)aValue);
        public override void Remove(object aValue) => FItems.Remove((DbParameter)aValue);
        public override void RemoveAt(int aIndex) => FItems.RemoveAt(aIndex);
        public override void RemoveAt(string aName) => FItems.RemoveAt(IndexOf(aName));
        protected override DbParameter GetParameter(int aIndex) => FItems[aIndex];
        protected override DbParameter GetParameter(string aName) => IndexOf(aName) < 0 ? null : FItems[IndexOf(aName)];
        protected override void SetParameter(int aIndex, DbParameter aValue) => FItems[aIndex] = aValue;
        protected override void SetParameter(string aName, DbParameter aValue) => FItems[IndexOf(aName)] = aValue;

        internal static string Key(string aName) => (aName ?? "").TrimStart('@').ToLowerInvariant();
    }
    #endregion

    #region TSqlServerCommand
    /// <summary>Runs a command against the server's file: the T-SQL below, and nothing else.</summary>
    public sealed class TSqlServerCommand : DbCommand
    {
        private const RegexOptions C_Opt = RegexOptions.IgnoreCase | RegexOptions.Singleline;
        private static readonly object FLock = new object();
        private readonly TSqlServerParameterCollection FParameters = new TSqlServerParameterCollection();

        public override string CommandText { get; set; } = "";
        /// <summary>
        /// The timeout is stored but never applied, where SqlCommand stops a command that runs past
        /// it.
        /// </summary>
        public override int CommandTimeout { get; set; } = 30;
        public override CommandType CommandType { get; set; } = CommandType.Text;
        public override bool DesignTimeVisible { get; set; }
        public override UpdateRowSource UpdatedRowSource { get; set; }
        protected override DbConnection DbConnection { get; set; }
        protected override DbParameterCollection DbParameterCollection => FParameters;
        protected override DbTransaction DbTransaction { get; set; }

        public override void Cancel()
        {
        }

        /// <summary>
        /// Does nothing here, like Cancel above; SqlCommand.Prepare creates a prepared statement on
        /// the server.
        /// </summary>
        public override void Prepare()
        {
        }

        protected override DbParameter CreateDbParameter() => new TSqlServerParameter();
        /// <summary>
        /// aBehavior is ignored, so CommandBehavior.CloseConnection does not close the connection
        /// when the reader closes, as it does with SqlCommand. The whole result is also read into a
        /// table before the reader is returned.
        /// </summary>
        protected override DbDataReader ExecuteDbDataReader(CommandBehavior aBehavior) => Execute().CreateDataReader();
        public override int ExecuteNonQuery()
        {
            Execute();
            // Returns -1 for every command, where SqlCommand returns the number of rows that
            // inserts, updates and deletes affected.
            return -1;
        }

        public override object ExecuteScalar()
        {
            DataTable lTable = Execute();
            return lTable.Rows.Count > 0 && lTable.Columns.Count > 0 ? lTable.Rows[0][0] : null;
        }

        #region Store
        /// <summary>Loads the server's file, runs aAction on it (true: it changed, so write it back).</summary>
        internal static void Run(string aServer, string aDatabase, Func<XElement, XElement, bool> aAction)
        {
            string lFile = Path.Combine(TSqlServerFactory.DataFolder, string.Join("_", (aServer ?? "").Split(Path.GetInvalidFileNameChars())) + ".xml");
            lock (FLock)
            {
                if (string.IsNullOrEmpty(aServer) || !File.Exists(lFile))
                {
                    throw new TSqlServerException(53, "A network-related or instance-specific error occurred while establishing a connection to SQL Server. "
                        + "The server was not found or was not accessible. Verify that the instance name (" + aServer + ") is correct.");
                }
                XDocument lDoc = XDocument.Load(lFile);
                if (aAction(lDoc.Root, aDatabase == null ? null : FindDatabase(lDoc.Root, aDatabase)))
                {
                    lDoc.Save(lFile);
                }
            }
        }

        internal static XElement FindDatabase(XElement aServer, string aName)
        {
            return aServer.Elements("Database").FirstOrDefault(d => Same((string)d.Attribute("Name"), aName));
        }

        private static bool Same(string a, string b) => string.Equals(a, b, StringComparison.OrdinalIgnoreCase);

        internal static DataTable NewTable(params string[] aColumns)
        {
            DataTable lTable = new DataTable("Result");
            foreach (string lColumn in aColumns)
            {
                lTable.Columns.Add(lColumn, typeof(object));
            }
            return lTable;
        }
        #endregion

        private DataTable Execute()
        {
            TSqlServerConnection lConnection = Connection as TSqlServerConnection;
            if (lConnection == null || lConnection.State != ConnectionState.Open)
            {
                throw new InvalidOperationException("ExecuteReader requires an open and available Connection.");
            }
            DataTable lResult = null;
            Run(lConnection.DataSource, lConnection.Database, (aServer, aDb) =>
            {
                if (aDb == null)
                {
                    throw new TSqlServerException(911, "Database '" + lConnection.Database + "' does not exist.");
                }
                bool lChanged;
                lResult = Answer(aServer, aDb, out lChanged);
                return lChanged;
            });
            return lResult;
        }

        private DataTable Answer(XElement aServer, XElement aDb, out bool aChanged)
        {
            aChanged = false;
            string lSql = Regex.Replace(CommandText ?? "", @"\s+", " ").Trim().TrimEnd(';');
            Match m;
            if (CommandType == CommandType.StoredProcedure)
            {
                string lProc = Regex.Replace(lSql, @"^(\[?(sys|dbo)\]?\.)?\[?|\]$", "", C_Opt).ToLowerInvariant();
                aChanged = true;
                if (lProc == "sp_create_plan_guide")
                {
                    return CreatePlanGuide(aDb);
                }
                if (lProc == "sp_control_plan_guide")
                {
                    return ControlPlanGuide(aDb);
                }
                throw new TSqlServerException(2812, "Could not find stored procedure '" + lSql + "'.");
            }
            if (Regex.IsMatch(lSql, @"^SELECT name FROM sys\.databases( ORDER BY name)?$", C_Opt))
            {
                DataTable lTable = NewTable("name");
                foreach (string lName in aServer.Elements("Database").Select(d => (string)d.Attribute("Name")).OrderBy(n => n, StringComparer.OrdinalIgnoreCase))
                {
                    lTable.Rows.Add(lName);
                }
                return lTable;
            }
            if ((m = Regex.Match(lSql, @"^SELECT (.+) FROM sys\.fn_validate_plan_guide\((@\w+|\d+)\)$", C_Opt)).Success)
            {
                return Project(m.Groups[1].Value, Validate(aDb, Convert.ToInt32(Argument(m.Groups[2].Value))), CValidateColumns);
            }
            if ((m = Regex.Match(lSql, @"^SELECT (.+) FROM sys\.plan_guides AS pg LEFT JOIN sys\.objects AS o ON o\.object_id = pg\.scope_object_id( WHERE pg\.name = (@\w+))?( ORDER BY pg\.name)?$", C_Opt)).Success)
            {
                IEnumerable<XElement> lGuides = aDb.Elements("PlanGuide");
                if (m.Groups[3].Success)
                {
                    lGuides = lGuides.Where(g => Same((string)g.Attribute("Name"), Convert.ToString(Argument(m.Groups[3].Value))));
                }
                return Project(m.Groups[1].Value, lGuides.OrderBy(g => (string)g.Attribute("Name"), StringComparer.OrdinalIgnoreCase)
                    .Select(g => new[] { g, FindObject(aDb, (int?)g.Attribute("ObjectId")) }), CPlanGuideColumns);
            }
            if ((m = Regex.Match(lSql, @"^SELECT (?!.* FROM )(.+)$", C_Opt)).Success)
            {
                List<string> lItems = SplitList(m.Groups[1].Value);
                DataTable lTable = NewTable(lItems.Select(i => Alias(i).Item2).ToArray());
                lTable.Rows.Add(lItems.Select(i => Scalar(Alias(i).Item1, aServer, aDb) ?? DBNull.Value).ToArray());
                return lTable;
            }
            throw new TSqlServerException(102, "The SQL Server stand-in does not answer this statement: " + lSql);
        }

        #region Expressions
        private static readonly Dictionary<string, Func<XElement[], object>> CPlanGuideColumns = new Dictionary<string, Func<XElement[], object>>(StringComparer.OrdinalIgnoreCase)
        {
            ["pg.plan_guide_id"] = r => (int)r[0].Attribute("Id"),
            ["pg.name"] = r => (string)r[0].Attribute("Name"),
            ["pg.create_date"] = r => (DateTime)r[0].Attribute("Created"),
            ["pg.modify_date"] = r => (DateTime)r[0].Attribute("Modified"),
            ["pg.is_disabled"] = r => (bool)r[0].Attribute("Disabled"),
            ["pg.query_text"] = r => (string)r[0].Element("Statement"),
            ["pg.scope_type_desc"] = r => (string)r[0].Attribute("ScopeType"),
            ["pg.scope_object_id"] = r => (int?)r[0].Attribute("ObjectId"),
            ["pg.scope_batch"] = r => (string)r[0].Element("Batch"),
            ["pg.parameters"] = r => (string)r[0].Element("Parameters"),
            ["pg.hints"] = r => (string)r[0].Element("Hints"),
            ["OBJECT_SCHEMA_NAME(pg.scope_object_id)"] = r => (string)r[1]?.Attribute("Schema"),
            ["OBJECT_NAME(pg.scope_object_id)"] = r => (string)r[1]?.Attribute("Name"),
            ["o.type_desc"] = r => (string)r[1]?.Attribute("Type"),
        };

        private static readonly Dictionary<string, Func<XElement[], object>> CValidateColumns = new Dictionary<string, Func<XElement[], object>>(StringComparer.OrdinalIgnoreCase)
        {
            ["msgnum"] = r => (int)r[0].Attribute("msgnum"),
            ["severity"] = r => 16,
            ["state"] = r => 1,
            ["message"] = r => r[0].Value,
        };

        /// <summary>The select list evaluated on each row, with the columns that the list names.</summary>
        private static DataTable Project(string aList, IEnumerable<XElement[]> aRows, Dictionary<string, Func<XElement[], object>> aColumns)
        {
            List<Tuple<string, string>> lItems = SplitList(aList).Select(Alias).ToList();
            foreach (Tuple<string, string> lItem in lItems.Where(i => !aColumns.ContainsKey(i.Item1)))
            {
                throw new TSqlServerException(207, "Invalid column name '" + lItem.Item1 + "'.");
            }
            DataTable lTable = NewTable(lItems.Select(i => i.Item2).ToArray());
            foreach (XElement[] lRow in aRows)
            {
                lTable.Rows.Add(lItems.Select(i => aColumns[i.Item1](lRow) ?? DBNull.Value).ToArray());
            }
            return lTable;
        }

        private static List<string> SplitList(string aList)
        {
            List<string> lItems = new List<string>();
            int lDepth = 0, lStart = 0;
            for (int i = 0; i <= aList.Length; i++)
            {
                if (i == aList.Length || (aList[i] == ',' && lDepth == 0))
                {
                    lItems.Add(aList.Substring(lStart, i - lStart).Trim());
                    lStart = i + 1;
                }
                else if (aList[i] == '(')
                {
                    lDepth++;
                }
                else if (aList[i] == ')')
                {
                    lDepth--;
                }
            }
            return lItems;
        }

        /// <summary>(expression, column name) of a select item "expression [AS alias]".</summary>
        private static Tuple<string, string> Alias(string aItem)
        {
            Match m = Regex.Match(aItem, @"^(.+) AS \[?(\w+)\]?$", C_Opt);
            string lExpr = m.Success ? m.Groups[1].Value : aItem;
            return Tuple.Create(lExpr, m.Success ? m.Groups[2].Value : Regex.Match(lExpr, @"\w*$").Value);
        }

        private object Scalar(string aExpr, XElement aServer, XElement aDb)
        {
            Match m;
            if ((m = Regex.Match(aExpr, @"^CAST\((.+) AS (\w+)(\(\d+\))?\)$", C_Opt)).Success)
            {
                object lValue = Scalar(m.Groups[1].Value, aServer, aDb);
                return lValue == null ? null : Same(m.Groups[2].Value, "int") ? (object)Convert.ToInt32(lValue) : Convert.ToString(lValue);
            }
            if ((m = Regex.Match(aExpr, @"^SERVERPROPERTY\('(\w+)'\)$", C_Opt)).Success)
            {
                return (string)aServer.Attribute(m.Groups[1].Value);
            }
            if (Regex.IsMatch(aExpr, @"^DB_NAME\(\)$", C_Opt))
            {
                return (string)aDb.Attribute("Name");
            }
            if ((m = Regex.Match(aExpr, @"^OBJECT_DEFINITION\(OBJECT_ID\((@\w+)\)\)$", C_Opt)).Success)
            {
                return FindObject(aDb, Convert.ToString(Argument(m.Groups[1].Value)))?.Value;
            }
            throw new TSqlServerException(195, "'" + aExpr + "' is not a recognized built-in function name.");
        }

        private object Argument(string aName)
        {
            if (!aName.StartsWith("@"))
            {
                return aName;
            }
            int lIndex = FParameters.IndexOf(aName);
            if (lIndex < 0)
            {
                throw new TSqlServerException(137, "Must declare the scalar variable \"" + aName + "\".");
            }
            object lValue = FParameters[lIndex].Value;
            return lValue == DBNull.Value ? null : lValue;
        }
        #endregion

        #region Objects and plan guides
        private static XElement FindObject(XElement aDb, int? aId)
        {
            return aId == null ? null : aDb.Elements("Object").FirstOrDefault(o => (int)o.Attribute("Id") == aId);
        }

        /// <summary>The object that a name such as [dbo].[usp_Orders], dbo.usp_Orders or usp_Orders (schema dbo) names.</summary>
        private static XElement FindObject(XElement aDb, string aName)
        {
            string[] lParts = Regex.Matches(aName ?? "", @"\[((?:[^\]]|\]\])+)\]|[^.\[\]]+").Cast<Match>()
                .Select(p => p.Groups[1].Success ? p.Groups[1].Value.Replace("]]", "]") : p.Value.Trim()).ToArray();
            if (lParts.Length == 0 || lParts.Length > 2)
            {
                return null;
            }
            string lSchema = lParts.Length == 2 ? lParts[0] : "dbo";
            return aDb.Elements("Object").FirstOrDefault(o => Same((string)o.Attribute("Schema"), lSchema) && Same((string)o.Attribute("Name"), lParts.Last()));
        }

        private static XElement FindGuide(XElement aDb, string aName)
        {
            return aDb.Elements("PlanGuide").FirstOrDefault(g => Same((string)g.Attribute("Name"), aName));
        }

        private static bool Contains(string aText, string aPart)
        {
            Func<string, string> lNorm = s => Regex.Replace(s ?? "", @"\s+", " ").Trim();
            return lNorm(aText).IndexOf(lNorm(aPart), StringComparison.OrdinalIgnoreCase) >= 0;
        }

        /// <summary>The errors that the plan guide meets against the database as it stands now (msgnum, text).</summary>
        private static List<XElement> Check(XElement aDb, string aName, string aType, XElement aObject, string aObjectName, string aStmt, string aBatch, string aParams, string aHints)
        {
            List<XElement> lErrors = new List<XElement>();
            Action<int, string> lAdd = (n, t) => lErrors.Add(new XElement("Error", new XAttribute("msgnum", n), t));
            switch ((aType ?? "").ToUpperInvariant())
            {
                case "OBJECT":
                    if (aObject == null)
                    {
                        lAdd(10505, string.Format("Cannot use plan guide '{0}' because the module '{1}' of its scope does not exist.", aName, aObjectName));
                    }
                    else if (!Contains(aObject.Value, aStmt))
                    {
                        lAdd(10506, string.Format("The statement of plan guide '{0}' does not match any statement in module '{1}'.", aName, aObjectName));
                    }
                    break;
                case "SQL":
                    if (!string.IsNullOrEmpty(aBatch) && !Contains(aBatch, aStmt))
                    {
                        lAdd(10507, string.Format("The statement of plan guide '{0}' does not match any statement in the batch given by @module_or_batch.", aName));
                    }
                    break;
                case "TEMPLATE":
                    if (string.IsNullOrEmpty(aParams))
                    {
                        lAdd(10508, string.Format("Plan guide '{0}' of type TEMPLATE needs @params.", aName));
                    }
                    break;
                default:
                    lAdd(10512, string.Format("The value '{0}' is not legal for @type.", aType));
                    break;
            }
            string lHints = (aHints ?? "").Trim();
            if (lHints.Length > 0 && !Regex.IsMatch(lHints, @"^(OPTION\s*\(.*\)|<ShowPlanXML.*)$", C_Opt))
            {
                lAdd(102, string.Format("Incorrect syntax near '{0}' in the hints of plan guide '{1}'.", lHints, aName));
            }
            return lErrors;
        }

        private static IEnumerable<XElement[]> Validate(XElement aDb, int aId)
        {
            XElement lGuide = aDb.Elements("PlanGuide").FirstOrDefault(p => (int)p.Attribute("Id") == aId);
            if (lGuide == null)
            {
                return new XElement[0][];
            }
            XElement lObject = FindObject(aDb, (int?)lGuide.Attribute("ObjectId"));
            return Check(aDb, (string)lGuide.Attribute("Name"), (string)lGuide.Attribute("ScopeType"), lObject,
                    lObject == null ? "object ID " + (string)lGuide.Attribute("ObjectId") : lObject.Attribute("Schema").Value + "." + lObject.Attribute("Name").Value,
                    (string)lGuide.Element("Statement"), (string)lGuide.Element("Batch"), (string)lGuide.Element("Parameters"), (string)lGuide.Element("Hints"))
                .Take(1).Select(e => new[] { e });
        }

        private DataTable CreatePlanGuide(XElement aDb)
        {
            Func<string, string> lArg = n => FParameters.IndexOf(n) < 0 ? null : Argument(n)?.ToString();
            string lName = lArg("@name"), lStmt = lArg("@stmt"), lType = (lArg("@type") ?? "").ToUpperInvariant(), lModule = lArg("@module_or_batch");
            if (string.IsNullOrEmpty(lName) || string.IsNullOrEmpty(lStmt))
            {
                throw new TSqlServerException(201, "Procedure or function 'sp_create_plan_guide' expects parameter '"
                    + (string.IsNullOrEmpty(lName) ? "@name" : "@stmt") + "', which was not supplied.");
            }
            if (FindGuide(aDb, lName) != null)
            {
                throw new TSqlServerException(10513, string.Format("Cannot create plan guide '{0}' because there is already a plan guide of that name in the database.", lName));
            }
            if (lType == "OBJECT" && string.IsNullOrEmpty(lModule))
            {
                throw new TSqlServerException(10501, string.Format("Cannot create plan guide '{0}' because type 'OBJECT' requires a non-NULL value for parameter '@module_or_batch'.", lName));
            }
            XElement lObject = lType == "OBJECT" ? FindObject(aDb, lModule) : null;
            XElement lError = Check(aDb, lName, lType, lObject, lModule, lStmt, lType == "SQL" ? lModule : null, lArg("@params"), lArg("@hints")).FirstOrDefault();
            if (lError != null)
            {
                throw new TSqlServerException((int)lError.Attribute("msgnum"), lError.Value.Replace("Cannot use", "Cannot create"));
            }
            DateTime lNow = DateTime.Now;
            int lId = aDb.Elements("PlanGuide").Select(g => (int)g.Attribute("Id")).DefaultIfEmpty(65535).Max() + 1;
            aDb.Add(new XElement("PlanGuide", new XAttribute("Id", lId), new XAttribute("Name", lName), new XAttribute("ScopeType", lType),
                lObject == null ? null : new XAttribute("ObjectId", lObject.Attribute("Id").Value), new XAttribute("Disabled", false),
                new XAttribute("Created", lNow), new XAttribute("Modified", lNow), new XElement("Statement", lStmt),
                lType == "SQL" && lModule != null ? new XElement("Batch", lModule) : null,
                lArg("@params") == null ? null : new XElement("Parameters", lArg("@params")),
                lArg("@hints") == null ? null : new XElement("Hints", lArg("@hints"))));
            return NewTable();
        }

        private DataTable ControlPlanGuide(XElement aDb)
        {
            string lOperation = Convert.ToString(Argument("@operation")).ToUpperInvariant();
            string lName = FParameters.IndexOf("@name") < 0 ? null : Convert.ToString(Argument("@name"));
            XElement lGuide = FindGuide(aDb, lName);
            if (lOperation != "ENABLE" && lOperation != "DISABLE" && lOperation != "DROP")
            {
                throw new TSqlServerException(10512, string.Format("The value '{0}' is not legal for @operation.", lOperation));
            }
            if (lGuide == null)
            {
                throw new TSqlServerException(10501, string.Format("Cannot find plan guide '{0}' because it does not exist or you do not have permission.", lName));
            }
            if (lOperation == "DROP")
            {
                lGuide.Remove();
            }
            else
            {
                lGuide.SetAttributeValue("Disabled", lOperation == "DISABLE");
                lGuide.SetAttributeValue("Modified", DateTime.Now);
            }
            return NewTable();
        }
        #endregion
    }
    #endregion
}
