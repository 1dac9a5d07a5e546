namespace SolveRia.Properties {
    public partial class Resources {
        
        public static string ConfigurationView_AbbyyDesignerInstallation {
            get {
                return ResourceManager.GetString("ConfigurationView_AbbyyDesignerInstallation", resourceCulture);
            }
        }
        
        public static string ConfigurationView_AbbyyDesignerSerial_ToolTip {
            get {
                return ResourceManager.GetString("ConfigurationView_AbbyyDesignerSerial_ToolTip", resourceCulture);
            }
        }
        
        public static string ConfigurationView_AbbyyFolder {
            get {
                return ResourceManager.GetString("ConfigurationView_AbbyyFolder", resourceCulture);
            }
        }
        
        public static string ConfigurationView_AbbyyFolder_ToolTip {
            get {
                return ResourceManager.GetString("ConfigurationView_AbbyyFolder_ToolTip", resourceCulture);
            }
        }
        
        public static string ConfigurationView_AbbyyInstallation {
            get {
                return ResourceManager.GetString("ConfigurationView_AbbyyInstallation", resourceCulture);
            }
        }
        
        public static string ConfigurationView_AbbyyRefresh {
            get {
                return ResourceManager.GetString("ConfigurationView_AbbyyRefresh", resourceCulture);
            }
        }
        
        public static string ConfigurationView_AbbyySerial {
            get {
                return ResourceManager.GetString("ConfigurationView_AbbyySerial", resourceCulture);
            }
        }
        
        public static string ConfigurationView_AbbyySerial_ToolTip {
            get {
                return ResourceManager.GetString("ConfigurationView_AbbyySerial_ToolTip", resourceCulture);
            }
        }
        
        public static string ConfigurationView_Activate {
            get {
                return ResourceManager.GetString("ConfigurationView_Activate", resourceCulture);
            }
        }
        
        public static string ConfigurationView_Authentication_Conn_Text1 {
            get {
                return ResourceManager.GetString("ConfigurationView_Authentication_Conn_Text1", resourceCulture);
            }
        }
        
        public static string ConfigurationView_Authentication_Conn_Text2 {
            get {
                return ResourceManager.GetString("ConfigurationView_Authentication_Conn_Text2", resourceCulture);
            }
        }
        
        public static string ConfigurationView_Authentication_LoginId {
            get {
                return ResourceManager.GetString("ConfigurationView_Authentication_LoginId", resourceCulture);
            }
        }
        
        public static string ConfigurationView_Authentication_Password {
            get {
                return ResourceManager.GetString("ConfigurationView_Authentication_Password", resourceCulture);
            }
        }
        
        public static string ConfigurationView_Authentication_StartupType {
            get {
                return ResourceManager.GetString("ConfigurationView_Authentication_StartupType", resourceCulture);
            }
        }
        
        public static string ConfigurationView_Authentication_StartupType_ToolTip {
            get {
                return ResourceManager.GetString("ConfigurationView_Authentication_StartupType_ToolTip", resourceCulture);
            }
        }
        
        public static string ConfigurationView_Authentication_Title {
            get {
                return ResourceManager.GetString("ConfigurationView_Authentication_Title", resourceCulture);
            }
        }
        
        public static string ConfigurationView_Authentication_UserId {
            get {
                return ResourceManager.GetString("ConfigurationView_Authentication_UserId", resourceCulture);
            }
        }
        
        public static string ConfigurationView_AutomaticUpgrade {
            get {
                return ResourceManager.GetString("ConfigurationView_AutomaticUpgrade", resourceCulture);
            }
        }
        
        public static string ConfigurationView_AutomaticUpgrade_ToolTip {
            get {
                return ResourceManager.GetString("ConfigurationView_AutomaticUpgrade_ToolTip", resourceCulture);
            }
        }
        
        public static string ConfigurationView_Browse {
            get {
                return ResourceManager.GetString("ConfigurationView_Browse", resourceCulture);
            }
        }
        
        public static string ConfigurationView_Browse_ToolTip {
            get {
                return ResourceManager.GetString("ConfigurationView_Browse_ToolTip", resourceCulture);
            }
        }
        
        public static string ConfigurationView_Cleanup_CleanupNow {
            get {
                return ResourceManager.GetString("ConfigurationView_Cleanup_CleanupNow", resourceCulture);
            }
        }
        
        public static string ConfigurationView_Cleanup_Months {
            get {
                return ResourceManager.GetString("ConfigurationView_Cleanup_Months", resourceCulture);
            }
        }
        
        public static string ConfigurationView_Cleanup_ProcessServer {
            get {
                return ResourceManager.GetString("ConfigurationView_Cleanup_ProcessServer", resourceCulture);
            }
        }
        
        public static string ConfigurationView_Cleanup_ProcessServer_ToolTip {
            get {
                return ResourceManager.GetString("ConfigurationView_Cleanup_ProcessServer_ToolTip", resourceCulture);
            }
        }
        
        public static string ConfigurationView_Cleanup_RemoveArchivedFiles {
            get {
                return ResourceManager.GetString("ConfigurationView_Cleanup_RemoveArchivedFiles", resourceCulture);
            }
        }
        
        public static string ConfigurationView_Cleanup_RemoveArchivedMessages {
            get {
                return ResourceManager.GetString("ConfigurationView_Cleanup_RemoveArchivedMessages", resourceCulture);
            }
        }
        
        public static string ConfigurationView_Cleanup_RemoveDatabaseStatistics {
            get {
                return ResourceManager.GetString("ConfigurationView_Cleanup_RemoveDatabaseStatistics", resourceCulture);
            }
        }
        
        public static string ConfigurationView_Cleanup_RemoveOlderThan {
            get {
                return ResourceManager.GetString("ConfigurationView_Cleanup_RemoveOlderThan", resourceCulture);
            }
        }
        
        public static string ConfigurationView_Cleanup_Title {
            get {
                return ResourceManager.GetString("ConfigurationView_Cleanup_Title", resourceCulture);
            }
        }
        
        public static string ConfigurationView_Configuration_Title {
            get {
                return ResourceManager.GetString("ConfigurationView_Configuration_Title", resourceCulture);
            }
        }
        
        public static string ConfigurationView_ConfigurationID {
            get {
                return ResourceManager.GetString("ConfigurationView_ConfigurationID", resourceCulture);
            }
        }
        
        public static string ConfigurationView_ConfigurationID_ToolTip {
            get {
                return ResourceManager.GetString("ConfigurationView_ConfigurationID_ToolTip", resourceCulture);
            }
        }
        
        public static string ConfigurationView_Database_Title {
            get {
                return ResourceManager.GetString("ConfigurationView_Database_Title", resourceCulture);
            }
        }
        
        public static string ConfigurationView_DatabaseName {
            get {
                return ResourceManager.GetString("ConfigurationView_DatabaseName", resourceCulture);
            }
        }
        
        public static string ConfigurationView_DatabaseType {
            get {
                return ResourceManager.GetString("ConfigurationView_DatabaseType", resourceCulture);
            }
        }
        
        public static string ConfigurationView_DatabaseType_ToolTip {
            get {
                return ResourceManager.GetString("ConfigurationView_DatabaseType_ToolTip", resourceCulture);
            }
        }
        
        public static string ConfigurationView_Deactivate {
            get {
                return ResourceManager.GetString("ConfigurationView_Deactivate", resourceCulture);
            }
        }
        
        public static string ConfigurationView_Designer {
            get {
                return ResourceManager.GetString("ConfigurationView_Designer", resourceCulture);
            }
        }
        
        public static string ConfigurationView_EndTime {
            get {
                return ResourceManager.GetString("ConfigurationView_EndTime", resourceCulture);
            }
        }
        
        public static string ConfigurationView_ErrorHandling_SendEmailInterval {
            get {
                return ResourceManager.GetString("ConfigurationView_ErrorHandling_SendEmailInterval", resourceCulture);
            }
        }
        
        public static string ConfigurationView_ErrorHandling_SendEmailInterval_ToolTip {
            get {
                return ResourceManager.GetString("ConfigurationView_ErrorHandling_SendEmailInterval_ToolTip", resourceCulture);
            }
        }
        
        public static string ConfigurationView_ErrorHandling_SendEmailOnParseError {
            get {
                return ResourceManager.GetString("ConfigurationView_ErrorHandling_SendEmailOnParseError", resourceCulture);
            }
        }
        
        public static string ConfigurationView_ErrorHandling_SendEmailOnParseError_ToolTip {
            get {
                return ResourceManager.GetString("ConfigurationView_ErrorHandling_SendEmailOnParseError_ToolTip", resourceCulture);
            }
        }
        
        public static string ConfigurationView_ErrorHandling_SendEmailOnTimeOut {
            get {
                return ResourceManager.GetString("ConfigurationView_ErrorHandling_SendEmailOnTimeOut", resourceCulture);
            }
        }
        
        public static string ConfigurationView_ErrorHandling_SendEmailOnTimeOut_ToolTip {
            get {
                return ResourceManager.GetString("ConfigurationView_ErrorHandling_SendEmailOnTimeOut_ToolTip", resourceCulture);
            }
        }
        
        public static string ConfigurationView_ErrorHandling_SendEmailOnTimeOutSeconds_ToolTip {
            get {
                return ResourceManager.GetString("ConfigurationView_ErrorHandling_SendEmailOnTimeOutSeconds_ToolTip", resourceCulture);
            }
        }
        
        public static string ConfigurationView_ErrorHandling_SendEmailOnUnfinishedImport {
            get {
                return ResourceManager.GetString("ConfigurationView_ErrorHandling_SendEmailOnUnfinishedImport", resourceCulture);
            }
        }
        
        public static string ConfigurationView_ErrorHandling_SendEmailOnUnfinishedImport_ToolTip {
            get {
                return ResourceManager.GetString("ConfigurationView_ErrorHandling_SendEmailOnUnfinishedImport_ToolTip", resourceCulture);
            }
        }
        
        public static string ConfigurationView_ErrorHandling_Title {
            get {
                return ResourceManager.GetString("ConfigurationView_ErrorHandling_Title", resourceCulture);
            }
        }
        
        public static string ConfigurationView_ErrorHandling_To {
            get {
                return ResourceManager.GetString("ConfigurationView_ErrorHandling_To", resourceCulture);
            }
        }
        
        public static string ConfigurationView_Friday {
            get {
                return ResourceManager.GetString("ConfigurationView_Friday", resourceCulture);
            }
        }
        
        public static string ConfigurationView_GDPR_Attachment {
            get {
                return ResourceManager.GetString("ConfigurationView_GDPR_Attachment", resourceCulture);
            }
        }
        
        public static string ConfigurationView_GDPR_Attachment_ToolTip {
            get {
                return ResourceManager.GetString("ConfigurationView_GDPR_Attachment_ToolTip", resourceCulture);
            }
        }
        
        public static string ConfigurationView_GDPR_SenderAddress {
            get {
                return ResourceManager.GetString("ConfigurationView_GDPR_SenderAddress", resourceCulture);
            }
        }
        
        public static string ConfigurationView_GDPR_SenderAddress_ToolTip {
            get {
                return ResourceManager.GetString("ConfigurationView_GDPR_SenderAddress_ToolTip", resourceCulture);
            }
        }
        
        public static string ConfigurationView_GDPR_Subject {
            get {
                return ResourceManager.GetString("ConfigurationView_GDPR_Subject", resourceCulture);
            }
        }
        
        public static string ConfigurationView_GDPR_Subject_ToolTip {
            get {
                return ResourceManager.GetString("ConfigurationView_GDPR_Subject_ToolTip", resourceCulture);
            }
        }
        
        public static string ConfigurationView_GDPR_Title {
            get {
                return ResourceManager.GetString("ConfigurationView_GDPR_Title", resourceCulture);
            }
        }
        
        public static string ConfigurationView_GenerateConfigurationID {
            get {
                return ResourceManager.GetString("ConfigurationView_GenerateConfigurationID", resourceCulture);
            }
        }
        
        public static string ConfigurationView_GenerateConfigurationID_ToolTip {
            get {
                return ResourceManager.GetString("ConfigurationView_GenerateConfigurationID_ToolTip", resourceCulture);
            }
        }
        
        public static string ConfigurationView_Location {
            get {
                return ResourceManager.GetString("ConfigurationView_Location", resourceCulture);
            }
        }
        
        public static string ConfigurationView_Location_ToolTip {
            get {
                return ResourceManager.GetString("ConfigurationView_Location_ToolTip", resourceCulture);
            }
        }
        
        public static string ConfigurationView_Migration_Title {
            get {
                return ResourceManager.GetString("ConfigurationView_Migration_Title", resourceCulture);
            }
        }
        
        public static string ConfigurationView_MigrationActivate_ToolTip {
            get {
                return ResourceManager.GetString("ConfigurationView_MigrationActivate_ToolTip", resourceCulture);
            }
        }
        
        public static string ConfigurationView_MigrationApply {
            get {
                return ResourceManager.GetString("ConfigurationView_MigrationApply", resourceCulture);
            }
        }
        
        public static string ConfigurationView_MigrationApply_ToolTip {
            get {
                return ResourceManager.GetString("ConfigurationView_MigrationApply_ToolTip", resourceCulture);
            }
        }
        
        public static string ConfigurationView_MigrationDeactivate_ToolTip {
            get {
                return ResourceManager.GetString("ConfigurationView_MigrationDeactivate_ToolTip", resourceCulture);
            }
        }
        
        public static string ConfigurationView_MigrationFile {
            get {
                return ResourceManager.GetString("ConfigurationView_MigrationFile", resourceCulture);
            }
        }
        
        public static string ConfigurationView_MigrationFile_ToolTip {
            get {
                return ResourceManager.GetString("ConfigurationView_MigrationFile_ToolTip", resourceCulture);
            }
        }
        
        public static string ConfigurationView_Monday {
            get {
                return ResourceManager.GetString("ConfigurationView_Monday", resourceCulture);
            }
        }
        
        public static string ConfigurationView_NotDeleteWorkingFolder {
            get {
                return ResourceManager.GetString("ConfigurationView_NotDeleteWorkingFolder", resourceCulture);
            }
        }
        
        public static string ConfigurationView_NotDeleteWorkingFolder_ToolTip {
            get {
                return ResourceManager.GetString("ConfigurationView_NotDeleteWorkingFolder_ToolTip", resourceCulture);
            }
        }
        
        public static string ConfigurationView_PollingInterval_Text1 {
            get {
                return ResourceManager.GetString("ConfigurationView_PollingInterval_Text1", resourceCulture);
            }
        }
        
        public static string ConfigurationView_PollingInterval_ToolTip {
            get {
                return ResourceManager.GetString("ConfigurationView_PollingInterval_ToolTip", resourceCulture);
            }
        }
        
        public static string ConfigurationView_RegenerateAll {
            get {
                return ResourceManager.GetString("ConfigurationView_RegenerateAll", resourceCulture);
            }
        }
        
        public static string ConfigurationView_RegenerateAll_ToolTip {
            get {
                return ResourceManager.GetString("ConfigurationView_RegenerateAll_ToolTip", resourceCulture);
            }
        }
        
        public static string ConfigurationView_Reporting_ExternalReportPath {
            get {
                return ResourceManager.GetString("ConfigurationView_Reporting_ExternalReportPath", resourceCulture);
            }
        }
        
        public static string ConfigurationView_Reporting_ExternalReportPath_ToolTip {
            get {
                return ResourceManager.GetString("ConfigurationView_Reporting_ExternalReportPath_ToolTip", resourceCulture);
            }
        }
        
        public static string ConfigurationView_Reporting_Title {
            get {
                return ResourceManager.GetString("ConfigurationView_Reporting_Title", resourceCulture);
            }
        }
        
        public static string ConfigurationView_Saturday {
            get {
                return ResourceManager.GetString("ConfigurationView_Saturday", resourceCulture);
            }
        }
        
        public static string ConfigurationView_Scheduling_Title {
            get {
                return ResourceManager.GetString("ConfigurationView_Scheduling_Title", resourceCulture);
            }
        }
        
        public static string ConfigurationView_Sec {
            get {
                return ResourceManager.GetString("ConfigurationView_Sec", resourceCulture);
            }
        }
        
        public static string ConfigurationView_ServerName {
            get {
                return ResourceManager.GetString("ConfigurationView_ServerName", resourceCulture);
            }
        }
        
        public static string ConfigurationView_ServerName_ToolTip {
            get {
                return ResourceManager.GetString("ConfigurationView_ServerName_ToolTip", resourceCulture);
            }
        }
        
        public static string ConfigurationView_StartTime {
            get {
                return ResourceManager.GetString("ConfigurationView_StartTime", resourceCulture);
            }
        }
        
        public static string ConfigurationView_Sunday {
            get {
                return ResourceManager.GetString("ConfigurationView_Sunday", resourceCulture);
            }
        }
        
        public static string ConfigurationView_TestConnection {
            get {
                return ResourceManager.GetString("ConfigurationView_TestConnection", resourceCulture);
            }
        }
        
        public static string ConfigurationView_Thursday {
            get {
                return ResourceManager.GetString("ConfigurationView_Thursday", resourceCulture);
            }
        }
        
        public static string ConfigurationView_Title {
            get {
                return ResourceManager.GetString("ConfigurationView_Title", resourceCulture);
            }
        }
        
        public static string ConfigurationView_Tuesday {
            get {
                return ResourceManager.GetString("ConfigurationView_Tuesday", resourceCulture);
            }
        }
        
        public static string ConfigurationView_Wednesday {
            get {
                return ResourceManager.GetString("ConfigurationView_Wednesday", resourceCulture);
            }
        }
        
        public static string ConfigurationView_WorkingFolder {
            get {
                return ResourceManager.GetString("ConfigurationView_WorkingFolder", resourceCulture);
            }
        }
        
        public static string ConfigurationView_WorkingFolder_Title {
            get {
                return ResourceManager.GetString("ConfigurationView_WorkingFolder_Title", resourceCulture);
            }
        }
        
        public static string ConfigurationView_WorkingFolder_ToolTip {
            get {
                return ResourceManager.GetString("ConfigurationView_WorkingFolder_ToolTip", resourceCulture);
            }
        }
        
        public static string ContextMenu_Add {
            get {
                return ResourceManager.GetString("ContextMenu_Add", resourceCulture);
            }
        }
        
        public static string ContextMenu_AddActivity {
            get {
                return ResourceManager.GetString("ContextMenu_AddActivity", resourceCulture);
            }
        }
        
        public static string ContextMenu_AddDictionary {
            get {
                return ResourceManager.GetString("ContextMenu_AddDictionary", resourceCulture);
            }
        }
        
        public static string ContextMenu_AddPlugin {
            get {
                return ResourceManager.GetString("ContextMenu_AddPlugin", resourceCulture);
            }
        }
        
        public static string ContextMenu_Checkmark {
            get {
                return ResourceManager.GetString("ContextMenu_Checkmark", resourceCulture);
            }
        }
        
        public static string ContextMenu_Clear {
            get {
                return ResourceManager.GetString("ContextMenu_Clear", resourceCulture);
            }
        }
        
        public static string ContextMenu_ClearList {
            get {
                return ResourceManager.GetString("ContextMenu_ClearList", resourceCulture);
            }
        }
        
        public static string ContextMenu_Copy {
            get {
                return ResourceManager.GetString("ContextMenu_Copy", resourceCulture);
            }
        }
        
        public static string ContextMenu_CreateGrid {
            get {
                return ResourceManager.GetString("ContextMenu_CreateGrid", resourceCulture);
            }
        }
        
        public static string ContextMenu_Cut {
            get {
                return ResourceManager.GetString("ContextMenu_Cut", resourceCulture);
            }
        }
        
        public static string ContextMenu_Delete {
            get {
                return ResourceManager.GetString("ContextMenu_Delete", resourceCulture);
            }
        }
        
        public static string ContextMenu_Duplicate {
            get {
                return ResourceManager.GetString("ContextMenu_Duplicate", resourceCulture);
            }
        }
        
        public static string ContextMenu_DuplicateExisting {
            get {
                return ResourceManager.GetString("ContextMenu_DuplicateExisting", resourceCulture);
            }
        }
        
        public static string ContextMenu_Edit {
            get {
                return ResourceManager.GetString("ContextMenu_Edit", resourceCulture);
            }
        }
        
        public static string ContextMenu_EditWithoutConnect {
            get {
                return ResourceManager.GetString("ContextMenu_EditWithoutConnect", resourceCulture);
            }
        }
        
        public static string ContextMenu_GroupZone {
            get {
                return ResourceManager.GetString("ContextMenu_GroupZone", resourceCulture);
            }
        }
        
        public static string ContextMenu_HideInheritedActivities {
            get {
                return ResourceManager.GetString("ContextMenu_HideInheritedActivities", resourceCulture);
            }
        }
        
        public static string ContextMenu_Keep {
            get {
                return ResourceManager.GetString("ContextMenu_Keep", resourceCulture);
            }
        }
        
        public static string ContextMenu_KeepExisting {
            get {
                return ResourceManager.GetString("ContextMenu_KeepExisting", resourceCulture);
            }
        }
        
        public static string ContextMenu_New {
            get {
                return ResourceManager.GetString("ContextMenu_New", resourceCulture);
            }
        }
        
        public static string ContextMenu_Override {
            get {
                return ResourceManager.GetString("ContextMenu_Override", resourceCulture);
            }
        }
        
        public static string ContextMenu_Overwrite {
            get {
                return ResourceManager.GetString("ContextMenu_Overwrite", resourceCulture);
            }
        }
        
        public static string ContextMenu_OverwriteExisting {
            get {
                return ResourceManager.GetString("ContextMenu_OverwriteExisting", resourceCulture);
            }
        }
        
        public static string ContextMenu_Paste {
            get {
                return ResourceManager.GetString("ContextMenu_Paste", resourceCulture);
            }
        }
        
        public static string ContextMenu_PasteCopy {
            get {
                return ResourceManager.GetString("ContextMenu_PasteCopy", resourceCulture);
            }
        }
        
        public static string ContextMenu_PasteLink {
            get {
                return ResourceManager.GetString("ContextMenu_PasteLink", resourceCulture);
            }
        }
        
        public static string ContextMenu_Process {
            get {
                return ResourceManager.GetString("ContextMenu_Process", resourceCulture);
            }
        }
        
        public static string ContextMenu_RegistrationField {
            get {
                return ResourceManager.GetString("ContextMenu_RegistrationField", resourceCulture);
            }
        }
        
        public static string ContextMenu_Remove {
            get {
                return ResourceManager.GetString("ContextMenu_Remove", resourceCulture);
            }
        }
        
        public static string ContextMenu_RemoveDictionary {
            get {
                return ResourceManager.GetString("ContextMenu_RemoveDictionary", resourceCulture);
            }
        }
        
        public static string ContextMenu_RemoveFIeld {
            get {
                return ResourceManager.GetString("ContextMenu_RemoveFIeld", resourceCulture);
            }
        }
        
        public static string ContextMenu_RemoveFromList {
            get {
                return ResourceManager.GetString("ContextMenu_RemoveFromList", resourceCulture);
            }
        }
        
        public static string ContextMenu_RemoveFromParent {
            get {
                return ResourceManager.GetString("ContextMenu_RemoveFromParent", resourceCulture);
            }
        }
        
        public static string ContextMenu_Rename {
            get {
                return ResourceManager.GetString("ContextMenu_Rename", resourceCulture);
            }
        }
        
        public static string ContextMenu_ReplaceBy {
            get {
                return ResourceManager.GetString("ContextMenu_ReplaceBy", resourceCulture);
            }
        }
        
        public static string ContextMenu_Select {
            get {
                return ResourceManager.GetString("ContextMenu_Select", resourceCulture);
            }
        }
        
        public static string ContextMenu_SelectAllObjects {
            get {
                return ResourceManager.GetString("ContextMenu_SelectAllObjects", resourceCulture);
            }
        }
        
        public static string ContextMenu_SelectAllSame {
            get {
                return ResourceManager.GetString("ContextMenu_SelectAllSame", resourceCulture);
            }
        }
        
        public static string ContextMenu_ShowInheritedActivities {
            get {
                return ResourceManager.GetString("ContextMenu_ShowInheritedActivities", resourceCulture);
            }
        }
        
        public static string ContextMenu_TestZone {
            get {
                return ResourceManager.GetString("ContextMenu_TestZone", resourceCulture);
            }
        }
        
        public static string ContextMenu_TextField {
            get {
                return ResourceManager.GetString("ContextMenu_TextField", resourceCulture);
            }
        }
        
        public static string ContextMenu_TextZone {
            get {
                return ResourceManager.GetString("ContextMenu_TextZone", resourceCulture);
            }
        }
        
        public static string ConversionScriptSettings_Title {
            get {
                return ResourceManager.GetString("ConversionScriptSettings_Title", resourceCulture);
            }
        }
        
        public static string ConversionSettingsView_ConversionFormats_SpecificSettings {
            get {
                return ResourceManager.GetString("ConversionSettingsView_ConversionFormats_SpecificSettings", resourceCulture);
            }
        }
        
        public static string ConversionSettingsView_ConversionFormats_SupportedTypes {
            get {
                return ResourceManager.GetString("ConversionSettingsView_ConversionFormats_SupportedTypes", resourceCulture);
            }
        }
        
        public static string ConversionSettingsView_ConversionFormats_SupportedTypes_ToolTip {
            get {
                return ResourceManager.GetString("ConversionSettingsView_ConversionFormats_SupportedTypes_ToolTip", resourceCulture);
            }
        }
        
        public static string ConversionSettingsView_ConversionFormats_Title {
            get {
                return ResourceManager.GetString("ConversionSettingsView_ConversionFormats_Title", resourceCulture);
            }
        }
        
        public static string ConversionSettingsView_ConversionFormats_ToolTip1 {
            get {
                return ResourceManager.GetString("ConversionSettingsView_ConversionFormats_ToolTip1", resourceCulture);
            }
        }
        
        public static string ConversionSettingsView_ConversionFormats_ToolTip2 {
            get {
                return ResourceManager.GetString("ConversionSettingsView_ConversionFormats_ToolTip2", resourceCulture);
            }
        }
        
        public static string ConversionSettingsView_ConversionFormats_TypesToConvert {
            get {
                return ResourceManager.GetString("ConversionSettingsView_ConversionFormats_TypesToConvert", resourceCulture);
            }
        }
        
        public static string ConversionSettingsView_ConversionFormats_TypesToConvert_ToolTip {
            get {
                return ResourceManager.GetString("ConversionSettingsView_ConversionFormats_TypesToConvert_ToolTip", resourceCulture);
            }
        }
        
        public static string ConversionSettingsView_DecryptionPassword {
            get {
                return ResourceManager.GetString("ConversionSettingsView_DecryptionPassword", resourceCulture);
            }
        }
        
        public static string ConversionSettingsView_DecryptionPassword_ToolTip {
            get {
                return ResourceManager.GetString("ConversionSettingsView_DecryptionPassword_ToolTip", resourceCulture);
            }
        }
        
        public static string ConversionSettingsView_ExcelConversionSettings_ExcelConversionFormat {
            get {
                return ResourceManager.GetString("ConversionSettingsView_ExcelConversionSettings_ExcelConversionFormat", resourceCulture);
            }
        }
        
        public static string ConversionSettingsView_ExcelConversionSettings_ExcelConversionFormat_ToolTip {
            get {
                return ResourceManager.GetString("ConversionSettingsView_ExcelConversionSettings_ExcelConversionFormat_ToolTip", resourceCulture);
            }
        }
        
        public static string ConversionSettingsView_ExcelConversionSettings_Separator {
            get {
                return ResourceManager.GetString("ConversionSettingsView_ExcelConversionSettings_Separator", resourceCulture);
            }
        }
        
        public static string ConversionSettingsView_ExcelConversionSettings_Separator_ToolTip {
            get {
                return ResourceManager.GetString("ConversionSettingsView_ExcelConversionSettings_Separator_ToolTip", resourceCulture);
            }
        }
        
        public static string ConversionSettingsView_ExcelConversionSettings_Title {
            get {
                return ResourceManager.GetString("ConversionSettingsView_ExcelConversionSettings_Title", resourceCulture);
            }
        }
        
        public static string ConversionSettingsView_GeneralConversionSettings_ConversionFormat {
            get {
                return ResourceManager.GetString("ConversionSettingsView_GeneralConversionSettings_ConversionFormat", resourceCulture);
            }
        }
        
        public static string ConversionSettingsView_GeneralConversionSettings_ConversionFormat_ToolTip {
            get {
                return ResourceManager.GetString("ConversionSettingsView_GeneralConversionSettings_ConversionFormat_ToolTip", resourceCulture);
            }
        }
        
        public static string ConversionSettingsView_GeneralConversionSettings_Title {
            get {
                return ResourceManager.GetString("ConversionSettingsView_GeneralConversionSettings_Title", resourceCulture);
            }
        }
        
        public static string ConversionSettingsView_SpecificConversionSettings_ConversionFormat {
            get {
                return ResourceManager.GetString("ConversionSettingsView_SpecificConversionSettings_ConversionFormat", resourceCulture);
            }
        }
        
        public static string ConversionSettingsView_SpecificConversionSettings_ConversionFormat_ToolTip {
            get {
                return ResourceManager.GetString("ConversionSettingsView_SpecificConversionSettings_ConversionFormat_ToolTip", resourceCulture);
            }
        }
        
        public static string ConversionSettingsView_SpecificConversionSettings_Enable {
            get {
                return ResourceManager.GetString("ConversionSettingsView_SpecificConversionSettings_Enable", resourceCulture);
            }
        }
        
        public static string ConversionSettingsView_SpecificConversionSettings_Title {
            get {
                return ResourceManager.GetString("ConversionSettingsView_SpecificConversionSettings_Title", resourceCulture);
            }
        }
        
        public static string ConversionView_AutofitColumns {
            get {
                return ResourceManager.GetString("ConversionView_AutofitColumns", resourceCulture);
            }
        }
        
        public static string ConversionView_AutofitColumns_ToolTip {
            get {
                return ResourceManager.GetString("ConversionView_AutofitColumns_ToolTip", resourceCulture);
            }
        }
        
        public static string ConversionView_DeleteBlankColumns {
            get {
                return ResourceManager.GetString("ConversionView_DeleteBlankColumns", resourceCulture);
            }
        }
        
        public static string ConversionView_DeleteBlankColumns_ToolTip {
            get {
                return ResourceManager.GetString("ConversionView_DeleteBlankColumns_ToolTip", resourceCulture);
            }
        }
        
        public static string ConversionView_MergeSheets {
            get {
                return ResourceManager.GetString("ConversionView_MergeSheets", resourceCulture);
            }
        }
        
        public static string ConversionView_MergeSheets_ToolTip {
            get {
                return ResourceManager.GetString("ConversionView_MergeSheets_ToolTip", resourceCulture);
            }
        }
        
        public static string ConversionView_OneDocPerSheet {
            get {
                return ResourceManager.GetString("ConversionView_OneDocPerSheet", resourceCulture);
            }
        }
        
        public static string ConversionView_OneDocPerSheet_ToolTip {
            get {
                return ResourceManager.GetString("ConversionView_OneDocPerSheet_ToolTip", resourceCulture);
            }
        }
        
        public static string ConversionView_UBLToImage {
            get {
                return ResourceManager.GetString("ConversionView_UBLToImage", resourceCulture);
            }
        }
        
        public static string ConversionView_UBLToImage_ToolTip {
            get {
                return ResourceManager.GetString("ConversionView_UBLToImage_ToolTip", resourceCulture);
            }
        }
        
        public static string CustomAnnotationView_Browse {
            get {
                return ResourceManager.GetString("CustomAnnotationView_Browse", resourceCulture);
            }
        }
        
        public static string CustomAnnotationView_DocumentLocation {
            get {
                return ResourceManager.GetString("CustomAnnotationView_DocumentLocation", resourceCulture);
            }
        }
        
        public static string CustomAnnotationView_DocumentLocation_ToolTip {
            get {
                return ResourceManager.GetString("CustomAnnotationView_DocumentLocation_ToolTip", resourceCulture);
            }
        }
        
        public static string CustomAnnotationView_InsertPageAt {
            get {
                return ResourceManager.GetString("CustomAnnotationView_InsertPageAt", resourceCulture);
            }
        }
        
        public static string CustomAnnotationView_InsertPageAt_ToolTip {
            get {
                return ResourceManager.GetString("CustomAnnotationView_InsertPageAt_ToolTip", resourceCulture);
            }
        }
        
        public static string CustomAnnotationView_LocationX {
            get {
                return ResourceManager.GetString("CustomAnnotationView_LocationX", resourceCulture);
            }
        }
        
        public static string CustomAnnotationView_LocationY {
            get {
                return ResourceManager.GetString("CustomAnnotationView_LocationY", resourceCulture);
            }
        }
    }
}
