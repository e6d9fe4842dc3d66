using System;
using System.Windows.Forms;

namespace Quest.Tuning.SQLSvr.PlanGuide
{
    internal static class Program
    {
        [STAThread]
        private static void Main()
        {
            Application.EnableVisualStyles();
            Application.Run(new Form { Text = "Plan Guide Manager" });
        }
    }
}
