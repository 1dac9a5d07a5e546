namespace VeltaRio.Settings.ExtractionTypes.SelectionList
{
    /// <summary>
    /// The text of a process as the selection list states it.
    /// </summary>
    public sealed class SelectionListOfficial
    {
        public string Title { get; set; }

        public List<string> Examples { get; set; } = new();

        public List<SelectionListSourceReference> SourceReferences { get; set; } = new();
    }
}
