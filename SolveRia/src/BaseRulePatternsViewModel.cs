/*
 * Base view model for testing a rule pattern against sample input. It holds the pattern, the
 * selected pattern node, five label/value pairs for test inputs and a result string.
 * TestPatternCommand is built once and calls the abstract TestPattern, which each subclass
 * implements to read the test values and set TestResult. A test field is shown only when its label
 * is non-empty, so a subclass makes a field visible just by assigning its label. SendMessage is
 * the progress callback, routing each message by its type.
 */
using CECommon.Structures;
using CECommonUI;
using CEImport.Settings;
using System;
using System.Windows;
using Telerik.Windows.Controls;

namespace SolveRia
{
    public abstract class BaseRulePatternsViewModel : TreeViewItemViewModel
    {
        /// <summary>
        /// Keeps the pattern under test and the settings view model that owns it; neither value is
        /// checked for null here.
        /// </summary>
        public BaseRulePatternsViewModel(RulePattern pattern, RuleSettingsViewModel parent)
        {
            RulePattern = pattern;
            Parent = parent;
        }

        public RulePattern RulePattern { get; set; }
        public BasePatternTreeViewModel SelectedPattern { get; set; }

        private string patternTestValue;
        public string PatternTestValue
        {
            get { return patternTestValue; }
            set
            {
                // Raises change notification only on a real change; the static string.Equals
                // compares nulls safely, so setting null over null raises nothing.
                if (!string.Equals(patternTestValue, value))
                {
                    patternTestValue = value;
                    this.OnPropertyChanged("PatternTestValue");
                }
            }
        }

        /// <summary>
        /// These values and labels raise no change notification when set, so subclasses assign
        /// labels in their constructor before the view binds.
        /// </summary>
        public string TestField1Value { get; set; }
        public string TestField2Value { get; set; }
        public string TestField3Value { get; set; }
        public string TestField4Value { get; set; }
        public string TestField5Value { get; set; }

        public string TestField1Label { get; set; }
        public string TestField2Label { get; set; }
        public string TestField3Label { get; set; }
        public string TestField4Label { get; set; }
        public string TestField5Label { get; set; }

        /// <summary>
        /// Hidden rather than Collapsed keeps the field's layout space, so the remaining fields do
        /// not shift when a label is empty.
        /// </summary>
        public Visibility TestField1Visibility
        {
            get
            {
                return string.IsNullOrEmpty(this.TestField1Label) ? Visibility.Hidden : Visibility.Visible;
            }
        }
        public Visibility TestField2Visibility
        {
            get
            {
                return string.IsNullOrEmpty(this.TestField2Label) ? Visibility.Hidden : Visibility.Visible;
            }
        }
        public Visibility TestField3Visibility
        {
            get
            {
                return string.IsNullOrEmpty(this.TestField3Label) ? Visibility.Hidden : Visibility.Visible;
            }
        }
        public Visibility TestField4Visibility
        {
            get
            {
                return string.IsNullOrEmpty(this.TestField4Label) ? Visibility.Hidden : Visibility.Visible;
            }
        }
        public Visibility TestField5Visibility
        {
            get
            {
                return string.IsNullOrEmpty(this.TestField5Label) ? Visibility.Hidden : Visibility.Visible;
            }
        }

        /// <summary>
        /// The setter does not notify; a subclass raises "TestResult" itself once a test run
        /// finishes.
        /// </summary>
        public string TestResult { get; set; }

        private DelegateCommand testPatternCommand;
        public DelegateCommand TestPatternCommand
        {
            get
            {
                if (this.testPatternCommand == null)
                {
                    // The can-execute delegate always returns true, so the command is never
                    // disabled, even while a test is running.
                    this.testPatternCommand = new DelegateCommand((object p) => { TestPattern(); }, (object p) => { return true; });
                }

                return this.testPatternCommand;
            }
        }

        protected abstract void TestPattern();

        /// <summary>
        /// Error messages go to SendError and every other type goes to SendMessage.
        /// </summary>
        protected void SendMessage(ProgressMessage message)
        {
            if (message.Type == ProgressTypes.Error)
            {
                MessageHandler.SendError(message.Text);
            }
            else
            {
                MessageHandler.SendMessage(message.Text);
            }
        }
    }
}
