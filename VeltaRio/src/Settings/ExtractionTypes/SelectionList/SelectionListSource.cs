namespace VeltaRio.Settings.ExtractionTypes.SelectionList
{
    /// <summary>
    /// A selection list (or other source document) the catalogue's processes and rules come from;
    /// dates are yyyy-MM-dd.
    /// </summary>
    public sealed class SelectionListSource
    {
        public string SourceId { get; set; }

        public string Title { get; set; }

        public string EffectiveFrom { get; set; }

        public string EffectiveTo { get; set; }

        /// <summary>
        /// SHA-256 of the source document, 64 hex digits, when known.
        /// </summary>
        public string Sha256 { get; set; }
    }
}
