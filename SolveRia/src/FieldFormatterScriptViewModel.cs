/*
 * Edits a script-based formatter. The constructor builds a ScriptEditorViewModel from
 * Scripting.GenerateEditor, using the item's name, the "FieldFormatters" category and a sample
 * template name. The save actions write the editor's document through Scripting. The test run
 * saves the document and then runs the formatter on TestValue without the base class's Validate
 * step.
 */
using CECommon.Structures;
using CEScripting;
using VeltaRio.Settings;
using CEActValidation.Settings.FieldFormatters;
using CEScriptingUI.ViewModels;
using System.Runtime.CompilerServices;
using CECommonUI;

namespace SolveRia
{
    public class FieldFormatterScriptViewModel : FieldFormatterBaseViewModel, IScriptViewModel
    {
        public FieldFormatterScriptViewModel(FieldFormatterBase item) : base(item)
        {
            ScriptEditorVm = new ScriptEditorViewModel(Scripting.GenerateEditor(item.Name, "FieldFormatters", $"SampleFieldFormatter"), "FieldFormatters");
        }

        public FieldFormatterScript Settings => (Item is FieldFormatterScript) ? Item as FieldFormatterScript : null;

        public void OnSaveAction()
        {
            Scripting.DocumentSave(ScriptEditorVm.Document);
        }

        public void OnSaveAsAction(string oldName = "")
        {
            // The document is saved under the view model's current Name.
            Scripting.DocumentSaveAs(ScriptEditorVm.Document, Name);
        }

        public ScriptEditorViewModel ScriptEditorVm { get; set; }

        protected override void ProcessTest()
        {
            // The editor document is saved before Execute runs, so a test run also saves it.
            Scripting.DocumentSave(ScriptEditorVm.Document);

            var progress = new ConsoleProgress<object>((data) =>
            {
                UpdateWindow(data);
            });

            var src = ScriptEditorVm.GetDocumentText();

            // Unlike the base version, this runs Execute without calling Validate first, and its
            // returned string goes straight to TestResult.
            var errs = Item.Execute(new WorkflowDocument(), new VeltaRio.Settings.ExtractionResult()
            {
                Value = TestValue
            },
            0,
            progress);

            TestResult = errs;
        }
    }
}
