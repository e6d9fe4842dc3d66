// Stand-in for DevExpress XtraEditors (PanelControl, GroupControl, SimpleButton, LabelControl, the editors TextEdit ... LookUpEdit,
// progress bars, XtraForm, XtraUserControl) and their repository items: built on Windows Forms, only the members this project calls.
using System;
using System.Collections;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using DevExpress.Data;
using DevExpress.LookAndFeel;
using DevExpress.Utils;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraEditors.Repository;

namespace DevExpress.XtraEditors.Controls
{
    public enum BorderStyles { Default, NoBorder, UltraFlat, Office2003 }
    public enum ButtonPredefines { Ellipsis, Combo }
    public enum TextEditStyles { Standard, HideTextEditor }
    public enum PopupCloseMode { Normal }

    public class EditorButton
    {
        public EditorButton()
        {
        }

        public EditorButton(ButtonPredefines kind)
        {
            Kind = kind;
        }

        public ButtonPredefines Kind { get; set; }
    }

    public class EditorButtonCollection : Collection<EditorButton>
    {
        public void AddRange(EditorButton[] buttons)
        {
            foreach (EditorButton tmpButton in buttons)
            {
                Add(tmpButton);
            }
        }
    }

    public class ChangingEventArgs : CancelEventArgs
    {
        public ChangingEventArgs(object oldValue, object newValue)
        {
            OldValue = oldValue;
            NewValue = newValue;
        }

        public object OldValue { get; }
        public object NewValue { get; set; }
    }

    public delegate void ChangingEventHandler(object sender, ChangingEventArgs e);

    public class CustomDisplayTextEventArgs : EventArgs
    {
        public CustomDisplayTextEventArgs(object value, string displayText)
        {
            Value = value;
            DisplayText = displayText;
        }

        public object Value { get; }
        public string DisplayText { get; set; }
    }

    public delegate void CustomDisplayTextEventHandler(object sender, CustomDisplayTextEventArgs e);

    public class ClosedEventArgs : EventArgs
    {
        public ClosedEventArgs(PopupCloseMode closeMode)
        {
            CloseMode = closeMode;
        }

        public PopupCloseMode CloseMode { get; }
    }

    public delegate void ClosedEventHandler(object sender, ClosedEventArgs e);

    public class ButtonPressedEventArgs : EventArgs
    {
        public ButtonPressedEventArgs(EditorButton button)
        {
            Button = button;
        }

        public EditorButton Button { get; }
    }

    public delegate void ButtonPressedEventHandler(object sender, ButtonPressedEventArgs e);

    public class OpenLinkEventArgs : EventArgs
    {
        public OpenLinkEventArgs(object editValue)
        {
            EditValue = editValue;
        }

        public object EditValue { get; set; }
    }

    public delegate void OpenLinkEventHandler(object sender, OpenLinkEventArgs e);

    public class LookUpColumnInfo
    {
        /// <summary>
        /// formatType, formatString and alignment are dropped in this stub, unlike DevExpress,
        /// where the column keeps its format type, format string and alignment.
        /// </summary>
        public LookUpColumnInfo(string fieldName, string caption, int width, FormatType formatType, string formatString, bool visible, HorzAlignment alignment)
        {
            FieldName = fieldName;
            Caption = caption;
            Width = width;
            Visible = visible;
        }

        public string FieldName { get; set; }
        public string Caption { get; set; }
        public int Width { get; set; }
        public bool Visible { get; set; }
    }

    public class LookUpColumnInfoCollection : Collection<LookUpColumnInfo>
    {
        public void AddRange(LookUpColumnInfo[] columns)
        {
            foreach (LookUpColumnInfo tmpColumn in columns)
            {
                Add(tmpColumn);
            }
        }
    }

    public class ComboBoxItemCollection : Collection<object>
    {
        public void AddRange(ICollection items)
        {
            foreach (object tmpItem in items)
            {
                Add(tmpItem);
            }
        }
    }
}

