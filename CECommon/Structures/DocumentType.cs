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
        private string displayName;

        public DocumentType()
        {
        }

        public DocumentType(string name)
        {
            Name = name;
        }

        public Guid Id { get; set; } = Guid.NewGuid();

        public string Name { get; set; }

        /// <summary>
        /// The name shown; the name when none is set.
        /// </summary>
        public string DisplayName
        {
            get => string.IsNullOrEmpty(displayName) ? Name : displayName;
            set => displayName = value;
        }

        /// <summary>
        /// The parent type and the names (display names) of the types above, separated by " > ".
        /// </summary>
        public Guid ParentId { get; set; }

        public string ParentPath { get; set; }

        public string ParentPathDisplay { get; set; }

        /// <summary>
        /// The type's path and name.
        /// </summary>
        public string FullDescription => string.IsNullOrWhiteSpace(ParentPath) ? Name : ParentPath + " > " + Name;

        public List<DocumentType> DocumentTypes { get; set; } = new List<DocumentType>();

        public List<DocumentTypeField> DocumentTypeFields { get; set; } = new List<DocumentTypeField>();
    }
}
