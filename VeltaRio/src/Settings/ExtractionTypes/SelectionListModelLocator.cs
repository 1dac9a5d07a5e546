using CECommon.Interfaces;
using CECommon.Structures;
using VeltaRio.Settings.ExtractionTypes.RegionTypes.ModeSpecific;
using VeltaRio.Settings.ExtractionTypes.SelectionList;

namespace VeltaRio.Settings.ExtractionTypes
{
    /// <summary>
    /// Classifies documents against a selection list with a trained model (ModelFolder).
    /// </summary>
    [Serializable]
    public class SelectionListModelLocator : FormatLocator, IClassificationLocator
    {
        public override LocatorTypes LocatorType => LocatorTypes.SelectionListModel;

        public List<ILocatorField> Fields { get; set; } = new List<ILocatorField>();

        public List<IClassLocatorResult> Results { get; set; } = new List<IClassLocatorResult>();

        /// <summary>
        /// The script class run after the classification.
        /// </summary>
        public string AfterClassifyScript { get; set; }

        /// <summary>
        /// The model root (its catalog.json and dataset) and the version used, a folder under it;
        /// the golden set; the dataset part (training or test) exported documents go to; the ONNX
        /// classifier locator combined with the model (Guid.Empty for none).
        /// </summary>
        public string ModelRoot { get; set; }
        public string ModelVersion { get; set; }
        public string GoldenSetPath { get; set; }
        public string GoldenSetTypeFilterRegex { get; set; }
        public string ImportRole { get; set; }
        public Guid CandidateTypesScriptLocatorId { get; set; }
        public Guid ClassifierLocatorId { get; set; }
        public OnnxClassifierLocator? ClassifierLocator => LocatorsCollection.GetItem(ClassifierLocatorId) as OnnxClassifierLocator;
        public bool EnableAutomaticAcceptance { get; set; }
        public PredictionMethod PredictionMethod { get; set; }
        public WorkProcessRecognitionMode WorkProcessRecognitionMode { get; set; }
        public string ModelFolder => Path.Combine(ResolvePath(ModelRoot) ?? "", ModelVersion ?? "");

        /// <summary>
        /// A path relative to the locator's project folder made full; blank stays as it is.
        /// </summary>
        public string ResolvePath(string path)
        {
            return string.IsNullOrWhiteSpace(path) ? path : CEActRouting.Settings.ProjectsCollection.ParseRelativePath(path, ProjectId);
        }

        /// <summary>
        /// How the text is prepared, stored with the dataset's documents; with classifier, that of
        /// the linked classifier locator.
        /// </summary>
        public string TextProfile(bool classifier)
        {
            return classifier ? ClassifierLocator?.TextProfile() ?? "" : "pages=" + Region.SearchablePages + ";ocr=" + OcrSettingsId;
        }

        /// <summary>
        /// The recognised text of each searchable page, by page number.
        /// </summary>
        public IReadOnlyDictionary<int, string> ReadPages(WorkflowDocument doc, IProgress<ProgressMessage> progress, CancellationToken ct)
        {
            OcrResult? ocr = GetOcrResult(doc, 0, progress, ct, null);
            if (ocr == null || !ocr.Pages.Any())
                return new Dictionary<int, string>();
            List<int> pages = ProcessPagesGenerator.GenerateProcessPages(Region.SearchablePages, ocr.Pages.Max(p => p.PageIndex) + 1, Region.Step);
            return ocr.Pages.Where(p => pages.Contains(p.PageIndex + 1))
                .ToDictionary(p => p.PageIndex + 1, p => string.IsNullOrWhiteSpace(p.PlainText) ? string.Join("\n", p.Lines.Select(l => l.Text)) : p.PlainText);
        }

        /// <summary>
        /// The catalog of the model root (catalog.json).
        /// </summary>
        public SelectionListCatalogSnapshot LoadImportCatalog()
        {
            return SelectionListCatalogLoader.Load(Path.Combine(ResolvePath(ModelRoot) ?? "", "catalog.json"));
        }

        /// <summary>
        /// The model engine (CESelectionListModel), registered by the program that holds it: the
        /// process key it predicts for each of the documents.
        /// </summary>
        public static Func<SelectionListModelLocator, List<WorkflowDocument>, IProgress<ProgressMessage>, CancellationToken, IDocumentProcess?, List<string>>? Engine { get; set; }

        public override List<IAlternative> Execute(List<string> targetText, List<WorkflowDocument> docs, int processId, IProgress<ProgressMessage> progress, CancellationToken ct, bool ignorePageRestrictions = false, string? fileCriteria = ".*", IDocumentProcess? docProcess = null, bool stopOnFirst = false)
        {
            progress?.Report(new ProgressMessage("Executing selection list model locator: " + Name, processId, ProgressTypes.Verbose));
            if (Engine == null)
                throw new InvalidOperationException("No selection list model engine to run locator '" + Name + "'");
            List<WorkflowDocument> documents = MatchingDocuments(docs, fileCriteria).ToList();
            List<string> types = Engine(this, documents, progress, ct, docProcess);
            Results = documents.Select((doc, index) => (IClassLocatorResult)new ClassLocatorResult { Type = types[index], FileNameFull = doc.StoredFullName, Document = doc }).ToList();
            return Results.Select(p => (IAlternative)new Alternative { Value = p.Type, FileNameFull = p.FileNameFull }).ToList();
        }
    }
}
