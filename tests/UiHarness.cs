using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using System.Xml.Linq;
using Quest.Tuning.Common;
using Quest.Tuning.SQLSvr.Common;
using Quest.Tuning.SQLSvr.ConnectionPoolWrapper;
using Quest.Tuning.SQLSvr.PlanGuide;
using SqlServerStandIn;
using Xunit;

namespace PlanGuideManager.Tests
{
    /// <summary>
    /// The program's window as Program.CreateMainWindow builds it, on a copy of the sample servers with
    /// settings and layouts in a temporary folder. Modal dialogs (message boxes, the product's dialogs)
    /// are answered by OnDialog from a timer that runs in their message loop.
    /// </summary>
    internal sealed class TUiHarness : IDisposable
    {
        public const string C_Prod = "Data Source=SQLPROD01;Integrated Security=True";
        /// <summary>
        /// A new GUID per harness keeps tests apart, including those from earlier runs that could
        /// not delete their folder.
        /// </summary>
        public readonly string Folder = Path.Combine(Path.GetTempPath(), "pgm-ui-" + Guid.NewGuid().ToString("N"));
        public readonly Form Window;
        public readonly ucManagePlanBaseUserControl Manager;
        public readonly List<string> Messages = new List<string>();
        /// <summary>Answers a dialog: return true when it was handled. Unhandled message boxes are closed and kept in Messages,
        /// which fails the test when the harness is disposed.</summary>
        public Func<Form, bool> OnDialog;
        /// <summary>
        /// A WinForms timer ticks on the UI thread, also inside a modal dialog's message loop. This
        /// lets dialogs be answered while ShowDialog blocks the test.
        /// </summary>
        private readonly System.Windows.Forms.Timer FTimer = new System.Windows.Forms.Timer { Interval = 200 };
        /// <summary>
        /// Each dialog is offered to OnDialog only once. Without this, every 200 ms tick would
        /// answer the same dialog again, for example pressing OK a second time.
        /// </summary>
        private readonly HashSet<Form> FHandled = new HashSet<Form>();

        public TUiHarness()
        {
            Directory.CreateDirectory(Path.Combine(Folder, "data"));
            // Tests work on copies, so AddServer and any changes a session makes never touch the
            // shared sample data.
            foreach (string file in Directory.GetFiles(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "data")))
            {
                File.Copy(file, Path.Combine(Folder, "data", Path.GetFileName(file)));
            }
            // These static paths are set before the window is built, so what it loads and saves
            // stays in the temporary folder.
            TSqlServerFactory.DataFolder = Path.Combine(Folder, "data");
            TConnectionManager.SettingsFile = Path.Combine(Folder, "Settings.xml");
            SaveLoadLayout.LayoutFolder = Path.Combine(Folder, "Layout");
            // The reset comes before CreateMainWindow so the new window joins a fresh controller
            // rather than the previous test's.
            ResetController();
            Window = Program.CreateMainWindow();
            // The timer starts before Show so that dialogs raised while the window starts up are
            // answered too.
            FTimer.Tick += (s, e) => AnswerDialogs();
            FTimer.Start();
            Window.Show();
            Manager = Window.Controls.OfType<ucManagePlanBaseUserControl>().Single();
            // Main is read by reflection from a field that may not be set yet right after Show, so
            // the harness waits for it.
            Pump(() => Main.BaseUserControlObj != null);
        }

        /// <summary>The controller is a singleton: each test starts with a new one joined to its own UI.</summary>
        public static void ResetController()
        {
            // This sets the singleton's private static field back to null.
            typeof(TPlanGuideController).GetField("FPlanGuideController", BindingFlags.Static | BindingFlags.NonPublic).SetValue(null, null);
        }

