namespace CEImport.Settings
{
    /// <summary>
    /// Which files of a mail are taken in: body and attachments, only the attachments, or only
    /// the body.
    /// </summary>
    public enum UserFileNameContentTypes
    {
        All,
        Attachments,
        Body
    }
}
