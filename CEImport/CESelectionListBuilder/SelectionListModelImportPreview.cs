namespace CESelectionListBuilder
{
    /// <summary>
    /// What an import of test documents would add: the documents with a golden label and text,
    /// those skipped, the errors that block it and the documents per label.
    /// </summary>
    public class SelectionListModelImportPreview
    {
        public List<SelectionListModelImportDocument> Documents { get; } = new List<SelectionListModelImportDocument>();

        public List<string> Skipped { get; } = new List<string>();

        public List<string> Errors { get; } = new List<string>();

        public Dictionary<string, int> Counts => Documents.GroupBy(p => p.Label).ToDictionary(p => p.Key, p => p.Count());

        public bool CanImport => Errors.Count == 0 && Documents.Count > 0;
    }
}
