/*
 * Shows plan guide rows in a DevExpress banded grid, with a filter panel above it, a right-click
 * menu, a popup list of messages for each row, and status icons drawn into cells. Callers bind a
 * list with SetDataSource, then select, filter, refresh and save the layout through public
 * methods. The control reports back only through its events: focused row, selection count, enable
 * or disable requests from the checkbox column, filter state to persist, and the filter panel
 * closing. The filter panel uses two shared pieces of state. cmbFilter holds the column captions,
 * filled on Load. FGridCaptionFieldName maps each caption to a bound property name; InitFieldName
 * builds it in the constructor, right after it sets the field names.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Resources;
using System.Text;
using System.Windows.Forms;
using DevExpress.Data.Filtering;
using DevExpress.Utils;
using DevExpress.XtraBars;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Menu;
using DevExpress.XtraGrid.Views.BandedGrid;
using DevExpress.XtraGrid.Views.Base;
using DevExpress.XtraGrid.Views.Grid;
using DevExpress.XtraGrid.Views.Grid.ViewInfo;
using Quest.Tuning.Common;
using Quest.Tuning.Common.Business;
using Quest.Tuning.SQLSvr.Common;

namespace Quest.Tuning.SQLSvr.PlanGuide
{
    /// <summary>
    /// User control hosting the plan guide grid; every reaction to the user is raised through the
    /// delegate fields below, so nothing happens unless the host subscribes.
    /// </summary>
    public class ucPlanGuidGrid : BaseXtraUserControl
    {
        //Image Index
        private const int C_NameColumn_EnableValid_ImgIndex = 3;
        /// <summary>
        /// Positions in imgBar; the key names set on imgBar in InitializeComponent show which
        /// picture sits at each index, so reordering those images means changing these numbers too.
        /// </summary>
        private const int C_NameColumn_EnableInvalid_ImgIndex = 2;
        private const int C_NameColumn_DisableValid_ImgIndex = 1;
        private const int C_NameColumn_DisableInvalid_ImgIndex = 0;

        /// <summary>
        /// Indices 4 and 5 in imgBar, the two validation-error pictures.
        /// </summary>
        private const int C_NameColumn_EnableError = 4;
        private const int C_NameColumn_DisableError = 5;
        /// <summary>
        /// Drawing uses 6 and 7 for the Name cell's invalid and unknown states, and 8 for the error
        /// icon in message cells.
        /// </summary>
        private const int C_NameColumn_Invalid = 6;
        private const int C_NameColumn_ValidUnknown = 7;
        private const int C_NameColumn_ErrorMessage = 8;
        //data element
        private static string layoutFile_PlanGuideList = "MgrPlanGuideList.xml";

        /// <summary>
        /// Pixels that cell text is shifted right to leave room for an icon drawn at X+2; the shift
        /// is applied even when no icon is drawn.
        /// </summary>
        private const int C_Indent = 24;
        /// <summary>
        /// Width of the strip at the left edge of a Name cell where hovering shows a status
        /// tooltip, e.g. a cell at X=100 reacts for mouse X from 100 to 117.
        /// </summary>
        private const int C_NameColumn_ImgBounds = 18;
        /// <summary>
        /// Layout name for the message popup; ResetDefaultLayout also deletes the stored layout
        /// under this name.
        /// </summary>
        private const string popContrainLayoutFileName = "PlanGuide_PlanGuideGrid_MessageColumn_Popup";
        /// <summary>
        /// Called with (filter column index, condition text, active grid filter string) whenever
        /// the filter is applied, cleared or changed in the grid.
        /// </summary>
        private SaveFilterCondition saveFilterCondtion;
        /// <summary>
        /// Only the Ctrl+F handler reads this; when false the keyboard cannot reopen the filter
        /// panel.
        /// </summary>
        private bool FAllowControlFilterPanelVisabel = true;
        private DelegateVoidBool closeFilterPlanel;
        private ChangeStatus enablePG;
        private ChangeStatus disablePG;
        private MutiSelect mutiSelect;
        private FocusedRowChanged focusedRowChange;
        private FocusedRowChanged clearMessage;
        /// <summary>
        /// Shared by all custom cell drawing: text is vertically centred, kept on one line and cut
        /// with an ellipsis.
        /// </summary>
        private System.Drawing.StringFormat CustomDrawCellDrawStringFormat = new System.Drawing.StringFormat();
        /// <summary>
        /// Column caption to bound field name, so a caption picked in cmbFilter can be turned into
        /// a filter on the right property.
        /// </summary>
        private Dictionary<string, string> FGridCaptionFieldName = new Dictionary<string, string>();

        /// <summary>
        /// Raised after btnFilter, the close button, SelectRow(List) or a grid column filter
        /// change, so the host can store the filter.
        /// </summary>
        public event SaveFilterCondition SaveFilterConditionToCurrentSession
        {
            add { saveFilterCondtion += value; }
            remove { saveFilterCondtion -= value; }
        }

        #region Constructor
        /// <summary>
        /// Raised with true when the close button hides the filter panel.
        /// </summary>
        public event DelegateVoidBool CloseFilterPlanel
        {
            add { closeFilterPlanel += value; }
            remove { closeFilterPlanel -= value; }
        }

        /// <summary>
        /// Raised when the user ticks the Enabled checkbox; the edit itself is cancelled, so the
        /// cell changes only if the handler updates the data.
        /// </summary>
        public event ChangeStatus On_EnableCurrentPlanGuide
        {
            add { enablePG += value; }
            remove { enablePG -= value; }
        }

        /// <summary>
        /// Raised when the user clears the Enabled checkbox, under the same cancel rule as
        /// enabling.
        /// </summary>
        public event ChangeStatus On_DisableCurrentPlanGuide
        {
            add { disablePG += value; }
            remove { disablePG -= value; }
        }

        /// <summary>
        /// InitFieldName must run after InitializeComponent creates the columns and before anything
        /// reads FieldName or the caption map.
        /// </summary>
        public ucPlanGuidGrid()
        {
            InitializeComponent();
            InitFieldName();

            this.CustomDrawCellDrawStringFormat.LineAlignment = StringAlignment.Center;
            this.CustomDrawCellDrawStringFormat.FormatFlags = StringFormatFlags.NoWrap;
            this.CustomDrawCellDrawStringFormat.Trimming = StringTrimming.EllipsisCharacter;

            // Gives the message popup its own stored layout name.
            devExpressPopupContainemessage.EditLayout.LayoutFileName = popContrainLayoutFileName;
            // Both the view and the control register for font changes; UseCustomFont below is
            // where the control applies a new font to its two combo boxes.
            CustomFontUtil.Subscribe(CustomFontUserType.PlanGuide, grdViewPlanGuide);
            CustomFontUtil.Subscribe(CustomFontUserType.PlanGuide, this);
        }

        protected override void Dispose(bool disposing)
        {
            // Runs on every Dispose call, whatever the value of disposing, so font notifications
            // to this control stop before it is torn down.
            CustomFontUtil.Unsubscribe(this);
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Applies a changed font to the two filter combos and skips the work once the control is
        /// disposed.
        /// </summary>
        public override void UseCustomFont(CustomFontUserType type, Font newFont)
        {
            if (!this.IsDisposed)
            {
                cmbFilter.Font = newFont;
                comboxSQLHandle.Font = newFont;
            }
        }
        #endregion

        #region Property

        /// <summary>
        /// Shows or hides the filter panel at the top; hiding it does not clear an active grid
        /// filter.
        /// </summary>
        [Category("Custom")]
        [Browsable(true)]
        [Description("Show or Hide Filter Critera")]
        [DefaultValue(false)]
        public bool FilterCriteriaVisable
        {
            get { return this.pnlFilterCriteria.Visible; }
            set { this.pnlFilterCriteria.Visible = value; }
        }

        /// <summary>
        /// Lets the host stop Ctrl+F from opening the filter panel.
        /// </summary>
        [Category("Custom")]
        [Browsable(true)]
        [Description("Control Filter Visabe Property can or cann't Modify.If true user can modify the Filter panel visable else cann't control")]
        [DefaultValue(true)]
        public bool AllowControlFilterPanelVisabel
        {
            get { return FAllowControlFilterPanelVisabel; }
            set { FAllowControlFilterPanelVisabel = value; }
        }

        /// <summary>
        /// Index of the chosen filter column in cmbFilter, or -1 when nothing is chosen.
        /// </summary>
        [Browsable(false)]
        public int FilterSelectIndex
        {
            get { return this.cmbFilter.SelectedIndex; }
        }

        [Browsable(false)]
        public string FilterCondition
        {
            // Text in the condition box; a null EditValue makes ToString throw, so read it only
            // after a condition is set.
            get { return this.comboxSQLHandle.EditValue.ToString(); }
        }

        [Browsable(false)]
        public string ActiveFilterCondition
        {
            // The grid's current filter expression, which may come from SetAndDoFilter or from the
            // grid's own column filters.
            get { return grdViewPlanGuide.ActiveFilterString; }
        }

        /// <summary>
        /// Data rows that pass the current filter; group rows are not counted.
        /// </summary>
        public int RowCount
        {
            get { return grdViewPlanGuide.DataRowCount; }
        }

        /// <summary>
        /// Visible rows as the view counts them, which includes group rows when the grid is
        /// grouped.
        /// </summary>
        public int VisibleRowCount
        {
            get { return grdViewPlanGuide.RowCount; }
        }

        /// <summary>
        /// Counts rows by walking the selected-rows sequence, so each read costs one pass over the
        /// selection.
        /// </summary>
        public int SelectedRowCount
        {
            get { return YieldSelectRowCount(TSqlsvrCommon.TActionScope.ssSelected); }
        }
        #endregion

        #region Itelf function
        /// <summary>
        /// Inster to PopMenu
        /// </summary>
        /// <param name="aBtn">button</param>
        /// <param name="index">index</param>
        /// <param name="aShowBreakline">showbreakline boolean</param>
        public void InsertRightClickMenuItem(BarButtonItem aBtn, int index, bool aShowBreakline)
        {
            // With an empty menu the index is ignored and the button is appended; otherwise it
            // goes before the link at index, which must exist.
            if (planGuidePopup.ItemLinks.Count > 0)
            {
                // BeginGroup draws a separator line above the new link when aShowBreakline is
                // true.
                planGuidePopup.InsertItem(planGuidePopup.ItemLinks[index], aBtn).BeginGroup = aShowBreakline;
            }
            else
            {
                planGuidePopup.AddItem(aBtn).BeginGroup = aShowBreakline;
            }
        }

        /// <summary>
        /// Update Right-Click menu item
        /// </summary>
        /// <param name="aBtn">btn</param>
        public void UpdateRightClickMenuItem(BarButtonItem aBtn)
        {
            // Matches by item Name and copies caption and image to every link with that name; no
            // link is added when none match.
            for (int count = 0; count < planGuidePopup.ItemLinks.Count; count++)
            {
                if (planGuidePopup.ItemLinks[count].Item.Name == aBtn.Name)
                {
                    planGuidePopup.ItemLinks[count].Caption = aBtn.Caption;
                    planGuidePopup.ItemLinks[count].ImageIndex = aBtn.ImageIndex;
                }
            }
        }

        /// <summary>
        /// Replaces the initial cmbFilter items with the caption of every grid column, hidden ones
        /// included, in column order, so item positions line up with column positions.
        /// </summary>
        private void FillFilterList()
        {
            cmbFilter.Properties.Items.Clear();
            foreach (GridColumn aCol in grdViewPlanGuide.Columns)
            {
                cmbFilter.Properties.Items.Add(aCol.Caption);
            }
        }

        /// <summary>
        /// Init Filed Name
        /// </summary>
        private void InitFieldName()
        {
            //Plan Guide Grid
            grdColCreateDate.FieldName = "CreateDate";
            // These names are PlanGuide property names; the switch in FillFilterTextCombox uses
            // the same strings, so a rename must be made in both places. IsEnable backs the column
            // captioned Enabled.
            grdColHints.FieldName = "FormalHints";
            grdColIsDisabled.FieldName = "IsEnable";
            grdColMessage.FieldName = "Message";
            grdColModifyDate.FieldName = "ModifyDate";
            grdColParameters.FieldName = "FormalParameters";
            grdColPlanGuideId.FieldName = "ID";
            grdColPlanGuideName.FieldName = "Name";
            grdColQueryText.FieldName = "FormalQueryText";
            grdColScopeBatch.FieldName = "FormalScopeBatch";
            grdColScopeObjName.FieldName = "ScopeObjectName";
            grdColScopeType.FieldName = "ScopeType";
            grdColIsValid.FieldName = "IsValid";
            //Message Grid
            grdColMessageGrid.FieldName = "Message";
            // Field names for the message grid inside the popup, bound to PlanGuideMessage rows.
            grdColStatusGrid.FieldName = "Status";
            grdColRowNumGrid.FieldName = "RowNum";
            gridColFormatGrid.FieldName = "FormatStyle";
            // Built after the field names are set so each caption maps to its final name;
            // Dictionary.Add throws on a repeated caption, so captions must stay unique.
            foreach (GridColumn aCol in grdViewPlanGuide.Columns)
            {
                FGridCaptionFieldName.Add(aCol.Caption, aCol.FieldName);
            }
        }

        /// <summary>
        /// FillFilterTextCombox
        /// </summary>
        /// <param name="aFieldName">FieldName</param>
        /// <returns></returns>
        private List<string> FillFilterTextCombox(string aFieldName)
        {
            // Gathers the distinct, non-empty string values of one field across the whole bound
            // list, not only filtered rows, for the condition drop-down. Example: names "a", "a",
            // "" give ["a"]. Contains is a linear scan, so cost grows with the square of the row
            // count.
            List<string> aList = new List<string>();
            if (grdPlanGuide.DataSource != null)
            {
                // The cast needs the data source to be a BindingList of PlanGuide; any other bound
                // object makes it throw.
                BindingList<global::Quest.Tuning.SQLSvr.PlanGuide.PlanGuide> aSourceList = (BindingList<global::Quest.Tuning.SQLSvr.PlanGuide.PlanGuide>)grdPlanGuide.DataSource;
                switch (aFieldName)
                {
                    case "CreateDate":
                        foreach (global::Quest.Tuning.SQLSvr.PlanGuide.PlanGuide aPG in aSourceList)
                        {
                            // Dates are turned into text with ToString, not with the column's "d"
                            // format, so the choices match the text written by
                            // CustomColumnDisplayText.
                            if (!aList.Contains(aPG.CreateDate.ToString()) && !string.IsNullOrEmpty(aPG.CreateDate.ToString()))
                            {
                                aList.Add(aPG.CreateDate.ToString());
                            }
                        }
                        break;
                    case "FormalHints":
                        foreach (global::Quest.Tuning.SQLSvr.PlanGuide.PlanGuide aPG in aSourceList)
                        {
                            if (!aList.Contains(aPG.FormalHints) && !string.IsNullOrEmpty(aPG.FormalHints))
                            {
                                aList.Add(aPG.FormalHints);
                            }
                        }
                        break;
                    // The IsEnable field reads the Enable property, so the choices are its
                    // ToString values.
                    case "IsEnable":
                        foreach (global::Quest.Tuning.SQLSvr.PlanGuide.PlanGuide aPG in aSourceList)
                        {
                            if (!aList.Contains(aPG.Enable.ToString()) && !string.IsNullOrEmpty(aPG.Enable.ToString()))
                            {
                                aList.Add(aPG.Enable.ToString());
                            }
                        }
                        break;
                    case "Message":
                        foreach (global::Quest.Tuning.SQLSvr.PlanGuide.PlanGuide aPG in aSourceList)
                        {
                            if (!aList.Contains(aPG.Message) && !string.IsNullOrEmpty(aPG.Message))
                            {
                                aList.Add(aPG.Message);
                            }
                        }
                        break;
                    case "ModifyDate":
                        foreach (global::Quest.Tuning.SQLSvr.PlanGuide.PlanGuide aPG in aSourceList)
                        {
                            if (!aList.Contains(aPG.ModifyDate.ToString()) && !string.IsNullOrEmpty(aPG.ModifyDate.ToString()))
                            {
                                aList.Add(aPG.ModifyDate.ToString());
                            }
                        }
                        break;
                    case "FormalParameters":
                        foreach (global::Quest.Tuning.SQLSvr.PlanGuide.PlanGuide aPG in aSourceList)
                        {
                            if (!aList.Contains(aPG.FormalParameters) && !string.IsNullOrEmpty(aPG.FormalParameters))
                            {
                                aList.Add(aPG.FormalParameters);
                            }
                        }
                        break;
                    case "ID":
                        foreach (global::Quest.Tuning.SQLSvr.PlanGuide.PlanGuide aPG in aSourceList)
                        {
                            if (!aList.Contains(aPG.ID) && !string.IsNullOrEmpty(aPG.ID))
                            {
                                aList.Add(aPG.ID);
                            }
                        }
                        break;
                    case "Name":
                        foreach (global::Quest.Tuning.SQLSvr.PlanGuide.PlanGuide aPG in aSourceList)
                        {
                            if (!aList.Contains(aPG.Name) && !string.IsNullOrEmpty(aPG.Name))
                            {
                                aList.Add(aPG.Name);
                            }
                        }
                        break;
                    case "FormalScopeBatch":
                        foreach (global::Quest.Tuning.SQLSvr.PlanGuide.PlanGuide aPG in aSourceList)
                        {
                            if (!aList.Contains(aPG.FormalScopeBatch) && !string.IsNullOrEmpty(aPG.FormalScopeBatch))
                            {
                                aList.Add(aPG.FormalScopeBatch);
                            }
                        }
                        break;
                    case "ScopeObjectName":
                        foreach (global::Quest.Tuning.SQLSvr.PlanGuide.PlanGuide aPG in aSourceList)
                        {
                            if (!aList.Contains(aPG.ScopeObjectName) && !string.IsNullOrEmpty(aPG.ScopeObjectName))
                            {
                                aList.Add(aPG.ScopeObjectName);
                            }
                        }
                        break;
                    case "ScopeType":
                        foreach (global::Quest.Tuning.SQLSvr.PlanGuide.PlanGuide aPG in aSourceList)
                        {
                            if (!aList.Contains(aPG.ScopeType.ToString()) && !string.IsNullOrEmpty(aPG.ScopeType.ToString()))
                            {
                                aList.Add(aPG.ScopeType.ToString());
                            }
                        }
                        break;
                    // Fields with no case here, such as FormalQueryText or IsValid, return an
                    // empty list and leave the drop-down empty.
                    default:
                        break;
                }
            }
            return aList;
        }

        /// <summary>
        /// SetDataSource
        /// </summary>
        /// <param name="aSource">Source</param>
        public void SetDataSource(Object aSource)
        {
            // Accepts any object, but the condition drop-down only works when it is a BindingList
            // of PlanGuide.
            this.grdPlanGuide.DataSource = aSource;
        }
        /// <summary>
        /// BeginUpdate
        /// </summary>
        public void BeginUpdate()
        {
            // Must be paired with EndUpdate, which also puts focus back on a row.
            grdViewPlanGuide.BeginUpdate();
        }
        /// <summary>
        /// EndUpdate
        /// </summary>
        public void EndUpdate()
        {
            // After a batch update, focuses the first row when no row has focus but rows exist, so
            // the detail handlers get a current row.
            grdViewPlanGuide.EndUpdate();
            if ((grdViewPlanGuide.FocusedRowHandle < 0) && (grdViewPlanGuide.RowCount > 0))
            {
                grdViewPlanGuide.FocusedRowHandle = 0;
            }
        }

        /// <summary>
        /// Begin Delete
        /// </summary>
        public void BeginDelete()
        {
            // Pair with EndDelete around removing rows from the bound list.
            grdViewPlanGuide.BeginDeleting();
        }
        /// <summary>
        /// End Delete
        /// </summary>
        public void EndDelete()
        {
            grdViewPlanGuide.EndDeleting();
        }
        /// <summary>
        /// Clear PlanGuide Detail
        /// </summary>
        public void ClearPlanGuideDetail()
        {
            // Raises the focused-row event with null so listeners clear their detail view.
            if (focusedRowChange != null)
            {
                focusedRowChange(null);
            }
        }
        /// <summary>
        /// Clear
        /// </summary>
        public void Clear()
        {
            // Unbinds the grid; FillFilterTextCombox then returns empty lists.
            grdPlanGuide.DataSource = null;
        }
        /// <summary>
        /// Set Foucused Row By Source Index
        /// </summary>
        /// <param name="aSourceIndex">aSourceIndex</param>
        public void SetFocusedRowBySourceIndex(int aSourceIndex)
        {
            // aSourceIndex is a position in the bound list, turned into the view's row handle so
            // it works whatever the sort order.
            int aRowHandle = grdViewPlanGuide.GetRowHandle(aSourceIndex);
            grdViewPlanGuide.SetFocusAndSelectRow(aRowHandle);
        }

        public void SelectRow(int intRowHandle)
        {
            // Adds the row to the selection without moving focus.
            grdViewPlanGuide.SelectRow(intRowHandle);
        }

        public void SelectRow(string PGName)
        {
            // Walks visible positions from 0, focuses and selects the first row whose Name matches
            // exactly, then stops; nothing changes when no row matches.
            for (int intRow = 0; intRow < grdViewPlanGuide.RowCount; intRow++)
            {
                PlanGuide aPG = grdViewPlanGuide.GetRow(intRow) as PlanGuide;
                if (aPG != null && aPG.Name == PGName)
                {
                    grdViewPlanGuide.SetFocusAndSelectRow(intRow);
                    return;
                }
            }
        }

        /// <summary>
        /// SelectRow
        /// </summary>
        /// <param name=aPlanGuide>PlanGuide</param>
        public void SelectRow(PlanGuide aPlanGuide)
        {
            for (int intRow = 0; intRow < grdViewPlanGuide.RowCount; intRow++)
            {
                PlanGuide aPG = grdViewPlanGuide.GetRow(intRow) as PlanGuide;
                // Same scan as the name overload, but compares with PlanGuide.Equals.
                if (aPG != null && aPG.Equals(aPlanGuide))
                {
                    grdViewPlanGuide.SetFocusAndSelectRow(intRow);
                    return;
                }
            }
        }
        /// <summary>
        /// SelectRow
        /// </summary>
        /// <param name="aPlanGuideList"></param>
        public void SelectRow(List<string> aPlanGuideList)
        {
            // The first name found gets focus and selection; each later name found is only added
            // to the selection. Names not found are skipped.
            bool isFirst = false;
            foreach (string aPGName in aPlanGuideList)
            {
                for (int intRow = 0; intRow < grdViewPlanGuide.RowCount; intRow++)
                {
                    PlanGuide aPG = grdViewPlanGuide.GetRow(intRow) as PlanGuide;
                    if (aPG != null && aPG.Name == aPGName)
                    {
                        if (!isFirst)
                        {
                            grdViewPlanGuide.SetFocusAndSelectRow(intRow);
                            isFirst = true;
                            break;
                        }
                        grdViewPlanGuide.SelectRow(intRow);
                        break;
                    }
                }
            }
            //----Filter

            string aFilterStr = string.Empty;
            // Builds one Like term per name with no wildcards, so each term needs an exact name.
            // Quotes are doubled for the criteria literal. Example: ["A", "B's"] gives "[Name]Like
            // 'A' Or [Name]Like 'B''s'". A null entry gives an empty literal.
            for (int i = 0; i < aPlanGuideList.Count; i++)
            {
                string aEscapedName = aPlanGuideList[i] == null ? null : aPlanGuideList[i].Replace("'", "''");
                if (aFilterStr == string.Empty)
                {
                    aFilterStr = "[Name]Like '" + aEscapedName + "'";
                }
                else
                {
                    aFilterStr += " Or [Name]Like '" + aEscapedName + "'";
                }
            }
            // aPlanGuideList[0] throws on an empty list. IndexOf("Name") finds the caption only
            // after Load has refilled cmbFilter; before that it gives -1, SetAndDoFilter does
            // nothing, and the panel is still shown.
            this.SetAndDoFilter(cmbFilter.Properties.Items.IndexOf("Name"), aPlanGuideList[0], aFilterStr, true);
            this.FilterCriteriaVisable = true;
            if (saveFilterCondtion != null)
            {
                saveFilterCondtion(this.cmbFilter.Properties.Items.IndexOf("Name"), aPlanGuideList[0], this.ActiveFilterCondition);
            }
        }

        /// <summary>
        /// SetAndDoFilter
        /// </summary>
        /// <param name="aSelectIndex">select index</param>
        /// <param name="aCondtion">Condtion</param>
        /// <param name="aGridFilterStr">grid Filte rStr</param>
        /// <param name="aIsDoFilter">do filter</param>
        public void SetAndDoFilter(int aSelectIndex, string aCondtion, string aGridFilterStr, bool aIsDoFilter)
        {
            // An index outside cmbFilter's items leaves the combos and the grid filter untouched.
            if (aSelectIndex >= 0 && aSelectIndex < cmbFilter.Properties.Items.Count)
            {
                this.comboxSQLHandle.EditValue = aCondtion;
                this.cmbFilter.EditValue = cmbFilter.Properties.Items[aSelectIndex].ToString();
                if (aIsDoFilter)
                {
                    // With no ready-made expression, filters the chosen column with Like '%text%'.
                    // Example: caption "Name" and text "abc" give a Name Like '%abc%' criterion,
                    // serialised by BinaryOperator.ToString.
                    if (string.IsNullOrEmpty(aGridFilterStr))
                    {
                        // The selected caption must be a key of FGridCaptionFieldName, that is, a
                        // column caption; other text throws KeyNotFoundException.
                        string aFieldName = FGridCaptionFieldName[this.cmbFilter.EditValue.ToString()];
                        StringBuilder aStringBd = new StringBuilder();
                        aStringBd.Append("%");
                        aStringBd.Append(aCondtion);
                        aStringBd.Append("%");
                        CriteriaOperator aCriteria = new BinaryOperator(aFieldName, aStringBd.ToString(), BinaryOperatorType.Like);
                        grdViewPlanGuide.ActiveFilterEnabled = true;
                        grdViewPlanGuide.ActiveFilterString = aCriteria.ToString();
                    }
                    else
                    {
                        grdViewPlanGuide.ActiveFilterEnabled = true;
                        grdViewPlanGuide.ActiveFilterString = aGridFilterStr;
                    }
                }
                else
                {
                    // With aIsDoFilter false the combos are still set, but any grid filter is
                    // cleared and turned off.
                    grdViewPlanGuide.ActiveFilterString = string.Empty;
                    grdViewPlanGuide.ActiveFilterEnabled = false;
                }
            }
        }

        /// <summary>
        /// YieldPGuidIDsByScope
        /// </summary>
        /// <param name="aScope">aScope</param>
        /// <returns></returns>
        public IEnumerable<string> YieldPGuidIDsByScope(TSqlsvrCommon.TActionScope aScope)
        {
            // Lazy: IDs are read only as the caller enumerates, so selection changes made during
            // enumeration show up in it.
            foreach (PlanGuide pg in YieldPGuidsByScope(aScope))
            {
                yield return pg.ID;
            }
        }
        /// <summary>
        /// YieldPGuidsByScope
        /// </summary>
        /// <param name="aScope">aScope</param>
        /// <returns></returns>
        public IEnumerable<PlanGuide> YieldPGuidsByScope(TSqlsvrCommon.TActionScope aScope)
        {
            // Row gathering by scope is done by TSqlsvrCommon.GetRows over the plan guide view.
            return TSqlsvrCommon.GetRows<PlanGuide>(grdViewPlanGuide, aScope, null);
        }
        /// <summary>
        /// YieldSelectRowCount
        /// </summary>
        /// <param name="aScope">aScope</param>
        /// <returns></returns>
        public int YieldSelectRowCount(TSqlsvrCommon.TActionScope aScope)
        {
            // Counts by enumerating every row the scope yields.
            int aRowcount = 0;
            foreach (PlanGuide pg in YieldPGuidsByScope(aScope))
            {
                aRowcount++;
            }
            return aRowcount;
        }
        #endregion

        #region Event Define
        /// <summary>
        /// Receives the selected row count each time the grid selection changes.
        /// </summary>
        public event MutiSelect MutiSelectEvent
        {
            add { mutiSelect += value; }
            remove { mutiSelect -= value; }
        }
        /// <summary>
        /// FocusedRow Change Event
        /// </summary>
        public event FocusedRowChanged OnFocusedRowChanged
        {
            add { focusedRowChange += value; }
            remove { focusedRowChange -= value; }
        }

        /// <summary>
        /// Raised with null when focus lands on a group row or on no data row.
        /// </summary>
        public event FocusedRowChanged ClearAllMessage
        {
            add { clearMessage += value; }
            remove { clearMessage -= value; }
        }
        #endregion

        #region Event  method
        #region public Method
        private void comboxSQLHandle_QueryPopUp(object sender, System.ComponentModel.CancelEventArgs e)
        {
            // For the query text column, the usual list is cancelled and the SQL editor popup
            // opens just below the condition box.
            if (this.cmbFilter.SelectedItem.ToString().Equals(grdColQueryText.Caption))
            {
                e.Cancel = true;
                popContainerSQLText.Show(new Point(comboxSQLHandle.Location.X, comboxSQLHandle.Location.Y + comboxSQLHandle.Height));
            }
            else
            {
                // For other columns, the drop-down is rebuilt from current data each time it
                // opens, so the choices follow edits to the list.
                string aFieldName = FGridCaptionFieldName[this.cmbFilter.EditValue.ToString()];
                List<string> aList = FillFilterTextCombox(aFieldName);
                comboxSQLHandle.Properties.Items.Clear();
                comboxSQLHandle.Properties.Items.AddRange(aList);
            }
        }

        private void cmbFilter_SelectedIndexChanged(object sender, EventArgs e)
        {
        }

        private void btnClosed_Click(object sender, EventArgs e)
        {
            // Hides the panel and drops the grid filter, then reports an empty condition with the
            // current column index, and only then notifies close listeners.
            this.FilterCriteriaVisable = false;
            grdViewPlanGuide.ActiveFilterString = string.Empty;
            grdViewPlanGuide.ActiveFilterEnabled = false;
            if (saveFilterCondtion != null)
            {
                saveFilterCondtion(this.cmbFilter.SelectedIndex, string.Empty, string.Empty);
            }
            if (closeFilterPlanel != null)
            {
                closeFilterPlanel(true);
            }
        }

        private void popContainerSQLText_EmptyEditClosed(object sender, DevExpress.XtraEditors.Controls.ClosedEventArgs e)
        {
            // After the SQL editor popup closes, its text becomes the condition, but only while
            // the query text column is still the filter column.
            if (this.cmbFilter.SelectedItem.ToString().Equals(grdColQueryText.Caption))
            {
                this.comboxSQLHandle.Text = this.sqlFilterEditor.SQLText;
            }
        }

        private void grdViewPlanGuide_KeyDown(object sender, KeyEventArgs e)
        {
            // Ctrl+F in the grid reopens the filter panel when the host allows it; this handler
            // never hides the panel.
            if (AllowControlFilterPanelVisabel && e.Control && e.KeyCode == Keys.F)
            {
                this.FilterCriteriaVisable = true;
            }
        }

        private void ucPlanGuidGrid_Load(object sender, EventArgs e)
        {
            // Runs after the constructor, so the caption map already exists when the captions go
            // into cmbFilter.
            FillFilterList();
        }

        /// <summary>
        /// Raises events only when the focused data-source record changes, so a new row handle for
        /// the same record, e.g. after sorting, is ignored.
        /// </summary>
        private void grdViewPlanGuide_FocusedRowChanged(object sender, FocusedRowChangedEventArgs e)
        {
            //Only when Select or FocusedRowChanged will call this
            if (grdViewPlanGuide.PreviousFocusedInfo.DataSourceRowIndexByFocused != grdViewPlanGuide.GetDataSourceRowIndex(e.FocusedRowHandle))
            {
                object aFocusedRow = null;
                // Group rows and invalid handles give no row object, so they lead to clearMessage
                // instead of a focus event.
                if (!grdViewPlanGuide.IsGroupRow(e.FocusedRowHandle) && grdViewPlanGuide.IsValidRowHandle(e.FocusedRowHandle))
                {
                    aFocusedRow = grdViewPlanGuide.GetRow(e.FocusedRowHandle);
                }
                if (aFocusedRow != null && focusedRowChange != null)
                {
                    focusedRowChange(aFocusedRow);
                }
                else if (aFocusedRow == null && clearMessage != null)
                {
                    clearMessage(aFocusedRow);
                }
            }

            // Focus on a group row always raises clearMessage, so moving from a data row to a
            // group row raises it twice, once above and once here.
            if (grdViewPlanGuide.IsGroupRow(e.FocusedRowHandle) && clearMessage != null)
            {
                clearMessage(null);
            }

        }

        private void grdViewPlanGuide_CustomDrawCell(object sender, RowCellCustomDrawEventArgs e)
        {
            // The Name cell draws an optional status icon and then the name, indented by C_Indent.
            // Example: bounds X=100, width 81 give a text area at X=124, width 57.
            if (e.Column == grdColPlanGuideName)
            {
                global::Quest.Tuning.SQLSvr.PlanGuide.PlanGuide aPG = grdViewPlanGuide.GetRow(e.RowHandle) as global::Quest.Tuning.SQLSvr.PlanGuide.PlanGuide;
                if (aPG == null)
                {
                    return;
                }
                //Insert Image to DataCell
                TPGEnabled aIsValid = (TPGEnabled)grdViewPlanGuide.GetRowCellValue(e.RowHandle, grdColIsValid);
                Rectangle rcText = e.Bounds;
                //default no image
                int aImgIndex = -1;
                if (aPG != null)
                {
                    // Icon choice: valid and validated gives none; invalid and validated gives
                    // C_NameColumn_Invalid; a validation error gives C_NameColumn_ValidUnknown
                    // whatever IsValid holds; any other state gives none.
                    if (aIsValid == TPGEnabled.True && aPG.ValidteStatus == TPlanGuideStatus.Validated)
                    {
                        aImgIndex = -1;
                    }
                    else if (aIsValid == TPGEnabled.False && aPG.ValidteStatus == TPlanGuideStatus.Validated)
                    {
                        aImgIndex = C_NameColumn_Invalid;
                    }
                    else if (aPG.ValidteStatus == TPlanGuideStatus.ValidError)
                    {
                        aImgIndex = C_NameColumn_ValidUnknown;
                    }
                }
                if (aImgIndex != -1)
                {
                    e.Graphics.DrawImageUnscaled(this.imgBar.Images[aImgIndex], e.Bounds.Location.X + 2, e.Bounds.Location.Y);
                }
                //Insert text to DataCell
                e.DisplayText = string.Empty;
                rcText.X = rcText.X + C_Indent;
                rcText.Width = rcText.Width - C_Indent;
                e.Appearance.DrawString(e.Cache, e.CellValue.ToString(), rcText, CustomDrawCellDrawStringFormat);
                // Handled stops the grid drawing its own text over the custom output.
                e.Handled = true;
            }

            // Message cells show an error icon for any of the six error statuses, then the text in
            // blue on one line.
            if (e.Column == grdColMessage)
            {
                global::Quest.Tuning.SQLSvr.PlanGuide.PlanGuide aPG = null;
                aPG = grdViewPlanGuide.GetRow(e.RowHandle) as global::Quest.Tuning.SQLSvr.PlanGuide.PlanGuide;
                if (aPG != null)
                {
                    int aImgIndex = -1;
                    Rectangle rcText = e.Bounds;
                    if (aPG.Status == TPlanGuideStatus.ValidError
                        || aPG.Status == TPlanGuideStatus.EnError
                        || aPG.Status == TPlanGuideStatus.DisError
                        || aPG.Status == TPlanGuideStatus.DelError
                        || aPG.Status == TPlanGuideStatus.ExpError
                        || aPG.Status == TPlanGuideStatus.MigError)
                    {
                        aImgIndex = C_NameColumn_ErrorMessage;
                    }
                    else
                    {
                        aImgIndex = -1;
                    }
                    if (grdViewPlanGuide.IsRowSelected(e.RowHandle))
                    {
                        e.Appearance.ForeColor = Color.Blue;
                    }
                    else
                    {
                        e.Appearance.ForeColor = Color.Blue;
                    }
                    if (aImgIndex != -1)
                    {
                        e.Graphics.DrawImageUnscaled(this.imgBar.Images[aImgIndex], e.Bounds.Location.X + 2, e.Bounds.Location.Y);
                    }
                    //Insert text to DataCell
                    e.DisplayText = string.Empty;
                    rcText.X = rcText.X + C_Indent;
                    rcText.Width = rcText.Width - C_Indent;
                    // Only "\r\n" pairs are removed, so "Line1\r\nLine2" draws as "Line1Line2"; a
                    // lone "\n" is left in place.
                    e.Appearance.DrawString(e.Cache, Convert.ToString(e.CellValue).Replace("\r\n", ""), rcText, CustomDrawCellDrawStringFormat);
                    e.Handled = true;
                }
            }

            // The Valid/Invalid cell shows Valid for True, Invalid for False and Unknown for any
            // other value, across the full cell width with no indent.
            if (e.Column == grdColIsValid)
            {

                global::Quest.Tuning.SQLSvr.PlanGuide.PlanGuide aPG = null;
                aPG = grdViewPlanGuide.GetRow(e.RowHandle) as global::Quest.Tuning.SQLSvr.PlanGuide.PlanGuide;
                if (aPG != null)
                {
                    string aStr = string.Empty;
                    e.DisplayText = string.Empty;
                    if (aPG.IsValid == TPGEnabled.True)
                    {
                        aStr = "Valid";
                    }
                    else if (aPG.IsValid == TPGEnabled.False)
                    {
                        aStr = "Invalid";
                    }
                    else
                    {
                        aStr = "Unknown";
                    }
                    e.Appearance.DrawString(e.Cache, aStr, e.Bounds, CustomDrawCellDrawStringFormat);
                    e.Handled = true;
                }
            }
        }
        private void btnFilter_Click(object sender, EventArgs e)
        {
            // An empty grid expression makes SetAndDoFilter build Like '%text%'; an empty box
            // gives '%%'. The active filter is then reported for saving.
            this.SetAndDoFilter(this.cmbFilter.SelectedIndex, Convert.ToString(this.comboxSQLHandle.EditValue), "", true);
            if (saveFilterCondtion != null)
            {
                saveFilterCondtion(cmbFilter.SelectedIndex, Convert.ToString(comboxSQLHandle.EditValue), ActiveFilterCondition);
            }
        }

        /// <summary>
        /// Replaces the date columns' text with the value's ToString, which takes over from the "d"
        /// display format set on those columns.
        /// </summary>
        private void grdViewPlanGuide_CustomColumnDisplayText(object sender, CustomColumnDisplayTextEventArgs e)
        {
            PlanGuide aPG = grdViewPlanGuide.GetRow(e.RowHandle) as PlanGuide;
            if (aPG == null)
            {
                return;
            }
            if (e.Column == grdColCreateDate)
            {
                e.DisplayText = aPG.CreateDate.ToString();
                return;
            }
            if (e.Column == grdColModifyDate)
            {
                e.DisplayText = aPG.ModifyDate.ToString();
            }
        }

        private void grdViewPlanGuide_ShowGridMenu(object sender, GridMenuEventArgs e)
        {
            // The shared popup helper shows planGuidePopup at the current mouse position.
            TCommonPopupActions.GridView.ShowGridMenu(sender, e, this.planGuidePopup, Control.MousePosition, false, false);
        }

        private void grdPlanGuide_Load(object sender, EventArgs e)
        {
            // Attaches the popup menu to the view once the grid control has loaded.
            TCommonPopupActions.GridView.AttachMenu(planGuideManager, planGuidePopup, grdViewPlanGuide);
        }

        private void grdViewPlanGuide_MouseDown(object sender, MouseEventArgs e)
        {
            GridView view = sender as GridView;
            GridHitInfo info = grdViewPlanGuide.CalcHitInfo(new Point(e.X, e.Y));
            // A right click on a row marks the mouse event handled, so the view's own processing
            // stops, and opens the menu through the ShowGridMenu handler.
            if (e.Button == MouseButtons.Right && info.InRow)
            {
                DXMouseEventArgs ea = DXMouseEventArgs.GetMouseArgs(e);
                if (ea != null)
                {
                    ea.Handled = true;
                }

                GridMenuEventArgs gme = new GridMenuEventArgs(null, info);
                grdViewPlanGuide_ShowGridMenu(view, gme);
            }
        }

        private void comboxSQLHandle_KeyPress(object sender, KeyPressEventArgs e)
        {
            // Enter in the condition box applies the filter like the button.
            if (e.KeyChar == '\r')
            {
                btnFilter_Click(sender, e);
            }
        }

        private void cmbFilter_KeyPress(object sender, KeyPressEventArgs e)
        {
            // Forwards keys so Enter in the column combo also applies the filter.
            comboxSQLHandle_KeyPress(sender, e);
        }

        private void toolTipPGStatus_GetActiveObjectInfo(object sender, ToolTipControllerGetActiveObjectInfoEventArgs e)
        {
            ToolTipControlInfo info = null;
            if (e.SelectedControl == grdPlanGuide)
            {
                GridView view = grdPlanGuide.GetViewAt(e.ControlMousePosition) as GridView;
                if (view == null)
                {
                    return;
                }
                GridHitInfo hi = view.CalcHitInfo(e.ControlMousePosition);
                // A tooltip appears only for a Name cell and only in its icon strip, the first
                // C_NameColumn_ImgBounds pixels.
                if (hi.HitTest == GridHitTest.RowCell && hi.Column == grdColPlanGuideName)
                {
                    global::Quest.Tuning.SQLSvr.PlanGuide.PlanGuide aPg = view.GetRow(hi.RowHandle) as global::Quest.Tuning.SQLSvr.PlanGuide.PlanGuide;
                    if (aPg != null)
                    {
                        GridViewInfo viewInfo = (GridViewInfo)view.GetViewInfo();
                        GridCellInfo cellInfo = viewInfo.GetGridCellInfo(hi.RowHandle, hi.Column);
                        if (e.ControlMousePosition.X >= cellInfo.Bounds.X && e.ControlMousePosition.X < cellInfo.Bounds.X + C_NameColumn_ImgBounds)
                        {
                            // Same three-way choice as the icon drawing, but read from the IsValid
                            // property instead of the cell value; a valid, validated guide gets no
                            // tooltip.
                            TPGEnabled aIsValid = aPg.IsValid;
                            if (aIsValid == TPGEnabled.True && aPg.ValidteStatus == TPlanGuideStatus.Validated)
                            {
                                info = null;
                            }
                            else if (aIsValid == TPGEnabled.False && aPg.ValidteStatus == TPlanGuideStatus.Validated)
                            {
                                info = new ToolTipControlInfo(aPg, rsString.ToolTipHintsInvalid);
                            }
                            else if (aPg.ValidteStatus == TPlanGuideStatus.ValidError)
                            {
                                info = new ToolTipControlInfo(aPg, rsString.ToolTipHintsUnknow);
                            }
                        }
                    }
                }
            }
            // e.Info is left alone when no tooltip applies.
            if (info != null)
            {
                e.Info = info;
            }
        }

        /// <summary>
        /// Save Layout
        /// </summary>
        public void SaveLayout()
        {
            // Saves the grid view layout under the list's layout file name.
            SaveLoadLayout.SaveGridView(grdViewPlanGuide, ucPlanGuidGrid.layoutFile_PlanGuideList);
        }

        /// <summary>
        /// Load Layout
        /// </summary>
        public void LoadLayout()
        {
            try
            {
                // Begin and End restore bracket the load, and the finally block ends restore mode
                // even when loading throws.
                grdViewPlanGuide.BeginRestoreLayout();

                SaveLoadLayout.LoadGridView(rsLayout.ResourceManager, grdViewPlanGuide, ucPlanGuidGrid.layoutFile_PlanGuideList);
            }
            finally
            {
                grdViewPlanGuide.EndRestroeLayout();
            }
        }

        /// <summary>
        /// Reflesh FocusRow
        /// </summary>
        public void RefleshFocusRow()
        {
            // Repaints the focused row after its PlanGuide object has changed.
            grdViewPlanGuide.RefreshRow(grdViewPlanGuide.FocusedRowHandle);
        }

        public static void ResetDefaultLayout()
        {
            // Deletes the saved grid layout and the message popup layout; nothing is reloaded
            // here.
            SaveLoadLayout.DeleteLayout(ucPlanGuidGrid.layoutFile_PlanGuideList);
            SaveLoadLayout.DeleteLookUpEditLayoutInCommon(ucPlanGuidGrid.popContrainLayoutFileName);
        }
        private void grdViewPlanGuide_SelectionChanged(object sender, DevExpress.Data.SelectionChangedEventArgs e)
        {
            // The count is computed only when someone listens, since it walks the whole selection.
            if (mutiSelect != null)
            {
                int aCount = YieldSelectRowCount(TSqlsvrCommon.TActionScope.ssSelected);
                mutiSelect(aCount);
            }
        }

        /// <summary>
        /// HighlightMessageRow
        /// </summary>
        /// <param name="oddRowColor">oddRow Color</param>
        /// <param name="evenRowColor">eventRow Color</param>
        private void HighlightMessageRow(Color oddRowColor, Color evenRowColor)
        {
            StyleFormatCondition fcEvenColor = new StyleFormatCondition();
            StyleFormatCondition fcOddColor = new StyleFormatCondition();
            fcEvenColor.Appearance.Options.HighPriority = false;
            fcOddColor.Appearance.Options.HighPriority = false;
            fcEvenColor.Appearance.BackColor = evenRowColor;
            fcOddColor.Appearance.BackColor = oddRowColor;
            fcEvenColor.Appearance.Options.UseBackColor = true;
            fcOddColor.Appearance.Options.UseBackColor = true;
            fcEvenColor.ApplyToRow = true;
            fcOddColor.ApplyToRow = true;
            fcEvenColor.Condition = FormatConditionEnum.Expression;
            fcOddColor.Condition = FormatConditionEnum.Expression;
            fcEvenColor.Expression = "[FormatStyle]==0";
            fcOddColor.Expression = "[FormatStyle]==1";
            this.gridViewMessage.FormatConditions.Add(fcEvenColor);
            this.gridViewMessage.FormatConditions.Add(fcOddColor);
        }

        private void repositoryItemPopupMessage_Popup(object sender, EventArgs e)
        {
            // When the message editor opens, the popup grid is bound to the focused guide's
            // message list.
            PlanGuide aFocusedPlanGuide = null;
            aFocusedPlanGuide = grdViewPlanGuide.GetFocusedRow() as PlanGuide;
            if (aFocusedPlanGuide != null)
            {
                gridControlMessage.DataSource = aFocusedPlanGuide.MessageList;
            }
        }

        private void gridViewMessage_CustomDrawCell(object sender, RowCellCustomDrawEventArgs e)
        {
            // Draws an error icon in the icon column for rows whose status is one of the six error
            // kinds.
            if (e.Column == grdColIcon)
            {
                int aCurRowHandle = gridViewMessage.FocusedRowHandle;

                // Drawing depends on the message grid having a focused row (handle 0 or more), not
                // on the row being drawn.
                if (aCurRowHandle >= 0)
                {
                    PlanGuideMessage aMessage = null;
                    aMessage = gridViewMessage.GetRow(e.RowHandle) as PlanGuideMessage;
                    if (aMessage != null)
                    {
                        int aImgIndex = -1;
                        if (aMessage.Status == TPlanGuideStatus.ValidError
                            || aMessage.Status == TPlanGuideStatus.EnError
                            || aMessage.Status == TPlanGuideStatus.DisError
                            || aMessage.Status == TPlanGuideStatus.DelError
                            || aMessage.Status == TPlanGuideStatus.ExpError
                            || aMessage.Status == TPlanGuideStatus.MigError)
                        {
                            aImgIndex = C_NameColumn_ErrorMessage;
                        }
                        else
                        {
                            aImgIndex = -1;
                        }
                        if (aImgIndex != -1)
                        {
                            e.Graphics.DrawImageUnscaled(imgBar.Images[aImgIndex], e.Bounds.Location.X + 2, e.Bounds.Location.Y);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// In the auto filter row the change goes through so the user can filter on the checkbox.
        /// Anywhere else it is cancelled and turned into an enable or disable request.
        /// </summary>
        private void repositoryItemCheckEdit1_EditValueChanging(object sender, DevExpress.XtraEditors.Controls.ChangingEventArgs e)
        {
            if (grdViewPlanGuide.IsFilterRow(grdViewPlanGuide.FocusedRowHandle))
            {
                return;
            }
            e.Cancel = true;
            // Convert.ToBoolean reads a null new value as false, which raises the disable event.
            if (Convert.ToBoolean(e.NewValue))
            {
                if (enablePG != null)
                {
                    enablePG();
                }
            }
            else if (!Convert.ToBoolean(e.NewValue))
            {
                if (disablePG != null)
                {
                    disablePG();
                }
            }
        }

        private void grdViewPlanGuide_RowCellClick(object sender, RowCellClickEventArgs e)
        {
            // A left click on a Message cell opens the message popup at that cell and binds it,
            // but only when the guide has at least one message.
            if (e.Button == MouseButtons.Left && e.Column == grdColMessage)
            {
                PlanGuide aFocusedPlanGuide = null;
                aFocusedPlanGuide = grdViewPlanGuide.GetFocusedRow() as PlanGuide;
                if (aFocusedPlanGuide != null && aFocusedPlanGuide.MessageList.Count > 0)
                {
                    devExpressPopupContainemessage.Show(this.grdViewPlanGuide, this.grdViewPlanGuide.FocusedRowHandle, e.Column);
                    gridControlMessage.DataSource = aFocusedPlanGuide.MessageList;
                }
            }
        }

        private void grdViewPlanGuide_ColumnFilterChanged(object sender, EventArgs e)
        {
            // Runs on every grid filter change, including those set by SetAndDoFilter, and is
            // skipped while the condition box is null. The index is -1 when the column text is not
            // in cmbFilter.
            if (saveFilterCondtion != null && this.comboxSQLHandle.EditValue != null)
            {
                saveFilterCondtion(cmbFilter.Properties.Items.IndexOf(this.cmbFilter.EditValue), comboxSQLHandle.EditValue.ToString(), grdViewPlanGuide.ActiveFilterString);
            }
        }
        #endregion
        #endregion

        #region Component Designer generated code

        /// <summary>
        /// Container that owns and disposes the non-control components created below.
        /// </summary>
        private System.ComponentModel.IContainer components = null;
        private DevExpress.XtraGrid.GridControl grdPlanGuide;
        private DevExpress.XtraEditors.PanelControl pnlFilterCriteria;
        private DevExpress.XtraEditors.SimpleButton btnFilter;
        private DevExpress.XtraEditors.LabelControl lblFiter;
        private DevExpress.XtraEditors.Repository.RepositoryItemCheckEdit repChkSelected;
        private Quest.Tuning.Common.DevExpressPopupContainerControl popContainerSQLText;
        private Quest.Tuning.Common.SQLTextEditorCtrl sqlFilterEditor;
        private DevExpress.XtraEditors.ComboBoxEdit comboxSQLHandle;
        private DevExpress.XtraEditors.SimpleButton btnClosed;
        private DevExpress.XtraEditors.ComboBoxEdit cmbFilter;
        /// <summary>
        /// Main view of the plan guide grid, with MultiSelect on, which SelectRow and the selection
        /// events rely on.
        /// </summary>
        private Quest.Tuning.Common.DevExpressAdvBandedGridView grdViewPlanGuide;
        private DevExpress.XtraGrid.Views.BandedGrid.GridBand gridBand1;
        private DevExpress.XtraGrid.Views.BandedGrid.BandedGridColumn grdColPlanGuideId;
        private DevExpress.XtraGrid.Views.BandedGrid.BandedGridColumn grdColPlanGuideName;
        private DevExpress.XtraGrid.Views.BandedGrid.BandedGridColumn grdColCreateDate;
        private DevExpress.XtraGrid.Views.BandedGrid.BandedGridColumn grdColModifyDate;
        private DevExpress.XtraGrid.Views.BandedGrid.BandedGridColumn grdColIsDisabled;
        private DevExpress.XtraGrid.Views.BandedGrid.BandedGridColumn grdColQueryText;
        private DevExpress.XtraGrid.Views.BandedGrid.BandedGridColumn grdColScopeType;
        private DevExpress.XtraGrid.Views.BandedGrid.BandedGridColumn grdColScopeObjName;
        private DevExpress.XtraGrid.Views.BandedGrid.BandedGridColumn grdColScopeBatch;
        private DevExpress.XtraGrid.Views.BandedGrid.BandedGridColumn grdColParameters;
        private DevExpress.XtraGrid.Views.BandedGrid.BandedGridColumn grdColHints;
        private DevExpress.XtraGrid.Views.BandedGrid.BandedGridColumn grdColMessage;
        /// <summary>
        /// Icon pictures, reached only by the index constants at the top of the class.
        /// </summary>
        private DevExpress.Utils.ImageCollection imgBar;
        private DevExpress.XtraBars.BarManager planGuideManager;
        private DevExpress.XtraBars.BarDockControl barDockControlTop;
        private DevExpress.XtraBars.BarDockControl barDockControlBottom;
        private DevExpress.XtraBars.BarDockControl barDockControlLeft;
        private DevExpress.XtraBars.BarDockControl barDockControlRight;
        /// <summary>
        /// Right-click menu filled by InsertRightClickMenuItem and shown by the mouse and menu
        /// handlers.
        /// </summary>
        private DevExpress.XtraBars.PopupMenu planGuidePopup;
        private DevExpress.Utils.ToolTipController toolTipPGStatus;
        private DevExpress.XtraGrid.Views.BandedGrid.BandedGridColumn grdColIsValid;
        private DevExpress.XtraEditors.Repository.RepositoryItemPopupContainerEdit repositoryItemPopupMessage;
        /// <summary>
        /// Popup holding the message grid, shown from Message cell clicks.
        /// </summary>
        private Quest.Tuning.Common.DevExpressPopupContainerControl devExpressPopupContainemessage;
        private DevExpress.XtraGrid.GridControl gridControlMessage;
        private Quest.Tuning.Common.DevExpressGridView gridViewMessage;
        private DevExpress.XtraGrid.Columns.GridColumn grdColMessageGrid;
        private DevExpress.XtraGrid.Columns.GridColumn grdColStatusGrid;
        private DevExpress.XtraEditors.Repository.RepositoryItemMemoEdit memoMessage;
        private DevExpress.XtraGrid.Columns.GridColumn grdColRowNumGrid;
        private DevExpress.XtraGrid.Columns.GridColumn gridColFormatGrid;
        /// <summary>
        /// Checkbox editor of the Enabled column, whose EditValueChanging handler turns ticks into
        /// enable or disable events.
        /// </summary>
        private DevExpress.XtraEditors.Repository.RepositoryItemCheckEdit repositoryItemCheckEdit1;
        private DevExpress.XtraGrid.Columns.GridColumn grdColIcon;

        /// <summary>
        /// Builds the controls and wires every handler in this class. The two cmbFilter items set
        /// here last only until Load replaces them with column captions. The imgBar key order must
        /// match the image index constants.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ucPlanGuidGrid));
            this.grdPlanGuide = new DevExpress.XtraGrid.GridControl();
            this.grdViewPlanGuide = new Quest.Tuning.Common.DevExpressAdvBandedGridView();
            this.gridBand1 = new DevExpress.XtraGrid.Views.BandedGrid.GridBand();
            this.grdColPlanGuideName = new DevExpress.XtraGrid.Views.BandedGrid.BandedGridColumn();
            this.grdColQueryText = new DevExpress.XtraGrid.Views.BandedGrid.BandedGridColumn();
            this.grdColScopeObjName = new DevExpress.XtraGrid.Views.BandedGrid.BandedGridColumn();
            this.grdColIsDisabled = new DevExpress.XtraGrid.Views.BandedGrid.BandedGridColumn();
            this.repositoryItemCheckEdit1 = new DevExpress.XtraEditors.Repository.RepositoryItemCheckEdit();
            this.grdColMessage = new DevExpress.XtraGrid.Views.BandedGrid.BandedGridColumn();
            this.grdColHints = new DevExpress.XtraGrid.Views.BandedGrid.BandedGridColumn();
            this.grdColParameters = new DevExpress.XtraGrid.Views.BandedGrid.BandedGridColumn();
            this.grdColScopeType = new DevExpress.XtraGrid.Views.BandedGrid.BandedGridColumn();
            this.grdColScopeBatch = new DevExpress.XtraGrid.Views.BandedGrid.BandedGridColumn();
            this.grdColCreateDate = new DevExpress.XtraGrid.Views.BandedGrid.BandedGridColumn();
            this.grdColModifyDate = new DevExpress.XtraGrid.Views.BandedGrid.BandedGridColumn();
            this.grdColIsValid = new DevExpress.XtraGrid.Views.BandedGrid.BandedGridColumn();
            this.grdColPlanGuideId = new DevExpress.XtraGrid.Views.BandedGrid.BandedGridColumn();
            this.repChkSelected = new DevExpress.XtraEditors.Repository.RepositoryItemCheckEdit();
            this.repositoryItemPopupMessage = new DevExpress.XtraEditors.Repository.RepositoryItemPopupContainerEdit();
            this.devExpressPopupContainemessage = new Quest.Tuning.Common.DevExpressPopupContainerControl(this.components);
            this.gridControlMessage = new DevExpress.XtraGrid.GridControl();
            this.gridViewMessage = new Quest.Tuning.Common.DevExpressGridView();
            this.grdColMessageGrid = new DevExpress.XtraGrid.Columns.GridColumn();
            this.memoMessage = new DevExpress.XtraEditors.Repository.RepositoryItemMemoEdit();
            this.grdColStatusGrid = new DevExpress.XtraGrid.Columns.GridColumn();
            this.grdColRowNumGrid = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gridColFormatGrid = new DevExpress.XtraGrid.Columns.GridColumn();
            this.grdColIcon = new DevExpress.XtraGrid.Columns.GridColumn();
            this.planGuideManager = new DevExpress.XtraBars.BarManager(this.components);
            this.barDockControlTop = new DevExpress.XtraBars.BarDockControl();
            this.barDockControlBottom = new DevExpress.XtraBars.BarDockControl();
            this.barDockControlLeft = new DevExpress.XtraBars.BarDockControl();
            this.barDockControlRight = new DevExpress.XtraBars.BarDockControl();
            this.toolTipPGStatus = new DevExpress.Utils.ToolTipController(this.components);
            this.pnlFilterCriteria = new DevExpress.XtraEditors.PanelControl();
            this.cmbFilter = new DevExpress.XtraEditors.ComboBoxEdit();
            this.btnClosed = new DevExpress.XtraEditors.SimpleButton();
            this.comboxSQLHandle = new DevExpress.XtraEditors.ComboBoxEdit();
            this.btnFilter = new DevExpress.XtraEditors.SimpleButton();
            this.lblFiter = new DevExpress.XtraEditors.LabelControl();
            this.popContainerSQLText = new Quest.Tuning.Common.DevExpressPopupContainerControl(this.components);
            this.sqlFilterEditor = new Quest.Tuning.Common.SQLTextEditorCtrl();
            this.imgBar = new DevExpress.Utils.ImageCollection(this.components);
            this.planGuidePopup = new DevExpress.XtraBars.PopupMenu(this.components);
            ((System.ComponentModel.ISupportInitialize)(this.grdPlanGuide)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.grdViewPlanGuide)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemCheckEdit1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.repChkSelected)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemPopupMessage)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.devExpressPopupContainemessage)).BeginInit();
            this.devExpressPopupContainemessage.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.gridControlMessage)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridViewMessage)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.memoMessage)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.planGuideManager)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pnlFilterCriteria)).BeginInit();
            this.pnlFilterCriteria.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.cmbFilter.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.comboxSQLHandle.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.popContainerSQLText)).BeginInit();
            this.popContainerSQLText.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.imgBar)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.planGuidePopup)).BeginInit();
            this.SuspendLayout();
            // 
            // grdPlanGuide
            // 
            this.grdPlanGuide.Dock = System.Windows.Forms.DockStyle.Fill;
            this.grdPlanGuide.Location = new System.Drawing.Point(0, 28);
            this.grdPlanGuide.MainView = this.grdViewPlanGuide;
            this.grdPlanGuide.Name = "grdPlanGuide";
            this.grdPlanGuide.RepositoryItems.AddRange(new DevExpress.XtraEditors.Repository.RepositoryItem[] {
            this.repChkSelected,
            this.repositoryItemPopupMessage,
            this.repositoryItemCheckEdit1});
            this.grdPlanGuide.Size = new System.Drawing.Size(1091, 404);
            this.grdPlanGuide.TabIndex = 0;
            this.grdPlanGuide.ToolTipController = this.toolTipPGStatus;
            this.grdPlanGuide.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] {
            this.grdViewPlanGuide});
            this.grdPlanGuide.Load += new System.EventHandler(this.grdPlanGuide_Load);
            // 
            // grdViewPlanGuide
            // 
            this.grdViewPlanGuide.Bands.AddRange(new DevExpress.XtraGrid.Views.BandedGrid.GridBand[] {
            this.gridBand1});
            this.grdViewPlanGuide.Columns.AddRange(new DevExpress.XtraGrid.Views.BandedGrid.BandedGridColumn[] {
            this.grdColPlanGuideName,
            this.grdColQueryText,
            this.grdColHints,
            this.grdColParameters,
            this.grdColMessage,
            this.grdColIsDisabled,
            this.grdColScopeType,
            this.grdColScopeObjName,
            this.grdColScopeBatch,
            this.grdColCreateDate,
            this.grdColModifyDate,
            this.grdColPlanGuideId,
            this.grdColIsValid});
            this.grdViewPlanGuide.FocusRectStyle = DevExpress.XtraGrid.Views.Grid.DrawFocusRectStyle.RowFocus;
            this.grdViewPlanGuide.GridControl = this.grdPlanGuide;
            this.grdViewPlanGuide.Name = "grdViewPlanGuide";
            this.grdViewPlanGuide.OptionsSelection.EnableAppearanceFocusedCell = false;
            this.grdViewPlanGuide.OptionsSelection.MultiSelect = true;
            this.grdViewPlanGuide.OptionsView.ShowBands = false;
            this.grdViewPlanGuide.FocusedRowChanged += new DevExpress.XtraGrid.Views.Base.FocusedRowChangedEventHandler(this.grdViewPlanGuide_FocusedRowChanged);
            this.grdViewPlanGuide.SelectionChanged += new DevExpress.Data.SelectionChangedEventHandler(this.grdViewPlanGuide_SelectionChanged);
            this.grdViewPlanGuide.KeyDown += new System.Windows.Forms.KeyEventHandler(this.grdViewPlanGuide_KeyDown);
            this.grdViewPlanGuide.CustomColumnDisplayText += new DevExpress.XtraGrid.Views.Base.CustomColumnDisplayTextEventHandler(this.grdViewPlanGuide_CustomColumnDisplayText);
            this.grdViewPlanGuide.CustomDrawCell += new DevExpress.XtraGrid.Views.Base.RowCellCustomDrawEventHandler(this.grdViewPlanGuide_CustomDrawCell);
            this.grdViewPlanGuide.MouseDown += new System.Windows.Forms.MouseEventHandler(this.grdViewPlanGuide_MouseDown);
            this.grdViewPlanGuide.ColumnFilterChanged += new System.EventHandler(this.grdViewPlanGuide_ColumnFilterChanged);
            this.grdViewPlanGuide.RowCellClick += new DevExpress.XtraGrid.Views.Grid.RowCellClickEventHandler(this.grdViewPlanGuide_RowCellClick);
            this.grdViewPlanGuide.ShowGridMenu += new DevExpress.XtraGrid.Views.Grid.GridMenuEventHandler(this.grdViewPlanGuide_ShowGridMenu);
            // 
            // gridBand1
            // 
            this.gridBand1.Caption = "gridBand1";
            this.gridBand1.Columns.Add(this.grdColPlanGuideName);
            this.gridBand1.Columns.Add(this.grdColQueryText);
            this.gridBand1.Columns.Add(this.grdColScopeObjName);
            this.gridBand1.Columns.Add(this.grdColIsDisabled);
            this.gridBand1.Columns.Add(this.grdColMessage);
            this.gridBand1.Columns.Add(this.grdColHints);
            this.gridBand1.Columns.Add(this.grdColParameters);
            this.gridBand1.Columns.Add(this.grdColScopeType);
            this.gridBand1.Columns.Add(this.grdColScopeBatch);
            this.gridBand1.Columns.Add(this.grdColCreateDate);
            this.gridBand1.Columns.Add(this.grdColModifyDate);
            this.gridBand1.Columns.Add(this.grdColIsValid);
            this.gridBand1.Columns.Add(this.grdColPlanGuideId);
            this.gridBand1.MinWidth = 20;
            this.gridBand1.Name = "gridBand1";
            this.gridBand1.OptionsBand.ShowCaption = false;
            this.gridBand1.OptionsBand.ShowInCustomizationForm = false;
            this.gridBand1.Width = 699;
            // 
            // grdColPlanGuideName
            // 
            this.grdColPlanGuideName.AppearanceCell.Options.UseTextOptions = true;
            this.grdColPlanGuideName.AppearanceCell.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Near;
            this.grdColPlanGuideName.Caption = "Name";
            this.grdColPlanGuideName.Name = "grdColPlanGuideName";
            this.grdColPlanGuideName.OptionsColumn.AllowEdit = false;
            this.grdColPlanGuideName.OptionsColumn.AllowFocus = false;
            this.grdColPlanGuideName.OptionsColumn.ReadOnly = true;
            this.grdColPlanGuideName.Visible = true;
            this.grdColPlanGuideName.Width = 81;
            // 
            // grdColQueryText
            // 
            this.grdColQueryText.AppearanceCell.Options.UseTextOptions = true;
            this.grdColQueryText.AppearanceCell.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Near;
            this.grdColQueryText.Caption = "Query Text";
            this.grdColQueryText.Name = "grdColQueryText";
            this.grdColQueryText.OptionsColumn.AllowEdit = false;
            this.grdColQueryText.OptionsColumn.AllowGroup = DevExpress.Utils.DefaultBoolean.False;
            this.grdColQueryText.OptionsColumn.ReadOnly = true;
            this.grdColQueryText.Visible = true;
            this.grdColQueryText.Width = 92;
            // 
            // grdColScopeObjName
            // 
            this.grdColScopeObjName.AppearanceCell.Options.UseTextOptions = true;
            this.grdColScopeObjName.AppearanceCell.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Near;
            this.grdColScopeObjName.Caption = "Scope Object Name";
            this.grdColScopeObjName.Name = "grdColScopeObjName";
            this.grdColScopeObjName.OptionsColumn.AllowEdit = false;
            this.grdColScopeObjName.OptionsColumn.ReadOnly = true;
            this.grdColScopeObjName.Visible = true;
            this.grdColScopeObjName.Width = 169;
            // 
            // grdColIsDisabled
            // 
            this.grdColIsDisabled.AppearanceCell.Options.UseTextOptions = true;
            this.grdColIsDisabled.AppearanceCell.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Near;
            this.grdColIsDisabled.Caption = "Enabled";
            this.grdColIsDisabled.ColumnEdit = this.repositoryItemCheckEdit1;
            this.grdColIsDisabled.Name = "grdColIsDisabled";
            this.grdColIsDisabled.Visible = true;
            this.grdColIsDisabled.Width = 101;
            // 
            // repositoryItemCheckEdit1
            // 
            this.repositoryItemCheckEdit1.AutoHeight = false;
            this.repositoryItemCheckEdit1.Name = "repositoryItemCheckEdit1";
            this.repositoryItemCheckEdit1.EditValueChanging += new DevExpress.XtraEditors.Controls.ChangingEventHandler(this.repositoryItemCheckEdit1_EditValueChanging);
            // 
            // grdColMessage
            // 
            this.grdColMessage.AppearanceCell.Options.UseTextOptions = true;
            this.grdColMessage.AppearanceCell.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Near;
            this.grdColMessage.Caption = "Message";
            this.grdColMessage.Name = "grdColMessage";
            this.grdColMessage.OptionsColumn.AllowEdit = false;
            this.grdColMessage.Visible = true;
            this.grdColMessage.Width = 256;
            // 
            // grdColHints
            // 
            this.grdColHints.AppearanceCell.Options.UseTextOptions = true;
            this.grdColHints.AppearanceCell.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Near;
            this.grdColHints.Caption = "Hint";
            this.grdColHints.Name = "grdColHints";
            this.grdColHints.OptionsColumn.AllowEdit = false;
            this.grdColHints.OptionsColumn.ReadOnly = true;
            this.grdColHints.Width = 42;
            // 
            // grdColParameters
            // 
            this.grdColParameters.AppearanceCell.Options.UseTextOptions = true;
            this.grdColParameters.AppearanceCell.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Near;
            this.grdColParameters.Caption = "Parameters";
            this.grdColParameters.Name = "grdColParameters";
            this.grdColParameters.OptionsColumn.AllowEdit = false;
            this.grdColParameters.OptionsColumn.ReadOnly = true;
            this.grdColParameters.Width = 72;
            // 
            // grdColScopeType
            // 
            this.grdColScopeType.AppearanceCell.Options.UseTextOptions = true;
            this.grdColScopeType.AppearanceCell.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Near;
            this.grdColScopeType.Caption = "Scope Type";
            this.grdColScopeType.Name = "grdColScopeType";
            this.grdColScopeType.OptionsColumn.AllowEdit = false;
            this.grdColScopeType.OptionsColumn.ReadOnly = true;
            this.grdColScopeType.Width = 77;
            // 
            // grdColScopeBatch
            // 
            this.grdColScopeBatch.AppearanceCell.Options.UseTextOptions = true;
            this.grdColScopeBatch.AppearanceCell.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Near;
            this.grdColScopeBatch.Caption = "Scope Batch";
            this.grdColScopeBatch.Name = "grdColScopeBatch";
            this.grdColScopeBatch.OptionsColumn.AllowEdit = false;
            this.grdColScopeBatch.OptionsColumn.ReadOnly = true;
            this.grdColScopeBatch.Width = 86;
            // 
            // grdColCreateDate
            // 
            this.grdColCreateDate.AppearanceCell.Options.UseTextOptions = true;
            this.grdColCreateDate.AppearanceCell.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Near;
            this.grdColCreateDate.Caption = "Create Date";
            this.grdColCreateDate.DisplayFormat.FormatString = "d";
            this.grdColCreateDate.DisplayFormat.FormatType = DevExpress.Utils.FormatType.DateTime;
            this.grdColCreateDate.Name = "grdColCreateDate";
            this.grdColCreateDate.OptionsColumn.AllowEdit = false;
            this.grdColCreateDate.OptionsColumn.ReadOnly = true;
            this.grdColCreateDate.Width = 82;
            // 
            // grdColModifyDate
            // 
            this.grdColModifyDate.AppearanceCell.Options.UseTextOptions = true;
            this.grdColModifyDate.AppearanceCell.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Near;
            this.grdColModifyDate.Caption = "Modify Date";
            this.grdColModifyDate.DisplayFormat.FormatString = "d";
            this.grdColModifyDate.DisplayFormat.FormatType = DevExpress.Utils.FormatType.DateTime;
            this.grdColModifyDate.GroupFormat.FormatString = "d";
            this.grdColModifyDate.GroupFormat.FormatType = DevExpress.Utils.FormatType.DateTime;
            this.grdColModifyDate.Name = "grdColModifyDate";
            this.grdColModifyDate.OptionsColumn.AllowEdit = false;
            this.grdColModifyDate.OptionsColumn.ReadOnly = true;
            this.grdColModifyDate.Width = 98;
            // 
            // grdColIsValid
            // 
            this.grdColIsValid.Caption = "Valid/Invalid";
            this.grdColIsValid.Name = "grdColIsValid";
            this.grdColIsValid.OptionsColumn.AllowEdit = false;
            this.grdColIsValid.OptionsColumn.AllowFocus = false;
            // 
            // grdColPlanGuideId
            // 
            this.grdColPlanGuideId.AppearanceCell.Options.UseTextOptions = true;
            this.grdColPlanGuideId.AppearanceCell.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Near;
            this.grdColPlanGuideId.Caption = "ID";
            this.grdColPlanGuideId.Name = "grdColPlanGuideId";
            this.grdColPlanGuideId.OptionsColumn.AllowEdit = false;
            this.grdColPlanGuideId.OptionsColumn.ReadOnly = true;
            this.grdColPlanGuideId.Width = 40;
            // 
            // repChkSelected
            // 
            this.repChkSelected.AutoHeight = false;
            this.repChkSelected.Name = "repChkSelected";
            // 
            // repositoryItemPopupMessage
            // 
            this.repositoryItemPopupMessage.AutoHeight = false;
            this.repositoryItemPopupMessage.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.repositoryItemPopupMessage.Name = "repositoryItemPopupMessage";
            this.repositoryItemPopupMessage.PopupControl = this.devExpressPopupContainemessage;
            this.repositoryItemPopupMessage.Popup += new System.EventHandler(this.repositoryItemPopupMessage_Popup);
            // 
            // devExpressPopupContainemessage
            // 
            this.devExpressPopupContainemessage.Controls.Add(this.gridControlMessage);
            this.devExpressPopupContainemessage.Cursor = System.Windows.Forms.Cursors.Arrow;
            this.devExpressPopupContainemessage.Location = new System.Drawing.Point(44, 176);
            this.devExpressPopupContainemessage.Name = "devExpressPopupContainemessage";
            this.devExpressPopupContainemessage.Size = new System.Drawing.Size(319, 184);
            this.devExpressPopupContainemessage.TabIndex = 16;
            // 
            // gridControlMessage
            // 
            this.gridControlMessage.Cursor = System.Windows.Forms.Cursors.Arrow;
            this.gridControlMessage.Dock = System.Windows.Forms.DockStyle.Fill;
            this.gridControlMessage.Location = new System.Drawing.Point(0, 0);
            this.gridControlMessage.MainView = this.gridViewMessage;
            this.gridControlMessage.MenuManager = this.planGuideManager;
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
            // planGuideManager
            // 
            this.planGuideManager.DockControls.Add(this.barDockControlTop);
            this.planGuideManager.DockControls.Add(this.barDockControlBottom);
            this.planGuideManager.DockControls.Add(this.barDockControlLeft);
            this.planGuideManager.DockControls.Add(this.barDockControlRight);
            this.planGuideManager.Form = this;
            this.planGuideManager.MaxItemId = 0;
            // 
            // barDockControlTop
            // 
            this.barDockControlTop.CausesValidation = false;
            this.barDockControlTop.Dock = System.Windows.Forms.DockStyle.Top;
            this.barDockControlTop.Location = new System.Drawing.Point(0, 0);
            this.barDockControlTop.Size = new System.Drawing.Size(1091, 0);
            // 
            // barDockControlBottom
            // 
            this.barDockControlBottom.CausesValidation = false;
            this.barDockControlBottom.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.barDockControlBottom.Location = new System.Drawing.Point(0, 432);
            this.barDockControlBottom.Size = new System.Drawing.Size(1091, 0);
            // 
            // barDockControlLeft
            // 
            this.barDockControlLeft.CausesValidation = false;
            this.barDockControlLeft.Dock = System.Windows.Forms.DockStyle.Left;
            this.barDockControlLeft.Location = new System.Drawing.Point(0, 0);
            this.barDockControlLeft.Size = new System.Drawing.Size(0, 432);
            // 
            // barDockControlRight
            // 
            this.barDockControlRight.CausesValidation = false;
            this.barDockControlRight.Dock = System.Windows.Forms.DockStyle.Right;
            this.barDockControlRight.Location = new System.Drawing.Point(1091, 0);
            this.barDockControlRight.Size = new System.Drawing.Size(0, 432);
            // 
            // toolTipPGStatus
            // 
            this.toolTipPGStatus.GetActiveObjectInfo += new DevExpress.Utils.ToolTipControllerGetActiveObjectInfoEventHandler(this.toolTipPGStatus_GetActiveObjectInfo);
            // 
            // pnlFilterCriteria
            // 
            this.pnlFilterCriteria.Appearance.BackColor = System.Drawing.Color.FromArgb(247, 245, 241);
            this.pnlFilterCriteria.Appearance.Options.UseBackColor = true;
            this.pnlFilterCriteria.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            this.pnlFilterCriteria.Controls.Add(this.cmbFilter);
            this.pnlFilterCriteria.Controls.Add(this.btnClosed);
            this.pnlFilterCriteria.Controls.Add(this.comboxSQLHandle);
            this.pnlFilterCriteria.Controls.Add(this.btnFilter);
            this.pnlFilterCriteria.Controls.Add(this.lblFiter);
            this.pnlFilterCriteria.Dock = System.Windows.Forms.DockStyle.Top;
            this.pnlFilterCriteria.Location = new System.Drawing.Point(0, 0);
            this.pnlFilterCriteria.MinimumSize = new System.Drawing.Size(500, 0);
            this.pnlFilterCriteria.Name = "pnlFilterCriteria";
            this.pnlFilterCriteria.Size = new System.Drawing.Size(1091, 28);
            this.pnlFilterCriteria.TabIndex = 10;
            // 
            // cmbFilter
            // 
            this.cmbFilter.EditValue = "Query Text";
            this.cmbFilter.Location = new System.Drawing.Point(73, 4);
            this.cmbFilter.Name = "cmbFilter";
            this.cmbFilter.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.cmbFilter.Properties.Items.AddRange(new object[] {
            "Query Text",
            "Plan Guide Id"});
            this.cmbFilter.Properties.TextEditStyle = DevExpress.XtraEditors.Controls.TextEditStyles.HideTextEditor;
            this.cmbFilter.Size = new System.Drawing.Size(171, 20);
            this.cmbFilter.TabIndex = 24;
            this.cmbFilter.SelectedIndexChanged += new System.EventHandler(this.cmbFilter_SelectedIndexChanged);
            this.cmbFilter.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.cmbFilter_KeyPress);
            // 
            // btnClosed
            // 
            this.btnClosed.AllowFocus = false;
            this.btnClosed.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
            | System.Windows.Forms.AnchorStyles.Left)));
            this.btnClosed.Appearance.BackColor = System.Drawing.Color.Transparent;
            this.btnClosed.Appearance.BackColor2 = System.Drawing.Color.Transparent;
            this.btnClosed.Appearance.BorderColor = System.Drawing.Color.Transparent;
            this.btnClosed.Appearance.Options.UseBackColor = true;
            this.btnClosed.Appearance.Options.UseBorderColor = true;
            this.btnClosed.ButtonStyle = DevExpress.XtraEditors.Controls.BorderStyles.UltraFlat;
            this.btnClosed.Image = ((System.Drawing.Image)(resources.GetObject("btnClosed.Image")));
            this.btnClosed.ImageLocation = DevExpress.XtraEditors.ImageLocation.MiddleCenter;
            this.btnClosed.Location = new System.Drawing.Point(5, 6);
            this.btnClosed.Margin = new System.Windows.Forms.Padding(0, 3, 0, 3);
            this.btnClosed.Name = "btnClosed";
            this.btnClosed.Size = new System.Drawing.Size(15, 15);
            this.btnClosed.TabIndex = 23;
            this.btnClosed.ToolTip = "Close the Filter Panel";
            this.btnClosed.Click += new System.EventHandler(this.btnClosed_Click);
            // 
            // comboxSQLHandle
            // 
            this.comboxSQLHandle.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
            | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.comboxSQLHandle.Location = new System.Drawing.Point(246, 4);
            this.comboxSQLHandle.Name = "comboxSQLHandle";
            this.comboxSQLHandle.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.comboxSQLHandle.ShowToolTips = false;
            this.comboxSQLHandle.Size = new System.Drawing.Size(713, 20);
            this.comboxSQLHandle.TabIndex = 22;
            this.comboxSQLHandle.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.comboxSQLHandle_KeyPress);
            this.comboxSQLHandle.QueryPopUp += new System.ComponentModel.CancelEventHandler(this.comboxSQLHandle_QueryPopUp);
            // 
            // btnFilter
            // 
            this.btnFilter.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.btnFilter.ImageIndex = 20;
            this.btnFilter.Location = new System.Drawing.Point(965, 2);
            this.btnFilter.Name = "btnFilter";
            this.btnFilter.Size = new System.Drawing.Size(120, 23);
            this.btnFilter.TabIndex = 16;
            this.btnFilter.Text = "Apply Filter / Refresh";
            this.btnFilter.ToolTip = "Apply filter and refresh";
            this.btnFilter.Click += new System.EventHandler(this.btnFilter_Click);
            // 
            // lblFiter
            // 
            this.lblFiter.Location = new System.Drawing.Point(24, 7);
            this.lblFiter.Name = "lblFiter";
            this.lblFiter.Size = new System.Drawing.Size(43, 13);
            this.lblFiter.TabIndex = 0;
            this.lblFiter.Text = "Filter By:";
            // 
            // popContainerSQLText
            // 
            this.popContainerSQLText.Controls.Add(this.sqlFilterEditor);
            this.popContainerSQLText.Location = new System.Drawing.Point(230, 155);
            this.popContainerSQLText.Name = "popContainerSQLText";
            this.popContainerSQLText.Size = new System.Drawing.Size(200, 100);
            this.popContainerSQLText.TabIndex = 11;
            this.popContainerSQLText.EmptyEditClosed += new DevExpress.XtraEditors.Controls.ClosedEventHandler(this.popContainerSQLText_EmptyEditClosed);
            // 
            // sqlFilterEditor
            // 
            this.sqlFilterEditor.Dock = System.Windows.Forms.DockStyle.Fill;
            this.sqlFilterEditor.Location = new System.Drawing.Point(0, 0);
            this.sqlFilterEditor.Modified = false;
            this.sqlFilterEditor.Name = "sqlFilterEditor";
            this.sqlFilterEditor.ReadOnly = false;
            this.sqlFilterEditor.ShowMenuBar = false;
            this.sqlFilterEditor.ShowOpenInSQLInspectorMenuItem = false;
            this.sqlFilterEditor.ShowOptimizeBatchMenuItem = false;
            this.sqlFilterEditor.ShowOptimizeGroupMenuItem = false;
            this.sqlFilterEditor.ShowOptimizeInQueueBtn = false;
            this.sqlFilterEditor.ShowOptimizeInSQLabBtn = false;
            this.sqlFilterEditor.ShowSavetoRepositoryBtn = false;
            this.sqlFilterEditor.ShowToolBar = false;
            this.sqlFilterEditor.Size = new System.Drawing.Size(200, 100);
            this.sqlFilterEditor.SQLText = "";
            this.sqlFilterEditor.TabIndex = 0;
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
            this.imgBar.Images.SetKeyName(6, "PlanGuide_Invalid.png");
            this.imgBar.Images.SetKeyName(7, "PlanGuideValidUnknown.png");
            this.imgBar.Images.SetKeyName(8, "errorMessage.gif");
            // 
            // planGuidePopup
            // 
            this.planGuidePopup.Manager = this.planGuideManager;
            this.planGuidePopup.Name = "planGuidePopup";
            // 
            // ucPlanGuidGrid
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.devExpressPopupContainemessage);
            this.Controls.Add(this.popContainerSQLText);
            this.Controls.Add(this.grdPlanGuide);
            this.Controls.Add(this.pnlFilterCriteria);
            this.Controls.Add(this.barDockControlLeft);
            this.Controls.Add(this.barDockControlRight);
            this.Controls.Add(this.barDockControlBottom);
            this.Controls.Add(this.barDockControlTop);
            this.Name = "ucPlanGuidGrid";
            this.Size = new System.Drawing.Size(1091, 432);
            this.Load += new System.EventHandler(this.ucPlanGuidGrid_Load);
            ((System.ComponentModel.ISupportInitialize)(this.grdPlanGuide)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.grdViewPlanGuide)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemCheckEdit1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.repChkSelected)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemPopupMessage)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.devExpressPopupContainemessage)).EndInit();
            this.devExpressPopupContainemessage.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.gridControlMessage)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridViewMessage)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.memoMessage)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.planGuideManager)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pnlFilterCriteria)).EndInit();
            this.pnlFilterCriteria.ResumeLayout(false);
            this.pnlFilterCriteria.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.cmbFilter.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.comboxSQLHandle.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.popContainerSQLText)).EndInit();
            this.popContainerSQLText.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.imgBar)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.planGuidePopup)).EndInit();
            this.ResumeLayout(false);
        }

        #endregion
    }
}
