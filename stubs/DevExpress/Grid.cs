// Stand-in for DevExpress XtraGrid (GridControl, GridView, BandedGridView, AdvBandedGridView, GridBand, GridColumn, hit info,
// event args): built on Windows Forms (a painted RowsControl), only the members this project calls.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Drawing;
using System.Runtime.CompilerServices;
using System.Windows.Forms;
using DevExpress.Data;
using DevExpress.Data.Filtering;
using DevExpress.Utils;
using DevExpress.Utils.Drawing;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Base;
using DevExpress.XtraGrid.Views.Grid;
using DevExpress.XtraGrid.Views.Grid.ViewInfo;

namespace DevExpress.XtraGrid
{
    /// <summary>
    /// Imitates the XtraGrid grid control, views, columns, bands and hit info on a painted Windows
    /// Forms control. GridControl hands painting, header clicks, mouse and keys to its MainView
    /// when that is a GridView. ColumnView keeps the data source as a list and rebuilds a list of
    /// shown list indexes on each RefreshData, filtering with the compiled ActiveFilterString and
    /// sorting by SortInfo, so a row handle is a position in that list. Focus and selection follow
    /// row objects by reference across rebuilds. BeginUpdate and EndUpdate pairs hold refreshes
    /// back until the last EndUpdate. BandedGridView takes its shown columns from its visible
    /// bands.
    /// </summary>
    public enum FormatConditionEnum { None, Expression }

    public class StyleFormatCondition
    {
        public AppearanceObject Appearance { get; } = new AppearanceObject();
        public bool ApplyToRow { get; set; }
        public FormatConditionEnum Condition { get; set; }
        public string Expression { get; set; }
    }

    public class ViewCollection : Collection<BaseView>
    {
        public void AddRange(BaseView[] views)
        {
            foreach (BaseView tmpView in views)
            {
                Add(tmpView);
            }
        }
    }

    /// <summary>The grid control: shows the rows of its MainView (a GridView) and passes mouse and keys to it.</summary>
    public class GridControl : RowsControl, ISupportInitialize
    {
        public const int InvalidRowHandle = int.MinValue;
        public const int AutoFilterRowHandle = -999997;
        private BaseView FMainView;
        private object FDataSource;

        public event EventHandler Load;

        public BaseView MainView
        {
            get { return FMainView; }
            set
            {
                FMainView = value;
                if (value != null)
                {
                    value.GridControl = this;
                    View?.SetSource(FDataSource);
                }
            }
        }

        public object DataSource
        {
            get { return FDataSource; }
            set
            {
                FDataSource = value;
                if (View != null)
                {
                    View.SetSource(value);
                }
            }
        }

        public RepositoryItemCollection RepositoryItems { get; } = new RepositoryItemCollection();
        public ViewCollection ViewCollection { get; } = new ViewCollection();
        public ToolTipController ToolTipController { get; set; }
        public object MenuManager { get; set; }

        internal GridView View { get { return FMainView as GridView; } }

        /// <summary>
        /// Ignores pt and always returns MainView, whereas the library returns the view under the
        /// point, which can be a detail view.
        /// </summary>
        public BaseView GetViewAt(Point pt)
        {
            return FMainView;
        }

        void ISupportInitialize.BeginInit()
        {
        }

        void ISupportInitialize.EndInit()
        {
        }

        protected override void OnCreateControl()
        {
            base.OnCreateControl();
            Load?.Invoke(this, EventArgs.Empty);
        }

        internal override int RowTotal { get { return View == null ? 0 : View.RowCount; } }
        internal override List<IRowsColumn> ShownColumns { get { return View == null ? new List<IRowsColumn>() : View.ShownColumns().ConvertAll(c => (IRowsColumn)c); } }
        internal override bool HeaderVisible { get { return View != null && View.OptionsView.ShowColumnHeaders; } }

        internal override void PaintCell(Graphics aGraphics, int aRow, int aColumn, Rectangle aBounds)
        {
            View.PaintCell(aGraphics, aRow, View.ShownColumns()[aColumn], aBounds);
        }

        internal override void HeaderClick(int aColumn)
        {
            View?.SortBy(View.ShownColumns()[aColumn]);
        }

        protected override void OnMouseDown(MouseEventArgs e)
        {
            DXMouseEventArgs tmpArgs = new DXMouseEventArgs(e);
            base.OnMouseDown(tmpArgs);
            View?.HandleMouseDown(tmpArgs);
        }

        protected override void OnMouseUp(MouseEventArgs e)
        {
            base.OnMouseUp(e);
            View?.RaiseMouse(2, e);
        }

        protected override void OnMouseMove(MouseEventArgs e)
        {
            base.OnMouseMove(e);
            View?.RaiseMouse(1, e);
            ToolTipController?.Track(this, e.Location);
        }

        protected override void OnKeyDown(KeyEventArgs e)
        {
            base.OnKeyDown(e);
            View?.HandleKeyDown(e);
        }
    }
}

