/*
 * Wraps one SortField of a sorting profile as a tree item. Every property reads from the wrapped
 * field, and each setter writes into it and raises PropertyChanged, so the grid edits the settings
 * object directly. SortViewModel reaches the wrapped key through Field when it removes the key.
 */
using CEActSort.Settings;
using CECommonUI;

namespace SolveRia
{
    /// <summary>
    /// One sort key of a sorting profile.
    /// </summary>
    public class SortFieldViewModel : TreeViewItemViewModel
    {
        public SortFieldViewModel(SortField field, TreeViewItemViewModel parent) : base(parent, false)
        {
            Field = field;
        }

        public SortField Field { get; }

        /// <summary>
        /// This overrides the tree item's name, so the item shows and renames the sort key itself.
        /// </summary>
        public override string Name
        {
            get { return Field.Name; }
            set
            {
                Field.Name = value;
                OnPropertyChanged("Name");
            }
        }

        public string FixedValue
        {
            get { return Field.FixedValue; }
            set
            {
                Field.FixedValue = value;
                OnPropertyChanged("FixedValue");
            }
        }

        public string DefaultValue
        {
            get { return Field.DefaultValue; }
            set
            {
                Field.DefaultValue = value;
                OnPropertyChanged("DefaultValue");
            }
        }

        public bool IsDescending
        {
            get { return Field.IsDescending; }
            set
            {
                Field.IsDescending = value;
                OnPropertyChanged("IsDescending");
            }
        }
    }
}
