using System;
using System.ComponentModel;
using System.Drawing;
using System.Text;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.BandedGrid;
using DevExpress.XtraGrid.Views.Grid;
using DevExpress.XtraGrid.Views.Grid.ViewInfo;
using DevExpress.XtraTreeList;

namespace Quest.Tuning.Common
{
    public class DevExpressGridControl : GridControl
    {
    }

    public class DevExpressGridView : GridView
    {
    }

    public class DevExpressTreeList : TreeList
    {
    }

    /// <summary>A banded grid view that tells its FocusedRowChanged handlers the data row focused before, and selects rows by handle.</summary>
    public class DevExpressAdvBandedGridView : AdvBandedGridView
    {
        public class TFocusedInfo
        {
            /// <summary>
            /// The value is -1 until the focus first changes.
            /// </summary>
            public int DataSourceRowIndexByFocused { get; internal set; } = -1;
        }

        private object FFocusedRow;

        public DevExpressAdvBandedGridView()
        {
            FocusedRowChanged += (s, e) =>
            {
                object tmpRow = GetRow(e.FocusedRowHandle);
                // The data source index is given only when the same data object stays focused
                // under a new handle; otherwise the value is -2. It holds until the next focus
                // change.
                PreviousFocusedInfo.DataSourceRowIndexByFocused = ReferenceEquals(tmpRow, FFocusedRow) ? GetDataSourceRowIndex(e.FocusedRowHandle) : -2;
                FFocusedRow = tmpRow;
            };
        }

        /// <summary>In a FocusedRowChanged handler: the data source index of the row focused before (-2 when another object was).</summary>
        [Browsable(false)]
        public TFocusedInfo PreviousFocusedInfo { get; } = new TFocusedInfo();

        public void SetFocusAndSelectRow(int aRowHandle)
        {
            // Clearing first leaves exactly that row selected.
            ClearSelection();
            FocusedRowHandle = aRowHandle;
            SelectRow(aRowHandle);
        }

        public void BeginDeleting()
        {
            // Must be matched by EndDeleting, or the view stays locked.
            BeginUpdate();
        }

        public void EndDeleting()
        {
            EndUpdate();
        }

        public void BeginRestoreLayout()
        {
            // Must be matched by EndRestroeLayout, or the view stays locked.
            BeginUpdate();
        }

        public void EndRestroeLayout()
        {
            EndUpdate();
        }
    }

    /// <summary>A panel shown as a drop-down under a point or a grid cell; EmptyEditClosed when it closes. Its size is kept in its layout file.</summary>
    public class DevExpressPopupContainerControl : PopupContainerControl
    {
        public class TEditLayout
        {
            public string LayoutFileName { get; set; }
        }

        private ToolStripDropDown FDrop;

        public DevExpressPopupContainerControl(IContainer aContainer)
        {
        }

        public event ClosedEventHandler EmptyEditClosed;

        [Browsable(false)]
        public TEditLayout EditLayout { get; } = new TEditLayout();

        /// <summary>Shows it at aLocation of its parent.</summary>
        public void Show(Point aLocation)
        {
            FDrop?.Close(); // an open drop-down gives this back to its parent first
            ShowAt(Parent, aLocation);
        }

        /// <summary>Shows it under the cell of aRowHandle and aColumn.</summary>
        public void Show(GridView aView, int aRowHandle, GridColumn aColumn)
        {
            GridCellInfo tmpCell = aView.GetViewInfo().GetGridCellInfo(aRowHandle, aColumn);
            // A cell that is not on screen has no info, and the panel then shows at the grid's
            // top-left.
            ShowAt(aView.GridControl, tmpCell == null ? Point.Empty : new Point(tmpCell.Bounds.Left, tmpCell.Bounds.Bottom));
        }

        private void ShowAt(Control aControl, Point aLocation)
        {
            FDrop?.Close();
            FDrop?.Dispose(); // the last drop-down is released; its host left it when it closed
            // Parent is read after the old drop-down has closed, so it is the owner again rather
            // than that drop-down's host. Closed puts the panel back there.
            Control tmpOwner = Parent;
            // The saved size is loaded before the host copies Size.
            SaveLoadLayout.LoadPopupSize(this, EditLayout.LayoutFileName);
            // Inside the host, the panel sits at the host's top-left corner.
            Location = Point.Empty;
            ToolStripControlHost tmpHost = new ToolStripControlHost(this) { AutoSize = false, Margin = Padding.Empty, Size = Size };
            FDrop = new ToolStripDropDown { Padding = Padding.Empty };
            FDrop.Items.Add(tmpHost);
            Visible = true;
            FDrop.Closed += (s, e) =>
            {
                // The host leaves the items here, so disposing this drop-down at the next show
                // does not dispose this panel with it.
                Visible = false;
                ((ToolStripDropDown)s).Items.Clear();
                tmpOwner?.Controls.Add(this);
                SaveLoadLayout.SavePopupSize(this, EditLayout.LayoutFileName);
                EmptyEditClosed?.Invoke(this, new ClosedEventArgs(PopupCloseMode.Normal));
            };
            // Without a control, aLocation is taken in screen coordinates.
            if (aControl != null)
            {
                FDrop.Show(aControl, aLocation);
            }
            else
            {
                FDrop.Show(aLocation);
            }
        }
    }

    /// <summary>Rich text (RtfFormat makes it from a format and its arguments); Transparent takes its parent's colour.</summary>
    public class DevExpressRichTextEdit : RichTextBox
    {
        private bool FTransparent;

        public bool Transparent
        {
            get { return FTransparent; }
            set
            {
                FTransparent = value;
                // Turning it off keeps the colour last taken.
                OnParentBackColorChanged(EventArgs.Empty);
            }
        }

        protected override void OnParentBackColorChanged(EventArgs e)
        {
            base.OnParentBackColorChanged(e);
            if (FTransparent && Parent != null)
            {
                BackColor = Parent.BackColor;
            }
        }

        protected override void OnParentChanged(EventArgs e)
        {
            base.OnParentChanged(e);
            OnParentBackColorChanged(e);
        }

        /// <summary>string.Format(aFormat, aArgs) as an RTF document that shows that text.</summary>
        public static string RtfFormat(string aFormat, object[] aArgs)
        {
            // \fs counts half-points, so 17 is 8.5 pt.
            StringBuilder tmpRtf = new StringBuilder(@"{\rtf1\ansi\deff0{\fonttbl{\f0 Tahoma;}}\f0\fs17 ");
            foreach (char tmpChar in string.Format(aFormat, aArgs))
            {
                // Escaping comes after formatting, so braces and backslashes in the arguments are
                // escaped too. Braces in the format itself follow string.Format rules.
                if (tmpChar == '\\' || tmpChar == '{' || tmpChar == '}')
                {
                    tmpRtf.Append('\\').Append(tmpChar);
                }
                else if (tmpChar == '\n')
                {
                    // \r is dropped, so "\r\n" gives one paragraph break.
                    tmpRtf.Append(@"\par ");
                }
                else if (tmpChar > 127)
                {
                    tmpRtf.Append(@"\u").Append((short)tmpChar).Append('?');
                }
                else if (tmpChar != '\r')
                {
                    tmpRtf.Append(tmpChar);
                }
            }
            return tmpRtf.Append('}').ToString();
        }
    }
}
