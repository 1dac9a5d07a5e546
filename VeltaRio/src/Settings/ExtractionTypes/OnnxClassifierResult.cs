using CECommon.Interfaces;
using CECommon.Structures;

namespace VeltaRio.Settings.ExtractionTypes
{
    /// <summary>
    /// The label an ONNX classifier gives a document, its confidence (percent) and the scores of
    /// all labels.
    /// </summary>
    [Serializable]
    public class OnnxClassifierResult : IClassLocatorResult
    {
        public string Type { get; set; }

        public int Confidence { get; set; }

        public Dictionary<string, float> Scores { get; set; } = new Dictionary<string, float>();

        public string FileNameFull { get; set; }

        public string FileName => Path.GetFileName(FileNameFull);

        public WorkflowDocument Document { get; set; }
    }
}
