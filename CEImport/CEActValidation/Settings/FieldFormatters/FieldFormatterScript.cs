using CECommon.Interfaces;
using CECommon.Structures;
using CEScripting;
using VeltaRio.Settings;

namespace CEActValidation.Settings.FieldFormatters
{
    /// <summary>
    /// A formatter of the Script kind: the script class named after the formatter (script type
    /// folder "FieldFormatters") formats with its method string Format(string value).
    /// </summary>
    [Serializable]
    public class FieldFormatterScript : FieldFormatterBase, IScriptObject
    {
        public override string Execute(WorkflowDocument doc, ExtractionResult result, int processId, IProgress<object> progress)
        {
            object script = Scripting.CreateInstance(Name, "FieldFormatters");
            return (string)script.GetType().GetMethod("Format", new[] { typeof(string) }).Invoke(script, new object[] { result.Value });
        }
    }
}
