namespace SolveRia.Properties
{
    public partial class Resources
    {
        public static string LocatorAnchorsView_IgnoreCharacters {
            get {
                return ResourceManager.GetString("LocatorAnchorsView_IgnoreCharacters", resourceCulture);
            }
        }
        
        public static string LocatorAnchorsView_Title {
            get {
                return ResourceManager.GetString("LocatorAnchorsView_Title", resourceCulture);
            }
        }
        
        public static string LocatorCombo_AddLocator_ToolTip {
            get {
                return ResourceManager.GetString("LocatorCombo_AddLocator_ToolTip", resourceCulture);
            }
        }
        
        public static string LocatorCombo_RemoveLocator_ToolTip {
            get {
                return ResourceManager.GetString("LocatorCombo_RemoveLocator_ToolTip", resourceCulture);
            }
        }
        
        public static string LocatorComboView_AssignedLocators {
            get {
                return ResourceManager.GetString("LocatorComboView_AssignedLocators", resourceCulture);
            }
        }
        
        public static string LocatorComboView_AssignedLocators_ToolTip {
            get {
                return ResourceManager.GetString("LocatorComboView_AssignedLocators_ToolTip", resourceCulture);
            }
        }
        
        public static string LocatorComboView_AvailableLocators {
            get {
                return ResourceManager.GetString("LocatorComboView_AvailableLocators", resourceCulture);
            }
        }
        
        public static string LocatorDatabase_ShowFound {
            get {
                return ResourceManager.GetString("LocatorDatabase_ShowFound", resourceCulture);
            }
        }
        
        public static string LocatorDatabase_ShowFound_ToolTip {
            get {
                return ResourceManager.GetString("LocatorDatabase_ShowFound_ToolTip", resourceCulture);
            }
        }
        
        public static string LocatorDatabaseView_MaxResults {
            get {
                return ResourceManager.GetString("LocatorDatabaseView_MaxResults", resourceCulture);
            }
        }
        
        public static string LocatorDatabaseView_MaxResults_ToolTip {
            get {
                return ResourceManager.GetString("LocatorDatabaseView_MaxResults_ToolTip", resourceCulture);
            }
        }
        
        public static string LocatorDatabaseView_MinimumConfidence {
            get {
                return ResourceManager.GetString("LocatorDatabaseView_MinimumConfidence", resourceCulture);
            }
        }
        
        public static string LocatorDatabaseView_MinimumConfidence_ToolTip {
            get {
                return ResourceManager.GetString("LocatorDatabaseView_MinimumConfidence_ToolTip", resourceCulture);
            }
        }
        
        public static string LocatorDatabaseView_ResultFiltering {
            get {
                return ResourceManager.GetString("LocatorDatabaseView_ResultFiltering", resourceCulture);
            }
        }
        
        public static string LocatorDatabaseView_Sorting {
            get {
                return ResourceManager.GetString("LocatorDatabaseView_Sorting", resourceCulture);
            }
        }
        
        public static string LocatorDatabaseView_Sorting_ToolTip {
            get {
                return ResourceManager.GetString("LocatorDatabaseView_Sorting_ToolTip", resourceCulture);
            }
        }
        
        public static string LocatorExcludePatternsView_Grid_ToolTip {
            get {
                return ResourceManager.GetString("LocatorExcludePatternsView_Grid_ToolTip", resourceCulture);
            }
        }
        
        public static string LocatorExcludePatternsView_Title {
            get {
                return ResourceManager.GetString("LocatorExcludePatternsView_Title", resourceCulture);
            }
        }
        
        public static string LocatorFilter_AllowNegativeConfidences {
            get {
                return ResourceManager.GetString("LocatorFilter_AllowNegativeConfidences", resourceCulture);
            }
        }
        
        public static string LocatorFilter_AllowNegativeConfidences_ToolTip {
            get {
                return ResourceManager.GetString("LocatorFilter_AllowNegativeConfidences_ToolTip", resourceCulture);
            }
        }
        
        public static string LocatorFilter_MinConfidence {
            get {
                return ResourceManager.GetString("LocatorFilter_MinConfidence", resourceCulture);
            }
        }
        
        public static string LocatorFilter_MinConfidence_ToolTip {
            get {
                return ResourceManager.GetString("LocatorFilter_MinConfidence_ToolTip", resourceCulture);
            }
        }
        
