using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using Quest.Tuning.Common.Business.DebugLog;

namespace Quest.Tuning.Common
{
    #region Types of the message flow
    /// <summary>Where a controller or a screen stands; controllers are reached by it.</summary>
    public enum TMessageLocation
    {
        PlanGuideCtr,
        ManagePlanGuide,
        WorkFlowController,
        UIController,
        PlanExp
    }

    /// <summary>The commands that controllers send one another (ProcessControllerRequest).</summary>
    public enum WorkflowControllerCommandType
    {
        OptimizeSQL_SQLRewrite_UI,
        OptimizeSQL_PlanControl_UI,
        OptimizeSQL_SQLRewrite_SQLTuning,
        QueryTuningSrv_AllowKillRequested,
        QueryTuningSrv_KeepMachineAwake,
        DBInfoAnalysisFromController,
        SQLT_ManagePlanGuide
    }

    /// <summary>The commands that the UI controller takes.</summary>
    public enum UIControllerCommandType
    {
        Controller_To_UI_UpdateActiveTab
    }

    /// <summary>What a dispatched job asks ProcessGetXML for.</summary>
    public enum TGetXMLType
    {
        Dispatcher
    }

    /// <summary>The step of a dispatched job that the OnProgress / OnComplete hooks are told of.</summary>
    public enum TActionInDispatcher
    {
        Complete
    }

    /// <summary>Hands a controller's message to the UI.</summary>
    public delegate object TExecuteInUI(object aCommand, object aData);

    /// <summary>Checks a connection profile before the dispatcher uses it.</summary>
    public delegate bool TDispatcherOraProfileCheckDelegate(string aConnectionProfile);

    /// <summary>A command with the id of the user control that the answers go back to.</summary>
    public class TCommandWithCallerID
    {
        public TCommandWithCallerID(object aActionCommand, object aUserControlID)
        {
            ActionCommand = aActionCommand;
            UserControlID = aUserControlID;
        }

        public object ActionCommand { get; }

        public object UserControlID { get; }
    }
    #endregion

    /// <summary>
    /// A module's controller between its UI and its engines. Synchronous commands run in the caller's thread
    /// (ExecuteInEngine); dispatched jobs run on the controller's workers, whose answers reach ProcessEngineRequest in order.
    /// Controllers register under their location, where other controllers reach them (ExecuteInControllerImmediately).
    /// </summary>
    public abstract class TWinBaseController
    {
        #region Fields
        private static readonly Dictionary<TMessageLocation, TWinBaseController> FControllers = new Dictionary<TMessageLocation, TWinBaseController>();
        private readonly TExecuteInUI FExecuteInUI;
        private readonly BlockingCollection<Action>[] FQueues;
        private readonly object FEngineLock = new object();
        private TSQLTuningBaseCOMWrapper[] FEngines;
        private TDispatcherOraProfileCheckDelegate FProfileCheck;
        private int FJobCount;
        #endregion

        #region Constructor
        protected TWinBaseController(TMessageLocation aLocation, TExecuteInUI aExecuteInUI, int aWorkerCount)
        {
            FExecuteInUI = aExecuteInUI;
            lock (FControllers)
            {
                // A later controller at the same location replaces the earlier one; entries are
                // never removed.
                FControllers[aLocation] = this;
            }
            FQueues = new BlockingCollection<Action>[aWorkerCount];
            for (int i = 0; i < aWorkerCount; i++)
            {
                BlockingCollection<Action> queue = FQueues[i] = new BlockingCollection<Action>();
                // There is one thread per queue, running its jobs one at a time in order of Add.
                // Background threads do not keep the process alive.
                new Thread(() => { foreach (Action job in queue.GetConsumingEnumerable()) job(); })
                {
                    IsBackground = true,
                    Name = aLocation + " worker " + i
                }.Start();
            }
        }
        #endregion

        #region Engine and dispatcher
        /// <summary>True while a dispatched job waits or runs.</summary>
        protected bool IsAnyJobInProcessing_BaseController
        {
            get { return Volatile.Read(ref FJobCount) > 0; }
        }

        protected void SetDispatcherProfileCheckDelegate(TDispatcherOraProfileCheckDelegate aProfileCheck)
        {
            FProfileCheck = aProfileCheck;
        }

        /// <summary>Runs the command XML in the engine that ProcessGetEngineQueue chooses; the engine's messages.</summary>
        protected List<string> ExecuteInEngine(object aCommand, object aMessage, string aXml)
        {
            List<string> result = new List<string>();
            // This runs in the caller's thread and returns the messages in the order the engine
            // sent them. Unlike in dispatched jobs, exceptions reach the caller.
            Engine(aCommand).ExecuteCommand(aXml, result.Add);
            return result;
        }

        /// <summary>Queues a job: for each command in turn, its XML (ProcessGetXML) runs in the engine and each message
        /// the engine returns goes to ProcessEngineRequest, in order. A failure reaches ProcessEngineRequest as an Error message.</summary>
        protected void ExecuteInDispatcher(string[] aAction, object[] aCommands, object[] aMessages, bool aFlag)
        {
            // A controller built with aWorkerCount 0 has no queue to take the job.
            if (FQueues.Length == 0)
            {
                throw new InvalidOperationException("The controller has no worker.");
            }
            // The job is counted before queuing, so IsAnyJobInProcessing_BaseController is true
            // from this call until RunJob's finally.
            Interlocked.Increment(ref FJobCount);
            // Only the first command and message choose the queue, so all commands of a job run on
            // one worker in order. For example, -7 with 3 workers gives 7 % 3 = 1. Jobs on one
            // queue run one after another.
            int queueIndex = Math.Abs(ProcessGetDispatcherQueue(aCommands[0], aMessages[0])) % FQueues.Length;
            FQueues[queueIndex].Add(() => RunJob(aCommands, aMessages));
        }

