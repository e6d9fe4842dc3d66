/*
 * Holds one plan guide session: its connection settings, the parameters for each request, and a
 * bindable list of PlanGuide items. ToXml turns the session into a command-specific "Group"
 * request, and FillDataFromXml reads a "Group" reply back into the same fields. A session parsed
 * from a reply is then passed to the update, delete or merge methods of the session already held.
 * Those methods match plan guides through PlanGuide.Equals and copy results, status and message
 * rows across. PlanGuideResult only carries counters. Parameter is a pair of strings that raises
 * change notifications.
 */
using System;
using System.IO;
using System.Text;
using System.ComponentModel;
using System.Xml;
using System.Collections.Generic;
using Quest.Tuning.Common;
using Quest.Tuning.Preferences;
using Quest.Tuning.SQLSvr.Business.Common;
using Quest.Tuning.SQLSvr.Common;
using Quest.Tuning.SQLSvr.ConnectionPoolWrapper;

namespace Quest.Tuning.SQLSvr.PlanGuide
{
    #region PGSession
    /// <summary>
    /// Implements IGroup through GroupName, GroupID and CloneWithoutJobs; GroupID is the session ID
    /// and is the only value Equals compares.
    /// </summary>
    public class PGSession : IGroup
    {
        /// <summary>
        /// Written as the SelectedPlanGuideIDs value for export-all and migrate-all requests,
        /// whatever SelectedPlanGuideIDs holds.
        /// </summary>
        private const string C_All = "All";
        private const string C_Split = ",";

        private string FSessionName;
        private string FSessionID;
        private string FDescription;
        private string FConnectionProfile;
        private string FDatabase;
        private string FErrorMessage;
        private int FFilterSelectIndex;
        private string FFilterCondition;
        private string FGridFilterString;
        private bool FIsDoFilter;

        private string FTargetFileName;
        private string FSelectedPlanGuideIDs;
        private string FSourceFileName;
        private TActionForExistPGS FActionForExistingPG;
        private string FBackupExistingPGs;
        private string FTargetConnectionProfile;
        private string FTargetDatabase;
        private string FBackupExistingPGsForTarget;
        private DateTime FModifyTime;
        /// <summary>
        /// Has no public setter; it changes only through the "Status" attribute in FillDataFromXml
        /// or through UpdateSessionBaseInfo.
        /// </summary>
        private TSessionStatus FStatus;
        /// <summary>
        /// Created empty by Init. Lookups in it go through Contains and IndexOf, so PlanGuide
        /// equality decides what counts as a duplicate.
        /// </summary>
        private BindingList<PlanGuide> FPlanGuides;
        /// <summary>
        /// Init never creates this queue, so it stays null until assigned directly or copied in by
        /// UpdateSessionBaseInfo.
        /// </summary>
        private Queue<TNextAction> FNextActions;
        private List<string> FReceivePlanGuideNameFromLab;
        private string FReceivePlanGuideDBFromLab;
        private int FTotalPlanGuides;
        private TDBAccessHelper FDBPGHelper;
        /// <summary>
        /// Starts at -1 from Init and is overwritten only by a "Backup" attribute on the Group
        /// element.
        /// </summary>
        private int FBackup;

        public int Backup
        {
            get { return FBackup; }
            set { FBackup = value; }
        }

        private string FDefaultExportDictory = string.Empty;
        public string TargetFileName
        {
            get { return FTargetFileName; }
            set { FTargetFileName = value; }
        }

        public bool IsDoFilter
        {
            get { return FIsDoFilter; }
            set { FIsDoFilter = value; }
        }

        public int TotalPlanGuides
        {
            get { return FTotalPlanGuides; }
            set { FTotalPlanGuides = value; }
        }

        public TDBAccessHelper DBPGHelper
        {
            get { return FDBPGHelper; }
            set { FDBPGHelper = value; }
        }

        /// <summary>
        /// The getter reads the stored preference on every call. The setter compares against that
        /// stored value and writes only when it differs, so assigning the same path again does not
        /// rewrite the preference.
        /// </summary>
        public string DefaultExportDictory
        {
            get { return TConnectionManager.GetStrParameterValue(TParaBase.SSParameterKey.ExportColDefineKey); }
            set
            {
                if (DefaultExportDictory != value)
                {
                    FDefaultExportDictory = value;
                    TConnectionManager.SetParameterValue(TParaBase.SSParameterKey.ExportColDefineKey, FDefaultExportDictory);
                }
            }
        }

        private string FDefaultBackUpDictory = string.Empty;
        /// <summary>
        /// Works like DefaultExportDictory, but against the plan guide backup path preference.
        /// </summary>
        public string DefaultBackUpDictory
        {
            get { return TConnectionManager.GetStrParameterValue(TParaBase.SSParameterKey.PGBackUpPath); }
            set
            {
                if (DefaultBackUpDictory != value)
                {
                    FDefaultBackUpDictory = value;
                    TConnectionManager.SetParameterValue(TParaBase.SSParameterKey.PGBackUpPath, FDefaultBackUpDictory);
                }
            }
        }

