using System.Collections.Generic;
using Telerik.Windows.Controls;

namespace SolveRia.Helper_Classes
{
    /// <summary>
    /// One entry of a check list: checked while the list holds its item; checking adds the item
    /// to the list and unchecking removes it.
    /// </summary>
    public class CheckedListItem<T> : ViewModelBase
    {
        private readonly List<T> list;

        public CheckedListItem(List<T> list, T item, string name)
        {
            this.list = list;
            Item = item;
            Name = name;
        }

        public T Item { get; }

        public string Name { get; }

        public bool IsChecked
        {
            get { return list.Contains(Item); }
            set
            {
                if (value == IsChecked)
                    return;
                if (value)
                    list.Add(Item);
                else
                    list.Remove(Item);
                OnPropertyChanged("IsChecked");
            }
        }
    }
}
