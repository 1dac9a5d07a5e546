namespace VeltaRio.Settings.ExtractionTypes.SelectionList
{
    /// <summary>
    /// A process scored for a document, with the evidence of its score.
    /// </summary>
    public sealed class SelectionListCandidate
    {
        public SelectionListProcess Process { get; set; }

        public double RawScore { get; set; }

        public double Score { get; set; }

        public int DistinctPositiveSignals { get; set; }

        public HashSet<string> MatchedGroups { get; set; } = new();

        public List<SelectionListEvidence> Evidence { get; set; } = new();
    }
}
