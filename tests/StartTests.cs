/*
 * Starts the whole window through TUiHarness and checks the first screen: the description page,
 * its plan-guides button and link, the status bar, and the controller callbacks that link the UI
 * to the controller.
 */
using System.Linq;
using DevExpress.XtraEditors;
using Quest.Tuning.SQLSvr.PlanGuide;
using Xunit;

namespace PlanGuideManager.Tests
{
    public class StartTests
    {
        [Fact]
        public void WindowOpensOnTheDescriptionPageWithTheControllerJoined()
        {
            using (TUiHarness ui = new TUiHarness())
            {
                // Single fails the test when the window holds no description page, or more than
                // one, at any depth of nesting.
                ucPlanGuideDesc description = TUiHarness.All(ui.Window).OfType<ucPlanGuideDesc>().Single();
                Assert.True(description.Visible);
                Assert.Contains(TUiHarness.All(description), c => c is SimpleButton && c.Visible && c.Text.Contains("Plan Guides"));
                Assert.Contains(TUiHarness.All(description), c => c is HyperLinkEdit && c.Visible);
                Assert.Contains(TUiHarness.All(ui.Window), c => c is ucManagePlanGuideStatusBar && c.Visible);
                Assert.NotNull(ui.Manager.ExecuteInController);
                Assert.NotNull(ui.Manager.ExecuteInController_Dispatcher);
            }
        }
    }
}
