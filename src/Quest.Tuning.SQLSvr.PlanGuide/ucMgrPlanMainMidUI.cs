/*
 * Hosts the plan-guide manager's middle panel (a session header strip, a plan-guide grid area and
 * a description page) and routes the user commands and controller callbacks for the focused
 * plan-guide session. Commands from child controls reach ExecuteInUIFromUserControl as UI actions.
 * Action_OnGrid turns them into job-free clones of the current session that carry the grid rows in
 * scope, checks them against concurrency keys and sends them to the controller. The controller
 * reports back through the same method with Wait, Content, Complete and Error actions, which are
 * marshalled to the UI thread to reset, fill and finish the result grid and to tally counts.
 * FCurrentSession, FSessionList, FCurrentResult and FCurrentPlanGuideResult are the shared state:
 * Content packets depend on the objects that the preceding Wait resets, and Complete or Error
 * releases the concurrency entries for the session key.
 */
using Quest.Tuning.Common;
using Quest.Tuning.Common.Business.Concurrent;
using Quest.Tuning.MessageBox;
using Quest.Tuning.SQLSvr.Business.Common;
using Quest.Tuning.SQLSvr.Common;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows.Forms;

namespace Quest.Tuning.SQLSvr.PlanGuide
{
    public partial class ucMgrPlanMainMidUI : BaseUserControlMidLvl, ucManagePlanBaseUserControl.IManagePlanGuideStatusBarShowable
    {
        #region delegate

        /// <summary>
        /// Signature used with Invoke to run UpdateAction on the control's thread; every Invoke of
        /// UpdateAction in this class goes through it.
        /// </summary>
        public delegate void delegate_Void_PGSession(PGSession aPGSesion);

        /// <summary>
        /// Route for every concurrency query. The constructor subscribes
        /// ChildrenUI_ConcurrentManipulation, so each Concurrent wrapper below ends up in the base
        /// control's ConcurrentManipulationWithCounting.
        /// </summary>
        public event TConcurrentManipulation FConcurrentManipulation;

        #endregion

        /// <summary>
        /// Number of grid rows the grid last reported as selected. It starts at 1 and changes only
        /// when PlanGuidGrid_MutiSelectEvent receives a different count.
        /// </summary>
        private int FSelectrowCount = 1;
        /// <summary>
        /// Written by UpdateAction from the CheckProgressBar probe and pushed to the status-bar
        /// progress bar at the same time, so reading it returns the last state shown.
        /// </summary>
        private bool FProgressBarVisible = false;

        /// <summary>
        /// Gives outside callers the grid owned by ucPlanGuideMain, the same grid the scope
        /// enumerations below read. Browsable(false) keeps the property out of the designer's
        /// property grid.
        /// </summary>
        [Browsable(false)]
        public ucPlanGuidGrid PlanGuidGrid
        {
            get { return ucPlanGuideMain.PlanGuidGrid; }
        }

        #region property

        /// <summary>
        /// Session whose plan guides the grid shows. Most actions work on job-free clones of it,
        /// and it is replaced only by PG_FocuseSessionChanged and PG_UpdateSession.
        /// </summary>
        private PGSession FCurrentSession;
        /// <summary>
        /// Every session known to this panel. It is looked up by group ID through GetPGSessionById
        /// and written through AddOrUpdateSession, either directly or under a lock in
        /// UpdatePGSessionList.
        /// </summary>
        private PGSessions FSessionList = new PGSessions();
        /// <summary>
        /// Set by PG_PlanGuideRefresh and cleared by the next list Wait. While it is set, that Wait
        /// skips re-selecting the plan-guide names received from the lab, so a manual refresh does
        /// not reapply an earlier selection.
        /// </summary>
        private bool FIsRefreshClicked = false;
        /// <summary>
        /// Tally for the running batch. ReturnWait and ReturnRunResultWait replace it, Content
        /// handlers increment it through UpdatePlanGuideResult, and Complete branches read Passed
        /// and Failed from it for the status text.
        /// </summary>
        private PlanGuideResult FCurrentPlanGuideResult;
        /// <summary>
        /// Plan guides returned during the running batch, bound to the result grid. Each Wait
        /// clears it. Delete completion removes its guides from the current session, and export
        /// completion merges it into that session's messages.
        /// </summary>
        private PGSession FCurrentResult = new PGSession();
        /// <summary>
        /// Last positive backup count reported by migrate or import packets. It is -1 until a
        /// packet reports one and is reset to -1 by ReturnRunResultWait.
        /// </summary>
        private int FBackupCount = -1;
        /// <summary>
        /// Last UI action handled. Controller Wait callbacks hand it to ReturnWait to decide
        /// whether the total counts the selected rows or all rows.
        /// </summary>
        private TMgrPlanGuideUItoUIAction FCurrentUIAction = TMgrPlanGuideUItoUIAction.BringMidUIToFront;
        /// <summary>
        /// Cached database helper that the PGDBAccessHelper property creates once and then
        /// retargets.
        /// </summary>
        private PGMgrDBAccessHelper FPGDBAccessHelper;
        private Quest.Tuning.SQLSvr.Common.PGMgrDBAccessHelper PGDBAccessHelper
        {
            // The helper is built lazily on first use and afterwards retargeted by assigning
            // ProfileString and CurrentDatabase. For example, switching from a session on profile
            // A, database X, to one on profile A, database Y reuses the same object with
            // CurrentDatabase set to Y. When the current session's profile is null or empty, the
            // helper is returned unchanged from the last call, which is null if one was never
            // created.
            get
            {
                if (!String.IsNullOrEmpty(FCurrentSession.ConnectionProfile))
                {
                    if (FPGDBAccessHelper == null)
                    {
                        FPGDBAccessHelper = new Quest.Tuning.SQLSvr.Common.PGMgrDBAccessHelper(FCurrentSession.ConnectionProfile);
                    }
                    else
                    {
                        FPGDBAccessHelper.ProfileString = FCurrentSession.ConnectionProfile;
                    }
                    FPGDBAccessHelper.CurrentDatabase = FCurrentSession.Database;
                }
                return FPGDBAccessHelper;
            }
        }
        #endregion //private property

        #region Public Property
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public int SessionCount
        {
            get
            {
                // Returns 0 when the list is null instead of throwing, so status-bar callers can
                // query the count at any time.
                if (FSessionList != null)
                {
                    return FSessionList.PGSessionList.Count;
                }
                else
                {
                    return 0;
                }
            }
        }

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [Browsable(false)]
        public int GridRowCount
        {
            get
            {
                // Counts the current session's plan guides, not the grid's visible rows, so an
                // active grid filter does not change this number; it is 0 when no session is
                // focused.
                if (FCurrentSession != null)
                {
                    return FCurrentSession.PlanGuides.Count;
                }
                else
                {
                    return 0;
                }
            }
        }

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [Browsable(false)]
        public int GridRowCountSelect
        {
            get
            {
                return FSelectrowCount;                
            }
            set
            {
                FSelectrowCount = value;
            }
        }

        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public bool ProgressBarVisible
        {
            get
            {
                return FProgressBarVisible;
            }
            set
            {
                FProgressBarVisible = value;
            }
        }

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [Browsable(false)]
        public List<string> KeyOfUpperLevelForConcurrentCounting
        {
            get
            {
                // Yields a one-element key holding the current session's group ID, for example
                // ["G1"], or an empty list when no session is focused. Outer concurrency counting
                // uses it to group this panel's entries.
                List<string> lMainKey = new List<string>(0);
                if (FCurrentSession != null)
                {
                    lMainKey.Add(FCurrentSession.GroupID);
                }
                return lMainKey;
            }
        }

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [Browsable(false)]
        public Dictionary<object, int> CountStatusFromGrid()
        {
            // Always returns a new empty dictionary, so this panel contributes no per-status
            // counts to the status bar.
            return new Dictionary<object, int>(0);
        }
        #endregion

        public void SetSessionTabBaseUserControlObj(BaseUserControl aUserControlObj)
        {            
            // The base control object is handed to the header before the header registers itself
            // with that base under the session-tab identifier, so the registration is made through
            // the object just assigned.
            ucPlanGuideSessionHeader.BaseUserControlObj = aUserControlObj;
            ucPlanGuideSessionHeader.AddUserControlToBase(TMgrPlanGuideMidUIs.MgrPlanGuideSessionTab, ucPlanGuideSessionHeader);
        }

        public ucMgrPlanMainMidUI()
        {
            // Child controls exist only after InitializeComponent runs, so every event hook below
            // must follow this call.
            InitializeComponent();
            // The header's bar manager shares this control's image collection; the Load handler
            // then picks image index 1 from it for the Create button.
            ucPlanGuideSessionHeader.SessionHeader.BarManager.Images = this.imageCollection1;
            // Requests that children send upward are forwarded to the base control through
            // ChildrenUI_ExecuteInUIToUserControl.
            ucPlanGuideMain.FExecuteInUIToUserControl += new TGeneralProcInUI(ChildrenUI_ExecuteInUIToUserControl);
            // The grid reports filter edits here, so each session keeps its own filter index,
            // condition and filter string.
            ucPlanGuideMain.PlanGuidGrid.SaveFilterConditionToCurrentSession += new SaveFilterCondition(SaveFilterConditionToCurrentSession);
            // Connects the concurrency event to the base control's counting. Without this hook
            // every Concurrent wrapper would call an event with no subscriber.
            FConcurrentManipulation += new TConcurrentManipulation(ChildrenUI_ConcurrentManipulation);
            // Keeps GridRowCountSelect in step with the grid's multi-selection.
            ucPlanGuideMain.PlanGuidGrid.MutiSelectEvent += PlanGuidGrid_MutiSelectEvent;
            // Hooks the description page's create request.
            initChildUIEvent();
        }

        private void PlanGuidGrid_MutiSelectEvent(int aSelectrowCount)
        {
            // The status bar is refreshed only when the count changes. Going from 1 to 3 selected
            // rows refreshes it, but a repeated report of 3 does nothing.
            if (aSelectrowCount != FSelectrowCount)
            {
                this.GridRowCountSelect = aSelectrowCount;
                this.RefreshStatusBar();
            }
        }

        private void SaveLayout()
        {
            // Layout persistence is delegated to the main child. SaveLayouts and CloseAll_Request
            // both come through here.
            ucPlanGuideMain.SaveLayout();            
        }

        private void LoadLayout()
        {
            ucPlanGuideMain.LoadLayout();
        }

        private void ResetDefaultLayout()
        {
            ucPlanGuideMain.ResetDefaultLayout();
        }

