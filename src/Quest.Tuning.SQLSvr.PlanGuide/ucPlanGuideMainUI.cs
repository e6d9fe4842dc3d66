/*
 * Builds the plan-guide manager control and wires it to its host. The constructor creates the help
 * provider, sets the default scope, builds the designer layout, hooks the child grid and detail
 * events, then adds the "All" toolbar buttons. Every toolbar action is sent to the host through
 * FExecuteInUIToUserControl as a TCommandWithCallerID plus a scope or payload. Layout methods save
 * or load the dock and bar managers to named files, then pass the same call to the child controls.
 */
using System.Windows.Forms;
using Quest.Tuning.SQLSvr.Common;

using DevExpress.XtraBars;
using DevExpress.XtraEditors;
using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Grid;
using DevExpress.XtraGrid.Views.Grid.ViewInfo;

using Quest.Tuning.Common;
using ActiproSoftware.UIStudio.Dock;
using Preferrences = Quest.Tuning.SQLSvr.PlanGuide.Preferences;
using Quest.Tuning.SQLSvr.SQLLab;
using Microsoft.Win32;



using Quest.Tuning.Common.Business;

using Quest.Tuning.Common;
using Quest.Tuning.MessageBox;
using Quest.Tuning.SQLSvr.SQLLab;
using Quest.Tuning.SQLSvr.Business.Common;

using Quest.Tuning.SQLSvr.Common;

using ActiproSoftware.SyntaxEditor;
using System.ComponentModel;
namespace Quest.Tuning.SQLSvr.PlanGuide
{
    public partial class ucPlanGuideMainUI : AsyncOnSizeChangedBaseXtraUserControl
    {
        private const string C_SplitPoint = ".";
        private Quest.Tuning.SQLSvr.Common.TSqlsvrCommon.TActionScope CurrentScope;
        private PlanGuide CurrentDisplayPlanGuide;
        private TMgrPlanGuideUItoUIAction CurrentPlanGuideAction;
        private DevExpress.XtraBars.BarButtonItem btnShowCaptionMain;

        public ucPlanGuideMainUI()
        {
            // Created before InitializeComponent because InitHelp, run from the Load handler,
            // fills this provider.
            hpPGMain = new HelpProvider();
            CurrentScope = Quest.Tuning.SQLSvr.Common.TSqlsvrCommon.TActionScope.ALL;
            InitializeComponent();
            // Must follow InitializeComponent, which creates the grid and detail controls that
            // RegEvent subscribes to.
            RegEvent();
            // The "All" actions have their handlers but no items in the designer: they join the toolbar here, named after their handlers.
            foreach (System.Tuple<string, ItemClickEventHandler> all in new[] {
                System.Tuple.Create("Enable All", new ItemClickEventHandler(btnEnableAll_ItemClick)), System.Tuple.Create("Disable All", new ItemClickEventHandler(btnDisableAll_ItemClick)),
                System.Tuple.Create("Validate All", new ItemClickEventHandler(btnValidateAll_ItemClick)), System.Tuple.Create("Drop All", new ItemClickEventHandler(btnDropAll_ItemClick)),
                System.Tuple.Create("Migrate All", new ItemClickEventHandler(btnMigrateAll_ItemClick)), System.Tuple.Create("Export All", new ItemClickEventHandler(btnExportAll_ItemClick)) })
            {
                // The name drops the handler suffix, e.g. btnEnableAll_ItemClick gives
                // btnEnableAll.
                BarButtonItem item = new BarButtonItem { Caption = all.Item1, Name = all.Item2.Method.Name.Replace("_ItemClick", "") };
                item.ItemClick += all.Item2;
                barMgr.Items.Add(item);
                // Adding to barMgr.Items registers the item; AddItem puts a link on the toolbar
                // after the designer's links, so these buttons follow Filter.
                barMain.AddItem(item);
            }
            // DesignMode is not yet set while a constructor runs, so the LicenseManager usage mode
            // is checked as well.
            if (!DesignMode && LicenseManager.UsageMode != LicenseUsageMode.Designtime)
            {
                // Kept so LoadLayout can resync this menu item after the bar layout is restored.
                btnShowCaptionMain = TCommonPopupActions.ToolBar.AttachShowCaptionMenuItem(barMgr);

            }
        }

        public event delegate_Void_bool ChangeTab;
        /// <summary>
        /// Subscribed by frmOperationPlanGuides only while its dialog is open, and unsubscribed
        /// after ShowDialog returns.
        /// </summary>
        public event delegate_Void SetResultDataSource;
        public event delegate_Void UpdateRunResultHeader;
        public event TGeneralProcToClose UpdateAnyJobInProcess;
        /// <summary>
        /// Some callers cast the return value: bool for PG_BeforeValidate, PGSession for
        /// detail-panel actions.
        /// </summary>
        public event TGeneralProcInUI FExecuteInUIToUserControl;


