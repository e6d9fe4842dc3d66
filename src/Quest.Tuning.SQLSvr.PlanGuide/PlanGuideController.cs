/*
 * Acts as the one shared controller between the plan guide manager screens and the plan guide
 * engine: it turns UI actions into an XML Command envelope and sends engine replies back to the
 * UI. Short requests go through ProcessUIRequest, which serializes one PGSession, calls
 * ExecuteInEngine, and either throws the first error reply or returns the first parsed session.
 * Longer actions go through ProcessUIRequest_Dispatcher, which queues them with
 * ExecuteInDispatcher. ProcessEngineRequest covers the same set of actions and passes each reply
 * to a per-action ...DisPatchReturn method, which maps Wait, Invalid, Error and Complete messages
 * onto UI actions tagged with the caller's UserControlID. ProcessControllerRequest handles
 * workflow messages from other controllers, and the remaining overrides return fixed defaults or
 * do nothing.
 */
using System;
using System.Collections.Generic;
using System.Xml;
using Quest.Tuning.Common;
using Quest.Tuning.Common.Business;
using Quest.Tuning.Common.Business.DebugLog;
using Quest.Tuning.SQLSvr.Common;
using Quest.Tuning.SQLSvr.Business.Common;

using Quest.Tuning.Preferences;

namespace Quest.Tuning.SQLSvr.PlanGuide
{
    /// <summary>
    /// Controller for the plan guide manager, registered with the base class under
    /// TMessageLocation.PlanGuideCtr. The constructor is private, so the only instance comes from
    /// GetMgrPlanGuideController. It implements the base controller's hooks for UI, dispatcher,
    /// engine and controller-to-controller messages.
    /// </summary>
    class TPlanGuideController : TWinBaseController
    {
        /// <summary>
        /// Name of the root element of every command envelope built by AttachtoXMLCommand.
        /// </summary>
        private const String C_Command = "Command";
        /// <summary>
        /// Attribute on the root element that holds the engine-side command name chosen from the UI
        /// action.
        /// </summary>
        private const String C_CommandName = "Name";
        /// <summary>
        /// Attribute on the root element that identifies the database type; its value is always
        /// C_CommandSQLSvr.
        /// </summary>
        private const String C_CommandType = "Type";
        /// <summary>
        /// Written into the Type attribute of every envelope, whatever the action.
        /// </summary>
        private const String C_CommandSQLSvr = "MSSQL";

        /// <summary>
        /// Holds the single controller instance. It stays null until the first call to
        /// GetMgrPlanGuideController and is never reset in this class.
        /// </summary>
        private static TPlanGuideController FPlanGuideController = null;
        /// <summary>
        /// Passes this controller's message location, the UI execution delegate and the literal 1
        /// to TWinBaseController. Only GetMgrPlanGuideController calls it.
        /// </summary>
        private TPlanGuideController(TExecuteInUI aExecuteInUI)
            : base(TMessageLocation.PlanGuideCtr, aExecuteInUI, 1)
        {
            // Installs TConnectionManager.CheckConnProfile as the connection profile check used by
            // the base class dispatcher before queued work runs.
            this.SetDispatcherProfileCheckDelegate(new TDispatcherOraProfileCheckDelegate(Quest.Tuning.SQLSvr.ConnectionPoolWrapper.TConnectionManager.CheckConnProfile));
        }


        /// <summary>
        /// Builds the XML string sent to the engine. It creates a Command root with a Name
        /// attribute derived from the action and Type="MSSQL", then appends a deep copy of the root
        /// element of aXML. For example, PGDeleteAllPlanGuides with a payload of &lt;A/&gt;
        /// produces &lt;Command Name="PGDeletePlanGuide" Type="MSSQL"&gt;&lt;A
        /// /&gt;&lt;/Command&gt;. An action with no case in the switch, such as
        /// SendPlanGuideFromPGManagerToSQLLab, gets only the Type attribute.
        /// </summary>
        private String AttachtoXMLCommand(Object aCommand, String aXML)
        {
            XmlDocument doc = null;
            XmlNode node = null;
            // An empty payload means no child element: node stays null and the envelope is sent
            // with attributes only.
            if (aXML != "")
            {
                doc = new XmlDocument();
                // Parses the payload only to get its root element. LoadXml throws XmlException on
                // malformed text, and that exception leaves this method before any envelope is
                // built.
                doc.LoadXml(aXML);
                node = doc.DocumentElement;
            }

            // Starts a second, separate document for the envelope. The parsed payload lives in the
            // first document, which is why the ImportNode step below is required.
            doc = new XmlDocument();
            XmlElement root = doc.CreateElement(C_Command);
            doc.AppendChild(root);

            // aCommand must be a bare TMgrPlanGuideUItoControllerAction. ProcessGetXML unwraps
            // TCommandWithCallerID before calling this method, and ProcessUIRequest passes its raw
            // command.
            TMgrPlanGuideUItoControllerAction action = (TMgrPlanGuideUItoControllerAction)aCommand;
            #region switch (action)
            // Several UI actions share one engine command name. The single-item and all-items
            // variants of delete, enable, disable, validate, export and migrate each collapse to
            // one name, and the payload tells the engine which plan guides are targeted.
            switch (action)
            {
                case TMgrPlanGuideUItoControllerAction.PGNewSession:
                    root.SetAttribute(C_CommandName, "PGNewSession");
                    break;
                // Both delete variants send "PGDeletePlanGuide", so the difference between one
                // guide and all guides travels only in the serialized PGSessions payload.
                case TMgrPlanGuideUItoControllerAction.PGDeletePlanGuide:
                case TMgrPlanGuideUItoControllerAction.PGDeleteAllPlanGuides:
                    root.SetAttribute(C_CommandName, "PGDeletePlanGuide");
                    break;
                case TMgrPlanGuideUItoControllerAction.PGDeleteSession:
                    root.SetAttribute(C_CommandName, "PGDeleteSession");
                    break;
                case TMgrPlanGuideUItoControllerAction.PGEnablePlanGuide:
                case TMgrPlanGuideUItoControllerAction.PGEnableAllPlanGuides:
                    root.SetAttribute(C_CommandName, "PGEnablePlanGuide");
                    break;
                case TMgrPlanGuideUItoControllerAction.PGDisablePlanGuide:
                case TMgrPlanGuideUItoControllerAction.PGDisableAllPlanGuides:
                    root.SetAttribute(C_CommandName, "PGDisablePlanGuide");
                    break;
                case TMgrPlanGuideUItoControllerAction.PGGetPlanGuideDetails:
                    root.SetAttribute(C_CommandName, "PGGetPlanGuideDetails");
                    break;
                case TMgrPlanGuideUItoControllerAction.PGListPlanGuides:
                    root.SetAttribute(C_CommandName, "PGListPlanGuides");
                    break;
                case TMgrPlanGuideUItoControllerAction.PGModifySession:
                    root.SetAttribute(C_CommandName, "PGModifySession");
                    break;
                case TMgrPlanGuideUItoControllerAction.PGValidateAllPlanGuides:
                case TMgrPlanGuideUItoControllerAction.PGValidatePlanGuide:
                    root.SetAttribute(C_CommandName, "PGValidatePlanGuide");
                    break;
                // Export and ExportAll share the engine name "PGExport". The dispatcher path still
                // routes their replies to separate UI actions in ProcessEngineRequest.
                case TMgrPlanGuideUItoControllerAction.PGExportAllPlanGuides:
                case TMgrPlanGuideUItoControllerAction.PGExportPlanGuide:
                    root.SetAttribute(C_CommandName, "PGExport");
                    break;
                case TMgrPlanGuideUItoControllerAction.PGImportPlanGuide:
                    root.SetAttribute(C_CommandName, "PGImport");
                    break;
                case TMgrPlanGuideUItoControllerAction.PGMigratePlanGuide:
                case TMgrPlanGuideUItoControllerAction.PGMigrateAllPlanGuide:
                    root.SetAttribute(C_CommandName, "PGMigrate");
                    break;
                // The engine-side name here is spelled "PGGetPlanGuideObjDLLScript" and does not
                // match the enum member name, so keep this string in step with the engine if
                // either side changes.
                case TMgrPlanGuideUItoControllerAction.PGGetPlanGuideDLLScript:
                    root.SetAttribute(C_CommandName, "PGGetPlanGuideObjDLLScript");
                    break;
            }
            #endregion
            // Set after Name, so in the output Name comes before Type.
            root.SetAttribute(C_CommandType, C_CommandSQLSvr);
            if (node != null)
            {
                // XmlNode.AppendChild throws ArgumentException for a node owned by another
                // XmlDocument, so the payload root is first imported, with deep copy set to true
                // so its whole subtree comes along.
                root.AppendChild(doc.ImportNode(node, true));
            }
            // Returns the envelope as a string with no XML declaration, because none was added to
            // doc.
            return doc.OuterXml;
        }