namespace DevExpress.XtraGrid.Columns
{
    public class OptionsColumn
    {
        public bool AllowEdit { get; set; } = true;
        public bool AllowFocus { get; set; } = true;
        public bool AllowMove { get; set; } = true;
        public bool ReadOnly { get; set; }
        public DefaultBoolean AllowGroup { get; set; }
        public bool ShowInCustomizationForm { get; set; } = true;
    }

    public class GridColumn : Component, IRowsColumn
    {
        private bool FVisible;
        internal int FVisibleIndex = -1;
        private int FWidth = 75;
        private string FCaption = "";

        public AppearanceObject AppearanceCell { get; } = new AppearanceObject();
        public OptionsColumn OptionsColumn { get; } = new OptionsColumn();
        public FormatInfo DisplayFormat { get; } = new FormatInfo();
        public FormatInfo GroupFormat { get; } = new FormatInfo();
        public string Name { get; set; }
        public string FieldName { get; set; } = "";
        public UnboundColumnType UnboundType { get; set; }
        public RepositoryItem ColumnEdit { get; set; }
        public int MaxWidth { get; set; }
        public ColumnView View { get; internal set; }
        public string Caption { get { return FCaption; } set { FCaption = value; Changed(); } }
        public int Width { get { return FWidth; } set { FWidth = value; Changed(); } }

        public bool Visible
        {
            get { return FVisible; }
            set
            {
                FVisible = value;
                if (!value)
                {
                    FVisibleIndex = -1;
                }
                Changed();
            }
        }

        /// <summary>The column's position among the view's shown columns (-1 when hidden).</summary>
        public int VisibleIndex
        {
            get { return FVisible && View is GridView tmpView ? tmpView.ShownColumns().IndexOf(this) : -1; }
            set
            {
                FVisibleIndex = value;
                FVisible = value >= 0;
                Changed();
            }
        }

        string IRowsColumn.HeaderText { get { return string.IsNullOrEmpty(FCaption) ? FieldName : FCaption; } }
        int IRowsColumn.ColumnWidth { get { return FWidth; } set { FWidth = value; } }
        int IRowsColumn.ColumnMaxWidth { get { return MaxWidth; } }

        private void Changed()
        {
            View?.LayoutChanged();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                View?.Columns.Remove(this);
            }
            base.Dispose(disposing);
        }
    }

    public class GridColumnCollection : Collection<GridColumn>
    {
        private readonly ColumnView FView;

        internal GridColumnCollection(ColumnView aView)
        {
            FView = aView;
        }

        public void AddRange(GridColumn[] columns)
        {
            foreach (GridColumn tmpColumn in columns)
            {
                Add(tmpColumn);
            }
        }

        protected override void InsertItem(int index, GridColumn item)
        {
            base.InsertItem(index, item);
            item.View = FView;
            FView.LayoutChanged();
        }

        protected override void RemoveItem(int index)
        {
            this[index].View = null;
            base.RemoveItem(index);
            FView.LayoutChanged();
        }
    }

    public class GridColumnSortInfo
    {
        public GridColumnSortInfo(GridColumn column, ColumnSortOrder sortOrder)
        {
            Column = column;
            SortOrder = sortOrder;
        }

        public GridColumn Column { get; }
        public ColumnSortOrder SortOrder { get; }
    }

    public class GridColumnSortInfoCollection : Collection<GridColumnSortInfo>
    {
        internal Action FChanged;

        public void AddRange(GridColumnSortInfo[] sortInfos)
        {
            foreach (GridColumnSortInfo tmpInfo in sortInfos)
            {
                Items.Add(tmpInfo);
            }
            FChanged?.Invoke();
        }
    }
}

namespace DevExpress.XtraGrid.Menu
{
    /// <summary>
    /// Has no members in this stub, unlike the library's menu class, which holds the menu items,
    /// and ShowGridMenu passes null for it.
    /// </summary>
    public class GridViewMenu
    {
    }
}

namespace DevExpress.XtraGrid.Views.Base
{
    public class FocusedRowChangedEventArgs : EventArgs
    {
        public FocusedRowChangedEventArgs(int prevFocusedRowHandle, int focusedRowHandle)
        {
            PrevFocusedRowHandle = prevFocusedRowHandle;
            FocusedRowHandle = focusedRowHandle;
        }

        public int PrevFocusedRowHandle { get; }
        public int FocusedRowHandle { get; }
    }

    public delegate void FocusedRowChangedEventHandler(object sender, FocusedRowChangedEventArgs e);

    public class CustomColumnDisplayTextEventArgs : EventArgs
    {
        public CustomColumnDisplayTextEventArgs(int rowHandle, GridColumn column, object value, string displayText)
        {
            RowHandle = rowHandle;
            Column = column;
            Value = value;
            DisplayText = displayText;
        }

        public int RowHandle { get; }
        public GridColumn Column { get; }
        public object Value { get; }
        public string DisplayText { get; set; }
    }

    public delegate void CustomColumnDisplayTextEventHandler(object sender, CustomColumnDisplayTextEventArgs e);

