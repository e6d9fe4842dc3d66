// Stand-in for DevExpress XtraBars (BarManager, Bar, BarButtonItem, BarEditItem, PopupMenu, BarDockControl, links):
// built on Windows Forms (a ToolStrip per Bar, a ContextMenuStrip per shown PopupMenu), only the members this project calls.
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using DevExpress.Utils;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Repository;

namespace DevExpress.XtraBars
{
    /// <summary>
    /// Imitates the DevExpress bar system on Windows Forms. Each item keeps its links, and adding a
    /// LinkPersistInfo to a bar's or menu's LinksInfo creates the link. A change to a bar's link
    /// list, dock side, visibility or manager rebuilds its ToolStrip and calls
    /// BarManager.LayoutBars, which moves the strip into the dock control for its side of Form.
    /// PopupMenu builds a new ContextMenuStrip from its links at each ShowPopup and disposes it
    /// after the menu closes.
    /// </summary>
    public enum BarItemVisibility { Always, Never, OnlyInRuntime }
    public enum BarItemPaintStyle { Standard, Caption, CaptionInMenu, CaptionGlyph }
    public enum BarDockStyle { None, Left, Top, Right, Bottom }

    public class BarShortcut
    {
        public BarShortcut(Keys key)
        {
            Key = key;
        }

        public Keys Key { get; }
    }

    public class ItemClickEventArgs : EventArgs
    {
        public ItemClickEventArgs(BarItem item, BarItemLink link)
        {
            Item = item;
            Link = link;
        }

        public BarItem Item { get; }
        public BarItemLink Link { get; }
    }

    public delegate void ItemClickEventHandler(object sender, ItemClickEventArgs e);

    public class ItemCancelEventArgs : CancelEventArgs
    {
        public ItemCancelEventArgs(BarItem item, BarItemLink link)
        {
            Item = item;
            Link = link;
        }

        public BarItem Item { get; }
        public BarItemLink Link { get; }
    }

    public delegate void ItemCancelEventHandler(object sender, ItemCancelEventArgs e);

    /// <summary>A command shown by its links on bars and popup menus; a change of its caption, image, state, paint style or hint shows at once.</summary>
    public abstract class BarItem : Component
    {
        private string FCaption = "", FHint = "";
        private bool FEnabled = true;
        private int FImageIndex = -1;
        private Image FGlyph;
        private BarItemVisibility FVisibility;
        private BarItemPaintStyle FPaintStyle;
        private SuperToolTip FSuperTip;

        public event ItemClickEventHandler ItemClick;

        public List<BarItemLink> Links { get; } = new List<BarItemLink>();
        public BarManager Manager { get; internal set; }
        public string Name { get; set; } = "";
        public int Id { get; set; }
        public string Description { get; set; }
        /// <summary>
        /// ItemShortcut is only stored and no key handling here reads it, so pressing the shortcut
        /// does not raise ItemClick as it does in DevExpress.
        /// </summary>
        public BarShortcut ItemShortcut { get; set; }
        public BarItemPaintStyle PaintStyle { get { return FPaintStyle; } set { FPaintStyle = value; Refresh(); } }
        public string Caption { get { return FCaption; } set { FCaption = value; Refresh(); } }
        public string Hint { get { return FHint; } set { FHint = value; Refresh(); } }
        public bool Enabled { get { return FEnabled; } set { FEnabled = value; Refresh(); } }
        public int ImageIndex { get { return FImageIndex; } set { FImageIndex = value; Refresh(); } }
        public Image Glyph { get { return FGlyph; } set { FGlyph = value; Refresh(); } }
        public BarItemVisibility Visibility { get { return FVisibility; } set { FVisibility = value; Refresh(); } }
        public SuperToolTip SuperTip { get { return FSuperTip; } set { FSuperTip = value; Refresh(); } }

