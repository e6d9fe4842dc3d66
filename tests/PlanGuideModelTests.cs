/*
 * Tests of the plan guide model in four areas: the command XML a session produces for each
 * controller action, parsing of server group XML into sessions and guides, how result sessions
 * update, remove or detach a session's guides, and how PlanGuideCommon judges file paths. The
 * Guide helper builds minimal guides, and the Command helper serializes one session and hands back
 * its Group element. Most assertions therefore read a single command.
 */
using System;
using System.IO;
using System.Linq;
using System.Xml.Linq;
using Quest.Tuning.SQLSvr.ConnectionPoolWrapper;
using Quest.Tuning.SQLSvr.PlanGuide;
using Xunit;

namespace PlanGuideManager.Tests
{
    public class PlanGuideModelTests
    {
        /// <summary>
        /// Builds a guide whose ID is its name plus "Id", so "pg1" and "pg2" get the distinct IDs
        /// "pg1Id" and "pg2Id". The query defaults to "SELECT 1", with SQL scope and no batch,
        /// which is enough for the name- and text-based matching the tests rely on.
        /// </summary>
        private static PlanGuide Guide(string aName, string aQuery = "SELECT 1", TScopeType aScope = TScopeType.SQL, string aBatch = null)
        {
            return new PlanGuide { ID = aName + "Id", Name = aName, QueryText = aQuery, ScopeType = aScope, ScopeBatch = aBatch };
        }

        /// <summary>
        /// Wraps the session in a one-element PGSessions, serializes it for the given action and
        /// parses the text back. It returns the root's first Group child, or null if none is
        /// written, so absent elements show up as null further down.
        /// </summary>
        private static XElement Command(PGSession aSession, TMgrPlanGuideUItoControllerAction aAction)
        {
            return XElement.Parse(new PGSessions(aSession).ToXML(aAction)).Element("Group");
        }