    public class RowCellCustomDrawEventArgs : EventArgs
    {
        public RowCellCustomDrawEventArgs(GraphicsCache cache, Rectangle bounds, AppearanceObject appearance, int rowHandle, GridColumn column, object cellValue, string displayText)
        {
            Cache = cache;
            Bounds = bounds;
            Appearance = appearance;
            RowHandle = rowHandle;
            Column = column;
            CellValue = cellValue;
            DisplayText = displayText;
        }

        public GraphicsCache Cache { get; }
        public Graphics Graphics { get { return Cache.Graphics; } }
        public Rectangle Bounds { get; }
        public AppearanceObject Appearance { get; }
        public int RowHandle { get; }
        public GridColumn Column { get; }
        public object CellValue { get; }
        public string DisplayText { get; set; }
        public bool Handled { get; set; }
    }

    public delegate void RowCellCustomDrawEventHandler(object sender, RowCellCustomDrawEventArgs e);

    public class CustomColumnDataEventArgs : EventArgs
    {
        public CustomColumnDataEventArgs(GridColumn column, int listSourceRowIndex, object row)
        {
            Column = column;
            ListSourceRowIndex = listSourceRowIndex;
            Row = row;
        }

        public GridColumn Column { get; }
        public int ListSourceRowIndex { get; }
        public object Row { get; }
        public object Value { get; set; }
    }

    public delegate void CustomColumnDataEventHandler(object sender, CustomColumnDataEventArgs e);

    public abstract class BaseView : Component, ISupportInitialize
    {
        public GridControl GridControl { get; set; }
        public string Name { get; set; }

        public event KeyEventHandler KeyDown;
        public event MouseEventHandler MouseDown;
        public event MouseEventHandler MouseUp;
        public event MouseEventHandler MouseMove;

        /// <summary>Raises MouseMove (aKind 1), MouseUp (2) or MouseDown (other) with the grid control's client coordinates.</summary>
        internal void RaiseMouse(int aKind, MouseEventArgs e)
        {
            (aKind == 1 ? MouseMove : aKind == 2 ? MouseUp : MouseDown)?.Invoke(this, e);
        }

        internal void RaiseKeyDown(KeyEventArgs e)
        {
            KeyDown?.Invoke(this, e);
        }

        void ISupportInitialize.BeginInit()
        {
        }

        void ISupportInitialize.EndInit()
        {
            GridControl?.RowsChanged();
        }
    }

    /// <summary>The rows of a data source (list indexes kept in view order after filter and sort), focus and selection; row handle = position in the view.</summary>
    public abstract class ColumnView : BaseView
    {
        private IList FList;
        private readonly List<int> FRows = new List<int>();
        private readonly HashSet<object> FSelected = new HashSet<object>(SameObject.Instance);
        private int FFocusedRowHandle = GridControl.InvalidRowHandle;
        private object FFocusedRow;
        private int FAnchor;
        private int FLockCount;
        private string FFilterString = "";
        private bool FFilterEnabled = true;
        private Predicate<object> FFilter;

        protected ColumnView()
        {
            Columns = new GridColumnCollection(this);
            SortInfo.FChanged = RefreshData;
        }

        public GridColumnCollection Columns { get; }
        public GridColumnSortInfoCollection SortInfo { get; } = new GridColumnSortInfoCollection();
        public GridOptionsSelection OptionsSelection { get; } = new GridOptionsSelection();

        public event FocusedRowChangedEventHandler FocusedRowChanged;
        public event SelectionChangedEventHandler SelectionChanged;
        public event CustomColumnDisplayTextEventHandler CustomColumnDisplayText;
        public event RowCellCustomDrawEventHandler CustomDrawCell;
        public event CustomColumnDataEventHandler CustomUnboundColumnData;
        public event EventHandler ColumnFilterChanged;

        public int RowCount { get { return FRows.Count; } }
        public int DataRowCount { get { return FRows.Count; } }

        public string ActiveFilterString
        {
            get { return FFilterString; }
            set
            {
                if ((value ?? "") != FFilterString)
                {
                    FFilterString = value ?? "";
                    FFilter = CriteriaOperator.Compile(FFilterString);
                    RefreshData();
                    ColumnFilterChanged?.Invoke(this, EventArgs.Empty);
                }
            }
        }

        public bool ActiveFilterEnabled
        {
            get { return FFilterEnabled; }
            set
            {
                if (value != FFilterEnabled)
                {
                    FFilterEnabled = value;
                    RefreshData();
                    ColumnFilterChanged?.Invoke(this, EventArgs.Empty);
                }
            }
        }

        public int FocusedRowHandle
        {
            get { return FFocusedRowHandle; }
            set { FocusRow(value, true); }
        }

        internal void SetSource(object aSource)
        {
            IBindingList tmpOld = FList as IBindingList;
            if (tmpOld != null)
            {
                tmpOld.ListChanged -= List_ListChanged;
            }
            FList = RowData.ToList(aSource);
            IBindingList tmpNew = FList as IBindingList;
            if (tmpNew != null)
            {
                tmpNew.ListChanged += List_ListChanged;
            }
            FSelected.Clear();
            RefreshData();
        }