        public static string LocatorFilter_Result {
            get {
                return ResourceManager.GetString("LocatorFilter_Result", resourceCulture);
            }
        }
        
        public static string LocatorFilter_Sorting {
            get {
                return ResourceManager.GetString("LocatorFilter_Sorting", resourceCulture);
            }
        }
        
        public static string LocatorFilter_Sorting_ToolTip {
            get {
                return ResourceManager.GetString("LocatorFilter_Sorting_ToolTip", resourceCulture);
            }
        }
        
        public static string LocatorFunctionFile_AllowMultipleMatches {
            get {
                return ResourceManager.GetString("LocatorFunctionFile_AllowMultipleMatches", resourceCulture);
            }
        }
        
        public static string LocatorFunctionFile_AllowMultipleMatches_ToolTip {
            get {
                return ResourceManager.GetString("LocatorFunctionFile_AllowMultipleMatches_ToolTip", resourceCulture);
            }
        }
        
        public static string LocatorFunctionFile_ExtractMatchLocations {
            get {
                return ResourceManager.GetString("LocatorFunctionFile_ExtractMatchLocations", resourceCulture);
            }
        }
        
        public static string LocatorFunctionFile_ExtractMatchLocations_ToolTip {
            get {
                return ResourceManager.GetString("LocatorFunctionFile_ExtractMatchLocations_ToolTip", resourceCulture);
            }
        }
        
        public static string LocatorFunctionFile_UpdateResultFile {
            get {
                return ResourceManager.GetString("LocatorFunctionFile_UpdateResultFile", resourceCulture);
            }
        }
        
        public static string LocatorFunctionFile_UpdateResultFile_ToolTip {
            get {
                return ResourceManager.GetString("LocatorFunctionFile_UpdateResultFile_ToolTip", resourceCulture);
            }
        }
        
        public static string LocatorFunctionFileView_RootFolder_Browse_ToolTip {
            get {
                return ResourceManager.GetString("LocatorFunctionFileView_RootFolder_Browse_ToolTip", resourceCulture);
            }
        }
        
        public static string LocatorGroups_Amount {
            get {
                return ResourceManager.GetString("LocatorGroups_Amount", resourceCulture);
            }
        }
        
        public static string LocatorGroups_Barcode {
            get {
                return ResourceManager.GetString("LocatorGroups_Barcode", resourceCulture);
            }
        }
        
        public static string LocatorGroups_Combo {
            get {
                return ResourceManager.GetString("LocatorGroups_Combo", resourceCulture);
            }
        }
        
        public static string LocatorGroups_Database {
            get {
                return ResourceManager.GetString("LocatorGroups_Database", resourceCulture);
            }
        }
        
        public static string LocatorGroups_Format {
            get {
                return ResourceManager.GetString("LocatorGroups_Format", resourceCulture);
            }
        }
        
        public static string LocatorGroups_FunctionFile {
            get {
                return ResourceManager.GetString("LocatorGroups_FunctionFile", resourceCulture);
            }
        }
        
        public static string LocatorGroups_Script {
            get {
                return ResourceManager.GetString("LocatorGroups_Script", resourceCulture);
            }
        }
        
        public static string LocatorGroups_Table {
            get {
                return ResourceManager.GetString("LocatorGroups_Table", resourceCulture);
            }
        }
        
        public static string LocatorGroups_Trainable {
            get {
                return ResourceManager.GetString("LocatorGroups_Trainable", resourceCulture);
            }
        }
        
        public static string LocatorGroups_Zone {
            get {
                return ResourceManager.GetString("LocatorGroups_Zone", resourceCulture);
            }
        }
        
        public static string LocatorInvoiceView_Compare {
            get {
                return ResourceManager.GetString("LocatorInvoiceView_Compare", resourceCulture);
            }
        }
        
        public static string LocatorInvoiceView_Grid_Text1 {
            get {
                return ResourceManager.GetString("LocatorInvoiceView_Grid_Text1", resourceCulture);
            }
        }
        
        public static string LocatorInvoiceView_Grid_Text10 {
            get {
                return ResourceManager.GetString("LocatorInvoiceView_Grid_Text10", resourceCulture);
            }
        }
        
