using System.Diagnostics;

namespace Quest.Tuning.Common.Business.DebugLog
{
    public enum LogCategory
    {
        InfoAnalysis,
        Error
    }

    /// <summary>The product's debug log: a trace line per message.</summary>
    public static class TBaseLogMessage
    {
        public static void SendLog(LogCategory aCategory, string aMessage)
        {
            Trace.WriteLine(aMessage, aCategory.ToString());
        }
    }
}
