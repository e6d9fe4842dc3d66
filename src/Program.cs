using System;
using System.Drawing;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using Quest.Tuning.ProductModules;

namespace Quest.Tuning.SQLSvr.PlanGuide
{
    internal static class Program
    {
        /// <summary>
        /// The start: a window holding the Plan Guide Manager with its status bar; the layouts are
        /// loaded when it shows, saved (CloseAll_Request) when it closes and reset from the Layout menu, as the host
        /// program offers them. The other modules' stand-in joins it.
        /// </summary>
        [STAThread]
        private static void Main()
        {
            Application.EnableVisualStyles();
            Application.Run(CreateMainWindow());
        }

        internal static Form CreateMainWindow()
        {
            Form window = new Form { Text = "Plan Guide Manager", Size = new Size(1100, 720) };
            ucManagePlanBaseUserControl manager = new ucManagePlanBaseUserControl { Dock = DockStyle.Fill };
            PanelControl statusPanel = new PanelControl { Dock = DockStyle.Bottom, Height = 24 };
            window.Controls.Add(manager);
            window.Controls.Add(statusPanel);
            manager.StartStatusBar(statusPanel);
            TProductModulesStandIn.Start(window);
            window.MainMenuStrip.Items.Add(new ToolStripMenuItem("&Layout", null, new ToolStripMenuItem("&Reset", null, (sender, e) => manager.ResetDefaultLayout())));
            window.Shown += (sender, e) => manager.LoadLayout();
            window.FormClosing += (sender, e) => manager.ExecuteInUI(TMgrPlanGuideControllerAction.CloseAll_Request, null);
            return window;
        }
    }
}
