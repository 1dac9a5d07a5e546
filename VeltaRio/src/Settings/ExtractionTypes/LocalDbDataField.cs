namespace VeltaRio.Settings.ExtractionTypes
{
    /// <summary>
    /// A value of a database record and whether the document holds it.
    /// </summary>
    [Serializable]
    public class LocalDbDataField
    {
        public string? Name { get; set; }

        public string? ResultValue { get; set; }

        public bool IsFound { get; set; }

        /// <summary>
        /// Where the value stands in the document.
        /// </summary>
        public List<CECommon.Interfaces.IAlternative> Alternatives { get; set; } = new List<CECommon.Interfaces.IAlternative>();

        /// <summary>
        /// The value, as the results grid shows it.
        /// </summary>
        public string? Key => ResultValue;
    }
}
