namespace Quest.Tuning.SQLSvr.PlanGuide
{
    partial class ucPlanGuideDesc
    {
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

        #region Component Designer generated code

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.grpSQLLabDescIntro = new DevExpress.XtraEditors.GroupControl();
            this.btnCreateSession = new DevExpress.XtraEditors.SimpleButton();
            this.panDesc = new DevExpress.XtraEditors.PanelControl();
            this.flowLayoutPanel2 = new System.Windows.Forms.FlowLayoutPanel();
            this.hypMoreInfo = new DevExpress.XtraEditors.HyperLinkEdit();
            this.flowLayoutPanel1 = new System.Windows.Forms.FlowLayoutPanel();
            this.lblDesc = new DevExpress.XtraEditors.LabelControl();
            this.hpManageGuide = new System.Windows.Forms.HelpProvider();
            ((System.ComponentModel.ISupportInitialize)(this.grpSQLLabDescIntro)).BeginInit();
            this.grpSQLLabDescIntro.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.panDesc)).BeginInit();
            this.panDesc.SuspendLayout();
            this.flowLayoutPanel2.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.hypMoreInfo.Properties)).BeginInit();
            this.flowLayoutPanel1.SuspendLayout();
            this.SuspendLayout();
            // 
            // grpSQLLabDescIntro
            // 
            this.grpSQLLabDescIntro.AppearanceCaption.Font = new System.Drawing.Font("Tahoma", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.grpSQLLabDescIntro.AppearanceCaption.ForeColor = System.Drawing.Color.MidnightBlue;
            this.grpSQLLabDescIntro.AppearanceCaption.Options.UseFont = true;
            this.grpSQLLabDescIntro.AppearanceCaption.Options.UseForeColor = true;
            this.grpSQLLabDescIntro.Controls.Add(this.btnCreateSession);
            this.grpSQLLabDescIntro.Controls.Add(this.panDesc);
            this.grpSQLLabDescIntro.Location = new System.Drawing.Point(31, 37);
            this.grpSQLLabDescIntro.LookAndFeel.SkinName = "SO_Blue";
            this.grpSQLLabDescIntro.LookAndFeel.UseDefaultLookAndFeel = false;
            this.grpSQLLabDescIntro.MinimumSize = new System.Drawing.Size(855, 0);
            this.grpSQLLabDescIntro.Name = "grpSQLLabDescIntro";
            this.grpSQLLabDescIntro.Size = new System.Drawing.Size(855, 271);
            this.grpSQLLabDescIntro.TabIndex = 27;
            this.grpSQLLabDescIntro.Text = "Create Manage Plan Guides Session";
            // 
            // btnCreateSession
            // 
            this.btnCreateSession.Appearance.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold);
            this.btnCreateSession.Appearance.Options.UseFont = true;
            this.btnCreateSession.Location = new System.Drawing.Point(19, 50);
            this.btnCreateSession.LookAndFeel.SkinName = "Blue";
            this.btnCreateSession.LookAndFeel.UseDefaultLookAndFeel = false;
            this.btnCreateSession.Name = "btnCreateSession";
            this.btnCreateSession.Size = new System.Drawing.Size(101, 49);
            this.btnCreateSession.TabIndex = 24;
            this.btnCreateSession.Text = "Manage\r\nPlan Guides";
            this.btnCreateSession.ToolTip = "Create a Manage Plan Guide Session";
            this.btnCreateSession.Click += new System.EventHandler(this.btnCreateSession_Click);
            // 
            // panDesc
            // 
            this.panDesc.Appearance.BackColor = System.Drawing.Color.White;
            this.panDesc.Appearance.Options.UseBackColor = true;
            this.panDesc.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            this.panDesc.Controls.Add(this.flowLayoutPanel2);
            this.panDesc.Controls.Add(this.flowLayoutPanel1);
            this.panDesc.Location = new System.Drawing.Point(126, 50);
            this.panDesc.LookAndFeel.SkinName = "SO_Blue";
            this.panDesc.LookAndFeel.UseDefaultLookAndFeel = false;
            this.panDesc.Name = "panDesc";
            this.panDesc.Size = new System.Drawing.Size(710, 57);
            this.panDesc.TabIndex = 26;
            // 
            // flowLayoutPanel2
            // 
            this.flowLayoutPanel2.BackColor = System.Drawing.Color.Transparent;
            this.flowLayoutPanel2.Controls.Add(this.hypMoreInfo);
            this.flowLayoutPanel2.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.flowLayoutPanel2.Location = new System.Drawing.Point(0, 29);
            this.flowLayoutPanel2.Name = "flowLayoutPanel2";
            this.flowLayoutPanel2.Size = new System.Drawing.Size(710, 28);
            this.flowLayoutPanel2.TabIndex = 26;
            // 
            // hypMoreInfo
            // 
            this.hypMoreInfo.EditValue = "Click here for more information";
            this.hypMoreInfo.Location = new System.Drawing.Point(3, 3);
            this.hypMoreInfo.Name = "hypMoreInfo";
            this.hypMoreInfo.Properties.Appearance.BackColor = System.Drawing.Color.Transparent;
            this.hypMoreInfo.Properties.Appearance.ForeColor = System.Drawing.Color.Blue;
            this.hypMoreInfo.Properties.Appearance.Options.UseBackColor = true;
            this.hypMoreInfo.Properties.Appearance.Options.UseForeColor = true;
            this.hypMoreInfo.Properties.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            this.hypMoreInfo.Size = new System.Drawing.Size(151, 18);
            this.hypMoreInfo.TabIndex = 15;
            this.hypMoreInfo.Click += new System.EventHandler(this.hypMoreInfo_Click);
            // 
            // flowLayoutPanel1
            // 
            this.flowLayoutPanel1.BackColor = System.Drawing.Color.Transparent;
            this.flowLayoutPanel1.Controls.Add(this.lblDesc);
            this.flowLayoutPanel1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.flowLayoutPanel1.Location = new System.Drawing.Point(0, 0);
            this.flowLayoutPanel1.Name = "flowLayoutPanel1";
            this.flowLayoutPanel1.Size = new System.Drawing.Size(710, 57);
            this.flowLayoutPanel1.TabIndex = 25;
            // 
            // lblDesc
            // 
            this.lblDesc.Appearance.BackColor = System.Drawing.Color.Transparent;
            this.lblDesc.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.NoWrap;
            this.lblDesc.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.Vertical;
            this.lblDesc.Location = new System.Drawing.Point(3, 3);
            this.lblDesc.Name = "lblDesc";
            this.lblDesc.Size = new System.Drawing.Size(586, 13);
            this.lblDesc.TabIndex = 12;
            this.lblDesc.Text = "Use Manage Plan Guides to review and manage Plan Guides (SQL Server 2005 or later)" +
    " for your database.";
            // 
            // ucPlanGuideDesc
            // 
            this.Appearance.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(208)))), ((int)(((byte)(223)))), ((int)(((byte)(242)))));
            this.Appearance.Options.UseBackColor = true;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.AutoScroll = true;
            this.Controls.Add(this.grpSQLLabDescIntro);
            this.Name = "ucPlanGuideDesc";
            this.Size = new System.Drawing.Size(923, 609);
            this.Load += new System.EventHandler(this.ucPlanGuideDesc_Load);
            ((System.ComponentModel.ISupportInitialize)(this.grpSQLLabDescIntro)).EndInit();
            this.grpSQLLabDescIntro.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.panDesc)).EndInit();
            this.panDesc.ResumeLayout(false);
            this.flowLayoutPanel2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.hypMoreInfo.Properties)).EndInit();
            this.flowLayoutPanel1.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        #endregion

        private DevExpress.XtraEditors.GroupControl grpSQLLabDescIntro;
        private DevExpress.XtraEditors.PanelControl panDesc;
        private System.Windows.Forms.FlowLayoutPanel flowLayoutPanel2;
        private DevExpress.XtraEditors.HyperLinkEdit hypMoreInfo;
        private System.Windows.Forms.FlowLayoutPanel flowLayoutPanel1;
        private DevExpress.XtraEditors.LabelControl lblDesc;
        private DevExpress.XtraEditors.SimpleButton btnCreateSession;
        private System.Windows.Forms.HelpProvider hpManageGuide;
    }
}