        public static string LocatorInvoiceView_Grid_Text11 {
            get {
                return ResourceManager.GetString("LocatorInvoiceView_Grid_Text11", resourceCulture);
            }
        }
        
        public static string LocatorInvoiceView_Grid_Text12 {
            get {
                return ResourceManager.GetString("LocatorInvoiceView_Grid_Text12", resourceCulture);
            }
        }
        
        public static string LocatorInvoiceView_Grid_Text13 {
            get {
                return ResourceManager.GetString("LocatorInvoiceView_Grid_Text13", resourceCulture);
            }
        }
        
        public static string LocatorInvoiceView_Grid_Text14 {
            get {
                return ResourceManager.GetString("LocatorInvoiceView_Grid_Text14", resourceCulture);
            }
        }
        
        public static string LocatorInvoiceView_Grid_Text15 {
            get {
                return ResourceManager.GetString("LocatorInvoiceView_Grid_Text15", resourceCulture);
            }
        }
        
        public static string LocatorInvoiceView_Grid_Text16 {
            get {
                return ResourceManager.GetString("LocatorInvoiceView_Grid_Text16", resourceCulture);
            }
        }
        
        public static string LocatorInvoiceView_Grid_Text17 {
            get {
                return ResourceManager.GetString("LocatorInvoiceView_Grid_Text17", resourceCulture);
            }
        }
        
        public static string LocatorInvoiceView_Grid_Text18 {
            get {
                return ResourceManager.GetString("LocatorInvoiceView_Grid_Text18", resourceCulture);
            }
        }
        
        public static string LocatorInvoiceView_Grid_Text19 {
            get {
                return ResourceManager.GetString("LocatorInvoiceView_Grid_Text19", resourceCulture);
            }
        }
        
        public static string LocatorInvoiceView_Grid_Text2 {
            get {
                return ResourceManager.GetString("LocatorInvoiceView_Grid_Text2", resourceCulture);
            }
        }
        
        public static string LocatorInvoiceView_Grid_Text20 {
            get {
                return ResourceManager.GetString("LocatorInvoiceView_Grid_Text20", resourceCulture);
            }
        }
        
        public static string LocatorInvoiceView_Grid_Text21 {
            get {
                return ResourceManager.GetString("LocatorInvoiceView_Grid_Text21", resourceCulture);
            }
        }
        
        public static string LocatorInvoiceView_Grid_Text3 {
            get {
                return ResourceManager.GetString("LocatorInvoiceView_Grid_Text3", resourceCulture);
            }
        }
        
        public static string LocatorInvoiceView_Grid_Text4 {
            get {
                return ResourceManager.GetString("LocatorInvoiceView_Grid_Text4", resourceCulture);
            }
        }
        
        public static string LocatorInvoiceView_Grid_Text5 {
            get {
                return ResourceManager.GetString("LocatorInvoiceView_Grid_Text5", resourceCulture);
            }
        }
        
        public static string LocatorInvoiceView_Grid_Text6 {
            get {
                return ResourceManager.GetString("LocatorInvoiceView_Grid_Text6", resourceCulture);
            }
        }
        
        public static string LocatorInvoiceView_Grid_Text7 {
            get {
                return ResourceManager.GetString("LocatorInvoiceView_Grid_Text7", resourceCulture);
            }
        }
        
        public static string LocatorInvoiceView_Grid_Text8 {
            get {
                return ResourceManager.GetString("LocatorInvoiceView_Grid_Text8", resourceCulture);
            }
        }
        
        public static string LocatorInvoiceView_Grid_Text9 {
            get {
                return ResourceManager.GetString("LocatorInvoiceView_Grid_Text9", resourceCulture);
            }
        }
        
        public static string LocatorInvoiceView_ResultsFile {
            get {
                return ResourceManager.GetString("LocatorInvoiceView_ResultsFile", resourceCulture);
            }
        }
        
        public static string LocatorInvoiceView_ResultsFile_ToolTip {
            get {
                return ResourceManager.GetString("LocatorInvoiceView_ResultsFile_ToolTip", resourceCulture);
            }
        }
        
        public static string Locators_Text1 {
            get {
                return ResourceManager.GetString("Locators_Text1", resourceCulture);
            }
        }
        
