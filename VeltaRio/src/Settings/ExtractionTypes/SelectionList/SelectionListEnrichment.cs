namespace VeltaRio.Settings.ExtractionTypes.SelectionList
{
    /// <summary>
    /// What was added to a process to recognise its documents.
    /// </summary>
    public sealed class SelectionListEnrichment
    {
        public List<SelectionListSignal> PositiveSignals { get; set; } = new();

        public List<SelectionListSignal> NegativeSignals { get; set; } = new();

        /// <summary>
        /// Groups of which a signal must match for an automatic match.
        /// </summary>
        public List<string> RequiredSignalGroups { get; set; } = new();

        public List<string> DocumentTypeHints { get; set; } = new();

        public List<SelectionListConfusion> ConfusedWith { get; set; } = new();
    }
}