        /// <summary>
        /// the action comming from UI itself or the lower UI will sending action here to be resolovd.
        /// </summary>
        /// <param name="aAction"></param>
        /// <param name="bObject"></param>
        /// <returns></returns>
        public override object ExecuteInUIFromUserControl(object aAction, object bObject)
        {
            // Holds the reply to the caller. It stays null for most actions; modify, delete,
            // validation-check and script actions set it.
            object lRtn = null;
            
            #region data preparation
            // Working clone for actions that build a session for the controller. In the controller
            // branch it is never assigned, so the UpdateAction call at the end receives null.
            PGSession lSession = null;
            // Session that came with the call: either the payload itself or the first entry of a
            // PGSessions wrapper. Controller callbacks use it to build the status-text and
            // concurrency keys, so their payload must carry the session.
            PGSession lSendSession = null;
            if (bObject is PGSession)
            {
                lSendSession = bObject as PGSession;
            }
            else if(bObject is PGSessions)
            {
                lSendSession = (bObject as PGSessions).PGSessionList[0];
            }
            #endregion

            if (aAction is TMgrPlanGuideUItoUIAction)
            {
                // The action is recorded before dispatch so that a later controller Wait can tell,
                // through ReturnWait, which scope the run used.
                TMgrPlanGuideUItoUIAction lUIAction = (TMgrPlanGuideUItoUIAction)aAction;
                FCurrentUIAction = lUIAction;

                switch (lUIAction)
                {
                    case TMgrPlanGuideUItoUIAction.PG_RefleshMessage:
                        // Pushes the statuses collected in FCurrentResult into the current session
                        // and redraws the plan-guide message tree.
                        UpdateSessionPlanGuideMessage();
                        break;
                    //Management UI level process
                    #region TMgrPlanGuideUItoUIAction.BringMidUIToFront
                    case TMgrPlanGuideUItoUIAction.BringMidUIToFront:
                        // After the panel is raised, the status bar is rebuilt for it. A null
                        // payload means no session to show, so the description page replaces the
                        // grid; any payload shows the grid.
                        base.BringToFront();
                        (base.BaseUserControlObj as ucManagePlanBaseUserControl).UpdateStatusBarAfterUISwitched(this);
                        if (bObject == null)
                        {
                            ShowDescPage(true);
                        }
                        else
                        {
                            ShowDescPage(false);
                        }



                        break;
                    #endregion

                    case TMgrPlanGuideUItoUIAction.SaveLayouts:
                        SaveLayout();
                        break;
                    case TMgrPlanGuideUItoUIAction.LoadLayouts:
                        LoadLayout();
                        break;
                    case TMgrPlanGuideUItoUIAction.RestoreLayouts:
                        ResetDefaultLayout();
                        break;
                    case TMgrPlanGuideUItoUIAction.PG_DeleteSession:
                        // Deleting a session goes through the concurrency check in Action_OnGrid.
                        // Its reply is the removed session, or null when the check blocks the
                        // deletion or the controller returns nothing.
                        lRtn = Action_OnGrid(TAction.DeleteSession, TSqlsvrCommon.TActionScope.ActionScopeNone, bObject);
                        break;
                    case TMgrPlanGuideUItoUIAction.PG_FocuseSessionChanged:
                        // The grid filter is applied first, from the filter fields held in
                        // FCurrentSession at this point and the IsDoFilter flag of the newly
                        // focused session. The buttons and the filter-panel toggle then follow
                        // that flag.
                        PGSession lFocusedSession = (PGSession)bObject;
                        ucPlanGuideMain.PlanGuidGrid.SetAndDoFilter(this.FCurrentSession.FilterSelectIndex, FCurrentSession.FilterCondition, FCurrentSession.GridFilterString, lFocusedSession.IsDoFilter);
                        ucPlanGuideMain.UpdateButtonFromRegister();
                        ucPlanGuideMain.UpdateShowFilterPanelButton(!lFocusedSession.IsDoFilter);
                        // A session without a group ID becomes current as passed and no list is
                        // fetched. Otherwise the stored copy is looked up by group ID and its plan
                        // guides are requested through a job-free clone.
                        if (lFocusedSession.GroupID == null)
                        {
                            FCurrentSession = lFocusedSession;
                        }
                        else
                        {
                            FCurrentSession = FSessionList.GetPGSessionById(lFocusedSession.GroupID);
                            PGSession lPGSessionWithoutJobs = (PGSession)FCurrentSession.CloneWithoutJobs();
                            Action_OnGrid(TAction.GetPlanGuides, TSqlsvrCommon.TActionScope.ActionScopeNone, lPGSessionWithoutJobs);
                        }

                        break;

                    case TMgrPlanGuideUItoUIAction.PG_SendPGFromPGManagerToSQLLab:
                        // Packages the current connection profile and database with the SQL text
                        // from the payload, so the lab opens against the same server and database.
                        WFSSQLToLab lObjToSQLLab = new WFSSQLToLab();
                        lObjToSQLLab.ConnectionProfile = FCurrentSession.ConnectionProfile;
                        lObjToSQLLab.SetDatabase = FCurrentSession.Database;
                        lObjToSQLLab.SQLText = (string)bObject;
                        base.ExecuteInController_Dispatcher(TMgrPlanGuideUItoControllerAction.SendPlanGuideFromPGManagerToSQLLab, lObjToSQLLab);
                        break;
                    case TMgrPlanGuideUItoUIAction.PG_SendPGFromPGManagerToPlanControl:
                        // The payload already is the plan-control request; only the connection
                        // profile and database of the current session are filled in before it is
                        // dispatched.
                        WFSSQLTOPlanControl lObjToPlanControl = (WFSSQLTOPlanControl)bObject;
                        lObjToPlanControl.ConnectionProfile = FCurrentSession.ConnectionProfile;
                        lObjToPlanControl.SetDatabase = FCurrentSession.Database;
                        base.ExecuteInController_Dispatcher(TMgrPlanGuideUItoControllerAction.SendPlanGuideFromPGManagerToPlanControl, lObjToPlanControl);
                        break;

                    case TMgrPlanGuideUItoUIAction.PG_PlanGuideList:
                        // A manual list request always works on a job-free clone, so the
                        // controller never receives the session's running jobs.
                        PGSession lPGSessionlist = (PGSession)FCurrentSession.CloneWithoutJobs();
                        Action_OnGrid(TAction.GetPlanGuides, TSqlsvrCommon.TActionScope.ActionScopeNone, lPGSessionlist);
                        break;

                    case TMgrPlanGuideUItoUIAction.PG_PlanGuideRefresh:
                        // Only sets the flag that makes the next list Wait skip reapplying the
                        // lab's plan-guide names; the list itself is fetched by a separate
                        // request.
                        FIsRefreshClicked = true;
                        break;

                    #region PG_BeforeFocuseSessionChange
                    case TMgrPlanGuideUItoUIAction.PG_BeforeFocuseSessionChange:
                        // Runs before focus leaves a session, saving the grid's current filter
                        // into it so the filter can be restored when the session regains focus. A
                        // null payload is ignored.
                        PGSession lPGSession = (PGSession)bObject;
                        if (lPGSession == null) break;
                        lPGSession.FilterSelectIndex = this.ucPlanGuideMain.PlanGuidGrid.FilterSelectIndex;
                        lPGSession.FilterCondition = this.ucPlanGuideMain.PlanGuidGrid.FilterCondition;
                        // The filter counts as active only when the grid's active filter string is
                        // non-empty; for example, a saved condition with no active filter string
                        // stores IsDoFilter as false.
                        if (!String.IsNullOrEmpty(ucPlanGuideMain.PlanGuidGrid.ActiveFilterCondition) )
                        {
                            lPGSession.IsDoFilter = true;
                        }
                        else
                        {
                            lPGSession.IsDoFilter = false;
                        }
                        break;
                    #endregion PG_BeforeFocuseSessionChange

                    case TMgrPlanGuideUItoUIAction.PG_UpdateSession:
                        // The list is updated before the session becomes current, so later lookups
                        // by group ID find the same data.
                        this.UpdatePGSessionList((PGSession)bObject);
                        this.FCurrentSession = (PGSession)bObject;
                        break;
                    case TMgrPlanGuideUItoUIAction.PG_ModifySession:
                        // Modification is synchronous. Only a non-null result is returned to the
                        // caller and stored. The clone then gets the payload's connection profile
                        // back and its plan guides are re-listed, so the grid reflects the
                        // modified session.
                        lSession = (PGSession)lSendSession.CloneWithoutJobs();
                        PGSession lSetResult = (PGSession)Action_OnGrid(TAction.ModifySession, TSqlsvrCommon.TActionScope.ActionScopeNone, lSession);

                        if (lSetResult != null)
                        {
                            lRtn = lSetResult;
                            this.UpdatePGSessionList(lSetResult);
                            lSession.ConnectionProfile = ((PGSession)bObject).ConnectionProfile;
                            Action_OnGrid(TAction.GetPlanGuides, TSqlsvrCommon.TActionScope.ActionScopeNone, lSession);
                        }
                        break;
                    case TMgrPlanGuideUItoUIAction.PG_Enable:
                        // The payload is the action scope. Action_OnGrid rebuilds its own job-free
                        // clone from the current session and fills it with the grid's plan guides
                        // for that scope before dispatching.
                        TSqlsvrCommon.TActionScope lActionScopeEnable = (TSqlsvrCommon.TActionScope)bObject;
                        lSendSession = (PGSession)FCurrentSession.CloneWithoutJobs();
                        foreach (PlanGuide lPlanguide in this.PlanGuidGrid.YieldPGuidsByScope(lActionScopeEnable))
                        {
                            lSendSession.AddOrUpdatePlanGuide(lPlanguide);
                        }
                        Action_OnGrid(TAction.EnablePG, lActionScopeEnable, FCurrentSession);

                        break;
                    case TMgrPlanGuideUItoUIAction.PG_Disable:
                        // Same flow as PG_Enable with the disable action; the scope again comes
                        // from the payload.
                        TSqlsvrCommon.TActionScope lActionScopeDisable = (TSqlsvrCommon.TActionScope)bObject;
                        lSendSession = (PGSession)FCurrentSession.CloneWithoutJobs();
                        foreach (PlanGuide lPlanguide in this.PlanGuidGrid.YieldPGuidsByScope(lActionScopeDisable))
                        {
                            lSendSession.AddOrUpdatePlanGuide(lPlanguide);
                        }
                        Action_OnGrid(TAction.DisablePG, lActionScopeDisable, FCurrentSession);

                        break;
                    case TMgrPlanGuideUItoUIAction.PG_DisableAll:
                        // Same flow with the disable-all action. The key set covers whichever rows
                        // the scope in the payload yields.
                        TSqlsvrCommon.TActionScope lActionScopeDisableall = (TSqlsvrCommon.TActionScope)bObject;
                        lSendSession = (PGSession)FCurrentSession.CloneWithoutJobs();
                        foreach (PlanGuide lPlanguide in this.PlanGuidGrid.YieldPGuidsByScope(lActionScopeDisableall))
                        {
                            lSendSession.AddOrUpdatePlanGuide(lPlanguide);
                        }
                        Action_OnGrid(TAction.DisableAllPG, lActionScopeDisableall, FCurrentSession);

                        break;
                    case TMgrPlanGuideUItoUIAction.PG_EnableAll:
                        // Same flow with the enable-all action.
                        TSqlsvrCommon.TActionScope lActionScopeEnableAll = (TSqlsvrCommon.TActionScope)bObject;
                        lSendSession = (PGSession)FCurrentSession.CloneWithoutJobs();
                        foreach (PlanGuide lPlanguide in this.PlanGuidGrid.YieldPGuidsByScope(lActionScopeEnableAll))
                        {
                            lSendSession.AddOrUpdatePlanGuide(lPlanguide);
                        }
                        Action_OnGrid(TAction.EnableAllPG, lActionScopeEnableAll, FCurrentSession);

                        break;
                    case TMgrPlanGuideUItoUIAction.PG_DeleteAll:
                        // The reply is Action_OnGrid's: true when the user confirmed the delete
                        // dialog, false when it was cancelled, null when the concurrency check
                        // blocked the action or no rows were in scope.
                        TSqlsvrCommon.TActionScope lActionScopeDeleteAll = (TSqlsvrCommon.TActionScope)bObject;

                        lSendSession = (PGSession)FCurrentSession.CloneWithoutJobs();
                        foreach (PlanGuide lPlanguide in this.PlanGuidGrid.YieldPGuidsByScope(lActionScopeDeleteAll))
                        {
                            lSendSession.AddOrUpdatePlanGuide(lPlanguide);
                        }
                        lSession = (PGSession)FCurrentSession.CloneWithoutJobs();

                        lRtn = Action_OnGrid(TAction.DeleteAllPG, lActionScopeDeleteAll, lSession);

                        break;
                    case TMgrPlanGuideUItoUIAction.PG_DeleteSelect:
                        // Same reply rules as PG_DeleteAll, but the dialog headline and the
                        // controller action are those for deleting the selected rows.
                        TSqlsvrCommon.TActionScope lActionScopeDeleteSelect = (TSqlsvrCommon.TActionScope)bObject;
                        lSendSession = (PGSession)FCurrentSession.CloneWithoutJobs();
                        foreach (PlanGuide lPlanguide in this.PlanGuidGrid.YieldPGuidsByScope(lActionScopeDeleteSelect))
                        {
                            lSendSession.AddOrUpdatePlanGuide(lPlanguide);
                        }
                        lRtn = Action_OnGrid(TAction.DeletePG, lActionScopeDeleteSelect, FCurrentSession);
                        break;
                    case TMgrPlanGuideUItoUIAction.PG_BeforeValidate:
                        // Validation is refused on servers the helper reports as either of the two
                        // listed versions: an error box is shown and false is returned, and
                        // callers treat any true reply as permission to go on.
                        TDBAccessHelper lDBHelper = new TDBAccessHelper(FCurrentSession.ConnectionProfile);
                        if (lDBHelper.SQLSvrVersion == ConnectionPoolWrapper.DBVersions.SQL90
                            || lDBHelper.SQLSvrVersion == ConnectionPoolWrapper.DBVersions.SQL2000)
                        {
                            ShowMessage.Error(rsString.PlanGuideNoSupportValidate, MessageBoxButtons.OK);
                            lRtn = false;
                        }
                        else
                        {
                            lRtn = true;
                        }
                        break;
                    case TMgrPlanGuideUItoUIAction.PG_ValidateAll:
                        // Here the filled clone itself is sent, so Action_OnGrid dispatches the
                        // validate-all request with the plan guides listed in this loop.
                        TSqlsvrCommon.TActionScope lActionScopeValiAll = (TSqlsvrCommon.TActionScope)bObject;
                        lSendSession = (PGSession)FCurrentSession.CloneWithoutJobs();
                        foreach (PlanGuide lPlanguide in this.PlanGuidGrid.YieldPGuidsByScope(lActionScopeValiAll))
                        {
                            lSendSession.AddOrUpdatePlanGuide(lPlanguide);
                        }
                        Action_OnGrid(TAction.ValidateAllPG, lActionScopeValiAll, lSendSession);
                        break;
                    case TMgrPlanGuideUItoUIAction.PG_ValidateSelected:
                        // Same pattern as PG_ValidateAll, except that the current session is
                        // passed and Action_OnGrid collects the selected rows itself.
                        TSqlsvrCommon.TActionScope lActionScopeValiSelect = (TSqlsvrCommon.TActionScope)bObject;
                        lSendSession = (PGSession)FCurrentSession.CloneWithoutJobs();
                        foreach (PlanGuide lPlanguide in this.PlanGuidGrid.YieldPGuidsByScope(lActionScopeValiSelect))
                        {
                            lSendSession.AddOrUpdatePlanGuide(lPlanguide);
                        }
                        Action_OnGrid(TAction.ValidatePG, lActionScopeValiSelect, FCurrentSession);
                        break;
                    case TMgrPlanGuideUItoUIAction.PG_Import:
                        lSession = (PGSession)FCurrentSession.CloneWithoutJobs();
                        // The payload is an object array: element 0 is the scope and element 1 a
                        // session carrying the import settings. The settings are copied into the
                        // clone, and the backup setting is copied separately.
                        object[] lParameterArray = (object[])bObject;

                        TSqlsvrCommon.TActionScope lActionScope = (TSqlsvrCommon.TActionScope)lParameterArray[0];
                        lSession.UpdateSessionAllInfo((PGSession)lParameterArray[1]);
                        lSession.BackupExistingPGs = ((PGSession)lParameterArray[1]).BackupExistingPGs;

                        Action_OnGrid(TAction.Import, lActionScope, lSession);

                        break;
                    case TMgrPlanGuideUItoUIAction.PG_Migrate:
                        // Same array layout as import. A target database left empty defaults to
                        // the target helper's current database and is written back into the
                        // request session. The source database likewise falls back to the current
                        // session's helper database.
                        object[] lParameterArrayMigrate = (object[])bObject;

                        PGSession lPGSessionMigrate = (PGSession)lParameterArrayMigrate[1];
                        TDBAccessHelper lMigDbHelp = new TDBAccessHelper(lPGSessionMigrate.TargetConnectionProfile);
                        string lDBContext = String.IsNullOrEmpty(lPGSessionMigrate.TargetDatabase) ? lMigDbHelp.CurrentDatabase : lPGSessionMigrate.TargetDatabase;
                        string lSourceDbContext = String.IsNullOrEmpty(FCurrentSession.Database) ? FCurrentSession.DBPGHelper.CurrentDatabase : FCurrentSession.Database;
                        lPGSessionMigrate.TargetDatabase = lDBContext;//If target database is not set on menu, default target database is current context database of source.
                        // Source and target are the same when both the connection profile and the
                        // database match. For example, source profile P with database Sales and
                        // target profile P with no target database, whose helper reports Sales, is
                        // rejected: an error is shown, the result tab switches to its failure view
                        // and null is returned without a dispatch.
                        if (FCurrentSession.ConnectionProfile == lPGSessionMigrate.TargetConnectionProfile && lDBContext == lSourceDbContext)
                        {
                            ShowMessage.Error(rsString.Migrate_SameDatabaseError, MessageBoxButtons.OK);
                            ucPlanGuideMain.ChangeTabToResult(false);
                            return null;
                        }
                        TSqlsvrCommon.TActionScope lActionScopemig = (TSqlsvrCommon.TActionScope)lParameterArrayMigrate[0];

                        lSession = (PGSession)FCurrentSession.CloneWithoutJobs();
                        // The clone takes all settings from the request, including the target
                        // connection profile, and then its target backup setting, before it is
                        // dispatched.
                        lSession.UpdateSessionAllInfo(lPGSessionMigrate);    //update target connection profile

                        lSession.BackupExistingPGsForTarget = lPGSessionMigrate.BackupExistingPGsForTarget;
                        Action_OnGrid(TAction.Migrate, lActionScopemig, lSession);

                        break;
                    case TMgrPlanGuideUItoUIAction.PG_MigrateAll:
                        // Same checks and defaults as PG_Migrate. The only difference is that the
                        // clone is made before the same-database check, and the migrate-all action
                        // is dispatched.
                        lSession = (PGSession)FCurrentSession.CloneWithoutJobs();
                        object[] lParameterArrayMigrateAll = (object[])bObject;

                        PGSession lPGSessionMigrateAll = (PGSession)lParameterArrayMigrateAll[1];
                        TDBAccessHelper lMigAllDbHelp = new TDBAccessHelper(lPGSessionMigrateAll.TargetConnectionProfile);
                        string lAllDBContext = String.IsNullOrEmpty(lPGSessionMigrateAll.TargetDatabase) ? lMigAllDbHelp.CurrentDatabase : lPGSessionMigrateAll.TargetDatabase;
                        string lSourceAllDbContext = String.IsNullOrEmpty(FCurrentSession.Database) ? FCurrentSession.DBPGHelper.CurrentDatabase : FCurrentSession.Database;
                        lPGSessionMigrateAll.TargetDatabase = lAllDBContext;//If target database is not set on menu, default target database is current context database of source.
                        if (FCurrentSession.ConnectionProfile == lPGSessionMigrateAll.TargetConnectionProfile && lAllDBContext == lSourceAllDbContext)
                        {
                            ShowMessage.Error(rsString.Migrate_SameDatabaseError, MessageBoxButtons.OK);
                            ucPlanGuideMain.ChangeTabToResult(false);
                            return null;
                        }
                        TSqlsvrCommon.TActionScope lActionScopeMigAll = (TSqlsvrCommon.TActionScope)lParameterArrayMigrateAll[0];
                        lSession.UpdateSessionAllInfo(lPGSessionMigrateAll);
                        lSession.BackupExistingPGsForTarget = lPGSessionMigrateAll.BackupExistingPGsForTarget;
                        Action_OnGrid(TAction.MigrateAll, lActionScopeMigAll, lSession);
                        break;

                    case TMgrPlanGuideUItoUIAction.PG_Export:
                        // Element 0 of the array is the scope and element 1 a session with the
                        // export settings, which are copied into the clone before dispatch.
                        object[] lParameterArrayExport = (object[])bObject;
                        TSqlsvrCommon.TActionScope lActionScopeExport = (TSqlsvrCommon.TActionScope)lParameterArrayExport[0];
                        lSession = (PGSession)FCurrentSession.CloneWithoutJobs();
                        lSession.UpdateSessionAllInfo((PGSession)lParameterArrayExport[1]);
                        Action_OnGrid(TAction.Export, lActionScopeExport, lSession);

                        break;
                    case TMgrPlanGuideUItoUIAction.PG_ExportAll:
                        // Same array layout and settings copy as PG_Export, with the export-all
                        // action.
                        lSession = (PGSession)FCurrentSession.CloneWithoutJobs();
                        object[] lParameterArrayExportAll = (object[])bObject;

                        TSqlsvrCommon.TActionScope lActionScopeExportAll = (TSqlsvrCommon.TActionScope)lParameterArrayExportAll[0];
                        lSession.UpdateSessionAllInfo((PGSession)lParameterArrayExportAll[1]);

                        Action_OnGrid(TAction.ExportAll, lActionScopeExportAll, lSession);

                        break;

                    case TMgrPlanGuideUItoUIAction.PG_SetWorkFlowData:
                        // Stores workflow data for a session without changing focus or the grid.
                        this.UpdatePGSessionList((PGSession)bObject);
                        break;

                    case TMgrPlanGuideUItoUIAction.PG_HandleFlowWork:
                        // Moves the session's queued follow-up actions forward by one step.
                        HandleNextAction((PGSession)bObject);
                        break;
                    case TMgrPlanGuideUItoUIAction.PG_GetPlanGuideObjectDLLScript:
                        // A clone holding just the requested plan guide is sent synchronously, and
                        // the controller's reply, the script, is returned to the caller.
                        lSession = (PGSession)FCurrentSession.CloneWithoutJobs();
                        lSession.AddOrUpdatePlanGuide((PlanGuide)bObject);
                        lRtn = Action_OnGrid(TAction.GetPlanGuideDLLScript, TSqlsvrCommon.TActionScope.ActionScopeNone, lSession);
                        break;
                }//switch
            }
            else if (aAction is TMgrPlanGuideControllerAction)
            {
                TMgrPlanGuideControllerAction lControllerAction = (TMgrPlanGuideControllerAction)aAction;
                switch (lControllerAction)
                {
                    case TMgrPlanGuideControllerAction.CloseAll_Request:
                        // Saving the layout on a close-all request keeps grid layouts across
                        // sessions of the application.
                        SaveLayout();
                        break;

                    case TMgrPlanGuideControllerAction.PGCtrGetPGList_Wait:
                        // The Wait handler clears and rebinds grid controls, so it is run through
                        // Invoke on the control's thread. The status text is keyed by the session
                        // that came with the callback.
                        base.Invoke(new delegate_General(Return_GetPGList_Wait));
                        this.SetStatusText(this, PlanGuideCommon.ToKey(lSendSession), "Getting plan guides...");
                        break;
                    case TMgrPlanGuideControllerAction.PGCtrGetPGList_Content:
                        // Each Content packet is applied on the control's thread; packets are
                        // handled in the order they arrive.
                        base.Invoke(new delegate_Void(Return_GetPGList_Update), bObject);
                        break;
                    case TMgrPlanGuideControllerAction.PGCtrGetPGList_Complete:
                        // The list-plan-guides entry for this session key is released before the
                        // grid is finalised, so the refresh button can be enabled again by
                        // UpdateAction.
                        this.Concurrent(PlanGuideCommon.ToKey(lSendSession), TPGProcessing.ListPlanGuides, null, ConcurrentAction.CA_Release_Query);
                        base.Invoke(new delegate_Void(Return_GetPGList_Complete), bObject);
                        this.SetStatusText(this, PlanGuideCommon.ToKey(lSendSession), "");
                        break;

                    case TMgrPlanGuideControllerAction.PGCtrPGMigratePG_Wait:
                    case TMgrPlanGuideControllerAction.PGCtrPGMigrateAllPG_Wait:
                        // Migrate and export runs share ReturnRunResultWait, which resets the
                        // tally, the backup count and the result grid; only the status text
                        // differs.
                        base.Invoke(new delegate_General(ReturnRunResultWait));
                        this.SetStatusText(this, PlanGuideCommon.ToKey(lSendSession), "Migrating plan guides...");
                        break;
                    case TMgrPlanGuideControllerAction.PGCtrPGExportPG_Wait:
                    case TMgrPlanGuideControllerAction.PGCtrPGExportAllPG_Wait:
                        base.Invoke(new delegate_General(ReturnRunResultWait));
                        this.SetStatusText(this, PlanGuideCommon.ToKey(lSendSession), "Exporting plan guides...");
                        break;
                    case TMgrPlanGuideControllerAction.PGCtrPGImportPG_Wait:
                        base.Invoke(new delegate_General(ReturnRunResultWait));
                        this.SetStatusText(this, PlanGuideCommon.ToKey(lSendSession), "Importing plan guides...");
                        break;

                    case TMgrPlanGuideControllerAction.PGCtrPGMigratePG_Content:
                    case TMgrPlanGuideControllerAction.PGCtrPGMigrateAllPG_Content:
                        // Single and all-scope migrations share one Content handler, which accepts
                        // only migrate-related statuses.
                        base.Invoke(new delegate_Void(ReturnRunResultMigrateUpdate), bObject);
                        break;
                    case TMgrPlanGuideControllerAction.PGCtrPGExportPG_Content:
                    case TMgrPlanGuideControllerAction.PGCtrPGExportAllPG_Content:
                        base.Invoke(new delegate_Void(ReturnRunResultExportUpdate), bObject);
                        break;
                    case TMgrPlanGuideControllerAction.PGCtrPGImportPG_Content:
                        base.Invoke(new delegate_Void(ReturnRunResultImportUpdate), bObject);
                        break;

                    case TMgrPlanGuideControllerAction.PGCtrPGMigratePG_Complete:
                        // Release happens before the completion handler, and the status text is
                        // cleared afterwards.
                        this.Concurrent(PlanGuideCommon.ToKey(lSendSession), TPGProcessing.MigratePG, null, ConcurrentAction.CA_Release_Query);
                        base.Invoke(new delegate_Void(Return_Migrate_Complete), bObject);
                        this.SetStatusText(this, PlanGuideCommon.ToKey(lSendSession), "");
                        break;
                    case TMgrPlanGuideControllerAction.PGCtrPGMigrateAllPG_Complete:
                        this.Concurrent(PlanGuideCommon.ToKey(lSendSession), TPGProcessing.MigratePG, null, ConcurrentAction.CA_Release_Query);
                        base.Invoke(new delegate_Void(Return_MigrateAll_Complete), bObject);
                        this.SetStatusText(this, PlanGuideCommon.ToKey(lSendSession), "");
                        break;
                    case TMgrPlanGuideControllerAction.PGCtrPGExportPG_Complete:
                        // Export completion releases the entry, merges the results into the
                        // current session, then writes a summary. Passed counts every processed
                        // guide, failures included, because UpdatePlanGuideResult increments it
                        // for error statuses too.
                        this.Concurrent(PlanGuideCommon.ToKey(lSendSession), TPGProcessing.ExportPG, null, ConcurrentAction.CA_Release_Query);
                        base.Invoke(new delegate_Void(Return_Export_Complete), bObject);
                        // The plural message is chosen only above one. For example, Passed 3 and
                        // Failed 1 give the many-guides message, while Passed 1 or 0 give the
                        // single-guide one.
                        if (FCurrentPlanGuideResult.Passed > 1)
                        {
                            this.SetStatusText(this, PlanGuideCommon.ToKey(lSendSession),
                                    String.Format(rsString.ComplexPlanGuidesdetailMessage, "exported", FCurrentPlanGuideResult.Passed, FCurrentPlanGuideResult.Failed));
                        }
                        else
                        {
                            this.SetStatusText(this, PlanGuideCommon.ToKey(lSendSession),
                                    String.Format(rsString.SinglePlanGuidedetailMessage, "exported", FCurrentPlanGuideResult.Passed, FCurrentPlanGuideResult.Failed));
                        }
                        // The message tree is redrawn after the session has received the export
                        // messages.
                        base.Invoke(new delegate_Void_Void(this.ucPlanGuideMain.RefleshTreeListPlanGuideMessage));
                        break;
                    case TMgrPlanGuideControllerAction.PGCtrPGExportAllPG_Complete:
                        this.Concurrent(PlanGuideCommon.ToKey(lSendSession), TPGProcessing.ExportPG, null, ConcurrentAction.CA_Release_Query);
                        base.Invoke(new delegate_Void(Return_ExportAll_Complete), bObject);
                        // Same summary rule as for single-scope export.
                        if (FCurrentPlanGuideResult.Passed > 1)
                        {
                            this.SetStatusText(this, PlanGuideCommon.ToKey(lSendSession),
                                    String.Format(rsString.ComplexPlanGuidesdetailMessage, "exported", FCurrentPlanGuideResult.Passed, FCurrentPlanGuideResult.Failed));
                        }
                        else
                        {
                            this.SetStatusText(this, PlanGuideCommon.ToKey(lSendSession),
                                    String.Format(rsString.SinglePlanGuidedetailMessage, "exported", FCurrentPlanGuideResult.Passed, FCurrentPlanGuideResult.Failed));
                        }
                        base.Invoke(new delegate_Void_Void(this.ucPlanGuideMain.RefleshTreeListPlanGuideMessage));
                        break;
                    case TMgrPlanGuideControllerAction.PGCtrPGImportPG_Complete:
                        // Import completion also refreshes the result jobs and the button states,
                        // through Return_Import_Complete.
                        this.Concurrent(PlanGuideCommon.ToKey(lSendSession), TPGProcessing.ImportPG, null, ConcurrentAction.CA_Release_Query);
                        base.Invoke(new delegate_Void(Return_Import_Complete), bObject);
                        this.SetStatusText(this, PlanGuideCommon.ToKey(lSendSession), "");
                        break;
                    case TMgrPlanGuideControllerAction.PGCtrPGExportAllPG_Error:
                        // Each Error branch releases the entry for its own process kind and
                        // switches the result tab to its failure view; no status text is written.
                        this.Concurrent(PlanGuideCommon.ToKey(lSendSession), TPGProcessing.ExportPG, null, ConcurrentAction.CA_Release_Query);
                        base.Invoke(new delegate_Void(Return_Result_Error), bObject);
                        break;
                    case TMgrPlanGuideControllerAction.PGCtrPGExportPG_Error:
                        this.Concurrent(PlanGuideCommon.ToKey(lSendSession), TPGProcessing.ExportPG, null, ConcurrentAction.CA_Release_Query);
                        base.Invoke(new delegate_Void(Return_Result_Error), bObject);
                        break;
                    case TMgrPlanGuideControllerAction.PGCtrPGImportPG_Error:
                        this.Concurrent(PlanGuideCommon.ToKey(lSendSession), TPGProcessing.ImportPG, null, ConcurrentAction.CA_Release_Query);
                        base.Invoke(new delegate_Void(Return_Result_Error), bObject);
                        break;
                    case TMgrPlanGuideControllerAction.PGCtrPGMigrateAllPG_Error:
                        this.Concurrent(PlanGuideCommon.ToKey(lSendSession), TPGProcessing.MigratePG, null, ConcurrentAction.CA_Release_Query);
                        base.Invoke(new delegate_Void(Return_Result_Error), bObject);
                        break;
                    case TMgrPlanGuideControllerAction.PGCtrPGMigratePG_Error:
                        this.Concurrent(PlanGuideCommon.ToKey(lSendSession), TPGProcessing.MigratePG, null, ConcurrentAction.CA_Release_Query);
                        base.Invoke(new delegate_Void(Return_Result_Error), bObject);
                        break;

                    case TMgrPlanGuideControllerAction.PGCtrPGValidatePG_Wait:
                        // ReturnWait receives the recorded UI action so it can count either the
                        // selected rows or all rows as the expected total.
                        base.Invoke(new delegate_Void(ReturnWait), FCurrentUIAction);
                        this.SetStatusText(this, PlanGuideCommon.ToKey(lSendSession), "Validating plan guides...");
                        break;
                    case TMgrPlanGuideControllerAction.PGCtrPGDeletePG_Wait:
                        base.Invoke(new delegate_Void(ReturnWait), FCurrentUIAction);
                        this.SetStatusText(this, PlanGuideCommon.ToKey(lSendSession), "Deleting plan guides...");
                        break;
                    case TMgrPlanGuideControllerAction.PGCtrPGEnablePG_Wait:
                        base.Invoke(new delegate_Void(ReturnWait), FCurrentUIAction);
                        this.SetStatusText(this, PlanGuideCommon.ToKey(lSendSession), "Enabling plan guides...");
                        break;
                    case TMgrPlanGuideControllerAction.PGCtrPGDisablePG_Wait:
                        base.Invoke(new delegate_Void(ReturnWait), FCurrentUIAction);
                        this.SetStatusText(this, PlanGuideCommon.ToKey(lSendSession), "Disabling plan guides...");
                        break;

                    case TMgrPlanGuideControllerAction.PGCtrPGValidatePG_Content:
                        // Validation packets update validity flags in the current session and add
                        // to the tally.
                        base.Invoke(new delegate_Void(ReturnUpdateValidate), bObject);
                        break;
                    case TMgrPlanGuideControllerAction.PGCtrPGDeletePG_Content:
                        // Delete packets are collected in FCurrentResult; the plan guides
                        // themselves are removed only at completion.
                        base.Invoke(new delegate_Void(ReturnDeleteUpdate), bObject);
                        break;
                    case TMgrPlanGuideControllerAction.PGCtrPGDisablePG_Content:
                        base.Invoke(new delegate_Void(ReturnDisableUpdate), bObject);
                        break;
                    case TMgrPlanGuideControllerAction.PGCtrPGEnablePG_Content:
                        base.Invoke(new delegate_Void(ReturnEnableUpdate), bObject);
                        break;
                    case TMgrPlanGuideControllerAction.PGCtrPGValidatePG_Complete:
                        // Plan-guide operations are released with a key built from the session and
                        // its plan guides, which differs from the session-only key used for list,
                        // import, export and migrate runs.
                        this.Concurrent(PlanGuideCommon.ToKey(lSendSession, lSendSession.PlanGuides), TPGProcessing.ValidatePG, null, ConcurrentAction.CA_Release_Query);
                        // Status text is written before the completion handler here, the opposite
                        // of the enable, disable and delete branches, which run their handler
                        // first.
                        if (FCurrentPlanGuideResult.Passed > 1)
                        {
                            this.SetStatusText(this, PlanGuideCommon.ToKey(lSendSession),
                                    String.Format(rsString.ComplexPlanGuidesdetailMessage, "validated", FCurrentPlanGuideResult.Passed, FCurrentPlanGuideResult.Failed));
                        }
                        else
                        {
                            this.SetStatusText(this, PlanGuideCommon.ToKey(lSendSession),
                                    String.Format(rsString.SinglePlanGuidedetailMessage, "validated", FCurrentPlanGuideResult.Passed, FCurrentPlanGuideResult.Failed));
                        }
                        base.Invoke(new delegate_Void(ReturnValidateComplete), bObject);
                        break;
                    case TMgrPlanGuideControllerAction.PGCtrPGEnablePG_Complete:
                        // The focused row and the detail view are refreshed before the entry is
                        // released and the summary is written.
                        base.Invoke(new delegate_Void(ReturnEnableComplete), bObject);
                        this.Concurrent(PlanGuideCommon.ToKey(lSendSession, lSendSession.PlanGuides), TPGProcessing.EnablePG, null, ConcurrentAction.CA_Release_Query);
                        if (FCurrentPlanGuideResult.Passed > 1)
                        {
                            this.SetStatusText(this, PlanGuideCommon.ToKey(lSendSession),
                                    String.Format(rsString.ComplexPlanGuidesdetailMessage, "enabled", FCurrentPlanGuideResult.Passed, FCurrentPlanGuideResult.Failed));
                        }
                        else
                        {
                            this.SetStatusText(this, PlanGuideCommon.ToKey(lSendSession),
                                    String.Format(rsString.SinglePlanGuidedetailMessage, "enabled", FCurrentPlanGuideResult.Passed, FCurrentPlanGuideResult.Failed));
                        }
                        base.Invoke(new delegate_Void_Void(this.ucPlanGuideMain.RefleshTreeListPlanGuideMessage));
                        break;
                    case TMgrPlanGuideControllerAction.PGCtrPGDisablePG_Complete:
                        base.Invoke(new delegate_Void(ReturnDisableComplete), bObject);
                        this.Concurrent(PlanGuideCommon.ToKey(lSendSession, lSendSession.PlanGuides), TPGProcessing.DisablePG, null, ConcurrentAction.CA_Release_Query);
                        if (FCurrentPlanGuideResult.Passed > 1)
                        {
                            this.SetStatusText(this, PlanGuideCommon.ToKey(lSendSession),
                                    String.Format(rsString.ComplexPlanGuidesdetailMessage, "disabled", FCurrentPlanGuideResult.Passed, FCurrentPlanGuideResult.Failed));
                        }
                        else
                        {
                            this.SetStatusText(this, PlanGuideCommon.ToKey(lSendSession),
                                    String.Format(rsString.SinglePlanGuidedetailMessage, "disabled", FCurrentPlanGuideResult.Passed, FCurrentPlanGuideResult.Failed));
                        }
                        base.Invoke(new delegate_Void_Void(this.ucPlanGuideMain.RefleshTreeListPlanGuideMessage));
                        break;
                    case TMgrPlanGuideControllerAction.PGCtrPGDeletePG_Complete:
                        // Deletion completion removes the collected plan guides from the current
                        // session and updates the buttons; no message-tree redraw follows.
                        base.Invoke(new delegate_Void(ReturnDeleteComplete), bObject);
                        this.Concurrent(PlanGuideCommon.ToKey(lSendSession, lSendSession.PlanGuides), TPGProcessing.DeletePG, null, ConcurrentAction.CA_Release_Query);
                        if (FCurrentPlanGuideResult.Passed > 1)
                        {
                            this.SetStatusText(this, PlanGuideCommon.ToKey(lSendSession),
                                    String.Format(rsString.ComplexPlanGuidesdetailMessage, "deleted", FCurrentPlanGuideResult.Passed, FCurrentPlanGuideResult.Failed));
                        }
                        else
                        {
                            this.SetStatusText(this, PlanGuideCommon.ToKey(lSendSession),
                                    String.Format(rsString.SinglePlanGuidedetailMessage, "deleted", FCurrentPlanGuideResult.Passed, FCurrentPlanGuideResult.Failed));
                        }
                        break;
                }//switch
                // Button states are refreshed after every controller callback. UpdateAction reads
                // FCurrentSession, not its argument, so the null lSession passed here makes no
                // difference.
                this.Invoke(new delegate_Void_PGSession(UpdateAction), lSession);
            }//else if

            // UI actions may return a value; controller callbacks always return null.
            return lRtn;
        }//End of ExecuteInUIFromUserControl