        public int FilterSelectIndex
        {
            get { return FFilterSelectIndex; }
            set { FFilterSelectIndex = value; }
        }

        public string FilterCondition
        {
            get { return FFilterCondition; }
            set { FFilterCondition = value; }
        }

        public string GridFilterString
        {
            get { return FGridFilterString; }
            set { FGridFilterString = value; }
        }

        public string SelectedPlanGuideIDs
        {
            get { return FSelectedPlanGuideIDs; }
            set { FSelectedPlanGuideIDs = value; }
        }

        public string SourceFileName
        {
            get { return FSourceFileName; }
            set { FSourceFileName = value; }
        }

        public TActionForExistPGS ActionForExistingPG
        {
            get { return FActionForExistingPG; }
            set { FActionForExistingPG = value; }
        }

        public string BackupExistingPGs
        {
            get { return FBackupExistingPGs; }
            set { FBackupExistingPGs = value; }
        }

        public string TargetConnectionProfile
        {
            get { return FTargetConnectionProfile; }
            set { FTargetConnectionProfile = value; }
        }

        public string TargetDatabase
        {
            get { return FTargetDatabase; }
            set { FTargetDatabase = value; }
        }

        public string BackupExistingPGsForTarget
        {
            get { return FBackupExistingPGsForTarget; }
            set { FBackupExistingPGsForTarget = value; }
        }

        public string GroupName
        {
            get { return FSessionName; }
            set { FSessionName = value; }
        }

        public string GroupID
        {
            get { return FSessionID; }
            set { FSessionID = value; }
        }

        public string ErrorMessage
        {
            get { return FErrorMessage; }
            set { FErrorMessage = value; }
        }

        public string Description
        {
            get { return FDescription; }
            set { FDescription = value; }
        }

        public DateTime ModifyDT
        {
            get { return FModifyTime; }
            set { FModifyTime = value; }
        }

        public string ConnectionProfile
        {
            get { return FConnectionProfile; }
            set { FConnectionProfile = value; }
        }

        public string Database
        {
            get { return FDatabase; }
            set { FDatabase = value; }
        }

        public TSessionStatus Status
        {
            get { return FStatus; }
        }

        public BindingList<PlanGuide> PlanGuides
        {
            get { return FPlanGuides; }
            set { FPlanGuides = value; }
        }

        public Queue<TNextAction> NextActions
        {
            get { return FNextActions; }
            set { FNextActions = value; }
        }

        public List<string> ReceivePlanGuideNameFromLab
        {
            get { return FReceivePlanGuideNameFromLab; }
            set { FReceivePlanGuideNameFromLab = value; }
        }

        public string ReceivePlanGuideDBFromLab
        {
            get { return FReceivePlanGuideDBFromLab; }
            set { FReceivePlanGuideDBFromLab = value; }
        }

        /// <summary>
        /// Every session starts from Init defaults, which other methods treat as "not set": null
        /// strings, Unknow enums and PlanGuideCommon.DefaultDateTime.
        /// </summary>
        public PGSession()
        {
            Init();
        }
        /// <summary>
        /// Runs Init first and then overlays whatever the XML supplies, so elements the XML lacks
        /// keep their defaults.
        /// </summary>
        public PGSession(string aXml)
            : this()
        {
            FillDataFromXml(aXml);
        }

        /// <summary>
        /// Resets the request and session fields and replaces PlanGuides with a new empty list
        /// rather than clearing the old one. ErrorMessage, NextActions and DBPGHelper are left as
        /// they are.
        /// </summary>
        public void Init()
        {
            FSessionName = null;
            FSessionID = null;
            FDescription = null;
            FConnectionProfile = null;
            FDatabase = null;
            // UpdateSessionBaseInfo reads this sentinel as "no date" and will not copy it over a
            // real date.
            FModifyTime = PlanGuideCommon.DefaultDateTime;
            FStatus = TSessionStatus.Unknow;

            FPlanGuides = new BindingList<PlanGuide>();
            FTargetFileName = null;
            FSelectedPlanGuideIDs = null;
            FSourceFileName = null;
            // Unknow is the "not set" value. ToXml omits the ActionForExistingPG node while it
            // holds, and UpdateSessionBaseInfo does not copy it.
            FActionForExistingPG = TActionForExistPGS.Unknow;
            FBackupExistingPGs = null;
            FTargetConnectionProfile = null;
            FTargetDatabase = null;
            FBackupExistingPGsForTarget = null;
            FTotalPlanGuides = 0;
            FFilterSelectIndex = 1;
            
            FFilterCondition = string.Empty;
            FGridFilterString = string.Empty ;            
            IsDoFilter = false;
            FReceivePlanGuideDBFromLab = null;
            FReceivePlanGuideNameFromLab = null;
            FBackup = -1;


        }

        /// <summary>
        /// Compares only GroupID, so two sessions with the same ID are equal whatever their other
        /// fields or plan guides hold; two sessions whose IDs are both null are also equal.
        /// </summary>
        public override bool Equals(object aObj)
        {
            return (this.GroupID == ((PGSession)aObj).GroupID);
        }

