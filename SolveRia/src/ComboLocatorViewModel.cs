/*
 * A view model for editing the ordered list of items that make up a combo locator. AvailableList
 * offers candidates drawn from every locator kind in LocatorsCollection, while AssignedList holds
 * the items the user has picked. AssignedList starts as a copy of Settings.ComboItems, and its
 * change handler copies each later add or remove back into Settings.ComboItems at the same
 * position. The add and remove commands change only AssignedList, then raise property-changed
 * notifications so that bound views read AvailableList again. AvailableList is rebuilt from
 * scratch on every read.
 */
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Linq;

using CECommon;
using CECommon.Interfaces;
using VeltaRio.Settings;
using VeltaRio.Settings.ExtractionTypes;

using Telerik.Windows.Data;
using Telerik.Windows.Controls;

namespace SolveRia
{
    /// <summary>
    /// Works on the ComboLocator wrapped by the base class and exposes the assigned/available pair
    /// plus commands for moving items between them.
    /// </summary>
    public class ComboLocatorViewModel : BaseLocatorViewModel
    {
        private const string FolderName = "Locators";

        public ComboLocatorViewModel(BaseLocator item)
        : base(item)
        {
            this.LocatorFilterVm = new LocatorFilterViewModel(item);

            // The AssignedList getter runs before the handler is attached, so its initial fill
            // from Settings.ComboItems does not echo back into the settings.
            AssignedList.CollectionChanged
            += new NotifyCollectionChangedEventHandler(AssignedList_CollectionChanged);
        }

        public LocatorFilterViewModel LocatorFilterVm { get; set; }

        /// <summary>
        /// Keeps Settings.ComboItems in the same order as AssignedList, handling only the first
        /// item of each change.
        /// </summary>
        private void AssignedList_CollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            switch (e.Action)
            {
                case NotifyCollectionChangedAction.Add:
                    // The index is read after the add, so appending C to [A, B] gives 2, and C is
                    // inserted at position 2 of the settings list.
                    int newIndex = AssignedList.IndexOf((LocatorComboItem)e.NewItems[0]);

                    // Removing any existing copy first keeps the item from appearing twice in the
                    // settings when it is inserted again.
                    Settings.ComboItems.Remove((LocatorComboItem)e.NewItems[0]);
                    Settings.ComboItems.Insert(newIndex, (LocatorComboItem)e.NewItems[0]);

                    break;
                case NotifyCollectionChangedAction.Remove:
                    Settings.ComboItems.Remove(e.OldItems[0] as LocatorComboItem);

                    break;
                // A reset leaves the settings list as it is.
                case NotifyCollectionChangedAction.Reset:
                    break;

                default:
                    // Move and Replace changes are not mirrored and raise an exception instead.
                    throw new System.Exception("Unhandled AssignedList observablecollection action: " + e.Action.ToString());
            }
        }

        /// <summary>
        /// Null when the wrapped locator is not a ComboLocator.
        /// </summary>
        protected ComboLocator Settings
        {
            get
            {
                return Locator as ComboLocator;
            }
        }

