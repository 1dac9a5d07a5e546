using CECommon.Interfaces;
using VeltaRio.Settings.ExtractionTypes;
using CECommon.Settings;
using CECommon.Structures;

namespace VeltaRio.Settings
{
    /// <summary>
    /// A registration zone: the text (pattern) whose position on the template (PositionX,
    /// PositionY, percent of the page) marks where the page lies.
    /// </summary>
    [Serializable]
    public class ZoneLocatorRegField : ZoneLocatorItem, IZoneLocatorRegField
    {
        public override ZoneLocatorFieldTypes Type => ZoneLocatorFieldTypes.RegField;

        private SettingsProfile ocrZoneSettings;

        public double PositionX { get; set; }

        public double PositionY { get; set; }

        public string Pattern { get; set; }

        public Guid OcrZoneSettingsId { get; set; }

        public SettingsProfile OcrZoneSettings
        {
            get => ocrZoneSettings;
            set { ocrZoneSettings = value; OcrZoneSettingsId = value?.Id ?? Guid.Empty; }
        }

        public override List<IAlternative> Read(ZoneLocator locator, WorkflowDocument doc, OcrResult ocr, int processId, IProgress<ProgressMessage> progress, CancellationToken ct)
        {
            return ReadText(ocr, Pattern);
        }
    }
}
