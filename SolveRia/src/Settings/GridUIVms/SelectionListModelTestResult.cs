using CESelectionListModel;
using VeltaRio.Settings.ExtractionTypes.SelectionList;

namespace SolveRia.Settings.GridUIVms
{
    /// <summary>
    /// A row of the selection list model test: the model's prediction for a document and the
    /// document's golden row (null when the golden set has none).
    /// </summary>
    public class SelectionListModelTestResult(SelectionListModelPrediction actual, SelectionListGoldenRow golden)
    {
        public SelectionListModelPrediction Actual { get; } = actual;

        public SelectionListGoldenRow Golden { get; } = golden;

        public string Expected => Golden?.ExpectedProcessKey;

        /// <summary>
        /// A document is labelled when its golden row is not ignored and names the expected process.
        /// </summary>
        public bool IsLabelled => Golden != null && !Golden.Ignore && !string.IsNullOrWhiteSpace(Expected);

        /// <summary>
        /// The documents, the labelled ones and those whose predicted process is the expected one.
        /// </summary>
        public static string Summarize(List<SelectionListModelTestResult> results)
        {
            int labelled = results.Count(p => p.IsLabelled);
            int correct = results.Count(p => p.IsLabelled && string.Equals(p.Expected, p.Actual.ProcessKey, StringComparison.OrdinalIgnoreCase));
            return $"{results.Count} documents, {labelled} labelled, {correct} correct" + (labelled > 0 ? $" ({(double)correct / labelled:P1})." : ".");
        }
    }
}
