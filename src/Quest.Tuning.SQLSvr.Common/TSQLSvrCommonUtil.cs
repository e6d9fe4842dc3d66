using Quest.Tuning.Common;

namespace Quest.Tuning.SQLSvr.Common
{
    public static class TSQLSvrCommonUtil
    {
        /// <summary>The action of a command, whether it comes with its caller's id or alone.</summary>
        public static T ExtractCommand<T>(object aCommand)
        {
            TCommandWithCallerID command = aCommand as TCommandWithCallerID;
            return (T)(command != null ? command.ActionCommand : aCommand);
        }
    }
}