        public static string Locators_Text2 {
            get {
                return ResourceManager.GetString("Locators_Text2", resourceCulture);
            }
        }
        
        public static string Locators_Text5 {
            get {
                return ResourceManager.GetString("Locators_Text5", resourceCulture);
            }
        }
        
        public static string Locators_Text6 {
            get {
                return ResourceManager.GetString("Locators_Text6", resourceCulture);
            }
        }
        
        public static string LocatorTableView_EndTableLocator {
            get {
                return ResourceManager.GetString("LocatorTableView_EndTableLocator", resourceCulture);
            }
        }
        
        public static string LocatorTableView_Groups_Title {
            get {
                return ResourceManager.GetString("LocatorTableView_Groups_Title", resourceCulture);
            }
        }
        
        public static string LocatorTableView_LineItemLocator {
            get {
                return ResourceManager.GetString("LocatorTableView_LineItemLocator", resourceCulture);
            }
        }
        
        public static string LocatorTableView_LocatorFields {
            get {
                return ResourceManager.GetString("LocatorTableView_LocatorFields", resourceCulture);
            }
        }
        
        public static string LocatorTableView_LocatorFields_Title {
            get {
                return ResourceManager.GetString("LocatorTableView_LocatorFields_Title", resourceCulture);
            }
        }
        
        public static string LocatorTableView_MergeCharacter {
            get {
                return ResourceManager.GetString("LocatorTableView_MergeCharacter", resourceCulture);
            }
        }
        
        public static string LocatorTableView_MergeCharacter_ToolTip {
            get {
                return ResourceManager.GetString("LocatorTableView_MergeCharacter_ToolTip", resourceCulture);
            }
        }
        
        public static string LocatorTableView_RegionLocators {
            get {
                return ResourceManager.GetString("LocatorTableView_RegionLocators", resourceCulture);
            }
        }
        
        public static string LocatorTableView_StartTableLocator {
            get {
                return ResourceManager.GetString("LocatorTableView_StartTableLocator", resourceCulture);
            }
        }
        
        public static string LocatorTrainableView_ActivateTraining {
            get {
                return ResourceManager.GetString("LocatorTrainableView_ActivateTraining", resourceCulture);
            }
        }
        
        public static string LocatorTrainableView_ActivateTraining_ToolTip {
            get {
                return ResourceManager.GetString("LocatorTrainableView_ActivateTraining_ToolTip", resourceCulture);
            }
        }
        
        public static string LocatorTrainableView_AmountFormatter {
            get {
                return ResourceManager.GetString("LocatorTrainableView_AmountFormatter", resourceCulture);
            }
        }
        
        public static string LocatorTrainableView_AmountFormatter_ToolTip {
            get {
                return ResourceManager.GetString("LocatorTrainableView_AmountFormatter_ToolTip", resourceCulture);
            }
        }
        
        public static string LocatorTrainableView_AmountsLocator {
            get {
                return ResourceManager.GetString("LocatorTrainableView_AmountsLocator", resourceCulture);
            }
        }
        
        public static string LocatorTrainableView_AmountsLocator_ToolTip {
            get {
                return ResourceManager.GetString("LocatorTrainableView_AmountsLocator_ToolTip", resourceCulture);
            }
        }
        
        public static string LocatorTrainableView_CountryLocator {
            get {
                return ResourceManager.GetString("LocatorTrainableView_CountryLocator", resourceCulture);
            }
        }
        
        public static string LocatorTrainableView_CountryLocator_ToolTip {
            get {
                return ResourceManager.GetString("LocatorTrainableView_CountryLocator_ToolTip", resourceCulture);
            }
        }
        
        public static string LocatorTrainableView_CreditnoteIdentifier {
            get {
                return ResourceManager.GetString("LocatorTrainableView_CreditnoteIdentifier", resourceCulture);
            }
        }
        
        public static string LocatorTrainableView_CreditnoteIdentifier_ToolTip {
            get {
                return ResourceManager.GetString("LocatorTrainableView_CreditnoteIdentifier_ToolTip", resourceCulture);
            }
        }
        
        public static string LocatorTrainableView_CreditnoteLocator {
            get {
                return ResourceManager.GetString("LocatorTrainableView_CreditnoteLocator", resourceCulture);
            }
        }
        
