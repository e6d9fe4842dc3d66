// Stand-in for the product's other modules and its host program, which are not in this project:
// - SQL Lab (SQL rewrite) and Plan Control, reached by the controllers at TMessageLocation.WorkFlowController
//   (OptimizeSQL_SQLRewrite_UI with WFSSQLToLab, OptimizeSQL_PlanControl_UI with WFSSQLTOPlanControl): a window shows
//   what they received, and sends typed plan guide names back to the Plan Guide Manager as those modules do
//   (SQLT_ManagePlanGuide with WFSOpenPGInMgrPGs, to TMessageLocation.PlanGuideCtr);
// - the host's UI controller at TMessageLocation.UIController, which takes Controller_To_UI_UpdateActiveTab and shows it
//   in a line of the window's Received box.
// It derives from TWinBaseController, so it is compiled into the program (src/PlanGuideManager.csproj), not Stubs.dll.
using System;
using System.Collections.Generic;
using System.Data.Common;
using System.Drawing;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using Quest.Tuning.Common;
using Quest.Tuning.SQLSvr.Business.Common;
using Quest.Tuning.SQLSvr.ConnectionPoolWrapper;

namespace Quest.Tuning.ProductModules
{
    /// <summary>SQL Lab and Plan Control: they show what they receive and open named plan guides in the manager.</summary>
    public class TProductModulesStandIn : TWinBaseController
    {
        #region Fields
        private readonly Form FWindow = new Form { Name = "frmProductModules", Text = "SQL Lab / Plan Control (stand-in)", Size = new Size(600, 520), ShowInTaskbar = false };
        private readonly TextBox FReceived = new TextBox { Multiline = true, ReadOnly = true, ScrollBars = ScrollBars.Both, WordWrap = false, Dock = DockStyle.Fill };
        private readonly ComboBox FConnection = new ComboBox { Dock = DockStyle.Fill };
        private readonly ComboBox FDatabase = new ComboBox { Dock = DockStyle.Fill };
        private readonly TextBox FNames = new TextBox { Multiline = true, ScrollBars = ScrollBars.Vertical, Dock = DockStyle.Fill };
        #endregion

