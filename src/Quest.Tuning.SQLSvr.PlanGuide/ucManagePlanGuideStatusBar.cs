/*
 * Status bar control built on the shared ucStatusBar base, with three text slots (left, middle and
 * right) plus the inherited marquee progress bar. The designer layout docks the left label and a
 * one-pixel splitter at the left, and places the middle and right labels inside a fill-docked
 * panel. The constructor then blanks all three labels and hides the progress bar. Callers attach
 * the bar to a host panel with On, update slots through SetDisplayText, and show or hide activity
 * with SetProgressbarVisible.
 */
namespace Quest.Tuning.SQLSvr.PlanGuide
{
    public class ucManagePlanGuideStatusBar : Quest.Tuning.Common.ucStatusBar
    {
        private System.ComponentModel.IContainer components = null;

        private DevExpress.XtraEditors.PanelControl pnlStatusBarMidandRightText;
        private DevExpress.XtraEditors.LabelControl lblStatusBarLeftText;
        private DevExpress.XtraEditors.LabelControl lblStatusBarMiddleText;
        private System.Windows.Forms.Splitter splitter2;
        private DevExpress.XtraEditors.LabelControl lblStatusBarRightText;
       
        public ucManagePlanGuideStatusBar():base()
        {
            InitializeComponent();
            this.Location = new System.Drawing.Point(1, 1);
            this.Name="Manage Plan Guide Status Bar";
            // Clears the placeholder texts that the designer assigns, so the bar starts empty.
            this.lblStatusBarLeftText.Text = "";
            this.lblStatusBarMiddleText.Text = "";
            this.lblStatusBarRightText.Text = "";
            // Stays hidden until SetProgressbarVisible(true) is called.
            this.barMarqueeProgressBar.Visible = false;
        }


        public void On(DevExpress.XtraEditors.PanelControl aPanel)
        {
            // Does nothing for a null panel or one that already holds this control, so repeated
            // calls never add it twice.
            if ((aPanel != null) && (!(aPanel.Controls.Contains(this))))
            {
                base.Parent = aPanel;
                base.Visible  = true; 
                aPanel.Controls.Add(this);
            }

        }

         public void SetDisplayText(TStatusBarID aLabelID, string aText)
         {

             // First, Second and Third map to the left, middle and right labels; any other value
             // leaves every label unchanged.
             switch (aLabelID)
             {
                 case TStatusBarID.First:
                     lblStatusBarLeftText.Text = aText;
                     lblStatusBarLeftText.Refresh(); //change in client area should call refresh to force repaint
                     break;
                 case TStatusBarID.Second:
                     lblStatusBarMiddleText.Text = aText;
                     lblStatusBarMiddleText.Refresh();  //change in client area should call refresh to force repaint
                     break;
                 case TStatusBarID.Third:
                     lblStatusBarRightText.Text = aText;
                     lblStatusBarRightText.Refresh();  //change in client area should call refresh to force repaint                     
                     break;
             }             
        }