namespace DevExpress.XtraEditors.Repository
{
    /// <summary>Settings and events shared by the editors made from it (an editor raises the item's events with itself as sender).</summary>
    public class RepositoryItem : Component, ISupportInitialize
    {
        public string Name { get; set; }
        public bool AutoHeight { get; set; } = true;
        public bool ReadOnly { get; set; }
        public string NullText { get; set; } = "";
        public BorderStyles BorderStyle { get; set; }
        public AppearanceObject Appearance { get; } = new AppearanceObject();
        public UserLookAndFeel LookAndFeel { get; } = new UserLookAndFeel();

        public event EventHandler EditValueChanged;
        public event ChangingEventHandler EditValueChanging;
        public event CustomDisplayTextEventHandler CustomDisplayText;
        internal event EventHandler PropertiesChanged;

        internal void RaiseEditValueChanged(object aEditor)
        {
            EditValueChanged?.Invoke(aEditor, EventArgs.Empty);
        }

        internal void RaiseEditValueChanging(object aEditor, ChangingEventArgs e)
        {
            EditValueChanging?.Invoke(aEditor, e);
        }

        internal string RaiseCustomDisplayText(object aEditor, object aValue, string aText)
        {
            CustomDisplayTextEventArgs tmpArgs = new CustomDisplayTextEventArgs(aValue, aText);
            CustomDisplayText?.Invoke(aEditor, tmpArgs);
            return tmpArgs.DisplayText;
        }

        internal void RaisePropertiesChanged()
        {
            PropertiesChanged?.Invoke(this, EventArgs.Empty);
        }

        internal virtual BaseEdit CreateEditor()
        {
            return new TextEdit(this);
        }

        void ISupportInitialize.BeginInit()
        {
        }

        void ISupportInitialize.EndInit()
        {
            RaisePropertiesChanged();
        }
    }

    public class RepositoryItemCollection : Collection<RepositoryItem>
    {
        public void AddRange(RepositoryItem[] items)
        {
            foreach (RepositoryItem tmpItem in items)
            {
                Add(tmpItem);
            }
        }
    }

    public class RepositoryItemTextEdit : RepositoryItem
    {
    }

    public class RepositoryItemMemoEdit : RepositoryItemTextEdit
    {
    }

    public class RepositoryItemButtonEdit : RepositoryItemTextEdit
    {
        public EditorButtonCollection Buttons { get; } = new EditorButtonCollection();
        public TextEditStyles TextEditStyle { get; set; }
        public BorderStyles ButtonsStyle { get; set; }
    }

    public class RepositoryItemPopupBase : RepositoryItemButtonEdit
    {
        public event EventHandler Popup;

        internal void RaisePopup(object aEditor)
        {
            Popup?.Invoke(aEditor, EventArgs.Empty);
        }
    }

    public class RepositoryItemComboBox : RepositoryItemPopupBase
    {
        public ComboBoxItemCollection Items { get; } = new ComboBoxItemCollection();

        internal override BaseEdit CreateEditor()
        {
            return new ComboBoxEdit(this);
        }
    }

    public class RepositoryItemLookUpEdit : RepositoryItemPopupBase
    {
        private object FDataSource;

        public LookUpColumnInfoCollection Columns { get; } = new LookUpColumnInfoCollection();
        public string DisplayMember { get; set; }
        public string ValueMember { get; set; }
        public HighlightStyle HighlightedItemStyle { get; set; }
        public bool ImmediatePopup { get; set; }
        public bool NullValuePromptShowForEmptyValue { get; set; }
        public bool ShowLines { get; set; } = true;
        public bool ShowHeader { get; set; } = true;

        public object DataSource
        {
            get { return FDataSource; }
            set
            {
                FDataSource = value;
                RaisePropertiesChanged();
            }
        }

        internal override BaseEdit CreateEditor()
        {
            return new LookUpEdit(this);
        }
    }

    public class RepositoryItemPopupContainerEdit : RepositoryItemPopupBase
    {
        public PopupContainerControl PopupControl { get; set; }
    }

    public class RepositoryItemCheckEdit : RepositoryItem
    {
    }

    public class RepositoryItemPictureEdit : RepositoryItem
    {
    }

    public class RepositoryItemHyperLinkEdit : RepositoryItemButtonEdit
    {
    }