        private TProductModulesStandIn() : base(TMessageLocation.WorkFlowController, null, 0)
        {
            TableLayoutPanel grid = new TableLayoutPanel { Dock = DockStyle.Fill, ColumnCount = 2, Padding = new Padding(6) };
            grid.ColumnStyles.Add(new ColumnStyle(SizeType.AutoSize));
            grid.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 100));
            Button send = new Button { Text = "Open in Plan Guide Manager", AutoSize = true };
            send.Click += (s, e) => OpenInManager();
            Control[] rows = { FReceived, FConnection, FDatabase, FNames, send };
            string[] labels = { "Received:", "Connection:", "Database:", "Plan guide names\r\n(one a line):", "" };
            for (int i = 0; i < rows.Length; i++)
            {
                grid.RowStyles.Add(i == 0 ? new RowStyle(SizeType.Percent, 100) : i == 3 ? new RowStyle(SizeType.Absolute, 80) : new RowStyle(SizeType.AutoSize));
                grid.Controls.Add(new Label { Text = labels[i], AutoSize = true }, 0, i);
                grid.Controls.Add(rows[i], 1, i);
            }
            FWindow.Controls.Add(grid);
            FConnection.DropDown += (s, e) => Fill(FConnection, () => TConnectionManager.GetServerNames().Select(n =>
            {
                StringBuilder profile = new StringBuilder();
                DbConnectionStringBuilder.AppendKeyValuePair(profile, "Data Source", n);
                DbConnectionStringBuilder.AppendKeyValuePair(profile, "Integrated Security", "True");
                return profile.ToString();
            }));
            FDatabase.DropDown += (s, e) => Fill(FDatabase, () => new TDBAccessHelper(FConnection.Text.Trim()).GetDatabaseList());
            FWindow.FormClosing += (s, e) =>
            {
                if (e.CloseReason == CloseReason.UserClosing)
                {
                    e.Cancel = true;
                    FWindow.Hide();
                }
            };
        }

        /// <summary>Registers the modules and the host's UI controller, which it returns; the host window's Modules menu opens the modules' window.</summary>
        public static TWinBaseController Start(Form aHost)
        {
            TProductModulesStandIn modules = new TProductModulesStandIn();
            THostUIControllerStandIn host = new THostUIControllerStandIn(modules.FReceived);
            modules.FWindow.Owner = aHost;
            IntPtr handle = modules.FWindow.Handle; // made now: requests from other threads are marshalled to it
            aHost.FormClosed += (s, e) => modules.FWindow.Dispose();
            MenuStrip menu = new MenuStrip();
            menu.Items.Add(new ToolStripMenuItem("&Modules", null, new ToolStripMenuItem("&SQL Lab / Plan Control...", null, (s, e) => modules.ShowWindow())));
            aHost.Controls.Add(menu);
            aHost.MainMenuStrip = menu;
            return host;
        }

        #region Requests of the controllers
        public override object ProcessControllerRequest(object aCommand, object aMessage)
        {
            if (FWindow.InvokeRequired)
            {
                return FWindow.Invoke(new Func<object, object, object>(ProcessControllerRequest), aCommand, aMessage);
            }
            WFSSQLToLab lab = aMessage as WFSSQLToLab;
            WFSSQLTOPlanControl planControl = aMessage as WFSSQLTOPlanControl;
            if (WorkflowControllerCommandType.OptimizeSQL_SQLRewrite_UI.Equals(aCommand) && lab != null)
            {
                Show("SQL Lab (SQL rewrite)", lab.ConnectionProfile, lab.SetDatabase, "SQL text", lab.SQLText);
            }
            else if (WorkflowControllerCommandType.OptimizeSQL_PlanControl_UI.Equals(aCommand) && planControl != null)
            {
                Show("Plan Control", planControl.ConnectionProfile, planControl.SetDatabase, "SQL text", planControl.SQLText, "Hints", planControl.PGHints,
                    "Scope batch", planControl.BatchScript, "Scope object", planControl.ObjectName, "Object schema", planControl.DatabaseSchemaName, "Object name", planControl.DatabaseObjectName);
            }
            return null;
        }
        #endregion

        #region Window
        private void ShowWindow()
        {
            FWindow.Show();
            FWindow.Activate();
        }

        /// <summary>Shows the module, connection and database, then each named text that was sent.</summary>
        private void Show(string aModule, string aConnection, string aDatabase, params string[] aTexts)
        {
            StringBuilder text = new StringBuilder().AppendLine("Module: " + aModule).AppendLine("Connection: " + aConnection).AppendLine("Database: " + aDatabase);
            for (int i = 0; i + 1 < aTexts.Length; i += 2)
            {
                if (!string.IsNullOrEmpty(aTexts[i + 1]))
                {
                    text.AppendLine().AppendLine(aTexts[i] + ":").AppendLine(aTexts[i + 1]);
                }
            }
            FReceived.Text = text.ToString().Replace("\r\n", "\n").Replace("\n", "\r\n");
            FConnection.Text = aConnection;
            FDatabase.Text = aDatabase;
            ShowWindow();
            FNames.Focus();
        }

        private static void Fill(ComboBox aBox, Func<IEnumerable<string>> aItems)
        {
            string text = aBox.Text;
            aBox.Items.Clear();
            try
            {
                aBox.Items.AddRange(aItems().Cast<object>().ToArray());
            }
            catch (Exception)
            {
                // no list: the value is typed
            }
            aBox.Text = text;
        }

        /// <summary>Asks the Plan Guide Manager to open the typed plan guides on the connection and database.</summary>
        private void OpenInManager()
        {
            List<string> names = FNames.Lines.Select(n => n.Trim()).Where(n => n.Length > 0).ToList();
            if (names.Count == 0 || FConnection.Text.Trim().Length == 0)
            {
                Quest.Tuning.MessageBox.ShowMessage.Warning("Choose a connection and type the names of plan guides.", MessageBoxButtons.OK);
                return;
            }
            FWindow.Owner?.Activate();
            ExecuteInControllerImmediately(TMessageLocation.PlanGuideCtr, WorkflowControllerCommandType.SQLT_ManagePlanGuide,
                new WFSOpenPGInMgrPGs { ConnectionProfile = FConnection.Text.Trim(), SetDatabase = FDatabase.Text.Trim(), PlanGuideList = names });
        }
        #endregion
    }

    /// <summary>The host program's UI controller: it takes Controller_To_UI_UpdateActiveTab (the host's one window is the module's tab)
    /// and shows it in a line of the modules' Received box.</summary>
    public class THostUIControllerStandIn : TWinBaseController
    {
        private readonly TextBox FReceived;

        public THostUIControllerStandIn(TextBox aReceived) : base(TMessageLocation.UIController, null, 0)
        {
            FReceived = aReceived;
        }

        public override object ProcessControllerRequest(object aCommand, object aMessage)
        {
            if (UIControllerCommandType.Controller_To_UI_UpdateActiveTab.Equals(aCommand))
            {
                FReceived.FindForm().BeginInvoke(new Action(() => FReceived.AppendText("Host UI controller: " + aCommand + "\r\n")));
            }
            return null;
        }
    }
}
