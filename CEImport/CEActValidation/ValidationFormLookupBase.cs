using CECommon;

namespace CEActValidation
{
    /// <summary>
    /// A form item that looks records up: which columns fill which fields and which columns are
    /// shown.
    /// </summary>
    [Serializable]
    public abstract class ValidationFormLookupBase : ValidationFormBaseItem
    {
        public ValidationFormLookupTypes LookupType { get; set; }

        public List<LookupFieldMapping> FieldMappings { get; set; } = new List<LookupFieldMapping>();

        public List<LookupFieldVisibility> FieldVisibilities { get; set; } = new List<LookupFieldVisibility>();
    }
}