        /// <summary>
        /// Always writes a "Group" root and adds the session ID as its Name attribute when set. The
        /// command then picks which fields and plan guides follow. For example, PGModifySession
        /// writes only Database and SessionName, and a command with no case here produces an empty
        /// Group element.
        /// </summary>
        public string ToXml(TMgrPlanGuideUItoControllerAction aCommand)
        {
            StringBuilder sb = new StringBuilder();
            using (XmlWriter wr = XmlWriter.Create(sb, TXMLOperator.InterWriteSettings))
            {
                // Start the document
                wr.WriteStartDocument();
                // Start the capture
                wr.WriteStartElement("Group");
                // FillDataFromXml reads this same attribute back into FSessionID, so the ID
                // survives a round trip.
                if (FSessionID != null)
                {
                    wr.WriteAttributeString("Name", FSessionID);
                }

                switch (aCommand)
                {
                    // Only the new-session request carries the connection profile; modify requests
                    // leave it out.
                    case TMgrPlanGuideUItoControllerAction.PGNewSession:
                        if (FConnectionProfile != null)
                        {
                            TXMLOperator.WriteNode(wr, "ConnectionProfile", FConnectionProfile, true);
                        }
                        if (FDatabase != null)
                        {
                            TXMLOperator.WriteNode(wr, "Database", FDatabase, true);
                        }
                        if (FSessionName != null)
                        {
                            TXMLOperator.WriteNode(wr, "SessionName", FSessionName, true);
                        }
                        break;
                    case TMgrPlanGuideUItoControllerAction.PGModifySession:
                        if (FDatabase != null)
                        {
                            TXMLOperator.WriteNode(wr, "Database", FDatabase, true);
                        }
                        if (FSessionName != null)
                        {
                            TXMLOperator.WriteNode(wr, "SessionName", FSessionName, true);
                        }
                        break;
                    // Delete requests send the plan guides together with the backup choice for the
                    // guides being removed.
                    case TMgrPlanGuideUItoControllerAction.PGDeletePlanGuide:
                    case TMgrPlanGuideUItoControllerAction.PGDeleteAllPlanGuides:
                        if (FPlanGuides != null)
                        {
                            wr.WriteStartElement("PlanGuides");
                            foreach (PlanGuide o in FPlanGuides)
                            {
                                // WriteRaw inserts the text unchanged, so each PlanGuide.ToXml
                                // result must already be a well-formed fragment; the writer
                                // neither escapes nor checks it.
                                wr.WriteRaw(o.ToXml(aCommand));
                            }
                            wr.WriteEndElement();
                        }
                        if (BackupExistingPGs != null)
                        {
                            TXMLOperator.WriteNode(wr, "BackupExistingPGs", FBackupExistingPGs, true);
                        }
                        break;
                    case TMgrPlanGuideUItoControllerAction.PGEnablePlanGuide:
                    case TMgrPlanGuideUItoControllerAction.PGDisablePlanGuide:
                    case TMgrPlanGuideUItoControllerAction.PGGetPlanGuideDetails:
                    case TMgrPlanGuideUItoControllerAction.PGEnableAllPlanGuides:
                    case TMgrPlanGuideUItoControllerAction.PGDisableAllPlanGuides:
                    case TMgrPlanGuideUItoControllerAction.PGValidateAllPlanGuides:
                    case TMgrPlanGuideUItoControllerAction.PGValidatePlanGuide:
                        if (FPlanGuides != null)
                        {
                            wr.WriteStartElement("PlanGuides");
                            foreach (PlanGuide o in FPlanGuides)
                            {
                                wr.WriteRaw(o.ToXml(aCommand));
                            }
                            wr.WriteEndElement();
                        }
                        break;
                    // Export-all sends the list together with a literal "All" selection; the
                    // single export below sends the list and no selection node.
                    case TMgrPlanGuideUItoControllerAction.PGExportAllPlanGuides:
                        if (FTargetFileName != null)
                        {
                            TXMLOperator.WriteNode(wr, "TargetFileName", FTargetFileName, true);
                        }

                        if (FPlanGuides != null)
                        {
                            wr.WriteStartElement("PlanGuides");
                            foreach (PlanGuide o in FPlanGuides)
                            {
                                wr.WriteRaw(o.ToXml(aCommand));
                            }
                            wr.WriteEndElement();
                        }
                        TXMLOperator.WriteNode(wr, "SelectedPlanGuideIDs", C_All, false);
                        break;
                    case TMgrPlanGuideUItoControllerAction.PGExportPlanGuide:
                        if (FTargetFileName != null)
                        {
                            TXMLOperator.WriteNode(wr, "TargetFileName", FTargetFileName, true);
                        }

                        if (FPlanGuides != null)
                        {
                            wr.WriteStartElement("PlanGuides");
                            foreach (PlanGuide o in FPlanGuides)
                            {
                                wr.WriteRaw(o.ToXml(aCommand));
                            }
                            wr.WriteEndElement();
                        }
                        break;
                    // Import requests carry no plan guides; they name a source file, what to do
                    // with existing guides, and the backup choice.
                    case TMgrPlanGuideUItoControllerAction.PGImportPlanGuide:
                        if (FSourceFileName != null)
                        {
                            TXMLOperator.WriteNode(wr, "SourceFileName", FSourceFileName, true);
                        }
                        if (FActionForExistingPG != TActionForExistPGS.Unknow)
                        {
                            TXMLOperator.WriteNode(wr, "ActionForExistingPG", FActionForExistingPG.ToString(), true);
                        }
                        if (FBackupExistingPGs != null)
                        {
                            TXMLOperator.WriteNode(wr, "BackupExistingPGs", FBackupExistingPGs, true);
                        }
                        break;
                    // Migration sends the target side only: target profile, database and
                    // BackupExistingPGsForTarget. BackupExistingPGs is not written here.
                    case TMgrPlanGuideUItoControllerAction.PGMigratePlanGuide:

                        if (FTargetConnectionProfile != null)
                        {
                            TXMLOperator.WriteNode(wr, "TargetConnectionProfile", FTargetConnectionProfile, true);
                        }
                        if (FTargetDatabase != null)
                        {
                            TXMLOperator.WriteNode(wr, "TargetDatabase", FTargetDatabase, true);
                        }
                        if (FPlanGuides != null)
                        {
                            wr.WriteStartElement("PlanGuides");
                            foreach (PlanGuide o in FPlanGuides)
                            {
                                wr.WriteRaw(o.ToXml(aCommand));
                            }
                            wr.WriteEndElement();
                        }
                       
                        if (FActionForExistingPG != TActionForExistPGS.Unknow)
                        {
                            TXMLOperator.WriteNode(wr, "ActionForExistingPG", FActionForExistingPG.ToString(), false);
                        }
                        if (FBackupExistingPGsForTarget != null)
                        {
                            TXMLOperator.WriteNode(wr, "BackupExistingPGsForTarget", FBackupExistingPGsForTarget, true);
                        }
                        break;

                    //// for all plan guide in migration
                    case TMgrPlanGuideUItoControllerAction.PGMigrateAllPlanGuide:
                        if (FTargetConnectionProfile != null)
                        {
                            TXMLOperator.WriteNode(wr, "TargetConnectionProfile", FTargetConnectionProfile, true);
                        }
                        if (FTargetDatabase != null)
                        {
                            TXMLOperator.WriteNode(wr, "TargetDatabase", FTargetDatabase, true);
                        }
                        if (FPlanGuides != null)
                        {
                            wr.WriteStartElement("PlanGuides");
                            foreach (PlanGuide o in FPlanGuides)
                            {
                                wr.WriteRaw(o.ToXml(aCommand));
                            }
                            wr.WriteEndElement();
                        }
                        TXMLOperator.WriteNode(wr, "SelectedPlanGuideIDs", C_All, false);
                        
                        if (FActionForExistingPG != TActionForExistPGS.Unknow)
                        {
                            TXMLOperator.WriteNode(wr, "ActionForExistingPG", FActionForExistingPG.ToString(), false);
                        }
                        if (FBackupExistingPGsForTarget != null)
                        {
                            TXMLOperator.WriteNode(wr, "BackupExistingPGsForTarget", FBackupExistingPGsForTarget, true);
                        }
                        break;
                    // Script requests send only the plan guides to script.
                    case TMgrPlanGuideUItoControllerAction.PGGetPlanGuideDLLScript:
                        if (FPlanGuides != null)
                        {
                            wr.WriteStartElement("PlanGuides");
                            foreach (PlanGuide o in FPlanGuides)
                            {
                                wr.WriteRaw(o.ToXml(aCommand));
                            }
                            wr.WriteEndElement();
                        }
                        break;
                }
                // end the capture:
                wr.WriteEndElement();
                // end the document
                wr.WriteEndDocument();
                // flush and close the writer
                wr.Close();
            }
            // The writer has been disposed by this point, so the builder holds the complete
            // document.
            return sb.ToString();
        }

