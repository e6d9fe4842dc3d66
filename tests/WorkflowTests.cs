using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Quest.Tuning.Common;
using Quest.Tuning.ProductModules;
using Quest.Tuning.SQLSvr.PlanGuide;
using Xunit;

namespace PlanGuideManager.Tests
{
    /// <summary>The workflow with the other modules (the stand-in the start registers) and the host's requests.</summary>
    public class WorkflowTests
    {
        private static T Registered<T>(TMessageLocation aLocation)
        {
            // The table is a private static dictionary keyed by message location, so an
            // unregistered location throws KeyNotFoundException.
            var controllers = (Dictionary<TMessageLocation, TWinBaseController>)typeof(TWinBaseController)
                .GetField("FControllers", BindingFlags.Static | BindingFlags.NonPublic).GetValue(null);
            return (T)(object)controllers[aLocation];
        }

        private static TProductModulesStandIn Modules => Registered<TProductModulesStandIn>(TMessageLocation.WorkFlowController);

        private static void Call(object aObject, string aMethod)
        {
            // Only non-public instance methods are found, and the null argument array means the
            // handler must take no parameters.
            aObject.GetType().GetMethod(aMethod, BindingFlags.Instance | BindingFlags.NonPublic).Invoke(aObject, null);
        }

        private static void Focus(TUiHarness aUi, string aName)
        {
            // Single fails unless exactly one grid row carries the name, so a duplicate or absent
            // name stops the test here.
            aUi.View.FocusedRowHandle = Enumerable.Range(0, aUi.View.RowCount).Single(i => ((PlanGuide)aUi.View.GetRow(i)).Name == aName);
            // The displayed guide follows the focus through the message loop, so the test waits
            // for it; a null guide counts as not yet there.
            aUi.Pump(() => TUiHarness.Field<PlanGuide>(aUi.MainUI, "CurrentDisplayPlanGuide")?.Name == aName);
        }

        /// <summary>Opens the stand-in's window from the Modules menu, types connection, database and names, and presses its button.</summary>
        private static void OpenFromModule(TUiHarness aUi, string aDatabase, params string[] aNames)
        {
            ((ToolStripMenuItem)aUi.Window.MainMenuStrip.Items[0]).DropDownItems[0].PerformClick();
            TUiHarness.Field<ComboBox>(Modules, "FConnection").Text = TUiHarness.C_Prod;
            TUiHarness.Field<ComboBox>(Modules, "FDatabase").Text = aDatabase;
            TUiHarness.Field<TextBox>(Modules, "FNames").Lines = aNames;
            TUiHarness.All(TUiHarness.Field<Form>(Modules, "FWindow")).OfType<Button>().Single().PerformClick();
        }

        private static bool Click(Form aBox, string aButton)
        {
            // First throws when the dialog has no button with that exact caption; returning true
            // lets the call end an OnDialog condition chain.
            TUiHarness.All(aBox).OfType<Button>().First(b => b.Text == aButton).PerformClick();
            return true;
        }

        /// <summary>
        /// Names are sorted so the assertions do not depend on the grid's row order.
        /// </summary>
        private static string[] Shown(TUiHarness aUi) =>
            Enumerable.Range(0, aUi.View.RowCount).Select(i => ((PlanGuide)aUi.View.GetRow(i)).Name).OrderBy(n => n).ToArray();

        private static string[] Selected(TUiHarness aUi) =>
            aUi.View.GetSelectedRows().Select(i => ((PlanGuide)aUi.View.GetRow(i)).Name).OrderBy(n => n).ToArray();

