/*
 * Holds a row of session tabs and offers each create, close, delete and rename to the caller
 * first. The create button, close button and tab menu lead into CreateTab, RemovePage and
 * RenamePage. Each of these raises an event whose handlers may set Cancel, applies the change only
 * when Cancel stays false, and then raises the matching after-event where there is one. Selection
 * changes pass through the tab control's SelectedPageChanging, where OnCustomVerifyTabChange may
 * refuse them, and are raised again as TabPageChangedEventArgs holding both pages. UpdateButtons
 * runs after every add and remove, so the close button follows the tab count.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using DevExpress.XtraBars;
using DevExpress.XtraEditors;
using DevExpress.XtraTab;

namespace Quest.Tuning.Common.TabComponent
{
    /// <summary>
    /// The session tabs: one tab per session (its tag object), a create button on the left, a close button and a bar of the
    /// caller's items on the right, and a tab menu (close, rename, delete). Each change asks the caller first (events with Cancel).
    /// </summary>
    public class ucSessionTabHeaderControl : XtraUserControl
    {
        #region Types
        /// <summary>
        /// Return true to let the selection move; false cancels it.
        /// </summary>
        public delegate bool delegate_Bool_aTabPageChangingEventArgs(TabPageChangingEventArgs e);

        public class CommonActionEventArgs : EventArgs
        {
            public CommonActionEventArgs(string aTabName, object aTagObject)
            {
                TabName = aTabName;
                TagObject = aTagObject;
            }

            /// <summary>
            /// Starts false; the value left after all handlers have run decides whether the change
            /// is applied.
            /// </summary>
            public bool Cancel { get; set; }
            public string TabName { get; set; }
            public object TagObject { get; set; }
        }

        /// <summary>A tab, or no tab (Page null).</summary>
        public class SessionTab
        {
            public SessionTab(XtraTabPage aPage)
            {
                Page = aPage;
            }

            public XtraTabPage Page { get; }
            /// <summary>
            /// Null when Page is null, as for the selected side after the last tab is removed.
            /// </summary>
            public object TagObject { get { return Page?.Tag; } }
        }

        public class TabPageChangedEventArgs : EventArgs
        {
            public TabPageChangedEventArgs(XtraTabPage aPrevious, XtraTabPage aSelected)
            {
                // Either page may be null; its SessionTab then reports a null Page and a null
                // TagObject.
                PreSelectedTab = new SessionTab(aPrevious);
                SelectedTab = new SessionTab(aSelected);
            }

            public SessionTab PreSelectedTab { get; }
            public SessionTab SelectedTab { get; }
        }
        #endregion

        #region Fields
        private readonly XtraTabControl FTabs = new XtraTabControl();
        /// <summary>
        /// Starts at zero width; the handler set up in the constructor widens it to fit the right
        /// bar.
        /// </summary>
        private readonly Panel FRightPanel = new Panel { Dock = DockStyle.Right, Width = 0 };
        private readonly BarDockControl FRightDock = new BarDockControl { Dock = DockStyle.Top };
        private readonly SimpleButton FBtnClose = new SimpleButton { Text = "\u00D7", Dock = DockStyle.Right, Width = 24, ToolTip = "Close the session" };
        private readonly PopupMenu FTabMenu = new PopupMenu();
        private readonly BarButtonItem FBtnCloseTab = new BarButtonItem { Caption = "Close Session" };
        public SimpleButton btnCreate = new SimpleButton { Text = "New Session", Dock = DockStyle.Left, Width = 90 };
        public SimpleButton btnCreatePopup = new SimpleButton();
        public SimpleButton btnOpen = new SimpleButton();
        public SimpleButton btnSave = new SimpleButton();
        public BarButtonItem popRenameTab = new BarButtonItem { Caption = "Rename Session..." };
        public BarButtonItem btnDeleteSession = new BarButtonItem { Caption = "Delete Session" };
        #endregion

        #region Events
        public event delegate_Bool_aTabPageChangingEventArgs OnCustomVerifyTabChange;
        public event EventHandler<CommonActionEventArgs> OnCreateTab;
        public event EventHandler<CommonActionEventArgs> OnAfterCreateTab;
        public event EventHandler<CommonActionEventArgs> OnRemoveTab;
        public event EventHandler<CommonActionEventArgs> OnAfterRemoveTab;
        public event EventHandler<CommonActionEventArgs> OnRenameTab;
        public event EventHandler<CommonActionEventArgs> OnDeleteTab;
        public event EventHandler<TabPageChangedEventArgs> OnTabSelectedPageChanging;
        public event EventHandler<TabPageChangedEventArgs> OnTabSelectedPageChanged;
        #endregion

        public ucSessionTabHeaderControl()
        {
            FTabs.Dock = DockStyle.Fill;
            FRightPanel.Controls.Add(FRightDock);
            Controls.AddRange(new Control[] { FTabs, FBtnClose, btnCreate, FRightPanel });
            // Each time a control added to the right dock lays out, the panel takes that control's
            // preferred width plus 2 pixels, so the caller's bar items fit as they change.
            FRightDock.ControlAdded += (s, e) => e.Control.Layout += (s2, e2) => FRightPanel.Width = e.Control.PreferredSize.Width + 2;
            BarManager = new BarManager();
            BarManager.DockControls.Add(FRightDock);
            BarManager.Form = FRightPanel;
            RightBar = new Bar { BarName = "RightBar", DockStyle = BarDockStyle.Top };
            BarManager.Bars.Add(RightBar);
            // The popup menu uses this same manager, so its items are registered here first.
            BarManager.Items.AddRange(new BarItem[] { FBtnCloseTab, popRenameTab, btnDeleteSession });
            FTabMenu.Manager = BarManager;
            FTabMenu.AddItems(new BarItem[] { FBtnCloseTab, popRenameTab, btnDeleteSession });
            btnCreate.Click += (s, e) => CreateTab();
            // The close button and the menu's Close Session pass false and only close the tab;
            // Delete Session passes true, so OnDeleteTab is asked instead of OnRemoveTab.
            FBtnClose.Click += (s, e) => RemovePage(SelectedPage, false);
            FBtnCloseTab.ItemClick += (s, e) => RemovePage(SelectedPage, false);
            btnDeleteSession.ItemClick += (s, e) => RemovePage(SelectedPage, true);
            popRenameTab.ItemClick += (s, e) => RenamePage(SelectedPage);
            FTabs.MouseUp += (s, e) =>
            {
                // The menu opens only when a tab is selected, so its items act on that tab.
                if (e.Button == MouseButtons.Right && SelectedPage != null)
                {
                    FTabMenu.ShowPopup(Control.MousePosition);
                }
            };
            FTabs.SelectedPageChanging += (s, e) =>
            {
                // The first selection, with no previous page, is never verified. The event returns
                // bool, so a multicast invocation yields only the last subscriber's answer.
                e.Cancel = e.PrevPage != null && OnCustomVerifyTabChange != null && !OnCustomVerifyTabChange(e);
                if (!e.Cancel)
                {
                    // Raised only for changes that passed the verify.
                    OnTabSelectedPageChanging?.Invoke(this, new TabPageChangedEventArgs(e.PrevPage, e.Page));
                }
            };
            FTabs.SelectedPageChanged += (s, e) => OnTabSelectedPageChanged?.Invoke(this, new TabPageChangedEventArgs(e.PrevPage, e.Page));
            UpdateButtons();
        }

        #region Properties
        public BarManager BarManager { get; }
        public Bar RightBar { get; }
        public string SkinName { get; set; }
        public object TabImageList { get; set; }

        public XtraTabPage SelectedPage
        {
            // When the control's selected page is not among its pages, for example when no tabs
            // are left, this returns null instead of that page.
            get { return FTabs.TabPages.Contains(FTabs.SelectedTabPage) ? FTabs.SelectedTabPage : null; }
            set
            {
                // Assigning null is ignored, so this setter can't clear the selection.
                if (value != null)
                {
                    FTabs.SelectedTabPage = value;
                }
            }
        }
        #endregion

        #region Methods
        /// <summary>Adds a tab holding aTagObject and selects it.</summary>
        public XtraTabPage AddPage(string aText, object aTagObject)
        {
            XtraTabPage tmpPage = new XtraTabPage { Text = aText, Tag = aTagObject };
            FTabs.TabPages.Add(tmpPage);
            // Selecting raises SelectedPageChanging, so OnCustomVerifyTabChange may keep the
            // previous tab selected even though the new tab has been added.
            FTabs.SelectedTabPage = tmpPage;
            UpdateButtons();
            return tmpPage;
        }

        /// <summary>The tab holding aTagObject; null when none does.</summary>
        public XtraTabPage GetTabPage(object aTagObject)
        {
            foreach (XtraTabPage tmpPage in FTabs.TabPages)
            {
                // Uses object.Equals, so the tag type's own Equals decides; the first match wins,
                // and a null aTagObject matches a tab whose Tag is null.
                if (Equals(tmpPage.Tag, aTagObject))
                {
                    return tmpPage;
                }
            }
            return null;
        }

        private void CreateTab()
        {
            // Both values start null. OnCreateTab supplies the name and the tag; with no handler,
            // a tab with no text and a null tag is added.
            CommonActionEventArgs tmpArgs = new CommonActionEventArgs(null, null);
            OnCreateTab?.Invoke(this, tmpArgs);
            if (!tmpArgs.Cancel)
            {
                AddPage(tmpArgs.TabName, tmpArgs.TagObject);
                // Gets the same args, with whatever the create handler filled in.
                OnAfterCreateTab?.Invoke(this, tmpArgs);
            }
        }

        /// <summary>Closes (OnRemoveTab) or deletes (OnDeleteTab) the tab when the caller allows it; a neighbour, or no tab, is selected.</summary>
        private void RemovePage(XtraTabPage aPage, bool aDelete)
        {
            if (aPage == null)
            {
                return;
            }
            // Handlers see the tab's current text and tag and may set Cancel to keep the tab.
            CommonActionEventArgs tmpArgs = new CommonActionEventArgs(aPage.Text, aPage.Tag);
            (aDelete ? OnDeleteTab : OnRemoveTab)?.Invoke(this, tmpArgs);
            if (tmpArgs.Cancel)
            {
                return;
            }
            // The index is read before the removal. With tabs A, B and C and B selected, index 1
            // selects A; with A selected, index 0 selects B at index 1. The move goes through
            // SelectedPageChanging and its events.
            int tmpIndex = FTabs.TabPages.IndexOf(aPage);
            if (SelectedPage == aPage && FTabs.TabPages.Count > 1)
            {
                FTabs.SelectedTabPage = FTabs.TabPages[tmpIndex > 0 ? tmpIndex - 1 : 1];
            }
            FTabs.TabPages.Remove(aPage);
            // When no page is left, listeners are told here that the selection moved from the
            // removed page to none.
            if (FTabs.TabPages.Count == 0)
            {
                OnTabSelectedPageChanged?.Invoke(this, new TabPageChangedEventArgs(aPage, null));
            }
            UpdateButtons();
            // Runs after the buttons are updated, with the same args the first event saw.
            OnAfterRemoveTab?.Invoke(this, tmpArgs);
        }

        private void RenamePage(XtraTabPage aPage)
        {
            using (Form tmpForm = new Form { Text = "Rename Session", FormBorderStyle = FormBorderStyle.FixedDialog, ClientSize = new Size(300, 64), StartPosition = FormStartPosition.CenterParent, MinimizeBox = false, MaximizeBox = false })
            {
                TextBox tmpName = new TextBox { Text = aPage?.Text, Bounds = new Rectangle(8, 8, 284, 20) };
                Button tmpOK = new Button { Text = "OK", DialogResult = DialogResult.OK, Bounds = new Rectangle(136, 34, 75, 23) };
                Button tmpCancel = new Button { Text = "Cancel", DialogResult = DialogResult.Cancel, Bounds = new Rectangle(217, 34, 75, 23) };
                tmpForm.Controls.AddRange(new Control[] { tmpName, tmpOK, tmpCancel });
                tmpForm.AcceptButton = tmpOK;
                tmpForm.CancelButton = tmpCancel;
                // Nothing happens for a null page, a cancelled dialog or a name that is empty
                // after trimming; a null page returns before the dialog is shown.
                if (aPage == null || tmpForm.ShowDialog(this) != DialogResult.OK || tmpName.Text.Trim().Length == 0)
                {
                    return;
                }
                // The trimmed name is offered, so "  Night run " becomes "Night run"; a handler
                // may replace TabName, and the page takes whatever value it leaves.
                CommonActionEventArgs tmpArgs = new CommonActionEventArgs(tmpName.Text.Trim(), aPage.Tag);
                OnRenameTab?.Invoke(this, tmpArgs);
                if (!tmpArgs.Cancel)
                {
                    aPage.Text = tmpArgs.TabName;
                }
            }
        }

        private void UpdateButtons()
        {
            // The close button is hidden while there are no tabs.
            FBtnClose.Visible = FTabs.TabPages.Count > 0;
        }
        #endregion
    }
}
