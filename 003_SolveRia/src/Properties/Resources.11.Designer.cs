namespace SolveRia.Properties {
    public partial class Resources {

        public static string ServiceServerView_ChangeCredentials {
            get {
                return ResourceManager.GetString("ServiceServerView_ChangeCredentials", resourceCulture);
            }
        }
        
        public static string ServiceServerView_ChangeScheduling {
            get {
                return ResourceManager.GetString("ServiceServerView_ChangeScheduling", resourceCulture);
            }
        }
        
        public static string ServiceServerView_EditScheduling {
            get {
                return ResourceManager.GetString("ServiceServerView_EditScheduling", resourceCulture);
            }
        }
        
        public static string ServiceServerView_Grid_Text1 {
            get {
                return ResourceManager.GetString("ServiceServerView_Grid_Text1", resourceCulture);
            }
        }
        
        public static string ServiceServerView_Grid_Text2 {
            get {
                return ResourceManager.GetString("ServiceServerView_Grid_Text2", resourceCulture);
            }
        }
        
        public static string ServiceServerView_Grid_Text3 {
            get {
                return ResourceManager.GetString("ServiceServerView_Grid_Text3", resourceCulture);
            }
        }
        
        public static string ServiceServerView_Grid_Text4 {
            get {
                return ResourceManager.GetString("ServiceServerView_Grid_Text4", resourceCulture);
            }
        }
        
        public static string ServiceServerView_RemoveService {
            get {
                return ResourceManager.GetString("ServiceServerView_RemoveService", resourceCulture);
            }
        }
        
        public static string ServiceServerView_SaveCredentials {
            get {
                return ResourceManager.GetString("ServiceServerView_SaveCredentials", resourceCulture);
            }
        }
        
        public static string ServiceServerView_ServiceName {
            get {
                return ResourceManager.GetString("ServiceServerView_ServiceName", resourceCulture);
            }
        }
        
        public static string ServiceServerView_Start {
            get {
                return ResourceManager.GetString("ServiceServerView_Start", resourceCulture);
            }
        }
        
        public static string ServiceServerView_StartAll {
            get {
                return ResourceManager.GetString("ServiceServerView_StartAll", resourceCulture);
            }
        }
        
        public static string ServiceServerView_StartMode {
            get {
                return ResourceManager.GetString("ServiceServerView_StartMode", resourceCulture);
            }
        }
        
        public static string ServiceServerView_Status {
            get {
                return ResourceManager.GetString("ServiceServerView_Status", resourceCulture);
            }
        }
        
        public static string ServiceServerView_Stop {
            get {
                return ResourceManager.GetString("ServiceServerView_Stop", resourceCulture);
            }
        }
        
        public static string ServiceServerView_StopAll {
            get {
                return ResourceManager.GetString("ServiceServerView_StopAll", resourceCulture);
            }
        }
        
        public static string ServiceServerView_WindowsUser {
            get {
                return ResourceManager.GetString("ServiceServerView_WindowsUser", resourceCulture);
            }
        }
        
        public static string ServiceView_RemoveService {
            get {
                return ResourceManager.GetString("ServiceView_RemoveService", resourceCulture);
            }
        }
        
        public static string ServiceView_Title {
            get {
                return ResourceManager.GetString("ServiceView_Title", resourceCulture);
            }
        }
        
        public static string SharepointAuthenticationView_Authentication_AuthenticationMode {
            get {
                return ResourceManager.GetString("SharepointAuthenticationView_Authentication_AuthenticationMode", resourceCulture);
            }
        }
        
        public static string SharepointAuthenticationView_Authentication_AuthenticationMode_FormsAuthentication {
            get {
                return ResourceManager.GetString("SharepointAuthenticationView_Authentication_AuthenticationMode_FormsAuthentication", resourceCulture);
            }
        }
        
        public static string SharepointAuthenticationView_Authentication_AuthenticationMode_Office365 {
            get {
                return ResourceManager.GetString("SharepointAuthenticationView_Authentication_AuthenticationMode_Office365", resourceCulture);
            }
        }
        
        public static string SharepointAuthenticationView_Authentication_AuthenticationMode_SpecifiedCredentials {
            get {
                return ResourceManager.GetString("SharepointAuthenticationView_Authentication_AuthenticationMode_SpecifiedCredentials", resourceCulture);
            }
        }
        
        public static string SharepointAuthenticationView_Authentication_AuthenticationMode_WindowsCredentials {
            get {
                return ResourceManager.GetString("SharepointAuthenticationView_Authentication_AuthenticationMode_WindowsCredentials", resourceCulture);
            }
        }
        
        public static string SharepointAuthenticationView_Authentication_Domain {
            get {
                return ResourceManager.GetString("SharepointAuthenticationView_Authentication_Domain", resourceCulture);
            }
        }
        
        public static string SharepointAuthenticationView_Authentication_Password {
            get {
                return ResourceManager.GetString("SharepointAuthenticationView_Authentication_Password", resourceCulture);
            }
        }
        
        public static string SharepointAuthenticationView_Authentication_Title {
            get {
                return ResourceManager.GetString("SharepointAuthenticationView_Authentication_Title", resourceCulture);
            }
        }
        
        public static string SharepointAuthenticationView_Authentication_UserName {
            get {
                return ResourceManager.GetString("SharepointAuthenticationView_Authentication_UserName", resourceCulture);
            }
        }
        
        public static string SharepointSettingsView_DestinationSettings_FolderName {
            get {
                return ResourceManager.GetString("SharepointSettingsView_DestinationSettings_FolderName", resourceCulture);
            }
        }
        
        public static string SharepointSettingsView_DestinationSettings_FolderName_ToolTip {
            get {
                return ResourceManager.GetString("SharepointSettingsView_DestinationSettings_FolderName_ToolTip", resourceCulture);
            }
        }
        
        public static string SharepointSettingsView_DestinationSettings_LibraryName {
            get {
                return ResourceManager.GetString("SharepointSettingsView_DestinationSettings_LibraryName", resourceCulture);
            }
        }
        
        public static string SharepointSettingsView_DestinationSettings_LibraryName_ToolTip {
            get {
                return ResourceManager.GetString("SharepointSettingsView_DestinationSettings_LibraryName_ToolTip", resourceCulture);
            }
        }
        
        public static string SharepointSettingsView_DestinationSettings_SubSiteUrl {
            get {
                return ResourceManager.GetString("SharepointSettingsView_DestinationSettings_SubSiteUrl", resourceCulture);
            }
        }
        
        public static string SharepointSettingsView_DestinationSettings_SubSiteUrl_ToolTip {
            get {
                return ResourceManager.GetString("SharepointSettingsView_DestinationSettings_SubSiteUrl_ToolTip", resourceCulture);
            }
        }
        
        public static string SharepointSettingsView_DestinationSettings_Title {
            get {
                return ResourceManager.GetString("SharepointSettingsView_DestinationSettings_Title", resourceCulture);
            }
        }
        
        public static string SharepointSettingsView_DestinationSettings_UseDynamicDestination {
            get {
                return ResourceManager.GetString("SharepointSettingsView_DestinationSettings_UseDynamicDestination", resourceCulture);
            }
        }
        
        public static string SharepointSettingsView_DestinationSettings_UseFixedDestination {
            get {
                return ResourceManager.GetString("SharepointSettingsView_DestinationSettings_UseFixedDestination", resourceCulture);
            }
        }
        
        public static string SharepointSettingsView_SiteUrl_Connect {
            get {
                return ResourceManager.GetString("SharepointSettingsView_SiteUrl_Connect", resourceCulture);
            }
        }
        
        public static string SharepointSettingsView_SiteUrl_Connect_ToolTip {
            get {
                return ResourceManager.GetString("SharepointSettingsView_SiteUrl_Connect_ToolTip", resourceCulture);
            }
        }
        
        public static string SharepointSettingsView_SiteUrl_SiteUrl {
            get {
                return ResourceManager.GetString("SharepointSettingsView_SiteUrl_SiteUrl", resourceCulture);
            }
        }
        
        public static string SharepointSettingsView_SiteUrl_SiteUrl_ToolTip {
            get {
                return ResourceManager.GetString("SharepointSettingsView_SiteUrl_SiteUrl_ToolTip", resourceCulture);
            }
        }
        
        public static string SharepointSettingsView_SiteUrl_Title {
            get {
                return ResourceManager.GetString("SharepointSettingsView_SiteUrl_Title", resourceCulture);
            }
        }
        
        public static string SmtpView_ConnectionSettings_From {
            get {
                return ResourceManager.GetString("SmtpView_ConnectionSettings_From", resourceCulture);
            }
        }
        
        public static string SmtpView_ConnectionSettings_From_ToolTip {
            get {
                return ResourceManager.GetString("SmtpView_ConnectionSettings_From_ToolTip", resourceCulture);
            }
        }
        
        public static string SmtpView_ConnectionSettings_HostName {
            get {
                return ResourceManager.GetString("SmtpView_ConnectionSettings_HostName", resourceCulture);
            }
        }
        
        public static string SmtpView_ConnectionSettings_HostName_ToolTip {
            get {
                return ResourceManager.GetString("SmtpView_ConnectionSettings_HostName_ToolTip", resourceCulture);
            }
        }
        
        public static string SmtpView_ConnectionSettings_Password {
            get {
                return ResourceManager.GetString("SmtpView_ConnectionSettings_Password", resourceCulture);
            }
        }
        
        public static string SmtpView_ConnectionSettings_Port {
            get {
                return ResourceManager.GetString("SmtpView_ConnectionSettings_Port", resourceCulture);
            }
        }
        
        public static string SmtpView_ConnectionSettings_Title {
            get {
                return ResourceManager.GetString("SmtpView_ConnectionSettings_Title", resourceCulture);
            }
        }
        
        public static string SmtpView_ConnectionSettings_UserName {
            get {
                return ResourceManager.GetString("SmtpView_ConnectionSettings_UserName", resourceCulture);
            }
        }
        
        public static string SortSettingsView_Grid_Column1 {
            get {
                return ResourceManager.GetString("SortSettingsView_Grid_Column1", resourceCulture);
            }
        }
        
        public static string SortSettingsView_Grid_Column1_ToolTip {
            get {
                return ResourceManager.GetString("SortSettingsView_Grid_Column1_ToolTip", resourceCulture);
            }
        }
        
        public static string SortSettingsView_Grid_Column2 {
            get {
                return ResourceManager.GetString("SortSettingsView_Grid_Column2", resourceCulture);
            }
        }
        
        public static string SortSettingsView_Grid_Column3 {
            get {
                return ResourceManager.GetString("SortSettingsView_Grid_Column3", resourceCulture);
            }
        }
        
        public static string SortSettingsView_ParentSortLevel {
            get {
                return ResourceManager.GetString("SortSettingsView_ParentSortLevel", resourceCulture);
            }
        }
        
        public static string SortSettingsView_ParentSortLevel_ToolTip {
            get {
                return ResourceManager.GetString("SortSettingsView_ParentSortLevel_ToolTip", resourceCulture);
            }
        }
        
        public static string SortSettingsView_SortInParent {
            get {
                return ResourceManager.GetString("SortSettingsView_SortInParent", resourceCulture);
            }
        }
        
        public static string SortSettingsView_SortInParent_ToolTip {
            get {
                return ResourceManager.GetString("SortSettingsView_SortInParent_ToolTip", resourceCulture);
            }
        }
        
        public static string SortSettingsView_Title {
            get {
                return ResourceManager.GetString("SortSettingsView_Title", resourceCulture);
            }
        }
        
        public static string SortSettingsView_UnsortedDocumentLocation {
            get {
                return ResourceManager.GetString("SortSettingsView_UnsortedDocumentLocation", resourceCulture);
            }
        }
        
        public static string SortSettingsView_UnsortedDocumentLocation_ToolTip {
            get {
                return ResourceManager.GetString("SortSettingsView_UnsortedDocumentLocation_ToolTip", resourceCulture);
            }
        }
        
        public static string SpAuthenticationView_Authentication_Title {
            get {
                return ResourceManager.GetString("SpAuthenticationView_Authentication_Title", resourceCulture);
            }
        }
        
        public static string SplashScreen_KC_BatchClasses {
            get {
                return ResourceManager.GetString("SplashScreen_KC_BatchClasses", resourceCulture);
            }
        }
        
        public static string SplashScreen_KC_Connected {
            get {
                return ResourceManager.GetString("SplashScreen_KC_Connected", resourceCulture);
            }
        }
        
        public static string SplashScreen_KC_Connecting {
            get {
                return ResourceManager.GetString("SplashScreen_KC_Connecting", resourceCulture);
            }
        }
        
        public static string SplashScreen_KC_DocumentClasses {
            get {
                return ResourceManager.GetString("SplashScreen_KC_DocumentClasses", resourceCulture);
            }
        }
        
        public static string SplashScreen_KC_FolderClasses {
            get {
                return ResourceManager.GetString("SplashScreen_KC_FolderClasses", resourceCulture);
            }
        }
        
        public static string SplashScreen_KC_FormTypes {
            get {
                return ResourceManager.GetString("SplashScreen_KC_FormTypes", resourceCulture);
            }
        }
        
        public static string SplashScreen_Version {
            get {
                return ResourceManager.GetString("SplashScreen_Version", resourceCulture);
            }
        }
        
        public static string Status_Cancel {
            get {
                return ResourceManager.GetString("Status_Cancel", resourceCulture);
            }
        }
        
        public static string Status_Reject {
            get {
                return ResourceManager.GetString("Status_Reject", resourceCulture);
            }
        }
        
        public static string StatusBarView_Text1_ToolTip {
            get {
                return ResourceManager.GetString("StatusBarView_Text1_ToolTip", resourceCulture);
            }
        }
        
        public static string StatusBarView_Text2_ToolTip {
            get {
                return ResourceManager.GetString("StatusBarView_Text2_ToolTip", resourceCulture);
            }
        }
        
        public static string StatusBarView_Text3_ToolTip {
            get {
                return ResourceManager.GetString("StatusBarView_Text3_ToolTip", resourceCulture);
            }
        }
        
        public static string StatusBarView_Text4_ToolTip {
            get {
                return ResourceManager.GetString("StatusBarView_Text4_ToolTip", resourceCulture);
            }
        }
        
        public static string StatusBarView_Text5_ToolTip {
            get {
                return ResourceManager.GetString("StatusBarView_Text5_ToolTip", resourceCulture);
            }
        }
        
        public static string StructureLog_Activities {
            get {
                return ResourceManager.GetString("StructureLog_Activities", resourceCulture);
            }
        }
        
        public static string StructureLog_BatchExtractionResults {
            get {
                return ResourceManager.GetString("StructureLog_BatchExtractionResults", resourceCulture);
            }
        }
        
        public static string StructureLog_DocumentExtractionResults {
            get {
                return ResourceManager.GetString("StructureLog_DocumentExtractionResults", resourceCulture);
            }
        }
        
        public static string StructureLog_DocumentTypes {
            get {
                return ResourceManager.GetString("StructureLog_DocumentTypes", resourceCulture);
            }
        }
        
        public static string StructureLog_StructureLog {
            get {
                return ResourceManager.GetString("StructureLog_StructureLog", resourceCulture);
            }
        }
        
        public static string StructureLog_Title {
            get {
                return ResourceManager.GetString("StructureLog_Title", resourceCulture);
            }
        }
        
        public static string TestDocument_TestSuiteFile {
            get {
                return ResourceManager.GetString("TestDocument_TestSuiteFile", resourceCulture);
            }
        }
        
        public static string TestDocumentsView_CheckTestDocument_ToolTip {
            get {
                return ResourceManager.GetString("TestDocumentsView_CheckTestDocument_ToolTip", resourceCulture);
            }
        }
        
        public static string TestDocumentsView_DocumentFolder {
            get {
                return ResourceManager.GetString("TestDocumentsView_DocumentFolder", resourceCulture);
            }
        }
        
        public static string TestDocumentsView_Filename {
            get {
                return ResourceManager.GetString("TestDocumentsView_Filename", resourceCulture);
            }
        }
        
        public static string TestDocumentsView_JPEG_ToolTip {
            get {
                return ResourceManager.GetString("TestDocumentsView_JPEG_ToolTip", resourceCulture);
            }
        }
        
        public static string TestDocumentsView_PDF_ToolTip {
            get {
                return ResourceManager.GetString("TestDocumentsView_PDF_ToolTip", resourceCulture);
            }
        }
        
        public static string TestDocumentsView_PNG_ToolTip {
            get {
                return ResourceManager.GetString("TestDocumentsView_PNG_ToolTip", resourceCulture);
            }
        }
        
        public static string TestDocumentsView_TIF_ToolTip {
            get {
                return ResourceManager.GetString("TestDocumentsView_TIF_ToolTip", resourceCulture);
            }
        }
        
        public static string TestResults_Compare {
            get {
                return ResourceManager.GetString("TestResults_Compare", resourceCulture);
            }
        }
        
        public static string TestResults_Compare_ToolTip {
            get {
                return ResourceManager.GetString("TestResults_Compare_ToolTip", resourceCulture);
            }
        }
        
        public static string TestResults_FieldName {
            get {
                return ResourceManager.GetString("TestResults_FieldName", resourceCulture);
            }
        }
        
        public static string TestResults_FieldValue {
            get {
                return ResourceManager.GetString("TestResults_FieldValue", resourceCulture);
            }
        }
        
        public static string TestResults_FileName {
            get {
                return ResourceManager.GetString("TestResults_FileName", resourceCulture);
            }
        }
        
        public static string TestResults_Page {
            get {
                return ResourceManager.GetString("TestResults_Page", resourceCulture);
            }
        }
        
        public static string TestResults_ShowValidFields {
            get {
                return ResourceManager.GetString("TestResults_ShowValidFields", resourceCulture);
            }
        }
        
        public static string TestSuite_Close {
            get {
                return ResourceManager.GetString("TestSuite_Close", resourceCulture);
            }
        }
        
        public static string TestSuite_CopyText {
            get {
                return ResourceManager.GetString("TestSuite_CopyText", resourceCulture);
            }
        }
        
        public static string TestSuiteDialog_Error_CannotLoadFile {
            get {
                return ResourceManager.GetString("TestSuiteDialog_Error_CannotLoadFile", resourceCulture);
            }
        }
        
        public static string TestSuiteDialog_Error_Title {
            get {
                return ResourceManager.GetString("TestSuiteDialog_Error_Title", resourceCulture);
            }
        }
        
        public static string TestSuiteDialog_FieldsSelection_Activity {
            get {
                return ResourceManager.GetString("TestSuiteDialog_FieldsSelection_Activity", resourceCulture);
            }
        }
        
        public static string TestSuiteDialog_FieldsSelection_FieldType {
            get {
                return ResourceManager.GetString("TestSuiteDialog_FieldsSelection_FieldType", resourceCulture);
            }
        }
        
        public static string TestSuiteDialog_FieldsSelection_Override {
            get {
                return ResourceManager.GetString("TestSuiteDialog_FieldsSelection_Override", resourceCulture);
            }
        }
        
        public static string TestSuiteDialog_FieldsSelection_Override_ToolTip {
            get {
                return ResourceManager.GetString("TestSuiteDialog_FieldsSelection_Override_ToolTip", resourceCulture);
            }
        }
        
        public static string TestSuiteDialog_FieldsSelection_ShowError_ToolTip {
            get {
                return ResourceManager.GetString("TestSuiteDialog_FieldsSelection_ShowError_ToolTip", resourceCulture);
            }
        }
        
        public static string TestSuiteDialog_FieldsSelection_Title {
            get {
                return ResourceManager.GetString("TestSuiteDialog_FieldsSelection_Title", resourceCulture);
            }
        }
        
        public static string TestSuiteDialog_FieldsSelection_ToolTip {
            get {
                return ResourceManager.GetString("TestSuiteDialog_FieldsSelection_ToolTip", resourceCulture);
            }
        }
        
        public static string TestSuiteDialog_FieldsSelection_Visible_ToolTip {
            get {
                return ResourceManager.GetString("TestSuiteDialog_FieldsSelection_Visible_ToolTip", resourceCulture);
            }
        }
        
        public static string TestSuiteDialog_ResultsFile_Title {
            get {
                return ResourceManager.GetString("TestSuiteDialog_ResultsFile_Title", resourceCulture);
            }
        }
        
        public static string TestSuiteDialog_RuleSelection_Title {
            get {
                return ResourceManager.GetString("TestSuiteDialog_RuleSelection_Title", resourceCulture);
            }
        }
        
        public static string TestSuiteDialog_Workflow_Activity {
            get {
                return ResourceManager.GetString("TestSuiteDialog_Workflow_Activity", resourceCulture);
            }
        }
        
        public static string TestSuiteDialog_Workflow_ActivityType {
            get {
                return ResourceManager.GetString("TestSuiteDialog_Workflow_ActivityType", resourceCulture);
            }
        }
        
        public static string TestSuiteDialog_Workflow_Profile {
            get {
                return ResourceManager.GetString("TestSuiteDialog_Workflow_Profile", resourceCulture);
            }
        }
        
        public static string TestSuiteDialog_Workflow_Title {
            get {
                return ResourceManager.GetString("TestSuiteDialog_Workflow_Title", resourceCulture);
            }
        }
        
        public static string TestSuiteDialog_Workflow_ToolTip {
            get {
                return ResourceManager.GetString("TestSuiteDialog_Workflow_ToolTip", resourceCulture);
            }
        }
        
        public static string TextAnnotationView_AnnotationText {
            get {
                return ResourceManager.GetString("TextAnnotationView_AnnotationText", resourceCulture);
            }
        }
        
        public static string TextAnnotationView_Browse {
            get {
                return ResourceManager.GetString("TextAnnotationView_Browse", resourceCulture);
            }
        }
        
        public static string TextAnnotationView_CounterFile {
            get {
                return ResourceManager.GetString("TextAnnotationView_CounterFile", resourceCulture);
            }
        }
        
        public static string TextAnnotationView_CounterIncrement {
            get {
                return ResourceManager.GetString("TextAnnotationView_CounterIncrement", resourceCulture);
            }
        }
        
        public static string TextAnnotationView_CounterIncrement_ToolTip {
            get {
                return ResourceManager.GetString("TextAnnotationView_CounterIncrement_ToolTip", resourceCulture);
            }
        }
        
        public static string TextAnnotationView_DocumentLocation {
            get {
                return ResourceManager.GetString("TextAnnotationView_DocumentLocation", resourceCulture);
            }
        }
        
        public static string TextAnnotationView_DocumentLocation_ToolTip {
            get {
                return ResourceManager.GetString("TextAnnotationView_DocumentLocation_ToolTip", resourceCulture);
            }
        }
        
        public static string TextAnnotationView_FontSize {
            get {
                return ResourceManager.GetString("TextAnnotationView_FontSize", resourceCulture);
            }
        }
        
        public static string TextAnnotationView_FontSize_ToolTip {
            get {
                return ResourceManager.GetString("TextAnnotationView_FontSize_ToolTip", resourceCulture);
            }
        }
        
        public static string TextAnnotationView_InsertPageAt {
            get {
                return ResourceManager.GetString("TextAnnotationView_InsertPageAt", resourceCulture);
            }
        }
        
        public static string TextAnnotationView_InsertPageAt_ToolTip {
            get {
                return ResourceManager.GetString("TextAnnotationView_InsertPageAt_ToolTip", resourceCulture);
            }
        }
        
        public static string TextAnnotationView_LocationX {
            get {
                return ResourceManager.GetString("TextAnnotationView_LocationX", resourceCulture);
            }
        }
        
        public static string TextAnnotationView_LocationY {
            get {
                return ResourceManager.GetString("TextAnnotationView_LocationY", resourceCulture);
            }
        }
        
        public static string TextAnnotationView_Rotation {
            get {
                return ResourceManager.GetString("TextAnnotationView_Rotation", resourceCulture);
            }
        }
        
        public static string TextAnnotationView_Rotation_ToolTip {
            get {
                return ResourceManager.GetString("TextAnnotationView_Rotation_ToolTip", resourceCulture);
            }
        }
        
        public static string TextGeneralSettingsView_AddDoubleQuotes {
            get {
                return ResourceManager.GetString("TextGeneralSettingsView_AddDoubleQuotes", resourceCulture);
            }
        }
        
        public static string TextGeneralSettingsView_AddDoubleQuotes_ToolTip {
            get {
                return ResourceManager.GetString("TextGeneralSettingsView_AddDoubleQuotes_ToolTip", resourceCulture);
            }
        }
        
        public static string TextGeneralSettingsView_Append {
            get {
                return ResourceManager.GetString("TextGeneralSettingsView_Append", resourceCulture);
            }
        }
        
        public static string TextGeneralSettingsView_Append_ToolTip {
            get {
                return ResourceManager.GetString("TextGeneralSettingsView_Append_ToolTip", resourceCulture);
            }
        }
        
        public static string TextGeneralSettingsView_FileExtension {
            get {
                return ResourceManager.GetString("TextGeneralSettingsView_FileExtension", resourceCulture);
            }
        }
        
        public static string TextGeneralSettingsView_FileExtension_ToolTip {
            get {
                return ResourceManager.GetString("TextGeneralSettingsView_FileExtension_ToolTip", resourceCulture);
            }
        }
        
        public static string TextGeneralSettingsView_IncludeFieldNames {
            get {
                return ResourceManager.GetString("TextGeneralSettingsView_IncludeFieldNames", resourceCulture);
            }
        }
        
        public static string TextGeneralSettingsView_IncludeFieldNames_ToolTip {
            get {
                return ResourceManager.GetString("TextGeneralSettingsView_IncludeFieldNames_ToolTip", resourceCulture);
            }
        }
        
        public static string TextGeneralSettingsView_IncludeHeader {
            get {
                return ResourceManager.GetString("TextGeneralSettingsView_IncludeHeader", resourceCulture);
            }
        }
        
        public static string TextGeneralSettingsView_IncludeHeader_ToolTip {
            get {
                return ResourceManager.GetString("TextGeneralSettingsView_IncludeHeader_ToolTip", resourceCulture);
            }
        }
        
        public static string TextGeneralSettingsView_Separator {
            get {
                return ResourceManager.GetString("TextGeneralSettingsView_Separator", resourceCulture);
            }
        }
        
        public static string TextGeneralSettingsView_Separator_ToolTip {
            get {
                return ResourceManager.GetString("TextGeneralSettingsView_Separator_ToolTip", resourceCulture);
            }
        }
        
        public static string TextGeneralSettingsView_TableSeparation {
            get {
                return ResourceManager.GetString("TextGeneralSettingsView_TableSeparation", resourceCulture);
            }
        }
        
        public static string TextGeneralSettingsView_TableSeparation_ToolTip {
            get {
                return ResourceManager.GetString("TextGeneralSettingsView_TableSeparation_ToolTip", resourceCulture);
            }
        }
        
        public static string TextGeneralSettingsView_Title {
            get {
                return ResourceManager.GetString("TextGeneralSettingsView_Title", resourceCulture);
            }
        }
        
        public static string TiffConversionView_Scaling {
            get {
                return ResourceManager.GetString("TiffConversionView_Scaling", resourceCulture);
            }
        }
        
        public static string TiffConversionView_Scaling_ToolTip {
            get {
                return ResourceManager.GetString("TiffConversionView_Scaling_ToolTip", resourceCulture);
            }
        }
        
        public static string TiffConversionView_Title {
            get {
                return ResourceManager.GetString("TiffConversionView_Title", resourceCulture);
            }
        }
        
        public static string TriggerContentsXmlView_IncludeAll {
            get {
                return ResourceManager.GetString("TriggerContentsXmlView_IncludeAll", resourceCulture);
            }
        }
        
        public static string TriggerContentsXmlView_IncludeAll_ToolTip {
            get {
                return ResourceManager.GetString("TriggerContentsXmlView_IncludeAll_ToolTip", resourceCulture);
            }
        }
        
        public static string TriggerContentsXmlView_RemoveEmptyParentFolder {
            get {
                return ResourceManager.GetString("TriggerContentsXmlView_RemoveEmptyParentFolder", resourceCulture);
            }
        }
        
        public static string TriggerContentsXmlView_RemoveEmptyParentFolder_ToolTip {
            get {
                return ResourceManager.GetString("TriggerContentsXmlView_RemoveEmptyParentFolder_ToolTip", resourceCulture);
            }
        }
        
        public static string TriggerContentsXmlView_Title {
            get {
                return ResourceManager.GetString("TriggerContentsXmlView_Title", resourceCulture);
            }
        }
        
        public static string TriggerContentsXmlView_TriggerFormat {
            get {
                return ResourceManager.GetString("TriggerContentsXmlView_TriggerFormat", resourceCulture);
            }
        }
        
        public static string TriggerContentsXmlView_TriggerFormat_ToolTip {
            get {
                return ResourceManager.GetString("TriggerContentsXmlView_TriggerFormat_ToolTip", resourceCulture);
            }
        }
        
        public static string TriggerContentsXmlView_TriggerUpdate_ErrorAttribute {
            get {
                return ResourceManager.GetString("TriggerContentsXmlView_TriggerUpdate_ErrorAttribute", resourceCulture);
            }
        }
        
        public static string TriggerContentsXmlView_TriggerUpdate_ErrorAttribute_ToolTip {
            get {
                return ResourceManager.GetString("TriggerContentsXmlView_TriggerUpdate_ErrorAttribute_ToolTip", resourceCulture);
            }
        }
        
        public static string TriggerContentsXmlView_TriggerUpdate_ErrorNode {
            get {
                return ResourceManager.GetString("TriggerContentsXmlView_TriggerUpdate_ErrorNode", resourceCulture);
            }
        }
        
        public static string TriggerContentsXmlView_TriggerUpdate_ErrorNode_ToolTip {
            get {
                return ResourceManager.GetString("TriggerContentsXmlView_TriggerUpdate_ErrorNode_ToolTip", resourceCulture);
            }
        }
        
        public static string TriggerContentsXmlView_TriggerUpdate_ProcessValue {
            get {
                return ResourceManager.GetString("TriggerContentsXmlView_TriggerUpdate_ProcessValue", resourceCulture);
            }
        }
        
        public static string TriggerContentsXmlView_TriggerUpdate_ProcessValue_ToolTip {
            get {
                return ResourceManager.GetString("TriggerContentsXmlView_TriggerUpdate_ProcessValue_ToolTip", resourceCulture);
            }
        }
        
        public static string TriggerContentsXmlView_TriggerUpdate_Title {
            get {
                return ResourceManager.GetString("TriggerContentsXmlView_TriggerUpdate_Title", resourceCulture);
            }
        }
        
        public static string TriggerContentsXmlView_TriggerUpdate_UpdateAttribute {
            get {
                return ResourceManager.GetString("TriggerContentsXmlView_TriggerUpdate_UpdateAttribute", resourceCulture);
            }
        }
        
        public static string TriggerContentsXmlView_TriggerUpdate_UpdateAttribute_ToolTip {
            get {
                return ResourceManager.GetString("TriggerContentsXmlView_TriggerUpdate_UpdateAttribute_ToolTip", resourceCulture);
            }
        }
        
        public static string TriggerContentsXmlView_TriggerUpdate_UpdateNode {
            get {
                return ResourceManager.GetString("TriggerContentsXmlView_TriggerUpdate_UpdateNode", resourceCulture);
            }
        }
        
        public static string TriggerContentsXmlView_TriggerUpdate_UpdateNode_ToolTip {
            get {
                return ResourceManager.GetString("TriggerContentsXmlView_TriggerUpdate_UpdateNode_ToolTip", resourceCulture);
            }
        }
        
        public static string TriggerContentsXmlView_Xsd {
            get {
                return ResourceManager.GetString("TriggerContentsXmlView_Xsd", resourceCulture);
            }
        }
        
        public static string TriggerContentsXmlView_ProcessIdAttribute {
            get {
                return ResourceManager.GetString("TriggerContentsXmlView_ProcessIdAttribute", resourceCulture);
            }
        }
        
        public static string TriggerContentsXmlView_ProcessIdAttribute_ToolTip {
            get {
                return ResourceManager.GetString("TriggerContentsXmlView_ProcessIdAttribute_ToolTip", resourceCulture);
            }
        }
        
        public static string TriggerFileSimpleView_FolderSettings_Browse {
            get {
                return ResourceManager.GetString("TriggerFileSimpleView_FolderSettings_Browse", resourceCulture);
            }
        }
        
        public static string TriggerFileSimpleView_FolderSettings_Folder {
            get {
                return ResourceManager.GetString("TriggerFileSimpleView_FolderSettings_Folder", resourceCulture);
            }
        }
        
        public static string TriggerFileSimpleView_FolderSettings_ImportRecursively {
            get {
                return ResourceManager.GetString("TriggerFileSimpleView_FolderSettings_ImportRecursively", resourceCulture);
            }
        }
    }
}
