using System;

namespace CECommon.Settings
{
    /// <summary>
    /// A process type that takes the value of an extraction field.
    /// </summary>
    [Serializable]
    public class ActivityProcessTypeField : ActivityProcessType
    {
        public string FieldName { get; set; }
    }
}
