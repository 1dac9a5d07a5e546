/*
 * Classifies documents by running an ONNX text model and taking its highest-scoring label. Execute
 * reads the label list and model file for the chosen version from the resolved workspace folder.
 * It opens one inference session for the whole call and scores each document, or the caller's
 * target text once, through Predict. The best label and its percent confidence go into Results and
 * into the Type and Confidence fields, and the Type alternatives are returned. ExportTraining
 * builds its text with the same ReadText and TextProfile, so the text stored for training is
 * prepared the way it is at prediction time.
 */
using CEClassifierBuilder;
using CECommon.Interfaces;
using CECommon.Structures;
using Microsoft.ML.OnnxRuntime;
using Microsoft.ML.OnnxRuntime.Tensors;

namespace VeltaRio.Settings.ExtractionTypes
{
    /// <summary>
    /// Classifies documents with an ONNX model of a classifier workspace (ModelFolder, the
    /// version ActiveModel; BuilderWorkspace): the model takes the document's text (a string
    /// tensor) and gives a score a label (a float tensor in the order of the labels, or a map of
    /// label to score). The text is the recognised text of the searchable pages, without the pages
    /// on which the page ignore locator finds a value.
    /// </summary>
    [Serializable]
    public class OnnxClassifierLocator : FormatLocator, IClassificationLocator
    {
        /// <summary>
        /// Execute casts Fields[0] and Fields[1] to LocatorField and reads them as Type and
        /// Confidence, so both entries and their order must stay.
        /// </summary>
        public OnnxClassifierLocator()
        {
            Fields = new List<ILocatorField>
            {
                new LocatorField { Id = new Guid("0a1c0000-0000-4000-8000-000000000001"), Name = "Type" },
                new LocatorField { Id = new Guid("0a1c0000-0000-4000-8000-000000000002"), Name = "Confidence" }
            };
        }

        public override LocatorTypes LocatorType => LocatorTypes.OnnxClassifier;

        public string ModelFolder { get; set; }

        /// <summary>
        /// The model version used; "active" for the workspace's active version.
        /// </summary>
        public string ActiveModel { get; set; } = "active";

        public Guid LocatorPageIgnoreId { get; set; }

        public string GoldenSetPath { get; set; }

        /// <summary>
        /// Used by both Execute and ExportTraining, so both reach the same workspace folder for
        /// this project.
        /// </summary>
        public string ResolvedModelFolder => CEActRouting.Settings.ProjectsCollection.ParseRelativePath(ModelFolder, ProjectId);

        public List<ILocatorField> Fields { get; set; }

        public List<IClassLocatorResult> Results { get; set; } = new List<IClassLocatorResult>();

        /// <summary>
        /// How the text is prepared, stored with the training documents.
        /// </summary>
        public string TextProfile()
        {
            // Gives strings like "pages=" plus the page setting plus ";ignore=" plus the Guid, so
            // changing the page setting or the ignore locator changes the profile stored with new
            // training documents.
            return "pages=" + Region.SearchablePages + ";ignore=" + LocatorPageIgnoreId;
        }

        public string ReadText(WorkflowDocument doc, IProgress<ProgressMessage> progress, CancellationToken ct)
        {
            // With no OCR result or no pages, the text is empty and Predict still runs on it.
            OcrResult ocr = GetOcrResult(doc, 0, progress, ct, null);
            if (ocr == null || !ocr.Pages.Any())
                return "";
            // The page ignore locator runs on this document alone, and the page of each
            // alternative it returns is left out; with no such locator, or a null result, no page
            // is ignored.
            HashSet<int> ignored = (LocatorsCollection.GetItem(LocatorPageIgnoreId)?.Execute(null, new List<WorkflowDocument> { doc }, 0, progress, ct) ?? new List<IAlternative>()).Select(p => p.PageIndex).ToHashSet();
            // The generated list holds 1-based page numbers, hence the +1 here and in the filter
            // below; OCR pages indexed 0 to 4 give a count of 5.
            List<int> pages = ProcessPagesGenerator.GenerateProcessPages(Region.SearchablePages, ocr.Pages.Max(p => p.PageIndex) + 1, Region.Step);
            // Pages keep their OCR order and are joined by newlines; a page with blank PlainText
            // falls back to its recognised lines joined by newlines.
            return string.Join("\n", ocr.Pages.Where(p => pages.Contains(p.PageIndex + 1) && !ignored.Contains(p.PageIndex))
                .Select(p => string.IsNullOrWhiteSpace(p.PlainText) ? string.Join("\n", p.Lines.Select(l => l.Text)) : p.PlainText));
        }

