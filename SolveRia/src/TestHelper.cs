using CECommon.Structures;
using System.IO;

namespace SolveRia
{
    /// <summary>
    /// Opens test files for the editors' tests.
    /// </summary>
    public static class TestHelper
    {
        /// <summary>
        /// The test file as a document, with the recognition results stored beside it.
        /// </summary>
        public static WorkflowDocument OpenTestDocument(string fileName)
        {
            WorkflowDocument document = new WorkflowDocument(Path.GetFileName(fileName), fileName);
            document.Media[0].OcrResults = OcrResultHandler.LoadOcrResults(fileName, true);
            return document;
        }
    }
}
