using CECommon.Interfaces;
using CECommonUI;
using CEActValidation.Settings.ValidationRules;
using CEScriptingUI.ViewModels;
using System.ComponentModel.Design;
using Telerik.Windows;
using CECommon;
using CECommon.Structures;
using System;

namespace SolveRia
{
    /// <summary>
    /// ViewModel for Validation Rule of SCRIPT type.
    /// This class is used to show Script Validation Rule's properties in ValidationRuleScriptUserControl.xaml Property form.
    /// </summary>
    public class ValidationRuleScriptViewModel : ValidationRuleBaseViewModel, IScriptViewModel
    {
        /// <summary>
        /// Constructor of ValidationRuleScriptViewModel.
        /// </summary>
        /// <param name="item">Target Script Validation Rule class for Script Type Form</param>
        public ValidationRuleScriptViewModel(ValidationRuleBase item) : base(item)
        {
            // The editor is opened on a script named after the rule, under "ValidationRules", with
            // "SampleValidationRule" as its template.
            this.ScriptEditorVm = new ScriptEditorViewModel(CEScripting.Scripting.GenerateEditor(item.Name, "ValidationRules", "SampleValidationRule"), "ValidationRules");
        }

        /// <summary>
        /// Property of Name used in UI. (Overridden)
        /// It reads and writes the name of the rule directly, since the script is identified by it.
        /// </summary>
        public override string Name
        {
            get
            {
                return this.Item.Name;
            }

            set
            {
                // A null current name always counts as a change.
                if (this.Item.Name == null || !this.Item.Name.Equals(value))
                {
                    this.Item.Name = value;
                    this.OnPropertyChanged(nameof(this.Name));
                }
            }
        }
        /// <summary>
        /// Nested target (conversion) Settings for this ViewModel
        /// (This is a nested object in ViewModel, where ViewModel acts only as a wrapper class for UI to communicate)
        /// </summary>
        public ValidationRuleScript Settings => this.Item as ValidationRuleScript;

        /// <summary>
        /// Property of ScriptEditorVm used in UI.
        /// </summary>
        public ScriptEditorViewModel ScriptEditorVm { get; set; }

        /// <summary>
        /// Process to save Script and its path information.
        /// </summary>
        public void OnSaveAction()
        {
            CEScripting.Scripting.DocumentSave(this.ScriptEditorVm.Document);
        }
        /// <summary>
        /// Process to save the script to a new file named after the rule.
        /// (The existing script remains intact.)
        /// oldName is not used.
        /// </summary>
        /// <param name="oldName">The name of the save source script</param>
        public void OnSaveAsAction(string oldName = "")
        {
            // The new file is named after the current rule name; oldName is ignored.
            CEScripting.Scripting.DocumentSaveAs(this.ScriptEditorVm.Document, this.Name);
        }

        /// <summary>
        /// Process to run a validation test using ScriptingValidationRule.
        /// </summary>
        protected override void ProcessTest()
        {
            // The script is saved first so the test runs the text currently in the editor rather
            // than the version last saved.
            CEScripting.Scripting.DocumentSave(this.ScriptEditorVm.Document);//save script

            //Define processProgress
            ConsoleProgress<Object> processProgress = new ConsoleProgress<Object>((data) =>
            {
                this.UpdateWindow(data);
            });

            // The returned text is not used.
            this.ScriptEditorVm.GetDocumentText();

            //Generate WorkflowDocument
            var wkdoc = new WorkflowDocument(null, "");

            //Execute the validation rule
            var result = this.Item.Execute(
                wkdoc,
                new VeltaRio.Settings.ExtractionResult { Value = this.TestValue, IsValidationConfirmed = true },
                0,
                processProgress,
                new System.Threading.CancellationToken(),
                SrcApplications.Undefined,
                new CEImport.BaseDocumentProcess(0, null),
                null);

            // A failure with a blank error description falls back to "Invalid", so the result is
            // never empty.
            if (result.IsValidAll)
            {
                this.TestResult = "Valid";
            }
            else
            {
                this.TestResult = string.IsNullOrWhiteSpace(result.ErrDescription) ? "Invalid" : result.ErrDescription;
            }
        }
    }
}
