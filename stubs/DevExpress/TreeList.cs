// Stand-in for DevExpress XtraTreeList (TreeList, TreeListNode, TreeListColumn, hit info, CustomDrawNodeCell):
// built on Windows Forms (a painted RowsControl, one row per expanded node), only the members this project calls.
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using DevExpress.Utils;
using DevExpress.Utils.Drawing;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraTreeList.Columns;
using DevExpress.XtraTreeList.Nodes;

namespace DevExpress.XtraTreeList.Columns
{
    /// <summary>
    /// Keeps the tree as plain node lists. It rebuilds a flat list of rows from the expanded nodes
    /// when columns or nodes are added or RowsChanged runs. Painting and hit tests go through
    /// RowsControl by row and shown-column index. Unlike DevExpress, setting Visible to true here
    /// leaves VisibleIndex at -1, so such a column is shown after all columns with an index, in its
    /// Columns order.
    /// </summary>
    public class TreeListColumn : Component, IRowsColumn
    {
        private int FVisibleIndex = -1;
        private bool FVisible;

        public TreeList TreeList { get; internal set; }
        public string Caption { get; set; } = "";
        public string FieldName { get; set; } = "";
        public string Name { get; set; }
        public int Width { get; set; } = 75;
        public int MinWidth { get; set; }
        public OptionsColumn OptionsColumn { get; } = new OptionsColumn();
        public int AbsoluteIndex { get { return TreeList == null ? -1 : TreeList.Columns.IndexOf(this); } }

        public bool Visible
        {
            get { return FVisible; }
            set
            {
                FVisible = value;
                TreeList?.RowsChanged();
            }
        }

        public int VisibleIndex
        {
            get { return FVisibleIndex; }
            set
            {
                FVisibleIndex = value;
                FVisible = value >= 0;
                TreeList?.RowsChanged();
            }
        }

        string IRowsColumn.HeaderText { get { return Caption; } }
        int IRowsColumn.ColumnWidth { get { return Width; } set { Width = value; } }
        int IRowsColumn.ColumnMaxWidth { get { return 0; } }
    }

    public class TreeListColumnCollection : Collection<TreeListColumn>
    {
        private readonly TreeList FOwner;

        internal TreeListColumnCollection(TreeList aOwner)
        {
            FOwner = aOwner;
        }

        public void AddRange(TreeListColumn[] columns)
        {
            foreach (TreeListColumn tmpColumn in columns)
            {
                Add(tmpColumn);
            }
        }

        protected override void InsertItem(int index, TreeListColumn item)
        {
            base.InsertItem(index, item);
            item.TreeList = FOwner;
            FOwner.RowsChanged();
        }
    }
}

namespace DevExpress.XtraTreeList.Nodes
{
    /// <summary>A node: one value per column of its tree list, and child nodes.</summary>
    public class TreeListNode
    {
        private readonly List<object> FValues = new List<object>();

        internal TreeListNode(TreeList aTreeList, int aId, TreeListNode aParent, object[] aValues)
        {
            TreeList = aTreeList;
            Id = aId;
            ParentNode = aParent;
            FValues.AddRange(aValues ?? new object[0]);
        }

        public TreeList TreeList { get; }
        public int Id { get; }
        public TreeListNode ParentNode { get; }
        public List<TreeListNode> Nodes { get; } = new List<TreeListNode>();
        public int Level { get { return ParentNode == null ? 0 : ParentNode.Level + 1; } }
        /// <summary>
        /// Unlike DevExpress, setting Expanded only stores the flag. Children appear or disappear
        /// only when the tree list's RowsChanged next runs, as ExpandAll, AppendNode and column
        /// changes make it do.
        /// </summary>
        public bool Expanded { get; set; }

