using CECommon.Interfaces;
using CECommon.Settings;
using CECommonUI;

namespace SolveRia
{
    /// <summary>
    /// Editor of a process type that takes an extraction field value: the field and the kind of
    /// extraction field it is (set by the editors derived from it).
    /// </summary>
    public class ActivityProcessTypeFieldViewModel : TreeViewItemViewModel
    {
        public ActivityProcessTypeFieldViewModel(TreeViewItemViewModel parent, ActivityProcessTypeField type) : base(parent, false)
        {
            Settings = type;
        }

        public ActivityProcessTypeField Settings { get; }

        public FieldTypes ExtractionFieldType { get; set; }

        public string FieldName
        {
            get { return Settings.FieldName; }
            set
            {
                Settings.FieldName = value;
                OnPropertyChanged("FieldName");
            }
        }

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
