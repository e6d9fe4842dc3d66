namespace Quest.Tuning.SQLSvr.PlanGuide
{
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "4.0.0.0")]
    internal class rsString
    {
        private static global::System.Resources.ResourceManager resourceMan;
        private static global::System.Globalization.CultureInfo resourceCulture;
        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        internal rsString()
        {
        }

        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Resources.ResourceManager ResourceManager
        {
            get
            {
                if (object.ReferenceEquals(resourceMan, null))
                {
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("Quest.Tuning.SQLSvr.PlanGuide.rsString", typeof(rsString).Assembly);
                    resourceMan = temp;
                }
                return resourceMan;
            }
        }

        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Globalization.CultureInfo Culture
        {
            get
            {
                return resourceCulture;
            }
            set
            {
                resourceCulture = value;
            }
        }

        internal static string BackupDesc_Import {
            get {
                return ResourceManager.GetString("BackupDesc_Import", resourceCulture);
            }
        }
        
        internal static string BackupDesc_Migrate {
            get {
                return ResourceManager.GetString("BackupDesc_Migrate", resourceCulture);
            }
        }
        
        internal static string cConnect {
            get {
                return ResourceManager.GetString("cConnect", resourceCulture);
            }
        }
        
        internal static string cDefault {
            get {
                return ResourceManager.GetString("cDefault", resourceCulture);
            }
        }
        
        internal static string CheckConcurrentError_Content {
            get {
                return ResourceManager.GetString("CheckConcurrentError_Content", resourceCulture);
            }
        }
        
        internal static string CloseWhileJobsRun {
            get {
                return ResourceManager.GetString("CloseWhileJobsRun", resourceCulture);
            }
        }
        
        internal static string CheckConcurrentError_Head {
            get {
                return ResourceManager.GetString("CheckConcurrentError_Head", resourceCulture);
            }
        }
        
        internal static string CloseSession_ConfirmMsg_Content {
            get {
                return ResourceManager.GetString("CloseSession_ConfirmMsg_Content", resourceCulture);
            }
        }
        
        internal static string CloseSession_ConfirmMsg_Head {
            get {
                return ResourceManager.GetString("CloseSession_ConfirmMsg_Head", resourceCulture);
            }
        }
        
        internal static string ComplexPlanGuidesdetailMessage {
            get {
                return ResourceManager.GetString("ComplexPlanGuidesdetailMessage", resourceCulture);
            }
        }
        
        internal static string Confirm_ChangeDatabase {
            get {
                return ResourceManager.GetString("Confirm_ChangeDatabase", resourceCulture);
            }
        }
        
        internal static string ConfirmCreateDirectory {
            get {
                return ResourceManager.GetString("ConfirmCreateDirectory", resourceCulture);
            }
        }
        
        internal static string ConfirmPathNameIsexsit {
            get {
                return ResourceManager.GetString("ConfirmPathNameIsexsit", resourceCulture);
            }
        }
        
        internal static string ConnectionHint_SetDatabase {
            get {
                return ResourceManager.GetString("ConnectionHint_SetDatabase", resourceCulture);
            }
        }
        
        internal static string ConnectionHint_SetorChangedatabaseconnection {
            get {
                return ResourceManager.GetString("ConnectionHint_SetorChangedatabaseconnection", resourceCulture);
            }
        }
        
        internal static string ConnectionValid {
            get {
                return ResourceManager.GetString("ConnectionValid", resourceCulture);
            }
        }
        
        internal static string Delete_PlanGuideAllWarning {
            get {
                return ResourceManager.GetString("Delete_PlanGuideAllWarning", resourceCulture);
            }
        }
        
        internal static string Delete_PlanGuideSelectedWarning {
            get {
                return ResourceManager.GetString("Delete_PlanGuideSelectedWarning", resourceCulture);
            }
        }
        
        internal static string DeleteAllPlanGuideHeaderWarning {
            get {
                return ResourceManager.GetString("DeleteAllPlanGuideHeaderWarning", resourceCulture);
            }
        }
        
        internal static string DeleteHeaderMessage {
            get {
                return ResourceManager.GetString("DeleteHeaderMessage", resourceCulture);
            }
        }
        
        internal static string DeletePlanGuideNORelated {
            get {
                return ResourceManager.GetString("DeletePlanGuideNORelated", resourceCulture);
            }
        }
        
        internal static string DeleteSelectedPlanGuideHearWarning {
            get {
                return ResourceManager.GetString("DeleteSelectedPlanGuideHearWarning", resourceCulture);
            }
        }
        
        internal static string DeleteSelectedPlanguideWarnMessage {
            get {
                return ResourceManager.GetString("DeleteSelectedPlanguideWarnMessage", resourceCulture);
            }
        }
        
        internal static string DeleteSelectPlanGuideHeader {
            get {
                return ResourceManager.GetString("DeleteSelectPlanGuideHeader", resourceCulture);
            }
        }
        
        internal static string DialogMessage_DisablePlanGuide {
            get {
                return ResourceManager.GetString("DialogMessage_DisablePlanGuide", resourceCulture);
            }
        }
        
        internal static string DirectoryPahtInvalid {
            get {
                return ResourceManager.GetString("DirectoryPahtInvalid", resourceCulture);
            }
        }
        
        internal static string DisableAllPGConfirmMessage {
            get {
                return ResourceManager.GetString("DisableAllPGConfirmMessage", resourceCulture);
            }
        }
        
        internal static string DisableHeaderMessage {
            get {
                return ResourceManager.GetString("DisableHeaderMessage", resourceCulture);
            }
        }
        
        internal static string DisableselectedPGConfirmMessage {
            get {
                return ResourceManager.GetString("DisableselectedPGConfirmMessage", resourceCulture);
            }
        }
        
        internal static string EnableAllPGConfirmMessage {
            get {
                return ResourceManager.GetString("EnableAllPGConfirmMessage", resourceCulture);
            }
        }
        
        internal static string EnableHeaderMessage {
            get {
                return ResourceManager.GetString("EnableHeaderMessage", resourceCulture);
            }
        }
        
        internal static string EnableselectedPGConfirmMessage {
            get {
                return ResourceManager.GetString("EnableselectedPGConfirmMessage", resourceCulture);
            }
        }
        
        internal static string ErrorViewMessage {
            get {
                return ResourceManager.GetString("ErrorViewMessage", resourceCulture);
            }
        }
        
        internal static string Export_ {
            get {
                return ResourceManager.GetString("Export_", resourceCulture);
            }
        }
        
        internal static string ExportWizard_TargetFileGroupCaption {
            get {
                return ResourceManager.GetString("ExportWizard_TargetFileGroupCaption", resourceCulture);
            }
        }
        
        internal static string ExtensionIsEmpty {
            get {
                return ResourceManager.GetString("ExtensionIsEmpty", resourceCulture);
            }
        }
        
        internal static string FileNameFormatInvalid {
            get {
                return ResourceManager.GetString("FileNameFormatInvalid", resourceCulture);
            }
        }
        
        internal static string FileNameInvalid {
            get {
                return ResourceManager.GetString("FileNameInvalid", resourceCulture);
            }
        }
        
        internal static string FileNameIsEmpty {
            get {
                return ResourceManager.GetString("FileNameIsEmpty", resourceCulture);
            }
        }
        
        internal static string FormCaption_Result {
            get {
                return ResourceManager.GetString("FormCaption_Result", resourceCulture);
            }
        }
        
        internal static string HighlighMessage {
            get {
                return ResourceManager.GetString("HighlighMessage", resourceCulture);
            }
        }
        
        internal static string Import_FileLabelName {
            get {
                return ResourceManager.GetString("Import_FileLabelName", resourceCulture);
            }
        }
        
        internal static string ImportWizard_TargetFileDesc {
            get {
                return ResourceManager.GetString("ImportWizard_TargetFileDesc", resourceCulture);
            }
        }
        
        internal static string ImportWizard_TargetFileGroupCaption {
            get {
                return ResourceManager.GetString("ImportWizard_TargetFileGroupCaption", resourceCulture);
            }
        }
        
        internal static string Invalid_prefix {
            get {
                return ResourceManager.GetString("Invalid_prefix", resourceCulture);
            }
        }
        
        internal static string lbl_ScopeBatch {
            get {
                return ResourceManager.GetString("lbl_ScopeBatch", resourceCulture);
            }
        }
        
        internal static string lbl_ScopeObjScript {
            get {
                return ResourceManager.GetString("lbl_ScopeObjScript", resourceCulture);
            }
        }
        
        internal static string lblDesc_All {
            get {
                return ResourceManager.GetString("lblDesc_All", resourceCulture);
            }
        }
        
        internal static string lblDesc_Selected {
            get {
                return ResourceManager.GetString("lblDesc_Selected", resourceCulture);
            }
        }
        
        internal static string lblHideDetails {
            get {
                return ResourceManager.GetString("lblHideDetails", resourceCulture);
            }
        }
        
        internal static string lblShowDetails {
            get {
                return ResourceManager.GetString("lblShowDetails", resourceCulture);
            }
        }
        
        internal static string Main_Connection_Hint {
            get {
                return ResourceManager.GetString("Main_Connection_Hint", resourceCulture);
            }
        }
        
        internal static string Main_Database_Hints {
            get {
                return ResourceManager.GetString("Main_Database_Hints", resourceCulture);
            }
        }
        
        internal static string Migrate_SameDatabaseError {
            get {
                return ResourceManager.GetString("Migrate_SameDatabaseError", resourceCulture);
            }
        }
        
        internal static string MigrateWizard_Connection {
            get {
                return ResourceManager.GetString("MigrateWizard_Connection", resourceCulture);
            }
        }
        
        internal static string MigrateWizard_Connection_Desc_Selected {
            get {
                return ResourceManager.GetString("MigrateWizard_Connection_Desc_Selected", resourceCulture);
            }
        }
        
        internal static string NameColumn_DisableInvalid_ImgToolTip {
            get {
                return ResourceManager.GetString("NameColumn_DisableInvalid_ImgToolTip", resourceCulture);
            }
        }
        
        internal static string NameColumn_DisableNoneValid_ImgToolTip {
            get {
                return ResourceManager.GetString("NameColumn_DisableNoneValid_ImgToolTip", resourceCulture);
            }
        }
        
        internal static string NameColumn_DisableValid_ImgToolTip {
            get {
                return ResourceManager.GetString("NameColumn_DisableValid_ImgToolTip", resourceCulture);
            }
        }
        
        internal static string NameColumn_DisableWithoutValidate_ImgToolTip {
            get {
                return ResourceManager.GetString("NameColumn_DisableWithoutValidate_ImgToolTip", resourceCulture);
            }
        }
        
        internal static string NameColumn_EnableInvalid_ImgToolTip {
            get {
                return ResourceManager.GetString("NameColumn_EnableInvalid_ImgToolTip", resourceCulture);
            }
        }
        
        internal static string NameColumn_EnableNoneValid_ImgToolTip {
            get {
                return ResourceManager.GetString("NameColumn_EnableNoneValid_ImgToolTip", resourceCulture);
            }
        }
        
        internal static string NameColumn_EnableValid_ImgToolTip {
            get {
                return ResourceManager.GetString("NameColumn_EnableValid_ImgToolTip", resourceCulture);
            }
        }
        
        internal static string NameColumn_EnableWithoutValidate_ImgToolTip {
            get {
                return ResourceManager.GetString("NameColumn_EnableWithoutValidate_ImgToolTip", resourceCulture);
            }
        }
        
        internal static string NewPGSession_Hint {
            get {
                return ResourceManager.GetString("NewPGSession_Hint", resourceCulture);
            }
        }
        
        internal static string OperationDesc_Export {
            get {
                return ResourceManager.GetString("OperationDesc_Export", resourceCulture);
            }
        }
        
        internal static string OperationDesc_Import {
            get {
                return ResourceManager.GetString("OperationDesc_Import", resourceCulture);
            }
        }
        
        internal static string PathIsEmpty {
            get {
                return ResourceManager.GetString("PathIsEmpty", resourceCulture);
            }
        }
        
        internal static string PathIsinvalid {
            get {
                return ResourceManager.GetString("PathIsinvalid", resourceCulture);
            }
        }
        
        internal static string PlanGuide_NoSupport {
            get {
                return ResourceManager.GetString("PlanGuide_NoSupport", resourceCulture);
            }
        }
        
        internal static string PlanGuide_NoSupport_SQLExpress {
            get {
                return ResourceManager.GetString("PlanGuide_NoSupport_SQLExpress", resourceCulture);
            }
        }
        
        internal static string PlanGuideNoSupportValidate {
            get {
                return ResourceManager.GetString("PlanGuideNoSupportValidate", resourceCulture);
            }
        }
        
        internal static string ReadOnlyFile {
            get {
                return ResourceManager.GetString("ReadOnlyFile", resourceCulture);
            }
        }
        
        internal static string ReplaceFile {
            get {
                return ResourceManager.GetString("ReplaceFile", resourceCulture);
            }
        }
        
        internal static string RTFErrorEnd {
            get {
                return ResourceManager.GetString("RTFErrorEnd", resourceCulture);
            }
        }
        
        internal static string RTFErrorHeader {
            get {
                return ResourceManager.GetString("RTFErrorHeader", resourceCulture);
            }
        }
        
        internal static string RtfPlanGuideExport {
            get {
                return ResourceManager.GetString("RtfPlanGuideExport", resourceCulture);
            }
        }
        
        internal static string RtfPlanGuideReplace {
            get {
                return ResourceManager.GetString("RtfPlanGuideReplace", resourceCulture);
            }
        }
        
        internal static string RtfPlanGuideReplaceBackup {
            get {
                return ResourceManager.GetString("RtfPlanGuideReplaceBackup", resourceCulture);
            }
        }
        
        internal static string RtfPlanGuideSkipBackup {
            get {
                return ResourceManager.GetString("RtfPlanGuideSkipBackup", resourceCulture);
            }
        }
        
        internal static string RtfPlanGuideSkipp {
            get {
                return ResourceManager.GetString("RtfPlanGuideSkipp", resourceCulture);
            }
        }
        
        internal static string RtfWarnHeader {
            get {
                return ResourceManager.GetString("RtfWarnHeader", resourceCulture);
            }
        }
        
        internal static string SameConnectionError {
            get {
                return ResourceManager.GetString("SameConnectionError", resourceCulture);
            }
        }
        
        internal static string ScalarFunction {
            get {
                return ResourceManager.GetString("ScalarFunction", resourceCulture);
            }
        }
        
        internal static string ScopeBatch_Title {
            get {
                return ResourceManager.GetString("ScopeBatch_Title", resourceCulture);
            }
        }
        
        internal static string ScopeInfoNoScopeObject_RTF {
            get {
                return ResourceManager.GetString("ScopeInfoNoScopeObject_RTF", resourceCulture);
            }
        }
        
        internal static string ScopeObject_DependsTitle {
            get {
                return ResourceManager.GetString("ScopeObject_DependsTitle", resourceCulture);
            }
        }
        
        internal static string ScopeObject_ScriptTitle {
            get {
                return ResourceManager.GetString("ScopeObject_ScriptTitle", resourceCulture);
            }
        }
        
        internal static string ScopeObjectBaseInfoNoTime_Rtf {
            get {
                return ResourceManager.GetString("ScopeObjectBaseInfoNoTime_Rtf", resourceCulture);
            }
        }
        
        internal static string SinglePlanGuidedetailMessage {
            get {
                return ResourceManager.GetString("SinglePlanGuidedetailMessage", resourceCulture);
            }
        }
        
        internal static string SQLAzureNotSupportPlanGuide {
            get {
                return ResourceManager.GetString("SQLAzureNotSupportPlanGuide", resourceCulture);
            }
        }
        
        internal static string StatusBar_SelectText {
            get {
                return ResourceManager.GetString("StatusBar_SelectText", resourceCulture);
            }
        }
        
        internal static string StatusBar_TotalText {
            get {
                return ResourceManager.GetString("StatusBar_TotalText", resourceCulture);
            }
        }
        
        internal static string StatusText_PlanGuide_More {
            get {
                return ResourceManager.GetString("StatusText_PlanGuide_More", resourceCulture);
            }
        }
        
        internal static string StatusText_PlanGuide_Single {
            get {
                return ResourceManager.GetString("StatusText_PlanGuide_Single", resourceCulture);
            }
        }
        
        internal static string StoredProcedure {
            get {
                return ResourceManager.GetString("StoredProcedure", resourceCulture);
            }
        }
        
        internal static string TableFunction {
            get {
                return ResourceManager.GetString("TableFunction", resourceCulture);
            }
        }
        
        internal static string TabNameDDLScript {
            get {
                return ResourceManager.GetString("TabNameDDLScript", resourceCulture);
            }
        }
        
        internal static string TabNameScopeBatch {
            get {
                return ResourceManager.GetString("TabNameScopeBatch", resourceCulture);
            }
        }
        
        internal static string ToolTipHintsInvalid {
            get {
                return ResourceManager.GetString("ToolTipHintsInvalid", resourceCulture);
            }
        }
        
        internal static string ToolTipHintsUnknow {
            get {
                return ResourceManager.GetString("ToolTipHintsUnknow", resourceCulture);
            }
        }
        
        internal static string Trigger {
            get {
                return ResourceManager.GetString("Trigger", resourceCulture);
            }
        }
        
        internal static string ValidateHeaderMessage {
            get {
                return ResourceManager.GetString("ValidateHeaderMessage", resourceCulture);
            }
        }
        
        internal static string ViewMessage {
            get {
                return ResourceManager.GetString("ViewMessage", resourceCulture);
            }
        }
        
        internal static string viewPlanGuideScript {
            get {
                return ResourceManager.GetString("viewPlanGuideScript", resourceCulture);
            }
        }
        
        internal static string Warning_HeaderMessage {
            get {
                return ResourceManager.GetString("Warning_HeaderMessage", resourceCulture);
            }
        }
        
        internal static string Warning_Message {
            get {
                return ResourceManager.GetString("Warning_Message", resourceCulture);
            }
        }
        
        internal static string WithOutPremission {
            get {
                return ResourceManager.GetString("WithOutPremission", resourceCulture);
            }
        }
    
        
        internal static string OK_Button {
            get {
                return ResourceManager.GetString("OK_Button", resourceCulture);
            }
        }
        
        internal static string Cancel_Button {
            get {
                return ResourceManager.GetString("Cancel_Button", resourceCulture);
            }
        }
        
        internal static string Close_Button {
            get {
                return ResourceManager.GetString("Close_Button", resourceCulture);
            }
        }
    }
}
