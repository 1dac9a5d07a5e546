namespace CEImport.Settings
{
    /// <summary>
    /// What an import does with a mail attached to a mail: pass it by, take it as a file, or take
    /// in its contents like those of the mail.
    /// </summary>
    public enum EmbeddedMessageHandling
    {
        Ignore,
        ImportAsFile,
        ImportContents
    }
}
