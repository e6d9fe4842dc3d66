// Stand-in for DevExpress XtraTab (XtraTabControl, XtraTabPage, page change events): built on Windows Forms
// (a control that paints its tab headers and shows the selected page), only the members this project calls.
using System;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using DevExpress.Utils;
using DevExpress.XtraEditors.Controls;

namespace DevExpress.XtraTab
{
    /// <summary>
    /// Imitates the DevExpress tab control. Adding or removing a page, changing PageVisible or
    /// ending initialization calls UpdatePages, which keeps the selection on a visible page and
    /// raises SelectedPageChanged when the selection moves. Header clicks and SelectedTabPage go
    /// through SelectPage, which first lets SelectedPageChanging cancel the change.
    /// </summary>
    public class TabPageChangingEventArgs : CancelEventArgs
    {
        public TabPageChangingEventArgs(XtraTabPage prevPage, XtraTabPage page)
        {
            PrevPage = prevPage;
            Page = page;
        }

        public XtraTabPage PrevPage { get; }
        public XtraTabPage Page { get; }
    }

    public delegate void TabPageChangingEventHandler(object sender, TabPageChangingEventArgs e);

    public class TabPageChangedEventArgs : EventArgs
    {
        public TabPageChangedEventArgs(XtraTabPage prevPage, XtraTabPage page)
        {
            PrevPage = prevPage;
            Page = page;
        }

        public XtraTabPage PrevPage { get; }
        public XtraTabPage Page { get; }
    }

    public delegate void TabPageChangedEventHandler(object sender, TabPageChangedEventArgs e);

    public class XtraTabPage : Panel
    {
        private bool FPageVisible = true;

        public XtraTabPage()
        {
            BackColor = SystemColors.Window;
        }

        public XtraTabControl TabControl { get; internal set; }

        public bool PageVisible
        {
            get { return FPageVisible; }
            set
            {
                FPageVisible = value;
                TabControl?.UpdatePages();
            }
        }

        protected override void OnTextChanged(EventArgs e)
        {
            base.OnTextChanged(e);
            TabControl?.Invalidate();
        }
    }

    public class XtraTabPageCollection : Collection<XtraTabPage>
    {
        private readonly XtraTabControl FOwner;

        internal XtraTabPageCollection(XtraTabControl aOwner)
        {
            FOwner = aOwner;
        }

        public void AddRange(XtraTabPage[] pages)
        {
            foreach (XtraTabPage tmpPage in pages)
            {
                Add(tmpPage);
            }
        }

        protected override void InsertItem(int index, XtraTabPage item)
        {
            base.InsertItem(index, item);
            item.TabControl = FOwner;
            item.Dock = DockStyle.Fill;
            FOwner.Controls.Add(item);
            FOwner.UpdatePages();
        }

        protected override void RemoveItem(int index)
        {
            XtraTabPage tmpPage = this[index];
            base.RemoveItem(index);
            tmpPage.TabControl = null;
            FOwner.Controls.Remove(tmpPage);
            FOwner.UpdatePages();
        }
    }

    /// <summary>Paints a header per visible page along its top and shows the selected page below it.</summary>
    public class XtraTabControl : Control, ISupportInitialize
    {
        private XtraTabPage FSelected;
        private DefaultBoolean FShowTabHeader;

        public XtraTabControl()
        {
            SetStyle(ControlStyles.AllPaintingInWmPaint | ControlStyles.OptimizedDoubleBuffer | ControlStyles.UserPaint | ControlStyles.ResizeRedraw, true);
            TabPages = new XtraTabPageCollection(this);
        }

        public XtraTabPageCollection TabPages { get; }
        /// <summary>
        /// BorderStyle, BorderStylePage, PaintStyleName, ShowHeaderFocus and ShowToolTips are only
        /// stored; painting and tooltips in this stub ignore them, unlike DevExpress.
        /// </summary>
        public BorderStyles BorderStyle { get; set; }
        public BorderStyles BorderStylePage { get; set; }
        public string PaintStyleName { get; set; }
        public DefaultBoolean ShowHeaderFocus { get; set; }
        public DefaultBoolean ShowToolTips { get; set; }

        public event TabPageChangingEventHandler SelectedPageChanging;
        public event TabPageChangedEventHandler SelectedPageChanged;

