using System.Collections.Generic;
using System.ComponentModel;

namespace SolveRia.Helper_Classes
{
    /// <summary>
    /// One entry of a check list: checked while the list holds its item; checking adds the item
    /// to the list and unchecking removes it.
    /// </summary>
    public class CheckedListItem<T> : INotifyPropertyChanged
    {
        private readonly ICollection<T> list;

        public CheckedListItem(ICollection<T> list, T item, string description)
        {
            this.list = list;
            Item = item;
            Description = description;
        }

        public event PropertyChangedEventHandler PropertyChanged;

        public T Item { get; }

        public string Description { get; }

        public string Name => Description;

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
                PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(nameof(IsChecked)));
            }
        }
    }
}