        private void List_ListChanged(object sender, ListChangedEventArgs e)
        {
            if (GridControl != null && GridControl.InvokeRequired)
            {
                GridControl.BeginInvoke(new Action(RefreshData));
            }
            else
            {
                RefreshData();
            }
        }

        public void BeginUpdate()
        {
            FLockCount++;
        }

        public void EndUpdate()
        {
            if (FLockCount > 0 && --FLockCount == 0)
            {
                RefreshData();
            }
        }

        /// <summary>Rebuilds the rows from the data source (filter, sort), keeps focus and selection on the same objects where they remain.</summary>
        public void RefreshData()
        {
            if (FLockCount > 0)
            {
                return;
            }
            FRows.Clear();
            if (FList != null)
            {
                for (int i = 0; i < FList.Count; i++)
                {
                    if (!FFilterEnabled || FFilter == null || FFilter(FList[i]))
                    {
                        FRows.Add(i);
                    }
                }
            }
            if (SortInfo.Count > 0)
            {
                FRows.Sort(CompareRows);
            }
            HashSet<object> tmpShown = new HashSet<object>(SameObject.Instance);
            foreach (int tmpIndex in FRows)
            {
                tmpShown.Add(FList[tmpIndex]);
            }
            int tmpRemoved = FSelected.RemoveWhere(o => !tmpShown.Contains(o));
            int tmpFocus = FFocusedRow != null && tmpShown.Contains(FFocusedRow) ? IndexOfRow(FFocusedRow) : Math.Min(Math.Max(FFocusedRowHandle, 0), FRows.Count - 1);
            GridControl?.RowsChanged();
            FocusRow(FRows.Count == 0 ? GridControl.InvalidRowHandle : tmpFocus, FSelected.Count == 0);
            if (tmpRemoved > 0)
            {
                SelectionChanged?.Invoke(this, new SelectionChangedEventArgs(CollectionChangeAction.Refresh, GridControl.InvalidRowHandle));
            }
        }

        private int CompareRows(int a, int b)
        {
            foreach (GridColumnSortInfo tmpInfo in SortInfo)
            {
                int tmpResult = Comparer.Default.Compare(CellValue(FList[a], a, tmpInfo.Column), CellValue(FList[b], b, tmpInfo.Column));
                if (tmpResult != 0)
                {
                    return tmpInfo.SortOrder == ColumnSortOrder.Descending ? -tmpResult : tmpResult;
                }
            }
            return a - b;
        }

        internal void SortBy(GridColumn aColumn)
        {
            bool tmpAscending = SortInfo.Count != 1 || SortInfo[0].Column != aColumn || SortInfo[0].SortOrder == ColumnSortOrder.Descending;
            SortInfo.Clear();
            SortInfo.AddRange(new[] { new GridColumnSortInfo(aColumn, tmpAscending ? ColumnSortOrder.Ascending : ColumnSortOrder.Descending) });
        }

        private int IndexOfRow(object aRow)
        {
            for (int i = 0; i < FRows.Count; i++)
            {
                if (ReferenceEquals(FList[FRows[i]], aRow))
                {
                    return i;
                }
            }
            return GridControl.InvalidRowHandle;
        }

        /// <summary>
        /// Ignores rowHandle and repaints the whole control, where the library redraws just that
        /// row; cells read their values again as they are painted.
        /// </summary>
        public void RefreshRow(int rowHandle)
        {
            GridControl?.Invalidate();
        }

        internal void LayoutChanged()
        {
            GridControl?.Invalidate();
        }

        public bool IsValidRowHandle(int rowHandle)
        {
            return rowHandle >= 0 && rowHandle < FRows.Count;
        }

        public bool IsDataRow(int rowHandle)
        {
            return IsValidRowHandle(rowHandle);
        }

        /// <summary>
        /// Always false in this stub, which builds no group rows; in the library group rows have
        /// negative handles and give true here.
        /// </summary>
        public bool IsGroupRow(int rowHandle)
        {
            return false;
        }

        public bool IsFilterRow(int rowHandle)
        {
            return rowHandle == GridControl.AutoFilterRowHandle;
        }

        public object GetRow(int rowHandle)
        {
            return IsValidRowHandle(rowHandle) ? FList[FRows[rowHandle]] : null;
        }

        public object GetFocusedRow()
        {
            return GetRow(FFocusedRowHandle);
        }

        public int GetDataSourceRowIndex(int rowHandle)
        {
            return IsValidRowHandle(rowHandle) ? FRows[rowHandle] : -1;
        }

        public int GetRowHandle(int dataSourceIndex)
        {
            int tmpHandle = FRows.IndexOf(dataSourceIndex);
            return tmpHandle < 0 ? GridControl.InvalidRowHandle : tmpHandle;
        }

