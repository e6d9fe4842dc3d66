using System.Collections.Generic;

namespace Quest.Tuning.Common.Business.Concurrent
{
    /// <summary>What a concurrency search asks for.</summary>
    public enum ConcurrentAction
    {
        /// <summary>Is the action allowed? Nothing is registered.</summary>
        CA_Action_Only_Check,
        /// <summary>Register the action as running when it is allowed.</summary>
        CA_Action_Start,
        /// <summary>Release the registered action.</summary>
        CA_Release_Query,
        /// <summary>Is any job registered under the key?</summary>
        MonitorObj_Queue,
        /// <summary>Check at plan guide level: the session's plan guides being read or written are reported.</summary>
        CanSubmitSearchingByPGLevel
    }

    /// <summary>The answer of a concurrency search.</summary>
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

    /// <summary>How the key of a concurrency object matches a registered one.</summary>
    public enum TObjectMatchStyle
    {
        ExactMatch,
        PrefixMatch
    }

    /// <summary>A job on an object: the object's key, the action and its status.</summary>
    public class TConcurrentObj
    {
        public TConcurrentObj(List<string> aKeys, object aAction, object aStatus)
        {
            Keys = aKeys;
            Action = aAction;
            Status = aStatus;
        }

        public List<string> Keys { get; }

        public object Action { get; set; }

        public object Status { get; }
    }

    /// <summary>A concurrency search for one object and the rule's answer for it.</summary>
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
