using System.Windows.Forms;
using DevExpress.XtraEditors;

namespace Quest.Tuning.Common
{
    /// <summary>A status bar: the texts of the derived bar, and a marquee progress bar on its right.</summary>
    public class ucStatusBar : XtraUserControl
    {
        protected MarqueeProgressBarControl barMarqueeProgressBar;

        public ucStatusBar()
        {
            barMarqueeProgressBar = new MarqueeProgressBarControl();
            barMarqueeProgressBar.Name = "barMarqueeProgressBar";
            barMarqueeProgressBar.Dock = DockStyle.Right;
            barMarqueeProgressBar.Width = 120;
            Controls.Add(barMarqueeProgressBar);
        }
    }
}