        public ucMgrPlanMainMidUI Main => Field<ucMgrPlanMainMidUI>(Manager, "ucMain");
        public ucPlanGuideSessionHeaderMidUI Header => Field<ucPlanGuideSessionHeaderMidUI>(Main, "ucPlanGuideSessionHeader");
        public ucPlanGuideMainUI MainUI => Field<ucPlanGuideMainUI>(Main, "ucPlanGuideMain");
        public ucPlanGuidGrid Grid => MainUI.PlanGuidGrid;
        public DevExpress.XtraTab.XtraTabPageCollection Tabs => Field<DevExpress.XtraTab.XtraTabControl>(Header.SessionHeader, "FTabs").TabPages;
        public PGSession Session => Field<PGSession>(Main, "FCurrentSession");
        public DevExpress.XtraGrid.Views.Grid.GridView View => Field<DevExpress.XtraGrid.Views.Grid.GridView>(Grid, "grdViewPlanGuide");

        public static T Field<T>(object aObject, string aName)
        {
            // Base types are walked because GetField does not return private fields declared in a
            // base class.
            for (Type type = aObject.GetType(); type != null; type = type.BaseType)
            {
                FieldInfo field = type.GetField(aName, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public);
                if (field != null)
                {
                    return (T)field.GetValue(aObject);
                }
            }
            // A renamed or missing field fails loudly here rather than returning a default.
            throw new MissingFieldException(aObject.GetType().Name, aName);
        }

        /// <summary>
        /// The walk is depth-first with each parent before its children. aControl itself is not
        /// returned.
        /// </summary>
        public static IEnumerable<Control> All(Control aControl)
        {
            foreach (Control child in aControl.Controls)
            {
                yield return child;
                foreach (Control grandChild in All(child))
                {
                    yield return grandChild;
                }
            }
        }

        /// <summary>Runs the message loop until the condition holds (fails after the timeout).</summary>
        public void Pump(Func<bool> aUntil, int aTimeout = 15000)
        {
            DateTime end = DateTime.Now.AddMilliseconds(aTimeout);
            while (!aUntil())
            {
                // The condition is checked before the deadline, so a condition that already holds
                // returns without pumping even after the timeout.
                Assert.True(DateTime.Now < end, "timed out waiting for the screen");
                // DoEvents also delivers the timer's ticks, so dialogs keep being answered while
                // the harness waits. The sleep keeps the loop from spinning.
                Application.DoEvents();
                Thread.Sleep(20);
            }
        }

        /// <summary>Opens a session as the New Session button does, answering the connection dialog.</summary>
        public PGSession OpenSession(string aServer, string aDatabase)
        {
            int tabs = Tabs.Count;
            Func<Form, bool> previous = OnDialog;
            // The connection dialog is answered by Choose. Any other dialog still goes to the
            // handler the test had set.
            OnDialog = f => f.GetType().Name == "frmSelectConnection" && Choose(f, aServer, aDatabase) || (previous != null && previous(f));
            Main.ExecuteInUIFromUserControl(TMgrPlanGuideUItoUIAction.BringMidUIToFront, null);
            Header.CreateNewSessionWithTabAdd();
            OnDialog = previous;
            // An unchanged tab count means no session was added, so null is returned rather than
            // the session already open.
            if (Tabs.Count == tabs)
            {
                return null;
            }
            return Session;
        }

        /// <summary>A server of the stand-in with one database, BigDB, of aGuides SQL plan guides: its jobs take a while.</summary>
        public void AddServer(string aName, int aGuides)
        {
            // Guide i gets the Id 65535 + i. For example, aGuides = 3 gives PG_1 to PG_3 with Ids
            // 65536 to 65538.
            new XElement("Server", new XAttribute("Name", aName), new XAttribute("ProductVersion", "15.0.4153.1"), new XAttribute("Edition", "Enterprise Edition (64-bit)"),
                new XAttribute("EngineEdition", 3), new XAttribute("DefaultDatabase", "master"), new XElement("Database", new XAttribute("Name", "master")),
                new XElement("Database", new XAttribute("Name", "BigDB"), Enumerable.Range(1, aGuides).Select(i => new XElement("PlanGuide", new XAttribute("Id", 65535 + i),
                    new XAttribute("Name", "PG_" + i), new XAttribute("ScopeType", "SQL"), new XAttribute("Disabled", false), new XAttribute("Created", DateTime.Today),
                    new XAttribute("Modified", DateTime.Today), new XElement("Statement", "SELECT " + i + ";"), new XElement("Batch", "SELECT " + i + ";"),
                    new XElement("Hints", "OPTION (MAXDOP 1)"))))).Save(Path.Combine(Folder, "data", aName + ".xml"));
        }

