/*
 * Builds four stacked group boxes in code: the file, the target connection and database, the
 * handling of existing plan guides, and the backup. The Visable properties hide or show groups,
 * and the control's height is recomputed from the groups marked shown. CurrentAction decides
 * whether the file browse opens a save or an open dialog and which fields OperationPGInfo fills in
 * a new PGSession. The control raises ChangePathText when a path or the backup choice changes, and
 * ChangeConneciton after a connection is chosen. The chosen profile and database live in fields,
 * while their text boxes show display text only.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using Quest.Tuning.Common;
using Quest.Tuning.SQLSvr.Common;
using Quest.Tuning.SQLSvr.ConnectionPoolWrapper;

namespace Quest.Tuning.SQLSvr.PlanGuide
{
    /// <summary>
    /// The options of export, import and migrate (frmOperationPlanGuides): the plan guide file, the target connection and
    /// database, what to do with plan guides that exist, and a backup file. Its height follows the groups shown.
    /// </summary>
    public class ucOperationPG : XtraUserControl
    {
        #region Constants
        /// <summary>
        /// C_File to C_Backup index FGroups and FShown and are also the order the groups are
        /// created in, top to bottom.
        /// </summary>
        private const int C_File = 0;
        private const int C_Connection = 1;
        private const int C_Options = 2;
        private const int C_Backup = 3;
        /// <summary>
        /// Space for each group's caption, added to the height of its rows.
        /// </summary>
        private const int C_CaptionHeight = 26;
        #endregion

        #region Controls
        private readonly GroupControl[] FGroups = new GroupControl[4];
        /// <summary>
        /// Tracks the intended visibility apart from Control.Visible, which reads false while the
        /// control or a parent is not shown; the height sums would be wrong before the form appears
        /// without it.
        /// </summary>
        private readonly bool[] FShown = { true, true, true, true };
        private readonly TextBox txtFile = new TextBox();
        private readonly TextBox txtConnection = new TextBox();
        private readonly TextBox txtDatabase = new TextBox();
        private readonly RadioButton rdoSkip = new RadioButton();
        private readonly RadioButton rdoReplace = new RadioButton();
        private readonly CheckBox chkBackup = new CheckBox();
        private readonly TextBox txtBackupFile = new TextBox();
        private readonly SimpleButton btnBackupBrowse;
        #endregion

        private TAction FCurrentAction;
        /// <summary>
        /// Set only by the connection dialog; an empty FDatabase means the profile's own database
        /// and is shown as "&lt;Default&gt;".
        /// </summary>
        private string FConnectionProfile = "";
        private string FDatabase = "";

        public ucOperationPG()
        {
            TableLayoutPanel lGrid = TDialogLayout.NewGrid();
            TDialogLayout.AddRow(lGrid, "File:", txtFile, TDialogLayout.NewBrowse(btnFile_Click));
            AddGroup(C_File, lGrid);
            lGrid = TDialogLayout.NewGrid();
            TDialogLayout.AddRow(lGrid, "Connection:", txtConnection, TDialogLayout.NewBrowse(btnConnection_Click));
            TDialogLayout.AddRow(lGrid, "Database:", txtDatabase);
            AddGroup(C_Connection, lGrid);
            lGrid = TDialogLayout.NewGrid();
            TDialogLayout.AddRow(lGrid, null, rdoSkip).Text = "Skip the plan guides that already exist";
            TDialogLayout.AddRow(lGrid, null, rdoReplace).Text = "Replace the plan guides that already exist";
            AddGroup(C_Options, lGrid);
            lGrid = TDialogLayout.NewGrid();
            btnBackupBrowse = TDialogLayout.NewBrowse(btnBackupBrowse_Click);
            TDialogLayout.AddRow(lGrid, null, chkBackup, null, 2 * TDialogLayout.C_RowHeight - 8);
            TDialogLayout.AddRow(lGrid, null, txtBackupFile, btnBackupBrowse);
            // Only the backup group gets a fixed caption; the other captions come through the
            // grp…Caption properties.
            AddGroup(C_Backup, lGrid).Text = "Backup";
            // Read-only because these values change only through the connection dialog.
            txtConnection.ReadOnly = txtDatabase.ReadOnly = true;
            rdoSkip.Checked = true;
            txtBackupFile.Text = frmBackUpFile.DefaultFileIn(new PGSession().DefaultBackUpDictory);
            txtBackupFile.Enabled = btnBackupBrowse.Enabled = false;
            txtFile.TextChanged += (s, e) => ChangePathText?.Invoke(txtFile.Text);
            txtBackupFile.TextChanged += (s, e) => ChangePathText?.Invoke(txtBackupFile.Text);
            chkBackup.CheckedChanged += (s, e) =>
            {
                txtBackupFile.Enabled = btnBackupBrowse.Enabled = chkBackup.Checked;
                ChangePathText?.Invoke(txtBackupFile.Text);
            };
            // The first height counts all four groups, because FShown starts all true.
            UpdateHeight();
        }

        #region Events
        /// <summary>The target connection was chosen (its profile).</summary>
        public event DelegteConnectionChange ChangeConneciton;

        /// <summary>The plan guide file, the backup file or the backup choice changed.</summary>
        public event DelegteConnectionChange ChangePathText;
        #endregion

        #region Properties
        /// <summary>Export or import (what the file browse does) or migrate.</summary>
        public TAction CurrentAction
        {
            get { return FCurrentAction; }
            set { FCurrentAction = value; }
        }

        public string grpTargetFileCaption
        {
            get { return FGroups[C_File].Text; }
            set { FGroups[C_File].Text = value; }
        }

        public string grpTargetConnectionCaption
        {
            get { return FGroups[C_Connection].Text; }
            set { FGroups[C_Connection].Text = value; }
        }

        public string grpOptionsCaption
        {
            get { return FGroups[C_Options].Text; }
            set { FGroups[C_Options].Text = value; }
        }

        public string BackupCheckBoxCaption
        {
            get { return chkBackup.Text; }
            set { chkBackup.Text = value; }
        }

        public bool SourceFilePanelVisable
        {
            get { return FShown[C_File]; }
            // Hiding a group resizes the control at once; each of the four Visable setters works
            // the same way.
            set { ShowGroup(C_File, value); }
        }

        public bool ConnectionPanleVisable
        {
            get { return FShown[C_Connection]; }
            set { ShowGroup(C_Connection, value); }
        }

        public bool OptionPanelVisable
        {
            get { return FShown[C_Options]; }
            set { ShowGroup(C_Options, value); }
        }

        public bool BackupGroupVisable
        {
            get { return FShown[C_Backup]; }
            set { ShowGroup(C_Backup, value); }
        }

        /// <summary>The file to import from or export to.</summary>
        public string SourceFileName
        {
            // Returned as typed; OperationPGInfo trims it.
            get { return txtFile.Text; }
        }

        public string BackupFileName
        {
            get { return txtBackupFile.Text; }
        }

        public bool IsBackup
        {
            get { return chkBackup.Checked; }
        }

        /// <summary>The target connection profile of a migration; empty until one is chosen.</summary>
        public string ConnectionProfileString
        {
            get { return FConnectionProfile; }
        }

        /// <summary>The options as the session that the action sends.</summary>
        public PGSession OperationPGInfo
        {
            get
            {
                PGSession lSession = new PGSession();
                // Null when the backup box is unchecked; otherwise the trimmed path, which may be
                // empty.
                string lBackup = IsBackup ? BackupFileName.Trim() : null;
                switch (FCurrentAction)
                {
                    // Export returns early with only the target file, so the existing-plan-guide
                    // choice and the backup are not copied.
                    case TAction.Export:
                    case TAction.ExportAll:
                        lSession.TargetFileName = SourceFileName.Trim();
                        return lSession;
                    case TAction.Import:
                        lSession.SourceFileName = SourceFileName.Trim();
                        lSession.BackupExistingPGs = lBackup;
                        break;
                    // Covers migrate and any other action: the connection and database chosen in
                    // the dialog, with the backup meant for the target.
                    default:
                        lSession.TargetConnectionProfile = FConnectionProfile;
                        lSession.TargetDatabase = FDatabase;
                        lSession.BackupExistingPGsForTarget = lBackup;
                        break;
                }
                // Reached only for import and the default branch; Skip is selected until Replace
                // is chosen.
                lSession.ActionForExistingPG = rdoReplace.Checked ? TActionForExistPGS.Replace : TActionForExistPGS.Skip;
                return lSession;
            }
        }
        #endregion

        #region Layout
        /// <summary>A group of aGrid's rows, docked under the groups added before it.</summary>
        private GroupControl AddGroup(int aIndex, TableLayoutPanel aGrid)
        {
            GroupControl lGroup = new GroupControl();
            lGroup.Dock = DockStyle.Top;
            // Height is the caption plus the grid's vertical padding plus the sum of its row
            // heights, which are pixels for absolute rows.
            lGroup.Height = C_CaptionHeight + aGrid.Padding.Vertical;
            foreach (RowStyle lRow in aGrid.RowStyles)
            {
                lGroup.Height += (int)lRow.Height;
            }
            lGroup.Controls.Add(aGrid);
            Controls.Add(lGroup);
            // Top-docked controls are laid out from the highest child index down, so putting the
            // newest group at index 0 places it below the groups added before it.
            Controls.SetChildIndex(lGroup, 0);
            FGroups[aIndex] = lGroup;
            return lGroup;
        }

        private void ShowGroup(int aIndex, bool aShown)
        {
            FShown[aIndex] = aShown;
            // A hidden docked group takes no space, and the others close up under each other.
            FGroups[aIndex].Visible = aShown;
            UpdateHeight();
        }

        private int ShownHeight()
        {
            // Vertical padding plus every group marked shown: with padding 0 and groups of 100,
            // 60, 80 and 70 with the backup hidden, this gives 240.
            int lHeight = Padding.Vertical;
            for (int i = 0; i < FGroups.Length; i++)
            {
                lHeight += FShown[i] ? FGroups[i].Height : 0;
            }
            return lHeight;
        }

        private void UpdateHeight()
        {
            Height = ShownHeight();
        }

        public override Size GetPreferredSize(Size aProposedSize)
        {
            // Keeps the current width and reports the shown groups' height, so a parent that asks
            // for the preferred size follows the hidden groups.
            return new Size(Width, ShownHeight());
        }

        protected override void OnPaddingChanged(EventArgs e)
        {
            base.OnPaddingChanged(e);
            UpdateHeight();
        }
        #endregion

        #region Control events
        private void btnFile_Click(object sender, EventArgs e)
        {
            // Export and ExportAll browse with a save dialog; import and migrate browse with an
            // open dialog.
            bool lSave = FCurrentAction == TAction.Export || FCurrentAction == TAction.ExportAll;
            string lFolder = new PGSession().DefaultExportDictory;
            // The start path is the typed text, else a new default file name in the export folder
            // when saving, else the export folder itself when opening.
            string lStart = txtFile.Text.Trim().Length > 0 ? txtFile.Text.Trim() : lSave ? frmBackUpFile.DefaultFileIn(lFolder) : lFolder;
            // Cancelling keeps the text; TextChanged, and so ChangePathText, fires only when the
            // text actually differs.
            txtFile.Text = frmBackUpFile.BrowseFile(FindForm(), lStart, lSave) ?? txtFile.Text;
        }

        private void btnBackupBrowse_Click(object sender, EventArgs e)
        {
            txtBackupFile.Text = frmBackUpFile.BrowseFile(FindForm(), txtBackupFile.Text.Trim(), true) ?? txtBackupFile.Text;
        }

        private void btnConnection_Click(object sender, EventArgs e)
        {
            using (frmSelectConnection lDialog = new frmSelectConnection(FConnectionProfile, FDatabase, "", TBaseCommon.ProductModule.PlanGuideExpplorer))
            {
                // Nothing changes, and no event is raised, unless the dialog returns OK.
                if (lDialog.ShowDialog(FindForm()) == DialogResult.OK)
                {
                    FConnectionProfile = lDialog.ConnectionProfiler;
                    FDatabase = lDialog.DatabaseName;
                    // Shown as the server plus the login, as in "db1 (sa)", without the rest of
                    // the connection string.
                    txtConnection.Text = TConnectionManager.ReverseConnectionString(FConnectionProfile);
                    txtDatabase.Text = string.IsNullOrEmpty(FDatabase) ? "<Default>" : FDatabase;
                    ChangeConneciton?.Invoke(FConnectionProfile);
                }
            }
        }
        #endregion
    }
}
