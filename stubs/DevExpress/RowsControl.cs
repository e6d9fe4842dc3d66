// Stand-in for the drawing surface that DevExpress XtraGrid's GridControl and XtraTreeList's TreeList share:
// a Windows Forms control that paints a column header and rows, scrolls, sizes columns to fit, and hit-tests.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

namespace DevExpress.Utils.Drawing
{
    internal interface IRowsColumn
    {
        string HeaderText { get; }
        int ColumnWidth { get; set; }
        int ColumnMaxWidth { get; }
    }

    /// <summary>Paints the shown columns of its rows; the grid and the tree list say what the rows hold and how a cell looks.</summary>
    public abstract class RowsControl : Control
    {
        private readonly VScrollBar FScroll = new VScrollBar();
        private int FTopRow;
        private int FSizingColumn = -1;

        protected RowsControl()
        {
            SetStyle(ControlStyles.AllPaintingInWmPaint | ControlStyles.OptimizedDoubleBuffer | ControlStyles.UserPaint | ControlStyles.ResizeRedraw | ControlStyles.Selectable, true);
            BackColor = SystemColors.Window;
            FScroll.Dock = DockStyle.Right;
            FScroll.Visible = false;
            FScroll.ValueChanged += (s, e) =>
            {
                FTopRow = FScroll.Value;
                Invalidate();
            };
            Controls.Add(FScroll);
        }

        internal abstract int RowTotal { get; }
        internal abstract List<IRowsColumn> ShownColumns { get; }
        internal abstract bool HeaderVisible { get; }
        /// <summary>
        /// Cells are only painted here, and no in-place editor is opened. XtraGrid and XtraTreeList
        /// open an editor in the focused cell when editing is allowed.
        /// </summary>
        internal abstract void PaintCell(Graphics aGraphics, int aRow, int aColumn, Rectangle aBounds);
        /// <summary>
        /// The base does nothing on a header click; in XtraGrid and XtraTreeList, clicking a column
        /// header sorts by that column by default.
        /// </summary>
        internal virtual void HeaderClick(int aColumn)
        {
        }

        internal int RowHeight { get { return Math.Max(Font.Height + 6, 20); } }
        internal int HeaderHeight { get { return HeaderVisible ? RowHeight + 2 : 0; } }
        private int VisibleRows { get { return Math.Max(1, (ClientSize.Height - HeaderHeight) / RowHeight); } }

        /// <summary>Widths of the shown columns, stretched or shrunk to fill the width (a column at its maximum width keeps it).</summary>
        internal int[] ColumnWidths(List<IRowsColumn> aColumns)
        {
            // There is only a vertical scroll bar, so columns are always stretched or shrunk to
            // the client width. XtraGrid and XtraTreeList do the same only while their automatic
            // column width option is on; with it off they scroll horizontally.
            int tmpAvailable = ClientSize.Width - (FScroll.Visible ? FScroll.Width : 0);
            int[] tmpWidths = new int[aColumns.Count];
            int tmpFixed = 0, tmpFree = 0;
            for (int i = 0; i < aColumns.Count; i++)
            {
                tmpWidths[i] = Math.Max(aColumns[i].ColumnWidth, 10);
                if (aColumns[i].ColumnMaxWidth > 0 && tmpWidths[i] >= aColumns[i].ColumnMaxWidth)
                {
                    tmpWidths[i] = aColumns[i].ColumnMaxWidth;
                    tmpFixed += tmpWidths[i];
                }
                else
                {
                    tmpFree += tmpWidths[i];
                }
            }
            int tmpRemaining = tmpAvailable - tmpFixed;
            int tmpLastFree = -1;
            for (int i = 0; i < aColumns.Count && tmpFree > 0 && tmpRemaining > 0; i++)
            {
                if (aColumns[i].ColumnMaxWidth <= 0 || tmpWidths[i] < aColumns[i].ColumnMaxWidth)
                {
                    tmpWidths[i] = Math.Max(10, (int)((long)tmpWidths[i] * (tmpAvailable - tmpFixed) / tmpFree));
                    tmpRemaining -= tmpWidths[i];
                    tmpLastFree = i;
                }
            }
            if (tmpLastFree >= 0)
            {
                tmpWidths[tmpLastFree] = Math.Max(10, tmpWidths[tmpLastFree] + tmpRemaining);
            }
            return tmpWidths;
        }