        /// <summary>
        /// Does nothing if no "Group" node is found. Otherwise it visits every node after that
        /// point until the end of input and matches elements by name alone. Unknown elements are
        /// ignored, and a field whose element is absent keeps its current value.
        /// </summary>
        public void FillDataFromXml(string aXML)
        {
            using (StringReader sr = new StringReader(aXML))
            {
                using (XmlReader rd = XmlReader.Create(sr))
                {
                    // locate the start node
                    if (TXMLOperator.gotoNode(rd, "Group"))
                    {
                        // A do/while loop, so the Group element the reader already sits on is
                        // handled before the first Read moves past it.
                        do
                        {
                            // attempt to read the next node
                            rd.MoveToContent();
                            if (rd.NodeType == XmlNodeType.Element)
                            {
                                switch (rd.Name)
                                {
                                    case "Group":
                                        // Only the Name, Status and Backup attributes are used. An
                                        // unknown Status name makes Enum.Parse throw, and a
                                        // non-numeric Backup makes Convert.ToInt32 throw. Either
                                        // one stops the parse, and fields read before it stay set.
                                        while (rd.MoveToNextAttribute())
                                        {
                                            if (rd.Name == "Name")
                                            {
                                                FSessionID = rd.Value;
                                            }
                                            if (rd.Name == "Status")
                                            {
                                                FStatus = (TSessionStatus)(Enum.Parse(typeof(TSessionStatus), rd.Value));
                                            }
                                            if (rd.Name == "Backup")
                                            {
                                                FBackup = Convert.ToInt32(rd.Value);
                                            }
                                        } // while (rd.MoveToNextAttribute())
                                        break;
                                    case "SessionName":
                                        FSessionName = TXMLOperator.readNodeValue(rd);
                                        break;
                                    case "LastModifiedDate":
                                        FModifyTime = TXMLOperator.readNodeValueToDateTime(rd);
                                        break;
                                    case "ConnectionProfile":
                                        ConnectionProfile = TXMLOperator.readNodeValue(rd);
                                        break;
                                    case "Database":
                                        Database = TXMLOperator.readNodeValue(rd);
                                        break;
                                    case "Description":
                                        Description = TXMLOperator.readNodeValue(rd);
                                        break;
                                    case "ErrorMessage":
                                        ErrorMessage = TXMLOperator.readNodeValue(rd);
                                        break;
                                    case "TotalPlanGuides":
                                        // This reported count is stored apart from the PlanGuides
                                        // list, and nothing here keeps the two in step.
                                        TotalPlanGuides = Convert.ToInt32( TXMLOperator.readNodeValue(rd));
                                        break;
                                    case "PlanGuide":
                                        // Each PlanGuide element is built from its own subtree and
                                        // merged into the list, so a guide listed twice updates
                                        // one entry instead of adding a second.
                                        AddOrUpdatePlanGuide(new PlanGuide(TXMLOperator.readNodeTreeString(rd)));
                                        break;

                                } // switch (rd.Name)
                            }
                        } while (rd.Read());
                    }
                } // using (XmlReader rd = XmlReader.Create(sr))
            } // using (StringReader sr = new StringReader(aXML))
        }

