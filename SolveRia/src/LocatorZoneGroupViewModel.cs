/*
 * Lets the user build a group zone out of other zones by editing the group's FieldIds through two
 * observable lists: zones still available and zones already assigned. Both lists are built lazily
 * from the shared zone list on first read. The add and remove commands move items between them. A
 * collection-changed handler on the assigned list copies each change into FieldIds, so FieldIds
 * keeps the same order as the assigned list. Testing runs recognition on the assigned zones plus
 * the group and shows the group's first value.
 */
using VeltaRio.Settings;
using CECommon.Interfaces;
using CECommon.Structures;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Collections.Specialized;
using Telerik.Windows.Controls;
using Telerik.Windows.Data;
using CECommonUI;
using CEActRecognition.Engines;

namespace SolveRia
{
    public class LocatorZoneGroupViewModel : LocatorZoneItemViewModel
    {
        private List<IZoneLocatorItem> fieldsList;
        private RadObservableCollection<IZoneLocatorItem> availableFieldsList;
        private RadObservableCollection<IZoneLocatorItem> assignedFieldsList;
        private IZoneLocatorItem selectedAvailable;
        private int selectedAssignedIndex;
        private DelegateCommand addAssignedCommand;
        private DelegateCommand removeAssignedCommand;

        public LocatorZoneGroupViewModel(int imgWidth, int imgHeight, IZoneLocatorItem field, List<IZoneLocatorItem> fields, List<IZoneLocatorRegField> regFields, string srcFile, ZoneLocatorTemplateDialogViewModel parent) : base(imgWidth, imgHeight, field, fields, srcFile, parent)
        {
            Type = ZoneLocatorFieldTypes.GroupField;
            // The shared list of every zone in the template; both lazily built lists are filled
            // from it.
            fieldsList = fields;
        }

        /// <summary>
        /// Null when Settings is not a ZoneLocatorGroupField.
        /// </summary>
        public ZoneLocatorGroupField Field => Settings as ZoneLocatorGroupField;
        public string ConcatSeparator
        {
            get => Field.ConcatSeparator;
            set
            {
                // Writes to every group zone currently selected in the parent, so several groups
                // can be edited at once; a zone that already holds the value raises no change
                // notification.
                foreach (LocatorZoneGroupViewModel @field in parent.SelectedItems.Where(p => p is LocatorZoneGroupViewModel))
                {
                    if (@field.Field.ConcatSeparator != value)
                    {
                        @field.Field.ConcatSeparator = value;
                        @field.OnPropertyChanged();
                    }
                }
            }
        }

        public RadObservableCollection<IZoneLocatorItem> AvailableFieldsList
        {
            get
            {
                if (availableFieldsList == null)
                {
                    availableFieldsList = new RadObservableCollection<IZoneLocatorItem>();

                    // Excludes the group's own settings and any zone whose Id is already in
                    // FieldIds, so a zone appears in at most one of the two lists when they are
                    // first built.
                    foreach (var field in fieldsList.Where(p => p != Field && !Field.FieldIds.Any(q => q.Equals(p.Id))))
                    {
                        availableFieldsList.Add(field);
                    }
                }
                return availableFieldsList;
            }
        }

        public RadObservableCollection<IZoneLocatorItem> AssignedFieldsList
        {
            get
            {
                if (assignedFieldsList == null)
                {
                    assignedFieldsList = new RadObservableCollection<IZoneLocatorItem>();
                    // The handler is attached before the initial fill, so FieldIds stays in step
                    // from the first item on; Reset notifications are ignored by the handler.
                    assignedFieldsList.CollectionChanged += AssignedList_CollectionChanged;
                    // Ordered by each Id's position in FieldIds; for example FieldIds [C, A] gives
                    // the assigned list C then A, whatever their order in fieldsList.
                    assignedFieldsList.AddRange(fieldsList.Where(p => Field.FieldIds.Contains(p.Id)).OrderBy(p => Field.FieldIds.IndexOf(p.Id)));
                }
                return assignedFieldsList;
            }
        }

        private void AssignedList_CollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            int i;
            switch (e.Action)
            {
                case NotifyCollectionChangedAction.Add:
                    // Only the first new or old item is read, so each notification is expected to
                    // carry a single item.
                    i = assignedFieldsList.IndexOf((IZoneLocatorItem)e.NewItems[0]);
                    // Removing before inserting keeps an Id from appearing twice; for example,
                    // adding C at index 2 to FieldIds [A, B] gives [A, B, C].
                    Field.FieldIds.Remove(((IZoneLocatorItem)e.NewItems[0]).Id);
                    Field.FieldIds.Insert(i, ((IZoneLocatorItem)e.NewItems[0]).Id);
                    break;
                case NotifyCollectionChangedAction.Remove:
                    Field.FieldIds.Remove((e.OldItems[0] as IZoneLocatorItem).Id);
                    break;
                case NotifyCollectionChangedAction.Reset:
                    break;
                // Move and Replace reach this branch and throw, so reordering the assigned list in
                // place is not supported.
                default:
                    throw new Exception("Unhandled assigned fields observablecollection action: " + e.Action.ToString());
            }
        }