        /// <summary>
        /// Takes at most one step from the stored session's queue per call. GetPGDetail is simply
        /// removed, RefreshPlanGuide starts a list request whose completion calls this method
        /// again, and ChangeDatabase asks the session tab to switch to the database received from
        /// the lab. A queue emptied this way is set to null, and a session unknown to the list is
        /// ignored.
        /// </summary>
        private void HandleNextAction(PGSession incomingSession) // if session exist in UI then handle next action
        {
            PGSession lOutgoingSession = FSessionList.GetPGSessionById(incomingSession.GroupID);
            if (lOutgoingSession != null)
            {
                if (lOutgoingSession.NextActions != null && lOutgoingSession.NextActions.Count > 0)
                {
                    // Peek then Dequeue inside each case means an action leaves the queue only
                    // after it has been started. A queue of RefreshPlanGuide followed by
                    // GetPGDetail therefore takes two list completions to drain.
                    switch (lOutgoingSession.NextActions.Peek())
                    {
                        case TNextAction.GetPGDetail:
                            lOutgoingSession.NextActions.Dequeue();
                            break;
                        case TNextAction.RefreshPlanGuide:
                            Action_OnGrid(TAction.GetPlanGuides, TSqlsvrCommon.TActionScope.ActionScopeNone, lOutgoingSession.CloneWithoutJobs());
                            lOutgoingSession.NextActions.Dequeue();
                            break;
                        case TNextAction.ChangeDatabase:
                            base.BaseUserControlObj.ExecuteInUIToUserControl(new TCommandWithCallerID(TMgrPlanGuideUItoUIAction.PG_ChangeDatabase, TMgrPlanGuideMidUIs.MgrPlanGuideSessionTab), incomingSession.ReceivePlanGuideDBFromLab);                            
                            lOutgoingSession.NextActions.Dequeue();
                            break;
                    }
                    if (lOutgoingSession.NextActions.Count == 0)
                    {
                        lOutgoingSession.NextActions = null;
                    }
                }
            }
        }

