// Stand-in for DevExpress.Utils, DevExpress.LookAndFeel, DevExpress.Data and DevExpress.Data.Filtering
// (appearances, image collections, tool tips, filter criteria): built on Windows Forms, only the members this project calls.
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using DevExpress.Utils.Drawing;

namespace DevExpress.Utils
{
    /// <summary>
    /// Windows Forms imitations of DevExpress appearance, image, tool tip and filter types.
    /// DefaultBoolean lacks the Default value that the DevExpress enum has.
    /// </summary>
    public enum DefaultBoolean { True, False }
    public enum HorzAlignment { Default, Near, Center, Far }
    public enum WordWrap { Default, Wrap, NoWrap }
    public enum FormatType { None, DateTime }

    public class AppearanceOptions
    {
        public bool UseBackColor { get; set; }
        public bool UseForeColor { get; set; }
        public bool UseFont { get; set; }
        public bool UseBorderColor { get; set; }
        public bool UseTextOptions { get; set; }
        public bool HighPriority { get; set; }
    }

    public class TextOptions
    {
        public HorzAlignment HAlignment { get; set; }
        public WordWrap WordWrap { get; set; }

        internal StringFormat CreateFormat()
        {
            StringFormat tmpFormat = new StringFormat();
            tmpFormat.LineAlignment = StringAlignment.Center;
            tmpFormat.Alignment = HAlignment == HorzAlignment.Far ? StringAlignment.Far : HAlignment == HorzAlignment.Center ? StringAlignment.Center : StringAlignment.Near;
            tmpFormat.Trimming = StringTrimming.EllipsisCharacter;
            if (WordWrap != WordWrap.Wrap)
            {
                tmpFormat.FormatFlags = StringFormatFlags.NoWrap;
            }
            return tmpFormat;
        }
    }

    /// <summary>Colours, font and text options of an element; a control that owns one applies it when it changes.</summary>
    public class AppearanceObject
    {
        private Color FBackColor, FBackColor2, FBorderColor, FForeColor;
        private Font FFont;

        public event EventHandler Changed;

        public AppearanceOptions Options { get; } = new AppearanceOptions();
        public TextOptions TextOptions { get; } = new TextOptions();
        public LinearGradientMode GradientMode { get; set; }
        public Color BackColor { get { return FBackColor; } set { FBackColor = value; Options.UseBackColor = true; OnChanged(); } }
        public Color BackColor2 { get { return FBackColor2; } set { FBackColor2 = value; OnChanged(); } }
        public Color BorderColor { get { return FBorderColor; } set { FBorderColor = value; Options.UseBorderColor = true; OnChanged(); } }
        public Color ForeColor { get { return FForeColor; } set { FForeColor = value; Options.UseForeColor = true; OnChanged(); } }
        public Font Font { get { return FFont; } set { FFont = value; Options.UseFont = true; OnChanged(); } }

        private void OnChanged()
        {
            Changed?.Invoke(this, EventArgs.Empty);
        }

        public void DrawString(GraphicsCache cache, string text, Rectangle bounds)
        {
            using (StringFormat tmpFormat = TextOptions.CreateFormat())
            {
                DrawString(cache, text, bounds, tmpFormat);
            }
        }

        public void DrawString(GraphicsCache cache, string text, Rectangle bounds, StringFormat format)
        {
            using (SolidBrush tmpBrush = new SolidBrush(FForeColor.IsEmpty ? SystemColors.ControlText : FForeColor))
            {
                cache.Graphics.DrawString(text ?? "", FFont ?? Control.DefaultFont, tmpBrush, bounds, format);
            }
        }

        internal AppearanceObject Clone(Color aBack, Color aFore, Font aFont)
        {
            AppearanceObject tmpCopy = new AppearanceObject();
            tmpCopy.FBackColor = FBackColor.IsEmpty ? aBack : FBackColor;
            tmpCopy.FForeColor = FForeColor.IsEmpty ? aFore : FForeColor;
            tmpCopy.FFont = FFont ?? aFont;
            tmpCopy.TextOptions.HAlignment = TextOptions.HAlignment;
            tmpCopy.TextOptions.WordWrap = TextOptions.WordWrap;
            return tmpCopy;
        }

        /// <summary>Makes aControl show this appearance now and whenever it changes.</summary>
        internal void Bind(Control aControl)
        {
            Changed += (s, e) => ApplyTo(aControl);
        }

