namespace CESelectionListBuilder
{
    /// <summary>
    /// A test document ready for a model's training data: its golden label, text, source (path
    /// under the documents root) and group.
    /// </summary>
    public record SelectionListModelImportDocument(string Label, string Text, string Source, string GroupId);
}
