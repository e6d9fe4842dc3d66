/*
 * Thin wrappers over the WinForms MessageBox.Show that fix the icon for each kind of message.
 * Information, Error and the Warning without a caption use the shared title constant, while the
 * other Warning and Confirmation show the caller's caption. Each method returns the button the
 * user pressed.
 */
using System.Windows.Forms;

namespace Quest.Tuning.MessageBox
{
    /// <summary>The product's message boxes.</summary>
    public static class ShowMessage
    {
        /// <summary>
        /// Title of every box whose method takes no caption.
        /// </summary>
        private const string C_Title = "Plan Guide Manager";

        public static DialogResult Information(string aMessage, MessageBoxButtons aButtons)
        {
            return System.Windows.Forms.MessageBox.Show(aMessage, C_Title, aButtons, MessageBoxIcon.Information);
        }

        public static DialogResult Warning(string aMessage, MessageBoxButtons aButtons)
        {
            return System.Windows.Forms.MessageBox.Show(aMessage, C_Title, aButtons, MessageBoxIcon.Warning);
        }

        public static DialogResult Warning(string aMessage, string aCaption, MessageBoxButtons aButtons)
        {
            return System.Windows.Forms.MessageBox.Show(aMessage, aCaption, aButtons, MessageBoxIcon.Warning);
        }

        public static DialogResult Error(string aMessage, MessageBoxButtons aButtons)
        {
            return System.Windows.Forms.MessageBox.Show(aMessage, C_Title, aButtons, MessageBoxIcon.Error);
        }

        /// <summary>
        /// Shows the question icon; the caller decides from the returned DialogResult, e.g. Yes or
        /// No when given YesNo buttons.
        /// </summary>
        public static DialogResult Confirmation(string aMessage, string aCaption, MessageBoxButtons aButtons)
        {
            return System.Windows.Forms.MessageBox.Show(aMessage, aCaption, aButtons, MessageBoxIcon.Question);
        }
    }
}