        public object GetRowCellValue(int rowHandle, GridColumn column)
        {
            return IsValidRowHandle(rowHandle) ? CellValue(FList[FRows[rowHandle]], FRows[rowHandle], column) : null;
        }

        private object CellValue(object aRow, int aListIndex, GridColumn aColumn)
        {
            if (aColumn.UnboundType != UnboundColumnType.Bound && RowData.Find(aRow, aColumn.FieldName) == null)
            {
                CustomColumnDataEventArgs tmpArgs = new CustomColumnDataEventArgs(aColumn, aListIndex, aRow);
                CustomUnboundColumnData?.Invoke(this, tmpArgs);
                return tmpArgs.Value;
            }
            return RowData.Get(aRow, aColumn.FieldName);
        }

        internal string DisplayText(int aRowHandle, GridColumn aColumn, object aValue)
        {
            CustomColumnDisplayTextEventArgs tmpArgs = new CustomColumnDisplayTextEventArgs(aRowHandle, aColumn, aValue, aColumn.DisplayFormat.Format(aValue));
            CustomColumnDisplayText?.Invoke(this, tmpArgs);
            return tmpArgs.DisplayText;
        }

        internal void RaiseCustomDrawCell(RowCellCustomDrawEventArgs e)
        {
            CustomDrawCell?.Invoke(this, e);
        }

        public bool IsRowSelected(int rowHandle)
        {
            if (!OptionsSelection.MultiSelect)
            {
                return rowHandle == FFocusedRowHandle && IsValidRowHandle(rowHandle);
            }
            object tmpRow = GetRow(rowHandle);
            return tmpRow != null && FSelected.Contains(tmpRow);
        }

        public int[] GetSelectedRows()
        {
            List<int> tmpHandles = new List<int>();
            for (int i = 0; i < FRows.Count; i++)
            {
                if (IsRowSelected(i))
                {
                    tmpHandles.Add(i);
                }
            }
            return tmpHandles.ToArray();
        }

        public void SelectRow(int rowHandle)
        {
            SetSelected(rowHandle, true);
        }

        public void SelectAll()
        {
            SelectRange(0, FRows.Count - 1);
        }

        public void SelectRange(int startRowHandle, int endRowHandle)
        {
            for (int i = Math.Max(0, Math.Min(startRowHandle, endRowHandle)); i <= Math.Max(startRowHandle, endRowHandle) && i < FRows.Count; i++)
            {
                FSelected.Add(GetRow(i));
            }
            SelectionDone(CollectionChangeAction.Refresh, GridControl.InvalidRowHandle);
        }

        public void ClearSelection()
        {
            FSelected.Clear();
            SelectionDone(CollectionChangeAction.Refresh, GridControl.InvalidRowHandle);
        }

        private void SetSelected(int aRowHandle, bool aSelect)
        {
            object tmpRow = GetRow(aRowHandle);
            if (tmpRow != null && OptionsSelection.MultiSelect && (aSelect ? FSelected.Add(tmpRow) : FSelected.Remove(tmpRow)))
            {
                SelectionDone(aSelect ? CollectionChangeAction.Add : CollectionChangeAction.Remove, aRowHandle);
            }
        }

        private void SelectionDone(CollectionChangeAction aAction, int aRowHandle)
        {
            GridControl?.Invalidate();
            SelectionChanged?.Invoke(this, new SelectionChangedEventArgs(aAction, aRowHandle));
        }

        /// <summary>Moves the focus to aRowHandle; aSelectOnly makes it the only selected row (as a plain click does).</summary>
        internal void FocusRow(int aRowHandle, bool aSelectOnly)
        {
            if (!IsValidRowHandle(aRowHandle))
            {
                aRowHandle = GridControl.InvalidRowHandle;
            }
            int tmpPrevious = FFocusedRowHandle;
            object tmpPreviousRow = FFocusedRow;
            FFocusedRowHandle = aRowHandle;
            FFocusedRow = GetRow(aRowHandle);
            if (aRowHandle >= 0)
            {
                FAnchor = aRowHandle;
                GridControl?.MakeRowVisible(aRowHandle);
            }
            if (aSelectOnly && OptionsSelection.MultiSelect && FFocusedRow != null && (FSelected.Count != 1 || !FSelected.Contains(FFocusedRow)))
            {
                FSelected.Clear();
                FSelected.Add(FFocusedRow);
                SelectionDone(CollectionChangeAction.Refresh, aRowHandle);
            }
            GridControl?.Invalidate();
            if (tmpPrevious != FFocusedRowHandle || !ReferenceEquals(tmpPreviousRow, FFocusedRow))
            {
                FocusedRowChanged?.Invoke(this, new FocusedRowChangedEventArgs(tmpPrevious, FFocusedRowHandle));
                if (!OptionsSelection.MultiSelect)
                {
                    SelectionChanged?.Invoke(this, new SelectionChangedEventArgs(CollectionChangeAction.Refresh, FFocusedRowHandle));
                }
            }
        }

