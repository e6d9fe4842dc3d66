namespace Quest.Tuning.SQLSvr.PlanGuide
{
    partial class ucPlanGuideSessionHeaderMidUI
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

        #region Windows Designer generated code

        private DevExpress.XtraEditors.PanelControl panTop;
        private Quest.Tuning.Common.TabComponent.ucSessionTabHeaderControl ucPlanSessionHeader;

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.panTop = new DevExpress.XtraEditors.PanelControl();
            this.ucPlanSessionHeader = new Quest.Tuning.Common.TabComponent.ucSessionTabHeaderControl();
            ((System.ComponentModel.ISupportInitialize)(this.panTop)).BeginInit();
            this.SuspendLayout();
            // 
            // panTop
            // 
            this.panTop.Appearance.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(126)))), ((int)(((byte)(163)))), ((int)(((byte)(218)))));
            this.panTop.Appearance.Options.UseBackColor = true;
            this.panTop.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            this.panTop.Dock = System.Windows.Forms.DockStyle.Top;
            this.panTop.Location = new System.Drawing.Point(0, 0);
            this.panTop.LookAndFeel.Style = DevExpress.LookAndFeel.LookAndFeelStyle.Skin;
            this.panTop.LookAndFeel.UseDefaultLookAndFeel = false;
            this.panTop.Margin = new System.Windows.Forms.Padding(0);
            this.panTop.Name = "panTop";
            this.panTop.Size = new System.Drawing.Size(799, 3);
            this.panTop.TabIndex = 2;
            // 
            // ucPlanSessionHeader
            // 
            this.ucPlanSessionHeader.Appearance.BackColor = System.Drawing.Color.Transparent;
            this.ucPlanSessionHeader.Appearance.Options.UseBackColor = true;
            this.ucPlanSessionHeader.Dock = System.Windows.Forms.DockStyle.Fill;
            this.ucPlanSessionHeader.Location = new System.Drawing.Point(0, 3);
            this.ucPlanSessionHeader.LookAndFeel.Style = DevExpress.LookAndFeel.LookAndFeelStyle.Skin;
            this.ucPlanSessionHeader.LookAndFeel.UseDefaultLookAndFeel = false;
            this.ucPlanSessionHeader.Margin = new System.Windows.Forms.Padding(0);
            this.ucPlanSessionHeader.Name = "ucPlanSessionHeader";
            this.ucPlanSessionHeader.Size = new System.Drawing.Size(799, 26);
            this.ucPlanSessionHeader.SkinName = "SO_SessionTabs";
            this.ucPlanSessionHeader.TabImageList = null;
            this.ucPlanSessionHeader.TabIndex = 1;
            this.ucPlanSessionHeader.OnCustomVerifyTabChange += new Quest.Tuning.Common.TabComponent.ucSessionTabHeaderControl.delegate_Bool_aTabPageChangingEventArgs(this.ucPlanSessionHeader_OnCustomVerifyTabChange);
            // 
            // ucPlanGuideSessionHeaderMidUI
            // 
            this.Appearance.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(126)))), ((int)(((byte)(163)))), ((int)(((byte)(218)))));
            this.Appearance.Options.UseBackColor = true;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.ucPlanSessionHeader);
            this.Controls.Add(this.panTop);
            this.LookAndFeel.Style = DevExpress.LookAndFeel.LookAndFeelStyle.Skin;
            this.LookAndFeel.UseDefaultLookAndFeel = false;
            this.Margin = new System.Windows.Forms.Padding(0);
            this.Name = "ucPlanGuideSessionHeaderMidUI";
            this.Size = new System.Drawing.Size(799, 29);
            this.Load += new System.EventHandler(this.ucPlanGuideSessionHeaderMidUI_Load);
            ((System.ComponentModel.ISupportInitialize)(this.panTop)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion
    }
}
