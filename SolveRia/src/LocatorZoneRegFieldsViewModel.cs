using VeltaRio.Settings.ExtractionTypes;
using CECommon.Interfaces;
using CECommonUI;
using System;
using System.Collections.Specialized;
using System.Linq;
using Telerik.Windows.Data;


namespace SolveRia
{
    public class LocatorZoneRegFieldsViewModel : ObservableObjectWithContext
    {
        RadObservableCollection<LocatorZoneRegFieldViewModel> items;
        LocatorZoneRegFieldViewModel selectedItem;

        /// <summary>
        /// Stores the locator without checking it; the Items getter dereferences it, so it must be
        /// non-null before Items is first read.
        /// </summary>
        public LocatorZoneRegFieldsViewModel(ZoneLocator locator)
        {
            Locator = locator;
        }

        public ZoneLocator Locator
        {
            get;
            set;
        }

        /// <summary>
        /// Mirrors list edits onto the locator: an added view model's Field is appended to
        /// Locator.RegistrationFields, and a removed one's Field is removed from it. Only the first
        /// element of NewItems or OldItems is handled, so each event is expected to carry a single
        /// item. Replace and Move reach the default branch and throw.
        /// </summary>
        private void Items_CollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            switch (e.Action)
            {
                case NotifyCollectionChangedAction.Add:
                    Locator.RegistrationFields.Add(((LocatorZoneRegFieldViewModel)e.NewItems[0]).Field);
                    break;
                case NotifyCollectionChangedAction.Remove:
                    Locator.RegistrationFields.Remove((e.OldItems[0] as LocatorZoneRegFieldViewModel).Field);
                    break;
                case NotifyCollectionChangedAction.Reset:
                    break;
                default:
                    throw new Exception("Unhandled Zone locator fields observablecollection action: " + e.Action.ToString());
            }
        }

        /// <summary>
        /// Every read refills the list with the locator's registration fields. Notifications are
        /// suspended during the refill, so the handler does not run and the locator's fields are
        /// kept.
        /// </summary>
        public RadObservableCollection<LocatorZoneRegFieldViewModel> Items
        {
            get
            {
                // The collection and its handler subscription are created once, on the first read,
                // so later reads reuse the same instance and never subscribe twice.
                if (items == null)
                {
                    items = new RadObservableCollection<LocatorZoneRegFieldViewModel>();
                    items.CollectionChanged += Items_CollectionChanged;
                }

                // With notifications suspended, the refill raises at most a Reset on resume, which
                // the handler ignores. Without a template dialog there is no parent and no mark.
                items.SuspendNotifications();
                items.Clear();
                // Each field gets its own view model, passed a fresh list of all the locator's
                // fields (including itself) cast to IZoneLocatorItem. For example, three fields
                // yield three view models, each holding a three-element list.
                foreach (IZoneLocatorRegField field in Locator.RegistrationFields)
                    items.Add(new LocatorZoneRegFieldViewModel(0, 0, field, Locator.RegistrationFields.Select(p => (IZoneLocatorItem)p).ToList(), Locator.TemplateFileName, null, null));
                items.ResumeNotifications();

                return items;
            }
        }

        public LocatorZoneRegFieldViewModel SelectedItem
        {
            get
            {
                return selectedItem;
            }
            set
            {
                // Comparing first means assigning the current selection again raises no
                // PropertyChanged.
                if (selectedItem != value)
                {
                    selectedItem = value;
                    OnPropertyChanged("SelectedItem");
                }
            }
        }

        protected internal void AddItem()
        {
        }

        protected internal void CopyItem()
        {
        }

        protected internal void RemoveItem()
        {
        }

        /// <summary>
        /// COPY and REMOVE are enabled only when SelectedItem is non-null at the moment the menu is
        /// composed; ADD is always enabled. Each entry's key string is what RunContext later
        /// receives.
        /// </summary>
        public override void ComposeContextMenu()
        {
            ContextMenuItems.Add(new ContextMenuItem(true));
            ContextMenuItems.Add(new ContextMenuItem("ADD", Properties.Resources.ContextMenu_Add, RunContextCommand, true, "/SolveRia;component/Images/a.plus.png"));
            ContextMenuItems.Add(new ContextMenuItem("COPY", Properties.Resources.ContextMenu_Copy, RunContextCommand, SelectedItem != null, "/SolveRia;component/Images/a.copy.png"));
            ContextMenuItems.Add(new ContextMenuItem("REMOVE", Properties.Resources.ContextMenu_Remove, RunContextCommand, SelectedItem != null, "/SolveRia;component/Images/a.cancel.png"));
        }

        protected override void RunContext(string param)
        {
            // Matching upper-cases the parameter, so "add" and "Add" both run AddItem; any key
            // other than ADD, COPY or REMOVE is ignored without error.
            switch (param.ToUpper())
            {
                case "ADD":
                    AddItem();
                    break;
                case "COPY":
                    CopyItem();
                    break;
                case "REMOVE":
                    RemoveItem();
                    break;
                default:
                    break;
            }
        }
    }
}
