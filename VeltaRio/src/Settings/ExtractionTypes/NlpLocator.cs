/*
 * Runs a spaCy model in a python3 child process, over the given target text joined into one text
 * or, when none is given, over each OCR page of each matching document. Each enabled field then
 * takes the entities whose label equals its name, ignoring case, and the return is all fields'
 * results together. Field results are reset before each run, and every Recognize call starts one
 * new process.
 */
using System.Diagnostics;
using System.Text.Json;
using CECommon.Interfaces;
using CECommon.Structures;

namespace VeltaRio.Settings.ExtractionTypes
{
    /// <summary>
    /// Finds named entities in the documents' text with the spaCy model in ModelFolder (run by
    /// python3 with spaCy, the host these models need); each field takes the entities whose label
    /// is its name.
    /// </summary>
    [Serializable]
    public class NlpLocator : FormatLocator
    {
        /// <summary>
        /// The script takes the model path as its first argument, reads the text from standard
        /// input and prints one JSON array with Text, Start, End and Label for each entity.
        /// </summary>
        private const string Script = "import json,sys,spacy\nnlp=spacy.load(sys.argv[1])\nd=nlp(sys.stdin.read())\nprint(json.dumps([{'Text':e.text,'Start':e.start_char,'End':e.end_char,'Label':e.label_} for e in d.ents]))";

        public override LocatorTypes LocatorType => LocatorTypes.Nlp;

        public string ModelFolder { get; set; }

        public List<INlpLocatorField> Fields { get; set; } = new List<INlpLocatorField>();

        public override List<IAlternative> Execute(List<string> targetText, List<WorkflowDocument> docs, int processId, IProgress<ProgressMessage> progress, CancellationToken ct, bool ignorePageRestrictions = false, string? fileCriteria = ".*", IDocumentProcess? docProcess = null, bool stopOnFirst = false)
        {
            progress?.Report(new ProgressMessage("Executing NLP locator: " + Name, processId, ProgressTypes.Verbose));
            // Disabled fields are reset too, so they stay empty rather than keep old results.
            Fields.OfType<LocatorField>().ToList().ForEach(p => p.Results = new List<IAlternative>());
            List<SpacyDoc> spacyDocs = new List<SpacyDoc>();
            if (targetText != null && targetText.Any())
                spacyDocs.Add(Recognize(string.Join(Environment.NewLine, targetText), null));
            // Target text takes precedence: when it is given, no document is read.
            foreach (WorkflowDocument doc in targetText != null && targetText.Any() ? new List<WorkflowDocument>() : MatchingDocuments(docs, fileCriteria))
            {
                ct.ThrowIfCancellationRequested();
                foreach (OcrPage page in GetOcrResult(doc, processId, progress, ct, docProcess)?.Pages ?? new List<OcrPage>())
                    spacyDocs.Add(Recognize(string.Join(Environment.NewLine, page.Lines.Select(p => p.Text)), page));
            }
            foreach (LocatorField field in Fields.OfType<LocatorField>().Where(p => p.IsEnabled))
                field.Results = spacyDocs.SelectMany(d => d.Entities.Where(e => e.Label.Equals(field.Name, StringComparison.OrdinalIgnoreCase))
                    .Select(e => (IAlternative)new Alternative { Value = e.Text, Confidence = 100, Line = d.Page?.Lines.FirstOrDefault(l => l.Text.Contains(e.Text)) })).ToList();
            return Fields.OfType<LocatorField>().SelectMany(p => p.Results).ToList();
        }

        /// <summary>
        /// The entities of the text, found by the model.
        /// </summary>
        protected SpacyDoc Recognize(string text, OcrPage page)
        {
            ProcessStartInfo start = new ProcessStartInfo("python3") { RedirectStandardInput = true, RedirectStandardOutput = true, RedirectStandardError = true };
            start.ArgumentList.Add("-c");
            start.ArgumentList.Add(Script);
            start.ArgumentList.Add(CEActRouting.Settings.ProjectsCollection.ParseRelativePath(ModelFolder, ProjectId));
            using Process process = Process.Start(start);
            // Closing standard input ends the script's read, without which it would wait for more
            // text.
            process.StandardInput.Write(text);
            process.StandardInput.Close();
            string output = process.StandardOutput.ReadToEnd();
            string error = process.StandardError.ReadToEnd();
            process.WaitForExit();
            // A non-zero exit code raises an exception carrying the error output.
            if (process.ExitCode != 0)
                throw new InvalidOperationException("NLP model '" + ModelFolder + "' failed: " + error);
            return new SpacyDoc { Value = text, Page = page, Entities = JsonSerializer.Deserialize<List<Entity>>(output) };
        }
    }
}
