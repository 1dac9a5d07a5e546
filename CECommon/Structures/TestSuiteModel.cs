using System.IO;
using Newtonsoft.Json;

namespace CECommon.Structures
{
    /// <summary>
    /// A test suite (.otf file, JSON): the documents to run, the workflow activity that runs them,
    /// the fields shown and the file with the expected results that the run is checked against.
    /// </summary>
    public class TestSuiteModel
    {
        /// <summary>
        /// Extensions of the documents a suite runs.
        /// </summary>
        private static readonly string[] documentExtensions = { ".pdf", ".tif", ".tiff", ".jpg", ".jpeg", ".png" };

        /// <summary>
        /// Folders whose documents the suite runs.
        /// </summary>
        public List<string> DocumentFolders { get; set; } = new List<string>();

        /// <summary>
        /// Expected values: a ';'-separated header "file;field;field..." and one line per document
        /// (TestResultsViewModel.ProcessResultsFile checks a run against it).
        /// </summary>
        public string ResultsFile { get; set; }

        public Guid WorkflowId { get; set; }

        /// <summary>
        /// The extraction activity of the workflow that runs on each document.
        /// </summary>
        public Guid ActivityId { get; set; }

        /// <summary>
        /// The fields shown, in order; empty shows every field of the activity.
        /// </summary>
        public List<string> Fields { get; set; } = new List<string>();

        /// <summary>
        /// The documents of the folders, sorted by folder and name.
        /// </summary>
        public List<string> GetDocumentFiles()
        {
            return DocumentFolders.Where(Directory.Exists)
                .SelectMany(p => Directory.GetFiles(p).Where(f => documentExtensions.Contains(Path.GetExtension(f).ToLowerInvariant())).OrderBy(f => f, StringComparer.OrdinalIgnoreCase))
                .ToList();
        }

        public void Save(string fileName)
        {
            File.WriteAllText(fileName, JsonConvert.SerializeObject(this, Formatting.Indented));
        }
    }
}
