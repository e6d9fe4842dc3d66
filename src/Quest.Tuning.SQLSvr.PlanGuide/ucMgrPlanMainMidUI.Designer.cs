namespace Quest.Tuning.SQLSvr.PlanGuide
{
    partial class ucMgrPlanMainMidUI
    {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ucMgrPlanMainMidUI));
            this.panMgrPlanHeader = new DevExpress.XtraEditors.PanelControl();
            this.ucPlanGuideSessionHeader = new ucPlanGuideSessionHeaderMidUI();
            this.panPlanGuideMain = new DevExpress.XtraEditors.PanelControl();
            this.ucPlanGuideMain = new ucPlanGuideMainUI();
            this.panPlanGuideDesc = new DevExpress.XtraEditors.PanelControl();
            this.ucPlanGuideDesc = new ucPlanGuideDesc();
            this.imageCollection1 = new DevExpress.Utils.ImageCollection(this.components);
            this.hpMngPlanGuide = new System.Windows.Forms.HelpProvider();
            ((System.ComponentModel.ISupportInitialize)(this.panMgrPlanHeader)).BeginInit();
            this.panMgrPlanHeader.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.panPlanGuideMain)).BeginInit();
            this.panPlanGuideMain.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.panPlanGuideDesc)).BeginInit();
            this.panPlanGuideDesc.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.imageCollection1)).BeginInit();
            this.SuspendLayout();
            // 
            // panMgrPlanHeader
            // 
            this.panMgrPlanHeader.Appearance.BackColor = System.Drawing.Color.Transparent;
            this.panMgrPlanHeader.Appearance.Options.UseBackColor = true;
            this.panMgrPlanHeader.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            this.panMgrPlanHeader.Controls.Add(this.ucPlanGuideSessionHeader);
            this.panMgrPlanHeader.Dock = System.Windows.Forms.DockStyle.Top;
            this.panMgrPlanHeader.Location = new System.Drawing.Point(0, 0);
            this.panMgrPlanHeader.Name = "panMgrPlanHeader";
            this.panMgrPlanHeader.Size = new System.Drawing.Size(784, 29);
            this.panMgrPlanHeader.TabIndex = 0;
            this.panMgrPlanHeader.TabStop = true;
            // 
            // ucPlanGuideSessionHeader
            // 
            this.ucPlanGuideSessionHeader.Appearance.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(126)))), ((int)(((byte)(163)))), ((int)(((byte)(218)))));
            this.ucPlanGuideSessionHeader.Appearance.Options.UseBackColor = true;
            this.ucPlanGuideSessionHeader.Dock = System.Windows.Forms.DockStyle.Fill;
            this.ucPlanGuideSessionHeader.Location = new System.Drawing.Point(0, 0);
            this.ucPlanGuideSessionHeader.LookAndFeel.Style = DevExpress.LookAndFeel.LookAndFeelStyle.UltraFlat;
            this.ucPlanGuideSessionHeader.LookAndFeel.UseDefaultLookAndFeel = false;
            this.ucPlanGuideSessionHeader.Margin = new System.Windows.Forms.Padding(0);
            this.ucPlanGuideSessionHeader.Name = "ucPlanGuideSessionHeader";
            this.ucPlanGuideSessionHeader.Size = new System.Drawing.Size(784, 29);
            this.ucPlanGuideSessionHeader.TabIndex = 0;
            // 
            // panPlanGuideMain
            // 
            this.panPlanGuideMain.Appearance.BackColor = System.Drawing.Color.Transparent;
            this.panPlanGuideMain.Appearance.Options.UseBackColor = true;
            this.panPlanGuideMain.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            this.panPlanGuideMain.Controls.Add(this.ucPlanGuideMain);
            this.panPlanGuideMain.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panPlanGuideMain.Location = new System.Drawing.Point(0, 29);
            this.panPlanGuideMain.Name = "panPlanGuideMain";
            this.panPlanGuideMain.Size = new System.Drawing.Size(784, 491);
            this.panPlanGuideMain.TabIndex = 2;
            this.panPlanGuideMain.TabStop = true;
            // 
            // ucPlanGuideMain
            // 
            this.ucPlanGuideMain.Dock = System.Windows.Forms.DockStyle.Fill;
            this.ucPlanGuideMain.Location = new System.Drawing.Point(0, 0);
            this.ucPlanGuideMain.Name = "ucPlanGuideMain";
            this.ucPlanGuideMain.Size = new System.Drawing.Size(784, 491);
            this.ucPlanGuideMain.TabIndex = 2;
            // 
            // panPlanGuideDesc
            // 
            this.panPlanGuideDesc.Appearance.BackColor = System.Drawing.Color.Transparent;
            this.panPlanGuideDesc.Appearance.Options.UseBackColor = true;
            this.panPlanGuideDesc.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            this.panPlanGuideDesc.Controls.Add(this.ucPlanGuideDesc);
            this.panPlanGuideDesc.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panPlanGuideDesc.Location = new System.Drawing.Point(0, 29);
            this.panPlanGuideDesc.Name = "panPlanGuideDesc";
            this.panPlanGuideDesc.Size = new System.Drawing.Size(784, 491);
            this.panPlanGuideDesc.TabIndex = 1;
            this.panPlanGuideDesc.TabStop = true;
            // 
            // ucPlanGuideDesc
            // 
            this.ucPlanGuideDesc.Appearance.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(208)))), ((int)(((byte)(223)))), ((int)(((byte)(242)))));
            this.ucPlanGuideDesc.Appearance.Options.UseBackColor = true;
            this.ucPlanGuideDesc.AutoScroll = true;
            this.ucPlanGuideDesc.Dock = System.Windows.Forms.DockStyle.Fill;
            this.ucPlanGuideDesc.Location = new System.Drawing.Point(0, 0);
            this.ucPlanGuideDesc.Name = "ucPlanGuideDesc";
            this.ucPlanGuideDesc.Size = new System.Drawing.Size(784, 491);
            this.ucPlanGuideDesc.TabIndex = 0;
            // 
            // imageCollection1
            // 
            this.imageCollection1.ImageStream = ((DevExpress.Utils.ImageCollectionStreamer)(resources.GetObject("imageCollection1.ImageStream")));
            this.imageCollection1.Images.SetKeyName(1, "qso_AddNew.png");
            // 
            // ucMgrPlanMainMidUI
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.panPlanGuideMain);
            this.Controls.Add(this.panPlanGuideDesc);
            this.Controls.Add(this.panMgrPlanHeader);
            this.Name = "ucMgrPlanMainMidUI";
            this.Size = new System.Drawing.Size(784, 520);
            this.Load += new System.EventHandler(this.ucMgrPlanMainMidUI_Load);
            ((System.ComponentModel.ISupportInitialize)(this.panMgrPlanHeader)).EndInit();
            this.panMgrPlanHeader.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.panPlanGuideMain)).EndInit();
            this.panPlanGuideMain.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.panPlanGuideDesc)).EndInit();
            this.panPlanGuideDesc.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.imageCollection1)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion

        private DevExpress.XtraEditors.PanelControl panMgrPlanHeader;
        private DevExpress.XtraEditors.PanelControl panPlanGuideMain;
        private DevExpress.XtraEditors.PanelControl panPlanGuideDesc;
        private ucPlanGuideSessionHeaderMidUI ucPlanGuideSessionHeader;
        private ucPlanGuideDesc ucPlanGuideDesc;
        private DevExpress.Utils.ImageCollection imageCollection1;
        private ucPlanGuideMainUI ucPlanGuideMain;
        private System.Windows.Forms.HelpProvider hpMngPlanGuide;
    }
}
