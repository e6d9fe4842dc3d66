using System;
using System.Drawing;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using Quest.Tuning.Common;
using Quest.Tuning.MessageBox;
using Quest.Tuning.ProductModules;

namespace Quest.Tuning.SQLSvr.PlanGuide
{
    internal static class Program
    {
        /// <summary>
        /// The start: a window holding the Plan Guide Manager with its status bar; the layouts are
        /// loaded when it shows, saved (CloseAll_Request) when it closes and reset from the Layout menu, as the host
        /// program offers them; a reset takes effect at the next start, so the close that follows it saves none;
        /// it closes only when the controller allows it. The other modules' stand-in joins it.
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
            TWinBaseController host = TProductModulesStandIn.Start(window);
            bool layoutReset = false;
            window.MainMenuStrip.Items.Add(new ToolStripMenuItem("&Layout", null, new ToolStripMenuItem("&Reset", null, (sender, e) => { manager.ResetDefaultLayout(); layoutReset = true; })));
            window.Shown += (sender, e) => manager.LoadLayout();
            window.FormClosing += (sender, e) =>
            {
                // the host asks each module's controller before it ends
                WFSProgramTerminate answer = host.ExecuteInControllerImmediately(TMessageLocation.PlanGuideCtr, WorkflowControllerCommandType.QueryTuningSrv_AllowKillRequested, null) as WFSProgramTerminate;
                if (answer != null && !answer.AllowedToTerminate)
                {
                    ShowMessage.Warning(rsString.CloseWhileJobsRun, MessageBoxButtons.OK);
                    e.Cancel = true;
                    return;
                }
                if (!layoutReset)
                {
                    manager.ExecuteInUI(TMgrPlanGuideControllerAction.CloseAll_Request, null);
                }
            };
            return window;
        }
    }
}
