using CECommon.Structures;

namespace CECommon.Interfaces
{
    /// <summary>
    /// A function of a function file whose words were found in a document.
    /// </summary>
    public interface IFunctionFileLocatorResult
    {
        string Type { get; }

        string SubType { get; }

        string FileNameFull { get; set; }

        WorkflowDocument Document { get; set; }
    }
}
