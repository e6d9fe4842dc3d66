#region

using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using DevExpress.Utils;
using DevExpress.XtraBars;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraTab;
using Quest.Tuning.Common;
using Quest.Tuning.Common.Business;
using Quest.Tuning.Common.Business.Concurrent;
using Quest.Tuning.Common.TabComponent;
using Quest.Tuning.MessageBox;
using Quest.Tuning.SQLSvr.Business.Common;
using Quest.Tuning.SQLSvr.Common;
using Quest.Tuning.SQLSvr.ConnectionPoolWrapper;

#endregion

namespace Quest.Tuning.SQLSvr.PlanGuide
{
    public partial class ucPlanGuideSessionHeaderMidUI : AsyncOnSizeChangedBaseUserControlMidLvl
    {
        /// <summary>
        /// Database-list control, created in AddSomeBarItemsIntoRightBar and kept hidden. Its
        /// DatabaseEditor data source feeds FRepLookUp_Database, and its SelectedDBChanged event
        /// writes a database into the current session. It is null until Load has run.
        /// </summary>
        private ucDBSchemaList ucDBSchema;
        /// <summary>
        /// Bar item on the header's right bar that hosts FRepLookUp_Database. Its EditValue holds
        /// the database name that is shown, and its colour and tooltip follow that value.
        /// </summary>
        private BarEditItem FBtnDefineDatabase;
        /// <summary>
        /// Connection profile of the last session whose database list was loaded into ucDBSchema.
        /// RefreshConnectionStatus reloads the list only when a session's profile differs from this
        /// value. It is reset to "" when no session is selected, so the next selected session
        /// always reloads.
        /// </summary>
        private string FPrevConnectionProfile = "";
        private System.Windows.Forms.HelpProvider hpPGSession = new System.Windows.Forms.HelpProvider();

        /// <summary>
        /// Only the designer layout is built here; bar items, tab events, popup settings and help
        /// are set up in the Load handler, and only outside design mode.
        /// </summary>
        public ucPlanGuideSessionHeaderMidUI()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Exposes the tab header; AddSomeBarItemsIntoRightBar goes through this property to reach
        /// the header's BarManager and RightBar.
        /// </summary>
        public ucSessionTabHeaderControl SessionHeader
        {
            get { return ucPlanSessionHeader; }
        }

        /// <summary>
        /// Session tagged on the selected tab. It is assigned only in
        /// ucPlanSessionHeader_OnTabSelectedPageChanged, and it is null before any selection or
        /// when the tab's tag is not a PGSession.
        /// </summary>
        private PGSession FCurrentSession;
        /// <summary>
        /// Open sessions of this header. Its connection profiles are used to find an existing
        /// session for a workflow and to reject a duplicate connection in CreateNewSession. Entries
        /// are added through AddOrUpdateSession and removed when a tab is deleted or removed.
        /// </summary>
        private PGSessions FCurrentPGSessions = new PGSessions();

        /// <summary>
        /// Lookup editor shown inside FBtnDefineDatabase: DBNameDisplay is shown in the list, and
        /// DBName is the value that lands in EditValue.
        /// </summary>
        private RepositoryItemLookUpEdit FRepLookUp_Database;

        /// <summary>
        /// Entry point for commands sent to this control. It handles just the create-session
        /// workflow and PG_ChangeDatabase, ignores every other action, and returns null in all
        /// cases.
        /// </summary>
        public override object ExecuteInUIFromUserControl(object aAction, object bObject)
        {
            if (aAction is TMgrPlanGuideControllerAction)
            {
                var action = (TMgrPlanGuideControllerAction)aAction;
                switch (action)
                {
                    case TMgrPlanGuideControllerAction.PGWorkflowCreateNewSessionAndThenGetPGDetail:
                        HandleWorkFlow(action, bObject);
                        break;
                }
            }
            else if (aAction is TMgrPlanGuideUItoUIAction)
            {
                var action = (TMgrPlanGuideUItoUIAction)aAction;
                switch (action)
                {
                    case TMgrPlanGuideUItoUIAction.PG_ChangeDatabase:
                        // A temporary LookUpEdit carries the requested name, so a change made in
                        // code takes the same PG_ModifySession path as a change picked by the
                        // user. bObject must not be null, because ToString is called on it.
                        var ed = new DevExpress.XtraEditors.LookUpEdit();
                        ed.EditValue = bObject.ToString();
                        FRepLookUp_Database_EditValueChanged(ed, new EventArgs());
                        break;
                }
            }
            return null;
        }