        /// <summary>
        /// Changes this session's own plan guides, not those of aSession. aSession.Status is the
        /// same on every pass, so either every guide is switched or none is: to True for enable
        /// actions and False for disable actions. Any other action does nothing.
        /// </summary>
        public void EnableAllPlanGuides(PGSession aSession, TMgrPlanGuideUItoUIAction aAction)
        {
            switch (aAction)
            {
                case TMgrPlanGuideUItoUIAction.PG_Enable:
                case TMgrPlanGuideUItoUIAction.PG_EnableAll:
                    for (int i = 0; i < this.PlanGuides.Count; i++)
                    {
                        if (aSession.Status == TSessionStatus.Success)
                        {
                            this.PlanGuides[i].Enable = TPGEnabled.True;
                        }
                    }
                    break;
                case TMgrPlanGuideUItoUIAction.PG_Disable:
                case TMgrPlanGuideUItoUIAction.PG_DisableAll:
                    for (int i = 0; i < this.PlanGuides.Count; i++)
                    {
                        if (aSession.Status == TSessionStatus.Success)
                        {
                            this.PlanGuides[i].Enable = TPGEnabled.False;
                        }
                    }
                    break;
            }
        }

        /// <summary>
        /// For each returned guide, finds the first equal local guide, copies its Message and
        /// appends a numbered message row. Returned guides with no local match are skipped.
        /// </summary>
        public void AddPlanGuidesMessage(PGSession aSession)
        {
            for (int i = 0; i < aSession.PlanGuides.Count; i++)
            {
                for (int j = 0; j < this.PlanGuides.Count; j++)
                {
                    PlanGuideMessage o = new PlanGuideMessage();
                    if (this.PlanGuides[j].Equals(aSession.PlanGuides[i]))
                    {
                        this.PlanGuides[j].Message = aSession.PlanGuides[i].Message;
                        o.Message = aSession.PlanGuides[i].Message;
                        o.Status = aSession.PlanGuides[i].Status;
                        // Rows are numbered from 1 per plan guide. For example, a guide that
                        // already has 2 rows gets RowNum 3, and 3 % 2 gives FormatStyle 1, so the
                        // style alternates 1, 0, 1 down the list.
                        o.RowNum = this.PlanGuides[j].MessageList.Count + 1;
                        o.FormatStyle = o.RowNum % 2;
                        // Message is copied to the guide even when it is empty, but only a
                        // non-empty message adds a history row.
                        if (!string.IsNullOrEmpty(o.Message))
                        {
                            this.PlanGuides[j].MessageList.Add(o);
                        }
                        break;
                    }
                }
            }
        }

