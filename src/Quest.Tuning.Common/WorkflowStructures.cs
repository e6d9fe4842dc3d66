using System.Collections.Generic;

namespace Quest.Tuning.Common
{
    /// <summary>A statement sent to SQL Lab (SQL rewrite) of another module.</summary>
    public class WFSSQLToLab
    {
        public string ConnectionProfile { get; set; }
        public string SetDatabase { get; set; }
        public string SQLText { get; set; }
    }

    /// <summary>A plan guide sent to Plan Control of another module: its statement, hints and scope.</summary>
    public class WFSSQLTOPlanControl
    {
        public string ConnectionProfile { get; set; }
        public string SetDatabase { get; set; }
        public string SQLText { get; set; }
        public string PGHints { get; set; }
        public string BatchScript { get; set; }
        public string ObjectName { get; set; }
        public string DatabaseObjectName { get; set; }
        public string DatabaseSchemaName { get; set; }
    }

    /// <summary>A controller's answer to whether the program may end now.</summary>
    public class WFSProgramTerminate
    {
        public TMessageLocation MessageFrom { get; set; }
        public string Message { get; set; }
        public bool AllowedToTerminate { get; set; }
    }

    /// <summary>Plan guides that another module asks the manager to open: connection, database and names.</summary>
    public class WFSOpenPGInMgrPGs
    {
        public string ConnectionProfile { get; set; }
        public string SetDatabase { get; set; }
        public List<string> PlanGuideList { get; set; }
    }
}
