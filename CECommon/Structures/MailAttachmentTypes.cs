namespace CECommon.Structures
{
    /// <summary>
    /// Which attachments of a mail count: all of them, only documents, or only inline ones (e.g.
    /// images in the body).
    /// </summary>
    public enum MailAttachmentTypes
    {
        All,
        Document,
        Inline
    }
}