        /// <summary>Shows the item's current state on every link.</summary>
        public void Refresh()
        {
            foreach (BarItemLink tmpLink in Links)
            {
                tmpLink.Update();
            }
        }

        internal void RaiseItemClick(BarItemLink aLink)
        {
            ItemClick?.Invoke(this, new ItemClickEventArgs(this, aLink));
        }

        /// <summary>The Windows Forms item that shows this item on a bar or in a menu.</summary>
        internal virtual ToolStripItem CreateToolItem(BarItemLink aLink, bool aInMenu)
        {
            ToolStripItem tmpItem = aInMenu ? (ToolStripItem)new ToolStripMenuItem() : new ToolStripButton();
            tmpItem.Click += (s, e) => RaiseItemClick(aLink);
            return tmpItem;
        }

        internal virtual void UpdateToolItem(ToolStripItem aItem, BarItemLink aLink, bool aInMenu)
        {
            Image tmpImage = FGlyph ?? Images.From(aLink.Holder?.Manager?.Images ?? Manager?.Images, aLink.ImageIndex);
            aItem.Text = aLink.Caption;
            aItem.Image = tmpImage;
            aItem.DisplayStyle = aInMenu || PaintStyle == BarItemPaintStyle.CaptionGlyph ? ToolStripItemDisplayStyle.ImageAndText
                : PaintStyle == BarItemPaintStyle.Caption || tmpImage == null ? ToolStripItemDisplayStyle.Text : ToolStripItemDisplayStyle.Image;
            aItem.Enabled = FEnabled;
            aItem.Visible = FVisibility == BarItemVisibility.Always || FVisibility == BarItemVisibility.OnlyInRuntime;
            aItem.ToolTipText = FSuperTip != null && !FSuperTip.IsEmpty ? FSuperTip.GetText() : string.IsNullOrEmpty(FHint) ? aLink.Caption : FHint;
        }
    }

    public class BarButtonItem : BarItem
    {
    }

    /// <summary>An item that shows an editor made from its Edit repository item (with its caption on its left) on a bar.</summary>
    public class BarEditItem : BarItem
    {
        private object FEditValue;
        private readonly List<BaseEdit> FEditors = new List<BaseEdit>();

        public RepositoryItem Edit { get; set; }
        public int Width { get; set; } = 100;

        /// <summary>
        /// This stub raises ShowingEditor when the editor's inner control gets focus and never
        /// reads Cancel, so setting it does not stop the editor from opening as it does in
        /// DevExpress.
        /// </summary>
        public event ItemCancelEventHandler ShowingEditor;
        public event EventHandler EditValueChanged;

        public object EditValue
        {
            get { return FEditValue; }
            set
            {
                FEditValue = value;
                foreach (BaseEdit tmpEditor in FEditors)
                {
                    tmpEditor.ShowValue(value);
                }
                EditValueChanged?.Invoke(this, EventArgs.Empty);
            }
        }

        internal override ToolStripItem CreateToolItem(BarItemLink aLink, bool aInMenu)
        {
            if (Edit == null)
            {
                return base.CreateToolItem(aLink, aInMenu);
            }
            Panel tmpPanel = new FixedPanel();
            Label tmpLabel = new Label();
            tmpLabel.AutoSize = true;
            tmpLabel.Dock = DockStyle.Left;
            tmpLabel.TextAlign = ContentAlignment.MiddleLeft;
            BaseEdit tmpEditor = Edit.CreateEditor();
            tmpEditor.Dock = DockStyle.Fill;
            tmpEditor.EditValue = FEditValue;
            tmpEditor.EditValueChanged += (s, e) =>
            {
                FEditValue = tmpEditor.EditValue;
                EditValueChanged?.Invoke(this, EventArgs.Empty);
            };
            tmpEditor.Inner.Enter += (s, e) => ShowingEditor?.Invoke(this, new ItemCancelEventArgs(this, aLink));
            FEditors.Add(tmpEditor);
            tmpPanel.Controls.Add(tmpEditor);
            tmpPanel.Controls.Add(tmpLabel);
            tmpPanel.Height = 22;
            ToolStripControlHost tmpHost = new ToolStripControlHost(tmpPanel);
            tmpHost.AutoSize = false;
            return tmpHost;
        }

