/*
 * Joins the values of other zones of the same locator. Each id in FieldIds is looked up in
 * locator.Fields, that zone is read, and only its first value is kept.
 */
using CECommon.Interfaces;
using VeltaRio.Settings.ExtractionTypes;
using CECommon.Structures;

namespace VeltaRio.Settings
{
    /// <summary>
    /// A zone whose value joins the first values of its fields, with the separator.
    /// </summary>
    [Serializable]
    public class ZoneLocatorGroupField : ZoneLocatorItem, IZoneLocatorGroupField
    {
        public override ZoneLocatorFieldTypes Type => ZoneLocatorFieldTypes.Group;

        public string ConcatSeparator { get; set; } = "";

        public List<Guid> FieldIds { get; set; } = new List<Guid>();

        public override List<IAlternative> Read(ZoneLocator locator, WorkflowDocument doc, OcrResult ocr, int processId, IProgress<ProgressMessage> progress, CancellationToken ct)
        {
            // A missing zone or an empty read gives null, which string.Join writes as empty:
            // values A, null and C with separator "-" give "A--C".
            List<IAlternative> values = FieldIds.Select(id => locator.Fields.FirstOrDefault(p => p.Id.Equals(id)) as ZoneLocatorItem)
                .Select(p => p?.Read(locator, doc, ocr, processId, progress, ct).FirstOrDefault()).ToList();
            // Line comes from the first value that is not null, and confidence is always 100.
            return new List<IAlternative> { new Alternative { Value = string.Join(ConcatSeparator, values.Select(p => p?.Value)), Line = values.FirstOrDefault(p => p != null)?.Line, Confidence = 100 } };
        }
    }
}