        /// <summary>
        /// Finds the open session whose connection matches the workflow, or creates one, then fills
        /// that session's NextActions queue. It gives the session to the main UI and either runs
        /// the queue there directly or selects the tab.
        /// </summary>
        public void HandleWorkFlow(TMgrPlanGuideControllerAction aAction, object aObject)
        {
            switch (aAction)
            {
                case TMgrPlanGuideControllerAction.PGWorkflowCreateNewSessionAndThenGetPGDetail:
                    {
                        var wfPGs = (WFSOpenPGInMgrPGs)aObject;
                        // search the tab by connection
                        var availableSessionConn = new List<string>();
                        // The profiles are collected in the same order as PGSessionList, so the
                        // index IndexOf returns (the first exact match, or -1) points straight
                        // back into that list.
                        for (int i = 0; i < FCurrentPGSessions.PGSessionList.Count; i++)
                        {
                            availableSessionConn.Add(FCurrentPGSessions.PGSessionList[i].ConnectionProfile);
                        }
                        var matchIndex = availableSessionConn.IndexOf(wfPGs.ConnectionProfile);
                        var newPGSession = new PGSession();
                        DevExpress.XtraTab.XtraTabPage existSessionTabPage = null;
                        if (matchIndex >= 0)
                        {
                            // existed session
                            var existSession = FCurrentPGSessions.PGSessionList[matchIndex];
                            // A fresh queue drops any actions still pending on the existing
                            // session before the new ones are queued.
                            existSession.NextActions = new Queue<TNextAction>();
                            existSession.ReceivePlanGuideNameFromLab = wfPGs.PlanGuideList;
                            existSessionTabPage = ucPlanSessionHeader.GetTabPage(existSession);

                            // An empty session database falls back to the helper's current
                            // database. Example: Database "" with the helper on "master" and
                            // SetDatabase "master" counts as a match, so only RefreshPlanGuide is
                            // queued.
                            var currentDatabase = existSession.Database;
                            if (string.IsNullOrEmpty(currentDatabase) && existSession.DBPGHelper != null)
                                currentDatabase = existSession.DBPGHelper.CurrentDatabase;

                            // under current session and change database finally it will get pg detail
                            if (wfPGs.SetDatabase != currentDatabase)
                            {
                                // If the user answers No, the whole workflow stops and nothing is
                                // sent to the main UI. By that point the existing session's queue
                                // has already been replaced and its plan-guide list already
                                // assigned.
                                if
                                    (ShowMessage.Confirmation(
                                        string.Format(rsString.Confirm_ChangeDatabase, wfPGs.SetDatabase),
                                        "Confirmation", MessageBoxButtons.YesNo) == DialogResult.Yes)
                                {
                                    existSession.NextActions.Enqueue(TNextAction.ChangeDatabase);
                                }
                                else
                                {
                                    return; // do nothing if not change database
                                }
                            }
                            else
                            {
                                existSession.NextActions.Enqueue(TNextAction.RefreshPlanGuide);
                            }

                            // From here on the existing session is the object that the common
                            // steps below fill and send.
                            newPGSession = existSession;
                        }
                        else
                        {
                            // new session: step1: create new session
                            newPGSession.NextActions =
                                new Queue<TNextAction>();

                            if
                                (TConnectionManager.IsConnected(new string[]
                                {wfPGs.ConnectionProfile
                                })
                                    ) // We don't get into a search for plan guide name.  We just create a new session.  So, the isconnected may not be true.
                            {
                                // Already connected: the session is registered through the
                                // controller directly, and no connection dialog is shown.
                                newPGSession.ConnectionProfile = wfPGs.ConnectionProfile;
                                newPGSession.Database = wfPGs.SetDatabase;
                                // add a new tab
                                var openSession =
                                    (PGSession)
                                    (ExecuteInController.Invoke(TMgrPlanGuideUItoControllerAction.PGNewSession,
                                        newPGSession));
                                if (openSession != null)
                                {
                                    // The controller's returned session gets its own helper and a
                                    // group name built from the reversed connection string; that
                                    // group name becomes the tab caption in NewSessionTabAdd.
                                    openSession.DBPGHelper = new TDBAccessHelper(wfPGs.ConnectionProfile);
                                    openSession.GroupName =
                                        TConnectionManager.ReverseConnectionString(openSession.ConnectionProfile);
                                    // The steps below work on newPGSession rather than
                                    // openSession, so the controller-assigned GroupID is copied
                                    // back onto it. If openSession is null, those steps still run
                                    // with newPGSession.
                                    newPGSession.GroupID = openSession.GroupID;

                                    // new session: update source history session
                                    BaseUserControlObj.ExecuteInUIToUserControl(
                                        new TCommandWithCallerID(TMgrPlanGuideUItoUIAction.PG_UpdateSession,
                                            TMgrPlanGuideMidUIs.MgrPlanGuideMain),
                                        openSession);

                                    openSession.ReceivePlanGuideNameFromLab = wfPGs.PlanGuideList;
                                    FCurrentPGSessions.AddOrUpdateSession(openSession);
                                    NewSessionTabAdd(openSession);
                                }
                            }
                            else
                            {
                                // Not connected: the connection dialog opens pre-filled with the
                                // workflow's profile and database. A cancel or a failed load
                                // returns null, which ends the workflow.
                                newPGSession = CreateNewSession(wfPGs.ConnectionProfile, wfPGs.SetDatabase);
                                if (newPGSession == null)
                                    return;
                                newPGSession.ReceivePlanGuideNameFromLab = wfPGs.PlanGuideList;
                                NewSessionTabAdd(newPGSession);
                            }
                        }

                        // The plan-guide list and database are set again here, so every path
                        // through this method ends with them on the session that is sent.
                        newPGSession.ReceivePlanGuideNameFromLab = wfPGs.PlanGuideList;
                        newPGSession.ReceivePlanGuideDBFromLab = wfPGs.SetDatabase;
                        // GetPGDetail is always queued last. An existing session on another
                        // database ends up with ChangeDatabase then GetPGDetail, the same database
                        // with RefreshPlanGuide then GetPGDetail, and a new session with
                        // GetPGDetail alone.
                        newPGSession.NextActions.Enqueue(TNextAction.GetPGDetail);

                        BaseUserControlObj.ExecuteInUIToUserControl(
                            new TCommandWithCallerID(TMgrPlanGuideUItoUIAction.PG_SetWorkFlowData,
                                TMgrPlanGuideMidUIs.MgrPlanGuideMain), newPGSession);
                        // When the existing tab is already selected, selecting it again would not
                        // change the page, so PG_HandleFlowWork asks the main UI to run the queue
                        // now. Otherwise the page is assigned, which leads to the selected-page
                        // handling.
                        if (existSessionTabPage != null && ucPlanSessionHeader.SelectedPage == existSessionTabPage)
                            BaseUserControlObj.ExecuteInUIToUserControl(
                                new TCommandWithCallerID(TMgrPlanGuideUItoUIAction.PG_HandleFlowWork,
                                    TMgrPlanGuideMidUIs.MgrPlanGuideMain), newPGSession);
                        else
                            ucPlanSessionHeader.SelectedPage = existSessionTabPage;
                    }
                    break;
            }
        }