        internal override void UpdateToolItem(ToolStripItem aItem, BarItemLink aLink, bool aInMenu)
        {
            ToolStripControlHost tmpHost = aItem as ToolStripControlHost;
            if (tmpHost == null)
            {
                base.UpdateToolItem(aItem, aLink, aInMenu);
                return;
            }
            Label tmpLabel = (Label)tmpHost.Control.Controls[1];
            tmpLabel.Text = PaintStyle == BarItemPaintStyle.Standard ? "" : aLink.Caption;
            tmpHost.Control.Width = Width + tmpLabel.PreferredWidth;
            tmpHost.Width = tmpHost.Control.Width;
            tmpHost.Enabled = Enabled;
            tmpHost.Visible = Visibility == BarItemVisibility.Always || Visibility == BarItemVisibility.OnlyInRuntime;
            tmpHost.ToolTipText = SuperTip != null && !SuperTip.IsEmpty ? SuperTip.GetText() : Hint;
        }
    }

    /// <summary>A panel whose preferred size is its size (so a ToolStrip keeps the width given to an editor).</summary>
    internal class FixedPanel : Panel
    {
        public override Size GetPreferredSize(Size proposedSize)
        {
            return Size;
        }
    }

    /// <summary>An item's place on a bar or a popup menu, with its own caption, image and group separator.</summary>
    public class BarItemLink
    {
        private string FCaption;
        private int? FImageIndex;
        private bool FBeginGroup;
        private ToolStripItem FToolItem;

        internal BarItemLink(BarItem aItem, BarLinksHolder aHolder)
        {
            Item = aItem;
            Holder = aHolder;
        }

        public BarItem Item { get; }
        internal BarLinksHolder Holder { get; }
        public string Caption { get { return FCaption ?? Item.Caption; } set { FCaption = value; Update(); } }
        public int ImageIndex { get { return FImageIndex ?? Item.ImageIndex; } set { FImageIndex = value; Update(); } }

        public bool BeginGroup
        {
            get { return FBeginGroup; }
            set
            {
                FBeginGroup = value;
                Holder.LinksChanged();
            }
        }

        /// <summary>The ToolStripItem of this link on a bar (made once).</summary>
        internal ToolStripItem ToolItem
        {
            get
            {
                if (FToolItem == null)
                {
                    FToolItem = Item.CreateToolItem(this, false);
                    Item.UpdateToolItem(FToolItem, this, false);
                }
                return FToolItem;
            }
        }

        internal void Update()
        {
            if (FToolItem != null)
            {
                Item.UpdateToolItem(FToolItem, this, false);
            }
        }
    }

    public class LinkPersistInfo
    {
        public LinkPersistInfo(BarItem item) : this(item, false)
        {
        }

        public LinkPersistInfo(BarItem item, bool beginGroup)
        {
            Item = item;
            BeginGroup = beginGroup;
        }

        public BarItem Item { get; }
        public bool BeginGroup { get; }
        internal BarItemLink Link { get; set; }
    }

    /// <summary>The links of a bar or popup menu, kept with one LinkPersistInfo each.</summary>
    public class LinksInfo : Collection<LinkPersistInfo>
    {
        private readonly BarLinksHolder FHolder;

        internal LinksInfo(BarLinksHolder aHolder)
        {
            FHolder = aHolder;
        }

        public void AddRange(LinkPersistInfo[] links)
        {
            foreach (LinkPersistInfo tmpInfo in links)
            {
                Add(tmpInfo);
            }
        }

