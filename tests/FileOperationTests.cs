/*
 * Runs export, import and migrate through the real dialog. A toolbar handler of the main UI is
 * invoked by reflection and opens frmOperationPlanGuides modally. RunDialog's OnDialog hook then
 * posts the test script onto the dialog's message loop, answers message boxes from a queue and
 * fills in the target connection dialog. Scripts set the option controls, press OK and pump until
 * the result page shows and the job has ended, then read the result grid and the status bar.
 * Outcomes are checked against the written files and the XML data in the harness folder.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using System.Xml.Linq;
using DevExpress.XtraGrid.Views.Base;
using DevExpress.XtraTab;
using Quest.Tuning.SQLSvr.PlanGuide;
using Xunit;

namespace PlanGuideManager.Tests
{
    /// <summary>Export, import and migrate through frmOperationPlanGuides as the toolbar opens it.</summary>
    public class FileOperationTests
    {
        /// <summary>
        /// Holds the text of each message box in the order shown; some tests compare the whole list
        /// at the end.
        /// </summary>
        private readonly List<string> FShown = new List<string>();
        /// <summary>
        /// Captions of the buttons to press, one taken per message box; "OK" is pressed once the
        /// queue is empty.
        /// </summary>
        private readonly Queue<string> FAnswers = new Queue<string>();

        private static T F<T>(object aObject, string aName) => TUiHarness.Field<T>(aObject, aName);

        private static void Click(object aObject, string aHandler)
        {
            // The handlers are private event handlers taking (sender, e); both are passed as null.
            aObject.GetType().GetMethod(aHandler, BindingFlags.Instance | BindingFlags.NonPublic).Invoke(aObject, new object[] { null, null });
        }

        private static string Status(TUiHarness ui) =>
            F<Control>(TUiHarness.All(ui.Window).OfType<ucManagePlanGuideStatusBar>().Single(), "lblStatusBarRightText").Text;

        /// <summary>Opens the dialog with the toolbar's handler and runs aScript in its modal loop; message boxes are kept in
        /// FShown and answered with the next button of FAnswers; the target connection dialog gets aServer/aDatabase.</summary>
        private void RunDialog(TUiHarness ui, string aHandler, Action<frmOperationPlanGuides> aScript, string aServer = null, string aDatabase = null)
        {
            Exception error = null;
            // The hook returns true for a form it has dealt with and false for one it leaves
            // alone.
            ui.OnDialog = f =>
            {
                frmOperationPlanGuides d = f as frmOperationPlanGuides;
                if (d != null)
                {
                    // BeginInvoke queues the script so that it runs inside the dialog's own
                    // message loop, once the dialog is showing.
                    d.BeginInvoke(new Action(() =>
                    {
                        try
                        {
                            aScript(d);
                        }
                        catch (Exception e)
                        {
                            // The exception is kept here and checked by Assert.Null after the
                            // dialog closes and Click returns.
                            error = e;
                        }
                        if (d.Visible)
                        {
                            // AnyJobInProcess is cleared before Close so that an unfinished job
                            // doesn't keep the dialog open. Without the close, the modal handler
                            // call below would never return.
                            F<ucOperationPGResult>(d, "ucOperationPGResult").AnyJobInProcess = false;
                            d.Close();
                        }
                    }));
                    return true;
                }
                if (f.GetType().Name == "frmSelectConnection")
                {
                    // The target connection dialog is answered by the harness's private static
                    // Choose with aServer and aDatabase; for example, "SQLDEV02"/"ReportDB" in the
                    // migrate test.
                    return (bool)typeof(TUiHarness).GetMethod("Choose", BindingFlags.Static | BindingFlags.NonPublic).Invoke(null, new object[] { f, aServer, aDatabase });
                }
                if (f.GetType().Name != "MessageBoxForm")
                {
                    return false;
                }
                FShown.Add(TUiHarness.MessageText(f));
                string answer = FAnswers.Count > 0 ? FAnswers.Dequeue() : "OK";
                // Ampersands are removed because captions carry mnemonic markers such as "&Yes".
                TUiHarness.All(f).OfType<Button>().First(b => b.Text.Replace("&", "") == answer).PerformClick();
                return true;
            };
            // Blocks until the dialog closes. OnDialog is cleared afterwards so that later dialogs
            // are not answered by this script.
            Click(ui.MainUI, aHandler);
            ui.OnDialog = null;
            Assert.Null(error);
        }

        private static void SetOptions(frmOperationPlanGuides d, string aFile, bool aReplace, string aBackup)
        {
            ucOperationPG options = F<ucOperationPG>(d, "ucOper");
            F<TextBox>(options, "txtFile").Text = aFile ?? "";
            F<RadioButton>(options, aReplace ? "rdoReplace" : "rdoSkip").Checked = true;
            // The backup box is ticked only when a backup path is given; null leaves it unticked
            // with an empty path.
            F<CheckBox>(options, "chkBackup").Checked = aBackup != null;
            F<TextBox>(options, "txtBackupFile").Text = aBackup ?? "";
        }

        /// <summary>Presses OK, waits until the job is complete on the result page and returns its header and "name=status" rows.</summary>
        private static string[] RunToResult(TUiHarness ui, frmOperationPlanGuides d)
        {
            F<Button>(d, "btnOk").PerformClick();
            ucOperationPGResult result = F<ucOperationPGResult>(d, "ucOperationPGResult");
            // Waits until all three conditions hold: the result tab is visible, no job is in
            // process, and the status bar's right text is empty.
            ui.Pump(() => F<XtraTabPage>(d, "tabMGPGResult").Visible && !result.AnyJobInProcess && Status(ui) == "");
            Assert.False(F<XtraTabPage>(d, "tabMGDefault").Visible);
            ColumnView view = F<ColumnView>(result, "grdViewResult");
            // The first element is the result header label. The rest are the grid rows in their
            // displayed order, as "name=status".
            return new[] { F<Control>(result, "lblProcessInfor").Text }
                .Concat(Enumerable.Range(0, view.RowCount).Select(i => (PlanGuide)view.GetRow(i)).Select(p => p.Name + "=" + p.Status)).ToArray();
        }

        private static string[] Names(string aFile) =>
            XDocument.Load(aFile).Root.Elements("PlanGuide").Select(e => (string)e.Element("PlanGuideName")).OrderBy(n => n).ToArray();

        private void Export(TUiHarness ui, string aHandler, string aFile)
        {
            RunDialog(ui, aHandler, d =>
            {
                SetOptions(d, aFile, false, null);
                // Only OK is pressed. The export's status line appears on the main UI, so callers
                // pump for it after RunDialog returns.
                F<Button>(d, "btnOk").PerformClick();
            });
        }

        [Fact]
        public void ExportSelectedAndAllWriteTheFile()
        {
            using (TUiHarness ui = new TUiHarness())
            {
                ui.OpenSession("SQLPROD01", "SalesDB");
                ui.WaitListed(5);
                ui.View.ClearSelection();
                ui.View.SelectRange(1, 2);
                string[] selected = { ((PlanGuide)ui.View.GetRow(1)).Name, ((PlanGuide)ui.View.GetRow(2)).Name };
                string file = Path.Combine(ui.Folder, "selected.qsosspg");
                Export(ui, "btnExportSelected_ItemClick", file);
                ui.Pump(() => Status(ui) == "Plan guides exported: 2 processed, 0 failed.");
                Assert.Equal(selected, Names(file));
                Export(ui, "btnExportAll_ItemClick", file = Path.Combine(ui.Folder, "all.qsosspg"));
                ui.Pump(() => Status(ui) == "Plan guides exported: 5 processed, 0 failed.");
                Assert.Equal(ui.Session.PlanGuides.Select(p => p.Name).OrderBy(n => n), Names(file));
                // Both exports ran without a single message box.
                Assert.Empty(FShown);
            }
        }

        [Fact]
        public void ImportSkipsOrReplacesWithBackupAndListsTheGuides()
        {
            using (TUiHarness ui = new TUiHarness())
            {
                ui.OpenSession("SQLPROD01", "SalesDB");
                ui.WaitListed(5);
                string file = Path.Combine(ui.Folder, "sales.qsosspg"), backup = Path.Combine(ui.Folder, "backup.sql");
                Export(ui, "btnExportAll_ItemClick", file);
                ui.Pump(() => Status(ui) == "Plan guides exported: 5 processed, 0 failed.");
                // SQLDEV02's SalesDB holds one guide, PG_TopProducts_MaxDop. Of the five imported,
                // that one is skipped and PG_ArchiveOrders_Hash fails.
                ui.OpenSession("SQLDEV02", "SalesDB");
                ui.WaitListed(1);
                string[] skip = null, replace = null;
                frmOperationPlanGuides first = null;
                RunDialog(ui, "btnImportSelected_ItemClick", d =>
                {
                    first = d;
                    SetOptions(d, file, false, null);
                    skip = RunToResult(ui, d);
                    F<Button>(d, "btnClose").PerformClick();
                });
                Assert.Equal(new[] { "Imported: 5 processed, 1 failed, 1 skipped.", "PG_ArchiveOrders_Hash=ImpError", "PG_Customers_SQL=Imported",
                    "PG_GetOrders_Recompile=Imported", "PG_OrdersByDate_Template=Imported", "PG_TopProducts_MaxDop=Skipped" }, skip);
                // 1 guide already there plus 3 imported gives 4 listed.
                ui.WaitListed(4);
                // Skip mode leaves the existing guide's own hints in place.
                Assert.Equal("OPTION (MAXDOP 4)", ui.Session.PlanGuides.Single(p => p.Name == "PG_TopProducts_MaxDop").Hints);
                RunDialog(ui, "btnImportSelected_ItemClick", d =>
                {
                    SetOptions(d, file, true, backup);
                    replace = RunToResult(ui, d);
                    F<Button>(d, "btnClose").PerformClick();
                });
                // In replace mode the 4 guides that now exist are each backed up and replaced, and
                // PG_ArchiveOrders_Hash fails again.
                Assert.Equal("Imported: 5 processed, 1 failed, 4 replaced, 4 backed up.", replace[0]);
                Assert.True(first.IsDisposed);
                // After the first dialog closed, the main UI's delegates that pointed to the
                // dialog are null again, so no reference to it remains.
                Assert.All(new[] { "SetResultDataSource", "UpdateRunResultHeader", "ChangeTab", "UpdateAnyJobInProcess" }, n => Assert.Null(F<Delegate>(ui.MainUI, n)));
                Assert.Equal(4, replace.Count(r => r.EndsWith("=Replaced")));
                Assert.Contains("OPTION (MAXDOP 4)", File.ReadAllText(backup));
                ui.WaitListed(4);
                // The replaced guide takes the hints exported from SQLPROD01, while the backup
                // kept the old MAXDOP 4.
                ui.Pump(() => ui.Session.PlanGuides.Single(p => p.Name == "PG_TopProducts_MaxDop").Hints == "OPTION (MAXDOP 1)");
            }
        }

        [Fact]
        public void ABackupOfDroppedGuidesImportsThemBackWithTheirState()
        {
            List<string> seen = new List<string>();
            using (TUiHarness ui = new TUiHarness())
            {
                ui.OpenSession("SQLPROD01", "SalesDB");
                ui.WaitListed(5);
                string data = Path.Combine(ui.Folder, "data", "SQLPROD01.xml");
                Func<XElement[]> stored = () => XDocument.Load(data).Descendants("Database").Single(b => (string)b.Attribute("Name") == "SalesDB").Elements("PlanGuide").ToArray();
                XElement[] before = stored();
                // Set through a new PGSession, yet it governs where the delete backup below is
                // written, so the value is shared and not held per instance. The trailing
                // separator is added here.
                new PGSession().DefaultBackUpDictory = ui.Folder + Path.DirectorySeparatorChar;
                ui.View.ClearSelection();
                // The rows are picked by name, so no grid order is assumed.
                foreach (int i in Enumerable.Range(0, 5).Where(i => new[] { "PG_Customers_SQL", "PG_TopProducts_MaxDop" }.Contains(((PlanGuide)ui.View.GetRow(i)).Name)))
                {
                    ui.View.SelectRow(i);
                }
                // The delete confirmation is answered Yes with the backup box ticked; the backup
                // path is recorded in seen.
                ui.OnDialog = f => GridActionTests.AnswerDelete(f, true, true, seen);
                Click(ui.MainUI, "btnDropSelected_ItemClick");
                ui.WaitListed(3);
                string backup = seen.Single(s => s.EndsWith(".qsosspg"));
                RunDialog(ui, "btnImportSelected_ItemClick", d =>
                {
                    SetOptions(d, backup, false, null);
                    Assert.Equal(new[] { "Imported: 2 processed, 0 failed, 0 skipped.", "PG_Customers_SQL=Imported", "PG_TopProducts_MaxDop=Imported" }, RunToResult(ui, d).OrderBy(r => r));
                    F<Button>(d, "btnClose").PerformClick();
                });
                ui.WaitListed(5);
                // Flattens each child element and the Disabled, ScopeType and ObjectId attributes
                // into a single string, so a restored guide must match its stored form field for
                // field.
                Func<XElement, string> lines = p => string.Join("|", p.Elements().Select(e => e.Name + "=" + e.Value).Concat(new[] { "Disabled", "ScopeType", "ObjectId" }.Select(a => a + "=" + p.Attribute(a))));
                XElement[] after = stored();
                Assert.All(before, p => Assert.Equal(lines(p), lines(after.Single(q => (string)q.Attribute("Name") == (string)p.Attribute("Name")))));
                // This guide is stored disabled in the sample data, and the restore keeps that
                // state.
                Assert.False(ui.Session.PlanGuides.Single(p => p.Name == "PG_TopProducts_MaxDop").IsEnable);
            }
        }

        [Fact]
        public void MigrateKeepsTheEnabledBoxOfTheMigratedGuide()
        {
            using (TUiHarness ui = new TUiHarness())
            {
                ui.OpenSession("SQLPROD01", "SalesDB");
                ui.WaitListed(5);
                // Only the focused row is set; the handler migrates that one guide.
                ui.View.FocusedRowHandle = Enumerable.Range(0, 5).Single(i => ((PlanGuide)ui.View.GetRow(i)).Name == "PG_OrdersByDate_Template");
                RunDialog(ui, "btnMigrateSelected_ItemClick", d =>
                {
                    Click(F<ucOperationPG>(d, "ucOper"), "btnConnection_Click");
                    Assert.Equal("Migrated: 1 processed, 0 failed, 0 skipped.", RunToResult(ui, d)[0]);
                    F<Button>(d, "btnClose").PerformClick();
                }, "SQLDEV02", "ReportDB");
                // The Enabled column reads true for an enabled guide, and the migrated source row
                // keeps that value.
                Assert.Equal(true, ui.View.GetRowCellValue(ui.View.FocusedRowHandle, F<DevExpress.XtraGrid.Columns.GridColumn>(ui.Grid, "grdColIsDisabled")));
            }
        }

        [Fact]
        public void MigrateToAnotherServerAndRefuseTheSameDatabase()
        {
            using (TUiHarness ui = new TUiHarness())
            {
                ui.OpenSession("SQLPROD01", "SalesDB");
                ui.WaitListed(5);
                ui.View.SelectAll();
                string backup = Path.Combine(ui.Folder, "dev.sql");
                string[] rows = null;
                RunDialog(ui, "btnMigrateSelected_ItemClick", d =>
                {
                    Click(F<ucOperationPG>(d, "ucOper"), "btnConnection_Click");
                    // A null file means an empty file box; replace mode with a backup file is
                    // chosen.
                    SetOptions(d, null, true, backup);
                    rows = RunToResult(ui, d);
                    F<Button>(d, "btnClose").PerformClick();
                }, "SQLDEV02", "SalesDB");
                // Only PG_TopProducts_MaxDop already exists on SQLDEV02's SalesDB, so it is the
                // one guide backed up and replaced.
                Assert.Equal(new[] { "Migrated: 5 processed, 1 failed, 1 replaced, 1 backed up.", "PG_ArchiveOrders_Hash=MigError", "PG_Customers_SQL=Migrated",
                    "PG_GetOrders_Recompile=Migrated", "PG_OrdersByDate_Template=Migrated", "PG_TopProducts_MaxDop=Replaced" }, rows);
                Assert.Contains("OPTION (MAXDOP 4)", File.ReadAllText(backup));
                // Choosing the source database itself as the target is refused with one message
                // box, and the dialog stays on its default page.
                RunDialog(ui, "btnMigrateAll_ItemClick", d =>
                {
                    Click(F<ucOperationPG>(d, "ucOper"), "btnConnection_Click");
                    F<Button>(d, "btnOk").PerformClick();
                    Assert.True(F<XtraTabPage>(d, "tabMGDefault").Visible);
                }, "SQLPROD01", "SalesDB");
                Assert.Equal(new[] { rsString.Migrate_SameDatabaseError }, FShown);
            }
        }

        [Fact]
        public void ExportPathChecksOfferTheFolderAskBeforeReplacingAndRefuseAReadOnlyFile()
        {
            using (TUiHarness ui = new TUiHarness())
            {
                ui.OpenSession("SQLPROD01", "SalesDB");
                ui.WaitListed(5);
                string file = Path.Combine(ui.Folder, "new", "all.qsosspg");
                // The answers in turn: No to creating the folder, Yes to it, No to replacing the
                // file, then Yes to replacing it. The read-only box after that is answered OK.
                foreach (string answer in new[] { "No", "Yes", "No", "Yes" })
                {
                    FAnswers.Enqueue(answer);
                }
                RunDialog(ui, "btnExportAll_ItemClick", d =>
                {
                    SetOptions(d, file, false, null);
                    F<Button>(d, "btnOk").PerformClick();
                    // After the No, the dialog stays open and the folder still doesn't exist.
                    Assert.True(d.Visible && !Directory.Exists(Path.GetDirectoryName(file)));
                    F<Button>(d, "btnOk").PerformClick();
                });
                ui.Pump(() => File.Exists(file) && Status(ui) == "Plan guides exported: 5 processed, 0 failed.");
                // Overwritten so that any later export to this path would show up as a change.
                File.WriteAllText(file, "kept");
                RunDialog(ui, "btnExportAll_ItemClick", d =>
                {
                    SetOptions(d, file, false, null);
                    F<Button>(d, "btnOk").PerformClick();
                    new FileInfo(file).IsReadOnly = true;
                    F<Button>(d, "btnOk").PerformClick();
                    Assert.True(d.Visible);
                });
                new FileInfo(file).IsReadOnly = false;
                // Still "kept": the first replace was declined and the second was refused because
                // the file is read-only.
                Assert.Equal("kept", File.ReadAllText(file));
                Assert.Equal(new[] { rsString.ConfirmCreateDirectory, rsString.ConfirmCreateDirectory, string.Format(rsString.ReplaceFile, file),
                    string.Format(rsString.ReplaceFile, file), string.Format(rsString.ReadOnlyFile, "all.qsosspg") }, FShown);
            }
        }
    }
}
