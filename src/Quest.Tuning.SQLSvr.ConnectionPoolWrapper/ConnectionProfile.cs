using System.Linq;

namespace Quest.Tuning.SQLSvr.ConnectionPoolWrapper
{
    #region Versions and editions
    /// <summary>SQL Server versions by major version number; SQLAzure: a cloud database (engine edition 5 or 6).</summary>
    public enum DBVersions
    {
        Unknown = 0,
        SQL2000 = 8,
        SQL90 = 9,
        SQL100 = 10,
        SQL110 = 11,
        SQL120 = 12,
        SQL130 = 13,
        SQL140 = 14,
        SQL150 = 15,
        SQL160 = 16,
        SQLAzure = 100
    }

    public enum DBEditions
    {
        Unknown = 0,
        SQLSvrStandard = 1,
        SQLSvrEnterprise = 2,
        SQLSvrExpress = 3,
        SQLSvrAzure = 4
    }

    /// <summary>Groups of versions: SQLSvr2000; SQLServer2005 (2005 or older); SQLSvrCloudDatabase (Azure);
    /// SQLAzure2005 (Azure, or 2005 or older).</summary>
    public enum DBVersionCategories
    {
        SQLSvr2000 = 0,
        SQLServer2005 = 1,
        SQLSvrCloudDatabase = 2,
        SQLAzure2005 = 3
    }
    #endregion

    #region ConnectionProfile
    /// <summary>A connection profile: an ADO.NET connection string of the provider that TConnectionManager uses.</summary>
    public class ConnectionProfile
    {
        public ConnectionProfile(string aProfileString)
        {
            ProfileString = aProfileString;
        }

        public string ProfileString { get; set; }

        public override string ToString()
        {
            return TConnectionManager.ReverseConnectionString(ProfileString);
        }

        public static bool MatchVersionCategory(DBVersions aVersion, DBVersionCategories[] aCategories)
        {
            bool lOld = aVersion == DBVersions.SQL2000 || aVersion == DBVersions.SQL90;
            return aCategories.Any(c =>
                c == DBVersionCategories.SQLSvr2000 ? aVersion == DBVersions.SQL2000
                : c == DBVersionCategories.SQLServer2005 ? lOld
                : c == DBVersionCategories.SQLSvrCloudDatabase ? aVersion == DBVersions.SQLAzure
                : aVersion == DBVersions.SQLAzure || lOld);
        }
    }
    #endregion
}