        public static string LocatorTrainableView_CreditnoteLocator_ToolTip {
            get {
                return ResourceManager.GetString("LocatorTrainableView_CreditnoteLocator_ToolTip", resourceCulture);
            }
        }
        
        public static string LocatorTrainableView_CurrencyLocator {
            get {
                return ResourceManager.GetString("LocatorTrainableView_CurrencyLocator", resourceCulture);
            }
        }
        
        public static string LocatorTrainableView_CurrencyLocator_ToolTip {
            get {
                return ResourceManager.GetString("LocatorTrainableView_CurrencyLocator_ToolTip", resourceCulture);
            }
        }
        
        public static string LocatorTrainableView_DefaultCurrency {
            get {
                return ResourceManager.GetString("LocatorTrainableView_DefaultCurrency", resourceCulture);
            }
        }
        
        public static string LocatorTrainableView_DefaultCurrency_ToolTip {
            get {
                return ResourceManager.GetString("LocatorTrainableView_DefaultCurrency_ToolTip", resourceCulture);
            }
        }
        
        public static string LocatorTrainableView_Edit {
            get {
                return ResourceManager.GetString("LocatorTrainableView_Edit", resourceCulture);
            }
        }
        
        public static string LocatorTrainableView_EditDB_ToolTip {
            get {
                return ResourceManager.GetString("LocatorTrainableView_EditDB_ToolTip", resourceCulture);
            }
        }
        
        public static string LocatorTrainableView_Field {
            get {
                return ResourceManager.GetString("LocatorTrainableView_Field", resourceCulture);
            }
        }
        
        public static string LocatorTrainableView_Field_ToolTip {
            get {
                return ResourceManager.GetString("LocatorTrainableView_Field_ToolTip", resourceCulture);
            }
        }
        
        public static string LocatorTrainableView_Fields_Text1 {
            get {
                return ResourceManager.GetString("LocatorTrainableView_Fields_Text1", resourceCulture);
            }
        }
        
        public static string LocatorTrainableView_Fields_Text1_ToolTip {
            get {
                return ResourceManager.GetString("LocatorTrainableView_Fields_Text1_ToolTip", resourceCulture);
            }
        }
        
        public static string LocatorTrainableView_Fields_Text10 {
            get {
                return ResourceManager.GetString("LocatorTrainableView_Fields_Text10", resourceCulture);
            }
        }
        
        public static string LocatorTrainableView_Fields_Text10_ToolTip {
            get {
                return ResourceManager.GetString("LocatorTrainableView_Fields_Text10_ToolTip", resourceCulture);
            }
        }
        
        public static string LocatorTrainableView_Fields_Text2 {
            get {
                return ResourceManager.GetString("LocatorTrainableView_Fields_Text2", resourceCulture);
            }
        }
        
        public static string LocatorTrainableView_Fields_Text3 {
            get {
                return ResourceManager.GetString("LocatorTrainableView_Fields_Text3", resourceCulture);
            }
        }
        
        public static string LocatorTrainableView_Fields_Text3_ToolTip {
            get {
                return ResourceManager.GetString("LocatorTrainableView_Fields_Text3_ToolTip", resourceCulture);
            }
        }
        
        public static string LocatorTrainableView_Fields_Text4 {
            get {
                return ResourceManager.GetString("LocatorTrainableView_Fields_Text4", resourceCulture);
            }
        }
        
        public static string LocatorTrainableView_Fields_Text4_ToolTip {
            get {
                return ResourceManager.GetString("LocatorTrainableView_Fields_Text4_ToolTip", resourceCulture);
            }
        }
        
        public static string LocatorTrainableView_Fields_Text5 {
            get {
                return ResourceManager.GetString("LocatorTrainableView_Fields_Text5", resourceCulture);
            }
        }
        
        public static string LocatorTrainableView_Fields_Text5_ToolTip {
            get {
                return ResourceManager.GetString("LocatorTrainableView_Fields_Text5_ToolTip", resourceCulture);
            }
        }
        
        public static string LocatorTrainableView_Fields_Text6 {
            get {
                return ResourceManager.GetString("LocatorTrainableView_Fields_Text6", resourceCulture);
            }
        }
        
