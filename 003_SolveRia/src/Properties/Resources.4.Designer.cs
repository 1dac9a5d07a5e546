namespace SolveRia.Properties {
    public partial class Resources {
        
        public static string FieldFormatterDateView_TwoDigitYearRounding {
            get {
                return ResourceManager.GetString("FieldFormatterDateView_TwoDigitYearRounding", resourceCulture);
            }
        }
        
        public static string FieldFormatterDateView_TwoDigitYearRounding_ToolTip {
            get {
                return ResourceManager.GetString("FieldFormatterDateView_TwoDigitYearRounding_ToolTip", resourceCulture);
            }
        }
        
        public static string FieldFormatterDateView_YearInterval {
            get {
                return ResourceManager.GetString("FieldFormatterDateView_YearInterval", resourceCulture);
            }
        }
        
        public static string FieldFormatterGroup_Amount {
            get {
                return ResourceManager.GetString("FieldFormatterGroup_Amount", resourceCulture);
            }
        }
        
        public static string FieldFormatterGroup_Date {
            get {
                return ResourceManager.GetString("FieldFormatterGroup_Date", resourceCulture);
            }
        }
        
        public static string FieldFormatterGroup_Script {
            get {
                return ResourceManager.GetString("FieldFormatterGroup_Script", resourceCulture);
            }
        }
        
        public static string FieldFormatterGroup_Standard {
            get {
                return ResourceManager.GetString("FieldFormatterGroup_Standard", resourceCulture);
            }
        }
        
        public static string FieldFormatterScript_ErrorList {
            get {
                return ResourceManager.GetString("FieldFormatterScript_ErrorList", resourceCulture);
            }
        }
        
        public static string FieldFormatterScript_Test {
            get {
                return ResourceManager.GetString("FieldFormatterScript_Test", resourceCulture);
            }
        }
        
        public static string FieldFormatterSimpleView_Description {
            get {
                return ResourceManager.GetString("FieldFormatterSimpleView_Description", resourceCulture);
            }
        }
        
        public static string FieldFormatterSimpleView_OutputFormat {
            get {
                return ResourceManager.GetString("FieldFormatterSimpleView_OutputFormat", resourceCulture);
            }
        }
        
        public static string FieldFormatterSimpleView_OutputFormat_ToolTip {
            get {
                return ResourceManager.GetString("FieldFormatterSimpleView_OutputFormat_ToolTip", resourceCulture);
            }
        }
        
        public static string FieldFormatterSimpleView_RemoveCharacters {
            get {
                return ResourceManager.GetString("FieldFormatterSimpleView_RemoveCharacters", resourceCulture);
            }
        }
        
        public static string FieldFormatterSimpleView_RemoveCharacters_ToolTip {
            get {
                return ResourceManager.GetString("FieldFormatterSimpleView_RemoveCharacters_ToolTip", resourceCulture);
            }
        }
        
        public static string FieldFormatterSimpleView_RemoveCharactersExcept {
            get {
                return ResourceManager.GetString("FieldFormatterSimpleView_RemoveCharactersExcept", resourceCulture);
            }
        }
        
        public static string FieldFormatterSimpleView_RemoveCharactersExcept_ToolTip {
            get {
                return ResourceManager.GetString("FieldFormatterSimpleView_RemoveCharactersExcept_ToolTip", resourceCulture);
            }
        }
        
        public static string FieldFormatterSimpleView_RemoveSpaces {
            get {
                return ResourceManager.GetString("FieldFormatterSimpleView_RemoveSpaces", resourceCulture);
            }
        }
        
        public static string FieldFormatterSimpleView_RemoveSpaces_ToolTIp {
            get {
                return ResourceManager.GetString("FieldFormatterSimpleView_RemoveSpaces_ToolTIp", resourceCulture);
            }
        }
        
        public static string FieldFormatterSimpleView_ReplaceCharacters {
            get {
                return ResourceManager.GetString("FieldFormatterSimpleView_ReplaceCharacters", resourceCulture);
            }
        }
        
        public static string FieldFormatterSimpleView_ReplaceCharacters_ToolTip {
            get {
                return ResourceManager.GetString("FieldFormatterSimpleView_ReplaceCharacters_ToolTip", resourceCulture);
            }
        }
        
        public static string FieldFormatterSimpleView_Title {
            get {
                return ResourceManager.GetString("FieldFormatterSimpleView_Title", resourceCulture);
            }
        }
        
        public static string FieldFormattersView_Grid_Text1 {
            get {
                return ResourceManager.GetString("FieldFormattersView_Grid_Text1", resourceCulture);
            }
        }
        
        public static string FieldFormattersView_Grid_Text2 {
            get {
                return ResourceManager.GetString("FieldFormattersView_Grid_Text2", resourceCulture);
            }
        }
        
        public static string FieldFormattersView_Grid_Text3 {
            get {
                return ResourceManager.GetString("FieldFormattersView_Grid_Text3", resourceCulture);
            }
        }
        
        public static string FieldMappingsView_Add {
            get {
                return ResourceManager.GetString("FieldMappingsView_Add", resourceCulture);
            }
        }
        
        public static string FieldMappingsView_Add_ToolTip {
            get {
                return ResourceManager.GetString("FieldMappingsView_Add_ToolTip", resourceCulture);
            }
        }
        
        public static string FieldMappingsView_AddAll {
            get {
                return ResourceManager.GetString("FieldMappingsView_AddAll", resourceCulture);
            }
        }
        
        public static string FieldMappingsView_AddAll_ToolTip {
            get {
                return ResourceManager.GetString("FieldMappingsView_AddAll_ToolTip", resourceCulture);
            }
        }
        
        public static string FieldMappingsView_AddBatchFields {
            get {
                return ResourceManager.GetString("FieldMappingsView_AddBatchFields", resourceCulture);
            }
        }
        
        public static string FieldMappingsView_AddBatchFields_ToolTip {
            get {
                return ResourceManager.GetString("FieldMappingsView_AddBatchFields_ToolTip", resourceCulture);
            }
        }
        
        public static string FieldMappingsView_AddDocumentFields {
            get {
                return ResourceManager.GetString("FieldMappingsView_AddDocumentFields", resourceCulture);
            }
        }
        
        public static string FieldMappingsView_AddDocumentFields_ToolTip {
            get {
                return ResourceManager.GetString("FieldMappingsView_AddDocumentFields_ToolTip", resourceCulture);
            }
        }
        
        public static string FieldMappingsView_Remove {
            get {
                return ResourceManager.GetString("FieldMappingsView_Remove", resourceCulture);
            }
        }
        
        public static string FieldMappingsView_Remove_ToolTip {
            get {
                return ResourceManager.GetString("FieldMappingsView_Remove_ToolTip", resourceCulture);
            }
        }
        
        public static string FieldMappingsView_Text1 {
            get {
                return ResourceManager.GetString("FieldMappingsView_Text1", resourceCulture);
            }
        }
        
        public static string FieldMappingsView_Text2 {
            get {
                return ResourceManager.GetString("FieldMappingsView_Text2", resourceCulture);
            }
        }
        
        public static string FieldRemove_ToolTip {
            get {
                return ResourceManager.GetString("FieldRemove_ToolTip", resourceCulture);
            }
        }
        
        public static string FileInsertionSettingsView_Add_ToolTip {
            get {
                return ResourceManager.GetString("FileInsertionSettingsView_Add_ToolTip", resourceCulture);
            }
        }
        
        public static string FileInsertionSettingsView_DocumentType {
            get {
                return ResourceManager.GetString("FileInsertionSettingsView_DocumentType", resourceCulture);
            }
        }
        
        public static string FileInsertionSettingsView_DownloadType {
            get {
                return ResourceManager.GetString("FileInsertionSettingsView_DownloadType", resourceCulture);
            }
        }
        
        public static string FileInsertionSettingsView_ExtractionField {
            get {
                return ResourceManager.GetString("FileInsertionSettingsView_ExtractionField", resourceCulture);
            }
        }
        
        public static string FileInsertionSettingsView_FileName {
            get {
                return ResourceManager.GetString("FileInsertionSettingsView_FileName", resourceCulture);
            }
        }
        
        public static string FileInsertionSettingsView_FileType {
            get {
                return ResourceManager.GetString("FileInsertionSettingsView_FileType", resourceCulture);
            }
        }
        
        public static string FileInsertionSettingsView_InsertLocation {
            get {
                return ResourceManager.GetString("FileInsertionSettingsView_InsertLocation", resourceCulture);
            }
        }
        
        public static string FileInsertionSettingsView_InsertLocation_ToolTip {
            get {
                return ResourceManager.GetString("FileInsertionSettingsView_InsertLocation_ToolTip", resourceCulture);
            }
        }
        
        public static string FileInsertionSettingsView_ListFiles_ToolTip {
            get {
                return ResourceManager.GetString("FileInsertionSettingsView_ListFiles_ToolTip", resourceCulture);
            }
        }
        
        public static string FileInsertionSettingsView_Remove_ToolTip {
            get {
                return ResourceManager.GetString("FileInsertionSettingsView_Remove_ToolTip", resourceCulture);
            }
        }
        
        public static string FileInsertionSettingsView_RemoveOriginal {
            get {
                return ResourceManager.GetString("FileInsertionSettingsView_RemoveOriginal", resourceCulture);
            }
        }
        
        public static string FileInsertionSettingsView_RemoveOriginal_ToolTip {
            get {
                return ResourceManager.GetString("FileInsertionSettingsView_RemoveOriginal_ToolTip", resourceCulture);
            }
        }
        
        public static string FileInsertionSettingsView_Title {
            get {
                return ResourceManager.GetString("FileInsertionSettingsView_Title", resourceCulture);
            }
        }
        
        public static string FolderView_AttachmentTypes {
            get {
                return ResourceManager.GetString("FolderView_AttachmentTypes", resourceCulture);
            }
        }
        
        public static string FolderView_AttachmentTypes_ToolTip {
            get {
                return ResourceManager.GetString("FolderView_AttachmentTypes_ToolTip", resourceCulture);
            }
        }
        
        public static string FolderView_ConnectionSettings_Browse {
            get {
                return ResourceManager.GetString("FolderView_ConnectionSettings_Browse", resourceCulture);
            }
        }
        
        public static string FolderView_ConnectionSettings_Folder {
            get {
                return ResourceManager.GetString("FolderView_ConnectionSettings_Folder", resourceCulture);
            }
        }
        
        public static string FolderView_ConnectionSettings_Title {
            get {
                return ResourceManager.GetString("FolderView_ConnectionSettings_Title", resourceCulture);
            }
        }
        
        public static string FolderView_ImportRecursively {
            get {
                return ResourceManager.GetString("FolderView_ImportRecursively", resourceCulture);
            }
        }
        
        public static string FolderView_ImportRecursively_ToolTip {
            get {
                return ResourceManager.GetString("FolderView_ImportRecursively_ToolTip", resourceCulture);
            }
        }
        
        public static string FormatLocatorView_AddCheckmark_ToolTip {
            get {
                return ResourceManager.GetString("FormatLocatorView_AddCheckmark_ToolTip", resourceCulture);
            }
        }
        
        public static string FormatLocatorView_AddGroup_ToolTip {
            get {
                return ResourceManager.GetString("FormatLocatorView_AddGroup_ToolTip", resourceCulture);
            }
        }
        
        public static string FormatLocatorView_AddRegistration_ToolTip {
            get {
                return ResourceManager.GetString("FormatLocatorView_AddRegistration_ToolTip", resourceCulture);
            }
        }
        
        public static string FormatLocatorView_AddText_ToolTip {
            get {
                return ResourceManager.GetString("FormatLocatorView_AddText_ToolTip", resourceCulture);
            }
        }
        
        public static string FormatLocatorView_CellCount {
            get {
                return ResourceManager.GetString("FormatLocatorView_CellCount", resourceCulture);
            }
        }
        
        public static string FormatLocatorView_CharacterSubstitution {
            get {
                return ResourceManager.GetString("FormatLocatorView_CharacterSubstitution", resourceCulture);
            }
        }
        
        public static string FormatLocatorView_CharacterSubstitution_ToolTip {
            get {
                return ResourceManager.GetString("FormatLocatorView_CharacterSubstitution_ToolTip", resourceCulture);
            }
        }
        
        public static string FormatLocatorView_CheckedValue {
            get {
                return ResourceManager.GetString("FormatLocatorView_CheckedValue", resourceCulture);
            }
        }
        
        public static string FormatLocatorView_CheckedValue_ToolTip {
            get {
                return ResourceManager.GetString("FormatLocatorView_CheckedValue_ToolTip", resourceCulture);
            }
        }
        
        public static string FormatLocatorView_CreateGrid_Title {
            get {
                return ResourceManager.GetString("FormatLocatorView_CreateGrid_Title", resourceCulture);
            }
        }
        
        public static string FormatLocatorView_Database {
            get {
                return ResourceManager.GetString("FormatLocatorView_Database", resourceCulture);
            }
        }
        
        public static string FormatLocatorView_Database_Title {
            get {
                return ResourceManager.GetString("FormatLocatorView_Database_Title", resourceCulture);
            }
        }
        
        public static string FormatLocatorView_DatatabaseFields_Text2 {
            get {
                return ResourceManager.GetString("FormatLocatorView_DatatabaseFields_Text2", resourceCulture);
            }
        }
        
        public static string FormatLocatorView_DatatabaseFields_Text2_ToolTip {
            get {
                return ResourceManager.GetString("FormatLocatorView_DatatabaseFields_Text2_ToolTip", resourceCulture);
            }
        }
        
        public static string FormatLocatorView_DatatabaseFields_Text3 {
            get {
                return ResourceManager.GetString("FormatLocatorView_DatatabaseFields_Text3", resourceCulture);
            }
        }
        
        public static string FormatLocatorView_DatatabaseFields_Text3_ToolTip {
            get {
                return ResourceManager.GetString("FormatLocatorView_DatatabaseFields_Text3_ToolTip", resourceCulture);
            }
        }
        
        public static string FormatLocatorView_DatatabaseFields_Text4 {
            get {
                return ResourceManager.GetString("FormatLocatorView_DatatabaseFields_Text4", resourceCulture);
            }
        }
        
        public static string FormatLocatorView_DatatabaseFields_Text4_ToolTip {
            get {
                return ResourceManager.GetString("FormatLocatorView_DatatabaseFields_Text4_ToolTip", resourceCulture);
            }
        }
        
        public static string FormatLocatorView_DatatabaseFields_Text5 {
            get {
                return ResourceManager.GetString("FormatLocatorView_DatatabaseFields_Text5", resourceCulture);
            }
        }
        
        public static string FormatLocatorView_DatatabaseFields_Text5_ToolTip {
            get {
                return ResourceManager.GetString("FormatLocatorView_DatatabaseFields_Text5_ToolTip", resourceCulture);
            }
        }
        
        public static string FormatLocatorView_DatatabaseFields_Text6 {
            get {
                return ResourceManager.GetString("FormatLocatorView_DatatabaseFields_Text6", resourceCulture);
            }
        }
        
        public static string FormatLocatorView_DatatabaseFields_Text6_ToolTip {
            get {
                return ResourceManager.GetString("FormatLocatorView_DatatabaseFields_Text6_ToolTip", resourceCulture);
            }
        }
        
        public static string FormatLocatorView_DatatabaseFields_Text7 {
            get {
                return ResourceManager.GetString("FormatLocatorView_DatatabaseFields_Text7", resourceCulture);
            }
        }
        
        public static string FormatLocatorView_DatatabaseFields_Text7_ToolTip {
            get {
                return ResourceManager.GetString("FormatLocatorView_DatatabaseFields_Text7_ToolTip", resourceCulture);
            }
        }
        
        public static string FormatLocatorView_Dynamic {
            get {
                return ResourceManager.GetString("FormatLocatorView_Dynamic", resourceCulture);
            }
        }
        
        public static string FormatLocatorView_Dynamic_ToolTip {
            get {
                return ResourceManager.GetString("FormatLocatorView_Dynamic_ToolTip", resourceCulture);
            }
        }
        
        public static string FormatLocatorView_FitPageWidth_ToolTip {
            get {
                return ResourceManager.GetString("FormatLocatorView_FitPageWidth_ToolTip", resourceCulture);
            }
        }
        
        public static string FormatLocatorView_FitToWindow_ToolTip {
            get {
                return ResourceManager.GetString("FormatLocatorView_FitToWindow_ToolTip", resourceCulture);
            }
        }
        
        public static string FormatLocatorView_FixedZone_ToolTip {
            get {
                return ResourceManager.GetString("FormatLocatorView_FixedZone_ToolTip", resourceCulture);
            }
        }
        
        public static string FormatLocatorView_Formats {
            get {
                return ResourceManager.GetString("FormatLocatorView_Formats", resourceCulture);
            }
        }
        
        public static string FormatLocatorView_Formats_Text1 {
            get {
                return ResourceManager.GetString("FormatLocatorView_Formats_Text1", resourceCulture);
            }
        }
        
        public static string FormatLocatorView_Formats_Text10 {
            get {
                return ResourceManager.GetString("FormatLocatorView_Formats_Text10", resourceCulture);
            }
        }
        
        public static string FormatLocatorView_Formats_Text10_ToolTip {
            get {
                return ResourceManager.GetString("FormatLocatorView_Formats_Text10_ToolTip", resourceCulture);
            }
        }
        
        public static string FormatLocatorView_Formats_Text11 {
            get {
                return ResourceManager.GetString("FormatLocatorView_Formats_Text11", resourceCulture);
            }
        }
        
        public static string FormatLocatorView_Formats_Text11_ToolTip {
            get {
                return ResourceManager.GetString("FormatLocatorView_Formats_Text11_ToolTip", resourceCulture);
            }
        }
        
        public static string FormatLocatorView_Formats_Text12 {
            get {
                return ResourceManager.GetString("FormatLocatorView_Formats_Text12", resourceCulture);
            }
        }
        
        public static string FormatLocatorView_Formats_Text12_ToolTip {
            get {
                return ResourceManager.GetString("FormatLocatorView_Formats_Text12_ToolTip", resourceCulture);
            }
        }
        
        public static string FormatLocatorView_Formats_Text13_ToolTip {
            get {
                return ResourceManager.GetString("FormatLocatorView_Formats_Text13_ToolTip", resourceCulture);
            }
        }
        
        public static string FormatLocatorView_Formats_Text14 {
            get {
                return ResourceManager.GetString("FormatLocatorView_Formats_Text14", resourceCulture);
            }
        }
        
        public static string FormatLocatorView_Formats_Text14_ToolTip {
            get {
                return ResourceManager.GetString("FormatLocatorView_Formats_Text14_ToolTip", resourceCulture);
            }
        }
        
        public static string FormatLocatorView_Formats_Text15 {
            get {
                return ResourceManager.GetString("FormatLocatorView_Formats_Text15", resourceCulture);
            }
        }
        
        public static string FormatLocatorView_Formats_Text15_ToolTip {
            get {
                return ResourceManager.GetString("FormatLocatorView_Formats_Text15_ToolTip", resourceCulture);
            }
        }
        
        public static string FormatLocatorView_Formats_Text16 {
            get {
                return ResourceManager.GetString("FormatLocatorView_Formats_Text16", resourceCulture);
            }
        }
        
        public static string FormatLocatorView_Formats_Text16_ToolTip {
            get {
                return ResourceManager.GetString("FormatLocatorView_Formats_Text16_ToolTip", resourceCulture);
            }
        }
        
        public static string FormatLocatorView_Formats_Text2 {
            get {
                return ResourceManager.GetString("FormatLocatorView_Formats_Text2", resourceCulture);
            }
        }
        
        public static string FormatLocatorView_Formats_Text3 {
            get {
                return ResourceManager.GetString("FormatLocatorView_Formats_Text3", resourceCulture);
            }
        }
        
        public static string FormatLocatorView_Formats_Text4_ToolTip {
            get {
                return ResourceManager.GetString("FormatLocatorView_Formats_Text4_ToolTip", resourceCulture);
            }
        }
        
        public static string FormatLocatorView_Formats_Text5_ToolTip {
            get {
                return ResourceManager.GetString("FormatLocatorView_Formats_Text5_ToolTip", resourceCulture);
            }
        }
        
        public static string FormatLocatorView_Formats_Text6 {
            get {
                return ResourceManager.GetString("FormatLocatorView_Formats_Text6", resourceCulture);
            }
        }
        
        public static string FormatLocatorView_Formats_Text6_ToolTip {
            get {
                return ResourceManager.GetString("FormatLocatorView_Formats_Text6_ToolTip", resourceCulture);
            }
        }
        
        public static string FormatLocatorView_Formats_Text7 {
            get {
                return ResourceManager.GetString("FormatLocatorView_Formats_Text7", resourceCulture);
            }
        }
        
        public static string FormatLocatorView_Formats_Text8_ToolTip {
            get {
                return ResourceManager.GetString("FormatLocatorView_Formats_Text8_ToolTip", resourceCulture);
            }
        }
        
        public static string FormatLocatorView_Formats_Text9 {
            get {
                return ResourceManager.GetString("FormatLocatorView_Formats_Text9", resourceCulture);
            }
        }
        
        public static string FormatLocatorView_Formats_Text9_ToolTip {
            get {
                return ResourceManager.GetString("FormatLocatorView_Formats_Text9_ToolTip", resourceCulture);
            }
        }
        
        public static string FormatLocatorView_General {
            get {
                return ResourceManager.GetString("FormatLocatorView_General", resourceCulture);
            }
        }
        
        public static string FormatLocatorView_Grid_Text1 {
            get {
                return ResourceManager.GetString("FormatLocatorView_Grid_Text1", resourceCulture);
            }
        }
        
        public static string FormatLocatorView_Grid_Text2 {
            get {
                return ResourceManager.GetString("FormatLocatorView_Grid_Text2", resourceCulture);
            }
        }
        
        public static string FormatLocatorView_Grid_Text3 {
            get {
                return ResourceManager.GetString("FormatLocatorView_Grid_Text3", resourceCulture);
            }
        }
        
        public static string FormatLocatorView_Grid_Text4 {
            get {
                return ResourceManager.GetString("FormatLocatorView_Grid_Text4", resourceCulture);
            }
        }
        
        public static string FormatLocatorView_Groups_Column1 {
            get {
                return ResourceManager.GetString("FormatLocatorView_Groups_Column1", resourceCulture);
            }
        }
        
        public static string FormatLocatorView_Groups_Column2 {
            get {
                return ResourceManager.GetString("FormatLocatorView_Groups_Column2", resourceCulture);
            }
        }
        
        public static string FormatLocatorView_Groups_Column3 {
            get {
                return ResourceManager.GetString("FormatLocatorView_Groups_Column3", resourceCulture);
            }
        }
        
        public static string FormatLocatorView_Groups_Column4 {
            get {
                return ResourceManager.GetString("FormatLocatorView_Groups_Column4", resourceCulture);
            }
        }
        
        public static string FormatLocatorView_Height {
            get {
                return ResourceManager.GetString("FormatLocatorView_Height", resourceCulture);
            }
        }
        
        public static string FormatLocatorView_IgnoreCharacters {
            get {
                return ResourceManager.GetString("FormatLocatorView_IgnoreCharacters", resourceCulture);
            }
        }
        
        public static string FormatLocatorView_IgnoreCharacters_ToolTip {
            get {
                return ResourceManager.GetString("FormatLocatorView_IgnoreCharacters_ToolTip", resourceCulture);
            }
        }
        
        public static string FormatLocatorView_IgnoreEmptyAlternatives {
            get {
                return ResourceManager.GetString("FormatLocatorView_IgnoreEmptyAlternatives", resourceCulture);
            }
        }
        
        public static string FormatLocatorView_IgnoreEmptyAlternatives_ToolTip {
            get {
                return ResourceManager.GetString("FormatLocatorView_IgnoreEmptyAlternatives_ToolTip", resourceCulture);
            }
        }
        
        public static string FormatLocatorView_IgnoreExistingText {
            get {
                return ResourceManager.GetString("FormatLocatorView_IgnoreExistingText", resourceCulture);
            }
        }
        
        public static string FormatLocatorView_IgnoreExistingText_ToolTip {
            get {
                return ResourceManager.GetString("FormatLocatorView_IgnoreExistingText_ToolTip", resourceCulture);
            }
        }
        
        public static string FormatLocatorView_IgnoreSpaces {
            get {
                return ResourceManager.GetString("FormatLocatorView_IgnoreSpaces", resourceCulture);
            }
        }
        
        public static string FormatLocatorView_IgnoreSpaces_ToolTip {
            get {
                return ResourceManager.GetString("FormatLocatorView_IgnoreSpaces_ToolTip", resourceCulture);
            }
        }
        
        public static string FormatLocatorView_Left {
            get {
                return ResourceManager.GetString("FormatLocatorView_Left", resourceCulture);
            }
        }
        
        public static string FormatLocatorView_Name {
            get {
                return ResourceManager.GetString("FormatLocatorView_Name", resourceCulture);
            }
        }
        
        public static string FormatLocatorView_PagesToSearch {
            get {
                return ResourceManager.GetString("FormatLocatorView_PagesToSearch", resourceCulture);
            }
        }
        
        public static string FormatLocatorView_PagesToSearch_Text1 {
            get {
                return ResourceManager.GetString("FormatLocatorView_PagesToSearch_Text1", resourceCulture);
            }
        }
        
        public static string FormatLocatorView_PagesToSearch_Text2 {
            get {
                return ResourceManager.GetString("FormatLocatorView_PagesToSearch_Text2", resourceCulture);
            }
        }
        
        public static string FormatLocatorView_PagesToSearch_Text3 {
            get {
                return ResourceManager.GetString("FormatLocatorView_PagesToSearch_Text3", resourceCulture);
            }
        }
        
        public static string FormatLocatorView_PagesToSearch_Text4 {
            get {
                return ResourceManager.GetString("FormatLocatorView_PagesToSearch_Text4", resourceCulture);
            }
        }
        
        public static string FormatLocatorView_PagesToSearch_Text5 {
            get {
                return ResourceManager.GetString("FormatLocatorView_PagesToSearch_Text5", resourceCulture);
            }
        }
        
        public static string FormatLocatorView_PagesToSearch_Text6 {
            get {
                return ResourceManager.GetString("FormatLocatorView_PagesToSearch_Text6", resourceCulture);
            }
        }
        
        public static string FormatLocatorView_PagesToSearch_Text7 {
            get {
                return ResourceManager.GetString("FormatLocatorView_PagesToSearch_Text7", resourceCulture);
            }
        }
        
        public static string FormatLocatorView_PagesToSearch_ToolTip {
            get {
                return ResourceManager.GetString("FormatLocatorView_PagesToSearch_ToolTip", resourceCulture);
            }
        }
        
        public static string FormatLocatorView_PerformOCR {
            get {
                return ResourceManager.GetString("FormatLocatorView_PerformOCR", resourceCulture);
            }
        }
        
        public static string FormatLocatorView_Process {
            get {
                return ResourceManager.GetString("FormatLocatorView_Process", resourceCulture);
            }
        }
        
        public static string FormatLocatorView_Properties {
            get {
                return ResourceManager.GetString("FormatLocatorView_Properties", resourceCulture);
            }
        }
        
        public static string FormatLocatorView_Regions {
            get {
                return ResourceManager.GetString("FormatLocatorView_Regions", resourceCulture);
            }
        }
        
        public static string FormatLocatorView_ResetPosition {
            get {
                return ResourceManager.GetString("FormatLocatorView_ResetPosition", resourceCulture);
            }
        }
        
        public static string FormatLocatorView_RootFolder {
            get {
                return ResourceManager.GetString("FormatLocatorView_RootFolder", resourceCulture);
            }
        }
        
        public static string FormatLocatorView_RowActionSet {
            get {
                return ResourceManager.GetString("FormatLocatorView_RowActionSet", resourceCulture);
            }
        }
        
        public static string FormatLocatorView_RowActionSet_ToolTip {
            get {
                return ResourceManager.GetString("FormatLocatorView_RowActionSet_ToolTip", resourceCulture);
            }
        }
        
        public static string FormatLocatorView_RowSubType {
            get {
                return ResourceManager.GetString("FormatLocatorView_RowSubType", resourceCulture);
            }
        }
        
        public static string FormatLocatorView_RowSubType_ToolTip {
            get {
                return ResourceManager.GetString("FormatLocatorView_RowSubType_ToolTip", resourceCulture);
            }
        }
        
        public static string FormatLocatorView_SearchPattern {
            get {
                return ResourceManager.GetString("FormatLocatorView_SearchPattern", resourceCulture);
            }
        }
        
        public static string FormatLocatorView_SearchPattern_ToolTip {
            get {
                return ResourceManager.GetString("FormatLocatorView_SearchPattern_ToolTip", resourceCulture);
            }
        }
        
        public static string FormatLocatorView_Settings {
            get {
                return ResourceManager.GetString("FormatLocatorView_Settings", resourceCulture);
            }
        }
        
        public static string FormatLocatorView_Show {
            get {
                return ResourceManager.GetString("FormatLocatorView_Show", resourceCulture);
            }
        }
        
        public static string FormatLocatorView_ShowFixedZones_ToolTip {
            get {
                return ResourceManager.GetString("FormatLocatorView_ShowFixedZones_ToolTip", resourceCulture);
            }
        }
        
        public static string FormatLocatorView_ShowGroupZones_ToolTip {
            get {
                return ResourceManager.GetString("FormatLocatorView_ShowGroupZones_ToolTip", resourceCulture);
            }
        }
        
        public static string FormatLocatorView_ShowOMRZones_ToolTip {
            get {
                return ResourceManager.GetString("FormatLocatorView_ShowOMRZones_ToolTip", resourceCulture);
            }
        }
        
        public static string FormatLocatorView_ShowRegistrationZones_ToolTip {
            get {
                return ResourceManager.GetString("FormatLocatorView_ShowRegistrationZones_ToolTip", resourceCulture);
            }
        }
        
        public static string FormatLocatorView_ShowTextZones_ToolTip {
            get {
                return ResourceManager.GetString("FormatLocatorView_ShowTextZones_ToolTip", resourceCulture);
            }
        }
        
        public static string FormatLocatorView_ShowZoneNames_ToolTip {
            get {
                return ResourceManager.GetString("FormatLocatorView_ShowZoneNames_ToolTip", resourceCulture);
            }
        }
        
        public static string FormatLocatorView_Template {
            get {
                return ResourceManager.GetString("FormatLocatorView_Template", resourceCulture);
            }
        }
        
        public static string FormatLocatorView_Test {
            get {
                return ResourceManager.GetString("FormatLocatorView_Test", resourceCulture);
            }
        }
        
        public static string FormatLocatorView_TestResults {
            get {
                return ResourceManager.GetString("FormatLocatorView_TestResults", resourceCulture);
            }
        }
        
        public static string FormatLocatorView_TestZone {
            get {
                return ResourceManager.GetString("FormatLocatorView_TestZone", resourceCulture);
            }
        }
        
        public static string FormatLocatorView_TextRecognition {
            get {
                return ResourceManager.GetString("FormatLocatorView_TextRecognition", resourceCulture);
            }
        }
        
        public static string FormatLocatorView_TextRecognition_ToolTip {
            get {
                return ResourceManager.GetString("FormatLocatorView_TextRecognition_ToolTip", resourceCulture);
            }
        }
        
        public static string FormatLocatorView_Top {
            get {
                return ResourceManager.GetString("FormatLocatorView_Top", resourceCulture);
            }
        }
        
        public static string FormatLocatorView_UncheckedValue {
            get {
                return ResourceManager.GetString("FormatLocatorView_UncheckedValue", resourceCulture);
            }
        }
        
        public static string FormatLocatorView_UncheckedValue_ToolTip {
            get {
                return ResourceManager.GetString("FormatLocatorView_UncheckedValue_ToolTip", resourceCulture);
            }
        }
        
        public static string FormatLocatorView_Validate {
            get {
                return ResourceManager.GetString("FormatLocatorView_Validate", resourceCulture);
            }
        }
        
        public static string FormatLocatorView_Width {
            get {
                return ResourceManager.GetString("FormatLocatorView_Width", resourceCulture);
            }
        }
        
        public static string FormatLocatorView_Zones {
            get {
                return ResourceManager.GetString("FormatLocatorView_Zones", resourceCulture);
            }
        }
        
        public static string FormatLocatorView_ZoomIn_ToolTip {
            get {
                return ResourceManager.GetString("FormatLocatorView_ZoomIn_ToolTip", resourceCulture);
            }
        }
        
        public static string FormatLocatorView_ZoomOut_ToolTip {
            get {
                return ResourceManager.GetString("FormatLocatorView_ZoomOut_ToolTip", resourceCulture);
            }
        }
        
        public static string GeneralSettingsView_Generate {
            get {
                return ResourceManager.GetString("GeneralSettingsView_Generate", resourceCulture);
            }
        }

        public static string ICREngineViewAbby_CharacterSet {
            get {
                return ResourceManager.GetString("ICREngineViewAbby_CharacterSet", resourceCulture);
            }
        }
    }
}