        internal void ApplyTo(Control aControl)
        {
            try
            {
                if (!FBackColor.IsEmpty)
                {
                    aControl.BackColor = FBackColor;
                }
                if (!FForeColor.IsEmpty)
                {
                    aControl.ForeColor = FForeColor;
                }
                if (FFont != null)
                {
                    aControl.Font = FFont;
                }
            }
            catch (ArgumentException)
            {
                // a control that cannot show a transparent background keeps its own
            }
        }
    }

    public class FormatInfo
    {
        public string FormatString { get; set; } = "";
        public FormatType FormatType { get; set; }

        internal string Format(object aValue)
        {
            if (aValue == null)
            {
                return "";
            }
            if (FormatType != FormatType.None && !string.IsNullOrEmpty(FormatString) && aValue is IFormattable)
            {
                return ((IFormattable)aValue).ToString(FormatString, null);
            }
            return aValue.ToString();
        }
    }

    [Serializable]
    public class ImageCollectionStreamer
    {
        internal Image[] FImages = null;
    }

    /// <summary>The images of an ImageCollection; an index with no image gives a blank image of the collection's size.</summary>
    public class Images : IEnumerable
    {
        private readonly ImageCollection FOwner;
        private readonly List<Image> FList = new List<Image>();
        private Image FBlank;

        internal Images(ImageCollection aOwner)
        {
            FOwner = aOwner;
        }

        public int Count { get { return FList.Count; } }

        public Image this[int index]
        {
            get
            {
                if (index >= 0 && index < FList.Count && FList[index] != null)
                {
                    return FList[index];
                }
                return FBlank ?? (FBlank = new Bitmap(FOwner.ImageSize.Width, FOwner.ImageSize.Height));
            }
        }

        public void Add(Image aImage)
        {
            FList.Add(aImage);
        }

        /// <summary>
        /// The name is discarded, so unlike DevExpress an image cannot be looked up by its key
        /// name.
        /// </summary>
        public void SetKeyName(int index, string name)
        {
        }

        public IEnumerator GetEnumerator()
        {
            return FList.GetEnumerator();
        }

        /// <summary>Image aIndex of an ImageCollection or ImageList, or null.</summary>
        internal static Image From(object aImages, int aIndex)
        {
            if (aIndex < 0)
            {
                return null;
            }
            ImageCollection tmpCollection = aImages as ImageCollection;
            if (tmpCollection != null)
            {
                return tmpCollection.Images[aIndex];
            }
            ImageList tmpList = aImages as ImageList;
            return tmpList != null && aIndex < tmpList.Images.Count ? tmpList.Images[aIndex] : null;
        }
    }

    public class ImageCollection : Component, ISupportInitialize
    {
        public ImageCollection()
        {
            Images = new Images(this);
        }

        public ImageCollection(IContainer container) : this()
        {
            container.Add(this);
        }

        public Images Images { get; }
        public Size ImageSize { get; set; } = new Size(16, 16);
        public Color TransparentColor { get; set; }

        public ImageCollectionStreamer ImageStream
        {
            // Always gives null, unlike DevExpress, which returns a streamer holding the
            // collection's images.
            get { return null; }
            set
            {
                if (value != null && value.FImages != null)
                {
                    foreach (Image tmpImage in value.FImages)
                    {
                        Images.Add(tmpImage);
                    }
                }
            }
        }

        void ISupportInitialize.BeginInit()
        {
        }

        void ISupportInitialize.EndInit()
        {
        }
    }

    public class DXMouseEventArgs : MouseEventArgs
    {
        public DXMouseEventArgs(MouseEventArgs e) : base(e.Button, e.Clicks, e.X, e.Y, e.Delta)
        {
        }

        public bool Handled { get; set; }

        public static DXMouseEventArgs GetMouseArgs(MouseEventArgs e)
        {
            // Unlike DevExpress, which wraps any other MouseEventArgs in a new DXMouseEventArgs,
            // this gives null unless e already is one.
            return e as DXMouseEventArgs;
        }
    }

    public class ToolTipControlInfo
    {
        public ToolTipControlInfo(object obj, string text)
        {
            Object = obj;
            Text = text;
        }

        public object Object { get; }
        public string Text { get; }
    }

    public class ToolTipControllerGetActiveObjectInfoEventArgs : EventArgs
    {
        public ToolTipControllerGetActiveObjectInfoEventArgs(Control aControl, Point aPoint)
        {
            SelectedControl = aControl;
            ControlMousePosition = aPoint;
        }

