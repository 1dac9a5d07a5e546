using Telerik.Windows.Data;

namespace CECommonUI
{
    /// <summary>
    /// Node of a tree view: its parent, children, name and icon, its state in the tree, and the
    /// context menu of ObservableObjectWithContext. A node made with expanded starts expanded.
    /// </summary>
    public abstract class TreeViewItemViewModel : ObservableObjectWithContext
    {
        private readonly RadObservableCollection<TreeViewItemViewModel> children = new RadObservableCollection<TreeViewItemViewModel>();
        private bool isExpanded;
        private bool isSelected;
        private bool isEditing;
        private string name;
        private string icon;

        protected TreeViewItemViewModel()
        {
        }

        protected TreeViewItemViewModel(TreeViewItemViewModel parent, bool expanded, string caption = "")
        {
            Parent = parent;
            isExpanded = expanded;
            name = caption;
        }

        public TreeViewItemViewModel Parent { get; set; }

        public RadObservableCollection<TreeViewItemViewModel> Children
        {
            get { return children; }
        }

        public bool HasChildren
        {
            get { return children.Count > 0; }
        }

        public virtual string Name
        {
            get { return name; }
            set
            {
                name = value;
                OnPropertyChanged("Name");
            }
        }

        public virtual string Icon
        {
            get { return icon; }
            set
            {
                icon = value;
                OnPropertyChanged("Icon");
            }
        }

        public bool IsExpanded
        {
            get { return isExpanded; }
            set
            {
                isExpanded = value;
                OnPropertyChanged("IsExpanded");
            }
        }

        public virtual bool IsSelected
        {
            get { return isSelected; }
            set
            {
                isSelected = value;
                OnPropertyChanged("IsSelected");
            }
        }

        /// <summary>
        /// True while the node's name is edited in the tree; IsEditable allows it.
        /// </summary>
        public bool IsEditing
        {
            get { return isEditing; }
            set
            {
                isEditing = value;
                OnPropertyChanged("IsEditing");
            }
        }

        public bool IsEditable { get; set; }

        public bool IsDraggable { get; set; }

        /// <summary>
        /// Fills Children; nodes with children override it.
        /// </summary>
        public virtual void LoadChildren()
        {
        }
    }
}
