using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Quest.Tuning.Common;
using Quest.Tuning.SQLSvr.Business.Common;
using Quest.Tuning.SQLSvr.ConnectionPoolWrapper;
using Quest.Tuning.SQLSvr.Common;
using Quest.Tuning.SQLSvr.PGEngine;
using Quest.Tuning.SQLSvr.PlanGuide;
using SqlServerStandIn;
using Xunit;
using A = Quest.Tuning.SQLSvr.PlanGuide.TMgrPlanGuideUItoControllerAction;

namespace PlanGuideManager.Tests
{
    /// <summary>The engine through its entry, as TPGEng calls it, on a copy of the sample servers.</summary>
    public class EngineTests : IDisposable
    {
        private const string C_Prod = "Data Source=SQLPROD01;Integrated Security=True";
        private readonly string FFolder = Path.Combine(Path.GetTempPath(), "pgengine-" + Guid.NewGuid().ToString("N"));
        private readonly TPGEngine FEngine = new TPGEngine();

        public EngineTests()
        {
            Directory.CreateDirectory(FFolder);
            foreach (string lFile in Directory.GetFiles(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "data")))
            {
                File.Copy(lFile, Path.Combine(FFolder, Path.GetFileName(lFile)));
            }
            TSqlServerFactory.DataFolder = FFolder;
        }

        public void Dispose()
        {
            Directory.Delete(FFolder, true);
        }

        #region Helpers
        private List<string> Run(A aAction, string aName, PGSession aSession)
        {
            List<string> lMessages = new List<string>();
            FEngine.ProcessCommand("<Command Name=\"" + aName + "\" Type=\"MSSQL\">" + new PGSessions(aSession).ToXML(aAction) + "</Command>", lMessages.Add);
            return lMessages;
        }

        /// <summary>A dispatched command: Wait, the content groups (as the controller reads them), Complete.</summary>
        private List<PGSession> Dispatch(A aAction, string aName, PGSession aSession)
        {
            List<string> lMessages = Run(aAction, aName, aSession);
            Assert.Equal(TMessageType.Wait, TXMLOperator.getMessageType(lMessages.First()));
            Assert.Equal(TMessageType.Complete, TXMLOperator.getMessageType(lMessages.Last()));
            List<string> lContent = lMessages.Skip(1).Take(lMessages.Count - 2).ToList();
            Assert.All(lContent, m => Assert.Equal(TMessageType.Error, TXMLOperator.getMessageType(m)));
            Assert.All(lContent, m => Assert.Null(TSqlsvrCommon.IsErrorMessage(m)));
            return lContent.Select(m => new PGSession(m)).ToList();
        }

        private PGSession Open(string aProfile, string aDatabase)
        {
            List<string> lReply = Run(A.PGNewSession, "PGNewSession", new PGSession { ConnectionProfile = aProfile, Database = aDatabase });
            Assert.Null(TSqlsvrCommon.IsErrorMessage(lReply.Single()));
            return new PGSessions(lReply).PGSessionList.Single();
        }

        private PGSession With(PGSession aSession, params string[] aGuides)
        {
            PGSession lSession = new PGSession { GroupID = aSession.GroupID };
            foreach (string lName in aGuides)
            {
                lSession.PlanGuides.Add(new PlanGuide { Name = lName });
            }
            return lSession;
        }

        private Dictionary<string, PlanGuide> List(PGSession aSession)
        {
            return Dispatch(A.PGListPlanGuides, "PGListPlanGuides", With(aSession)).Single().PlanGuides.ToDictionary(g => g.Name);
        }

        private static Dictionary<string, TPlanGuideStatus> Results(List<PGSession> aContent)
        {
            Assert.All(aContent, s => Assert.Single(s.PlanGuides));
            return aContent.ToDictionary(s => s.PlanGuides[0].Name, s => s.PlanGuides[0].Status);
        }
        #endregion