        public Control SelectedControl { get; }
        public Point ControlMousePosition { get; }
        public ToolTipControlInfo Info { get; set; }
    }

    public delegate void ToolTipControllerGetActiveObjectInfoEventHandler(object sender, ToolTipControllerGetActiveObjectInfoEventArgs e);

    /// <summary>Shows hints in a Windows Forms ToolTip: asked for by GetActiveObjectInfo as the mouse moves over a control that uses it, or by ShowHint.</summary>
    public class ToolTipController : Component
    {
        internal static readonly ToolTipController Default = new ToolTipController();
        private readonly ToolTip FTip = new ToolTip();
        private Control FShownOn;
        private string FShownText;

        public ToolTipController()
        {
        }

        public ToolTipController(IContainer container) : this()
        {
            container.Add(this);
        }

        public event ToolTipControllerGetActiveObjectInfoEventHandler GetActiveObjectInfo;

        public void ShowHint(string toolTip)
        {
            Control tmpTarget = Form.ActiveForm ?? FShownOn;
            if (tmpTarget != null)
            {
                Show(tmpTarget, toolTip, tmpTarget.PointToClient(Cursor.Position));
            }
        }

        public void HideHint()
        {
            if (FShownOn != null)
            {
                FTip.Hide(FShownOn);
            }
            FShownText = null;
        }

        internal void SetToolTip(Control aControl, string aText)
        {
            FTip.SetToolTip(aControl, aText);
        }

        /// <summary>Called as the mouse moves over aControl at aPoint (client coordinates).</summary>
        internal void Track(Control aControl, Point aPoint)
        {
            ToolTipControllerGetActiveObjectInfoEventArgs tmpArgs = new ToolTipControllerGetActiveObjectInfoEventArgs(aControl, aPoint);
            GetActiveObjectInfo?.Invoke(this, tmpArgs);
            if (tmpArgs.Info == null || string.IsNullOrEmpty(tmpArgs.Info.Text))
            {
                HideHint();
            }
            else
            {
                Show(aControl, tmpArgs.Info.Text, aPoint);
            }
        }

        private void Show(Control aControl, string aText, Point aPoint)
        {
            if (aText == FShownText && aControl == FShownOn)
            {
                return;
            }
            FShownOn = aControl;
            FShownText = aText;
            FTip.Show(aText, aControl, aPoint.X + 12, aPoint.Y + 18, 5000);
        }
    }

    public class ToolTipItem
    {
        public string Text { get; set; }
        public int LeftIndent { get; set; }
    }

    public class ToolTipTitleItem : ToolTipItem
    {
    }

    public class SuperToolTip
    {
        public List<ToolTipItem> Items { get; } = new List<ToolTipItem>();

        public bool IsEmpty { get { return Items.Count == 0; } }

        internal string GetText()
        {
            List<string> tmpLines = new List<string>();
            foreach (ToolTipItem tmpItem in Items)
            {
                tmpLines.Add(tmpItem.Text);
            }
            return string.Join(Environment.NewLine, tmpLines);
        }
    }
}

namespace DevExpress.Utils.Drawing
{
    public class GraphicsCache
    {
        public GraphicsCache(Graphics g)
        {
            Graphics = g;
        }

        public Graphics Graphics { get; }
    }
}

namespace DevExpress.LookAndFeel
{
    public enum LookAndFeelStyle { Flat, UltraFlat, Skin }

    /// <summary>Skins are not drawn here: the settings are kept only.</summary>
    public class UserLookAndFeel
    {
        public string SkinName { get; set; }
        public LookAndFeelStyle Style { get; set; }
        public bool UseDefaultLookAndFeel { get; set; } = true;
    }
}

namespace DevExpress.Data
{
    public enum UnboundColumnType { Bound, String }
    public enum ColumnSortOrder { None, Ascending, Descending }

    public class SelectionChangedEventArgs : EventArgs
    {
        public SelectionChangedEventArgs(CollectionChangeAction action, int controllerRow)
        {
            Action = action;
            ControllerRow = controllerRow;
        }

        public CollectionChangeAction Action { get; }
        public int ControllerRow { get; }
    }

    public delegate void SelectionChangedEventHandler(object sender, SelectionChangedEventArgs e);

    /// <summary>Reads and writes a row's field by name (properties of objects, columns of DataRowView).</summary>
    internal static class RowData
    {
        public static PropertyDescriptor Find(object aRow, string aField)
        {
            return aRow == null || string.IsNullOrEmpty(aField) ? null : TypeDescriptor.GetProperties(aRow).Find(aField, true);
        }

