using CECommon.Interfaces;
using CECommon.Settings;
using CECommonUI;

namespace SolveRia
{
    /// <summary>
    /// Edits a value taken from an extraction field: the field's name, among the fields of the
    /// kind ExtractionFieldType.
    /// </summary>
    public class ActivityProcessTypeFieldViewModel : TreeViewItemViewModel
    {
        public ActivityProcessTypeFieldViewModel(TreeViewItemViewModel parent, ActivityProcessTypeField type)
            : base(parent, false)
        {
            Settings = type;
        }

        public ActivityProcessTypeField Settings { get; }

        public FieldTypes ExtractionFieldType { get; set; }

        public string ExtractionFieldName
        {
            get { return Settings.ExtractionFieldName; }
            set
            {
                Settings.ExtractionFieldName = value;
                OnPropertyChanged(nameof(ExtractionFieldName));
                Parent?.OnPropertyChanged(nameof(Name));
            }
        }
    }
}
