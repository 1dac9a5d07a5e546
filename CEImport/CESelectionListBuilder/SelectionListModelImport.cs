using VeltaRio.Settings.ExtractionTypes.SelectionList;

namespace CESelectionListBuilder
{
    /// <summary>
    /// Prepares test documents for a model's training data with their golden labels.
    /// </summary>
    public static class SelectionListModelImport
    {
        /// <summary>
        /// Takes each file's golden row (by its path under root, else its name) and its text;
        /// files without a usable label (none, ignored or the unmatched marker) or without text
        /// are skipped. The role names the dataset part (training or test) the documents are for.
        /// Without readText, the text is that of the pages readPages gives, in page order.
        /// </summary>
        public static SelectionListModelImportPreview Prepare(List<string> files, string root, SelectionListGoldenSet golden, string role, Func<string, string> readText, CancellationToken ct, Func<string, IReadOnlyDictionary<int, string>> readPages = null)
        {
            SelectionListModelImportPreview preview = new SelectionListModelImportPreview();
            if (string.IsNullOrWhiteSpace(role))
                preview.Errors.Add("No dataset role chosen.");
            foreach (string file in files)
            {
                ct.ThrowIfCancellationRequested();
                string source = string.IsNullOrWhiteSpace(root) ? Path.GetFileName(file) : Path.GetRelativePath(root, file);
                SelectionListGoldenRow row = golden.Find(Path.GetFileName(file), source);
                if (row == null || row.Ignore || row.ExpectedProcessKey == "__SELECTIONLIST_UNMATCHED__")
                {
                    preview.Skipped.Add(source + ": no usable golden label");
                    continue;
                }
                string text = readText != null ? readText(file) : string.Join("\n", readPages(file).OrderBy(p => p.Key).Select(p => p.Value));
                if (string.IsNullOrWhiteSpace(text))
                {
                    preview.Skipped.Add(source + ": no text");
                    continue;
                }
                preview.Documents.Add(new SelectionListModelImportDocument(row.ExpectedProcessKey, text, source, string.IsNullOrWhiteSpace(row.RelativePath) ? null : Path.GetDirectoryName(row.RelativePath)));
            }
            return preview;
        }
    }
}