        /// <summary>
        /// Builds a new list on each read. Format, combo, barcode, script and person locators each
        /// appear once with a null field. For the other kinds, each field of each locator becomes
        /// its own entry.
        /// </summary>
        public List<LocatorComboItem> AvailableList
        {
            get
            {
                List<LocatorComboItem> locatorComboItems = new List<LocatorComboItem>();

                LocatorsCollection.FormatLocators.ForEach(p => locatorComboItems.Add(new LocatorComboItem(p, null)));
                // Excludes the locator being edited, so a combo cannot list itself as a member.
                LocatorsCollection.ComboLocators.Where(p => p.Id != Locator.Id).ToList().ForEach(p => locatorComboItems.Add(new LocatorComboItem(p, null)));
                LocatorsCollection.BarcodeLocators.ForEach(p => locatorComboItems.Add(new LocatorComboItem(p, null)));
                LocatorsCollection.ScriptLocators.ForEach(p => locatorComboItems.Add(new LocatorComboItem(p, null)));
                LocatorsCollection.PersonLocators.ForEach(p => locatorComboItems.Add(new LocatorComboItem(p, null)));

                foreach (BaseLocator baseLocator in LocatorsCollection.DatabaseLocators)
                {
                    DatabaseLocator databaseLocator = baseLocator as DatabaseLocator;

                    foreach (IDatabaseLocatorField databaseLocatorField in databaseLocator.Fields)
                    {
                        locatorComboItems.Add(new LocatorComboItem(databaseLocator, databaseLocatorField));
                    }
                }

                foreach (BaseLocator baseLocator in LocatorsCollection.TableLocators)
                {
                    TableLocator tableLocator = baseLocator as TableLocator;

                    foreach (ITableLocatorField tableLocatorField in tableLocator.TableLocatorFields)
                    {
                        locatorComboItems.Add(new LocatorComboItem(tableLocator, tableLocatorField));
                    }
                }

                foreach (BaseLocator baseLocator in LocatorsCollection.ZoneLocators)
                {
                    ZoneLocator zoneLocator = baseLocator as ZoneLocator;

                    foreach (IZoneLocatorItem zoneLocatorField in zoneLocator.Fields)
                    {
                        locatorComboItems.Add(new LocatorComboItem(zoneLocator, zoneLocatorField));
                    }
                }

                foreach (BaseLocator baseLocator in LocatorsCollection.InvoiceLocators)
                {
                    InvoiceLocator invoiceLocator = baseLocator as InvoiceLocator;

                    foreach (IInvoiceLocatorField invoiceLocatorField in invoiceLocator.Fields)
                    {
                        locatorComboItems.Add(new LocatorComboItem(invoiceLocator, invoiceLocatorField));
                    }
                }

                foreach (BaseLocator baseLocator in LocatorsCollection.TrainableLocators)
                {
                    TrainableLocator trainableLocator = baseLocator as TrainableLocator;

                    foreach (ITrainableLocatorField trainableLocatorField in trainableLocator.Fields)
                    {
                        locatorComboItems.Add(new LocatorComboItem(trainableLocator, trainableLocatorField));
                    }
                }

                foreach (BaseLocator baseLocator in LocatorsCollection.FunctionFileLocators)
                {
                    FunctionFileLocator functionFileLocator = baseLocator as FunctionFileLocator;
                    foreach (ILocatorField functionFileLocatorField in functionFileLocator.Fields)
                    {
                        locatorComboItems.Add(new LocatorComboItem(functionFileLocator, functionFileLocatorField));
                    }

                }

                foreach (BaseLocator baseLocator in LocatorsCollection.ClassLocators)
                {
                    ClassLocator classLocator = baseLocator as ClassLocator;

                    foreach (ILocatorField classLocatorField in classLocator.Fields)
                    {
                        locatorComboItems.Add(new LocatorComboItem(classLocator, classLocatorField));
                    }
                }

                foreach (BaseLocator baseLocator in LocatorsCollection.OnnxClassifierLocators)
                {
                    // Uses a direct cast where the other loops use "as".
                    OnnxClassifierLocator classifierLocator = (OnnxClassifierLocator)baseLocator;

                    foreach (ILocatorField classifierLocatorField in classifierLocator.Fields)
                    {
                        locatorComboItems.Add(new LocatorComboItem(classifierLocator, classifierLocatorField));
                    }
                }

                foreach (BaseLocator baseLocator in LocatorsCollection.NlpLocators)
                {
                    NlpLocator nlpLocator = baseLocator as NlpLocator;

                    foreach (INlpLocatorField nlpLocatorField in nlpLocator.Fields)
                    {
                        locatorComboItems.Add(new LocatorComboItem(nlpLocator, nlpLocatorField));
                    }
                }


                // Don't display the locators assigned
                Settings.ComboItems.ForEach(p => locatorComboItems.RemoveAll(q => q.Description.Equals(p.Description)));

                // Now order alphabetically
                return locatorComboItems.OrderBy(p => p.Description).ToList();
            }
        }

