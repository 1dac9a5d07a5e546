using CECommon;
using CECommon.Interfaces;
using CECommon.Structures;
using CEImport;
using CEScripting;
using VeltaRio.Settings;

namespace CEActValidation.Settings.ValidationRules
{
    /// <summary>
    /// A rule of the Script kind: the script class named after the rule (script type folder
    /// "ValidationRules") decides with its method bool Validate(string value).
    /// </summary>
    [Serializable]
    public class ValidationRuleScript : ValidationRuleBase, IScriptObject
    {
        public override ValidationRuleTypes ValidationRuleType => ValidationRuleTypes.Script;

        public override ValidationRuleResult Execute(WorkflowDocument doc, ExtractionResult result, int processId, IProgress<object> progress, CancellationToken ct, SrcApplications application, BaseDocumentProcess docProcess, IValidationRuleField ruleField)
        {
            object script = Scripting.CreateInstance(Name, "ValidationRules");
            bool valid = (bool)script.GetType().GetMethod("Validate", new[] { typeof(string) }).Invoke(script, new object[] { result.Value });
            return valid ? new ValidationRuleResult() : ValidationRuleResult.Invalid("Refused by script '" + Name + "'");
        }
    }
}
