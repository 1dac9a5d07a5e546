namespace VeltaRio.Settings.ExtractionTypes.SelectionList
{
    /// <summary>
    /// A reference to the source a text is taken from.
    /// </summary>
    public sealed class SelectionListSourceReference
    {
        public string SourceId { get; set; }
    }
}