        public static string LocatorTrainableView_Fields_Text6_ToolTip {
            get {
                return ResourceManager.GetString("LocatorTrainableView_Fields_Text6_ToolTip", resourceCulture);
            }
        }
        
        public static string LocatorTrainableView_Fields_Text7 {
            get {
                return ResourceManager.GetString("LocatorTrainableView_Fields_Text7", resourceCulture);
            }
        }
        
        public static string LocatorTrainableView_Fields_Text7_ToolTip {
            get {
                return ResourceManager.GetString("LocatorTrainableView_Fields_Text7_ToolTip", resourceCulture);
            }
        }
        
        public static string LocatorTrainableView_Fields_Text8 {
            get {
                return ResourceManager.GetString("LocatorTrainableView_Fields_Text8", resourceCulture);
            }
        }
        
        public static string LocatorTrainableView_Fields_Text8_ToolTip {
            get {
                return ResourceManager.GetString("LocatorTrainableView_Fields_Text8_ToolTip", resourceCulture);
            }
        }
        
        public static string LocatorTrainableView_Fields_Text9 {
            get {
                return ResourceManager.GetString("LocatorTrainableView_Fields_Text9", resourceCulture);
            }
        }
        
        public static string LocatorTrainableView_Fields_Text9_ToolTip {
            get {
                return ResourceManager.GetString("LocatorTrainableView_Fields_Text9_ToolTip", resourceCulture);
            }
        }
        
        public static string LocatorTrainableView_InvoiceDateLocator {
            get {
                return ResourceManager.GetString("LocatorTrainableView_InvoiceDateLocator", resourceCulture);
            }
        }
        
        public static string LocatorTrainableView_InvoiceDateLocator_ToolTip {
            get {
                return ResourceManager.GetString("LocatorTrainableView_InvoiceDateLocator_ToolTip", resourceCulture);
            }
        }
        
        public static string LocatorTrainableView_InvoiceIdentifier {
            get {
                return ResourceManager.GetString("LocatorTrainableView_InvoiceIdentifier", resourceCulture);
            }
        }
        
        public static string LocatorTrainableView_InvoiceIdentifier_ToolTip {
            get {
                return ResourceManager.GetString("LocatorTrainableView_InvoiceIdentifier_ToolTip", resourceCulture);
            }
        }
        
        public static string LocatorTrainableView_InvoiceNumberLocator {
            get {
                return ResourceManager.GetString("LocatorTrainableView_InvoiceNumberLocator", resourceCulture);
            }
        }
        
        public static string LocatorTrainableView_InvoiceNumberLocator_ToolTip {
            get {
                return ResourceManager.GetString("LocatorTrainableView_InvoiceNumberLocator_ToolTip", resourceCulture);
            }
        }
        
        public static string LocatorTrainableView_Locators {
            get {
                return ResourceManager.GetString("LocatorTrainableView_Locators", resourceCulture);
            }
        }
        
        public static string LocatorTrainableView_MarginX {
            get {
                return ResourceManager.GetString("LocatorTrainableView_MarginX", resourceCulture);
            }
        }
        
        public static string LocatorTrainableView_MarginX_ToolTip {
            get {
                return ResourceManager.GetString("LocatorTrainableView_MarginX_ToolTip", resourceCulture);
            }
        }
        
        public static string LocatorTrainableView_MarginY {
            get {
                return ResourceManager.GetString("LocatorTrainableView_MarginY", resourceCulture);
            }
        }
        
        public static string LocatorTrainableView_MarginY_ToolTip {
            get {
                return ResourceManager.GetString("LocatorTrainableView_MarginY_ToolTip", resourceCulture);
            }
        }
        
        public static string LocatorTrainableView_Reset {
            get {
                return ResourceManager.GetString("LocatorTrainableView_Reset", resourceCulture);
            }
        }
        
        public static string LocatorTrainableView_ResetDB_ToolTip {
            get {
                return ResourceManager.GetString("LocatorTrainableView_ResetDB_ToolTip", resourceCulture);
            }
        }
        
        public static string LocatorTrainableView_TaxRatesDatabase {
            get {
                return ResourceManager.GetString("LocatorTrainableView_TaxRatesDatabase", resourceCulture);
            }
        }
        
