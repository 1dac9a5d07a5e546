using CECommon.Interfaces;
using VeltaRio.Settings.ExtractionTypes;
using CECommon.Structures;

namespace VeltaRio.Settings
{
    /// <summary>
    /// A zone of a zone locator's template: a region of the page whose value it reads.
    /// </summary>
    [Serializable]
    public abstract class ZoneLocatorItem : IZoneLocatorItem
    {
        public Guid Id { get; set; } = Guid.NewGuid();

        public string Name { get; set; }

        public abstract ZoneLocatorFieldTypes Type { get; }

        public Region Region { get; set; } = new Region { Width = 10, Height = 5 };

        public string DefaultValue { get; set; }

        /// <summary>
        /// The values of the last run, a list per document.
        /// </summary>
        public List<List<IAlternative>> Results { get; set; } = new List<List<IAlternative>>();

        /// <summary>
        /// Reads the zone's value on the document.
        /// </summary>
        public abstract List<IAlternative> Read(ZoneLocator locator, WorkflowDocument doc, OcrResult ocr, int processId, IProgress<ProgressMessage> progress, CancellationToken ct);

        /// <summary>
        /// The text of the words within the zone, a value a line.
        /// </summary>
        protected List<IAlternative> ReadText(OcrResult ocr, string pattern)
        {
            List<IExtractionPattern> patterns = new List<IExtractionPattern> { new Pattern(true) { SearchPattern = string.IsNullOrWhiteSpace(pattern) ? ".+" : pattern } };
            return ocr == null ? new List<IAlternative>() : new OcrReader().SearchRegex(ocr, patterns, Region, null, null, null, true, 0) ?? new List<IAlternative>();
        }
    }
}
