/*
 * Reads the barcodes inside a zone. Read first looks for a barcode result already stored on the
 * document's first medium. When there is none and the profile is barcode settings, it runs barcode
 * recognition on the stored file and stores the first result there, so later barcode zones of that
 * document reuse it. ReadText then keeps the words that lie within the region.
 */
using CEActRecognition;
using CECommon.Interfaces;
using CECommon.Settings;
using CECommon.Structures;
using VeltaRio.Settings.ExtractionTypes;

namespace VeltaRio.Settings
{
    /// <summary>
    /// A zone whose barcodes are read (with the zone's barcode profile).
    /// </summary>
    [Serializable]
    public class ZoneLocatorBarcodeField : ZoneLocatorItem
    {
        public override ZoneLocatorFieldTypes Type => ZoneLocatorFieldTypes.Barcode;

        private SettingsProfile barcodeZoneSettings;

        public Guid BarcodeZoneSettingsId { get; set; }

        public SettingsProfile BarcodeZoneSettings
        {
            get => barcodeZoneSettings;
            set { barcodeZoneSettings = value; BarcodeZoneSettingsId = value?.Id ?? Guid.Empty; }
        }

        public override List<IAlternative> Read(ZoneLocator locator, WorkflowDocument doc, OcrResult ocr, int processId, IProgress<ProgressMessage> progress, CancellationToken ct)
        {
            OcrResult barcodes = doc.Media[0].OcrResults.FirstOrDefault(p => p.ResultType == RecogResultTypes.Barcode);
            // With neither a stored result nor barcode settings, barcodes stays null and ReadText
            // returns an empty list.
            if (barcodes == null && BarcodeZoneSettings is CEActRecognition.Settings.BarcodeSettings settings)
            {
                barcodes = new Recognizer(progress, processId, ct).PerformBarcode(doc.StoredFullName, settings, null, null, doc).First();
                doc.Media[0].OcrResults.Add(barcodes);
            }
            return ReadText(barcodes, null);
        }
    }
}
