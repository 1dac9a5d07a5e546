/*
 * Presents one validation import field as a tree item by reading and writing its name, label,
 * visibility, enabled state and value directly on the wrapped field. Every setter except the name
 * setter raises a change notice only when the value differs; the name setter raises one on each
 * assignment.
 */
using CEActValidation.Settings;
using CECommonUI;

namespace SolveRia
{
    public class ValidationImportFieldViewModel : TreeViewItemViewModel
    {
        public ValidationImportFieldViewModel(ValidationImportField field, CEImport.Settings.CEBaseSettings settings, TreeViewItemViewModel parent)
            : base(parent, false)
        {
            // The field must not be null, because every property below dereferences it.
            Field = field;
            Settings = settings;
        }

        public ValidationImportField Field { get; set; }

        public CEImport.Settings.CEBaseSettings Settings { get; set; }

        public string ImportFieldName
        {
            get
            {
                return Field.Name;
            }
            set
            {
                Field.Name = value;
                OnPropertyChanged("ImportFieldName");
            }
        }

        public string ImportFieldLabel
        {
            get
            {
                return Field.Label;
            }
            set
            {
                if (Field.Label != value)
                {
                    Field.Label = value;
                    OnPropertyChanged("ImportFieldLabel");
                }
            }
        }

        public bool IsVisible
        {
            get
            {
                return Field.IsVisible;
            }
            set
            {
                if (Field.IsVisible != value)
                {
                    Field.IsVisible = value;
                    OnPropertyChanged("IsVisible");
                }
            }
        }

        public bool IsEnabled
        {
            get
            {
                return Field.IsEnabled;
            }
            set
            {
                if (Field.IsEnabled != value)
                {
                    Field.IsEnabled = value;
                    OnPropertyChanged("IsEnabled");
                }
            }
        }

        public string Value
        {
            get
            {
                return Field.Value;
            }
            set
            {
                // Uses string equality, so null and an empty string count as different values, and
                // switching between them raises a notice.
                if (Field.Value != value)
                {
                    Field.Value = value;
                    OnPropertyChanged("Value");
                }
            }
        }
    }
}
