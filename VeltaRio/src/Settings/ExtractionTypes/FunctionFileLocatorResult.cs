using CECommon.Interfaces;
using CECommon.Structures;

namespace VeltaRio.Settings.ExtractionTypes
{
    /// <summary>
    /// A function of a function file found in a document.
    /// </summary>
    [Serializable]
    public class FunctionFileLocatorResult : IFunctionFileLocatorResult
    {
        public string Type { get; set; }

        public string SubType { get; set; }

        public string FileNameFull { get; set; }

        public string FileName => Path.GetFileName(FileNameFull);

        public List<IAlternative> MatchedWords { get; set; } = new List<IAlternative>();

        public WorkflowDocument Document { get; set; }
    }
}
