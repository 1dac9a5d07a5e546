namespace VeltaRio.Settings.ExtractionTypes
{
    /// <summary>
    /// A database record found by a database locator: its values and the share of them found, in
    /// percent.
    /// </summary>
    [Serializable]
    public class LocalDbData
    {
        public int Confidence { get; set; }

        public List<LocalDbDataField> Fields { get; set; } = new List<LocalDbDataField>();
    }
}