    public class RepositoryItemProgressBar : RepositoryItem
    {
        private int FMaximum = 100, FMinimum;

        public bool ShowTitle { get; set; }
        public int Maximum { get { return FMaximum; } set { FMaximum = value; RaisePropertiesChanged(); } }
        public int Minimum { get { return FMinimum; } set { FMinimum = value; RaisePropertiesChanged(); } }
    }

    public class RepositoryItemMarqueeProgressBar : RepositoryItem
    {
    }
}

namespace DevExpress.XtraEditors
{
    public enum HighlightStyle { Default, Standard }
    public enum LabelAutoSizeMode { Default, None, Horizontal, Vertical }
    public enum ImageLocation { Default, MiddleCenter }

    public class XtraForm : Form
    {
        public XtraForm()
        {
            Appearance.Bind(this);
        }

        public AppearanceObject Appearance { get; } = new AppearanceObject();

        /// <summary>Mono lays out no docked control of a form that sizes itself; on .NET a form filled by a docked control
        /// asks for no more room than its code gives it, so the stand-in keeps the size the code sets.</summary>
        public override bool AutoSize
        {
            get { return false; }
            set { }
        }
    }

    public class XtraUserControl : UserControl
    {
        public XtraUserControl()
        {
            Appearance.Bind(this);
        }

        public AppearanceObject Appearance { get; } = new AppearanceObject();
        public UserLookAndFeel LookAndFeel { get; } = new UserLookAndFeel();
    }

    public class PanelControl : Panel, ISupportInitialize
    {
        private BorderStyles FBorderStyle;

        public PanelControl()
        {
            Appearance.Bind(this);
            base.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
        }

        public AppearanceObject Appearance { get; } = new AppearanceObject();
        public UserLookAndFeel LookAndFeel { get; } = new UserLookAndFeel();

        public new BorderStyles BorderStyle
        {
            get { return FBorderStyle; }
            set
            {
                FBorderStyle = value;
                base.BorderStyle = value == BorderStyles.NoBorder ? System.Windows.Forms.BorderStyle.None : System.Windows.Forms.BorderStyle.FixedSingle;
            }
        }

        void ISupportInitialize.BeginInit()
        {
        }

        void ISupportInitialize.EndInit()
        {
        }
    }

    /// <summary>A panel with a caption bar (its Text) above its content.</summary>
    public class GroupControl : PanelControl
    {
        public GroupControl()
        {
            AppearanceCaption.Changed += (s, e) => Invalidate();
        }

        public AppearanceObject AppearanceCaption { get; } = new AppearanceObject();

        private int CaptionHeight { get { return (AppearanceCaption.Font ?? Font).Height + 8; } }

        public override Rectangle DisplayRectangle
        {
            get
            {
                Rectangle tmpRect = base.DisplayRectangle;
                return new Rectangle(tmpRect.X, tmpRect.Y + CaptionHeight, tmpRect.Width, Math.Max(0, tmpRect.Height - CaptionHeight));
            }
        }

        protected override void OnTextChanged(EventArgs e)
        {
            base.OnTextChanged(e);
            Invalidate();
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            Rectangle tmpCaption = new Rectangle(0, 0, ClientSize.Width, CaptionHeight);
            e.Graphics.FillRectangle(SystemBrushes.ControlLight, tmpCaption);
            tmpCaption.Inflate(-6, 0);
            TextRenderer.DrawText(e.Graphics, Text, AppearanceCaption.Font ?? Font, tmpCaption, AppearanceCaption.ForeColor.IsEmpty ? SystemColors.ControlText : AppearanceCaption.ForeColor, TextFormatFlags.VerticalCenter | TextFormatFlags.EndEllipsis);
        }
    }

    public class SimpleButton : Button
    {
        private string FToolTip;
        private bool FAllowFocus = true;

        public SimpleButton()
        {
            Appearance.Bind(this);
        }

        public AppearanceObject Appearance { get; } = new AppearanceObject();
        public UserLookAndFeel LookAndFeel { get; } = new UserLookAndFeel();
        public BorderStyles ButtonStyle { get; set; }
        /// <summary>
        /// This ImageIndex hides Button.ImageIndex and is only stored, so the button shows no image
        /// from it. DevExpress instead shows the image at this index from the button's image list.
        /// </summary>
        public new int ImageIndex { get; set; } = -1;

