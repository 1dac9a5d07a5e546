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
        /// A document of one file (one medium).
        /// </summary>
        public WorkflowDocument(string fileName, string fullName)
        {
            OriginalFileName = fileName;
            StoredFullName = fullName;
            Media.Add(new Medium { FileName = fullName });
        }

        public string StoredFullName { get; set; }

        public string OriginalFileName { get; set; }

        /// <summary>
        /// Name of the object (e.g. the mail) the document was taken from.
        /// </summary>
        public string OriginalObjectFileName { get; set; }

        public string Subject { get; set; }

        public List<Medium> Media { get; set; } = new List<Medium>();

        public List<ImportField> ImportFields { get; set; } = new List<ImportField>();

        public ExtractionResults ExtractionResults { get; set; } = new ExtractionResults();

        /// <summary>
        /// The document types the document was classified as.
        /// </summary>
        public List<DocumentType> DocumentTypes { get; set; } = new List<DocumentType>();
    }
}