        [Fact]
        public void OptimizeButtonsSendTheFocusedGuideToSqlLabAndPlanControl()
        {
            using (TUiHarness ui = new TUiHarness())
            {
                ui.OpenSession("SQLPROD01", "SalesDB");
                ui.WaitListed(5);
                Focus(ui, "PG_GetOrders_Recompile");
                Form window = TUiHarness.Field<Form>(Modules, "FWindow");
                TextBox box = TUiHarness.Field<TextBox>(Modules, "FReceived");
                // Line breaks are normalised to bare newlines so the expectations below can be
                // written with them.
                Func<string> received = () => box.Text.Replace("\r\n", "\n");

                Call(ui.MainUI, "sql_QueryText_OnClickOptimizeInSQLabBtn");
                Assert.True(window.Visible);
                Assert.Contains("SQL Lab", received());
                Assert.Contains("Connection: " + ui.Session.ConnectionProfile, received());
                Assert.Contains("Database: SalesDB", received());
                Assert.Contains("WHERE o.CustomerID = @CustomerID ORDER BY o.OrderDate DESC;", received());

                Focus(ui, "PG_Customers_SQL");
                Call(ui.MainUI, "sql_QueryText_OnClickOptimizeInSQLabBaselineBtn");
                Assert.Contains("Plan Control", received());
                Assert.Contains("OPTION (OPTIMIZE FOR UNKNOWN)", received());
                // When the guide has no batch, the expected text is empty, and Contains on an
                // empty string always passes.
                Assert.Contains(TUiHarness.Field<PlanGuide>(ui.MainUI, "CurrentDisplayPlanGuide").ScopeBatch?.Replace("\r\n", "\n") ?? "", received());
                Assert.Contains("FROM dbo.Customers AS c WHERE c.Region = N'West';", received());

                Focus(ui, "PG_GetOrders_Recompile");
                Call(ui.MainUI, "sql_QueryText_OnClickOptimizeInSQLabBaselineBtn");
                Assert.Contains("Scope object:\ndbo.usp_GetOrdersByCustomer", received());
                Assert.Contains("OPTION (RECOMPILE)", received());
            }
        }

        [Fact]
        public void AModuleOpensNamedGuidesInANewSessionThenInTheOpenOneAfterConfirmingTheDatabase()
        {
            using (TUiHarness ui = new TUiHarness())
            {
                OpenFromModule(ui, "SalesDB", "PG_TopProducts_MaxDop", "PG_Customers_SQL");
                // The session loads all five SalesDB guides while the grid shows only the two that
                // were named, so both counts are waited for.
                ui.Pump(() => ui.Session?.PlanGuides.Count == 5 && ui.View.RowCount == 2);
                Assert.Single(ui.Tabs);
                Assert.Equal(new[] { "PG_Customers_SQL", "PG_TopProducts_MaxDop" }, Shown(ui));
                Assert.NotEmpty(Selected(ui));
                Assert.Subset(new HashSet<string>(Shown(ui)), new HashSet<string>(Selected(ui)));

                // Another database of the open connection: the open session is used once the user agrees to change it.
                bool asked = false;
                // The assignment inside the condition evaluates to true, so asked is set only for
                // the confirmation box and the chain goes on to press No.
                ui.OnDialog = f => f.Text == "Confirmation" && (asked = true) && Click(f, "No");
                OpenFromModule(ui, "SalesDB_QA", "PG_Customers_SQL");
                Assert.True(asked);
                Assert.Equal("SalesDB", ui.Session.Database);

                ui.OnDialog = f => f.Text == "Confirmation" && Click(f, "Yes");
                OpenFromModule(ui, "SalesDB_QA", "PG_Customers_SQL");
                // After Yes, the same session switches database, holds the single SalesDB_QA guide
                // and has NextActions cleared.
                ui.Pump(() => ui.Session.Database == "SalesDB_QA" && ui.Session.PlanGuides.Count == 1 && ui.Session.NextActions == null);
                Assert.Single(ui.Tabs);
                // The grid is filtered to the requested name in the grid's own filter syntax.
                Assert.Equal("[Name]Like 'PG_Customers_SQL'", ui.View.ActiveFilterString);
                Assert.Equal(new[] { "PG_Customers_SQL" }, Shown(ui));
            }
        }
    }
}