        [Fact]
        public void ListEnableValidateAndScript()
        {
            PGSession lSession = Open(C_Prod, "SalesDB");
            Dictionary<string, PlanGuide> lGuides = List(lSession);
            Assert.Equal(5, lGuides.Count);
            Assert.Equal(TScopeType.TEMPLATE, lGuides["PG_OrdersByDate_Template"].ScopeType);
            Assert.Equal("usp_GetOrdersByCustomer", lGuides["PG_GetOrders_Recompile"].ScopeObjectName);
            Assert.Equal(new DateTime(2023, 3, 14, 9, 12, 0), lGuides["PG_GetOrders_Recompile"].CreateDate);
            Assert.False(lGuides["PG_TopProducts_MaxDop"].IsEnable);

            Assert.Equal(TPlanGuideStatus.Enabled, Results(Dispatch(A.PGEnablePlanGuide, "PGEnablePlanGuide", With(lSession, "PG_TopProducts_MaxDop")))["PG_TopProducts_MaxDop"]);
            Assert.True(List(lSession)["PG_TopProducts_MaxDop"].IsEnable);
            Assert.Equal(TPlanGuideStatus.EnError, Results(Dispatch(A.PGEnablePlanGuide, "PGEnablePlanGuide", With(lSession, "PG_Nothing")))["PG_Nothing"]);

            List<PlanGuide> lValid = Dispatch(A.PGValidateAllPlanGuides, "PGValidatePlanGuide", With(lSession)).Select(s => s.PlanGuides[0]).ToList();
            Assert.Equal(5, lValid.Count);
            PlanGuide lBroken = lValid.Single(g => g.IsValid == TPGEnabled.False);
            Assert.Equal("PG_ArchiveOrders_Hash", lBroken.Name);
            Assert.Equal(TPlanGuideStatus.Validated, lBroken.ValidteStatus);
            Assert.Contains("does not exist", lBroken.Message);

            PGSession lAsk = With(lSession);
            lAsk.PlanGuides.Add(new PlanGuide { Name = "PG_GetOrders_Recompile", ScopeSchema = "dbo", ScopeObjectName = "usp_GetOrdersByCustomer" });
            PGSession lScript = new PGSessions(Run(A.PGGetPlanGuideDLLScript, "PGGetPlanGuideObjDLLScript", lAsk)).PGSessionList.Single();
            Assert.StartsWith("CREATE PROCEDURE dbo.usp_GetOrdersByCustomer", lScript.PlanGuides[0].ScopeObjectScript);
        }

        [Fact]
        public void ExportThenImportWithSkipAndReplace()
        {
            PGSession lSession = Open(C_Prod, "SalesDB");
            PGSession lExport = With(lSession);
            lExport.TargetFileName = Path.Combine(FFolder, "sales.qsosspg");
            List<PGSession> lExported = Dispatch(A.PGExportAllPlanGuides, "PGExport", lExport);
            Assert.Equal(5, lExported[0].TotalPlanGuides);
            Assert.Empty(lExported[0].PlanGuides);
            Assert.All(Results(lExported.Skip(1).ToList()).Values, s => Assert.Equal(TPlanGuideStatus.Exported, s));

            PGSession lQA = Open(C_Prod, "SalesDB_QA");
            PGSession lImport = With(lQA);
            lImport.SourceFileName = lExport.TargetFileName;
            lImport.ActionForExistingPG = TActionForExistPGS.Skip;
            Dictionary<string, TPlanGuideStatus> lSkip = Results(Dispatch(A.PGImportPlanGuide, "PGImport", lImport).Skip(1).ToList());
            Assert.Equal(TPlanGuideStatus.Skipped, lSkip["PG_Customers_SQL"]);
            Assert.Equal(TPlanGuideStatus.Imported, lSkip["PG_GetOrders_Recompile"]);
            Assert.Equal(TPlanGuideStatus.ImpError, lSkip["PG_TopProducts_MaxDop"]);
            Assert.Equal("OPTION (MAXDOP 2)", List(lQA)["PG_Customers_SQL"].Hints);

            lImport.ActionForExistingPG = TActionForExistPGS.Replace;
            lImport.BackupExistingPGs = Path.Combine(FFolder, "qa-backup.sql");
            List<PGSession> lReplace = Dispatch(A.PGImportPlanGuide, "PGImport", lImport);
            Assert.Equal(3, lReplace[0].Backup);
            Assert.Equal(TPlanGuideStatus.Replaced, Results(lReplace.Skip(1).ToList())["PG_Customers_SQL"]);
            Assert.Contains("OPTION (MAXDOP 2)", File.ReadAllText(lImport.BackupExistingPGs));
            Assert.Equal("OPTION (OPTIMIZE FOR UNKNOWN)", List(lQA)["PG_Customers_SQL"].Hints);
        }

