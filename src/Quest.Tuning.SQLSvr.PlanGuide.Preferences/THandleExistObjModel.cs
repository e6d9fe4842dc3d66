/*
 * Chooses whether an existing object is replaced or skipped; the default value zero is Replace.
 */
namespace Quest.Tuning.SQLSvr.PlanGuide.Preferences
{
	public enum THandleExistObjModel
	{
		Replace = 0,
		Skip = 1
	}
}
