/*
 * Reads the text of a zone: the given ocr result is searched within Region for Pattern, or for any
 * text when Pattern is blank, and each match becomes a value.
 */
using CECommon.Interfaces;
using VeltaRio.Settings.ExtractionTypes;
using CECommon.Settings;
using CECommon.Structures;

namespace VeltaRio.Settings
{
    /// <summary>
    /// A zone whose text is read (all of it, or what the pattern matches).
    /// </summary>
    [Serializable]
    public class ZoneLocatorTextField : ZoneLocatorItem, IZoneLocatorTextField
    {
        public override ZoneLocatorFieldTypes Type => ZoneLocatorFieldTypes.Text;

        private SettingsProfile ocrZoneSettings;

        public int CellCount { get; set; }

        public string Pattern { get; set; }

        public Guid OcrZoneSettingsId { get; set; }

        public Guid IcrSettingsId { get; set; }

        public SettingsProfile OcrZoneSettings
        {
            get => ocrZoneSettings;
            set { ocrZoneSettings = value; OcrZoneSettingsId = value?.Id ?? Guid.Empty; }
        }

        public override List<IAlternative> Read(ZoneLocator locator, WorkflowDocument doc, OcrResult ocr, int processId, IProgress<ProgressMessage> progress, CancellationToken ct)
        {
            // A blank Pattern becomes ".+" in ReadText, and a null ocr gives an empty list.
            return ReadText(ocr, Pattern);
        }
    }
}