        /// <summary>
        /// Uses the same matching and row numbering as AddPlanGuidesMessage. A ValidError result
        /// leaves the previous IsValid and ValidteStatus in place but still records the error
        /// message.
        /// </summary>
        public void UpdatePlanGuidesIsValid(PGSession aSession)
        {
            for (int i = 0; i < aSession.PlanGuides.Count; i++)
            {
                for (int j = 0; j < this.PlanGuides.Count; j++)
                {
                    if (this.PlanGuides[j].Equals(aSession.PlanGuides[i]))
                    {
                        PlanGuideMessage o = new PlanGuideMessage();
                        if (aSession.PlanGuides[i].Status != TPlanGuideStatus.ValidError)
                        {
                            this.PlanGuides[j].IsValid = aSession.PlanGuides[i].IsValid;
                            this.PlanGuides[j].ValidteStatus = aSession.PlanGuides[i].ValidteStatus;
                        }
                        o.Message = aSession.PlanGuides[i].Message;
                        o.Status = aSession.PlanGuides[i].Status;
                        o.RowNum = this.PlanGuides[j].MessageList.Count + 1;
                        o.FormatStyle = o.RowNum % 2;
                        this.PlanGuides[j].Message = aSession.PlanGuides[i].Message;
                        if (!string.IsNullOrEmpty(o.Message))
                        {
                            this.PlanGuides[j].MessageList.Add(o);
                        }
                        break;
                    }
                }
            }
        }

        /// <summary>
        /// A returned EnError or DisError keeps the local Enable value, so a failed switch does not
        /// change what is shown. Status and Message are copied in every case.
        /// </summary>
        public void UpdateAllPlanGuideStatus(PGSession aSession)
        {
            for (int i = 0; i < aSession.PlanGuides.Count; i++)
            {
                for (int j = 0; j < this.PlanGuides.Count; j++)
                {
                    if (this.PlanGuides[j].Equals(aSession.PlanGuides[i]))
                    {
                        PlanGuideMessage o = new PlanGuideMessage();
                        if (aSession.PlanGuides[i].Status != TPlanGuideStatus.EnError && aSession.PlanGuides[i].Status != TPlanGuideStatus.DisError)
                        {
                            this.PlanGuides[j].Enable = aSession.PlanGuides[i].Enable;
                        }
                        o.Message = aSession.PlanGuides[i].Message;
                        o.Status = aSession.PlanGuides[i].Status;
                        o.RowNum = this.PlanGuides[j].MessageList.Count + 1;
                        o.FormatStyle = o.RowNum % 2;
                        this.PlanGuides[j].Message = aSession.PlanGuides[i].Message;
                        this.PlanGuides[j].Status = aSession.PlanGuides[i].Status;
                        if (!string.IsNullOrEmpty(o.Message))
                        {
                            this.PlanGuides[j].MessageList.Add(o);
                        }
                        break;
                    }
                }
            }
        }

        /// <summary>
        /// Removes each matched local guide unless the result is DelError. In that case the guide
        /// stays and takes the returned error message.
        /// </summary>
        public void DeleteSessionPlanGuide(PGSession aDeleteSession)
        {
            for (int i = 0; i < aDeleteSession.PlanGuides.Count; i++)
            {
                for (int j = 0; j < this.PlanGuides.Count; j++)
                {
                    if (this.PlanGuides[j].Equals(aDeleteSession.PlanGuides[i]))
                    {
                        if (aDeleteSession.PlanGuides[i].Status != TPlanGuideStatus.DelError)
                        {
                            // Remove receives the returned instance and finds the local entry
                            // through the list's default equality. It removes only the first
                            // match, and the break below ends the search for that returned guide.
                            this.PlanGuides.Remove(aDeleteSession.PlanGuides[i]);
                        }
                        else
                        {
                            this.PlanGuides[j].Message = aDeleteSession.PlanGuides[i].Message;
                        }
                        break;
                    }
                }
            }
        }

        #region IGroup 成员

        /// <summary>
        /// Copies only the fields that UpdateSessionBaseInfo handles and leaves PlanGuides empty.
        /// The NextActions queue and the ReceivePlanGuideNameFromLab list are shared with the
        /// source, not duplicated.
        /// </summary>
        public IGroup CloneWithoutJobs()
        {
            PGSession o = new PGSession();
            o.UpdateSessionBaseInfo(this);
            return o;
        }
        #endregion

        /// <summary>
        /// A guide already in the list, by PlanGuide equality, is merged into the existing entry
        /// through PlanGuide.Merge. Otherwise the incoming guide is appended.
        /// </summary>
        public void AddOrUpdatePlanGuide(PlanGuide aPG)
        {
            if (FPlanGuides.Contains(aPG))
            {
                int index = FPlanGuides.IndexOf(aPG);
                FPlanGuides[index].Merge(aPG);
            }
            else
            {
                FPlanGuides.Add(aPG);
            }
        }

