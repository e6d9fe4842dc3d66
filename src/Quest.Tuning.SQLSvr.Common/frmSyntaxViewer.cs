/*
 * A read-only SQL viewer. InitBeforePopUp stores the text, the highlight string, its colour and
 * the caption, and OnLoad, which runs when the form is first shown, marks every case-insensitive
 * occurrence of that string with a span indicator and puts the caret at the first. InitBeforePopUp
 * therefore has to be called before the form is shown. SetWarningMessage shows or hides an
 * optional banner above the text.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using ActiproSoftware.SyntaxEditor;
using DevExpress.XtraEditors;

namespace Quest.Tuning.SQLSvr.Common
{
    /// <summary>Shows SQL text read-only, with every occurrence of a query in it highlighted in a colour.</summary>
    public class frmSyntaxViewer : XtraForm
    {
        /// <summary>
        /// Serves as the name of the indicator layer and of the highlighting style.
        /// </summary>
        private const string C_Highlight = "Highlight";

        private readonly SyntaxEditor edtSQL = new SyntaxEditor();
        private readonly Label lblWarning = new Label();
        private Color FHighlightColor;
        private string FHighlightSQL;

        public frmSyntaxViewer()
        {
            edtSQL.ReadOnly = true;
            TDialogLayout.InitDialog(this, "", new Size(640, 420), edtSQL, TDialogLayout.NewButton("Close", DialogResult.Cancel, null));
            FormBorderStyle = FormBorderStyle.Sizable;
            lblWarning.Dock = DockStyle.Top;
            lblWarning.Padding = new Padding(6);
            lblWarning.Height = 28;
            // Stays hidden until SetWarningMessage gives it text.
            lblWarning.Visible = false;
            Controls.Add(lblWarning);
        }

        /// <summary>aText in the editor, aHighlightSQL (where it stands in it) on aHighlightColor, aCaption as the title.</summary>
        public void InitBeforePopUp(Color aHighlightColor, string aHighlightSQL, string aText, string aCaption)
        {
            FHighlightColor = aHighlightColor;
            FHighlightSQL = aHighlightSQL;
            Text = aCaption;
            edtSQL.Document.Text = aText ?? "";
        }

        /// <summary>The message above the text; hidden when empty.</summary>
        public void SetWarningMessage(string aMessage)
        {
            lblWarning.Text = aMessage;
            lblWarning.Visible = !string.IsNullOrEmpty(aMessage);
        }

        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            // With no highlight string nothing is marked; an empty string would match at index 0
            // and the search below would never move on.
            if (string.IsNullOrEmpty(FHighlightSQL))
            {
                return;
            }
            SpanIndicatorLayer lLayer = new SpanIndicatorLayer(C_Highlight, 0);
            // Mono's RichTextBox does not paint a text background: there the colour goes to the text
            bool lOnMono = Type.GetType("Mono.Runtime") != null;
            HighlightingStyleSpanIndicator lIndicator = new HighlightingStyleSpanIndicator(C_Highlight, new HighlightingStyle(C_Highlight, C_Highlight,
                lOnMono ? FHighlightColor : Color.Empty, lOnMono ? Color.Empty : FHighlightColor));
            string lText = edtSQL.Document.Text;
            int lFirst = lText.IndexOf(FHighlightSQL, StringComparison.OrdinalIgnoreCase);
            // Each search resumes at the end of the last match, so matches never overlap. Example:
            // highlighting AA in AAAA marks offsets 0 to 2 and 2 to 4, never 1 to 3.
            for (int i = lFirst; i >= 0; i = lText.IndexOf(FHighlightSQL, i + FHighlightSQL.Length, StringComparison.OrdinalIgnoreCase))
            {
                lLayer.Add(lIndicator, new TextRange(i, i + FHighlightSQL.Length));
            }
            edtSQL.Document.SpanIndicatorLayers.Add(lLayer);
            if (lFirst >= 0)
            {
                // Moves the caret to the first match with nothing selected; when nothing matched,
                // the caret stays where it was.
                edtSQL.SelectedView.Selection.SelectRange(lFirst, 0);
            }
        }
    }
}