        protected override void InsertItem(int index, LinkPersistInfo item)
        {
            BarItemLink tmpLink = new BarItemLink(item.Item, FHolder);
            item.Link = tmpLink;
            item.Item.Links.Add(tmpLink);
            base.InsertItem(index, item);
            tmpLink.BeginGroup = item.BeginGroup;
        }

        protected override void RemoveItem(int index)
        {
            this[index].Item.Links.Remove(this[index].Link);
            base.RemoveItem(index);
            FHolder.LinksChanged();
        }
    }

    public abstract class BarLinksHolder : Component
    {
        protected BarLinksHolder()
        {
            LinksPersistInfo = new LinksInfo(this);
        }

        public LinksInfo LinksPersistInfo { get; }
        public string Name { get; set; }

        public abstract BarManager Manager { get; set; }

        public List<BarItemLink> ItemLinks
        {
            get
            {
                List<BarItemLink> tmpLinks = new List<BarItemLink>();
                foreach (LinkPersistInfo tmpInfo in LinksPersistInfo)
                {
                    tmpLinks.Add(tmpInfo.Link);
                }
                return tmpLinks;
            }
        }

        public BarItemLink AddItem(BarItem item)
        {
            LinkPersistInfo tmpInfo = new LinkPersistInfo(item);
            LinksPersistInfo.Add(tmpInfo);
            return tmpInfo.Link;
        }

        public void AddItems(BarItem[] items)
        {
            foreach (BarItem tmpItem in items)
            {
                AddItem(tmpItem);
            }
        }

        public BarItemLink InsertItem(BarItemLink beforeLink, BarItem item)
        {
            LinkPersistInfo tmpInfo = new LinkPersistInfo(item);
            int tmpIndex = ItemLinks.IndexOf(beforeLink);
            LinksPersistInfo.Insert(tmpIndex < 0 ? LinksPersistInfo.Count : tmpIndex, tmpInfo);
            return tmpInfo.Link;
        }

        public void RemoveLink(BarItemLink itemLink)
        {
            LinksPersistInfo.Remove(LinksPersistInfo.First(i => i.Link == itemLink));
        }

        internal virtual void LinksChanged()
        {
        }
    }

    public class OptionsBar
    {
        public bool DisableClose { get; set; }
        public bool UseWholeRow { get; set; }
    }

    /// <summary>A toolbar: a ToolStrip in the BarDockControl of its dock side.</summary>
    public class Bar : BarLinksHolder
    {
        private BarManager FManager;
        private BarDockStyle FDockStyle = BarDockStyle.Top;
        private bool FVisible = true;
        internal readonly ToolStrip Strip = new ToolStrip();

        public Bar()
        {
            Strip.GripStyle = ToolStripGripStyle.Hidden;
            Strip.Dock = System.Windows.Forms.DockStyle.Top;
            // Mono places an item that comes back from the overflow only on the next layout: one more when items overlap
            bool tmpAgain = false;
            Strip.Layout += (s, e) =>
            {
                List<Rectangle> tmpShown = Strip.Items.Cast<ToolStripItem>().Where(i => i.Placement == ToolStripItemPlacement.Main).Select(i => i.Bounds).ToList();
                tmpAgain = !tmpAgain && Strip.IsHandleCreated && Enumerable.Range(1, Math.Max(0, tmpShown.Count - 1)).Any(k => tmpShown[k].Left < tmpShown[k - 1].Right);
                if (tmpAgain)
                {
                    Strip.BeginInvoke(new Action(() => Strip.PerformLayout()));
                }
            };
        }

        public override BarManager Manager
        {
            get { return FManager; }
            set
            {
                FManager = value;
                value?.LayoutBars();
            }
        }

        public string BarName { get; set; }
        /// <summary>
        /// DockCol, DockRow, FloatLocation and OptionsBar are only stored and nothing here reads
        /// them. Bars are not placed by row and column, and UseWholeRow and DisableClose change
        /// nothing, unlike DevExpress.
        /// </summary>
        public int DockCol { get; set; }
        public int DockRow { get; set; }
        public Point FloatLocation { get; set; }
        public OptionsBar OptionsBar { get; } = new OptionsBar();
        public string Text { get { return Strip.Text; } set { Strip.Text = value; } }
        public bool Visible
        {
            get { return FVisible; }
            set
            {
                FVisible = value;
                Strip.Visible = value;
                FManager?.LayoutBars();
            }
        }

