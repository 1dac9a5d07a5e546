using System;

namespace CECommon.Settings
{
    /// <summary>
    /// The document type a classification locator gives, from a least confidence on.
    /// </summary>
    [Serializable]
    public class ActivityProcessTypeClassifier : ActivityProcessTypeLocator
    {
        public int MinConfidence { get; set; }
    }
}
