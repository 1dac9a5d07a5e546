namespace VeltaRio.Settings.ExtractionTypes.SelectionList
{
    /// <summary>
    /// The event the retention period starts from.
    /// </summary>
    public sealed class SelectionListValuationTrigger
    {
        public string Description { get; set; }
    }
}
