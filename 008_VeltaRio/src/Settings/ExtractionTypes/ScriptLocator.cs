using CECommon.Interfaces;
using CECommon.Structures;

namespace VeltaRio.Settings.ExtractionTypes
{
    /// <summary>
    /// A locator whose values a script of the configuration gives: the script document has the
    /// locator's name and is run by the scripting host the program registers (ScriptHost).
    /// </summary>
    [Serializable]
    public class ScriptLocator : BaseLocator, IScriptObject
    {
        /// <summary>
        /// Runs the script of the named locator on the text or documents; set by the program that
        /// hosts the scripts.
        /// </summary>
        public static Func<ScriptLocator, List<string>, List<WorkflowDocument>, IProgress<ProgressMessage>, CancellationToken, List<IAlternative>> ScriptHost { get; set; }

        public override LocatorTypes LocatorType => LocatorTypes.Script;

        public override List<IAlternative> Execute(List<string> targetText, List<WorkflowDocument> docs, int processId, IProgress<ProgressMessage> progress, CancellationToken ct, bool ignorePageRestrictions = false, string? fileCriteria = ".*", IDocumentProcess? docProcess = null, bool stopOnFirst = false)
        {
            progress?.Report(new ProgressMessage("Executing script locator: " + Name, processId, ProgressTypes.Verbose));
            if (ScriptHost == null)
                throw new InvalidOperationException("No scripting host to run script locator '" + Name + "'");
            return ScriptHost(this, targetText, MatchingDocuments(docs, fileCriteria).ToList(), progress, ct) ?? new List<IAlternative>();
        }
    }
}
