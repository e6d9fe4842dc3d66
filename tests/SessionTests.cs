using System.Linq;
using Quest.Tuning.SQLSvr.PlanGuide;
using Xunit;

namespace PlanGuideManager.Tests
{
    public class SessionTests
    {
        [Fact]
        public void CreateSessionAddsATabAndListsThePlanGuides()
        {
            using (TUiHarness ui = new TUiHarness())
            {
                PGSession session = ui.OpenSession("SQLPROD01", "SalesDB");
                Assert.NotNull(session);
                ui.WaitListed(5);
                Assert.Equal("SQLPROD01", ui.Tabs.Cast<DevExpress.XtraTab.XtraTabPage>().Single().Text);
                Assert.Contains(session.PlanGuides, p => p.Name == "PG_TopProducts_MaxDop" && p.Enable == TPGEnabled.False);
            }
        }
    }
}