        /// <summary>
        /// Picks source guides whose scope is not OBJECT and whose ScopeBatch is empty or equals
        /// QueryText. Each one that shares QueryText with a local guide of a different Name is
        /// added both here and to a new session, which is returned. For example, local "A" and
        /// source "B" with the same text and an empty batch make B added. When nothing matches, the
        /// returned session is empty.
        /// </summary>
        public PGSession DetachSameQueryTextPlanGuide(PGSession aSourceSession)
        {
            PGSession relatedSession = new PGSession();
            foreach (PlanGuide pg in aSourceSession.PlanGuides)
            {
                ////The same QueryText
                if (pg.ScopeType != TScopeType.OBJECT)
                {
                    if (pg.QueryText == pg.ScopeBatch || string.IsNullOrEmpty(pg.ScopeBatch))
                    {
                        
                        foreach (PlanGuide targetPG in PlanGuides)
                        {
                            if (targetPG.QueryText == pg.QueryText)
                            {
                                if (targetPG.Name != pg.Name)
                                {
                                    if (!this.PlanGuides.Contains(pg))
                                    {
                                        this.PlanGuides.Add(pg);
                                        relatedSession.PlanGuides.Add(pg);
                                    }
                                    // The loop must break right after Add: continuing a foreach
                                    // over a BindingList after it has changed would throw
                                    // InvalidOperationException.
                                    break;
                                }
                            }
                        }

                    }
                }
            }
            return relatedSession;
        }
        /// <summary>
        /// Only new entries get their Formal fields filled through PlanGuide.TransForm from the raw
        /// text, parameters, hints and batch. Entries merged into existing ones skip the transform.
        /// </summary>
        public void AddOrUpdatePlanGuide(PlanGuide aPG, bool aIsNeedTransform)
        {
            if (FPlanGuides.Contains(aPG))
            {
                int index = FPlanGuides.IndexOf(aPG);
                FPlanGuides[index].Merge(aPG);
            }
            else
            {
                if (aIsNeedTransform)
                {
                    aPG.FormalQueryText = aPG.TransForm(aPG.QueryText);
                    aPG.FormalParameters = aPG.TransForm(aPG.Parameters);
                    aPG.FormalHints = aPG.TransForm(aPG.Hints);
                    aPG.FormalScopeBatch = aPG.TransForm(aPG.ScopeBatch);

                }
                FPlanGuides.Add(aPG);
            }
        }


        /// <summary>
        /// Overlays the base fields, then merges each incoming guide. Local guides missing from
        /// aSession stay, unlike Merge, which clears the list first.
        /// </summary>
        public void UpdateSessionAllInfo(PGSession aSession)
        {
            UpdateSessionBaseInfo(aSession);

            if (aSession.PlanGuides != null)
            {
                foreach (PlanGuide o in aSession.PlanGuides)
                {
                    AddOrUpdatePlanGuide(o);
                }
            }
        }

        public void UpdateSessionAllInfo(PGSession aSession, bool aIsNeedTransform)
        {
            UpdateSessionBaseInfo(aSession);

            if (aSession.PlanGuides != null)
            {
                foreach (PlanGuide o in aSession.PlanGuides)
                {
                    AddOrUpdatePlanGuide(o, aIsNeedTransform);
                }
            }
        }

        /// <summary>
        /// Copies each field only when the source has it set: not null, not Unknow, and not
        /// DefaultDateTime. A partial reply therefore overlays without blanking, and no field can
        /// be reset to null this way. ErrorMessage, TotalPlanGuides, Backup and the filter fields
        /// are never copied.
        /// </summary>
        private void UpdateSessionBaseInfo(PGSession aSession)
        {
            if (aSession.GroupID != null)
            {
                this.FSessionID = aSession.GroupID;
            }

            if (aSession.GroupName != null)
            {
                this.GroupName = aSession.GroupName;
            }

            if (aSession.ConnectionProfile != null)
            {
                this.ConnectionProfile = aSession.ConnectionProfile;
            }

            if (aSession.DBPGHelper   != null)
            {
                this.DBPGHelper = aSession.DBPGHelper;
            }

            if (aSession.Database != null)
            {
                this.Database = aSession.Database;
            }

            if (aSession.Description != null)
            {
                this.Description = aSession.Description;
            }

            if (aSession.Status != TSessionStatus.Unknow)
            {
                // Written through the field because Status has no setter.
                this.FStatus = aSession.Status;
            }

            if (aSession.ModifyDT != PlanGuideCommon.DefaultDateTime)
            {
                this.ModifyDT = aSession.ModifyDT;
            }

            if (aSession.ActionForExistingPG != TActionForExistPGS.Unknow)
            {
                this.ActionForExistingPG = aSession.ActionForExistingPG;
            }

            if (aSession.BackupExistingPGs != null)
            {
                this.BackupExistingPGs = aSession.BackupExistingPGs;
            }

            if (aSession.BackupExistingPGsForTarget != null)
            {
                this.BackupExistingPGsForTarget = aSession.BackupExistingPGsForTarget;
            }

            if (aSession.SelectedPlanGuideIDs != null)
            {
                this.SelectedPlanGuideIDs = aSession.SelectedPlanGuideIDs;
            }

            if (aSession.SourceFileName != null)
            {
                this.SourceFileName = aSession.SourceFileName;
            }

            if (aSession.TargetConnectionProfile != null)
            {
                this.TargetConnectionProfile = aSession.TargetConnectionProfile;
            }

            if (aSession.TargetDatabase != null)
            {
                this.TargetDatabase = aSession.TargetDatabase;
            }

            if (aSession.TargetFileName != null)
            {
                this.TargetFileName = aSession.TargetFileName;
            }
            // Assigns the same queue instance, so both sessions then read from and add to one
            // queue.
            if (aSession.NextActions != null)
            {
                this.NextActions = aSession.NextActions;
            }

            if (aSession.FReceivePlanGuideDBFromLab != null)
            {
                this.FReceivePlanGuideDBFromLab = aSession.FReceivePlanGuideDBFromLab;
            }

            if (aSession.ReceivePlanGuideNameFromLab != null)
            {
                this.ReceivePlanGuideNameFromLab = aSession.ReceivePlanGuideNameFromLab;
            }

        }

