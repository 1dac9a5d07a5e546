namespace VeltaRio.Settings.ExtractionTypes.SelectionList
{
    /// <summary>
    /// Signal groups a valuation rule needs: all of AllSignalGroups, one of AnySignalGroups (when
    /// any are listed) and none of NoneSignalGroups.
    /// </summary>
    public sealed class SelectionListValuationConditions
    {
        public List<string> AllSignalGroups { get; set; } = new();

        public List<string> AnySignalGroups { get; set; } = new();

        public List<string> NoneSignalGroups { get; set; } = new();

        public bool IsEmpty => AllSignalGroups.Count == 0 && AnySignalGroups.Count == 0 && NoneSignalGroups.Count == 0;
    }
}
