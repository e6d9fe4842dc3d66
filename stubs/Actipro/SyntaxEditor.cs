// Stand-in for Actipro SyntaxEditor (SyntaxEditor, Document, selection, highlighting of text ranges, WordWrapType):
// built on a Windows Forms RichTextBox, only the members this project calls.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

namespace ActiproSoftware.SyntaxEditor
{
    public enum WordWrapType { None, Word, Token }

    public struct TextRange
    {
        public TextRange(int startOffset, int endOffset)
        {
            StartOffset = startOffset;
            EndOffset = endOffset;
        }

        public int StartOffset { get; }
        public int EndOffset { get; }
    }

    public class HighlightingStyle
    {
        public HighlightingStyle(string key, string name, Color foreColor, Color backColor)
        {
            Key = key;
            Name = name;
            ForeColor = foreColor;
            BackColor = backColor;
        }

        public string Key { get; }
        public string Name { get; }
        public Color ForeColor { get; }
        public Color BackColor { get; }
    }

    public class HighlightingStyleSpanIndicator
    {
        public HighlightingStyleSpanIndicator(string name, HighlightingStyle highlightingStyle)
        {
            Name = name;
            HighlightingStyle = highlightingStyle;
        }

        public string Name { get; }
        public HighlightingStyle HighlightingStyle { get; }
    }

    /// <summary>A layer of highlighted ranges: added ranges are painted in the editor at once, Clear removes them.</summary>
    public class SpanIndicatorLayer
    {
        private readonly List<KeyValuePair<HighlightingStyleSpanIndicator, TextRange>> FSpans = new List<KeyValuePair<HighlightingStyleSpanIndicator, TextRange>>();

        /// <summary>
        /// displayPriority is ignored in this stub and layers paint in the order they were added,
        /// unlike Actipro SyntaxEditor, which orders span indicator layers by their display
        /// priority.
        /// </summary>
        public SpanIndicatorLayer(string key, int displayPriority)
        {
            Key = key;
        }

        public string Key { get; }
        internal Document Document { get; set; }

        public void Add(HighlightingStyleSpanIndicator indicator, TextRange textRange)
        {
            FSpans.Add(new KeyValuePair<HighlightingStyleSpanIndicator, TextRange>(indicator, textRange));
            Document?.Paint();
        }

        internal void PaintOn(RichTextBox aBox)
        {
            foreach (KeyValuePair<HighlightingStyleSpanIndicator, TextRange> tmpSpan in FSpans)
            {
                int tmpStart = Math.Min(tmpSpan.Value.StartOffset, aBox.TextLength);
                aBox.Select(tmpStart, Math.Max(0, Math.Min(tmpSpan.Value.EndOffset, aBox.TextLength) - tmpStart));
                HighlightingStyle tmpStyle = tmpSpan.Key.HighlightingStyle;
                if (!tmpStyle.BackColor.IsEmpty)
                {
                    aBox.SelectionBackColor = tmpStyle.BackColor;
                }
                if (!tmpStyle.ForeColor.IsEmpty)
                {
                    aBox.SelectionColor = tmpStyle.ForeColor;
                }
            }
        }
    }

    public class SpanIndicatorLayerCollection : List<SpanIndicatorLayer>
    {
        private readonly Document FDocument;

        internal SpanIndicatorLayerCollection(Document aDocument)
        {
            FDocument = aDocument;
        }

        public new void Add(SpanIndicatorLayer layer)
        {
            base.Add(layer);
            layer.Document = FDocument;
            FDocument.Paint();
        }
    }

    /// <summary>The editor's text; setting Text repaints the highlighted ranges.</summary>
    public class Document
    {
        private readonly SyntaxEditor FEditor;

        internal Document(SyntaxEditor aEditor)
        {
            FEditor = aEditor;
            SpanIndicatorLayers = new SpanIndicatorLayerCollection(this);
        }

        public SpanIndicatorLayerCollection SpanIndicatorLayers { get; }

        public string Text
        {
            get { return FEditor.Text; }
            set
            {
                FEditor.Text = value ?? "";
                Paint();
            }
        }

        internal void Paint()
        {
            int tmpStart = FEditor.SelectionStart, tmpLength = FEditor.SelectionLength;
            FEditor.SelectAll();
            FEditor.SelectionBackColor = FEditor.BackColor;
            FEditor.SelectionColor = FEditor.ForeColor;
            foreach (SpanIndicatorLayer tmpLayer in SpanIndicatorLayers)
            {
                tmpLayer.PaintOn(FEditor);
            }
            FEditor.Select(tmpStart, tmpLength);
        }
    }

    public class Selection
    {
        private readonly SyntaxEditor FEditor;

        internal Selection(SyntaxEditor aEditor)
        {
            FEditor = aEditor;
        }

        public void SelectRange(int offset, int length)
        {
            FEditor.Select(offset, length);
            FEditor.ScrollToCaret();
        }
    }

    public class EditorView
    {
        internal EditorView(SyntaxEditor aEditor)
        {
            Selection = new Selection(aEditor);
        }

        public Selection Selection { get; }
    }

    /// <summary>A code editor in a fixed-width font holding and showing its Document's text.</summary>
    public class SyntaxEditor : RichTextBox
    {
        private WordWrapType FWordWrap;

        public SyntaxEditor()
        {
            Document = new Document(this);
            SelectedView = new EditorView(this);
            Font = new Font(FontFamily.GenericMonospace, 9f);
            base.WordWrap = false;
            DetectUrls = false;
        }

        public Document Document { get; }
        public EditorView SelectedView { get; }

        public new WordWrapType WordWrap
        {
            get { return FWordWrap; }
            set
            {
                FWordWrap = value;
                // Token wrapping is treated as plain word wrap in this stub, unlike Actipro
                // SyntaxEditor, which wraps Token at token boundaries.
                base.WordWrap = value != WordWrapType.None;
            }
        }
    }
}
