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
    }
}