        /// <summary>
        /// Supplies the engine list for this controller: a one-element array holding whatever
        /// TPGEng.getPGEng() returns.
        /// </summary>
        public override TSQLTuningBaseCOMWrapper[] ProcessCreateActualCOM()
        {
            return new TSQLTuningBaseCOMWrapper[] { TPGEng.getPGEng() };
        }

        /// <summary>
        /// Lazily creates and returns the single controller. Only the first call's aExecuteInUI
        /// reaches the constructor; later calls return the existing instance and ignore the
        /// argument they pass.
        /// </summary>
        public static TPlanGuideController GetMgrPlanGuideController(TExecuteInUI aExecuteInUI)
        {
            // Checks and assigns without a lock, so the instance is only created once if the first
            // calls do not overlap.
            if (FPlanGuideController == null) FPlanGuideController = new TPlanGuideController(aExecuteInUI);
            return FPlanGuideController;
        }

        /// <summary>
        /// Hands a plan guide to the SQL rewrite workflow. It sends the struct to the workflow
        /// controller as OptimizeSQL_SQLRewrite_UI via ExecuteInControllerImmediately and does not
        /// wait for or use a reply here.
        /// </summary>
        private void OptimizeSQLinSQLab(WFSSQLToLab aWFStruct)
        {
            this.ExecuteInControllerImmediately(TMessageLocation.WorkFlowController, WorkflowControllerCommandType.OptimizeSQL_SQLRewrite_UI, aWFStruct);
        }

        /// <summary>
        /// Same hand-off as OptimizeSQLinSQLab, but sends OptimizeSQL_PlanControl_UI with a
        /// WFSSQLTOPlanControl struct to the workflow controller.
        /// </summary>
        private void OptimizeSQLinPlanControl(WFSSQLTOPlanControl aWFStruct)
        {
            this.ExecuteInControllerImmediately(TMessageLocation.WorkFlowController, WorkflowControllerCommandType.OptimizeSQL_PlanControl_UI, aWFStruct);
        }