        /// <summary>
        /// Shows the connection dialog pre-filled with aConn and aDatabase, loads the database
        /// list, and registers the new session with the controller, the main UI and
        /// FCurrentPGSessions. It returns null on cancel, on a load exception, or when the
        /// controller returns null. It does not add a tab.
        /// </summary>
        public PGSession CreateNewSession(string aConn, string aDatabase)
        {
            var connectionList = new List<string>();
            for (int i = 0; i < FCurrentPGSessions.PGSessionList.Count; i++)
            {
                connectionList.Add(FCurrentPGSessions.PGSessionList[i].ConnectionProfile);
            }
            using (
                var frmConn = new frmSelectConnection(aConn, aDatabase, "",
                    TBaseCommon.ProductModule.PlanGuideExpplorer))
            {
                frmConn.InitHelp(TMessageLocation.PlanExp);
                // Holds the helper built by the most recent ValidateConnection call. That same
                // helper is assigned to the session when the dialog closes with OK.
                TDBAccessHelper tmpHelper = null;
                frmConn.ValidateConnection += (sender, e) =>
                {
                    // Rejection order: SQL Server 2000 or cloud database, then a connection
                    // already open in this header, then Express edition. When none of these
                    // applies, e.Validation is left as the dialog set it.
                    var connString = e.ConnProfile.ProfileString;
                    tmpHelper = new TDBAccessHelper(connString);
                    // The outer test matches either category, and the inner test separates 2000
                    // from cloud to choose the message.
                    if (ConnectionProfile.MatchVersionCategory(tmpHelper.SQLSvrVersion,
                        new[] { DBVersionCategories.SQLSvrCloudDatabase, DBVersionCategories.SQLSvr2000 }))
                    {
                        if (ConnectionProfile.MatchVersionCategory(tmpHelper.SQLSvrVersion,
                        new[] { DBVersionCategories.SQLSvr2000 }))
                        {
                            e.Validation = false;
                            e.Message = rsString.PlanGuide_NoSupport;
                        }
                        else
                        {
                            e.Validation = false;
                            e.Message = rsString.SQLAzureNotSupportPlanGuide;
                        }
                    }
                    else if (connectionList.IndexOf(connString) >= 0)
                    {
                        e.Validation = false;
                        e.Message = rsString.SameConnectionError;
                    }
                    else if (tmpHelper.SQLSvrEditions == DBEditions.SQLSvrExpress)
                    {
                        e.Validation = false;
                        e.Message = rsString.PlanGuide_NoSupport_SQLExpress;
                    }
                };
                frmConn.DatabaseAndUserDispalyMode = ucDBSchemaList.EditorDisplayMode.Editor;
                if (frmConn.ShowDialog() == DialogResult.OK)
                {
                    var newSession = new PGSession();
                    newSession.ConnectionProfile = frmConn.ConnectionProfiler;
                    newSession.Database = frmConn.DatabaseName;
                    try
                    {
                        // The wait cursor covers the database list load, and the finally block
                        // restores it even when the load throws.
                        Cursor = Cursors.WaitCursor;
                        newSession.DBPGHelper = tmpHelper;

                        // With false, the database list is reloaded only when the connection
                        // differs from FPrevConnectionProfile; the button state and tooltip are
                        // updated either way. On an exception the message is shown and the session
                        // is never registered.
                        RefreshConnectionStatus(newSession, false);
                    }
                    catch (System.Exception ex)
                    {
                        ShowMessage.Information(ex.Message, MessageBoxButtons.OK);
                        return null;
                    }
                    finally
                    {
                        Cursor = Cursors.Default;
                    }
                    // The controller may return a different object, so the helper and group name
                    // are attached to the returned session, and that session is the one stored and
                    // returned.
                    var newSessionFromController =
                        (PGSession)(ExecuteInController.Invoke(TMgrPlanGuideUItoControllerAction.PGNewSession,
                            newSession));
                    if (newSessionFromController != null)
                    {
                        newSessionFromController.DBPGHelper = tmpHelper;
                        newSessionFromController.GroupName =
                            TConnectionManager.ReverseConnectionString(newSessionFromController.ConnectionProfile);
                        BaseUserControlObj.ExecuteInUIToUserControl(
                            new TCommandWithCallerID(TMgrPlanGuideUItoUIAction.PG_UpdateSession,
                                TMgrPlanGuideMidUIs.MgrPlanGuideMain), newSessionFromController);
                        FCurrentPGSessions.AddOrUpdateSession(newSessionFromController);
                    }
                    return newSessionFromController;
                }
                return null;
            }
        }

        /// <summary>
        /// Copies the data source from ucDBSchema's database editor into the bar lookup, so
        /// ucDBSchema must already hold its list. It then recolours the editor text.
        /// </summary>
        public void InitParsingDatabaseDropDownList()
        {
            FRepLookUp_Database.DataSource = ucDBSchema.DatabaseEditor.Properties.DataSource;

            SetDatabaseAndUserForeColor();
        }

        /// <summary>
        /// Opens a blank connection dialog; a tab is added only when a session comes back, since
        /// NewSessionTabAdd ignores null.
        /// </summary>
        public void CreateNewSessionWithTabAdd()
        {
            var newSessionFromController = CreateNewSession("", "");

            NewSessionTabAdd(newSessionFromController);
        }

        /// <summary>
        /// Anything that is not a PGSession, including null, is ignored. Otherwise a tab captioned
        /// with GroupName is added, with the session as its tag.
        /// </summary>
        private void NewSessionTabAdd(object aPGSession)
        {
            var pgSession = aPGSession as PGSession;
            if (pgSession != null)
            {
                ucPlanSessionHeader.AddPage(pgSession.GroupName, pgSession);
            }
        }

