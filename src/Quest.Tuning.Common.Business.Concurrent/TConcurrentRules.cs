using System.Collections.Generic;
using System.Linq;

namespace Quest.Tuning.Common.Business.Concurrent
{
    /// <summary>
    /// The concurrency rules of a screen and the jobs it runs. A rule names, for an action, the running actions that
    /// refuse it on the same object. A job registered on a key (CA_Action_Only_Check) refuses those actions on that key,
    /// on the keys under it and on the key above it (TObjectMatchStyle.ExactMatch) until it is released (CA_Release_Query).
    /// </summary>
    public class TConcurrentRules
    {
        #region Fields
        private readonly Dictionary<object, List<object>> FRefusingActions = new Dictionary<object, List<object>>();
        private readonly List<TConcurrentObj> FJobs = new List<TConcurrentObj>();
        private readonly object FLock = new object();
        #endregion

        #region Methods
        /// <summary>While a job of an action in aRefusedWhile runs on an object, aAction is refused on it; the actions of
        /// aAllowedBeside, like any action not named, may run beside it. The rules do not depend on the status.</summary>
        public void AddConcurrentRule(object aAction, object aStatus, List<object> aRefusedWhile, List<object> aAllowedBeside)
        {
            lock (FLock)
            {
                // A later rule for the same action replaces the earlier one. The list is copied,
                // so later changes by the caller do not reach it.
                FRefusingActions[aAction] = new List<object>(aRefusedWhile);
            }
        }

        /// <summary>Answers each searching object (HitConcurrentRuleRtn) and all of them; the objects of one call share their ConcurrentAction.</summary>
        public ConcurrentSearchingRtn ConcurrentManipulation(ref List<TConcurrentSearchingObj> aSearchingObjs)
        {
            // An empty list counts as CA_Action_Start: nothing is registered and Allow is
            // returned.
            ConcurrentAction action = aSearchingObjs.Count > 0 ? aSearchingObjs[0].ConcurrentAction : ConcurrentAction.CA_Action_Start;
            lock (FLock)
            {
                if (action == ConcurrentAction.CA_Release_Query)
                {
                    foreach (TConcurrentSearchingObj obj in aSearchingObjs)
                    {
                        // one release ends one registration: another job of the action on the key still refuses
                        int index = FJobs.FindIndex(j => j.Keys.SequenceEqual(obj.ConcurrentObj.Keys) && j.Action.Intersect(obj.ConcurrentObj.Action).Any());
                        if (index >= 0)
                        {
                            FJobs.RemoveAt(index);
                        }
                        obj.HitConcurrentRuleRtn = ConcurrentSearchingRtn.Allow;
                    }
                    return ConcurrentSearchingRtn.Allow;
                }

                bool monitor = action == ConcurrentAction.MonitorObj_Queue;
                ConcurrentSearchingRtn allow = monitor ? ConcurrentSearchingRtn.Pass : ConcurrentSearchingRtn.Allow;
                ConcurrentSearchingRtn refuse = monitor ? ConcurrentSearchingRtn.SearchDone : ConcurrentSearchingRtn.NotAllow;
                foreach (TConcurrentSearchingObj obj in aSearchingObjs)
                {
                    // Each object is tested against registered jobs only, not against the other
                    // objects in the same call.
                    obj.HitConcurrentRuleRtn = FJobs.Any(j => Refuses(j, obj.ConcurrentObj)) ? refuse : allow;
                }
                // All or nothing: when any object is refused, none of the call's objects is
                // registered.
                if (aSearchingObjs.Any(o => o.HitConcurrentRuleRtn == refuse))
                {
                    return refuse;
                }
                if (action == ConcurrentAction.CA_Action_Only_Check)
                {
                    // Only CA_Action_Only_Check registers; other actions only check.
                    FJobs.AddRange(aSearchingObjs.Select(o => o.ConcurrentObj));
                }
                return allow;
            }
        }

        private bool Refuses(TConcurrentObj aJob, TConcurrentObj aAsked)
        {
            // Zip stops at the shorter key list, so one list need only be a prefix of the other:
            // keys [A, B] and [A] match either way. An empty key list never matches.
            bool keysMatch = aJob.Keys.Count > 0 && aAsked.Keys.Count > 0
                && aJob.Keys.Zip(aAsked.Keys, (a, b) => string.Equals(a, b)).All(equal => equal);
            // The job refuses when a rule of an asked action names one of the job's actions. An
            // action with no rule is never refused.
            return keysMatch && aAsked.Action.Any(a => FRefusingActions.TryGetValue(a, out List<object> refusing) && aJob.Action.Any(refusing.Contains));
        }
        #endregion
    }
}