        private void initChildUIEvent()
        {
            // The description page has no session of its own; its create request is forwarded to
            // the header, which opens a new session tab.
            ucPlanGuideDesc.Desc_Create_PGSession += new delegate_General(ucPlanGuideDesc_Desc_Create_PGSession);
        }

        void ucPlanGuideDesc_Desc_Create_PGSession()
        {
            this.ucPlanGuideSessionHeader.CreateNewSessionWithTabAdd();
        }

        #region 
        void SaveFilterConditionToCurrentSession(int aSelectIndex, string aCondition, string GridFilterStr)
        {
            // Filter values go into the current session and the list entry is refreshed; a later
            // focus change restores them through SetAndDoFilter.
            FCurrentSession.FilterSelectIndex = aSelectIndex;
            FCurrentSession.FilterCondition = aCondition;
            FCurrentSession.GridFilterString = GridFilterStr;
            FSessionList.AddOrUpdateSession(FCurrentSession);
        }
        #endregion
        private void ShowDescPage(bool aIsShow)
        {
            // Both panels are docked to fill the same area, so exactly one of them is visible at
            // any time.
            this.panPlanGuideDesc.Visible = aIsShow;
            panPlanGuideMain.Visible = !aIsShow;
        }

        #region IManagePlanToApplication 成员
        private object ChildrenUI_ExecuteInUIToUserControl(object aAction, object aData)
        {
            // The action must be a TCommandWithCallerID, since the cast throws for any other type.
            return base.BaseUserControlObj.ExecuteInUIToUserControl((TCommandWithCallerID)aAction, aData);
        }

