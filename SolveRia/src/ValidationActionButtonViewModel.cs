/*
 * Wraps one action button of a validation profile as an item of the settings tree; each property
 * reads and writes the button directly and each setter raises only its own change notification.
 */
using CECommonUI;
using CEActValidation.Settings;

namespace SolveRia
{
    /// <summary>
    /// One custom action button of a validation profile; setters write straight into the button.
    /// </summary>
    public class ValidationActionButtonViewModel : TreeViewItemViewModel
    {
        public ValidationActionButtonViewModel(ValidationActionButton button, ValidationSettings settings, TreeViewItemViewModel parent)
            : base(parent, false)
        {
            Button = button;
            Settings = settings;
        }

        /// <summary>
        /// The setter lets the button be replaced; the properties below then read from the new one,
        /// with no change notification.
        /// </summary>
        public ValidationActionButton Button { get; set; }

        public ValidationSettings Settings { get; set; }

        /// <summary>
        /// The tree label reads Button.Name on each get, so it shows the same text as ButtonName.
        /// </summary>
        public override string Name => Button.Name;

        public string ButtonName
        {
            get { return Button.Name; }
            set
            {
                Button.Name = value;
                OnPropertyChanged(nameof(ButtonName));
            }
        }

        public string Text
        {
            get { return Button.Text; }
            set
            {
                Button.Text = value;
                OnPropertyChanged(nameof(Text));
            }
        }

        public string ButtonIcon
        {
            get { return Button.Icon; }
            set
            {
                Button.Icon = value;
                OnPropertyChanged(nameof(ButtonIcon));
            }
        }

        public string Action
        {
            get { return Button.Action; }
            set
            {
                Button.Action = value;
                OnPropertyChanged(nameof(Action));
            }
        }
    }
}
