using System.Windows.Forms;

using Quest.Tuning.SQLSvr.SQLLab;
using Common = Quest.Tuning.SQLSvr.PlanGuide;
using Quest.Tuning.SQLSvr.Business.Common;
using Quest.Tuning.SQLSvr.Business.Common.PerformanceImpact;
using Quest.Tuning.SQLSvr.ConnectionPoolWrapper;

namespace Quest.Tuning.SQLSvr.PlanGuide
{
    public partial class frmOperationPlanGuides : Quest.Tuning.Common.BaseXtraForm
    {
    }
}