        /// <summary>
        /// Built once from Settings.ComboItems on first read. Later changes reach the settings only
        /// through the CollectionChanged handler.
        /// </summary>
        public RadObservableCollection<LocatorComboItem> AssignedList
        {
            get
            {
                if (assignedList == null)
                {
                    assignedList = new RadObservableCollection<LocatorComboItem>();

                    Settings.ComboItems.ForEach(p => assignedList.Add(p));
                }

                return assignedList;
            }
        }

        private RadObservableCollection<LocatorComboItem> assignedList;

        /// <summary>
        /// The selected entry in the available list. Changing it re-evaluates whether the add
        /// command can run.
        /// </summary>
        public LocatorComboItem SelectedAvailable
        {
            get
            {
                return selectedAvailable;
            }

            set
            {
                if (selectedAvailable != value)
                {
                    selectedAvailable = value;

                    OnPropertyChanged("SelectedAvailable");

                    AddAssignedCommand.InvalidateCanExecute();
                }
            }
        }

        private LocatorComboItem selectedAvailable;
        /// <summary>
        /// The position of the selection in AssignedList, where -1 means nothing is selected.
        /// Changing it re-evaluates whether the remove command can run.
        /// </summary>
        public int SelectedAssignedIndex
        {
            get
            {
                return selectedAssignedIndex;
            }

            set
            {
                if (selectedAssignedIndex != value)
                {
                    selectedAssignedIndex = value;

                    OnPropertyChanged("SelectedAssignedIndex");

                    RemoveAssignedCommand.InvalidateCanExecute();
                }
            }
        }

        private int selectedAssignedIndex;


        /// <summary>
        /// Created on first use. It is enabled only while an available item is selected.
        /// </summary>
        public DelegateCommand AddAssignedCommand
        {
            get
            {
                if (addAssignedCommand == null)
                {
                    addAssignedCommand = new DelegateCommand(
                        p => AddAssignedActivity(),
                        p => SelectedAvailable != null);
                }

                return addAssignedCommand;
            }
        }

        private DelegateCommand addAssignedCommand;

        /// <summary>
        /// Created on first use. It is enabled only while an index is selected and the assigned
        /// list is not empty.
        /// </summary>
        public DelegateCommand RemoveAssignedCommand
        {
            get
            {
                if (removeAssignedCommand == null)
                {
                    removeAssignedCommand = new DelegateCommand(
                        p => RemoveAssignedActivity(),
                        p => SelectedAssignedIndex > -1 && AssignedList.Any());
                }

                return removeAssignedCommand;
            }
        }

        private DelegateCommand removeAssignedCommand;

        /// <summary>
        /// Appending to AssignedList fires the handler, which inserts the item into
        /// Settings.ComboItems. The notifications then make the view rebuild AvailableList without
        /// it. Selection moves to the first remaining candidate, or to null when none are left, and
        /// the null selection disables the add command through the setter.
        /// </summary>
        public void AddAssignedActivity()
        {
            if (SelectedAvailable != null)
            {
                AssignedList.Add(SelectedAvailable);

                OnPropertyChanged("AssignedList");
                OnPropertyChanged("AvailableList");

                SelectedAvailable = AvailableList.FirstOrDefault();
            }
        }

        /// <summary>
        /// RemoveAt fires the handler, which drops the item from Settings.ComboItems. The next
        /// rebuild of AvailableList shows the item again, because it no longer matches an assigned
        /// description.
        /// </summary>
        public void RemoveAssignedActivity()
        {
            if (SelectedAssignedIndex > -1 && AssignedList.Any())
            {
                AssignedList.RemoveAt(SelectedAssignedIndex);

                OnPropertyChanged("AssignedList");
                OnPropertyChanged("AvailableList");
            }
        }
    }
}
