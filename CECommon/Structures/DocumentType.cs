using System;

namespace CECommon.Structures
{
    /// <summary>
    /// A document type a document was classified as. Members come with the parts that use them.
    /// </summary>
    public class DocumentType
    {
        public DocumentType()
        {
        }

        public DocumentType(string name)
        {
            Name = name;
        }

        public Guid Id { get; set; }

        public string Name { get; set; }
    }
}
