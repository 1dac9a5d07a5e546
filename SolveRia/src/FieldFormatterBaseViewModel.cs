/*
 * Base for the formatter view models. It holds the FieldFormatterBase being edited in Item,
 * forwards Name, Description and Id to it, and offers a test run. Setting TestValue makes
 * ProcessTestCommand re-check whether it can run, and the command is enabled only while TestValue
 * is not blank. ProcessTest validates Item, runs it on the test value when there are no errors,
 * and puts either the errors or the output into TestResult. Subclasses add a typed Settings view
 * over the same Item and may override ProcessTest and ShowRecogSettings.
 */
using CECommon.Interfaces;
using CECommon.Structures;
using CECommonUI;
using VeltaRio.Settings;
using CEActValidation.Settings.FieldFormatters;
using CEScripting;
using System.Reflection.PortableExecutable;
using Telerik.Windows.Controls;

namespace SolveRia
{
    public abstract class FieldFormatterBaseViewModel : TreeViewItemViewModel, ISettingsObjectViewModel, IDisposable
    {
        /// <summary>
        /// Test input and output live only in the view model and are never written to Item.
        /// </summary>
        private string testValue;
        private string testResult;

        public FieldFormatterBaseViewModel(FieldFormatterBase item)
        {
            Item = item;
        }

        /// <summary>
        /// Gets or sets the item.
        /// </summary>
        /// <value>
        /// The item.
        /// </value>
        public FieldFormatterBase Item { get; set; }

        /// <summary>
        /// Gets or sets the name.
        /// </summary>
        /// <value>
        /// The name.
        /// </value>
        public override string Name
        {
            get
            {
                return Item.Name;
            }
            set
            {
                // The null test avoids calling Equals on a null name. A null stored name is always
                // replaced and always notified.
                if (Item.Name == null || !Item.Name.Equals(value))
                {
                    Item.Name = value;
                    OnPropertyChanged(nameof(Name));
                }
            }
        }

        /// <summary>
        /// Gets or sets the description.
        /// </summary>
        /// <value>
        /// The description.
        /// </value>
        public string Description
        {
            get
            {
                return Item.Description;
            }
            set
            {
                if (Item.Description == null || !Item.Description.Equals(value))
                {
                    Item.Description = value;
                    OnPropertyChanged(nameof(Description));
                }
            }
        }

        /// <summary>
        /// Gets or sets the identifier.
        /// </summary>
        /// <value>
        /// The id.
        /// </value>
        public Guid Id
        {
            get
            {
                return Item.Id;
            }
            set
            {
                // Guid is a value type, so Equals compares the identifier values and needs no null
                // test.
                if (!Item.Id.Equals(value))
                {
                    Item.Id = value;
                    OnPropertyChanged(nameof(Id));
                }
            }
        }

        /// <value>
        /// The test value.
        /// </value>
        public string TestValue
        {
            get
            {
                return testValue;
            }
            set
            {
                // Unlike the forwarded properties, this setter notifies even when the value is
                // unchanged. InvalidateCanExecute makes the command re-run its predicate, so the
                // test action turns on or off as the text becomes blank or not.
                testValue = value;
                OnPropertyChanged(nameof(TestValue));
                ProcessTestCommand.InvalidateCanExecute();
            }
        }

        /// <value>
        /// The test result.
        /// </value>
        public string TestResult
        {
            get
            {
                return testResult;
            }
            set
            {
                testResult = value;
                OnPropertyChanged(nameof(TestResult));
            }
        }

        public virtual bool ShowRecogSettings => true;

        /// <value>
        /// The process test command.
        /// </value>
        public DelegateCommand ProcessTestCommand
        {
            get
            {
                // Built on first read and cached in processTestCommand. Its predicate rejects a
                // TestValue that is null, empty or only whitespace.
                return processTestCommand ??= new DelegateCommand((p) =>
                {
                    ProcessTest();
                },
                (p) =>
                {
                    return !String.IsNullOrWhiteSpace(TestValue);
                });
            }
        }
        private DelegateCommand processTestCommand;

        /// <summary>
        /// Processes the test.
        /// </summary>
        protected virtual void ProcessTest()
        {
            // Progress reports are passed to UpdateWindow, which has an empty body in this class.
            var progress = new ConsoleProgress<object>((data) =>
            {
                UpdateWindow(data);
            });

            // Validation messages are joined one per line. For example, two errors "A" and "B"
            // give "A", a newline, then "B", and execution is skipped. No errors give an empty
            // string.
            var errs = String.Join(Environment.NewLine, Item.Validate().Select(p => p.ErrString));

            if (String.IsNullOrWhiteSpace(errs))
            {
                // Runs only when validation produced nothing. It uses a new WorkflowDocument and
                // an ExtractionResult carrying TestValue, with 0 as the third argument, and the
                // returned string replaces errs.
                errs = Item.Execute(new WorkflowDocument(), new VeltaRio.Settings.ExtractionResult()                    
                {
                    Value = TestValue
                },
                0,
                progress);
            }

            // Shows either the validation errors or the output of Execute.
            TestResult = errs;
        }

        /// <summary>
        /// Updates the window.
        /// </summary>
        /// <param name="data">The data.</param>
        protected void UpdateWindow(object data)
        {
        }
        /// <summary>
        /// Exposes the edited item through ISettingsObject.
        /// </summary>
        public ISettingsObject SettingsObject => Item;
    }
}