        [Fact]
        public void SessionCommandsCarryWhatTheEngineReads()
        {
            var session = new PGSession { GroupID = "7", ConnectionProfile = "Data Source=S1", Database = "Sales", GroupName = "S1" };
            XElement create = Command(session, TMgrPlanGuideUItoControllerAction.PGNewSession);
            // The session's GroupID, not its GroupName, becomes the Group's Name attribute.
            Assert.Equal("7", (string)create.Attribute("Name"));
            Assert.Equal("Data Source=S1", (string)create.Element("ConnectionProfile"));
            Assert.Equal("Sales", (string)create.Element("Database"));
            // Only the create command carries the connection profile. A modify of the same session
            // omits it.
            Assert.Null(Command(session, TMgrPlanGuideUItoControllerAction.PGModifySession).Element("ConnectionProfile"));

            session.PlanGuides.Add(Guide("pg1"));
            // Enable and disable both list the session's guides. The Enabled attribute follows the
            // action, "True" or "False", for the same unchanged guide.
            XElement enable = Command(session, TMgrPlanGuideUItoControllerAction.PGEnablePlanGuide).Element("PlanGuides").Element("PlanGuide");
            Assert.Equal("True", (string)enable.Attribute("Enabled"));
            Assert.Equal("pg1", (string)enable.Element("PlanGuideName"));
            Assert.Equal("False", (string)Command(session, TMgrPlanGuideUItoControllerAction.PGDisablePlanGuide).Descendants("PlanGuide").Single().Attribute("Enabled"));

            session.TargetFileName = "/tmp/a.qsosspg";
            // Exporting all writes the literal "All" as the selection. The single-guide export
            // checked next writes no selection element at all.
            XElement exportAll = Command(session, TMgrPlanGuideUItoControllerAction.PGExportAllPlanGuides);
            Assert.Equal("/tmp/a.qsosspg", (string)exportAll.Element("TargetFileName"));
            Assert.Equal("All", (string)exportAll.Element("SelectedPlanGuideIDs"));
            Assert.Null(Command(session, TMgrPlanGuideUItoControllerAction.PGExportPlanGuide).Element("SelectedPlanGuideIDs"));

            session.SourceFileName = "/tmp/b.qsosspg";
            session.ActionForExistingPG = TActionForExistPGS.Replace;
            session.BackupExistingPGs = "/tmp/backup.qsosspg";
            // Import carries the source file, the existing-guide choice as its enum name and the
            // backup path, but no PlanGuides list.
            XElement import = Command(session, TMgrPlanGuideUItoControllerAction.PGImportPlanGuide);
            Assert.Equal("/tmp/b.qsosspg", (string)import.Element("SourceFileName"));
            Assert.Equal("Replace", (string)import.Element("ActionForExistingPG"));
            Assert.Equal("/tmp/backup.qsosspg", (string)import.Element("BackupExistingPGs"));
            Assert.Null(import.Element("PlanGuides"));
            // Delete also carries the backup path set for import.
            Assert.Equal("/tmp/backup.qsosspg", (string)Command(session, TMgrPlanGuideUItoControllerAction.PGDeletePlanGuide).Element("BackupExistingPGs"));

            session.TargetConnectionProfile = "Data Source=S2";
            session.TargetDatabase = "Hr";
            session.BackupExistingPGsForTarget = "/tmp/target.qsosspg";
            // Migrating all carries the target connection, database and target backup path, plus
            // the same "All" selection as exporting all.
            XElement migrateAll = Command(session, TMgrPlanGuideUItoControllerAction.PGMigrateAllPlanGuide);
            Assert.Equal("Data Source=S2", (string)migrateAll.Element("TargetConnectionProfile"));
            Assert.Equal("Hr", (string)migrateAll.Element("TargetDatabase"));
            Assert.Equal("All", (string)migrateAll.Element("SelectedPlanGuideIDs"));
            Assert.Equal("/tmp/target.qsosspg", (string)migrateAll.Element("BackupExistingPGsForTarget"));
            Assert.Null(Command(session, TMgrPlanGuideUItoControllerAction.PGMigratePlanGuide).Element("SelectedPlanGuideIDs"));

            // Switching the guide to object scope makes the script command carry schema and
            // object. The object goes into an element spelled ScopeObjName.
            session.PlanGuides[0].ScopeType = TScopeType.OBJECT;
            session.PlanGuides[0].ScopeSchema = "dbo";
            session.PlanGuides[0].ScopeObjectName = "uspOrders";
            XElement script = Command(session, TMgrPlanGuideUItoControllerAction.PGGetPlanGuideDLLScript).Descendants("PlanGuide").Single();
            Assert.Equal("dbo", (string)script.Element("ScopeSchema"));
            Assert.Equal("uspOrders", (string)script.Element("ScopeObjName"));
            XElement details = Command(session, TMgrPlanGuideUItoControllerAction.PGGetPlanGuideDetails).Descendants("PlanGuide").Single();
            // Details asks for three sections in one comma-separated attribute and sends the
            // guide's query text as Statement.
            Assert.Equal("FormatSQL,Plan,DDLScript", (string)details.Attribute("Section"));
            Assert.Equal("SELECT 1", (string)details.Element("Statement"));
        }

        [Fact]
        public void ServerGroupFillsSessionAndPlanGuides()
        {
            // Builds a session straight from one server Group string and checks how each attribute
            // and element maps onto session and guide properties.
            var session = new PGSession(
                "<Group Name='3' Status='Success' Backup='2'><SessionName>S1</SessionName><Database>Sales</Database>" +
                "<LastModifiedDate>2026-01-02T03:04:05</LastModifiedDate><TotalPlanGuides>1</TotalPlanGuides><PlanGuides>" +
                "<PlanGuide ID='65' Enabled='false' IsValid='False' ValidStatus='ValidError' Status='Validated'><PlanGuideName>pg1</PlanGuideName>" +
                "<Statement><![CDATA[SELECT * FROM t WHERE a < 1]]></Statement><ScopeType>OBJECT</ScopeType><ScopSchema/>" +
                "<ScopeObjName>uspOrders</ScopeObjName><Hints>OPTION (MAXDOP 1)</Hints><CreateDate>2025-05-06T07:08:09</CreateDate>" +
                "<Message>Invalid object</Message></PlanGuide></PlanGuides></Group>");
            // The Name attribute fills GroupID, and Status and Backup are parsed into an enum and
            // an integer.
            Assert.Equal("3", session.GroupID);
            Assert.Equal(TSessionStatus.Success, session.Status);
            Assert.Equal(2, session.Backup);
            Assert.Equal(1, session.TotalPlanGuides);
            Assert.Equal(new DateTime(2026, 1, 2, 3, 4, 5), session.ModifyDT);
            PlanGuide pg = session.PlanGuides.Single();
            Assert.Equal("65", pg.ID);
            // Enabled='false' in lower case maps to TPGEnabled.False just as IsValid='False' does,
            // and IsEnable follows Enable.
            Assert.Equal(TPGEnabled.False, pg.Enable);
            Assert.False(pg.IsEnable);
            Assert.Equal(TPGEnabled.False, pg.IsValid);
            // The ValidStatus attribute fills ValidteStatus, while the Status attribute fills
            // Status separately.
            Assert.Equal(TPlanGuideStatus.ValidError, pg.ValidteStatus);
            Assert.Equal(TPlanGuideStatus.Validated, pg.Status);
            // The statement is wrapped in CDATA, so the '<' comes back as plain text.
            Assert.Equal("SELECT * FROM t WHERE a < 1", pg.QueryText);
            Assert.Equal(TScopeType.OBJECT, pg.ScopeType);
            Assert.Equal("uspOrders", pg.ScopeObjectName);
            Assert.Equal(new DateTime(2025, 5, 6, 7, 8, 9), pg.CreateDate);
            Assert.Equal("Invalid object", pg.Message);
        }

