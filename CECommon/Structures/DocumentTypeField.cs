using System;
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

        public DocumentTypeField(IExtractionField extractionField, IGuidIdentified validationField)
        {
            ExtractionField = extractionField;
            ValidationField = validationField;
        }

        public IExtractionField ExtractionField { get; set; }

        /// <summary>
        /// The field's validation field (of the validation part).
        /// </summary>
        public IGuidIdentified ValidationField { get; set; }

        public string Name
        {
            get => ExtractionField?.Name;
            set => ExtractionField.Name = value;
        }
    }
}
