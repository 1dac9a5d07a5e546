namespace VeltaRio.Settings.ExtractionTypes.SelectionList
{
    /// <summary>
    /// Outcome of matching a document. The matcher says Matched where the locator and the
    /// evaluation say AutoMatch: both are the same value.
    /// </summary>
    public enum SelectionListDecisionStatus
    {
        AutoMatch,
        Review,
        Unmatched,
        Matched = AutoMatch
    }
}
