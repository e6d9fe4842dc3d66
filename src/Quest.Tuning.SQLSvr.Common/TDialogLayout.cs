/*
 * Builds the small dialogs from a three-column TableLayoutPanel holding a label, an editor and an
 * optional button, plus a bottom row of buttons. NewGrid creates the grid, AddRow appends rows to
 * it, NewButton and NewBrowse make the buttons, and InitDialog docks the grid above the button row
 * and sets up the form.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using DevExpress.XtraEditors;

namespace Quest.Tuning.SQLSvr.Common
{
    /// <summary>The layout of the small dialogs: rows of label, editor and button, and a row of buttons at the bottom.</summary>
    internal static class TDialogLayout
    {
        /// <summary>
        /// Default row height; the 22-pixel browse button fits inside it.
        /// </summary>
        public const int C_RowHeight = 28;

        /// <summary>An empty grid of rows: labels, editors (the free width) and buttons.</summary>
        public static TableLayoutPanel NewGrid()
        {
            TableLayoutPanel lGrid = new TableLayoutPanel();
            lGrid.Dock = DockStyle.Fill;
            lGrid.Padding = new Padding(6, 2, 6, 2);
            lGrid.ColumnCount = 3;
            lGrid.ColumnStyles.Add(new ColumnStyle(SizeType.AutoSize));
            // Only the middle column stretches, so editors take whatever width the auto-sized
            // label and button columns leave.
            lGrid.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 100F));
            lGrid.ColumnStyles.Add(new ColumnStyle(SizeType.AutoSize));
            return lGrid;
        }

        /// <summary>Adds a row of aHeight: aLabel (none when null), aControl over the free columns, aButton (when given) last.</summary>
        public static T AddRow<T>(TableLayoutPanel aGrid, string aLabel, T aControl, Control aButton = null, int aHeight = C_RowHeight) where T : Control
        {
            // The post-increment returns the new row's index and grows RowCount together.
            int lRow = aGrid.RowCount++;
            aGrid.RowStyles.Add(new RowStyle(SizeType.Absolute, aHeight));
            if (aLabel != null)
            {
                Label lLabel = new Label();
                lLabel.Text = aLabel;
                lLabel.AutoSize = true;
                lLabel.Anchor = AnchorStyles.Left;
                aGrid.Controls.Add(lLabel, 0, lRow);
            }
            aControl.Dock = DockStyle.Fill;
            aGrid.Controls.Add(aControl, aLabel == null ? 0 : 1, lRow);
            // The span covers the columns the label and button leave free. With a label and a
            // button, the control starts in column 1 and spans 1 column; with neither, it starts
            // in column 0 and spans all 3.
            aGrid.SetColumnSpan(aControl, (aLabel == null ? 3 : 2) - (aButton == null ? 0 : 1));
            if (aButton != null)
            {
                aGrid.Controls.Add(aButton, 2, lRow);
            }
            return aControl;
        }

        public static SimpleButton NewButton(string aText, DialogResult aResult, EventHandler aClick)
        {
            SimpleButton lButton = new SimpleButton();
            lButton.Text = aText;
            lButton.DialogResult = aResult;
            if (aClick != null)
            {
                lButton.Click += aClick;
            }
            return lButton;
        }

        /// <summary>A "..." button.</summary>
        public static SimpleButton NewBrowse(EventHandler aClick)
        {
            SimpleButton lButton = NewButton("...", DialogResult.None, aClick);
            lButton.Size = new Size(26, 22);
            return lButton;
        }

        /// <summary>Makes aForm a fixed dialog: aBody fills it above aButtons, the first accepts and the last cancels.</summary>
        public static void InitDialog(Form aForm, string aCaption, Size aClientSize, Control aBody, params SimpleButton[] aButtons)
        {
            FlowLayoutPanel lButtons = new FlowLayoutPanel();
            lButtons.Dock = DockStyle.Bottom;
            lButtons.FlowDirection = FlowDirection.RightToLeft;
            lButtons.Height = 36;
            lButtons.Padding = new Padding(4);
            // Buttons are added last first into a right-to-left flow, so they appear left to right
            // in the order given.
            for (int i = aButtons.Length - 1; i >= 0; i--)
            {
                lButtons.Controls.Add(aButtons[i]);
            }
            // The body is added before the button panel so the bottom dock takes its strip first
            // and the filled body gets only the remaining space.
            aBody.Dock = DockStyle.Fill;
            aForm.Controls.Add(aBody);
            aForm.Controls.Add(lButtons);
            aForm.Text = aCaption;
            aForm.ClientSize = aClientSize;
            aForm.FormBorderStyle = FormBorderStyle.FixedDialog;
            aForm.MaximizeBox = false;
            aForm.MinimizeBox = false;
            aForm.ShowInTaskbar = false;
            aForm.StartPosition = FormStartPosition.CenterParent;
            // At least one button is needed; with only one, it serves as both accept and cancel.
            aForm.AcceptButton = aButtons[0];
            aForm.CancelButton = aButtons[aButtons.Length - 1];
        }
    }
}
