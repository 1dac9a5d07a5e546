namespace SolveRia.Properties {
    /// <summary>
    ///   A strongly-typed resource class, for looking up localized strings, etc.
    /// </summary>
    public partial class Resources {
        
        public static string ArchivingView_SaveExportedFiles_Browse {
            get {
                return ResourceManager.GetString("ArchivingView_SaveExportedFiles_Browse", resourceCulture);
            }
        }
        
        public static string ArchivingView_SaveExportedFiles_CreateTrigger {
            get {
                return ResourceManager.GetString("ArchivingView_SaveExportedFiles_CreateTrigger", resourceCulture);
            }
        }
        
        public static string ArchivingView_SaveExportedFiles_Enabled {
            get {
                return ResourceManager.GetString("ArchivingView_SaveExportedFiles_Enabled", resourceCulture);
            }
        }
        
        public static string ArchivingView_SaveExportedFiles_Extension {
            get {
                return ResourceManager.GetString("ArchivingView_SaveExportedFiles_Extension", resourceCulture);
            }
        }
        
        public static string ArchivingView_SaveExportedFiles_Extension_ToolTip {
            get {
                return ResourceManager.GetString("ArchivingView_SaveExportedFiles_Extension_ToolTip", resourceCulture);
            }
        }
        
        public static string ArchivingView_SaveExportedFiles_Filename {
            get {
                return ResourceManager.GetString("ArchivingView_SaveExportedFiles_Filename", resourceCulture);
            }
        }
        
        public static string ArchivingView_SaveExportedFiles_Filename_ToolTip {
            get {
                return ResourceManager.GetString("ArchivingView_SaveExportedFiles_Filename_ToolTip", resourceCulture);
            }
        }
        
        public static string ArchivingView_SaveExportedFiles_Folder {
            get {
                return ResourceManager.GetString("ArchivingView_SaveExportedFiles_Folder", resourceCulture);
            }
        }
        
        public static string ArchivingView_SaveExportedFiles_Folder_ToolTip {
            get {
                return ResourceManager.GetString("ArchivingView_SaveExportedFiles_Folder_ToolTip", resourceCulture);
            }
        }
        
        public static string ArchivingView_SaveExportedFiles_IgnoreFileExtension {
            get {
                return ResourceManager.GetString("ArchivingView_SaveExportedFiles_IgnoreFileExtension", resourceCulture);
            }
        }
        
        public static string ArchivingView_SaveExportedFiles_IgnoreFileExtension_ToolTip {
            get {
                return ResourceManager.GetString("ArchivingView_SaveExportedFiles_IgnoreFileExtension_ToolTip", resourceCulture);
            }
        }
        
        public static string ArchivingView_SaveExportedFiles_Title {
            get {
                return ResourceManager.GetString("ArchivingView_SaveExportedFiles_Title", resourceCulture);
            }
        }
        
        public static string ArchivingView_SaveMessageFile_Browse {
            get {
                return ResourceManager.GetString("ArchivingView_SaveMessageFile_Browse", resourceCulture);
            }
        }
        
        public static string ArchivingView_SaveMessageFile_CreateTrigger {
            get {
                return ResourceManager.GetString("ArchivingView_SaveMessageFile_CreateTrigger", resourceCulture);
            }
        }
        
        public static string ArchivingView_SaveMessageFile_Enabled {
            get {
                return ResourceManager.GetString("ArchivingView_SaveMessageFile_Enabled", resourceCulture);
            }
        }
        
        public static string ArchivingView_SaveMessageFile_Extension {
            get {
                return ResourceManager.GetString("ArchivingView_SaveMessageFile_Extension", resourceCulture);
            }
        }
        
        public static string ArchivingView_SaveMessageFile_Extension_ToolTip {
            get {
                return ResourceManager.GetString("ArchivingView_SaveMessageFile_Extension_ToolTip", resourceCulture);
            }
        }
        
        public static string ArchivingView_SaveMessageFile_Filename {
            get {
                return ResourceManager.GetString("ArchivingView_SaveMessageFile_Filename", resourceCulture);
            }
        }
        
        public static string ArchivingView_SaveMessageFile_Filename_ToolTip {
            get {
                return ResourceManager.GetString("ArchivingView_SaveMessageFile_Filename_ToolTip", resourceCulture);
            }
        }
        
        public static string ArchivingView_SaveMessageFile_Folder {
            get {
                return ResourceManager.GetString("ArchivingView_SaveMessageFile_Folder", resourceCulture);
            }
        }
        
        public static string ArchivingView_SaveMessageFile_Folder_ToolTip {
            get {
                return ResourceManager.GetString("ArchivingView_SaveMessageFile_Folder_ToolTip", resourceCulture);
            }
        }
        
        public static string ArchivingView_SaveMessageFile_IgnoreFileExtension {
            get {
                return ResourceManager.GetString("ArchivingView_SaveMessageFile_IgnoreFileExtension", resourceCulture);
            }
        }
        
        public static string ArchivingView_SaveMessageFile_IgnoreFileExtension_ToolTip {
            get {
                return ResourceManager.GetString("ArchivingView_SaveMessageFile_IgnoreFileExtension_ToolTip", resourceCulture);
            }
        }
        
        public static string ArchivingView_SaveMessageFile_Title {
            get {
                return ResourceManager.GetString("ArchivingView_SaveMessageFile_Title", resourceCulture);
            }
        }
        
        public static string ArchivingView_SaveMessageReply_Browse {
            get {
                return ResourceManager.GetString("ArchivingView_SaveMessageReply_Browse", resourceCulture);
            }
        }
        
        public static string ArchivingView_SaveMessageReply_CreateTrigger {
            get {
                return ResourceManager.GetString("ArchivingView_SaveMessageReply_CreateTrigger", resourceCulture);
            }
        }
        
        public static string ArchivingView_SaveMessageReply_Enabled {
            get {
                return ResourceManager.GetString("ArchivingView_SaveMessageReply_Enabled", resourceCulture);
            }
        }
        
        public static string ArchivingView_SaveMessageReply_Extension {
            get {
                return ResourceManager.GetString("ArchivingView_SaveMessageReply_Extension", resourceCulture);
            }
        }
        
        public static string ArchivingView_SaveMessageReply_Extension_ToolTip {
            get {
                return ResourceManager.GetString("ArchivingView_SaveMessageReply_Extension_ToolTip", resourceCulture);
            }
        }
        
        public static string ArchivingView_SaveMessageReply_Filename {
            get {
                return ResourceManager.GetString("ArchivingView_SaveMessageReply_Filename", resourceCulture);
            }
        }
        
        public static string ArchivingView_SaveMessageReply_Filename_ToolTip {
            get {
                return ResourceManager.GetString("ArchivingView_SaveMessageReply_Filename_ToolTip", resourceCulture);
            }
        }
        
        public static string ArchivingView_SaveMessageReply_Folder {
            get {
                return ResourceManager.GetString("ArchivingView_SaveMessageReply_Folder", resourceCulture);
            }
        }
        
        public static string ArchivingView_SaveMessageReply_Folder_ToolTip {
            get {
                return ResourceManager.GetString("ArchivingView_SaveMessageReply_Folder_ToolTip", resourceCulture);
            }
        }
        
        public static string ArchivingView_SaveMessageReply_Title {
            get {
                return ResourceManager.GetString("ArchivingView_SaveMessageReply_Title", resourceCulture);
            }
        }
        
        public static string ArchivingView_SaveMessageReplyFile_IgnoreFileExtension {
            get {
                return ResourceManager.GetString("ArchivingView_SaveMessageReplyFile_IgnoreFileExtension", resourceCulture);
            }
        }
        
        public static string ArchivingView_SaveMessageReplyFile_IgnoreFileExtension_ToolTip {
            get {
                return ResourceManager.GetString("ArchivingView_SaveMessageReplyFile_IgnoreFileExtension_ToolTip", resourceCulture);
            }
        }
        
        public static string ArchivingView_SaveOriginalFiles_Browse {
            get {
                return ResourceManager.GetString("ArchivingView_SaveOriginalFiles_Browse", resourceCulture);
            }
        }
        
        public static string ArchivingView_SaveOriginalFiles_CreateTrigger {
            get {
                return ResourceManager.GetString("ArchivingView_SaveOriginalFiles_CreateTrigger", resourceCulture);
            }
        }
        
        public static string ArchivingView_SaveOriginalFiles_CreateTrigger_ToolTip {
            get {
                return ResourceManager.GetString("ArchivingView_SaveOriginalFiles_CreateTrigger_ToolTip", resourceCulture);
            }
        }
        
        public static string ArchivingView_SaveOriginalFiles_Enabled {
            get {
                return ResourceManager.GetString("ArchivingView_SaveOriginalFiles_Enabled", resourceCulture);
            }
        }
        
        public static string ArchivingView_SaveOriginalFiles_Extension {
            get {
                return ResourceManager.GetString("ArchivingView_SaveOriginalFiles_Extension", resourceCulture);
            }
        }
        
        public static string ArchivingView_SaveOriginalFiles_Extension_ToolTip {
            get {
                return ResourceManager.GetString("ArchivingView_SaveOriginalFiles_Extension_ToolTip", resourceCulture);
            }
        }
        
        public static string ArchivingView_SaveOriginalFiles_Filename {
            get {
                return ResourceManager.GetString("ArchivingView_SaveOriginalFiles_Filename", resourceCulture);
            }
        }
        
        public static string ArchivingView_SaveOriginalFiles_Filename_ToolTip {
            get {
                return ResourceManager.GetString("ArchivingView_SaveOriginalFiles_Filename_ToolTip", resourceCulture);
            }
        }
        
        public static string ArchivingView_SaveOriginalFiles_Folder {
            get {
                return ResourceManager.GetString("ArchivingView_SaveOriginalFiles_Folder", resourceCulture);
            }
        }
        
        public static string ArchivingView_SaveOriginalFiles_Folder_ToolTip {
            get {
                return ResourceManager.GetString("ArchivingView_SaveOriginalFiles_Folder_ToolTip", resourceCulture);
            }
        }
        
        public static string ArchivingView_SaveOriginalFiles_IgnoreFileExtension {
            get {
                return ResourceManager.GetString("ArchivingView_SaveOriginalFiles_IgnoreFileExtension", resourceCulture);
            }
        }
        
        public static string ArchivingView_SaveOriginalFiles_IgnoreFileExtension_ToolTip {
            get {
                return ResourceManager.GetString("ArchivingView_SaveOriginalFiles_IgnoreFileExtension_ToolTip", resourceCulture);
            }
        }
        
        public static string ArchivingView_SaveOriginalFiles_Title {
            get {
                return ResourceManager.GetString("ArchivingView_SaveOriginalFiles_Title", resourceCulture);
            }
        }
        
        public static string AssembliesSettingsView_AddReference {
            get {
                return ResourceManager.GetString("AssembliesSettingsView_AddReference", resourceCulture);
            }
        }
        
        public static string AssembliesSettingsView_List_ToolTip {
            get {
                return ResourceManager.GetString("AssembliesSettingsView_List_ToolTip", resourceCulture);
            }
        }
        
        public static string AssembliesSettingsView_Text1_ToolTip {
            get {
                return ResourceManager.GetString("AssembliesSettingsView_Text1_ToolTip", resourceCulture);
            }
        }
        
        public static string AssembliesSettingsView_Title {
            get {
                return ResourceManager.GetString("AssembliesSettingsView_Title", resourceCulture);
            }
        }
        
        public static string BarcodeAnnotationView_AnnotationText {
            get {
                return ResourceManager.GetString("BarcodeAnnotationView_AnnotationText", resourceCulture);
            }
        }
        
        public static string BarcodeAnnotationView_BarcodeType {
            get {
                return ResourceManager.GetString("BarcodeAnnotationView_BarcodeType", resourceCulture);
            }
        }
        
        public static string BarcodeAnnotationView_BarcodeType_ToolTip {
            get {
                return ResourceManager.GetString("BarcodeAnnotationView_BarcodeType_ToolTip", resourceCulture);
            }
        }
        
        public static string BarcodeAnnotationView_Browse {
            get {
                return ResourceManager.GetString("BarcodeAnnotationView_Browse", resourceCulture);
            }
        }
        
        public static string BarcodeAnnotationView_CodeLocation {
            get {
                return ResourceManager.GetString("BarcodeAnnotationView_CodeLocation", resourceCulture);
            }
        }
        
        public static string BarcodeAnnotationView_CodeLocation_ToolTip {
            get {
                return ResourceManager.GetString("BarcodeAnnotationView_CodeLocation_ToolTip", resourceCulture);
            }
        }
        
        public static string BarcodeAnnotationView_CodeTextLocation {
            get {
                return ResourceManager.GetString("BarcodeAnnotationView_CodeTextLocation", resourceCulture);
            }
        }
        
        public static string BarcodeAnnotationView_CodeTextLocation_ToolTip {
            get {
                return ResourceManager.GetString("BarcodeAnnotationView_CodeTextLocation_ToolTip", resourceCulture);
            }
        }
        
        public static string BarcodeAnnotationView_CounterFile {
            get {
                return ResourceManager.GetString("BarcodeAnnotationView_CounterFile", resourceCulture);
            }
        }
        
        public static string BarcodeAnnotationView_CounterFile_ToolTip {
            get {
                return ResourceManager.GetString("BarcodeAnnotationView_CounterFile_ToolTip", resourceCulture);
            }
        }
        
        public static string BarcodeAnnotationView_CounterIncrement {
            get {
                return ResourceManager.GetString("BarcodeAnnotationView_CounterIncrement", resourceCulture);
            }
        }
        
        public static string BarcodeAnnotationView_CounterIncrement_ToolTip {
            get {
                return ResourceManager.GetString("BarcodeAnnotationView_CounterIncrement_ToolTip", resourceCulture);
            }
        }
        
        public static string BarcodeAnnotationView_DocumentLocation {
            get {
                return ResourceManager.GetString("BarcodeAnnotationView_DocumentLocation", resourceCulture);
            }
        }
        
        public static string BarcodeAnnotationView_DocumentLocation_ToolTip {
            get {
                return ResourceManager.GetString("BarcodeAnnotationView_DocumentLocation_ToolTip", resourceCulture);
            }
        }
        
        public static string BarcodeAnnotationView_Existing {
            get {
                return ResourceManager.GetString("BarcodeAnnotationView_Existing", resourceCulture);
            }
        }
        
        public static string BarcodeAnnotationView_Existing_ToolTip {
            get {
                return ResourceManager.GetString("BarcodeAnnotationView_Existing_ToolTip", resourceCulture);
            }
        }
        
        public static string BarcodeAnnotationView_Height {
            get {
                return ResourceManager.GetString("BarcodeAnnotationView_Height", resourceCulture);
            }
        }
        
        public static string BarcodeAnnotationView_Height_ToolTip {
            get {
                return ResourceManager.GetString("BarcodeAnnotationView_Height_ToolTip", resourceCulture);
            }
        }
        
        public static string BarcodeAnnotationView_InsertPageAt {
            get {
                return ResourceManager.GetString("BarcodeAnnotationView_InsertPageAt", resourceCulture);
            }
        }
        
        public static string BarcodeAnnotationView_InsertPageAt_ToolTip {
            get {
                return ResourceManager.GetString("BarcodeAnnotationView_InsertPageAt_ToolTip", resourceCulture);
            }
        }
        
        public static string BarcodeAnnotationView_LocationX {
            get {
                return ResourceManager.GetString("BarcodeAnnotationView_LocationX", resourceCulture);
            }
        }
        
        public static string BarcodeAnnotationView_LocationY {
            get {
                return ResourceManager.GetString("BarcodeAnnotationView_LocationY", resourceCulture);
            }
        }
        
        public static string BarcodeAnnotationView_Margin {
            get {
                return ResourceManager.GetString("BarcodeAnnotationView_Margin", resourceCulture);
            }
        }
        
        public static string BarcodeAnnotationView_Process {
            get {
                return ResourceManager.GetString("BarcodeAnnotationView_Process", resourceCulture);
            }
        }
        
        public static string BarcodeAnnotationView_ProcessMultiple {
            get {
                return ResourceManager.GetString("BarcodeAnnotationView_ProcessMultiple", resourceCulture);
            }
        }
        
        public static string BarcodeAnnotationView_Resolution {
            get {
                return ResourceManager.GetString("BarcodeAnnotationView_Resolution", resourceCulture);
            }
        }
        
        public static string BarcodeAnnotationView_Resolution_ToolTip {
            get {
                return ResourceManager.GetString("BarcodeAnnotationView_Resolution_ToolTip", resourceCulture);
            }
        }
        
        public static string BarcodeAnnotationView_Rotation {
            get {
                return ResourceManager.GetString("BarcodeAnnotationView_Rotation", resourceCulture);
            }
        }
        
        public static string BarcodeAnnotationView_Width {
            get {
                return ResourceManager.GetString("BarcodeAnnotationView_Width", resourceCulture);
            }
        }
        
        public static string BarcodeAnnotationView_WidthToolTip {
            get {
                return ResourceManager.GetString("BarcodeAnnotationView_WidthToolTip", resourceCulture);
            }
        }
        
        public static string BarcodeEngineView_BarcodeEngine {
            get {
                return ResourceManager.GetString("BarcodeEngineView_BarcodeEngine", resourceCulture);
            }
        }
        
        public static string BarcodeEngineView_BarcodeQuality {
            get {
                return ResourceManager.GetString("BarcodeEngineView_BarcodeQuality", resourceCulture);
            }
        }
        
        public static string BarcodeEngineView_Degrees0 {
            get {
                return ResourceManager.GetString("BarcodeEngineView_Degrees0", resourceCulture);
            }
        }
        
        public static string BarcodeEngineView_Degrees180 {
            get {
                return ResourceManager.GetString("BarcodeEngineView_Degrees180", resourceCulture);
            }
        }
        
        public static string BarcodeEngineView_Degrees270 {
            get {
                return ResourceManager.GetString("BarcodeEngineView_Degrees270", resourceCulture);
            }
        }
        
        public static string BarcodeEngineView_Degrees90 {
            get {
                return ResourceManager.GetString("BarcodeEngineView_Degrees90", resourceCulture);
            }
        }
        
        public static string BarcodeEngineView_LogicalProcessors {
            get {
                return ResourceManager.GetString("BarcodeEngineView_LogicalProcessors", resourceCulture);
            }
        }
        
        public static string BarcodeEngineView_LogicalProcessors_ToolTip {
            get {
                return ResourceManager.GetString("BarcodeEngineView_LogicalProcessors_ToolTip", resourceCulture);
            }
        }
        
        public static string BarcodeSettingsView_Abbyy {
            get {
                return ResourceManager.GetString("BarcodeSettingsView_Abbyy", resourceCulture);
            }
        }
        
        public static string BarcodeSettingsView_Aspose {
            get {
                return ResourceManager.GetString("BarcodeSettingsView_Aspose", resourceCulture);
            }
        }
        
        public static string BarcodeSettingsView_BarcodeTypes {
            get {
                return ResourceManager.GetString("BarcodeSettingsView_BarcodeTypes", resourceCulture);
            }
        }
        
        public static string BarcodeSettingsView_BarcodeTypes_PerformanceSettings {
            get {
                return ResourceManager.GetString("BarcodeSettingsView_BarcodeTypes_PerformanceSettings", resourceCulture);
            }
        }
        
        public static string BarcodeSettingsView_BarcodeTypes_SaveDeskewedCoordinates {
            get {
                return ResourceManager.GetString("BarcodeSettingsView_BarcodeTypes_SaveDeskewedCoordinates", resourceCulture);
            }
        }
        
        public static string BarcodeSettingsView_BarcodeTypes_SaveDeskewedCoordinates_ToolTip {
            get {
                return ResourceManager.GetString("BarcodeSettingsView_BarcodeTypes_SaveDeskewedCoordinates_ToolTip", resourceCulture);
            }
        }
        
        public static string BarcodeSettingsView_BarcodeTypes_SeparationLocator {
            get {
                return ResourceManager.GetString("BarcodeSettingsView_BarcodeTypes_SeparationLocator", resourceCulture);
            }
        }
        
        public static string BarcodeSettingsView_BarcodeTypes_SeparationLocator_ToolTip {
            get {
                return ResourceManager.GetString("BarcodeSettingsView_BarcodeTypes_SeparationLocator_ToolTip", resourceCulture);
            }
        }
        
        public static string BarcodeSettingsView_BarcodeTypes_ToolTip {
            get {
                return ResourceManager.GetString("BarcodeSettingsView_BarcodeTypes_ToolTip", resourceCulture);
            }
        }
        
        public static string BarcodeSettingsView_BarcodeTypes_ValidationExportFile {
            get {
                return ResourceManager.GetString("BarcodeSettingsView_BarcodeTypes_ValidationExportFile", resourceCulture);
            }
        }
        
        public static string BarcodeSettingsView_BarcodeTypes_ValidationExportFile_ToolTip {
            get {
                return ResourceManager.GetString("BarcodeSettingsView_BarcodeTypes_ValidationExportFile_ToolTip", resourceCulture);
            }
        }
        
        public static string BarcodeSettingsView_Orientation {
            get {
                return ResourceManager.GetString("BarcodeSettingsView_Orientation", resourceCulture);
            }
        }
        
        public static string BarcodeSettingsView_RecognitionProfile {
            get {
                return ResourceManager.GetString("BarcodeSettingsView_RecognitionProfile", resourceCulture);
            }
        }
        
        public static string BarcodeSettingsView_Title {
            get {
                return ResourceManager.GetString("BarcodeSettingsView_Title", resourceCulture);
            }
        }
        
        public static string BaseDestinationBrowseView_Browse {
            get {
                return ResourceManager.GetString("BaseDestinationBrowseView_Browse", resourceCulture);
            }
        }
        
        public static string BaseDocumentSettingsView_ContentType {
            get {
                return ResourceManager.GetString("BaseDocumentSettingsView_ContentType", resourceCulture);
            }
        }
        
        public static string BaseDocumentSettingsView_ContentType_ToolTip {
            get {
                return ResourceManager.GetString("BaseDocumentSettingsView_ContentType_ToolTip", resourceCulture);
            }
        }
        
        public static string BaseDocumentSettingsView_Title {
            get {
                return ResourceManager.GetString("BaseDocumentSettingsView_Title", resourceCulture);
            }
        }
        
        public static string BaseEmailNotificationView_AddReplyBody {
            get {
                return ResourceManager.GetString("BaseEmailNotificationView_AddReplyBody", resourceCulture);
            }
        }
        
        public static string BaseEmailNotificationView_AddReplyMessage {
            get {
                return ResourceManager.GetString("BaseEmailNotificationView_AddReplyMessage", resourceCulture);
            }
        }
        
        public static string BaseEmailNotificationView_Body {
            get {
                return ResourceManager.GetString("BaseEmailNotificationView_Body", resourceCulture);
            }
        }
        
        public static string BaseEmailNotificationView_Body_ToolTip {
            get {
                return ResourceManager.GetString("BaseEmailNotificationView_Body_ToolTip", resourceCulture);
            }
        }
        
        public static string BaseEmailNotificationView_BodyFile {
            get {
                return ResourceManager.GetString("BaseEmailNotificationView_BodyFile", resourceCulture);
            }
        }
        
        public static string BaseEmailNotificationView_BodyFile_ToolTip {
            get {
                return ResourceManager.GetString("BaseEmailNotificationView_BodyFile_ToolTip", resourceCulture);
            }
        }
        
        public static string BaseEmailNotificationView_BodyType {
            get {
                return ResourceManager.GetString("BaseEmailNotificationView_BodyType", resourceCulture);
            }
        }
        
        public static string BaseEmailNotificationView_BodyType_ToolTip {
            get {
                return ResourceManager.GetString("BaseEmailNotificationView_BodyType_ToolTip", resourceCulture);
            }
        }
        
        public static string BaseEmailNotificationView_Enabled {
            get {
                return ResourceManager.GetString("BaseEmailNotificationView_Enabled", resourceCulture);
            }
        }
        
        public static string BaseEmailNotificationView_FilenameFormat {
            get {
                return ResourceManager.GetString("BaseEmailNotificationView_FilenameFormat", resourceCulture);
            }
        }
        
        public static string BaseEmailNotificationView_FilenameFormat_ToolTip {
            get {
                return ResourceManager.GetString("BaseEmailNotificationView_FilenameFormat_ToolTip", resourceCulture);
            }
        }
        
        public static string BaseEmailNotificationView_IncludeConvertedAttachments {
            get {
                return ResourceManager.GetString("BaseEmailNotificationView_IncludeConvertedAttachments", resourceCulture);
            }
        }
        
        public static string BaseEmailNotificationView_IncludeOriginalAttachments {
            get {
                return ResourceManager.GetString("BaseEmailNotificationView_IncludeOriginalAttachments", resourceCulture);
            }
        }
        
        public static string BaseEmailNotificationView_Subject {
            get {
                return ResourceManager.GetString("BaseEmailNotificationView_Subject", resourceCulture);
            }
        }
        
        public static string BaseEmailNotificationView_To {
            get {
                return ResourceManager.GetString("BaseEmailNotificationView_To", resourceCulture);
            }
        }
        
        public static string BaseFolderTreeView_Add {
            get {
                return ResourceManager.GetString("BaseFolderTreeView_Add", resourceCulture);
            }
        }
        
        public static string BaseFolderTreeView_Add_ToolTip {
            get {
                return ResourceManager.GetString("BaseFolderTreeView_Add_ToolTip", resourceCulture);
            }
        }
        
        public static string BaseFolderTreeView_ContentType {
            get {
                return ResourceManager.GetString("BaseFolderTreeView_ContentType", resourceCulture);
            }
        }
        
        public static string BaseFolderTreeView_ContentType_ToolTip {
            get {
                return ResourceManager.GetString("BaseFolderTreeView_ContentType_ToolTip", resourceCulture);
            }
        }
        
        public static string BaseFolderTreeView_Folders {
            get {
                return ResourceManager.GetString("BaseFolderTreeView_Folders", resourceCulture);
            }
        }
        
        public static string BaseFolderTreeView_Remove {
            get {
                return ResourceManager.GetString("BaseFolderTreeView_Remove", resourceCulture);
            }
        }
        
        public static string BaseFolderTreeView_Remove_ToolTip {
            get {
                return ResourceManager.GetString("BaseFolderTreeView_Remove_ToolTip", resourceCulture);
            }
        }
        
        public static string BaseFolderTreeView_Title {
            get {
                return ResourceManager.GetString("BaseFolderTreeView_Title", resourceCulture);
            }
        }
        
        public static string BatchSplittingSettings_BatchSplitType {
            get {
                return ResourceManager.GetString("BatchSplittingSettings_BatchSplitType", resourceCulture);
            }
        }
        
        public static string BatchSplittingSettings_MaxDocumentCount {
            get {
                return ResourceManager.GetString("BatchSplittingSettings_MaxDocumentCount", resourceCulture);
            }
        }
        
        public static string BatchSplittingSettings_MaxDocumentCount_ToolTip {
            get {
                return ResourceManager.GetString("BatchSplittingSettings_MaxDocumentCount_ToolTip", resourceCulture);
            }
        }
        
        public static string BatchSplittingSettings_MaxPageCount {
            get {
                return ResourceManager.GetString("BatchSplittingSettings_MaxPageCount", resourceCulture);
            }
        }
        
        public static string BatchSplittingSettings_MaxPageCount_ToolTip {
            get {
                return ResourceManager.GetString("BatchSplittingSettings_MaxPageCount_ToolTip", resourceCulture);
            }
        }
        
        public static string BatchSplittingSettings_Title {
            get {
                return ResourceManager.GetString("BatchSplittingSettings_Title", resourceCulture);
            }
        }
        
        public static string ClassificationSettingsView_AllowMultipleDocumentTypes {
            get {
                return ResourceManager.GetString("ClassificationSettingsView_AllowMultipleDocumentTypes", resourceCulture);
            }
        }
        
        public static string ClassificationSettingsView_AllowMultipleDocumentTypes_ToolTip {
            get {
                return ResourceManager.GetString("ClassificationSettingsView_AllowMultipleDocumentTypes_ToolTip", resourceCulture);
            }
        }
        
        public static string ClassificationSettingsView_ClassificationSettings {
            get {
                return ResourceManager.GetString("ClassificationSettingsView_ClassificationSettings", resourceCulture);
            }
        }
        
        public static string ClassificationSettingsView_ClassificationType {
            get {
                return ResourceManager.GetString("ClassificationSettingsView_ClassificationType", resourceCulture);
            }
        }
        
        public static string ClassificationSettingsView_Description {
            get {
                return ResourceManager.GetString("ClassificationSettingsView_Description", resourceCulture);
            }
        }
        
        public static string ClassificationSettingsView_DocumentTypes {
            get {
                return ResourceManager.GetString("ClassificationSettingsView_DocumentTypes", resourceCulture);
            }
        }
        
        public static string ClassificationSettingsView_ExtractionField {
            get {
                return ResourceManager.GetString("ClassificationSettingsView_ExtractionField", resourceCulture);
            }
        }
        
        public static string ClassificationSettingsView_Formatter {
            get {
                return ResourceManager.GetString("ClassificationSettingsView_Formatter", resourceCulture);
            }
        }
        
        public static string ClassificationSettingsView_IndexInParent {
            get {
                return ResourceManager.GetString("ClassificationSettingsView_IndexInParent", resourceCulture);
            }
        }
        
        public static string ClassificationSettingsView_IndexInParent_ToolTip {
            get {
                return ResourceManager.GetString("ClassificationSettingsView_IndexInParent_ToolTip", resourceCulture);
            }
        }
        
        public static string ClassificationSettingsView_MatchPattern {
            get {
                return ResourceManager.GetString("ClassificationSettingsView_MatchPattern", resourceCulture);
            }
        }
        
        public static string ClassificationSettingsView_MatchPattern_ToolTip2 {
            get {
                return ResourceManager.GetString("ClassificationSettingsView_MatchPattern_ToolTip2", resourceCulture);
            }
        }
        
        public static string ClassificationSettingsView_Name {
            get {
                return ResourceManager.GetString("ClassificationSettingsView_Name", resourceCulture);
            }
        }
        
        public static string ClassificationSettingsView_OriginType {
            get {
                return ResourceManager.GetString("ClassificationSettingsView_OriginType", resourceCulture);
            }
        }
        
        public static string ClassificationSettingsView_OriginType_ToolTip {
            get {
                return ResourceManager.GetString("ClassificationSettingsView_OriginType_ToolTip", resourceCulture);
            }
        }
        
        public static string ClassificationSettingsView_ValidationRule {
            get {
                return ResourceManager.GetString("ClassificationSettingsView_ValidationRule", resourceCulture);
            }
        }
        
        public static string CommonSettings_Required {
            get {
                return ResourceManager.GetString("CommonSettings_Required", resourceCulture);
            }
        }
        
        public static string CompletionSettings_TargetMailFolder {
            get {
                return ResourceManager.GetString("CompletionSettings_TargetMailFolder", resourceCulture);
            }
        }
        
        public static string CompletionSettings_TargetMailFolder_ToolTip {
            get {
                return ResourceManager.GetString("CompletionSettings_TargetMailFolder_ToolTip", resourceCulture);
            }
        }
        
        public static string CompressionSettingsView_ColorImageCompression {
            get {
                return ResourceManager.GetString("CompressionSettingsView_ColorImageCompression", resourceCulture);
            }
        }
        
        public static string CompressionSettingsView_ColorImageCompression_ToolTip {
            get {
                return ResourceManager.GetString("CompressionSettingsView_ColorImageCompression_ToolTip", resourceCulture);
            }
        }
        
        public static string CompressionSettingsView_CompatibleCompression {
            get {
                return ResourceManager.GetString("CompressionSettingsView_CompatibleCompression", resourceCulture);
            }
        }
        
        public static string CompressionSettingsView_CompatibleCompression_ToolTip {
            get {
                return ResourceManager.GetString("CompressionSettingsView_CompatibleCompression_ToolTip", resourceCulture);
            }
        }
        
        public static string CompressionSettingsView_ImageQuality {
            get {
                return ResourceManager.GetString("CompressionSettingsView_ImageQuality", resourceCulture);
            }
        }
        
        public static string CompressionSettingsView_MonoImageCompression {
            get {
                return ResourceManager.GetString("CompressionSettingsView_MonoImageCompression", resourceCulture);
            }
        }
        
        public static string CompressionSettingsView_MonoImageCompression_ToolTip {
            get {
                return ResourceManager.GetString("CompressionSettingsView_MonoImageCompression_ToolTip", resourceCulture);
            }
        }
        
        public static string CompressionSettingsView_ObjectStream {
            get {
                return ResourceManager.GetString("CompressionSettingsView_ObjectStream", resourceCulture);
            }
        }
        
        public static string CompressionSettingsView_Title {
            get {
                return ResourceManager.GetString("CompressionSettingsView_Title", resourceCulture);
            }
        }
    }
}
