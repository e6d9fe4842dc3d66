/*
 * UI tests that drive the plan guide manager window through TUiHarness. They open sessions, click
 * toolbar items by caption, and answer dialogs through ui.OnDialog. They also set private controls
 * with Field and run private handlers by reflection. Each test then pumps messages until the
 * session, the grid and the progress bar reach the expected state. Prod opens the five-guide
 * session most tests begin from. Tests that change TParaMgrPG settings restore them in finally,
 * since that instance outlives each test.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using ActiproSoftware.SyntaxEditor;
using DevExpress.XtraEditors;
using DevExpress.XtraGrid.Views.Grid;
using DevExpress.XtraTab;
using DevExpress.XtraTreeList;
using DevExpress.XtraTreeList.Nodes;
using Quest.Tuning.Common;
using Quest.Tuning.SQLSvr.Common;
using Quest.Tuning.SQLSvr.PlanGuide;
using Quest.Tuning.SQLSvr.PlanGuide.Preferences;
using Xunit;
using static PlanGuideManager.Tests.TUiHarness;

namespace PlanGuideManager.Tests
{
    public class SessionTests
    {
        #region Helpers
        // no job runs (progress bar hidden): the session may be left
        private static void Done(TUiHarness ui, Func<bool> aUntil)
        {
            // Single throws unless the window holds exactly one marquee bar, so the check also
            // pins down the window's layout.
            ui.Pump(() => aUntil() && !All(ui.Window).OfType<MarqueeProgressBarControl>().Single().Visible);
        }

        private static void Listed(TUiHarness ui, int aCount)
        {
            // Waits until the front session's model and the grid agree on the count, so neither a
            // half-loaded session nor a stale view passes.
            Done(ui, () => ui.Session != null && ui.Session.PlanGuides.Count == aCount && ui.View.RowCount == aCount);
        }

        private static TUiHarness Prod()
        {
            // If opening or listing fails, the harness is disposed before rethrowing, so its
            // window does not linger into later tests.
            TUiHarness ui = new TUiHarness();
            try
            {
                ui.OpenSession("SQLPROD01", "SalesDB");
                Listed(ui, 5);
                return ui;
            }
            catch
            {
                ui.Dispose();
                throw;
            }
        }

        private static void Click(TUiHarness ui, string aCaption)
        {
            // Searches every ToolStrip for the first visible item with that caption. Hidden items
            // with the same caption are skipped, and First throws if none is found.
            All(ui.Window).OfType<ToolStrip>().SelectMany(s => s.Items.Cast<ToolStripItem>()).First(i => i.Text == aCaption && i.Visible).PerformClick();
        }

        private static object Call(object aObject, string aHandler, params object[] aArgs)
        {
            // Runs a non-public instance handler by name. A wrong name makes GetMethod return
            // null, and the Invoke call then throws.
            return aObject.GetType().GetMethod(aHandler, BindingFlags.Instance | BindingFlags.NonPublic).Invoke(aObject, aArgs);
        }

        private static bool Connect(Form f, string aServer, string aDatabase)
        {
            // The return value tells OnDialog whether the form was handled; any form other than
            // the connection dialog is left alone.
            if (!(f is frmSelectConnection))
            {
                return false;
            }
            Field<ComboBox>(f, "cmbServer").Text = aServer;
            Field<ucDBSchemaList>(f, "ucDatabase").SelectedDatabase = aDatabase;
            // OK is posted rather than called, so the click runs after this callback returns and
            // the dialog's own message loop is active.
            f.BeginInvoke(new Action(() => Call(f, "btnOK_Click", null, EventArgs.Empty)));
            return true;
        }
        #endregion

        [Fact]
        public void CreateSessionAddsATabListsItsGuidesAndRefusesSameConnectionExpressAndCloud()
        {
            using (TUiHarness ui = Prod())
            {
                Assert.Equal("SQLPROD01", ui.Tabs.Cast<XtraTabPage>().Single().Text);
                List<string> refusals = new List<string>();
                // Three targets the create dialog must refuse: the same server already open, an
                // Express server and a cloud database. Each refusal is answered by recording the
                // box's text and cancelling the connection dialog.
                foreach (var target in new[] { ("SQLPROD01", "SalesDB_QA"), ("SQLEXPRESS01", "AppDB"), ("contoso.database.windows.net", "ContosoCloud") })
                {
                    ui.OnDialog = f =>
                    {
                        Form conn = Application.OpenForms.OfType<frmSelectConnection>().Single();
                        if (f.GetType().Name.Contains("MessageBox"))
                        {
                            refusals.Add(TUiHarness.MessageText(f));
                            // The cancel is posted, so the connection dialog closes only after the
                            // message box is closed and control is back in it.
                            conn.BeginInvoke(new Action(() => conn.DialogResult = DialogResult.Cancel));
                            f.Close();
                            return true;
                        }
                        return Connect(f, target.Item1, target.Item2);
                    };
                    ui.Header.SessionHeader.btnCreate.PerformClick();
                }
                // The refusals arrive in target order, and no extra tab was added.
                Assert.Equal(new[] { rsString.SameConnectionError, rsString.PlanGuide_NoSupport_SQLExpress, rsString.SQLAzureNotSupportPlanGuide }, refusals);
                Assert.Single(ui.Tabs);
            }
        }

        [Fact]
        public void ASqlLoginWithAWrongPasswordIsRefusedAndTheRightOneOpensTheSession()
        {
            using (TUiHarness ui = new TUiHarness())
            {
                List<string> errors = new List<string>();
                // The first attempt uses a password that differs only in letter case and fails.
                // The message-box branch records the error, fixes the password and posts OK again,
                // and the second attempt opens the session.
                ui.OnDialog = f =>
                {
                    Form conn = Application.OpenForms.OfType<frmSelectConnection>().Single();
                    if (f.GetType().Name.Contains("MessageBox"))
                    {
                        errors.Add(MessageText(f));
                        f.BeginInvoke(new Action(f.Close));
                        Field<TextBox>(conn, "txtPassword").Text = "Secret#1";
                        conn.BeginInvoke(new Action(() => Call(conn, "btnOK_Click", null, EventArgs.Empty)));
                        return true;
                    }
                    // Index 1 with a login and password makes this a login attempt whose name, as
                    // checked below, appears in the tab text.
                    Field<ComboBox>(f, "cmbAuthentication").SelectedIndex = 1;
                    Field<TextBox>(f, "txtLogin").Text = "pgadmin";
                    Field<TextBox>(f, "txtPassword").Text = "secret#1";
                    return Connect(f, "SQLPROD01", "SalesDB");
                };
                ui.Header.SessionHeader.btnCreate.PerformClick();
                Listed(ui, 5);
                Assert.Equal(new[] { "Login failed for user 'pgadmin'." }, errors);
                Assert.Equal("SQLPROD01 (pgadmin)", ui.Tabs[0].Text);
            }
        }

        [Fact]
        public void RefreshListsAgainWithStatusTextProgressAndTotals()
        {
            using (TUiHarness ui = Prod())
            {
                // Every status bar control records text and visibility changes before the refresh.
                // The transient "Getting..." text and the progress bar flash are gone by the time
                // listing ends, so only these handlers can catch them.
                ucManagePlanGuideStatusBar bar = All(ui.Window).OfType<ucManagePlanGuideStatusBar>().Single();
                List<string> seen = new List<string>();
                foreach (Control c in All(bar))
                {
                    c.TextChanged += (s, e) => seen.Add(c.Text);
                    c.VisibleChanged += (s, e) => seen.Add(c.GetType().Name + c.Visible);
                }
                // References are snapshotted so the check below can prove the refresh built new
                // guide objects, not just repainted the old ones.
                List<PlanGuide> before = ui.Session.PlanGuides.ToList();
                Click(ui, "Refresh");
                Listed(ui, 5);
                Assert.DoesNotContain(ui.Session.PlanGuides, p => before.Any(b => ReferenceEquals(b, p)));
                Assert.Contains("Getting plan guides...", seen);
                Assert.Contains("MarqueeProgressBarControlTrue", seen);
                // One row is focused after listing, hence "1 selected".
                Assert.Contains("Total: 5 plan guides, 1 selected", seen);
            }
        }

        [Fact]
        public void FocusedRowFillsTheDetailsAndBatchAndObjectScriptOpenHighlighted()
        {
            // The highlight colour is a shared setting, so it is saved here and restored in
            // finally even if an assertion fails.
            string colour = TParaMgrPG.Instance.DefaultHightlightRGB;
            try
            {
                using (TUiHarness ui = Prod())
                {
                    TParaMgrPG.Instance.DefaultHightlightRGB = "255,128,0";
                    ucPlanGuideDetailInfo detail = Field<ucPlanGuideDetailInfo>(ui.MainUI, "ucPGDetailInfo");
                    TreeList tree = Field<TreeList>(detail, "treeListPGInfo");
                    List<string> shown = new List<string>();
                    // Each syntax viewer that opens records its highlight colour, title,
                    // highlighted SQL and editor text as one string, then closes.
                    ui.OnDialog = f =>
                    {
                        if (f is frmSyntaxViewer)
                        {
                            shown.Add(Field<Color>(f, "FHighlightColor").ToArgb() + "|" + f.Text + "|" + Field<string>(f, "FHighlightSQL") + "|" + Field<SyntaxEditor>(f, "edtSQL").Document.Text);
                            f.Close();
                        }
                        return f is frmSyntaxViewer;
                    };
                    foreach (var guide in new[] { ("PG_Customers_SQL", "ScopeBatchNode"), ("PG_GetOrders_Recompile", "ScopeObjectNameNode") })
                    {
                        // Focusing a guide's row must fill the query editor and the hints node
                        // with that guide's values.
                        ui.View.FocusedRowHandle = Enumerable.Range(0, ui.View.RowCount).Single(r => ((PlanGuide)ui.View.GetRow(r)).Name == guide.Item1);
                        PlanGuide pg = ui.Session.PlanGuides.Single(p => p.Name == guide.Item1);
                        Assert.Equal(pg.QueryText, Field<SQLTextEditorCtrlQSOSS>(ui.MainUI, "sql_QueryText").SQLText);
                        Assert.Equal(pg.Hints, Field<TreeListNode>(detail, "HintsNode").GetDisplayText(Field<object>(detail, "treeColValue")));
                        TreeListNode node = Field<TreeListNode>(detail, guide.Item2);
                        // Scans rows of pixels near the tree's right edge until the hit info falls
                        // on the wanted node's cell. The click then lands a few pixels inside that
                        // cell, where the viewer opens.
                        TreeListHitInfo hit = Enumerable.Range(0, tree.Height).Select(y => tree.CalcHitInfo(new Point(tree.Width - 30, y))).First(h => h.Node == node && h.Column != null);
                        Call(detail, "treeListPGInfo_MouseClick", tree, new MouseEventArgs(MouseButtons.Left, 1, hit.Bounds.Right - 4, hit.Bounds.Y + 3, 0));
                    }
                    string sql = "SELECT c.CustomerID, c.Name FROM dbo.Customers AS c WHERE c.Region = N'West';", orange = Color.FromArgb(255, 128, 0).ToArgb() + "|";
                    // The batch viewer highlights the query inside the batch, which has a leading
                    // SET statement. Carriage returns are dropped, so the line-ending style does
                    // not matter.
                    Assert.Equal(orange + "Scope Batch|" + sql + "|SET NOCOUNT ON;\n" + sql, shown[0].Replace("\r", ""));
                    // The object-scope viewer is titled with the procedure and shows its CREATE
                    // script after the query.
                    Assert.StartsWith(orange + "DLL Script - usp_GetOrdersByCustomer|SELECT o.OrderID", shown[1]);
                    Assert.Contains("|CREATE PROCEDURE dbo.usp_GetOrdersByCustomer", shown[1]);
                }
            }
            finally
            {
                TParaMgrPG.Instance.DefaultHightlightRGB = colour;
            }
        }

        [Fact]
        public void FilterPanelFiltersByColumnAndValuePerSessionAndClosingClears()
        {
            using (TUiHarness ui = Prod())
            {
                // Ctrl+F opens the filter panel. Opening the value drop-down for Hint fills it
                // from the guides' hints.
                Call(ui.Grid, "grdViewPlanGuide_KeyDown", ui.View, new KeyEventArgs(Keys.Control | Keys.F));
                Assert.True(ui.Grid.FilterCriteriaVisable);
                Field<ComboBoxEdit>(ui.Grid, "cmbFilter").EditValue = "Hint";
                Call(ui.Grid, "comboxSQLHandle_QueryPopUp", null, new System.ComponentModel.CancelEventArgs());
                Assert.Contains("OPTION (HASH JOIN)", Field<ComboBoxEdit>(ui.Grid, "comboxSQLHandle").Properties.Items.Cast<object>());
                Field<ComboBoxEdit>(ui.Grid, "cmbFilter").EditValue = "Name";
                Field<ComboBoxEdit>(ui.Grid, "comboxSQLHandle").EditValue = "Orders";
                Field<SimpleButton>(ui.Grid, "btnFilter").PerformClick();
                // Filtering Name by "Orders" keeps 3 of the 5 rows.
                Assert.Equal(3, ui.View.RowCount);
                ui.OpenSession("SQLDEV02", "SalesDB");
                Listed(ui, 1);
                // The filter belongs to its session: a new session shows no panel, and switching
                // back restores both the panel and the 3-row filter.
                Assert.False(ui.Grid.FilterCriteriaVisable);
                ui.Header.SessionHeader.SelectedPage = ui.Tabs[0];
                Done(ui, () => ui.Session.GroupName == "SQLPROD01" && ui.Session.PlanGuides.Count == 5 && ui.View.RowCount == 3);
                Assert.True(ui.Grid.FilterCriteriaVisable);
                // Closing the panel clears the filter and shows all 5 rows again.
                Call(ui.Grid, "btnClosed_Click", null, EventArgs.Empty);
                Assert.Equal(5, ui.View.RowCount);
                Assert.False(ui.Grid.FilterCriteriaVisable);
            }
        }

        [Fact]
        public void ChoosingAnotherDatabaseInTheToolbarListsItsGuides()
        {
            using (TUiHarness ui = Prod())
            {
                // Picking another database in the header relists guides in the same session, here
                // one guide with its own hints.
                All(ui.Header).OfType<LookUpEdit>().Single().EditValue = "SalesDB_QA";
                Listed(ui, 1);
                Assert.Equal("SalesDB_QA", ui.Session.Database);
                Assert.Equal("OPTION (MAXDOP 2)", ui.Session.PlanGuides.Single().Hints);
            }
        }

        [Fact]
        public void ClosingATabDeletesItsEngineSessionAndTheOtherGridComesBack()
        {
            using (TUiHarness ui = Prod())
            {
                // A second session on another server shows one guide. Closing its tab must bring
                // back the first session's five rows.
                ui.OnDialog = f => Connect(f, "SQLDEV02", "ReportDB");
                ui.Header.SessionHeader.btnCreate.PerformClick();
                Listed(ui, 1);
                PGSession closed = ui.Session;
                Assert.Equal("PG_DailySales_Loop", closed.PlanGuides.Single().Name);
                Field<SimpleButton>(ui.Header.SessionHeader, "FBtnClose").PerformClick();
                Listed(ui, 5);
                Assert.Equal("SQLPROD01", ui.Tabs.Cast<XtraTabPage>().Single().Text);
                // The controller still accepts a command for the remaining session but throws for
                // the closed one, so closing the tab also ended its session in the controller.
                Assert.NotNull(ui.Manager.ExecuteInController(TMgrPlanGuideUItoControllerAction.PGModifySession, ui.Session.CloneWithoutJobs()));
                Assert.ThrowsAny<Exception>(() => ui.Manager.ExecuteInController(TMgrPlanGuideUItoControllerAction.PGModifySession, closed));
            }
        }

        [Fact]
        public void LayoutsAreSavedOnCloseLoadedOnStartAndResetDeletesThem()
        {
            // the toolbar's items, in order, with their bounds; the grid's shown columns, in order, with their widths
            Func<ucMgrPlanMainMidUI, string> layout = m => string.Join(" ", All(m).OfType<ToolStrip>().SelectMany(s => s.Items.Cast<ToolStripItem>())
                .Select(i => i.Text + i.Bounds).Concat(Field<GridView>(m.PlanGuidGrid, "grdViewPlanGuide").Columns.Where(c => c.Visible).OrderBy(c => c.VisibleIndex).Select(c => c.FieldName + c.Width)));
            // The layout string covers toolbar captions with bounds and visible grid columns with
            // widths. Comparing strings checks order and size at once.
            using (TUiHarness ui = new TUiHarness())
            {
                ui.Main.ExecuteInUIFromUserControl(TMgrPlanGuideUItoUIAction.BringMidUIToFront, null);
                string designer = layout(ui.Main);
                // Widening Name, hiding Message and moving Refresh to the front give a layout that
                // is clearly different from the designer's.
                ui.View.Columns.Single(c => c.FieldName == "Name").Width = 333;
                ui.View.Columns.Single(c => c.FieldName == "Message").Visible = false;
                DevExpress.XtraBars.Bar bar = Field<DevExpress.XtraBars.Bar>(ui.MainUI, "barMain");
                DevExpress.XtraBars.BarItemLink refresh = bar.ItemLinks.Single(l => l.Item.Caption == "Refresh");
                bar.RemoveLink(refresh);
                // Inserting before the first link after removing it moves Refresh to the front.
                bar.InsertItem(bar.ItemLinks[0], refresh.Item);
                string saved = layout(ui.Main);
                Form window = ui.Window;
                ucManagePlanBaseUserControl manager = null;
                // three close-and-start cycles, then Layout > Reset and a start with the designer's layout
                for (int run = 0; run < 4; run++)
                {
                    window.Close();
                    window.Dispose();
                    // Controller state is reset between windows, so each start loads only what the
                    // previous close saved.
                    TUiHarness.ResetController();
                    window = Program.CreateMainWindow();
                    window.Show();
                    manager = window.Controls.OfType<ucManagePlanBaseUserControl>().Single();
                    ucMgrPlanMainMidUI main = Field<ucMgrPlanMainMidUI>(manager, "ucMain");
                    ui.Pump(() => main.BaseUserControlObj != null);
                    main.ExecuteInUIFromUserControl(TMgrPlanGuideUItoUIAction.BringMidUIToFront, null);
                    ui.Pump(() => layout(main) == (run < 3 ? saved : designer), 3000);
                    if (run == 2)
                    {
                        window.MainMenuStrip.Items.OfType<ToolStripMenuItem>().Single(i => i.Text == "&Layout").DropDownItems[0].PerformClick();
                        Assert.Empty(Directory.GetFiles(SaveLoadLayout.LayoutFolder, "*", SearchOption.AllDirectories));
                    }
                }
                // The last window was made by this test, not by the harness, so it is disposed
                // here.
                window.Dispose();
            }
        }

        [Fact]
        public void ClosingWhileAJobRunsIsRefusedWithAWarningAndWorksOnceItIsDone()
        {
            using (TUiHarness ui = new TUiHarness())
            {
                // 300 guides make Disable All last long enough for the close to happen while the
                // job still runs.
                ui.AddServer("SQLBIG01", 300);
                ui.OpenSession("SQLBIG01", "BigDB");
                Listed(ui, 300);
                List<string> boxes = new List<string>();
                ui.OnDialog = f =>
                {
                    boxes.Add(MessageText(f));
                    f.BeginInvoke(new Action(f.Close));
                    return true;
                };
                Click(ui, "Disable All");
                ui.Window.Close();
                // Closing during the job is refused with exactly one warning, and the window stays
                // open.
                Assert.Equal(new[] { rsString.CloseWhileJobsRun }, boxes);
                Assert.True(ui.Window.Visible);
                Done(ui, () => ui.Session.PlanGuides.All(p => !p.IsEnable));
                // Once all guides are disabled, closing works without another warning and writes
                // the toolbar layout file.
                ui.Window.Close();
                Assert.False(ui.Window.Visible);
                Assert.Single(boxes);
                Assert.True(File.Exists(Path.Combine(SaveLoadLayout.LayoutFolder, "MgrPlanGuideBarMgr.xml")));
            }
        }

        [Fact]
        public void TheProgressBarShowsTheStateOfTheSessionInFront()
        {
            using (TUiHarness ui = new TUiHarness())
            {
                // Two sessions: a small one in front first, then the 300-guide one where the long
                // job runs.
                ui.AddServer("SQLBIG01", 300);
                ui.OpenSession("SQLDEV02", "SalesDB");
                Listed(ui, 1);
                ui.OpenSession("SQLBIG01", "BigDB");
                Listed(ui, 300);
                Func<bool> bar = () => All(ui.Window).OfType<MarqueeProgressBarControl>().Single().Visible;
                Click(ui, "Disable All");
                ui.Pump(() => Field<Control>(All(ui.Window).OfType<ucManagePlanGuideStatusBar>().Single(), "lblStatusBarRightText").Text == "Disabling plan guides...");
                Assert.True(bar());
                // the other session lists its guides again, behind the running job: that is its own state
                ui.Header.SessionHeader.SelectedPage = ui.Tabs[0];
                ui.Pump(() => ui.Session.GroupName == "SQLDEV02");
                // After switching tabs the bar is still visible while the small session relists.
                // Done then waits for both that listing and the job to finish.
                Assert.True(bar());
                Done(ui, () => ui.Session.GroupName == "SQLDEV02");
            }
        }

        [Fact]
        public void PlanGuideSettingsPersistForTheNextRun()
        {
            TParaMgrPG para = TParaMgrPG.Instance;
            // The three settings are saved, so finally can put them back for later tests and runs.
            string prefix = para.PGPrefix, colour = para.DefaultHightlightRGB, filter = para.ShowFilterPanel;
            try
            {
                using (TUiHarness ui = Prod())
                {
                    para.PGPrefix = "Nightly";
                    para.DefaultHightlightRGB = "1,2,3";
                    Click(ui, "Show Filter Panel");
                    // A fresh instance made through the non-public constructor must read back the
                    // persisted values. This proves the settings were stored and not merely kept
                    // in memory.
                    TParaMgrPG next = (TParaMgrPG)Activator.CreateInstance(typeof(TParaMgrPG), true);
                    // The filter panel toggle is stored as "T".
                    Assert.Equal(new[] { "Nightly", "1,2,3", "T" }, new[] { next.PGPrefix, next.DefaultHightlightRGB, next.ShowFilterPanel });
                    // The default backup file name starts with the prefix and a dash.
                    Assert.StartsWith("Nightly-", PlanGuideCommon.DefaultBackUpFileName());
                }
            }
            finally
            {
                (para.PGPrefix, para.DefaultHightlightRGB, para.ShowFilterPanel) = (prefix, colour, filter);
            }
        }
    }
}