        [Fact]
        public void SessionsSkipErrorGroupsAndMergeById()
        {
            // Two responses both contain group '1', so they merge into one session. SessionName
            // comes from the first response and Database from the second. Group '2' is flagged
            // MessageType='Error' and produces no session.
            var sessions = new PGSessions(new[]
            {
                "<Groups><Group Name='1'><SessionName>A</SessionName><PlanGuides><PlanGuide><PlanGuideName>pg1</PlanGuideName></PlanGuide></PlanGuides></Group>" +
                "<Group Name='2' MessageType='Error'><SessionName>B</SessionName></Group></Groups>",
                "<Groups><Group Name='1'><Database>Sales</Database><PlanGuides><PlanGuide><PlanGuideName>pg2</PlanGuideName></PlanGuide></PlanGuides></Group></Groups>"
            }.ToList());
            PGSession session = sessions.PGSessionList.Single();
            Assert.Equal("A", session.GroupName);
            Assert.Equal("Sales", session.Database);
            // The guides of the merged group are appended in response order.
            Assert.Equal(new[] { "pg1", "pg2" }, session.PlanGuides.Select(p => p.Name));
            // Lookup by ID returns the very instance held in the list, and null for the skipped
            // error group.
            Assert.Same(session, sessions.GetPGSessionById("1"));
            Assert.Null(sessions.GetPGSessionById("2"));
        }

        [Fact]
        public void ResultsUpdateTheSessionsPlanGuides()
        {
            // Each result session is matched against this three-guide session by guide name.
            var session = new PGSession();
            foreach (string name in new[] { "pg1", "pg2", "pg3" })
            {
                session.PlanGuides.Add(Guide(name));
            }
            // pg2 starts disabled, so the status update can be seen to keep that state when its
            // result reports a failed enable.
            session.PlanGuides[1].Enable = TPGEnabled.False;

            var status = new PGSession();
            status.PlanGuides.Add(new PlanGuide { Name = "pg1", Enable = TPGEnabled.False, Status = TPlanGuideStatus.Disabled, Message = "disabled" });
            status.PlanGuides.Add(new PlanGuide { Name = "pg2", Enable = TPGEnabled.True, Status = TPlanGuideStatus.EnError, Message = "failed" });
            // pg1 takes the result's Enable value. pg2's result says enabled but carries EnError,
            // so its Enable stays False. It takes the EnError status, and the failure message
            // lands in MessageList.
            session.UpdateAllPlanGuideStatus(status);
            Assert.Equal(TPGEnabled.False, session.PlanGuides[0].Enable);
            Assert.Equal(TPGEnabled.False, session.PlanGuides[1].Enable);
            Assert.Equal(TPlanGuideStatus.EnError, session.PlanGuides[1].Status);
            Assert.Equal("failed", session.PlanGuides[1].MessageList.Single().Message);

            var valid = new PGSession();
            valid.PlanGuides.Add(new PlanGuide { Name = "pg1", IsValid = TPGEnabled.True, ValidteStatus = TPlanGuideStatus.Validated });
            valid.PlanGuides.Add(new PlanGuide { Name = "pg3", IsValid = TPGEnabled.True, Status = TPlanGuideStatus.ValidError, Message = "no access" });
            // pg1's Validated result sets IsValid True. pg1 ends with exactly one MessageList
            // entry after both updates.
            session.UpdatePlanGuidesIsValid(valid);
            Assert.Equal(TPGEnabled.True, session.PlanGuides[0].IsValid);
            Assert.Single(session.PlanGuides[0].MessageList);
            // pg3's result says valid, but its Status is ValidError, so IsValid stays None and
            // only the message is taken.
            Assert.Equal(TPGEnabled.None, session.PlanGuides[2].IsValid);
            Assert.Equal("no access", session.PlanGuides[2].Message);

            var deleted = new PGSession();
            deleted.PlanGuides.Add(new PlanGuide { Name = "pg1", Status = TPlanGuideStatus.Deleted });
            deleted.PlanGuides.Add(new PlanGuide { Name = "pg2", Status = TPlanGuideStatus.DelError, Message = "in use" });
            // A Deleted result removes pg1. The DelError result keeps pg2 in place with its
            // message. The surviving guides keep their order.
            session.DeleteSessionPlanGuide(deleted);
            Assert.Equal(new[] { "pg2", "pg3" }, session.PlanGuides.Select(p => p.Name));
            Assert.Equal("in use", session.PlanGuides[0].Message);
        }

