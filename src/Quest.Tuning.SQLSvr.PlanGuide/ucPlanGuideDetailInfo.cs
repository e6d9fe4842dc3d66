/*
 * Shows one plan guide's properties as fixed name/value rows in a tree list, and lets the user
 * open more detail from three of those rows. The constructor creates the rows once, and
 * UpdatePlanGuideInfomation fills them and keeps the object in FCurrentPlanGuide for the click
 * handlers. CustomDrawNodeCell draws the scope rows with an ellipsis and an icon at the right
 * edge, and draws the message row in blue. MouseMove and MouseClick hit-test that same right-edge
 * strip, imgWidth pixels wide. A click there opens a syntax viewer, and a click on the message row
 * opens a popup grid of the guide's messages.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.Resources;
using DevExpress.XtraTreeList.Nodes;
using Quest.Tuning.Common;
using Quest.Tuning.SQLSvr.Common;
using Quest.Tuning.SQLSvr.PlanGuide.Preferences;
using DevExpress.XtraEditors;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Base;
using DevExpress.XtraBars;
using DevExpress.XtraTreeList;

namespace Quest.Tuning.SQLSvr.PlanGuide
{
    public partial class ucPlanGuideDetailInfo : BaseXtraUserControl
    {
        #region Fieldnames - const

        /// <summary>
        /// Captions shown in the name column, one per row; C_MESSAGE is also the field name of the
        /// popup grid's message column.
        /// </summary>
        private const string C_PLANGUIDE_ID = "ID";
        private const string C_PLANGUIDE_NAME = "Name";
        private const string C_PLANGUIDE_QUERTTEXT = "Query Text";
        private const string C_SCOPE_OBJECTNAME = "Scope Object Name";
        private const string C_ENABLE = "Enabled";
        private const string C_MESSAGE = "Message";
        private const string C_PLANGUIDE_PARAMETERS = "Parameters";
        private const string C_SCOPE_BATCH = "Scope Batch";
        private const string C_SCOPE_Type = "Scope Type";
        private const string C_ISVALIDE = "Valid/Invalid";
        private const string C_PLANGUIDE_HINTS = "Hints";
        private const string C_PLANGUIDE_CREATE_DATE = "Create Date";
        private const string C_PLANGUIDE_MODIFY_DATE = "Modify Date";

        /// <summary>
        /// File name under which the tree list layout is saved, loaded and deleted.
        /// </summary>
        private const string C_PlanGuide_Info_Layout = @"ManagePGInfoTreeList.xml";
        /// <summary>
        /// Layout file name given to the message popup container in the constructor.
        /// </summary>
        private const string C_PopContainMessageLayout = @"PlanGuideDetailInfo_TreeListMessagePopup";
        /// <summary>
        /// Index into imgBar of the icon drawn beside error messages in the popup grid; index 0 is
        /// the icon drawn in the scope rows.
        /// </summary>
        private const int C_ImgIndex_ErrorMessage = 1;
        /// <summary>
        /// Suffix drawn after scope or message text that is too wide for its cell.
        /// </summary>
        private const string C_EndEllipsis = "...";
        #endregion

        #region Define Nodes

        /// <summary>
        /// References to each row, kept so that update, clear, drawing and hit tests can find a row
        /// by identity rather than by position.
        /// </summary>
        TreeListNode IDNode;
        TreeListNode NameNode;
        TreeListNode QueryNode;
        TreeListNode ScopeObjectNameNode;
        TreeListNode EnableNode;
        TreeListNode MessageNode;
        TreeListNode ParamettersNode;
        TreeListNode ScopeBatchNode;
        TreeListNode ScopeTypeNode;
        TreeListNode ValideNode;
        TreeListNode HintsNode;
        TreeListNode CreateNode;
        TreeListNode ModifyNode;

        #endregion
        #region Definition variables

        /// <summary>
        /// Stays null until the first UpdatePlanGuideInfomation; only RefleshPlanGuideMessage
        /// checks for null before using it.
        /// </summary>
        PlanGuide FCurrentPlanGuide = null;

        /// <summary>
        /// Replaced in the constructor by the preference colour at run time, and again whenever the
        /// preference raises ChangeColor.
        /// </summary>
        Color FHighlightBackColor = Color.Green;//because in the original design is green
        /// <summary>
        /// Passed to every syntax viewer this control opens; it can only be set through the
        /// write-only HightLightSQL property.
        /// </summary>
        private string FHightLightSQL = null;
        // Event
        public event TGeneralProcEngine OnAction;
        /// <summary>
        /// Width reserved at the right of a value cell for the icon: the image width plus 6, so a
        /// 16-pixel image gives 22. It stays -1 in design mode.
        /// </summary>
        private int imgWidth = -1;
        /// <summary>
        /// Measured on the first draw that needs an ellipsis, then reused for all later draws.
        /// </summary>
        private int EllipsisWidth = -1;
        #endregion

        /// <summary>
        /// The tree list must exist before rows are appended, so InitializeComponent runs first;
        /// rows are added even in design mode, but the preference and menu wiring runs only at run
        /// time.
        /// </summary>
        public ucPlanGuideDetailInfo()
        {
            InitializeComponent();

            AddPlanGuideInformationNodes();
            if (!DesignMode)
            {
                // Hooks the empty popup menu to the tree list; MouseDown shows it on right-click.
                TCommonPopupActions.TreeList.AttachMenu(barManager, emptyPopup, treeListPGInfo);
                // Set the high light background color
                FHighlightBackColor = ucPreMgrPGOpt.StringToColor(TParaMgrPG.Instance.DefaultHightlightRGB);
                // Subscribing means a colour changed in the options takes effect for the next
                // viewer opened, with no reload.
                TParaMgrPG.Instance.ChangeColor += new TParaMgrPG.OptionChangeHightlightColor(SetBackColorHightlight);
                // Drawing and both mouse handlers use this value, so all three agree on where the
                // icon sits.
                imgWidth = imgBar.ImageSize.Width + 6;
                // Binds the popup grid columns by field name before any data source is assigned.
                InitFieldName();
                devExpressPopupContainemessage.EditLayout.LayoutFileName = C_PopContainMessageLayout;
            }
        }

        /// <summary>
        /// Write-only; the control only reads the value when it opens a viewer.
        /// </summary>
        public string HightLightSQL
        {
            set { FHightLightSQL = value; }
        }

        // Transfrom the data before show in grid filed 
        private string TransForm(string aOriginal)
        {
            // Trims the text and turns each CRLF into a tab, so multi-line SQL fits on one row;
            // for example "  SELECT 1\r\nFROM t " becomes "SELECT 1\tFROM t". A lone LF is kept as
            // it is.
            string tmpValue = "";
            if (aOriginal != null)
            {
                tmpValue = aOriginal.Trim();
                tmpValue = tmpValue.Replace("\r\n", "\t");
            }
            else
            {
                // A null input returns null, not an empty string.
                tmpValue = aOriginal;
            }

            return tmpValue;
        }
        
        //plan guide option window's high light background color
        private void SetBackColorHightlight(string aColorString)
        {
            // Handler for TParaMgrPG.ChangeColor; it only converts the string, so viewers already
            // open keep their colour.
            FHighlightBackColor = ucPreMgrPGOpt.StringToColor(aColorString);
        }
        #region LoadLayout, UpdatePlanGuideInfomation
        /// <summary>
        /// Appends thirteen top-level nodes (parent -1) in display order: Name, ID, Scope Type,
        /// Query Text, Scope Batch, Scope Object Name, Parameters, Hints, Enabled, Valid/Invalid,
        /// Message, Create Date, Modify Date. The first array item fills the name column and the
        /// value starts empty.
        /// </summary>
        private void AddPlanGuideInformationNodes()
        {
            //first create the root node since we need the node object in some places. After create the root do the expand.
            NameNode = treeListPGInfo.AppendNode(
                new object[] { C_PLANGUIDE_NAME, "", "" }, -1);
            IDNode = treeListPGInfo.AppendNode(
                new object[] { C_PLANGUIDE_ID, "", "" }, -1);
            ScopeTypeNode = treeListPGInfo.AppendNode(
                new object[] { C_SCOPE_Type, "", "" }, -1);

            QueryNode = treeListPGInfo.AppendNode(
                new object[] { C_PLANGUIDE_QUERTTEXT, "", "" }, -1);

            ScopeBatchNode = treeListPGInfo.AppendNode(
                new object[] { C_SCOPE_BATCH, "", "" }, -1);
            ScopeObjectNameNode = treeListPGInfo.AppendNode(
                new object[] { C_SCOPE_OBJECTNAME, "", "" }, -1);

            ParamettersNode = treeListPGInfo.AppendNode(
                new object[] { C_PLANGUIDE_PARAMETERS, "", "" }, -1);
            HintsNode = treeListPGInfo.AppendNode(
                new object[] { C_PLANGUIDE_HINTS, "", "" }, -1);
            EnableNode = treeListPGInfo.AppendNode(
              new object[] { C_ENABLE, "", "" }, -1);
            ValideNode = treeListPGInfo.AppendNode(
               new object[] { C_ISVALIDE, "", "" }, -1);
            MessageNode = treeListPGInfo.AppendNode(
                new object[] { C_MESSAGE, "", "" }, -1);
            CreateNode = treeListPGInfo.AppendNode(
                new object[] { C_PLANGUIDE_CREATE_DATE, "", "" }, -1);
            ModifyNode = treeListPGInfo.AppendNode(
                new object[] { C_PLANGUIDE_MODIFY_DATE, "", "" }, -1);
            // No node has children, so the rows show flat; ShowRoot and ShowButtons are also
            // turned off in the designer.
            treeListPGInfo.ExpandAll();
        }
        /// <summary>
        /// Init the column's field name
        /// </summary>
        private void InitFieldName()
        {
            // These names must match the properties of the items in MessageList; the descending
            // RowNum sort set in the designer depends on "RowNum". The icon column has no field
            // and is painted in gridViewMessage_CustomDrawCell.
            this.grdColMessageGrid.FieldName = C_MESSAGE;
            this.grdColStatusGrid.FieldName = "Status";
            this.grdColRowNumGrid.FieldName = "RowNum";
            this.gridColFormatGrid.FieldName = "FormatStyle";
        }

        internal void LoadLayout()
        {
             // Reads the saved layout through the rsLayout resource manager, under the same file
             // name that SaveLayout writes.
             SaveLoadLayout.LoadTreeList(rsLayout.ResourceManager, treeListPGInfo,C_PlanGuide_Info_Layout);
        }

        internal void SaveLayout()
        {
            // Persists column widths and other tree list layout under C_PlanGuide_Info_Layout.
            SaveLoadLayout.SaveTreeList(treeListPGInfo, C_PlanGuide_Info_Layout);
        }
        /// <summary>
        /// Reset the layout to default situation
        /// </summary>
        public static void ResetDefaultLayout()
        {
            // Static, so a reset can run without an instance; it deletes the same file that
            // LoadLayout reads.
            SaveLoadLayout.DeleteLayout(C_PlanGuide_Info_Layout);
        }
        #endregion

        #region UpdatePlanGuideInfomation
        /// <summary>
        /// Refflesh the plan guide's message after create obsolete/prune/prune getplanguide.
        /// Cause the message would be not valide if it is refflesh again using gridConrol.Refflesh(),
        /// So reload the required MassageGrid to reflect the newest value. 
        /// </summary>
        public void RefleshPlanGuideMessage()
        {
            // Rewrites only the Message row from the object already held, and does nothing before
            // the first update.
            if (FCurrentPlanGuide != null)
            {
                this.MessageNode.SetValue(treeColValue, FCurrentPlanGuide.Message);
            }
        }
        /// <summary>
        /// Update Plan guide's information
        /// </summary>
        /// <param name="pgObj"></param>
        public void UpdatePlanGuideInfomation(PlanGuide pgObj)
        {
            // pgObj is dereferenced straight away, so it must not be null. It becomes the object
            // that later clicks open.
            string TmpValideValue = string.Empty;
            string TmpEnableValue = string.Empty;
            FCurrentPlanGuide = pgObj;

            this.NameNode.SetValue(treeColValue, pgObj.Name);
            this.IDNode.SetValue(treeColValue, pgObj.ID);
            // Query text and scope batch are shown through TransForm, but the scope batch viewer
            // opened on click gets the untransformed FCurrentPlanGuide.ScopeBatch with its line
            // breaks.
            this.QueryNode.SetValue(treeColValue, TransForm(pgObj.QueryText));
            this.ScopeObjectNameNode.SetValue(treeColValue, pgObj.ScopeObjectName);
            //que_PlanGuide.Enable:True,False,None
            switch (pgObj.Enable)
            {
                case TPGEnabled.True:
                    TmpEnableValue = "True";
                    break;
                case TPGEnabled.False:
                    TmpEnableValue = "False";
                    break;
                // None and any other enum value both show "Unknow".
                case TPGEnabled.None:
                    TmpEnableValue = "Unknow";
                    break;
                default:
                    TmpEnableValue = "Unknow";
                    break;
            }
            this.EnableNode.SetValue(treeColValue, TmpEnableValue);
            this.MessageNode.SetValue(treeColValue, pgObj.Message);
            this.ParamettersNode.SetValue(treeColValue, pgObj.Parameters);
            this.ScopeBatchNode.SetValue(treeColValue, TransForm(pgObj.ScopeBatch));
            this.ScopeTypeNode.SetValue(treeColValue, pgObj.ScopeType);

            //que_PlanGuide.IsValid can be None.True,False,None
            switch (pgObj.IsValid)
            {
                case TPGEnabled.True:
                    TmpValideValue = "Valid";
                    break;
                case TPGEnabled.False:
                    TmpValideValue = "Invalid";
                    break;
                // As for Enabled, None and any unlisted value show "Unknow"; True and False map to
                // Valid and Invalid.
                case TPGEnabled.None:
                    TmpValideValue = "Unknow";
                    break;
                default:
                    TmpValideValue = "Unknow";
                    break;
            }

            this.ValideNode.SetValue(treeColValue, TmpValideValue);

            this.HintsNode.SetValue(treeColValue, pgObj.Hints);
            this.CreateNode.SetValue(treeColValue, pgObj.CreateDate);
            this.ModifyNode.SetValue(treeColValue, pgObj.ModifyDate);

        }
        /// <summary>
        /// Clear all details nodes value to ""
        /// </summary>
        public void ClearAllDetailMessage()
        {
            // FCurrentPlanGuide is left unchanged, but every value becomes empty, so the mouse
            // handlers, which require non-empty display text, ignore clicks until the next update.
            NameNode.SetValue(treeColValue, "");
            IDNode.SetValue(treeColValue, "");
            QueryNode.SetValue(treeColValue, "");
            ScopeObjectNameNode.SetValue(treeColValue, "");
            EnableNode.SetValue(treeColValue,"");
            MessageNode.SetValue(treeColValue, "");
            ParamettersNode.SetValue(treeColValue, "");
            ScopeBatchNode.SetValue(treeColValue, "");
            ScopeTypeNode.SetValue(treeColValue, "");
            ValideNode.SetValue(treeColValue, "");
            HintsNode.SetValue(treeColValue, "");
            CreateNode.SetValue(treeColValue, "");
            ModifyNode.SetValue(treeColValue, "");
        }
        #endregion

        #region Event Process Function
        #region MouseDown MouseMove MouseClick
        private void treeListPGInfo_MouseDown(object sender, MouseEventArgs e)
        {
            // Shows the menu only for a right-click on a cell, not on headers or empty space, at
            // the screen position of the mouse.
            TreeListHitInfo hitInfo = treeListPGInfo.CalcHitInfo(new Point(e.X, e.Y));
            if (e.Button == MouseButtons.Right && (hitInfo.HitInfoType == HitInfoType.Cell))
                TCommonPopupActions.TreeList.ShowPopupMenu(treeListPGInfo, emptyPopup, Control.MousePosition);
        }
        //http://www.devexpress.com/Support/Center/p/Q294656.aspx
        /// <summary>
        /// Gets the size of a string if it was drawn with a particular font
        /// </summary>
        /// <param name="aText">The text to measure</param>
        /// <param name="aFont">The font to measure it with</param>
        /// <returns>The size if it was drawn</returns>
        private Size GetTextSize(string aText, Graphics aGraphic, Font aFont)
        {
            //Measure the extent of the text
            SizeF lSizef = aGraphic.MeasureString(aText, aFont);
            //Convert it to a size
            Size lSize = new Size((Convert.ToInt32(Math.Round((decimal)lSizef.Width, MidpointRounding.AwayFromZero)) + 5), (Convert.ToInt32(Math.Round((decimal)lSizef.Height, MidpointRounding.AwayFromZero))));
            //Change this *5* to the width of the border and padding on the cell
            return lSize;
        }

        /// <summary>
        /// Only value cells of three rows are custom drawn; every other cell, and any empty scope
        /// cell, keeps default drawing.
        /// </summary>
        private void treeListPGInfo_CustomDrawNodeCell(object sender, CustomDrawNodeCellEventArgs e)
        {
            if (e.Column == treeColValue)
            {
                if ((e.Node == ScopeObjectNameNode) || (e.Node == ScopeBatchNode))
                {
                    // An empty cell gets no icon, which matches the mouse handlers skipping cells
                    // with empty display text.
                    if (!string.IsNullOrEmpty(e.CellText))
                    {
                        // Text starts 3 pixels in, and the rightmost imgWidth pixels are kept for
                        // the icon.
                        Rectangle lTextBounds = e.Bounds;
                        lTextBounds.X = lTextBounds.X + 3;
                        lTextBounds.Width = lTextBounds.Width - imgWidth;
                        // Measured with the tree list's font; GetTextSize adds 5 pixels for
                        // padding.
                        Size lsizeIn = GetTextSize(e.CellValue.ToString(), e.Graphics, treeListPGInfo.Font);//188 without ellipsis width
                        // The ellipsis appears only when the text overflows by more than 40
                        // pixels; for a 258-pixel text area, a 310-pixel string (310 > 298) gets
                        // one and a 290-pixel string does not.
                        if (lsizeIn.Width > lTextBounds.Width + 40)// 40 is the width of the ellipsis
                        {
                            if (EllipsisWidth == -1)
                            {
                                EllipsisWidth = GetTextSize(C_EndEllipsis, e.Graphics, treeListPGInfo.Font).Width;
                            }
                            lTextBounds.Width = lTextBounds.Width - EllipsisWidth;
                            e.Appearance.DrawString(e.Cache, e.CellValue.ToString(), lTextBounds);
                            // The ellipsis is drawn in the strip freed by shrinking the text
                            // rectangle, directly after the text.
                            lTextBounds.X = lTextBounds.X + lTextBounds.Width;
                            lTextBounds.Width = EllipsisWidth;
                            e.Appearance.DrawString(e.Cache, C_EndEllipsis, lTextBounds);
                            // Drawn at the far right of the cell, 2 pixels below its top, at the
                            // same spot the mouse handlers treat as the icon.
                            e.Graphics.DrawImageUnscaled(imgBar.Images[0], e.Bounds.X + e.Bounds.Width - imgWidth, e.Bounds.Y + 2);
                        }
                        else
                        {
                            e.Appearance.DrawString(e.Cache, e.CellValue.ToString(), lTextBounds);
                            e.Graphics.DrawImageUnscaled(imgBar.Images[0], e.Bounds.X + e.Bounds.Width - imgWidth, e.Bounds.Y + 2);
                        }
                       
                        // Without Handled the tree list would also draw its own text over this
                        // drawing.
                        e.Handled = true;
                    }
                }
                else if ((e.Node ==MessageNode))
                {
                    // Line breaks become tabs here too; the message row reserves no icon area, so
                    // the text may use the whole cell width.
                    string lMessageText = TransForm(e.CellValue.ToString());
                    if (!string.IsNullOrEmpty(lMessageText))
                    {
                        Rectangle lTextBounds = e.Bounds;
                        lTextBounds.X = lTextBounds.X + 3;
                        // Blue marks the row as clickable; the colour is set before DrawString so
                        // the message text uses it.
                        e.Appearance.ForeColor = Color.Blue;
                        Size lsizeIn = GetTextSize(lMessageText, e.Graphics, treeListPGInfo.Font);//188 without ellipsis width
                        if (lsizeIn.Width > lTextBounds.Width + 40)// 40 is the width of the ellipsis
                        {
                            if (EllipsisWidth == -1)
                            {
                                EllipsisWidth = GetTextSize(C_EndEllipsis, e.Graphics, treeListPGInfo.Font).Width;
                            }
                            lTextBounds.Width = lTextBounds.Width - EllipsisWidth;
                            e.Appearance.DrawString(e.Cache, lMessageText, lTextBounds);
                            lTextBounds.X = lTextBounds.X + lTextBounds.Width;
                            lTextBounds.Width = EllipsisWidth;
                            e.Appearance.DrawString(e.Cache, C_EndEllipsis, lTextBounds);
                        }
                        else
                        {
                            e.Appearance.DrawString(e.Cache, lMessageText, lTextBounds);
                        }
                        
                        e.Handled = true;
                    }
                }
            }

        }

    //devexp not support tooltip
    // http://www.devexpress.com/Support/Center/question/Details/T181129#8
    private void treeListPGInfo_MouseMove(object sender, MouseEventArgs e)
    {
        // The icon zone is the rightmost imgWidth pixels of the value cell, with both edges
        // included, the same area the draw handler paints.
        TreeListHitInfo hitInfo = treeListPGInfo.CalcHitInfo(new Point(e.X, e.Y));
        if (hitInfo.Node == null)
            return;
        if (hitInfo.Column == treeColValue && 
            !string.IsNullOrEmpty(hitInfo.Node.GetDisplayText(hitInfo.Column.AbsoluteIndex)))
        {
            if (hitInfo.MousePoint.X >= hitInfo.Bounds.X + hitInfo.Bounds.Width - imgWidth
                && hitInfo.MousePoint.X <= hitInfo.Bounds.X + hitInfo.Bounds.Width)// there is a Rectangle image 
            {
                // Only the two scope rows get the hand cursor and the hint; every other position
                // resets the cursor and hides the hint.
                if (hitInfo.Node == ScopeObjectNameNode || hitInfo.Node == ScopeBatchNode) // always  show 'view details' when mouser over the detail column
                {
                    this.Cursor = Cursors.Hand;
                    toolTipViewDetails.ShowHint("View Details");
                }
                else
                {
                    this.Cursor = Cursors.Default;
                    toolTipViewDetails.HideHint();
                }
            }
            else
            {
                this.Cursor = Cursors.Default;
                toolTipViewDetails.HideHint();
            }
        }
        else
        {
            this.Cursor = Cursors.Default;
            toolTipViewDetails.HideHint();
        }
    }

    private void treeListPGInfo_MouseClick(object sender, MouseEventArgs e)
    {
        // Returns early when the click is not on a row.
        TreeListHitInfo hitInfo = treeListPGInfo.CalcHitInfo(new Point(e.X, e.Y));
        
        if (hitInfo.Node == null)
        {
            return;
        }

        if (hitInfo.Column == treeColValue 
            && !string.IsNullOrEmpty(hitInfo.Node.GetDisplayText(hitInfo.Column.AbsoluteIndex)))
        {
            if (hitInfo.MousePoint.X >= hitInfo.Bounds.X + hitInfo.Bounds.Width - imgWidth
                && hitInfo.MousePoint.X <= hitInfo.Bounds.X + hitInfo.Bounds.Width)// there is a Rectangle image 
            {
                // Fetches the script through OnAction; if nothing is subscribed or the result is
                // null, no viewer opens.
                if (hitInfo.Node == ScopeObjectNameNode)
                {
                    PGSession tmpPGSession = null;
                    try
                    {
                        // The wait cursor covers the fetch, and the finally block restores it even
                        // if the fetch throws.
                        this.Cursor = Cursors.WaitCursor;
                        if (OnAction != null)
                        {
                            tmpPGSession = OnAction(TMgrPlanGuideUItoUIAction.PG_GetPlanGuideObjectDLLScript, FCurrentPlanGuide);
                        }
                        if (tmpPGSession != null)
                        {
                            using (frmSyntaxViewer viewWindow = new frmSyntaxViewer())
                            {
                                // Reset before the modal dialog so the wait cursor does not stay
                                // up while the viewer is open.
                                this.Cursor = Cursors.Default;
                                String tmpCaption = "DLL Script - " + FCurrentPlanGuide.ScopeObjectName;
                                // Shows the script of the first plan guide in the returned
                                // session.
                                viewWindow.InitBeforePopUp(
                                    FHighlightBackColor,
                                    FHightLightSQL,
                                    tmpPGSession.PlanGuides[0].ScopeObjectScript,
                                    tmpCaption);
                                //Hightlight lable's message
                                viewWindow.SetWarningMessage(string.Format(rsString.HighlighMessage, FCurrentPlanGuide.Name));
                                viewWindow.ShowDialog();
                            }
                        }
                       
          
                    }
                    finally
                    {
                        this.Cursor = Cursors.Default;
                    }
                }
                else if (hitInfo.Node == ScopeBatchNode)//view sql batch details
                {
                     // Needs no fetch: the batch text comes straight from the stored object, and
                     // the row caption serves as the window title.
                     using (frmSyntaxViewer viewWindow = new frmSyntaxViewer())//scope batch can contain dump object ddl ,ect
                            {
                                viewWindow.InitBeforePopUp(
                                    FHighlightBackColor,
                                    FHightLightSQL,
                                    FCurrentPlanGuide.ScopeBatch,//dump object command,for example:exec sp_createstats @indexonly='indexonly' 
                                    C_SCOPE_BATCH);
                                //Hightlight lable's message
                                viewWindow.SetWarningMessage(string.Format(rsString.HighlighMessage, FCurrentPlanGuide.Name));
                                viewWindow.ShowDialog();
                            }
                }
                // Any click in the icon zone of a non-empty value cell ends here, even on the
                // message row, so the message popup opens only for clicks left of that zone.
                return;
            }

        }
        if (hitInfo.Column == treeColValue
            && hitInfo.Node == MessageNode
            && !string.IsNullOrEmpty(hitInfo.Node.GetDisplayText(hitInfo.Column.AbsoluteIndex)))
        {
            // Rebinds on every click so the grid shows the current guide's message list.
            gridControlMessage.DataSource = FCurrentPlanGuide.MessageList;
            Rectangle lAbsBounds = hitInfo.Bounds;
            // Cell bounds are relative to the tree list; adding its position gives this control's
            // coordinates. The popup opens at the cell's left edge, just below it; for example, a
            // cell with Left 238 and Bottom 220 gives (238, 220) while the tree list sits at (0,
            // 0).
            lAbsBounds.X = hitInfo.Bounds.Left + treeListPGInfo.Bounds.Left;
            lAbsBounds.Y = hitInfo.Bounds.Bottom + treeListPGInfo.Bounds.Top;
            devExpressPopupContainemessage.Show(lAbsBounds.Location);
        }
    }
        #endregion

    
        /// <summary>
        /// Paint the icon for msg
        /// </summary>
        private void gridViewMessage_CustomDrawCell(object sender, RowCellCustomDrawEventArgs e)
        {
            // Paints only the icon column, which has no bound field.
            if (e.Column == grdColIcon)
            {
                int lRowSelect = gridViewMessage.FocusedRowHandle;
                // Icons are drawn only while some row has focus; the focused row need not be the
                // row being drawn.
                if (lRowSelect >= 0)
                {
                    PlanGuideMessage lPGMessage = null;
                    // Rows that are not PlanGuideMessage items are skipped.
                    lPGMessage = gridViewMessage.GetRow(e.RowHandle) as PlanGuideMessage;
                    if (lPGMessage != null)
                    {
                        int imgIndex = -1;
                        // These six error statuses get the error icon; every other status draws
                        // nothing in the icon column.
                        if (lPGMessage.Status == TPlanGuideStatus.ValidError
                            || lPGMessage.Status == TPlanGuideStatus.EnError
                            || lPGMessage.Status == TPlanGuideStatus.DisError
                            || lPGMessage.Status == TPlanGuideStatus.DelError
                            || lPGMessage.Status == TPlanGuideStatus.ExpError
                            || lPGMessage.Status == TPlanGuideStatus.MigError)
                        {
                            imgIndex = C_ImgIndex_ErrorMessage;
                        }
                        else
                        {
                            imgIndex = -1;
                        }

                        // The icon is drawn 2 pixels right of the cell's left edge, at the top of
                        // the cell.
                        if (imgIndex != -1)
                        {
                            // draw image
                            e.Graphics.DrawImageUnscaled(imgBar.Images[imgIndex], e.Bounds.Location.X + 2, e.Bounds.Location.Y);
                        }
                    }
                } // end of if lRowSelect>=0
            }
        }
        #endregion
    }
}
