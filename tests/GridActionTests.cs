/*
 * Drives the main plan-guide screen through its private toolbar and context-menu handlers, invoked
 * by reflection, and through a simulated mouse-down on the grid's Enabled check box. Open builds a
 * harness, closes each message box while recording its text, hands other forms to an optional
 * handler, opens a session and waits for the list. Each test waits for the status bar to show the
 * job's summary, then compares the grid, the detail tree, the session's guides and the guides
 * stored in the copied server XML file. AnswerDelete also serves the file tests for the delete
 * confirmation.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using System.Xml.Linq;
using DevExpress.XtraBars;
using DevExpress.XtraEditors;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraTreeList.Nodes;
using Quest.Tuning.SQLSvr.PlanGuide;
using Quest.Tuning.SQLSvr.PlanGuide.Preferences;
using Xunit;

namespace PlanGuideManager.Tests
{
    /// <summary>Enable, disable, validate, delete and the concurrency warning, through the handlers of the toolbar/context menu items and the grid's check box.</summary>
    public class GridActionTests
    {
        /// <summary>
        /// xUnit makes a new instance for each test, so each test starts with an empty list.
        /// </summary>
        private readonly List<string> FBoxes = new List<string>();

        #region Helpers
        private TUiHarness Open(string aServer, string aDatabase, int aCount, Func<Form, bool> aDialog = null)
        {
            TUiHarness ui = new TUiHarness();
            ui.OnDialog = f =>
            {
                if (f.GetType().Name != "MessageBoxForm")
                {
                    // Forms other than message boxes go to aDialog; when none is given, the hook
                    // returns false for them.
                    return aDialog != null && aDialog(f);
                }
                FBoxes.Add(TUiHarness.MessageText(f));
                f.Close();
                return true;
            };
            ui.OpenSession(aServer, aDatabase);
            ui.WaitListed(aCount);
            return ui;
        }

        private static void Click(TUiHarness ui, string aHandler) =>
            typeof(ucPlanGuideMainUI).GetMethod(aHandler, BindingFlags.Instance | BindingFlags.NonPublic).Invoke(ui.MainUI, new object[] { null, null });
        /// <summary>
        /// Maps a guide name to its current grid row index; First throws when the name isn't
        /// listed.
        /// </summary>
        private static int Row(TUiHarness ui, string aName) => Enumerable.Range(0, ui.View.RowCount).First(i => ((PlanGuide)ui.View.GetRow(i)).Name == aName);
        private static PlanGuide PG(TUiHarness ui, string aName) => ui.Session.PlanGuides.First(p => p.Name == aName);
        private static void Focus(TUiHarness ui, string aName) => ui.View.FocusedRowHandle = Row(ui, aName);
        private static bool Enabled(TUiHarness ui, string aButton) => TUiHarness.Field<BarItem>(ui.MainUI, aButton).Enabled;
        private static string Status(TUiHarness ui) =>
            TUiHarness.Field<Control>(TUiHarness.All(ui.Window).OfType<ucManagePlanGuideStatusBar>().Single(), "lblStatusBarRightText").Text;

        private static string Detail(TUiHarness ui, string aNode)
        {
            ucPlanGuideDetailInfo detail = TUiHarness.Field<ucPlanGuideDetailInfo>(ui.MainUI, "ucPGDetailInfo");
            // Reads the named node's text from the detail tree's value column.
            return (string)TUiHarness.Field<TreeListNode>(detail, aNode).GetValue(TUiHarness.Field<object>(detail, "treeColValue"));
        }

        /// <summary>The guides that the stand-in stores in SQLPROD01's SalesDB.</summary>
        private static IEnumerable<XElement> Stored(TUiHarness ui) => XDocument.Load(Path.Combine(ui.Folder, "data", "SQLPROD01.xml"))
            .Descendants("Database").First(d => (string)d.Attribute("Name") == "SalesDB").Elements("PlanGuide");
        /// <summary>
        /// Returns the stored Disabled attribute as written, "true" or "false".
        /// </summary>
        private static string Disabled(TUiHarness ui, string aName) => (string)Stored(ui).Single(p => (string)p.Attribute("Name") == aName).Attribute("Disabled");

        /// <summary>Answers frmBackUpFile (its texts and related guides go to aSeen): backup box, then Yes or No.</summary>
        internal static bool AnswerDelete(Form f, bool aYes, bool aBackup, List<string> aSeen)
        {
            if (f.GetType().Name != "frmBackUpFile")
            {
                return false;
            }
            // Label and text box texts are recorded; the backup file path is the one that ends in
            // ".qsosspg".
            aSeen.AddRange(TUiHarness.All(f).Where(c => c is Label || c is TextBox).Select(c => c.Text));
            foreach (DevExpress.XtraGrid.GridControl grid in TUiHarness.All(f).OfType<DevExpress.XtraGrid.GridControl>())
            {
                aSeen.AddRange(((IEnumerable<PlanGuide>)grid.DataSource).Select(p => "related " + p.Name));
            }
            // The form's single check box is the backup option.
            TUiHarness.All(f).OfType<CheckBox>().Single().Checked = aBackup;
            // The click is posted so that it runs once the form is showing modally.
            f.BeginInvoke(new Action(TUiHarness.All(f).OfType<SimpleButton>().Single(b => b.Text == (aYes ? "&Yes" : "&No")).PerformClick));
            return true;
        }
        #endregion

        [Fact]
        public void EnableDisableFromCheckBoxToolbarAndAllChangeTheStoredGuidesAndTheScreen()
        {
            using (TUiHarness ui = Open("SQLPROD01", "SalesDB", 5))
            {
                // a click on the Enabled check box of a disabled guide's row
                GridColumn column = TUiHarness.Field<GridColumn>(ui.Grid, "grdColIsDisabled");
                // The centre of the guide's Enabled cell. OnMouseDown is invoked directly on the
                // grid control, as a left click there.
                System.Drawing.Rectangle cell = ui.View.GetViewInfo().GetGridCellInfo(Row(ui, "PG_TopProducts_MaxDop"), column).Bounds;
                typeof(Control).GetMethod("OnMouseDown", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(TUiHarness.Field<Control>(ui.Grid, "grdPlanGuide"),
                    new object[] { new MouseEventArgs(MouseButtons.Left, 1, cell.X + cell.Width / 2, cell.Y + cell.Height / 2, 0) });
                ui.Pump(() => Status(ui) == "Plan guide enabled: 1 processed, 0 failed.");
                Assert.Equal(true, ui.View.GetRowCellValue(Row(ui, "PG_TopProducts_MaxDop"), column));
                Assert.Equal("True", Detail(ui, "EnableNode"));
                // The stored Disabled flag goes from disabled to "false".
                Assert.Equal("false", Disabled(ui, "PG_TopProducts_MaxDop"));

                // One row is focused and another selected; disabling the selection acts on both,
                // giving 2 processed.
                Focus(ui, "PG_Customers_SQL");
                ui.View.SelectRow(Row(ui, "PG_GetOrders_Recompile"));
                Click(ui, "btnDisableSelected_ItemClick");
                ui.Pump(() => Status(ui) == "Plan guides disabled: 2 processed, 0 failed.");
                // PG_ArchiveOrders_Hash was neither focused nor selected, so it stays enabled.
                Assert.Equal(new[] { "true", "true", "false" }, new[] { "PG_Customers_SQL", "PG_GetOrders_Recompile", "PG_ArchiveOrders_Hash" }.Select(n => Disabled(ui, n)));
                // The detail tree follows the focused guide, which is now disabled.
                Assert.Equal("False", Detail(ui, "EnableNode"));

                Click(ui, "btnEnableAll_ItemClick");
                ui.Pump(() => Status(ui) == "Plan guides enabled: 5 processed, 0 failed.");
                Assert.All(Stored(ui), p => Assert.Equal("false", (string)p.Attribute("Disabled")));
                Assert.All(ui.Session.PlanGuides, p => Assert.True(p.IsEnable));
            }
        }

        [Fact]
        public void ValidateSetsValidityAndMessagesAndIsRefusedOnSqlServer2005()
        {
            using (TUiHarness ui = Open("SQLLEGACY05", "Inventory", 1))
            {
                // On this server the request is refused at once with a message box, and IsValid
                // stays None.
                Click(ui, "btnValidateSelected_ItemClick");
                Assert.Equal(new[] { rsString.PlanGuideNoSupportValidate }, FBoxes);
                Assert.Equal(TPGEnabled.None, ui.Session.PlanGuides[0].IsValid);

                ui.OpenSession("SQLPROD01", "SalesDB");
                ui.WaitListed(5);
                Focus(ui, "PG_ArchiveOrders_Hash");
                Click(ui, "btnValidateSelected_ItemClick");
                ui.Pump(() => Status(ui) == "Plan guide validated: 1 processed, 0 failed.");
                PlanGuide missing = PG(ui, "PG_ArchiveOrders_Hash");
                Assert.Equal(TPGEnabled.False, missing.IsValid);
                // This guide fails validation, and the message says its object does not exist.
                Assert.Contains("does not exist", missing.MessageList.Single().Message);
                Assert.Equal(missing.Message, Detail(ui, "MessageNode"));
                Assert.Equal("Invalid", Detail(ui, "ValideNode"));
                Assert.All(ui.Session.PlanGuides.Where(p => p != missing), p => Assert.Equal(TPGEnabled.None, p.IsValid));

                Click(ui, "btnValidateAll_ItemClick");
                ui.Pump(() => Status(ui) == "Plan guides validated: 5 processed, 0 failed.");
                Assert.All(ui.Session.PlanGuides.Where(p => p != missing), p => Assert.Equal(TPGEnabled.True, p.IsValid));
                // Validating again adds a second message instead of replacing the first.
                Assert.Equal(2, missing.MessageList.Count);

                // Filters the Name column on "Orders", which leaves 3 of the 5 guides; validate
                // all then acts only on those 3.
                ui.Grid.SetAndDoFilter(TUiHarness.Field<ComboBoxEdit>(ui.Grid, "cmbFilter").Properties.Items.IndexOf("Name"), "Orders", "", true);
                Click(ui, "btnValidateAll_ItemClick");
                ui.Pump(() => Status(ui) == "Plan guides validated: 3 processed, 0 failed.");
            }
        }

        [Fact]
        public void DeleteWarnsWithSameQueryTextGuidesAndBacksThemUpOnYesOnly()
        {
            bool yes = false, backup = false;
            List<string> seen = new List<string>();
            using (TUiHarness ui = Open("SQLPROD01", "SalesDB", 5, f => AnswerDelete(f, yes, backup, seen)))
            {
                // a second SQL guide of the same statement, created behind the session's back, then listed
                string data = Path.Combine(ui.Folder, "data", "SQLPROD01.xml");
                XDocument doc = XDocument.Load(data);
                XElement guide = doc.Descendants("PlanGuide").First(p => (string)p.Attribute("Name") == "PG_Customers_SQL"), copy = new XElement(guide);
                copy.Attribute("Name").Value += "_Copy";
                // A new Id and no Batch element, so the copy is a separate guide with the same
                // query.
                copy.Attribute("Id").Value = "65600";
                copy.Elements("Batch").Remove();
                guide.AddAfterSelf(copy);
                doc.Save(data);
                Click(ui, "btnRefresh_ItemClick");
                ui.WaitListed(6);
                new PGSession().DefaultBackUpDictory = ui.Folder + Path.DirectorySeparatorChar;

                Focus(ui, "PG_Customers_SQL");
                // First delete, answered No without backup. The warning lists the copy as related
                // and offers a backup path starting with the prefix, and nothing is removed (6
                // stored, 6 rows).
                Click(ui, "btnDropSelected_ItemClick");
                Assert.Contains(rsString.DeleteSelectedPlanGuideHearWarning, seen);
                Assert.Contains(rsString.DeleteSelectedPlanguideWarnMessage, seen);
                Assert.Contains("related PG_Customers_SQL_Copy", seen);
                Assert.StartsWith(Path.Combine(ui.Folder, TParaMgrPG.Instance.PGPrefix + "-"), seen.Single(s => s.EndsWith(".qsosspg")));
                Assert.Equal(new[] { 6, 6 }, new[] { Stored(ui).Count(), ui.View.RowCount });

                yes = backup = true;
                seen.Clear();
                // Answered Yes with backup: the guide and its copy are both deleted, 4 rows
                // remain, and the backup file holds both guides.
                Click(ui, "btnDropSelected_ItemClick");
                ui.Pump(() => Status(ui) == "Plan guides deleted: 2 processed, 0 failed." && ui.View.RowCount == 4);
                Assert.DoesNotContain(Stored(ui), p => ((string)p.Attribute("Name")).StartsWith("PG_Customers_SQL"));
                Assert.Equal(new[] { "PG_Customers_SQL", "PG_Customers_SQL_Copy" }, XDocument.Load(seen.Single(s => s.EndsWith(".qsosspg")))
                    .Root.Elements("PlanGuide").Select(p => (string)p.Element("PlanGuideName")));

                backup = false;
                seen.Clear();
                // Deleting all 4 without backup shows the no-related message; only the earlier
                // backup file exists.
                Click(ui, "btnDropAll_ItemClick");
                ui.Pump(() => ui.View.RowCount == 0 && Status(ui) == "Plan guides deleted: 4 processed, 0 failed.");
                Assert.Contains(rsString.DeletePlanGuideNORelated, seen);
                Assert.Empty(Stored(ui));
                Assert.Single(Directory.GetFiles(ui.Folder, "*.qsosspg"));
            }
        }

        [Fact]
        public void ConflictingJobIsRefusedWhileOneRunsAndTheButtonsComeBackWhenItEnds()
        {
            using (TUiHarness ui = Open("SQLPROD01", "SalesDB", 5))
            {
                Focus(ui, "PG_TopProducts_MaxDop");
                Click(ui, "btnEnableSelected_ItemClick");
                // the job holds its guide until its Complete arrives, which needs the UI thread to pump
                Assert.All(new[] { "btnEnable", "btnDisable", "btnValidate", "btnDrop", "btnRefresh" }, b => Assert.False(Enabled(ui, b)));
                Click(ui, "btnDisableSelected_ItemClick");
                // Disabling the same guide is refused with the concurrency message and no job
                // starts.
                Assert.Equal(new[] { rsString.CheckConcurrentError_Content }, FBoxes);

                ui.Pump(() => Status(ui) == "Plan guide enabled: 1 processed, 0 failed." && Enabled(ui, "btnDisable"));
                Assert.All(new[] { "btnEnable", "btnValidate", "btnDrop", "btnRefresh", "btnImport", "btnExport", "btnMigrate" }, b => Assert.True(Enabled(ui, b)));
                Assert.Equal("false", Disabled(ui, "PG_TopProducts_MaxDop"));
                Click(ui, "btnDisableSelected_ItemClick");
                ui.Pump(() => Status(ui) == "Plan guide disabled: 1 processed, 0 failed.");
                // The second disable got through without a new message box.
                Assert.Single(FBoxes);
            }
        }

        [Fact]
        public void ServerLostDuringAJobGivesEachGuideItsErrorAndReleasesTheSession()
        {
            using (TUiHarness ui = Open("SQLPROD01", "SalesDB", 5, f => AnswerDelete(f, true, false, new List<string>())))
            {
                // Deleting the server's data file leaves the server unreachable while the session
                // is still open.
                File.Delete(Path.Combine(ui.Folder, "data", "SQLPROD01.xml"));
                Focus(ui, "PG_TopProducts_MaxDop");
                Click(ui, "btnEnableSelected_ItemClick");
                // The job reports 1 processed, 1 failed, and the guide stays disabled with an
                // EnError message.
                ui.Pump(() => Status(ui) == "Plan guide enabled: 1 processed, 1 failed.");
                PlanGuide guide = PG(ui, "PG_TopProducts_MaxDop");
                Assert.Equal(TPGEnabled.False, guide.Enable);
                Assert.Equal(TPlanGuideStatus.EnError, guide.MessageList.Single().Status);
                Assert.Contains("was not found", guide.MessageList.Single().Message);

                Click(ui, "btnDropSelected_ItemClick");
                ui.Pump(() => Status(ui) == "Plan guide deleted: 1 processed, 1 failed.");
                // The drop also fails, so the row stays (5 rows) and the error lands on the guide.
                // The confirmation is answered by AnswerDelete, so no message box appears.
                Assert.Equal(5, ui.View.RowCount);
                Assert.Contains("was not found", guide.Message);
                Assert.Empty(FBoxes);
            }
        }
    }
}
