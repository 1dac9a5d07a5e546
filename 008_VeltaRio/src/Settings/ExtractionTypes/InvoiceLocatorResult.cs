using CECommon.Interfaces;
using CECommon.Structures;

namespace VeltaRio.Settings.ExtractionTypes
{
    /// <summary>
    /// The invoice fields found on one document, by field name.
    /// </summary>
    [Serializable]
    public class InvoiceLocatorResult : IInvoiceLocatorResult
    {
        public Dictionary<string, IAlternative> Values { get; set; } = new Dictionary<string, IAlternative>();

        public string FileNameFull { get; set; }

        public string FileName => Path.GetFileName(FileNameFull);

        public WorkflowDocument Document { get; set; }
    }
}
