/*
 * Drives TPGEngine.ProcessCommand directly. The helpers wrap a session's XML for an action in a
 * Command element, collect every reply string in order, and read those replies back with
 * TXMLOperator and TSqlsvrCommon. Each test instance copies the whole sample data folder to a new
 * temp folder, points TSqlServerFactory at it and deletes it in Dispose, so writes by the engine
 * don't carry over between tests. The theory checks the connection layer, TDBAccessHelper and
 * TConnectionManager, against several sample servers.
 */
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
            // Copies every file, not only *.xml, because xUnit makes a fresh instance, and so a
            // fresh folder, for each test.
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
            // aName becomes the Name attribute and aAction chooses how the session is serialized.
            // Each reply the engine reports is appended to lMessages in the order it arrives.
            FEngine.ProcessCommand("<Command Name=\"" + aName + "\" Type=\"MSSQL\">" + new PGSessions(aSession).ToXML(aAction) + "</Command>", lMessages.Add);
            return lMessages;
        }

        /// <summary>A dispatched command: Wait, the content groups (as the controller reads them), Complete.</summary>
        private List<PGSession> Dispatch(A aAction, string aName, PGSession aSession)
        {
            List<string> lMessages = Run(aAction, aName, aSession);
            Assert.Equal(TMessageType.Wait, TXMLOperator.getMessageType(lMessages.First()));
            Assert.Equal(TMessageType.Complete, TXMLOperator.getMessageType(lMessages.Last()));
            // The content messages are the ones between the first (Wait) and the last (Complete);
            // with three replies, exactly one content group is left.
            List<string> lContent = lMessages.Skip(1).Take(lMessages.Count - 2).ToList();
            // Content groups carry the Error message type. IsErrorMessage returning null for each
            // one is what shows they hold a session result and not an exception.
            Assert.All(lContent, m => Assert.Equal(TMessageType.Error, TXMLOperator.getMessageType(m)));
            Assert.All(lContent, m => Assert.Null(TSqlsvrCommon.IsErrorMessage(m)));
            return lContent.Select(m => new PGSession(m)).ToList();
        }

        private PGSession Open(string aProfile, string aDatabase)
        {
            List<string> lReply = Run(A.PGNewSession, "PGNewSession", new PGSession { ConnectionProfile = aProfile, Database = aDatabase });
            // Opening a session yields exactly one reply; a non-null IsErrorMessage on it means
            // the open failed.
            Assert.Null(TSqlsvrCommon.IsErrorMessage(lReply.Single()));
            return new PGSessions(lReply).PGSessionList.Single();
        }

        private PGSession With(PGSession aSession, params string[] aGuides)
        {
            // Only the GroupID is copied, and the engine finds the open session by it. The
            // "closed" GroupID below, which matches no open session, gets "is not open".
            PGSession lSession = new PGSession { GroupID = aSession.GroupID };
            foreach (string lName in aGuides)
            {
                lSession.PlanGuides.Add(new PlanGuide { Name = lName });
            }
            return lSession;
        }
        #endregion

        [Fact]
        public void AWrongServerGivesTheFailureMessage()
        {
            // An unknown server answers the open with a single failure message, with no Wait or
            // Complete around it.
            Exception lError = TSqlsvrCommon.IsErrorMessage(Run(A.PGNewSession, "PGNewSession", new PGSession { ConnectionProfile = "Data Source=NOSUCHSERVER" }).Single());
            Assert.Contains("server was not found", lError.Message);

            PGSession lMigrate = With(Open(C_Prod, "SalesDB"), "PG_Customers_SQL");
            lMigrate.TargetConnectionProfile = "Data Source=NOSUCHSERVER";
            // A migrate to an unreachable target still ends with Complete, which Dispatch checks.
            // The failure shows up as the content session's Failed status and ErrorMessage.
            PGSession lFailed = Dispatch(A.PGMigratePlanGuide, "PGMigrate", lMigrate).Single();
            Assert.Equal(TSessionStatus.Failed, lFailed.Status);
            Assert.Contains("server was not found", lFailed.ErrorMessage);

            PGSession lClosed = Dispatch(A.PGEnableAllPlanGuides, "PGEnablePlanGuide", new PGSession { GroupID = "closed" }).Single();
            Assert.Equal(TSessionStatus.Failed, lClosed.Status);
            Assert.Contains("is not open", lClosed.ErrorMessage);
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
            // ReverseConnectionString reduces the full profile string back to just the server
            // name.
            Assert.Equal(aServer, TConnectionManager.ReverseConnectionString(lHelper.ProfileString));
            Assert.Contains(aServer, TConnectionManager.GetServerNames());
            // CheckConnection reports an unknown server by returning false rather than throwing.
            Assert.False(new TDBAccessHelper("Data Source=NOSUCHSERVER").CheckConnection());
        }
    }
}
