using CECommon.Interfaces;
using CECommon.Structures;

namespace VeltaRio.Settings.ExtractionTypes
{
    /// <summary>
    /// Reads the zones of a template: each field's value from its region of the page.
    /// </summary>
    [Serializable]
    public class ZoneLocator : BaseLocator
    {
        public override LocatorTypes LocatorType => LocatorTypes.Zone;

        public List<IZoneLocatorItem> Fields { get; set; } = new List<IZoneLocatorItem>();

        public List<IZoneLocatorRegField> RegistrationFields { get; set; } = new List<IZoneLocatorRegField>();

        /// <summary>
        /// The zones only mark the template (nothing is read).
        /// </summary>
        public bool IsZoneMarkingOnly { get; set; }

        /// <summary>
        /// Id of the advanced image cleanup profile the template's pages are cleaned with.
        /// </summary>
        public Guid ImageCleanupAdvancedSettingsId { get; set; }

        /// <summary>
        /// The template image the zones are drawn on.
        /// </summary>
        public string TemplateFileName { get; set; }

        /// <summary>
        /// Reads every field on each document; a field's Results get a list per document. Returns
        /// the values of all fields.
        /// </summary>
        public override List<IAlternative> Execute(List<string> targetText, List<WorkflowDocument> docs, int processId, IProgress<ProgressMessage> progress, CancellationToken ct, bool ignorePageRestrictions = false, string? fileCriteria = ".*", IDocumentProcess? docProcess = null, bool stopOnFirst = false)
        {
            progress?.Report(new ProgressMessage("Executing zone locator: " + Name, processId, ProgressTypes.Verbose));
            Fields.OfType<ZoneLocatorItem>().ToList().ForEach(p => p.Results = new List<List<IAlternative>>());
            if (IsZoneMarkingOnly)
                return new List<IAlternative>();
            foreach (WorkflowDocument doc in MatchingDocuments(docs, fileCriteria))
            {
                ct.ThrowIfCancellationRequested();
                OcrResult ocr = GetOcrResult(doc, processId, progress, ct, docProcess);
                foreach (ZoneLocatorItem field in Fields.OfType<ZoneLocatorItem>())
                {
                    List<IAlternative> values = field.Read(this, doc, ocr, processId, progress, ct);
                    values.ForEach(p => p.FileNameFull = doc.StoredFullName);
                    field.Results.Add(values);
                }
            }
            return Fields.OfType<ZoneLocatorItem>().SelectMany(p => p.Results.SelectMany(q => q)).ToList();
        }

        public override List<IAlternative> FieldResults(Guid fieldId)
        {
            return (Fields.FirstOrDefault(p => p.Id.Equals(fieldId)) as ZoneLocatorItem)?.Results.SelectMany(p => p).ToList() ?? new List<IAlternative>();
        }
    }
}
