using System;
using CECommon.Interfaces;

namespace VeltaRio.Settings.Patterns.PatternTypes
{
    /// <summary>
    /// An extraction field whose value, formatted by Formatter, must pass ValidationRule.
    /// </summary>
    [Serializable]
    public class PatternTypeField : PatternTypeSimple
    {
        public string ExtractionFieldName { get; set; }

        [System.Xml.Serialization.XmlIgnore]
        public IFieldFormatter Formatter { get; set; }

        [System.Xml.Serialization.XmlIgnore]
        public IValidationRule ValidationRule { get; set; }
    }
}
