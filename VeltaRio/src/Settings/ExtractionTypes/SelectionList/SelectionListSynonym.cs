namespace VeltaRio.Settings.ExtractionTypes.SelectionList
{
    /// <summary>
    /// A term replaced by another before matching.
    /// </summary>
    public sealed class SelectionListSynonym
    {
        public string From { get; set; }

        public string To { get; set; }
    }
}
