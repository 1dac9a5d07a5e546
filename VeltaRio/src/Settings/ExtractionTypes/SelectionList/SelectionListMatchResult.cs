namespace VeltaRio.Settings.ExtractionTypes.SelectionList
{
    /// <summary>
    /// The matcher's decision for a document: the best candidate and the valuation rule resolved
    /// for it.
    /// </summary>
    public sealed class SelectionListMatchResult
    {
        public SelectionListDecisionStatus DecisionStatus { get; set; }

        public SelectionListValuationStatus ValuationStatus { get; set; }

        public SelectionListCandidate BestCandidate { get; set; }

        public SelectionListValuationRule ValuationRule { get; set; }

        public double ScoreMargin { get; set; }

        public List<SelectionListCandidate> Candidates { get; set; } = new();
    }
}
