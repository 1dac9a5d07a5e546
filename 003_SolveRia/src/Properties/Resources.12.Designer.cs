namespace SolveRia.Properties {
    public partial class Resources {
        
        public static string TriggerFileSimpleView_FolderSettings_ImportRecursively_ToolTip {
            get {
                return ResourceManager.GetString("TriggerFileSimpleView_FolderSettings_ImportRecursively_ToolTip", resourceCulture);
            }
        }
        
        public static string TriggerFileSimpleView_FolderSettings_ImportType {
            get {
                return ResourceManager.GetString("TriggerFileSimpleView_FolderSettings_ImportType", resourceCulture);
            }
        }
        
        public static string TriggerFileSimpleView_FolderSettings_ImportType_ToolTip {
            get {
                return ResourceManager.GetString("TriggerFileSimpleView_FolderSettings_ImportType_ToolTip", resourceCulture);
            }
        }
        
        public static string TriggerFileSimpleView_FolderSettings_MaxFilesPerFolder {
            get {
                return ResourceManager.GetString("TriggerFileSimpleView_FolderSettings_MaxFilesPerFolder", resourceCulture);
            }
        }
        
        public static string TriggerFileSimpleView_FolderSettings_MaxFilesPerFolder_ToolTip {
            get {
                return ResourceManager.GetString("TriggerFileSimpleView_FolderSettings_MaxFilesPerFolder_ToolTip", resourceCulture);
            }
        }
        
        public static string TriggerFileSimpleView_FolderSettings_MinimumTimeSinceLastModification {
            get {
                return ResourceManager.GetString("TriggerFileSimpleView_FolderSettings_MinimumTimeSinceLastModification", resourceCulture);
            }
        }
        
        public static string TriggerFileSimpleView_FolderSettings_MinimumTimeSinceLastModification_ToolTip {
            get {
                return ResourceManager.GetString("TriggerFileSimpleView_FolderSettings_MinimumTimeSinceLastModification_ToolTip", resourceCulture);
            }
        }
        
        public static string TriggerFileSimpleView_FolderSettings_RemoveEmptyParentFolder {
            get {
                return ResourceManager.GetString("TriggerFileSimpleView_FolderSettings_RemoveEmptyParentFolder", resourceCulture);
            }
        }
        
        public static string TriggerFileSimpleView_FolderSettings_RemoveEmptyParentFolder_ToolTip {
            get {
                return ResourceManager.GetString("TriggerFileSimpleView_FolderSettings_RemoveEmptyParentFolder_ToolTip", resourceCulture);
            }
        }
        
        public static string TriggerFileSimpleView_FolderSettings_Seconds {
            get {
                return ResourceManager.GetString("TriggerFileSimpleView_FolderSettings_Seconds", resourceCulture);
            }
        }
        
        public static string TriggerFileSimpleView_FolderSettings_Title {
            get {
                return ResourceManager.GetString("TriggerFileSimpleView_FolderSettings_Title", resourceCulture);
            }
        }
        
        public static string TriggerFileSimpleView_FolderSettings_UseStateFiles {
            get {
                return ResourceManager.GetString("TriggerFileSimpleView_FolderSettings_UseStateFiles", resourceCulture);
            }
        }
        
        public static string TriggerFileSimpleView_FolderSettings_UseStateFiles_ToolTip {
            get {
                return ResourceManager.GetString("TriggerFileSimpleView_FolderSettings_UseStateFiles_ToolTip", resourceCulture);
            }
        }
        
        public static string TriggerFileView_TriggerErrorPath {
            get {
                return ResourceManager.GetString("TriggerFileView_TriggerErrorPath", resourceCulture);
            }
        }
        
        public static string TriggerFileView_TriggerErrorPath_ToolTip {
            get {
                return ResourceManager.GetString("TriggerFileView_TriggerErrorPath_ToolTip", resourceCulture);
            }
        }
        
        public static string TriggerFileView_TriggerExtenstion_Busy {
            get {
                return ResourceManager.GetString("TriggerFileView_TriggerExtenstion_Busy", resourceCulture);
            }
        }
        
        public static string TriggerFileView_TriggerExtenstion_Error {
            get {
                return ResourceManager.GetString("TriggerFileView_TriggerExtenstion_Error", resourceCulture);
            }
        }
        
        public static string TriggerFileView_TriggerExtenstion_Imported {
            get {
                return ResourceManager.GetString("TriggerFileView_TriggerExtenstion_Imported", resourceCulture);
            }
        }
        
        public static string TriggerFileView_TriggerExtenstion_Ready {
            get {
                return ResourceManager.GetString("TriggerFileView_TriggerExtenstion_Ready", resourceCulture);
            }
        }
        
        public static string TriggerFileView_TriggerExtenstion_Title {
            get {
                return ResourceManager.GetString("TriggerFileView_TriggerExtenstion_Title", resourceCulture);
            }
        }
        
        public static string TriggerFileView_TriggerFilePath {
            get {
                return ResourceManager.GetString("TriggerFileView_TriggerFilePath", resourceCulture);
            }
        }
        
        public static string TriggerFileView_TriggerProcessedPath {
            get {
                return ResourceManager.GetString("TriggerFileView_TriggerProcessedPath", resourceCulture);
            }
        }
        
        public static string TriggerFileView_TriggerProcessedPath_ToolTip {
            get {
                return ResourceManager.GetString("TriggerFileView_TriggerProcessedPath_ToolTip", resourceCulture);
            }
        }
        
        public static string TriggerFileView_TriggerType {
            get {
                return ResourceManager.GetString("TriggerFileView_TriggerType", resourceCulture);
            }
        }
        
        public static string TriggerFileView_TriggerType_ToolTip {
            get {
                return ResourceManager.GetString("TriggerFileView_TriggerType_ToolTip", resourceCulture);
            }
        }
        
        public static string TriggerMinDateModifiedView_FolderSettings_Browse {
            get {
                return ResourceManager.GetString("TriggerMinDateModifiedView_FolderSettings_Browse", resourceCulture);
            }
        }
        
        public static string TriggerMinDateModifiedView_FolderSettings_FilenamePattern {
            get {
                return ResourceManager.GetString("TriggerMinDateModifiedView_FolderSettings_FilenamePattern", resourceCulture);
            }
        }
        
        public static string TriggerMinDateModifiedView_FolderSettings_FilenamePattern_ToolTip {
            get {
                return ResourceManager.GetString("TriggerMinDateModifiedView_FolderSettings_FilenamePattern_ToolTip", resourceCulture);
            }
        }
        
        public static string TriggerMinDateModifiedView_FolderSettings_Folder {
            get {
                return ResourceManager.GetString("TriggerMinDateModifiedView_FolderSettings_Folder", resourceCulture);
            }
        }
        
        public static string TriggerMinDateModifiedView_FolderSettings_ImportRecursively {
            get {
                return ResourceManager.GetString("TriggerMinDateModifiedView_FolderSettings_ImportRecursively", resourceCulture);
            }
        }
        
        public static string TriggerMinDateModifiedView_FolderSettings_ImportRecursively_ToolTip {
            get {
                return ResourceManager.GetString("TriggerMinDateModifiedView_FolderSettings_ImportRecursively_ToolTip", resourceCulture);
            }
        }
        
        public static string TriggerMinDateModifiedView_FolderSettings_ImportType {
            get {
                return ResourceManager.GetString("TriggerMinDateModifiedView_FolderSettings_ImportType", resourceCulture);
            }
        }
        
        public static string TriggerMinDateModifiedView_FolderSettings_ImportType_ToolTip {
            get {
                return ResourceManager.GetString("TriggerMinDateModifiedView_FolderSettings_ImportType_ToolTip", resourceCulture);
            }
        }
        
        public static string TriggerMinDateModifiedView_FolderSettings_RemoveEmptyParentFolder {
            get {
                return ResourceManager.GetString("TriggerMinDateModifiedView_FolderSettings_RemoveEmptyParentFolder", resourceCulture);
            }
        }
        
        public static string TriggerMinDateModifiedView_FolderSettings_RemoveEmptyParentFolder_ToolTip {
            get {
                return ResourceManager.GetString("TriggerMinDateModifiedView_FolderSettings_RemoveEmptyParentFolder_ToolTip", resourceCulture);
            }
        }
        
        public static string TriggerMinDateModifiedView_FolderSettings_Title {
            get {
                return ResourceManager.GetString("TriggerMinDateModifiedView_FolderSettings_Title", resourceCulture);
            }
        }
        
        public static string UserAdd_ToolTip {
            get {
                return ResourceManager.GetString("UserAdd_ToolTip", resourceCulture);
            }
        }
        
        public static string UserRemove_ToolTip {
            get {
                return ResourceManager.GetString("UserRemove_ToolTip", resourceCulture);
            }
        }
        
        public static string UserMoveUp_ToolTip {
            get {
                return ResourceManager.GetString("UserMoveUp_ToolTip", resourceCulture);
            }
        }
        
        public static string UserMoveDown_ToolTip {
            get {
                return ResourceManager.GetString("UserMoveDown_ToolTip", resourceCulture);
            }
        }
        
        public static string ValiationSettingsView_AllowBatchEditing {
            get {
                return ResourceManager.GetString("ValiationSettingsView_AllowBatchEditing", resourceCulture);
            }
        }
        
        public static string ValiationSettingsView_AllowBatchEditing_ToolTip {
            get {
                return ResourceManager.GetString("ValiationSettingsView_AllowBatchEditing_ToolTip", resourceCulture);
            }
        }
        
        public static string ValiationSettingsView_AllowBatchRemoval {
            get {
                return ResourceManager.GetString("ValiationSettingsView_AllowBatchRemoval", resourceCulture);
            }
        }
        
        public static string ValiationSettingsView_AllowBatchRemoval_ToolTip {
            get {
                return ResourceManager.GetString("ValiationSettingsView_AllowBatchRemoval_ToolTip", resourceCulture);
            }
        }
        
        public static string ValiationSettingsView_EnableGrouping {
            get {
                return ResourceManager.GetString("ValiationSettingsView_EnableGrouping", resourceCulture);
            }
        }
        
        public static string ValiationSettingsView_EnableGrouping_ToolTip {
            get {
                return ResourceManager.GetString("ValiationSettingsView_EnableGrouping_ToolTip", resourceCulture);
            }
        }
        
        public static string ValidateView_Errors {
            get {
                return ResourceManager.GetString("ValidateView_Errors", resourceCulture);
            }
        }
        
        public static string ValidateView_Grid_Text1 {
            get {
                return ResourceManager.GetString("ValidateView_Grid_Text1", resourceCulture);
            }
        }
        
        public static string ValidateView_Grid_Text2 {
            get {
                return ResourceManager.GetString("ValidateView_Grid_Text2", resourceCulture);
            }
        }
        
        public static string ValidateView_Grid_Text3 {
            get {
                return ResourceManager.GetString("ValidateView_Grid_Text3", resourceCulture);
            }
        }
        
        public static string ValidateView_Grid_Text4 {
            get {
                return ResourceManager.GetString("ValidateView_Grid_Text4", resourceCulture);
            }
        }
        
        public static string ValidateView_NoErrorsOrWarnings {
            get {
                return ResourceManager.GetString("ValidateView_NoErrorsOrWarnings", resourceCulture);
            }
        }
        
        public static string ValidateView_ShowAs {
            get {
                return ResourceManager.GetString("ValidateView_ShowAs", resourceCulture);
            }
        }
        
        public static string ValidateView_Validate {
            get {
                return ResourceManager.GetString("ValidateView_Validate", resourceCulture);
            }
        }
        
        public static string ValidateView_Validate_ToolTip {
            get {
                return ResourceManager.GetString("ValidateView_Validate_ToolTip", resourceCulture);
            }
        }
        
        public static string ValidateView_Warnings {
            get {
                return ResourceManager.GetString("ValidateView_Warnings", resourceCulture);
            }
        }
        
        public static string ValidationEditor_AddButton {
            get {
                return ResourceManager.GetString("ValidationEditor_AddButton", resourceCulture);
            }
        }
        
        public static string ValidationEditor_AddField {
            get {
                return ResourceManager.GetString("ValidationEditor_AddField", resourceCulture);
            }
        }
        
        public static string ValidationEditor_AddFieldLabel {
            get {
                return ResourceManager.GetString("ValidationEditor_AddFieldLabel", resourceCulture);
            }
        }
        
        public static string ValidationEditor_AddGroup {
            get {
                return ResourceManager.GetString("ValidationEditor_AddGroup", resourceCulture);
            }
        }
        
        public static string ValidationEditor_AddLabel {
            get {
                return ResourceManager.GetString("ValidationEditor_AddLabel", resourceCulture);
            }
        }
        
        public static string ValidationEditor_AddLookup {
            get {
                return ResourceManager.GetString("ValidationEditor_AddLookup", resourceCulture);
            }
        }
        
        public static string ValidationEditor_AddTab {
            get {
                return ResourceManager.GetString("ValidationEditor_AddTab", resourceCulture);
            }
        }
        
        public static string ValidationEditor_AddTable {
            get {
                return ResourceManager.GetString("ValidationEditor_AddTable", resourceCulture);
            }
        }
        
        public static string ValidationEditor_Available_Fields_Title {
            get {
                return ResourceManager.GetString("ValidationEditor_Available_Fields_Title", resourceCulture);
            }
        }
        
        public static string ValidationEditor_Available_Fields_ToolTip {
            get {
                return ResourceManager.GetString("ValidationEditor_Available_Fields_ToolTip", resourceCulture);
            }
        }
        
        public static string ValidationEditor_DefaultLayout {
            get {
                return ResourceManager.GetString("ValidationEditor_DefaultLayout", resourceCulture);
            }
        }
        
        public static string ValidationEditor_Properties_Title {
            get {
                return ResourceManager.GetString("ValidationEditor_Properties_Title", resourceCulture);
            }
        }
        
        public static string ValidationEditor_RemoveTab {
            get {
                return ResourceManager.GetString("ValidationEditor_RemoveTab", resourceCulture);
            }
        }
        
        public static string ValidationEditor_TemplateItems_Title {
            get {
                return ResourceManager.GetString("ValidationEditor_TemplateItems_Title", resourceCulture);
            }
        }
        
        public static string ValidationRuleDate_AllowEmptyField {
            get {
                return ResourceManager.GetString("ValidationRuleDate_AllowEmptyField", resourceCulture);
            }
        }
        
        public static string ValidationRuleDate_AllowEmptyField_ToolTip {
            get {
                return ResourceManager.GetString("ValidationRuleDate_AllowEmptyField_ToolTip", resourceCulture);
            }
        }
        
        public static string ValidationRuleDate_Description {
            get {
                return ResourceManager.GetString("ValidationRuleDate_Description", resourceCulture);
            }
        }
        
        public static string ValidationRuleDate_Formatter {
            get {
                return ResourceManager.GetString("ValidationRuleDate_Formatter", resourceCulture);
            }
        }
        
        public static string ValidationRuleDate_Formatter_ToolTip {
            get {
                return ResourceManager.GetString("ValidationRuleDate_Formatter_ToolTip", resourceCulture);
            }
        }
        
        public static string ValidationRuleDate_Header {
            get {
                return ResourceManager.GetString("ValidationRuleDate_Header", resourceCulture);
            }
        }
        
        public static string ValidationRuleDate_MakeUncertainValid {
            get {
                return ResourceManager.GetString("ValidationRuleDate_MakeUncertainValid", resourceCulture);
            }
        }
        
        public static string ValidationRuleDate_MakeUncertainValid_ToolTip {
            get {
                return ResourceManager.GetString("ValidationRuleDate_MakeUncertainValid_ToolTip", resourceCulture);
            }
        }
        
        public static string ValidationRuleDate_MaxDaysAfter {
            get {
                return ResourceManager.GetString("ValidationRuleDate_MaxDaysAfter", resourceCulture);
            }
        }
        
        public static string ValidationRuleDate_MaxDaysAfter_ToolTip {
            get {
                return ResourceManager.GetString("ValidationRuleDate_MaxDaysAfter_ToolTip", resourceCulture);
            }
        }
        
        public static string ValidationRuleDate_MaxDaysBefore {
            get {
                return ResourceManager.GetString("ValidationRuleDate_MaxDaysBefore", resourceCulture);
            }
        }
        
        public static string ValidationRuleDate_MaxDaysBefore_ToolTip {
            get {
                return ResourceManager.GetString("ValidationRuleDate_MaxDaysBefore_ToolTip", resourceCulture);
            }
        }
        
        public static string ValidationRuleDate_ReferenceDate {
            get {
                return ResourceManager.GetString("ValidationRuleDate_ReferenceDate", resourceCulture);
            }
        }
        
        public static string ValidationRuleDate_ReferenceDate_ToolTip {
            get {
                return ResourceManager.GetString("ValidationRuleDate_ReferenceDate_ToolTip", resourceCulture);
            }
        }
        
        public static string ValidationRuleDate_Today {
            get {
                return ResourceManager.GetString("ValidationRuleDate_Today", resourceCulture);
            }
        }
        
        public static string ValidationRuleFunctionView_Function {
            get {
                return ResourceManager.GetString("ValidationRuleFunctionView_Function", resourceCulture);
            }
        }
        
        public static string ValidationRuleFunctionView_SupportedCountries_ToolTip {
            get {
                return ResourceManager.GetString("ValidationRuleFunctionView_SupportedCountries_ToolTip", resourceCulture);
            }
        }
        
        public static string ValidationRuleFunctionView_UpdateValue {
            get {
                return ResourceManager.GetString("ValidationRuleFunctionView_UpdateValue", resourceCulture);
            }
        }
        
        public static string ValidationRuleFunctionView_UpdateValue_ToolTip {
            get {
                return ResourceManager.GetString("ValidationRuleFunctionView_UpdateValue_ToolTip", resourceCulture);
            }
        }
        
        public static string ValidationRuleInvoice_Allow0Total {
            get {
                return ResourceManager.GetString("ValidationRuleInvoice_Allow0Total", resourceCulture);
            }
        }
        
        public static string ValidationRuleInvoice_Allow0Total_ToolTip {
            get {
                return ResourceManager.GetString("ValidationRuleInvoice_Allow0Total_ToolTip", resourceCulture);
            }
        }
        
        public static string ValidationRuleInvoice_AllowInvalidTaxRates {
            get {
                return ResourceManager.GetString("ValidationRuleInvoice_AllowInvalidTaxRates", resourceCulture);
            }
        }
        
        public static string ValidationRuleInvoice_AllowInvalidTaxRates_ToolTip {
            get {
                return ResourceManager.GetString("ValidationRuleInvoice_AllowInvalidTaxRates_ToolTip", resourceCulture);
            }
        }
        
        public static string ValidationRuleInvoice_AmountFormatter {
            get {
                return ResourceManager.GetString("ValidationRuleInvoice_AmountFormatter", resourceCulture);
            }
        }
        
        public static string ValidationRuleInvoice_AmountFormatter_ToolTip {
            get {
                return ResourceManager.GetString("ValidationRuleInvoice_AmountFormatter_ToolTip", resourceCulture);
            }
        }
        
        public static string ValidationRuleInvoice_AmountLocator {
            get {
                return ResourceManager.GetString("ValidationRuleInvoice_AmountLocator", resourceCulture);
            }
        }
        
        public static string ValidationRuleInvoice_AmountLocator_ToolTip {
            get {
                return ResourceManager.GetString("ValidationRuleInvoice_AmountLocator_ToolTip", resourceCulture);
            }
        }
        
        public static string ValidationRuleInvoice_ConfirmSingleAmount {
            get {
                return ResourceManager.GetString("ValidationRuleInvoice_ConfirmSingleAmount", resourceCulture);
            }
        }
        
        public static string ValidationRuleInvoice_ConfirmSingleAmount_ToolTip {
            get {
                return ResourceManager.GetString("ValidationRuleInvoice_ConfirmSingleAmount_ToolTip", resourceCulture);
            }
        }
        
        public static string ValidationRuleInvoice_ConfirmTotalAbove {
            get {
                return ResourceManager.GetString("ValidationRuleInvoice_ConfirmTotalAbove", resourceCulture);
            }
        }
        
        public static string ValidationRuleInvoice_ConfirmTotalAbove_ToolTip {
            get {
                return ResourceManager.GetString("ValidationRuleInvoice_ConfirmTotalAbove_ToolTip", resourceCulture);
            }
        }
        
        public static string ValidationRuleInvoice_CountryField {
            get {
                return ResourceManager.GetString("ValidationRuleInvoice_CountryField", resourceCulture);
            }
        }
        
        public static string ValidationRuleInvoice_CountryField_ToolTip {
            get {
                return ResourceManager.GetString("ValidationRuleInvoice_CountryField_ToolTip", resourceCulture);
            }
        }
        
        public static string ValidationRuleInvoice_CurrencyDictionary {
            get {
                return ResourceManager.GetString("ValidationRuleInvoice_CurrencyDictionary", resourceCulture);
            }
        }
        
        public static string ValidationRuleInvoice_CurrencyDictionary_ToolTip {
            get {
                return ResourceManager.GetString("ValidationRuleInvoice_CurrencyDictionary_ToolTip", resourceCulture);
            }
        }
        
        public static string ValidationRuleInvoice_OverrideAmounts {
            get {
                return ResourceManager.GetString("ValidationRuleInvoice_OverrideAmounts", resourceCulture);
            }
        }
        
        public static string ValidationRuleInvoice_OverrideAmounts_ToolTip {
            get {
                return ResourceManager.GetString("ValidationRuleInvoice_OverrideAmounts_ToolTip", resourceCulture);
            }
        }
        
        public static string ValidationRuleInvoice_OverrideField {
            get {
                return ResourceManager.GetString("ValidationRuleInvoice_OverrideField", resourceCulture);
            }
        }
        
        public static string ValidationRuleInvoice_OverrideField_ToolTip {
            get {
                return ResourceManager.GetString("ValidationRuleInvoice_OverrideField_ToolTip", resourceCulture);
            }
        }
        
        public static string ValidationRuleInvoice_OverrideSubtotals {
            get {
                return ResourceManager.GetString("ValidationRuleInvoice_OverrideSubtotals", resourceCulture);
            }
        }
        
        public static string ValidationRuleInvoice_OverrideSubtotals_ToolTip {
            get {
                return ResourceManager.GetString("ValidationRuleInvoice_OverrideSubtotals_ToolTip", resourceCulture);
            }
        }
        
        public static string ValidationRuleList_AllowEmptyField {
            get {
                return ResourceManager.GetString("ValidationRuleList_AllowEmptyField", resourceCulture);
            }
        }
        
        public static string ValidationRuleList_AllowEmptyField_ToolTip {
            get {
                return ResourceManager.GetString("ValidationRuleList_AllowEmptyField_ToolTip", resourceCulture);
            }
        }
        
        public static string ValidationRuleList_Dictionary {
            get {
                return ResourceManager.GetString("ValidationRuleList_Dictionary", resourceCulture);
            }
        }
        
        public static string ValidationRuleList_Dictionary_ToolTip {
            get {
                return ResourceManager.GetString("ValidationRuleList_Dictionary_ToolTip", resourceCulture);
            }
        }
        
        public static string ValidationRuleList_ExtractionField {
            get {
                return ResourceManager.GetString("ValidationRuleList_ExtractionField", resourceCulture);
            }
        }
        
        public static string ValidationRuleList_ExtractionField_ToolTip {
            get {
                return ResourceManager.GetString("ValidationRuleList_ExtractionField_ToolTip", resourceCulture);
            }
        }
        
        public static string ValidationRuleList_Header {
            get {
                return ResourceManager.GetString("ValidationRuleList_Header", resourceCulture);
            }
        }
        
        public static string ValidationRuleList_ListType {
            get {
                return ResourceManager.GetString("ValidationRuleList_ListType", resourceCulture);
            }
        }
        
        public static string ValidationRuleList_RestrictedContent {
            get {
                return ResourceManager.GetString("ValidationRuleList_RestrictedContent", resourceCulture);
            }
        }
        
        public static string ValidationRuleList_RestrictedContent_ToolTip {
            get {
                return ResourceManager.GetString("ValidationRuleList_RestrictedContent_ToolTip", resourceCulture);
            }
        }
        
        public static string ValidationRuleList_UseDisplayValues {
            get {
                return ResourceManager.GetString("ValidationRuleList_UseDisplayValues", resourceCulture);
            }
        }
        
        public static string ValidationRuleList_UseDisplayValues_ToolTip {
            get {
                return ResourceManager.GetString("ValidationRuleList_UseDisplayValues_ToolTip", resourceCulture);
            }
        }
        
        public static string ValidationRuleList_UseDisplayValuesList_ToolTip {
            get {
                return ResourceManager.GetString("ValidationRuleList_UseDisplayValuesList_ToolTip", resourceCulture);
            }
        }
        
        public static string ValidationRuleLookupView_AllowEmptySearchField {
            get {
                return ResourceManager.GetString("ValidationRuleLookupView_AllowEmptySearchField", resourceCulture);
            }
        }
        
        public static string ValidationRuleLookupView_AllowEmptySearchField_ToolTip {
            get {
                return ResourceManager.GetString("ValidationRuleLookupView_AllowEmptySearchField_ToolTip", resourceCulture);
            }
        }
        
        public static string ValidationRuleLookupView_Database {
            get {
                return ResourceManager.GetString("ValidationRuleLookupView_Database", resourceCulture);
            }
        }
        
        public static string ValidationRuleLookupView_Database_Title {
            get {
                return ResourceManager.GetString("ValidationRuleLookupView_Database_Title", resourceCulture);
            }
        }
        
        public static string ValidationRuleLookupView_DialogTitle {
            get {
                return ResourceManager.GetString("ValidationRuleLookupView_DialogTitle", resourceCulture);
            }
        }
        
        public static string ValidationRuleLookupView_DialogTitle_ToolTip {
            get {
                return ResourceManager.GetString("ValidationRuleLookupView_DialogTitle_ToolTip", resourceCulture);
            }
        }
        
        public static string ValidationRuleLookupView_Grid1 {
            get {
                return ResourceManager.GetString("ValidationRuleLookupView_Grid1", resourceCulture);
            }
        }
        
        public static string ValidationRuleLookupView_Grid1_ToolTip {
            get {
                return ResourceManager.GetString("ValidationRuleLookupView_Grid1_ToolTip", resourceCulture);
            }
        }
        
        public static string ValidationRuleLookupView_Grid2 {
            get {
                return ResourceManager.GetString("ValidationRuleLookupView_Grid2", resourceCulture);
            }
        }
        
        public static string ValidationRuleLookupView_Grid2_ToolTip {
            get {
                return ResourceManager.GetString("ValidationRuleLookupView_Grid2_ToolTip", resourceCulture);
            }
        }
        
        public static string ValidationRuleLookupView_Grid3 {
            get {
                return ResourceManager.GetString("ValidationRuleLookupView_Grid3", resourceCulture);
            }
        }
        
        public static string ValidationRuleLookupView_Grid3_ToolTip {
            get {
                return ResourceManager.GetString("ValidationRuleLookupView_Grid3_ToolTip", resourceCulture);
            }
        }
        
        public static string ValidationRuleLookupView_Grid4 {
            get {
                return ResourceManager.GetString("ValidationRuleLookupView_Grid4", resourceCulture);
            }
        }
        
        public static string ValidationRuleLookupView_Grid4_ToolTip {
            get {
                return ResourceManager.GetString("ValidationRuleLookupView_Grid4_ToolTip", resourceCulture);
            }
        }
        
        public static string ValidationRuleLookupView_Grid5 {
            get {
                return ResourceManager.GetString("ValidationRuleLookupView_Grid5", resourceCulture);
            }
        }
        
        public static string ValidationRuleLookupView_Grid5_ToolTip {
            get {
                return ResourceManager.GetString("ValidationRuleLookupView_Grid5_ToolTip", resourceCulture);
            }
        }
        
        public static string ValidationRuleLookupView_Grid6 {
            get {
                return ResourceManager.GetString("ValidationRuleLookupView_Grid6", resourceCulture);
            }
        }
        
        public static string ValidationRuleLookupView_Grid6_ToolTip {
            get {
                return ResourceManager.GetString("ValidationRuleLookupView_Grid6_ToolTip", resourceCulture);
            }
        }
        
        public static string ValidationRuleLookupView_Grid7 {
            get {
                return ResourceManager.GetString("ValidationRuleLookupView_Grid7", resourceCulture);
            }
        }
        
        public static string ValidationRuleLookupView_Grid7_ToolTip {
            get {
                return ResourceManager.GetString("ValidationRuleLookupView_Grid7_ToolTip", resourceCulture);
            }
        }
        
        public static string ValidationRuleLookupView_MultipleRecords {
            get {
                return ResourceManager.GetString("ValidationRuleLookupView_MultipleRecords", resourceCulture);
            }
        }
        
        public static string ValidationRuleLookupView_MultipleRecords_ToolTip {
            get {
                return ResourceManager.GetString("ValidationRuleLookupView_MultipleRecords_ToolTip", resourceCulture);
            }
        }
        
        public static string ValidationRuleLookupView_ShowDialogInvalidField {
            get {
                return ResourceManager.GetString("ValidationRuleLookupView_ShowDialogInvalidField", resourceCulture);
            }
        }
        
        public static string ValidationRuleLookupView_ShowDialogInvalidField_ToolTip {
            get {
                return ResourceManager.GetString("ValidationRuleLookupView_ShowDialogInvalidField_ToolTip", resourceCulture);
            }
        }
        
        public static string ValidationRuleRegEx_AllowEmptyField {
            get {
                return ResourceManager.GetString("ValidationRuleRegEx_AllowEmptyField", resourceCulture);
            }
        }
        
        public static string ValidationRuleRegEx_AllowEmptyField_ToolTip {
            get {
                return ResourceManager.GetString("ValidationRuleRegEx_AllowEmptyField_ToolTip", resourceCulture);
            }
        }
        
        public static string ValidationRuleRegEx_ErrorDescription {
            get {
                return ResourceManager.GetString("ValidationRuleRegEx_ErrorDescription", resourceCulture);
            }
        }
        
        public static string ValidationRuleRegEx_ErrorDescription_ToolTip {
            get {
                return ResourceManager.GetString("ValidationRuleRegEx_ErrorDescription_ToolTip", resourceCulture);
            }
        }
        
        public static string ValidationRuleRegEx_Grid_ToolTip {
            get {
                return ResourceManager.GetString("ValidationRuleRegEx_Grid_ToolTip", resourceCulture);
            }
        }
        
        public static string ValidationRuleRegEx_Header {
            get {
                return ResourceManager.GetString("ValidationRuleRegEx_Header", resourceCulture);
            }
        }
        
        public static string ValidationRuleStandard_AllowedCharacters {
            get {
                return ResourceManager.GetString("ValidationRuleStandard_AllowedCharacters", resourceCulture);
            }
        }
        
        public static string ValidationRuleStandard_AllowedCharacters_ToolTip {
            get {
                return ResourceManager.GetString("ValidationRuleStandard_AllowedCharacters_ToolTip", resourceCulture);
            }
        }
        
        public static string ValidationRuleStandard_AllowEmptyField {
            get {
                return ResourceManager.GetString("ValidationRuleStandard_AllowEmptyField", resourceCulture);
            }
        }
        
        public static string ValidationRuleStandard_AllowEmptyField_ToolTip {
            get {
                return ResourceManager.GetString("ValidationRuleStandard_AllowEmptyField_ToolTip", resourceCulture);
            }
        }
        
        public static string ValidationRuleStandard_Description {
            get {
                return ResourceManager.GetString("ValidationRuleStandard_Description", resourceCulture);
            }
        }
        
        public static string ValidationRuleStandard_Header {
            get {
                return ResourceManager.GetString("ValidationRuleStandard_Header", resourceCulture);
            }
        }
        
        public static string ValidationRuleStandard_MaxLength {
            get {
                return ResourceManager.GetString("ValidationRuleStandard_MaxLength", resourceCulture);
            }
        }
        
        public static string ValidationRuleStandard_MaxLength_ToolTip {
            get {
                return ResourceManager.GetString("ValidationRuleStandard_MaxLength_ToolTip", resourceCulture);
            }
        }
        
        public static string ValidationRuleStandard_MinLength {
            get {
                return ResourceManager.GetString("ValidationRuleStandard_MinLength", resourceCulture);
            }
        }
        
        public static string ValidationRuleStandard_MinLength_ToolTip {
            get {
                return ResourceManager.GetString("ValidationRuleStandard_MinLength_ToolTip", resourceCulture);
            }
        }
        
        public static string ValidationRuleStandard_NotAllowedCharacters {
            get {
                return ResourceManager.GetString("ValidationRuleStandard_NotAllowedCharacters", resourceCulture);
            }
        }
        
        public static string ValidationRuleStandard_NotAllowedCharacters_ToolTip {
            get {
                return ResourceManager.GetString("ValidationRuleStandard_NotAllowedCharacters_ToolTip", resourceCulture);
            }
        }
    }
}
