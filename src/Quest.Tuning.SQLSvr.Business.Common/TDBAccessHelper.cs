namespace Quest.Tuning.SQLSvr.Business.Common
{
    /// <summary>Access to a SQL Server connection (filled by the connection layer issue).</summary>
    public class TDBAccessHelper
    {
    }
}
