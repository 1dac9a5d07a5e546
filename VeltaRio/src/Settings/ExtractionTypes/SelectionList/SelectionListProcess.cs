namespace VeltaRio.Settings.ExtractionTypes.SelectionList
{
    /// <summary>
    /// A process (category) of a selection list that documents are assigned to, with the valuation
    /// rules that give its retention.
    /// </summary>
    public sealed class SelectionListProcess
    {
        /// <summary>
        /// Unique key of the process in the catalogue.
        /// </summary>
        public string ProcessKey { get; set; }

        public string Code { get; set; }

        public string SelectionListId { get; set; }

        public string SelectionListTitle { get; set; }

        public string ParentProcessKey { get; set; }

        /// <summary>
        /// Titles of the processes above this one, from the top.
        /// </summary>
        public List<string> Path { get; set; } = new();

        public List<string> ActorIds { get; set; } = new();

        public SelectionListApplicability Applicability { get; set; } = new();

        public SelectionListOfficial Official { get; set; } = new();

        public SelectionListEnrichment Enrichment { get; set; } = new();

        public List<SelectionListValuationRule> ValuationRules { get; set; } = new();
    }
}