        #region private method
        private void UpdatePGSessionList(PGSession aSession)
        {
            // A null session is ignored. The lock serialises list updates with every other caller
            // that locks the same list object.
            if (aSession != null)
            {
                lock (FSessionList)
                {
                    FSessionList.AddOrUpdateSession(aSession);
                }
            }
        }

        private void UpdatePGSessionList(PGSession aSession, bool aIsNeedTransform)
        {
            if (aSession != null)
            {
                lock (FSessionList)
                {
                    // Same as the overload above, but passes the transform flag through to
                    // AddOrUpdateSession; list content packets use true.
                    FSessionList.AddOrUpdateSession(aSession, aIsNeedTransform);
                }
            }
        }
        #endregion



        private bool ButtonEnableConcurrent(TAction aAction, TSqlsvrCommon.TActionScope aScope, TPGProcessing aProcess)
        {
            // Issues an action-start query for the keys of the given action and scope; a button is
            // enabled only when the answer is Allow.
            return Concurrent(GetKeysToCheck(aAction, aScope), aProcess, null, ConcurrentAction.CA_Action_Start) == ConcurrentSearchingRtn.Allow;
        }
        #endregion

        /// <summary>
        /// Update Grid and Button status
        /// </summary>
        /// <param name="aPGSession"></param>
        private void UpdateAction(PGSession aPGSession)
        {
            ConcurrentSearchingRtn lRtn;
            // The progress-bar probe runs only once the window handle exists. A NotAllow answer
            // for CheckProgressBar means work is still running, which shows the bar.
            if (base.IsHandleCreated)
            {
                lRtn = Concurrent(PlanGuideCommon.ToKey(FCurrentSession), TPGProcessing.CheckProgressBar, null, ConcurrentAction.CA_Action_Start);
                FProgressBarVisible = (lRtn == ConcurrentSearchingRtn.NotAllow);
                (base.BaseUserControlObj as ucManagePlanBaseUserControl).SetStatusBarProgressBar(FProgressBarVisible);
            }


            // These defaults are all overwritten below; each flag ends up as the answer of one
            // concurrency probe.
            bool lValidateEnable = true;
            bool lImportEnable = true;
            bool lRefreshEnable = true;
            bool lDeleteEnable = true;
            bool lMigrateEnable = true;
            bool lExportEnable = true;
            bool lEnablePGEnable = true;
            bool lDisablePGEnable = true;

            // Plan-guide buttons are probed with the selected scope, so their keys are the
            // selected rows. Refresh and import use session-level keys.
            lEnablePGEnable = ButtonEnableConcurrent(TAction.EnablePG, TSqlsvrCommon.TActionScope.ActionScopeSeleted, TPGProcessing.EnablePG);
            lDisablePGEnable = ButtonEnableConcurrent(TAction.DisablePG, TSqlsvrCommon.TActionScope.ActionScopeSeleted, TPGProcessing.DisablePG);
            lRefreshEnable = ButtonEnableConcurrent(TAction.GetPlanGuides, TSqlsvrCommon.TActionScope.ActionScopeNone, TPGProcessing.ListPlanGuides);
            lValidateEnable = ButtonEnableConcurrent(TAction.ValidatePG, TSqlsvrCommon.TActionScope.ActionScopeSeleted, TPGProcessing.ValidatePG);
            lDeleteEnable = ButtonEnableConcurrent(TAction.DeletePG, TSqlsvrCommon.TActionScope.ActionScopeSeleted, TPGProcessing.DeletePG);
            lImportEnable = ButtonEnableConcurrent(TAction.Import, TSqlsvrCommon.TActionScope.ActionScopeNone, TPGProcessing.ImportPG);
            lExportEnable = ButtonEnableConcurrent(TAction.Export, TSqlsvrCommon.TActionScope.ActionScopeSeleted, TPGProcessing.ExportPG);
            lMigrateEnable = ButtonEnableConcurrent(TAction.Migrate, TSqlsvrCommon.TActionScope.ActionScopeSeleted, TPGProcessing.MigratePG);

            // All eight states are pushed to the main child in one call.
            this.ucPlanGuideMain.UpdateAction(lValidateEnable, lDeleteEnable, lRefreshEnable,
                lImportEnable, lMigrateEnable, lExportEnable, lEnablePGEnable, lDisablePGEnable);
        }

        /// <summary>
        /// for update session and update result for run process
        /// </summary>
        /// <param name="aPlanGuide"></param>
        /// <param name="aResult"></param>
        private void UpdatePlanGuideResult(PlanGuide aPlanGuide, ref PlanGuideResult aResult)
        {
            // Tallies one returned plan guide. Error statuses raise both Failed and Passed, so
            // Passed counts processed guides. For example, Replaced raises Replaced and Passed,
            // Created raises only Create, Existing only Existing, and Passed changes nothing. The
            // result is passed by ref so the increments land in the caller's variable, including
            // when that is a field.
            switch (aPlanGuide.Status)
            {
                case TPlanGuideStatus.Skipped:
                    aResult.Skipped++;
                    aResult.Passed++;
                    break;
                case TPlanGuideStatus.Replaced:
                    aResult.Replaced++;
                    aResult.Passed++;
                    break;
                case TPlanGuideStatus.EnError:
                case TPlanGuideStatus.DisError:
                case TPlanGuideStatus.ValidError:
                case TPlanGuideStatus.DelError:
                case TPlanGuideStatus.MigError:
                case TPlanGuideStatus.ExpError:
                case TPlanGuideStatus.ImpError:
                    aResult.Failed++;
                    aResult.Passed++;
                    break;
                case TPlanGuideStatus.Deleted:
                    aResult.Deleted++;
                    aResult.Passed++;
                    break;
                case TPlanGuideStatus.Created:
                    aResult.Create++;
                    break;
                case TPlanGuideStatus.Existing:
                    aResult.Existing++;
                    break;
                case TPlanGuideStatus.Enabled:
                case TPlanGuideStatus.Disabled:
                case TPlanGuideStatus.Exported:
                case TPlanGuideStatus.Imported:
                case TPlanGuideStatus.Validated:
                case TPlanGuideStatus.Migrated:
                    aResult.Passed++;
                    break;
                case TPlanGuideStatus.Passed:
                    break;
            }
        }

        #region Return content or status text process

        private void Return_GetPGList_Wait()
        {
            // The current session's list and the grid are emptied before new packets arrive,
            // because Content handlers append to them.
            FCurrentSession.ClearPlanGuideList();
            this.ucPlanGuideMain.Clear();
            if (!FIsRefreshClicked)
            {
                // Names sent from the lab are pre-selected only when this list was not started by
                // a manual refresh; the flag is then cleared for the next run.
                this.ucPlanGuideMain.SelectPlanGuides(FCurrentSession.ReceivePlanGuideNameFromLab);
            }
            FIsRefreshClicked = false;
            this.ucPlanGuideMain.BindingGridData(FCurrentSession);
            this.RefreshStatusBar();
        }

        private void ReturnRunResultWait()
        {
            // A fresh tally, the -1 backup sentinel and an empty result grid start every migrate
            // or export run.
            FCurrentPlanGuideResult = new PlanGuideResult();
            FBackupCount = -1;
            this.ucPlanGuideMain.UpdateResultHeader(FCurrentPlanGuideResult);
            FCurrentResult.ClearPlanGuideList();
            this.ucPlanGuideMain.BindingDataResultGrid(FCurrentResult.PlanGuides);
            this.RefreshStatusBar();
        }
        private void ReturnWait(object aAction)
        {
            TMgrPlanGuideUItoUIAction lAction = (TMgrPlanGuideUItoUIAction)aAction;
            FCurrentPlanGuideResult = new PlanGuideResult();
            switch (lAction)
            {
                case TMgrPlanGuideUItoUIAction.PG_Enable:
                case TMgrPlanGuideUItoUIAction.PG_Disable:
                case TMgrPlanGuideUItoUIAction.PG_ValidateSelected:
                case TMgrPlanGuideUItoUIAction.PG_DeleteSelect:
                    // The expected total is counted from the grid by scope. For example, enable
                    // with 4 selected rows sets TotalPlanGuide to 4, while enable-all counts every
                    // row in the all scope. Other actions leave it at its default.
                    FCurrentPlanGuideResult.TotalPlanGuide = this.ucPlanGuideMain.PlanGuidGrid.YieldSelectRowCount(TSqlsvrCommon.TActionScope.ActionScopeSeleted);
                    break;
                case TMgrPlanGuideUItoUIAction.PG_EnableAll:
                case TMgrPlanGuideUItoUIAction.PG_DisableAll:
                case TMgrPlanGuideUItoUIAction.PG_ValidateAll:
                case TMgrPlanGuideUItoUIAction.PG_DeleteAll:
                    FCurrentPlanGuideResult.TotalPlanGuide = this.ucPlanGuideMain.PlanGuidGrid.YieldSelectRowCount(TSqlsvrCommon.TActionScope.ActionScopeAll);
                    break;
                default:
                    break;
            }
            this.ucPlanGuideMain.UpdateResultHeader(FCurrentPlanGuideResult);
            FCurrentResult.ClearPlanGuideList();
            this.ucPlanGuideMain.BindingDataResultGrid(FCurrentResult.PlanGuides);
            this.RefreshStatusBar();
        }

