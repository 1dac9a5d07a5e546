using System;
using CEActValidation.Settings;
using CECommon.Interfaces;

namespace CECommon.Structures
{
    /// <summary>
    /// A field of a document type: how it is extracted and how it is checked; both have the
    /// field's name and id.
    /// </summary>
    [Serializable]
    public class DocumentTypeField
    {
        public DocumentTypeField()
        {
        }

        public DocumentTypeField(IExtractionField extractionField, ValidationField validationField)
        {
            ExtractionField = extractionField;
            ValidationField = validationField;
        }

        public IExtractionField ExtractionField { get; set; }

        public ValidationField ValidationField { get; set; }

        public string Name
        {
            get => ExtractionField?.Name;
            set => ExtractionField.Name = value;
        }
    }
}
