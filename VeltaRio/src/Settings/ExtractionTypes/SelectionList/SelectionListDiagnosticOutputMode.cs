namespace VeltaRio.Settings.ExtractionTypes.SelectionList
{
    /// <summary>
    /// Which diagnostic files a selection list run writes. None and Off are the same value.
    /// </summary>
    public enum SelectionListDiagnosticOutputMode
    {
        None,
        Csv,
        Jsonl,
        Both,
        Off = None
    }
}