        internal Rectangle CellBounds(int aRow, int aColumn)
        {
            int[] tmpWidths = ColumnWidths(ShownColumns);
            if (aColumn < 0 || aColumn >= tmpWidths.Length)
            {
                return Rectangle.Empty;
            }
            int tmpX = 0;
            for (int i = 0; i < aColumn; i++)
            {
                tmpX += tmpWidths[i];
            }
            return new Rectangle(tmpX, HeaderHeight + (aRow - FTopRow) * RowHeight, tmpWidths[aColumn], RowHeight);
        }

        /// <summary>Row and column under aPoint: aRow is -1 below the last row or over the header, aColumn -1 right of the last column.</summary>
        internal void HitTest(Point aPoint, out int aRow, out int aColumn, out bool aInHeader)
        {
            aRow = -1;
            aColumn = -1;
            aInHeader = aPoint.Y < HeaderHeight && aPoint.Y >= 0;
            int[] tmpWidths = ColumnWidths(ShownColumns);
            int tmpX = 0;
            for (int i = 0; i < tmpWidths.Length; i++)
            {
                if (aPoint.X >= tmpX && aPoint.X < tmpX + tmpWidths[i])
                {
                    aColumn = i;
                }
                tmpX += tmpWidths[i];
            }
            if (!aInHeader && aPoint.Y >= HeaderHeight)
            {
                int tmpRow = FTopRow + (aPoint.Y - HeaderHeight) / RowHeight;
                if (tmpRow < RowTotal)
                {
                    aRow = tmpRow;
                }
            }
        }

        internal void MakeRowVisible(int aRow)
        {
            if (aRow < FTopRow)
            {
                SetTopRow(aRow);
            }
            else if (aRow >= FTopRow + VisibleRows)
            {
                SetTopRow(aRow - VisibleRows + 1);
            }
        }

        private void SetTopRow(int aRow)
        {
            FTopRow = Math.Max(0, Math.Min(aRow, RowTotal - VisibleRows));
            if (FScroll.Visible)
            {
                FScroll.Value = Math.Min(FTopRow, FScroll.Maximum);
            }
            Invalidate();
        }

        /// <summary>Shows the scroll bar when the rows do not fit, and repaints.</summary>
        internal void RowsChanged()
        {
            bool tmpScroll = RowTotal > VisibleRows;
            FScroll.Visible = tmpScroll;
            if (tmpScroll)
            {
                FScroll.Maximum = RowTotal - 1;
                FScroll.LargeChange = VisibleRows;
            }
            SetTopRow(FTopRow);
        }

        protected override void OnResize(EventArgs e)
        {
            base.OnResize(e);
            RowsChanged();
        }

        protected override void OnMouseWheel(MouseEventArgs e)
        {
            base.OnMouseWheel(e);
            SetTopRow(FTopRow - Math.Sign(e.Delta) * 3);
        }

        protected override bool IsInputKey(Keys keyData)
        {
            Keys tmpKey = keyData & Keys.KeyCode;
            return tmpKey == Keys.Up || tmpKey == Keys.Down || tmpKey == Keys.PageUp || tmpKey == Keys.PageDown || tmpKey == Keys.Home || tmpKey == Keys.End || base.IsInputKey(keyData);
        }

        internal int PageRows { get { return VisibleRows; } }

        protected override void OnMouseDown(MouseEventArgs e)
        {
            Focus();
            FSizingColumn = HeaderEdge(e.Location);
            base.OnMouseDown(e);
        }