        public static string LocatorTrainableView_TaxRatesDatabase_ToolTip {
            get {
                return ResourceManager.GetString("LocatorTrainableView_TaxRatesDatabase_ToolTip", resourceCulture);
            }
        }
        
        public static string LocatorTrainableView_TaxRatesLocator {
            get {
                return ResourceManager.GetString("LocatorTrainableView_TaxRatesLocator", resourceCulture);
            }
        }
        
        public static string LocatorTrainableView_TaxRatesLocator_ToolTip {
            get {
                return ResourceManager.GetString("LocatorTrainableView_TaxRatesLocator_ToolTip", resourceCulture);
            }
        }
        
        public static string LocatorTrainableView_TemplateField {
            get {
                return ResourceManager.GetString("LocatorTrainableView_TemplateField", resourceCulture);
            }
        }
        
        public static string LocatorTrainableView_TemplateField_ToolTip {
            get {
                return ResourceManager.GetString("LocatorTrainableView_TemplateField_ToolTip", resourceCulture);
            }
        }
        
        public static string LocatorTrainableView_TemplateLocator {
            get {
                return ResourceManager.GetString("LocatorTrainableView_TemplateLocator", resourceCulture);
            }
        }
        
        public static string LocatorTrainableView_TemplateLocator_ToolTip {
            get {
                return ResourceManager.GetString("LocatorTrainableView_TemplateLocator_ToolTip", resourceCulture);
            }
        }
        
        public static string LocatorTrainableView_Tolerance {
            get {
                return ResourceManager.GetString("LocatorTrainableView_Tolerance", resourceCulture);
            }
        }
        
        public static string LocatorTrainableView_Tolerance_ToolTip {
            get {
                return ResourceManager.GetString("LocatorTrainableView_Tolerance_ToolTip", resourceCulture);
            }
        }
        
        public static string LocatorTrainableView_TotalAmountLocator {
            get {
                return ResourceManager.GetString("LocatorTrainableView_TotalAmountLocator", resourceCulture);
            }
        }
        
        public static string LocatorTrainableView_TotalAmountLocator_ToolTip {
            get {
                return ResourceManager.GetString("LocatorTrainableView_TotalAmountLocator_ToolTip", resourceCulture);
            }
        }
        
        public static string LocatorTrainableView_TrainingDB {
            get {
                return ResourceManager.GetString("LocatorTrainableView_TrainingDB", resourceCulture);
            }
        }
        
        public static string LocatorTrainableView_TrainingDB_ToolTip {
            get {
                return ResourceManager.GetString("LocatorTrainableView_TrainingDB_ToolTip", resourceCulture);
            }
        }
        
        public static string LocatorView_AutoLearn {
            get {
                return ResourceManager.GetString("LocatorView_AutoLearn", resourceCulture);
            }
        }
        
        public static string LocatorView_AutoLearn_Currency {
            get {
                return ResourceManager.GetString("LocatorView_AutoLearn_Currency", resourceCulture);
            }
        }
        
        public static string LocatorView_AutoLearn_InvoiceDate {
            get {
                return ResourceManager.GetString("LocatorView_AutoLearn_InvoiceDate", resourceCulture);
            }
        }
        
        public static string LocatorView_AutoLearn_InvoiceNumber {
            get {
                return ResourceManager.GetString("LocatorView_AutoLearn_InvoiceNumber", resourceCulture);
            }
        }
        
        public static string LocatorView_AutoLearn_NetAmounts {
            get {
                return ResourceManager.GetString("LocatorView_AutoLearn_NetAmounts", resourceCulture);
            }
        }
        
        public static string LocatorView_AutoLearn_SubTotal {
            get {
                return ResourceManager.GetString("LocatorView_AutoLearn_SubTotal", resourceCulture);
            }
        }
        
        public static string LocatorView_AutoLearn_TaxAmounts {
            get {
                return ResourceManager.GetString("LocatorView_AutoLearn_TaxAmounts", resourceCulture);
            }
        }
        
        public static string LocatorView_AutoLearn_TaxTotal {
            get {
                return ResourceManager.GetString("LocatorView_AutoLearn_TaxTotal", resourceCulture);
            }
        }
        
        public static string LocatorView_AutoLearn_Total {
            get {
                return ResourceManager.GetString("LocatorView_AutoLearn_Total", resourceCulture);
            }
        }
        
