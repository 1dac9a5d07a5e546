/*
 * Presents a DocumentType's name and display name as a plain tree node, with no children, context
 * menu or change tracking of its own. Renaming assigns a new Guid when the Id is still default.
 * DisplayName reads as empty when it matches Name. The type is given in the constructor but can be
 * replaced later through its public setter.
 */
using CECommon.Structures;
using CECommonUI;
using System;

namespace SolveRia
{
    public sealed class ClassificationDocumentViewModel : TreeViewItemViewModel
    {
        public DocumentType DocumentType { get; set; }
        public override string Name
        {
            get { return DocumentType.Name; }
            set
            {
                if (!value.Equals(DocumentType.Name))
                {
                    DocumentType.Name = value;
                    OnPropertyChanged("Name");
                    if (DocumentType.Id == default)
                    {
                        DocumentType.Id = Guid.NewGuid();
                    }
                }
            }
        }
        public string DisplayName
        {
            get { return DocumentType.DisplayName.Equals(Name) ? "" : DocumentType.DisplayName; }
            set
            {
                if (DocumentType.DisplayName != value)
                {
                    DocumentType.DisplayName = value;
                    OnPropertyChanged("DisplayName");
                }
            }
        }

        public ClassificationDocumentViewModel(DocumentType docType, TreeViewItemViewModel parent) : base(parent, false)
        {
            DocumentType = docType;
        }
    }
}
