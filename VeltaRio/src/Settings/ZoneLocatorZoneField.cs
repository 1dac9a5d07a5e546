/*
 * Reads all the text the given ocr result holds within the zone's region, with no pattern.
 */
using CECommon.Interfaces;
using VeltaRio.Settings.ExtractionTypes;
using CECommon.Structures;

namespace VeltaRio.Settings
{
    /// <summary>
    /// A fixed zone: all its text is read.
    /// </summary>
    [Serializable]
    public class ZoneLocatorZoneField : ZoneLocatorItem
    {
        public override ZoneLocatorFieldTypes Type => ZoneLocatorFieldTypes.Zone;

        public override List<IAlternative> Read(ZoneLocator locator, WorkflowDocument doc, OcrResult ocr, int processId, IProgress<ProgressMessage> progress, CancellationToken ct)
        {
            // A null pattern makes ReadText search ".+", so every non-empty line in the region is
            // a value.
            return ReadText(ocr, null);
        }
    }
}