        public static string LocatorView_AutoLearn_Total_ToolTip {
            get {
                return ResourceManager.GetString("LocatorView_AutoLearn_Total_ToolTip", resourceCulture);
            }
        }
        
        public static string LocatorView_ProcessingDocument {
            get {
                return ResourceManager.GetString("LocatorView_ProcessingDocument", resourceCulture);
            }
        }
        
        public static string LocatorView_ProcessingDocumentResults {
            get {
                return ResourceManager.GetString("LocatorView_ProcessingDocumentResults", resourceCulture);
            }
        }
        
        public static string LocatorZoneFieldsView_Fields_Title {
            get {
                return ResourceManager.GetString("LocatorZoneFieldsView_Fields_Title", resourceCulture);
            }
        }
        
        public static string LocatorZoneFieldsView_Locator {
            get {
                return ResourceManager.GetString("LocatorZoneFieldsView_Locator", resourceCulture);
            }
        }
        
        public static string LocatorZoneGroupView_AssignedFields {
            get {
                return ResourceManager.GetString("LocatorZoneGroupView_AssignedFields", resourceCulture);
            }
        }
        
        public static string LocatorZoneGroupView_AssignedFields_Title {
            get {
                return ResourceManager.GetString("LocatorZoneGroupView_AssignedFields_Title", resourceCulture);
            }
        }
        
        public static string LocatorZoneGroupView_AvailableFields {
            get {
                return ResourceManager.GetString("LocatorZoneGroupView_AvailableFields", resourceCulture);
            }
        }
        
        public static string LocatorZoneGroupView_MaxFields {
            get {
                return ResourceManager.GetString("LocatorZoneGroupView_MaxFields", resourceCulture);
            }
        }
        
        public static string LocatorZoneGroupView_MaxFields_ToolTip {
            get {
                return ResourceManager.GetString("LocatorZoneGroupView_MaxFields_ToolTip", resourceCulture);
            }
        }
        
        public static string LocatorZoneGroupView_MinFields {
            get {
                return ResourceManager.GetString("LocatorZoneGroupView_MinFields", resourceCulture);
            }
        }
        
        public static string LocatorZoneGroupView_MinFields_ToolTip {
            get {
                return ResourceManager.GetString("LocatorZoneGroupView_MinFields_ToolTip", resourceCulture);
            }
        }
        
        public static string LocatorZoneGroupView_Properties {
            get {
                return ResourceManager.GetString("LocatorZoneGroupView_Properties", resourceCulture);
            }
        }
        
        public static string LocatorZoneRegFieldsView_Locator {
            get {
                return ResourceManager.GetString("LocatorZoneRegFieldsView_Locator", resourceCulture);
            }
        }
        
        public static string LocatorZoneRegFieldsView_RegistrationFields {
            get {
                return ResourceManager.GetString("LocatorZoneRegFieldsView_RegistrationFields", resourceCulture);
            }
        }
        
        public static string LocatorZoneView_Offset_ToolTip {
            get {
                return ResourceManager.GetString("LocatorZoneView_Offset_ToolTip", resourceCulture);
            }
        }
        
        public static string LocatorZoneView_PagesToProcess {
            get {
                return ResourceManager.GetString("LocatorZoneView_PagesToProcess", resourceCulture);
            }
        }
        
        public static string LocatorZoneView_PagesToProcess_ToolTip {
            get {
                return ResourceManager.GetString("LocatorZoneView_PagesToProcess_ToolTip", resourceCulture);
            }
        }
        
        public static string LocatorZoneView_Results_Text1 {
            get {
                return ResourceManager.GetString("LocatorZoneView_Results_Text1", resourceCulture);
            }
        }
        
        public static string LocatorZoneView_Results_Text2 {
            get {
                return ResourceManager.GetString("LocatorZoneView_Results_Text2", resourceCulture);
            }
        }
        
        public static string LocatorZoneView_Results_Text3 {
            get {
                return ResourceManager.GetString("LocatorZoneView_Results_Text3", resourceCulture);
            }
        }
        
        public static string LocatorZoneView_Results_Text4 {
            get {
                return ResourceManager.GetString("LocatorZoneView_Results_Text4", resourceCulture);
            }
        }
    }
}
