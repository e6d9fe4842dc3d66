/*
 * Exercises the plan-guide controller end to end. One controller is built once for the whole
 * class, with a UI callback that waits on a gate and then queues every message it receives. Each
 * test sends a request and drains that queue up to the action that ends the job. The server data
 * comes from a private temp copy of the sample XML files, and the constructor points
 * TSqlServerFactory at that copy before every test. The second test drives the concurrency rules
 * directly through PlanGuideCommon.Concurrent, without the controller.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading;
using System.Xml.Linq;
using Quest.Tuning.Common;
using Quest.Tuning.Common.Business.Concurrent;
using Quest.Tuning.SQLSvr.PlanGuide;
using SqlServerStandIn;
using Xunit;

namespace PlanGuideManager.Tests
{
    /// <summary>TPlanGuideController with the real engine on a copy of the sample data; a recorder stands for the UI.</summary>
    public class ControllerTests
    {
        /// <summary>
        /// Static, so the copy is made once per test run. Every test in the class reads and writes
        /// the same copy, so a change made by one test is seen by the next.
        /// </summary>
        private static readonly string FData = CopySampleData();
        /// <summary>
        /// Holds the messages the controller sends to the UI, in arrival order. ReceiveUntil takes
        /// them with a timeout, so a test fails instead of hanging when the worker never answers.
        /// </summary>
        private static readonly BlockingCollection<Tuple<TCommandWithCallerID, object>> FReceived = new BlockingCollection<Tuple<TCommandWithCallerID, object>>();
        /// <summary>
        /// Starts set, so the callback passes straight through. If the gate were reset, the
        /// callback would block before queueing, holding the calling thread inside the UI callback.
        /// </summary>
        private static readonly ManualResetEventSlim FGate = new ManualResetEventSlim(true);
        /// <summary>
        /// The callback casts the command to TCommandWithCallerID and returns null as the UI's
        /// reply. It runs on the controller's thread, so messages go into a thread-safe collection.
        /// </summary>
        private static readonly TPlanGuideController FController = NewController((aCommand, aData) =>
        {
            FGate.Wait();
            FReceived.Add(Tuple.Create((TCommandWithCallerID)aCommand, aData));
            return null;
        });

        public ControllerTests()
        {
            // DataFolder is process-wide and the engine tests point it at their own copies, so it
            // is set again before each test of this class.
            TSqlServerFactory.DataFolder = FData;
        }

        private static TPlanGuideController NewController(TExecuteInUI aExecuteInUI)
        {
            // The reset comes before the getter so that the controller it returns is tied to
            // aExecuteInUI and not to an earlier callback.
            TUiHarness.ResetController();
            return TPlanGuideController.GetMgrPlanGuideController(aExecuteInUI);
        }

        private static string CopySampleData()
        {
            // A GUID in the folder name keeps separate runs from sharing or overwriting each
            // other's data.
            string folder = Path.Combine(Path.GetTempPath(), "pgm-controller-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(folder);
            // Only the top-level *.xml files of the build's data folder are copied.
            foreach (string file in Directory.GetFiles(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "data"), "*.xml"))
            {
                File.Copy(file, Path.Combine(folder, Path.GetFileName(file)));
            }
            return folder;
        }

        private static PGSession NewSession()
        {
            var session = new PGSession { ConnectionProfile = "Data Source=SQLPROD01", Database = "SalesDB" };
            // ProcessUIRequest answers synchronously; the object it returns is the opened session
            // that later commands are sent with.
            return (PGSession)FController.ProcessUIRequest(TMgrPlanGuideUItoControllerAction.PGNewSession, session);
        }

        private static void Dispatch(TMgrPlanGuideUItoControllerAction aAction, PGSessions aSessions)
        {
            // The dispatcher returns nothing. The job's messages arrive through the callback,
            // tagged with the MgrPlanGuideMain caller ID given here, and ReceiveUntil checks that
            // tag.
            FController.ProcessUIRequest_Dispatcher(new TCommandWithCallerID(aAction, TMgrPlanGuideMidUIs.MgrPlanGuideMain), aSessions);
        }

        /// <summary>The UI's messages up to and with the one that ends the job.</summary>
        private static List<Tuple<TCommandWithCallerID, object>> ReceiveUntil(TMgrPlanGuideControllerAction aLast)
        {
            var received = new List<Tuple<TCommandWithCallerID, object>>();
            do
            {
                // Waits at most 10000 ms for each message.
                Assert.True(FReceived.TryTake(out Tuple<TCommandWithCallerID, object> message, 10000), "the UI waits for a message");
                Assert.Equal(TMgrPlanGuideMidUIs.MgrPlanGuideMain, message.Item1.UserControlID);
                received.Add(message);
            }
            while (!aLast.Equals(received.Last().Item1.ActionCommand));
            return received;
        }

        private static bool AllowedToTerminate()
        {
            // Asks the controller whether the program may terminate now, and reads the flag from
            // the returned WFSProgramTerminate.
            return ((WFSProgramTerminate)FController.ProcessControllerRequest(WorkflowControllerCommandType.QueryTuningSrv_AllowKillRequested, null)).AllowedToTerminate;
        }

        [Fact]
        public void DispatchedListReachesTheUIInOrder()
        {
            PGSession session = NewSession();
            // The expected count is read straight from the copied file: the PlanGuide elements
            // under SQLPROD01's SalesDB Database element.
            int guides = XDocument.Load(Path.Combine(FData, "SQLPROD01.xml")).Root.Elements("Database")
                .Single(d => (string)d.Attribute("Name") == "SalesDB").Elements("PlanGuide").Count();

            Dispatch(TMgrPlanGuideUItoControllerAction.PGListPlanGuides, new PGSessions(session));
            var received = ReceiveUntil(TMgrPlanGuideControllerAction.PGCtrGetPGList_Complete);

            Assert.Equal(new object[] { TMgrPlanGuideControllerAction.PGCtrGetPGList_Wait, TMgrPlanGuideControllerAction.PGCtrGetPGList_Content, TMgrPlanGuideControllerAction.PGCtrGetPGList_Complete },
                received.Select(m => m.Item1.ActionCommand).ToArray());
            // Index 1 is the Content message, whose data is the session carrying the listed
            // guides.
            Assert.Equal(guides, ((PGSession)received[1].Item2).PlanGuides.Count);

            // A failure on the worker (here: no session to write the command from) reaches the Error action.
            Dispatch(TMgrPlanGuideUItoControllerAction.PGListPlanGuides, new PGSessions((PGSession)null));
            // Single() also shows that the Error is the job's only message, with no Wait before
            // it.
            Assert.Equal(TMgrPlanGuideControllerAction.PGCtrGetPGList_Error, ReceiveUntil(TMgrPlanGuideControllerAction.PGCtrGetPGList_Error).Single().Item1.ActionCommand);
        }

        [Fact]
        public void ARunningJobRefusesTheActionsOfItsRuleOnItsKeysUntilReleased()
        {
            var rules = new TConcurrentRules();
            // Both rules name ListPlanGuides as the action that blocks them: EnablePG and LeaveLab
            // are refused while a list holds the key.
            rules.AddConcurrentRule(TPGProcessing.EnablePG, TPGEnabled.None, new List<object> { TPGProcessing.ListPlanGuides }, new List<object>());
            rules.AddConcurrentRule(TPGProcessing.LeaveLab, TPGEnabled.None, new List<object> { TPGProcessing.ListPlanGuides }, new List<object>());
            TConcurrentManipulation manipulate = rules.ConcurrentManipulation;
            List<string> session = new List<string> { "s1" }, guide = new List<string> { "s1", "pg1" }, otherGuide = new List<string> { "s2", "pg1" };
            ConcurrentSearchingRtn Ask(List<string> aKey, TPGProcessing aAction, ConcurrentAction aConcurrentAction) =>
                PlanGuideCommon.Concurrent(manipulate, aKey, aAction, null, aConcurrentAction);

            // Each of these two checks is matched by one of the two CA_Release_Query calls below;
            // until both are made, EnablePG on a key under s1 is refused.
            Assert.Equal(ConcurrentSearchingRtn.Allow, Ask(session, TPGProcessing.ListPlanGuides, ConcurrentAction.CA_Action_Only_Check));
            Assert.Equal(ConcurrentSearchingRtn.Allow, Ask(session, TPGProcessing.ListPlanGuides, ConcurrentAction.CA_Action_Only_Check));
            // The guide key ["s1","pg1"] falls under the session key held by the lists, so both
            // the start and the check are refused.
            Assert.Equal(ConcurrentSearchingRtn.NotAllow, Ask(guide, TPGProcessing.EnablePG, ConcurrentAction.CA_Action_Start));
            Assert.Equal(ConcurrentSearchingRtn.NotAllow, Ask(guide, TPGProcessing.EnablePG, ConcurrentAction.CA_Action_Only_Check));
            // For LeaveLab, queueing answers SearchDone while a list is held and Pass once none is
            // held.
            Assert.Equal(ConcurrentSearchingRtn.SearchDone, Ask(session, TPGProcessing.LeaveLab, ConcurrentAction.MonitorObj_Queue));
            // otherGuide sits under s2, which no list holds, so it is allowed.
            Assert.Equal(ConcurrentSearchingRtn.Allow, Ask(otherGuide, TPGProcessing.EnablePG, ConcurrentAction.CA_Action_Start));

            Ask(session, TPGProcessing.ListPlanGuides, ConcurrentAction.CA_Release_Query);
            // After one release, one list still holds s1, so the answer is still NotAllow.
            Assert.Equal(ConcurrentSearchingRtn.NotAllow, Ask(guide, TPGProcessing.EnablePG, ConcurrentAction.CA_Action_Start));
            Ask(session, TPGProcessing.ListPlanGuides, ConcurrentAction.CA_Release_Query);
            // This start now registers EnablePG. LeaveLab's rule names only ListPlanGuides, so the
            // queue call below still gets Pass.
            Assert.Equal(ConcurrentSearchingRtn.Allow, Ask(guide, TPGProcessing.EnablePG, ConcurrentAction.CA_Action_Start));
            Assert.Equal(ConcurrentSearchingRtn.Pass, Ask(session, TPGProcessing.LeaveLab, ConcurrentAction.MonitorObj_Queue));
        }
    }
}
