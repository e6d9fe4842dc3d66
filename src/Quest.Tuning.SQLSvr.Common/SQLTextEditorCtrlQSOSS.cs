namespace Quest.Tuning.SQLSvr.Common
{
    /// <summary>The SQL Server module's SQL text editor: its callers use only what the common editor has.</summary>
    public class SQLTextEditorCtrlQSOSS : Quest.Tuning.Common.SQLTextEditorCtrl
    {
    }
}