        public BarDockStyle DockStyle
        {
            get { return FDockStyle; }
            set
            {
                FDockStyle = value;
                FManager?.LayoutBars();
            }
        }

        internal override void LinksChanged()
        {
            Strip.SuspendLayout();
            Strip.Items.Clear();
            foreach (BarItemLink tmpLink in ItemLinks)
            {
                if (tmpLink.BeginGroup && Strip.Items.Count > 0)
                {
                    Strip.Items.Add(new ToolStripSeparator());
                }
                Strip.Items.Add(tmpLink.ToolItem);
            }
            Strip.ResumeLayout();
            FManager?.LayoutBars();
        }
    }

    /// <summary>A context menu: ShowPopup shows its links in a new ContextMenuStrip.</summary>
    public class PopupMenu : BarLinksHolder, ISupportInitialize
    {
        public PopupMenu()
        {
        }

        public PopupMenu(IContainer container) : this()
        {
            container.Add(this);
        }

        public override BarManager Manager { get; set; }

        public void ShowPopup(Point p)
        {
            ContextMenuStrip tmpMenu = new ContextMenuStrip();
            foreach (BarItemLink tmpLink in ItemLinks)
            {
                ToolStripItem tmpItem = tmpLink.Item.CreateToolItem(tmpLink, true);
                tmpLink.Item.UpdateToolItem(tmpItem, tmpLink, true);
                if (!tmpItem.Available)
                {
                    continue;
                }
                if (tmpLink.BeginGroup && tmpMenu.Items.Count > 0)
                {
                    tmpMenu.Items.Add(new ToolStripSeparator());
                }
                tmpMenu.Items.Add(tmpItem);
            }
            tmpMenu.Closed += (s, e) => tmpMenu.BeginInvoke(new Action(tmpMenu.Dispose));
            tmpMenu.Show(p);
        }

        void ISupportInitialize.BeginInit()
        {
        }

        void ISupportInitialize.EndInit()
        {
        }
    }

    /// <summary>The strip along one side of the manager's Form that holds the bars docked there.</summary>
    public class BarDockControl : Panel
    {
        public BarDockControl()
        {
            TabStop = false;
        }
    }

    public class BarManagerBars : Collection<Bar>
    {
        private readonly BarManager FManager;

        internal BarManagerBars(BarManager aManager)
        {
            FManager = aManager;
        }

        public void AddRange(Bar[] bars)
        {
            foreach (Bar tmpBar in bars)
            {
                Add(tmpBar);
            }
        }

        protected override void InsertItem(int index, Bar item)
        {
            base.InsertItem(index, item);
            item.Manager = FManager;
        }
    }

    public class BarManagerItems : Collection<BarItem>
    {
        private readonly BarManager FManager;

        internal BarManagerItems(BarManager aManager)
        {
            FManager = aManager;
        }

        public void AddRange(BarItem[] items)
        {
            foreach (BarItem tmpItem in items)
            {
                Add(tmpItem);
            }
        }

        protected override void InsertItem(int index, BarItem item)
        {
            base.InsertItem(index, item);
            item.Manager = FManager;
        }
    }

    public class BarDockControls : Collection<BarDockControl>
    {
        private readonly BarManager FManager;

        internal BarDockControls(BarManager aManager)
        {
            FManager = aManager;
        }

        protected override void InsertItem(int index, BarDockControl item)
        {
            base.InsertItem(index, item);
            FManager.LayoutBars();
        }
    }

