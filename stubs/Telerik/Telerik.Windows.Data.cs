// Stand-in for Telerik UI for WPF, namespace Telerik.Windows.Data: the observable collection with
// suspendable notifications and the item collection of the grid.
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using System.Windows.Controls;

namespace Telerik.Windows.Data
{
    /// <summary>
    /// While notifications are suspended no change is raised; resuming raises one Reset.
    /// </summary>
    public class RadObservableCollection<T> : ObservableCollection<T>
    {
        private bool notificationsSuspended;

        public void AddRange(IEnumerable<T> items)
        {
            bool wasSuspended = notificationsSuspended;
            SuspendNotifications();
            foreach (T item in items)
                Add(item);
            if (!wasSuspended)
                ResumeNotifications();
        }

        /// <summary>
        /// Inserts the items in their order from index on.
        /// </summary>
        public void InsertRange(IEnumerable<T> items, int index)
        {
            foreach (T item in items)
                Insert(index++, item);
        }

        public void SuspendNotifications()
        {
            notificationsSuspended = true;
        }

        public void ResumeNotifications()
        {
            notificationsSuspended = false;
            OnCollectionChanged(new NotifyCollectionChangedEventArgs(NotifyCollectionChangedAction.Reset));
        }

        protected override void OnCollectionChanged(NotifyCollectionChangedEventArgs e)
        {
            if (!notificationsSuspended)
                base.OnCollectionChanged(e);
        }
    }

    /// <summary>
    /// The items of a grid, with their change event public.
    /// </summary>
    public class DataItemCollection
    {
        private readonly ItemCollection items;

        public DataItemCollection(ItemCollection items)
        {
            this.items = items;
        }

        public int IndexOf(object item) => items.IndexOf(item);

        public void Refresh() => items.Refresh();

        public event NotifyCollectionChangedEventHandler CollectionChanged
        {
            add => ((INotifyCollectionChanged)items).CollectionChanged += value;
            remove => ((INotifyCollectionChanged)items).CollectionChanged -= value;
        }
    }
}