        [Fact]
        public void DetachFindsOtherGuidesOfTheSameQueryText()
        {
            // Of the five candidates, only pg2 shares the query text, has SQL scope, and has a
            // batch equal to that text. pg1 is the guide being deleted, pg3's batch differs, pg4
            // is object-scoped and pg5's text differs.
            var toDelete = new PGSession();
            toDelete.PlanGuides.Add(Guide("pg1", "SELECT a"));
            var all = new PGSession();
            all.PlanGuides.Add(Guide("pg1", "SELECT a"));
            all.PlanGuides.Add(Guide("pg2", "SELECT a", TScopeType.SQL, "SELECT a"));
            all.PlanGuides.Add(Guide("pg3", "SELECT a", TScopeType.SQL, "SELECT a; SELECT b"));
            all.PlanGuides.Add(Guide("pg4", "SELECT a", TScopeType.OBJECT));
            all.PlanGuides.Add(Guide("pg5", "SELECT c"));

            // The related guides are returned in a new session and are also appended to the
            // session they were found for.
            PGSession related = toDelete.DetachSameQueryTextPlanGuide(all);

            Assert.Equal(new[] { "pg2" }, related.PlanGuides.Select(p => p.Name));
            Assert.Equal(new[] { "pg1", "pg2" }, toDelete.PlanGuides.Select(p => p.Name));
        }

        [Fact]
        public void PathChecksAnswerEachFault()
        {
            // Each path fault maps to its own result: an empty path gives a warning, and a missing
            // extension or a NUL character gives an error whose message names the cause.
            string message;
            Assert.Equal(PathValidateResult.WarnPopWarnWindow, PlanGuideCommon.CheckDirectoryAndFileNameInvalid("", CheckDirectory.Write, out message));
            // Trailing separator trimmed so the NUL case below can add exactly one separator by
            // hand.
            string folder = Path.GetTempPath().TrimEnd(Path.DirectorySeparatorChar);
            Assert.Equal(PathValidateResult.ErrorPopErrorWindow, PlanGuideCommon.CheckDirectoryAndFileNameInvalid(Path.Combine(folder, "guides"), CheckDirectory.Write, out message));
            Assert.Contains("extension", message);
            Assert.Equal(PathValidateResult.ErrorPopErrorWindow, PlanGuideCommon.CheckDirectoryAndFileNameInvalid(folder + Path.DirectorySeparatorChar + "a\0b.qsosspg", CheckDirectory.Write, out message));
            Assert.Contains("invalid", message);
            // A well-formed path in the temp folder passes for both write and read checks.
            Assert.Equal(PathValidateResult.NoErrorWarn, PlanGuideCommon.CheckDirectoryAndFileNameInvalid(Path.Combine(folder, "guides.qsosspg"), CheckDirectory.Write, out message));
            Assert.Equal(PathValidateResult.NoErrorWarn, PlanGuideCommon.CheckDirectoryAndFileNameInvalid(Path.Combine(folder, "guides.qsosspg"), CheckDirectory.Read, out message));
        }
    }
}
