/*
 * Edits a date formatter. Scalar properties forward to FieldFormatterDate, and two lists let the
 * user move DateFormats values between an available set and the ordered DateFormatsList. The
 * available set is every enum value not yet assigned, sorted by name. Both bound collections are
 * refilled from DateFormatsList each time their getters run. AddAssigned and RemoveAssigned
 * therefore change DateFormatsList directly and then raise notifications for both lists so the
 * view reads them again. Adds and removes made on AssignedList itself are copied back by the
 * CollectionChanged handler. A dictionary picker lists the known dictionaries behind a "<None>"
 * entry that is stored as null.
 */
using CECommon;
using CECommon.Structures;
using CEActValidation.Settings.FieldFormatters;
using Telerik.Windows.Controls;
using Telerik.Windows.Data;
using VeltaRio.Settings;
using VeltaRio.Settings.ExtractionTypes;
using Dictionary = VeltaRio.Settings.ExtractionTypes.Dictionary;

namespace SolveRia
{
    public class FieldFormatterDateViewModel : FieldFormatterBaseViewModel
    {
        private Telerik.Windows.Data.RadObservableCollection<DateFormats> availableList;
        /// <summary>
        /// Backing collection for AssignedList. RemoveAssignedCommand's predicate also reads this
        /// field directly.
        /// </summary>
        public Telerik.Windows.Data.RadObservableCollection<DateFormats> assignedList;

        /// <summary>
        /// Both selection indices start at 0. The commands treat -1 as "nothing selected".
        /// </summary>
        private int selectedAssignedIndex;
        private int selectedAvailableIndex;
        private List<BaseDataset> dictionariesList;
        
        private DelegateCommand addAssignedCommand;
        private DelegateCommand removeAssignedCommand;

        public FieldFormatterDateViewModel(FieldFormatterBase item) : base(item)
        {
            // Reading AssignedList here fills the collection from DateFormatsList before the
            // handler is attached, so that first fill is not copied back.
            AssignedList.CollectionChanged += AssignedList_CollectionChanged;           
        }

        /// <summary>
        /// Handles the CollectionChanged event of the AssignedList control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.Collections.Specialized.NotifyCollectionChangedEventArgs"/> instance containing the event data.</param>
        /// <exception cref="System.Exception">Unhandled dateformats observablecollection action: " + e.Action.ToString()</exception>
        private void AssignedList_CollectionChanged(object sender, System.Collections.Specialized.NotifyCollectionChangedEventArgs e)
        {
            // Add copies NewItems[0] into DateFormatsList at the same index, and Remove deletes at
            // the old index. Reset is ignored, so clearing AssignedList leaves DateFormatsList as
            // it is. Move, Replace and any other action throw.
            switch (e.Action)
            {
                case System.Collections.Specialized.NotifyCollectionChangedAction.Add:
                    var index = e.NewStartingIndex;
                    Settings.DateFormatsList.Insert(index, (DateFormats)e.NewItems[0]);
                    break;
                case System.Collections.Specialized.NotifyCollectionChangedAction.Remove:
                    Settings.DateFormatsList.RemoveAt(e.OldStartingIndex);
                    break;
                case System.Collections.Specialized.NotifyCollectionChangedAction.Reset:
                    break;
                default:
                    throw new Exception("Unhandled dateformats observablecollection action: " + e.Action.ToString());
            }
        }

        /// <summary>
        /// Gives null when Item is not a FieldFormatterDate, and every accessor below would then
        /// throw.
        /// </summary>
        public FieldFormatterDate Settings => (Item is FieldFormatterDate) ? Item as FieldFormatterDate : null;

        public int MinYear
        {
            get
            {
                return Settings.MinYear;
            }
            set
            {
                // Unlike the other formatter view models, these setters always write and notify,
                // even when the value is unchanged.
                Settings.MinYear = value;
                OnPropertyChanged(nameof(MinYear));
            }
        }

        public int MaxYear
        {
            get
            {
                return Settings.MaxYear;
            }
            set
            {
                Settings.MaxYear = value;
                OnPropertyChanged(nameof(MaxYear));
            }
        }

        public int RoundUpYear
        {
            get
            {
                return Settings.RoundUpYear;
            }
            set
            {
                Settings.RoundUpYear = value;
                OnPropertyChanged(nameof(RoundUpYear));
            }
        }

        public string OutputFormat
        {
            get
            {
                return Settings.OutputFormat;
            }
            set
            {
                Settings.OutputFormat = value;
                OnPropertyChanged(nameof(OutputFormat));
            }
        }

        public AmbiguousDateLogic AmbiguousDateLogic
        {
            get
            {
                return Settings.AmbiguousDateLogic;
            }
            set
            {
                Settings.AmbiguousDateLogic = value;
                OnPropertyChanged(nameof(AmbiguousDateLogic));
            }
        }

        public RadObservableCollection<DateFormats> AvailableList
        {
            get
            {
                // Every enum value minus those already assigned, ordered by name text. Except also
                // drops duplicates. For example, with values C, A, B and A assigned, this gives B,
                // C.
                var dateFormats = Enum.GetValues(typeof(DateFormats)).Cast<DateFormats>().Except(Settings.DateFormatsList).OrderBy(p => p.ToString()).ToList();

                // The same collection instance is reused so bindings keep their reference.
                // Notifications are suspended while it is refilled.
                availableList ??= new RadObservableCollection<DateFormats>();

                availableList.SuspendNotifications();
                availableList.Clear();
                availableList.AddRange(dateFormats);
                availableList.ResumeNotifications();

                return availableList;
            }
        }