         public void SetProgressbarVisible(bool aVisible)
         {
             barMarqueeProgressBar.Visible = aVisible;
             // Repaints at once, as the label updates do.
             barMarqueeProgressBar.Refresh();
         }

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
            this.pnlStatusBarMidandRightText = new DevExpress.XtraEditors.PanelControl();
            this.lblStatusBarRightText = new DevExpress.XtraEditors.LabelControl();
            this.lblStatusBarMiddleText = new DevExpress.XtraEditors.LabelControl();
            this.splitter2 = new System.Windows.Forms.Splitter();
            this.lblStatusBarLeftText = new DevExpress.XtraEditors.LabelControl();
            ((System.ComponentModel.ISupportInitialize)(this.barMarqueeProgressBar.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pnlStatusBarMidandRightText)).BeginInit();
            this.pnlStatusBarMidandRightText.SuspendLayout();
            this.SuspendLayout();
            // 
            // barMarqueeProgressBar.Properties
            // 
            this.barMarqueeProgressBar.Properties.LookAndFeel.UseDefaultLookAndFeel = false;
            // 
            // pnlStatusBarMidandRightText
            // 
            this.pnlStatusBarMidandRightText.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            this.pnlStatusBarMidandRightText.Controls.Add(this.lblStatusBarRightText);
            this.pnlStatusBarMidandRightText.Controls.Add(this.lblStatusBarMiddleText);
            this.pnlStatusBarMidandRightText.Dock = System.Windows.Forms.DockStyle.Fill;
            this.pnlStatusBarMidandRightText.Location = new System.Drawing.Point(201, 0);
            this.pnlStatusBarMidandRightText.Name = "pnlStatusBarMidandRightText";
            this.pnlStatusBarMidandRightText.Size = new System.Drawing.Size(731, 615);
            this.pnlStatusBarMidandRightText.TabIndex = 2;
            // 
            // lblStatusBarRightText
            // 
            this.lblStatusBarRightText.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Far;
            this.lblStatusBarRightText.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.None;
            this.lblStatusBarRightText.Dock = System.Windows.Forms.DockStyle.Right;
            this.lblStatusBarRightText.Location = new System.Drawing.Point(354, 0);
            this.lblStatusBarRightText.Name = "lblStatusBarRightText";
            this.lblStatusBarRightText.Padding = new System.Windows.Forms.Padding(6, 0, 6, 0);
            this.lblStatusBarRightText.Size = new System.Drawing.Size(377, 615);
            this.lblStatusBarRightText.TabIndex = 1;
            this.lblStatusBarRightText.Text = "Status text right";
            // 
            // lblStatusBarMiddleText
            // 
            this.lblStatusBarMiddleText.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.None;
            this.lblStatusBarMiddleText.Dock = System.Windows.Forms.DockStyle.Left;
            this.lblStatusBarMiddleText.Location = new System.Drawing.Point(0, 0);
            this.lblStatusBarMiddleText.Name = "lblStatusBarMiddleText";
            this.lblStatusBarMiddleText.Padding = new System.Windows.Forms.Padding(6, 0, 6, 0);
            this.lblStatusBarMiddleText.Size = new System.Drawing.Size(304, 615);
            this.lblStatusBarMiddleText.TabIndex = 1;
            this.lblStatusBarMiddleText.Text = "Status text middle";
            // 
            // splitter2
            // 
            this.splitter2.BackColor = System.Drawing.SystemColors.ActiveBorder;
            this.splitter2.Location = new System.Drawing.Point(200, 0);
            this.splitter2.Name = "splitter2";
            this.splitter2.Size = new System.Drawing.Size(1, 615);
            this.splitter2.TabIndex = 0;
            this.splitter2.TabStop = false;
            // 
            // lblStatusBarLeftText
            // 
            this.lblStatusBarLeftText.AutoEllipsis = true;
            this.lblStatusBarLeftText.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.None;
            this.lblStatusBarLeftText.Dock = System.Windows.Forms.DockStyle.Left;
            this.lblStatusBarLeftText.Location = new System.Drawing.Point(0, 0);
            this.lblStatusBarLeftText.Margin = new System.Windows.Forms.Padding(3, 0, 3, 0);
            this.lblStatusBarLeftText.Name = "lblStatusBarLeftText";
            this.lblStatusBarLeftText.Padding = new System.Windows.Forms.Padding(6, 0, 6, 0);
            this.lblStatusBarLeftText.Size = new System.Drawing.Size(200, 615);
            this.lblStatusBarLeftText.TabIndex = 0;
            this.lblStatusBarLeftText.Text = "Status text left";
            // 
            // ucManagePlanGuideStatusBar
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.pnlStatusBarMidandRightText);
            this.Controls.Add(this.splitter2);
            this.Controls.Add(this.lblStatusBarLeftText);
            this.Name = "ucManagePlanGuideStatusBar";
            this.Size = new System.Drawing.Size(1087, 615);
            this.Controls.SetChildIndex(this.lblStatusBarLeftText, 0);
            this.Controls.SetChildIndex(this.splitter2, 0);
            this.Controls.SetChildIndex(this.pnlStatusBarMidandRightText, 0);
            ((System.ComponentModel.ISupportInitialize)(this.barMarqueeProgressBar.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pnlStatusBarMidandRightText)).EndInit();
            this.pnlStatusBarMidandRightText.ResumeLayout(false);
            this.ResumeLayout(false);

        }
        #endregion
        
    }
}
