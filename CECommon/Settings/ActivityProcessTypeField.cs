using System;

namespace CECommon.Settings
{
    /// <summary>
    /// The value of an extraction field of the document.
    /// </summary>
    [Serializable]
    public class ActivityProcessTypeField : ActivityProcessType
    {
        public string ExtractionFieldName { get; set; }
    }
}
