using CEActRecognition;
using CEActRecognition.Settings;
using CECommon.Interfaces;
using CECommon.Settings;
using CECommon.Structures;

namespace VeltaRio.Settings.ExtractionTypes
{
    /// <summary>
    /// Finds the barcodes of the documents whose values the patterns match.
    /// </summary>
    [Serializable]
    public class BarcodeLocator : BaseLocator
    {
        private SettingsProfile barcodeSettings;

        public override LocatorTypes LocatorType => LocatorTypes.Barcode;

        public Guid BarcodeSettingsId { get; set; }

        /// <summary>
        /// The barcode profile the documents are read with; setting it sets BarcodeSettingsId.
        /// </summary>
        public SettingsProfile BarcodeSettings
        {
            get => barcodeSettings?.Id == BarcodeSettingsId ? barcodeSettings : SettingsProfile.Find?.Invoke(BarcodeSettingsId) ?? barcodeSettings;
            set { barcodeSettings = value; BarcodeSettingsId = value?.Id ?? Guid.Empty; }
        }

        /// <summary>
        /// Reads the barcodes of each document (its stored barcode result, else read with the
        /// profile) within the region and returns those the patterns match, best first.
        /// </summary>
        public override List<IAlternative> Execute(List<string> targetText, List<WorkflowDocument> docs, int processId, IProgress<ProgressMessage> progress, CancellationToken ct, bool ignorePageRestrictions = false, string? fileCriteria = ".*", IDocumentProcess? docProcess = null, bool stopOnFirst = false)
        {
            progress?.Report(new ProgressMessage("Executing barcode locator: " + Name, processId, ProgressTypes.Verbose));
            List<IAlternative> alternatives = new List<IAlternative>();
            foreach (WorkflowDocument doc in MatchingDocuments(docs, fileCriteria))
            {
                ct.ThrowIfCancellationRequested();
                OcrResult? result = doc.Media[0].OcrResults.FirstOrDefault(p => p.ResultType == RecogResultTypes.Barcode);
                if (result == null && BarcodeSettings is CEActRecognition.Settings.BarcodeSettings settings)
                {
                    result = new Recognizer(progress, processId, ct).PerformBarcode(doc.StoredFullName, settings, null, docProcess, doc).First();
                    doc.Media[0].OcrResults.Add(result);
                }
                List<IAlternative> found = result == null ? null : new OcrReader().SearchRegex(result, Patterns, ignorePageRestrictions ? new Region() : Region, null, null, null, IgnoreEmptyAlternatives, 0, false, stopOnFirst);
                found?.ForEach(p => p.FileNameFull = doc.StoredFullName);
                alternatives.AddRange(found ?? new List<IAlternative>());
            }
            return alternatives.OrderByDescending(p => p.Confidence).ToList();
        }
    }
}
