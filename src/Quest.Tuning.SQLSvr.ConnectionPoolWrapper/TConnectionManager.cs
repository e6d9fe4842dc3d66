/*
 * Keeps a small key/value store of parameters in an XML file and opens ADO.NET connections through
 * a provider factory chosen in configuration. Every parameter read and write goes through
 * LoadParameters under FParameterLock. LoadParameters caches the file in FParameters and reloads
 * it when SettingsFile points somewhere new. Each SetParameterValue rewrites the whole file. The
 * connection helpers treat a profile as a connection string parsed by the factory's builder, then
 * open it, test it, show it as a display name, or list servers on the network.
 */
using System;
using System.Collections.Generic;
using System.Configuration;
using System.Data;
using System.Data.Common;
using System.IO;
using System.Linq;
using System.Xml.Linq;
using Quest.Tuning.Preferences;

namespace Quest.Tuning.SQLSvr.ConnectionPoolWrapper
{
    /// <summary>The connections of the product and its saved parameters.</summary>
    public static class TConnectionManager
    {
        #region Parameters
        /// <summary>
        /// Guards both FParameters and FParametersFile; reads need it too, because LoadParameters
        /// can replace the dictionary.
        /// </summary>
        private static readonly object FParameterLock = new object();
        private static Dictionary<string, string> FParameters;

        /// <summary>The file that keeps the parameters between runs, in the user's application data folder.</summary>
        public static string SettingsFile { get; set; } = Path.Combine(
            Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), "Quest Software", "Plan Guide Manager", "Settings.xml");

        /// <summary>
        /// The enum key's ToString is the stored key; an unset key gives an empty string, the same
        /// as a key saved as empty.
        /// </summary>
        public static string GetStrParameterValue(TParaBase.SSParameterKey aKey)
        {
            lock (FParameterLock)
            {
                string value;
                return LoadParameters().TryGetValue(aKey.ToString(), out value) ? value : string.Empty;
            }
        }

        public static bool GetBolParameterValue(TParaBase.SSParameterKey aKey)
        {
            string value = GetStrParameterValue(aKey);
            // Only exactly "T" or "True" in any letter case counts as true: "true" gives true,
            // while "t", "1" and a missing key give false.
            return value == "T" || string.Equals(value, bool.TrueString, StringComparison.OrdinalIgnoreCase);
        }

        public static void SetParameterValue(TParaBase.SSParameterKey aKey, string aValue)
        {
            lock (FParameterLock)
            {
                // A null value is stored as an empty string, so the saved file and later reads
                // never hold null.
                LoadParameters()[aKey.ToString()] = aValue ?? string.Empty;
                Directory.CreateDirectory(Path.GetDirectoryName(SettingsFile));
                // Writes every cached parameter, not just this one, as Parameter elements with a
                // Key attribute under one Parameters root; FParameters is current because of the
                // LoadParameters call above.
                new XElement("Parameters", FParameters.Select(p => new XElement("Parameter", new XAttribute("Key", p.Key), p.Value)))
                    .Save(SettingsFile);
            }
        }

        private static Dictionary<string, string> LoadParameters()
        {
            // Comparing with the path the cache came from means that assigning SettingsFile
            // switches to the new file on the next access.
            if (FParameters == null || FParametersFile != SettingsFile)
            {
                FParametersFile = SettingsFile;
                // A missing file gives an empty store; ToDictionary throws on two elements with
                // the same Key or on an element without a Key attribute.
                FParameters = File.Exists(SettingsFile)
                    ? XElement.Load(SettingsFile).Elements("Parameter").ToDictionary(e => (string)e.Attribute("Key"), e => e.Value)
                    : new Dictionary<string, string>();
            }
            return FParameters;
        }

        /// <summary>
        /// The SettingsFile value that FParameters was loaded from.
        /// </summary>
        private static string FParametersFile;
        #endregion

        #region Connections
        /// <summary>appSettings key naming the ADO.NET provider: an invariant name registered in
        /// system.data/DbProviderFactories, or a factory type, assembly-qualified. Default: System.Data.SqlClient.</summary>
        public const string C_ProviderSetting = "SqlClientProvider";
        /// <summary>
        /// Resolved once by the Factory getter and kept until the setter replaces it.
        /// </summary>
        private static DbProviderFactory FFactory;