        #region save and load layout file
        //Layout file
        private static string layoutFile_DockMgr = "MgrPlanGuideDockManager.xml";
        private static string layoutFile_BarMgr = "MgrPlanGuideBarMgr.xml";
        private static string layoutFile_ucPlan = "MgrPlanGuideucPlan.xml";
        private static string layoutFile_ucSQLTextBar = "MgrPlanGuideucSQLTextBar.xml";
        /// <summary>
        /// Saves this control's dock and bar managers to the files named above, then has the grid
        /// and detail controls save their own layouts.
        /// </summary>
        public void SaveLayout()
        {
            Quest.Tuning.Common.SaveLoadLayout.SaveDockManager(this.dockManager1, layoutFile_DockMgr);
            Quest.Tuning.Common.SaveLoadLayout.SaveBarManager(this.barMgr, layoutFile_BarMgr);
            ucPlanGiudesGrid.SaveLayout();
            ucPGDetailInfo.SaveLayout();

        }
        public void LoadLayout()
        {
            Quest.Tuning.Common.SaveLoadLayout.LoadDockManager(rsLayout.ResourceManager, this.dockManager1, layoutFile_DockMgr);
            Quest.Tuning.Common.SaveLoadLayout.LoadBarManager(rsLayout.ResourceManager, this.barMgr, layoutFile_BarMgr);
            // Runs after the bar layout is loaded so the caption state reflects it; btnDrop has a
            // toolbar link from the designer, so Links[0] exists.
            TCommonPopupActions.ToolBar.RefreshShowCaptionState(btnShowCaptionMain, btnDrop.Links[0]);

            ucPlanGiudesGrid.LoadLayout();
            ucPGDetailInfo.LoadLayout();
        }

        /// <summary>
        /// Deletes the stored layout files and calls the static reset methods on the child control
        /// types, so it needs no live child instances.
        /// </summary>
        public void ResetDefaultLayout()
        {
            SaveLoadLayout.DeleteLayout(layoutFile_DockMgr);
            SaveLoadLayout.DeleteLayout(layoutFile_BarMgr);
            ucPlanGuidGrid.ResetDefaultLayout();
            ucPlanGuideDetailInfo.ResetDefaultLayout();

            SaveLoadLayout.DeleteLayout(layoutFile_ucSQLTextBar);

            ucOperationPGResult.ResetLayout();
        }

        private void RegEvent()
        {

            ucPlanGiudesGrid.OnFocusedRowChanged += new FocusedRowChanged(ucPlanGiudesGrid_OnFocusedRowChanged);
            ucPlanGiudesGrid.On_EnableCurrentPlanGuide += new ChangeStatus(ucPlanGiudesGrid_On_EnableCurrentPlanGuide);
            ucPlanGiudesGrid.On_DisableCurrentPlanGuide += new ChangeStatus(ucPlanGiudesGrid_On_DisableCurrentPlanGuide);
            ucPlanGiudesGrid.ClearAllMessage += new FocusedRowChanged(DetailClearAllMessage);
            // Raised with true when the filter panel closes, which switches the button back to
            // "Show Filter Panel".
            PlanGuidGrid.CloseFilterPlanel += new DelegateVoidBool(UpdateShowFilterPanelButton);
            ucPGDetailInfo.OnAction += new TGeneralProcEngine(ucPGDetailInfo_OnAction);
        }

        /// <summary>
        /// Assigns both each tool window and the control inside it, so help opens the same topic
        /// from either.
        /// </summary>
        private void InitHelp()
        {
            hpPGMain.HelpNamespace = TSqlsvrCommon.GetSqlHelpFile();
            THelpFile.AssignHelpTopic(hpPGMain, this, HelpTopics.PlanGuide);
            THelpFile.AssignHelpTopic(hpPGMain, tlwGrid, HelpTopics.PlanGuide);
            THelpFile.AssignHelpTopic(hpPGMain, ucPlanGiudesGrid, HelpTopics.PlanGuide);
            THelpFile.AssignHelpTopic(hpPGMain, tlwSQLText, HelpTopics.PGQueryText);
            THelpFile.AssignHelpTopic(hpPGMain, sql_QueryText, HelpTopics.PGQueryText);
            THelpFile.AssignHelpTopic(hpPGMain, tlwPlanGuideDetail, HelpTopics.PGDetail);
            THelpFile.AssignHelpTopic(hpPGMain, ucPGDetailInfo, HelpTopics.PGDetail);

        }

        #endregion save and load layout file
    }
}