        /// <summary>Waits until the grid shows the session's plan guides, as many as expected.</summary>
        public void WaitListed(int aCount)
        {
            // Both counts are awaited because the grid can lag behind the session's list.
            Pump(() => Session != null && Session.PlanGuides.Count == aCount && View.RowCount == aCount);
        }

        private static bool Choose(Form aDialog, string aServer, string aDatabase)
        {
            Field<ComboBox>(aDialog, "cmbServer").Text = aServer;
            Field<ucDBSchemaList>(aDialog, "ucDatabase").SelectedDatabase = aDatabase;
            // The OK handler is posted rather than called, so it runs from the dialog's own loop
            // after this tick returns, with the values set above.
            aDialog.BeginInvoke(new Action(() => aDialog.GetType().GetMethod("btnOK_Click", BindingFlags.Instance | BindingFlags.NonPublic)
                .Invoke(aDialog, new object[] { null, EventArgs.Empty })));
            return true;
        }

        /// <summary>The text of a message box (Mono keeps it in a field, not in a control).</summary>
        public static string MessageText(Form aMessageBox)
        {
            FieldInfo field = aMessageBox.GetType().GetField("msgbox_text", BindingFlags.Instance | BindingFlags.NonPublic);
            // When the field is absent this returns an empty string, and only the control texts
            // gathered by AnswerDialogs describe the box.
            return field == null ? string.Empty : (string)field.GetValue(aMessageBox);
        }

        private void AnswerDialogs()
        {
            // The list is copied first because closing a form changes Application.OpenForms during
            // the loop.
            foreach (Form form in Application.OpenForms.Cast<Form>().Where(f => f != Window && f.Visible && !FHandled.Contains(f)).ToList())
            {
                // The form is marked before the handler runs, so it is not offered again even if
                // the handler leaves it open.
                FHandled.Add(form);
                if (OnDialog != null && OnDialog(form))
                {
                    continue;
                }
                // Only message boxes are closed. Other unanswered dialogs stay open.
                if (form.GetType().Name.Contains("MessageBox"))
                {
                    Messages.Add(MessageText(form) + " " + string.Join(" ", All(form).Select(c => c.Text).Where(t => t.Length > 0)));
                    form.Close();
                }
            }
        }

        public void Dispose()
        {
            // the window closes only once the controller's jobs are done: wait for the last one's end (its Complete)
            TPlanGuideController controller = (TPlanGuideController)typeof(TPlanGuideController).GetField("FPlanGuideController", BindingFlags.Static | BindingFlags.NonPublic).GetValue(null);
            // The timer still runs here, so dialogs raised while the jobs finish are answered.
            Pump(() => ((WFSProgramTerminate)controller.ProcessControllerRequest(WorkflowControllerCommandType.QueryTuningSrv_AllowKillRequested, null)).AllowedToTerminate);
            Window.Close();
            // The timer is stopped only after Close, so dialogs raised on closing are still
            // answered.
            FTimer.Stop();
            Window.Dispose();
            Application.DoEvents();
            try
            {
                // A folder still in use is left behind rather than failing the test.
                Directory.Delete(Folder, true);
            }
            catch (IOException)
            {
            }
            // This check comes last so cleanup has already run when unanswered message boxes fail
            // the test.
            Assert.True(Messages.Count == 0, "message boxes that the test did not answer: " + string.Join(" | ", Messages));
        }
    }
}
