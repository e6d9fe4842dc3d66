/*
 * Shows the per-plan-guide results of an operation (migrate, import, export, validate, enable,
 * disable or delete) in a banded DevExpress grid, with a progress bar and a rich-text summary line
 * below it. The host picks the mode with SetCurrentAction, and with SetPlanGuideStatus for migrate
 * and import, then binds a BindingList<PlanGuide> through SetDataSource and calls UpdateHeader
 * with each PlanGuideResult to move the bar and rewrite the summary. Cell drawing replaces error
 * statuses, messages and scripts with short blue link-style text. Mouse handlers open popups
 * holding the full message or script, and grid layouts are saved or loaded per action under named
 * XML files.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using DevExpress.LookAndFeel;
using DevExpress.Utils;
using DevExpress.XtraBars;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Menu;
using DevExpress.XtraGrid.Views.Base;
using DevExpress.XtraGrid.Views.BandedGrid;
using DevExpress.XtraGrid.Views.BandedGrid.ViewInfo;
using DevExpress.XtraGrid.Views.Grid;
using DevExpress.XtraGrid.Views.Grid.ViewInfo;
using Quest.Tuning.Common;
using Quest.Tuning.Common.Business;
using Quest.Tuning.SQLSvr.Business.Common;
using Quest.Tuning.SQLSvr.Common;
using Quest.Tuning.SQLSvr.SQLLab;
using StringFormat = System.Drawing.StringFormat;

namespace Quest.Tuning.SQLSvr.PlanGuide
{
    /// <summary>
    /// Result panel for plan guide operations. It is driven entirely by calls from its host; it
    /// starts no work of its own.
    /// </summary>
    public class ucOperationPGResult : BaseXtraUserControl
    {
        #region Constant

        private const int C_NameColumn_EnableValid_ImgIndex = 3;
        private const int C_NameColumn_EnableInvalid_ImgIndex = 2;
        private const int C_NameColumn_DisableValid_ImgIndex = 1;
        private const int C_NameColumn_DisableInvalid_ImgIndex = 0;
        private const int C_NameColumn_EnableError = 4;
        private const int C_NameColumn_DisableError = 5;
        private const int C_Indent = 24;
        private const int C_NameColumn_ImgBounds = 18;
        private const int C_HideDetails = 0;
        private const int C_ShowDetails = 1;
        private const int C_Complete = 2;
        private const int C_Abort = 3;
        private const string C_Passed = "Passed";
        private const string C_Failed = "Failed";
        private const string C_Error = "Error";
        private const int C_PassImgIndex = 2;
        private const int C_FailedImgIndex = 3;
        
        private const string C_Migrate = "Migrated";
        private const string C_Export = "Exported";
        private const string C_Import = "Imported";

        public const string C_Layout_File_OperationPGResult_Migrate = "OperationPGResultMigrate.xml";
        public const string C_Layout_File_OperationPGResult_Import = "OperationPGResultImport.xml";
        public const string C_Layout_File_OperationPGResult_Export = "OperationPGResultExport.xml";

        public const string C_Layout_File_OperationPGResult_Validate = "OperationPGResultValidateGrid.xml";
        public const string C_Layout_File_OperationPGResult_Enable = "OperationPGResultEnableGrid.xml";
        public const string C_Layout_File_OperationPGResult_Disable = "OperationPGResultDisableGrid.xml";
        public const string C_Layout_File_OperationPGResult_Delete = "OperationPGResultDeleteGrid.xml";
        #endregion
        
        #region Private Variable

        Quest.Tuning.SQLSvr.SQLLab.ucScenarioExplorerGrid.TGridStyle FGridStyle;
        StringFormat CustomDrawCellDrawStringFormat = new StringFormat();
        /// <summary>
        /// Decides whether UpdateHeader uses the skip or the replace summary template for migrate
        /// and import. Any other value leaves the summary text unchanged for those actions.
        /// </summary>
        TActionForExistPGS FPlanGuideStatus;
        /// <summary>
        /// The same list the grid is bound to, assigned in SetDataSource. While it is null,
        /// MouseMove never shows the hand cursor.
        /// </summary>
        BindingList<PlanGuide> FCurrentPlanGuides;
        /// <summary>
        /// Starts as Migrate until SetCurrentAction is called. UpdateHeader switches on it to
        /// choose the summary text.
        /// </summary>
        TAction FCurrentAction = TAction.Migrate;
        /// <summary>
        /// Last maximum given to the progress bar. It starts at 0, so the first nonzero total
        /// always counts as a change.
        /// </summary>
        int FProcessMaxValue;
        /// <summary>
        /// Becomes true when a new progress maximum arrives and false when the bar reaches that
        /// maximum; read and written through AnyJobInProcess.
        /// </summary>
        bool FAnyJobInProcess;
        #endregion

        #region Controls
        private System.ComponentModel.IContainer components;
        private DevExpress.XtraEditors.PanelControl panDock;
        private Quest.Tuning.Common.DevExpressRichTextEdit lblProcessInfor;
        private DevExpress.XtraEditors.PanelControl panResultGrid;
        private Quest.Tuning.Common.DevExpressGridControl grdConResult;
        private Quest.Tuning.Common.DevExpressAdvBandedGridView grdViewResult;
        private DevExpress.XtraGrid.Views.BandedGrid.BandedGridColumn grdcolName;
        private DevExpress.XtraGrid.Views.BandedGrid.BandedGridColumn grdcolStatus;
        private DevExpress.XtraGrid.Views.BandedGrid.GridBand gridBand1;
        private System.Windows.Forms.ImageList imgs;
        private DevExpress.XtraEditors.PanelControl panProcess;
        private DevExpress.XtraGrid.Views.BandedGrid.BandedGridColumn grdcolMessage;
        private DevExpress.XtraGrid.Views.BandedGrid.BandedGridColumn grdcolScript;
        private DevExpress.XtraEditors.Repository.RepositoryItemPictureEdit repositoryItemPictureEdit1;
        private DevExpress.XtraGrid.Views.BandedGrid.BandedGridColumn grdID;
        private Quest.Tuning.Common.DevExpressPopupContainerControl PGScriptPopupContainer;
        private Quest.Tuning.Common.SQLTextEditorCtrl PGScript;
        private DevExpress.XtraEditors.Repository.RepositoryItemPopupContainerEdit PGScriptrepositoryItemPopupContainerEdit;
        private DevExpress.XtraBars.BarManager pgResultManager;
        private DevExpress.XtraBars.BarDockControl barDockControlTop;
        private DevExpress.XtraBars.BarDockControl barDockControlBottom;
        private DevExpress.XtraBars.BarDockControl barDockControlLeft;
        private DevExpress.XtraBars.BarDockControl barDockControlRight;
        private DevExpress.XtraBars.PopupMenu pgResultPopup;
        private Quest.Tuning.Common.DevExpressPopupContainerControl ppcStatus;
        private DevExpress.Utils.ToolTipController hintsPopup;
        private DevExpress.XtraEditors.ProgressBarControl prgProcess;
        private DevExpress.Utils.ImageCollection imgBar;
        private DevExpress.XtraEditors.LabelControl lblMessage;
        #endregion

        #region Initialize Component
        public ucOperationPGResult()
        {
            // InitFieldName has to run after InitializeComponent, because the designer code sets
            // each column's FieldName to the column's own name and those values are overwritten
            // here.
            InitializeComponent();
            InitFieldName();
            CustomFontUtil.Subscribe(CustomFontUserType.ObjectExplorer, this.grdViewResult);
        }
        #endregion

        private void viewResult_CustomUnboundColumnData(object sender, CustomColumnDataEventArgs e) { }

        /// <summary>
        /// Bind Column to fieldNmae
        /// </summary>
        private void InitFieldName()
        {
            // Rebinds the columns to the row properties the grid reads from each PlanGuide:
            // Message, Name, PlanGuideScript, Status and ID.
            this.grdcolMessage.FieldName = "Message";
            this.grdcolName.FieldName = "Name";
            this.grdcolScript.FieldName = "PlanGuideScript";
            this.grdcolStatus.FieldName = "Status";
            this.grdID.FieldName = "ID";
        }

        #region public Function
        //Mark current action by Migrate, EnablePG, DisablePG, Delete, DeleteAll
        public void SetCurrentAction(TAction aAction)
        { 
            // The action is stored before the columns are adjusted. Call this before UpdateHeader,
            // which chooses its text from the stored action.
            FCurrentAction = aAction;
            HideColumnExceptNameMessage(aAction);
        }
        //Set Plan Guide Status 
        public void SetPlanGuideStatus(TActionForExistPGS aStatus)
        {
            // Only Skip and Replace are handled by UpdateHeader's migrate and import branches.
            FPlanGuideStatus = aStatus;
        }
        public bool AnyJobInProcess
        {
            get { return FAnyJobInProcess; }
            set { FAnyJobInProcess = value; }
        }
        //Hide Columns
        public void HideColumnExceptNameMessage(TAction aAction)
        {
            // For validate, enable, disable and delete only Name and Message stay visible.
            // Migrate, import, export, script and session actions keep the designer layout.
            switch (aAction)
            {
                case TAction.EnablePG :
                case TAction.EnableAllPG :
                case TAction.DisablePG :
                case TAction.DisableAllPG :
                case TAction.DeleteAllPG :
                case TAction.DeletePG:
                case TAction.ValidateAllPG:
                case TAction.ValidatePG:
                    // The script column is disposed rather than hidden, so on this control
                    // instance it is not brought back by a later action.
                    grdcolScript.Dispose();
                    // The status column is rebound to IsEnable and then hidden from both the grid
                    // and the customization form.
                    grdcolStatus.FieldName = "IsEnable";
                    grdcolStatus.Visible = false;
                    grdcolStatus.OptionsColumn.ShowInCustomizationForm = false;
                    grdcolName.Width = 90;
                    // Message takes the remaining width. For example, at the designer width of 621
                    // the name column gets 90 and the message column gets 531.
                    grdcolMessage.Width = this.Width - grdcolName.Width;
                    break;
                case TAction.Migrate :
                case TAction.MigrateAll :
                case TAction.Import :
                case TAction.Export :
                case TAction.ExportAll :
                case TAction.GetPlanGuideDLLScript:
                case TAction.ModifySession:
                    break;
                default:
                    break;
            }
        }
        //Set Process Max Value
        public void SetProcessMaxValue(int aValue)
        {
            // Nothing happens when the total is unchanged. Repeated UpdateHeader calls with the
            // same total therefore do not set the job flag back to true after the bar has
            // finished.
            if (FProcessMaxValue != aValue)
            {
                FAnyJobInProcess = true;  
                this.FProcessMaxValue = aValue;
                prgProcess.Properties.Maximum = aValue;
            }
        }

        //Upadte header message when finished the job
        public void UpdateHeader(PlanGuideResult aResult)
        {
            // The total becomes the bar maximum (see SetProcessMaxValue), and only Passed moves
            // the position, so failed items never advance the bar.
            SetProcessMaxValue(aResult.TotalPlanGuide); 

            this.prgProcess.Position = aResult.Passed;
            // The bar hides and the job is marked done only when Passed equals a nonzero total.
            // With total 5 and passed 5 it hides; with passed 4 and failed 1 it stays visible. The
            // zero check keeps an empty run, whose position 0 equals maximum 0, from hiding the
            // bar at once.
            if ((FProcessMaxValue != 0) && (FProcessMaxValue == prgProcess.Position))
            {
                this.prgProcess.Hide();
                FAnyJobInProcess = false; 
            }

            // Refresh repaints the bar at once instead of waiting for the next paint cycle.
            this.prgProcess.Refresh();

            // Migrate and import write their label into aResult.Header and then choose a template
            // by FPlanGuideStatus. A Backup of -1 selects the shorter template, which has no
            // backup count argument.
            switch (FCurrentAction)
            {
                case TAction.Migrate :
                case TAction.MigrateAll :
                    aResult.Header = C_Migrate;
                    if (FPlanGuideStatus == TActionForExistPGS.Skip)
                    {
                        if (aResult.Backup != -1)
                        {
                            this.lblProcessInfor.Rtf = DevExpressRichTextEdit.RtfFormat(rsString.RtfPlanGuideSkipBackup, new object[] { aResult.Header, aResult.Passed, aResult.Failed,
                                           aResult.Skipped, aResult.Backup });
                        }
                        else
                        {
                            this.lblProcessInfor.Rtf = DevExpressRichTextEdit.RtfFormat(rsString.RtfPlanGuideSkipp, new object[] { aResult.Header, aResult.Passed,
                                                   aResult.Failed, aResult.Skipped });
                        }
                    }
                    else if (FPlanGuideStatus == TActionForExistPGS.Replace)
                    {
                        if (aResult.Backup != -1)
                        {
                            this.lblProcessInfor.Rtf = DevExpressRichTextEdit.RtfFormat(rsString.RtfPlanGuideReplaceBackup, new object[] { aResult.Header, aResult.Passed, aResult.Failed,
                                           aResult.Replaced, aResult.Backup });
                        }
                        else
                        {
                            this.lblProcessInfor.Rtf = DevExpressRichTextEdit.RtfFormat(rsString.RtfPlanGuideReplace, new object[] { aResult.Header, aResult.Passed,
                                                   aResult.Failed, aResult.Replaced });
                        }
                    }
                    break;
                case TAction.Import :
                    aResult.Header = C_Import;
                    if (FPlanGuideStatus == TActionForExistPGS.Skip)
                    {
                        if (aResult.Backup != -1)
                        {
                            this.lblProcessInfor.Rtf = DevExpressRichTextEdit.RtfFormat(rsString.RtfPlanGuideSkipBackup, new object[] { aResult.Header, aResult.Passed, aResult.Failed,
                                           aResult.Skipped, aResult.Backup });
                        }
                        else
                        {
                            this.lblProcessInfor.Rtf = DevExpressRichTextEdit.RtfFormat(rsString.RtfPlanGuideSkipp, new object[] { aResult.Header, aResult.Passed,
                                                   aResult.Failed, aResult.Skipped });
                        }
                    }
                    else if (FPlanGuideStatus == TActionForExistPGS.Replace)
                    {
                        if (aResult.Backup != -1)
                        {
                            this.lblProcessInfor.Rtf = DevExpressRichTextEdit.RtfFormat(rsString.RtfPlanGuideReplaceBackup, new object[] { aResult.Header, aResult.Passed, aResult.Failed,
                                           aResult.Replaced, aResult.Backup });
                        }
                        else
                        {
                            this.lblProcessInfor.Rtf = DevExpressRichTextEdit.RtfFormat(rsString.RtfPlanGuideReplace, new object[] { aResult.Header, aResult.Passed,
                                                   aResult.Failed, aResult.Replaced });
                        }
                    }
                    break; ;
                case TAction.Export :
                case TAction.ExportAll :
                    aResult.Header = C_Export;
                    // The export summary takes only the header and the passed count.
                    this.lblProcessInfor.Rtf = DevExpressRichTextEdit.RtfFormat(rsString.RtfPlanGuideExport, new object[] { aResult.Header, aResult.Passed });
                    break;
                 case TAction.ValidateAllPG :
                case TAction.ValidatePG :

                    // This branch and the three below pass total, passed and total minus passed as
                    // the failure count; for example, total 8 and passed 6 give 8, 6, 2. These
                    // branches do not set aResult.Header.
                    this.lblProcessInfor.Rtf = DevExpressRichTextEdit.RtfFormat(rsString.ValidateHeaderMessage, new object[] { aResult.TotalPlanGuide, aResult.Passed, (aResult.TotalPlanGuide - aResult.Passed) });
                    break;

                case TAction.EnablePG :
                case TAction.EnableAllPG :

                    this.lblProcessInfor.Rtf = DevExpressRichTextEdit.RtfFormat(rsString.EnableHeaderMessage, new object[] { aResult.TotalPlanGuide, aResult.Passed, (aResult.TotalPlanGuide - aResult.Passed) });
                    break;

                case TAction.DisablePG :
                case TAction.DisableAllPG :

                    this.lblProcessInfor.Rtf = DevExpressRichTextEdit.RtfFormat(rsString.DisableHeaderMessage, new object[] { aResult.TotalPlanGuide, aResult.Passed, (aResult.TotalPlanGuide - aResult.Passed) });
                    break;
                case TAction.DeleteAllPG :
                case TAction.DeletePG :
                    this.lblProcessInfor.Rtf = DevExpressRichTextEdit.RtfFormat(rsString.DeleteHeaderMessage, new object[] { aResult.TotalPlanGuide, aResult.Passed, (aResult.TotalPlanGuide - aResult.Passed) });
                    break;
            }
        }
        public void SetDataSource(object aSource)
        {
            // The grid is bound before the cast, so a source that is not a BindingList<PlanGuide>
            // is already displayed when the cast throws InvalidCastException. A null source passes
            // the cast and leaves FCurrentPlanGuides null.
            this.grdConResult.DataSource = aSource;
            this.FCurrentPlanGuides = (BindingList<PlanGuide>)aSource;
        }
        private PlanGuide GetPlanGuideByID(string aID)
        {
            for (int i = 0; i < FCurrentPlanGuides.Count; i++)
            {
                if (FCurrentPlanGuides[i].ID == aID)
                {
                    return FCurrentPlanGuides[i];
                }
            }
            return null;
        }
        #endregion

        #region Private Function
        /// <summary>
        /// Changes only the text and colour drawn in a cell, never the bound data. Rows that are
        /// not PlanGuide objects, such as group rows, skip the status and message logic.
        /// </summary>
        private void grdViewResult_CustomDrawCell(object sender, RowCellCustomDrawEventArgs e)
        {
            PlanGuide tmpPlanGuide = null;
            tmpPlanGuide = grdViewResult.GetRow(e.RowHandle) as PlanGuide;
            if (tmpPlanGuide != null)
            {
                //Draw column "Status"
                if (e.Column == this.grdcolStatus)
                {
                    // All seven error statuses are shown as the single word Error. Every other
                    // status is shown by its enum name.
                    switch( tmpPlanGuide.Status )
                    { 
                        case TPlanGuideStatus.EnError :
                        case TPlanGuideStatus.DisError :
                        case TPlanGuideStatus.ValidError :
                        case TPlanGuideStatus.DelError :
                        case TPlanGuideStatus.ExpError :
                        case TPlanGuideStatus.ImpError :
                        case TPlanGuideStatus.MigError :
                            e.DisplayText = C_Error;
                            break;
                        default :
                            e.DisplayText = tmpPlanGuide.Status.ToString();
                            break;
                    }
                }

                //Draw column "Message"
                if (e.Column == this.grdcolMessage && !string.IsNullOrEmpty(tmpPlanGuide.Message))
                {
                    e.Appearance.ForeColor = Color.Blue;
                    e.DisplayText = rsString.ViewMessage;
                }

            }
            if (e.Column == this.grdcolScript)
            {
                // The script column is always blue, but its text is replaced only when the row has
                // a script.
                e.Appearance.ForeColor = Color.Blue;
                if (!String.IsNullOrEmpty(tmpPlanGuide.PlanGuideScript))
                {
                    e.DisplayText = rsString.viewPlanGuideScript;
                }
            }
        }
        #endregion

        #region Save & Load Layout
        public void SaveLayout(TAction aTAction)
        {
            // Only migrate, import and export have layout files here; for any other action nothing
            // is saved.
            switch (aTAction)
            {
                case TAction.Migrate :
                case TAction.MigrateAll :
                    SaveLoadLayout.SaveGridView( this.grdViewResult, C_Layout_File_OperationPGResult_Migrate);
                    break;
                case TAction.Import :
                    SaveLoadLayout.SaveGridView( this.grdViewResult, C_Layout_File_OperationPGResult_Import);
                    break;
                case TAction.Export :
                case TAction.ExportAll :
                    SaveLoadLayout.SaveGridView( this.grdViewResult, C_Layout_File_OperationPGResult_Export);
                    break;
            }
        }
        public void LoadLayout(TAction aTAction)
        {
            // Mirrors SaveLayout's file choice, passing rsLayout.ResourceManager along with the
            // file name. Other actions leave the current layout as it is.
            switch (aTAction)
            {
                case TAction.Migrate :
                case TAction.MigrateAll :
                    SaveLoadLayout.LoadGridView(rsLayout.ResourceManager, this.grdViewResult, C_Layout_File_OperationPGResult_Migrate);
                    break;
                case TAction.Import :
                    SaveLoadLayout.LoadGridView(rsLayout.ResourceManager, this.grdViewResult, C_Layout_File_OperationPGResult_Import);
                    break;
                case TAction.Export :
                case TAction.ExportAll :
                    SaveLoadLayout.LoadGridView(rsLayout.ResourceManager, this.grdViewResult, C_Layout_File_OperationPGResult_Export);
                    break;
            }
        }
        public static void ResetLayout()
        {
            // Deletes all seven layout files, including the validate, delete, disable and enable
            // files that SaveLayout and LoadLayout here never write.
            SaveLoadLayout.DeleteLayout(C_Layout_File_OperationPGResult_Migrate);
            SaveLoadLayout.DeleteLayout(C_Layout_File_OperationPGResult_Import);
            SaveLoadLayout.DeleteLayout(C_Layout_File_OperationPGResult_Export);
            SaveLoadLayout.DeleteLayout(C_Layout_File_OperationPGResult_Validate);
            SaveLoadLayout.DeleteLayout(C_Layout_File_OperationPGResult_Delete);
            SaveLoadLayout.DeleteLayout(C_Layout_File_OperationPGResult_Disable);
            SaveLoadLayout.DeleteLayout(C_Layout_File_OperationPGResult_Enable);
        }
        #endregion

        #region GridControl Events
        //Event to show grid menu
        private void grdViewResult_ShowGridMenu(object sender, GridMenuEventArgs e)
        {
            // Passes the current screen mouse position so the popup opens at the cursor.
            TCommonPopupActions.GridView.ShowGridMenu(grdViewResult, e, pgResultPopup, Control.MousePosition);
        }

        //Attach Popup Menu
        private void grdConResult_Load(object sender, EventArgs e)
        {
            // The popup menu is attached when the grid loads, so it is in place before the first
            // right click.
            TCommonPopupActions.GridView.AttachMenu(pgResultManager, pgResultPopup, grdViewResult);
        }

        //Mount Popup Menu as soon as your right click a node
        private void grdConResult_MouseDown(object sender, MouseEventArgs e)
        {
            GridView view = sender as GridView;
            // Hit info is computed in the grid view's coordinates from the mouse position of the
            // event.
            GridHitInfo hi = grdViewResult.CalcHitInfo(new Point(e.X, e.Y));
            if (e.Button == MouseButtons.Right)
            {
                // Only right clicks on a row open the menu; clicks elsewhere fall through to the
                // grid's default handling.
                if (hi.InRow)
                {
                    DXMouseEventArgs mouseArgs = DXMouseEventArgs.GetMouseArgs(e);
                    if (mouseArgs != null)
                    {
                        // Marking the DevExpress mouse event handled stops the grid from handling
                        // this click further after the menu has been shown here.
                        mouseArgs.Handled = true;
                    }
                    GridMenuEventArgs args = new GridMenuEventArgs(null, hi);
                    grdViewResult_ShowGridMenu(view, args);
                }
            }
        }

        //Check when a message for fail is clicked 
        //then show the messagecontainer
        private void grdViewResult_MouseUp(object sender, MouseEventArgs e)
        {
            if (e.Button == MouseButtons.Left)
            {
                GridHitInfo hi = grdViewResult.CalcHitInfo(new Point(e.X, e.Y));
                PlanGuide tmpItem = null;
                tmpItem = grdViewResult.GetRow(hi.RowHandle) as PlanGuide;
                string tmpScript = string.Empty;
                // Both popups require the focused row to be a data row. The message popup opens
                // only when the clicked row is a PlanGuide with a non-empty message; lblMessage
                // gets the full text and ppcStatus is shown at the clicked cell.
                if (hi.InRow && hi.Column == grdcolMessage && grdViewResult.IsDataRow(this.grdViewResult.FocusedRowHandle))
                {
                    if (tmpItem != null && !string.IsNullOrEmpty(tmpItem.Message))
                    {
                        this.lblMessage.Text = tmpItem.Message;

                        this.ppcStatus.Show(this.grdViewResult, hi.RowHandle, hi.Column);
                    }
                }
                else if (hi.InRow && hi.Column == grdcolScript && grdViewResult.IsDataRow(this.grdViewResult.FocusedRowHandle))
                {
                    tmpScript = tmpItem.PlanGuideScript;
                    if (tmpItem != null && !string.IsNullOrEmpty(tmpScript))
                    {
                        // The script is read from the focused row through the script column, a
                        // space is appended, and it is placed in the read-only editor before the
                        // popup opens at the clicked cell.
                        this.PGScript.SQLText = (string)this.grdViewResult.GetRowCellValue(this.grdViewResult.FocusedRowHandle, grdcolScript) + " ";
                        PGScriptPopupContainer.Show(this.grdViewResult, hi.RowHandle, hi.Column);
                    }
                }
            }
        }
        private void grdViewResult_MouseMove(object sender, MouseEventArgs e)
        {
            GridHitInfo hi = this.grdViewResult.CalcHitInfo(new Point(e.X, e.Y));
            // Negative row handles, which belong to group rows or to no row, are excluded before
            // any row is fetched.
            if (hi.InRow && (hi.Column == grdcolMessage || hi.Column == grdcolScript) && hi.RowHandle > -1)
            {
                PlanGuide tmpItem = null;
                tmpItem = grdViewResult.GetRow(hi.RowHandle) as PlanGuide;
                if (FCurrentPlanGuides != null && tmpItem != null)
                {
                    // The hand cursor appears under the same conditions in which a left click
                    // opens a popup: a non-empty message or script in that cell.
                    if (hi.Column == grdcolMessage && !string.IsNullOrEmpty(tmpItem.Message))
                    {
                        this.Cursor = Cursors.Hand;
                        return;
                    }
                    else if (hi.Column == grdcolScript && !string.IsNullOrEmpty(tmpItem.PlanGuideScript))
                    {
                        this.Cursor = Cursors.Hand;
                        return;
                    }
                }
            }
            // Any position that does not qualify, including any other column, resets the cursor.
            // This keeps the hand cursor from staying on after the mouse leaves a link cell.
            this.Cursor = Cursors.Default;
        }
        #endregion

        private void hintsPopup_GetActiveObjectInfo(object sender, ToolTipControllerGetActiveObjectInfoEventArgs e)
        {
        }

        protected override void Dispose(bool disposing)
        {
            // The components container owns the popups, image lists, bar manager, popup menu and
            // tooltip controller created with it in InitializeComponent, so disposing it releases
            // them together.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code
        /// <summary>
        /// The FieldName values set here are replaced by InitFieldName. The summary text and
        /// progress value set here show until the first UpdateHeader call.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ucOperationPGResult));
            this.panDock = new DevExpress.XtraEditors.PanelControl();
            this.ppcStatus = new Quest.Tuning.Common.DevExpressPopupContainerControl(this.components);
            this.panResultGrid = new DevExpress.XtraEditors.PanelControl();
            this.PGScriptPopupContainer = new Quest.Tuning.Common.DevExpressPopupContainerControl(this.components);
            this.PGScript = new Quest.Tuning.Common.SQLTextEditorCtrl();
            this.grdConResult = new Quest.Tuning.Common.DevExpressGridControl();
            this.grdViewResult = new Quest.Tuning.Common.DevExpressAdvBandedGridView();
            this.gridBand1 = new DevExpress.XtraGrid.Views.BandedGrid.GridBand();
            this.grdcolName = new DevExpress.XtraGrid.Views.BandedGrid.BandedGridColumn();
            this.grdcolStatus = new DevExpress.XtraGrid.Views.BandedGrid.BandedGridColumn();
            this.grdcolMessage = new DevExpress.XtraGrid.Views.BandedGrid.BandedGridColumn();
            this.grdcolScript = new DevExpress.XtraGrid.Views.BandedGrid.BandedGridColumn();
            this.grdID = new DevExpress.XtraGrid.Views.BandedGrid.BandedGridColumn();
            this.imgs = new System.Windows.Forms.ImageList(this.components);
            this.repositoryItemPictureEdit1 = new DevExpress.XtraEditors.Repository.RepositoryItemPictureEdit();
            this.PGScriptrepositoryItemPopupContainerEdit = new DevExpress.XtraEditors.Repository.RepositoryItemPopupContainerEdit();
            this.hintsPopup = new DevExpress.Utils.ToolTipController(this.components);
            this.panProcess = new DevExpress.XtraEditors.PanelControl();
            this.lblProcessInfor = new Quest.Tuning.Common.DevExpressRichTextEdit();
            this.prgProcess = new DevExpress.XtraEditors.ProgressBarControl();
            this.pgResultManager = new DevExpress.XtraBars.BarManager(this.components);
            this.barDockControlTop = new DevExpress.XtraBars.BarDockControl();
            this.barDockControlBottom = new DevExpress.XtraBars.BarDockControl();
            this.barDockControlLeft = new DevExpress.XtraBars.BarDockControl();
            this.barDockControlRight = new DevExpress.XtraBars.BarDockControl();
            this.pgResultPopup = new DevExpress.XtraBars.PopupMenu(this.components);
            this.imgBar = new DevExpress.Utils.ImageCollection(this.components);
            this.lblMessage = new DevExpress.XtraEditors.LabelControl();
            ((System.ComponentModel.ISupportInitialize)(this.panDock)).BeginInit();
            this.panDock.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.ppcStatus)).BeginInit();
            this.ppcStatus.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.panResultGrid)).BeginInit();
            this.panResultGrid.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.PGScriptPopupContainer)).BeginInit();
            this.PGScriptPopupContainer.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.grdConResult)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.grdViewResult)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemPictureEdit1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.PGScriptrepositoryItemPopupContainerEdit)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.panProcess)).BeginInit();
            this.panProcess.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.prgProcess.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pgResultManager)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pgResultPopup)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.imgBar)).BeginInit();
            this.SuspendLayout();
            // 
            // panDock
            // 
            this.panDock.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            this.panDock.Controls.Add(this.ppcStatus);
            this.panDock.Controls.Add(this.panResultGrid);
            this.panDock.Controls.Add(this.panProcess);
            this.panDock.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panDock.Location = new System.Drawing.Point(0, 0);
            this.panDock.Name = "panDock";
            this.panDock.Padding = new System.Windows.Forms.Padding(8, 8, 8, 0);
            this.panDock.Size = new System.Drawing.Size(621, 411);
            this.panDock.TabIndex = 0;
            // 
            // ppcStatus
            // 
            this.ppcStatus.Appearance.BackColor = System.Drawing.Color.AliceBlue;
            this.ppcStatus.Appearance.Options.UseBackColor = true;
            this.ppcStatus.Controls.Add(this.lblMessage);
            this.ppcStatus.Location = new System.Drawing.Point(8, 76);
            this.ppcStatus.LookAndFeel.Style = DevExpress.LookAndFeel.LookAndFeelStyle.Flat;
            this.ppcStatus.LookAndFeel.UseDefaultLookAndFeel = false;
            this.ppcStatus.MinimumSize = new System.Drawing.Size(150, 40);
            this.ppcStatus.Name = "ppcStatus";
            this.ppcStatus.Padding = new System.Windows.Forms.Padding(10);
            this.ppcStatus.Size = new System.Drawing.Size(284, 182);
            this.ppcStatus.TabIndex = 28;
            // 
            // panResultGrid
            // 
            this.panResultGrid.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            this.panResultGrid.Controls.Add(this.PGScriptPopupContainer);
            this.panResultGrid.Controls.Add(this.grdConResult);
            this.panResultGrid.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panResultGrid.Location = new System.Drawing.Point(8, 8);
            this.panResultGrid.Name = "panResultGrid";
            this.panResultGrid.Size = new System.Drawing.Size(605, 361);
            this.panResultGrid.TabIndex = 2;
            // 
            // PGScriptPopupContainer
            // 
            this.PGScriptPopupContainer.AutoSize = true;
            this.PGScriptPopupContainer.Controls.Add(this.PGScript);
            this.PGScriptPopupContainer.Location = new System.Drawing.Point(3, 40);
            this.PGScriptPopupContainer.Name = "PGScriptPopupContainer";
            this.PGScriptPopupContainer.Size = new System.Drawing.Size(300, 200);
            this.PGScriptPopupContainer.TabIndex = 1;
            // 
            // PGScript
            // 
            this.PGScript.Appearance.BackColor = System.Drawing.Color.Transparent;
            this.PGScript.Appearance.Options.UseBackColor = true;
            this.PGScript.Dock = System.Windows.Forms.DockStyle.Fill;
            this.PGScript.Location = new System.Drawing.Point(0, 0);
            this.PGScript.Modified = false;
            this.PGScript.Name = "PGScript";
            this.PGScript.ReadOnly = true;
            this.PGScript.ShowMenuBar = false;
            this.PGScript.ShowOpenInSQLInspectorMenuItem = false;
            this.PGScript.ShowOptimizeBatchMenuItem = false;
            this.PGScript.ShowOptimizeGroupMenuItem = false;
            this.PGScript.ShowOptimizeInQueueBtn = false;
            this.PGScript.ShowOptimizeInSQLabBtn = false;
            this.PGScript.ShowSavetoRepositoryBtn = false;
            this.PGScript.ShowToolBar = false;
            this.PGScript.Size = new System.Drawing.Size(300, 200);
            this.PGScript.SQLText = "";
            this.PGScript.TabIndex = 0;
            this.PGScript.WordWap = ActiproSoftware.SyntaxEditor.WordWrapType.Token;
            this.PGScript.WordWapVisibility = DevExpress.XtraBars.BarItemVisibility.Always;
            // 
            // grdConResult
            // 
            this.grdConResult.Dock = System.Windows.Forms.DockStyle.Fill;
            this.grdConResult.Location = new System.Drawing.Point(0, 0);
            this.grdConResult.MainView = this.grdViewResult;
            this.grdConResult.Name = "grdConResult";
            this.grdConResult.RepositoryItems.AddRange(new DevExpress.XtraEditors.Repository.RepositoryItem[] {
            this.repositoryItemPictureEdit1,
            this.PGScriptrepositoryItemPopupContainerEdit});
            this.grdConResult.Size = new System.Drawing.Size(605, 361);
            this.grdConResult.TabIndex = 0;
            this.grdConResult.ToolTipController = this.hintsPopup;
            this.grdConResult.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] {
            this.grdViewResult});
            this.grdConResult.Load += new System.EventHandler(this.grdConResult_Load);
            this.grdConResult.MouseDown += new System.Windows.Forms.MouseEventHandler(this.grdConResult_MouseDown);
            // 
            // grdViewResult
            // 
            this.grdViewResult.Bands.AddRange(new DevExpress.XtraGrid.Views.BandedGrid.GridBand[] {
            this.gridBand1});
            this.grdViewResult.Columns.AddRange(new DevExpress.XtraGrid.Views.BandedGrid.BandedGridColumn[] {
            this.grdcolName,
            this.grdcolStatus,
            this.grdcolMessage,
            this.grdcolScript,
            this.grdID});
            this.grdViewResult.GridControl = this.grdConResult;
            this.grdViewResult.Images = this.imgs;
            this.grdViewResult.Name = "grdViewResult";
            this.grdViewResult.OptionsSelection.EnableAppearanceFocusedCell = false;
            this.grdViewResult.OptionsSelection.MultiSelect = true;
            this.grdViewResult.OptionsView.ShowBands = false;
            this.grdViewResult.CustomUnboundColumnData += new DevExpress.XtraGrid.Views.Base.CustomColumnDataEventHandler(this.viewResult_CustomUnboundColumnData);
            this.grdViewResult.CustomDrawCell += new DevExpress.XtraGrid.Views.Base.RowCellCustomDrawEventHandler(this.grdViewResult_CustomDrawCell);
            this.grdViewResult.MouseMove += new System.Windows.Forms.MouseEventHandler(this.grdViewResult_MouseMove);
            this.grdViewResult.MouseUp += new System.Windows.Forms.MouseEventHandler(this.grdViewResult_MouseUp);
            this.grdViewResult.ShowGridMenu += new DevExpress.XtraGrid.Views.Grid.GridMenuEventHandler(this.grdViewResult_ShowGridMenu);
            // 
            // gridBand1
            // 
            this.gridBand1.Caption = "gridBand1";
            this.gridBand1.Columns.Add(this.grdcolName);
            this.gridBand1.Columns.Add(this.grdcolStatus);
            this.gridBand1.Columns.Add(this.grdcolMessage);
            this.gridBand1.Columns.Add(this.grdcolScript);
            this.gridBand1.Name = "gridBand1";
            this.gridBand1.OptionsBand.ShowCaption = false;
            this.gridBand1.OptionsBand.ShowInCustomizationForm = false;
            this.gridBand1.Width = 450;
            // 
            // grdcolName
            // 
            this.grdcolName.AppearanceCell.Options.UseTextOptions = true;
            this.grdcolName.AppearanceCell.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Near;
            this.grdcolName.Caption = "Name";
            this.grdcolName.FieldName = "grdcolName";
            this.grdcolName.Name = "grdcolName";
            this.grdcolName.OptionsColumn.AllowFocus = false;
            this.grdcolName.UnboundType = DevExpress.Data.UnboundColumnType.String;
            this.grdcolName.Visible = true;
            this.grdcolName.Width = 112;
            // 
            // grdcolStatus
            // 
            this.grdcolStatus.AppearanceCell.Options.UseTextOptions = true;
            this.grdcolStatus.AppearanceCell.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Near;
            this.grdcolStatus.Caption = "Status";
            this.grdcolStatus.FieldName = "grdcolStatus";
            this.grdcolStatus.Name = "grdcolStatus";
            this.grdcolStatus.OptionsColumn.AllowFocus = false;
            this.grdcolStatus.UnboundType = DevExpress.Data.UnboundColumnType.String;
            this.grdcolStatus.Visible = true;
            this.grdcolStatus.Width = 112;
            // 
            // grdcolMessage
            // 
            this.grdcolMessage.AppearanceCell.Options.UseTextOptions = true;
            this.grdcolMessage.AppearanceCell.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Near;
            this.grdcolMessage.Caption = "Message";
            this.grdcolMessage.FieldName = "grdcolMessage";
            this.grdcolMessage.Name = "grdcolMessage";
            this.grdcolMessage.OptionsColumn.AllowFocus = false;
            this.grdcolMessage.UnboundType = DevExpress.Data.UnboundColumnType.String;
            this.grdcolMessage.Visible = true;
            this.grdcolMessage.Width = 112;
            // 
            // grdcolScript
            // 
            this.grdcolScript.AppearanceCell.Options.UseTextOptions = true;
            this.grdcolScript.AppearanceCell.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Near;
            this.grdcolScript.Caption = "Plan Guide Script";
            this.grdcolScript.FieldName = "grdcolScript";
            this.grdcolScript.Name = "grdcolScript";
            this.grdcolScript.OptionsColumn.AllowFocus = false;
            this.grdcolScript.UnboundType = DevExpress.Data.UnboundColumnType.String;
            this.grdcolScript.Visible = true;
            this.grdcolScript.Width = 114;
            // 
            // grdID
            // 
            this.grdID.AppearanceCell.Options.UseTextOptions = true;
            this.grdID.AppearanceCell.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Near;
            this.grdID.Caption = "ID";
            this.grdID.Name = "grdID";
            this.grdID.OptionsColumn.ShowInCustomizationForm = false;
            // 
            // imgs
            // 
            this.imgs.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imgs.ImageStream")));
            this.imgs.TransparentColor = System.Drawing.Color.Transparent;
            this.imgs.Images.SetKeyName(0, "qso_UpArrow.png");
            this.imgs.Images.SetKeyName(1, "qso_DownArrow.png");
            this.imgs.Images.SetKeyName(2, "qso_completed.png");
            this.imgs.Images.SetKeyName(3, "qso_error.png");
            // 
            // repositoryItemPictureEdit1
            // 
            this.repositoryItemPictureEdit1.Name = "repositoryItemPictureEdit1";
            this.repositoryItemPictureEdit1.NullText = " ";
            this.repositoryItemPictureEdit1.ReadOnly = true;
            // 
            // PGScriptrepositoryItemPopupContainerEdit
            // 
            this.PGScriptrepositoryItemPopupContainerEdit.AutoHeight = false;
            this.PGScriptrepositoryItemPopupContainerEdit.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.PGScriptrepositoryItemPopupContainerEdit.Name = "PGScriptrepositoryItemPopupContainerEdit";
            this.PGScriptrepositoryItemPopupContainerEdit.PopupControl = this.PGScriptPopupContainer;
            // 
            // hintsPopup
            // 
            this.hintsPopup.GetActiveObjectInfo += new DevExpress.Utils.ToolTipControllerGetActiveObjectInfoEventHandler(this.hintsPopup_GetActiveObjectInfo);
            // 
            // panProcess
            // 
            this.panProcess.AutoSize = true;
            this.panProcess.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            this.panProcess.Controls.Add(this.lblProcessInfor);
            this.panProcess.Controls.Add(this.prgProcess);
            this.panProcess.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.panProcess.Location = new System.Drawing.Point(8, 369);
            this.panProcess.Name = "panProcess";
            this.panProcess.Padding = new System.Windows.Forms.Padding(0, 6, 0, 0);
            this.panProcess.Size = new System.Drawing.Size(605, 42);
            this.panProcess.TabIndex = 4;
            // 
            // lblProcessInfor
            // 
            this.lblProcessInfor.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.lblProcessInfor.Cursor = System.Windows.Forms.Cursors.Default;
            this.lblProcessInfor.Dock = System.Windows.Forms.DockStyle.Top;
            this.lblProcessInfor.Location = new System.Drawing.Point(0, 6);
            this.lblProcessInfor.Name = "lblProcessInfor";
            this.lblProcessInfor.ReadOnly = true;
            this.lblProcessInfor.ScrollBars = System.Windows.Forms.RichTextBoxScrollBars.None;
            this.lblProcessInfor.Size = new System.Drawing.Size(605, 21);
            this.lblProcessInfor.TabIndex = 0;
            this.lblProcessInfor.Text = "Export Passed:0. Failed:1.";
            this.lblProcessInfor.Transparent = true;
            // 
            // prgProcess
            // 
            this.prgProcess.EditValue = 36;
            this.prgProcess.Location = new System.Drawing.Point(0, 30);
            this.prgProcess.Margin = new System.Windows.Forms.Padding(3, 0, 3, 0);
            this.prgProcess.Name = "prgProcess";
            this.prgProcess.Properties.LookAndFeel.SkinName = "Black";
            this.prgProcess.Properties.LookAndFeel.UseDefaultLookAndFeel = false;
            this.prgProcess.Properties.ShowTitle = true;
            this.prgProcess.Size = new System.Drawing.Size(95, 12);
            this.prgProcess.TabIndex = 1;
            // 
            // pgResultManager
            // 
            this.pgResultManager.DockControls.Add(this.barDockControlTop);
            this.pgResultManager.DockControls.Add(this.barDockControlBottom);
            this.pgResultManager.DockControls.Add(this.barDockControlLeft);
            this.pgResultManager.DockControls.Add(this.barDockControlRight);
            this.pgResultManager.Form = this;
            this.pgResultManager.MaxItemId = 0;
            // 
            // barDockControlTop
            // 
            this.barDockControlTop.CausesValidation = false;
            this.barDockControlTop.Dock = System.Windows.Forms.DockStyle.Top;
            this.barDockControlTop.Location = new System.Drawing.Point(0, 0);
            this.barDockControlTop.Size = new System.Drawing.Size(621, 0);
            // 
            // barDockControlBottom
            // 
            this.barDockControlBottom.CausesValidation = false;
            this.barDockControlBottom.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.barDockControlBottom.Location = new System.Drawing.Point(0, 411);
            this.barDockControlBottom.Size = new System.Drawing.Size(621, 0);
            // 
            // barDockControlLeft
            // 
            this.barDockControlLeft.CausesValidation = false;
            this.barDockControlLeft.Dock = System.Windows.Forms.DockStyle.Left;
            this.barDockControlLeft.Location = new System.Drawing.Point(0, 0);
            this.barDockControlLeft.Size = new System.Drawing.Size(0, 411);
            // 
            // barDockControlRight
            // 
            this.barDockControlRight.CausesValidation = false;
            this.barDockControlRight.Dock = System.Windows.Forms.DockStyle.Right;
            this.barDockControlRight.Location = new System.Drawing.Point(621, 0);
            this.barDockControlRight.Size = new System.Drawing.Size(0, 411);
            // 
            // pgResultPopup
            // 
            this.pgResultPopup.Manager = this.pgResultManager;
            this.pgResultPopup.Name = "pgResultPopup";
            // 
            // imgBar
            // 
            this.imgBar.ImageStream = ((DevExpress.Utils.ImageCollectionStreamer)(resources.GetObject("imgBar.ImageStream")));
            this.imgBar.TransparentColor = System.Drawing.Color.Transparent;
            this.imgBar.Images.SetKeyName(0, "PG-DisabledAndInvalid.png");
            this.imgBar.Images.SetKeyName(1, "PG-DisabledAndValid.png");
            this.imgBar.Images.SetKeyName(2, "PG-EnabledAndInvalid.png");
            this.imgBar.Images.SetKeyName(3, "PG-EnabledAndValid.png");
            this.imgBar.Images.SetKeyName(4, "qso_plan_guide_validate_error.png");
            this.imgBar.Images.SetKeyName(5, "qso_disablevalidate_error.png");
            // 
            // lblMessage
            // 
            this.lblMessage.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.Vertical;
            this.lblMessage.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            this.lblMessage.Dock = System.Windows.Forms.DockStyle.Top;
            this.lblMessage.Location = new System.Drawing.Point(10, 10);
            this.lblMessage.Name = "lblMessage";
            this.lblMessage.Size = new System.Drawing.Size(264, 0);
            this.lblMessage.TabIndex = 0;
            // 
            // ucOperationPGResult
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.panDock);
            this.Controls.Add(this.barDockControlLeft);
            this.Controls.Add(this.barDockControlRight);
            this.Controls.Add(this.barDockControlBottom);
            this.Controls.Add(this.barDockControlTop);
            this.Name = "ucOperationPGResult";
            this.Size = new System.Drawing.Size(621, 411);
            ((System.ComponentModel.ISupportInitialize)(this.panDock)).EndInit();
            this.panDock.ResumeLayout(false);
            this.panDock.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.ppcStatus)).EndInit();
            this.ppcStatus.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.panResultGrid)).EndInit();
            this.panResultGrid.ResumeLayout(false);
            this.panResultGrid.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.PGScriptPopupContainer)).EndInit();
            this.PGScriptPopupContainer.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.grdConResult)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.grdViewResult)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemPictureEdit1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.PGScriptrepositoryItemPopupContainerEdit)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.panProcess)).EndInit();
            this.panProcess.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.prgProcess.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pgResultManager)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pgResultPopup)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.imgBar)).EndInit();
            this.ResumeLayout(false);
        }
        #endregion
    }
}