        public static object Get(object aRow, string aField)
        {
            PropertyDescriptor tmpProperty = Find(aRow, aField);
            return tmpProperty == null ? null : tmpProperty.GetValue(aRow);
        }

        public static void Set(object aRow, string aField, object aValue)
        {
            PropertyDescriptor tmpProperty = Find(aRow, aField);
            if (tmpProperty != null && !tmpProperty.IsReadOnly)
            {
                tmpProperty.SetValue(aRow, aValue);
            }
        }

        public static IList ToList(object aSource)
        {
            IListSource tmpListSource = aSource as IListSource;
            if (tmpListSource != null)
            {
                return tmpListSource.GetList();
            }
            if (aSource is IList || aSource == null)
            {
                return (IList)aSource;
            }
            ArrayList tmpList = new ArrayList();
            if (aSource is IEnumerable)
            {
                foreach (object tmpItem in (IEnumerable)aSource)
                {
                    tmpList.Add(tmpItem);
                }
            }
            return tmpList;
        }
    }
}

namespace DevExpress.Data.Filtering
{
    public enum BinaryOperatorType { Equal, Like }

    public abstract class CriteriaOperator
    {
        private static readonly Regex FTokens = new Regex(@"\[(?<f>[^\]]+)\]\s*(?<o>Like|=|<>)\s*'(?<v>(?:[^']|'')*)'|(?<c>\b(?:And|Or)\b)", RegexOptions.IgnoreCase);

        /// <summary>Turns a filter string of the forms "[Field] Like '%x%'", "[Field] = 'x'" joined by And / Or into a test of a row; null for an empty string.</summary>
        internal static Predicate<object> Compile(string aFilter)
        {
            if (string.IsNullOrWhiteSpace(aFilter))
            {
                return null;
            }
            List<List<Predicate<object>>> tmpAny = new List<List<Predicate<object>>>();
            List<Predicate<object>> tmpAll = new List<Predicate<object>>();
            tmpAny.Add(tmpAll);
            // Unlike the DevExpress criteria language, parentheses, other operators and unquoted
            // values are skipped by the token pattern, and And binds tighter than Or. For example,
            // "[A] = 'x' Or [B] Like '%y%' And [C] = 'z'" gives the groups {A} and {B, C}. It
            // matches a row whose A is x, or whose B contains y in any case and whose C is z.
            foreach (Match tmpMatch in FTokens.Matches(aFilter))
            {
                if (tmpMatch.Groups["c"].Success)
                {
                    if (string.Equals(tmpMatch.Value, "Or", StringComparison.OrdinalIgnoreCase))
                    {
                        tmpAll = new List<Predicate<object>>();
                        tmpAny.Add(tmpAll);
                    }
                    continue;
                }
                string tmpField = tmpMatch.Groups["f"].Value;
                string tmpOp = tmpMatch.Groups["o"].Value;
                string tmpValue = tmpMatch.Groups["v"].Value.Replace("''", "'");
                if (string.Equals(tmpOp, "Like", StringComparison.OrdinalIgnoreCase))
                {
                    Regex tmpLike = new Regex("^" + Regex.Escape(tmpValue).Replace("%", ".*").Replace("_", ".") + "$", RegexOptions.IgnoreCase | RegexOptions.Singleline);
                    tmpAll.Add(r => tmpLike.IsMatch(Convert.ToString(RowData.Get(r, tmpField)) ?? ""));
                }
                else
                {
                    bool tmpEqual = tmpOp == "=";
                    tmpAll.Add(r => (Convert.ToString(RowData.Get(r, tmpField)) == tmpValue) == tmpEqual);
                }
            }
            return r => tmpAny.Exists(all => all.Count > 0 && all.TrueForAll(p => p(r)));
        }
    }

    public class BinaryOperator : CriteriaOperator
    {
        private readonly string FProperty;
        private readonly object FValue;
        private readonly BinaryOperatorType FType;

        public BinaryOperator(string propertyName, object value, BinaryOperatorType type)
        {
            FProperty = propertyName;
            FValue = value;
            FType = type;
        }

        public override string ToString()
        {
            string tmpOp = FType == BinaryOperatorType.Like ? "Like" : FType == BinaryOperatorType.Equal ? "=" : "<>";
            return "[" + FProperty + "] " + tmpOp + " '" + Convert.ToString(FValue).Replace("'", "''") + "'";
        }
    }
}
