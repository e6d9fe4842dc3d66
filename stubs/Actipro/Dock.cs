// Stand-in for Actipro UIStudio Dock (DockManager, ToolWindowContainer, ToolWindow): built on Windows Forms
// (panels laid out by their Dock setting, each tool window with a title bar), only the members this project calls.
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace ActiproSoftware.UIStudio.Dock
{
    public enum DocumentMdiStyle { Standard, Tabbed }

    /// <summary>Keeps the settings the designers give; the windows lay themselves out by their Dock setting.</summary>
    public class DockManager : Component, ISupportInitialize
    {
        public DockManager()
        {
        }

        public DockManager(IContainer container) : this()
        {
            container.Add(this);
        }

        public FormWindowState DefaultMdiWindowState { get; set; }
        public DocumentMdiStyle DocumentMdiStyle { get; set; }
        public Control HostContainerControl { get; set; }
        public bool ToolWindowsCanClose { get; set; } = true;
        public bool ToolWindowsCanFloat { get; set; } = true;

        void ISupportInitialize.BeginInit()
        {
        }

        void ISupportInitialize.EndInit()
        {
        }
    }

    /// <summary>A docked area holding tool windows; a splitter on its inner edge resizes it.</summary>
    public class ToolWindowContainer : Panel
    {
        private readonly Splitter FSplitter = new Splitter();

        public ToolWindowContainer()
        {
            FSplitter.Visible = false;
        }

        public DockManager DockManager { get; set; }

        protected override void OnParentChanged(EventArgs e)
        {
            base.OnParentChanged(e);
            PlaceSplitter();
        }

        protected override void OnDockChanged(EventArgs e)
        {
            base.OnDockChanged(e);
            PlaceSplitter();
        }

        /// <summary>A docked (not filling) container gets a splitter just inside it, beside it in its parent.</summary>
        private void PlaceSplitter()
        {
            bool tmpShow = Parent != null && Dock != DockStyle.Fill && Dock != DockStyle.None;
            FSplitter.Visible = tmpShow;
            if (!tmpShow)
            {
                return;
            }
            FSplitter.Dock = Dock;
            if (FSplitter.Parent != Parent)
            {
                Parent.Controls.Add(FSplitter);
            }
            Parent.Controls.SetChildIndex(FSplitter, Math.Max(0, Parent.Controls.GetChildIndex(this)));
        }
    }

    /// <summary>A tool window: its content below a title bar that shows TitleBarText (Text until that is set).</summary>
    public class ToolWindow : Panel
    {
        private readonly Label FTitle = new Label();
        private string FTitleBarText;

        public ToolWindow()
        {
            FTitle.Dock = DockStyle.Top;
            FTitle.Height = 20;
            FTitle.TextAlign = ContentAlignment.MiddleLeft;
            FTitle.BackColor = SystemColors.ActiveCaption;
            FTitle.ForeColor = SystemColors.ActiveCaptionText;
            Controls.Add(FTitle);
        }

        public DockManager DockManager { get; set; }
        public Size DockedSize { get; set; }
        public string Key { get; set; }

        public string TitleBarText
        {
            get { return FTitleBarText ?? Text; }
            set
            {
                FTitleBarText = value;
                FTitle.Text = TitleBarText;
            }
        }

        protected override void OnTextChanged(EventArgs e)
        {
            base.OnTextChanged(e);
            FTitle.Text = TitleBarText;
        }

        protected override void OnControlAdded(ControlEventArgs e)
        {
            base.OnControlAdded(e);
            if (e.Control != FTitle)
            {
                FTitle.SendToBack();
            }
        }
    }
}
