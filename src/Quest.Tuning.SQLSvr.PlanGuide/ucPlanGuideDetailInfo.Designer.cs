namespace Quest.Tuning.SQLSvr.PlanGuide
{
    partial class ucPlanGuideDetailInfo
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components;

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

        #region Component Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ucPlanGuideDetailInfo));
            this.treeListPGInfo = new Quest.Tuning.Common.DevExpressTreeList();
            this.treeColumnName = new DevExpress.XtraTreeList.Columns.TreeListColumn();
            this.treeColValue = new DevExpress.XtraTreeList.Columns.TreeListColumn();
            this.imgBar = new DevExpress.Utils.ImageCollection(this.components);
            this.toolTipViewDetails = new DevExpress.Utils.ToolTipController(this.components);
            this.barManager = new DevExpress.XtraBars.BarManager(this.components);
            this.barDockControlTop = new DevExpress.XtraBars.BarDockControl();
            this.barDockControlBottom = new DevExpress.XtraBars.BarDockControl();
            this.barDockControlLeft = new DevExpress.XtraBars.BarDockControl();
            this.barDockControlRight = new DevExpress.XtraBars.BarDockControl();
            this.emptyPopup = new DevExpress.XtraBars.PopupMenu(this.components);
            this.devExpressPopupContainemessage = new Quest.Tuning.Common.DevExpressPopupContainerControl(this.components);
            this.gridControlMessage = new DevExpress.XtraGrid.GridControl();
            this.gridViewMessage = new Quest.Tuning.Common.DevExpressGridView();
            this.grdColMessageGrid = new DevExpress.XtraGrid.Columns.GridColumn();
            this.memoMessage = new DevExpress.XtraEditors.Repository.RepositoryItemMemoEdit();
            this.grdColStatusGrid = new DevExpress.XtraGrid.Columns.GridColumn();
            this.grdColRowNumGrid = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gridColFormatGrid = new DevExpress.XtraGrid.Columns.GridColumn();
            this.grdColIcon = new DevExpress.XtraGrid.Columns.GridColumn();
            ((System.ComponentModel.ISupportInitialize)(this.treeListPGInfo)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.imgBar)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.barManager)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.emptyPopup)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.devExpressPopupContainemessage)).BeginInit();
            this.devExpressPopupContainemessage.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.gridControlMessage)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridViewMessage)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.memoMessage)).BeginInit();
            this.SuspendLayout();
            // 
            // treeListPGInfo
            // 
            this.treeListPGInfo.Appearance.Empty.BackColor = System.Drawing.Color.White;
            this.treeListPGInfo.Appearance.Empty.Options.UseBackColor = true;
            this.treeListPGInfo.Appearance.FocusedCell.BackColor = System.Drawing.Color.White;
            this.treeListPGInfo.Appearance.FocusedCell.ForeColor = System.Drawing.Color.Black;
            this.treeListPGInfo.Appearance.FocusedCell.Options.UseBackColor = true;
            this.treeListPGInfo.Appearance.FocusedCell.Options.UseForeColor = true;
            this.treeListPGInfo.Appearance.FooterPanel.BackColor = System.Drawing.Color.FromArgb(221, 236, 254);
            this.treeListPGInfo.Appearance.FooterPanel.BackColor2 = System.Drawing.Color.FromArgb(132, 171, 228);
            this.treeListPGInfo.Appearance.FooterPanel.BorderColor = System.Drawing.Color.FromArgb(221, 236, 254);
            this.treeListPGInfo.Appearance.FooterPanel.ForeColor = System.Drawing.Color.Black;
            this.treeListPGInfo.Appearance.FooterPanel.GradientMode = System.Drawing.Drawing2D.LinearGradientMode.Vertical;
            this.treeListPGInfo.Appearance.FooterPanel.Options.UseBackColor = true;
            this.treeListPGInfo.Appearance.FooterPanel.Options.UseBorderColor = true;
            this.treeListPGInfo.Appearance.FooterPanel.Options.UseForeColor = true;
            this.treeListPGInfo.Appearance.GroupButton.BackColor = System.Drawing.Color.FromArgb(193, 216, 247);
            this.treeListPGInfo.Appearance.GroupButton.BorderColor = System.Drawing.Color.FromArgb(193, 216, 247);
            this.treeListPGInfo.Appearance.GroupButton.ForeColor = System.Drawing.Color.Black;
            this.treeListPGInfo.Appearance.GroupButton.Options.UseBackColor = true;
            this.treeListPGInfo.Appearance.GroupButton.Options.UseBorderColor = true;
            this.treeListPGInfo.Appearance.GroupButton.Options.UseForeColor = true;
            this.treeListPGInfo.Appearance.GroupFooter.BackColor = System.Drawing.Color.FromArgb(193, 216, 247);
            this.treeListPGInfo.Appearance.GroupFooter.BorderColor = System.Drawing.Color.FromArgb(193, 216, 247);
            this.treeListPGInfo.Appearance.GroupFooter.ForeColor = System.Drawing.Color.Black;
            this.treeListPGInfo.Appearance.GroupFooter.Options.UseBackColor = true;
            this.treeListPGInfo.Appearance.GroupFooter.Options.UseBorderColor = true;
            this.treeListPGInfo.Appearance.GroupFooter.Options.UseForeColor = true;
            this.treeListPGInfo.Appearance.HeaderPanel.BackColor = System.Drawing.Color.FromArgb(221, 236, 254);
            this.treeListPGInfo.Appearance.HeaderPanel.BackColor2 = System.Drawing.Color.FromArgb(132, 171, 228);
            this.treeListPGInfo.Appearance.HeaderPanel.BorderColor = System.Drawing.Color.FromArgb(221, 236, 254);
            this.treeListPGInfo.Appearance.HeaderPanel.ForeColor = System.Drawing.Color.Black;
            this.treeListPGInfo.Appearance.HeaderPanel.GradientMode = System.Drawing.Drawing2D.LinearGradientMode.Vertical;
            this.treeListPGInfo.Appearance.HeaderPanel.Options.UseBackColor = true;
            this.treeListPGInfo.Appearance.HeaderPanel.Options.UseBorderColor = true;
            this.treeListPGInfo.Appearance.HeaderPanel.Options.UseForeColor = true;
            this.treeListPGInfo.Appearance.HorzLine.BackColor = System.Drawing.Color.FromArgb(99, 127, 196);
            this.treeListPGInfo.Appearance.HorzLine.Options.UseBackColor = true;
            this.treeListPGInfo.Appearance.OddRow.BackColor = System.Drawing.Color.White;
            this.treeListPGInfo.Appearance.OddRow.ForeColor = System.Drawing.Color.Black;
            this.treeListPGInfo.Appearance.OddRow.Options.UseBackColor = true;
            this.treeListPGInfo.Appearance.OddRow.Options.UseForeColor = true;
            this.treeListPGInfo.Appearance.Preview.BackColor = System.Drawing.Color.FromArgb(249, 252, 255);
            this.treeListPGInfo.Appearance.Preview.ForeColor = System.Drawing.Color.FromArgb(88, 129, 185);
            this.treeListPGInfo.Appearance.Preview.Options.UseBackColor = true;
            this.treeListPGInfo.Appearance.Preview.Options.UseForeColor = true;
            this.treeListPGInfo.Appearance.Row.BackColor = System.Drawing.Color.White;
            this.treeListPGInfo.Appearance.Row.ForeColor = System.Drawing.Color.Black;
            this.treeListPGInfo.Appearance.Row.Options.UseBackColor = true;
            this.treeListPGInfo.Appearance.Row.Options.UseForeColor = true;
            this.treeListPGInfo.Appearance.SelectedRow.BackColor = System.Drawing.Color.FromArgb(69, 126, 217);
            this.treeListPGInfo.Appearance.SelectedRow.ForeColor = System.Drawing.Color.White;
            this.treeListPGInfo.Appearance.SelectedRow.Options.UseBackColor = true;
            this.treeListPGInfo.Appearance.SelectedRow.Options.UseForeColor = true;
            this.treeListPGInfo.Appearance.TreeLine.BackColor = System.Drawing.Color.FromArgb(59, 97, 156);
            this.treeListPGInfo.Appearance.TreeLine.Options.UseBackColor = true;
            this.treeListPGInfo.Appearance.VertLine.BackColor = System.Drawing.Color.FromArgb(99, 127, 196);
            this.treeListPGInfo.Appearance.VertLine.Options.UseBackColor = true;
            this.treeListPGInfo.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            this.treeListPGInfo.Columns.AddRange(new DevExpress.XtraTreeList.Columns.TreeListColumn[] {
            this.treeColumnName,
            this.treeColValue});
            this.treeListPGInfo.ColumnsImageList = this.imgBar;
            this.treeListPGInfo.Dock = System.Windows.Forms.DockStyle.Fill;
            this.treeListPGInfo.Location = new System.Drawing.Point(0, 0);
            this.treeListPGInfo.Name = "treeListPGInfo";
            this.treeListPGInfo.OptionsBehavior.Editable = false;
            this.treeListPGInfo.OptionsMenu.EnableColumnMenu = false;
            this.treeListPGInfo.OptionsMenu.EnableFooterMenu = false;
            this.treeListPGInfo.OptionsView.EnableAppearanceEvenRow = true;
            this.treeListPGInfo.OptionsView.EnableAppearanceOddRow = true;
            this.treeListPGInfo.OptionsView.ShowButtons = false;
            this.treeListPGInfo.OptionsView.ShowIndicator = false;
            this.treeListPGInfo.OptionsView.ShowRoot = false;
            this.treeListPGInfo.Size = new System.Drawing.Size(518, 442);
            this.treeListPGInfo.TabIndex = 1;
            this.treeListPGInfo.MouseDown += new System.Windows.Forms.MouseEventHandler(this.treeListPGInfo_MouseDown);
            this.treeListPGInfo.CustomDrawNodeCell += new DevExpress.XtraTreeList.CustomDrawNodeCellEventHandler(this.treeListPGInfo_CustomDrawNodeCell);
            this.treeListPGInfo.MouseClick += new System.Windows.Forms.MouseEventHandler(this.treeListPGInfo_MouseClick);
            this.treeListPGInfo.MouseMove += new System.Windows.Forms.MouseEventHandler(this.treeListPGInfo_MouseMove);
            // 
            // treeColumnName
            // 
            this.treeColumnName.Caption = "Column Name";
            this.treeColumnName.FieldName = "PGColumnName";
            this.treeColumnName.MinWidth = 33;
            this.treeColumnName.Name = "treeColumnName";
            this.treeColumnName.OptionsColumn.AllowFocus = false;
            this.treeColumnName.OptionsColumn.AllowMove = false;
            this.treeColumnName.OptionsColumn.ReadOnly = true;
            this.treeColumnName.Visible = true;
            this.treeColumnName.VisibleIndex = 0;
            this.treeColumnName.Width = 238;
            // 
            // treeColValue
            // 
            this.treeColValue.Caption = "Value";
            this.treeColValue.FieldName = "PGValue";
            this.treeColValue.Name = "treeColValue";
            this.treeColValue.OptionsColumn.AllowFocus = false;
            this.treeColValue.OptionsColumn.AllowMove = false;
            this.treeColValue.OptionsColumn.ReadOnly = true;
            this.treeColValue.Visible = true;
            this.treeColValue.VisibleIndex = 1;
            this.treeColValue.Width = 280;
            // 
            // imgBar
            // 
            this.imgBar.ImageStream = ((DevExpress.Utils.ImageCollectionStreamer)(resources.GetObject("imgBar.ImageStream")));
            this.imgBar.TransparentColor = System.Drawing.Color.Transparent;
            this.imgBar.Images.SetKeyName(0, "qso_SQLText.bmp");
            this.imgBar.Images.SetKeyName(1, "qso_review.gif");
            // 
            // barManager
            // 
            this.barManager.DockControls.Add(this.barDockControlTop);
            this.barManager.DockControls.Add(this.barDockControlBottom);
            this.barManager.DockControls.Add(this.barDockControlLeft);
            this.barManager.DockControls.Add(this.barDockControlRight);
            this.barManager.Form = this;
            this.barManager.MaxItemId = 0;
            // 
            // barDockControlTop
            // 
            this.barDockControlTop.CausesValidation = false;
            this.barDockControlTop.Dock = System.Windows.Forms.DockStyle.Top;
            this.barDockControlTop.Location = new System.Drawing.Point(0, 0);
            this.barDockControlTop.Size = new System.Drawing.Size(518, 0);
            // 
            // barDockControlBottom
            // 
            this.barDockControlBottom.CausesValidation = false;
            this.barDockControlBottom.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.barDockControlBottom.Location = new System.Drawing.Point(0, 442);
            this.barDockControlBottom.Size = new System.Drawing.Size(518, 0);
            // 
            // barDockControlLeft
            // 
            this.barDockControlLeft.CausesValidation = false;
            this.barDockControlLeft.Dock = System.Windows.Forms.DockStyle.Left;
            this.barDockControlLeft.Location = new System.Drawing.Point(0, 0);
            this.barDockControlLeft.Size = new System.Drawing.Size(0, 442);
            // 
            // barDockControlRight
            // 
            this.barDockControlRight.CausesValidation = false;
            this.barDockControlRight.Dock = System.Windows.Forms.DockStyle.Right;
            this.barDockControlRight.Location = new System.Drawing.Point(518, 0);
            this.barDockControlRight.Size = new System.Drawing.Size(0, 442);
            // 
            // emptyPopup
            // 
            this.emptyPopup.Manager = this.barManager;
            this.emptyPopup.Name = "emptyPopup";
            // 
            // devExpressPopupContainemessage
            // 
            this.devExpressPopupContainemessage.Controls.Add(this.gridControlMessage);
            this.devExpressPopupContainemessage.Cursor = System.Windows.Forms.Cursors.Arrow;
            this.devExpressPopupContainemessage.Location = new System.Drawing.Point(100, 129);
            this.devExpressPopupContainemessage.Name = "devExpressPopupContainemessage";
            this.devExpressPopupContainemessage.Size = new System.Drawing.Size(319, 184);
            this.devExpressPopupContainemessage.TabIndex = 17;
            // 
            // gridControlMessage
            // 
            this.gridControlMessage.Cursor = System.Windows.Forms.Cursors.Arrow;
            this.gridControlMessage.Dock = System.Windows.Forms.DockStyle.Fill;
            this.gridControlMessage.Location = new System.Drawing.Point(0, 0);
            this.gridControlMessage.MainView = this.gridViewMessage;
            this.gridControlMessage.Name = "gridControlMessage";
            this.gridControlMessage.RepositoryItems.AddRange(new DevExpress.XtraEditors.Repository.RepositoryItem[] {
            this.memoMessage});
            this.gridControlMessage.Size = new System.Drawing.Size(319, 184);
            this.gridControlMessage.TabIndex = 0;
            this.gridControlMessage.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] {
            this.gridViewMessage});
            // 
            // gridViewMessage
            // 
            this.gridViewMessage.Columns.AddRange(new DevExpress.XtraGrid.Columns.GridColumn[] {
            this.grdColMessageGrid,
            this.grdColStatusGrid,
            this.grdColRowNumGrid,
            this.gridColFormatGrid,
            this.grdColIcon});
            this.gridViewMessage.GridControl = this.gridControlMessage;
            this.gridViewMessage.Name = "gridViewMessage";
            this.gridViewMessage.OptionsSelection.EnableAppearanceFocusedCell = false;
            this.gridViewMessage.OptionsSelection.EnableAppearanceHideSelection = false;
            this.gridViewMessage.OptionsView.RowAutoHeight = true;
            this.gridViewMessage.OptionsView.ShowColumnHeaders = false;
            this.gridViewMessage.OptionsView.ShowGroupPanel = false;
            this.gridViewMessage.OptionsView.ShowIndicator = false;
            this.gridViewMessage.OptionsView.ShowVertLines = false;
            this.gridViewMessage.SortInfo.AddRange(new DevExpress.XtraGrid.Columns.GridColumnSortInfo[] {
            new DevExpress.XtraGrid.Columns.GridColumnSortInfo(this.grdColRowNumGrid, DevExpress.Data.ColumnSortOrder.Descending)});
            this.gridViewMessage.CustomDrawCell += new DevExpress.XtraGrid.Views.Base.RowCellCustomDrawEventHandler(this.gridViewMessage_CustomDrawCell);
            // 
            // grdColMessageGrid
            // 
            this.grdColMessageGrid.Caption = "Message";
            this.grdColMessageGrid.ColumnEdit = this.memoMessage;
            this.grdColMessageGrid.Name = "grdColMessageGrid";
            this.grdColMessageGrid.OptionsColumn.AllowFocus = false;
            this.grdColMessageGrid.Visible = true;
            this.grdColMessageGrid.VisibleIndex = 1;
            this.grdColMessageGrid.Width = 297;
            // 
            // memoMessage
            // 
            this.memoMessage.Name = "memoMessage";
            // 
            // grdColStatusGrid
            // 
            this.grdColStatusGrid.Caption = "Status";
            this.grdColStatusGrid.Name = "grdColStatusGrid";
            this.grdColStatusGrid.OptionsColumn.AllowEdit = false;
            this.grdColStatusGrid.OptionsColumn.ShowInCustomizationForm = false;
            // 
            // grdColRowNumGrid
            // 
            this.grdColRowNumGrid.Caption = "RowNum";
            this.grdColRowNumGrid.Name = "grdColRowNumGrid";
            this.grdColRowNumGrid.OptionsColumn.AllowEdit = false;
            this.grdColRowNumGrid.OptionsColumn.AllowFocus = false;
            this.grdColRowNumGrid.OptionsColumn.ShowInCustomizationForm = false;
            // 
            // gridColFormatGrid
            // 
            this.gridColFormatGrid.Caption = "gridColumn1";
            this.gridColFormatGrid.Name = "gridColFormatGrid";
            this.gridColFormatGrid.OptionsColumn.AllowEdit = false;
            this.gridColFormatGrid.OptionsColumn.AllowFocus = false;
            this.gridColFormatGrid.OptionsColumn.ShowInCustomizationForm = false;
            // 
            // grdColIcon
            // 
            this.grdColIcon.Caption = "Icon";
            this.grdColIcon.MaxWidth = 20;
            this.grdColIcon.Name = "grdColIcon";
            this.grdColIcon.OptionsColumn.AllowEdit = false;
            this.grdColIcon.OptionsColumn.AllowFocus = false;
            this.grdColIcon.OptionsColumn.ShowInCustomizationForm = false;
            this.grdColIcon.Visible = true;
            this.grdColIcon.VisibleIndex = 0;
            this.grdColIcon.Width = 20;
            // 
            // ucPlanGuideDetailInfo
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.devExpressPopupContainemessage);
            this.Controls.Add(this.treeListPGInfo);
            this.Controls.Add(this.barDockControlLeft);
            this.Controls.Add(this.barDockControlRight);
            this.Controls.Add(this.barDockControlBottom);
            this.Controls.Add(this.barDockControlTop);
            this.Name = "ucPlanGuideDetailInfo";
            this.Size = new System.Drawing.Size(518, 442);
            ((System.ComponentModel.ISupportInitialize)(this.treeListPGInfo)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.imgBar)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.barManager)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.emptyPopup)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.devExpressPopupContainemessage)).EndInit();
            this.devExpressPopupContainemessage.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.gridControlMessage)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridViewMessage)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.memoMessage)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion

        private Quest.Tuning.Common.DevExpressTreeList treeListPGInfo;
        private DevExpress.XtraTreeList.Columns.TreeListColumn treeColumnName;
        private DevExpress.XtraTreeList.Columns.TreeListColumn treeColValue;
        private DevExpress.XtraBars.BarManager barManager;
        private DevExpress.XtraBars.BarDockControl barDockControlTop;
        private DevExpress.XtraBars.BarDockControl barDockControlBottom;
        private DevExpress.XtraBars.BarDockControl barDockControlLeft;
        private DevExpress.XtraBars.BarDockControl barDockControlRight;
        private DevExpress.XtraBars.PopupMenu emptyPopup;
        private DevExpress.Utils.ImageCollection imgBar;
        private DevExpress.Utils.ToolTipController toolTipViewDetails;
        private Quest.Tuning.Common.DevExpressPopupContainerControl devExpressPopupContainemessage;
        private DevExpress.XtraGrid.GridControl gridControlMessage;
        private Quest.Tuning.Common.DevExpressGridView gridViewMessage;
        private DevExpress.XtraGrid.Columns.GridColumn grdColMessageGrid;
        private DevExpress.XtraEditors.Repository.RepositoryItemMemoEdit memoMessage;
        private DevExpress.XtraGrid.Columns.GridColumn grdColStatusGrid;
        private DevExpress.XtraGrid.Columns.GridColumn grdColRowNumGrid;
        private DevExpress.XtraGrid.Columns.GridColumn gridColFormatGrid;
        private DevExpress.XtraGrid.Columns.GridColumn grdColIcon;
    }
}
