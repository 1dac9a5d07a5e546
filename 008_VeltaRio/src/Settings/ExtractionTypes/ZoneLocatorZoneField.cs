using CECommon.Interfaces;
using CECommon.Structures;

namespace VeltaRio.Settings.ExtractionTypes
{
    /// <summary>
    /// A fixed zone: all its text is read.
    /// </summary>
    [Serializable]
    public class ZoneLocatorZoneField : ZoneLocatorItem
    {
        public override List<IAlternative> Read(ZoneLocator locator, WorkflowDocument doc, OcrResult ocr, int processId, IProgress<ProgressMessage> progress, CancellationToken ct)
        {
            return ReadText(ocr, null);
        }
    }
}