        /// <summary>
        /// Overlays the base fields and, only when the source has at least one guide, replaces the
        /// local list contents with the source's guides. A null or empty source list leaves local
        /// guides untouched.
        /// </summary>
        public void Merge(PGSession aSession)
        {
            UpdateSessionBaseInfo(aSession);

            if (aSession.FPlanGuides != null && aSession.FPlanGuides.Count > 0)
            {

                // Clear empties the existing BindingList instance instead of replacing it, so
                // anything bound to PlanGuides sees the change.
                this.PlanGuides.Clear();
                foreach (PlanGuide o in aSession.PlanGuides)
                {
                    AddOrUpdatePlanGuide(o);
                }
            }
        }

        /// <summary>
        /// Empties the list in place, whereas Init swaps in a new list.
        /// </summary>
        public void ClearPlanGuideList()
        {
            this.PlanGuides.Clear();
        }

        /// <summary>
        /// Builds a probe guide that carries only the name and looks it up with IndexOf, so a match
        /// depends on how PlanGuide.Equals compares a name-only instance. Returns null for an empty
        /// list or no match.
        /// </summary>
        public PlanGuide GetPlanGuideByName(string aPGName)
        {
            if (FPlanGuides != null && FPlanGuides.Count > 0)
            {
                PlanGuide o = new PlanGuide();
                o.Name = aPGName;
                int index = FPlanGuides.IndexOf(o);                
                if (index < 0)
                {
                    return null;
                }
                return (FPlanGuides[index]);
            }
            else
            {
                return null;
            }
        }

    }
    #endregion PGSession

    #region PlanGuideResult
    /// <summary>
    /// Holds outcome counters for a plan guide operation. Backup starts at -1, as in PGSession, and
    /// every other counter starts at 0.
    /// </summary>
    public class PlanGuideResult
    {
        private int FBackup = -1;
        public int Backup
        {
            get { return FBackup; }
            set { FBackup = value; }
        }

        private int FTotalPlanGuide;
        public int TotalPlanGuide
        {
            get { return FTotalPlanGuide; }
            set { FTotalPlanGuide = value; }
        }

        private string FHeader;
        public string Header
        {
            get { return FHeader; }
            set { FHeader = value; }
        }

        private int FPassed;
        private int FReplaced;
        private int FFailed;
        private int FSkipped;
        private int FExisting;
        private int FCreate;
        private int FDeleted;

        public int Existing
        {
            get { return FExisting; }
            set { FExisting = value; }
        }

        public int Create
        {
            get { return FCreate; }
            set { FCreate = value; }
        }

        public int Deleted
        {
            get { return FDeleted; }
            set { FDeleted = value; }
        }

        public int Passed
        {
            get { return FPassed; }
            set { FPassed = value; }
        }

        public int Failed
        {
            get { return FFailed; }
            set { FFailed = value; }
        }

        public int Skipped
        {
            get { return FSkipped; }
            set { FSkipped = value; }
        }

        public int Replaced
        {
            get { return FReplaced; }
            set { FReplaced = value; }
        }
    }
    #endregion PlanGuideResult

    /// <summary>
    /// PropertyChanged is raised only when a value actually changes, so setting the same string
    /// again notifies no one.
    /// </summary>
    public class Parameter : INotifyPropertyChanged
    {
        /// <summary>
        /// These constants match the property names exactly, so listeners that filter on a property
        /// name receive the right one.
        /// </summary>
        public const string C_TYPED = "Typed";
        public const string C_NAMED = "Named";
        private string FNamed;
        private string FTyped;

        public string Typed
        {
            get { return FTyped; }
            set { if (FTyped != value) { FTyped = value; NotifyPropertyChanged(C_TYPED); } }
        }

        public string Named
        {
            get { return FNamed; }
            set { if (FNamed != value) { FNamed = value; NotifyPropertyChanged(C_NAMED); } }

        }

        #region INotifyPropertyChanged
        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// The event is null while nothing is subscribed, so the check keeps a change with no
        /// listeners from throwing.
        /// </summary>
        private void NotifyPropertyChanged(string name)
        {
            if (PropertyChanged != null)
            {
                PropertyChanged(this, new PropertyChangedEventArgs(name));
            }
        }
 
        #endregion INotifyPropertyChanged
    }

}
