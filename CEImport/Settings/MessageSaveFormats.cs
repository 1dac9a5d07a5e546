namespace CEImport.Settings
{
    /// <summary>
    /// The file format a mail is saved in.
    /// </summary>
    public enum MessageSaveFormats
    {
        Eml,
        Msg
    }
}