        public string ToolTip
        {
            get { return FToolTip; }
            set
            {
                FToolTip = value;
                ToolTipController.Default.SetToolTip(this, value);
            }
        }

        public bool AllowFocus
        {
            get { return FAllowFocus; }
            set
            {
                FAllowFocus = value;
                SetStyle(ControlStyles.Selectable, value);
                TabStop = value;
            }
        }

        public ImageLocation ImageLocation
        {
            get { return ImageAlign == ContentAlignment.MiddleCenter ? ImageLocation.MiddleCenter : ImageLocation.Default; }
            set
            {
                ImageAlign = value == ImageLocation.MiddleCenter ? ContentAlignment.MiddleCenter : ContentAlignment.MiddleLeft;
                if (value == ImageLocation.MiddleCenter)
                {
                    TextImageRelation = TextImageRelation.Overlay;
                }
            }
        }
    }

    public class LabelControl : Label
    {
        private LabelAutoSizeMode FAutoSizeMode;
        private BorderStyles FBorderStyle;

        public LabelControl()
        {
            Appearance.Bind(this);
            AutoSize = true;
        }

        public AppearanceObject Appearance { get; } = new AppearanceObject();

        public new BorderStyles BorderStyle
        {
            get { return FBorderStyle; }
            set
            {
                FBorderStyle = value;
                base.BorderStyle = value == BorderStyles.NoBorder || value == BorderStyles.Default ? System.Windows.Forms.BorderStyle.None : System.Windows.Forms.BorderStyle.FixedSingle;
            }
        }

        public LabelAutoSizeMode AutoSizeMode
        {
            get { return FAutoSizeMode; }
            set
            {
                FAutoSizeMode = value;
                AutoSize = value == LabelAutoSizeMode.Default || value == LabelAutoSizeMode.Horizontal;
                FitHeight();
            }
        }

        protected override void OnCreateControl()
        {
            base.OnCreateControl();
            HorzAlignment tmpAlign = Appearance.TextOptions.HAlignment;
            TextAlign = tmpAlign == HorzAlignment.Far ? ContentAlignment.MiddleRight : tmpAlign == HorzAlignment.Center ? ContentAlignment.MiddleCenter : ContentAlignment.MiddleLeft;
            FitHeight();
        }

        protected override void OnTextChanged(EventArgs e)
        {
            base.OnTextChanged(e);
            FitHeight();
        }

        protected override void OnSizeChanged(EventArgs e)
        {
            base.OnSizeChanged(e);
            FitHeight();
        }

        protected override void OnFontChanged(EventArgs e)
        {
            base.OnFontChanged(e);
            FitHeight();
        }

        /// <summary>In Vertical mode the text wraps at the label's width and the height follows.</summary>
        private void FitHeight()
        {
            if (FAutoSizeMode == LabelAutoSizeMode.Vertical && Width > 0)
            {
                int tmpHeight = TextRenderer.MeasureText(Text ?? "", Font, new Size(Math.Max(1, Width - Padding.Horizontal), int.MaxValue), TextFormatFlags.WordBreak).Height + Padding.Vertical;
                if (string.IsNullOrEmpty(Text))
                {
                    tmpHeight = Padding.Vertical;
                }
                if (Height != tmpHeight)
                {
                    Height = tmpHeight;
                }
            }
        }
    }

    /// <summary>Base of the editors: an EditValue shown by an inner Windows Forms control whose keys and clicks are the editor's.</summary>
    public class BaseEdit : Control
    {
        private object FEditValue;
        internal readonly RepositoryItem FItem;