        [Fact]
        public void MigrateToTheSecondServer()
        {
            PGSession lMigrate = With(Open(C_Prod, "SalesDB"), "PG_GetOrders_Recompile", "PG_TopProducts_MaxDop");
            lMigrate.TargetConnectionProfile = "Data Source=SQLDEV02;Integrated Security=True";
            lMigrate.TargetDatabase = "SalesDB";
            lMigrate.ActionForExistingPG = TActionForExistPGS.Replace;
            lMigrate.BackupExistingPGsForTarget = Path.Combine(FFolder, "dev-backup.sql");
            List<PGSession> lResult = Dispatch(A.PGMigrateAllPlanGuide, "PGMigrate", lMigrate);
            Assert.Equal(2, lResult[0].TotalPlanGuides);
            Assert.Equal(1, lResult[0].Backup);
            Dictionary<string, TPlanGuideStatus> lStatus = Results(lResult.Skip(1).ToList());
            Assert.Equal(TPlanGuideStatus.Migrated, lStatus["PG_GetOrders_Recompile"]);
            Assert.Equal(TPlanGuideStatus.Replaced, lStatus["PG_TopProducts_MaxDop"]);
            Dictionary<string, PlanGuide> lDev = List(Open(lMigrate.TargetConnectionProfile, "SalesDB"));
            Assert.Equal("OPTION (MAXDOP 1)", lDev["PG_TopProducts_MaxDop"].Hints);
            Assert.False(lDev["PG_TopProducts_MaxDop"].IsEnable);
        }

        [Fact]
        public void AWrongServerGivesTheFailureMessage()
        {
            Exception lError = TSqlsvrCommon.IsErrorMessage(Run(A.PGNewSession, "PGNewSession", new PGSession { ConnectionProfile = "Data Source=NOSUCHSERVER" }).Single());
            Assert.Contains("server was not found", lError.Message);

            PGSession lMigrate = With(Open(C_Prod, "SalesDB"), "PG_Customers_SQL");
            lMigrate.TargetConnectionProfile = "Data Source=NOSUCHSERVER";
            PGSession lFailed = Dispatch(A.PGMigratePlanGuide, "PGMigrate", lMigrate).Single();
            Assert.Equal(TSessionStatus.Failed, lFailed.Status);
            Assert.Contains("server was not found", lFailed.ErrorMessage);
        }

        [Theory]
        [InlineData("SQLPROD01", DBVersions.SQL150, DBEditions.SQLSvrEnterprise)]
        [InlineData("SQLEXPRESS01", DBVersions.SQL150, DBEditions.SQLSvrExpress)]
        [InlineData("contoso.database.windows.net", DBVersions.SQLAzure, DBEditions.SQLSvrAzure)]
        [InlineData("SQLLEGACY05", DBVersions.SQL90, DBEditions.SQLSvrStandard)]
        public void TheConnectionLayerTellsVersionAndEdition(string aServer, DBVersions aVersion, DBEditions aEdition)
        {
            TDBAccessHelper lHelper = new TDBAccessHelper("Data Source=" + aServer + ";Integrated Security=True");
            Assert.Equal(aVersion, lHelper.SQLSvrVersion);
            Assert.Equal(aEdition, lHelper.SQLSvrEditions);
            Assert.Equal("master", lHelper.CurrentDatabase);
            Assert.Contains("master", lHelper.GetDatabaseList());
            Assert.Equal(aServer, TConnectionManager.ReverseConnectionString(lHelper.ProfileString));
            Assert.Contains(aServer, TConnectionManager.GetServerNames());
            Assert.False(new TDBAccessHelper("Data Source=NOSUCHSERVER").CheckConnection());
        }
    }
}
