namespace VeltaRio.Settings
{
    /// <summary>
    /// The value found for a field of a document. Members come with the parts that use them.
    /// </summary>
    [Serializable]
    public class ExtractionResult
    {
        public string? Value { get; set; }

        /// <summary>
        /// True when a user confirmed the value in validation.
        /// </summary>
        public bool IsValidationConfirmed { get; set; }
    }
}