        internal BaseEdit(RepositoryItem aItem, Control aInner)
        {
            FItem = aItem;
            SetStyle(ControlStyles.SupportsTransparentBackColor, true);
            Inner = aInner;
            aInner.Dock = DockStyle.Fill;
            aInner.KeyDown += (s, e) => OnKeyDown(e);
            aInner.KeyPress += (s, e) => OnKeyPress(e);
            aInner.KeyUp += (s, e) => OnKeyUp(e);
            aInner.Click += (s, e) => OnClick(e);
            aInner.MouseDown += (s, e) => OnMouseDown(e);
            aInner.MouseUp += (s, e) => OnMouseUp(e);
            Controls.Add(aInner);
            aItem.Appearance.Changed += (s, e) => aItem.Appearance.ApplyTo(aInner);
            aItem.PropertiesChanged += (s, e) => UpdateDisplay();
            Size = new Size(100, 20);
        }

        internal Control Inner { get; }

        public RepositoryItem Properties { get { return FItem; } }

        public event EventHandler EditValueChanged;
        public event ChangingEventHandler EditValueChanging;

        public object EditValue
        {
            get { return FEditValue; }
            set
            {
                if (Equals(FEditValue, value))
                {
                    return;
                }
                ChangingEventArgs tmpArgs = new ChangingEventArgs(FEditValue, value);
                EditValueChanging?.Invoke(this, tmpArgs);
                FItem.RaiseEditValueChanging(this, tmpArgs);
                if (tmpArgs.Cancel)
                {
                    UpdateDisplay();
                    return;
                }
                FEditValue = tmpArgs.NewValue;
                UpdateDisplay();
                OnEditValueChanged();
                FItem.RaiseEditValueChanged(this);
                EditValueChanged?.Invoke(this, EventArgs.Empty);
            }
        }

        internal virtual void OnEditValueChanged()
        {
        }

        /// <summary>Sets EditValue without raising events (a value given to an editor that is not being edited).</summary>
        internal void ShowValue(object aValue)
        {
            FEditValue = aValue;
            UpdateDisplay();
        }

        internal virtual void UpdateDisplay()
        {
            Inner.Text = DisplayText;
        }

        /// <summary>The text shown for EditValue (after the item's CustomDisplayText).</summary>
        internal virtual string DisplayText
        {
            get { return FItem.RaiseCustomDisplayText(this, FEditValue, Convert.ToString(FEditValue)); }
        }

        protected override void OnCreateControl()
        {
            base.OnCreateControl();
            FItem.Appearance.ApplyTo(Inner);
            UpdateDisplay();
        }
    }

    public class TextEdit : BaseEdit
    {
        private bool FUpdating;

        internal TextEdit(RepositoryItem aItem) : base(aItem, new TextBox())
        {
            Box.TextChanged += (s, e) =>
            {
                if (!FUpdating && TextIsValue)
                {
                    EditValue = Box.Text;
                }
            };
            Height = Box.PreferredHeight;
        }

        internal TextBox Box { get { return (TextBox)Inner; } }
        internal virtual bool TextIsValue { get { return true; } }

        public override string Text
        {
            get { return Inner == null ? "" : Box.Text; }
            set { EditValue = value; }
        }

        internal override void UpdateDisplay()
        {
            FUpdating = true;
            Box.Text = DisplayText;
            FUpdating = false;
        }
    }

    public class ButtonEdit : TextEdit
    {
        private readonly Button FButton = new Button();

        /// <summary>
        /// The editor always shows one fixed "..." button, whatever Properties.Buttons holds, and a
        /// click reports the first entry or a new EditorButton. DevExpress instead draws one button
        /// for each entry in Buttons.
        /// </summary>
        internal ButtonEdit(RepositoryItemButtonEdit aItem) : base(aItem)
        {
            FButton.Dock = DockStyle.Right;
            FButton.Width = 20;
            FButton.Text = "...";
            FButton.Click += (s, e) => OnButtonClick();
            Controls.Add(FButton);
        }

        public new RepositoryItemButtonEdit Properties { get { return (RepositoryItemButtonEdit)FItem; } }

        public event ButtonPressedEventHandler ButtonClick;

        internal Button DropButton { get { return FButton; } }

        internal virtual void OnButtonClick()
        {
            ButtonClick?.Invoke(this, new ButtonPressedEventArgs(Properties.Buttons.Count > 0 ? Properties.Buttons[0] : new EditorButton()));
        }

