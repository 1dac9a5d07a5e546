using System;
using System.Collections.Generic;

namespace CECommon.Structures
{
    /// <summary>
    /// A document type of a classification: its sub-types form a tree.
    /// </summary>
    [Serializable]
    public class DocumentType
    {
        public DocumentType()
        {
        }

        public DocumentType(string name)
        {
            Name = name;
        }

        public Guid Id { get; set; } = Guid.NewGuid();

        public string Name { get; set; }

        public List<DocumentType> DocumentTypes { get; set; } = new List<DocumentType>();
    }
}
