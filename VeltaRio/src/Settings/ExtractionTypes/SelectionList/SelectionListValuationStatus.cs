namespace VeltaRio.Settings.ExtractionTypes.SelectionList
{
    /// <summary>
    /// Whether a valuation rule could be chosen for the matched process.
    /// </summary>
    public enum SelectionListValuationStatus
    {
        NotConfigured,
        InsufficientEvidence,
        Resolved,
        Ambiguous
    }
}
