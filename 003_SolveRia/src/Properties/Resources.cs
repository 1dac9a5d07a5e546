namespace SolveRia.Properties {
    public partial class Resources {
        
        /// <summary>
        /// Each property re-reads its value through ResourceManager.GetString on every get and
        /// holds no copy of its own. A change of resourceCulture or of the UI culture is therefore
        /// seen on the next read, and callers that need a stable value should read it once. The key
        /// passed in is the exact property name. Lookups are case-sensitive unless
        /// ResourceManager.IgnoreCase is set, so renaming the property without renaming the
        /// resource entry, or the other way round, makes the lookup miss. On a miss GetString
        /// returns null rather than throwing.
        /// </summary>
        public static string CustomAnnotationView_SeparatorFile {
            get {
                // When resourceCulture is null, GetString uses the current UI culture of the
                // calling thread. If the entry is absent for that culture, it falls back through
                // parent cultures to the neutral resources, and returns null only if none of them
                // holds the key.
                return ResourceManager.GetString("CustomAnnotationView_SeparatorFile", resourceCulture);
            }
        }
        
        /// <summary>
        /// The three DatabaseLocator_DatabaseField keys are separate entries. Each can be
        /// translated or removed on its own, and a missing one yields null for that property only.
        /// </summary>
        public static string DatabaseLocator_DatabaseFieldMappingMissing {
            get {
                return ResourceManager.GetString("DatabaseLocator_DatabaseFieldMappingMissing", resourceCulture);
            }
        }
        
        public static string DatabaseLocator_DatabaseFieldMismatch {
            get {
                return ResourceManager.GetString("DatabaseLocator_DatabaseFieldMismatch", resourceCulture);
            }
        }
        
        /// <summary>
        /// The _Title suffix marks a separate entry from the key without it. The two are looked up
        /// independently, so one can exist in a culture while the other falls back to the neutral
        /// resources.
        /// </summary>
        public static string DatabaseLocator_DatabaseFieldMismatch_Title {
            get {
                return ResourceManager.GetString("DatabaseLocator_DatabaseFieldMismatch_Title", resourceCulture);
            }
        }
        
        public static string DatabaseLocator_DatabaseFieldMissing {
            get {
                return ResourceManager.GetString("DatabaseLocator_DatabaseFieldMissing", resourceCulture);
            }
        }
        
        /// <summary>
        /// Keys sharing the Databases_ prefix are only grouped by name. Nothing here ties them
        /// together, and each resolves on its own.
        /// </summary>
        public static string Databases_Dictionaries {
            get {
                return ResourceManager.GetString("Databases_Dictionaries", resourceCulture);
            }
        }
        
        public static string Databases_LocalDatabases {
            get {
                return ResourceManager.GetString("Databases_LocalDatabases", resourceCulture);
            }
        }
        
        public static string Databases_RelationalDatabases {
            get {
                return ResourceManager.GetString("Databases_RelationalDatabases", resourceCulture);
            }
        }
        
        /// <summary>
        /// The numbered suffixes Text1 and Text2 are part of the key string. Renumbering them
        /// changes which entry is read, so any binding that names these properties must be updated
        /// with them.
        /// </summary>
        public static string DatabasesView_Grid_Text1 {
            get {
                return ResourceManager.GetString("DatabasesView_Grid_Text1", resourceCulture);
            }
        }
        
        public static string DatabasesView_Grid_Text2 {
            get {
                return ResourceManager.GetString("DatabasesView_Grid_Text2", resourceCulture);
            }
        }
        
        public static string DbOracle_ConnectionSettings_Title {
            get {
                return ResourceManager.GetString("DbOracle_ConnectionSettings_Title", resourceCulture);
            }
        }
        
        public static string DbOracle_ConnectionString {
            get {
                return ResourceManager.GetString("DbOracle_ConnectionString", resourceCulture);
            }
        }
        
        public static string DbOracle_ConnectionString_Title {
            get {
                return ResourceManager.GetString("DbOracle_ConnectionString_Title", resourceCulture);
            }
        }
        
        public static string DbOracle_ConnectionType {
            get {
                return ResourceManager.GetString("DbOracle_ConnectionType", resourceCulture);
            }
        }
        
        public static string DbOracle_DataSource {
            get {
                return ResourceManager.GetString("DbOracle_DataSource", resourceCulture);
            }
        }
        
        public static string DbOracle_OracleAuthentication {
            get {
                return ResourceManager.GetString("DbOracle_OracleAuthentication", resourceCulture);
            }
        }
        
        public static string DbOracle_Prefix {
            get {
                return ResourceManager.GetString("DbOracle_Prefix", resourceCulture);
            }
        }
        
        /// <summary>
        /// This key and the three that follow start with "DBOracle" while their neighbours start
        /// with "DbOracle". The lookup matches case exactly, so the resource entries must keep the
        /// same casing as the strings here.
        /// </summary>
        public static string DBOracle_Preview {
            get {
                return ResourceManager.GetString("DBOracle_Preview", resourceCulture);
            }
        }
        
        /// <summary>
        /// A _ToolTip key is a separate entry from its base key. If it is missing, GetString
        /// returns null for the tooltip even when the base text resolves.
        /// </summary>
        public static string DBOracle_Preview_ToolTip {
            get {
                return ResourceManager.GetString("DBOracle_Preview_ToolTip", resourceCulture);
            }
        }
        
        public static string DbOracle_Schema {
            get {
                return ResourceManager.GetString("DbOracle_Schema", resourceCulture);
            }
        }
        
        /// <summary>
        /// DBOracle_Table and DBOracle_Tables are distinct keys that differ only by the trailing
        /// letter. Each must exist on its own in the resource file.
        /// </summary>
        public static string DBOracle_Table {
            get {
                return ResourceManager.GetString("DBOracle_Table", resourceCulture);
            }
        }
        
        public static string DBOracle_Table_ToolTip {
            get {
                return ResourceManager.GetString("DBOracle_Table_ToolTip", resourceCulture);
            }
        }
        
        public static string DBOracle_Tables {
            get {
                return ResourceManager.GetString("DBOracle_Tables", resourceCulture);
            }
        }
        
        /// <summary>
        /// This entry and DbOracle_TnsSettings_Title are independent lookups under the same name
        /// prefix.
        /// </summary>
        public static string DbOracle_TnsSettings_InUse {
            get {
                return ResourceManager.GetString("DbOracle_TnsSettings_InUse", resourceCulture);
            }
        }
        
        public static string DbOracle_TnsSettings_Title {
            get {
                return ResourceManager.GetString("DbOracle_TnsSettings_Title", resourceCulture);
            }
        }
        
        public static string DbOracle_UserId {
            get {
                return ResourceManager.GetString("DbOracle_UserId", resourceCulture);
            }
        }
        
        public static string DbOracle_WindowsAuthentication {
            get {
                return ResourceManager.GetString("DbOracle_WindowsAuthentication", resourceCulture);
            }
        }
        
        /// <summary>
        /// This is the only DbSql_ key in this class. Its casing follows the DbOracle_ keys, and
        /// the lookup requires an exact match.
        /// </summary>
        public static string DbSql_ConnectionSettings_Title {
            get {
                return ResourceManager.GetString("DbSql_ConnectionSettings_Title", resourceCulture);
            }
        }
        
        /// <summary>
        /// Department is a bare key with no view prefix. Any entry named exactly "Department" in
        /// the resources is what this returns.
        /// </summary>
        public static string Department {
            get {
                return ResourceManager.GetString("Department", resourceCulture);
            }
        }
        
        public static string Department_ToolTip {
            get {
                return ResourceManager.GetString("Department_ToolTip", resourceCulture);
            }
        }
        
        /// <summary>
        /// The DesignLookupFieldMappingView grid keys run from Text1 to Text3, each with a paired
        /// _ToolTip key. That makes six entries that must all exist for every column header and
        /// tooltip to resolve.
        /// </summary>
        public static string DesignLookupFieldMappingView_Grid_Text1 {
            get {
                return ResourceManager.GetString("DesignLookupFieldMappingView_Grid_Text1", resourceCulture);
            }
        }
        
        public static string DesignLookupFieldMappingView_Grid_Text1_ToolTip {
            get {
                return ResourceManager.GetString("DesignLookupFieldMappingView_Grid_Text1_ToolTip", resourceCulture);
            }
        }
        
        public static string DesignLookupFieldMappingView_Grid_Text2 {
            get {
                return ResourceManager.GetString("DesignLookupFieldMappingView_Grid_Text2", resourceCulture);
            }
        }
        
        public static string DesignLookupFieldMappingView_Grid_Text2_ToolTip {
            get {
                return ResourceManager.GetString("DesignLookupFieldMappingView_Grid_Text2_ToolTip", resourceCulture);
            }
        }
        
        public static string DesignLookupFieldMappingView_Grid_Text3 {
            get {
                return ResourceManager.GetString("DesignLookupFieldMappingView_Grid_Text3", resourceCulture);
            }
        }
        
        public static string DesignLookupFieldMappingView_Grid_Text3_ToolTip {
            get {
                return ResourceManager.GetString("DesignLookupFieldMappingView_Grid_Text3_ToolTip", resourceCulture);
            }
        }
        
        public static string DesignLookupFieldMappingView_OK {
            get {
                return ResourceManager.GetString("DesignLookupFieldMappingView_OK", resourceCulture);
            }
        }
        
        public static string DesignLookupFieldMappingView_Title {
            get {
                return ResourceManager.GetString("DesignLookupFieldMappingView_Title", resourceCulture);
            }
        }
        
        /// <summary>
        /// The DesignLookupFieldVisibilityView keys mirror the mapping view's Text1 to Text3 and
        /// _ToolTip layout. They are still separate entries, so translating one view does not cover
        /// the other.
        /// </summary>
        public static string DesignLookupFieldVisibilityView_Grid_Text1 {
            get {
                return ResourceManager.GetString("DesignLookupFieldVisibilityView_Grid_Text1", resourceCulture);
            }
        }
        
        public static string DesignLookupFieldVisibilityView_Grid_Text1_ToolTip {
            get {
                return ResourceManager.GetString("DesignLookupFieldVisibilityView_Grid_Text1_ToolTip", resourceCulture);
            }
        }
        
        public static string DesignLookupFieldVisibilityView_Grid_Text2 {
            get {
                return ResourceManager.GetString("DesignLookupFieldVisibilityView_Grid_Text2", resourceCulture);
            }
        }
        
        public static string DesignLookupFieldVisibilityView_Grid_Text2_ToolTip {
            get {
                return ResourceManager.GetString("DesignLookupFieldVisibilityView_Grid_Text2_ToolTip", resourceCulture);
            }
        }
        
        public static string DesignLookupFieldVisibilityView_Grid_Text3 {
            get {
                return ResourceManager.GetString("DesignLookupFieldVisibilityView_Grid_Text3", resourceCulture);
            }
        }
        
        public static string DesignLookupFieldVisibilityView_Grid_Text3_ToolTip {
            get {
                return ResourceManager.GetString("DesignLookupFieldVisibilityView_Grid_Text3_ToolTip", resourceCulture);
            }
        }
        
        public static string DesignLookupFieldVisibilityView_OK {
            get {
                return ResourceManager.GetString("DesignLookupFieldVisibilityView_OK", resourceCulture);
            }
        }
        
        public static string DesignLookupFieldVisibilityView_Title {
            get {
                return ResourceManager.GetString("DesignLookupFieldVisibilityView_Title", resourceCulture);
            }
        }
        
        /// <summary>
        /// DesignTableField_DisplayName has no _ToolTip partner in this class, while
        /// DesignTableField_DisplayType has one.
        /// </summary>
        public static string DesignTableField_DisplayName {
            get {
                return ResourceManager.GetString("DesignTableField_DisplayName", resourceCulture);
            }
        }
        
        public static string DesignTableField_DisplayType {
            get {
                return ResourceManager.GetString("DesignTableField_DisplayType", resourceCulture);
            }
        }
        
        public static string DesignTableField_DisplayType_ToolTip {
            get {
                return ResourceManager.GetString("DesignTableField_DisplayType_ToolTip", resourceCulture);
            }
        }
        
        /// <summary>
        /// Only the _ToolTip form of LargestWidth is looked up here. No base
        /// DesignTableField_LargestWidth key is read by this class.
        /// </summary>
        public static string DesignTableField_LargestWidth_ToolTip {
            get {
                return ResourceManager.GetString("DesignTableField_LargestWidth_ToolTip", resourceCulture);
            }
        }
        
        public static string DesignTableField_ReadOnly {
            get {
                return ResourceManager.GetString("DesignTableField_ReadOnly", resourceCulture);
            }
        }
        
        /// <summary>
        /// As with LargestWidth, only the tooltip entry for RemainingWidth is read through this
        /// class.
        /// </summary>
        public static string DesignTableField_RemainingWidth_ToolTip {
            get {
                return ResourceManager.GetString("DesignTableField_RemainingWidth_ToolTip", resourceCulture);
            }
        }
        
        public static string DesignTableField_Title {
            get {
                return ResourceManager.GetString("DesignTableField_Title", resourceCulture);
            }
        }
        
        public static string DesignTableField_Visible {
            get {
                return ResourceManager.GetString("DesignTableField_Visible", resourceCulture);
            }
        }
        
        /// <summary>
        /// The Dictionary_ keys are each looked up under their full name. A shared prefix does not
        /// make them fall back to one another.
        /// </summary>
        public static string Dictionary_ColumnSelection {
            get {
                return ResourceManager.GetString("Dictionary_ColumnSelection", resourceCulture);
            }
        }
        
        public static string Dictionary_ContentType {
            get {
                return ResourceManager.GetString("Dictionary_ContentType", resourceCulture);
            }
        }
        
        public static string Dictionary_ContentType_ToolTip {
            get {
                return ResourceManager.GetString("Dictionary_ContentType_ToolTip", resourceCulture);
            }
        }
        
        public static string Dictionary_Delimiter {
            get {
                return ResourceManager.GetString("Dictionary_Delimiter", resourceCulture);
            }
        }
        
        public static string Dictionary_Description {
            get {
                return ResourceManager.GetString("Dictionary_Description", resourceCulture);
            }
        }
        
        public static string Dictionary_Edit {
            get {
                return ResourceManager.GetString("Dictionary_Edit", resourceCulture);
            }
        }
        
        public static string Dictionary_FirstLineLabel {
            get {
                return ResourceManager.GetString("Dictionary_FirstLineLabel", resourceCulture);
            }
        }
        
        public static string Dictionary_FuzzySearch {
            get {
                return ResourceManager.GetString("Dictionary_FuzzySearch", resourceCulture);
            }
        }
        
        public static string Dictionary_FuzzySearch_ToolTip {
            get {
                return ResourceManager.GetString("Dictionary_FuzzySearch_ToolTip", resourceCulture);
            }
        }
        
        public static string Dictionary_IgnoreCase {
            get {
                return ResourceManager.GetString("Dictionary_IgnoreCase", resourceCulture);
            }
        }
        
        public static string Dictionary_IgnoreCharacters {
            get {
                return ResourceManager.GetString("Dictionary_IgnoreCharacters", resourceCulture);
            }
        }
        
        public static string Dictionary_IgnoreSpaces {
            get {
                return ResourceManager.GetString("Dictionary_IgnoreSpaces", resourceCulture);
            }
        }
        
        public static string Dictionary_Path {
            get {
                return ResourceManager.GetString("Dictionary_Path", resourceCulture);
            }
        }
        
        public static string Dictionary_Path_ToolTip {
            get {
                return ResourceManager.GetString("Dictionary_Path_ToolTip", resourceCulture);
            }
        }
        
        public static string Dictionary_Replace {
            get {
                return ResourceManager.GetString("Dictionary_Replace", resourceCulture);
            }
        }
        
        public static string Dictionary_Replace_ToolTip {
            get {
                return ResourceManager.GetString("Dictionary_Replace_ToolTip", resourceCulture);
            }
        }
        
        public static string Dictionary_SelectedColumns {
            get {
                return ResourceManager.GetString("Dictionary_SelectedColumns", resourceCulture);
            }
        }
        
        public static string Dictionary_SelectedColumns_ToolTip {
            get {
                return ResourceManager.GetString("Dictionary_SelectedColumns_ToolTip", resourceCulture);
            }
        }
        
        /// <summary>
        /// The key spells "UniqueID" with both letters capitalised, and the resource entry must
        /// match that casing.
        /// </summary>
        public static string Dictionary_UniqueIDColumn {
            get {
                return ResourceManager.GetString("Dictionary_UniqueIDColumn", resourceCulture);
            }
        }
        
        public static string Dictionary_UniqueIDColumn_ToolTip {
            get {
                return ResourceManager.GetString("Dictionary_UniqueIDColumn_ToolTip", resourceCulture);
            }
        }
        
        /// <summary>
        /// DocumentTypesView_Assigned and DocumentTypesView_Available are separate entries, each
        /// resolved through the same culture fallback.
        /// </summary>
        public static string DocumentTypesView_Assigned {
            get {
                return ResourceManager.GetString("DocumentTypesView_Assigned", resourceCulture);
            }
        }
        
        public static string DocumentTypesView_Available {
            get {
                return ResourceManager.GetString("DocumentTypesView_Available", resourceCulture);
            }
        }
        
        public static string DocumentTypesView_EnableDocumentTypes {
            get {
                return ResourceManager.GetString("DocumentTypesView_EnableDocumentTypes", resourceCulture);
            }
        }
        
        public static string DocumentTypesView_EnableDocumentTypes_ToolTip {
            get {
                return ResourceManager.GetString("DocumentTypesView_EnableDocumentTypes_ToolTip", resourceCulture);
            }
        }
        
        public static string DocumentTypesView_Title {
            get {
                return ResourceManager.GetString("DocumentTypesView_Title", resourceCulture);
            }
        }
        
        /// <summary>
        /// Every DocumentViewerImageView key below except _Title is a _ToolTip key. No base label
        /// key is read for these buttons.
        /// </summary>
        public static string DocumentViewerImageView_FitToPage_ToolTip {
            get {
                return ResourceManager.GetString("DocumentViewerImageView_FitToPage_ToolTip", resourceCulture);
            }
        }
        
        public static string DocumentViewerImageView_NextPage_ToolTip {
            get {
                return ResourceManager.GetString("DocumentViewerImageView_NextPage_ToolTip", resourceCulture);
            }
        }
        
        public static string DocumentViewerImageView_PreviousPage_ToolTip {
            get {
                return ResourceManager.GetString("DocumentViewerImageView_PreviousPage_ToolTip", resourceCulture);
            }
        }
        
        public static string DocumentViewerImageView_ShowImage_ToolTip {
            get {
                return ResourceManager.GetString("DocumentViewerImageView_ShowImage_ToolTip", resourceCulture);
            }
        }
        
        public static string DocumentViewerImageView_ShowText_ToolTip {
            get {
                return ResourceManager.GetString("DocumentViewerImageView_ShowText_ToolTip", resourceCulture);
            }
        }
        
        public static string DocumentViewerImageView_Title {
            get {
                return ResourceManager.GetString("DocumentViewerImageView_Title", resourceCulture);
            }
        }
        
        public static string DocumentViewerImageView_ZoomIn_ToolTip {
            get {
                return ResourceManager.GetString("DocumentViewerImageView_ZoomIn_ToolTip", resourceCulture);
            }
        }
        
        public static string DocumentViewerImageView_ZoomOut_ToolTip {
            get {
                return ResourceManager.GetString("DocumentViewerImageView_ZoomOut_ToolTip", resourceCulture);
            }
        }
        
        /// <summary>
        /// The ExchangeOutView_ConnectionSettings keys are distinct from the
        /// ExchangeView_ConnectionSettings keys that follow. Both sets have Domain, HostName and
        /// ProxyServer entries that are looked up independently.
        /// </summary>
        public static string ExchangeOutView_ConnectionSettings_Domain {
            get {
                return ResourceManager.GetString("ExchangeOutView_ConnectionSettings_Domain", resourceCulture);
            }
        }
        
        public static string ExchangeOutView_ConnectionSettings_From {
            get {
                return ResourceManager.GetString("ExchangeOutView_ConnectionSettings_From", resourceCulture);
            }
        }
        
        public static string ExchangeOutView_ConnectionSettings_From_ToolTip {
            get {
                return ResourceManager.GetString("ExchangeOutView_ConnectionSettings_From_ToolTip", resourceCulture);
            }
        }
        
        public static string ExchangeOutView_ConnectionSettings_HostName {
            get {
                return ResourceManager.GetString("ExchangeOutView_ConnectionSettings_HostName", resourceCulture);
            }
        }
        
        public static string ExchangeOutView_ConnectionSettings_HostName_ToolTip {
            get {
                return ResourceManager.GetString("ExchangeOutView_ConnectionSettings_HostName_ToolTip", resourceCulture);
            }
        }
        
        public static string ExchangeOutView_ConnectionSettings_Password {
            get {
                return ResourceManager.GetString("ExchangeOutView_ConnectionSettings_Password", resourceCulture);
            }
        }
        
        /// <summary>
        /// ProxyPort exists only under ExchangeOutView in this class. ExchangeView reads
        /// ProxyServer but has no ProxyPort key here.
        /// </summary>
        public static string ExchangeOutView_ConnectionSettings_ProxyPort {
            get {
                return ResourceManager.GetString("ExchangeOutView_ConnectionSettings_ProxyPort", resourceCulture);
            }
        }
        
        public static string ExchangeOutView_ConnectionSettings_ProxyServer {
            get {
                return ResourceManager.GetString("ExchangeOutView_ConnectionSettings_ProxyServer", resourceCulture);
            }
        }
        
        public static string ExchangeOutView_ConnectionSettings_Title {
            get {
                return ResourceManager.GetString("ExchangeOutView_ConnectionSettings_Title", resourceCulture);
            }
        }
        
        public static string ExchangeOutView_ConnectionSettings_UserName {
            get {
                return ResourceManager.GetString("ExchangeOutView_ConnectionSettings_UserName", resourceCulture);
            }
        }
        
        public static string ExchangeOutView_ConnectionSettings_UserName_ToolTip {
            get {
                return ResourceManager.GetString("ExchangeOutView_ConnectionSettings_UserName_ToolTip", resourceCulture);
            }
        }
        
        public static string ExchangeView_AttachmentTypes {
            get {
                return ResourceManager.GetString("ExchangeView_AttachmentTypes", resourceCulture);
            }
        }
        
        public static string ExchangeView_AttachmentTypes_ToolTip {
            get {
                return ResourceManager.GetString("ExchangeView_AttachmentTypes_ToolTip", resourceCulture);
            }
        }
        
        public static string ExchangeView_ConnectionSettings_Domain {
            get {
                return ResourceManager.GetString("ExchangeView_ConnectionSettings_Domain", resourceCulture);
            }
        }
        
        public static string ExchangeView_ConnectionSettings_HostName {
            get {
                return ResourceManager.GetString("ExchangeView_ConnectionSettings_HostName", resourceCulture);
            }
        }
        
        public static string ExchangeView_ConnectionSettings_HostName_ToolTip {
            get {
                return ResourceManager.GetString("ExchangeView_ConnectionSettings_HostName_ToolTip", resourceCulture);
            }
        }
        
        public static string ExchangeView_ConnectionSettings_ImportRecursively {
            get {
                return ResourceManager.GetString("ExchangeView_ConnectionSettings_ImportRecursively", resourceCulture);
            }
        }
        
        public static string ExchangeView_ConnectionSettings_ImportRecursively_ToolTip {
            get {
                return ResourceManager.GetString("ExchangeView_ConnectionSettings_ImportRecursively_ToolTip", resourceCulture);
            }
        }
        
        public static string ExchangeView_ConnectionSettings_ImportUnreadMessagesOnly {
            get {
                return ResourceManager.GetString("ExchangeView_ConnectionSettings_ImportUnreadMessagesOnly", resourceCulture);
            }
        }
        
        public static string ExchangeView_ConnectionSettings_ImportUnreadMessagesOnly_ToolTip {
            get {
                return ResourceManager.GetString("ExchangeView_ConnectionSettings_ImportUnreadMessagesOnly_ToolTip", resourceCulture);
            }
        }
        
        public static string ExchangeView_ConnectionSettings_ProxyServer {
            get {
                return ResourceManager.GetString("ExchangeView_ConnectionSettings_ProxyServer", resourceCulture);
            }
        }
        
        public static string ExchangeView_ConnectionSettings_Title {
            get {
                return ResourceManager.GetString("ExchangeView_ConnectionSettings_Title", resourceCulture);
            }
        }
        
        public static string ExchangeView_DontReprocessPreviousIgnored {
            get {
                return ResourceManager.GetString("ExchangeView_DontReprocessPreviousIgnored", resourceCulture);
            }
        }
        
        public static string ExchangeView_DontReprocessPreviousIgnored_ToolTip {
            get {
                return ResourceManager.GetString("ExchangeView_DontReprocessPreviousIgnored_ToolTip", resourceCulture);
            }
        }
        
        /// <summary>
        /// The key contains "TLS1_2" with an underscore, because the property name and key string
        /// must be the same identifier.
        /// </summary>
        public static string ExchangeView_EnableTLS1_2 {
            get {
                return ResourceManager.GetString("ExchangeView_EnableTLS1_2", resourceCulture);
            }
        }
        
        public static string ExchangeView_EnableTLS1_2_ToolTip {
            get {
                return ResourceManager.GetString("ExchangeView_EnableTLS1_2_ToolTip", resourceCulture);
            }
        }
        
        public static string ExchangeView_LoadAllFolders {
            get {
                return ResourceManager.GetString("ExchangeView_LoadAllFolders", resourceCulture);
            }
        }
        
        public static string ExchangeView_LoadAllFolders_ToolTip {
            get {
                return ResourceManager.GetString("ExchangeView_LoadAllFolders_ToolTip", resourceCulture);
            }
        }
        
        public static string ExtractionSettingsView_EditExtractionScript {
            get {
                return ResourceManager.GetString("ExtractionSettingsView_EditExtractionScript", resourceCulture);
            }
        }
        
        public static string ExtractionSettingsView_EditExtractionScript_ToolTip {
            get {
                return ResourceManager.GetString("ExtractionSettingsView_EditExtractionScript_ToolTip", resourceCulture);
            }
        }
        
        public static string ExtractionSettingsView_InheritFromParent {
            get {
                return ResourceManager.GetString("ExtractionSettingsView_InheritFromParent", resourceCulture);
            }
        }
        
        public static string ExtractionSettingsView_InheritFromParent_ToolTip {
            get {
                return ResourceManager.GetString("ExtractionSettingsView_InheritFromParent_ToolTip", resourceCulture);
            }
        }
        
        /// <summary>
        /// The ExtractionSettingsView text keys are numbered Text1 to Text11 and Text14 to Text19.
        /// No Text12 or Text13 property exists here, so reading those names would need new
        /// properties and matching entries.
        /// </summary>
        public static string ExtractionSettingsView_Text1 {
            get {
                return ResourceManager.GetString("ExtractionSettingsView_Text1", resourceCulture);
            }
        }
        
        /// <summary>
        /// Text10 sorts before Text2 in this class because ordering is by string, not by number.
        /// The key strings themselves are unaffected.
        /// </summary>
        public static string ExtractionSettingsView_Text10 {
            get {
                return ResourceManager.GetString("ExtractionSettingsView_Text10", resourceCulture);
            }
        }
        
        public static string ExtractionSettingsView_Text10_ToolTip {
            get {
                return ResourceManager.GetString("ExtractionSettingsView_Text10_ToolTip", resourceCulture);
            }
        }
        
        public static string ExtractionSettingsView_Text11 {
            get {
                return ResourceManager.GetString("ExtractionSettingsView_Text11", resourceCulture);
            }
        }
        
        public static string ExtractionSettingsView_Text11_ToolTip {
            get {
                return ResourceManager.GetString("ExtractionSettingsView_Text11_ToolTip", resourceCulture);
            }
        }
        
        public static string ExtractionSettingsView_Text14 {
            get {
                return ResourceManager.GetString("ExtractionSettingsView_Text14", resourceCulture);
            }
        }
        
        public static string ExtractionSettingsView_Text14_ToolTip {
            get {
                return ResourceManager.GetString("ExtractionSettingsView_Text14_ToolTip", resourceCulture);
            }
        }
        
        public static string ExtractionSettingsView_Text15 {
            get {
                return ResourceManager.GetString("ExtractionSettingsView_Text15", resourceCulture);
            }
        }
        
        public static string ExtractionSettingsView_Text15_ToolTip {
            get {
                return ResourceManager.GetString("ExtractionSettingsView_Text15_ToolTip", resourceCulture);
            }
        }
        
        public static string ExtractionSettingsView_Text16 {
            get {
                return ResourceManager.GetString("ExtractionSettingsView_Text16", resourceCulture);
            }
        }
        
        public static string ExtractionSettingsView_Text16_ToolTip {
            get {
                return ResourceManager.GetString("ExtractionSettingsView_Text16_ToolTip", resourceCulture);
            }
        }
        
        public static string ExtractionSettingsView_Text17 {
            get {
                return ResourceManager.GetString("ExtractionSettingsView_Text17", resourceCulture);
            }
        }
        
        public static string ExtractionSettingsView_Text17_ToolTip {
            get {
                return ResourceManager.GetString("ExtractionSettingsView_Text17_ToolTip", resourceCulture);
            }
        }
        
        public static string ExtractionSettingsView_Text18 {
            get {
                return ResourceManager.GetString("ExtractionSettingsView_Text18", resourceCulture);
            }
        }
        
        public static string ExtractionSettingsView_Text18_ToolTip {
            get {
                return ResourceManager.GetString("ExtractionSettingsView_Text18_ToolTip", resourceCulture);
            }
        }
        
        public static string ExtractionSettingsView_Text19 {
            get {
                return ResourceManager.GetString("ExtractionSettingsView_Text19", resourceCulture);
            }
        }
        
        public static string ExtractionSettingsView_Text19_ToolTip {
            get {
                return ResourceManager.GetString("ExtractionSettingsView_Text19_ToolTip", resourceCulture);
            }
        }
        
        /// <summary>
        /// ExtractionSettingsView_Text2 has no _ToolTip partner, and neither does Text1.
        /// </summary>
        public static string ExtractionSettingsView_Text2 {
            get {
                return ResourceManager.GetString("ExtractionSettingsView_Text2", resourceCulture);
            }
        }
        
        public static string ExtractionSettingsView_Text3 {
            get {
                return ResourceManager.GetString("ExtractionSettingsView_Text3", resourceCulture);
            }
        }
        
        public static string ExtractionSettingsView_Text3_ToolTip {
            get {
                return ResourceManager.GetString("ExtractionSettingsView_Text3_ToolTip", resourceCulture);
            }
        }
        
        public static string ExtractionSettingsView_Text4 {
            get {
                return ResourceManager.GetString("ExtractionSettingsView_Text4", resourceCulture);
            }
        }
        
        public static string ExtractionSettingsView_Text4_ToolTip {
            get {
                return ResourceManager.GetString("ExtractionSettingsView_Text4_ToolTip", resourceCulture);
            }
        }
        
        public static string ExtractionSettingsView_Text5 {
            get {
                return ResourceManager.GetString("ExtractionSettingsView_Text5", resourceCulture);
            }
        }
        
        public static string ExtractionSettingsView_Text5_ToolTip {
            get {
                return ResourceManager.GetString("ExtractionSettingsView_Text5_ToolTip", resourceCulture);
            }
        }
        
        public static string ExtractionSettingsView_Text6 {
            get {
                return ResourceManager.GetString("ExtractionSettingsView_Text6", resourceCulture);
            }
        }
        
        public static string ExtractionSettingsView_Text6_ToolTip {
            get {
                return ResourceManager.GetString("ExtractionSettingsView_Text6_ToolTip", resourceCulture);
            }
        }
        
        public static string ExtractionSettingsView_Text7 {
            get {
                return ResourceManager.GetString("ExtractionSettingsView_Text7", resourceCulture);
            }
        }
        
        public static string ExtractionSettingsView_Text7_ToolTip {
            get {
                return ResourceManager.GetString("ExtractionSettingsView_Text7_ToolTip", resourceCulture);
            }
        }
        
        public static string ExtractionSettingsView_Text8 {
            get {
                return ResourceManager.GetString("ExtractionSettingsView_Text8", resourceCulture);
            }
        }
        
        public static string ExtractionSettingsView_Text8_ToolTip {
            get {
                return ResourceManager.GetString("ExtractionSettingsView_Text8_ToolTip", resourceCulture);
            }
        }
        
        public static string ExtractionSettingsView_Text9 {
            get {
                return ResourceManager.GetString("ExtractionSettingsView_Text9", resourceCulture);
            }
        }
        
        public static string ExtractionSettingsView_Text9_ToolTip {
            get {
                return ResourceManager.GetString("ExtractionSettingsView_Text9_ToolTip", resourceCulture);
            }
        }
        
        public static string ExtractionSettingsView_Title {
            get {
                return ResourceManager.GetString("ExtractionSettingsView_Title", resourceCulture);
            }
        }
        
        /// <summary>
        /// This key is the view name followed directly by _ToolTip, with no member name between
        /// them. It is a separate entry from ExtractionSettingsView_Title.
        /// </summary>
        public static string ExtractionSettingsView_ToolTip {
            get {
                return ResourceManager.GetString("ExtractionSettingsView_ToolTip", resourceCulture);
            }
        }
        
        /// <summary>
        /// FieldAdd_ToolTip has no base FieldAdd key in this class.
        /// </summary>
        public static string FieldAdd_ToolTip {
            get {
                return ResourceManager.GetString("FieldAdd_ToolTip", resourceCulture);
            }
        }
        
        /// <summary>
        /// The digit 3 is part of the key name. Resource names must match it exactly.
        /// </summary>
        public static string FieldFormatterAmount_Allow3Decimals {
            get {
                return ResourceManager.GetString("FieldFormatterAmount_Allow3Decimals", resourceCulture);
            }
        }
        
        public static string FieldFormatterAmount_Allow3Decimals_ToolTip {
            get {
                return ResourceManager.GetString("FieldFormatterAmount_Allow3Decimals_ToolTip", resourceCulture);
            }
        }
        
        public static string FieldFormatterAmount_AllowNegative {
            get {
                return ResourceManager.GetString("FieldFormatterAmount_AllowNegative", resourceCulture);
            }
        }
        
        public static string FieldFormatterAmount_AllowNegative_ToolTip {
            get {
                return ResourceManager.GetString("FieldFormatterAmount_AllowNegative_ToolTip", resourceCulture);
            }
        }
        
        public static string FieldFormatterAmount_DecimalSeparator {
            get {
                return ResourceManager.GetString("FieldFormatterAmount_DecimalSeparator", resourceCulture);
            }
        }
        
        public static string FieldFormatterAmount_DecimalSeparator_ToolTip {
            get {
                return ResourceManager.GetString("FieldFormatterAmount_DecimalSeparator_ToolTip", resourceCulture);
            }
        }
        
        public static string FieldFormatterAmount_InputSettings_Title {
            get {
                return ResourceManager.GetString("FieldFormatterAmount_InputSettings_Title", resourceCulture);
            }
        }
        
        /// <summary>
        /// The "0" in the key name is literal text of the key and carries no numeric value for the
        /// lookup.
        /// </summary>
        public static string FieldFormatterAmount_InvalidFieldDefaultTo0 {
            get {
                return ResourceManager.GetString("FieldFormatterAmount_InvalidFieldDefaultTo0", resourceCulture);
            }
        }
        
        public static string FieldFormatterAmount_InvalidFieldDefaultTo0_ToolTip {
            get {
                return ResourceManager.GetString("FieldFormatterAmount_InvalidFieldDefaultTo0_ToolTip", resourceCulture);
            }
        }
        
        public static string FieldFormatterAmount_NumberOfDecimalDigits {
            get {
                return ResourceManager.GetString("FieldFormatterAmount_NumberOfDecimalDigits", resourceCulture);
            }
        }
        
        /// <summary>
        /// The InputSettings_Title and OutputSettings_Title keys are separate entries for the two
        /// groups of amount settings.
        /// </summary>
        public static string FieldFormatterAmount_OutputSettings_Title {
            get {
                return ResourceManager.GetString("FieldFormatterAmount_OutputSettings_Title", resourceCulture);
            }
        }
        
        /// <summary>
        /// FieldFormatterDateView_AllowEmptyField has no _ToolTip key in this class.
        /// </summary>
        public static string FieldFormatterDateView_AllowEmptyField {
            get {
                return ResourceManager.GetString("FieldFormatterDateView_AllowEmptyField", resourceCulture);
            }
        }
        
        public static string FieldFormatterDateView_AmbiguousDateHandling {
            get {
                return ResourceManager.GetString("FieldFormatterDateView_AmbiguousDateHandling", resourceCulture);
            }
        }
        
        public static string FieldFormatterDateView_AmbiguousDateHandling_ToolTip {
            get {
                return ResourceManager.GetString("FieldFormatterDateView_AmbiguousDateHandling_ToolTip", resourceCulture);
            }
        }
        
        public static string FieldFormatterDateView_DateFormats {
            get {
                return ResourceManager.GetString("FieldFormatterDateView_DateFormats", resourceCulture);
            }
        }
        
        public static string FieldFormatterDateView_DateFormats_ToolTip {
            get {
                return ResourceManager.GetString("FieldFormatterDateView_DateFormats_ToolTip", resourceCulture);
            }
        }
        
        public static string FieldFormatterDateView_DateHandling {
            get {
                return ResourceManager.GetString("FieldFormatterDateView_DateHandling", resourceCulture);
            }
        }
        
        public static string FieldFormatterDateView_Months {
            get {
                return ResourceManager.GetString("FieldFormatterDateView_Months", resourceCulture);
            }
        }
        
        public static string FieldFormatterDateView_Months_ToolTip {
            get {
                return ResourceManager.GetString("FieldFormatterDateView_Months_ToolTip", resourceCulture);
            }
        }
        
        public static string FieldFormatterDateView_OutputFormat {
            get {
                return ResourceManager.GetString("FieldFormatterDateView_OutputFormat", resourceCulture);
            }
        }
        
        public static string FieldFormatterDateView_OutputFormat_ToolTip {
            get {
                return ResourceManager.GetString("FieldFormatterDateView_OutputFormat_ToolTip", resourceCulture);
            }
        }
        
        /// <summary>
        /// Only the _ToolTip form of SelectedFormats is read. It is a separate entry from
        /// FieldFormatterDateView_DateFormats and its tooltip.
        /// </summary>
        public static string FieldFormatterDateView_SelectedFormats_ToolTip {
            get {
                return ResourceManager.GetString("FieldFormatterDateView_SelectedFormats_ToolTip", resourceCulture);
            }
        }
        
        public static string FieldFormatterDateView_Title {
            get {
                return ResourceManager.GetString("FieldFormatterDateView_Title", resourceCulture);
            }
        }
    }
}