        /// <summary>
        /// Builds the database bar item, its lookup editor and the hidden ucDBSchema, then
        /// registers them with the header's BarManager and RightBar. It is called once from Load,
        /// and each call subscribes the handlers again.
        /// </summary>
        private void AddSomeBarItemsIntoRightBar()
        {
            FBtnDefineDatabase = new DevExpress.XtraBars.BarEditItem();

            FRepLookUp_Database = new DevExpress.XtraEditors.Repository.RepositoryItemLookUpEdit();
            ucDBSchema = new ucDBSchemaList();
            ucDBSchema.EditorDisplay = ucDBSchemaList.EditorDisplayMode.Editor;
            // ucDBSchema is not added to any control collection here. It only supplies the
            // database list and the selected database.
            ucDBSchema.Visible = false;
            // This event is the only place where a database choice is written into
            // FCurrentSession.
            ucDBSchema.SelectedDBChanged += ucDBSchema_SelectedDBChanged;

            // 
            // FBtnDefineDatabase
            // 
            this.FBtnDefineDatabase.Caption = "Database: ";
            this.FBtnDefineDatabase.Description = "Define Database";
            this.FBtnDefineDatabase.Edit = this.FRepLookUp_Database;
            this.FBtnDefineDatabase.Hint = "Set database to use for optimization";
            this.FBtnDefineDatabase.Id = 4;
            this.FBtnDefineDatabase.Name = "FBtnDefineDatabase";
            this.FBtnDefineDatabase.Width = 90;
            this.FBtnDefineDatabase.PaintStyle = BarItemPaintStyle.Caption;
            // Before the dropdown opens, FBtnDefineDatabase_ShowingEditor runs a ModifySession
            // concurrency check that can cancel it.
            this.FBtnDefineDatabase.ShowingEditor += new DevExpress.XtraBars.ItemCancelEventHandler(this.FBtnDefineDatabase_ShowingEditor);
            // 
            // FRepLookUp_Database
            // 
            this.FRepLookUp_Database.AutoHeight = false;
            this.FRepLookUp_Database.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            this.FRepLookUp_Database.Buttons.Clear();
            this.FRepLookUp_Database.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            // The DBName column is declared hidden (its visibility flag is false), while
            // DBNameDisplay is shown; ValueMember and DisplayMember below map to these two fields.
            this.FRepLookUp_Database.Columns.AddRange(new DevExpress.XtraEditors.Controls.LookUpColumnInfo[] {
            new DevExpress.XtraEditors.Controls.LookUpColumnInfo("DBNameDisplay", "DBNameDisplay", 94, DevExpress.Utils.FormatType.None, "", true, DevExpress.Utils.HorzAlignment.Near),
            new DevExpress.XtraEditors.Controls.LookUpColumnInfo("DBName", "DBName", 58, DevExpress.Utils.FormatType.None, "", false, DevExpress.Utils.HorzAlignment.Near)});
            this.FRepLookUp_Database.ButtonsStyle = BorderStyles.Office2003;
            this.FRepLookUp_Database.Appearance.Font = new System.Drawing.Font("Tahoma", 8F);
            this.FRepLookUp_Database.Appearance.ForeColor = System.Drawing.Color.Gray;
            this.FRepLookUp_Database.LookAndFeel.SkinName = "Blue";
            this.FRepLookUp_Database.LookAndFeel.UseDefaultLookAndFeel = false;
            this.FRepLookUp_Database.Name = "FRepLookUp_Database";
            // CustomDisplayText replaces the text shown anyway, using the current session's
            // database or rsString.cDefault.
            this.FRepLookUp_Database.NullText = "<Default>";
            this.FRepLookUp_Database.DisplayMember = "DBNameDisplay";
            this.FRepLookUp_Database.ValueMember = "DBName";
            this.FRepLookUp_Database.HighlightedItemStyle = HighlightStyle.Standard;
            this.FRepLookUp_Database.ImmediatePopup = true;
            this.FRepLookUp_Database.NullValuePromptShowForEmptyValue = true;
            this.FRepLookUp_Database.ShowLines = false;
            this.FRepLookUp_Database.ShowHeader = false;
            // EditValueChanged is also called directly by ExecuteInUIFromUserControl for
            // PG_ChangeDatabase, with a temporary LookUpEdit as sender.
            this.FRepLookUp_Database.EditValueChanged += new System.EventHandler(this.FRepLookUp_Database_EditValueChanged);
            this.FRepLookUp_Database.EditValueChanging += new DevExpress.XtraEditors.Controls.ChangingEventHandler(this.FRepLookUp_Database_EditValueChanging);
            this.FRepLookUp_Database.CustomDisplayText += new DevExpress.XtraEditors.Controls.CustomDisplayTextEventHandler(this.FRepLookUp_Database_CustomDisplayText);
            // 
            // SessionHeader.BarManager
            // 
            this.SessionHeader.BarManager.Items.AddRange(new DevExpress.XtraBars.BarItem[] {
            this.FBtnDefineDatabase
            });
            // The item has to be in BarManager.Items and the editor in RepositoryItems as well as
            // on RightBar; these three registrations are done together.
            this.SessionHeader.RightBar.AddItems(new DevExpress.XtraBars.BarItem[] {
            this.FBtnDefineDatabase});
            this.SessionHeader.BarManager.RepositoryItems.AddRange(new DevExpress.XtraEditors.Repository.RepositoryItem[] {
            this.FRepLookUp_Database});
        }

        /// <summary>
        /// Points ucDBSchema at the session's connection through a new helper, then rebinds the
        /// lookup. RefreshConnectionStatus calls this before
        /// InitialDBAndSchemaListWithCheckConnection loads the list.
        /// </summary>
        private void ResetUcDbaseUserList(PGSession aSession)
        {
            ucDBSchema.DBAccessHelper = new TDBAccessHelper(aSession.ConnectionProfile);
            InitParsingDatabaseDropDownList();
        }