        /// <summary>
        /// Adds the document with the label to the workspace's training data.
        /// </summary>
        public void ExportTraining(WorkflowDocument doc, string label, IProgress<ProgressMessage> progress, CancellationToken ct)
        {
            BuilderWorkspace.ImportBatch(ResolvedModelFolder, new[] { new ClassifierTrainingImport(label, ReadText(doc, progress, ct), doc.StoredFullName, null, TextProfile()) }, null, ct);
        }

        public override List<IAlternative> Execute(List<string> targetText, List<WorkflowDocument> docs, int processId, IProgress<ProgressMessage> progress, CancellationToken ct, bool ignorePageRestrictions = false, string? fileCriteria = ".*", IDocumentProcess? docProcess = null, bool stopOnFirst = false)
        {
            progress?.Report(new ProgressMessage("Executing ONNX classifier locator: " + Name, processId, ProgressTypes.Verbose));
            // Replaced rather than cleared, so earlier calls' result lists are left as they were.
            Results = new List<IClassLocatorResult>();
            List<string> labels = BuilderWorkspace.Labels(ResolvedModelFolder, ActiveModel);
            using InferenceSession session = new InferenceSession(BuilderWorkspace.ModelFile(ResolvedModelFolder, ActiveModel));
            // When target text is given, documents are not read: one pass runs with a null
            // document and the target lines joined by newlines.
            foreach (WorkflowDocument doc in targetText != null && targetText.Any() ? new List<WorkflowDocument> { null } : MatchingDocuments(docs, fileCriteria))
            {
                ct.ThrowIfCancellationRequested();
                Dictionary<string, float> scores = Predict(session, labels, doc == null ? string.Join("\n", targetText) : ReadText(doc, progress, ct));
                // With an empty score map this gives a null label and a score of 0.
                KeyValuePair<string, float> best = scores.OrderByDescending(p => p.Value).FirstOrDefault();
                // Scores become whole percents; a score of 0.837 gives a Confidence of 84.
                Results.Add(new OnnxClassifierResult { Type = best.Key, Confidence = (int)Math.Round(best.Value * 100), Scores = scores, FileNameFull = doc?.StoredFullName, Document = doc });
            }
            ((LocatorField)Fields[0]).Results = Results.Select(p => (IAlternative)new Alternative { Value = p.Type, Confidence = p.Confidence, FileNameFull = p.FileNameFull }).ToList();
            ((LocatorField)Fields[1]).Results = Results.Select(p => (IAlternative)new Alternative { Value = p.Confidence.ToString(), Confidence = p.Confidence, FileNameFull = p.FileNameFull }).ToList();
            return ((LocatorField)Fields[0]).Results.ToList();
        }

        /// <summary>
        /// The model's score of each label for the text.
        /// </summary>
        private static Dictionary<string, float> Predict(InferenceSession session, List<string> labels, string text)
        {
            // Only the first model input is fed: a single string shaped [1] for a one-dimensional
            // input, else [1, 1].
            KeyValuePair<string, NodeMetadata> input = session.InputMetadata.First();
            int[] shape = input.Value.Dimensions.Length == 1 ? new[] { 1 } : new[] { 1, 1 };
            using IDisposableReadOnlyCollection<DisposableNamedOnnxValue> outputs = session.Run(new[] { NamedOnnxValue.CreateFromTensor(input.Key, new DenseTensor<string>(new[] { text }, shape)) });
            foreach (DisposableNamedOnnxValue output in outputs)
            {
                // The first output that is a float tensor or a sequence of maps decides. Tensor
                // scores take labels by index; a score past the label list is named by its index,
                // so a third score with two labels is "2". Labels must be distinct for
                // ToDictionary.
                if (output.Value is Tensor<float> tensor)
                    return tensor.ToArray().Select((score, index) => (Label: index < labels.Count ? labels[index] : index.ToString(), score)).ToDictionary(p => p.Label, p => p.score);
                // Only the first map of the sequence is read, matching the single text sent.
                if (output.Value is IEnumerable<DisposableNamedOnnxValue> maps && maps.FirstOrDefault()?.Value is IDictionary<string, float> map)
                    return new Dictionary<string, float>(map);
            }
            throw new InvalidDataException("The ONNX model gives no label scores (a float tensor or a map of label to score).");
        }
    }
}
