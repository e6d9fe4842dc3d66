/*
 * Answers plan guide commands given as command XML, sending each answer back through a callback.
 * Synchronous commands (sessions and scope object scripts) send one Groups message per command.
 * Dispatched commands send Wait, then one or more content groups for each session group, then
 * Complete. Sessions live in one static table shared by every engine instance and guarded by its
 * own lock. Each command finds its session there and reaches SQL Server through a new
 * PGMgrDBAccessHelper built from the session's profile and database.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Linq;
using System.Xml;
using System.Xml.Linq;
using Quest.Tuning.SQLSvr.Common;

namespace Quest.Tuning.SQLSvr.PGEngine
{
    #region TPGEngine
    /// <summary>
    /// The plan guide engine (QTPGLib.dll) that TPGEng loads. It takes the command XML of TPlanGuideController
    /// (&lt;Command Name=".." Type="MSSQL"&gt;&lt;Groups&gt;&lt;Group Name="{session}"&gt;..) and answers through aReturnMessage:
    /// a synchronous command with one &lt;Groups&gt; message (or &lt;Error&gt;); a dispatched one with Wait, content groups
    /// typed Error (one plan guide each for per-guide results) and Complete.
    /// </summary>
    public class TPGEngine
    {
        #region Constants
        /// <summary>
        /// The framing messages that open and close every dispatched command, whatever its groups
        /// yield.
        /// </summary>
        private const string C_Wait = "<Message MessageType=\"Wait\" />";
        private const string C_Complete = "<Message MessageType=\"Complete\" />";
        private const string C_Success = "Success";
        private const string C_Status = "Status";
        #endregion

        /// <summary>
        /// Maps session ID to session. Being static, the table is shared across all TPGEngine
        /// instances. Every read and write locks the dictionary itself.
        /// </summary>
        private static readonly Dictionary<string, TPGEngineSession> FSessions = new Dictionary<string, TPGEngineSession>();

        /// <summary>
        /// Routes the command by its Name attribute. A command with no groups still gets its
        /// framing: an empty Groups answer, or Wait then Complete.
        /// </summary>
        public void ProcessCommand(string aCommandXml, Action<string> aReturnMessage)
        {
            XElement lCommand = null;
            try
            {
                // Malformed XML leaves lCommand null, so lName is null and the switch falls to the
                // default answer.
                lCommand = XElement.Parse(aCommandXml);
            }
            catch (XmlException)
            {
            }
            string lName = (string)lCommand?.Attribute("Name");
            List<XElement> lGroups = lCommand?.Element("Groups")?.Elements("Group").ToList() ?? new List<XElement>();
            switch (lName)
            {
                case "PGNewSession":
                case "PGModifySession":
                case "PGDeleteSession":
                case "PGGetPlanGuideObjDLLScript":
                    string lAnswer;
                    try
                    {
                        // Any group that throws replaces the whole answer with a single Error
                        // element, so no partial Groups result is sent.
                        lAnswer = new XElement("Groups", lGroups.Select(g => RunSync(lName, g)).ToList()).ToString();
                    }
                    catch (Exception e)
                    {
                        lAnswer = new XElement("Error", new XAttribute("MessageType", "Error"), e.Message).ToString();
                    }
                    aReturnMessage(lAnswer);
                    break;
                case "PGListPlanGuides":
                case "PGEnablePlanGuide":
                case "PGDisablePlanGuide":
                case "PGValidatePlanGuide":
                case "PGDeletePlanGuide":
                case "PGExport":
                case "PGImport":
                case "PGMigrate":
                    // RunDispatched catches failures inside its try and turns them into content
                    // groups, so later groups still run and Complete still follows them.
                    aReturnMessage(C_Wait);
                    foreach (XElement lGroup in lGroups)
                    {
                        RunDispatched(lName, lGroup, m => aReturnMessage(m.ToString()));
                    }
                    aReturnMessage(C_Complete);
                    break;
                default:
                    // An unknown command name, or unparsable XML, gets an empty Groups answer.
                    aReturnMessage("<Groups />");
                    break;
            }
        }

        #region Synchronous commands
        private static XElement RunSync(string aCommand, XElement aGroup)
        {
            string lId = (string)aGroup.Attribute("Name");
            string lDatabase = (string)aGroup.Element("Database");
            string lSessionName = (string)aGroup.Element("SessionName");
            // A group with no Name gets a fresh ID: a GUID in "N" format, 32 hex digits without
            // hyphens.
            if (aCommand == "PGNewSession")
            {
                TPGEngineSession lNew = new TPGEngineSession
                {
                    ID = string.IsNullOrEmpty(lId) ? Guid.NewGuid().ToString("N") : lId,
                    ConnectionProfile = (string)aGroup.Element("ConnectionProfile"),
                    Database = lDatabase,
                    Name = lSessionName,
                    Modified = DateTime.Now
                };
                // Opens and closes one connection to prove the profile and database work. If this
                // throws, the session is not stored and the caller gets Error.
                lNew.Helper().OpenConnection().Dispose();
                lock (FSessions)
                {
                    // The indexer replaces any session already held under the same ID.
                    FSessions[lNew.ID] = lNew;
                }
                return lNew.ToXml();
            }
            if (aCommand == "PGDeleteSession")
            {
                lock (FSessions)
                {
                    // A null ID becomes "", so Remove never sees a null key. Removing an unknown
                    // ID changes nothing and still reports Success.
                    FSessions.Remove(lId ?? "");
                }
                return Group(lId, C_Success);
            }
            // Every command below needs an open session; GetSession throws otherwise, which turns
            // the whole answer into Error.
            TPGEngineSession lSession = GetSession(lId);
            PGMgrDBAccessHelper lHelper = lSession.Helper();
            switch (aCommand)
            {
                case "PGModifySession":
                    // A new database is proven with a test connection before it is stored. An
                    // absent Database element keeps the old one.
                    if (lDatabase != null)
                    {
                        new PGMgrDBAccessHelper(lSession.ConnectionProfile) { CurrentDatabase = lDatabase }.OpenConnection().Dispose();
                        lSession.Database = lDatabase;
                    }
                    lSession.Name = lSessionName ?? lSession.Name;
                    lSession.Modified = DateTime.Now;
                    return lSession.ToXml();
                default:
                    // Reached by PGGetPlanGuideObjDLLScript, which scripts the scope object of
                    // each requested guide.
                    List<XElement> lGuides = aGroup.Descendants("PlanGuide").ToList();
                    // The database's guide list is loaded only when some requested guide lacks a
                    // scope object name, which is then looked up by guide name.
                    List<TPGInfo> lListed = lGuides.Any(e => string.IsNullOrEmpty((string)e.Element("ScopeObjName"))) ? Load(lHelper) : null;
                    return Group(lId, C_Success, new XElement("PlanGuides", lGuides.Select(e =>
                    {
                        TPGInfo g = TPGInfo.FromXml(e);
                        TPGInfo lFound = lListed == null ? null : Find(lListed, g.Name);
                        // Schema is filled before name on purpose: both test the guide's own name.
                        // If the lines were swapped, the schema test would see the name already
                        // filled and keep a null schema.
                        g.ScopeSchema = string.IsNullOrEmpty(g.ScopeObjName) ? lFound?.ScopeSchema : g.ScopeSchema;
                        g.ScopeObjName = string.IsNullOrEmpty(g.ScopeObjName) ? lFound?.ScopeObjName : g.ScopeObjName;
                        // When the name is still empty after the lookup, the found guide's object
                        // ID goes to Definition for its message.
                        return new XElement("PlanGuide", TPGInfo.El("PlanGuideName", g.Name), TPGInfo.El("ScopeSchema", g.ScopeSchema),
                            TPGInfo.El("ScopeObjName", g.ScopeObjName), TPGInfo.El("DDLScript", Definition(lHelper, g.ScopeSchema, g.ScopeObjName, lFound?.ScopeObjID)));
                    }).ToList()));
            }
        }

        /// <summary>The scope object's definition, or a comment saying that it is gone.</summary>
        private static string Definition(PGMgrDBAccessHelper aHelper, string aSchema, string aName, string aObjectID)
        {
            // An empty name skips the query. For a schema of dbo and an object P1 that the helper
            // does not find, the result reads "-- The scope object" with the quoted dbo and P1,
            // then "does not exist in database" with the quoted current database.
            string lDefinition = string.IsNullOrEmpty(aName) ? null : aHelper.GetObjectDefinition(aSchema, aName);
            return lDefinition ?? string.Format("-- The scope object {0} does not exist in database {1}.",
                string.IsNullOrEmpty(aName) ? "(object ID " + aObjectID + ")" : PGMgrDBAccessHelper.Quote(aSchema) + "." + PGMgrDBAccessHelper.Quote(aName),
                PGMgrDBAccessHelper.Quote(aHelper.CurrentDatabase));
        }
        #endregion

        #region Dispatched commands
        /// <summary>
        /// Sends the results of one session group through aSend. The requested names are read
        /// before the try so that the catch can report per guide.
        /// </summary>
        private static void RunDispatched(string aCommand, XElement aGroup, Action<XElement> aSend)
        {
            string lId = (string)aGroup.Attribute("Name");
            List<string> lNames = Requested(aGroup);
            try
            {
                // A missing session throws here and is reported by the catch.
                PGMgrDBAccessHelper lHelper = GetSession(lId).Helper();
                // All guides are read once per group. Every case below works from this snapshot,
                // not from live lookups.
                List<TPGInfo> lAll = Load(lHelper);
                // No named guide means act on every guide in the database. A group with no
                // PlanGuideName elements therefore targets all the loaded names.
                List<string> lTargets = lNames.Count > 0 ? lNames : lAll.Select(g => g.Name).ToList();
                switch (aCommand)
                {
                    case "PGListPlanGuides":
                        // Listing ignores the requested names and always returns the whole
                        // snapshot.
                        aSend(Content(lId, C_Success, new XElement("PlanGuides", lAll.Select(g => g.ToXml()))));
                        break;
                    case "PGEnablePlanGuide":
                    case "PGDisablePlanGuide":
                        bool lEnable = aCommand == "PGEnablePlanGuide";
                        foreach (string n in lTargets)
                        {
                            // PerGuide catches each guide's failure, so one failing guide does not
                            // stop the rest.
                            aSend(PerGuide(lId, n, lEnable ? "EnError" : "DisError", () =>
                            {
                                lHelper.ControlPlanGuide(lEnable ? "ENABLE" : "DISABLE", n);
                                return new object[] { new XAttribute(C_Status, lEnable ? "Enabled" : "Disabled"), new XAttribute("Enabled", lEnable ? "True" : "False") };
                            }));
                        }
                        break;
                    case "PGValidatePlanGuide":
                        foreach (string n in lTargets)
                        {
                            aSend(PerGuide(lId, n, "ValidError", () =>
                            {
                                // Validation needs the guide's ID, which comes from the snapshot.
                                // A name that is not there yields a ValidError carrying the
                                // NotFound message. No rows means valid; otherwise the first row's
                                // message column is reported.
                                DataTable lErrors = lHelper.ValidatePlanGuide((Find(lAll, n) ?? throw new InvalidOperationException(NotFound(n))).ID);
                                return new object[] { new XAttribute("IsValid", lErrors.Rows.Count == 0 ? "True" : "False"), new XAttribute("ValidStatus", "Validated"),
                                    new XAttribute(C_Status, "Validated"), lErrors.Rows.Count == 0 ? null : new XElement("Message", lErrors.Rows[0]["message"]) };
                            }));
                        }
                        break;
                    case "PGDeletePlanGuide":
                        // The backup is written before any drop and holds only requested guides
                        // that exist. If writing it throws, the catch reports the failure and
                        // nothing is dropped.
                        string lBackup = (string)aGroup.Element("BackupExistingPGs");
                        if (!string.IsNullOrEmpty(lBackup))
                        {
                            WriteFile(lBackup, lHelper.CurrentDatabase, lTargets.Select(n => Find(lAll, n)).Where(g => g != null));
                        }
                        foreach (string n in lTargets)
                        {
                            aSend(PerGuide(lId, n, "DelError", () =>
                            {
                                // The drop goes by name without checking the snapshot, so an
                                // unknown name fails in the database and is reported as DelError.
                                lHelper.ControlPlanGuide("DROP", n);
                                return new object[] { new XAttribute(C_Status, "Deleted") };
                            }));
                        }
                        break;
                    case "PGExport":
                        // Only guides found in the snapshot are written to the file, while
                        // TotalPlanGuides counts every requested name. Asking for A and B when
                        // only A exists writes one guide and reports a total of 2.
                        List<TPGInfo> lFound = lTargets.Select(n => Find(lAll, n)).Where(g => g != null).ToList();
                        WriteFile((string)aGroup.Element("TargetFileName"), lHelper.CurrentDatabase, lFound);
                        aSend(Content(lId, C_Success, new XElement("TotalPlanGuides", lTargets.Count)));
                        foreach (string n in lTargets)
                        {
                            // The found guide, passed as aState, adds its Enabled attribute. A
                            // guide that was not found carries none.
                            aSend(PerGuide(lId, n, "ExpError", () => new object[] { new XAttribute(C_Status, "Exported"),
                                new XElement("PlanGuideScript", (Find(lFound, n) ?? throw new InvalidOperationException(NotFound(n))).Script()) }, Find(lFound, n)));
                        }
                        break;
                    case "PGImport":
                        string lFile = (string)aGroup.Element("SourceFileName");
                        // A missing or unreadable file throws here and reaches the catch as a
                        // Failed group.
                        XElement lRoot = XDocument.Load(lFile).Root;
                        if (lRoot.Name != "PlanGuides")
                        {
                            throw new InvalidDataException("The file " + lFile + " holds no exported plan guides.");
                        }
                        // Import writes into the session's own database, so the target is the
                        // session itself. Guides read from a file have ID 0.
                        Apply(lId, lHelper, lRoot.Elements("PlanGuide").Select(TPGInfo.FromXml).ToList(), aGroup, "BackupExistingPGs", "Imported", "ImpError", true, aSend);
                        break;
                    case "PGMigrate":
                        // Migration builds its own helper from the target profile and database
                        // given in the group.
                        PGMgrDBAccessHelper lTarget = new PGMgrDBAccessHelper((string)aGroup.Element("TargetConnectionProfile"))
                        {
                            CurrentDatabase = (string)aGroup.Element("TargetDatabase")
                        };
                        // A requested name missing from the source becomes a guide with no
                        // statement, which Apply reports as MigError.
                        Apply(lId, lTarget, lTargets.Select(n => Find(lAll, n) ?? new TPGInfo { Name = n }).ToList(), aGroup,
                            "BackupExistingPGsForTarget", "Migrated", "MigError", false, aSend);
                        break;
                }
            }
            catch (Exception e)
            {
                // the screen reads per-guide results of these commands only: each requested guide carries the failure;
                // with no guide named (act on all), the group carries it
                string lError = aCommand == "PGDeletePlanGuide" ? "DelError" : aCommand == "PGEnablePlanGuide" ? "EnError"
                    : aCommand == "PGDisablePlanGuide" ? "DisError" : aCommand == "PGValidatePlanGuide" ? "ValidError" : null;
                // Only these four commands report per guide, and only when guides were named.
                // Every other case yields one Failed group with the message.
                if (lError != null && lNames.Count > 0)
                {
                    // The lambda rethrows e so that PerGuide records its message. Deleting A and B
                    // in a closed session sends two DelError groups, each saying the session is
                    // not open.
                    lNames.ForEach(n => aSend(PerGuide(lId, n, lError, () => throw e)));
                }
                else
                {
                    aSend(Content(lId, "Failed", new XElement("ErrorMessage", e.Message)));
                }
            }
        }

        /// <summary>Creates aGuides in aTarget's database: existing names skipped or replaced (backed up first). Each result carries
        /// the guide's state in the session's database: aTarget's when aTargetIsSession (import), else the source's (migrate).</summary>
        private static void Apply(string aId, PGMgrDBAccessHelper aTarget, List<TPGInfo> aGuides, XElement aGroup, string aBackupNode,
            string aDone, string aError, bool aTargetIsSession, Action<XElement> aSend)
        {
            // Names are compared with the guides already in the target, case-insensitively through
            // Find.
            List<TPGInfo> lExisting = Load(aTarget);
            // Only the exact text "Replace" replaces. Any other value, or none, skips existing
            // names.
            bool lReplace = (string)aGroup.Element("ActionForExistingPG") == "Replace";
            string lBackup = (string)aGroup.Element(aBackupNode);
            XAttribute lBackupCount = null;
            if (!string.IsNullOrEmpty(lBackup))
            {
                // Only guides that will really be replaced are backed up. The Backup attribute
                // counts them, 0 included, and is absent when no backup file is named.
                List<TPGInfo> lReplaced = lReplace ? aGuides.Select(g => Find(lExisting, g.Name)).Where(g => g != null).ToList() : new List<TPGInfo>();
                if (lReplaced.Count > 0)
                {
                    WriteFile(lBackup, aTarget.CurrentDatabase, lReplaced);
                }
                lBackupCount = new XAttribute("Backup", lReplaced.Count);
            }
            // The first content message carries the total, and the Backup count when one exists.
            aSend(Content(aId, C_Success, lBackupCount, new XElement("TotalPlanGuides", aGuides.Count)));
            foreach (TPGInfo g in aGuides)
            {
                // The lookup stays outside the lambda because the aState argument below needs lOld
                // too.
                TPGInfo lOld = Find(lExisting, g.Name);
                bool lExists = lOld != null;
                // A skipped import reports the guide kept in the session's database (lOld). Every
                // other case reports g: the guide written on import, or the source guide on
                // migrate.
                aSend(PerGuide(aId, g.Name, aError, () =>
                {
                    if (g.Statement == null)
                    {
                        throw new InvalidOperationException(NotFound(g.Name));
                    }
                    XElement lScript = new XElement("PlanGuideScript", g.Script());
                    // Even a skipped guide returns its script, plus a message saying why it was
                    // skipped.
                    if (lExists && !lReplace)
                    {
                        return new object[] { new XAttribute(C_Status, "Skipped"), lScript,
                            new XElement("Message", "A plan guide of this name exists in the target database: skipped.") };
                    }
                    if (lExists)
                    {
                        // An existing guide must be dropped before Create, since creating a guide
                        // under a name already in use is refused by the database.
                        aTarget.ControlPlanGuide("DROP", g.Name);
                    }
                    g.Create(aTarget);
                    return new object[] { new XAttribute(C_Status, lExists ? "Replaced" : aDone), lScript };
                }, aTargetIsSession && lExists && !lReplace ? lOld : g));
            }
        }

        /// <summary>A plan guide file (.qsosspg), as Export writes it and Import reads it; backups take it too.</summary>
        private static void WriteFile(string aFile, string aDatabase, IEnumerable<TPGInfo> aGuides)
        {
            // Writes the same root that PGImport checks for, stamped with the database and a
            // round-trip timestamp. Save replaces any existing file.
            new XDocument(new XElement("PlanGuides", new XAttribute("Database", aDatabase),
                new XAttribute("ExportDate", TPGInfo.Date(DateTime.Now)), aGuides.Select(g => g.ToXml()))).Save(aFile);
        }
        #endregion

        #region Helpers
        private static TPGEngineSession GetSession(string aId)
        {
            lock (FSessions)
            {
                TPGEngineSession lSession;
                // The null test comes first because Dictionary.TryGetValue throws on a null key.
                if (aId == null || !FSessions.TryGetValue(aId, out lSession))
                {
                    throw new InvalidOperationException("The plan guide session '" + aId + "' is not open.");
                }
                return lSession;
            }
        }

        private static List<TPGInfo> Load(PGMgrDBAccessHelper aHelper)
        {
            // One TPGInfo per row that the helper returns, in the same order.
            return aHelper.GetPlanGuides().Rows.Cast<DataRow>().Select(TPGInfo.FromRow).ToList();
        }

        private static TPGInfo Find(List<TPGInfo> aGuides, string aName)
        {
            // Matching is ordinal and case-insensitive, and the first match wins, so "PG1" finds
            // "pg1".
            return aGuides.FirstOrDefault(g => string.Equals(g.Name, aName, StringComparison.OrdinalIgnoreCase));
        }

        private static List<string> Requested(XElement aGroup)
        {
            // Blank or missing PlanGuideName values are dropped, so a group holding only such
            // entries acts on all guides.
            return aGroup.Descendants("PlanGuide").Select(e => (string)e.Element("PlanGuideName")).Where(n => !string.IsNullOrEmpty(n)).ToList();
        }

        private static string NotFound(string aName) => "Cannot find plan guide '" + aName + "' in the database.";

        /// <summary>
        /// A null ID becomes an empty Name attribute. Null items in aContent are ignored by
        /// XElement.
        /// </summary>
        private static XElement Group(string aId, string aStatus, params object[] aContent)
        {
            return new XElement("Group", new XAttribute("Name", aId ?? ""), new XAttribute(C_Status, aStatus), aContent);
        }

        /// <summary>A content message of a dispatched command: a group typed Error (see TSqlsvrCommon.IsErrorMessage).</summary>
        private static XElement Content(string aId, string aStatus, params object[] aContent)
        {
            // Every content message is wrapped by Group, so it shares the Name and Status
            // attributes of synchronous answers.
            return Group(aId, aStatus, new XAttribute("MessageType", "Error"), aContent);
        }

        /// <summary>A content group with the result of aWork on one plan guide; an exception gives aErrorStatus and its message.
        /// aState, when given, is the guide whose enabled state the result carries.</summary>
        private static XElement PerGuide(string aId, string aName, string aErrorStatus, Func<object[]> aWork, TPGInfo aState = null)
        {
            // The group's Status is always Success, even when the work throws. The guide's own
            // result, error or not, sits on its PlanGuide element.
            object[] lResult;
            try
            {
                lResult = aWork();
            }
            catch (Exception e)
            {
                // ValidStatus is added only for validation errors; the null it gets otherwise adds
                // nothing.
                lResult = new object[] { new XAttribute(C_Status, aErrorStatus), new XElement("Message", e.Message),
                    aErrorStatus == "ValidError" ? new XAttribute("ValidStatus", aErrorStatus) : null };
            }
            XAttribute lEnabled = aState == null ? null : new XAttribute("Enabled", aState.Enabled ? "True" : "False");
            // Builds Group, then PlanGuides, then one PlanGuide holding the result attributes and
            // elements, the optional Enabled attribute and the name.
            return Content(aId, C_Success, new XElement("PlanGuides", new XElement("PlanGuide", lResult, lEnabled, new XElement("PlanGuideName", aName))));
        }
        #endregion
    }
    #endregion

    #region TPGEngineSession
    /// <summary>
    /// An open session: the connection profile and database that each new helper uses, its display
    /// name and the time it last changed. It is stored in the engine's shared table under its ID.
    /// </summary>
    internal class TPGEngineSession
    {
        public string ID;
        public string ConnectionProfile;
        public string Database;
        public string Name;
        public DateTime Modified;

        /// <summary>
        /// A new helper on every call, so a database changed by PGModifySession applies to every
        /// later command.
        /// </summary>
        public PGMgrDBAccessHelper Helper()
        {
            return new PGMgrDBAccessHelper(ConnectionProfile) { CurrentDatabase = Database };
        }

        public XElement ToXml()
        {
            // Same shape as the engine's Group answers, with Status fixed to Success. Null values
            // leave out their elements.
            return new XElement("Group", new XAttribute("Name", ID), new XAttribute("Status", "Success"), TPGInfo.El("ConnectionProfile", ConnectionProfile),
                TPGInfo.El("Database", Database), TPGInfo.El("SessionName", Name), TPGInfo.El("LastModifiedDate", TPGInfo.Date(Modified)));
        }
    }
    #endregion

    #region TPGInfo
    /// <summary>A plan guide as sys.plan_guides gives it; its XML is that of PlanGuide.FillDataFromXml (and of the export file).</summary>
    internal class TPGInfo
    {
        /// <summary>
        /// Read from the database; guides read from XML keep 0.
        /// </summary>
        public int ID;
        public string Name;
        public string Statement;
        public string ScopeType;
        public string ScopeBatch;
        public string Parameters;
        public string Hints;
        public string ScopeSchema;
        public string ScopeObjName;
        public string ScopeObjType;
        public string ScopeObjID;
        /// <summary>
        /// Defaults to enabled, so a guide built with only a name counts as enabled.
        /// </summary>
        public bool Enabled = true;
        public DateTime? Created;
        public DateTime? Modified;

        /// <summary>
        /// Reads one row of the helper's plan guide list. Text and date columns turn DBNull into
        /// null. Enabled is the inverse of is_disabled.
        /// </summary>
        public static TPGInfo FromRow(DataRow aRow)
        {
            Func<string, string> lStr = c => aRow[c] is DBNull ? null : Convert.ToString(aRow[c]);
            Func<string, DateTime?> lDate = c => aRow[c] is DBNull ? (DateTime?)null : Convert.ToDateTime(aRow[c]);
            return new TPGInfo
            {
                ID = Convert.ToInt32(aRow["plan_guide_id"]),
                Name = lStr("name"),
                Statement = lStr("query_text"),
                ScopeType = lStr("scope_type_desc"),
                ScopeBatch = lStr("scope_batch"),
                Parameters = lStr("parameters"),
                Hints = lStr("hints"),
                ScopeSchema = lStr("scope_schema"),
                ScopeObjName = lStr("scope_object_name"),
                ScopeObjType = lStr("scope_object_type"),
                ScopeObjID = lStr("scope_object_id"),
                Enabled = !Convert.ToBoolean(aRow["is_disabled"]),
                Created = lDate("create_date"),
                Modified = lDate("modify_date")
            };
        }

        /// <summary>
        /// ID, scope object type and scope object ID are not read and keep their defaults. Only an
        /// Enabled attribute of exactly "False" disables the guide, so a missing attribute means
        /// enabled.
        /// </summary>
        public static TPGInfo FromXml(XElement aGuide)
        {
            Func<string, string> lStr = n => (string)aGuide.Element(n);
            return new TPGInfo
            {
                Name = lStr("PlanGuideName"),
                Statement = lStr("Statement"),
                ScopeType = lStr("ScopeType"),
                ScopeBatch = lStr("ScopeBatch"),
                Parameters = lStr("Parameters"),
                Hints = lStr("Hints"),
                ScopeSchema = lStr("ScopeSchema"),
                ScopeObjName = lStr("ScopeObjName"),
                Enabled = (string)aGuide.Attribute("Enabled") != "False"
            };
        }

        /// <summary>
        /// Null fields are left out as elements by El; ID and Enabled are always written as
        /// attributes.
        /// </summary>
        public XElement ToXml()
        {
            return new XElement("PlanGuide", new XAttribute("ID", ID), new XAttribute("Enabled", Enabled ? "True" : "False"),
                El("PlanGuideName", Name), El("Statement", Statement), El("ScopeType", ScopeType), El("ScopeBatch", ScopeBatch),
                El("Parameters", Parameters), El("Hints", Hints), El("CreateDate", Date(Created)), El("ModifyDate", Date(Modified)),
                El("ScopeObjName", ScopeObjName), El("ScopeSchema", ScopeSchema), El("ScopeObjID", ScopeObjID), El("ScopeObjType", ScopeObjType));
        }

        /// <summary>@module_or_batch: schema.object for OBJECT, the batch for SQL, NULL for TEMPLATE.</summary>
        private string Module => ScopeType == "OBJECT" ? (ScopeObjName == null ? null : ScopeSchema + "." + ScopeObjName) : ScopeType == "SQL" ? ScopeBatch : null;

        /// <summary>
        /// Creation and disabling are two separate calls, so a disabled guide briefly exists
        /// enabled in between.
        /// </summary>
        public void Create(PGMgrDBAccessHelper aHelper)
        {
            aHelper.CreatePlanGuide(Name, Statement, ScopeType, Module, Parameters, Hints);
            if (!Enabled)
            {
                aHelper.ControlPlanGuide("DISABLE", Name);
            }
        }

        /// <summary>The T-SQL that creates the plan guide as it stands.</summary>
        public string Script()
        {
            // Doubles single quotes inside an N'' literal, so it's becomes N'it''s'; a null
            // becomes the bare word NULL.
            Func<string, string> lLit = s => s == null ? "NULL" : "N'" + s.Replace("'", "''") + "'";
            return "EXEC sp_create_plan_guide @name = " + lLit(Name) + ", @stmt = " + lLit(Statement) + ", @type = " + lLit(ScopeType)
                + ", @module_or_batch = " + lLit(Module) + ", @params = " + lLit(Parameters) + ", @hints = " + lLit(Hints) + ";"
                + (Enabled ? "" : Environment.NewLine + "EXEC sp_control_plan_guide @operation = N'DISABLE', @name = " + lLit(Name) + ";");
        }

        /// <summary>
        /// A null value gives a null element, which XElement constructors skip, so the tag is left
        /// out.
        /// </summary>
        public static XElement El(string aName, object aValue) => aValue == null ? null : new XElement(aName, aValue);

        /// <summary>
        /// Round-trip format keeps the kind: a UTC time ends in Z, a local time carries its offset.
        /// </summary>
        public static string Date(DateTime? aDate) => aDate == null ? null : XmlConvert.ToString(aDate.Value, XmlDateTimeSerializationMode.RoundtripKind);
    }
    #endregion
}