        /// <summary>A click on a row: Ctrl toggles it, Shift selects from the last focused row, else it becomes the only selected row.</summary>
        internal void ClickRow(int aRowHandle, Keys aModifiers)
        {
            if (OptionsSelection.MultiSelect && (aModifiers & Keys.Control) != 0)
            {
                FocusRow(aRowHandle, false);
                SetSelected(aRowHandle, !IsRowSelected(aRowHandle));
            }
            else if (OptionsSelection.MultiSelect && (aModifiers & Keys.Shift) != 0)
            {
                int tmpAnchor = FAnchor;
                FSelected.Clear();
                FocusRow(aRowHandle, false);
                FAnchor = tmpAnchor;
                SelectRange(tmpAnchor, aRowHandle);
            }
            else
            {
                FocusRow(aRowHandle, true);
            }
        }

        private sealed class SameObject : IEqualityComparer<object>
        {
            public static readonly SameObject Instance = new SameObject();

            public new bool Equals(object x, object y)
            {
                return ReferenceEquals(x, y);
            }

            public int GetHashCode(object obj)
            {
                return RuntimeHelpers.GetHashCode(obj);
            }
        }
    }
}

namespace DevExpress.XtraGrid.Views.Grid
{
    public enum DrawFocusRectStyle { None, RowFocus }

    public class GridOptionsSelection
    {
        public bool MultiSelect { get; set; }
        public bool EnableAppearanceFocusedCell { get; set; } = true;
        public bool EnableAppearanceHideSelection { get; set; } = true;
    }

    public class GridOptionsView
    {
        public bool ShowBands { get; set; } = true;
        public bool RowAutoHeight { get; set; }
        public bool ShowColumnHeaders { get; set; } = true;
        public bool ShowGroupPanel { get; set; } = true;
        public bool ShowIndicator { get; set; } = true;
        public bool ShowVertLines { get; set; } = true;
    }

    public class RowCellClickEventArgs : DXMouseEventArgs
    {
        public RowCellClickEventArgs(MouseEventArgs e, int rowHandle, GridColumn column) : base(e)
        {
            RowHandle = rowHandle;
            Column = column;
        }

        public int RowHandle { get; }
        public GridColumn Column { get; }
    }

    public delegate void RowCellClickEventHandler(object sender, RowCellClickEventArgs e);

    public class GridMenuEventArgs : EventArgs
    {
        public GridMenuEventArgs(DevExpress.XtraGrid.Menu.GridViewMenu menu, GridHitInfo hitInfo)
        {
            Menu = menu;
            HitInfo = hitInfo;
        }

        public DevExpress.XtraGrid.Menu.GridViewMenu Menu { get; }
        public GridHitInfo HitInfo { get; }
    }

    public delegate void GridMenuEventHandler(object sender, GridMenuEventArgs e);

    /// <summary>Paints cells, answers hit tests and handles the mouse and keys of its grid control.</summary>
    public class GridView : ColumnView
    {
        public GridView()
        {
        }

        public GridOptionsView OptionsView { get; } = new GridOptionsView();
        public DrawFocusRectStyle FocusRectStyle { get; set; }
        /// <summary>
        /// Only stored: PaintCell never reads these conditions, while the library paints the cells
        /// or rows that match a condition's Expression with its Appearance.
        /// </summary>
        public Collection<StyleFormatCondition> FormatConditions { get; } = new Collection<StyleFormatCondition>();

        public event RowCellClickEventHandler RowCellClick;
        public event GridMenuEventHandler ShowGridMenu;

        internal virtual List<GridColumn> ShownColumns()
        {
            List<GridColumn> tmpShown = new List<GridColumn>(Columns).FindAll(c => c.Visible);
            tmpShown.Sort((a, b) => a.FVisibleIndex != b.FVisibleIndex ? (uint)a.FVisibleIndex < (uint)b.FVisibleIndex ? -1 : 1 : Columns.IndexOf(a) - Columns.IndexOf(b));
            return tmpShown;
        }

        /// <summary>
        /// Tells apart only column headers, row cells, rows and empty space, and never reports
        /// Footer, while the library also detects areas such as footers, the row indicator and the
        /// group panel.
        /// </summary>
        public GridHitInfo CalcHitInfo(Point pt)
        {
            GridHitInfo tmpInfo = new GridHitInfo();
            if (GridControl == null)
            {
                return tmpInfo;
            }
            int tmpRow, tmpColumn;
            bool tmpHeader;
            GridControl.HitTest(pt, out tmpRow, out tmpColumn, out tmpHeader);
            List<GridColumn> tmpShown = ShownColumns();
            tmpInfo.Column = tmpColumn >= 0 ? tmpShown[tmpColumn] : null;
            if (tmpHeader)
            {
                tmpInfo.HitTest = GridHitTest.Column;
            }
            else if (tmpRow >= 0)
            {
                tmpInfo.RowHandle = tmpRow;
                tmpInfo.HitTest = tmpColumn >= 0 ? GridHitTest.RowCell : GridHitTest.Row;
            }
            else
            {
                tmpInfo.HitTest = GridHitTest.EmptyRow;
            }
            return tmpInfo;
        }