        /// <summary>
        /// Hooked in the designer as a veto on leaving a tab. It returns true when the previous tab
        /// has no session, or when the LeaveLab concurrency check on that session returns Pass.
        /// </summary>
        private bool ucPlanSessionHeader_OnCustomVerifyTabChange(TabPageChangingEventArgs e)
        {
            var preSession = e.PrevPage.Tag as PGSession;
            if (preSession != null)
            {
                var keys = GetKeysToCheck(TAction.LeaveLab, preSession);
                var objList = new List<TConcurrentSearchingObj>();
                var result = IsActionAllowed(TAction.LeaveLab, keys, ref objList);
                if (ConcurrentSearchingRtn.Pass == result)
                {
                    return true;
                }
                return false;
            }
            return true;
        }

        /// <summary>
        /// Subscribes the tab header events once from Load; a second call would subscribe every
        /// handler a second time.
        /// </summary>
        private void InitChildrenUIEvent()
        {
            ucPlanSessionHeader.OnCreateTab += ucPlanSessionHeader_OnCreateTab;
            ucPlanSessionHeader.OnAfterCreateTab += ucPlanSessionHeader_OnAfterCreateTab;
            ucPlanSessionHeader.OnRemoveTab += ucPlanSessionHeader_OnRemoveTab;
            ucPlanSessionHeader.OnAfterRemoveTab += ucPlanSessionHeader_OnAfterRemoveTab;
            ucPlanSessionHeader.OnTabSelectedPageChanged += ucPlanSessionHeader_OnTabSelectedPageChanged;
            ucPlanSessionHeader.OnTabSelectedPageChanging += ucPlanSessionHeader_OnTabSelectedPageChanging;
            ucPlanSessionHeader.OnRenameTab += ucPlanSessionHeader_OnRenameTab;
            ucPlanSessionHeader.OnDeleteTab += ucPlanSessionHeader_OnDeleteTab;
        }

        private void FRepLookUp_Database_EditValueChanging(object sender, ChangingEventArgs e)
        {
        }

        /// <summary>
        /// Works on a job-free clone of FCurrentSession, so the session itself is unchanged until
        /// the main UI answers PG_ModifySession. A non-null answer only moves ucDBSchema's
        /// selection. FCurrentSession.Database is then written in ucDBSchema_SelectedDBChanged.
        /// </summary>
        private void FRepLookUp_Database_EditValueChanged(object sender, System.EventArgs e)
        {
            var editBase = sender as LookUpEdit;
            var tmpSession = (PGSession)(FCurrentSession.CloneWithoutJobs());
            // EditValue holds the DBName value member, not the display text.
            var newDatabase = editBase.EditValue.ToString();
            object sessionFromController = null;
            // Picking the database already set sends nothing, and sessionFromController stays
            // null.
            if (tmpSession.Database != newDatabase)
            {
                tmpSession.Database = newDatabase;
                sessionFromController = BaseUserControlObj.ExecuteInUIToUserControl(
                    new TCommandWithCallerID(TMgrPlanGuideUItoUIAction.PG_ModifySession,
                        TMgrPlanGuideMidUIs.MgrPlanGuideMain),
                    tmpSession);
            }
            if (sessionFromController != null)
            {
                ucDBSchema.SelectedDatabase = ((PGSession)sessionFromController).Database;
            }
        }

        /// <summary>
        /// The database is written into the current session and the local list only when ucDBSchema
        /// reports no error message. The displayed text and tooltip are refreshed in either case.
        /// </summary>
        private void ucDBSchema_SelectedDBChanged(object sender, EventArgs e)
        {
            if (string.IsNullOrEmpty(ucDBSchema.ErrorMessage))
            {
                FCurrentSession.Database = ucDBSchema.SelectedDatabase;
                FBtnDefineDatabase.Refresh();
                FCurrentPGSessions.AddOrUpdateSession(FCurrentSession);
            }
            InitDatabaseDisplayText(ucDBSchema.SelectedDatabase);
            RefreshDatabaseComboxHints(FCurrentSession);
        }

        /// <summary>
        /// Shows the name in the bar item and recolours it: gray when empty, black otherwise.
        /// </summary>
        private void InitDatabaseDisplayText(string aDatabase)
        {
            FBtnDefineDatabase.EditValue = aDatabase;
            SetDatabaseAndUserForeColor();
        }

        private void SetDatabaseAndUserForeColor()
        {
            // string.Concat turns a null EditValue into "", so both null and empty count as no
            // database.
            if (string.IsNullOrEmpty(string.Concat(FBtnDefineDatabase.EditValue)))
            {
                FRepLookUp_Database.Appearance.ForeColor = Color.Gray;
            }
            else
            {
                FRepLookUp_Database.Appearance.ForeColor = Color.Black;
            }
        }

        /// <summary>
        /// Syncs the database editor with a session. The list is reloaded only when the connection
        /// changed; for example, switching between two tabs on the same connection skips the
        /// reload. With aNeedCheckConn true the lookup is also rebound and the session's database
        /// selected. The button is enabled only when the session has a connection profile.
        /// </summary>
        private void RefreshConnectionStatus(object aPGSession, bool aNeedCheckConn)
        {
            var pgSession = aPGSession as PGSession;
            if (pgSession == null)
                return;

            if (FPrevConnectionProfile != pgSession.ConnectionProfile)
            {
                FPrevConnectionProfile = pgSession.ConnectionProfile;
                ResetUcDbaseUserList(pgSession);
                ucDBSchema.InitialDBAndSchemaListWithCheckConnection();
            }

            if (aNeedCheckConn)
            {
                InitParsingDatabaseDropDownList();
                ucDBSchema.SelectedDatabase = pgSession.Database;
            }

            FBtnDefineDatabase.Enabled = !String.IsNullOrEmpty(pgSession.ConnectionProfile);
            InitDatabaseDisplayText(pgSession.Database);
            RefreshDatabaseComboxHints(pgSession);
        }

