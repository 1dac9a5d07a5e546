using CECommon.Settings;

namespace CEActClassification.Settings
{
    /// <summary>
    /// A condition on the document's place among the documents of its batch: the places listed
    /// (one-based, e.g. "1-3,5" or "2-N") with the step.
    /// </summary>
    [Serializable]
    public class ClassificationTypeIndex : ActivityProcessType
    {
        public string IndexInParent { get; set; }

        public int Step { get; set; } = 1;
    }
}