        public GridViewInfo GetViewInfo()
        {
            return new GridViewInfo(this);
        }

        internal void HandleMouseDown(DXMouseEventArgs e)
        {
            RaiseMouse(0, e);
            if (e.Handled)
            {
                return;
            }
            GridHitInfo tmpInfo = CalcHitInfo(e.Location);
            if (tmpInfo.InRow && (e.Button == MouseButtons.Left || !IsRowSelected(tmpInfo.RowHandle)))
            {
                ClickRow(tmpInfo.RowHandle, Control.ModifierKeys);
            }
            if (tmpInfo.InRow && tmpInfo.Column != null)
            {
                RowCellClick?.Invoke(this, new RowCellClickEventArgs(e, tmpInfo.RowHandle, tmpInfo.Column));
                RepositoryItemCheckEdit tmpCheck = tmpInfo.Column.ColumnEdit as RepositoryItemCheckEdit;
                if (tmpCheck != null && e.Button == MouseButtons.Left && tmpInfo.Column.OptionsColumn.AllowEdit && !tmpInfo.Column.OptionsColumn.ReadOnly)
                {
                    object tmpOld = GetRowCellValue(tmpInfo.RowHandle, tmpInfo.Column);
                    ChangingEventArgs tmpArgs = new ChangingEventArgs(tmpOld, !Convert.ToBoolean(tmpOld));
                    tmpCheck.RaiseEditValueChanging(this, tmpArgs);
                    if (!tmpArgs.Cancel)
                    {
                        RowData.Set(GetRow(tmpInfo.RowHandle), tmpInfo.Column.FieldName, tmpArgs.NewValue);
                        tmpCheck.RaiseEditValueChanged(this);
                        RefreshRow(tmpInfo.RowHandle);
                    }
                }
            }
            if (e.Button == MouseButtons.Right)
            {
                ShowGridMenu?.Invoke(this, new GridMenuEventArgs(null, tmpInfo));
            }
        }

        internal void HandleKeyDown(KeyEventArgs e)
        {
            RaiseKeyDown(e);
            if (e.Handled || RowCount == 0)
            {
                return;
            }
            int tmpTarget = FocusedRowHandle < 0 ? 0 : FocusedRowHandle;
            switch (e.KeyCode)
            {
                case Keys.Up: tmpTarget--; break;
                case Keys.Down: tmpTarget++; break;
                case Keys.PageUp: tmpTarget -= GridControl.PageRows; break;
                case Keys.PageDown: tmpTarget += GridControl.PageRows; break;
                case Keys.Home: tmpTarget = 0; break;
                case Keys.End: tmpTarget = RowCount - 1; break;
                case Keys.A:
                    if (e.Control && OptionsSelection.MultiSelect)
                    {
                        SelectAll();
                    }
                    return;
                default: return;
            }
            ClickRow(Math.Max(0, Math.Min(RowCount - 1, tmpTarget)), e.Shift ? Keys.Shift : Keys.None);
            e.Handled = true;
        }

        internal void PaintCell(Graphics aGraphics, int aRowHandle, GridColumn aColumn, Rectangle aBounds)
        {
            bool tmpSelected = IsRowSelected(aRowHandle);
            AppearanceObject tmpAppearance = tmpSelected
                ? aColumn.AppearanceCell.Clone(SystemColors.Highlight, SystemColors.HighlightText, GridControl.Font)
                : aColumn.AppearanceCell.Clone(SystemColors.Window, SystemColors.WindowText, GridControl.Font);
            if (tmpSelected)
            {
                tmpAppearance.BackColor = aRowHandle == FocusedRowHandle || !OptionsSelection.MultiSelect ? SystemColors.Highlight : ControlPaint.Light(SystemColors.Highlight);
                tmpAppearance.ForeColor = SystemColors.HighlightText;
            }
            using (SolidBrush tmpBack = new SolidBrush(tmpAppearance.BackColor))
            {
                aGraphics.FillRectangle(tmpBack, aBounds);
            }
            object tmpValue = GetRowCellValue(aRowHandle, aColumn);
            RowCellCustomDrawEventArgs tmpArgs = new RowCellCustomDrawEventArgs(new GraphicsCache(aGraphics), aBounds, tmpAppearance, aRowHandle, aColumn, tmpValue, DisplayText(aRowHandle, aColumn, tmpValue));
            RaiseCustomDrawCell(tmpArgs);
            if (tmpArgs.Handled)
            {
                return;
            }
            if (aColumn.ColumnEdit is RepositoryItemCheckEdit)
            {
                bool tmpChecked = tmpValue is bool ? (bool)tmpValue : tmpValue != null && Convert.ToString(tmpValue) == "True";
                ControlPaint.DrawCheckBox(aGraphics, aBounds.X + (aBounds.Width - 13) / 2, aBounds.Y + (aBounds.Height - 13) / 2, 13, 13, tmpChecked ? ButtonState.Checked | ButtonState.Flat : ButtonState.Flat);
                return;
            }
            Rectangle tmpText = aBounds;
            tmpText.Inflate(-3, 0);
            tmpAppearance.DrawString(tmpArgs.Cache, (tmpArgs.DisplayText ?? "").Replace("\r", " ").Replace("\n", " "), tmpText);
        }
    }
}

