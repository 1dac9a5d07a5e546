namespace CEImport.Settings
{
    /// <summary>
    /// The folders of a configuration. Members come with the parts that use them.
    /// </summary>
    public class FolderSettings
    {
    }
}
