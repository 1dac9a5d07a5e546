/*
 * Edits a sorting profile's keys and options. The grid's key collection is built lazily from the
 * settings' SortFields, with one SortFieldViewModel per key, and is rebuilt after
 * UpdateSubElements drops it. The context menu's add and remove commands change both the settings
 * list and the grid collection. The selected key's fixed and default values pass through to that
 * key's view model, and the other options write straight into the settings.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using CEActSort.Settings;
using CECommon;
using CECommon.Settings;
using CECommonUI;
using Telerik.Windows.Data;

namespace SolveRia
{
    /// <summary>
    /// View model of a sorting profile: the grid of sort keys (added and removed through its
    /// context menu, whose field values take field placeholders) and the sort options.
    /// </summary>
    public class SortViewModel : SettingsProfileViewModel
    {
        /// <summary>
        /// This is null until Fields is first read, and again after UpdateSubElements.
        /// </summary>
        private RadObservableCollection<SortFieldViewModel> fields;
        private SortFieldViewModel selectedField;

        public SortViewModel(SettingsProfile selectedProfile, TreeViewItemViewModel parent) : base(selectedProfile, parent)
        {
        }

        public SortSettings Settings
        {
            get { return (SortSettings)SelectedProfile; }
        }

        public RadObservableCollection<SortFieldViewModel> Fields
        {
            get
            {
                // Each build wraps the settings' current keys, so edits made through these view
                // models go into the same SortField objects.
                if (fields == null)
                {
                    fields = new RadObservableCollection<SortFieldViewModel>();
                    fields.AddRange(Settings.SortFields.Select(p => new SortFieldViewModel(p, this)));
                }
                return fields;
            }
        }

        public SortFieldViewModel SelectedField
        {
            get { return selectedField; }
            set
            {
                selectedField = value;
                OnPropertyChanged("SelectedField");
            }
        }

        /// <summary>
        /// The fixed value of the selected key, which field placeholders are inserted into.
        /// </summary>
        public string SelectedFieldFixedValue
        {
            get { return selectedField?.FixedValue; }
            set
            {
                // With no key selected, the new value is dropped and no change is raised.
                if (selectedField != null)
                {
                    selectedField.FixedValue = value;
                    OnPropertyChanged("SelectedFieldFixedValue");
                }
            }
        }

        public string SelectedFieldDefaultValue
        {
            get { return selectedField?.DefaultValue; }
            set
            {
                if (selectedField != null)
                {
                    selectedField.DefaultValue = value;
                    OnPropertyChanged("SelectedFieldDefaultValue");
                }
            }
        }

        public bool IsSortInParent
        {
            get { return Settings.IsSortInParent; }
            set
            {
                Settings.IsSortInParent = value;
                OnPropertyChanged("IsSortInParent");
            }
        }

        public int ParentSortLevel
        {
            get { return Settings.ParentSortLevel; }
            set
            {
                Settings.ParentSortLevel = value;
                OnPropertyChanged("ParentSortLevel");
            }
        }

        public UnsortedDocumentLocations UnsortedDocumentLocation
        {
            get { return Settings.UnsortedDocumentLocation; }
            set
            {
                Settings.UnsortedDocumentLocation = value;
                OnPropertyChanged("UnsortedDocumentLocation");
            }
        }

        public IEnumerable<KeyValuePair<string, string>> UnsortedDocumentLocationsList
        {
            get { return EnumHelper.GetAllValuesAndDescriptions<UnsortedDocumentLocations>(); }
        }

        public override void ComposeContextMenu()
        {
            // The menu is rebuilt on each call, so the REMOVE item's enabled state matches the
            // selection at the moment the menu is composed.
            ContextMenuItems.Clear();
            ContextMenuItems.Add(new ContextMenuItem("ADD", Properties.Resources.ContextMenu_Add, RunContextCommand, true, "/SolveRia;component/Images/a.plus.png"));
            // REMOVE is enabled only when a key is selected, and RunContext relies on this when it
            // reads SelectedField.Field.
            ContextMenuItems.Add(new ContextMenuItem("REMOVE", Properties.Resources.ContextMenu_Remove, RunContextCommand, SelectedField != null, "/SolveRia;component/Images/a.cancel.png"));
        }

        protected override void RunContext(string param)
        {
            // The command name is matched after upper-casing, so it is case-insensitive; any other
            // name does nothing.
            switch (param.ToUpper())
            {
                case "ADD":
                    // The placeholder name numbers the new key after the current count: with two
                    // keys it is "<Field3>".
                    SortField field = new SortField { Name = "<Field" + (Settings.SortFields.Count + 1) + ">" };
                    Settings.SortFields.Add(field);
                    Fields.Add(new SortFieldViewModel(field, this));
                    break;
                case "REMOVE":
                    Settings.SortFields.Remove(SelectedField.Field);
                    Fields.Remove(SelectedField);
                    // Clearing the selection means a second REMOVE has no key to act on until
                    // another key is selected.
                    SelectedField = null;
                    break;
            }
        }

        protected override void UpdateSubElements()
        {
            // Dropping the cached collection and raising Fields makes the next read rebuild it
            // from the settings.
            fields = null;
            OnPropertyChanged("Fields");
        }
    }
}
