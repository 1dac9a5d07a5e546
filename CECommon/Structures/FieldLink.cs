namespace CECommon.Structures
{
    /// <summary>
    /// Link of one destination field to the value it is filled with (text with field placeholders).
    /// </summary>
    public class FieldLink
    {
        /// <summary>
        /// Text: the value is typed in; DataRow: the value is picked from a lookup.
        /// </summary>
        public enum Types
        {
            Text,
            DataRow
        }

        public FieldLink(string name, string value)
        {
            Name = name;
            Value = value;
        }

        public string Name { get; set; }

        public string Value { get; set; }

        public string Label { get; set; }

        public Types Type { get; set; }

        public int MaxLength { get; set; }

        public bool IsRequired { get; set; }

        public bool IsMapped { get; set; }
    }
}
