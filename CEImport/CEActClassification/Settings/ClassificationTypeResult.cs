using CECommon.Settings;

namespace CEActClassification.Settings
{
    /// <summary>
    /// The document type a pattern gives (none: the value its condition found names the type);
    /// an optional result does not stop the other patterns.
    /// </summary>
    [Serializable]
    public class ClassificationTypeResult : ActivityProcessType
    {
        public Guid DocumentTypeId { get; set; }

        public bool IsOptionalResult { get; set; }
    }
}
