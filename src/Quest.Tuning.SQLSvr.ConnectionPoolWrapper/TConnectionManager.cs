using System;
using System.Collections.Generic;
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
        private static readonly object FParameterLock = new object();
        private static Dictionary<string, string> FParameters;

        /// <summary>The file that keeps the parameters between runs, in the user's application data folder.</summary>
        public static string SettingsFile { get; set; } = Path.Combine(
            Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), "Quest Software", "Plan Guide Manager", "Settings.xml");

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
            return value == "T" || string.Equals(value, bool.TrueString, StringComparison.OrdinalIgnoreCase);
        }

        public static void SetParameterValue(TParaBase.SSParameterKey aKey, string aValue)
        {
            lock (FParameterLock)
            {
                LoadParameters()[aKey.ToString()] = aValue ?? string.Empty;
                Directory.CreateDirectory(Path.GetDirectoryName(SettingsFile));
                new XElement("Parameters", FParameters.Select(p => new XElement("Parameter", new XAttribute("Key", p.Key), p.Value)))
                    .Save(SettingsFile);
            }
        }

        private static Dictionary<string, string> LoadParameters()
        {
            if (FParameters == null || FParametersFile != SettingsFile)
            {
                FParametersFile = SettingsFile;
                FParameters = File.Exists(SettingsFile)
                    ? XElement.Load(SettingsFile).Elements("Parameter").ToDictionary(e => (string)e.Attribute("Key"), e => e.Value)
                    : new Dictionary<string, string>();
            }
            return FParameters;
        }

        private static string FParametersFile;
        #endregion
    }
}