        /// <summary>
        /// Returns null for every command and message, so this controller gives no result on the
        /// dispatcher link-up path.
        /// </summary>
        public override Object ProcessUIRequest_DispatcherLinkup(Object aCommand, Object aMessage)
        {
            return null;
        }
        /// <summary>
        /// Runs a short plan guide action and waits for the engine. aCommand must be a bare
        /// TMgrPlanGuideUItoControllerAction and aMessage a single PGSession. The method throws the
        /// first error found in the replies. Otherwise it returns the first session parsed from
        /// them for the five actions listed in the switch below, and null for all others.
        /// </summary>
        public override Object ProcessUIRequest(Object aCommand, Object aMessage)
        {
            TMgrPlanGuideUItoControllerAction action = (TMgrPlanGuideUItoControllerAction)aCommand;
            TBaseLogMessage.SendLog(LogCategory.InfoAnalysis, "ProcessUIRequest -- aCommand = " + action.ToString());
            List<String> lstRtn = null;

            // Wraps the one PGSession in a PGSessions so the same ToXML(action) serializer used on
            // the dispatcher path builds the payload. The payload is then placed inside the
            // Command envelope.
            String planGuideXML = new PGSessions((PGSession)aMessage).ToXML(action);
            String commandXML = AttachtoXMLCommand(aCommand, planGuideXML);

            // Sends the envelope to the engine and gets back a list of reply strings. aMessage is
            // passed as well, for the base class's use.
            lstRtn = this.ExecuteInEngine(action, aMessage, commandXML);
            // No replies means no result: callers get null without any parsing.
            if (lstRtn.Count <= 0) return null;

            // Every reply is checked before any is parsed. If the second of three replies is an
            // error, its exception is thrown and the first reply is dropped as well.
            foreach (String vLstRtnItem in lstRtn)
            {
                Exception result_exception = TSqlsvrCommon.IsErrorMessage(vLstRtnItem);
                if (result_exception != null) throw result_exception;
            }
            // Parses all replies together into one PGSessions collection.
            PGSessions msg = new PGSessions(lstRtn);
            // Only session management, plan guide details and DLL script return data to the
            // caller. Every other action falls through to null even when replies were parsed.
            switch (action)
            {
                case TMgrPlanGuideUItoControllerAction.PGNewSession:
                case TMgrPlanGuideUItoControllerAction.PGDeleteSession:
                case TMgrPlanGuideUItoControllerAction.PGModifySession: 
                case TMgrPlanGuideUItoControllerAction.PGGetPlanGuideDetails:
                case TMgrPlanGuideUItoControllerAction.PGGetPlanGuideDLLScript:
                    // Returns the first parsed session and ignores any further ones. If parsing
                    // produced no sessions, the method returns null.
                    if (msg.PGSessionList.Count > 0)
                        return msg.PGSessionList[0];
                    break;
            }
            return null;
        }
        /// <summary>
        /// Starts longer actions asynchronously. aCommand is a TCommandWithCallerID, whose
        /// UserControlID later routes each reply back to the requesting UI control. aMessage is a
        /// PGSessions for the plan guide actions and a workflow struct for the two hand-off
        /// actions. The method always returns null; results reach the UI through the
        /// ...DisPatchReturn methods.
        /// </summary>
        public override Object ProcessUIRequest_Dispatcher(Object aCommand, Object aMessage)
        {
            // Unwraps the action from the caller-ID wrapper. Passing a bare enum here throws
            // InvalidCastException.
            TMgrPlanGuideUItoControllerAction action = (TMgrPlanGuideUItoControllerAction)(((TCommandWithCallerID)aCommand).ActionCommand);
            TBaseLogMessage.SendLog(LogCategory.InfoAnalysis, "ProcessUIRequest_Dispatcher -- aCommand = " + action.ToString());

            // Each plan guide case queues one dispatcher job through its helper method. Actions
            // without a case here, such as the session actions, are ignored on this path.
            switch (action)
            {
                case TMgrPlanGuideUItoControllerAction.PGListPlanGuides:
                    this.PGGetPlanGuideListDispatch(aCommand, (PGSessions)aMessage);
                    break;
                case TMgrPlanGuideUItoControllerAction.PGValidateAllPlanGuides:
                case TMgrPlanGuideUItoControllerAction.PGValidatePlanGuide:
                    this.PGValidatePlanGuideDispatch(aCommand, (PGSessions)aMessage);
                    break;
                case TMgrPlanGuideUItoControllerAction.PGImportPlanGuide:
                    this.PGImportPlanGuide(aCommand, (PGSessions)aMessage);
                    break;
                // For migrate and the two workflow hand-offs, ProcessUsageStatisticsCollection
                // runs before the work is queued or handed off, using the same wrapped command.
                case TMgrPlanGuideUItoControllerAction.PGMigrateAllPlanGuide:
                    this.ProcessUsageStatisticsCollection(aCommand, aMessage);
                    this.PGMigrateAllPlanGuide(aCommand, (PGSessions)aMessage);
                    break;
                case TMgrPlanGuideUItoControllerAction.PGMigratePlanGuide:
                    this.ProcessUsageStatisticsCollection(aCommand, aMessage);

                    this.PGMigratePlanGuide(aCommand, (PGSessions)aMessage);
                    break;
                case TMgrPlanGuideUItoControllerAction.PGExportAllPlanGuides:
                    this.PGExportAllPlanGuide(aCommand, (PGSessions)aMessage);
                    break;
                case TMgrPlanGuideUItoControllerAction.PGExportPlanGuide:
                    this.PGExportPlanGuide(aCommand, (PGSessions)aMessage);
                    break;
                case TMgrPlanGuideUItoControllerAction.PGDeletePlanGuide:
                case TMgrPlanGuideUItoControllerAction.PGDeleteAllPlanGuides:
                    this.PGDeletePlanGuide(aCommand, (PGSessions)aMessage);
                    break;
                // These two cases go to the workflow controller rather than the dispatcher.
                // aMessage must then be WFSSQLToLab or WFSSQLTOPlanControl instead of PGSessions.
                case TMgrPlanGuideUItoControllerAction.SendPlanGuideFromPGManagerToSQLLab:
                    this.ProcessUsageStatisticsCollection(aCommand, aMessage);
                    OptimizeSQLinSQLab((WFSSQLToLab)aMessage);
                    break;
                case TMgrPlanGuideUItoControllerAction.SendPlanGuideFromPGManagerToPlanControl:
                    this.ProcessUsageStatisticsCollection(aCommand, aMessage);
                    OptimizeSQLinPlanControl((WFSSQLTOPlanControl)aMessage);
                    break;

                case TMgrPlanGuideUItoControllerAction.PGEnablePlanGuide:
                case TMgrPlanGuideUItoControllerAction.PGEnableAllPlanGuides:
                    this.PGEnablePlanGuide(aCommand, (PGSessions)aMessage);
                    break;
                case TMgrPlanGuideUItoControllerAction.PGDisablePlanGuide:
                case TMgrPlanGuideUItoControllerAction.PGDisableAllPlanGuides:
                    this.PGDisablePlanGuide(aCommand, (PGSessions)aMessage);
                    break;
            }
            // Nothing is returned to the UI synchronously, whichever case ran.
            return null;
        }

        /// <summary>
        /// Handles messages from other controllers. aCommand must be a
        /// WorkflowControllerCommandType. Only the termination query and the plan guide workflow
        /// return a value; every other case returns null.
        /// </summary>
        public override Object ProcessControllerRequest(Object aCommand, Object aMessage)
        {
            WorkflowControllerCommandType cmd = (WorkflowControllerCommandType)aCommand;
            switch (cmd)
            {
                // When the SQL rewrite workflow starts from SQL tuning, this controller tells its
                // own UI to close everything with CloseAll_Request.
                case WorkflowControllerCommandType.OptimizeSQL_SQLRewrite_SQLTuning:
                    this.ExecuteInUI(TMgrPlanGuideControllerAction.CloseAll_Request, null);
                    break;
                case WorkflowControllerCommandType.QueryTuningSrv_AllowKillRequested:
                    // Answers a shutdown query. Termination is allowed only when the base
                    // controller reports no job in progress, so a queued or running dispatcher job
                    // blocks it.
                    return new WFSProgramTerminate()
                    {
                        MessageFrom = TMessageLocation.PlanGuideCtr,
                        Message = "",
                        AllowedToTerminate = !this.IsAnyJobInProcessing_BaseController
                    };
                case WorkflowControllerCommandType.QueryTuningSrv_KeepMachineAwake:
                    // Forwards the request to the engine with aMessage used directly as the
                    // command XML. aMessage must be a string, or the cast throws, and the engine
                    // replies are not used.
                    this.ExecuteInEngine(cmd, aMessage, (string)aMessage);
                    break;
                case WorkflowControllerCommandType.DBInfoAnalysisFromController:
                    // Asks the UI controller to bring this module's tab forward. No message is
                    // sent with the request.
                    this.ExecuteInControllerImmediately(TMessageLocation.UIController, UIControllerCommandType.Controller_To_UI_UpdateActiveTab, null);
                    break;
                case WorkflowControllerCommandType.SQLT_ManagePlanGuide:
                    // Brings the tab forward first, so the session tab is visible before the UI is
                    // asked to act.
                    this.ExecuteInControllerImmediately(TMessageLocation.UIController, UIControllerCommandType.Controller_To_UI_UpdateActiveTab, null);
                    WFSOpenPGInMgrPGs wfs = (WFSOpenPGInMgrPGs)aMessage;
                    // Asks the session tab to create a new session and then load the plan guide
                    // detail described by the WFSOpenPGInMgrPGs struct. Whatever the UI returns
                    // becomes this method's result.
                    return base.ExecuteInUI(new TCommandWithCallerID(TMgrPlanGuideControllerAction.PGWorkflowCreateNewSessionAndThenGetPGDetail, TMgrPlanGuideMidUIs.MgrPlanGuideSessionTab), wfs);
            }
            return null;
        }

