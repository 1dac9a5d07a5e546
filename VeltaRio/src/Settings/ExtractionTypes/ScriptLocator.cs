using CECommon.Interfaces;
using CECommon.Structures;
using CEScripting;

namespace VeltaRio.Settings.ExtractionTypes
{
    /// <summary>
    /// A locator whose values a script of the configuration gives: the script class has the
    /// locator's name (script type folder "Locators") and returns the values it finds in the text
    /// or documents with its method Execute(List of string targetText, List of WorkflowDocument docs).
    /// </summary>
    [Serializable]
    public class ScriptLocator : BaseLocator, IScriptObject
    {
        public override LocatorTypes LocatorType => LocatorTypes.Script;

        public override List<IAlternative> Execute(List<string> targetText, List<WorkflowDocument> docs, int processId, IProgress<ProgressMessage> progress, CancellationToken ct, bool ignorePageRestrictions = false, string? fileCriteria = ".*", IDocumentProcess? docProcess = null, bool stopOnFirst = false)
        {
            progress?.Report(new ProgressMessage("Executing script locator: " + Name, processId, ProgressTypes.Verbose));
            object script = Scripting.CreateInstance(Name, "Locators");
            return (List<IAlternative>?)script.GetType().GetMethod("Execute", new[] { typeof(List<string>), typeof(List<WorkflowDocument>) })!
                .Invoke(script, new object[] { targetText, MatchingDocuments(docs, fileCriteria).ToList() }) ?? new List<IAlternative>();
        }
    }
}
