using System;
using CECommon.Interfaces;

namespace CECommon.Structures
{
    /// <summary>
    /// A field a caller of the import API passes with its documents.
    /// </summary>
    [Serializable]
    public class ApiImportField
    {
        public string Name { get; set; }

        public string Description { get; set; }

        public bool IsRequired { get; set; }

        public bool IsReadOnly { get; set; }

        public string DefaultValue { get; set; }

        public FieldTypes FieldType { get; set; }

        [System.Xml.Serialization.XmlIgnore]
        public IValidationRule ValidationRule { get; set; }
    }
}