        private int IndexOf(object aColumn)
        {
            TreeListColumn tmpColumn = aColumn as TreeListColumn;
            if (tmpColumn != null)
            {
                return tmpColumn.AbsoluteIndex;
            }
            if (aColumn is string)
            {
                for (int i = 0; i < TreeList.Columns.Count; i++)
                {
                    if (TreeList.Columns[i].FieldName == (string)aColumn)
                    {
                        return i;
                    }
                }
                return -1;
            }
            return Convert.ToInt32(aColumn);
        }

        public object GetValue(object columnID)
        {
            int tmpIndex = IndexOf(columnID);
            return tmpIndex >= 0 && tmpIndex < FValues.Count ? FValues[tmpIndex] : null;
        }

        public void SetValue(object columnID, object value)
        {
            int tmpIndex = IndexOf(columnID);
            if (tmpIndex < 0)
            {
                return;
            }
            while (FValues.Count <= tmpIndex)
            {
                FValues.Add(null);
            }
            FValues[tmpIndex] = value;
            TreeList.Invalidate();
        }

        /// <summary>
        /// Unlike DevExpress, no column display format or editor is applied here: the text is
        /// Convert.ToString of the stored value.
        /// </summary>
        public string GetDisplayText(object columnID)
        {
            return Convert.ToString(GetValue(columnID)) ?? "";
        }
    }
}

namespace DevExpress.XtraTreeList
{
    public enum HitInfoType { None, Empty, Cell, Column, Row }

    public class TreeListHitInfo
    {
        public HitInfoType HitInfoType { get; internal set; }
        public TreeListNode Node { get; internal set; }
        public TreeListColumn Column { get; internal set; }
        public Point MousePoint { get; internal set; }
        public Rectangle Bounds { get; internal set; }
    }

    public class CustomDrawNodeCellEventArgs : EventArgs
    {
        internal CustomDrawNodeCellEventArgs(GraphicsCache aCache, Rectangle aBounds, AppearanceObject aAppearance, TreeListNode aNode, TreeListColumn aColumn)
        {
            Cache = aCache;
            Bounds = aBounds;
            Appearance = aAppearance;
            Node = aNode;
            Column = aColumn;
            CellValue = aNode.GetValue(aColumn);
            CellText = aNode.GetDisplayText(aColumn);
        }

        public GraphicsCache Cache { get; }
        public Graphics Graphics { get { return Cache.Graphics; } }
        public Rectangle Bounds { get; }
        public AppearanceObject Appearance { get; }
        public TreeListNode Node { get; }
        public TreeListColumn Column { get; }
        public object CellValue { get; }
        public string CellText { get; set; }
        public bool Handled { get; set; }
    }

    public delegate void CustomDrawNodeCellEventHandler(object sender, CustomDrawNodeCellEventArgs e);

    public class TreeListAppearanceCollection
    {
        public AppearanceObject Empty { get; } = new AppearanceObject();
        public AppearanceObject FocusedCell { get; } = new AppearanceObject();
        public AppearanceObject FooterPanel { get; } = new AppearanceObject();
        public AppearanceObject GroupButton { get; } = new AppearanceObject();
        public AppearanceObject GroupFooter { get; } = new AppearanceObject();
        public AppearanceObject HeaderPanel { get; } = new AppearanceObject();
        public AppearanceObject HorzLine { get; } = new AppearanceObject();
        public AppearanceObject OddRow { get; } = new AppearanceObject();
        public AppearanceObject Preview { get; } = new AppearanceObject();
        public AppearanceObject Row { get; } = new AppearanceObject();
        public AppearanceObject SelectedRow { get; } = new AppearanceObject();
        public AppearanceObject TreeLine { get; } = new AppearanceObject();
        public AppearanceObject VertLine { get; } = new AppearanceObject();
    }

    public class TreeListOptionsBehavior
    {
        /// <summary>
        /// No cell editor exists in this stub, so cells cannot be edited whatever Editable holds.
        /// </summary>
        public bool Editable { get; set; } = true;
    }