        /// <summary>The provider factory that the setting names; tests may set another.</summary>
        public static DbProviderFactory Factory
        {
            get
            {
                if (FFactory == null)
                {
                    string lName = ConfigurationManager.AppSettings[C_ProviderSetting];
                    lName = string.IsNullOrEmpty(lName) ? "System.Data.SqlClient" : lName;
                    // A name with a comma is taken as a type name; if no such type loads, GetType
                    // returns null and the name falls through to DbProviderFactories.
                    // "System.Data.SqlClient" has no comma and goes straight there.
                    Type lType = lName.Contains(",") ? Type.GetType(lName, false) : null;
                    FFactory = lType != null
                        ? (DbProviderFactory)lType.GetField("Instance").GetValue(null)
                        : DbProviderFactories.GetFactory(lName);
                }
                return FFactory;
            }
            set { FFactory = value; }
        }

        public static DbConnectionStringBuilder ParseProfile(string aConnectionProfile)
        {
            // The base DbProviderFactory returns null here, so providers that have no builder of
            // their own get the generic one.
            DbConnectionStringBuilder lBuilder = Factory.CreateConnectionStringBuilder() ?? new DbConnectionStringBuilder();
            lBuilder.ConnectionString = aConnectionProfile ?? "";
            return lBuilder;
        }

        /// <summary>An open connection of the profile; on aDatabase when given, else the profile's own.</summary>
        public static DbConnection OpenConnection(string aConnectionProfile, string aDatabase)
        {
            DbConnectionStringBuilder lBuilder = ParseProfile(aConnectionProfile);
            if (!string.IsNullOrEmpty(aDatabase))
            {
                // For the SQL Server builder "Database" and "Initial Catalog" are synonyms; for
                // the generic builder they are separate keys, and removing one keeps two database
                // entries out of the string.
                lBuilder.Remove("Database");
                lBuilder["Initial Catalog"] = aDatabase;
            }
            DbConnection lConnection = Factory.CreateConnection();
            lConnection.ConnectionString = lBuilder.ConnectionString;
            try
            {
                lConnection.Open();
            }
            catch
            {
                // Disposes a connection that failed to open and rethrows the same exception, so
                // callers only ever receive an open connection, which they must dispose.
                lConnection.Dispose();
                throw;
            }
            return lConnection;
        }

        /// <summary>True when a connection of the profile opens.</summary>
        public static bool CheckConnProfile(string aConnectionProfile)
        {
            try
            {
                // The connection is closed at once; any failure, including a malformed profile
                // thrown by ParseProfile, gives false.
                using (OpenConnection(aConnectionProfile, null))
                {
                    return true;
                }
            }
            catch (Exception)
            {
                return false;
            }
        }

        public static bool IsConnected(string[] aConnectionProfiles)
        {
            // Stops at the first profile that fails; an empty array gives true.
            return aConnectionProfiles.All(CheckConnProfile);
        }

        /// <summary>The profile's display name: the server, and the login when it is not Windows authentication.</summary>
        public static string ReverseConnectionString(string aConnectionProfile)
        {
            DbConnectionStringBuilder lBuilder = ParseProfile(aConnectionProfile);
            // lValue gives the value under key k when it is not empty, otherwise the value under
            // the synonym s, otherwise "". For example, "Data Source=db1;User ID=sa" gives "db1
            // (sa)", and "Server=db1;Integrated Security=true" gives "db1".
            Func<string, string, string> lValue = (k, s) =>
            {
                object lFound;
                return lBuilder.TryGetValue(k, out lFound) && !string.IsNullOrEmpty(Convert.ToString(lFound))
                    ? Convert.ToString(lFound) : lBuilder.TryGetValue(s, out lFound) ? Convert.ToString(lFound) : "";
            };
            string lServer = lValue("Data Source", "Server");
            string lUser = lValue("User ID", "UID");
            return string.IsNullOrEmpty(lUser) ? lServer : lServer + " (" + lUser + ")";
        }

        /// <summary>The servers that the provider finds on the network.</summary>
        public static List<string> GetServerNames()
        {
            List<string> lNames = new List<string>();
            // A provider without a data source enumerator gives an empty list.
            if (Factory.CanCreateDataSourceEnumerator)
            {
                foreach (DataRow lRow in Factory.CreateDataSourceEnumerator().GetDataSources().Rows)
                {
                    string lInstance = Convert.ToString(lRow["InstanceName"]);
                    // A default instance has no InstanceName, and Convert.ToString of DBNull is
                    // "", so server HOST gives "HOST". Server HOST with instance SQL1 gives
                    // "HOST\SQL1".
                    lNames.Add(lRow["ServerName"] + (string.IsNullOrEmpty(lInstance) ? "" : "\\" + lInstance));
                }
            }
            return lNames;
        }
        #endregion
    }
}