        /// <summary>
        /// Turns the two-character sequences backslash-r and backslash-n in resource text into real
        /// carriage returns and line feeds, so the formatted hint can span several lines.
        /// </summary>
        private string ResourceStringConvert(string aSource)
        {
            var rstr = aSource;
            rstr = rstr.Replace("\\r", "\r");
            rstr = rstr.Replace("\\n", "\n");
            return rstr;
        }

        /// <summary>
        /// A null session gets the generic set-database hint. A session with a connection gets
        /// Main_Database_Hints filled with its database, or with the helper's current database when
        /// that is empty, which needs DBPGHelper set. A session without a connection gets the
        /// generic hint.
        /// </summary>
        private void RefreshDatabaseComboxHints(object aPGSession)
        {
            var ses = aPGSession as PGSession;
            if (ses == null)
            {
                FBtnDefineDatabase.SuperTip = RefreshSuperToolTip(FBtnDefineDatabase.SuperTip,
                    FBtnDefineDatabase.Description, rsString.ConnectionHint_SetDatabase);
                return;
            }
            var databaseHint = string.Empty;
            if (!string.IsNullOrEmpty(ses.ConnectionProfile))
            {
                databaseHint = string.IsNullOrEmpty(ses.Database) ? ses.DBPGHelper.CurrentDatabase : ses.Database;
                databaseHint = string.Format(ResourceStringConvert(rsString.Main_Database_Hints), databaseHint);
            }
            else databaseHint = rsString.ConnectionHint_SetDatabase;
            FBtnDefineDatabase.SuperTip = RefreshSuperToolTip(FBtnDefineDatabase.SuperTip,
                FBtnDefineDatabase.Description, databaseHint);
        }

        /// <summary>
        /// When the tooltip is null or empty, a new one is built with a title (indent 6) and a
        /// content item (indent 12). Otherwise the texts of the existing items are rewritten in
        /// place and the same object is returned.
        /// </summary>
        private SuperToolTip RefreshSuperToolTip(SuperToolTip aSuperToolTip, string aTitle, string aContent)
        {
            ToolTipTitleItem title = null;
            ToolTipItem tip = null;
            if ((aSuperToolTip == null) || aSuperToolTip.IsEmpty)
            {
                aSuperToolTip = new SuperToolTip();
                title = new ToolTipTitleItem();
                title.LeftIndent = 6;
                title.Text = aTitle;
                tip = new ToolTipItem();
                tip.LeftIndent = 12;
                tip.Text = aContent;
                aSuperToolTip.Items.Add(title);
                aSuperToolTip.Items.Add(tip);
            }
            else
            {
                foreach (var item in aSuperToolTip.Items)
                {
                    // The title test comes first, so a title item gets aTitle and every other tip
                    // item gets aContent.
                    if (item is ToolTipTitleItem)
                    {
                        title = item as ToolTipTitleItem;
                        title.Text = aTitle;
                    }
                    else if (item is ToolTipItem)
                    {
                        tip = item as ToolTipItem;
                        tip.Text = aContent;
                    }
                }
            }
            return aSuperToolTip;
        }

        /// <summary>
        /// Resets the database editor when no session is selected: blank value, no data source,
        /// gray text, disabled button and generic hint.
        /// </summary>
        private void ClearDatabase()
        {
            FBtnDefineDatabase.EditValue = "";
            FRepLookUp_Database.DataSource = null;
            SetDatabaseAndUserForeColor();
            FBtnDefineDatabase.Enabled = false;
            RefreshDatabaseComboxHints(null);
        }

        private void ucPlanSessionHeader_OnCreateTab(object sender,
            ucSessionTabHeaderControl.CommonActionEventArgs e)
        {
            // The concurrency keys come from the session currently selected, not from the session
            // about to be created.
            var keys = GetKeysToCheck(TAction.CreateNewSession, FCurrentSession);
            var objList = new List<TConcurrentSearchingObj>();
            var result = IsActionAllowed(TAction.CreateNewSession, keys, ref objList);
            PGSession newSession;
            switch (result)
            {
                case ConcurrentSearchingRtn.Pass:
                    {
                        newSession = CreateNewSession("", "");
                    }
                    break;
                default:
                    {
                        newSession = null;
                    }
                    break;
            }

            // A failed check, a cancelled dialog or a failed load cancels tab creation. On success
            // the tab takes the session's GroupName as its caption and the session as its tag.
            if (newSession == null)
            {
                e.Cancel = true;
                return;
            }

            e.TabName = newSession.GroupName;
            e.TagObject = newSession;
        }

        private void ucPlanSessionHeader_OnAfterCreateTab(object sender,
            ucSessionTabHeaderControl.CommonActionEventArgs e)
        {
            // Tells the main UI a session tab was created, passing the tag that OnCreateTab set.
            BaseUserControlObj.ExecuteInUIToUserControl(
                new TCommandWithCallerID(TMgrPlanGuideUItoUIAction.PG_AfterCreateSession,
                    TMgrPlanGuideMidUIs.MgrPlanGuideMain), (PGSession)e.TagObject);
        }

        private void ucPlanSessionHeader_OnTabSelectedPageChanging(object sender,
            ucSessionTabHeaderControl.TabPageChangedEventArgs e)
        {
            // The previous tab's session, or null if its tag is not a PGSession, is sent to the
            // main UI before the selection moves.
            var preSession = e.PreSelectedTab.TagObject as PGSession;
            BaseUserControlObj.ExecuteInUIToUserControl(
                new TCommandWithCallerID(TMgrPlanGuideUItoUIAction.PG_BeforeFocuseSessionChange,
                    TMgrPlanGuideMidUIs.MgrPlanGuideMain), preSession);
        }

