using CECommon.Structures;

namespace CECommon.Interfaces
{
    /// <summary>
    /// The class a classification locator gave a document. Members come with the parts that use
    /// them.
    /// </summary>
    public interface IClassLocatorResult
    {
        string Type { get; set; }

        int Confidence { get; set; }

        string FileNameFull { get; set; }

        string FileName { get; }

        WorkflowDocument Document { get; set; }
    }
}