    public class TreeListOptionsMenu
    {
        public bool EnableColumnMenu { get; set; } = true;
        public bool EnableFooterMenu { get; set; } = true;
    }

    public class TreeListOptionsView
    {
        public bool EnableAppearanceEvenRow { get; set; }
        public bool EnableAppearanceOddRow { get; set; }
        /// <summary>
        /// ShowButtons, ShowIndicator and EnableAppearanceEvenRow are only stored. PaintCell draws
        /// no expand buttons, tree lines or indicator, so unlike DevExpress a click focuses a node
        /// but never expands it.
        /// </summary>
        public bool ShowButtons { get; set; } = true;
        public bool ShowIndicator { get; set; } = true;
        public bool ShowRoot { get; set; } = true;
        public bool ShowColumns { get; set; } = true;
    }

    /// <summary>Shows its expanded nodes as rows, one cell per visible column; a click focuses the node.</summary>
    public class TreeList : RowsControl, ISupportInitialize
    {
        private readonly List<TreeListNode> FRoots = new List<TreeListNode>();
        private readonly List<TreeListNode> FRows = new List<TreeListNode>();
        private int FNextId;
        private TreeListNode FFocused;
        private BorderStyles FBorderStyle;

        public TreeList()
        {
            Columns = new TreeListColumnCollection(this);
        }

        public TreeListColumnCollection Columns { get; }
        public TreeListAppearanceCollection Appearance { get; } = new TreeListAppearanceCollection();
        public TreeListOptionsBehavior OptionsBehavior { get; } = new TreeListOptionsBehavior();
        public TreeListOptionsMenu OptionsMenu { get; } = new TreeListOptionsMenu();
        public TreeListOptionsView OptionsView { get; } = new TreeListOptionsView();
        public object ColumnsImageList { get; set; }

        public event CustomDrawNodeCellEventHandler CustomDrawNodeCell;

        public BorderStyles BorderStyle
        {
            get { return FBorderStyle; }
            set
            {
                FBorderStyle = value;
                Invalidate();
            }
        }

        public TreeListNode FocusedNode
        {
            get { return FFocused; }
            set
            {
                FFocused = value;
                Invalidate();
            }
        }

        /// <summary>Adds a node with the values in nodeData (an object[] in column order) under the node whose Id is parentNodeId (-1: a root node).</summary>
        public TreeListNode AppendNode(object nodeData, int parentNodeId)
        {
            TreeListNode tmpParent = FindNode(FRoots, parentNodeId);
            TreeListNode tmpNode = new TreeListNode(this, FNextId++, tmpParent, nodeData as object[]);
            (tmpParent == null ? FRoots : tmpParent.Nodes).Add(tmpNode);
            RowsChanged();
            return tmpNode;
        }

        private static TreeListNode FindNode(List<TreeListNode> aNodes, int aId)
        {
            foreach (TreeListNode tmpNode in aNodes)
            {
                TreeListNode tmpFound = tmpNode.Id == aId ? tmpNode : FindNode(tmpNode.Nodes, aId);
                if (tmpFound != null)
                {
                    return tmpFound;
                }
            }
            return null;
        }

        public void ExpandAll()
        {
            Expand(FRoots);
            RowsChanged();
        }

        private static void Expand(List<TreeListNode> aNodes)
        {
            foreach (TreeListNode tmpNode in aNodes)
            {
                tmpNode.Expanded = true;
                Expand(tmpNode.Nodes);
            }
        }

        private void AddRows(List<TreeListNode> aNodes)
        {
            foreach (TreeListNode tmpNode in aNodes)
            {
                FRows.Add(tmpNode);
                if (tmpNode.Expanded)
                {
                    AddRows(tmpNode.Nodes);
                }
            }
        }

        internal new void RowsChanged()
        {
            FRows.Clear();
            AddRows(FRoots);
            base.RowsChanged();
        }

