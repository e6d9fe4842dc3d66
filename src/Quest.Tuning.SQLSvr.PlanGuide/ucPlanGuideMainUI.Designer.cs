using System;
using System.Collections.Generic;
using Quest.Tuning.Common;
using Quest.Tuning.Common.Business;
using Quest.Tuning.MessageBox;
using Quest.Tuning.SQLSvr.Business.Common;
using Quest.Tuning.SQLSvr.Common;
using Quest.Tuning.SQLSvr.SQLLab;
using ActiproSoftware.SyntaxEditor;
using ActiproSoftware.UIStudio.Dock;
using DevExpress.XtraBars;
using DevExpress.XtraEditors;
using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Grid;
using DevExpress.XtraGrid.Views.Grid.ViewInfo;
using Microsoft.Win32;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Resources;
using System.Windows.Forms;
using Preferrences = Quest.Tuning.SQLSvr.PlanGuide.Preferences;



namespace Quest.Tuning.SQLSvr.PlanGuide
{
    partial class ucPlanGuideMainUI
    {
        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ucPlanGuideMainUI));
            this.dockManager1 = new ActiproSoftware.UIStudio.Dock.DockManager(this.components);
            this.sql_QueryText = new Quest.Tuning.SQLSvr.Common.SQLTextEditorCtrlQSOSS();
            this.ucPlanGiudesGrid = new Quest.Tuning.SQLSvr.PlanGuide.ucPlanGuidGrid();
            this.barMgr = new DevExpress.XtraBars.BarManager(this.components);
            this.barMain = new DevExpress.XtraBars.Bar();
            this.btnEnable = new DevExpress.XtraBars.BarButtonItem();
            this.btnDisable = new DevExpress.XtraBars.BarButtonItem();
            this.btnValidate = new DevExpress.XtraBars.BarButtonItem();
            this.btnDrop = new DevExpress.XtraBars.BarButtonItem();
            this.btnRefresh = new DevExpress.XtraBars.BarButtonItem();
            this.btnMigrate = new DevExpress.XtraBars.BarButtonItem();
            this.btnImport = new DevExpress.XtraBars.BarButtonItem();
            this.btnExport = new DevExpress.XtraBars.BarButtonItem();
            this.btnFilter = new DevExpress.XtraBars.BarButtonItem();
            this.barDockControlTop = new DevExpress.XtraBars.BarDockControl();
            this.barDockControlBottom = new DevExpress.XtraBars.BarDockControl();
            this.barDockControlLeft = new DevExpress.XtraBars.BarDockControl();
            this.barDockControlRight = new DevExpress.XtraBars.BarDockControl();
            this.imgBar = new DevExpress.Utils.ImageCollection(this.components);
            this.tlwSQLText = new ActiproSoftware.UIStudio.Dock.ToolWindow();
            this.tlwGrid = new ActiproSoftware.UIStudio.Dock.ToolWindow();
            this.toolWindowContainer5 = new ActiproSoftware.UIStudio.Dock.ToolWindowContainer();
            this.tlwPlanGuideDetail = new ActiproSoftware.UIStudio.Dock.ToolWindow();
            this.ucPGDetailInfo = new Quest.Tuning.SQLSvr.PlanGuide.ucPlanGuideDetailInfo();
            this.toolWindowContainer7 = new ActiproSoftware.UIStudio.Dock.ToolWindowContainer();
            this.toolWindowContainer1 = new ActiproSoftware.UIStudio.Dock.ToolWindowContainer();
            ((System.ComponentModel.ISupportInitialize)(this.dockManager1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.barMgr)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.imgBar)).BeginInit();
            this.tlwSQLText.SuspendLayout();
            this.tlwGrid.SuspendLayout();
            this.toolWindowContainer5.SuspendLayout();
            this.tlwPlanGuideDetail.SuspendLayout();
            this.toolWindowContainer7.SuspendLayout();
            this.toolWindowContainer1.SuspendLayout();
            this.SuspendLayout();
            // 
            // dockManager1
            // 
            this.dockManager1.DefaultMdiWindowState = System.Windows.Forms.FormWindowState.Maximized;
            this.dockManager1.DocumentMdiStyle = ActiproSoftware.UIStudio.Dock.DocumentMdiStyle.Tabbed;
            this.dockManager1.HostContainerControl = this;
            this.dockManager1.ToolWindowsCanClose = false;
            this.dockManager1.ToolWindowsCanFloat = false;
            // 
            // sql_QueryText
            // 
            this.sql_QueryText.Appearance.BackColor = System.Drawing.SystemColors.Control;
            this.sql_QueryText.Appearance.Options.UseBackColor = true;
            this.sql_QueryText.AutoScroll = true;
            this.sql_QueryText.Dock = System.Windows.Forms.DockStyle.Fill;
            this.sql_QueryText.Location = new System.Drawing.Point(0, 0);
            this.sql_QueryText.Modified = false;
            this.sql_QueryText.Name = "sql_QueryText";
            this.sql_QueryText.ReadOnly = true;
            this.sql_QueryText.ShowMenuBar = true;
            this.sql_QueryText.ShowOpenInSQLInspectorMenuItem = false;
            this.sql_QueryText.ShowOptimizeBatchMenuItem = false;
            this.sql_QueryText.ShowOptimizeGroupMenuItem = true;
            this.sql_QueryText.ShowOptimizeInQueueBtn = false;
            this.sql_QueryText.ShowOptimizeInSQLabBtn = true;
            this.sql_QueryText.ShowSavetoRepositoryBtn = false;
            this.sql_QueryText.ShowToolBar = true;
            this.sql_QueryText.Size = new System.Drawing.Size(428, 264);
            this.sql_QueryText.SQLText = "";
            this.sql_QueryText.TabIndex = 9;
            this.sql_QueryText.OnClickOptimizeInSQLabBtn += new Quest.Tuning.Common.WizardCommonBtnEventHandler(this.sql_QueryText_OnClickOptimizeInSQLabBtn);
            this.sql_QueryText.OnClickOptimizeInSQLabBaselineBtn += new Quest.Tuning.Common.WizardCommonBtnEventHandler(this.sql_QueryText_OnClickOptimizeInSQLabBaselineBtn);
            // 
            // ucPlanGiudesGrid
            // 
            this.ucPlanGiudesGrid.Dock = System.Windows.Forms.DockStyle.Fill;
            this.ucPlanGiudesGrid.FilterCriteriaVisable = true;
            this.ucPlanGiudesGrid.Location = new System.Drawing.Point(0, 0);
            this.ucPlanGiudesGrid.Name = "ucPlanGiudesGrid";
            this.ucPlanGiudesGrid.Size = new System.Drawing.Size(992, 243);
            this.ucPlanGiudesGrid.TabIndex = 3;
            // 
            // barMgr
            // 
            this.barMgr.Bars.AddRange(new DevExpress.XtraBars.Bar[] {
            this.barMain});
            this.barMgr.DockControls.Add(this.barDockControlTop);
            this.barMgr.DockControls.Add(this.barDockControlBottom);
            this.barMgr.DockControls.Add(this.barDockControlLeft);
            this.barMgr.DockControls.Add(this.barDockControlRight);
            this.barMgr.Form = this;
            this.barMgr.Images = this.imgBar;
            this.barMgr.Items.AddRange(new DevExpress.XtraBars.BarItem[] {
            this.btnValidate,
            this.btnDrop,
            this.btnDisable,
            this.btnEnable,
            this.btnRefresh,
            this.btnFilter,
            this.btnExport,
            this.btnImport,
            this.btnMigrate});
            this.barMgr.MaxItemId = 33;
            // 
            // barMain
            // 
            this.barMain.BarName = "Tools";
            this.barMain.DockCol = 0;
            this.barMain.DockRow = 0;
            this.barMain.DockStyle = DevExpress.XtraBars.BarDockStyle.Top;
            this.barMain.FloatLocation = new System.Drawing.Point(664, 167);
            this.barMain.LinksPersistInfo.AddRange(new DevExpress.XtraBars.LinkPersistInfo[] {
            new DevExpress.XtraBars.LinkPersistInfo(this.btnEnable),
            new DevExpress.XtraBars.LinkPersistInfo(this.btnDisable),
            new DevExpress.XtraBars.LinkPersistInfo(this.btnValidate),
            new DevExpress.XtraBars.LinkPersistInfo(this.btnDrop),
            new DevExpress.XtraBars.LinkPersistInfo(this.btnRefresh, true),
            new DevExpress.XtraBars.LinkPersistInfo(this.btnMigrate),
            new DevExpress.XtraBars.LinkPersistInfo(this.btnImport),
            new DevExpress.XtraBars.LinkPersistInfo(this.btnExport),
            new DevExpress.XtraBars.LinkPersistInfo(this.btnFilter, true)});
            this.barMain.OptionsBar.DisableClose = true;
            this.barMain.OptionsBar.UseWholeRow = true;
            this.barMain.Text = "Tools";
            // 
            // btnEnable
            // 
            this.btnEnable.Caption = "Enable";
            this.btnEnable.Hint = "Enable selected plan guide.";
            this.btnEnable.Id = 3;
            this.btnEnable.ImageIndex = 14;
            this.btnEnable.Name = "btnEnable";
            this.btnEnable.PaintStyle = DevExpress.XtraBars.BarItemPaintStyle.CaptionGlyph;
            this.btnEnable.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.btnEnableSelected_ItemClick);
            // 
            // btnDisable
            // 
            this.btnDisable.Caption = "Disable";
            this.btnDisable.Hint = "Disable selected plan guide.";
            this.btnDisable.Id = 2;
            this.btnDisable.ImageIndex = 13;
            this.btnDisable.Name = "btnDisable";
            this.btnDisable.PaintStyle = DevExpress.XtraBars.BarItemPaintStyle.CaptionGlyph;
            this.btnDisable.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.btnDisableSelected_ItemClick);
            // 
            // btnValidate
            // 
            this.btnValidate.Caption = "Validate";
            this.btnValidate.Hint = "Validate selected plan guide.";
            this.btnValidate.Id = 0;
            this.btnValidate.ImageIndex = 4;
            this.btnValidate.Name = "btnValidate";
            this.btnValidate.PaintStyle = DevExpress.XtraBars.BarItemPaintStyle.CaptionGlyph;
            this.btnValidate.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.btnValidateSelected_ItemClick);
            // 
            // btnDrop
            // 
            this.btnDrop.Caption = "Drop";
            this.btnDrop.Hint = "Drop selected plan guide.";
            this.btnDrop.Id = 1;
            this.btnDrop.ImageIndex = 3;
            this.btnDrop.Name = "btnDrop";
            this.btnDrop.PaintStyle = DevExpress.XtraBars.BarItemPaintStyle.CaptionGlyph;
            this.btnDrop.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.btnDropSelected_ItemClick);
            // 
            // btnRefresh
            // 
            this.btnRefresh.Caption = "Refresh";
            this.btnRefresh.Hint = "Refresh all plan guides from database.";
            this.btnRefresh.Id = 19;
            this.btnRefresh.ImageIndex = 8;
            this.btnRefresh.Name = "btnRefresh";
            this.btnRefresh.PaintStyle = DevExpress.XtraBars.BarItemPaintStyle.CaptionGlyph;
            this.btnRefresh.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.btnRefresh_ItemClick);
            // 
            // btnMigrate
            // 
            this.btnMigrate.Caption = "Migrate";
            this.btnMigrate.Hint = "Migrate selected plan guide to another database.";
            this.btnMigrate.Id = 23;
            this.btnMigrate.ImageIndex = 9;
            this.btnMigrate.Name = "btnMigrate";
            this.btnMigrate.PaintStyle = DevExpress.XtraBars.BarItemPaintStyle.CaptionGlyph;
            this.btnMigrate.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.btnMigrateSelected_ItemClick);
            // 
            // btnImport
            // 
            this.btnImport.Caption = "Import";
            this.btnImport.Hint = "Import plan guide to current database from data file.";
            this.btnImport.Id = 22;
            this.btnImport.ImageIndex = 11;
            this.btnImport.Name = "btnImport";
            this.btnImport.PaintStyle = DevExpress.XtraBars.BarItemPaintStyle.CaptionGlyph;
            this.btnImport.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.btnImportSelected_ItemClick);
            // 
            // btnExport
            // 
            this.btnExport.Caption = "Export";
            this.btnExport.Hint = "Export selected plan guide to data file.";
            this.btnExport.Id = 21;
            this.btnExport.ImageIndex = 10;
            this.btnExport.Name = "btnExport";
            this.btnExport.PaintStyle = DevExpress.XtraBars.BarItemPaintStyle.CaptionGlyph;
            this.btnExport.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.btnExportSelected_ItemClick);
            // 
            // btnFilter
            // 
            this.btnFilter.Caption = "Show Filter Panel";
            this.btnFilter.Hint = "Show the Filter Fanel";
            this.btnFilter.Id = 20;
            this.btnFilter.ImageIndex = 15;
            this.btnFilter.ItemShortcut = new DevExpress.XtraBars.BarShortcut((System.Windows.Forms.Keys.F | System.Windows.Forms.Keys.Control));
            this.btnFilter.Name = "btnFilter";
            this.btnFilter.PaintStyle = DevExpress.XtraBars.BarItemPaintStyle.CaptionGlyph;
            this.btnFilter.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.btnFilter_ItemClick);
            // 
            // barDockControlTop
            // 
            this.barDockControlTop.CausesValidation = false;
            this.barDockControlTop.Dock = System.Windows.Forms.DockStyle.Top;
            this.barDockControlTop.Location = new System.Drawing.Point(0, 0);
            this.barDockControlTop.Size = new System.Drawing.Size(992, 31);
            // 
            // barDockControlBottom
            // 
            this.barDockControlBottom.CausesValidation = false;
            this.barDockControlBottom.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.barDockControlBottom.Location = new System.Drawing.Point(0, 582);
            this.barDockControlBottom.Size = new System.Drawing.Size(992, 0);
            // 
            // barDockControlLeft
            // 
            this.barDockControlLeft.CausesValidation = false;
            this.barDockControlLeft.Dock = System.Windows.Forms.DockStyle.Left;
            this.barDockControlLeft.Location = new System.Drawing.Point(0, 31);
            this.barDockControlLeft.Size = new System.Drawing.Size(0, 551);
            // 
            // barDockControlRight
            // 
            this.barDockControlRight.CausesValidation = false;
            this.barDockControlRight.Dock = System.Windows.Forms.DockStyle.Right;
            this.barDockControlRight.Location = new System.Drawing.Point(992, 31);
            this.barDockControlRight.Size = new System.Drawing.Size(0, 551);
            // 
            // imgBar
            // 
            this.imgBar.ImageStream = ((DevExpress.Utils.ImageCollectionStreamer)(resources.GetObject("imgBar.ImageStream")));
            this.imgBar.TransparentColor = System.Drawing.Color.Transparent;
            this.imgBar.Images.SetKeyName(0, "delete04.png");
            this.imgBar.Images.SetKeyName(1, "qso_deleteJobSelected.png");
            this.imgBar.Images.SetKeyName(2, "qso_deleteJobAll.png");
            this.imgBar.Images.SetKeyName(3, "qso_deleteJob.png");
            this.imgBar.Images.SetKeyName(4, "qso_Validate.png");
            this.imgBar.Images.SetKeyName(5, "planGuideDisable.gif");
            this.imgBar.Images.SetKeyName(6, "planGuide.gif");
            this.imgBar.Images.SetKeyName(7, "qso_FormatText.png");
            this.imgBar.Images.SetKeyName(8, "qso_Refresh2.png");
            this.imgBar.Images.SetKeyName(9, "qso_Migrate.png");
            this.imgBar.Images.SetKeyName(10, "qso_Export.png");
            this.imgBar.Images.SetKeyName(11, "qso_Import.png");
            this.imgBar.Images.SetKeyName(12, "FILTER_CLSCOLUMN.ico");
            this.imgBar.Images.SetKeyName(13, "qso_ExecutionPlan_Disabled.png");
            this.imgBar.Images.SetKeyName(14, "qso_ExecutionPlan_Enabled.png");
            this.imgBar.Images.SetKeyName(15, "qso_GridWithFilter.png");
            this.imgBar.Images.SetKeyName(16, "qso_Grid.png");
            this.imgBar.Images.SetKeyName(17, "qso_queue_ViewDetails.png");
            // 
            // tlwSQLText
            // 
            this.tlwSQLText.Controls.Add(this.sql_QueryText);
            this.tlwSQLText.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tlwSQLText.DockedSize = new System.Drawing.Size(428, 200);
            this.tlwSQLText.DockManager = this.dockManager1;
            this.tlwSQLText.Key = "tlwSQLText";
            this.tlwSQLText.Location = new System.Drawing.Point(0, 20);
            this.tlwSQLText.Name = "tlwSQLText";
            this.tlwSQLText.Size = new System.Drawing.Size(428, 264);
            this.tlwSQLText.TabIndex = 0;
            this.tlwSQLText.Text = "Query Text";
            // 
            // tlwGrid
            // 
            this.tlwGrid.Controls.Add(this.ucPlanGiudesGrid);
            this.tlwGrid.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tlwGrid.DockedSize = new System.Drawing.Size(100, 263);
            this.tlwGrid.DockManager = this.dockManager1;
            this.tlwGrid.Key = "tlwGrid";
            this.tlwGrid.Location = new System.Drawing.Point(0, 20);
            this.tlwGrid.Name = "tlwGrid";
            this.tlwGrid.Size = new System.Drawing.Size(992, 243);
            this.tlwGrid.TabIndex = 0;
            this.tlwGrid.Text = "Plan Guides";
            // 
            // toolWindowContainer5
            // 
            this.toolWindowContainer5.Controls.Add(this.tlwGrid);
            this.toolWindowContainer5.Dock = System.Windows.Forms.DockStyle.Top;
            this.toolWindowContainer5.DockManager = this.dockManager1;
            this.toolWindowContainer5.Location = new System.Drawing.Point(0, 31);
            this.toolWindowContainer5.Name = "toolWindowContainer5";
            this.toolWindowContainer5.Size = new System.Drawing.Size(992, 267);
            this.toolWindowContainer5.TabIndex = 11;
            // 
            // tlwPlanGuideDetail
            // 
            this.tlwPlanGuideDetail.Controls.Add(this.ucPGDetailInfo);
            this.tlwPlanGuideDetail.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tlwPlanGuideDetail.DockedSize = new System.Drawing.Size(560, 284);
            this.tlwPlanGuideDetail.DockManager = this.dockManager1;
            this.tlwPlanGuideDetail.Key = "tlwPlanGuideDetail";
            this.tlwPlanGuideDetail.Location = new System.Drawing.Point(0, 20);
            this.tlwPlanGuideDetail.Name = "tlwPlanGuideDetail";
            this.tlwPlanGuideDetail.Size = new System.Drawing.Size(560, 264);
            this.tlwPlanGuideDetail.TabIndex = 0;
            this.tlwPlanGuideDetail.Text = "Plan Guide Detail";
            // 
            // ucPGDetailInfo
            // 
            this.ucPGDetailInfo.Dock = System.Windows.Forms.DockStyle.Fill;
            this.ucPGDetailInfo.Location = new System.Drawing.Point(0, 0);
            this.ucPGDetailInfo.Name = "ucPGDetailInfo";
            this.ucPGDetailInfo.Size = new System.Drawing.Size(560, 264);
            this.ucPGDetailInfo.TabIndex = 0;
            // 
            // toolWindowContainer7
            // 
            this.toolWindowContainer7.Controls.Add(this.tlwPlanGuideDetail);
            this.toolWindowContainer7.Dock = System.Windows.Forms.DockStyle.Fill;
            this.toolWindowContainer7.DockManager = this.dockManager1;
            this.toolWindowContainer7.Location = new System.Drawing.Point(432, 298);
            this.toolWindowContainer7.Name = "toolWindowContainer7";
            this.toolWindowContainer7.Size = new System.Drawing.Size(560, 284);
            this.toolWindowContainer7.TabIndex = 13;
            // 
            // toolWindowContainer1
            // 
            this.toolWindowContainer1.Controls.Add(this.tlwSQLText);
            this.toolWindowContainer1.Dock = System.Windows.Forms.DockStyle.Left;
            this.toolWindowContainer1.DockManager = this.dockManager1;
            this.toolWindowContainer1.Location = new System.Drawing.Point(0, 298);
            this.toolWindowContainer1.Name = "toolWindowContainer1";
            this.toolWindowContainer1.Size = new System.Drawing.Size(432, 284);
            this.toolWindowContainer1.TabIndex = 18;
            // 
            // ucPlanGuideMainUI
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.toolWindowContainer7);
            this.Controls.Add(this.toolWindowContainer1);
            this.Controls.Add(this.toolWindowContainer5);
            this.Controls.Add(this.barDockControlLeft);
            this.Controls.Add(this.barDockControlRight);
            this.Controls.Add(this.barDockControlBottom);
            this.Controls.Add(this.barDockControlTop);
            this.Name = "ucPlanGuideMainUI";
            this.Size = new System.Drawing.Size(992, 582);
            this.Load += new System.EventHandler(this.ucPlanGuideMainUI_Load);
            ((System.ComponentModel.ISupportInitialize)(this.dockManager1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.barMgr)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.imgBar)).EndInit();
            this.tlwSQLText.ResumeLayout(false);
            this.tlwGrid.ResumeLayout(false);
            this.toolWindowContainer5.ResumeLayout(false);
            this.tlwPlanGuideDetail.ResumeLayout(false);
            this.toolWindowContainer7.ResumeLayout(false);
            this.toolWindowContainer1.ResumeLayout(false);
            this.ResumeLayout(false);

        }
        #endregion

        private System.ComponentModel.IContainer components = null;
        private ActiproSoftware.UIStudio.Dock.DockManager dockManager1;
        private DevExpress.XtraBars.BarDockControl barDockControlLeft;
        private DevExpress.XtraBars.BarDockControl barDockControlRight;
        private DevExpress.XtraBars.BarDockControl barDockControlBottom;
        private DevExpress.XtraBars.BarDockControl barDockControlTop;
        private DevExpress.XtraBars.BarManager barMgr;
        private DevExpress.XtraBars.Bar barMain;
        private DevExpress.XtraBars.BarButtonItem btnValidate;
        private DevExpress.XtraBars.BarButtonItem btnDrop;
        private DevExpress.XtraBars.BarButtonItem btnDisable;
        private DevExpress.XtraBars.BarButtonItem btnEnable;
        private DevExpress.Utils.ImageCollection imgBar;
        private DevExpress.XtraBars.BarButtonItem btnRefresh;
        private DevExpress.XtraBars.BarButtonItem btnFilter;
        private DevExpress.XtraBars.BarButtonItem btnMigrate;
        private DevExpress.XtraBars.BarButtonItem btnExport;
        private DevExpress.XtraBars.BarButtonItem btnImport;
        private Quest.Tuning.SQLSvr.Common.SQLTextEditorCtrlQSOSS sql_QueryText;
        private ActiproSoftware.UIStudio.Dock.ToolWindowContainer toolWindowContainer7;
        private ActiproSoftware.UIStudio.Dock.ToolWindow tlwPlanGuideDetail;
        private ActiproSoftware.UIStudio.Dock.ToolWindow tlwSQLText;
        private ActiproSoftware.UIStudio.Dock.ToolWindowContainer toolWindowContainer5;
        private ActiproSoftware.UIStudio.Dock.ToolWindow tlwGrid;
        private ucPlanGuideDetailInfo ucPGDetailInfo;
        private ActiproSoftware.UIStudio.Dock.ToolWindowContainer toolWindowContainer1;


        #region another control
        ucPlanGuidGrid ucPlanGiudesGrid;
        #endregion
        #region ToolBar


        #region ToolBar Icon
        private const int hideFilterImg = 16;
        private const int showFilterImg = 15;
        private const string Showcaption = "Show Filter Panel";
        private const string Hidecaption = "Hide Filter Panel";
        private const string FilterHideCaptionHints = "Hide the Filter Panel";
        private const string FilterShowCaptionHints = "Show the Filter Panel";
        private const string ShowFilterPanelValue = "T";
        private const string HideFilterPanelValue = "F";
        #endregion ToolBar Icon

        public void UpdateShowFilterPanelButton(bool IsCloseFilterPanel)
        {
            if (IsCloseFilterPanel)
            {
                btnFilter.Caption = Showcaption;
                btnFilter.Hint = FilterShowCaptionHints;
                ucPlanGiudesGrid.FilterCriteriaVisable = false;
                btnFilter.ImageIndex = showFilterImg;
                Preferrences.TParaMgrPG.Instance.ShowFilterPanel = HideFilterPanelValue;
            }
            else
            {
                btnFilter.Caption = Hidecaption;
                btnFilter.Hint = FilterHideCaptionHints;
                ucPlanGiudesGrid.FilterCriteriaVisable = true;
                btnFilter.ImageIndex = hideFilterImg;
                Preferrences.TParaMgrPG.Instance.ShowFilterPanel = ShowFilterPanelValue;
            }

            btnFilter.Refresh();
            ucPlanGiudesGrid.UpdateRightClickMenuItem(this.btnFilter);
        }
        public void UpdateButtonFromRegister()
        {
            if (!DesignMode)
            {
                if (Preferrences.TParaMgrPG.Instance.ShowFilterPanel.Trim() == ShowFilterPanelValue)
                {
                    UpdateShowFilterPanelButton(false);
                    return;
                }

                if (Preferrences.TParaMgrPG.Instance.ShowFilterPanel.Trim() == HideFilterPanelValue)
                {
                    UpdateShowFilterPanelButton(true);
                    return;
                }
            }
        }

        #endregion ToolBar

        #region helpprovider
        private HelpProvider hpPGMain;
        #endregion helpprovider

        #region another control

        [Browsable(false)]
        public ucPlanGuidGrid PlanGuidGrid
        {
            get
            {
                return ucPlanGiudesGrid;
            }
        }

        public void Clear()
        {
            ClearPlanGuidetail();
            ucPlanGiudesGrid.Clear();
        }

        public void RefleshTreeListPlanGuideMessage()
        {
            ucPGDetailInfo.RefleshPlanGuideMessage();
        }

        public void ClearPlanGuidetail()
        {
            sql_QueryText.SQLText = "";
            ucPGDetailInfo.ClearAllDetailMessage();
            tlwPlanGuideDetail.TitleBarText = "Plan Guide Detail";
            tlwSQLText.TitleBarText = "Query Text";
        }
        #endregion ClearPlanGuideDetail

        #region SendControlbarToGab
        public void BindingDataResultGrid(object aObject)
        {
            if (SetResultDataSource != null)
                SetResultDataSource(aObject);
        }

        public void UpdateAnyJobInPGResult()
        {
            if (UpdateAnyJobInProcess != null)
                UpdateAnyJobInProcess();
        }

        public void UpdateResultHeader(object aObject)
        {
            if (UpdateRunResultHeader != null)
                UpdateRunResultHeader(aObject);
        }
        #endregion SendControlbarToGab

        #region Common right click menu items

        public void InsertRightClickCommonPopup()
        {
            ucPlanGiudesGrid.InsertRightClickMenuItem(btnFilter, 0, true);
            ucPlanGiudesGrid.InsertRightClickMenuItem(btnImport, 0, false);
            ucPlanGiudesGrid.InsertRightClickMenuItem(btnExport, 0, false);
            ucPlanGiudesGrid.InsertRightClickMenuItem(btnMigrate, 0, true);
            ucPlanGiudesGrid.InsertRightClickMenuItem(btnRefresh, 0, true);
            ucPlanGiudesGrid.InsertRightClickMenuItem(btnDrop, 0, false);
            ucPlanGiudesGrid.InsertRightClickMenuItem(btnValidate, 0, false);
            ucPlanGiudesGrid.InsertRightClickMenuItem(btnDisable, 0, false);
            ucPlanGiudesGrid.InsertRightClickMenuItem(btnEnable, 0, false);
        }

        #endregion Common right click menu items

        #region refreshgridviewdata
        public void UpadatePlanGuideDetailInfo(PlanGuide aPg)
        {
            CurrentDisplayPlanGuide = aPg;
            sql_QueryText.SQLText = aPg.QueryText;
            ucPGDetailInfo.UpdatePlanGuideInfomation(aPg);
            if (!string.IsNullOrEmpty(aPg.Name))
            {

                tlwPlanGuideDetail.TitleBarText = "Plan Guide Detail - " + aPg.Name;
                tlwSQLText.TitleBarText = "Query Text - " + aPg.Name;
            }

            if (!string.IsNullOrEmpty(aPg.QueryText))
            {
                ucPGDetailInfo.HightLightSQL = aPg.QueryText;
            }
        }

        public void RefleshPlanGuideInfo()
        {
            ucPGDetailInfo.UpdatePlanGuideInfomation(CurrentDisplayPlanGuide);
        }

        public void SetFocusedPlanGuideBySourceIndex(int aSourceIndex)
        {
            ucPlanGiudesGrid.SetFocusedRowBySourceIndex(aSourceIndex);
        }

        public void SelectPlanGuides(List<string> aPlanGuideList)
        {
            if (aPlanGuideList == null)
                return;
            ucPlanGiudesGrid.SelectRow(aPlanGuideList);
        }


        #endregion refreshgridviewdata

        public void SetPlanGuideTypePanelVisible(bool aIsVisible)
        {
        }

        private void InitToolBar()
        {
            sql_QueryText.barSQLTextEditor.Manager.MainMenu = null;
        }

        private void SendCommand(PGSession aSession)
        {
            object[] tmpData = new object[] { CurrentScope, aSession };
            FExecuteInUIToUserControl(new TCommandWithCallerID(CurrentPlanGuideAction,
                TMgrPlanGuideMidUIs.MgrPlanGuideMain), tmpData);
        }

        #region BindingGridData
        public void BindingGridData(PGSession aSes)
        {
            ucPlanGiudesGrid.SetDataSource(aSes.PlanGuides);
        }

        #endregion BindingGridData

        #region Events
        #region ToolBarEvent
        private void ucPlanGuideMainUI_Load(object sender, EventArgs e)
        {
            if (!DesignMode)
            {
                ucPlanGiudesGrid.FilterCriteriaVisable = false;
                InsertRightClickCommonPopup();
                InitHelp();
            }
        }

        private void btnFilter_ItemClick(object sender, ItemClickEventArgs e)
        {
            if (btnFilter.Caption == Showcaption)
            {
                UpdateShowFilterPanelButton(false);
            }
            else
            {
                UpdateShowFilterPanelButton(true);
            }
        }

        #endregion End ToolBarEvent
        public void ChangeTabToResult(bool aBool)
        {
            if (ChangeTab != null)
                ChangeTab(aBool);
        }


        public void UpdateAction(bool aValidate, bool aDrop, bool Reflesh, bool aImport, bool aMigrate, bool aExport, bool enable, bool disable)
        {
            int tmpCount = PlanGuidGrid.RowCount;
            btnEnable.Enabled = enable && (tmpCount > 0);
            btnDisable.Enabled = disable && (tmpCount > 0);
            btnValidate.Enabled = aValidate && (tmpCount > 0);
            btnDrop.Enabled = aDrop && (tmpCount > 0);
            btnExport.Enabled = aExport && (tmpCount > 0);
            btnImport.Enabled = aImport;
            btnMigrate.Enabled = aMigrate && (tmpCount > 0);
            btnRefresh.Enabled = Reflesh;
        }

        #region ProgressBar
        private void UpdateAction()
        {
            int tmpCount = PlanGuidGrid.VisibleRowCount;

            btnEnable.Enabled = (tmpCount > 0);
            btnDisable.Enabled = (tmpCount > 0);
            btnValidate.Enabled = (tmpCount > 0);
            btnDrop.Enabled = (tmpCount > 0);
            btnExport.Enabled = (tmpCount > 0);
            btnMigrate.Enabled = (tmpCount > 0);
        }
        #endregion ProgressBar

        #region ucPlanGiudesGrid and ucPGDetailInfo
        private void ucPlanGiudesGrid_OnFocusedRowChanged(object aFocusedObj)
        {
            UpdateAction();
            if (aFocusedObj == null)
            {
                ClearPlanGuidetail();
                return;
            }
            UpadatePlanGuideDetailInfo((PlanGuide)aFocusedObj);
        }

        private PGSession ucPGDetailInfo_OnAction(TMgrPlanGuideUItoUIAction aAction, object aData)
        {
            return (PGSession)FExecuteInUIToUserControl(new TCommandWithCallerID(aAction, TMgrPlanGuideMidUIs.MgrPlanGuideMain), aData);
        }


        private void ucPlanGiudesGrid_On_EnableCurrentPlanGuide()
        {
            FExecuteInUIToUserControl(new TCommandWithCallerID(TMgrPlanGuideUItoUIAction.PG_Enable,
                TMgrPlanGuideMidUIs.MgrPlanGuideMain), TSqlsvrCommon.TActionScope.FOCUSED);
        }

        private void ucPlanGiudesGrid_On_DisableCurrentPlanGuide()
        {
            FExecuteInUIToUserControl(new TCommandWithCallerID(TMgrPlanGuideUItoUIAction.PG_Disable,
                TMgrPlanGuideMidUIs.MgrPlanGuideMain), TSqlsvrCommon.TActionScope.FOCUSED);
        }

        private void DetailClearAllMessage(object aFocusedObj)
        {
            if (aFocusedObj == null)
            {
                sql_QueryText.SQLText = "";
                tlwPlanGuideDetail.TitleBarText = "Plan Guide Detail";
                tlwSQLText.TitleBarText = "Query Text";
                ucPGDetailInfo.ClearAllDetailMessage();

                UpdateAction();
            }
        }

        #endregion End ucPlanGiudesGrid and ucPGDetailInfo

        #region ToolbarAction
        private void btnEnableSelected_ItemClick(object sender, ItemClickEventArgs e)
        {
            FExecuteInUIToUserControl(new TCommandWithCallerID(TMgrPlanGuideUItoUIAction.PG_Enable,
                TMgrPlanGuideMidUIs.MgrPlanGuideMain), TSqlsvrCommon.TActionScope.SELECTED);
        }

        private void btnEnableAll_ItemClick(object sender, ItemClickEventArgs e)
        {

            FExecuteInUIToUserControl(new TCommandWithCallerID(TMgrPlanGuideUItoUIAction.PG_EnableAll,
                TMgrPlanGuideMidUIs.MgrPlanGuideMain), TSqlsvrCommon.TActionScope.OWNED);
        }

        private void btnDisableSelected_ItemClick(object sender, ItemClickEventArgs e)
        {
            FExecuteInUIToUserControl(new TCommandWithCallerID(TMgrPlanGuideUItoUIAction.PG_Disable,
                TMgrPlanGuideMidUIs.MgrPlanGuideMain), TSqlsvrCommon.TActionScope.SELECTED);
        }

        private void btnDisableAll_ItemClick(object sender, ItemClickEventArgs e)
        {
            FExecuteInUIToUserControl(new TCommandWithCallerID(TMgrPlanGuideUItoUIAction.PG_DisableAll,
                TMgrPlanGuideMidUIs.MgrPlanGuideMain), TSqlsvrCommon.TActionScope.OWNED);
        }

        private void btnValidateSelected_ItemClick(object sender, ItemClickEventArgs e)
        {
            bool tmpFlag = (bool)FExecuteInUIToUserControl(new TCommandWithCallerID(TMgrPlanGuideUItoUIAction.PG_BeforeValidate,
                TMgrPlanGuideMidUIs.MgrPlanGuideMain), TSqlsvrCommon.TActionScope.ALL);
            if (tmpFlag)
            {
                FExecuteInUIToUserControl(new TCommandWithCallerID(TMgrPlanGuideUItoUIAction.PG_ValidateSelected,
                TMgrPlanGuideMidUIs.MgrPlanGuideMain), TSqlsvrCommon.TActionScope.SELECTED);
            }
        }

        private void btnValidateAll_ItemClick(object sender, ItemClickEventArgs e)
        {
            bool tmpFlag = (bool)FExecuteInUIToUserControl(new TCommandWithCallerID(TMgrPlanGuideUItoUIAction.PG_BeforeValidate,
                TMgrPlanGuideMidUIs.MgrPlanGuideMain), TSqlsvrCommon.TActionScope.ALL);
            if (tmpFlag)
            {
                FExecuteInUIToUserControl(new TCommandWithCallerID(TMgrPlanGuideUItoUIAction.PG_ValidateAll,
                TMgrPlanGuideMidUIs.MgrPlanGuideMain), TSqlsvrCommon.TActionScope.OWNED);
            }
        }

        private void btnDropSelected_ItemClick(object sender, ItemClickEventArgs e)
        {
            FExecuteInUIToUserControl(new TCommandWithCallerID(TMgrPlanGuideUItoUIAction.PG_DeleteSelect,
                TMgrPlanGuideMidUIs.MgrPlanGuideMain), TSqlsvrCommon.TActionScope.SELECTED);
        }

        private void btnDropAll_ItemClick(object sender, ItemClickEventArgs e)
        {
            FExecuteInUIToUserControl(new TCommandWithCallerID(TMgrPlanGuideUItoUIAction.PG_DeleteAll,
                TMgrPlanGuideMidUIs.MgrPlanGuideMain), TSqlsvrCommon.TActionScope.OWNED);

        }

        private void btnMigrateSelected_ItemClick(object sender, ItemClickEventArgs e)
        {
            frmOperationPlanGuides frm = new frmOperationPlanGuides(TAction.Migrate);
            CurrentPlanGuideAction = TMgrPlanGuideUItoUIAction.PG_Migrate;
            CurrentScope = TSqlsvrCommon.TActionScope.SELECTED;
            frm.SendCommand += new frmOperationPlanGuides.ContinueToEngine(SendCommand);
            frm.RefleshPlanGuideMessage += new frmOperationPlanGuides.General_Void(RefleshPlanGuideMessage);
            SetResultDataSource += frm.BindingData;
            UpdateRunResultHeader += frm.UpdateResultHeader;
            ChangeTab += frm.ChangeTabToResult;
            UpdateAnyJobInProcess += frm.UpdateAnyJobInProcess;
            frm.Text = "Migrate Selected Plan Guides";
            frm.ShowDialog();
            SetResultDataSource -= frm.BindingData;
            UpdateRunResultHeader -= frm.UpdateResultHeader;
            ChangeTab -= frm.ChangeTabToResult;
            UpdateAnyJobInProcess -= frm.UpdateAnyJobInProcess;
            frm.Dispose();
        }

        private void btnMigrateAll_ItemClick(object sender, ItemClickEventArgs e)
        {
            frmOperationPlanGuides frm = new frmOperationPlanGuides(TAction.MigrateAll);
            CurrentPlanGuideAction = TMgrPlanGuideUItoUIAction.PG_MigrateAll;
            CurrentScope = TSqlsvrCommon.TActionScope.OWNED;
            frm.SendCommand += new frmOperationPlanGuides.ContinueToEngine(SendCommand);
            SetResultDataSource += frm.BindingData;
            UpdateRunResultHeader += frm.UpdateResultHeader;
            frm.RefleshPlanGuideMessage += new frmOperationPlanGuides.General_Void(RefleshPlanGuideMessage);
            ChangeTab += frm.ChangeTabToResult;
            UpdateAnyJobInProcess += frm.UpdateAnyJobInProcess;
            frm.Text = "Migrate All Plan Guides";
            frm.ShowDialog();
            SetResultDataSource -= frm.BindingData;
            UpdateRunResultHeader -= frm.UpdateResultHeader;
            ChangeTab -= frm.ChangeTabToResult;
            UpdateAnyJobInProcess -= frm.UpdateAnyJobInProcess;
            frm.Dispose();
        }

        private void btnImportSelected_ItemClick(object sender, ItemClickEventArgs e)
        {
            frmOperationPlanGuides frm = new frmOperationPlanGuides(TAction.Import);
            CurrentPlanGuideAction = TMgrPlanGuideUItoUIAction.PG_Import;
            CurrentScope = TSqlsvrCommon.TActionScope.ALL;
            frm.SendCommand += new frmOperationPlanGuides.ContinueToEngine(SendCommand);
            frm.RefleshPlanGuideList += new frmOperationPlanGuides.General_Void(RefleshPlanGuideList);
            SetResultDataSource += frm.BindingData;
            UpdateRunResultHeader += frm.UpdateResultHeader;
            ChangeTab += frm.ChangeTabToResult;
            UpdateAnyJobInProcess += frm.UpdateAnyJobInProcess;
            frm.Text = "Import Selected Plan Guides";
            frm.ShowDialog();
            SetResultDataSource -= frm.BindingData;
            UpdateRunResultHeader -= frm.UpdateResultHeader;
            ChangeTab -= frm.ChangeTabToResult;
            UpdateAnyJobInProcess -= frm.UpdateAnyJobInProcess;
            frm.Dispose();
        }

        private void RefleshPlanGuideList()
        {
            FExecuteInUIToUserControl(new TCommandWithCallerID(TMgrPlanGuideUItoUIAction.PG_PlanGuideList,
                TMgrPlanGuideMidUIs.MgrPlanGuideMain), TSqlsvrCommon.TActionScope.ALL);
        }

        private void RefleshPlanGuideMessage()
        {
            FExecuteInUIToUserControl(new TCommandWithCallerID(TMgrPlanGuideUItoUIAction.PG_RefleshMessage,
                TMgrPlanGuideMidUIs.MgrPlanGuideMain), TSqlsvrCommon.TActionScope.ALL);
        }

        private void btnExportSelected_ItemClick(object sender, ItemClickEventArgs e)
        {
            frmOperationPlanGuides frm = new frmOperationPlanGuides(TAction.Export);
            CurrentPlanGuideAction = TMgrPlanGuideUItoUIAction.PG_Export;
            CurrentScope = TSqlsvrCommon.TActionScope.SELECTED;
            frm.SendCommand += new frmOperationPlanGuides.ContinueToEngine(SendCommand);
            frm.Text = "Export Selected Plan Guides";
            frm.ShowDialog();
            frm.Dispose();
        }

        private void btnExportAll_ItemClick(object sender, ItemClickEventArgs e)
        {
            frmOperationPlanGuides frm = new frmOperationPlanGuides(TAction.ExportAll);
            CurrentPlanGuideAction = TMgrPlanGuideUItoUIAction.PG_ExportAll;
            CurrentScope = TSqlsvrCommon.TActionScope.OWNED;
            frm.SendCommand += new frmOperationPlanGuides.ContinueToEngine(SendCommand);
            frm.Text = "Export All Plan Guides";
            frm.ShowDialog();
            frm.Dispose();
        }

        private void btnRefresh_ItemClick(object sender, ItemClickEventArgs e)
        {
            FExecuteInUIToUserControl(new TCommandWithCallerID(TMgrPlanGuideUItoUIAction.PG_PlanGuideRefresh,
                TMgrPlanGuideMidUIs.MgrPlanGuideMain), TSqlsvrCommon.TActionScope.ALL);
            FExecuteInUIToUserControl(new TCommandWithCallerID(TMgrPlanGuideUItoUIAction.PG_PlanGuideList,
                TMgrPlanGuideMidUIs.MgrPlanGuideMain), TSqlsvrCommon.TActionScope.ALL);
        }

        private void sql_QueryText_OnClickOptimizeInSQLabBtn()
        {
            FExecuteInUIToUserControl(new TCommandWithCallerID(TMgrPlanGuideUItoUIAction.PG_SendPGFromPGManagerToSQLLab,
                TMgrPlanGuideMidUIs.MgrPlanGuideMain), sql_QueryText.SQLText);
        }

        private void sql_QueryText_OnClickOptimizeInSQLabBaselineBtn()
        {
            if (CurrentDisplayPlanGuide == null)
                return;
            WFSSQLTOPlanControl wfsData = new WFSSQLTOPlanControl();
            switch (CurrentDisplayPlanGuide.ScopeType)
            {
                case TScopeType.OBJECT:
                    wfsData.DatabaseObjectName = CurrentDisplayPlanGuide.ScopeObjectName;
                    wfsData.DatabaseSchemaName = CurrentDisplayPlanGuide.ScopeSchema;
                    wfsData.ObjectName = CurrentDisplayPlanGuide.ScopeSchema + C_SplitPoint + CurrentDisplayPlanGuide.ScopeObjectName;
                    break;
                case TScopeType.UNKNOW:
                case TScopeType.SQL:
                case TScopeType.TEMPLATE:
                    if (!string.IsNullOrEmpty(CurrentDisplayPlanGuide.ScopeBatch))
                    {
                        wfsData.BatchScript = CurrentDisplayPlanGuide.ScopeBatch;
                    }
                    break;
            }
            wfsData.PGHints = CurrentDisplayPlanGuide.Hints;
            wfsData.SQLText = sql_QueryText.SQLText;
            FExecuteInUIToUserControl(new TCommandWithCallerID(TMgrPlanGuideUItoUIAction.PG_SendPGFromPGManagerToPlanControl,
                TMgrPlanGuideMidUIs.MgrPlanGuideMain), wfsData);
        }

        #endregion ToolbarAction

        #endregion Event
    }
}
