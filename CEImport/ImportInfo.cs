namespace CEImport
{
    /// <summary>
    /// What is known of the import a batch came from.
    /// </summary>
    public class ImportInfo
    {
    }
}