        /// <summary>
        /// FCurrentSession is set here on every selection change. The main UI is told first, the
        /// database button's visibility is updated next, and after that the editor is synced and
        /// the main UI brought to front. With no session, FPrevConnectionProfile is cleared so the
        /// next session reloads its database list.
        /// </summary>
        private void ucPlanSessionHeader_OnTabSelectedPageChanged(object sender,
            ucSessionTabHeaderControl.TabPageChangedEventArgs e)
        {
            try
            {
                Cursor = Cursors.WaitCursor;
                var newSession = e.SelectedTab.TagObject as PGSession;
                FCurrentSession = newSession;
                BaseUserControlObj.ExecuteInUIToUserControl(
                    new TCommandWithCallerID(TMgrPlanGuideUItoUIAction.PG_UpdateSession,
                        TMgrPlanGuideMidUIs.MgrPlanGuideMain), newSession);

                UpdateDataBaseVisible();

                if (newSession != null)
                {
                    RefreshConnectionStatus(newSession, false);

                    BaseUserControlObj.ExecuteInUIToUserControl(
                        new TCommandWithCallerID(TMgrPlanGuideUItoUIAction.BringMidUIToFront,
                            TMgrPlanGuideMidUIs.MgrPlanGuideMain), newSession);
                    BaseUserControlObj.ExecuteInUIToUserControl(
                        new TCommandWithCallerID(TMgrPlanGuideUItoUIAction.PG_FocuseSessionChanged,
                            TMgrPlanGuideMidUIs.MgrPlanGuideMain), newSession);
                    // Focus is taken only after the main UI has been told about the newly focused
                    // session.
                    Focus();
                }
                else
                {
                    FPrevConnectionProfile = "";
                    BaseUserControlObj.ExecuteInUIToUserControl(
                        new TCommandWithCallerID(TMgrPlanGuideUItoUIAction.BringMidUIToFront,
                            TMgrPlanGuideMidUIs.MgrPlanGuideMain), null);

                    ClearDatabase();
                }
            }
            finally
            {
                Cursor = Cursors.Default;
            }
        }

        /// <summary>
        /// Builds one MonitorObj_Queue search object per key, with a processing kind that depends
        /// on the action, and passes them to BaseUserControlObj.ConcurrentManipulation. Empty keys
        /// return NeedMonitor at once. SearchDone or NeedMonitor shows a warning. An action not
        /// handled in the switch, such as RenameSession with one key, returns Pass without
        /// consulting the manager.
        /// </summary>
        private ConcurrentSearchingRtn IsActionAllowed(TAction aActionWantToPerform, List<List<string>> Keys,
            ref List<TConcurrentSearchingObj> aSearchingObjList)
        {
            // The caller's list is replaced; on return it holds the search objects that were sent.
            aSearchingObjList = new List<TConcurrentSearchingObj>();
            TConcurrentObj obj;
            TConcurrentSearchingObj objSearching;
            var rtn = ConcurrentSearchingRtn.Pass;
            if (Keys.Count <= 0)
            {
                rtn = ConcurrentSearchingRtn.NeedMonitor;
                return rtn;
            }
            switch (aActionWantToPerform)
            {
                case TAction.CreateNewSession:
                    for (int x = 0; x < Keys.Count; x++)
                    {
                        obj = new TConcurrentObj(Keys[x], TPGProcessing.CreatePGSession, null);
                        objSearching = new TConcurrentSearchingObj(obj, ConcurrentAction.MonitorObj_Queue);
                        aSearchingObjList.Add(objSearching);
                    }
                    rtn = BaseUserControlObj.ConcurrentManipulation(ref aSearchingObjList);
                    break;
                case TAction.LeaveLab:
                    for (int x = 0; x < Keys.Count; x++)
                    {
                        obj = new TConcurrentObj(Keys[x], TPGProcessing.LeaveLab, null);
                        objSearching = new TConcurrentSearchingObj(obj, ConcurrentAction.MonitorObj_Queue);
                        aSearchingObjList.Add(objSearching);
                    }
                    rtn = BaseUserControlObj.ConcurrentManipulation(ref aSearchingObjList);
                    break;
                case TAction.ModifySession:
                    for (int x = 0; x < Keys.Count; x++)
                    {
                        obj = new TConcurrentObj(Keys[x], TPGProcessing.ChangeDatabase, null);
                        objSearching = new TConcurrentSearchingObj(obj, ConcurrentAction.MonitorObj_Queue);
                        aSearchingObjList.Add(objSearching);
                    }
                    rtn = BaseUserControlObj.ConcurrentManipulation(ref aSearchingObjList);
                    break;
            }
            if ((rtn == ConcurrentSearchingRtn.SearchDone) || (rtn == ConcurrentSearchingRtn.NeedMonitor))
            {
                ShowMessage.Warning(rsString.CheckConcurrentError_Content, rsString.CheckConcurrentError_Head,
                    MessageBoxButtons.OK);
            }
            return rtn;
        }

        /// <summary>
        /// Returns one key, built by PlanGuideCommon.ToKey, for the session-level actions listed,
        /// and an empty list for any other action, which IsActionAllowed then treats as
        /// NeedMonitor.
        /// </summary>
        private List<List<string>> GetKeysToCheck(TAction aAction, PGSession aPGSession)
        {
            var rtnList = new List<List<string>>();
            switch (aAction)
            {
                case TAction.CreateNewSession:
                case TAction.RenameSession:
                case TAction.DeleteSession:
                case TAction.CloseSession:
                case TAction.ModifySession:
                case TAction.LeaveLab:
                    rtnList.Add(PlanGuideCommon.ToKey(aPGSession));
                    break;
            }
            return rtnList;
        }

