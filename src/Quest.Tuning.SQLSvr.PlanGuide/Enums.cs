/*
 * Declares the numbered values the plan guide code uses for actions, controller progress messages,
 * plan guide and session outcomes, and path check results. Every member has an explicit number, so
 * a field left at its default holds the member equal to zero, such as Unknow, UnKnow or UNKNOW
 * where one exists. Several enums name the same operations in separate sets with their own
 * numbering, so a value belongs only to the enum it came from.
 */
namespace Quest.Tuning.SQLSvr.PlanGuide
{
	/// <summary>
	/// Read is zero, so it is the default.
	/// </summary>
	public enum CheckDirectory
	{
		Read = 0,
		Write = 1
	}

	/// <summary>
	/// Combines two choices in one value: whether the check found an error or a warning, and
	/// whether a window is shown for it; zero means neither.
	/// </summary>
	public enum PathValidateResult
	{
		NoErrorWarn = 0,
		ErrorPopErrorWindow = 1,
		ErrorWarnDoNotPopErrorWindow = 2,
		WarnPopWarnWindow = 3
	}

	public enum TAction
	{
		CreateNewSession = 0,
		RenameSession = 1,
		DeleteSession = 2,
		CloseSession = 3,
		GetPlanGuides = 4,
		EnablePG = 5,
		EnableAllPG = 6,
		DisablePG = 7,
		DisableAllPG = 8,
		Migrate = 9,
		MigrateAll = 10,
		Import = 11,
		Export = 12,
		ExportAll = 13,
		GetPlanGuideDLLScript = 14,
		ModifySession = 15,
		DeleteAllPG = 16,
		DeletePG = 17,
		ValidateAllPG = 18,
		ValidatePG = 19,
		LeaveLab = 20
	}

	/// <summary>
	/// Replace is 2 and Skip is 1 here, while THandleExistObjModel has Replace as 0 and Skip as 1,
	/// so converting between the two must go by name, not by cast.
	/// </summary>
	public enum TActionForExistPGS
	{
		Unknow = 0,
		Skip = 1,
		Replace = 2
	}

	/// <summary>
	/// Members 1 to 50 come in blocks of five per operation, always in the order Wait, Content,
	/// Complete, Error, Invalid; block n starts at 1 + 5n, so ExportPG, block 6, has Error at 1 +
	/// 30 + 3 = 34. Zero and 51 stand outside the blocks.
	/// </summary>
	public enum TMgrPlanGuideControllerAction
	{
		CloseAll_Request = 0,
		PGCtrGetPGList_Wait = 1,
		PGCtrGetPGList_Content = 2,
		PGCtrGetPGList_Complete = 3,
		PGCtrGetPGList_Error = 4,
		PGCtrGetPGList_Invalid = 5,
		PGCtrPGValidatePG_Wait = 6,
		PGCtrPGValidatePG_Content = 7,
		PGCtrPGValidatePG_Complete = 8,
		PGCtrPGValidatePG_Error = 9,
		PGCtrPGValidatePG_Invalid = 10,
		PGCtrPGEnablePG_Wait = 11,
		PGCtrPGEnablePG_Content = 12,
		PGCtrPGEnablePG_Complete = 13,
		PGCtrPGEnablePG_Error = 14,
		PGCtrPGEnablePG_Invalid = 15,
		PGCtrPGDisablePG_Wait = 16,
		PGCtrPGDisablePG_Content = 17,
		PGCtrPGDisablePG_Complete = 18,
		PGCtrPGDisablePG_Error = 19,
		PGCtrPGDisablePG_Invalid = 20,
		PGCtrPGMigratePG_Wait = 21,
		PGCtrPGMigratePG_Content = 22,
		PGCtrPGMigratePG_Complete = 23,
		PGCtrPGMigratePG_Error = 24,
		PGCtrPGMigratePG_Invalid = 25,
		PGCtrPGMigrateAllPG_Wait = 26,
		PGCtrPGMigrateAllPG_Content = 27,
		PGCtrPGMigrateAllPG_Complete = 28,
		PGCtrPGMigrateAllPG_Error = 29,
		PGCtrPGMigrateAllPG_Invalid = 30,
		PGCtrPGExportPG_Wait = 31,
		PGCtrPGExportPG_Content = 32,
		PGCtrPGExportPG_Complete = 33,
		PGCtrPGExportPG_Error = 34,
		PGCtrPGExportPG_Invalid = 35,
		PGCtrPGExportAllPG_Wait = 36,
		PGCtrPGExportAllPG_Content = 37,
		PGCtrPGExportAllPG_Complete = 38,
		PGCtrPGExportAllPG_Error = 39,
		PGCtrPGExportAllPG_Invalid = 40,
		PGCtrPGImportPG_Wait = 41,
		PGCtrPGImportPG_Content = 42,
		PGCtrPGImportPG_Complete = 43,
		PGCtrPGImportPG_Error = 44,
		PGCtrPGImportPG_Invalid = 45,
		PGCtrPGDeletePG_Wait = 46,
		PGCtrPGDeletePG_Content = 47,
		PGCtrPGDeletePG_Complete = 48,
		PGCtrPGDeletePG_Error = 49,
		PGCtrPGDeletePG_Invalid = 50,
		PGWorkflowCreateNewSessionAndThenGetPGDetail = 51
	}

