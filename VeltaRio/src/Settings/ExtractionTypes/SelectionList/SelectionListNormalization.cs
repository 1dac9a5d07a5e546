namespace VeltaRio.Settings.ExtractionTypes.SelectionList
{
    /// <summary>
    /// Text normalisation applied before matching: words left out and terms replaced.
    /// </summary>
    public sealed class SelectionListNormalization
    {
        public List<string> StopWords { get; set; } = new();

        public List<SelectionListSynonym> Synonyms { get; set; } = new();
    }
}
