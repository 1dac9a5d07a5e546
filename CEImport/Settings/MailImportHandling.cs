namespace CEImport.Settings
{
    /// <summary>
    /// How a mail becomes documents: the whole mail as one document, or its files (body and
    /// attachments) as documents or as segments of one document.
    /// </summary>
    public enum MailImportHandling
    {
        ConvertMailToDocument,
        ConvertUserFilenameToDocument,
        ConvertUserFilenameToDocumentSegments
    }
}