        /// <summary>
        /// Broadcasts are ignored: returns null for every command.
        /// </summary>
        public override Object ProcessBroadcastRequest(Object aCommand, Object aMessage)
        {
            return null;
        }
        /// <summary>
        /// Builds the engine XML for a dispatcher job. It unwraps the action from
        /// TCommandWithCallerID, serializes the PGSessions message for that action, and wraps the
        /// result in the same Command envelope that ProcessUIRequest uses.
        /// </summary>
        public override String ProcessGetXML(Object aCommand, object aMessage, TGetXMLType aGetXMLType)
        {
            TMgrPlanGuideUItoControllerAction action = (TMgrPlanGuideUItoControllerAction)((TCommandWithCallerID)aCommand).ActionCommand;
            return AttachtoXMLCommand(action, ((PGSessions)aMessage).ToXML(action));
        }
        /// <summary>
        /// Receives engine replies for dispatcher jobs and passes each one to the DisPatchReturn
        /// method for its action. aMessageSend is the PGSessions that was sent, and it is echoed
        /// back to the UI for status messages. The switch covers the same plan guide actions that
        /// ProcessUIRequest_Dispatcher queues.
        /// </summary>
        public override String ProcessEngineRequest(Object aCommand, Object aMessageSend, String aMessageReturn)
        {
            TCommandWithCallerID cwc = (TCommandWithCallerID)aCommand;
            TMgrPlanGuideUItoControllerAction action = (TMgrPlanGuideUItoControllerAction)(cwc.ActionCommand);
            switch (action)
            {
                case TMgrPlanGuideUItoControllerAction.PGListPlanGuides:
                    this.PGGetPlanGuideListDispatchReturn(aCommand, (PGSessions)aMessageSend, aMessageReturn);
                    break;
                case TMgrPlanGuideUItoControllerAction.PGValidateAllPlanGuides:
                case TMgrPlanGuideUItoControllerAction.PGValidatePlanGuide:
                    this.PGValidatePlanGuideDisPatchReturn(aCommand, (PGSessions)aMessageSend, aMessageReturn);
                    break;
                case TMgrPlanGuideUItoControllerAction.PGImportPlanGuide:
                    this.PGImportPlanGuideDisPatchReturn(aCommand, (PGSessions)aMessageSend, aMessageReturn);
                    break;
                case TMgrPlanGuideUItoControllerAction.PGMigrateAllPlanGuide:
                    this.PGMigrateAllPlanGuideDisPatchReturn(aCommand, (PGSessions)aMessageSend, aMessageReturn);
                    break;
                case TMgrPlanGuideUItoControllerAction.PGMigratePlanGuide:
                    this.PGMigratePlanGuideDisPatchReturn(aCommand, (PGSessions)aMessageSend, aMessageReturn);
                    break;
                case TMgrPlanGuideUItoControllerAction.PGExportAllPlanGuides:
                    this.PGExportAllPlanGuideDisPatchReturn(aCommand, (PGSessions)aMessageSend, aMessageReturn);
                    break;
                case TMgrPlanGuideUItoControllerAction.PGExportPlanGuide:
                    this.PGExportPlanGuideDisPatchReturn(aCommand, (PGSessions)aMessageSend, aMessageReturn);
                    break;
                case TMgrPlanGuideUItoControllerAction.PGDeletePlanGuide:
                case TMgrPlanGuideUItoControllerAction.PGDeleteAllPlanGuides:
                    this.PGDeletePlanGuideDisPatchReturn(aCommand, (PGSessions)aMessageSend, aMessageReturn);
                    break;

                case TMgrPlanGuideUItoControllerAction.PGEnablePlanGuide:
                case TMgrPlanGuideUItoControllerAction.PGEnableAllPlanGuides:
                    this.PGEnablePlanGuideDisPatchReturn(aCommand, (PGSessions)aMessageSend, aMessageReturn);
                    break;
                case TMgrPlanGuideUItoControllerAction.PGDisablePlanGuide:
                case TMgrPlanGuideUItoControllerAction.PGDisableAllPlanGuides:
                    this.PGDisablePlanGuideDisPatchReturn(aCommand, (PGSessions)aMessageSend, aMessageReturn);
                    break;
            }
            // Returns the reply text unchanged, whether or not an action matched.
            return aMessageReturn;
        }
        /// <summary>
        /// Ignores aXML and only asks the UI controller to refresh the active tab.
        /// </summary>
        public override void ProcessUpdateActiveTab(String aXML)
        {
            this.ExecuteInControllerImmediately(TMessageLocation.UIController, UIControllerCommandType.Controller_To_UI_UpdateActiveTab, null);
        }

        /// <summary>
        /// Both out parameters are set to null for every command. C# requires out parameters to be
        /// assigned before return, so no pre-processing command or message is ever produced here.
        /// </summary>
        public override void ProcessGetPreProcInfo(Object aCommand, Object aMessage,
            out Object aPreCommand, out Object aPreMessage)
        {
            aPreCommand = null;
            aPreMessage = null;
        }

        /// <summary>
        /// Sets both ref arguments to null for every call, whatever aXMLReturn or DispatcherAction
        /// hold. After this runs, the base class sees neither the original command nor the message.
        /// </summary>
        public override void ProcessOnCompleteHandle(ref object aCommand, ref object aMessage,
            string aXMLReturn, TActionInDispatcher DispatcherAction)
        {
            aCommand = null;
            aMessage = null;
        }

        /// <summary>
        /// Takes no action for every call, as do the pause, progress and abort handlers that follow
        /// it.
        /// </summary>
        public override void ProcessHandlePrePrcess(Object aCommand, Object aMessage, Object aMsgRtn)
        {
        }

        public override void ProcessPauseRequest(Object aCommand, Object aMessage, Object aDispatcherList)
        {
        }

        public override void ProcessOnProgressHandle(object aCommand, object aMessage, string aXMLReturn, TActionInDispatcher DispatcherAction)
        {
        }

        public override void ProcessAbortHandle(object aDispatcherList)
        {
        }
        public override void ProcessAbortRequest(object aCommand, object aMessage, object aDispatcherList)
        {
        }

        /// <summary>
        /// Returns 0 for every command and context.
        /// </summary>
        public override int ProcessGetDispatcherQueue(object aCommand, object aContext)
        {
            return 0;
        }
        /// <summary>
        /// Returns 0 for every command, whatever engine list is passed.
        /// </summary>
        public override int ProcessGetEngineQueue(object aCommand, TSQLTuningBaseCOMWrapper[] aEngineList)
        {
            return 0;
        }


