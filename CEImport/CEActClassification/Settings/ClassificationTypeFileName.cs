using CECommon.Settings;

namespace CEActClassification.Settings
{
    /// <summary>
    /// A condition on the document's file name: the pattern (a regular expression, ignoring case)
    /// matches it.
    /// </summary>
    [Serializable]
    public class ClassificationTypeFileName : ActivityProcessType
    {
        public string Pattern { get; set; }
    }
}
