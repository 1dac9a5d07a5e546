using System.Text.Json;

namespace VeltaRio.Settings.ExtractionTypes.SelectionList
{
    /// <summary>
    /// A test run of a selection list locator over several documents: the results of its
    /// executions are gathered and Complete writes them as one diagnostics file (the locator's
    /// output mode and directory), with a ".run.json" beside it that says what was run.
    /// </summary>
    public sealed class SelectionListDiagnosticRun : IDisposable
    {
        private readonly SelectionListLocator locator;
        private readonly Action end;
        private readonly List<SelectionListLocatorResult> results = new();
        private SelectionListCatalogSnapshot catalog;

        public SelectionListDiagnosticRun(SelectionListLocator locator, Action end)
        {
            this.locator = locator;
            this.end = end;
        }

        public void Add(SelectionListCatalogSnapshot snapshot, IEnumerable<SelectionListLocatorResult> values)
        {
            catalog = snapshot;
            results.AddRange(values);
        }

        /// <summary>
        /// Writes the results file; returns its path, or null when diagnostics are off or nothing
        /// was run.
        /// </summary>
        public string Complete(SelectionListGoldenSet goldenSet, int selectedCount, int skippedCount, string typeFilterRegex, string goldenSetSha256)
        {
            if (catalog == null || results.Count == 0)
                return null;
            string path = SelectionListDiagnostics.Write(locator.ResolveProjectPath(locator.DiagnosticOutputDirectory), locator.DiagnosticOutputMode, locator.Id, catalog, results);
            if (path == null)
                return null;
            var rows = goldenSet == null ? new List<SelectionListEvaluationRow>() : results
                .Select(result => (Result: result, Golden: goldenSet.Find(result.FileName, null)))
                .Where(pair => pair.Golden != null)
                .Select(pair => new SelectionListEvaluationRow { Actual = pair.Result, Golden = pair.Golden }).ToList();
            File.WriteAllText(path + ".run.json", JsonSerializer.Serialize(new
            {
                selectedCount,
                skippedCount,
                executedCount = results.Count,
                typeFilterRegex,
                goldenSetSha256,
                evaluation = rows.Count == 0 ? null : SelectionListEvaluationSummary.Calculate(rows)
            }));
            return path;
        }

        public void Dispose()
        {
            end();
        }
    }
}
