using System;
using System.Windows.Forms;

using Quest.Tuning.SQLSvr.SQLLab;
using Quest.Tuning.SQLSvr.Business.Common;
using Quest.Tuning.SQLSvr.ConnectionPoolWrapper;

namespace Quest.Tuning.SQLSvr.PlanGuide
{

    partial class frmOperationPlanGuides
    {
        public delegate void ContinueToEngine(PGSession aSession);
        public delegate void General_Void();

        public event General_Void RefleshPlanGuideList;

        public event General_Void RefleshPlanGuideMessage;

        public event ContinueToEngine SendCommand;

        private const int C_BlankWindow_Height = 44;
        private const string C_Migrate = "Migrate";
        private const string C_Import = "Import";
        private const string C_Export = "Export";
        private const string C_DoNotCreateDirectory = "NotCreateDirectory";
        private string FWarningAction;


        PGSession pgSession = new PGSession();
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frmOperationPlanGuides));
            this.btnCancel = new DevExpress.XtraEditors.SimpleButton();
            this.btnOk = new DevExpress.XtraEditors.SimpleButton();
            this.ucOper = new ucOperationPG();
            this.tabControlMGPlanGuide = new DevExpress.XtraTab.XtraTabControl();
            this.tabMGDefault = new DevExpress.XtraTab.XtraTabPage();
            this.okPlanControl = new DevExpress.XtraEditors.PanelControl();
            this.tableLayoutPanel1 = new System.Windows.Forms.TableLayoutPanel();
            this.tabMGPGResult = new DevExpress.XtraTab.XtraTabPage();
            this.ucOperationPGResult = new ucOperationPGResult();
            this.CloseControl = new DevExpress.XtraEditors.PanelControl();
            this.tableLayoutPanel2 = new System.Windows.Forms.TableLayoutPanel();
            this.btnClose = new DevExpress.XtraEditors.SimpleButton();
            ((System.ComponentModel.ISupportInitialize)(this.tabControlMGPlanGuide)).BeginInit();
            this.tabControlMGPlanGuide.SuspendLayout();
            this.tabMGDefault.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.okPlanControl)).BeginInit();
            this.okPlanControl.SuspendLayout();
            this.tableLayoutPanel1.SuspendLayout();
            this.tabMGPGResult.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.CloseControl)).BeginInit();
            this.CloseControl.SuspendLayout();
            this.tableLayoutPanel2.SuspendLayout();
            this.SuspendLayout();
            // 
            // btnCancel
            // 
            this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnCancel.Location = new System.Drawing.Point(443, 3);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(75, 23);
            this.btnCancel.TabIndex = 1;
            this.btnCancel.Text = rsString.Cancel_Button;
            // 
            // btnOk
            // 
            this.btnOk.Enabled = false;
            this.btnOk.Location = new System.Drawing.Point(362, 3);
            this.btnOk.Name = "btnOk";
            this.btnOk.Size = new System.Drawing.Size(75, 23);
            this.btnOk.TabIndex = 0;
            this.btnOk.Text = rsString.OK_Button;
            this.btnOk.Click += new System.EventHandler(this.btnOk_Click);
            // 
            // ucOper
            // 
            this.ucOper.AutoSize = true;
            this.ucOper.CurrentAction = TAction.Import;
            this.ucOper.Dock = System.Windows.Forms.DockStyle.Top;
            this.ucOper.Location = new System.Drawing.Point(0, 0);
            this.ucOper.Name = "ucOper";
            this.ucOper.Padding = new System.Windows.Forms.Padding(8, 3, 8, 3);
            this.ucOper.Size = new System.Drawing.Size(527, 331);
            this.ucOper.TabIndex = 21;
            // 
            // tabControlMGPlanGuide
            // 
            this.tabControlMGPlanGuide.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            this.tabControlMGPlanGuide.BorderStylePage = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            this.tabControlMGPlanGuide.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tabControlMGPlanGuide.Location = new System.Drawing.Point(0, 6);
            this.tabControlMGPlanGuide.Name = "tabControlMGPlanGuide";
            this.tabControlMGPlanGuide.PaintStyleName = "PropertyView";
            this.tabControlMGPlanGuide.SelectedTabPage = this.tabMGDefault;
            this.tabControlMGPlanGuide.ShowHeaderFocus = DevExpress.Utils.DefaultBoolean.True;
            this.tabControlMGPlanGuide.ShowTabHeader = DevExpress.Utils.DefaultBoolean.True;
            this.tabControlMGPlanGuide.ShowToolTips = DevExpress.Utils.DefaultBoolean.True;
            this.tabControlMGPlanGuide.Size = new System.Drawing.Size(527, 341);
            this.tabControlMGPlanGuide.TabIndex = 22;
            this.tabControlMGPlanGuide.TabPages.AddRange(new DevExpress.XtraTab.XtraTabPage[] {
            this.tabMGDefault,
            this.tabMGPGResult});
            // 
            // tabMGDefault
            // 
            this.tabMGDefault.Controls.Add(this.okPlanControl);
            this.tabMGDefault.Controls.Add(this.ucOper);
            this.tabMGDefault.Name = "tabMGDefault";
            this.tabMGDefault.Size = new System.Drawing.Size(527, 341);
            this.tabMGDefault.Text = "xtraTabPage1";
            // 
            // okPlanControl
            // 
            this.okPlanControl.Appearance.BackColor = System.Drawing.SystemColors.Window;
            this.okPlanControl.Appearance.Options.UseBackColor = true;
            this.okPlanControl.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            this.okPlanControl.Controls.Add(this.tableLayoutPanel1);
            this.okPlanControl.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.okPlanControl.Location = new System.Drawing.Point(0, 309);
            this.okPlanControl.Name = "okPlanControl";
            this.okPlanControl.Size = new System.Drawing.Size(527, 32);
            this.okPlanControl.TabIndex = 22;
            // 
            // tableLayoutPanel1
            // 
            this.tableLayoutPanel1.ColumnCount = 3;
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.tableLayoutPanel1.Controls.Add(this.btnOk, 1, 0);
            this.tableLayoutPanel1.Controls.Add(this.btnCancel, 2, 0);
            this.tableLayoutPanel1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tableLayoutPanel1.Location = new System.Drawing.Point(0, 0);
            this.tableLayoutPanel1.Name = "tableLayoutPanel1";
            this.tableLayoutPanel1.Padding = new System.Windows.Forms.Padding(0, 0, 6, 0);
            this.tableLayoutPanel1.RowCount = 1;
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tableLayoutPanel1.Size = new System.Drawing.Size(527, 32);
            this.tableLayoutPanel1.TabIndex = 2;
            // 
            // tabMGPGResult
            // 
            this.tabMGPGResult.Controls.Add(this.ucOperationPGResult);
            this.tabMGPGResult.Controls.Add(this.CloseControl);
            this.tabMGPGResult.Name = "tabMGPGResult";
            this.tabMGPGResult.Size = new System.Drawing.Size(527, 341);
            this.tabMGPGResult.Text = "xtraTabPage2";
            // 
            // ucOperationPGResult
            // 
            this.ucOperationPGResult.AnyJobInProcess = false;
            this.ucOperationPGResult.Dock = System.Windows.Forms.DockStyle.Top;
            this.ucOperationPGResult.Location = new System.Drawing.Point(0, 0);
            this.ucOperationPGResult.Name = "ucOperationPGResult";
            this.ucOperationPGResult.Size = new System.Drawing.Size(527, 302);
            this.ucOperationPGResult.TabIndex = 0;
            // 
            // CloseControl
            // 
            this.CloseControl.Appearance.BackColor = System.Drawing.SystemColors.Window;
            this.CloseControl.Appearance.Options.UseBackColor = true;
            this.CloseControl.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            this.CloseControl.Controls.Add(this.tableLayoutPanel2);
            this.CloseControl.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.CloseControl.Location = new System.Drawing.Point(0, 309);
            this.CloseControl.Name = "CloseControl";
            this.CloseControl.Size = new System.Drawing.Size(527, 32);
            this.CloseControl.TabIndex = 23;
            // 
            // tableLayoutPanel2
            // 
            this.tableLayoutPanel2.ColumnCount = 2;
            this.tableLayoutPanel2.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tableLayoutPanel2.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.tableLayoutPanel2.Controls.Add(this.btnClose, 1, 0);
            this.tableLayoutPanel2.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.tableLayoutPanel2.Location = new System.Drawing.Point(0, 0);
            this.tableLayoutPanel2.Name = "tableLayoutPanel2";
            this.tableLayoutPanel2.Padding = new System.Windows.Forms.Padding(3, 0, 0, 0);
            this.tableLayoutPanel2.RowCount = 1;
            this.tableLayoutPanel2.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tableLayoutPanel2.Size = new System.Drawing.Size(527, 32);
            this.tableLayoutPanel2.TabIndex = 2;
            // 
            // btnClose
            // 
            this.btnClose.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.btnClose.Location = new System.Drawing.Point(444, 3);
            this.btnClose.Margin = new System.Windows.Forms.Padding(3, 3, 8, 3);
            this.btnClose.Name = "btnClose";
            this.btnClose.Size = new System.Drawing.Size(75, 23);
            this.btnClose.TabIndex = 1;
            this.btnClose.Text = rsString.Close_Button;
            // 
            // frmOperationPlanGuides
            // 
            this.AcceptButton = this.btnOk;
            this.Appearance.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(249)))), ((int)(((byte)(249)))), ((int)(((byte)(251)))));
            this.Appearance.Options.UseBackColor = true;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.AutoSize = true;
            this.CancelButton = this.btnCancel;
            this.ClientSize = new System.Drawing.Size(527, 347);
            this.Controls.Add(this.tabControlMGPlanGuide);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "frmOperationPlanGuides";
            this.Padding = new System.Windows.Forms.Padding(0, 6, 0, 0);
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "frmMgrPlanGuides";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.frmOperationPlanGuides_FormClosing);
            ((System.ComponentModel.ISupportInitialize)(this.tabControlMGPlanGuide)).EndInit();
            this.tabControlMGPlanGuide.ResumeLayout(false);
            this.tabMGDefault.ResumeLayout(false);
            this.tabMGDefault.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.okPlanControl)).EndInit();
            this.okPlanControl.ResumeLayout(false);
            this.tableLayoutPanel1.ResumeLayout(false);
            this.tabMGPGResult.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.CloseControl)).EndInit();
            this.CloseControl.ResumeLayout(false);
            this.tableLayoutPanel2.ResumeLayout(false);
            this.ResumeLayout(false);

        }
        #endregion

        private DevExpress.XtraEditors.SimpleButton btnCancel;
        private DevExpress.XtraEditors.SimpleButton btnOk;
        private ucOperationPG ucOper;
        private DevExpress.XtraTab.XtraTabControl tabControlMGPlanGuide;
        private DevExpress.XtraTab.XtraTabPage tabMGDefault;
        private DevExpress.XtraTab.XtraTabPage tabMGPGResult;
        private ucOperationPGResult ucOperationPGResult;
        private DevExpress.XtraEditors.PanelControl okPlanControl;
        private DevExpress.XtraEditors.PanelControl CloseControl;
        private DevExpress.XtraEditors.SimpleButton btnClose;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel1;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel2;

        private TAction FAction;

        private PlanGuideResult FCurrentPlanGuideResult;

        /// <summary>
        /// Form Constructwe
        /// </summary>
        public frmOperationPlanGuides()
        {
            InitializeComponent();

            if (!this.DesignMode)
            {
                ucOper.ChangeConneciton += new DelegteConnectionChange(ucOper_ChangeConneciton);
                ucOper.ChangePathText += new DelegteConnectionChange(ucOper_ChangePathText);
            }
        }

        public frmOperationPlanGuides(TAction aAction)
            : this()
        {
            if (!this.DesignMode)
            {
                this.SetUIProperty(aAction);
                FAction = aAction;
                this.ucOperationPGResult.LoadLayout(aAction);
            }
        }

        public PGSession GetUIProperty
        {
            get { return ucOper.OperationPGInfo; }

        }
        public void BindingData(object aDataSource)
        {
            this.ucOperationPGResult.SetDataSource(aDataSource);
        }

        public void ChangeTabToResult(bool aBool)
        {
            if (aBool)
            {
                tabMGDefault.PageVisible = false;
                tabMGPGResult.PageVisible = true;
                int height = ucOperationPGResult.Height + CloseControl.Height + C_BlankWindow_Height;
                int locationY = this.Location.Y - ((height - this.Height) / 2);

                this.Location = new System.Drawing.Point(this.Location.X, locationY);
                this.Height = height;
            }
            Cursor = Cursors.Default;
        }

        public void UpdateResultHeader(Object aObject)
        {
            PlanGuideResult CurrentResult = (PlanGuideResult)aObject;
            ucOperationPGResult.UpdateHeader(CurrentResult);
            FCurrentPlanGuideResult = CurrentResult;
        }
        public void UpdateAnyJobInProcess()
        {
            ucOperationPGResult.AnyJobInProcess = false;
        }

        private void SetUIProperty(TAction aAction)
        {
            this.ucOper.CurrentAction = aAction;
            this.ucOperationPGResult.SetCurrentAction(aAction);
            switch (aAction)
            {
                case TAction.Migrate:
                    this.ucOper.grpTargetConnectionCaption = rsString.MigrateWizard_Connection;
                    this.ucOper.BackupCheckBoxCaption = rsString.BackupDesc_Migrate;
                    this.ucOper.grpOptionsCaption = rsString.ImportWizard_TargetFileGroupCaption;
                    this.ucOper.BackupGroupVisable = true;
                    this.ucOper.OptionPanelVisable = true;
                    this.ucOper.SourceFilePanelVisable = false;
                    this.ucOper.ConnectionPanleVisable = true;
                    FWarningAction = C_Migrate;
                    break;
                case TAction.MigrateAll:
                    this.ucOper.grpTargetConnectionCaption = rsString.MigrateWizard_Connection;
                    this.ucOper.BackupCheckBoxCaption = rsString.BackupDesc_Migrate;
                    this.ucOper.grpOptionsCaption = rsString.ImportWizard_TargetFileGroupCaption;
                    this.ucOper.BackupGroupVisable = true;
                    this.ucOper.OptionPanelVisable = true;
                    this.ucOper.SourceFilePanelVisable = false;
                    this.ucOper.ConnectionPanleVisable = true;
                    FWarningAction = C_Migrate;
                    break;
                case TAction.Import:
                    this.ucOper.grpOptionsCaption = rsString.ImportWizard_TargetFileGroupCaption;
                    this.ucOper.grpTargetFileCaption = rsString.ImportWizard_TargetFileDesc;
                    this.ucOper.BackupCheckBoxCaption = rsString.BackupDesc_Import;
                    this.ucOper.BackupGroupVisable = true;
                    this.ucOper.OptionPanelVisable = true;
                    this.ucOper.ConnectionPanleVisable = false;
                    this.ucOper.SourceFilePanelVisable = true;
                    FWarningAction = C_Import;
                    this.btnOk.Enabled = false;
                    break;
                case TAction.Export:
                    this.ucOper.grpTargetFileCaption = "Output File";
                    this.ucOper.BackupGroupVisable = false;
                    this.ucOper.OptionPanelVisable = false;
                    this.ucOper.ConnectionPanleVisable = false;
                    this.ucOper.SourceFilePanelVisable = true;
                    FWarningAction = C_Export;
                    this.btnOk.Enabled = false;
                    break;
                case TAction.ExportAll:
                    this.ucOper.grpTargetFileCaption = "Output File";
                    ucOper.BackupGroupVisable = false;
                    ucOper.OptionPanelVisable = false;
                    ucOper.ConnectionPanleVisable = false;
                    ucOper.SourceFilePanelVisable = true;
                    FWarningAction = C_Export;
                    btnOk.Enabled = false;
                    break;
            }
            this.Height = ucOper.Height + okPlanControl.Height + C_BlankWindow_Height;
        }

        void ucOper_ChangeConneciton(string aConnectionString)
        {
            String BackupPath = ucOper.BackupFileName.Trim();
            if (ucOper.IsBackup)
            {
                if (!String.IsNullOrEmpty(aConnectionString) && !String.IsNullOrEmpty(BackupPath))
                {
                    this.btnOk.Enabled = true;
                }
                else
                {
                    this.btnOk.Enabled = false;
                }
            }
            else
            {
                if (!String.IsNullOrEmpty(aConnectionString))
                {
                    this.btnOk.Enabled = true;
                }
                else
                {
                    this.btnOk.Enabled = false;
                }
            }
        }

        void ucOper_ChangePathText(string aPathString)
        {
            String BackupPath = ucOper.BackupFileName.Trim();
            String SourcePath = ucOper.SourceFileName.Trim();
            String ConnectionString = ucOper.ConnectionProfileString.Trim();
            switch (ucOper.CurrentAction)
            {
                case TAction.Migrate:
                case TAction.MigrateAll:
                    if (ucOper.IsBackup)
                    {
                        if (!String.IsNullOrEmpty(ConnectionString) && !String.IsNullOrEmpty(BackupPath))
                        {
                            this.btnOk.Enabled = true;
                        }
                        else
                        {
                            this.btnOk.Enabled = false;
                        }
                    }
                    else
                    {
                        if (!String.IsNullOrEmpty(ConnectionString))
                        {
                            this.btnOk.Enabled = true;
                        }
                        else
                        {
                            this.btnOk.Enabled = false;
                        }
                    }
                    break;
                case TAction.Import:
                    if (ucOper.IsBackup)
                    {
                        if (!String.IsNullOrEmpty(SourcePath) && !String.IsNullOrEmpty(BackupPath))
                        {
                            this.btnOk.Enabled = true;
                        }
                        else
                        {
                            this.btnOk.Enabled = false;
                        }
                    }
                    else
                    {
                        if (!String.IsNullOrEmpty(SourcePath))
                        {
                            this.btnOk.Enabled = true;
                        }
                        else
                        {
                            this.btnOk.Enabled = false;
                        }
                    }
                    break;

                case TAction.Export:
                case TAction.ExportAll:
                    if (!String.IsNullOrEmpty(SourcePath))
                    {
                        this.btnOk.Enabled = true;
                    }
                    else
                    {
                        this.btnOk.Enabled = false;
                    }
                    break;
                default: break;
            }
        }

        private PathValidateResult CheckFileNameOrConnecitonInvalid(string aPathString, TAction aAction, CheckDirectory aCheckContent, bool IsCheckPathInvalid, out string aErorrMessage)
        {
            switch (aAction)
            {
                case TAction.Migrate:
                case TAction.MigrateAll:
                    if (IsCheckPathInvalid)
                    {
                        PathValidateResult ReturnResult = PlanGuideCommon.CheckDirectoryAndFileNameInvalid(aPathString, aCheckContent, out aErorrMessage);
                        if (ReturnResult != PathValidateResult.NoErrorWarn)
                        {
                            return ReturnResult;
                        }
                        else
                        {
                            return PlanGuideCommon.CheckFileExist(aPathString, out aErorrMessage);
                        }
                    }
                    else
                    {
                        Quest.Tuning.SQLSvr.Business.Common.TDBAccessHelper SQLServerConnection = new Quest.Tuning.SQLSvr.Business.Common.TDBAccessHelper(aPathString);
                        if (SQLServerConnection.CheckConnection())
                        {
                            if (Quest.Tuning.SQLSvr.ConnectionPoolWrapper.ConnectionProfile.MatchVersionCategory(SQLServerConnection.SQLSvrVersion, new Quest.Tuning.SQLSvr.ConnectionPoolWrapper.DBVersionCategories[] { Quest.Tuning.SQLSvr.ConnectionPoolWrapper.DBVersionCategories.SQLAzure2005 }))
                            {
                                if (Quest.Tuning.SQLSvr.ConnectionPoolWrapper.ConnectionProfile.MatchVersionCategory(SQLServerConnection.SQLSvrVersion, new Quest.Tuning.SQLSvr.ConnectionPoolWrapper.DBVersionCategories[] { Quest.Tuning.SQLSvr.ConnectionPoolWrapper.DBVersionCategories.SQLServer2005 }))
                                    aErorrMessage = rsString.PlanGuide_NoSupport;
                                else
                                    aErorrMessage = rsString.SQLAzureNotSupportPlanGuide;
                                return PathValidateResult.ErrorPopErrorWindow;
                            }
                        }
                        else
                        {
                            aErorrMessage = rsString.ConnectionValid;
                            return PathValidateResult.ErrorPopErrorWindow;
                        }
                    }
                    break;
                case TAction.Import:
                    if (IsCheckPathInvalid)
                    {
                        PathValidateResult ReturnResult = PlanGuideCommon.CheckDirectoryAndFileNameInvalid(aPathString, aCheckContent, out aErorrMessage);
                        if (ReturnResult != PathValidateResult.NoErrorWarn)
                        {
                            return ReturnResult;
                        }
                        else
                        {
                            if (aCheckContent == CheckDirectory.Read)
                                ReturnResult = PlanGuideCommon.CheckFileNotExist(aPathString, out aErorrMessage);
                            else
                                ReturnResult = PlanGuideCommon.CheckFileExist(aPathString, out aErorrMessage);
                            return ReturnResult;
                        }
                    }
                    break;
                case TAction.Export:
                case TAction.ExportAll:
                    if (IsCheckPathInvalid)
                    {
                        PathValidateResult ReturnResult = PlanGuideCommon.CheckDirectoryAndFileNameInvalid(aPathString, CheckDirectory.Write, out aErorrMessage);
                        if (ReturnResult != PathValidateResult.NoErrorWarn)
                        {
                            return ReturnResult;
                        }
                        else
                        {
                            return PlanGuideCommon.CheckFileExist(aPathString, out aErorrMessage);
                        }
                    }
                    break;
                default: break;
            }
            aErorrMessage = null;
            return PathValidateResult.NoErrorWarn;
        }

        private void btnOk_Click(object sender, EventArgs e)
        {
            Cursor = Cursors.WaitCursor;
            if (tabMGDefault.PageVisible)
            {
                string ErrorMessage = null;
                PathValidateResult ReturnResult = PathValidateResult.NoErrorWarn;

                switch (FAction)
                {
                    case TAction.Migrate:
                    case TAction.MigrateAll:
                        ReturnResult = CheckFileNameOrConnecitonInvalid(ucOper.ConnectionProfileString, this.FAction, CheckDirectory.Read, false, out ErrorMessage);
                        if (ReturnResult == PathValidateResult.NoErrorWarn)
                            if (ucOper.IsBackup)
                            {
                                ReturnResult = CheckFileNameOrConnecitonInvalid(ucOper.BackupFileName, this.FAction, CheckDirectory.Write, true, out ErrorMessage);
                            }
                        break;
                    case TAction.Import:
                        ReturnResult = CheckFileNameOrConnecitonInvalid(ucOper.SourceFileName, this.FAction, CheckDirectory.Read, true, out ErrorMessage);
                        if (ReturnResult == PathValidateResult.NoErrorWarn)
                            if (ucOper.IsBackup)
                            {
                                ReturnResult = CheckFileNameOrConnecitonInvalid(ucOper.BackupFileName, this.FAction, CheckDirectory.Write, true, out ErrorMessage);
                            }
                        break;
                    case TAction.Export:
                    case TAction.ExportAll:
                        ReturnResult = CheckFileNameOrConnecitonInvalid(ucOper.SourceFileName, this.FAction, CheckDirectory.Write, true, out ErrorMessage);
                        break;
                }
                if (ReturnResult == PathValidateResult.ErrorWarnDoNotPopErrorWindow)
                {
                    Cursor = Cursors.Default;
                    return;
                }
                else if (ReturnResult != PathValidateResult.NoErrorWarn)
                {
                    switch (ReturnResult)
                    {
                        case PathValidateResult.ErrorPopErrorWindow: Quest.Tuning.MessageBox.ShowMessage.Error(ErrorMessage, MessageBoxButtons.OK); break;
                        case PathValidateResult.WarnPopWarnWindow: Quest.Tuning.MessageBox.ShowMessage.Warning(ErrorMessage, MessageBoxButtons.OK); break;
                        default: break;
                    }
                    Cursor = Cursors.Default;
                    return;
                }

                PGSession CurrentSession = GetUIProperty;

                this.ucOperationPGResult.SetPlanGuideStatus(CurrentSession.ActionForExistingPG);
                string PathError = string.Empty;
                string Folder = string.Empty;
                switch (FAction)
                {
                    case TAction.Migrate:
                    case TAction.MigrateAll:
                    case TAction.Import:
                        if (!String.IsNullOrEmpty(ucOper.BackupFileName))
                        {
                            PlanGuideCommon.GetPath(ucOper.BackupFileName, out PathError, out Folder);
                            pgSession.DefaultBackUpDictory = Folder + System.IO.Path.DirectorySeparatorChar;
                        }
                        break;
                    case TAction.Export:
                    case TAction.ExportAll:
                        if (!String.IsNullOrEmpty(ucOper.SourceFileName))
                        {
                            PlanGuideCommon.GetPath(ucOper.SourceFileName, out PathError, out Folder);
                            pgSession.DefaultExportDictory = Folder + System.IO.Path.DirectorySeparatorChar;
                        }
                        break;
                    default: break;
                }

                if (this.SendCommand != null)
                {
                    this.SendCommand(this.GetUIProperty);
                    if (this.FAction == TAction.Export || this.FAction == TAction.ExportAll)
                    {
                        this.Close();
                    }
                }

            }
            else if (this.tabMGPGResult.PageVisible)
            {
                this.Close();
            }
        }

        private void frmOperationPlanGuides_FormClosing(object sender, FormClosingEventArgs e)
        {
            if (this.ucOperationPGResult.AnyJobInProcess)
            {
                Quest.Tuning.MessageBox.ShowMessage.Warning(string.Format(rsString.Warning_Message, FWarningAction), "Failed to process request", MessageBoxButtons.OK);
                e.Cancel = true;
                return;
            }

            if (FCurrentPlanGuideResult != null)
            {
                if (FAction == TAction.Import && !this.ucOperationPGResult.AnyJobInProcess && FCurrentPlanGuideResult.Passed > 0)
                {
                    if (this.RefleshPlanGuideList != null)
                        this.RefleshPlanGuideList();
                }
                else if (!this.ucOperationPGResult.AnyJobInProcess && FCurrentPlanGuideResult.Passed > 0)
                    if (this.RefleshPlanGuideMessage != null)
                        this.RefleshPlanGuideMessage();

            }
            this.ucOperationPGResult.SaveLayout(FAction);
        }
    }
}
