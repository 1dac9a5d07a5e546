/*
 * Editor for the file name pattern of a ClassificationTypeFileName; writing Pattern stores the
 * text in the settings and makes the parent node refresh its label and error text.
 */
using CECommonUI;
using _Classification = CEActClassification.Settings;

namespace SolveRia
{
    public class ClassificationTypeFileNameViewModel : TreeViewItemViewModel
    {
        public ClassificationTypeFileNameViewModel(TreeViewItemViewModel parent, _Classification.ClassificationTypeFileName type)
            : base(parent, false)
        {
            Settings = type;
        }

        public _Classification.ClassificationTypeFileName Settings { get; set; }

        public string Pattern
        {
            get => Settings.Pattern;
            // Every assignment raises the notices, even when the text is unchanged.
            set
            {
                Settings.Pattern = value;
                OnPropertyChanged(nameof(Pattern));
                Parent.OnPropertyChanged(nameof(Name));
                Parent.OnPropertyChanged(nameof(ClassificationPatternTreeViewModel.ErrDesc));
            }
        }
    }
}