        private void Return_GetPGList_Update(object aOjbect)
        {
            PGSession lSession = (PGSession)aOjbect;
            // BeginUpdate and EndUpdate bracket the batch so the grid redraws once per packet
            // instead of once per plan guide.
            this.ucPlanGuideMain.PlanGuidGrid.BeginUpdate();
            // The packet is stored in the session list with transformation before its plan guides
            // are appended to the current session.
            UpdatePGSessionList(lSession, true);
            FCurrentSession.AddPlanGuidesMessage(lSession);
            this.ucPlanGuideMain.PlanGuidGrid.EndUpdate();
            this.RefreshStatusBar();
        }

        private void Return_Result_Error(object aObject)
        {
            // Switches the result tab to its failure view.
            this.ucPlanGuideMain.ChangeTabToResult(false);
        }
        private void Return_Validate_complete(object aObject)
        {
        }

        private void Return_GetPGList_Complete(object aObject)
        {
            // Button states are recomputed before the next queued action starts, because that
            // action may begin another list request.
            UpdateAction(FCurrentSession);
            HandleNextAction(FCurrentSession);
            this.RefreshStatusBar();
        }

        private void Return_Migrate_Complete(object aObject)
        {
            // Migration completion refreshes the job display in the result tab.
            this.ucPlanGuideMain.UpdateAnyJobInPGResult();
        }

        private void Return_MigrateAll_Complete(object aObject)
        {
            this.ucPlanGuideMain.UpdateAnyJobInPGResult();
        }

        private void Return_Export_Complete(object aObject)
        {
            // Statuses collected during the export are merged into the current session's
            // plan-guide messages.
            FCurrentSession.AddPlanGuidesMessage(FCurrentResult);
        }

        private void Return_ExportAll_Complete(object aObject)
        {
            FCurrentSession.AddPlanGuidesMessage(FCurrentResult);
        }

        private void Return_Import_Complete(object aObject)
        {
            // Import completion refreshes the result jobs, the button states and the status bar.
            this.ucPlanGuideMain.UpdateAnyJobInPGResult();
            UpdateAction(FCurrentSession);
            this.RefreshStatusBar();
        }

        private void ReturnValidateComplete(object aObject)
        {
            // Redraws the message tree and the detail view after validation flags have changed.
            this.ucPlanGuideMain.RefleshTreeListPlanGuideMessage();
            this.ucPlanGuideMain.RefleshPlanGuideInfo();
        }

        private void ReturnEnableComplete(object aObject)
        {
            // Only the focused row is refreshed after enabling.
            this.ucPlanGuideMain.PlanGuidGrid.RefleshFocusRow();
            this.ucPlanGuideMain.RefleshPlanGuideInfo();
        }

        private void ReturnDisableComplete(object aObject)
        {
            // Same refresh as after enabling.
            this.ucPlanGuideMain.PlanGuidGrid.RefleshFocusRow();
            this.ucPlanGuideMain.RefleshPlanGuideInfo();
        }

        private void ReturnDeleteComplete(object aObject)
        {
            // Removal of deleted plan guides is deferred to completion, when FCurrentResult holds
            // every deleted guide.
            UpdateEngineReturnDeletePGSession();
        }

        private void ReturnUpdateValidate(object aOjbect)
        {
            PGSession lSession = (PGSession)aOjbect;
            // Copies validity into the current session and adds the packet's guides to the tally.
            UpdateEngineReturnValidatePGSession(lSession);//PlanGuideresult ref property
        }

        private void UpdateEngineReturnEnDisablePGSession(PGSession aSession)
        {
            // Copies the status of every plan guide in the packet into the current session.
            FCurrentSession.UpdateAllPlanGuideStatus(aSession);
        }

        private void UpdateSessionPlanGuideMessage()
        {
            // Applies the collected run results to the current session, then redraws the message
            // tree through Invoke on the control's thread.
            FCurrentSession.UpdateAllPlanGuideStatus(FCurrentResult);            
            base.Invoke(new delegate_Void_Void(this.ucPlanGuideMain.RefleshTreeListPlanGuideMessage));
        }

        private void UpdateEngineReturnDeletePGSession()
        {
            // BeginDelete and EndDelete bracket the removal so the grid handles it as one batch;
            // FCurrentResult lists the plan guides to remove.
            this.ucPlanGuideMain.PlanGuidGrid.BeginDelete();
            FCurrentSession.DeleteSessionPlanGuide(FCurrentResult); //PlanGuideresult ref property
            this.ucPlanGuideMain.PlanGuidGrid.EndDelete();

            // Button states and the status bar follow the shrunken list.
            this.UpdateAction(FCurrentSession);
            this.RefreshStatusBar();
        }

        private void UpdateEngineReturnValidatePGSession(PGSession aSession)
        {
            // Validity is copied first, then each guide's status is tallied, so the tally matches
            // the flags the grid now shows.
            FCurrentSession.UpdatePlanGuidesIsValid(aSession);
            foreach (PlanGuide lPGuide in aSession.PlanGuides)
            {
                UpdatePlanGuideResult(lPGuide, ref FCurrentPlanGuideResult);
            }
        }

        private void ReturnEnableUpdate(object aOjbect)
        {
            // Enable and disable packets update statuses and the tally in the same way.
            PGSession lSession = (PGSession)aOjbect;
            UpdateEngineReturnEnDisablePGSession(lSession);
            foreach (PlanGuide lPGuide in lSession.PlanGuides)
            {
                UpdatePlanGuideResult(lPGuide, ref FCurrentPlanGuideResult);
            }
        }
        private void ReturnDisableUpdate(object aOjbect)
        {
            PGSession lSession = (PGSession)aOjbect;
            UpdateEngineReturnEnDisablePGSession(lSession);
            foreach (PlanGuide lPGuide in lSession.PlanGuides)
            {
                UpdatePlanGuideResult(lPGuide, ref FCurrentPlanGuideResult);
            }
        }

        private void ReturnDeleteUpdate(object aOjbect)
        {
            PGSession lSession = (PGSession)aOjbect;
            // Only the packet's first plan guide is considered, and it is recorded only when a
            // matching guide exists in the current session; one delete packet therefore adds at
            // most one entry.
            foreach (PlanGuide lPGuide in this.FCurrentSession.PlanGuides)
            {
                if (lPGuide.Equals(lSession.PlanGuides[0]))
                {
                    FCurrentResult.AddOrUpdatePlanGuide(lSession.PlanGuides[0]);
                    UpdatePlanGuideResult(lSession.PlanGuides[0], ref FCurrentPlanGuideResult);
                    break;
                }
            }
        }