        public IZoneLocatorItem SelectedAvailable
        {
            get { return selectedAvailable; }
            // CanExecute is refreshed even when the value is unchanged.
            set { if (selectedAvailable != value) { selectedAvailable = value; OnPropertyChanged(); } AddAssignedCommand.InvalidateCanExecute(); }
        }
        public int SelectedAssignedIndex
        {
            get { return selectedAssignedIndex; }
            set
            {
                selectedAssignedIndex = value;
                OnPropertyChanged();
                RemoveAssignedCommand.InvalidateCanExecute();
            }
        }
        public DelegateCommand AddAssignedCommand
        {
            get
            {
                if (addAssignedCommand == null)
                {
                    // Reads the availableFieldsList field directly, so AvailableFieldsList must
                    // have been read (for example by a binding) before the command is queried.
                    addAssignedCommand = new DelegateCommand(p => AddAssignedField(),
                        p => availableFieldsList.Any() && SelectedAvailable != null);
                }
                return addAssignedCommand;
            }
        }
        public DelegateCommand RemoveAssignedCommand
        {
            get
            {
                if (removeAssignedCommand == null)
                {
                    // Enabled only once the assigned list has been built, holds items, and has a
                    // selection.
                    removeAssignedCommand = new DelegateCommand(p => RemoveAssignedDocumentType(),
                        p => assignedFieldsList != null && assignedFieldsList.Any() && SelectedAssignedIndex != -1);
                }
                return removeAssignedCommand;
            }
        }

        internal void AddAssignedField()
        {
            if (SelectedAvailable != null)
            {
                // Adding first fires the collection handler, which appends the Id to FieldIds at
                // the matching index before the zone leaves the available list.
                assignedFieldsList.Add(SelectedAvailable);
                AvailableFieldsList.Remove(SelectedAvailable);

                // When the available list becomes empty, the selection is not reset, and the
                // command disables itself through its empty-list check.
                if (availableFieldsList.Any())
                {
                    SelectedAvailable = availableFieldsList.First();
                }

                AddAssignedCommand.InvalidateCanExecute();
            }
        }
        internal void RemoveAssignedDocumentType()
        {
            if (SelectedAssignedIndex > -1 && assignedFieldsList.Any())
            {
                // The zone goes back to the end of the available list, not to its original place;
                // removing it from the assigned list then drops its Id from FieldIds through the
                // handler.
                availableFieldsList.Add(assignedFieldsList[selectedAssignedIndex]);
                assignedFieldsList.RemoveAt(SelectedAssignedIndex);
            }

            // After a removal, the selection moves to the first remaining assigned zone, or to -1
            // so the remove command disables itself.
            if (assignedFieldsList.Any())
            {
                SelectedAssignedIndex = 0;
            }
            else
            {
                SelectedAssignedIndex = -1;
            }

            RemoveAssignedCommand.InvalidateCanExecute();
        }

        protected override void ShowTestResult()
        {
            base.ShowTestResult();
        }
        internal override void TestZone()
        {
            CancellationTokenSource cts = new CancellationTokenSource();

            try
            {
                // Assigned zones come first and the group itself is last; for example, assigned
                // [A, B] gives [A, B, Group]. The engine fills each item's Results, and only page
                // "1" is searched.
                List<IZoneLocatorItem> results = [.. assignedFieldsList];
                results.Add(Field);

                var engine = new ZoneEngineAbbyy(new ConsoleProgress<ProgressMessage>((ProgressMessage data) => SendMessage(data)), 0, cts.Token);
                engine.PerformZoneRecog([new WorkflowDocument(System.IO.Path.GetFileName(CurrentImage), CurrentImage)], results, [],
                    null, null, new Region() { SearchablePages = "1" });

                // Shows the first value of the group's first result set; an empty result throws
                // and is reported by the catch below.
                MessageHandler.SendPopupMessage(Properties.Resources.Message_GroupZoneResult_Title, Properties.Resources.Message_GroupZoneResult + results.Last().Results[0][0].Value);
            }
            catch (Exception ex)
            {
                MessageHandler.SendPopupError(Properties.Resources.Message_GroupZoneResult_Title, Properties.Resources.Message_GroupZoneResult + ex.Message);
            }
        }
    }
}
