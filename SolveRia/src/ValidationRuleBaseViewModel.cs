/*
 * Base of the validation rule editors: name, description and id forward to the wrapped rule and
 * raise a change only when the value really differs. Typing a test value re-checks the test
 * command, which is enabled once the value is not blank. The test first collects the rule's
 * setting errors and, only when there are none, runs the rule on a throwaway document and shows
 * the verdict in TestResult.
 */
using CECommon;
using CECommon.Interfaces;
using CECommon.Structures;
using CECommonUI;
using CEActValidation.Settings.ValidationRules;
using Telerik.Windows.Controls;

namespace SolveRia
{
    /// <summary>
    /// Common base for validation rule view models: exposes the shared name, description and id
    /// of the wrapped rule and tests it on a sample value.
    /// </summary>
    public abstract class ValidationRuleBaseViewModel : TreeViewItemViewModel, ISettingsObjectViewModel
    {
        private string testValue;
        private string testResult;
        private DelegateCommand processTestCommand;

        public ValidationRuleBaseViewModel(ValidationRuleBase item)
        {
            Item = item;
        }

        public ValidationRuleBase Item { get; set; }

        public ISettingsObject SettingsObject => Item;

        public override string Name
        {
            get { return Item.Name; }
            set
            {
                // A null current name is always overwritten and notified; otherwise setting the
                // same text, e.g. "A" over "A", does nothing.
                if (Item.Name == null || !Item.Name.Equals(value))
                {
                    Item.Name = value;
                    OnPropertyChanged(nameof(Name));
                }
            }
        }

        public string Description
        {
            get { return Item.Description; }
            set
            {
                if (Item.Description == null || !Item.Description.Equals(value))
                {
                    Item.Description = value;
                    OnPropertyChanged(nameof(Description));
                }
            }
        }

        public Guid Id
        {
            get { return Item.Id; }
            set
            {
                if (!Item.Id.Equals(value))
                {
                    Item.Id = value;
                    OnPropertyChanged(nameof(Id));
                }
            }
        }

        public string TestValue
        {
            get { return testValue; }
            set
            {
                testValue = value;
                OnPropertyChanged(nameof(TestValue));
                // Without this the test button would keep its old enabled state after the text
                // changes.
                ProcessTestCommand.InvalidateCanExecute();
            }
        }

        public string TestResult
        {
            get { return testResult; }
            set
            {
                testResult = value;
                OnPropertyChanged(nameof(TestResult));
            }
        }

        /// <summary>
        /// Tests the rule on TestValue once one is typed.
        /// </summary>
        public DelegateCommand ProcessTestCommand
        {
            get
            {
                // Created on first use; a value of only spaces keeps it disabled.
                return processTestCommand ??= new DelegateCommand(p => ProcessTest(), p => !string.IsNullOrWhiteSpace(TestValue));
            }
        }

        /// <summary>
        /// Shows the rule's setting errors, or else whether it accepts the test value.
        /// </summary>
        protected virtual void ProcessTest()
        {
            // One line per setting error; empty when the rule's settings pass.
            string errs = string.Join(Environment.NewLine, Item.Validate().Select(p => p.ErrString));
            if (string.IsNullOrWhiteSpace(errs))
            {
                // The rule sees a new empty document and a result holding only TestValue, with no
                // cancellation and progress sent to UpdateWindow.
                var result = Item.Execute(new WorkflowDocument(), new VeltaRio.Settings.ExtractionResult { Value = TestValue }, 0,
                    new ConsoleProgress<object>(UpdateWindow), CancellationToken.None, SrcApplications.Undefined, new CEImport.BaseDocumentProcess(0, null), null);
                // A blank error description falls back to "Invalid".
                errs = result.IsValidAll ? "Valid" : (string.IsNullOrWhiteSpace(result.ErrDescription) ? "Invalid" : result.ErrDescription);
            }
            TestResult = errs;
        }

        /// <summary>
        /// Progress sink for the test run; reports are dropped.
        /// </summary>
        protected void UpdateWindow(object data)
        {
        }
    }
}