        public DefaultBoolean ShowTabHeader
        {
            get { return FShowTabHeader; }
            set
            {
                FShowTabHeader = value;
                PerformLayout();
                Invalidate();
            }
        }

        public XtraTabPage SelectedTabPage
        {
            get { return FSelected; }
            set { SelectPage(value); }
        }

        private int HeaderHeight { get { return FShowTabHeader == DefaultBoolean.False ? 0 : Font.Height + 10; } }

        public override Rectangle DisplayRectangle
        {
            get { return new Rectangle(0, HeaderHeight, ClientSize.Width, Math.Max(0, ClientSize.Height - HeaderHeight)); }
        }

        void ISupportInitialize.BeginInit()
        {
        }

        void ISupportInitialize.EndInit()
        {
            UpdatePages();
        }

        private bool SelectPage(XtraTabPage aPage)
        {
            if (aPage == FSelected)
            {
                return true;
            }
            if (aPage == null || !TabPages.Contains(aPage))
            {
                FSelected = aPage;
                UpdatePages();
                return true;
            }
            TabPageChangingEventArgs tmpArgs = new TabPageChangingEventArgs(FSelected, aPage);
            SelectedPageChanging?.Invoke(this, tmpArgs);
            if (tmpArgs.Cancel)
            {
                return false;
            }
            XtraTabPage tmpPrevious = FSelected;
            FSelected = aPage;
            UpdatePages();
            if (FSelected == aPage)
            {
                SelectedPageChanged?.Invoke(this, new TabPageChangedEventArgs(tmpPrevious, aPage));
            }
            return true;
        }

        /// <summary>Shows the selected page if it is visible, else the first visible page (which becomes the selected one).</summary>
        internal void UpdatePages()
        {
            XtraTabPage tmpShown = FSelected != null && TabPages.Contains(FSelected) && FSelected.PageVisible ? FSelected : null;
            foreach (XtraTabPage tmpPage in TabPages)
            {
                if (tmpShown == null && tmpPage.PageVisible)
                {
                    tmpShown = tmpPage;
                }
            }
            foreach (XtraTabPage tmpPage in TabPages)
            {
                tmpPage.Visible = tmpPage == tmpShown;
            }
            if (tmpShown != FSelected && (tmpShown != null || TabPages.Contains(FSelected) || FSelected == null))
            {
                XtraTabPage tmpPrevious = FSelected;
                FSelected = tmpShown;
                SelectedPageChanged?.Invoke(this, new TabPageChangedEventArgs(tmpPrevious, tmpShown));
            }
            Invalidate();
        }

        private Rectangle TabBounds(int aIndex)
        {
            int tmpX = 2;
            for (int i = 0; i < TabPages.Count; i++)
            {
                if (!TabPages[i].PageVisible)
                {
                    continue;
                }
                int tmpWidth = TextRenderer.MeasureText(TabPages[i].Text ?? "", Font).Width + 16;
                if (i == aIndex)
                {
                    return new Rectangle(tmpX, 2, tmpWidth, HeaderHeight - 2);
                }
                tmpX += tmpWidth;
            }
            return Rectangle.Empty;
        }

        protected override void OnMouseDown(MouseEventArgs e)
        {
            base.OnMouseDown(e);
            for (int i = 0; i < TabPages.Count; i++)
            {
                if (TabBounds(i).Contains(e.Location))
                {
                    SelectPage(TabPages[i]);
                    return;
                }
            }
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            if (HeaderHeight == 0)
            {
                return;
            }
            e.Graphics.DrawLine(SystemPens.ControlDark, 0, HeaderHeight - 1, ClientSize.Width, HeaderHeight - 1);
            for (int i = 0; i < TabPages.Count; i++)
            {
                Rectangle tmpTab = TabBounds(i);
                if (tmpTab.IsEmpty)
                {
                    continue;
                }
                e.Graphics.FillRectangle(TabPages[i] == FSelected ? SystemBrushes.Window : SystemBrushes.Control, tmpTab);
                e.Graphics.DrawRectangle(SystemPens.ControlDark, tmpTab.X, tmpTab.Y, tmpTab.Width - 1, tmpTab.Height);
                TextRenderer.DrawText(e.Graphics, TabPages[i].Text, Font, tmpTab, SystemColors.ControlText, TextFormatFlags.HorizontalCenter | TextFormatFlags.VerticalCenter | TextFormatFlags.EndEllipsis);
            }
        }
    }
}
