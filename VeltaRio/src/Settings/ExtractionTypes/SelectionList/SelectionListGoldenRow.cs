namespace VeltaRio.Settings.ExtractionTypes.SelectionList
{
    /// <summary>
    /// Expected outcome for one file, used to compare sorting results; a null
    /// ExpectedDecisionStatus leaves the status unchecked.
    /// </summary>
    public sealed class SelectionListGoldenRow
    {
        public int LineNumber { get; init; }
        public string FileName { get; init; }
        public string RelativePath { get; init; }
        public string ExpectedProcessKey { get; init; }
        public string ExpectedValuationRuleId { get; init; }
        public string ExpectedWorkProcessKey { get; init; }
        public SelectionListDecisionStatus? ExpectedDecisionStatus { get; init; }
        public bool Ignore { get; init; }
        public string Comment { get; init; }
        /// <summary>
        /// Subprocess keys expected beside the process (column ExpectedSubprocessKeys, separated
        /// by ';'); empty when the row names none.
        /// </summary>
        public IReadOnlyList<string> ExpectedSubprocessKeys { get; init; } = [];
        /// <summary>
        /// The group of the file: the folder of its RelativePath, as the model import records it.
        /// </summary>
        public string? GroupId => string.IsNullOrWhiteSpace(RelativePath) ? null : Path.GetDirectoryName(RelativePath);
    }
}
