/*
 * Builds a modal delete confirmation in code with TDialogLayout rows. It shows a bold header with
 * a warning icon, the message, an optional grid of related plan guides, and a backup checkbox with
 * a path box and browse button. No closes the dialog at once. Yes closes it with DialogResult.Yes
 * only after a checked backup path passes the directory and existing-file checks, and then saves
 * that folder as the next default. The static DefaultFileIn and BrowseFile are shared with
 * ucOperationPG.
 */
using System;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Grid;
using Quest.Tuning.SQLSvr.Common;
using Quest.Tuning.MessageBox;

namespace Quest.Tuning.SQLSvr.PlanGuide
{
    /// <summary>
    /// The warning before plan guides are deleted: the question, the plan guides with the same query text (when asked for),
    /// and an optional backup script file. Yes checks the file's path first.
    /// </summary>
    public class frmBackUpFile : XtraForm
    {
        #region Constants
        private const string C_FileFilter = "Plan guide files (*.qsosspg)|*.qsosspg|All files (*.*)|*.*";
        /// <summary>
        /// Height of the related grid's row; the dialog's height grows by the same amount when the
        /// grid is shown.
        /// </summary>
        private const int C_GridHeight = 160;
        #endregion

        #region Controls
        private readonly GridControl grdRelated = new GridControl();
        private readonly CheckBox chkBackup = new CheckBox();
        private readonly TextBox txtBackupFile = new TextBox();
        /// <summary>
        /// Assigned in the constructor because the handler is an instance method, which a field
        /// initializer cannot reference.
        /// </summary>
        private readonly SimpleButton btnBrowse;
        #endregion

        public frmBackUpFile(string aHeader, string aMessage, bool aShowRelated)
        {
            btnBrowse = TDialogLayout.NewBrowse(btnBrowse_Click);
            TableLayoutPanel lGrid = TDialogLayout.NewGrid();
            PictureBox lIcon = new PictureBox();
            lIcon.Image = SystemIcons.Warning.ToBitmap();
            lIcon.SizeMode = PictureBoxSizeMode.AutoSize;
            Label lHeader = TDialogLayout.AddRow(lGrid, null, new Label(), lIcon, 40);
            lHeader.Text = aHeader;
            lHeader.Font = new Font(Font, FontStyle.Bold);
            TDialogLayout.AddRow(lGrid, null, new Label()).Text = aMessage;
            // Without aShowRelated, grdRelated is never placed on the form, so SetDataSource has
            // no visible effect.
            if (aShowRelated)
            {
                GridView lView = new GridView();
                grdRelated.MainView = lView;
                lView.OptionsView.ShowGroupPanel = false;
                string[] lFields = { "Name", "ScopeType", "QueryText" }, lCaptions = { "Name", "Scope Type", "Query Text" };
                for (int i = 0; i < lFields.Length; i++)
                {
                    // The grid's FieldNames must match property names of the items that
                    // SetDataSource binds; the Query Text column (i == 2) is 260 wide and the
                    // others are 110.
                    lView.Columns.Add(new GridColumn { FieldName = lFields[i], Caption = lCaptions[i], VisibleIndex = i, Width = i == 2 ? 260 : 110 });
                }
                TDialogLayout.AddRow(lGrid, null, grdRelated, null, C_GridHeight);
            }
            TDialogLayout.AddRow(lGrid, null, chkBackup).Text = "Back up the plan guides to be deleted to this file:";
            TDialogLayout.AddRow(lGrid, null, txtBackupFile, btnBrowse);
            chkBackup.CheckedChanged += (s, e) => txtBackupFile.Enabled = btnBrowse.Enabled = chkBackup.Checked;
            // Starts disabled to match the unchecked box; the handler above keeps the box and the
            // button enabled together.
            txtBackupFile.Enabled = btnBrowse.Enabled = false;
            // A fresh PGSession supplies the saved backup folder; when none is saved, the file
            // goes into My Documents.
            txtBackupFile.Text = DefaultFileIn(new PGSession().DefaultBackUpDictory);
            // Yes has DialogResult.None, so clicking it does not close the form; btnYes_Click sets
            // DialogResult itself only once the checks pass. The base height is 170, or 330 with
            // the grid.
            TDialogLayout.InitDialog(this, rsString.DeleteSelectPlanGuideHeader, new Size(500, 170 + (aShowRelated ? C_GridHeight : 0)), lGrid,
                TDialogLayout.NewButton("&Yes", DialogResult.None, btnYes_Click), TDialogLayout.NewButton("&No", DialogResult.No, null));
        }

