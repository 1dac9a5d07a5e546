/*
 * Reports a check box zone: a mark anywhere in the region gives ReturnValueTrue, and no mark gives
 * ReturnValueFalse.
 */
using CECommon.Interfaces;
using VeltaRio.Settings.ExtractionTypes;
using CECommon.Settings;
using CECommon.Structures;

namespace VeltaRio.Settings
{
    /// <summary>
    /// A check box zone: marked when the recognition finds a mark (any character) in it.
    /// </summary>
    [Serializable]
    public class ZoneLocatorOmrField : ZoneLocatorItem, IZoneLocatorOmrField
    {
        public override ZoneLocatorFieldTypes Type => ZoneLocatorFieldTypes.OMR;

        private SettingsProfile omrSettings;

        public string ReturnValueTrue { get; set; } = "1";

        public string ReturnValueFalse { get; set; } = "0";

        public Guid OmrSettingsId { get; set; }

        public SettingsProfile OmrSettings
        {
            get => omrSettings;
            set { omrSettings = value; OmrSettingsId = value?.Id ?? Guid.Empty; }
        }

        public override List<IAlternative> Read(ZoneLocator locator, WorkflowDocument doc, OcrResult ocr, int processId, IProgress<ProgressMessage> progress, CancellationToken ct)
        {
            // \S matches any single non-space character, so one stray recognised letter in the
            // region already counts as a mark.
            List<IAlternative> marks = ReadText(ocr, @"\S");
            // Always one alternative of confidence 100. Line is the first mark's line, or null
            // when there is no mark, which is also the case with a null ocr.
            return new List<IAlternative> { new Alternative { Value = marks.Any() ? ReturnValueTrue : ReturnValueFalse, Line = marks.FirstOrDefault()?.Line, Confidence = 100 } };
        }
    }
}