        /// <summary>
        /// Queues one dispatcher job that lists plan guides. The three parallel one-element arrays
        /// give a single job: an empty action string, the wrapped command and the PGSessions group.
        /// The last argument is false. All ten helpers below have this same body and differ only in
        /// the action carried inside aCommand.
        /// </summary>
        private void PGGetPlanGuideListDispatch(Object aCommand, PGSessions aGroup)
        {
            String[] action = { "" };
            Object[] commands = { aCommand };
            this.ExecuteInDispatcher(action, commands, new object[] { aGroup }, false);
        }
        /// <summary>
        /// Serves both validate variants. Whether one guide or all are validated depends only on
        /// the wrapped action and the group contents.
        /// </summary>
        private void PGValidatePlanGuideDispatch(Object aCommand, PGSessions aGroup)
        {
            String[] action = { "" };
            Object[] commands = { aCommand };
            this.ExecuteInDispatcher(action, commands, new object[] { aGroup }, false);
        }
        /// <summary>
        /// Queues a single-guide export. Its reply goes to PGExportPlanGuideDisPatchReturn, not to
        /// the export-all handler.
        /// </summary>
        private void PGExportPlanGuide(Object aCommand, PGSessions aGroup)
        {
            String[] action = { "" };
            Object[] commands = { aCommand };
            this.ExecuteInDispatcher(action, commands, new object[] { aGroup }, false);
        }
        /// <summary>
        /// Serves both disable variants with one dispatcher job.
        /// </summary>
        private void PGDisablePlanGuide(Object aCommand, PGSessions aGroup)
        {
            String[] action = { "" };
            Object[] commands = { aCommand };
            this.ExecuteInDispatcher(action, commands, new object[] { aGroup }, false);
        }
        /// <summary>
        /// Serves both enable variants with one dispatcher job.
        /// </summary>
        private void PGEnablePlanGuide(Object aCommand, PGSessions aGroup)
        {
            String[] action = { "" };
            Object[] commands = { aCommand };
            this.ExecuteInDispatcher(action, commands, new object[] { aGroup }, false);
        }
        /// <summary>
        /// Serves both delete variants with one dispatcher job; the group decides which plan guides
        /// are removed.
        /// </summary>
        private void PGDeletePlanGuide(Object aCommand, PGSessions aGroup)
        {
            String[] action = { "" };
            Object[] commands = { aCommand };
            this.ExecuteInDispatcher(action, commands, new object[] { aGroup }, false);
        }
        /// <summary>
        /// Queues export of all plan guides. Replies go to the PGCtrPGExportAllPG_* UI actions.
        /// </summary>
        private void PGExportAllPlanGuide(Object aCommand, PGSessions aGroup)
        {
            String[] action = { "" };
            Object[] commands = { aCommand };
            this.ExecuteInDispatcher(action, commands, new object[] { aGroup }, false);
        }
        /// <summary>
        /// Queues migration of the selected plan guide. Usage statistics have already been recorded
        /// by the caller.
        /// </summary>
        private void PGMigratePlanGuide(Object aCommand, PGSessions aGroup)
        {
            String[] action = { "" };
            Object[] commands = { aCommand };
            this.ExecuteInDispatcher(action, commands, new object[] { aGroup }, false);
        }
        /// <summary>
        /// Queues migration of all plan guides. Replies go to the PGCtrPGMigrateAllPG_* UI actions.
        /// </summary>
        private void PGMigrateAllPlanGuide(Object aCommand, PGSessions aGroup)
        {
            String[] action = { "" };
            Object[] commands = { aCommand };
            this.ExecuteInDispatcher(action, commands, new object[] { aGroup }, false);
        }
        /// <summary>
        /// Queues an import. The group carries what the serializer needs for PGImport.
        /// </summary>
        private void PGImportPlanGuide(Object aCommand, PGSessions aGroup)
        {
            String[] action = { "" };
            Object[] commands = { aCommand };
            this.ExecuteInDispatcher(action, commands, new object[] { aGroup }, false);
        }

        /// <summary>
        /// Turns one list reply into a UI action for the requesting control. Wait, Invalid and
        /// Complete echo back the group that was sent. An Error-typed message counts as a failure
        /// only if IsErrorMessage returns an exception; otherwise it is parsed as a PGSession and
        /// sent as content. A message type not covered by the switch sends nothing. All nine other
        /// DisPatchReturn methods follow this same pattern with their own action names.
        /// </summary>
        private void PGGetPlanGuideListDispatchReturn(Object aCommand, PGSessions aGroupSent, String aXMLreturn)
        {
            Exception result;
            // Classifies the reply by its message type, read from the XML itself by
            // TXMLOperator.getMessageType.
            TMessageType vMessageType = TXMLOperator.getMessageType(aXMLreturn);

            switch (vMessageType)
            {
                case TMessageType.Wait:
                    // Status messages forward aGroupSent, not the reply, so the UI can match the
                    // status to the plan guides it asked about.
                    this.ExecuteInUI(new TCommandWithCallerID(
                        TMgrPlanGuideControllerAction.PGCtrGetPGList_Wait,
                        ((TCommandWithCallerID)aCommand).UserControlID),
                        aGroupSent);
                    break;
                case TMessageType.Invalid:
                    this.ExecuteInUI(new TCommandWithCallerID(
                        TMgrPlanGuideControllerAction.PGCtrGetPGList_Invalid,
                        ((TCommandWithCallerID)aCommand).UserControlID),
                        aGroupSent);
                    break;
                case TMessageType.Error:
                    // Replies typed Error can still carry list data. The exception only decides
                    // the branch: it is neither thrown nor passed on, and the UI receives the
                    // original group.
                    result = TSqlsvrCommon.IsErrorMessage(aXMLreturn);
                    if (result != null)
                    {
                        this.ExecuteInUI(new TCommandWithCallerID(
                            TMgrPlanGuideControllerAction.PGCtrGetPGList_Error,
                            ((TCommandWithCallerID)aCommand).UserControlID),
                            aGroupSent);
                        return;
                    }
                    // A non-failing Error-typed reply is parsed into a single PGSession and sent
                    // as the content for the caller's control.
                    PGSession msg = new PGSession(aXMLreturn);
                    this.ExecuteInUI(new TCommandWithCallerID(
                        TMgrPlanGuideControllerAction.PGCtrGetPGList_Content,
                        ((TCommandWithCallerID)aCommand).UserControlID),
                        msg);
                    break;
                case TMessageType.Complete:
                    // Complete marks the end of the job for this control and again carries the
                    // original group.
                    this.ExecuteInUI(new TCommandWithCallerID(
                        TMgrPlanGuideControllerAction.PGCtrGetPGList_Complete,
                        ((TCommandWithCallerID)aCommand).UserControlID),
                        aGroupSent);
                    break;

            }
        }

