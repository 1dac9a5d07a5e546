using CECommon.Interfaces;

namespace VeltaRio.Settings.ExtractionTypes
{
    /// <summary>
    /// A column of a database locator's database: whether its values are searched in the text
    /// (whole words, on one line), their weight in a record's confidence, and its group.
    /// </summary>
    [Serializable]
    public class DatabaseLocatorField : LocatorField, IDatabaseLocatorField
    {
        public bool IsSearch { get; set; } = true;

        public bool IsWholeWord { get; set; }

        public bool IsSingleLine { get; set; }

        public bool IsReplaceValue { get; set; }

        public double Weight { get; set; } = 1;

        /// <summary>
        /// 1-based index of the field's group in the locator's Groups; 0 for none.
        /// </summary>
        public int GroupIndex { get; set; }

        public IFieldFormatter Formatter { get; set; }

        public IValidationRule ValidationRule { get; set; }
    }
}
