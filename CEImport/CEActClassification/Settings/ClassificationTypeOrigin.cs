using CECommon.Settings;

namespace CEActClassification.Settings
{
    /// <summary>
    /// A condition on where the document's file comes from.
    /// </summary>
    [Serializable]
    public class ClassificationTypeOrigin : ActivityProcessType
    {
        public OriginTypes OriginType { get; set; }
    }
}