        //run result section
        private void ReturnRunResultExportUpdate(object aOjbect)
        {
            try
            {
                // A failed session aborts handling of this packet: its error is shown and the
                // result tab switches to the failure view.
                PGSession lSession = (PGSession)aOjbect;
                if (lSession.Status == TSessionStatus.Failed)
                {
                    ShowMessage.Error(lSession.ErrorMessage, MessageBoxButtons.OK);
                    this.ucPlanGuideMain.ChangeTabToResult(false);
                    return;
                }
                int lCountOfPlanguide = lSession.PlanGuides.Count;
                // A packet without plan guides is the summary: it switches the result tab to the
                // success view and sets the total from the session's TotalPlanGuides.
                if (lCountOfPlanguide <= 0)
                {
                    this.ucPlanGuideMain.ChangeTabToResult(true);
                    FCurrentPlanGuideResult.TotalPlanGuide = lSession.TotalPlanGuides;
                    this.ucPlanGuideMain.UpdateResultHeader(FCurrentPlanGuideResult);
                }
                else
                {
                    foreach (PlanGuide planGuide in FCurrentSession.PlanGuides)
                    {
                        // The exported guide takes its validity and validation status from the
                        // matching current-session guide, so the result grid shows the same
                        // validity as the main grid.
                        if (planGuide.Equals(lSession.PlanGuides[0]))
                        {
                            lSession.PlanGuides[0].IsValid = planGuide.IsValid;
                            lSession.PlanGuides[0].ValidteStatus = planGuide.ValidteStatus;
                            FCurrentResult.AddOrUpdatePlanGuide(lSession.PlanGuides[0]);
                            UpdatePlanGuideResult(lSession.PlanGuides[0], ref FCurrentPlanGuideResult);
                            this.ucPlanGuideMain.UpdateResultHeader(FCurrentPlanGuideResult);
                            break;
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // On any failure the result jobs are refreshed and the failure view shown before
                // the exception propagates to the caller.
                this.ucPlanGuideMain.UpdateAnyJobInPGResult();
                this.ucPlanGuideMain.ChangeTabToResult(false);
                throw ex;
            }
        }//End of ReturnRunResultUpdate

        private void ReturnRunResultMigrateUpdate(object aOjbect)
        {
            try
            {
                PGSession lSession = (PGSession)aOjbect;
                if (lSession.Status == TSessionStatus.Failed)
                {
                    ShowMessage.Error(lSession.ErrorMessage, MessageBoxButtons.OK);
                    this.ucPlanGuideMain.ChangeTabToResult(false);
                    return;
                }
                int lCountOfPlanguide = lSession.PlanGuides.Count;
                // Only a positive backup count replaces the stored one. For example, packets
                // reporting 5 then 0 leave the backup count at 5; with no positive report it stays
                // -1.
                if (lSession.Backup > 0)
                {
                    FBackupCount = lSession.Backup;
                }
                FCurrentPlanGuideResult.Backup = FBackupCount;
                if (lCountOfPlanguide <= 0)
                {
                    this.ucPlanGuideMain.ChangeTabToResult(true);
                    FCurrentPlanGuideResult.TotalPlanGuide = lSession.TotalPlanGuides;
                    this.ucPlanGuideMain.UpdateResultHeader(FCurrentPlanGuideResult);
                }
                else
                {
                    // Only replaced, skipped, migration-error and migrated plan guides are
                    // recorded, and each must match a current-session guide, whose validity it
                    // then copies.
                    foreach (PlanGuide lPGuide in lSession.PlanGuides)
                    {
                        if (lPGuide.Status == TPlanGuideStatus.Replaced            
                            || lPGuide.Status == TPlanGuideStatus.Skipped
                            || lPGuide.Status == TPlanGuideStatus.MigError
                            || lPGuide.Status == TPlanGuideStatus.Migrated)
                        {
                            foreach (PlanGuide lCurrentPGuide in FCurrentSession.PlanGuides)
                            {
                                if (lCurrentPGuide.Equals(lPGuide))
                                {
                                    lPGuide.ValidteStatus = lCurrentPGuide.ValidteStatus;
                                    lPGuide.IsValid = lCurrentPGuide.IsValid;
                                    FCurrentResult.AddOrUpdatePlanGuide(lPGuide);
                                    UpdatePlanGuideResult(lPGuide, ref FCurrentPlanGuideResult);
                                    this.ucPlanGuideMain.UpdateResultHeader(FCurrentPlanGuideResult);
                                    break;
                                }
                            }
                        }
                    }
                }
                this.RefreshStatusBar();
            }
            catch (Exception ex)
            {
                // Same failure handling as for export.
                this.ucPlanGuideMain.UpdateAnyJobInPGResult();
                this.ucPlanGuideMain.ChangeTabToResult(false);
                throw ex;
            }
        }

        private void ReturnRunResultImportUpdate(object aOjbect)
        {
            try
            {
                PGSession lSession = (PGSession)aOjbect;
                if (lSession.Status == TSessionStatus.Failed)
                {
                    ShowMessage.Error(lSession.ErrorMessage, MessageBoxButtons.OK);
                    this.ucPlanGuideMain.ChangeTabToResult(false);
                    return;
                }
                int lCountOfPlanguide = lSession.PlanGuides.Count;
                // Backup tracking is the same as for migration.
                if (lSession.Backup > 0)
                {
                    FBackupCount = lSession.Backup;
                }
                FCurrentPlanGuideResult.Backup = FBackupCount;
                if (lCountOfPlanguide <= 0)
                {
                    this.ucPlanGuideMain.ChangeTabToResult(true);
                    FCurrentPlanGuideResult.TotalPlanGuide = lSession.TotalPlanGuides;
                    this.ucPlanGuideMain.UpdateResultHeader(FCurrentPlanGuideResult);
                }
                else
                {
                    // Import results are recorded with one of four statuses (replaced, skipped,
                    // import error or imported) without looking them up in the current session.
                    foreach (PlanGuide lPGuide in lSession.PlanGuides)
                    {
                        if (lPGuide.Status == TPlanGuideStatus.Replaced            
                            || lPGuide.Status == TPlanGuideStatus.Skipped
                            || lPGuide.Status == TPlanGuideStatus.ImpError
                            || lPGuide.Status == TPlanGuideStatus.Imported)
                        {
                            FCurrentResult.AddOrUpdatePlanGuide(lPGuide);
                            UpdatePlanGuideResult(lPGuide, ref FCurrentPlanGuideResult);
                            this.ucPlanGuideMain.UpdateResultHeader(FCurrentPlanGuideResult);
                        }
                    }
                }
                this.RefreshStatusBar();
            }
            catch (Exception ex)
            {
                // Same failure handling as for export.
                this.ucPlanGuideMain.UpdateAnyJobInPGResult();
                this.ucPlanGuideMain.ChangeTabToResult(false);
                throw ex;
            }
        }
        #endregion

        #region concurrent manipualation
        private List<List<string>> GetKeysToCheck(TAction aAction, TSqlsvrCommon.TActionScope aScope)
        {
            // Convenience overload with no extra argument.
            return GetKeysToCheck(aAction, aScope, null);
        }

        private List<List<string>> GetKeysToCheck(TAction aAction, TSqlsvrCommon.TActionScope aScope, object aArg)
        {
            // Builds the concurrency keys for an action. Session-level actions get one key from
            // the current session. Plan-guide actions get one key per plan guide in scope, as
            // [group ID, plan-guide ID]. Any other action, such as CreateNewSession, gets an empty
            // list.
            List<List<string>> lKeys = new List<List<string>>();

            switch (aAction)
            {
                case TAction.RenameSession:
                case TAction.DeleteSession:
                case TAction.CloseSession:
                case TAction.GetPlanGuideDLLScript:
                case TAction.ModifySession:
                    lKeys.Add(PlanGuideCommon.ToKey(FCurrentSession));
                    break;
                case TAction.EnablePG:
                case TAction.EnableAllPG:
                case TAction.DisablePG:
                case TAction.DisableAllPG:
                case TAction.DeleteAllPG:
                case TAction.DeletePG:
                case TAction.ValidateAllPG:
                case TAction.ValidatePG:
                    // With no current session, or no rows in scope, the list stays empty. For
                    // example, 2 selected rows in group G1 give [[G1, id1], [G1, id2]].
                    if (FCurrentSession != null)
                    {
                        foreach (string lPlanGuideID in this.PlanGuidGrid.YieldPGuidIDsByScope(aScope))
                        {
                            List<string> lPGuideKey = new List<string>();
                            lPGuideKey.Add(FCurrentSession.GroupID);
                            lPGuideKey.Add(lPlanGuideID);
                            lKeys.Add(lPGuideKey);
                        }
                    }
                    break;
                case TAction.GetPlanGuides:
                case TAction.Migrate:
                case TAction.MigrateAll:
                case TAction.Import:
                case TAction.Export:
                case TAction.ExportAll:
                    lKeys.Add(PlanGuideCommon.ToKey(FCurrentSession));
                    break;
            }

            return lKeys;
        }
        #endregion

        object Action_OnGrid(TAction aAction, TSqlsvrCommon.TActionScope aScope, object aArg)
        {
            object lRtn = null;

            // Checks concurrency first and dispatches only if the check passes. NotAllow returns
            // null; on HitWarning, keys the user forced through are removed. If no keys remain,
            // the action is dropped with null.
            ConcurrentSearchingRtn lActionAllowed = ConcurrentSearchingRtn.Allow;
            List<TConcurrentSearchingObj> lSearchingObjList = new List<TConcurrentSearchingObj>();
            List<List<string>> lKeys = GetKeysToCheck(aAction, aScope, aArg);
            PGSession lPGesion = (PGSession)aArg;
            // An empty key list makes IsActionAllowed return HitWarning without a message, and the
            // count check below then returns null. An action with no rows in scope therefore never
            // reaches the controller.
            lActionAllowed = IsActionAllowed(aAction, lKeys, ref lSearchingObjList);

            //Check return value
            switch (lActionAllowed)
            {
                #region case "ConcurrentSearchingRtn.NotAllow"
                case ConcurrentSearchingRtn.NotAllow:
                    return null;
                #endregion
                #region case "ConcurrentSearchingRtn.HitWarningButUserForceAllow"
                case ConcurrentSearchingRtn.HitWarning://此状态取决于用户是否强制系统进行操作
                    foreach (TConcurrentSearchingObj lSearchingObj in lSearchingObjList)
                    {
                        if (lSearchingObj.HitConcurrentRuleRtn == ConcurrentSearchingRtn.HitWarningButUserForceAllow)
                        {
                            lKeys.Remove(lSearchingObj.ConcurrentObj.Keys);
                        }
                    } break;
                #endregion
            }

            if (lKeys.Count <= 0) return null;

            switch (aAction)
            {
                //Use Engine                    
                case TAction.GetPlanGuides:                    
                    // Buttons are updated before the list request is dispatched, so
                    // refresh-related buttons reflect the new state while the list loads.
                    base.Invoke(new delegate_Void_PGSession(UpdateAction), lPGesion);
                    lRtn = base.ExecuteInController_Dispatcher(TMgrPlanGuideUItoControllerAction.PGListPlanGuides, new PGSessions(lPGesion));
                    break;
                case TAction.ModifySession:
                    // Session modification is synchronous and its reply is returned to the caller.
                    lRtn = base.ExecuteInController(TMgrPlanGuideUItoControllerAction.PGModifySession, lPGesion);
                    break;
                case TAction.EnablePG:
                    // Each plan-guide action sends a job-free clone filled with the grid's plan
                    // guides for the scope, wrapped in PGSessions, and then refreshes the buttons.
                    lPGesion = (PGSession)lPGesion.CloneWithoutJobs();
                    foreach (PlanGuide lPlanguide in this.PlanGuidGrid.YieldPGuidsByScope(aScope))
                    {
                        lPGesion.AddOrUpdatePlanGuide(lPlanguide);
                    }
                    lRtn = base.ExecuteInController_Dispatcher(TMgrPlanGuideUItoControllerAction.PGEnablePlanGuide, new PGSessions(lPGesion));
                    base.Invoke(new delegate_Void_PGSession(UpdateAction), lPGesion);
                    break;
                case TAction.EnableAllPG:
                    lPGesion = (PGSession)lPGesion.CloneWithoutJobs();
                    foreach (PlanGuide lPlanguide in this.PlanGuidGrid.YieldPGuidsByScope(aScope))
                    {
                        lPGesion.AddOrUpdatePlanGuide(lPlanguide);
                    }
                    lRtn = base.ExecuteInController_Dispatcher(TMgrPlanGuideUItoControllerAction.PGEnableAllPlanGuides, new PGSessions(lPGesion));
                    base.Invoke(new delegate_Void_PGSession(UpdateAction), lPGesion);
                    break;
                case TAction.DisablePG:
                    lPGesion = (PGSession)lPGesion.CloneWithoutJobs();
                    foreach (PlanGuide lPlanguide in this.PlanGuidGrid.YieldPGuidsByScope(aScope))
                    {
                        lPGesion.AddOrUpdatePlanGuide(lPlanguide);
                    }
                    lRtn = base.ExecuteInController_Dispatcher(TMgrPlanGuideUItoControllerAction.PGDisablePlanGuide, new PGSessions(lPGesion));
                    base.Invoke(new delegate_Void_PGSession(UpdateAction), lPGesion);
                    break;
                case TAction.DisableAllPG:
                    lPGesion = (PGSession)lPGesion.CloneWithoutJobs();
                    foreach (PlanGuide lPlanguide in this.PlanGuidGrid.YieldPGuidsByScope(aScope))
                    {
                        lPGesion.AddOrUpdatePlanGuide(lPlanguide);
                    }
                    lRtn = base.ExecuteInController_Dispatcher(TMgrPlanGuideUItoControllerAction.PGDisableAllPlanGuides, new PGSessions(lPGesion));
                    base.Invoke(new delegate_Void_PGSession(UpdateAction), lPGesion);
                    break;
                case TAction.ValidatePG:
                    lPGesion = (PGSession)lPGesion.CloneWithoutJobs();
                    foreach (PlanGuide lPlanguide in this.PlanGuidGrid.YieldPGuidsByScope(aScope))
                    {
                        lPGesion.AddOrUpdatePlanGuide(lPlanguide);
                    }
                    lRtn = base.ExecuteInController_Dispatcher(TMgrPlanGuideUItoControllerAction.PGValidatePlanGuide, new PGSessions(lPGesion));
                    base.Invoke(new delegate_Void_PGSession(UpdateAction), lPGesion);
                    break;
                case TAction.ValidateAllPG:
                    // Sent as received, because PG_ValidateAll already filled the session with the
                    // plan guides in scope.
                    lRtn = base.ExecuteInController_Dispatcher(TMgrPlanGuideUItoControllerAction.PGValidateAllPlanGuides, new PGSessions(lPGesion));
                    base.Invoke(new delegate_Void_PGSession(UpdateAction), lPGesion);
                    break;
                case TAction.DeleteAllPG:
                    //Scenario - select DeleteAll, flow are as below
                    //System will warning first. And if yes to delete, show the dialog asking for output the backup script or not.

                    //Create new PGSession Only with delete planguides info
                    PGSession lPGesionDeleteWarn = new PGSession();
                    // The warning session holds only the plan guides being deleted.
                    // DetachSameQueryTextPlanGuide compares it with the current session to find
                    // related plan guides. The dialog message, and the last constructor argument,
                    // depend on whether any related guide exists.
                    lPGesionDeleteWarn.GroupID = lPGesion.GroupID;
                    foreach (PlanGuide lPlanguide in this.PlanGuidGrid.YieldPGuidsByScope(aScope))
                    {
                        lPGesionDeleteWarn.AddOrUpdatePlanGuide(lPlanguide);
                    }
                    PGSession lRelatedPGesion = lPGesionDeleteWarn.DetachSameQueryTextPlanGuide(FCurrentSession);
                    string lRBMessage = lRelatedPGesion.PlanGuides.Count > 0 ? rsString.DeleteSelectedPlanguideWarnMessage : rsString.DeletePlanGuideNORelated;

                    //Show warning dialog to alert the modified plan will be discarded
                    frmBackUpFile lDelWarnDialog = new frmBackUpFile(rsString.DeleteAllPlanGuideHeaderWarning,
                                                                    lRBMessage,
                                                                    lRelatedPGesion.PlanGuides.Count > 0);
                    lDelWarnDialog.SetDataSource(lRelatedPGesion);
                    // The dialog's result alone decides whether anything is deleted; it also
                    // supplies the backup file name.
                    DialogResult lUserOption = lDelWarnDialog.ShowDialog();

                    //Delete all only when select Yes button
                    if (lUserOption == DialogResult.Yes)
                    {
                        // On Yes, a separate session carrying the backup file name and the plan
                        // guides in scope is dispatched and true is returned.
                        base.Invoke(new delegate_Void_PGSession(UpdateAction), lPGesion);
                        
                        
                        //Engine used                        
                        PGSession lPGesionDeleteAll = new PGSession(); //Create new PGSession Only with backup file name info
                        lPGesionDeleteAll.GroupID = lPGesion.GroupID;
                        lPGesionDeleteAll.BackupExistingPGs = lDelWarnDialog.BackUpFileName;
                        foreach (PlanGuide lPlanguide in this.PlanGuidGrid.YieldPGuidsByScope(aScope))
                        {
                            lPGesionDeleteAll.AddOrUpdatePlanGuide(lPlanguide);
                        }
                        base.ExecuteInController_Dispatcher(TMgrPlanGuideUItoControllerAction.PGDeleteAllPlanGuides, new PGSessions(lPGesionDeleteAll));
                        lRtn = true;
                        base.Invoke(new delegate_Void_PGSession(UpdateAction), lPGesionDeleteAll);
                    }
                    else
                    {
                        // Any other dialog result releases the DeletePG entries for these keys and
                        // returns false; the dialog is disposed in both cases.
                        this.Concurrent(lKeys, TPGProcessing.DeletePG, null, ConcurrentAction.CA_Release_Query);
                        lRtn = false;
                    }
                    lDelWarnDialog.Dispose();
                    break;
                case TAction.DeletePG:
                    //Scenario - select Delete Plans, flow are as below
                    //System will warning first. And if yes to delete, show the dialog asking for output the backup script or not.

                    //Create new PGSession Only with delete planguides info
                    PGSession lPGesionSelectDeleteWarn = new PGSession();
                    // Same dialog flow as delete-all, but the warning session itself receives the
                    // backup name and is dispatched.
                    lPGesionSelectDeleteWarn.GroupID = lPGesion.GroupID;
                    foreach (PlanGuide lPlanguide in this.PlanGuidGrid.YieldPGuidsByScope(aScope))
                    {
                        lPGesionSelectDeleteWarn.AddOrUpdatePlanGuide(lPlanguide);
                    }
                    PGSession lRelatedPGesionForSelect = lPGesionSelectDeleteWarn.DetachSameQueryTextPlanGuide(FCurrentSession);
                    string lRBMessageDeleteSelect = lRelatedPGesionForSelect.PlanGuides.Count > 0 ? rsString.DeleteSelectedPlanguideWarnMessage : rsString.DeletePlanGuideNORelated;
                    

                    //Show warning dialog to alert the modified plan will be discarded
                    frmBackUpFile lDelSelectWarnDialog = new frmBackUpFile(rsString.DeleteSelectedPlanGuideHearWarning,
                                                                            lRBMessageDeleteSelect,
                                                                            lRelatedPGesionForSelect.PlanGuides.Count > 0);
                    lDelSelectWarnDialog.SetDataSource(lRelatedPGesionForSelect);
                    DialogResult lUserOptionSelect = lDelSelectWarnDialog.ShowDialog();

                    //System will delete only when select Yes button
                    if (lUserOptionSelect == DialogResult.Yes)
                    {
                        lPGesionSelectDeleteWarn.BackupExistingPGs = lDelSelectWarnDialog.BackUpFileName;
                        //Engine used
                        base.Invoke(new delegate_Void_PGSession(UpdateAction), lPGesion);
                        base.ExecuteInController_Dispatcher(TMgrPlanGuideUItoControllerAction.PGDeletePlanGuide, new PGSessions(lPGesionSelectDeleteWarn));
                        lRtn = true;
                        base.Invoke(new delegate_Void_PGSession(UpdateAction), lPGesionSelectDeleteWarn);
                    }
                    else
                    {
                        this.Concurrent(lKeys, TPGProcessing.DeletePG, null, ConcurrentAction.CA_Release_Query);
                        lRtn = false;
                    }
                    lDelSelectWarnDialog.Dispose();
                    break;
                case TAction.DeleteSession:
                    // Synchronous. The returned session, when not null, is removed from the list.
                    lRtn = base.ExecuteInController(TMgrPlanGuideUItoControllerAction.PGDeleteSession, lPGesion);
                    if (lRtn != null)
                    {
                        this.FSessionList.RemovePGSession((PGSession)lRtn);
                    }                    
                    break;

                case TAction.Migrate:
                case TAction.MigrateAll:
                    //Engage Engine
                    lPGesion = (PGSession)lPGesion.CloneWithoutJobs();
                    foreach (PlanGuide lPlanguide in this.PlanGuidGrid.YieldPGuidsByScope(aScope))
                    {
                        lPGesion.AddOrUpdatePlanGuide(lPlanguide);
                    }
                    lRtn = base.ExecuteInController_Dispatcher(TMgrPlanGuideUItoControllerAction.PGMigrateAllPlanGuide, new PGSessions(lPGesion));
                    base.Invoke(new delegate_Void_PGSession(UpdateAction), lPGesion);
                    break;
                case TAction.Import:
                    //Engage Engine
                    lRtn = base.ExecuteInController_Dispatcher(TMgrPlanGuideUItoControllerAction.PGImportPlanGuide, new PGSessions(lPGesion));
                    base.Invoke(new delegate_Void_PGSession(UpdateAction), lPGesion);

                    break;
                case TAction.Export:
                case TAction.ExportAll:
                    //Engage Engine
                    lPGesion = (PGSession)lPGesion.CloneWithoutJobs();
                    foreach (PlanGuide lPlanguide in this.PlanGuidGrid.YieldPGuidsByScope(aScope))
                    {
                        lPGesion.AddOrUpdatePlanGuide(lPlanguide);
                    }
                    lRtn = base.ExecuteInController_Dispatcher(TMgrPlanGuideUItoControllerAction.PGExportPlanGuide, new PGSessions(lPGesion));
                    base.Invoke(new delegate_Void_PGSession(UpdateAction), lPGesion);
                    break;
                case TAction.GetPlanGuideDLLScript:
                    // Synchronous; the script is returned to the caller.
                    lRtn = base.ExecuteInController(TMgrPlanGuideUItoControllerAction.PGGetPlanGuideDLLScript, lPGesion);
                    break;
                    
            }

            return lRtn;
        }

        //Concurrent
        #region Concurrent
        private ConcurrentSearchingRtn Concurrent(List<List<string>> keys, object action, object status, ConcurrentAction ConcurrentAction)
        {
            // All three wrappers pass FConcurrentManipulation so the query reaches the base
            // control's counting.
            return PlanGuideCommon.Concurrent(FConcurrentManipulation, keys, action, status, ConcurrentAction);
        }
        private ConcurrentSearchingRtn Concurrent(List<List<string>> keys, object action, object status, ConcurrentAction ConcurrentAction, ref List<TConcurrentSearchingObj> aSearchingObjList)
        {
            // Variant that also returns the per-key search results, which Action_OnGrid inspects
            // for forced warnings.
            return PlanGuideCommon.Concurrent(FConcurrentManipulation, keys, action, status, ConcurrentAction, ref aSearchingObjList);
        }
        private ConcurrentSearchingRtn Concurrent(List<string> aKey, object action, object status, ConcurrentAction ConcurrentAction)
        {
            // Variant for a single key, used by the release and probe calls.
            return PlanGuideCommon.Concurrent(FConcurrentManipulation, aKey, action, status, ConcurrentAction);
        }

        private ConcurrentSearchingRtn IsActionAllowed(TAction aActionWantToPerform, List<List<string>> Keys, ref List<TConcurrentSearchingObj> aSearchingObjList)
        {
            ConcurrentSearchingRtn lRtn = ConcurrentSearchingRtn.Allow;

            // An empty key set is answered with HitWarning before any query, so no warning box
            // appears for it.
            if (Keys.Count <= 0)
            {
                return ConcurrentSearchingRtn.HitWarning;
            }

            // A fresh list is allocated for the per-key results so earlier results cannot carry
            // over.
            aSearchingObjList = new List<TConcurrentSearchingObj>();

            #region switch (aActionWantToPerform)
            // Rename, delete-session and modify-session start an action in the concurrency
            // records, while every other listed action only checks. Modify is recorded as a
            // database change. CreateNewSession and any unlisted action stay Allow.
            switch (aActionWantToPerform)
            {
                case TAction.RenameSession:
                    lRtn = Concurrent(
                        Keys,
                        TPGProcessing.RenamePGSession,
                        null, ConcurrentAction.CA_Action_Start, ref aSearchingObjList);
                    break;
                case TAction.DeleteSession:
                    lRtn = Concurrent(
                        Keys,
                        TPGProcessing.DeletePGSession,
                        null, ConcurrentAction.CA_Action_Start, ref aSearchingObjList);
                    break;
                case TAction.GetPlanGuides:
                    lRtn = Concurrent(
                        Keys,
                        TPGProcessing.ListPlanGuides,
                        null, ConcurrentAction.CA_Action_Only_Check, ref aSearchingObjList);
                    break;                    
                case TAction.EnablePG:
                case TAction.EnableAllPG:
                    lRtn = Concurrent(
                        Keys,
                        TPGProcessing.EnablePG,
                        null, ConcurrentAction.CA_Action_Only_Check, ref aSearchingObjList);
                    break;
                case TAction.DisablePG:
                case TAction.DisableAllPG:
                    lRtn = Concurrent(
                        Keys,
                        TPGProcessing.DisablePG,
                        null, ConcurrentAction.CA_Action_Only_Check, ref aSearchingObjList);
                    break;
                case TAction.Migrate:
                case TAction.MigrateAll:
                    lRtn = Concurrent(
                        Keys,
                        TPGProcessing.MigratePG,
                        null, ConcurrentAction.CA_Action_Only_Check, ref aSearchingObjList);
                    break;
                case TAction.Import:
                    lRtn = Concurrent(
                        Keys,
                        TPGProcessing.ImportPG,
                        null, ConcurrentAction.CA_Action_Only_Check, ref aSearchingObjList);
                    break;
                case TAction.Export:
                case TAction.ExportAll:
                    lRtn = Concurrent(
                        Keys,
                        TPGProcessing.ExportPG,
                        null, ConcurrentAction.CA_Action_Only_Check, ref aSearchingObjList);
                    break;
                case TAction.ModifySession:
                    lRtn = Concurrent(
                        Keys,
                        TPGProcessing.ChangeDatabase,
                        null, ConcurrentAction.CA_Action_Start, ref aSearchingObjList);
                    break;
                case TAction.DeleteAllPG:
                case TAction.DeletePG:
                    lRtn = Concurrent(
                        Keys,
                        TPGProcessing.DeletePG,
                        null, ConcurrentAction.CA_Action_Only_Check, ref aSearchingObjList);
                    break;
                case TAction.ValidateAllPG:
                case TAction.ValidatePG:
                    lRtn = Concurrent(
                        Keys,
                        TPGProcessing.ValidatePG,
                        null, ConcurrentAction.CA_Action_Only_Check, ref aSearchingObjList);
                    break;
                case TAction.CreateNewSession:
                    break;
            }
            #endregion

            // One warning box is shown for both a warning and a refusal; the caller then decides
            // whether to continue.
            if (lRtn == ConcurrentSearchingRtn.HitWarning || lRtn == ConcurrentSearchingRtn.NotAllow)
            {//Warn user if the current object are being used by concurrent action processing
                ShowMessage.Warning(rsString.CheckConcurrentError_Content, rsString.CheckConcurrentError_Head, MessageBoxButtons.OK);
            }

            return lRtn;
        }
        #endregion //Concurrent

        #region IManagePlanToApplication 成员

        ConcurrentSearchingRtn ChildrenUI_ConcurrentManipulation(ref List<TConcurrentSearchingObj> aListOfConcurrentSearchObjs)
        {
            // Forwards the query to the base control, which counts concurrent work across panels.
            return base.BaseUserControlObj.ConcurrentManipulationWithCounting(ref aListOfConcurrentSearchObjs);
        }

        #endregion

        #region StatusText

        private void ucMgrPlanMainMidUI_Load(object sender, EventArgs e)
        {
            // Image index 1 of the shared image collection goes on the Create button, and the
            // popup, Open and Save buttons are hidden for this panel.
            this.ucPlanGuideSessionHeader.SessionHeader.btnCreate.ImageIndex = 1;
            this.ucPlanGuideSessionHeader.SessionHeader.btnCreatePopup.Visible = false;
            this.ucPlanGuideSessionHeader.SessionHeader.btnOpen.Visible = false;
            this.ucPlanGuideSessionHeader.SessionHeader.btnSave.Visible = false;
        }

        public string Quantifier(int count)
        {
            // With no UI culture the word is empty. Otherwise a count above one takes the plural
            // resource: 2 gives the plural, while 1 or 0 give the singular. A null resource also
            // yields an empty string.
            if (System.Threading.Thread.CurrentThread.CurrentUICulture == null)
                return string.Empty;

            string quantifier = count > 1 ? rsString.StatusText_PlanGuide_More : rsString.StatusText_PlanGuide_Single;

            return (quantifier == null) ? string.Empty : quantifier;
        }

        internal void SetStatusText(object senderUI, List<string> aKey, string text)
        {
            // The text is stored only once the handle exists, through Invoke when called from
            // another thread. The status bar is refreshed in every case.
            if (base.IsHandleCreated)
            {
                if (this.InvokeRequired)
                {
                    MethodInvoker lInvoker = () => { ((ucManagePlanBaseUserControl)base.BaseUserControlObj).StoreStatusCustomText(aKey, text); };
                    base.Invoke(lInvoker);
                }
                else
                {
                    ((ucManagePlanBaseUserControl)base.BaseUserControlObj).StoreStatusCustomText(aKey, text);
                }
            }
            // Refreshing runs even when no text was stored.
            RefreshStatusBar();
        }


        internal void RefreshStatusBar()
        {
            ((ucManagePlanBaseUserControl)this.BaseUserControlObj).RefreshStatusBar();
        }
        #endregion

    }
}
