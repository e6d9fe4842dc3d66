using System;
using System.IO;
using System.Reflection;
using System.Xml.Linq;
using Quest.Tuning.Common.Business.DebugLog;

namespace Quest.Tuning.Common
{
    /// <summary>An engine that takes command XML and answers with messages; one command at a time.</summary>
    public abstract class TSQLTuningBaseCOMWrapper
    {
        private readonly object FLock = new object();

        /// <summary>The engine's answer to a failure: an Error message (TSqlsvrCommon.IsErrorMessage).</summary>
        public static string ErrorMessage(string aText)
        {
            return new XElement("Error", new XAttribute(TXMLOperator.C_MessageType, TMessageType.Error), aText).ToString(SaveOptions.DisableFormatting);
        }

        /// <summary>Runs the command; aReturnMessage takes each message in order. A failure is answered with an Error message.</summary>
        public void ExecuteCommand(string aCommandXml, Action<string> aReturnMessage)
        {
            lock (FLock)
            {
                try
                {
                    Execute(aCommandXml, aReturnMessage);
                }
                catch (Exception e)
                {
                    TBaseLogMessage.SendLog(LogCategory.Error, "Engine failed: " + e);
                    aReturnMessage(ErrorMessage(e.Message));
                }
            }
        }

        protected abstract void Execute(string aCommandXml, Action<string> aReturnMessage);
    }

    /// <summary>An engine assembly in the program's folder (FPathedEngine names it): its first public type with
    /// ProcessCommand(string, Action&lt;string&gt;), created once.</summary>
    public abstract class TWinSQLTuningBaseCOMWrapper : TSQLTuningBaseCOMWrapper
    {
        protected string FPathedEngine;
        private Action<string, Action<string>> FProcessCommand;

        protected override void Execute(string aCommandXml, Action<string> aReturnMessage)
        {
            if (FProcessCommand == null)
            {
                string file = Path.Combine(AppDomain.CurrentDomain.BaseDirectory,
                    Path.GetFileName(FPathedEngine.Replace('\\', Path.DirectorySeparatorChar)));
                foreach (Type type in Assembly.LoadFrom(file).GetExportedTypes())
                {
                    MethodInfo method = type.GetMethod("ProcessCommand", new[] { typeof(string), typeof(Action<string>) });
                    if (method != null && !type.IsAbstract && type.GetConstructor(Type.EmptyTypes) != null)
                    {
                        FProcessCommand = (Action<string, Action<string>>)Delegate.CreateDelegate(
                            typeof(Action<string, Action<string>>), Activator.CreateInstance(type), method);
                        break;
                    }
                }
                if (FProcessCommand == null)
                {
                    throw new InvalidOperationException(file + " has no engine type with ProcessCommand(string, Action<string>).");
                }
            }
            FProcessCommand(aCommandXml, aReturnMessage);
        }
    }
}
