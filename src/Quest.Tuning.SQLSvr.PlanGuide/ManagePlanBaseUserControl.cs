/*
 * Hosts the plan guide management screen. At load it binds a controller that takes UI requests and
 * calls back into ExecuteInUI, registers the main mid-level UI, sends it startup commands and then
 * registers the concurrency rules between plan guide processing kinds. Controller commands reach
 * child controls through ExecuteInUI, and layout save, load and reset go out the same way. Status
 * text and progress bar visibility are kept in dictionaries keyed by the string form of the front
 * mid UI's key list. They are painted onto the status bar through Invoke, and visibility is set
 * from the result of concurrent manipulation for CheckProgressBar requests.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Text;
using System.Windows.Forms;
using Quest.Tuning.Common.Business;
using Quest.Tuning.Common.Business.Concurrent;
using Quest.Tuning.SQLSvr.Common;
using Quest.Tuning.MessageBox;
using DevExpress.XtraBars;
using Quest.Tuning.Preferences;
using Quest.Tuning.Common;
using Quest.Tuning.SQLSvr.SQLLab;
using DevExpress.XtraEditors;

namespace Quest.Tuning.SQLSvr.PlanGuide
{
	public partial class ucManagePlanBaseUserControl : BaseUserControl
	{
        #region Variable
        /// <summary>
        /// Set by InitializeController during Load and never earlier, so it is null between
        /// construction and the first Load.
        /// </summary>
        private TPlanGuideController FMgrPlanGuideController;
        /// <summary>
        /// Designer container; stays null unless the designer assigns it, which is why Dispose
        /// checks it before disposing.
        /// </summary>
        private System.ComponentModel.IContainer components = null;
        /// <summary>
        /// The single mid-level UI, created in InitializeComponent and registered under
        /// TMgrPlanGuideMidUIs.MgrPlanGuideMain during Load.
        /// </summary>
        private ucMgrPlanMainMidUI ucMain;
        private TObjectMatchStyle FConcurrentObjectMatchingStyle = TObjectMatchStyle.ExactMatch;
        #endregion

        /// <summary>
        /// Passes TMessageLocation.ManagePlanGuide to the base so this control is tied to the plan
        /// guide management location.
        /// </summary>
        public ucManagePlanBaseUserControl() : base(TMessageLocation.ManagePlanGuide)
        {
            InitializeComponent();
            // The status bar is built only at run time; in the designer FManagePlanGuideStatusBar
            // stays null, so the status bar methods must not run there.
            if ((!base.DesignMode) && (LicenseManager.UsageMode != LicenseUsageMode.Designtime))
            {
                FManagePlanGuideStatusBar = new ucManagePlanGuideStatusBar();
                // Fill docking lets the bar take the whole panel that StartStatusBar later passes
                // to On.
                FManagePlanGuideStatusBar.Dock = DockStyle.Fill;
                FManagePlanGuideStatusBar.Name = "ManagePlanGuideStatusBar";
            }
        }

        /// <summary>
        /// Registers seventeen rules, one per processing kind, each pairing an action with the
        /// processing kinds placed in its to-be-executed list, an empty not-to-be-executed list and
        /// TPGEnabled.None. Runs as the last step of Load, after the controller and main UI exist.
        /// </summary>
        private void AddManagePlanGuidesConcurrentRules()
        {
            // The lists are rebuilt before each later rule, so adding to them cannot reach lists
            // already handed to AddConcurrentRule.
            TPGProcessing lAction = TPGProcessing.CreatePGSession;
            List<Object> lToBeExecuted = new List<object>();
            List<Object> lNotBeExecuted = new List<object>();
            // In this first rule the action is CreatePGSession, and its list holds only
            // ChangeDatabase and ListPlanGuides.
            lAction = TPGProcessing.CreatePGSession;
            lToBeExecuted.Add(TPGProcessing.ChangeDatabase);
            lToBeExecuted.Add(TPGProcessing.ListPlanGuides);
            AddConcurrentRule(lAction, TPGEnabled.None, lToBeExecuted, lNotBeExecuted);

            lAction = TPGProcessing.CreatePGSession;
            lToBeExecuted = new List<object>();
            lNotBeExecuted = new List<object>();
            // In every later block the second assignment wins, so the rule is registered for the
            // action named here and the earlier CreatePGSession value is discarded.
            lAction = TPGProcessing.DeletePGSession;
            // This list of fourteen kinds (session delete, database change, listing, all
            // enable/disable/delete variants, detail, validate, migrate, import, export) recurs
            // unchanged for the enable, disable, delete, validate, list and database-change rules
            // below.
            lToBeExecuted.Add(TPGProcessing.DeletePGSession);
            lToBeExecuted.Add(TPGProcessing.ChangeDatabase);
            lToBeExecuted.Add(TPGProcessing.ListPlanGuides);
            lToBeExecuted.Add(TPGProcessing.EnablePG);
            lToBeExecuted.Add(TPGProcessing.EnabelAllPG);
            lToBeExecuted.Add(TPGProcessing.DisablePG);
            lToBeExecuted.Add(TPGProcessing.DisableAllPG);
            lToBeExecuted.Add(TPGProcessing.DeletePG);
            lToBeExecuted.Add(TPGProcessing.DeleteAllPG);
            lToBeExecuted.Add(TPGProcessing.GetPlanGuideDetail);
            lToBeExecuted.Add(TPGProcessing.ValidatePG);
            lToBeExecuted.Add(TPGProcessing.MigratePG);
            lToBeExecuted.Add(TPGProcessing.ImportPG);
            lToBeExecuted.Add(TPGProcessing.ExportPG);
            AddConcurrentRule(lAction, TPGEnabled.None, lToBeExecuted, lNotBeExecuted);

            lAction = TPGProcessing.CreatePGSession;
            lToBeExecuted = new List<object>();
            lNotBeExecuted = new List<object>();
            lAction = TPGProcessing.EnablePG;
            lToBeExecuted.Add(TPGProcessing.DeletePGSession);
            lToBeExecuted.Add(TPGProcessing.ChangeDatabase);
            lToBeExecuted.Add(TPGProcessing.ListPlanGuides);
            lToBeExecuted.Add(TPGProcessing.EnablePG);
            lToBeExecuted.Add(TPGProcessing.EnabelAllPG);
            lToBeExecuted.Add(TPGProcessing.DisablePG);
            lToBeExecuted.Add(TPGProcessing.DisableAllPG);
            lToBeExecuted.Add(TPGProcessing.DeletePG);
            lToBeExecuted.Add(TPGProcessing.DeleteAllPG);
            lToBeExecuted.Add(TPGProcessing.GetPlanGuideDetail);
            lToBeExecuted.Add(TPGProcessing.ValidatePG);
            lToBeExecuted.Add(TPGProcessing.MigratePG);
            lToBeExecuted.Add(TPGProcessing.ImportPG);
            lToBeExecuted.Add(TPGProcessing.ExportPG);
            AddConcurrentRule(lAction, TPGEnabled.None, lToBeExecuted, lNotBeExecuted);

            lAction = TPGProcessing.CreatePGSession;
            lToBeExecuted = new List<object>();
            lNotBeExecuted = new List<object>();
            lAction = TPGProcessing.EnabelAllPG;
            lToBeExecuted.Add(TPGProcessing.DeletePGSession);
            lToBeExecuted.Add(TPGProcessing.ChangeDatabase);
            lToBeExecuted.Add(TPGProcessing.ListPlanGuides);
            lToBeExecuted.Add(TPGProcessing.EnablePG);
            lToBeExecuted.Add(TPGProcessing.EnabelAllPG);
            lToBeExecuted.Add(TPGProcessing.DisablePG);
            lToBeExecuted.Add(TPGProcessing.DisableAllPG);
            lToBeExecuted.Add(TPGProcessing.DeletePG);
            lToBeExecuted.Add(TPGProcessing.DeleteAllPG);
            lToBeExecuted.Add(TPGProcessing.GetPlanGuideDetail);
            lToBeExecuted.Add(TPGProcessing.ValidatePG);
            lToBeExecuted.Add(TPGProcessing.MigratePG);
            lToBeExecuted.Add(TPGProcessing.ImportPG);
            lToBeExecuted.Add(TPGProcessing.ExportPG);
            AddConcurrentRule(lAction, TPGEnabled.None, lToBeExecuted, lNotBeExecuted);

            lAction = TPGProcessing.CreatePGSession;
            lToBeExecuted = new List<object>();
            lNotBeExecuted = new List<object>();
            lAction = TPGProcessing.DisablePG;
            lToBeExecuted.Add(TPGProcessing.DeletePGSession);
            lToBeExecuted.Add(TPGProcessing.ChangeDatabase);
            lToBeExecuted.Add(TPGProcessing.ListPlanGuides);
            lToBeExecuted.Add(TPGProcessing.EnablePG);
            lToBeExecuted.Add(TPGProcessing.EnabelAllPG);
            lToBeExecuted.Add(TPGProcessing.DisablePG);
            lToBeExecuted.Add(TPGProcessing.DisableAllPG);
            lToBeExecuted.Add(TPGProcessing.DeletePG);
            lToBeExecuted.Add(TPGProcessing.DeleteAllPG);
            lToBeExecuted.Add(TPGProcessing.GetPlanGuideDetail);
            lToBeExecuted.Add(TPGProcessing.ValidatePG);
            lToBeExecuted.Add(TPGProcessing.MigratePG);
            lToBeExecuted.Add(TPGProcessing.ImportPG);
            lToBeExecuted.Add(TPGProcessing.ExportPG);
            AddConcurrentRule(lAction, TPGEnabled.None, lToBeExecuted, lNotBeExecuted);

            lAction = TPGProcessing.CreatePGSession;
            lToBeExecuted = new List<object>();
            lNotBeExecuted = new List<object>();
            lAction = TPGProcessing.DisableAllPG;
            lToBeExecuted.Add(TPGProcessing.DeletePGSession);
            lToBeExecuted.Add(TPGProcessing.ChangeDatabase);
            lToBeExecuted.Add(TPGProcessing.ListPlanGuides);
            lToBeExecuted.Add(TPGProcessing.EnablePG);
            lToBeExecuted.Add(TPGProcessing.EnabelAllPG);
            lToBeExecuted.Add(TPGProcessing.DisablePG);
            lToBeExecuted.Add(TPGProcessing.DisableAllPG);
            lToBeExecuted.Add(TPGProcessing.DeletePG);
            lToBeExecuted.Add(TPGProcessing.DeleteAllPG);
            lToBeExecuted.Add(TPGProcessing.GetPlanGuideDetail);
            lToBeExecuted.Add(TPGProcessing.ValidatePG);
            lToBeExecuted.Add(TPGProcessing.MigratePG);
            lToBeExecuted.Add(TPGProcessing.ImportPG);
            lToBeExecuted.Add(TPGProcessing.ExportPG);
            AddConcurrentRule(lAction, TPGEnabled.None, lToBeExecuted, lNotBeExecuted);

            lAction = TPGProcessing.CreatePGSession;
            lToBeExecuted = new List<object>();
            lNotBeExecuted = new List<object>();
            lAction = TPGProcessing.DeletePG;
            lToBeExecuted.Add(TPGProcessing.DeletePGSession);
            lToBeExecuted.Add(TPGProcessing.ChangeDatabase);
            lToBeExecuted.Add(TPGProcessing.ListPlanGuides);
            lToBeExecuted.Add(TPGProcessing.EnablePG);
            lToBeExecuted.Add(TPGProcessing.EnabelAllPG);
            lToBeExecuted.Add(TPGProcessing.DisablePG);
            lToBeExecuted.Add(TPGProcessing.DisableAllPG);
            lToBeExecuted.Add(TPGProcessing.DeletePG);
            lToBeExecuted.Add(TPGProcessing.DeleteAllPG);
            lToBeExecuted.Add(TPGProcessing.GetPlanGuideDetail);
            lToBeExecuted.Add(TPGProcessing.ValidatePG);
            lToBeExecuted.Add(TPGProcessing.MigratePG);
            lToBeExecuted.Add(TPGProcessing.ImportPG);
            lToBeExecuted.Add(TPGProcessing.ExportPG);
            AddConcurrentRule(lAction, TPGEnabled.None, lToBeExecuted, lNotBeExecuted);

            lAction = TPGProcessing.CreatePGSession;
            lToBeExecuted = new List<object>();
            lNotBeExecuted = new List<object>();
            lAction = TPGProcessing.DeleteAllPG;
            lToBeExecuted.Add(TPGProcessing.DeletePGSession);
            lToBeExecuted.Add(TPGProcessing.ChangeDatabase);
            lToBeExecuted.Add(TPGProcessing.ListPlanGuides);
            lToBeExecuted.Add(TPGProcessing.EnablePG);
            lToBeExecuted.Add(TPGProcessing.EnabelAllPG);
            lToBeExecuted.Add(TPGProcessing.DisablePG);
            lToBeExecuted.Add(TPGProcessing.DisableAllPG);
            lToBeExecuted.Add(TPGProcessing.DeletePG);
            lToBeExecuted.Add(TPGProcessing.DeleteAllPG);
            lToBeExecuted.Add(TPGProcessing.GetPlanGuideDetail);
            lToBeExecuted.Add(TPGProcessing.ValidatePG);
            lToBeExecuted.Add(TPGProcessing.MigratePG);
            lToBeExecuted.Add(TPGProcessing.ImportPG);
            lToBeExecuted.Add(TPGProcessing.ExportPG);
            AddConcurrentRule(lAction, TPGEnabled.None, lToBeExecuted, lNotBeExecuted);

            lAction = TPGProcessing.CreatePGSession;
            lToBeExecuted = new List<object>();
            lNotBeExecuted = new List<object>();
            lAction = TPGProcessing.ValidatePG;
            lToBeExecuted.Add(TPGProcessing.DeletePGSession);
            lToBeExecuted.Add(TPGProcessing.ChangeDatabase);
            lToBeExecuted.Add(TPGProcessing.ListPlanGuides);
            lToBeExecuted.Add(TPGProcessing.EnablePG);
            lToBeExecuted.Add(TPGProcessing.EnabelAllPG);
            lToBeExecuted.Add(TPGProcessing.DisablePG);
            lToBeExecuted.Add(TPGProcessing.DisableAllPG);
            lToBeExecuted.Add(TPGProcessing.DeletePG);
            lToBeExecuted.Add(TPGProcessing.DeleteAllPG);
            lToBeExecuted.Add(TPGProcessing.GetPlanGuideDetail);
            lToBeExecuted.Add(TPGProcessing.ValidatePG);
            lToBeExecuted.Add(TPGProcessing.MigratePG);
            lToBeExecuted.Add(TPGProcessing.ImportPG);
            lToBeExecuted.Add(TPGProcessing.ExportPG);
            AddConcurrentRule(lAction, TPGEnabled.None, lToBeExecuted, lNotBeExecuted);

            lAction = TPGProcessing.CreatePGSession;
            lToBeExecuted = new List<object>();
            lNotBeExecuted = new List<object>();
            lAction = TPGProcessing.ListPlanGuides;
            lToBeExecuted.Add(TPGProcessing.DeletePGSession);
            lToBeExecuted.Add(TPGProcessing.ChangeDatabase);
            lToBeExecuted.Add(TPGProcessing.ListPlanGuides);
            lToBeExecuted.Add(TPGProcessing.EnablePG);
            lToBeExecuted.Add(TPGProcessing.EnabelAllPG);
            lToBeExecuted.Add(TPGProcessing.DisablePG);
            lToBeExecuted.Add(TPGProcessing.DisableAllPG);
            lToBeExecuted.Add(TPGProcessing.DeletePG);
            lToBeExecuted.Add(TPGProcessing.DeleteAllPG);
            lToBeExecuted.Add(TPGProcessing.GetPlanGuideDetail);
            lToBeExecuted.Add(TPGProcessing.ValidatePG);
            lToBeExecuted.Add(TPGProcessing.MigratePG);
            lToBeExecuted.Add(TPGProcessing.ImportPG);
            lToBeExecuted.Add(TPGProcessing.ExportPG);
            AddConcurrentRule(lAction, TPGEnabled.None, lToBeExecuted, lNotBeExecuted);

            lAction = TPGProcessing.CreatePGSession;
            lToBeExecuted = new List<object>();
            lNotBeExecuted = new List<object>();
            // Migrate, import and export rules use twelve kinds: the fourteen-kind list without
            // GetPlanGuideDetail and ValidatePG.
            lAction = TPGProcessing.MigratePG;
            lToBeExecuted.Add(TPGProcessing.DeletePGSession);
            lToBeExecuted.Add(TPGProcessing.ChangeDatabase);
            lToBeExecuted.Add(TPGProcessing.ListPlanGuides);
            lToBeExecuted.Add(TPGProcessing.EnablePG);
            lToBeExecuted.Add(TPGProcessing.EnabelAllPG);
            lToBeExecuted.Add(TPGProcessing.DisablePG);
            lToBeExecuted.Add(TPGProcessing.DisableAllPG);
            lToBeExecuted.Add(TPGProcessing.DeletePG);
            lToBeExecuted.Add(TPGProcessing.DeleteAllPG);
            lToBeExecuted.Add(TPGProcessing.MigratePG);
            lToBeExecuted.Add(TPGProcessing.ImportPG);
            lToBeExecuted.Add(TPGProcessing.ExportPG);
            AddConcurrentRule(lAction, TPGEnabled.None, lToBeExecuted, lNotBeExecuted);

            lAction = TPGProcessing.CreatePGSession;
            lToBeExecuted = new List<object>();
            lNotBeExecuted = new List<object>();
            lAction = TPGProcessing.ImportPG;
            lToBeExecuted.Add(TPGProcessing.DeletePGSession);
            lToBeExecuted.Add(TPGProcessing.ChangeDatabase);
            lToBeExecuted.Add(TPGProcessing.ListPlanGuides);
            lToBeExecuted.Add(TPGProcessing.EnablePG);
            lToBeExecuted.Add(TPGProcessing.EnabelAllPG);
            lToBeExecuted.Add(TPGProcessing.DisablePG);
            lToBeExecuted.Add(TPGProcessing.DisableAllPG);
            lToBeExecuted.Add(TPGProcessing.DeletePG);
            lToBeExecuted.Add(TPGProcessing.DeleteAllPG);
            lToBeExecuted.Add(TPGProcessing.MigratePG);
            lToBeExecuted.Add(TPGProcessing.ImportPG);
            lToBeExecuted.Add(TPGProcessing.ExportPG);
            AddConcurrentRule(lAction, TPGEnabled.None, lToBeExecuted, lNotBeExecuted);

            lAction = TPGProcessing.CreatePGSession;
            lToBeExecuted = new List<object>();
            lNotBeExecuted = new List<object>();
            lAction = TPGProcessing.ExportPG;
            lToBeExecuted.Add(TPGProcessing.DeletePGSession);
            lToBeExecuted.Add(TPGProcessing.ChangeDatabase);
            lToBeExecuted.Add(TPGProcessing.ListPlanGuides);
            lToBeExecuted.Add(TPGProcessing.EnablePG);
            lToBeExecuted.Add(TPGProcessing.EnabelAllPG);
            lToBeExecuted.Add(TPGProcessing.DisablePG);
            lToBeExecuted.Add(TPGProcessing.DisableAllPG);
            lToBeExecuted.Add(TPGProcessing.DeletePG);
            lToBeExecuted.Add(TPGProcessing.DeleteAllPG);
            lToBeExecuted.Add(TPGProcessing.MigratePG);
            lToBeExecuted.Add(TPGProcessing.ImportPG);
            lToBeExecuted.Add(TPGProcessing.ExportPG);
            AddConcurrentRule(lAction, TPGEnabled.None, lToBeExecuted, lNotBeExecuted);

            lAction = TPGProcessing.CreatePGSession;
            lToBeExecuted = new List<object>();
            lNotBeExecuted = new List<object>();
            lAction = TPGProcessing.ChangeDatabase;
            lToBeExecuted.Add(TPGProcessing.DeletePGSession);
            lToBeExecuted.Add(TPGProcessing.ChangeDatabase);
            lToBeExecuted.Add(TPGProcessing.ListPlanGuides);
            lToBeExecuted.Add(TPGProcessing.EnablePG);
            lToBeExecuted.Add(TPGProcessing.EnabelAllPG);
            lToBeExecuted.Add(TPGProcessing.DisablePG);
            lToBeExecuted.Add(TPGProcessing.DisableAllPG);
            lToBeExecuted.Add(TPGProcessing.DeletePG);
            lToBeExecuted.Add(TPGProcessing.DeleteAllPG);
            lToBeExecuted.Add(TPGProcessing.GetPlanGuideDetail);
            lToBeExecuted.Add(TPGProcessing.ValidatePG);
            lToBeExecuted.Add(TPGProcessing.MigratePG);
            lToBeExecuted.Add(TPGProcessing.ImportPG);
            lToBeExecuted.Add(TPGProcessing.ExportPG);
            AddConcurrentRule(lAction, TPGEnabled.None, lToBeExecuted, lNotBeExecuted);

            lAction = TPGProcessing.CreatePGSession;
            lToBeExecuted = new List<object>();
            lNotBeExecuted = new List<object>();
            // Renaming a session pairs only with session delete, migrate, import and export.
            lAction = TPGProcessing.RenamePGSession;
            lToBeExecuted.Add(TPGProcessing.DeletePGSession);
            lToBeExecuted.Add(TPGProcessing.MigratePG);
            lToBeExecuted.Add(TPGProcessing.ImportPG);
            lToBeExecuted.Add(TPGProcessing.ExportPG);
            AddConcurrentRule(lAction, TPGEnabled.None, lToBeExecuted, lNotBeExecuted);

            lAction = TPGProcessing.CreatePGSession;
            lToBeExecuted = new List<object>();
            lNotBeExecuted = new List<object>();
            // The CheckProgressBar rule lists itself with the long-running plan guide operations.
            // ConcurrentManipulationWithCounting looks for this action when it decides progress
            // bar visibility.
            lAction = TPGProcessing.CheckProgressBar;
            lToBeExecuted.Add(TPGProcessing.DeletePG);
            lToBeExecuted.Add(TPGProcessing.DeleteAllPG);
            lToBeExecuted.Add(TPGProcessing.ValidatePG);
            lToBeExecuted.Add(TPGProcessing.ListPlanGuides);
            lToBeExecuted.Add(TPGProcessing.MigratePG);
            lToBeExecuted.Add(TPGProcessing.ImportPG);
            lToBeExecuted.Add(TPGProcessing.ExportPG);
            lToBeExecuted.Add(TPGProcessing.EnablePG);
            lToBeExecuted.Add(TPGProcessing.DisablePG);
            lToBeExecuted.Add(TPGProcessing.CheckProgressBar);
            AddConcurrentRule(lAction, TPGEnabled.None, lToBeExecuted, lNotBeExecuted);

            lAction = TPGProcessing.CreatePGSession;
            lToBeExecuted = new List<object>();
            lNotBeExecuted = new List<object>();
            // Leaving pairs only with database change and listing, the same two kinds used by the
            // CreatePGSession rule.
            lAction = TPGProcessing.LeaveLab;
            lToBeExecuted.Add(TPGProcessing.ChangeDatabase);
            lToBeExecuted.Add(TPGProcessing.ListPlanGuides);
            AddConcurrentRule(lAction, TPGEnabled.None, lToBeExecuted, lNotBeExecuted);
        }

        #region Action
        /// <summary>
        /// Wraps the action in a TCommandWithCallerID addressed to MgrPlanGuideMain and delivers it
        /// with bObject through the base ExecuteInUIToUserControl. Every broadcast in this class
        /// therefore targets the main mid UI registered during Load.
        /// </summary>
        private void Action_Broadcast(object aAction, object bObject)
        {
            ExecuteInUIToUserControl(new TCommandWithCallerID(aAction, TMgrPlanGuideMidUIs.MgrPlanGuideMain), bObject);
        }
        #endregion

        #region Event
        /// <summary>
        /// Callback handed to the controller in InitializeController. Caller-addressed commands are
        /// passed straight to the user control routing. Only CloseAll_Request among controller
        /// actions is re-broadcast to the main UI, and other objects are ignored. The result is
        /// null in every case.
        /// </summary>
        public override object ExecuteInUI(object aObject, object bObject)
        {
            if (aObject is TCommandWithCallerID)
            {
                // The command keeps its own caller ID here, unlike Action_Broadcast, which always
                // addresses MgrPlanGuideMain.
                ExecuteInUIToUserControl((TCommandWithCallerID)aObject, bObject);
            }
            else if (aObject is TMgrPlanGuideControllerAction)
            {
                TMgrPlanGuideControllerAction action = (TMgrPlanGuideControllerAction)aObject;
                switch (action)
                {
                    case TMgrPlanGuideControllerAction.CloseAll_Request:
                        Action_Broadcast(aObject, bObject);
                        break;
                    default:
                        break;
                }
            }
            return null;
        }
        /// <summary>
        /// Runs the startup sequence only at run time. The controller is created first so
        /// ExecuteInController exists before the main UI is wired and receives broadcasts.
        /// </summary>
        private void ManagePlanBaseUserControl_Load(object sender, EventArgs e)
        {
            if ((!base.DesignMode) && (LicenseManager.UsageMode != LicenseUsageMode.Designtime))
            {
            InitializeController();
            ucMain.BaseUserControlObj = this;
            // Registration under MgrPlanGuideMain comes before the broadcasts below, which carry
            // that same ID.
            ucMain.AddUserControlToBase(TMgrPlanGuideMidUIs.MgrPlanGuideMain, ucMain);
            ucMain.SetSessionTabBaseUserControlObj(this);
            // BringMidUIToFront is sent before BaseUILoaded, so the main UI is in front by the
            // time it is told the base has loaded.
            Action_Broadcast(TMgrPlanGuideUItoUIAction.BringMidUIToFront, null);
            Action_Broadcast(TMgrPlanGuideUItoUIAction.BaseUILoaded, null);
            // Rules are added last, after the main UI has been wired and notified.
            AddManagePlanGuidesConcurrentRules();
        }
        }
        #endregion
        #region Method
        /// <summary>
        /// Gets the controller with ExecuteInUI as its way back into this control, then points the
        /// base request hooks at the controller. UI requests flow to ProcessUIRequest, or
        /// ProcessUIRequest_Dispatcher, and replies come back through ExecuteInUI.
        /// </summary>
        private void InitializeController()
        {
            FMgrPlanGuideController = TPlanGuideController.GetMgrPlanGuideController(ExecuteInUI);
            ExecuteInController = FMgrPlanGuideController.ProcessUIRequest;
            ExecuteInController_Dispatcher = FMgrPlanGuideController.ProcessUIRequest_Dispatcher;
        }
        /// <summary>
        /// Asks the main mid UI to save its layouts; the work happens in whichever control handles
        /// SaveLayouts.
        /// </summary>
        public void SaveLayout()
        {
            Action_Broadcast(TMgrPlanGuideUItoUIAction.SaveLayouts, null);
        }
        public void LoadLayout()
        {
            Action_Broadcast(TMgrPlanGuideUItoUIAction.LoadLayouts, null);
        }
        /// <summary>
        /// Sends RestoreLayouts, not LoadLayouts, so the main UI goes back to its default layout
        /// instead of a saved one.
        /// </summary>
        public void ResetDefaultLayout()
        {
            Action_Broadcast(TMgrPlanGuideUItoUIAction.RestoreLayouts, null);
        }
        #endregion
        /// <summary>
        /// Contract the front mid UI must meet: the status bar methods cast FTheMidUIInFront to it
        /// directly, so a mid UI without it raises InvalidCastException there.
        /// KeyOfUpperLevelForConcurrentCounting chooses which dictionary entries are shown.
        /// </summary>
        public interface IManagePlanGuideStatusBarShowable
        {
            #region Property
            int GridRowCount { get; }
            bool ProgressBarVisible { get; }
            List<string> KeyOfUpperLevelForConcurrentCounting { get; }
            int SessionCount { get; }
            int GridRowCountSelect { get; set; }
            #endregion
            #region Method
            /// <summary>
            /// Given a count, returns the word shown after it in the total text;
            /// MakeStatusBarTotalText calls it with the raw grid row count.
            /// </summary>
            string Quantifier(int count);
            Dictionary<Object, int> CountStatusFromGrid();
            #endregion
        }
        /// <summary>
        /// Returns an empty TPGEnabled array for the main mid UI and an empty object array
        /// otherwise, so callers get zero items either way and only the element type differs.
        /// </summary>
        internal Object ConcurrentStatusToBeCountedFromGrid(BaseUserControlMidLvl aBaseUserControlMidLvl)
        {
            if (aBaseUserControlMidLvl is ucMgrPlanMainMidUI)                  { return new TPGEnabled[0]; }
            return new Object[0];
        }

        #region StatusBar
        #region Define
        /// <summary>
        /// Delegate types used with Invoke so status bar updates run on the thread that owns this
        /// control's handle.
        /// </summary>
        private delegate void DelegateForStatusBarString(TStatusBarID LabelID, string aString);
        private delegate void DelegateForStatusBarBool(bool aVisible);
        #endregion
        #region Variable
        ucManagePlanGuideStatusBar FManagePlanGuideStatusBar;
        /// <summary>
        /// The mid UI whose counts and keys drive the status bar; while null, RefreshStatusBar and
        /// MakeStatusBarTotalText do nothing.
        /// </summary>
        private BaseUserControlMidLvl FTheMidUIInFront;

        /// <summary>
        /// Each dictionary is keyed by PlanGuideCommon.KeyToString of a key list, so entries for
        /// different mid UIs or sessions are kept apart and only the front UI's entry is shown.
        /// </summary>
        Dictionary<String, String> DictStatusCustomText = new Dictionary<string, string>(0);
        Dictionary<String, String> DictStatusConcurrentText = new Dictionary<string, string>(0);
        Dictionary<String, String> DictStatusTotalText = new Dictionary<string, string>(0);
        Dictionary<String, Boolean> DictStatusProgressBarVisibility = new Dictionary<string, bool>(0);
        Dictionary<String, ConcurrentSummary> DictConcurrentSummary = new Dictionary<string, ConcurrentSummary>(0);
        #endregion
        #region StatusBar Method
        /// <summary>
        /// Invoke blocks until the text is set on the UI thread; before the handle exists the
        /// update is dropped, not queued.
        /// </summary>
        private void SetStatusBarText(TStatusBarID LabelID, string aText)
        {
            if (IsHandleCreated)
            {
                Invoke(new DelegateForStatusBarString(FManagePlanGuideStatusBar.SetDisplayText), new Object[]{LabelID
                                                                                                               ,aText});
            }
        }
        /// <summary>
        /// Same handle rule as SetStatusBarText: called before the handle is created, the
        /// visibility change is lost.
        /// </summary>
        public void SetStatusBarProgressBar(bool aBool)
        {
            if (IsHandleCreated)
            {
                Invoke(new DelegateForStatusBarBool(FManagePlanGuideStatusBar.SetProgressbarVisible), new Object[] { aBool });
            }
        }
        #endregion
        #region StatusBar Action
        /// <summary>
        /// Puts the status bar into the given panel. FManagePlanGuideStatusBar is only built
        /// outside design mode, so this must not be called there.
        /// </summary>
        public void StartStatusBar(PanelControl aPanel)
        {
            FManagePlanGuideStatusBar.On(aPanel);
        }
        #endregion
        #region StatusBar Event
        /// <summary>
        /// A null text keeps the stored entry for the key unchanged, but the bar is still
        /// refreshed, so totals and progress state are redrawn.
        /// </summary>
        internal void StoreStatusCustomText(List<string> aKey, String text)
        {
            if (text != null)
            {
                DictStatusCustomText[PlanGuideCommon.KeyToString(aKey)] = text;
            }
            RefreshStatusBar();
        }
        /// <summary>
        /// Only stores the flag; it shows up on the next RefreshStatusBar, for example after the
        /// front UI switches or custom text is stored.
        /// </summary>
        internal void StoreProgressBarVisibility(List<string> aKey, bool aVisible)
        {
            DictStatusProgressBarVisibility[PlanGuideCommon.KeyToString(aKey)] = aVisible;
        }

        /// <summary>
        /// Switching the front UI repaints the bar from that UI's key, so text belonging to the
        /// previous UI is replaced.
        /// </summary>
        internal void UpdateStatusBarAfterUISwitched(BaseUserControlMidLvl aBaseUserControlMidLvl)
        {
            FTheMidUIInFront = aBaseUserControlMidLvl;
            RefreshStatusBar();
        }
        /// <summary>
        /// Rebuilds the total text, then shows the entries stored under the front UI's key. Total
        /// text always exists after MakeStatusBarTotalText, custom text falls back to empty, and
        /// the progress bar is left as it is when no visibility was stored for the key.
        /// </summary>
        internal void RefreshStatusBar()
        {
            String tempText1Part1 = "";
            String tempText3 = "";
            bool tempBool;
            if (FTheMidUIInFront != null)
            {
                MakeStatusBarTotalText();
                // MakeStatusBarTotalText has just written this key, so the first panel is always
                // set, possibly to an empty string when there are no sessions.
                if (DictStatusTotalText.TryGetValue(PlanGuideCommon.KeyToString(((IManagePlanGuideStatusBarShowable)FTheMidUIInFront).KeyOfUpperLevelForConcurrentCounting), out tempText1Part1))
                {
                   SetStatusBarText(TStatusBarID.First, tempText1Part1);                    
                }
                if (DictStatusCustomText.TryGetValue(PlanGuideCommon.KeyToString(((IManagePlanGuideStatusBarShowable)FTheMidUIInFront).KeyOfUpperLevelForConcurrentCounting), out tempText3))
                {
                    SetStatusBarText(TStatusBarID.Third, tempText3);
                }
                else
                {
                    // Clears the third panel so custom text from another key does not stay on
                    // screen.
                    SetStatusBarText(TStatusBarID.Third, "");
                }

                if (DictStatusProgressBarVisibility.TryGetValue(PlanGuideCommon.KeyToString(((IManagePlanGuideStatusBarShowable)FTheMidUIInFront).KeyOfUpperLevelForConcurrentCounting), out tempBool))
                {
                    SetStatusBarProgressBar(tempBool);
                }
            }
        }
        /// <summary>
        /// Writes the total text for the front UI's key. With no sessions the text is empty.
        /// Otherwise it formats the grid row count and quantifier, then appends the selected count.
        /// Example: 5 rows with 2 selected gives the total text for 5, then ", 2" and the select
        /// text.
        /// </summary>
        private void MakeStatusBarTotalText()
        {
            if (FTheMidUIInFront != null)
            {
                if (((IManagePlanGuideStatusBarShowable)FTheMidUIInFront).SessionCount == 0)
                {
                    DictStatusTotalText[PlanGuideCommon.KeyToString(((IManagePlanGuideStatusBarShowable)FTheMidUIInFront).KeyOfUpperLevelForConcurrentCounting)] = string.Empty;
                    return;
                }

                int tUpperLevelSessionCount = ((IManagePlanGuideStatusBarShowable)FTheMidUIInFront).GridRowCount;
                int tUpperLevelSelectedSessionCount = ((IManagePlanGuideStatusBarShowable)FTheMidUIInFront).GridRowCountSelect;
                // The quantifier comes from the raw count before clamping, so a negative count
                // still reaches Quantifier unchanged.
                String quantifierText = ((IManagePlanGuideStatusBarShowable)FTheMidUIInFront).Quantifier(tUpperLevelSessionCount);
                // A zero or negative row count shows both numbers as 0, e.g. rows -1 with 3
                // selected displays 0 and 0.
                if (tUpperLevelSessionCount <= 0)
                {
                    tUpperLevelSelectedSessionCount = 0;
                    tUpperLevelSessionCount = 0;
                }
                StringBuilder tempStringBuilderText = new StringBuilder(string.Empty);
                // rsString.StatusBar_TotalText gets the row count as argument 0 and the quantifier
                // as argument 1.
                tempStringBuilderText = tempStringBuilderText.AppendFormat(rsString.StatusBar_TotalText,
                                                                                         tUpperLevelSessionCount,
                                                                                         quantifierText);
                tempStringBuilderText.Append(", ");
                tempStringBuilderText.Append(tUpperLevelSelectedSessionCount);
                tempStringBuilderText.Append(rsString.StatusBar_SelectText);

                DictStatusTotalText[PlanGuideCommon.KeyToString(((IManagePlanGuideStatusBarShowable)FTheMidUIInFront).KeyOfUpperLevelForConcurrentCounting)] = tempStringBuilderText.ToString();
            }
        }
        #endregion
        #endregion

        /// <summary>
        /// Wraps the base ConcurrentManipulation. If any request carries CheckProgressBar, the
        /// result also sets the progress bar visibility for the first request's keys: visible when
        /// the result is NotAdded, hidden otherwise.
        /// </summary>
        public override ConcurrentSearchingRtn ConcurrentManipulationWithCounting(ref List<TConcurrentSearchingObj> aListOfConcurrentSearchObjs)
        {
            ConcurrentSearchingRtn rtnConcurrentSearchingRtn;
            bool flagCheckProgressBar = false;

            // Scanning stops at the first match, since one CheckProgressBar request is enough to
            // set the flag.
            foreach (var aObj in aListOfConcurrentSearchObjs)
            {
                if (aObj.ConcurrentObj.Action.Contains(TPGProcessing.CheckProgressBar))
                {
                    flagCheckProgressBar = true;
                    break;
                }
            }

            // The list is passed by ref, so the base call may change it before the first element's
            // keys are read below.
            rtnConcurrentSearchingRtn = ConcurrentManipulation(ref aListOfConcurrentSearchObjs);

            if (flagCheckProgressBar)
            {
                // Stores the flag without refreshing; the bar changes on the next
                // RefreshStatusBar.
                StoreProgressBarVisibility(aListOfConcurrentSearchObjs[0].ConcurrentObj.Keys, rtnConcurrentSearchingRtn == ConcurrentSearchingRtn.NotAdded);
            }

            return rtnConcurrentSearchingRtn;
        }

        /// <summary>
        /// Disposes the designer container only when disposing is true and a container exists, then
        /// lets the base release the rest.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Creates the main mid UI filling the full 832 by 560 area and hooks Load, so the startup
        /// sequence in ManagePlanBaseUserControl_Load runs when the control first loads.
        /// </summary>
        private void InitializeComponent()
        {
            this.ucMain = new ucMgrPlanMainMidUI();
            this.SuspendLayout();
            // 
            // ucMain
            // 
            this.ucMain.BaseUserControlObj = null;
            this.ucMain.Dock = System.Windows.Forms.DockStyle.Fill;
            this.ucMain.Location = new System.Drawing.Point(0, 0);
            this.ucMain.Name = "ucMain";
            this.ucMain.Size = new System.Drawing.Size(832, 560);
            this.ucMain.TabIndex = 0;
            // 
            // ucManagePlanBaseUserControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.ucMain);
            this.Name = "ucManagePlanBaseUserControl";
            this.Size = new System.Drawing.Size(832, 560);
            this.Load += new System.EventHandler(this.ManagePlanBaseUserControl_Load);
            this.ResumeLayout(false);
        }
    }
}