        /// <summary>The backup script file; null when no backup is wanted.</summary>
        public string BackUpFileName
        {
            // When the box is checked but blank this gives "", not null, so the path checks in
            // btnYes_Click still run on it.
            get { return chkBackup.Checked ? txtBackupFile.Text.Trim() : null; }
        }

        /// <summary>The related plan guides that the grid shows.</summary>
        public void SetDataSource(PGSession aSession)
        {
            grdRelated.DataSource = aSession.PlanGuides;
        }

        #region File helpers
        /// <summary>A new plan guide file name (PlanGuideCommon.DefaultBackUpFileName) in aFolder, else in the user's documents.</summary>
        internal static string DefaultFileIn(string aFolder)
        {
            // A null or empty folder falls back to My Documents.
            return Path.Combine(string.IsNullOrEmpty(aFolder) ? Environment.GetFolderPath(Environment.SpecialFolder.MyDocuments) : aFolder,
                PlanGuideCommon.DefaultBackUpFileName());
        }

        /// <summary>A plan guide file chosen in the save (or open) dialog, starting from aFile; null when cancelled.
        /// The callers ask before replacing a file (PlanGuideCommon.CheckFileExist).</summary>
        internal static string BrowseFile(IWin32Window aOwner, string aFile, bool aSave)
        {
            using (FileDialog lDialog = aSave ? (FileDialog)new SaveFileDialog() : new OpenFileDialog())
            {
                lDialog.Filter = C_FileFilter;
                SaveFileDialog lSave = lDialog as SaveFileDialog;
                if (lSave != null)
                {
                    // Turned off because the callers ask about replacing a file themselves through
                    // CheckFileExist.
                    lSave.OverwritePrompt = false;
                }
                // Skips the start path when it contains invalid characters, which
                // Path.GetDirectoryName rejects with an exception.
                if (!string.IsNullOrEmpty(aFile) && aFile.IndexOfAny(Path.GetInvalidPathChars()) < 0)
                {
                    lDialog.InitialDirectory = Path.GetDirectoryName(aFile);
                    // For a folder with a trailing separator, such as "C:\Exports\", the dialog
                    // opens in C:\Exports with an empty file name.
                    lDialog.FileName = Path.GetFileName(aFile);
                }
                return lDialog.ShowDialog(aOwner) == DialogResult.OK ? lDialog.FileName : null;
            }
        }
        #endregion

        #region Events
        private void btnBrowse_Click(object sender, EventArgs e)
        {
            // Cancelling returns null, which leaves the current text in place.
            txtBackupFile.Text = BrowseFile(this, txtBackupFile.Text, true) ?? txtBackupFile.Text;
        }

        private void btnYes_Click(object sender, EventArgs e)
        {
            string lFile = BackUpFileName;
            if (lFile != null)
            {
                string lMessage;
                // The path and directory check runs first; the existing-file check runs only when
                // that check reports nothing.
                PathValidateResult lResult = PlanGuideCommon.CheckDirectoryAndFileNameInvalid(lFile, CheckDirectory.Write, out lMessage);
                if (lResult == PathValidateResult.NoErrorWarn)
                {
                    lResult = PlanGuideCommon.CheckFileExist(lFile, out lMessage);
                }
                if (lResult == PathValidateResult.ErrorPopErrorWindow)
                {
                    ShowMessage.Error(lMessage, MessageBoxButtons.OK);
                }
                else if (lResult == PathValidateResult.WarnPopWarnWindow)
                {
                    ShowMessage.Warning(lMessage, MessageBoxButtons.OK);
                }
                // Any error or warning keeps the dialog open so the user can correct the path.
                if (lResult != PathValidateResult.NoErrorWarn)
                {
                    return;
                }
                // Stores the folder with a trailing separator, the form BrowseFile and
                // DefaultFileIn accept as a start folder.
                new PGSession().DefaultBackUpDictory = Path.GetDirectoryName(lFile) + Path.DirectorySeparatorChar;
            }
            // Setting DialogResult on a modal form closes it.
            DialogResult = DialogResult.Yes;
        }
        #endregion
    }
}