        public RadObservableCollection<DateFormats> AssignedList
        {
            get
            {
                // Rebuilt from DateFormatsList on every read, like AvailableList.
                assignedList ??= new RadObservableCollection<DateFormats>();

                assignedList.SuspendNotifications();
                assignedList.Clear();
                assignedList.AddRange(Settings.DateFormatsList);
                assignedList.ResumeNotifications();

                return assignedList;
            }
        }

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
                    OnPropertyChanged(nameof(SelectedAssignedIndex));
                }
                // Re-checking happens even when the index did not change.
                RemoveAssignedCommand.InvalidateCanExecute();
            }
        }

        public int SelectedAvailableIndex
        {
            get
            {
                return selectedAvailableIndex;
            }

            set
            {
                if (selectedAvailableIndex != value)
                {
                    selectedAvailableIndex = value;
                    OnPropertyChanged(nameof(SelectedAvailableIndex));
                }
                AddAssignedCommand.InvalidateCanExecute();
            }
        }

        public BaseDataset SelectedDictionary
        {
            get
            {
                // With no dictionary stored, this shows the first list entry, which is the
                // "<None>" placeholder.
                return Settings.Dictionary ?? DictionariesList.First();
            }

            set
            {
                if (Settings.Dictionary != value)
                {
                    // Choosing the placeholder stores null. Any other choice is cast with "as", so
                    // a BaseDataset that is not a Dictionary is also stored as null.
                    if (value.Name.Equals("<None>"))
                    {
                        Settings.Dictionary = null;
                    }
                    else
                    {
                        Settings.Dictionary = value as Dictionary;
                    }

                    OnPropertyChanged(nameof(SelectedDictionary));
                }
            }
        }

        public List<BaseDataset> DictionariesList
        {
            get
            {
                if (dictionariesList == null)
                {
                    // Built once and cached, so later changes to DatabasesCollection.Dictionaries
                    // do not appear. The placeholder is inserted at index 0.
                    dictionariesList = DatabasesCollection.Dictionaries.ToList();
                    dictionariesList.Insert(0, new Dictionary() { Name = "<None>" });
                }

                return dictionariesList;
            }
        }

        public DelegateCommand AddAssignedCommand
        {
            get
            {
                return addAssignedCommand ??= new DelegateCommand((p) => {
                    AddAssigned();
                },
                (p) =>
                {
                    // Stays false until the AvailableList getter has created availableList.
                    return (availableList?.Any() ?? false) && SelectedAvailableIndex > -1;
                });
            }
        }
                
        public DelegateCommand RemoveAssignedCommand
        {
            get
            {
                return removeAssignedCommand ??= new DelegateCommand((p) => {
                    RemoveAssigned();
                },
                (p) =>
                {
                    // Needs the collection to exist, to hold at least one entry, and to have a
                    // selection other than -1.
                    return assignedList != null && assignedList.Any() && SelectedAssignedIndex != -1;
                });
            }
        }

        public IEnumerable<KeyValuePair<string, string>> AmbiguousDateLogicList
        {
            get 
            {
                // Pairs of enum value text and description for the ambiguity choice.
                return CECommon.EnumHelper.GetAllValuesAndDescriptions<AmbiguousDateLogic>();
            }
        }

        public List<DateFormats> AvailableFormatsList
        {
            get
            {
                // Same filter and order as AvailableList, but returns a new list on each call and
                // touches no bound collection.
                return Enum.GetValues(typeof(DateFormats)).Cast<DateFormats>().Except(Settings.DateFormatsList).OrderBy(p => p.ToString()).ToList();
            }
        }

        internal void AddAssigned()
        {
            // Takes the item from the cached availableList and appends it to DateFormatsList
            // directly, not through AssignedList, so the CollectionChanged handler does not add it
            // a second time. For example, with available [A, B, C] and index 1, B is appended.
            if (SelectedAvailableIndex != -1)
            {
                Settings.DateFormatsList.Add(availableList[SelectedAvailableIndex]);

                // These notifications make the view read both getters again, which refills both
                // collections from the updated settings list.
                OnPropertyChanged(nameof(AssignedList));
                OnPropertyChanged(nameof(AvailableList));

                // The selection moves to the first remaining available entry, or to -1 when none
                // is left.
                if(availableList.Any())
                {
                    SelectedAvailableIndex = 0;
                }
                else
                {
                    SelectedAvailableIndex = -1;
                }

                AddAssignedCommand.InvalidateCanExecute();
            }
        }
                
        internal void RemoveAssigned()
        {
            // Removes by the selected index in the assigned list, which matches DateFormatsList
            // because AssignedList is filled from it in the same order.
            if (SelectedAssignedIndex > -1 && Settings.DateFormatsList.Any())
            {
                Settings.DateFormatsList.RemoveAt(SelectedAssignedIndex);
            }

            // The selection resets to 0 while entries remain. When the list becomes empty, the old
            // index is kept.
            if(Settings.DateFormatsList.Any())
            {
                SelectedAssignedIndex = 0;
            }

            OnPropertyChanged(nameof(AssignedList));
            OnPropertyChanged(nameof(AvailableList));

            RemoveAssignedCommand.InvalidateCanExecute();
        }
    }
}
