/*
 * Base for tree nodes with a check box, holding one check flag that subclasses react to through
 * UpdateCheckState. IsChecked and IsCheckedNoTrigger write the same field and raise the same
 * IsChecked notification, but only IsChecked calls UpdateCheckState, so a value set through
 * IsCheckedNoTrigger updates the display without running it. HasCheckedChildren walks the subtree
 * recursively.
 */
using CECommonUI;

namespace SolveRia
{
    public abstract class CheckedTreeViewItemViewModel : TreeViewItemViewModel
    {
        private bool _isChecked;

        protected abstract void UpdateCheckState();

        public bool IsChecked
        {
            get
            {
                return _isChecked;
            }
            set
            {
                if (_isChecked != value)
                {
                    _isChecked = value;
                    // UpdateCheckState runs after the field changes and before the notification,
                    // so it already sees the new value.
                    UpdateCheckState();
                    OnPropertyChanged("IsChecked");
                }
            }
        }

        public bool IsCheckedNoTrigger
        {
            get
            {
                return _isChecked;
            }
            set
            {
                if (_isChecked != value)
                {
                    _isChecked = value;
                    OnPropertyChanged("IsChecked");
                }
            }
        }

        public CheckedTreeViewItemViewModel(TreeViewItemViewModel parent)
            : base(parent, false, "")
        {
            Parent = parent;
        }

        public bool HasCheckedChildren
        {
            get
            {
                // True when this node itself is checked, before any child is examined.
                if (IsChecked)
                    return true;

                if (HasChildren)
                {
                    foreach (TreeViewItemViewModel child in Children)
                    {
                        // Every child must be a CheckedTreeViewItemViewModel; otherwise the direct
                        // cast throws InvalidCastException.
                        if (((CheckedTreeViewItemViewModel)child).HasCheckedChildren)
                            return true;
                    }
                }

                return false;
            }
        }
    }
}
