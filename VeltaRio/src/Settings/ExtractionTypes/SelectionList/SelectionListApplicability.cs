namespace VeltaRio.Settings.ExtractionTypes.SelectionList
{
    /// <summary>
    /// Which actors and which document dates (yyyy-MM-dd) a process applies to.
    /// </summary>
    public sealed class SelectionListApplicability
    {
        public List<string> IncludedActorIds { get; set; } = new();

        public List<string> ExcludedActorIds { get; set; } = new();

        public string EffectiveFrom { get; set; }

        public string EffectiveTo { get; set; }
    }
}
