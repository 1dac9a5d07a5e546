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

        /// <summary>
        /// The field's name as the classification screens call it.
        /// </summary>
        [System.Xml.Serialization.XmlIgnore]
        public string ExtractionFieldName { get => FieldName; set => FieldName = value; }
    }
}
