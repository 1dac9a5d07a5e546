using CEActRouting.Settings;
using CECommon.Interfaces;
using CECommon.Structures;

namespace VeltaRio.Settings.ExtractionTypes
{
    /// <summary>
    /// Finds which functions of the function files a document is about.
    /// </summary>
    [Serializable]
    public class FunctionFileLocator : BaseLocator
    {
        public override LocatorTypes LocatorType => LocatorTypes.Function;

        /// <summary>
        /// Folder of the function files; a relative path starts from the project folder.
        /// </summary>
        public string? RootFolder { get; set; }

        /// <summary>
        /// The lines of the function files hold a subtype after the type.
        /// </summary>
        public bool ContainsSubType { get; set; }

        /// <summary>
        /// Characters left out of the text and the words before they are compared.
        /// </summary>
        public string? IgnoreChars { get; set; }

        public bool IsIgnoreSpaces { get; set; }

        public bool IsAllowMultipleMatches { get; set; }

        /// <summary>
        /// The function files hold an action set column, substitutions apply to the text, and the
        /// locations (page lines) of the words found are kept.
        /// </summary>
        public bool ContainsActionSet { get; set; }

        public bool IsCharSubstitution { get; set; }

        public bool IsExtractLocations { get; set; }

        /// <summary>
        /// The function's type and subtype, which extraction fields can take.
        /// </summary>
        public List<ILocatorField> Fields { get; set; } = new List<ILocatorField>
        {
            new LocatorField { Id = new Guid("5c1e2f0a-0000-4000-8000-000000000001"), Name = "Type" },
            new LocatorField { Id = new Guid("5c1e2f0a-0000-4000-8000-000000000002"), Name = "SubType" }
        };

        /// <summary>
        /// The functions found in the documents of the last run.
        /// </summary>
        public List<IFunctionFileLocatorResult> Results { get; set; } = new List<IFunctionFileLocatorResult>();

        /// <summary>
        /// Looks the functions up in the caller's text when given, else in each document's
        /// recognition result within the region. Returns null: the functions are in Results.
        /// </summary>
        public override List<IAlternative> Execute(List<string> targetText, List<WorkflowDocument> docs, int processId, IProgress<ProgressMessage> progress, CancellationToken ct, bool ignorePageRestrictions = false, string? fileCriteria = ".*", IDocumentProcess? docProcess = null, bool stopOnFirst = false)
        {
            progress?.Report(new ProgressMessage("Executing function file locator: " + Name, processId, ProgressTypes.Verbose));
            Results = new List<IFunctionFileLocatorResult>();
            OcrReader reader = new OcrReader();
            if (targetText != null && targetText.Any())
            {
                Results.AddRange(reader.SearchFunctionFilesText(targetText, this));
                FieldResults(Results);
                return null;
            }
            foreach (WorkflowDocument doc in MatchingDocuments(docs, fileCriteria))
            {
                ct.ThrowIfCancellationRequested();
                List<IFunctionFileLocatorResult> found = reader.SearchFunctionFilesOcrResult(GetOcrResult(doc, processId, progress, ct, docProcess), this, Region) ?? new List<IFunctionFileLocatorResult>();
                found.ForEach(p => { p.FileNameFull = doc.StoredFullName; p.Document = doc; });
                Results.AddRange(found);
            }
            FieldResults(Results);
            return null;
        }

        /// <summary>
        /// Looks the functions of the locator's function files up in the text. A function file (a
        /// .csv or .txt file in RootFolder) holds a function a line: its type, with ContainsSubType
        /// its subtype, then the words that stand for it, separated by ';'. A function is found
        /// when one of its words stands in the text, ignoring case, the IgnoreChars and with
        /// IsIgnoreSpaces the spaces. The functions found come best first (most words found); only
        /// the best is kept unless IsAllowMultipleMatches.
        /// </summary>
        public List<IFunctionFileLocatorResult> ProcessFunctionFiles(FunctionFileLocator locator, string text)
        {
            int firstWord = locator.ContainsSubType ? 2 : 1;
            string searched = locator.Simplify(text);
            List<(int Count, IFunctionFileLocatorResult Result)> found = new List<(int Count, IFunctionFileLocatorResult Result)>();
            foreach (string file in Directory.GetFiles(ProjectsCollection.ParseRelativePath(locator.RootFolder, locator.ProjectId))
                .Where(p => p.EndsWith(".csv", StringComparison.OrdinalIgnoreCase) || p.EndsWith(".txt", StringComparison.OrdinalIgnoreCase)).Order())
            {
                foreach (string[] values in File.ReadAllLines(file).Select(p => p.Split(';')).Where(p => p.Length > firstWord))
                {
                    int count = values.Skip(firstWord).Select(locator.Simplify).Count(p => p.Length > 0 && searched.Contains(p));
                    if (count > 0)
                        found.Add((count, new FunctionFileLocatorResult { Type = values[0].Trim(), SubType = locator.ContainsSubType ? values[1].Trim() : null }));
                }
            }
            IEnumerable<IFunctionFileLocatorResult> ordered = found.OrderByDescending(p => p.Count).Select(p => p.Result);
            return (locator.IsAllowMultipleMatches ? ordered : ordered.Take(1)).ToList();
        }

        /// <summary>
        /// Gives the Type and SubType fields the types and subtypes found.
        /// </summary>
        private void FieldResults(List<IFunctionFileLocatorResult> results)
        {
            ((LocatorField)Fields[0]).Results = results.Select(p => (IAlternative)new Alternative { Value = p.Type, FileNameFull = p.FileNameFull }).ToList();
            ((LocatorField)Fields[1]).Results = results.Select(p => (IAlternative)new Alternative { Value = p.SubType, FileNameFull = p.FileNameFull }).ToList();
        }

        private string Simplify(string value)
        {
            string ignored = (IgnoreChars ?? "").ToLowerInvariant();
            return new string(value.ToLowerInvariant().Where(c => ignored.IndexOf(c) < 0 && !(IsIgnoreSpaces && char.IsWhiteSpace(c))).ToArray()).Trim();
        }
    }
}