        private List<TreeListColumn> Shown()
        {
            List<TreeListColumn> tmpShown = new List<TreeListColumn>(Columns).FindAll(c => c.Visible);
            tmpShown.Sort((a, b) => a.VisibleIndex != b.VisibleIndex ? (uint)a.VisibleIndex < (uint)b.VisibleIndex ? -1 : 1 : a.AbsoluteIndex - b.AbsoluteIndex);
            return tmpShown;
        }

        internal override int RowTotal { get { return FRows.Count; } }
        internal override List<IRowsColumn> ShownColumns { get { return Shown().ConvertAll(c => (IRowsColumn)c); } }
        internal override bool HeaderVisible { get { return OptionsView.ShowColumns; } }

        public TreeListHitInfo CalcHitInfo(Point pt)
        {
            int tmpRow, tmpColumn;
            bool tmpHeader;
            HitTest(pt, out tmpRow, out tmpColumn, out tmpHeader);
            TreeListHitInfo tmpInfo = new TreeListHitInfo();
            tmpInfo.MousePoint = pt;
            tmpInfo.Column = tmpColumn >= 0 ? Shown()[tmpColumn] : null;
            tmpInfo.HitInfoType = tmpHeader ? HitInfoType.Column : HitInfoType.Empty;
            if (tmpRow >= 0)
            {
                tmpInfo.Node = FRows[tmpRow];
                tmpInfo.HitInfoType = tmpColumn >= 0 ? HitInfoType.Cell : HitInfoType.Row;
                tmpInfo.Bounds = tmpColumn >= 0 ? CellBounds(tmpRow, tmpColumn) : Rectangle.Empty;
            }
            return tmpInfo;
        }

        protected override void OnMouseDown(MouseEventArgs e)
        {
            base.OnMouseDown(e);
            TreeListHitInfo tmpInfo = CalcHitInfo(e.Location);
            if (tmpInfo.Node != null)
            {
                FocusedNode = tmpInfo.Node;
            }
        }

        void ISupportInitialize.BeginInit()
        {
        }

        void ISupportInitialize.EndInit()
        {
            RowsChanged();
        }

        internal override void PaintCell(Graphics aGraphics, int aRow, int aColumn, Rectangle aBounds)
        {
            TreeListNode tmpNode = FRows[aRow];
            TreeListColumn tmpColumn = Shown()[aColumn];
            AppearanceObject tmpRowLook = tmpNode == FFocused && !Appearance.SelectedRow.BackColor.IsEmpty ? Appearance.SelectedRow
                : OptionsView.EnableAppearanceOddRow && aRow % 2 == 1 ? Appearance.OddRow : Appearance.Row;
            AppearanceObject tmpAppearance = tmpRowLook.Clone(tmpNode == FFocused ? SystemColors.Highlight : SystemColors.Window, tmpNode == FFocused ? SystemColors.HighlightText : SystemColors.WindowText, Font);
            using (SolidBrush tmpBack = new SolidBrush(tmpAppearance.BackColor))
            {
                aGraphics.FillRectangle(tmpBack, aBounds);
            }
            // Unlike DevExpress, the background is filled before CustomDrawNodeCell is raised, so
            // setting Handled skips only the default text and not the background.
            CustomDrawNodeCellEventArgs tmpArgs = new CustomDrawNodeCellEventArgs(new GraphicsCache(aGraphics), aBounds, tmpAppearance, tmpNode, tmpColumn);
            CustomDrawNodeCell?.Invoke(this, tmpArgs);
            if (!tmpArgs.Handled)
            {
                Rectangle tmpText = aBounds;
                tmpText.X += 3 + (aColumn == 0 && OptionsView.ShowRoot ? tmpNode.Level * 16 : 0);
                tmpText.Width -= tmpText.X - aBounds.X;
                tmpAppearance.DrawString(tmpArgs.Cache, (tmpArgs.CellText ?? "").Replace("\r", " ").Replace("\n", " "), tmpText);
            }
        }
    }
}