        protected override void OnCreateControl()
        {
            base.OnCreateControl();
            Box.ReadOnly = Properties.TextEditStyle != TextEditStyles.Standard || Properties.ReadOnly;
        }
    }

    /// <summary>An editor with a drop-down (a ToolStripDropDown holding the content each kind makes).</summary>
    public class PopupBaseEdit : ButtonEdit
    {
        private ToolStripDropDown FDrop;

        internal PopupBaseEdit(RepositoryItemPopupBase aItem) : base(aItem)
        {
            DropButton.Text = "\u25BC";
            DropButton.Font = new Font(Font.FontFamily, 6f);
            Box.Click += (s, e) =>
            {
                if (Box.ReadOnly)
                {
                    ShowPopup();
                }
            };
        }

        public event CancelEventHandler QueryPopUp;
        public event EventHandler Popup;
        public event ClosedEventHandler Closed;

        internal override void OnButtonClick()
        {
            ShowPopup();
        }

        public void ShowPopup()
        {
            CancelEventArgs tmpArgs = new CancelEventArgs();
            QueryPopUp?.Invoke(this, tmpArgs);
            Control tmpContent = tmpArgs.Cancel ? null : CreatePopupContent();
            if (tmpContent == null)
            {
                return;
            }
            Control tmpOwner = tmpContent.Parent;
            FDrop = new ToolStripDropDown();
            FDrop.Padding = Padding.Empty;
            ToolStripControlHost tmpHost = new ToolStripControlHost(tmpContent);
            tmpHost.AutoSize = false;
            tmpHost.Margin = Padding.Empty;
            tmpHost.Size = tmpContent.Size;
            tmpContent.Visible = true;
            FDrop.Items.Add(tmpHost);
            FDrop.Closed += (s, e) =>
            {
                if (tmpOwner != null)
                {
                    tmpContent.Visible = false;
                    tmpOwner.Controls.Add(tmpContent);
                }
                Closed?.Invoke(this, new ClosedEventArgs(PopupCloseMode.Normal));
            };
            ((RepositoryItemPopupBase)FItem).RaisePopup(this);
            Popup?.Invoke(this, EventArgs.Empty);
            FDrop.Show(this, new Point(0, Height));
        }

        public void ClosePopup()
        {
            FDrop?.Close();
        }

        internal virtual Control CreatePopupContent()
        {
            return null;
        }

        /// <summary>A list of aItems (shown by aText) that sets EditValue to aValue of the item clicked.</summary>
        internal Control CreateList(IList aItems, Func<object, string> aText, Func<object, object> aValue)
        {
            ListBox tmpList = new ListBox();
            tmpList.IntegralHeight = false;
            tmpList.Font = Font; // the editor's font, not the drop-down's larger one that the height would not fit
            foreach (object tmpItem in aItems)
            {
                tmpList.Items.Add(aText(tmpItem));
            }
            tmpList.Size = new Size(Math.Max(Width, 100), Math.Min(Math.Max(1, aItems.Count) * tmpList.ItemHeight + 6, 240));
            tmpList.MouseClick += (s, e) =>
            {
                int tmpIndex = tmpList.IndexFromPoint(e.Location);
                if (tmpIndex >= 0)
                {
                    ClosePopup();
                    EditValue = aValue(aItems[tmpIndex]);
                }
            };
            return tmpList;
        }
    }

    public class ComboBoxEdit : PopupBaseEdit
    {
        private int FLastIndex = -1;

        public ComboBoxEdit() : this(new RepositoryItemComboBox())
        {
        }

        internal ComboBoxEdit(RepositoryItemComboBox aItem) : base(aItem)
        {
        }

        public new RepositoryItemComboBox Properties { get { return (RepositoryItemComboBox)FItem; } }
        public bool ShowToolTips { get; set; }

        public event EventHandler SelectedIndexChanged;

        public int SelectedIndex
        {
            get { return Properties.Items.IndexOf(EditValue); }
            set { EditValue = value >= 0 && value < Properties.Items.Count ? Properties.Items[value] : null; }
        }

        public object SelectedItem
        {
            get { return SelectedIndex >= 0 ? EditValue : null; }
            set { EditValue = value; }
        }

