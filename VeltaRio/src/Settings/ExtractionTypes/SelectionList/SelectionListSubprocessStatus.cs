namespace VeltaRio.Settings.ExtractionTypes.SelectionList
{
    /// <summary>
    /// Whether the subprocesses of a document's process were looked up and found.
    /// </summary>
    public enum SelectionListSubprocessStatus
    {
        NotRequested,
        Resolved,
        Unresolved
    }
}
