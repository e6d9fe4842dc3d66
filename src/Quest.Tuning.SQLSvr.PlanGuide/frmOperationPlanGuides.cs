using System.Windows.Forms;

using Quest.Tuning.SQLSvr.SQLLab;
using Quest.Tuning.SQLSvr.Business.Common;
using Quest.Tuning.SQLSvr.ConnectionPoolWrapper;

namespace Quest.Tuning.SQLSvr.PlanGuide
{
    public partial class frmOperationPlanGuides : Quest.Tuning.Common.BaseXtraForm
    {
    }
}