        private void RunJob(object[] aCommands, object[] aMessages)
        {
            try
            {
                for (int i = 0; i < aCommands.Length; i++)
                {
                    RunCommand(aCommands[i], aMessages[i]);
                }
            }
            finally
            {
                // The count is decremented even when a command throws, so it returns to zero.
                Interlocked.Decrement(ref FJobCount);
            }
        }

        /// <summary>The engine's messages are handed on by a second thread, so that the engine never waits for the UI.</summary>
        private void RunCommand(object aCommand, object aMessage)
        {
            using (BlockingCollection<string> messages = new BlockingCollection<string>())
            {
                // The delivery loop blocks on the collection, so it gets its own long-running
                // thread.
                Task delivery = Task.Factory.StartNew(() =>
                {
                    foreach (string message in messages.GetConsumingEnumerable())
                    {
                        Deliver(aCommand, aMessage, message);
                    }
                }, TaskCreationOptions.LongRunning);
                try
                {
                    Engine(aCommand).ExecuteCommand(ProcessGetXML(aCommand, aMessage, TGetXMLType.Dispatcher), messages.Add);
                }
                catch (Exception e)
                {
                    TBaseLogMessage.SendLog(LogCategory.Error, "Dispatched job failed: " + e);
                    // A failure in ProcessGetXML or the engine ends this command only. The Error
                    // message follows any messages already added, and the job goes on with the
                    // next command.
                    messages.Add(TSQLTuningBaseCOMWrapper.ErrorMessage(e.Message));
                }
                // This ends the delivery loop once the queued messages are out; without it, Wait
                // below would never return.
                messages.CompleteAdding();
                // Waiting here ensures every message of one command is handled before the next
                // command's XML runs. It also keeps the collection from being disposed while in
                // use.
                delivery.Wait();
            }
        }

        private void Deliver(object aCommand, object aMessage, string aXml)
        {
            // Exceptions are caught per message so the loop keeps draining. A faulted task would
            // leave messages undelivered and make Wait throw.
            try
            {
                ProcessEngineRequest(aCommand, aMessage, aXml);
            }
            catch (Exception e)
            {
                TBaseLogMessage.SendLog(LogCategory.Error, "ProcessEngineRequest failed: " + e);
            }
        }

        private TSQLTuningBaseCOMWrapper Engine(object aCommand)
        {
            lock (FEngineLock)
            {
                // Engines are created once, on first use, under the lock. A null result is retried
                // on the next call.
                FEngines = FEngines ?? ProcessCreateActualCOM();
            }
            return FEngines[ProcessGetEngineQueue(aCommand, FEngines)];
        }
        #endregion

        #region Other controllers and the UI
        protected object ExecuteInUI(object aCommand, object aData)
        {
            // This returns null when the controller has no UI delegate.
            return FExecuteInUI?.Invoke(aCommand, aData);
        }

        /// <summary>ProcessControllerRequest of the controller registered under the location; null when there is none.</summary>
        public object ExecuteInControllerImmediately(TMessageLocation aLocation, object aCommand, object aMessage)
        {
            TWinBaseController controller;
            lock (FControllers)
            {
                // The lock covers the lookup only; the request runs in the caller's thread outside
                // it.
                FControllers.TryGetValue(aLocation, out controller);
            }
            return controller?.ProcessControllerRequest(aCommand, aMessage);
        }
        #endregion

        #region What a controller defines
        public virtual TSQLTuningBaseCOMWrapper[] ProcessCreateActualCOM() => new TSQLTuningBaseCOMWrapper[0];
        public virtual object ProcessUIRequest(object aCommand, object aMessage) => null;
        public virtual object ProcessUIRequest_Dispatcher(object aCommand, object aMessage) => null;
        public virtual object ProcessUIRequest_DispatcherLinkup(object aCommand, object aMessage) => null;
        public virtual object ProcessControllerRequest(object aCommand, object aMessage) => null;
        public virtual object ProcessBroadcastRequest(object aCommand, object aMessage) => null;
        public virtual string ProcessGetXML(object aCommand, object aMessage, TGetXMLType aGetXMLType) => "";
        public virtual string ProcessEngineRequest(object aCommand, object aMessageSend, string aMessageReturn) => aMessageReturn;
        public virtual int ProcessGetDispatcherQueue(object aCommand, object aContext) => 0;
        public virtual int ProcessGetEngineQueue(object aCommand, TSQLTuningBaseCOMWrapper[] aEngineList) => 0;
        public virtual void ProcessUsageStatisticsCollection(object aCommand, object aMessage) { }
        public virtual void ProcessUpdateActiveTab(string aXML) { }

        // Hooks of the product's dispatcher for chained, paused and aborted jobs; the jobs here are plain, and do not call them.
        public virtual void ProcessGetPreProcInfo(object aCommand, object aMessage, out object aPreCommand, out object aPreMessage)
        {
            aPreCommand = null;
            aPreMessage = null;
        }
        public virtual void ProcessHandlePrePrcess(object aCommand, object aMessage, object aMsgRtn) { }
        public virtual void ProcessOnProgressHandle(object aCommand, object aMessage, string aXMLReturn, TActionInDispatcher DispatcherAction) { }
        public virtual void ProcessOnCompleteHandle(ref object aCommand, ref object aMessage, string aXMLReturn, TActionInDispatcher DispatcherAction) { }
        public virtual void ProcessPauseRequest(object aCommand, object aMessage, object aDispatcherList) { }
        public virtual void ProcessAbortRequest(object aCommand, object aMessage, object aDispatcherList) { }
        public virtual void ProcessAbortHandle(object aDispatcherList) { }
        #endregion
    }
}