    /// <summary>Owns the items, bars and images; puts each bar's ToolStrip into the dock control of its side of Form.</summary>
    public class BarManager : Component, ISupportInitialize
    {
        private Control FForm;
        private bool FInitializing;

        public BarManager()
        {
            Bars = new BarManagerBars(this);
            Items = new BarManagerItems(this);
            DockControls = new BarDockControls(this);
        }

        public BarManager(IContainer container) : this()
        {
            container.Add(this);
        }

        public BarManagerBars Bars { get; }
        public BarManagerItems Items { get; }
        public BarDockControls DockControls { get; }
        public RepositoryItemCollection RepositoryItems { get; } = new RepositoryItemCollection();
        public object Images { get; set; }
        public int MaxItemId { get; set; }
        /// <summary>
        /// MainMenu is only stored, so the bar it names gets no main-menu behaviour, unlike
        /// DevExpress.
        /// </summary>
        public Bar MainMenu { get; set; }

        public Control Form
        {
            get { return FForm; }
            set
            {
                FForm = value;
                LayoutBars();
            }
        }

        void ISupportInitialize.BeginInit()
        {
            FInitializing = true;
        }

        void ISupportInitialize.EndInit()
        {
            FInitializing = false;
            LayoutBars();
        }

        /// <summary>
        /// BarDockStyle.None, which makes a floating bar in DevExpress, docks the bar at the top in
        /// this stub.
        /// </summary>
        private static DockStyle ToDock(BarDockStyle aStyle)
        {
            return aStyle == BarDockStyle.Bottom ? DockStyle.Bottom : aStyle == BarDockStyle.Left ? DockStyle.Left : aStyle == BarDockStyle.Right ? DockStyle.Right : DockStyle.Top;
        }

        /// <summary>Moves every bar into the dock control of its side (making one on Form if there is none) and sizes the dock controls to their bars.</summary>
        internal void LayoutBars()
        {
            if (FInitializing)
            {
                return;
            }
            foreach (Bar tmpBar in Bars)
            {
                DockStyle tmpDock = ToDock(tmpBar.DockStyle);
                BarDockControl tmpTarget = null;
                foreach (BarDockControl tmpControl in DockControls)
                {
                    if (tmpControl.Dock == tmpDock && tmpTarget == null)
                    {
                        tmpTarget = tmpControl;
                    }
                }
                if (tmpTarget == null && FForm != null)
                {
                    tmpTarget = new BarDockControl();
                    tmpTarget.Dock = tmpDock;
                    FForm.Controls.Add(tmpTarget);
                    tmpTarget.SendToBack();
                    DockControls.Add(tmpTarget);
                    return;
                }
                tmpBar.Strip.Dock = tmpDock == DockStyle.Left || tmpDock == DockStyle.Right ? tmpDock : DockStyle.Top;
                tmpBar.Strip.LayoutStyle = tmpDock == DockStyle.Left || tmpDock == DockStyle.Right ? ToolStripLayoutStyle.VerticalStackWithOverflow : ToolStripLayoutStyle.HorizontalStackWithOverflow;
                if (tmpTarget != null && tmpBar.Strip.Parent != tmpTarget)
                {
                    tmpTarget.Controls.Add(tmpBar.Strip);
                }
            }
            foreach (BarDockControl tmpControl in DockControls)
            {
                int tmpSize = 0;
                foreach (Bar tmpBar in Bars)
                {
                    if (tmpBar.Visible && tmpBar.Strip.Parent == tmpControl)
                    {
                        tmpSize += tmpControl.Dock == DockStyle.Left || tmpControl.Dock == DockStyle.Right ? tmpBar.Strip.PreferredSize.Width : tmpBar.Strip.PreferredSize.Height;
                    }
                }
                if (tmpControl.Dock == DockStyle.Left || tmpControl.Dock == DockStyle.Right)
                {
                    tmpControl.Width = tmpSize;
                }
                else
                {
                    tmpControl.Height = tmpSize;
                }
            }
        }
    }
}