        /// <summary>
        /// Handles validate replies for both validate variants with the PGCtrPGValidatePG_*
        /// actions, following the same type mapping as the list handler.
        /// </summary>
        private void PGValidatePlanGuideDisPatchReturn(Object aCommand, PGSessions aGroupSent, String aXMLreturn)
        {
            Exception result;
            TMessageType vMessageType = TXMLOperator.getMessageType(aXMLreturn);

            switch (vMessageType)
            {
                case TMessageType.Wait:
                    this.ExecuteInUI(new TCommandWithCallerID(
                        TMgrPlanGuideControllerAction.PGCtrPGValidatePG_Wait,
                        ((TCommandWithCallerID)aCommand).UserControlID),
                        aGroupSent);
                    break;
                case TMessageType.Invalid:
                    this.ExecuteInUI(new TCommandWithCallerID(
                        TMgrPlanGuideControllerAction.PGCtrPGValidatePG_Invalid,
                        ((TCommandWithCallerID)aCommand).UserControlID),
                        aGroupSent);
                    break;
                case TMessageType.Error:
                    result = TSqlsvrCommon.IsErrorMessage(aXMLreturn);
                    if (result != null)
                    {
                        this.ExecuteInUI(new TCommandWithCallerID(
                            TMgrPlanGuideControllerAction.PGCtrPGValidatePG_Error,
                            ((TCommandWithCallerID)aCommand).UserControlID),
                            aGroupSent);
                        return;
                    }
                    PGSession msg = new PGSession(aXMLreturn);
                    this.ExecuteInUI(new TCommandWithCallerID(
                        TMgrPlanGuideControllerAction.PGCtrPGValidatePG_Content,
                        ((TCommandWithCallerID)aCommand).UserControlID),
                        msg);
                    break;
                case TMessageType.Complete:
                    this.ExecuteInUI(new TCommandWithCallerID(
                        TMgrPlanGuideControllerAction.PGCtrPGValidatePG_Complete,
                        ((TCommandWithCallerID)aCommand).UserControlID),
                        aGroupSent);
                    break;
            }
        }
        /// <summary>
        /// Handles replies for a single-guide export with the PGCtrPGExportPG_* actions. Content is
        /// one PGSession parsed from the reply.
        /// </summary>
        private void PGExportPlanGuideDisPatchReturn(Object aCommand, PGSessions aGroupSent, String aXMLreturn)
        {
            Exception result;
            TMessageType vMessageType = TXMLOperator.getMessageType(aXMLreturn);

            switch (vMessageType)
            {
                case TMessageType.Wait:
                    this.ExecuteInUI(new TCommandWithCallerID(
                        TMgrPlanGuideControllerAction.PGCtrPGExportPG_Wait,
                        ((TCommandWithCallerID)aCommand).UserControlID),
                        aGroupSent);
                    break;
                case TMessageType.Invalid:
                    this.ExecuteInUI(new TCommandWithCallerID(
                        TMgrPlanGuideControllerAction.PGCtrPGExportPG_Invalid,
                        ((TCommandWithCallerID)aCommand).UserControlID),
                        aGroupSent);
                    break;
                case TMessageType.Error:
                    result = TSqlsvrCommon.IsErrorMessage(aXMLreturn);
                    if (result != null)
                    {
                        this.ExecuteInUI(new TCommandWithCallerID(
                            TMgrPlanGuideControllerAction.PGCtrPGExportPG_Error,
                            ((TCommandWithCallerID)aCommand).UserControlID),
                            aGroupSent);
                        return;
                    }
                    PGSession msg = new PGSession(aXMLreturn);
                    this.ExecuteInUI(new TCommandWithCallerID(
                        TMgrPlanGuideControllerAction.PGCtrPGExportPG_Content,
                        ((TCommandWithCallerID)aCommand).UserControlID),
                        msg);
                    break;
                case TMessageType.Complete:
                    this.ExecuteInUI(new TCommandWithCallerID(
                        TMgrPlanGuideControllerAction.PGCtrPGExportPG_Complete,
                        ((TCommandWithCallerID)aCommand).UserControlID),
                        aGroupSent);
                    break;
            }
        }
        /// <summary>
        /// Handles disable replies for both disable variants with the PGCtrPGDisablePG_* actions.
        /// </summary>
        private void PGDisablePlanGuideDisPatchReturn(Object aCommand, PGSessions aGroupSent, String aXMLreturn)
        {
            Exception result;
            TMessageType vMessageType = TXMLOperator.getMessageType(aXMLreturn);

            switch (vMessageType)
            {
                case TMessageType.Wait:
                    this.ExecuteInUI(new TCommandWithCallerID(
                        TMgrPlanGuideControllerAction.PGCtrPGDisablePG_Wait,
                        ((TCommandWithCallerID)aCommand).UserControlID),
                        aGroupSent);
                    break;
                case TMessageType.Invalid:
                    this.ExecuteInUI(new TCommandWithCallerID(
                        TMgrPlanGuideControllerAction.PGCtrPGDisablePG_Invalid,
                        ((TCommandWithCallerID)aCommand).UserControlID),
                        aGroupSent);
                    break;
                case TMessageType.Error:
                    result = TSqlsvrCommon.IsErrorMessage(aXMLreturn);
                    if (result != null)
                    {
                        this.ExecuteInUI(new TCommandWithCallerID(
                            TMgrPlanGuideControllerAction.PGCtrPGDisablePG_Error,
                            ((TCommandWithCallerID)aCommand).UserControlID),
                            aGroupSent);
                        return;
                    }
                    PGSession msg = new PGSession(aXMLreturn);
                    this.ExecuteInUI(new TCommandWithCallerID(
                        TMgrPlanGuideControllerAction.PGCtrPGDisablePG_Content,
                        ((TCommandWithCallerID)aCommand).UserControlID),
                        msg);
                    break;
                case TMessageType.Complete:
                    this.ExecuteInUI(new TCommandWithCallerID(
                        TMgrPlanGuideControllerAction.PGCtrPGDisablePG_Complete,
                        ((TCommandWithCallerID)aCommand).UserControlID),
                        aGroupSent);
                    break;
            }
        }
        /// <summary>
        /// Handles enable replies for both enable variants with the PGCtrPGEnablePG_* actions.
        /// </summary>
        private void PGEnablePlanGuideDisPatchReturn(Object aCommand, PGSessions aGroupSent, String aXMLreturn)
        {
            Exception result;
            TMessageType vMessageType = TXMLOperator.getMessageType(aXMLreturn);

            switch (vMessageType)
            {
                case TMessageType.Wait:
                    this.ExecuteInUI(new TCommandWithCallerID(
                        TMgrPlanGuideControllerAction.PGCtrPGEnablePG_Wait,
                        ((TCommandWithCallerID)aCommand).UserControlID),
                        aGroupSent);
                    break;
                case TMessageType.Invalid:
                    this.ExecuteInUI(new TCommandWithCallerID(
                        TMgrPlanGuideControllerAction.PGCtrPGEnablePG_Invalid,
                        ((TCommandWithCallerID)aCommand).UserControlID),
                        aGroupSent);
                    break;
                case TMessageType.Error:
                    result = TSqlsvrCommon.IsErrorMessage(aXMLreturn);
                    if (result != null)
                    {
                        this.ExecuteInUI(new TCommandWithCallerID(
                            TMgrPlanGuideControllerAction.PGCtrPGEnablePG_Error,
                            ((TCommandWithCallerID)aCommand).UserControlID),
                            aGroupSent);
                        return;
                    }
                    PGSession msg = new PGSession(aXMLreturn);
                    this.ExecuteInUI(new TCommandWithCallerID(
                        TMgrPlanGuideControllerAction.PGCtrPGEnablePG_Content,
                        ((TCommandWithCallerID)aCommand).UserControlID),
                        msg);
                    break;
                case TMessageType.Complete:
                    this.ExecuteInUI(new TCommandWithCallerID(
                        TMgrPlanGuideControllerAction.PGCtrPGEnablePG_Complete,
                        ((TCommandWithCallerID)aCommand).UserControlID),
                        aGroupSent);
                    break;
            }
        }
        /// <summary>
        /// Handles delete replies for both delete variants with the PGCtrPGDeletePG_* actions. On a
        /// failure the UI gets the group it tried to delete.
        /// </summary>
        private void PGDeletePlanGuideDisPatchReturn(Object aCommand, PGSessions aGroupSent, String aXMLreturn)
        {
            Exception result;
            TMessageType vMessageType = TXMLOperator.getMessageType(aXMLreturn);

            switch (vMessageType)
            {
                case TMessageType.Wait:
                    this.ExecuteInUI(new TCommandWithCallerID(
                        TMgrPlanGuideControllerAction.PGCtrPGDeletePG_Wait,
                        ((TCommandWithCallerID)aCommand).UserControlID),
                        aGroupSent);
                    break;
                case TMessageType.Invalid:
                    this.ExecuteInUI(new TCommandWithCallerID(
                        TMgrPlanGuideControllerAction.PGCtrPGDeletePG_Invalid,
                        ((TCommandWithCallerID)aCommand).UserControlID),
                        aGroupSent);
                    break;
                case TMessageType.Error:
                    result = TSqlsvrCommon.IsErrorMessage(aXMLreturn);
                    if (result != null)
                    {
                        this.ExecuteInUI(new TCommandWithCallerID(
                            TMgrPlanGuideControllerAction.PGCtrPGDeletePG_Error,
                            ((TCommandWithCallerID)aCommand).UserControlID),
                            aGroupSent);
                        return;
                    }
                    PGSession msg = new PGSession(aXMLreturn);
                    this.ExecuteInUI(new TCommandWithCallerID(
                        TMgrPlanGuideControllerAction.PGCtrPGDeletePG_Content,
                        ((TCommandWithCallerID)aCommand).UserControlID),
                        msg);
                    break;
                case TMessageType.Complete:
                    this.ExecuteInUI(new TCommandWithCallerID(
                        TMgrPlanGuideControllerAction.PGCtrPGDeletePG_Complete,
                        ((TCommandWithCallerID)aCommand).UserControlID),
                        aGroupSent);
                    break;
            }
        }
        /// <summary>
        /// Handles export-all replies with the PGCtrPGExportAllPG_* actions. The engine command
        /// name is the same as for a single export, so only the wrapped action selects this
        /// handler.
        /// </summary>
        private void PGExportAllPlanGuideDisPatchReturn(Object aCommand, PGSessions aGroupSent, String aXMLreturn)
        {
            Exception result;
            TMessageType vMessageType = TXMLOperator.getMessageType(aXMLreturn);

            switch (vMessageType)
            {
                case TMessageType.Wait:
                    this.ExecuteInUI(new TCommandWithCallerID(
                        TMgrPlanGuideControllerAction.PGCtrPGExportAllPG_Wait,
                        ((TCommandWithCallerID)aCommand).UserControlID),
                        aGroupSent);
                    break;
                case TMessageType.Invalid:
                    this.ExecuteInUI(new TCommandWithCallerID(
                        TMgrPlanGuideControllerAction.PGCtrPGExportAllPG_Invalid,
                        ((TCommandWithCallerID)aCommand).UserControlID),
                        aGroupSent);
                    break;
                case TMessageType.Error:
                    result = TSqlsvrCommon.IsErrorMessage(aXMLreturn);
                    if (result != null)
                    {
                        this.ExecuteInUI(new TCommandWithCallerID(
                            TMgrPlanGuideControllerAction.PGCtrPGExportAllPG_Error,
                            ((TCommandWithCallerID)aCommand).UserControlID),
                            aGroupSent);
                        return;
                    }
                    PGSession msg = new PGSession(aXMLreturn);
                    this.ExecuteInUI(new TCommandWithCallerID(
                        TMgrPlanGuideControllerAction.PGCtrPGExportAllPG_Content,
                        ((TCommandWithCallerID)aCommand).UserControlID),
                        msg);
                    break;
                case TMessageType.Complete:
                    this.ExecuteInUI(new TCommandWithCallerID(
                        TMgrPlanGuideControllerAction.PGCtrPGExportAllPG_Complete,
                        ((TCommandWithCallerID)aCommand).UserControlID),
                        aGroupSent);
                    break;
            }
        }
        /// <summary>
        /// Handles single-guide migrate replies with the PGCtrPGMigratePG_* actions.
        /// </summary>
        private void PGMigratePlanGuideDisPatchReturn(Object aCommand, PGSessions aGroupSent, String aXMLreturn)
        {
            Exception result;
            TMessageType vMessageType = TXMLOperator.getMessageType(aXMLreturn);

            switch (vMessageType)
            {
                case TMessageType.Wait:
                    this.ExecuteInUI(new TCommandWithCallerID(
                        TMgrPlanGuideControllerAction.PGCtrPGMigratePG_Wait,
                        ((TCommandWithCallerID)aCommand).UserControlID),
                        aGroupSent);
                    break;
                case TMessageType.Invalid:
                    this.ExecuteInUI(new TCommandWithCallerID(
                        TMgrPlanGuideControllerAction.PGCtrPGMigratePG_Invalid,
                        ((TCommandWithCallerID)aCommand).UserControlID),
                        aGroupSent);
                    break;
                case TMessageType.Error:
                    result = TSqlsvrCommon.IsErrorMessage(aXMLreturn);
                    if (result != null)
                    {
                        this.ExecuteInUI(new TCommandWithCallerID(
                            TMgrPlanGuideControllerAction.PGCtrPGMigratePG_Error,
                            ((TCommandWithCallerID)aCommand).UserControlID),
                            aGroupSent);
                        return;
                    }
                    PGSession msg = new PGSession(aXMLreturn);
                    this.ExecuteInUI(new TCommandWithCallerID(
                        TMgrPlanGuideControllerAction.PGCtrPGMigratePG_Content,
                        ((TCommandWithCallerID)aCommand).UserControlID),
                        msg);
                    break;
                case TMessageType.Complete:
                    this.ExecuteInUI(new TCommandWithCallerID(
                        TMgrPlanGuideControllerAction.PGCtrPGMigratePG_Complete,
                        ((TCommandWithCallerID)aCommand).UserControlID),
                        aGroupSent);
                    break;
            }
        }
        /// <summary>
        /// Handles migrate-all replies with the PGCtrPGMigrateAllPG_* actions. The engine command
        /// name is shared with single migrate.
        /// </summary>
        private void PGMigrateAllPlanGuideDisPatchReturn(Object aCommand, PGSessions aGroupSent, String aXMLreturn)
        {
            Exception result;
            TMessageType vMessageType = TXMLOperator.getMessageType(aXMLreturn);

            switch (vMessageType)
            {
                case TMessageType.Wait:
                    this.ExecuteInUI(new TCommandWithCallerID(
                        TMgrPlanGuideControllerAction.PGCtrPGMigrateAllPG_Wait,
                        ((TCommandWithCallerID)aCommand).UserControlID),
                        aGroupSent);
                    break;
                case TMessageType.Invalid:
                    this.ExecuteInUI(new TCommandWithCallerID(
                        TMgrPlanGuideControllerAction.PGCtrPGMigrateAllPG_Invalid,
                        ((TCommandWithCallerID)aCommand).UserControlID),
                        aGroupSent);
                    break;
                case TMessageType.Error:
                    result = TSqlsvrCommon.IsErrorMessage(aXMLreturn);
                    if (result != null)
                    {
                        this.ExecuteInUI(new TCommandWithCallerID(
                            TMgrPlanGuideControllerAction.PGCtrPGMigrateAllPG_Error,
                            ((TCommandWithCallerID)aCommand).UserControlID),
                            aGroupSent);
                        return;
                    }
                    PGSession msg = new PGSession(aXMLreturn);
                    this.ExecuteInUI(new TCommandWithCallerID(
                        TMgrPlanGuideControllerAction.PGCtrPGMigrateAllPG_Content,
                        ((TCommandWithCallerID)aCommand).UserControlID),
                        msg);
                    break;
                case TMessageType.Complete:
                    this.ExecuteInUI(new TCommandWithCallerID(
                        TMgrPlanGuideControllerAction.PGCtrPGMigrateAllPG_Complete,
                        ((TCommandWithCallerID)aCommand).UserControlID),
                        aGroupSent);
                    break;
            }
        }
        /// <summary>
        /// Handles import replies with the PGCtrPGImportPG_* actions, following the same Wait,
        /// Invalid, Error and Complete mapping.
        /// </summary>
        private void PGImportPlanGuideDisPatchReturn(Object aCommand, PGSessions aGroupSent, String aXMLreturn)
        {
            Exception result;
            TMessageType vMessageType = TXMLOperator.getMessageType(aXMLreturn);

            switch (vMessageType)
            {
                case TMessageType.Wait:
                    this.ExecuteInUI(new TCommandWithCallerID(
                        TMgrPlanGuideControllerAction.PGCtrPGImportPG_Wait,
                        ((TCommandWithCallerID)aCommand).UserControlID),
                        aGroupSent);
                    break;
                case TMessageType.Invalid:
                    this.ExecuteInUI(new TCommandWithCallerID(
                        TMgrPlanGuideControllerAction.PGCtrPGImportPG_Invalid,
                        ((TCommandWithCallerID)aCommand).UserControlID),
                        aGroupSent);
                    break;
                case TMessageType.Error:
                    result = TSqlsvrCommon.IsErrorMessage(aXMLreturn);
                    if (result != null)
                    {
                        this.ExecuteInUI(new TCommandWithCallerID(
                            TMgrPlanGuideControllerAction.PGCtrPGImportPG_Error,
                            ((TCommandWithCallerID)aCommand).UserControlID),
                            aGroupSent);
                        return;
                    }
                    PGSession msg = new PGSession(aXMLreturn);
                    this.ExecuteInUI(new TCommandWithCallerID(
                        TMgrPlanGuideControllerAction.PGCtrPGImportPG_Content,
                        ((TCommandWithCallerID)aCommand).UserControlID),
                        msg);
                    break;
                case TMessageType.Complete:
                    this.ExecuteInUI(new TCommandWithCallerID(
                        TMgrPlanGuideControllerAction.PGCtrPGImportPG_Complete,
                        ((TCommandWithCallerID)aCommand).UserControlID),
                        aGroupSent);
                    break;
            }
        }
        /// <summary>
        /// Selects which usage counter method to call for an action. The single-item and all-items
        /// variants share one counter. In this file it is called only from
        /// ProcessUIRequest_Dispatcher, where aCommand is a TCommandWithCallerID;
        /// TSQLSvrCommonUtil.ExtractCommand reads the action from it instead of a direct cast.
        /// </summary>
        public override void ProcessUsageStatisticsCollection(Object aCommand, Object aMessage)
        {
            TMgrPlanGuideUItoControllerAction cmd = TSQLSvrCommonUtil.ExtractCommand<TMgrPlanGuideUItoControllerAction>(aCommand);
            switch (cmd)
            {
                case TMgrPlanGuideUItoControllerAction.PGListPlanGuides:
                    UsageStatistics_ManagePlanGuide_ListPlanGuides();
                    UsageStatistics_MajorUse_ManagePlanGuides();
                    break;
                case TMgrPlanGuideUItoControllerAction.PGEnablePlanGuide:
                case TMgrPlanGuideUItoControllerAction.PGEnableAllPlanGuides:
                    UsageStatistics_ManagePlanGuide_EnablePlanGuides();
                    break;
                case TMgrPlanGuideUItoControllerAction.PGDeletePlanGuide:
                case TMgrPlanGuideUItoControllerAction.PGDeleteAllPlanGuides:
                    UsageStatistics_ManagePlanGuide_DeletePlanGuides();
                    break;
                case TMgrPlanGuideUItoControllerAction.PGDisablePlanGuide:
                case TMgrPlanGuideUItoControllerAction.PGDisableAllPlanGuides:
                    UsageStatistics_ManagePlanGuide_DisablePlanGuides();
                    break;
                case TMgrPlanGuideUItoControllerAction.PGValidateAllPlanGuides:
                case TMgrPlanGuideUItoControllerAction.PGValidatePlanGuide:
                    UsageStatistics_ManagePlanGuide_ValidatePlanGuides();
                    break;
                case TMgrPlanGuideUItoControllerAction.PGImportPlanGuide:
                    UsageStatistics_ManagePlanGuide_ImportPlanGuides();
                    break;
                case TMgrPlanGuideUItoControllerAction.PGMigratePlanGuide:
                case TMgrPlanGuideUItoControllerAction.PGMigrateAllPlanGuide:
                    UsageStatistics_ManagePlanGuide_MigratePlanGuides();
                    break;
                case TMgrPlanGuideUItoControllerAction.PGExportAllPlanGuides:
                case TMgrPlanGuideUItoControllerAction.PGExportPlanGuide:
                    UsageStatistics_ManagePlanGuide_ExportPlanGuides();
                    break;
                case TMgrPlanGuideUItoControllerAction.SendPlanGuideFromPGManagerToSQLLab:
                    UsageStatistics_Workflow_ManagePlanGuide_To_SQLRewrite();
                    break;
                case TMgrPlanGuideUItoControllerAction.SendPlanGuideFromPGManagerToPlanControl:
                    UsageStatistics_Workflow_ManagePlanGuide_To_PlanControl();
                    break;

            }
        }


        //  UsageStatistics APIs  
        private void UsageStatistics_MajorUse_ManagePlanGuides()
        {
            
        }
        private void UsageStatistics_Workflow_ManagePlanGuide_To_PlanControl()
        {
            

        }
        private void UsageStatistics_Workflow_ManagePlanGuide_To_SQLRewrite()
        {
            
        }
        private void UsageStatistics_ManagePlanGuide_ExportPlanGuides()
        {
            
        }
        private void UsageStatistics_ManagePlanGuide_MigratePlanGuides()
        {
            
        }
        private void UsageStatistics_ManagePlanGuide_ImportPlanGuides()
        {
            
        }
        private void UsageStatistics_ManagePlanGuide_ValidatePlanGuides()
        {
            
        }
        private void UsageStatistics_ManagePlanGuide_DisablePlanGuides()
        {
           
        }
        private void UsageStatistics_ManagePlanGuide_DeletePlanGuides()
        {
            
        }
        private void UsageStatistics_ManagePlanGuide_EnablePlanGuides()
        {
            
        }
        private void UsageStatistics_ManagePlanGuide_ListPlanGuides()
        {
        }

    }
}
