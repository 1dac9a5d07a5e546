namespace CEImport.Settings
{
    /// <summary>
    /// What an import does with files of formats not selected: pass them by, take them in
    /// anyway, or fail the object.
    /// </summary>
    public enum UnsupportedContentLogics
    {
        IgnoreAll,
        ImportAll,
        ThrowError
    }
}