namespace DevExpress.XtraGrid.Views.Grid.ViewInfo
{
    public enum GridHitTest { None, Row, RowCell, Column, EmptyRow, Footer }

    public class GridHitInfo
    {
        public GridHitTest HitTest { get; internal set; }
        public int RowHandle { get; internal set; } = GridControl.InvalidRowHandle;
        public GridColumn Column { get; internal set; }
        public bool InRow { get { return RowHandle >= 0; } }
    }

    public class GridCellInfo
    {
        internal GridCellInfo(Rectangle aBounds)
        {
            Bounds = aBounds;
        }

        public Rectangle Bounds { get; }
    }

    public class GridViewInfo
    {
        private readonly GridView FView;

        internal GridViewInfo(GridView aView)
        {
            FView = aView;
        }

        public GridCellInfo GetGridCellInfo(int rowHandle, GridColumn column)
        {
            int tmpIndex = FView.ShownColumns().IndexOf(column);
            if (FView.GridControl == null || tmpIndex < 0 || !FView.IsValidRowHandle(rowHandle))
            {
                return null;
            }
            return new GridCellInfo(FView.GridControl.CellBounds(rowHandle, tmpIndex));
        }
    }
}

namespace DevExpress.XtraGrid.Views.BandedGrid
{
    public class GridBandOptions
    {
        public bool ShowCaption { get; set; } = true;
        public bool ShowInCustomizationForm { get; set; } = true;
    }

    public class BandedGridColumn : GridColumn
    {
        public GridBand OwnerBand { get; internal set; }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                OwnerBand?.Columns.Remove(this);
            }
            base.Dispose(disposing);
        }
    }

    public class GridBandColumnCollection : Collection<BandedGridColumn>
    {
        private readonly GridBand FBand;

        internal GridBandColumnCollection(GridBand aBand)
        {
            FBand = aBand;
        }

        protected override void InsertItem(int index, BandedGridColumn item)
        {
            base.InsertItem(index, item);
            item.OwnerBand = FBand;
        }

        protected override void RemoveItem(int index)
        {
            this[index].OwnerBand = null;
            base.RemoveItem(index);
        }
    }

    public class GridBand : Component
    {
        public GridBand()
        {
            Columns = new GridBandColumnCollection(this);
        }

        public GridBandColumnCollection Columns { get; }
        public GridBandOptions OptionsBand { get; } = new GridBandOptions();
        public string Caption { get; set; }
        public string Name { get; set; }
        public int MinWidth { get; set; }
        public int Width { get; set; }
        public bool Visible { get; set; } = true;
    }

    public class GridBandCollection : Collection<GridBand>
    {
        public void AddRange(GridBand[] bands)
        {
            foreach (GridBand tmpBand in bands)
            {
                Add(tmpBand);
            }
        }
    }

    /// <summary>Shows the visible columns of its bands, band by band, in each band's order.</summary>
    public class BandedGridView : GridView
    {
        public GridBandCollection Bands { get; } = new GridBandCollection();
        public object Images { get; set; }

        internal override List<GridColumn> ShownColumns()
        {
            if (Bands.Count == 0)
            {
                return base.ShownColumns();
            }
            List<GridColumn> tmpShown = new List<GridColumn>();
            foreach (GridBand tmpBand in Bands)
            {
                foreach (BandedGridColumn tmpColumn in tmpBand.Columns)
                {
                    if (tmpBand.Visible && tmpColumn.Visible && Columns.Contains(tmpColumn))
                    {
                        tmpShown.Add(tmpColumn);
                    }
                }
            }
            return tmpShown;
        }

        public new DevExpress.XtraGrid.Views.BandedGrid.ViewInfo.BandedGridHitInfo CalcHitInfo(Point pt)
        {
            GridHitInfo tmpInfo = base.CalcHitInfo(pt);
            return new DevExpress.XtraGrid.Views.BandedGrid.ViewInfo.BandedGridHitInfo { HitTest = tmpInfo.HitTest, RowHandle = tmpInfo.RowHandle, Column = tmpInfo.Column };
        }
    }

    /// <summary>
    /// Adds nothing to BandedGridView in this stub, so each band's columns still sit in a single
    /// row, whereas the library's advanced banded view can place a band's columns on several rows.
    /// </summary>
    public class AdvBandedGridView : BandedGridView
    {
    }
}

namespace DevExpress.XtraGrid.Views.BandedGrid.ViewInfo
{
    /// <summary>
    /// Carries no band information in this stub, unlike the library's banded hit info, which also
    /// reports the Band under the point.
    /// </summary>
    public class BandedGridHitInfo : GridHitInfo
    {
    }
}
