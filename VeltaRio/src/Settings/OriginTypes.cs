namespace VeltaRio.Settings
{
    /// <summary>
    /// Where a document came from: a file, a mail's body or a mail's attachment.
    /// </summary>
    public enum OriginTypes
    {
        File,
        MailBody,
        MailAttachment
    }
}
