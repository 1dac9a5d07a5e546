namespace CEImport.Settings
{
    /// <summary>
    /// How the files of a mail are laid out: side by side, or as the mail nests them.
    /// </summary>
    public enum MailImportContentStructures
    {
        Flat,
        Hierarchical
    }
}
