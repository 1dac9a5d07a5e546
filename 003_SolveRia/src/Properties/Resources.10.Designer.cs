namespace SolveRia.Properties {
    public partial class Resources {
        
        public static string ProfilesView_Packaging {
            get {
                return ResourceManager.GetString("ProfilesView_Packaging", resourceCulture);
            }
        }
        
        public static string ProfilesView_Recognition {
            get {
                return ResourceManager.GetString("ProfilesView_Recognition", resourceCulture);
            }
        }
        
        public static string ProfilesView_Recognition_Barcode {
            get {
                return ResourceManager.GetString("ProfilesView_Recognition_Barcode", resourceCulture);
            }
        }
        
        public static string ProfilesView_Recognition_Barcode_Zonal {
            get {
                return ResourceManager.GetString("ProfilesView_Recognition_Barcode_Zonal", resourceCulture);
            }
        }

        public static string ProfilesView_Recognition_ICR {
            get {
                return ResourceManager.GetString("ProfilesView_Recognition_ICR", resourceCulture);
            }
        }
        
        public static string ProfilesView_Recognition_OCR {
            get {
                return ResourceManager.GetString("ProfilesView_Recognition_OCR", resourceCulture);
            }
        }
        
        public static string ProfilesView_Recognition_OCR_Zonal {
            get {
                return ResourceManager.GetString("ProfilesView_Recognition_OCR_Zonal", resourceCulture);
            }
        }
        
        public static string ProfilesView_Recognition_OMR {
            get {
                return ResourceManager.GetString("ProfilesView_Recognition_OMR", resourceCulture);
            }
        }
        
        public static string ProfilesView_Removal {
            get {
                return ResourceManager.GetString("ProfilesView_Removal", resourceCulture);
            }
        }
        
        public static string ProfilesView_Routing {
            get {
                return ResourceManager.GetString("ProfilesView_Routing", resourceCulture);
            }
        }
        
        public static string ProfilesView_Scripting {
            get {
                return ResourceManager.GetString("ProfilesView_Scripting", resourceCulture);
            }
        }
        
        public static string ProfilesView_Separation {
            get {
                return ResourceManager.GetString("ProfilesView_Separation", resourceCulture);
            }
        }
        
        public static string ProfilesView_Sorting {
            get {
                return ResourceManager.GetString("ProfilesView_Sorting", resourceCulture);
            }
        }
        
        public static string ProfilesView_Validation {
            get {
                return ResourceManager.GetString("ProfilesView_Validation", resourceCulture);
            }
        }
        
        public static string ProfilesView_ZoneSelection {
            get {
                return ResourceManager.GetString("ProfilesView_ZoneSelection", resourceCulture);
            }
        }
        
        public static string ProjectFolder_CreateProject {
            get {
                return ResourceManager.GetString("ProjectFolder_CreateProject", resourceCulture);
            }
        }
        
        public static string ProjectFolder_ProjectName {
            get {
                return ResourceManager.GetString("ProjectFolder_ProjectName", resourceCulture);
            }
        }
        
        public static string ProjectFolderView_ProjectFolder {
            get {
                return ResourceManager.GetString("ProjectFolderView_ProjectFolder", resourceCulture);
            }
        }
        
        public static string ProjectFolderView_Title {
            get {
                return ResourceManager.GetString("ProjectFolderView_Title", resourceCulture);
            }
        }
        
        public static string ProjectView_ProjectPath {
            get {
                return ResourceManager.GetString("ProjectView_ProjectPath", resourceCulture);
            }
        }
        
        public static string RecognitionSettings_General {
            get {
                return ResourceManager.GetString("RecognitionSettings_General", resourceCulture);
            }
        }
        
        public static string RecognitionSettingsView_Locator {
            get {
                return ResourceManager.GetString("RecognitionSettingsView_Locator", resourceCulture);
            }
        }
        
        public static string RecognitionSettingsView_Locator_ToolTip {
            get {
                return ResourceManager.GetString("RecognitionSettingsView_Locator_ToolTip", resourceCulture);
            }
        }
        
        public static string RecognitionSettingsView_ProcessCount {
            get {
                return ResourceManager.GetString("RecognitionSettingsView_ProcessCount", resourceCulture);
            }
        }
        
        public static string RecognitionSettingsView_ProcessCount_ToolTip {
            get {
                return ResourceManager.GetString("RecognitionSettingsView_ProcessCount_ToolTip", resourceCulture);
            }
        }
        
        public static string RecognitionSettingsView_ZoneLocator_Title {
            get {
                return ResourceManager.GetString("RecognitionSettingsView_ZoneLocator_Title", resourceCulture);
            }
        }
        
        public static string RemovalSettingsView_EmptyMedia {
            get {
                return ResourceManager.GetString("RemovalSettingsView_EmptyMedia", resourceCulture);
            }
        }
        
        public static string RemovalSettingsView_EmptyMedia_ToolTip {
            get {
                return ResourceManager.GetString("RemovalSettingsView_EmptyMedia_ToolTip", resourceCulture);
            }
        }
        
        public static string RemovalSettingsView_PageType {
            get {
                return ResourceManager.GetString("RemovalSettingsView_PageType", resourceCulture);
            }
        }
        
        public static string RemovalSettingsView_PageType_ToolTip {
            get {
                return ResourceManager.GetString("RemovalSettingsView_PageType_ToolTip", resourceCulture);
            }
        }
        
        public static string RemovalSettingsView_Title {
            get {
                return ResourceManager.GetString("RemovalSettingsView_Title", resourceCulture);
            }
        }
        
        public static string RemovalSettingsView_Type {
            get {
                return ResourceManager.GetString("RemovalSettingsView_Type", resourceCulture);
            }
        }
        
        public static string RemovalSettingsView_Type_ToolTip {
            get {
                return ResourceManager.GetString("RemovalSettingsView_Type_ToolTip", resourceCulture);
            }
        }
        
        public static string RoutingSettingsView_ExternalProject {
            get {
                return ResourceManager.GetString("RoutingSettingsView_ExternalProject", resourceCulture);
            }
        }
        
        public static string RoutingSettingsView_InitialActivity {
            get {
                return ResourceManager.GetString("RoutingSettingsView_InitialActivity", resourceCulture);
            }
        }
        
        public static string RoutingSettingsView_Rule {
            get {
                return ResourceManager.GetString("RoutingSettingsView_Rule", resourceCulture);
            }
        }
        
        public static string RoutingSettingsView_StopAfterRouting {
            get {
                return ResourceManager.GetString("RoutingSettingsView_StopAfterRouting", resourceCulture);
            }
        }
        
        public static string RoutingSettingsView_StopAfterRouting_ToolTip {
            get {
                return ResourceManager.GetString("RoutingSettingsView_StopAfterRouting_ToolTip", resourceCulture);
            }
        }
        
        public static string RoutingSettingsView_Title {
            get {
                return ResourceManager.GetString("RoutingSettingsView_Title", resourceCulture);
            }
        }
        
        public static string RoutingSettingsView_Workflow {
            get {
                return ResourceManager.GetString("RoutingSettingsView_Workflow", resourceCulture);
            }
        }
        
        public static string RuleSettingsView_General_CriticalActivity {
            get {
                return ResourceManager.GetString("RuleSettingsView_General_CriticalActivity", resourceCulture);
            }
        }
        
        public static string RuleSettingsView_General_CriticalActivity_ToolTip {
            get {
                return ResourceManager.GetString("RuleSettingsView_General_CriticalActivity_ToolTip", resourceCulture);
            }
        }
        
        public static string RuleSettingsView_General_Description {
            get {
                return ResourceManager.GetString("RuleSettingsView_General_Description", resourceCulture);
            }
        }
        
        public static string RuleSettingsView_General_Description_ToolTip {
            get {
                return ResourceManager.GetString("RuleSettingsView_General_Description_ToolTip", resourceCulture);
            }
        }
        
        public static string RuleSettingsView_General_Enabled {
            get {
                return ResourceManager.GetString("RuleSettingsView_General_Enabled", resourceCulture);
            }
        }
        
        public static string RuleSettingsView_General_Enabled_ToolTip {
            get {
                return ResourceManager.GetString("RuleSettingsView_General_Enabled_ToolTip", resourceCulture);
            }
        }
        
        public static string RuleSettingsView_General_ErrorFolder {
            get {
                return ResourceManager.GetString("RuleSettingsView_General_ErrorFolder", resourceCulture);
            }
        }
        
        public static string RuleSettingsView_General_ErrorFolder_ToolTip {
            get {
                return ResourceManager.GetString("RuleSettingsView_General_ErrorFolder_ToolTip", resourceCulture);
            }
        }
        
        public static string RuleSettingsView_General_ExecutionMode {
            get {
                return ResourceManager.GetString("RuleSettingsView_General_ExecutionMode", resourceCulture);
            }
        }
        
        public static string RuleSettingsView_General_ExecutionMode_ToolTip {
            get {
                return ResourceManager.GetString("RuleSettingsView_General_ExecutionMode_ToolTip", resourceCulture);
            }
        }
        
        public static string RuleSettingsView_General_FlagAsRead {
            get {
                return ResourceManager.GetString("RuleSettingsView_General_FlagAsRead", resourceCulture);
            }
        }
        
        public static string RuleSettingsView_General_FlagAsReadError {
            get {
                return ResourceManager.GetString("RuleSettingsView_General_FlagAsReadError", resourceCulture);
            }
        }
        
        public static string RuleSettingsView_General_FlagAsReadError_ToolTip {
            get {
                return ResourceManager.GetString("RuleSettingsView_General_FlagAsReadError_ToolTip", resourceCulture);
            }
        }
        
        public static string RuleSettingsView_General_FlagAsReadProcessed {
            get {
                return ResourceManager.GetString("RuleSettingsView_General_FlagAsReadProcessed", resourceCulture);
            }
        }
        
        public static string RuleSettingsView_General_FlagAsReadProcessed_ToolTip {
            get {
                return ResourceManager.GetString("RuleSettingsView_General_FlagAsReadProcessed_ToolTip", resourceCulture);
            }
        }
        
        public static string RuleSettingsView_General_MessageDeletion_ToolTip {
            get {
                return ResourceManager.GetString("RuleSettingsView_General_MessageDeletion_ToolTip", resourceCulture);
            }
        }
        
        public static string RuleSettingsView_General_MoveToFolder {
            get {
                return ResourceManager.GetString("RuleSettingsView_General_MoveToFolder", resourceCulture);
            }
        }
        
        public static string RuleSettingsView_General_Name {
            get {
                return ResourceManager.GetString("RuleSettingsView_General_Name", resourceCulture);
            }
        }
        
        public static string RuleSettingsView_General_OptimizeWorkingFolder {
            get {
                return ResourceManager.GetString("RuleSettingsView_General_OptimizeWorkingFolder", resourceCulture);
            }
        }
        
        public static string RuleSettingsView_General_OptimizeWorkingFolder_ToolTip {
            get {
                return ResourceManager.GetString("RuleSettingsView_General_OptimizeWorkingFolder_ToolTip", resourceCulture);
            }
        }
        
        public static string RuleSettingsView_General_ProcessedFolder {
            get {
                return ResourceManager.GetString("RuleSettingsView_General_ProcessedFolder", resourceCulture);
            }
        }
        
        public static string RuleSettingsView_General_ProcessedFolder_ToolTip {
            get {
                return ResourceManager.GetString("RuleSettingsView_General_ProcessedFolder_ToolTip", resourceCulture);
            }
        }
        
        public static string RuleSettingsView_General_ProcessingFolder_ToolTip {
            get {
                return ResourceManager.GetString("RuleSettingsView_General_ProcessingFolder_ToolTip", resourceCulture);
            }
        }
        
        public static string RuleSettingsView_General_ProcessingFolder {
            get {
                return ResourceManager.GetString("RuleSettingsView_General_ProcessingFolder", resourceCulture);
            }
        }
        
        public static string RuleSettingsView_General_SetAsFinalRule {
            get {
                return ResourceManager.GetString("RuleSettingsView_General_SetAsFinalRule", resourceCulture);
            }
        }
        
        public static string RuleSettingsView_General_SetAsFinalRule_ToolTip {
            get {
                return ResourceManager.GetString("RuleSettingsView_General_SetAsFinalRule_ToolTip", resourceCulture);
            }
        }
        
        public static string RuleSettingsView_General_ShowInherited {
            get {
                return ResourceManager.GetString("RuleSettingsView_General_ShowInherited", resourceCulture);
            }
        }
        
        public static string RuleSettingsView_General_ShowInherited_ToolTip {
            get {
                return ResourceManager.GetString("RuleSettingsView_General_ShowInherited_ToolTip", resourceCulture);
            }
        }

        public static string RuleSettingsView_General_StoreBatchStates {
            get {
                return ResourceManager.GetString("RuleSettingsView_General_StoreBatchStates", resourceCulture);
            }
        }
        
        public static string RuleSettingsView_General_StoreBatchStates_ToolTip {
            get {
                return ResourceManager.GetString("RuleSettingsView_General_StoreBatchStates_ToolTip", resourceCulture);
            }
        }
        
        public static string RuleSettingsView_General_Title {
            get {
                return ResourceManager.GetString("RuleSettingsView_General_Title", resourceCulture);
            }
        }
        
        public static string RuleSettingsView_General_ValidResult {
            get {
                return ResourceManager.GetString("RuleSettingsView_General_ValidResult", resourceCulture);
            }
        }
        
        public static string RuleSettingsView_General_ValidResult_ToolTip {
            get {
                return ResourceManager.GetString("RuleSettingsView_General_ValidResult_ToolTip", resourceCulture);
            }
        }
        
        public static string RuleSettingsView_Pattern_Title {
            get {
                return ResourceManager.GetString("RuleSettingsView_Pattern_Title", resourceCulture);
            }
        }
        
        public static string RuleSettingsView_Patterns_AdditionalParameters_ToolTip {
            get {
                return ResourceManager.GetString("RuleSettingsView_Patterns_AdditionalParameters_ToolTip", resourceCulture);
            }
        }
        
        public static string RuleSettingsView_Patterns_AttachmentType {
            get {
                return ResourceManager.GetString("RuleSettingsView_Patterns_AttachmentType", resourceCulture);
            }
        }
        
        public static string RuleSettingsView_Patterns_Comparator {
            get {
                return ResourceManager.GetString("RuleSettingsView_Patterns_Comparator", resourceCulture);
            }
        }
        
        public static string RuleSettingsView_Patterns_Comparator_ToolTip {
            get {
                return ResourceManager.GetString("RuleSettingsView_Patterns_Comparator_ToolTip", resourceCulture);
            }
        }
        
        public static string RuleSettingsView_Patterns_Comparator_ToolTip2 {
            get {
                return ResourceManager.GetString("RuleSettingsView_Patterns_Comparator_ToolTip2", resourceCulture);
            }
        }
        
        public static string RuleSettingsView_Patterns_Count {
            get {
                return ResourceManager.GetString("RuleSettingsView_Patterns_Count", resourceCulture);
            }
        }
        
        public static string RuleSettingsView_Patterns_MatchLogic {
            get {
                return ResourceManager.GetString("RuleSettingsView_Patterns_MatchLogic", resourceCulture);
            }
        }
        
        public static string RuleSettingsView_Patterns_MatchLogic_ToolTip {
            get {
                return ResourceManager.GetString("RuleSettingsView_Patterns_MatchLogic_ToolTip", resourceCulture);
            }
        }
        
        public static string RuleSettingsView_Patterns_MatchObject {
            get {
                return ResourceManager.GetString("RuleSettingsView_Patterns_MatchObject", resourceCulture);
            }
        }
        
        public static string RuleSettingsView_Patterns_MatchObject_ToolTip {
            get {
                return ResourceManager.GetString("RuleSettingsView_Patterns_MatchObject_ToolTip", resourceCulture);
            }
        }
        
        public static string RuleSettingsView_Patterns_ObjectType {
            get {
                return ResourceManager.GetString("RuleSettingsView_Patterns_ObjectType", resourceCulture);
            }
        }
        
        public static string RuleSettingsView_Patterns_ObjectType_ToolTip {
            get {
                return ResourceManager.GetString("RuleSettingsView_Patterns_ObjectType_ToolTip", resourceCulture);
            }
        }
        
        public static string RuleSettingsView_Patterns_PatternType {
            get {
                return ResourceManager.GetString("RuleSettingsView_Patterns_PatternType", resourceCulture);
            }
        }
        
        public static string RuleSettingsView_Patterns_PatternType_ToolTip {
            get {
                return ResourceManager.GetString("RuleSettingsView_Patterns_PatternType_ToolTip", resourceCulture);
            }
        }
        
        public static string RuleSettingsView_Patterns_ScriptName {
            get {
                return ResourceManager.GetString("RuleSettingsView_Patterns_ScriptName", resourceCulture);
            }
        }
        
        public static string RuleSettingsView_Patterns_Title {
            get {
                return ResourceManager.GetString("RuleSettingsView_Patterns_Title", resourceCulture);
            }
        }
        
        public static string RuleSettingsView_RuleType {
            get {
                return ResourceManager.GetString("RuleSettingsView_RuleType", resourceCulture);
            }
        }
        
        public static string RuleSettingsView_RuleType_ToolTip {
            get {
                return ResourceManager.GetString("RuleSettingsView_RuleType_ToolTip", resourceCulture);
            }
        }
        
        public static string RuleSettingsView_TestPattern_Test {
            get {
                return ResourceManager.GetString("RuleSettingsView_TestPattern_Test", resourceCulture);
            }
        }
        
        public static string RuleSettingsView_TestPattern_Test_ToolTip {
            get {
                return ResourceManager.GetString("RuleSettingsView_TestPattern_Test_ToolTip", resourceCulture);
            }
        }
        
        public static string RuleSettingsView_TestPattern_Title {
            get {
                return ResourceManager.GetString("RuleSettingsView_TestPattern_Title", resourceCulture);
            }
        }
        
        public static string RulesFlow_Title {
            get {
                return ResourceManager.GetString("RulesFlow_Title", resourceCulture);
            }
        }
        
        public static string RuleSettingsView_Title {
            get {
                return ResourceManager.GetString("RuleSettingsView_Title", resourceCulture);
            }
        }
        
        public static string RulesView_Dragging {
            get {
                return ResourceManager.GetString("RulesView_Dragging", resourceCulture);
            }
        }
        
        public static string RulesView_Rules_Add {
            get {
                return ResourceManager.GetString("RulesView_Rules_Add", resourceCulture);
            }
        }
        
        public static string RulesView_Rules_Add_ToolTip {
            get {
                return ResourceManager.GetString("RulesView_Rules_Add_ToolTip", resourceCulture);
            }
        }
        
        public static string RulesView_Rules_Copy {
            get {
                return ResourceManager.GetString("RulesView_Rules_Copy", resourceCulture);
            }
        }
        
        public static string RulesView_Rules_Copy_ToolTip {
            get {
                return ResourceManager.GetString("RulesView_Rules_Copy_ToolTip", resourceCulture);
            }
        }
        
        public static string RulesView_Rules_Remove {
            get {
                return ResourceManager.GetString("RulesView_Rules_Remove", resourceCulture);
            }
        }
        
        public static string RulesView_Rules_Remove_ToolTip {
            get {
                return ResourceManager.GetString("RulesView_Rules_Remove_ToolTip", resourceCulture);
            }
        }
        
        public static string RulesView_Rules_Text1 {
            get {
                return ResourceManager.GetString("RulesView_Rules_Text1", resourceCulture);
            }
        }
        
        public static string RulesView_Rules_Text10 {
            get {
                return ResourceManager.GetString("RulesView_Rules_Text10", resourceCulture);
            }
        }
        
        public static string RulesView_Rules_Text2 {
            get {
                return ResourceManager.GetString("RulesView_Rules_Text2", resourceCulture);
            }
        }
        
        public static string RulesView_Rules_Text4 {
            get {
                return ResourceManager.GetString("RulesView_Rules_Text4", resourceCulture);
            }
        }
        
        public static string RulesView_Rules_Text5 {
            get {
                return ResourceManager.GetString("RulesView_Rules_Text5", resourceCulture);
            }
        }
        
        public static string RulesView_Rules_Text6 {
            get {
                return ResourceManager.GetString("RulesView_Rules_Text6", resourceCulture);
            }
        }
        
        public static string RulesView_Rules_Text7 {
            get {
                return ResourceManager.GetString("RulesView_Rules_Text7", resourceCulture);
            }
        }
        
        public static string RulesView_Rules_Text9 {
            get {
                return ResourceManager.GetString("RulesView_Rules_Text9", resourceCulture);
            }
        }
        
        public static string RulesView_Rules_ToolTip {
            get {
                return ResourceManager.GetString("RulesView_Rules_ToolTip", resourceCulture);
            }
        }
        
        public static string RulesView_Title {
            get {
                return ResourceManager.GetString("RulesView_Title", resourceCulture);
            }
        }
        
        public static string ScriptActivity_CustomProperties {
            get {
                return ResourceManager.GetString("ScriptActivity_CustomProperties", resourceCulture);
            }
        }
        
        public static string ScriptActivity_CustomProperties_ToolTip {
            get {
                return ResourceManager.GetString("ScriptActivity_CustomProperties_ToolTip", resourceCulture);
            }
        }
        
        public static string ScriptActivity_EditScript {
            get {
                return ResourceManager.GetString("ScriptActivity_EditScript", resourceCulture);
            }
        }
        
        public static string ScriptActivity_EditScript_ToolTip {
            get {
                return ResourceManager.GetString("ScriptActivity_EditScript_ToolTip", resourceCulture);
            }
        }
        
        public static string ScriptActivity_Grid_Text1 {
            get {
                return ResourceManager.GetString("ScriptActivity_Grid_Text1", resourceCulture);
            }
        }
        
        public static string ScriptActivity_Grid_Text1_ToolTip {
            get {
                return ResourceManager.GetString("ScriptActivity_Grid_Text1_ToolTip", resourceCulture);
            }
        }
        
        public static string ScriptActivity_Grid_Text2 {
            get {
                return ResourceManager.GetString("ScriptActivity_Grid_Text2", resourceCulture);
            }
        }
        
        public static string ScriptActivity_Grid_Text2_ToolTip {
            get {
                return ResourceManager.GetString("ScriptActivity_Grid_Text2_ToolTip", resourceCulture);
            }
        }
        
        public static string ScriptActivity_Grid_Text3 {
            get {
                return ResourceManager.GetString("ScriptActivity_Grid_Text3", resourceCulture);
            }
        }
        
        public static string ScriptActivity_Grid_Text3_ToolTip {
            get {
                return ResourceManager.GetString("ScriptActivity_Grid_Text3_ToolTip", resourceCulture);
            }
        }
        
        public static string ScriptActivity_Title {
            get {
                return ResourceManager.GetString("ScriptActivity_Title", resourceCulture);
            }
        }
        
        public static string ScriptDialog_ErrorList {
            get {
                return ResourceManager.GetString("ScriptDialog_ErrorList", resourceCulture);
            }
        }
        
        public static string ScriptDialog_Events {
            get {
                return ResourceManager.GetString("ScriptDialog_Events", resourceCulture);
            }
        }
        
        public static string ScriptDialog_Test {
            get {
                return ResourceManager.GetString("ScriptDialog_Test", resourceCulture);
            }
        }
        
        public static string ScriptDialog_Title {
            get {
                return ResourceManager.GetString("ScriptDialog_Title", resourceCulture);
            }
        }
        
        public static string ScriptingView_AddGlobalAssembly {
            get {
                return ResourceManager.GetString("ScriptingView_AddGlobalAssembly", resourceCulture);
            }
        }
        
        public static string ScriptingView_AddGlobalAssembly_ToolTip {
            get {
                return ResourceManager.GetString("ScriptingView_AddGlobalAssembly_ToolTip", resourceCulture);
            }
        }
        
        public static string ScriptingView_AddLocalAssembly {
            get {
                return ResourceManager.GetString("ScriptingView_AddLocalAssembly", resourceCulture);
            }
        }
        
        public static string ScriptingView_AddLocalAssembly_ToolTip {
            get {
                return ResourceManager.GetString("ScriptingView_AddLocalAssembly_ToolTip", resourceCulture);
            }
        }
        
        public static string ScriptingView_Assembly_Text1 {
            get {
                return ResourceManager.GetString("ScriptingView_Assembly_Text1", resourceCulture);
            }
        }
        
        public static string ScriptingView_Assembly_Text1_ToolTip {
            get {
                return ResourceManager.GetString("ScriptingView_Assembly_Text1_ToolTip", resourceCulture);
            }
        }
        
        public static string ScriptingView_Assembly_Text2 {
            get {
                return ResourceManager.GetString("ScriptingView_Assembly_Text2", resourceCulture);
            }
        }
        
        public static string ScriptingView_Assembly_Text3 {
            get {
                return ResourceManager.GetString("ScriptingView_Assembly_Text3", resourceCulture);
            }
        }
        
        public static string ScriptingView_Collections {
            get {
                return ResourceManager.GetString("ScriptingView_Collections", resourceCulture);
            }
        }
        
        public static string ScriptingView_Edit {
            get {
                return ResourceManager.GetString("ScriptingView_Edit", resourceCulture);
            }
        }
        
        public static string ScriptingView_ListAssemblies_ToolTip {
            get {
                return ResourceManager.GetString("ScriptingView_ListAssemblies_ToolTip", resourceCulture);
            }
        }
        
        public static string ScriptingView_New {
            get {
                return ResourceManager.GetString("ScriptingView_New", resourceCulture);
            }
        }
        
        public static string ScriptingView_NewScript_Title {
            get {
                return ResourceManager.GetString("ScriptingView_NewScript_Title", resourceCulture);
            }
        }
        
        public static string ScriptingView_ProjectReferences {
            get {
                return ResourceManager.GetString("ScriptingView_ProjectReferences", resourceCulture);
            }
        }
        
        public static string ScriptingView_Remove {
            get {
                return ResourceManager.GetString("ScriptingView_Remove", resourceCulture);
            }
        }
        
        public static string ScriptingView_RemoveAssembly {
            get {
                return ResourceManager.GetString("ScriptingView_RemoveAssembly", resourceCulture);
            }
        }
        
        public static string ScriptingView_Rename {
            get {
                return ResourceManager.GetString("ScriptingView_Rename", resourceCulture);
            }
        }
        
        public static string ScriptingView_ScriptType {
            get {
                return ResourceManager.GetString("ScriptingView_ScriptType", resourceCulture);
            }
        }
        
        public static string ScriptingView_ScriptType_Text1 {
            get {
                return ResourceManager.GetString("ScriptingView_ScriptType_Text1", resourceCulture);
            }
        }
        
        public static string ScriptingView_ScriptType_Text1_ToolTip {
            get {
                return ResourceManager.GetString("ScriptingView_ScriptType_Text1_ToolTip", resourceCulture);
            }
        }
        
        public static string ScriptingView_ScriptType_Text2 {
            get {
                return ResourceManager.GetString("ScriptingView_ScriptType_Text2", resourceCulture);
            }
        }
        
        public static string ScriptingView_ScriptType_ToolTip {
            get {
                return ResourceManager.GetString("ScriptingView_ScriptType_ToolTip", resourceCulture);
            }
        }
        
        public static string ScriptingView_Title {
            get {
                return ResourceManager.GetString("ScriptingView_Title", resourceCulture);
            }
        }
        
        public static string ScriptNameView_ScriptName {
            get {
                return ResourceManager.GetString("ScriptNameView_ScriptName", resourceCulture);
            }
        }
        
        public static string ScriptNameView_ScriptName_ToolTip {
            get {
                return ResourceManager.GetString("ScriptNameView_ScriptName_ToolTip", resourceCulture);
            }
        }
        
        public static string SeparationSettingsView_CreateNewDocuments {
            get {
                return ResourceManager.GetString("SeparationSettingsView_CreateNewDocuments", resourceCulture);
            }
        }
        
        public static string SeparationSettingsView_CreateNewDocuments_ToolTip {
            get {
                return ResourceManager.GetString("SeparationSettingsView_CreateNewDocuments_ToolTip", resourceCulture);
            }
        }
        
        public static string SeparationSettingsView_FirstPageSeparator {
            get {
                return ResourceManager.GetString("SeparationSettingsView_FirstPageSeparator", resourceCulture);
            }
        }
        
        public static string SeparationSettingsView_FirstPageSeparator_ToolTip {
            get {
                return ResourceManager.GetString("SeparationSettingsView_FirstPageSeparator_ToolTip", resourceCulture);
            }
        }
        
        public static string SeparationSettingsView_Locator {
            get {
                return ResourceManager.GetString("SeparationSettingsView_Locator", resourceCulture);
            }
        }
        
        public static string SeparationSettingsView_LocatorType {
            get {
                return ResourceManager.GetString("SeparationSettingsView_LocatorType", resourceCulture);
            }
        }
        
        public static string SeparationSettingsView_PagesIndices {
            get {
                return ResourceManager.GetString("SeparationSettingsView_PagesIndices", resourceCulture);
            }
        }
        
        public static string SeparationSettingsView_PagesIndices_ToolTip {
            get {
                return ResourceManager.GetString("SeparationSettingsView_PagesIndices_ToolTip", resourceCulture);
            }
        }
        
        public static string SeparationSettingsView_PagesToRemove {
            get {
                return ResourceManager.GetString("SeparationSettingsView_PagesToRemove", resourceCulture);
            }
        }
        
        public static string SeparationSettingsView_PagesToRemove_ToolTip {
            get {
                return ResourceManager.GetString("SeparationSettingsView_PagesToRemove_ToolTip", resourceCulture);
            }
        }
        
        public static string SeparationSettingsView_Position {
            get {
                return ResourceManager.GetString("SeparationSettingsView_Position", resourceCulture);
            }
        }
        
        public static string SeparationSettingsView_Position_ToolTip {
            get {
                return ResourceManager.GetString("SeparationSettingsView_Position_ToolTip", resourceCulture);
            }
        }
        
        public static string SeparationSettingsView_SeparateOn {
            get {
                return ResourceManager.GetString("SeparationSettingsView_SeparateOn", resourceCulture);
            }
        }
        
        public static string SeparationSettingsView_SeparateOn_ToolTip {
            get {
                return ResourceManager.GetString("SeparationSettingsView_SeparateOn_ToolTip", resourceCulture);
            }
        }
        
        public static string SeparationSettingsView_SeparationType {
            get {
                return ResourceManager.GetString("SeparationSettingsView_SeparationType", resourceCulture);
            }
        }
        
        public static string SeparationSettingsView_Step {
            get {
                return ResourceManager.GetString("SeparationSettingsView_Step", resourceCulture);
            }
        }
        
        public static string SeparationSettingsView_Step_ToolTip {
            get {
                return ResourceManager.GetString("SeparationSettingsView_Step_ToolTip", resourceCulture);
            }
        }
        
        public static string SeparationSettingsView_Title {
            get {
                return ResourceManager.GetString("SeparationSettingsView_Title", resourceCulture);
            }
        }
        
        public static string SeparatorSheets_BarcodeValue {
            get {
                return ResourceManager.GetString("SeparatorSheets_BarcodeValue", resourceCulture);
            }
        }
        
        public static string SeparatorSheets_BarcodeValue_ToolTip {
            get {
                return ResourceManager.GetString("SeparatorSheets_BarcodeValue_ToolTip", resourceCulture);
            }
        }
        
        public static string SeparatorSheets_DocumentType {
            get {
                return ResourceManager.GetString("SeparatorSheets_DocumentType", resourceCulture);
            }
        }
        
        public static string SeparatorSheets_DocumentType_ToolTip {
            get {
                return ResourceManager.GetString("SeparatorSheets_DocumentType_ToolTip", resourceCulture);
            }
        }
        
        public static string SeparatorSheets_Generate {
            get {
                return ResourceManager.GetString("SeparatorSheets_Generate", resourceCulture);
            }
        }
        
        public static string SeparatorSheets_GenerateSeparatorSheet {
            get {
                return ResourceManager.GetString("SeparatorSheets_GenerateSeparatorSheet", resourceCulture);
            }
        }
        
        public static string SeparatorSheets_OpenFolder {
            get {
                return ResourceManager.GetString("SeparatorSheets_OpenFolder", resourceCulture);
            }
        }
        
        public static string SeparatorSheets_SeparatorFileExists {
            get {
                return ResourceManager.GetString("SeparatorSheets_SeparatorFileExists", resourceCulture);
            }
        }
        
        public static string SeparatorSheets_Settings {
            get {
                return ResourceManager.GetString("SeparatorSheets_Settings", resourceCulture);
            }
        }
        
        public static string SeparatorSheets_Title {
            get {
                return ResourceManager.GetString("SeparatorSheets_Title", resourceCulture);
            }
        }
        
        public static string ServiceSchedulingDialog_Title {
            get {
                return ResourceManager.GetString("ServiceSchedulingDialog_Title", resourceCulture);
            }
        }
        
        public static string ServiceServerView_AddService {
            get {
                return ResourceManager.GetString("ServiceServerView_AddService", resourceCulture);
            }
        }
    }
}
