namespace CEImport.Settings
{
    /// <summary>
    /// The folders of a configuration. Members come with the parts that use them.
    /// </summary>
    public class FolderSettings
    {
        /// <summary>
        /// The working folder imports and tests write their files to.
        /// </summary>
        public string TempFolder { get; set; }
    }
}