        protected override void OnMouseMove(MouseEventArgs e)
        {
            if (FSizingColumn >= 0 && e.Button == MouseButtons.Left)
            {
                List<IRowsColumn> tmpColumns = ShownColumns;
                Rectangle tmpCell = CellBounds(FTopRow, FSizingColumn);
                int[] tmpWidths = ColumnWidths(tmpColumns);
                for (int i = 0; i < tmpColumns.Count; i++)
                {
                    tmpColumns[i].ColumnWidth = i == FSizingColumn ? Math.Max(10, e.X - tmpCell.X) : tmpWidths[i];
                }
                Invalidate();
            }
            Cursor = FSizingColumn >= 0 || HeaderEdge(e.Location) >= 0 ? Cursors.VSplit : Cursors.Default;
            base.OnMouseMove(e);
        }

        protected override void OnMouseUp(MouseEventArgs e)
        {
            if (FSizingColumn < 0 && e.Button == MouseButtons.Left && e.Y < HeaderHeight)
            {
                int tmpRow, tmpColumn;
                bool tmpHeader;
                HitTest(e.Location, out tmpRow, out tmpColumn, out tmpHeader);
                if (tmpColumn >= 0)
                {
                    HeaderClick(tmpColumn);
                }
            }
            FSizingColumn = -1;
            base.OnMouseUp(e);
        }

        /// <summary>Index of the column whose right edge in the header is under aPoint, or -1.</summary>
        private int HeaderEdge(Point aPoint)
        {
            if (aPoint.Y >= HeaderHeight)
            {
                return -1;
            }
            int[] tmpWidths = ColumnWidths(ShownColumns);
            int tmpX = 0;
            for (int i = 0; i < tmpWidths.Length - 1; i++)
            {
                tmpX += tmpWidths[i];
                if (Math.Abs(aPoint.X - tmpX) <= 3)
                {
                    return i;
                }
            }
            return -1;
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            Graphics tmpGraphics = e.Graphics;
            List<IRowsColumn> tmpColumns = ShownColumns;
            int[] tmpWidths = ColumnWidths(tmpColumns);
            int tmpRight = ClientSize.Width - (FScroll.Visible ? FScroll.Width : 0);
            using (Pen tmpLine = new Pen(Color.FromArgb(216, 216, 216)))
            {
                int tmpY = HeaderHeight;
                for (int tmpRow = FTopRow; tmpRow < RowTotal && tmpY < ClientSize.Height; tmpRow++, tmpY += RowHeight)
                {
                    int tmpX = 0;
                    for (int i = 0; i < tmpColumns.Count; i++)
                    {
                        Rectangle tmpCell = new Rectangle(tmpX, tmpY, tmpWidths[i], RowHeight);
                        tmpGraphics.SetClip(Rectangle.Intersect(tmpCell, new Rectangle(0, 0, tmpRight, ClientSize.Height)));
                        PaintCell(tmpGraphics, tmpRow, i, tmpCell);
                        tmpGraphics.ResetClip();
                        tmpGraphics.DrawLine(tmpLine, tmpCell.Right - 1, tmpCell.Top, tmpCell.Right - 1, tmpCell.Bottom - 1);
                        tmpX += tmpWidths[i];
                    }
                    tmpGraphics.DrawLine(tmpLine, 0, tmpY + RowHeight - 1, tmpRight, tmpY + RowHeight - 1);
                }
                if (HeaderVisible)
                {
                    int tmpX = 0;
                    for (int i = 0; i < tmpColumns.Count; i++)
                    {
                        Rectangle tmpHeader = new Rectangle(tmpX, 0, tmpWidths[i], HeaderHeight);
                        tmpGraphics.FillRectangle(SystemBrushes.Control, tmpHeader);
                        ControlPaint.DrawBorder3D(tmpGraphics, tmpHeader, Border3DStyle.Etched, Border3DSide.Right | Border3DSide.Bottom);
                        tmpHeader.Inflate(-4, 0);
                        TextRenderer.DrawText(tmpGraphics, tmpColumns[i].HeaderText, Font, tmpHeader, SystemColors.ControlText, TextFormatFlags.VerticalCenter | TextFormatFlags.EndEllipsis | TextFormatFlags.NoPrefix);
                        tmpX += tmpWidths[i];
                    }
                    if (tmpX < tmpRight)
                    {
                        tmpGraphics.FillRectangle(SystemBrushes.Control, tmpX, 0, tmpRight - tmpX, HeaderHeight);
                    }
                }
            }
        }
    }
}
