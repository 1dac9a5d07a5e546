using System.Collections.Generic;

namespace CECommon.Structures
{
    /// <summary>
    /// A document passing through a workflow: the stored file, its original name and where it
    /// came from, its media and the fields imported with it. Members come with the parts that
    /// use them.
    /// </summary>
    public class WorkflowDocument
    {
        public WorkflowDocument()
        {
        }

        /// <summary>
        /// A document of one file, with one medium.
        /// </summary>
        public WorkflowDocument(string originalFileName, string storedFullName, MailAttachmentTypes attachmentType = MailAttachmentTypes.Document)
        {
            OriginalFileName = originalFileName;
            StoredFullName = storedFullName;
            AttachmentType = attachmentType;
            Media.Add(new Medium(storedFullName));
        }

        /// <summary>
        /// A document of one file, stored where the medium is.
        /// </summary>
        public WorkflowDocument(string originalFileName, Medium medium)
        {
            OriginalFileName = originalFileName;
            StoredFullName = medium.FullName;
            Media.Add(medium);
        }

        /// <summary>
        /// For an attachment of a mail, whether it is a document or inline.
        /// </summary>
        public MailAttachmentTypes AttachmentType { get; set; }

        public string StoredFullName { get; set; }

        public string OriginalFileName { get; set; }

        /// <summary>
        /// Name of the object (e.g. the mail) the document was taken from.
        /// </summary>
        public string OriginalObjectFileName { get; set; }

        public string Subject { get; set; }

        public List<Medium> Media { get; set; } = new List<Medium>();

        public List<ImportField> ImportFields { get; set; } = new List<ImportField>();

        /// <summary>
        /// The documents split from or attached to this one.
        /// </summary>
        public List<WorkflowDocument> Children { get; set; } = new List<WorkflowDocument>();

        public List<DocumentType> DocumentTypes { get; set; } = new List<DocumentType>();

        public ExtractionResults ExtractionResults { get; set; } = new ExtractionResults();
    }
}
