namespace VeltaRio.Settings.ExtractionTypes.SelectionList
{
    /// <summary>
    /// A rule of a process that gives the action (Preserve or Destroy) and retention period of its
    /// documents.
    /// </summary>
    public sealed class SelectionListValuationRule
    {
        public string RuleId { get; set; }

        public string Action { get; set; }

        /// <summary>
        /// ISO-8601 duration, e.g. P7Y.
        /// </summary>
        public string Period { get; set; }

        public SelectionListValuationTrigger Trigger { get; set; }

        /// <summary>
        /// The rule as the selection list states it.
        /// </summary>
        public string Raw { get; set; }

        public int Priority { get; set; }

        /// <summary>
        /// Texts that tell this rule from the process's other rules.
        /// </summary>
        public List<string> SelectionCriteria { get; set; } = new();

        public SelectionListValuationConditions Conditions { get; set; } = new();

        public List<SelectionListSourceReference> SourceReferences { get; set; } = new();
    }
}
