/*
 * Declares the callback signatures the plan guide code passes around: plain notifications with no
 * argument or one flag, handlers for connection, focus, selection and filter changes, and general
 * processors keyed by an action value.
 */
using System.Collections.Generic;
using Quest.Tuning.Common.Business.Concurrent;

namespace Quest.Tuning.SQLSvr.PlanGuide
{
	public delegate void ChangeStatus();

	public delegate void DelegateVoidBool(bool aBool);

	public delegate bool Delegate_ChangeDatabase();

	public delegate void DelegteConnectionChange(string aConnectionString);

	public delegate void FocusedRowChanged(object aFocusedObj);

	public delegate void MutiSelect(int aSelectrowCount);

	public delegate void SaveFilterCondition(int aSelectIndex, string aCondition, string aGridFilterStr);

	/// <summary>
	/// The list is passed by reference, so the callee may put a different list in its place and the
	/// caller then sees that list.
	/// </summary>
	public delegate ConcurrentSearchingRtn TConcurrentManipulation(ref List<TConcurrentSearchingObj> aListOfConcurrentSearchObjs);

	public delegate void TGeneralProcToClose();

	public delegate PGSession TGeneralProcEngine(TMgrPlanGuideUItoUIAction aAction, object aData);

	public delegate object TGeneralProcInUI(object aAction, object aData);

	public delegate void delegate_Update();

	public delegate void delegate_Void(object aObject);

	public delegate void delegate_Void_Void();

	public delegate void delegate_Void_bool(bool abool);
}
