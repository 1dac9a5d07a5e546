using CECommon.Interfaces;

namespace VeltaRio.Settings
{
    /// <summary>
    /// The value an extraction gave a field, with the values found.
    /// </summary>
    [Serializable]
    public class ExtractionResult : IExtractionResult
    {
        public IExtractionField ExtractionField { get; set; }

        public string Value { get; set; }

        public List<IAlternative> Alternatives { get; set; } = new List<IAlternative>();

        /// <summary>
        /// True when a user confirmed the value in validation.
        /// </summary>
        public bool IsValidationConfirmed { get; set; }
    }
}