	public enum TMgrPlanGuideMidUIs
	{
		MgrPlanGuideBaseUI = 0,
		MgrPlanGuideMain = 1,
		MgrPlanGuideSessionTab = 2
	}

	public enum TMgrPlanGuideUItoControllerAction
	{
		PGNewSession = 0,
		PGDeleteSession = 1,
		PGModifySession = 2,
		PGListPlanGuides = 3,
		PGEnablePlanGuide = 4,
		PGDisablePlanGuide = 5,
		PGGetPlanGuideDetails = 6,
		PGDeletePlanGuide = 7,
		PGDeleteAllPlanGuides = 8,
		PGEnableAllPlanGuides = 9,
		PGDisableAllPlanGuides = 10,
		PGValidateAllPlanGuides = 11,
		PGValidatePlanGuide = 12,
		PGImportPlanGuide = 13,
		PGMigratePlanGuide = 14,
		PGMigrateAllPlanGuide = 15,
		PGExportAllPlanGuides = 16,
		PGExportPlanGuide = 17,
		SendPlanGuideFromPGManagerToSQLLab = 18,
		SendPlanGuideFromPGManagerToPlanControl = 19,
		PGGetPlanGuideDLLScript = 20
	}

	public enum TMgrPlanGuideUItoUIAction
	{
		NoAction = 0,
		BringMidUIToFront = 1,
		BaseUILoaded = 2,
		RestoreLayouts = 3,
		LoadLayouts = 4,
		SaveLayouts = 5,
		PG_BeforeValidate = 6,
		PG_UpdateSession = 7,
		PG_AfterRemoveSession = 8,
		PG_AfterCreateSession = 9,
		PG_FocuseSessionChanged = 10,
		PG_BeforeFocuseSessionChange = 11,
		PG_GetPlanGuideObjectDLLScript = 12,
		PG_PlanGuideList = 13,
		PG_PlanGuideRefresh = 14,
		PG_RefleshMessage = 15,
		PG_ModifySession = 16,
		PG_Enable = 17,
		PG_Disable = 18,
		PG_EnableAll = 19,
		PG_DisableAll = 20,
		PG_ValidateSelected = 21,
		PG_ValidateAll = 22,
		PG_DeleteSelect = 23,
		PG_DeleteAll = 24,
		PG_DeleteSession = 25,
		PG_Import = 26,
		PG_Migrate = 27,
		PG_MigrateAll = 28,
		PG_ExportAll = 29,
		PG_Export = 30,
		PG_SendPGFromPGManagerToSQLLab = 31,
		PG_SendPGFromPGManagerToPlanControl = 32,
		PG_SetWorkFlowData = 33,
		PG_ChangeDatabase = 34,
		PG_HandleFlowWork = 35
	}

	public enum TNextAction
	{
		GetPGDetail = 0,
		RefreshPlanGuide = 1,
		ChangeDatabase = 2
	}

	/// <summary>
	/// True is zero, so an unset value reads as True rather than None.
	/// </summary>
	public enum TPGEnabled
	{
		True = 0,
		False = 1,
		None = 2
	}

	/// <summary>
	/// Shares names with TAction but numbers them differently, for example DeletePG is 17 in
	/// TAction and 6 here, so values cannot be cast from one to the other.
	/// </summary>
	public enum TPGProcessing
	{
		CreatePGSession = 0,
		DeletePGSession = 1,
		EnablePG = 2,
		EnabelAllPG = 3,
		DisablePG = 4,
		DisableAllPG = 5,
		DeletePG = 6,
		DeleteAllPG = 7,
		ValidatePG = 8,
		ListPlanGuides = 9,
		MigratePG = 10,
		ImportPG = 11,
		ExportPG = 12,
		ChangeDatabase = 13,
		RenamePGSession = 14,
		GetPlanGuideDetail = 15,
		CheckProgressBar = 16,
		LeaveLab = 17
	}

	/// <summary>
	/// Values 4 to 10 are per-operation errors and 11 to 19 are states after an operation; UnKnow,
	/// zero, is the default.
	/// </summary>
	public enum TPlanGuideStatus
	{
		UnKnow = 0,
		Skipped = 1,
		Replaced = 2,
		Passed = 3,
		EnError = 4,
		DisError = 5,
		ValidError = 6,
		DelError = 7,
		ExpError = 8,
		ImpError = 9,
		MigError = 10,
		Disabled = 11,
		Enabled = 12,
		Deleted = 13,
		Exported = 14,
		Created = 15,
		Existing = 16,
		Imported = 17,
		Migrated = 18,
		Validated = 19
	}

	public enum TScopeType
	{
		UNKNOW = 0,
		OBJECT = 1,
		SQL = 2,
		TEMPLATE = 3
	}

	public enum TSessionStatus
	{
		Unknow = 0,
		Success = 1,
		Failed = 2,
		Exported = 3
	}

	/// <summary>
	/// Zero-based and consecutive, running from 0 to 2.
	/// </summary>
	public enum TStatusBarID
	{
		First = 0,
		Second = 1,
		Third = 2
	}
}
