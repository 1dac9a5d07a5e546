namespace SolveRia.Properties {
    public partial class Resources {
        
        public static string ValidationRulesView_Grid_Text1 {
            get {
                return ResourceManager.GetString("ValidationRulesView_Grid_Text1", resourceCulture);
            }
        }
        
        public static string ValidationRulesView_Grid_Text2 {
            get {
                return ResourceManager.GetString("ValidationRulesView_Grid_Text2", resourceCulture);
            }
        }
        
        public static string ValidationSettingsView_AdvancedSettings {
            get {
                return ResourceManager.GetString("ValidationSettingsView_AdvancedSettings", resourceCulture);
            }
        }
        
        public static string ValidationSettingsView_AllowActiveFile {
            get {
                return ResourceManager.GetString("ValidationSettingsView_AllowActiveFile", resourceCulture);
            }
        }
        
        public static string ValidationSettingsView_AllowActiveFile_ToolTip {
            get {
                return ResourceManager.GetString("ValidationSettingsView_AllowActiveFile_ToolTip", resourceCulture);
            }
        }
        
        public static string ValidationSettingsView_AllowFieldsCollection {
            get {
                return ResourceManager.GetString("ValidationSettingsView_AllowFieldsCollection", resourceCulture);
            }
        }
        
        public static string ValidationSettingsView_AllowFieldsCollection_ToolTip {
            get {
                return ResourceManager.GetString("ValidationSettingsView_AllowFieldsCollection_ToolTip", resourceCulture);
            }
        }
        
        public static string ValidationSettingsView_AllowOriginalFile {
            get {
                return ResourceManager.GetString("ValidationSettingsView_AllowOriginalFile", resourceCulture);
            }
        }
        
        public static string ValidationSettingsView_AllowOriginalFile_ToolTip {
            get {
                return ResourceManager.GetString("ValidationSettingsView_AllowOriginalFile_ToolTip", resourceCulture);
            }
        }
        
        public static string ValidationSettingsView_AllowOriginalObject {
            get {
                return ResourceManager.GetString("ValidationSettingsView_AllowOriginalObject", resourceCulture);
            }
        }
        
        public static string ValidationSettingsView_AllowOriginalObject_ToolTip {
            get {
                return ResourceManager.GetString("ValidationSettingsView_AllowOriginalObject_ToolTip", resourceCulture);
            }
        }
        
        public static string ValidationSettingsView_AllowUnmapped {
            get {
                return ResourceManager.GetString("ValidationSettingsView_AllowUnmapped", resourceCulture);
            }
        }
        
        public static string ValidationSettingsView_AllowUnmapped_ToolTip {
            get {
                return ResourceManager.GetString("ValidationSettingsView_AllowUnmapped_ToolTip", resourceCulture);
            }
        }
        
        public static string ValidationSettingsView_BatchFields {
            get {
                return ResourceManager.GetString("ValidationSettingsView_BatchFields", resourceCulture);
            }
        }
        
        public static string ValidationSettingsView_ConfirmationLevel {
            get {
                return ResourceManager.GetString("ValidationSettingsView_ConfirmationLevel", resourceCulture);
            }
        }
        
        public static string ValidationSettingsView_ConfirmationLevel_ToolTip {
            get {
                return ResourceManager.GetString("ValidationSettingsView_ConfirmationLevel_ToolTip", resourceCulture);
            }
        }
        
        public static string ValidationSettingsView_CustomActionAction {
            get {
                return ResourceManager.GetString("ValidationSettingsView_CustomActionAction", resourceCulture);
            }
        }
        
        public static string ValidationSettingsView_CustomActionAction_ToolTip {
            get {
                return ResourceManager.GetString("ValidationSettingsView_CustomActionAction_ToolTip", resourceCulture);
            }
        }
        
        public static string ValidationSettingsView_CustomActionButtons {
            get {
                return ResourceManager.GetString("ValidationSettingsView_CustomActionButtons", resourceCulture);
            }
        }
        
        public static string ValidationSettingsView_CustomActionIcon {
            get {
                return ResourceManager.GetString("ValidationSettingsView_CustomActionIcon", resourceCulture);
            }
        }
        
        public static string ValidationSettingsView_CustomActionIcon_ToolTip {
            get {
                return ResourceManager.GetString("ValidationSettingsView_CustomActionIcon_ToolTip", resourceCulture);
            }
        }
        
        public static string ValidationSettingsView_CustomActions_ToolTip {
            get {
                return ResourceManager.GetString("ValidationSettingsView_CustomActions_ToolTip", resourceCulture);
            }
        }
        
        public static string ValidationSettingsView_CustomActionText {
            get {
                return ResourceManager.GetString("ValidationSettingsView_CustomActionText", resourceCulture);
            }
        }
        
        public static string ValidationSettingsView_CustomActionText_ToolTip {
            get {
                return ResourceManager.GetString("ValidationSettingsView_CustomActionText_ToolTip", resourceCulture);
            }
        }
        
        public static string ValidationSettingsView_DescriptionsDictionary {
            get {
                return ResourceManager.GetString("ValidationSettingsView_DescriptionsDictionary", resourceCulture);
            }
        }
        
        public static string ValidationSettingsView_DescriptionsDictionary_ToolTip {
            get {
                return ResourceManager.GetString("ValidationSettingsView_DescriptionsDictionary_ToolTip", resourceCulture);
            }
        }
        
        public static string ValidationSettingsView_DisplaySettings {
            get {
                return ResourceManager.GetString("ValidationSettingsView_DisplaySettings", resourceCulture);
            }
        }
        
        public static string ValidationSettingsView_DisplaySettings_DocumentCaption1 {
            get {
                return ResourceManager.GetString("ValidationSettingsView_DisplaySettings_DocumentCaption1", resourceCulture);
            }
        }
        
        public static string ValidationSettingsView_DisplaySettings_DocumentCaption1_ToolTip {
            get {
                return ResourceManager.GetString("ValidationSettingsView_DisplaySettings_DocumentCaption1_ToolTip", resourceCulture);
            }
        }
        
        public static string ValidationSettingsView_DisplaySettings_DocumentCaption2 {
            get {
                return ResourceManager.GetString("ValidationSettingsView_DisplaySettings_DocumentCaption2", resourceCulture);
            }
        }
        
        public static string ValidationSettingsView_DisplaySettings_DocumentCaption2_ToolTip {
            get {
                return ResourceManager.GetString("ValidationSettingsView_DisplaySettings_DocumentCaption2_ToolTip", resourceCulture);
            }
        }
        
        public static string ValidationSettingsView_DisplaySettings_DocumentCaption3 {
            get {
                return ResourceManager.GetString("ValidationSettingsView_DisplaySettings_DocumentCaption3", resourceCulture);
            }
        }
        
        public static string ValidationSettingsView_DisplaySettings_DocumentCaption3_ToolTip {
            get {
                return ResourceManager.GetString("ValidationSettingsView_DisplaySettings_DocumentCaption3_ToolTip", resourceCulture);
            }
        }
        
        public static string ValidationSettingsView_DisplaySettings_StructurePresentation {
            get {
                return ResourceManager.GetString("ValidationSettingsView_DisplaySettings_StructurePresentation", resourceCulture);
            }
        }
        
        public static string ValidationSettingsView_DisplaySettings_StructurePresentation_ToolTip {
            get {
                return ResourceManager.GetString("ValidationSettingsView_DisplaySettings_StructurePresentation_ToolTip", resourceCulture);
            }
        }
        
        public static string ValidationSettingsView_DocumentFields {
            get {
                return ResourceManager.GetString("ValidationSettingsView_DocumentFields", resourceCulture);
            }
        }
        
        public static string ValidationSettingsView_EditBatchTemplate {
            get {
                return ResourceManager.GetString("ValidationSettingsView_EditBatchTemplate", resourceCulture);
            }
        }
        
        public static string ValidationSettingsView_EditBatchTemplate_ToolTip {
            get {
                return ResourceManager.GetString("ValidationSettingsView_EditBatchTemplate_ToolTip", resourceCulture);
            }
        }
        
        public static string ValidationSettingsView_EditDocumentTemplate {
            get {
                return ResourceManager.GetString("ValidationSettingsView_EditDocumentTemplate", resourceCulture);
            }
        }
        
        public static string ValidationSettingsView_EditDocumentTemplate_ToolTip {
            get {
                return ResourceManager.GetString("ValidationSettingsView_EditDocumentTemplate_ToolTip", resourceCulture);
            }
        }
        
        public static string ValidationSettingsView_EditValidationScript {
            get {
                return ResourceManager.GetString("ValidationSettingsView_EditValidationScript", resourceCulture);
            }
        }
        
        public static string ValidationSettingsView_EditValidationScript_ToolTip {
            get {
                return ResourceManager.GetString("ValidationSettingsView_EditValidationScript_ToolTip", resourceCulture);
            }
        }
        
        public static string ValidationSettingsView_EncryptValidationFile {
            get {
                return ResourceManager.GetString("ValidationSettingsView_EncryptValidationFile", resourceCulture);
            }
        }
        
        public static string ValidationSettingsView_EncryptValidationFile_ToolTip {
            get {
                return ResourceManager.GetString("ValidationSettingsView_EncryptValidationFile_ToolTip", resourceCulture);
            }
        }
        
        public static string ValidationSettingsView_ExportCollections {
            get {
                return ResourceManager.GetString("ValidationSettingsView_ExportCollections", resourceCulture);
            }
        }
        
        public static string ValidationSettingsView_ExportCollections_ToolTip {
            get {
                return ResourceManager.GetString("ValidationSettingsView_ExportCollections_ToolTip", resourceCulture);
            }
        }
        
        public static string ValidationSettingsView_ExportPath {
            get {
                return ResourceManager.GetString("ValidationSettingsView_ExportPath", resourceCulture);
            }
        }
        
        public static string ValidationSettingsView_ExportPath_ToolTip {
            get {
                return ResourceManager.GetString("ValidationSettingsView_ExportPath_ToolTip", resourceCulture);
            }
        }
        
        public static string ValidationSettingsView_General {
            get {
                return ResourceManager.GetString("ValidationSettingsView_General", resourceCulture);
            }
        }
        
        public static string ValidationSettingsView_GenerateSingleFile {
            get {
                return ResourceManager.GetString("ValidationSettingsView_GenerateSingleFile", resourceCulture);
            }
        }
        
        public static string ValidationSettingsView_GenerateSingleFile_ToolTip {
            get {
                return ResourceManager.GetString("ValidationSettingsView_GenerateSingleFile_ToolTip", resourceCulture);
            }
        }
        
        public static string ValidationSettingsView_Grid {
            get {
                return ResourceManager.GetString("ValidationSettingsView_Grid", resourceCulture);
            }
        }
        
        public static string ValidationSettingsView_Grid1 {
            get {
                return ResourceManager.GetString("ValidationSettingsView_Grid1", resourceCulture);
            }
        }
        
        public static string ValidationSettingsView_Grid1_ToolTip {
            get {
                return ResourceManager.GetString("ValidationSettingsView_Grid1_ToolTip", resourceCulture);
            }
        }
        
        public static string ValidationSettingsView_Grid11 {
            get {
                return ResourceManager.GetString("ValidationSettingsView_Grid11", resourceCulture);
            }
        }
        
        public static string ValidationSettingsView_Grid12 {
            get {
                return ResourceManager.GetString("ValidationSettingsView_Grid12", resourceCulture);
            }
        }
        
        public static string ValidationSettingsView_Grid12_ToolTip {
            get {
                return ResourceManager.GetString("ValidationSettingsView_Grid12_ToolTip", resourceCulture);
            }
        }
        
        public static string ValidationSettingsView_Grid13 {
            get {
                return ResourceManager.GetString("ValidationSettingsView_Grid13", resourceCulture);
            }
        }
        
        public static string ValidationSettingsView_Grid14 {
            get {
                return ResourceManager.GetString("ValidationSettingsView_Grid14", resourceCulture);
            }
        }
        
        public static string ValidationSettingsView_Grid15_ToolTip {
            get {
                return ResourceManager.GetString("ValidationSettingsView_Grid15_ToolTip", resourceCulture);
            }
        }
        
        public static string ValidationSettingsView_Grid16_ToolTip {
            get {
                return ResourceManager.GetString("ValidationSettingsView_Grid16_ToolTip", resourceCulture);
            }
        }
        
        public static string ValidationSettingsView_Grid17_ToolTip {
            get {
                return ResourceManager.GetString("ValidationSettingsView_Grid17_ToolTip", resourceCulture);
            }
        }
        
        public static string ValidationSettingsView_Grid18_ToolTip {
            get {
                return ResourceManager.GetString("ValidationSettingsView_Grid18_ToolTip", resourceCulture);
            }
        }
        
        public static string ValidationSettingsView_Grid19 {
            get {
                return ResourceManager.GetString("ValidationSettingsView_Grid19", resourceCulture);
            }
        }
        
        public static string ValidationSettingsView_Grid19_ToolTip {
            get {
                return ResourceManager.GetString("ValidationSettingsView_Grid19_ToolTip", resourceCulture);
            }
        }
        
        public static string ValidationSettingsView_Grid2_ToolTip {
            get {
                return ResourceManager.GetString("ValidationSettingsView_Grid2_ToolTip", resourceCulture);
            }
        }
        
        public static string ValidationSettingsView_Grid20 {
            get {
                return ResourceManager.GetString("ValidationSettingsView_Grid20", resourceCulture);
            }
        }
        
        public static string ValidationSettingsView_Grid20_ToolTip {
            get {
                return ResourceManager.GetString("ValidationSettingsView_Grid20_ToolTip", resourceCulture);
            }
        }
        
        public static string ValidationSettingsView_Grid3 {
            get {
                return ResourceManager.GetString("ValidationSettingsView_Grid3", resourceCulture);
            }
        }
        
        public static string ValidationSettingsView_Grid3_ToolTip {
            get {
                return ResourceManager.GetString("ValidationSettingsView_Grid3_ToolTip", resourceCulture);
            }
        }
        
        public static string ValidationSettingsView_Grid4 {
            get {
                return ResourceManager.GetString("ValidationSettingsView_Grid4", resourceCulture);
            }
        }
        
        public static string ValidationSettingsView_Grid4_ToolTip {
            get {
                return ResourceManager.GetString("ValidationSettingsView_Grid4_ToolTip", resourceCulture);
            }
        }
        
        public static string ValidationSettingsView_Grid5 {
            get {
                return ResourceManager.GetString("ValidationSettingsView_Grid5", resourceCulture);
            }
        }
        
        public static string ValidationSettingsView_Grid5_ToolTip {
            get {
                return ResourceManager.GetString("ValidationSettingsView_Grid5_ToolTip", resourceCulture);
            }
        }
        
        public static string ValidationSettingsView_Grid6_ToolTip {
            get {
                return ResourceManager.GetString("ValidationSettingsView_Grid6_ToolTip", resourceCulture);
            }
        }
        
        public static string ValidationSettingsView_Grid7_ToolTip {
            get {
                return ResourceManager.GetString("ValidationSettingsView_Grid7_ToolTip", resourceCulture);
            }
        }
        
        public static string ValidationSettingsView_Grid8_ToolTip {
            get {
                return ResourceManager.GetString("ValidationSettingsView_Grid8_ToolTip", resourceCulture);
            }
        }
        
        public static string ValidationSettingsView_Grid9_ToolTip {
            get {
                return ResourceManager.GetString("ValidationSettingsView_Grid9_ToolTip", resourceCulture);
            }
        }
        
        public static string ValidationSettingsView_Grouping_Column0 {
            get {
                return ResourceManager.GetString("ValidationSettingsView_Grouping_Column0", resourceCulture);
            }
        }
        
        public static string ValidationSettingsView_ImageQuality {
            get {
                return ResourceManager.GetString("ValidationSettingsView_ImageQuality", resourceCulture);
            }
        }
        
        public static string ValidationSettingsView_ImageQuality_ToolTip {
            get {
                return ResourceManager.GetString("ValidationSettingsView_ImageQuality_ToolTip", resourceCulture);
            }
        }
        
        public static string ValidationSettingsView_InvalidAction {
            get {
                return ResourceManager.GetString("ValidationSettingsView_InvalidAction", resourceCulture);
            }
        }
        
        public static string ValidationSettingsView_InvalidAction_ToolTip {
            get {
                return ResourceManager.GetString("ValidationSettingsView_InvalidAction_ToolTip", resourceCulture);
            }
        }
        
        public static string ValidationSettingsView_OverlapRestrictions {
            get {
                return ResourceManager.GetString("ValidationSettingsView_OverlapRestrictions", resourceCulture);
            }
        }
        
        public static string ValidationSettingsView_OverlapRestrictions_ToolTip {
            get {
                return ResourceManager.GetString("ValidationSettingsView_OverlapRestrictions_ToolTip", resourceCulture);
            }
        }
        
        public static string ValidationSettingsView_PartialRelease {
            get {
                return ResourceManager.GetString("ValidationSettingsView_PartialRelease", resourceCulture);
            }
        }
        
        public static string ValidationSettingsView_PartialRelease_ToolTip {
            get {
                return ResourceManager.GetString("ValidationSettingsView_PartialRelease_ToolTip", resourceCulture);
            }
        }
        
        public static string ValidationSettingsView_ProfileMapping_Text1 {
            get {
                return ResourceManager.GetString("ValidationSettingsView_ProfileMapping_Text1", resourceCulture);
            }
        }
        
        public static string ValidationSettingsView_ProfileMapping_Text1_ToolTip {
            get {
                return ResourceManager.GetString("ValidationSettingsView_ProfileMapping_Text1_ToolTip", resourceCulture);
            }
        }
        
        public static string ValidationSettingsView_ProfileMapping_Text2 {
            get {
                return ResourceManager.GetString("ValidationSettingsView_ProfileMapping_Text2", resourceCulture);
            }
        }
        
        public static string ValidationSettingsView_ProfileMapping_Text2_ToolTip {
            get {
                return ResourceManager.GetString("ValidationSettingsView_ProfileMapping_Text2_ToolTip", resourceCulture);
            }
        }
        
        public static string ValidationSettingsView_ProfileMappings {
            get {
                return ResourceManager.GetString("ValidationSettingsView_ProfileMappings", resourceCulture);
            }
        }
        
        public static string ValidationSettingsView_ProfileMappings_ToolTip {
            get {
                return ResourceManager.GetString("ValidationSettingsView_ProfileMappings_ToolTip", resourceCulture);
            }
        }
        
        public static string ValidationSettingsView_ProfileTag {
            get {
                return ResourceManager.GetString("ValidationSettingsView_ProfileTag", resourceCulture);
            }
        }
        
        public static string ValidationSettingsView_ProfileTag_ToolTip {
            get {
                return ResourceManager.GetString("ValidationSettingsView_ProfileTag_ToolTip", resourceCulture);
            }
        }
        
        public static string ValidationSettingsView_ProfileTagExtra {
            get {
                return ResourceManager.GetString("ValidationSettingsView_ProfileTagExtra", resourceCulture);
            }
        }
        
        public static string ValidationSettingsView_ProfileType {
            get {
                return ResourceManager.GetString("ValidationSettingsView_ProfileType", resourceCulture);
            }
        }
        
        public static string ValidationSettingsView_ProfileType_ToolTip {
            get {
                return ResourceManager.GetString("ValidationSettingsView_ProfileType_ToolTip", resourceCulture);
            }
        }
        
        public static string ValidationSettingsView_TranslationsDatabase {
            get {
                return ResourceManager.GetString("ValidationSettingsView_TranslationsDatabase", resourceCulture);
            }
        }
        
        public static string ValidationSettingsView_TranslationsDatabase_ToolTip {
            get {
                return ResourceManager.GetString("ValidationSettingsView_TranslationsDatabase_ToolTip", resourceCulture);
            }
        }
        
        public static string ValidationSettingsView_ValidationSettings {
            get {
                return ResourceManager.GetString("ValidationSettingsView_ValidationSettings", resourceCulture);
            }
        }
        
        public static string ValidationSettingsView_ZoneMargins {
            get {
                return ResourceManager.GetString("ValidationSettingsView_ZoneMargins", resourceCulture);
            }
        }
        
        public static string ValidationSettingsView_ZoneSelectionField {
            get {
                return ResourceManager.GetString("ValidationSettingsView_ZoneSelectionField", resourceCulture);
            }
        }
        
        public static string ValidationSettingsView_ZoneSelectionField_ToolTip {
            get {
                return ResourceManager.GetString("ValidationSettingsView_ZoneSelectionField_ToolTip", resourceCulture);
            }
        }
        
        public static string ValidationSettingsView_ZoneSelectionMode {
            get {
                return ResourceManager.GetString("ValidationSettingsView_ZoneSelectionMode", resourceCulture);
            }
        }
        
        public static string WebDavSettingsView_Aspects {
            get {
                return ResourceManager.GetString("WebDavSettingsView_Aspects", resourceCulture);
            }
        }
        
        public static string WebDavSettingsView_ContentType {
            get {
                return ResourceManager.GetString("WebDavSettingsView_ContentType", resourceCulture);
            }
        }
        
        public static string WebDavSettingsView_CreateFolders {
            get {
                return ResourceManager.GetString("WebDavSettingsView_CreateFolders", resourceCulture);
            }
        }
        
        public static string WebDavSettingsView_CreateFolders_ToolTip {
            get {
                return ResourceManager.GetString("WebDavSettingsView_CreateFolders_ToolTip", resourceCulture);
            }
        }
        
        public static string WebDavSettingsView_Destination {
            get {
                return ResourceManager.GetString("WebDavSettingsView_Destination", resourceCulture);
            }
        }
        
        public static string WebDavSettingsView_Destination_Title {
            get {
                return ResourceManager.GetString("WebDavSettingsView_Destination_Title", resourceCulture);
            }
        }
        
        public static string WebDavSettingsView_DocumentName {
            get {
                return ResourceManager.GetString("WebDavSettingsView_DocumentName", resourceCulture);
            }
        }
        
        public static string WebDavSettingsView_DuplicateHandling {
            get {
                return ResourceManager.GetString("WebDavSettingsView_DuplicateHandling", resourceCulture);
            }
        }
        
        public static string WebDavSettingsView_DuplicateHandling_ToolTip {
            get {
                return ResourceManager.GetString("WebDavSettingsView_DuplicateHandling_ToolTip", resourceCulture);
            }
        }
        
        public static string WebDavSettingsView_FieldMappings_Title {
            get {
                return ResourceManager.GetString("WebDavSettingsView_FieldMappings_Title", resourceCulture);
            }
        }
        
        public static string WebDavSettingsView_SiteUrl_Connect {
            get {
                return ResourceManager.GetString("WebDavSettingsView_SiteUrl_Connect", resourceCulture);
            }
        }
        
        public static string WebDavSettingsView_SiteUrl_SiteUrl {
            get {
                return ResourceManager.GetString("WebDavSettingsView_SiteUrl_SiteUrl", resourceCulture);
            }
        }
        
        public static string WebDavSettingsView_SiteUrl_Title {
            get {
                return ResourceManager.GetString("WebDavSettingsView_SiteUrl_Title", resourceCulture);
            }
        }
        
        public static string WebDavSettingsView_TemplateId {
            get {
                return ResourceManager.GetString("WebDavSettingsView_TemplateId", resourceCulture);
            }
        }
        
        public static string WebDavSettingsView_TemplateSettings_Title {
            get {
                return ResourceManager.GetString("WebDavSettingsView_TemplateSettings_Title", resourceCulture);
            }
        }
        
        public static string WndMain_AccountProperties_ToolTip1 {
            get {
                return ResourceManager.GetString("WndMain_AccountProperties_ToolTip1", resourceCulture);
            }
        }
        
        public static string WndMain_Accounts_ToolTip1 {
            get {
                return ResourceManager.GetString("WndMain_Accounts_ToolTip1", resourceCulture);
            }
        }
        
        public static string WndMain_Configuration_ToolTip1 {
            get {
                return ResourceManager.GetString("WndMain_Configuration_ToolTip1", resourceCulture);
            }
        }
        
        public static string WndMain_Generic_ToolTip1 {
            get {
                return ResourceManager.GetString("WndMain_Generic_ToolTip1", resourceCulture);
            }
        }
        
        public static string WndMain_Generic_ToolTip3 {
            get {
                return ResourceManager.GetString("WndMain_Generic_ToolTip3", resourceCulture);
            }
        }
        
        public static string WndMain_License_ToolTip {
            get {
                return ResourceManager.GetString("WndMain_License_ToolTip", resourceCulture);
            }
        }
        
        public static string WndMain_Profile_ToolTip {
            get {
                return ResourceManager.GetString("WndMain_Profile_ToolTip", resourceCulture);
            }
        }
        
        public static string WndMain_Profiles_ToolTip1 {
            get {
                return ResourceManager.GetString("WndMain_Profiles_ToolTip1", resourceCulture);
            }
        }
        
        public static string WndMain_RuleProperties_ToolTip1 {
            get {
                return ResourceManager.GetString("WndMain_RuleProperties_ToolTip1", resourceCulture);
            }
        }
        
        public static string WndMain_Rules_ToolTip1 {
            get {
                return ResourceManager.GetString("WndMain_Rules_ToolTip1", resourceCulture);
            }
        }
        
        public static string WndMain_RuleSettings_ToolTip1 {
            get {
                return ResourceManager.GetString("WndMain_RuleSettings_ToolTip1", resourceCulture);
            }
        }
        
        public static string Workflow_AddActivity_ToolTip {
            get {
                return ResourceManager.GetString("Workflow_AddActivity_ToolTip", resourceCulture);
            }
        }
        
        public static string Workflow_AvailableActivities {
            get {
                return ResourceManager.GetString("Workflow_AvailableActivities", resourceCulture);
            }
        }
        
        public static string Workflow_AvailableActivities_ToolTip {
            get {
                return ResourceManager.GetString("Workflow_AvailableActivities_ToolTip", resourceCulture);
            }
        }
        
        public static string WorkflowView_Refresh {
            get {
                return ResourceManager.GetString("WorkflowView_Refresh", resourceCulture);
            }
        }
        
        public static string WorkflowView_ExportToPDF {
            get {
                return ResourceManager.GetString("WorkflowView_ExportToPDF", resourceCulture);
            }
        }
        
        public static string WorkflowView_Gallery {
            get {
                return ResourceManager.GetString("WorkflowView_Gallery", resourceCulture);
            }
        }
        
        public static string Workflow_RemoveActivity_ToolTip {
            get {
                return ResourceManager.GetString("Workflow_RemoveActivity_ToolTip", resourceCulture);
            }
        }
        
        public static string Workflow_SelectedActivities {
            get {
                return ResourceManager.GetString("Workflow_SelectedActivities", resourceCulture);
            }
        }
        
        public static string Workflow_SelectedActivities_ToolTip {
            get {
                return ResourceManager.GetString("Workflow_SelectedActivities_ToolTip", resourceCulture);
            }
        }
        
        public static string WorkflowView_StoreExtendedInformation {
            get {
                return ResourceManager.GetString("WorkflowView_StoreExtendedInformation", resourceCulture);
            }
        }
        
        public static string WorkflowView_StoreExtendedInformation_ToolTip {
            get {
                return ResourceManager.GetString("WorkflowView_StoreExtendedInformation_ToolTip", resourceCulture);
            }
        }
        
        public static string Workflow_Title {
            get {
                return ResourceManager.GetString("Workflow_Title", resourceCulture);
            }
        }
        
        public static string XmlGeneralSettings_XslStyleSheet {
            get {
                return ResourceManager.GetString("XmlGeneralSettings_XslStyleSheet", resourceCulture);
            }
        }
        
        public static string XmlGeneralSettings_XslStyleSheet_Title {
            get {
                return ResourceManager.GetString("XmlGeneralSettings_XslStyleSheet_Title", resourceCulture);
            }
        }
        
        public static string XmlGeneralSettings_XslStyleSheet_ToolTip {
            get {
                return ResourceManager.GetString("XmlGeneralSettings_XslStyleSheet_ToolTip", resourceCulture);
            }
        }
        
        public static string ZoneRemovalSettings_BorderColor {
            get {
                return ResourceManager.GetString("ZoneRemovalSettings_BorderColor", resourceCulture);
            }
        }
        
        public static string ZoneRemovalSettings_ClearField {
            get {
                return ResourceManager.GetString("ZoneRemovalSettings_ClearField", resourceCulture);
            }
        }
        
        public static string ZoneRemovalSettings_ClearField_ToolTip {
            get {
                return ResourceManager.GetString("ZoneRemovalSettings_ClearField_ToolTip", resourceCulture);
            }
        }
        
        public static string ZoneRemovalSettings_FieldValue {
            get {
                return ResourceManager.GetString("ZoneRemovalSettings_FieldValue", resourceCulture);
            }
        }
        
        public static string ZoneRemovalSettings_FieldValue_ToolTip {
            get {
                return ResourceManager.GetString("ZoneRemovalSettings_FieldValue_ToolTip", resourceCulture);
            }
        }
        
        public static string ZoneRemovalSettings_MainColor {
            get {
                return ResourceManager.GetString("ZoneRemovalSettings_MainColor", resourceCulture);
            }
        }
        
        public static string ZoneRemovalSettings_MaxParallelism {
            get {
                return ResourceManager.GetString("ZoneRemovalSettings_MaxParallelism", resourceCulture);
            }
        }
        
        public static string ZoneRemovalSettings_MaxParallelism_ToolTip {
            get {
                return ResourceManager.GetString("ZoneRemovalSettings_MaxParallelism_ToolTip", resourceCulture);
            }
        }
        
        public static string ZoneRemovalSettings_Mode {
            get {
                return ResourceManager.GetString("ZoneRemovalSettings_Mode", resourceCulture);
            }
        }
        
        public static string ZoneRemovalSettings_RemoveZones {
            get {
                return ResourceManager.GetString("ZoneRemovalSettings_RemoveZones", resourceCulture);
            }
        }
        
        public static string ZoneRemovalSettings_RemoveZones_ToolTip {
            get {
                return ResourceManager.GetString("ZoneRemovalSettings_RemoveZones_ToolTip", resourceCulture);
            }
        }
        
        public static string ZoneRemovalSettings_TextColor {
            get {
                return ResourceManager.GetString("ZoneRemovalSettings_TextColor", resourceCulture);
            }
        }
        
        public static string ZoneRemovalSettings_Title {
            get {
                return ResourceManager.GetString("ZoneRemovalSettings_Title", resourceCulture);
            }
        }
        
        public static string ZoneSelectionSettings_Description {
            get {
                return ResourceManager.GetString("ZoneSelectionSettings_Description", resourceCulture);
            }
        }
        
        public static string ZoneSelectionSettings_Description_ToolTip {
            get {
                return ResourceManager.GetString("ZoneSelectionSettings_Description_ToolTip", resourceCulture);
            }
        }
        
        public static string ZoneSelectionSettings_MergeZones {
            get {
                return ResourceManager.GetString("ZoneSelectionSettings_MergeZones", resourceCulture);
            }
        }
        
        public static string ZoneSelectionSettings_MergeZones_ToolTip {
            get {
                return ResourceManager.GetString("ZoneSelectionSettings_MergeZones_ToolTip", resourceCulture);
            }
        }
        
        public static string ZoneSelectionSettings_ValidConfidenceLevel {
            get {
                return ResourceManager.GetString("ZoneSelectionSettings_ValidConfidenceLevel", resourceCulture);
            }
        }
        
        public static string ZoneSelectionSettings_ValidConfidenceLevel_ToolTip {
            get {
                return ResourceManager.GetString("ZoneSelectionSettings_ValidConfidenceLevel_ToolTip", resourceCulture);
            }
        }
    }
}
