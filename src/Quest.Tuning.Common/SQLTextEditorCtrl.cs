/*
 * Wraps a syntax editor under a toolbar of three bar items; their clicks become parameterless
 * events or a word-wrap toggle. The two Show flags for the optimize buttons are combined in
 * UpdateButtons, which each of their setters calls, so the buttons' visibility follows the latest
 * pair of values. The toolbar starts hidden until ShowToolBar is set, and the word-wrap button
 * stays hidden until WordWapVisibility is set.
 */
using System.Windows.Forms;
using ActiproSoftware.SyntaxEditor;
using DevExpress.XtraBars;
using DevExpress.XtraEditors;

namespace Quest.Tuning.Common
{
    public delegate void WizardCommonBtnEventHandler();

    /// <summary>SQL text in a syntax editor under a toolbar: optimize in SQL Lab, optimize in Plan Control, word wrap.</summary>
    public class SQLTextEditorCtrl : XtraUserControl
    {
        #region Fields
        private readonly SyntaxEditor FEditor = new SyntaxEditor();
        private readonly BarManager FBarManager = new BarManager();
        private readonly BarButtonItem FBtnSQLab = new BarButtonItem { Caption = "Optimize in SQL Lab", Hint = "Send the SQL text to SQL Lab to optimize it" };
        private readonly BarButtonItem FBtnBaseline = new BarButtonItem { Caption = "Optimize in Plan Control", Hint = "Send the plan guide to Plan Control" };
        private readonly BarButtonItem FBtnWordWrap = new BarButtonItem { Caption = "Word Wrap", Visibility = BarItemVisibility.Never };
        private bool FShowOptimizeInSQLabBtn = true;
        private bool FShowOptimizeGroupMenuItem = true;
        public Bar barSQLTextEditor = new Bar { BarName = "SQL Text Editor" };
        #endregion

        public event WizardCommonBtnEventHandler OnClickOptimizeInSQLabBtn;
        public event WizardCommonBtnEventHandler OnClickOptimizeInSQLabBaselineBtn;

        public SQLTextEditorCtrl()
        {
            FEditor.Dock = DockStyle.Fill;
            Controls.Add(FEditor);
            // A click with no subscriber does nothing.
            FBtnSQLab.ItemClick += (s, e) => OnClickOptimizeInSQLabBtn?.Invoke();
            FBtnBaseline.ItemClick += (s, e) => OnClickOptimizeInSQLabBaselineBtn?.Invoke();
            // Switches between no wrap and word wrap; any other wrap type set through WordWap
            // becomes None on the next click.
            FBtnWordWrap.ItemClick += (s, e) => WordWap = WordWap == WordWrapType.None ? WordWrapType.Word : WordWrapType.None;
            FBarManager.Items.AddRange(new BarItem[] { FBtnSQLab, FBtnBaseline, FBtnWordWrap });
            barSQLTextEditor.AddItems(new BarItem[] { FBtnSQLab, FBtnBaseline, FBtnWordWrap });
            FBarManager.Bars.Add(barSQLTextEditor);
            // The bar manager docks its bars in this control.
            FBarManager.Form = this;
            // The bar starts hidden even though its items are already in place.
            ShowToolBar = false;
        }

        #region Properties
        public string SQLText
        {
            get { return FEditor.Document.Text; }
            set { FEditor.Document.Text = value; }
        }

        public bool ReadOnly
        {
            get { return FEditor.ReadOnly; }
            set { FEditor.ReadOnly = value; }
        }

        public bool Modified
        {
            get { return FEditor.Modified; }
            set { FEditor.Modified = value; }
        }

        public WordWrapType WordWap
        {
            get { return FEditor.WordWrap; }
            set { FEditor.WordWrap = value; }
        }

        public BarItemVisibility WordWapVisibility
        {
            get { return FBtnWordWrap.Visibility; }
            set { FBtnWordWrap.Visibility = value; }
        }

        public bool ShowToolBar
        {
            get { return barSQLTextEditor.Visible; }
            set { barSQLTextEditor.Visible = value; }
        }

        public bool ShowOptimizeInSQLabBtn
        {
            get { return FShowOptimizeInSQLabBtn; }
            // Setting either flag updates both buttons at once.
            set { FShowOptimizeInSQLabBtn = value; UpdateButtons(); }
        }

        /// <summary>Shows, beside the SQL Lab button, the one that sends to Plan Control.</summary>
        public bool ShowOptimizeGroupMenuItem
        {
            get { return FShowOptimizeGroupMenuItem; }
            set { FShowOptimizeGroupMenuItem = value; UpdateButtons(); }
        }

        public bool ShowMenuBar { get; set; }
        public bool ShowOpenInSQLInspectorMenuItem { get; set; }
        public bool ShowOptimizeBatchMenuItem { get; set; }
        public bool ShowOptimizeInQueueBtn { get; set; }
        public bool ShowSavetoRepositoryBtn { get; set; }
        #endregion

        private void UpdateButtons()
        {
            FBtnSQLab.Visibility = FShowOptimizeInSQLabBtn ? BarItemVisibility.Always : BarItemVisibility.Never;
            // The Plan Control button needs both flags, so with ShowOptimizeInSQLabBtn false both
            // buttons are hidden whatever ShowOptimizeGroupMenuItem holds.
            FBtnBaseline.Visibility = FShowOptimizeInSQLabBtn && FShowOptimizeGroupMenuItem ? BarItemVisibility.Always : BarItemVisibility.Never;
        }
    }
}