        private void ucPlanSessionHeader_OnDeleteTab(object sender,
            ucSessionTabHeaderControl.CommonActionEventArgs e)
        {
            // The main UI decides on deletion. A returned session is dropped from the local list,
            // and null cancels so the tab stays.
            var delSession = e.TagObject as PGSession;
            var session = (PGSession)BaseUserControlObj.ExecuteInUIToUserControl(
                new TCommandWithCallerID(TMgrPlanGuideUItoUIAction.PG_DeleteSession,
                    TMgrPlanGuideMidUIs.MgrPlanGuideMain), delSession);

            if (session != null)
            {
                FCurrentPGSessions.RemovePGSession(session);
            }
            else e.Cancel = true;
        }

        private void ucPlanSessionHeader_OnRemoveTab(object sender,
            ucSessionTabHeaderControl.CommonActionEventArgs e)
        {
            // Same handling as ucPlanSessionHeader_OnDeleteTab: PG_DeleteSession to the main UI,
            // with local removal on success and cancel on null.
            var delSession = e.TagObject as PGSession;
            var session = (PGSession)BaseUserControlObj.ExecuteInUIToUserControl(
                new TCommandWithCallerID(TMgrPlanGuideUItoUIAction.PG_DeleteSession,
                    TMgrPlanGuideMidUIs.MgrPlanGuideMain), delSession);

            if (session != null)
            {
                FCurrentPGSessions.RemovePGSession(session);
            }
            else e.Cancel = true;
        }

        private void ucPlanSessionHeader_OnAfterRemoveTab(object sender,
            ucSessionTabHeaderControl.CommonActionEventArgs e)
        {
            var currentSession = e.TagObject as PGSession;
            var newSession = new PGSession();
            // The main UI receives null here, not the removed session.
            BaseUserControlObj.ExecuteInUIToUserControl(
                new TCommandWithCallerID(TMgrPlanGuideUItoUIAction.PG_AfterRemoveSession,
                    TMgrPlanGuideMidUIs.MgrPlanGuideMain), null);
        }

        private void ucPlanSessionHeader_OnRenameTab(object sender,
            ucSessionTabHeaderControl.CommonActionEventArgs e)
        {
            var currentSession = e.TagObject as PGSession;
            if (currentSession == null)
                return;
            // The new name is written onto the tagged session before the controller call. If the
            // controller returns null the tab rename is cancelled, but the tag's GroupName has
            // already changed.
            currentSession.GroupName = e.TabName;
            var tmpSession = (PGSession)ExecuteInController.Invoke(TMgrPlanGuideUItoControllerAction.PGModifySession,
                currentSession);
            if (tmpSession == null)
            {
                e.Cancel = true;
                return;
            }
            // The tab takes the name the controller returned, the tag is merged with the returned
            // session, and the returned session is sent to the main UI.
            e.TabName = tmpSession.GroupName;
            ((PGSession)e.TagObject).Merge(tmpSession);

            BaseUserControlObj.ExecuteInUIToUserControl(
                new TCommandWithCallerID(TMgrPlanGuideUItoUIAction.PG_UpdateSession,
                    TMgrPlanGuideMidUIs.MgrPlanGuideMain), tmpSession);
        }

        /// <summary>
        /// The database button is shown only when a session is selected and that session has a
        /// connection profile.
        /// </summary>
        private void UpdateDataBaseVisible()
        {
            var visible = (FCurrentSession != null) && !string.IsNullOrEmpty(FCurrentSession.ConnectionProfile);
            if (visible)
            {
                FBtnDefineDatabase.Visibility = BarItemVisibility.Always;
            }
            else
            {
                FBtnDefineDatabase.Visibility = BarItemVisibility.Never;
            }
        }

        /// <summary>
        /// Skipped in the designer. The bar items must be created first, because the visibility
        /// update and later handlers use FBtnDefineDatabase.
        /// </summary>
        private void ucPlanGuideSessionHeaderMidUI_Load(object sender, EventArgs e)
        {
            if (DesignMode) return;
            AddSomeBarItemsIntoRightBar();
            InitChildrenUIEvent();
            InitCreateSessionPopup();
            UpdateDataBaseVisible();
            InitHelp();
        }

        private void InitHelp()
        {
            // Points the help provider at the SQL help file and ties the session tabs to the
            // PGSessionTabs topic.
            hpPGSession.HelpNamespace =TSqlsvrCommon.GetSqlHelpFile();
            THelpFile.AssignHelpTopic(hpPGSession, ucPlanSessionHeader, HelpTopics.PGSessionTabs);
        }

        private void InitCreateSessionPopup()
        {
            // Sets the create button's tooltip and hides the rename popup and the delete-session
            // button on the header.
            ucPlanSessionHeader.btnCreate.ToolTip = rsString.NewPGSession_Hint;
            ucPlanSessionHeader.popRenameTab.Visibility = BarItemVisibility.Never;
            ucPlanSessionHeader.btnDeleteSession.Visibility = BarItemVisibility.Never;
        }

        private void FRepLookUp_Database_CustomDisplayText(object sender, CustomDisplayTextEventArgs e)
        {
            // The text comes from the current session's database rather than the editor's own
            // value; a null session or empty database shows rsString.cDefault.
            if ((FCurrentSession == null) || string.IsNullOrEmpty(FCurrentSession.Database ?? ""))
            {
                e.DisplayText = rsString.cDefault;
            }
            else
            {
                e.DisplayText = FCurrentSession.Database;
            }
        }

        private void FBtnDefineDatabase_ShowingEditor(object sender, DevExpress.XtraBars.ItemCancelEventArgs e)
        {
            var keys = GetKeysToCheck(TAction.ModifySession, FCurrentSession);
            var objList = new List<TConcurrentSearchingObj>();
            var result = IsActionAllowed(TAction.ModifySession, keys, ref objList);
            // The dropdown opens only when the ModifySession check returns Pass; any other result
            // cancels it, and for SearchDone or NeedMonitor a warning is shown.
            e.Cancel = result != ConcurrentSearchingRtn.Pass;
        }
    }
}