        internal override void OnEditValueChanged()
        {
            if (SelectedIndex != FLastIndex)
            {
                FLastIndex = SelectedIndex;
                SelectedIndexChanged?.Invoke(this, EventArgs.Empty);
            }
        }

        internal override Control CreatePopupContent()
        {
            return CreateList(Properties.Items, Convert.ToString, o => o);
        }
    }

    /// <summary>Shows the DisplayMember of the data source row whose ValueMember equals EditValue; the list sets EditValue.</summary>
    public class LookUpEdit : PopupBaseEdit
    {
        public LookUpEdit() : this(new RepositoryItemLookUpEdit())
        {
        }

        internal LookUpEdit(RepositoryItemLookUpEdit aItem) : base(aItem)
        {
            Box.ReadOnly = true;
        }

        public new RepositoryItemLookUpEdit Properties { get { return (RepositoryItemLookUpEdit)FItem; } }

        internal override bool TextIsValue { get { return false; } }

        private IList Rows { get { return RowData.ToList(Properties.DataSource) ?? new object[0]; } }

        internal override string DisplayText
        {
            get
            {
                string tmpText = null;
                foreach (object tmpRow in Rows)
                {
                    if (tmpText == null && EditValue != null && Convert.ToString(RowData.Get(tmpRow, Properties.ValueMember)) == Convert.ToString(EditValue))
                    {
                        tmpText = Convert.ToString(RowData.Get(tmpRow, Properties.DisplayMember));
                    }
                }
                if (string.IsNullOrEmpty(Convert.ToString(EditValue)))
                {
                    tmpText = Properties.NullText;
                }
                return FItem.RaiseCustomDisplayText(this, EditValue, tmpText ?? Convert.ToString(EditValue));
            }
        }

        internal override Control CreatePopupContent()
        {
            // The drop-down lists only the DisplayMember text of each row, and Columns, ShowHeader
            // and ShowLines go unused. DevExpress instead shows the rows in the defined columns
            // under a header.
            return CreateList(Rows, r => Convert.ToString(RowData.Get(r, Properties.DisplayMember)), r => RowData.Get(r, Properties.ValueMember));
        }
    }

    public class PopupContainerControl : PanelControl
    {
        public PopupContainerControl()
        {
            Visible = false;
        }
    }

    public class HyperLinkEdit : BaseEdit
    {
        /// <summary>
        /// A click here only raises OpenLink. DevExpress HyperLinkEdit also opens the link itself
        /// unless a handler marks the event handled.
        /// </summary>
        public HyperLinkEdit() : base(new RepositoryItemHyperLinkEdit(), new Label())
        {
            Inner.ForeColor = Color.Blue;
            Inner.Font = new Font(Font, FontStyle.Underline);
            Inner.Cursor = Cursors.Hand;
            Inner.Click += (s, e) => OpenLink?.Invoke(this, new OpenLinkEventArgs(EditValue));
            Width = 200;
        }

        public new RepositoryItemHyperLinkEdit Properties { get { return (RepositoryItemHyperLinkEdit)FItem; } }

        public event OpenLinkEventHandler OpenLink;
    }

    public class ProgressBarControl : ProgressBar
    {
        public ProgressBarControl()
        {
            Properties.PropertiesChanged += (s, e) =>
            {
                Minimum = Properties.Minimum;
                Maximum = Math.Max(Properties.Minimum, Properties.Maximum);
            };
        }

        public RepositoryItemProgressBar Properties { get; } = new RepositoryItemProgressBar();

        public int Position
        {
            get { return Value; }
            set { Value = Math.Max(Minimum, Math.Min(Maximum, value)); }
        }

        public object EditValue
        {
            get { return Position; }
            set { Position = Convert.ToInt32(value); }
        }
    }

    public class MarqueeProgressBarControl : ProgressBar
    {
        public MarqueeProgressBarControl()
        {
            Style = ProgressBarStyle.Marquee;
        }

        public RepositoryItemMarqueeProgressBar Properties { get; } = new RepositoryItemMarqueeProgressBar();
    }
}
