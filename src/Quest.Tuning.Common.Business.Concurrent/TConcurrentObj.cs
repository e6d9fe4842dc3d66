using System.Collections.Generic;

namespace Quest.Tuning.Common.Business.Concurrent
{
    /// <summary>What a concurrency search asks for (see TConcurrentRules; the meanings are those the mid UIs rely on).</summary>
    public enum ConcurrentAction
    {
        /// <summary>May the action start? Only asks: Allow or NotAllow (button states, the progress check, synchronous actions).</summary>
        CA_Action_Start,
        /// <summary>Checks the action before a job is sent and, when every key allows it, registers the job until CA_Release_Query: Allow or NotAllow.</summary>
        CA_Action_Only_Check,
        /// <summary>Releases the job registered for the action on the keys.</summary>
        CA_Release_Query,
        /// <summary>Does a running job keep the action from the keys? Only asks: Pass or SearchDone.</summary>
        MonitorObj_Queue,
        /// <summary>A check at plan guide level that PlanGuideCommon.Concurrent repeats while the guides are being read or written.</summary>
        CanSubmitSearchingByPGLevel
    }

    /// <summary>The answer of a concurrency search, overall and for each searching object.</summary>
    public enum ConcurrentSearchingRtn
    {
        NotHit,
        Allow,
        NotAllow,
        Pass,
        HitWarning,
        HitWarningButUserForceAllow,
        NeedMonitor,
        NotAdded,
        SearchDone,
        PGReadable_HITTING,
        PGWritable_HITTING
    }

    /// <summary>How keys match: the parts compared exactly, a shorter key (a session) matching the longer keys that start with it (its plan guides).</summary>
    public enum TObjectMatchStyle
    {
        ExactMatch
    }

    /// <summary>The running jobs that the status bar counts for a key.</summary>
    public class ConcurrentSummary
    {
    }

    /// <summary>A job on an object: the object's key and the job's actions.</summary>
    public class TConcurrentObj
    {
        public TConcurrentObj(List<string> aKeys, object aAction, object aStatus)
        {
            Keys = aKeys;
            Action = aAction as List<object> ?? new List<object> { aAction };
        }

        public List<string> Keys { get; }

        public List<object> Action { get; }
    }

    /// <summary>A concurrency search for one object and the rules' answer for it.</summary>
    public class TConcurrentSearchingObj
    {
        public TConcurrentSearchingObj(TConcurrentObj aConcurrentObj, ConcurrentAction aConcurrentAction)
        {
            ConcurrentObj = aConcurrentObj;
            ConcurrentAction = aConcurrentAction;
            HitConcurrentRuleRtn = ConcurrentSearchingRtn.NotHit;
        }

        public TConcurrentObj ConcurrentObj { get; }

        public ConcurrentAction ConcurrentAction { get; }

        public ConcurrentSearchingRtn HitConcurrentRuleRtn { get; set; }
    }
}
