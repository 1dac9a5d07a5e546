namespace SolveRia.Properties {
    public partial class Resources {
        
        public static string LocatorZoneView_Results_Text5 {
            get {
                return ResourceManager.GetString("LocatorZoneView_Results_Text5", resourceCulture);
            }
        }
        
        public static string LocatorZoneView_Results_Text6 {
            get {
                return ResourceManager.GetString("LocatorZoneView_Results_Text6", resourceCulture);
            }
        }
        
        public static string LocatorZoneView_Results_Text7 {
            get {
                return ResourceManager.GetString("LocatorZoneView_Results_Text7", resourceCulture);
            }
        }
        
        public static string LocatorZoneView_Results_Text8 {
            get {
                return ResourceManager.GetString("LocatorZoneView_Results_Text8", resourceCulture);
            }
        }
        
        public static string LocatorZoneView_Template {
            get {
                return ResourceManager.GetString("LocatorZoneView_Template", resourceCulture);
            }
        }
        
        public static string LocatorZoneView_Template_ToolTip {
            get {
                return ResourceManager.GetString("LocatorZoneView_Template_ToolTip", resourceCulture);
            }
        }
        
        public static string LocatorZoneView_ZoneMarkingOnly {
            get {
                return ResourceManager.GetString("LocatorZoneView_ZoneMarkingOnly", resourceCulture);
            }
        }
        
        public static string LocatorZoneView_ZoneMarkingOnly_ToolTip {
            get {
                return ResourceManager.GetString("LocatorZoneView_ZoneMarkingOnly_ToolTip", resourceCulture);
            }
        }
        
        public static string LoggingServerView_EnableLogList_ToolTip {
            get {
                return ResourceManager.GetString("LoggingServerView_EnableLogList_ToolTip", resourceCulture);
            }
        }
        
        public static string LoggingServerView_TextLines_ToolTip {
            get {
                return ResourceManager.GetString("LoggingServerView_TextLines_ToolTip", resourceCulture);
            }
        }
        
        public static string LoggingServerView_TextLog_ToolTip {
            get {
                return ResourceManager.GetString("LoggingServerView_TextLog_ToolTip", resourceCulture);
            }
        }
        
        public static string LoggingServerView_Title {
            get {
                return ResourceManager.GetString("LoggingServerView_Title", resourceCulture);
            }
        }
        
        public static string LoggingView_Browse {
            get {
                return ResourceManager.GetString("LoggingView_Browse", resourceCulture);
            }
        }
        
        public static string LoggingView_Browse_ToolTip {
            get {
                return ResourceManager.GetString("LoggingView_Browse_ToolTip", resourceCulture);
            }
        }
        
        public static string LoggingView_Cleanup {
            get {
                return ResourceManager.GetString("LoggingView_Cleanup", resourceCulture);
            }
        }
        
        public static string LoggingView_Cleanup_ToolTip {
            get {
                return ResourceManager.GetString("LoggingView_Cleanup_ToolTip", resourceCulture);
            }
        }
        
        public static string LoggingView_GDPR_Filenames {
            get {
                return ResourceManager.GetString("LoggingView_GDPR_Filenames", resourceCulture);
            }
        }
        
        public static string LoggingView_GDPR_Filenames_ToolTip {
            get {
                return ResourceManager.GetString("LoggingView_GDPR_Filenames_ToolTip", resourceCulture);
            }
        }
        
        public static string LoggingView_GDPR_SenderAddress {
            get {
                return ResourceManager.GetString("LoggingView_GDPR_SenderAddress", resourceCulture);
            }
        }
        
        public static string LoggingView_GDPR_SenderAddress_ToolTip {
            get {
                return ResourceManager.GetString("LoggingView_GDPR_SenderAddress_ToolTip", resourceCulture);
            }
        }
        
        public static string LoggingView_GDPR_Subject {
            get {
                return ResourceManager.GetString("LoggingView_GDPR_Subject", resourceCulture);
            }
        }
        
        public static string LoggingView_GDPR_Subject_ToolTip {
            get {
                return ResourceManager.GetString("LoggingView_GDPR_Subject_ToolTip", resourceCulture);
            }
        }
        
        public static string LoggingView_LoggingLevel {
            get {
                return ResourceManager.GetString("LoggingView_LoggingLevel", resourceCulture);
            }
        }
        
        public static string LoggingView_LoggingStructure {
            get {
                return ResourceManager.GetString("LoggingView_LoggingStructure", resourceCulture);
            }
        }
        
        public static string LoggingView_LoggingStructure_ToolTip {
            get {
                return ResourceManager.GetString("LoggingView_LoggingStructure_ToolTip", resourceCulture);
            }
        }
        
        public static string LoggingView_LogToFolder {
            get {
                return ResourceManager.GetString("LoggingView_LogToFolder", resourceCulture);
            }
        }
        
        public static string LoggingView_LogToFolder_ToolTip {
            get {
                return ResourceManager.GetString("LoggingView_LogToFolder_ToolTip", resourceCulture);
            }
        }
        
        public static string LoggingView_RefreshLogging {
            get {
                return ResourceManager.GetString("LoggingView_RefreshLogging", resourceCulture);
            }
        }
        
        public static string LoggingView_ShowStructure {
            get {
                return ResourceManager.GetString("LoggingView_ShowStructure", resourceCulture);
            }
        }
        
        public static string LoggingView_ShowStructure_ToolTip {
            get {
                return ResourceManager.GetString("LoggingView_ShowStructure_ToolTip", resourceCulture);
            }
        }
        
        public static string LoggingView_Title {
            get {
                return ResourceManager.GetString("LoggingView_Title", resourceCulture);
            }
        }
        
        public static string M2CAuthenticationView_Authentication_AuthenticationMode_SpecifiedCredentials {
            get {
                return ResourceManager.GetString("M2CAuthenticationView_Authentication_AuthenticationMode_SpecifiedCredentials", resourceCulture);
            }
        }
        
        public static string M2CAuthenticationView_Authentication_Password {
            get {
                return ResourceManager.GetString("M2CAuthenticationView_Authentication_Password", resourceCulture);
            }
        }
        
        public static string M2CAuthenticationView_Authentication_Title {
            get {
                return ResourceManager.GetString("M2CAuthenticationView_Authentication_Title", resourceCulture);
            }
        }
        
        public static string M2CAuthenticationView_Authentication_UserName {
            get {
                return ResourceManager.GetString("M2CAuthenticationView_Authentication_UserName", resourceCulture);
            }
        }
        
        public static string M2CView_AuthenticationSettings {
            get {
                return ResourceManager.GetString("M2CView_AuthenticationSettings", resourceCulture);
            }
        }
        
        public static string MailAccountFolderAlias_Aliases {
            get {
                return ResourceManager.GetString("MailAccountFolderAlias_Aliases", resourceCulture);
            }
        }
        
        public static string MailAccountFolderAlias_Aliases_ToolTip {
            get {
                return ResourceManager.GetString("MailAccountFolderAlias_Aliases_ToolTip", resourceCulture);
            }
        }
        
        public static string MailAccountFolderAlias_Title {
            get {
                return ResourceManager.GetString("MailAccountFolderAlias_Title", resourceCulture);
            }
        }
        
        public static string MailAccountFoldersView_Title {
            get {
                return ResourceManager.GetString("MailAccountFoldersView_Title", resourceCulture);
            }
        }
        
        public static string MailAccountPropertiesView_ConnectionType_IncludeAllUsers {
            get {
                return ResourceManager.GetString("MailAccountPropertiesView_ConnectionType_IncludeAllUsers", resourceCulture);
            }
        }
        
        public static string MailAccountPropertiesView_ConnectionType_IncludeAllUsers_ToolTip {
            get {
                return ResourceManager.GetString("MailAccountPropertiesView_ConnectionType_IncludeAllUsers_ToolTip", resourceCulture);
            }
        }
        
        public static string MailAccountPropertiesView_ConnectionType_IncludeRuleMatching {
            get {
                return ResourceManager.GetString("MailAccountPropertiesView_ConnectionType_IncludeRuleMatching", resourceCulture);
            }
        }
        
        public static string MailAccountPropertiesView_ConnectionType_IncludeRuleMatching_ToolTip {
            get {
                return ResourceManager.GetString("MailAccountPropertiesView_ConnectionType_IncludeRuleMatching_ToolTip", resourceCulture);
            }
        }
        
        public static string MailAccountPropertiesView_ConnectionType_TestConnection {
            get {
                return ResourceManager.GetString("MailAccountPropertiesView_ConnectionType_TestConnection", resourceCulture);
            }
        }
        
        public static string MailAccountPropertiesView_ConnectionType_TestConnection_ToolTip {
            get {
                return ResourceManager.GetString("MailAccountPropertiesView_ConnectionType_TestConnection_ToolTip", resourceCulture);
            }
        }
        
        public static string MailAccountPropertiesView_ConnectionType_Title {
            get {
                return ResourceManager.GetString("MailAccountPropertiesView_ConnectionType_Title", resourceCulture);
            }
        }
        
        public static string MailAccountPropertiesView_ConnectionType_Type {
            get {
                return ResourceManager.GetString("MailAccountPropertiesView_ConnectionType_Type", resourceCulture);
            }
        }
        
        public static string MailAccountPropertiesView_ConnectionType_Type_ToolTip {
            get {
                return ResourceManager.GetString("MailAccountPropertiesView_ConnectionType_Type_ToolTip", resourceCulture);
            }
        }
        
        public static string MailAccountPropertiesView_GeneralSettings_Description {
            get {
                return ResourceManager.GetString("MailAccountPropertiesView_GeneralSettings_Description", resourceCulture);
            }
        }
        
        public static string MailAccountPropertiesView_GeneralSettings_Description_ToolTip {
            get {
                return ResourceManager.GetString("MailAccountPropertiesView_GeneralSettings_Description_ToolTip", resourceCulture);
            }
        }
        
        public static string MailAccountPropertiesView_GeneralSettings_Enabled {
            get {
                return ResourceManager.GetString("MailAccountPropertiesView_GeneralSettings_Enabled", resourceCulture);
            }
        }
        
        public static string MailAccountPropertiesView_GeneralSettings_Enabled_ToolTip {
            get {
                return ResourceManager.GetString("MailAccountPropertiesView_GeneralSettings_Enabled_ToolTip", resourceCulture);
            }
        }
        
        public static string MailAccountPropertiesView_GeneralSettings_ImportFromDate {
            get {
                return ResourceManager.GetString("MailAccountPropertiesView_GeneralSettings_ImportFromDate", resourceCulture);
            }
        }
        
        public static string MailAccountPropertiesView_GeneralSettings_ImportFromDate_ToolTip {
            get {
                return ResourceManager.GetString("MailAccountPropertiesView_GeneralSettings_ImportFromDate_ToolTip", resourceCulture);
            }
        }
        
        public static string MailAccountPropertiesView_GeneralSettings_ImportToDate {
            get {
                return ResourceManager.GetString("MailAccountPropertiesView_GeneralSettings_ImportToDate", resourceCulture);
            }
        }
        
        public static string MailAccountPropertiesView_GeneralSettings_ImportToDate_ToolTip {
            get {
                return ResourceManager.GetString("MailAccountPropertiesView_GeneralSettings_ImportToDate_ToolTip", resourceCulture);
            }
        }
        
        public static string MailAccountPropertiesView_GeneralSettings_MaxBatchsize {
            get {
                return ResourceManager.GetString("MailAccountPropertiesView_GeneralSettings_MaxBatchsize", resourceCulture);
            }
        }
        
        public static string MailAccountPropertiesView_GeneralSettings_MaxBatchsize_ToolTip {
            get {
                return ResourceManager.GetString("MailAccountPropertiesView_GeneralSettings_MaxBatchsize_ToolTip", resourceCulture);
            }
        }
        
        public static string MailAccountPropertiesView_GeneralSettings_MaxPollingsize {
            get {
                return ResourceManager.GetString("MailAccountPropertiesView_GeneralSettings_MaxPollingsize", resourceCulture);
            }
        }
        
        public static string MailAccountPropertiesView_GeneralSettings_MaxPollingsize_ToolTip {
            get {
                return ResourceManager.GetString("MailAccountPropertiesView_GeneralSettings_MaxPollingsize_ToolTip", resourceCulture);
            }
        }
        
        public static string MailAccountPropertiesView_GeneralSettings_Name {
            get {
                return ResourceManager.GetString("MailAccountPropertiesView_GeneralSettings_Name", resourceCulture);
            }
        }
        
        public static string MailAccountPropertiesView_GeneralSettings_ProcessServer {
            get {
                return ResourceManager.GetString("MailAccountPropertiesView_GeneralSettings_ProcessServer", resourceCulture);
            }
        }
        
        public static string MailAccountPropertiesView_GeneralSettings_ProcessServer_ToolTip {
            get {
                return ResourceManager.GetString("MailAccountPropertiesView_GeneralSettings_ProcessServer_ToolTip", resourceCulture);
            }
        }
        
        public static string MailAccountPropertiesView_GeneralSettings_Title {
            get {
                return ResourceManager.GetString("MailAccountPropertiesView_GeneralSettings_Title", resourceCulture);
            }
        }
        
        public static string MailAccountPropertiesView_SortType {
            get {
                return ResourceManager.GetString("MailAccountPropertiesView_SortType", resourceCulture);
            }
        }
        
        public static string MailAccountPropertiesView_SortType_ToolTip {
            get {
                return ResourceManager.GetString("MailAccountPropertiesView_SortType_ToolTip", resourceCulture);
            }
        }
        
        public static string MailAccountUsersView_Text1 {
            get {
                return ResourceManager.GetString("MailAccountUsersView_Text1", resourceCulture);
            }
        }
        
        public static string MailAccountUsersView_Text1_ToolTip {
            get {
                return ResourceManager.GetString("MailAccountUsersView_Text1_ToolTip", resourceCulture);
            }
        }
        
        public static string MailAccountUsersView_Text2 {
            get {
                return ResourceManager.GetString("MailAccountUsersView_Text2", resourceCulture);
            }
        }
        
        public static string MailAccountUsersView_Text2_ToolTip {
            get {
                return ResourceManager.GetString("MailAccountUsersView_Text2_ToolTip", resourceCulture);
            }
        }
        
        public static string MailAccountUsersView_Text3 {
            get {
                return ResourceManager.GetString("MailAccountUsersView_Text3", resourceCulture);
            }
        }
        
        public static string MailAccountUsersView_Text3_ToolTip {
            get {
                return ResourceManager.GetString("MailAccountUsersView_Text3_ToolTip", resourceCulture);
            }
        }
        
        public static string MailAccountUsersView_Text4_ToolTip {
            get {
                return ResourceManager.GetString("MailAccountUsersView_Text4_ToolTip", resourceCulture);
            }
        }
        
        public static string MailAccountUsersView_Text5 {
            get {
                return ResourceManager.GetString("MailAccountUsersView_Text5", resourceCulture);
            }
        }
        
        public static string MailAccountUsersView_Text5_ToolTip {
            get {
                return ResourceManager.GetString("MailAccountUsersView_Text5_ToolTip", resourceCulture);
            }
        }
        
        public static string MailAccountUsersView_Title {
            get {
                return ResourceManager.GetString("MailAccountUsersView_Title", resourceCulture);
            }
        }
        
        public static string MainView_PublishConfiguration {
            get {
                return ResourceManager.GetString("MainView_PublishConfiguration", resourceCulture);
            }
        }
        
        public static string MainView_PublishConfiguration_ToolTip {
            get {
                return ResourceManager.GetString("MainView_PublishConfiguration_ToolTip", resourceCulture);
            }
        }
        
        public static string MainView_Publishing {
            get {
                return ResourceManager.GetString("MainView_Publishing", resourceCulture);
            }
        }
        
        public static string MainView_Validating {
            get {
                return ResourceManager.GetString("MainView_Validating", resourceCulture);
            }
        }
        
        public static string MainWindow_No {
            get {
                return ResourceManager.GetString("MainWindow_No", resourceCulture);
            }
        }
        
        public static string MainWindow_Yes {
            get {
                return ResourceManager.GetString("MainWindow_Yes", resourceCulture);
            }
        }
        
        public static string MainWindow_NoInitialValidation {
            get {
                return ResourceManager.GetString("MainWindow_NoInitialValidation", resourceCulture);
            }
        }
        
        public static string MainWindow_NoInitialValidation_ToolTip {
            get {
                return ResourceManager.GetString("MainWindow_NoInitialValidation_ToolTip", resourceCulture);
            }
        }
        
        public static string MergeSettingsView_AllowMismatch {
            get {
                return ResourceManager.GetString("MergeSettingsView_AllowMismatch", resourceCulture);
            }
        }
        
        public static string MergeSettingsView_AllowMismatch_ToolTip {
            get {
                return ResourceManager.GetString("MergeSettingsView_AllowMismatch_ToolTip", resourceCulture);
            }
        }
        
        public static string MergeSettingsView_CopyMediaToParent {
            get {
                return ResourceManager.GetString("MergeSettingsView_CopyMediaToParent", resourceCulture);
            }
        }
        
        public static string MergeSettingsView_CopyMediaToParent_ToolTip {
            get {
                return ResourceManager.GetString("MergeSettingsView_CopyMediaToParent_ToolTip", resourceCulture);
            }
        }
        
        public static string MergeSettingsView_DocumentCount {
            get {
                return ResourceManager.GetString("MergeSettingsView_DocumentCount", resourceCulture);
            }
        }
        
        public static string MergeSettingsView_DocumentCount_ToolTip {
            get {
                return ResourceManager.GetString("MergeSettingsView_DocumentCount_ToolTip", resourceCulture);
            }
        }
        
        public static string MergeSettingsView_MergeLevel {
            get {
                return ResourceManager.GetString("MergeSettingsView_MergeLevel", resourceCulture);
            }
        }
        
        public static string MergeSettingsView_MergeMedia {
            get {
                return ResourceManager.GetString("MergeSettingsView_MergeMedia", resourceCulture);
            }
        }
        
        public static string MergeSettingsView_MergeMedia_ToolTip {
            get {
                return ResourceManager.GetString("MergeSettingsView_MergeMedia_ToolTip", resourceCulture);
            }
        }
        
        public static string MergeSettingsView_MergeStructure {
            get {
                return ResourceManager.GetString("MergeSettingsView_MergeStructure", resourceCulture);
            }
        }
        
        public static string MergeSettingsView_MergeStructure_ToolTip {
            get {
                return ResourceManager.GetString("MergeSettingsView_MergeStructure_ToolTip", resourceCulture);
            }
        }
        
        public static string MergeSettingsView_MergeType {
            get {
                return ResourceManager.GetString("MergeSettingsView_MergeType", resourceCulture);
            }
        }
        
        public static string MergeSettingsView_MergeType_ToolTip {
            get {
                return ResourceManager.GetString("MergeSettingsView_MergeType_ToolTip", resourceCulture);
            }
        }
        
        public static string MergeSettingsView_RestrictToParent {
            get {
                return ResourceManager.GetString("MergeSettingsView_RestrictToParent", resourceCulture);
            }
        }
        
        public static string MergeSettingsView_RestrictToParent_ToolTip {
            get {
                return ResourceManager.GetString("MergeSettingsView_RestrictToParent_ToolTip", resourceCulture);
            }
        }
        
        public static string MergeSettingsView_TargetType {
            get {
                return ResourceManager.GetString("MergeSettingsView_TargetType", resourceCulture);
            }
        }
        
        public static string MergeSettingsView_TargetType_ToolTip {
            get {
                return ResourceManager.GetString("MergeSettingsView_TargetType_ToolTip", resourceCulture);
            }
        }
        
        public static string MergeSettingsView_Title {
            get {
                return ResourceManager.GetString("MergeSettingsView_Title", resourceCulture);
            }
        }
        
        public static string Message_Account_Added {
            get {
                return ResourceManager.GetString("Message_Account_Added", resourceCulture);
            }
        }
        
        public static string Message_Account_Removed {
            get {
                return ResourceManager.GetString("Message_Account_Removed", resourceCulture);
            }
        }
        
        public static string Message_Accounts_Title {
            get {
                return ResourceManager.GetString("Message_Accounts_Title", resourceCulture);
            }
        }
        
        public static string Message_ActivateConfiguration_Title {
            get {
                return ResourceManager.GetString("Message_ActivateConfiguration_Title", resourceCulture);
            }
        }
        
        public static string Message_Add {
            get {
                return ResourceManager.GetString("Message_Add", resourceCulture);
            }
        }
        
        public static string Message_AddonLicenseAdded {
            get {
                return ResourceManager.GetString("Message_AddonLicenseAdded", resourceCulture);
            }
        }
        
        public static string Message_AddonLicenseAdded_Title {
            get {
                return ResourceManager.GetString("Message_AddonLicenseAdded_Title", resourceCulture);
            }
        }
        
        public static string Message_AnnotationFields {
            get {
                return ResourceManager.GetString("Message_AnnotationFields", resourceCulture);
            }
        }
        
        public static string Message_CancelEditProfile {
            get {
                return ResourceManager.GetString("Message_CancelEditProfile", resourceCulture);
            }
        }
        
        public static string Message_ConfigurationActive {
            get {
                return ResourceManager.GetString("Message_ConfigurationActive", resourceCulture);
            }
        }
        
        public static string Message_ConfigurationChanged {
            get {
                return ResourceManager.GetString("Message_ConfigurationChanged", resourceCulture);
            }
        }
        
        public static string Message_ConfigurationDeActive {
            get {
                return ResourceManager.GetString("Message_ConfigurationDeActive", resourceCulture);
            }
        }
        
        public static string Message_ConfigurationFileSaved {
            get {
                return ResourceManager.GetString("Message_ConfigurationFileSaved", resourceCulture);
            }
        }
        
        public static string Message_ConfigurationFileSavedWithErrors {
            get {
                return ResourceManager.GetString("Message_ConfigurationFileSavedWithErrors", resourceCulture);
            }
        }
        
        public static string Message_ConfigurationLoad_Title {
            get {
                return ResourceManager.GetString("Message_ConfigurationLoad_Title", resourceCulture);
            }
        }
        
        public static string Message_ConfigurationNew_Title {
            get {
                return ResourceManager.GetString("Message_ConfigurationNew_Title", resourceCulture);
            }
        }
        
        public static string Message_ConfigurationSave_Title {
            get {
                return ResourceManager.GetString("Message_ConfigurationSave_Title", resourceCulture);
            }
        }
        
        public static string Message_ConfigurationUpgrade_Title {
            get {
                return ResourceManager.GetString("Message_ConfigurationUpgrade_Title", resourceCulture);
            }
        }
        
        public static string Message_Connecting {
            get {
                return ResourceManager.GetString("Message_Connecting", resourceCulture);
            }
        }
        
        public static string Message_Connection_Failed {
            get {
                return ResourceManager.GetString("Message_Connection_Failed", resourceCulture);
            }
        }
        
        public static string Message_Connection_Successfull {
            get {
                return ResourceManager.GetString("Message_Connection_Successfull", resourceCulture);
            }
        }
        
        public static string Message_Content_IgnoredFileFormat {
            get {
                return ResourceManager.GetString("Message_Content_IgnoredFileFormat", resourceCulture);
            }
        }
        
        public static string Message_Copy {
            get {
                return ResourceManager.GetString("Message_Copy", resourceCulture);
            }
        }
        
        public static string Message_Database_Title {
            get {
                return ResourceManager.GetString("Message_Database_Title", resourceCulture);
            }
        }
        
        public static string Message_DeactivateConfiguration_Title {
            get {
                return ResourceManager.GetString("Message_DeactivateConfiguration_Title", resourceCulture);
            }
        }
        
        public static string Message_DocumentClassification {
            get {
                return ResourceManager.GetString("Message_DocumentClassification", resourceCulture);
            }
        }
        
        public static string Message_DocumentClassification_Title {
            get {
                return ResourceManager.GetString("Message_DocumentClassification_Title", resourceCulture);
            }
        }
        
        public static string Message_DocumentNotClassified {
            get {
                return ResourceManager.GetString("Message_DocumentNotClassified", resourceCulture);
            }
        }
        
        public static string Message_DocumentViewer_Title {
            get {
                return ResourceManager.GetString("Message_DocumentViewer_Title", resourceCulture);
            }
        }
        
        public static string Message_Edit {
            get {
                return ResourceManager.GetString("Message_Edit", resourceCulture);
            }
        }
        
        public static string Message_EditProfile {
            get {
                return ResourceManager.GetString("Message_EditProfile", resourceCulture);
            }
        }
        
        public static string Message_EmailNotification_IncludeFiles {
            get {
                return ResourceManager.GetString("Message_EmailNotification_IncludeFiles", resourceCulture);
            }
        }
        
        public static string Message_EmailNotification_IncludeOriginalMsg {
            get {
                return ResourceManager.GetString("Message_EmailNotification_IncludeOriginalMsg", resourceCulture);
            }
        }
        
        public static string Message_Error_ActivatingConfiguration_Title {
            get {
                return ResourceManager.GetString("Message_Error_ActivatingConfiguration_Title", resourceCulture);
            }
        }
        
        public static string Message_Error_ActivatingMigration_Title {
            get {
                return ResourceManager.GetString("Message_Error_ActivatingMigration_Title", resourceCulture);
            }
        }
        
        public static string Message_Error_AddingService {
            get {
                return ResourceManager.GetString("Message_Error_AddingService", resourceCulture);
            }
        }
        
        public static string Message_Error_AddonLicense {
            get {
                return ResourceManager.GetString("Message_Error_AddonLicense", resourceCulture);
            }
        }
        
        public static string Message_Error_Browsing {
            get {
                return ResourceManager.GetString("Message_Error_Browsing", resourceCulture);
            }
        }
        
        public static string Message_Error_CClassNameNotValid {
            get {
                return ResourceManager.GetString("Message_Error_CClassNameNotValid", resourceCulture);
            }
        }
        
        public static string Message_Error_CleanupFile_Title {
            get {
                return ResourceManager.GetString("Message_Error_CleanupFile_Title", resourceCulture);
            }
        }
        
        public static string Message_Error_ConfigurationActive {
            get {
                return ResourceManager.GetString("Message_Error_ConfigurationActive", resourceCulture);
            }
        }
        
        public static string Message_Error_ConfigurationActive_Error {
            get {
                return ResourceManager.GetString("Message_Error_ConfigurationActive_Error", resourceCulture);
            }
        }
        
        public static string Message_Error_ConfigurationActive_Logfile {
            get {
                return ResourceManager.GetString("Message_Error_ConfigurationActive_Logfile", resourceCulture);
            }
        }
        
        public static string Message_Error_ConfigurationBackupFolder {
            get {
                return ResourceManager.GetString("Message_Error_ConfigurationBackupFolder", resourceCulture);
            }
        }
        
        public static string Message_Error_ConfigurationDeActive_Logfile {
            get {
                return ResourceManager.GetString("Message_Error_ConfigurationDeActive_Logfile", resourceCulture);
            }
        }
        
        public static string Message_Error_ConfigurationDoesNotExist {
            get {
                return ResourceManager.GetString("Message_Error_ConfigurationDoesNotExist", resourceCulture);
            }
        }
        
        public static string Message_Error_ConfigurationFileSaved {
            get {
                return ResourceManager.GetString("Message_Error_ConfigurationFileSaved", resourceCulture);
            }
        }
        
        public static string Message_Error_ConfigurationLoad {
            get {
                return ResourceManager.GetString("Message_Error_ConfigurationLoad", resourceCulture);
            }
        }
        
        public static string Message_Error_ConfigurationNew {
            get {
                return ResourceManager.GetString("Message_Error_ConfigurationNew", resourceCulture);
            }
        }
        
        public static string Message_Error_ConfigurationReadOnly {
            get {
                return ResourceManager.GetString("Message_Error_ConfigurationReadOnly", resourceCulture);
            }
        }
        
        public static string Message_Error_ConfigurationSaveFailed_Title {
            get {
                return ResourceManager.GetString("Message_Error_ConfigurationSaveFailed_Title", resourceCulture);
            }
        }
        
        public static string Message_Error_ConfigurationSaveOriginalConfig {
            get {
                return ResourceManager.GetString("Message_Error_ConfigurationSaveOriginalConfig", resourceCulture);
            }
        }
        
        public static string Message_Error_ConfigurationUpgrade {
            get {
                return ResourceManager.GetString("Message_Error_ConfigurationUpgrade", resourceCulture);
            }
        }
        
        public static string Message_Error_ConfigurationUpgradeVersion {
            get {
                return ResourceManager.GetString("Message_Error_ConfigurationUpgradeVersion", resourceCulture);
            }
        }
        
        public static string Message_Error_Connection_Title {
            get {
                return ResourceManager.GetString("Message_Error_Connection_Title", resourceCulture);
            }
        }
        
        public static string Message_Error_ConnectionTest {
            get {
                return ResourceManager.GetString("Message_Error_ConnectionTest", resourceCulture);
            }
        }
        
        public static string Message_Error_ConnectKofax {
            get {
                return ResourceManager.GetString("Message_Error_ConnectKofax", resourceCulture);
            }
        }
        
        public static string Message_Error_DatabaseCopy_Title {
            get {
                return ResourceManager.GetString("Message_Error_DatabaseCopy_Title", resourceCulture);
            }
        }
        
        public static string Message_Error_DatabaseColumnMismatch_Title {
            get {
                return ResourceManager.GetString("Message_Error_DatabaseColumnMismatch_Title", resourceCulture);
            }
        }
        
        public static string Message_Error_DatabaseColumnMismatch {
            get {
                return ResourceManager.GetString("Message_Error_DatabaseColumnMismatch", resourceCulture);
            }
        }
        
        public static string Message_Error_DatabaseInvalid {
            get {
                return ResourceManager.GetString("Message_Error_DatabaseInvalid", resourceCulture);
            }
        }
        
        public static string Message_Error_DatabaseInvalidColumn {
            get {
                return ResourceManager.GetString("Message_Error_DatabaseInvalidColumn", resourceCulture);
            }
        }
        
        public static string Message_Error_DatabasePaste_Title {
            get {
                return ResourceManager.GetString("Message_Error_DatabasePaste_Title", resourceCulture);
            }
        }
        
        public static string Message_Error_DeactivatingConfiguration_Title {
            get {
                return ResourceManager.GetString("Message_Error_DeactivatingConfiguration_Title", resourceCulture);
            }
        }
        
        public static string Message_Error_DeactivatingMigration_Title {
            get {
                return ResourceManager.GetString("Message_Error_DeactivatingMigration_Title", resourceCulture);
            }
        }
        
        public static string Message_Error_DictionaryFileNotFound {
            get {
                return ResourceManager.GetString("Message_Error_DictionaryFileNotFound", resourceCulture);
            }
        }
        
        public static string Message_Error_DocumentNotPDFOrImage {
            get {
                return ResourceManager.GetString("Message_Error_DocumentNotPDFOrImage", resourceCulture);
            }
        }
        
        public static string Message_Error_DocumentViewer {
            get {
                return ResourceManager.GetString("Message_Error_DocumentViewer", resourceCulture);
            }
        }
        
        public static string Message_Error_ExternalProjectCopy_Title {
            get {
                return ResourceManager.GetString("Message_Error_ExternalProjectCopy_Title", resourceCulture);
            }
        }
        
        public static string Message_Error_ExternalProjectPaste_Title {
            get {
                return ResourceManager.GetString("Message_Error_ExternalProjectPaste_Title", resourceCulture);
            }
        }
        
        public static string Message_Error_FieldFormatterCopy {
            get {
                return ResourceManager.GetString("Message_Error_FieldFormatterCopy", resourceCulture);
            }
        }
        
        public static string Message_Error_FieldFormatterInvalid {
            get {
                return ResourceManager.GetString("Message_Error_FieldFormatterInvalid", resourceCulture);
            }
        }
        
        public static string Message_Error_FIeldFormatterPaste {
            get {
                return ResourceManager.GetString("Message_Error_FIeldFormatterPaste", resourceCulture);
            }
        }
        
        public static string Message_Error_FileDoesNotExist {
            get {
                return ResourceManager.GetString("Message_Error_FileDoesNotExist", resourceCulture);
            }
        }
        
        public static string Message_Error_FileNotFound_Title {
            get {
                return ResourceManager.GetString("Message_Error_FileNotFound_Title", resourceCulture);
            }
        }
        
        public static string Message_Error_FormatterNameExists {
            get {
                return ResourceManager.GetString("Message_Error_FormatterNameExists", resourceCulture);
            }
        }
        
        public static string Message_Error_GenerateSeparator {
            get {
                return ResourceManager.GetString("Message_Error_GenerateSeparator", resourceCulture);
            }
        }
        
        public static string Message_Error_IgnoredFileFormat {
            get {
                return ResourceManager.GetString("Message_Error_IgnoredFileFormat", resourceCulture);
            }
        }
    }
}
