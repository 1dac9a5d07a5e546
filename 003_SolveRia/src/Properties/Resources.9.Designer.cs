namespace SolveRia.Properties {
    public partial class Resources {
        
        public static string MessageContentView_Extension_Text2_ToolTip {
            get {
                return ResourceManager.GetString("MessageContentView_Extension_Text2_ToolTip", resourceCulture);
            }
        }
        
        public static string MessageContentView_ExtensionReplacements_Title {
            get {
                return ResourceManager.GetString("MessageContentView_ExtensionReplacements_Title", resourceCulture);
            }
        }
        
        public static string MessageContentView_FileTypes_Add {
            get {
                return ResourceManager.GetString("MessageContentView_FileTypes_Add", resourceCulture);
            }
        }
        
        public static string MessageContentView_FileTypes_Add_ToolTip {
            get {
                return ResourceManager.GetString("MessageContentView_FileTypes_Add_ToolTip", resourceCulture);
            }
        }
        
        public static string MessageContentView_FileTypes_IgnoredFileFormats {
            get {
                return ResourceManager.GetString("MessageContentView_FileTypes_IgnoredFileFormats", resourceCulture);
            }
        }
        
        public static string MessageContentView_FileTypes_IgnoredFileFormats_ToolTip1 {
            get {
                return ResourceManager.GetString("MessageContentView_FileTypes_IgnoredFileFormats_ToolTip1", resourceCulture);
            }
        }
        
        public static string MessageContentView_FileTypes_IgnoredFileFormats_ToolTip2 {
            get {
                return ResourceManager.GetString("MessageContentView_FileTypes_IgnoredFileFormats_ToolTip2", resourceCulture);
            }
        }
        
        public static string MessageContentView_FileTypes_Remove {
            get {
                return ResourceManager.GetString("MessageContentView_FileTypes_Remove", resourceCulture);
            }
        }
        
        public static string MessageContentView_FileTypes_Remove_ToolTip {
            get {
                return ResourceManager.GetString("MessageContentView_FileTypes_Remove_ToolTip", resourceCulture);
            }
        }
        
        public static string MessageContentView_FileTypes_SupportedTypes {
            get {
                return ResourceManager.GetString("MessageContentView_FileTypes_SupportedTypes", resourceCulture);
            }
        }
        
        public static string MessageContentView_FileTypes_SupportedTypes_ToolTip {
            get {
                return ResourceManager.GetString("MessageContentView_FileTypes_SupportedTypes_ToolTip", resourceCulture);
            }
        }
        
        public static string MessageContentView_FileTypes_Title {
            get {
                return ResourceManager.GetString("MessageContentView_FileTypes_Title", resourceCulture);
            }
        }
        
        public static string MessageContentView_FileTypes_ToolTip1 {
            get {
                return ResourceManager.GetString("MessageContentView_FileTypes_ToolTip1", resourceCulture);
            }
        }
        
        public static string MessageContentView_FileTypes_ToolTip2 {
            get {
                return ResourceManager.GetString("MessageContentView_FileTypes_ToolTip2", resourceCulture);
            }
        }
        
        public static string MessageContentView_FileTypes_TypesToImport {
            get {
                return ResourceManager.GetString("MessageContentView_FileTypes_TypesToImport", resourceCulture);
            }
        }
        
        public static string MessageContentView_FileTypes_TypesToImport_ToolTip {
            get {
                return ResourceManager.GetString("MessageContentView_FileTypes_TypesToImport_ToolTip", resourceCulture);
            }
        }
        
        public static string MessageContentView_FileTypes_UnsupportedContentHandling {
            get {
                return ResourceManager.GetString("MessageContentView_FileTypes_UnsupportedContentHandling", resourceCulture);
            }
        }
        
        public static string MessageContentView_FileTypes_UnsupportedContentHandling_ToolTip {
            get {
                return ResourceManager.GetString("MessageContentView_FileTypes_UnsupportedContentHandling_ToolTip", resourceCulture);
            }
        }
        
        public static string OcrSettingsView_Abbyy {
            get {
                return ResourceManager.GetString("OcrSettingsView_Abbyy", resourceCulture);
            }
        }
        
        public static string OcrSettingsView_AllowOnlyDictionary {
            get {
                return ResourceManager.GetString("OcrSettingsView_AllowOnlyDictionary", resourceCulture);
            }
        }
        
        public static string OcrSettingsView_AllowOnlyDictionary_ToolTip {
            get {
                return ResourceManager.GetString("OcrSettingsView_AllowOnlyDictionary_ToolTip", resourceCulture);
            }
        }
        
        public static string OcrSettingsView_Dictionary {
            get {
                return ResourceManager.GetString("OcrSettingsView_Dictionary", resourceCulture);
            }
        }
        
        public static string OcrSettingsView_Dictionary_ToolTip {
            get {
                return ResourceManager.GetString("OcrSettingsView_Dictionary_ToolTip", resourceCulture);
            }
        }
        
        public static string OcrSettingsView_Enabled {
            get {
                return ResourceManager.GetString("OcrSettingsView_Enabled", resourceCulture);
            }
        }
        
        public static string OcrSettingsView_EqualizeHeight {
            get {
                return ResourceManager.GetString("OcrSettingsView_EqualizeHeight", resourceCulture);
            }
        }
        
        public static string OcrSettingsView_EqualizeHeight_ToolTip {
            get {
                return ResourceManager.GetString("OcrSettingsView_EqualizeHeight_ToolTip", resourceCulture);
            }
        }
        
        public static string OcrSettingsView_IgnoreBarcodeSeparator {
            get {
                return ResourceManager.GetString("OcrSettingsView_IgnoreBarcodeSeparator", resourceCulture);
            }
        }
        
        public static string OcrSettingsView_IgnoreBarcodeSeparator_ToolTip {
            get {
                return ResourceManager.GetString("OcrSettingsView_IgnoreBarcodeSeparator_ToolTip", resourceCulture);
            }
        }
        
        public static string OcrSettingsView_Languages {
            get {
                return ResourceManager.GetString("OcrSettingsView_Languages", resourceCulture);
            }
        }
        
        public static string OcrSettingsView_Languages_ToolTip {
            get {
                return ResourceManager.GetString("OcrSettingsView_Languages_ToolTip", resourceCulture);
            }
        }
        
        public static string OcrSettingsView_OcrEngine {
            get {
                return ResourceManager.GetString("OcrSettingsView_OcrEngine", resourceCulture);
            }
        }
        
        public static string OcrSettingsView_OCRPatternFile {
            get {
                return ResourceManager.GetString("OcrSettingsView_OCRPatternFile", resourceCulture);
            }
        }
        
        public static string OcrSettingsView_OCRPatternFile_ToolTip {
            get {
                return ResourceManager.GetString("OcrSettingsView_OCRPatternFile_ToolTip", resourceCulture);
            }
        }
        
        public static string OcrSettingsView_OptimizeAmountRecognition {
            get {
                return ResourceManager.GetString("OcrSettingsView_OptimizeAmountRecognition", resourceCulture);
            }
        }
        
        public static string OcrSettingsView_OptimizeAmountRecognition_ToolTip {
            get {
                return ResourceManager.GetString("OcrSettingsView_OptimizeAmountRecognition_ToolTip", resourceCulture);
            }
        }
        
        public static string OcrSettingsView_PreferExistingText {
            get {
                return ResourceManager.GetString("OcrSettingsView_PreferExistingText", resourceCulture);
            }
        }
        
        public static string OcrSettingsView_PreferExistingText_ToolTip {
            get {
                return ResourceManager.GetString("OcrSettingsView_PreferExistingText_ToolTip", resourceCulture);
            }
        }
        
        public static string OcrSettingsView_RecognitionProfile {
            get {
                return ResourceManager.GetString("OcrSettingsView_RecognitionProfile", resourceCulture);
            }
        }
        
        public static string OcrSettingsView_RecognitionProfile_ToolTip {
            get {
                return ResourceManager.GetString("OcrSettingsView_RecognitionProfile_ToolTip", resourceCulture);
            }
        }
        
        public static string OcrSettingsView_SaveDeskewedCoordinates {
            get {
                return ResourceManager.GetString("OcrSettingsView_SaveDeskewedCoordinates", resourceCulture);
            }
        }
        
        public static string OcrSettingsView_SaveDeskewedCoordinates_ToolTip {
            get {
                return ResourceManager.GetString("OcrSettingsView_SaveDeskewedCoordinates_ToolTip", resourceCulture);
            }
        }
        
        public static string OcrSettingsView_StoreCharacterInfo {
            get {
                return ResourceManager.GetString("OcrSettingsView_StoreCharacterInfo", resourceCulture);
            }
        }
        
        public static string OcrSettingsView_StoreCharacterInfo_ToolTip {
            get {
                return ResourceManager.GetString("OcrSettingsView_StoreCharacterInfo_ToolTip", resourceCulture);
            }
        }
        
        public static string OcrSettingsView_Title {
            get {
                return ResourceManager.GetString("OcrSettingsView_Title", resourceCulture);
            }
        }
        
        public static string OcrSettingsView_UseOCRPatternFile {
            get {
                return ResourceManager.GetString("OcrSettingsView_UseOCRPatternFile", resourceCulture);
            }
        }
        
        public static string OcrSettingsView_UseOCRPatternFile_ToolTip {
            get {
                return ResourceManager.GetString("OcrSettingsView_UseOCRPatternFile_ToolTip", resourceCulture);
            }
        }
        
        public static string OcrSettingsView_ValidationExportFile {
            get {
                return ResourceManager.GetString("OcrSettingsView_ValidationExportFile", resourceCulture);
            }
        }
        
        public static string OcrSettingsView_ValidationExportFile_ToolTip {
            get {
                return ResourceManager.GetString("OcrSettingsView_ValidationExportFile_ToolTip", resourceCulture);
            }
        }
        
        public static string OcrSettingsView_WordSepExclChar {
            get {
                return ResourceManager.GetString("OcrSettingsView_WordSepExclChar", resourceCulture);
            }
        }
        
        public static string OcrSettingsView_WordSepExclChar_ToolTip {
            get {
                return ResourceManager.GetString("OcrSettingsView_WordSepExclChar_ToolTip", resourceCulture);
            }
        }
        
        public static string OcrZoneSettingsView_Title {
            get {
                return ResourceManager.GetString("OcrZoneSettingsView_Title", resourceCulture);
            }
        }
        
        public static string OMRSettingsView_CheckmarkType {
            get {
                return ResourceManager.GetString("OMRSettingsView_CheckmarkType", resourceCulture);
            }
        }
        
        public static string OMRSettingsView_CheckmarkType_ToolTip {
            get {
                return ResourceManager.GetString("OMRSettingsView_CheckmarkType_ToolTip", resourceCulture);
            }
        }
        
        public static string OMRSettingsView_MinFill {
            get {
                return ResourceManager.GetString("OMRSettingsView_MinFill", resourceCulture);
            }
        }
        
        public static string OMRSettingsView_MinFill_ToolTip {
            get {
                return ResourceManager.GetString("OMRSettingsView_MinFill_ToolTip", resourceCulture);
            }
        }
        
        public static string OMRSettingsView_Title {
            get {
                return ResourceManager.GetString("OMRSettingsView_Title", resourceCulture);
            }
        }
        
        public static string OutgoingMail_Title {
            get {
                return ResourceManager.GetString("OutgoingMail_Title", resourceCulture);
            }
        }
        
        public static string OutgoingMailSettingsView_ConnectionType_Title {
            get {
                return ResourceManager.GetString("OutgoingMailSettingsView_ConnectionType_Title", resourceCulture);
            }
        }
        
        public static string OutgoingMailSettingsView_ConnectionType_Type {
            get {
                return ResourceManager.GetString("OutgoingMailSettingsView_ConnectionType_Type", resourceCulture);
            }
        }
        
        public static string OutgoingMailSettingsView_ConnectionType_Type_ToolTip {
            get {
                return ResourceManager.GetString("OutgoingMailSettingsView_ConnectionType_Type_ToolTip", resourceCulture);
            }
        }
        
        public static string OutgoingMailSettingsView_TestSettings_SendTestMail {
            get {
                return ResourceManager.GetString("OutgoingMailSettingsView_TestSettings_SendTestMail", resourceCulture);
            }
        }
        
        public static string OutgoingMailSettingsView_TestSettings_SendTestMail_ToolTip {
            get {
                return ResourceManager.GetString("OutgoingMailSettingsView_TestSettings_SendTestMail_ToolTip", resourceCulture);
            }
        }
        
        public static string OutgoingMailSettingsView_TestSettings_Title {
            get {
                return ResourceManager.GetString("OutgoingMailSettingsView_TestSettings_Title", resourceCulture);
            }
        }
        
        public static string OutgoingMailSettingsView_TestSettings_To {
            get {
                return ResourceManager.GetString("OutgoingMailSettingsView_TestSettings_To", resourceCulture);
            }
        }
        
        public static string OutgoingMailSettingsView_Title {
            get {
                return ResourceManager.GetString("OutgoingMailSettingsView_Title", resourceCulture);
            }
        }
        
        public static string OutputView_ClearLog_ToolTip {
            get {
                return ResourceManager.GetString("OutputView_ClearLog_ToolTip", resourceCulture);
            }
        }
        
        public static string PackageSettingsView_Encrypt {
            get {
                return ResourceManager.GetString("PackageSettingsView_Encrypt", resourceCulture);
            }
        }
        
        public static string PackageSettingsView_Encrypt_ToolTip {
            get {
                return ResourceManager.GetString("PackageSettingsView_Encrypt_ToolTip", resourceCulture);
            }
        }
        
        public static string PackageSettingsView_Password {
            get {
                return ResourceManager.GetString("PackageSettingsView_Password", resourceCulture);
            }
        }
        
        public static string PatternTypeImportFieldView_FieldName {
            get {
                return ResourceManager.GetString("PatternTypeImportFieldView_FieldName", resourceCulture);
            }
        }
        
        public static string PatternTypeImportFieldView_FieldName_ToolTip {
            get {
                return ResourceManager.GetString("PatternTypeImportFieldView_FieldName_ToolTip", resourceCulture);
            }
        }
        
        public static string PatternTypeLocatorView_FileCriteria {
            get {
                return ResourceManager.GetString("PatternTypeLocatorView_FileCriteria", resourceCulture);
            }
        }
        
        public static string PatternTypeLocatorView_Locator {
            get {
                return ResourceManager.GetString("PatternTypeLocatorView_Locator", resourceCulture);
            }
        }
        
        public static string PatternTypeLocatorView_Target {
            get {
                return ResourceManager.GetString("PatternTypeLocatorView_Target", resourceCulture);
            }
        }
        
        public static string PatternTypeLocatorView_Target_ToolTip {
            get {
                return ResourceManager.GetString("PatternTypeLocatorView_Target_ToolTip", resourceCulture);
            }
        }
        
        public static string PatternTypeLocatorView_Type {
            get {
                return ResourceManager.GetString("PatternTypeLocatorView_Type", resourceCulture);
            }
        }
        
        public static string PDFExportSettings_PDFEngine {
            get {
                return ResourceManager.GetString("PDFExportSettings_PDFEngine", resourceCulture);
            }
        }
        
        public static string PDFExportSettings_Title {
            get {
                return ResourceManager.GetString("PDFExportSettings_Title", resourceCulture);
            }
        }
        
        public static string PdfExportTypeAbby_BWImageFormat {
            get {
                return ResourceManager.GetString("PdfExportTypeAbby_BWImageFormat", resourceCulture);
            }
        }
        
        public static string PdfExportTypeAbby_ColorImageFormat {
            get {
                return ResourceManager.GetString("PdfExportTypeAbby_ColorImageFormat", resourceCulture);
            }
        }
        
        public static string PdfExportTypeAbby_ColorMode {
            get {
                return ResourceManager.GetString("PdfExportTypeAbby_ColorMode", resourceCulture);
            }
        }
        
        public static string PdfExportTypeAbby_ExportMode {
            get {
                return ResourceManager.GetString("PdfExportTypeAbby_ExportMode", resourceCulture);
            }
        }
        
        public static string PdfExportTypeAbby_MrcMode {
            get {
                return ResourceManager.GetString("PdfExportTypeAbby_MrcMode", resourceCulture);
            }
        }
        
        public static string PdfExportTypeAbby_Quality {
            get {
                return ResourceManager.GetString("PdfExportTypeAbby_Quality", resourceCulture);
            }
        }
        
        public static string PdfExportTypeAbby_Resolution {
            get {
                return ResourceManager.GetString("PdfExportTypeAbby_Resolution", resourceCulture);
            }
        }
        
        public static string PdfExportTypeAbby_Scenario {
            get {
                return ResourceManager.GetString("PdfExportTypeAbby_Scenario", resourceCulture);
            }
        }
        
        public static string PDFSettingsView_AlternativeExport {
            get {
                return ResourceManager.GetString("PDFSettingsView_AlternativeExport", resourceCulture);
            }
        }
        
        public static string PDFSettingsView_AlternativeExport_ToolTip {
            get {
                return ResourceManager.GetString("PDFSettingsView_AlternativeExport_ToolTip", resourceCulture);
            }
        }
        
        public static string PDFSettingsView_Compliance {
            get {
                return ResourceManager.GetString("PDFSettingsView_Compliance", resourceCulture);
            }
        }
        
        public static string PDFSettingsView_Compliance_ToolTip {
            get {
                return ResourceManager.GetString("PDFSettingsView_Compliance_ToolTip", resourceCulture);
            }
        }
        
        public static string PDFSettingsView_EnableOptionsLargeImages {
            get {
                return ResourceManager.GetString("PDFSettingsView_EnableOptionsLargeImages", resourceCulture);
            }
        }
        
        public static string PDFSettingsView_EnableOptionsLargeImages_ToolTip {
            get {
                return ResourceManager.GetString("PDFSettingsView_EnableOptionsLargeImages_ToolTip", resourceCulture);
            }
        }
        
        public static string PDFSettingsView_ForcePDFGeneratedFiles {
            get {
                return ResourceManager.GetString("PDFSettingsView_ForcePDFGeneratedFiles", resourceCulture);
            }
        }
        
        public static string PDFSettingsView_ForcePDFGeneratedFiles_ToolTip {
            get {
                return ResourceManager.GetString("PDFSettingsView_ForcePDFGeneratedFiles_ToolTip", resourceCulture);
            }
        }
        
        public static string PDFSettingsView_PreventPDFRegeneration {
            get {
                return ResourceManager.GetString("PDFSettingsView_PreventPDFRegeneration", resourceCulture);
            }
        }
        
        public static string PDFSettingsView_PreventPDFRegeneration_ToolTip {
            get {
                return ResourceManager.GetString("PDFSettingsView_PreventPDFRegeneration_ToolTip", resourceCulture);
            }
        }
        
        public static string PDFSettingsView_Scaling {
            get {
                return ResourceManager.GetString("PDFSettingsView_Scaling", resourceCulture);
            }
        }
        
        public static string PDFSettingsView_Scaling_ToolTip {
            get {
                return ResourceManager.GetString("PDFSettingsView_Scaling_ToolTip", resourceCulture);
            }
        }
        
        public static string PDFSettingsView_Title {
            get {
                return ResourceManager.GetString("PDFSettingsView_Title", resourceCulture);
            }
        }
        
        public static string Preview_ToolTip {
            get {
                return ResourceManager.GetString("Preview_ToolTip", resourceCulture);
            }
        }
        
        public static string ProfileGroups_Annotations {
            get {
                return ResourceManager.GetString("ProfileGroups_Annotations", resourceCulture);
            }
        }
        
        public static string ProfileGroups_Archiving {
            get {
                return ResourceManager.GetString("ProfileGroups_Archiving", resourceCulture);
            }
        }
        
        public static string ProfileGroups_Classification {
            get {
                return ResourceManager.GetString("ProfileGroups_Classification", resourceCulture);
            }
        }
        
        public static string ProfileGroups_Completion {
            get {
                return ResourceManager.GetString("ProfileGroups_Completion", resourceCulture);
            }
        }
        
        public static string ProfileGroups_Compression {
            get {
                return ResourceManager.GetString("ProfileGroups_Compression", resourceCulture);
            }
        }
        
        public static string ProfileGroups_Condition {
            get {
                return ResourceManager.GetString("ProfileGroups_Condition", resourceCulture);
            }
        }
        
        public static string ProfileGroups_Content {
            get {
                return ResourceManager.GetString("ProfileGroups_Content", resourceCulture);
            }
        }
        
        public static string ProfileGroups_Conversion {
            get {
                return ResourceManager.GetString("ProfileGroups_Conversion", resourceCulture);
            }
        }
        
        public static string ProfileGroups_Export {
            get {
                return ResourceManager.GetString("ProfileGroups_Export", resourceCulture);
            }
        }
        
        public static string ProfileGroups_Extraction {
            get {
                return ResourceManager.GetString("ProfileGroups_Extraction", resourceCulture);
            }
        }
        
        public static string ProfileGroups_FileInsertion {
            get {
                return ResourceManager.GetString("ProfileGroups_FileInsertion", resourceCulture);
            }
        }
        
        public static string ProfileGroups_ImageCleanup {
            get {
                return ResourceManager.GetString("ProfileGroups_ImageCleanup", resourceCulture);
            }
        }
        
        public static string ProfileGroups_Merging {
            get {
                return ResourceManager.GetString("ProfileGroups_Merging", resourceCulture);
            }
        }
        
        public static string ProfileGroups_Notifications {
            get {
                return ResourceManager.GetString("ProfileGroups_Notifications", resourceCulture);
            }
        }
        
        public static string ProfileGroups_Packaging {
            get {
                return ResourceManager.GetString("ProfileGroups_Packaging", resourceCulture);
            }
        }
        
        public static string ProfileGroups_PlugIns {
            get {
                return ResourceManager.GetString("ProfileGroups_PlugIns", resourceCulture);
            }
        }
        
        public static string ProfileGroups_Recognition {
            get {
                return ResourceManager.GetString("ProfileGroups_Recognition", resourceCulture);
            }
        }
        
        public static string ProfileGroups_Removal {
            get {
                return ResourceManager.GetString("ProfileGroups_Removal", resourceCulture);
            }
        }
        
        public static string ProfileGroups_Routing {
            get {
                return ResourceManager.GetString("ProfileGroups_Routing", resourceCulture);
            }
        }
        
        public static string ProfileGroups_Scripting {
            get {
                return ResourceManager.GetString("ProfileGroups_Scripting", resourceCulture);
            }
        }
        
        public static string ProfileGroups_Separation {
            get {
                return ResourceManager.GetString("ProfileGroups_Separation", resourceCulture);
            }
        }
        
        public static string ProfileGroups_Sorting {
            get {
                return ResourceManager.GetString("ProfileGroups_Sorting", resourceCulture);
            }
        }
        
        public static string ProfileGroups_Validation {
            get {
                return ResourceManager.GetString("ProfileGroups_Validation", resourceCulture);
            }
        }
        
        public static string ProfileGroups_ZoneRemoval {
            get {
                return ResourceManager.GetString("ProfileGroups_ZoneRemoval", resourceCulture);
            }
        }
        
        public static string ProfileSaveView_Cancel {
            get {
                return ResourceManager.GetString("ProfileSaveView_Cancel", resourceCulture);
            }
        }
        
        public static string ProfileSaveView_Cancel_ToolTip {
            get {
                return ResourceManager.GetString("ProfileSaveView_Cancel_ToolTip", resourceCulture);
            }
        }
        
        public static string ProfileSaveView_Save {
            get {
                return ResourceManager.GetString("ProfileSaveView_Save", resourceCulture);
            }
        }
        
        public static string ProfileSaveView_Save_ToolTip {
            get {
                return ResourceManager.GetString("ProfileSaveView_Save_ToolTip", resourceCulture);
            }
        }
        
        public static string ProfileSaveView_SaveAs {
            get {
                return ResourceManager.GetString("ProfileSaveView_SaveAs", resourceCulture);
            }
        }
        
        public static string ProfileSaveView_SaveAs_ToolTip {
            get {
                return ResourceManager.GetString("ProfileSaveView_SaveAs_ToolTip", resourceCulture);
            }
        }
        
        public static string ProfileSaveView_SaveProfileAs {
            get {
                return ResourceManager.GetString("ProfileSaveView_SaveProfileAs", resourceCulture);
            }
        }
        
        public static string ProfileSaveView_StoreBatchState {
            get {
                return ResourceManager.GetString("ProfileSaveView_StoreBatchState", resourceCulture);
            }
        }
        
        public static string ProfileSaveView_StoreBatchState_Title {
            get {
                return ResourceManager.GetString("ProfileSaveView_StoreBatchState_Title", resourceCulture);
            }
        }
        
        public static string ProfileSaveView_StoreBatchState_ToolTip {
            get {
                return ResourceManager.GetString("ProfileSaveView_StoreBatchState_ToolTip", resourceCulture);
            }
        }
        
        public static string ProfileSaveView_Text {
            get {
                return ResourceManager.GetString("ProfileSaveView_Text", resourceCulture);
            }
        }
        
        public static string ProfileSaveView_Text_ToolTip {
            get {
                return ResourceManager.GetString("ProfileSaveView_Text_ToolTip", resourceCulture);
            }
        }
        
        public static string ProfileSelectView_Edit {
            get {
                return ResourceManager.GetString("ProfileSelectView_Edit", resourceCulture);
            }
        }
        
        public static string ProfileSelectView_Edit_ToolTip {
            get {
                return ResourceManager.GetString("ProfileSelectView_Edit_ToolTip", resourceCulture);
            }
        }
        
        public static string ProfileSelectView_GotoParent {
            get {
                return ResourceManager.GetString("ProfileSelectView_GotoParent", resourceCulture);
            }
        }
        
        public static string ProfileSelectView_GotoParent_ToolTip {
            get {
                return ResourceManager.GetString("ProfileSelectView_GotoParent_ToolTip", resourceCulture);
            }
        }
        
        public static string ProfileSelectView_Inherited {
            get {
                return ResourceManager.GetString("ProfileSelectView_Inherited", resourceCulture);
            }
        }
        
        public static string ProfileSelectView_Inherited_ToolTip {
            get {
                return ResourceManager.GetString("ProfileSelectView_Inherited_ToolTip", resourceCulture);
            }
        }
        
        public static string ProfileSelectView_Profiles {
            get {
                return ResourceManager.GetString("ProfileSelectView_Profiles", resourceCulture);
            }
        }
        
        public static string ProfileSelectView_Profiles_ToolTip {
            get {
                return ResourceManager.GetString("ProfileSelectView_Profiles_ToolTip", resourceCulture);
            }
        }
        
        public static string ProfilesView_Annotation_Barcode {
            get {
                return ResourceManager.GetString("ProfilesView_Annotation_Barcode", resourceCulture);
            }
        }
        
        public static string ProfilesView_Annotation_Custom {
            get {
                return ResourceManager.GetString("ProfilesView_Annotation_Custom", resourceCulture);
            }
        }
        
        public static string ProfilesView_Annotation_Text {
            get {
                return ResourceManager.GetString("ProfilesView_Annotation_Text", resourceCulture);
            }
        }
        
        public static string ProfilesView_Archive_Error {
            get {
                return ResourceManager.GetString("ProfilesView_Archive_Error", resourceCulture);
            }
        }
        
        public static string ProfilesView_Archive_Imported {
            get {
                return ResourceManager.GetString("ProfilesView_Archive_Imported", resourceCulture);
            }
        }
        
        public static string ProfilesView_BatchMerging {
            get {
                return ResourceManager.GetString("ProfilesView_BatchMerging", resourceCulture);
            }
        }
        
        public static string ProfilesView_BatchSplitting {
            get {
                return ResourceManager.GetString("ProfilesView_BatchSplitting", resourceCulture);
            }
        }
        
        public static string ProfilesView_Classification {
            get {
                return ResourceManager.GetString("ProfilesView_Classification", resourceCulture);
            }
        }
        
        public static string ProfilesView_Cleanup_Advanced {
            get {
                return ResourceManager.GetString("ProfilesView_Cleanup_Advanced", resourceCulture);
            }
        }
        
        public static string ProfilesView_Cleanup_Standard {
            get {
                return ResourceManager.GetString("ProfilesView_Cleanup_Standard", resourceCulture);
            }
        }
        
        public static string ProfilesView_Completion {
            get {
                return ResourceManager.GetString("ProfilesView_Completion", resourceCulture);
            }
        }
        
        public static string ProfilesView_CompletionError {
            get {
                return ResourceManager.GetString("ProfilesView_CompletionError", resourceCulture);
            }
        }
        
        public static string ProfilesView_Compression_JPG {
            get {
                return ResourceManager.GetString("ProfilesView_Compression_JPG", resourceCulture);
            }
        }
        
        public static string ProfilesView_Compression_PDF {
            get {
                return ResourceManager.GetString("ProfilesView_Compression_PDF", resourceCulture);
            }
        }
        
        public static string ProfilesView_Compression_TIFF {
            get {
                return ResourceManager.GetString("ProfilesView_Compression_TIFF", resourceCulture);
            }
        }
        
        public static string ProfilesView_Condition {
            get {
                return ResourceManager.GetString("ProfilesView_Condition", resourceCulture);
            }
        }
        
        public static string ProfilesView_Content {
            get {
                return ResourceManager.GetString("ProfilesView_Content", resourceCulture);
            }
        }
        
        public static string ProfilesView_Conversion {
            get {
                return ResourceManager.GetString("ProfilesView_Conversion", resourceCulture);
            }
        }
        
        public static string ProfilesView_Export_Alfresco {
            get {
                return ResourceManager.GetString("ProfilesView_Export_Alfresco", resourceCulture);
            }
        }
        
        public static string ProfilesView_Export_Alfresco_Authentication {
            get {
                return ResourceManager.GetString("ProfilesView_Export_Alfresco_Authentication", resourceCulture);
            }
        }
        
        public static string ProfilesView_Export_General {
            get {
                return ResourceManager.GetString("ProfilesView_Export_General", resourceCulture);
            }
        }
        
        public static string ProfilesView_Export_Kofax {
            get {
                return ResourceManager.GetString("ProfilesView_Export_Kofax", resourceCulture);
            }
        }
        
        public static string ProfilesView_Export_Kofax_Authentication {
            get {
                return ResourceManager.GetString("ProfilesView_Export_Kofax_Authentication", resourceCulture);
            }
        }
        
        public static string ProfilesView_Export_SharePoint {
            get {
                return ResourceManager.GetString("ProfilesView_Export_SharePoint", resourceCulture);
            }
        }
        
        public static string ProfilesView_Export_SharePoint_Authentication {
            get {
                return ResourceManager.GetString("ProfilesView_Export_SharePoint_Authentication", resourceCulture);
            }
        }
        
        public static string ProfilesView_Extraction {
            get {
                return ResourceManager.GetString("ProfilesView_Extraction", resourceCulture);
            }
        }
        
        public static string ProfilesView_FileInsert {
            get {
                return ResourceManager.GetString("ProfilesView_FileInsert", resourceCulture);
            }
        }
        
        public static string ProfilesView_GridMain_Text1 {
            get {
                return ResourceManager.GetString("ProfilesView_GridMain_Text1", resourceCulture);
            }
        }
        
        public static string ProfilesView_GridMain_Text2 {
            get {
                return ResourceManager.GetString("ProfilesView_GridMain_Text2", resourceCulture);
            }
        }
        
        public static string ProfilesView_GridMain_Text3 {
            get {
                return ResourceManager.GetString("ProfilesView_GridMain_Text3", resourceCulture);
            }
        }
        
        public static string ProfilesView_Import {
            get {
                return ResourceManager.GetString("ProfilesView_Import", resourceCulture);
            }
        }
        
        public static string ProfilesView_Merging {
            get {
                return ResourceManager.GetString("ProfilesView_Merging", resourceCulture);
            }
        }
        
        public static string ProfilesView_Notification_Forward {
            get {
                return ResourceManager.GetString("ProfilesView_Notification_Forward", resourceCulture);
            }
        }
        
        public static string ProfilesView_Notification_Forward_Error {
            get {
                return ResourceManager.GetString("ProfilesView_Notification_Forward_Error", resourceCulture);
            }
        }
        
        public static string ProfilesView_Notification_Other {
            get {
                return ResourceManager.GetString("ProfilesView_Notification_Other", resourceCulture);
            }
        }
        
        public static string ProfilesView_Notification_Other_Error {
            get {
                return ResourceManager.GetString("ProfilesView_Notification_Other_Error", resourceCulture);
            }
        }
        
        public static string ProfilesView_Notification_Outgoing {
            get {
                return ResourceManager.GetString("ProfilesView_Notification_Outgoing", resourceCulture);
            }
        }
        
        public static string ProfilesView_Notification_Reply {
            get {
                return ResourceManager.GetString("ProfilesView_Notification_Reply", resourceCulture);
            }
        }
        
        public static string ProfilesView_Notification_Reply_Error {
            get {
                return ResourceManager.GetString("ProfilesView_Notification_Reply_Error", resourceCulture);
            }
        }
    }
}
