namespace CEActValidation.Settings
{
    /// <summary>
    /// A field imported with a document as the validation module shows it.
    /// </summary>
    [Serializable]
    public class ValidationImportField
    {
        public string Name { get; set; }

        public string Label { get; set; }

        public bool IsVisible { get; set; }

        public bool IsEnabled { get; set; }

        public string Value { get; set; }
    }
}
