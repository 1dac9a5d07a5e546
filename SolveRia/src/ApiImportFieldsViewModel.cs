/*
 * Keeps an observable list of field view models in step with the container's ApiImportFields list.
 * RefreshFields loads the list from settings with notifications suspended. After that, every add,
 * move or remove on Fields is copied into the settings list by the CollectionChanged handler. The
 * commands add, remove and reorder fields, and changing the selection re-checks which commands can
 * run.
 */
using CECommon.Interfaces;
using Telerik.Windows.Controls;
using Telerik.Windows.Data;
using System.Linq;
using CECommon.Structures;
using CECommonUI;
using System;
using CECommon;

namespace SolveRia
{
    public sealed class ApiImportFieldsViewModel : TreeViewItemViewModel
    {
        RadObservableCollection<ApiImportFieldViewModel> fields;
        ApiImportFieldViewModel selectedField;
        private DelegateCommand addFieldCommand;
        private DelegateCommand removeFieldCommand;
        private DelegateCommand moveUpFieldCommand;
        private DelegateCommand moveDownFieldCommand;

        public ApiImportFieldsViewModel(IApiImportFieldsContainer settings, TreeViewItemViewModel parent) : base(parent, false)
        {
            // Settings must be set before RefreshFields, which reads from it.
            Settings = settings;

            RefreshFields();
        }

        /// <summary>
        /// For Add and Move, the item's field is removed from the settings list and reinserted at
        /// the item's new index in Fields, so both lists keep the same order. For example, moving
        /// index 2 to 0 reinserts the field at 0. Math.Max turns a missing index (-1) into 0. Only
        /// the first changed item is handled. Reset leaves the settings list untouched, and any
        /// other action throws.
        /// </summary>
        private void Fields_CollectionChanged(object sender, System.Collections.Specialized.NotifyCollectionChangedEventArgs e)
        {
            switch (e.Action)
            {
                case System.Collections.Specialized.NotifyCollectionChangedAction.Add:
                case System.Collections.Specialized.NotifyCollectionChangedAction.Move:
                    int index = Fields.IndexOf(e.NewItems[0] as ApiImportFieldViewModel);
                    Settings.ApiImportFields.Remove((e.NewItems[0] as ApiImportFieldViewModel).Field);
                    Settings.ApiImportFields.Insert(Math.Max(index, 0), (e.NewItems[0] as ApiImportFieldViewModel).Field);
                    OnPropertyChanged("Name");
                    break;

                case System.Collections.Specialized.NotifyCollectionChangedAction.Remove:
                    Settings.ApiImportFields.Remove((e.OldItems[0] as ApiImportFieldViewModel).Field);
                    OnPropertyChanged("Name");
                    break;

                case System.Collections.Specialized.NotifyCollectionChangedAction.Reset:
                    OnPropertyChanged("Name");
                    break;

                default:
                    throw new Exception("Unhandled ApiImportField observablecollection action: " + e.Action.ToString());
            }
        }

        private IApiImportFieldsContainer Settings { get; set; }

        public RadObservableCollection<ApiImportFieldViewModel> Fields
        {
            get
            {
                // Created on first access, with the sync handler attached exactly once.
                if (fields == null)
                {
                    fields = new RadObservableCollection<ApiImportFieldViewModel>();
                    fields.CollectionChanged += Fields_CollectionChanged;
                }

                return fields;
            }
        }
        public ApiImportFieldViewModel SelectedField
        {
            get => selectedField;
            set
            {
                if (selectedField != value)
                {
                    selectedField = value;
                    OnPropertyChanged("SelectedField");
                    // The default-value proxy follows the selection, so it must be refreshed too.
                    OnPropertyChanged("SelectedFieldDefaultValue");

                    // All three commands depend on having a selection and must re-check whether
                    // they can run.
                    RemoveFieldCommand.InvalidateCanExecute();
                    MoveDownFieldCommand.InvalidateCanExecute();
                    MoveUpFieldCommand.InvalidateCanExecute();
                }
            }
        }
        public string SelectedFieldDefaultValue
        {
            // Returns null when nothing is selected; the setter then does nothing.
            get => selectedField?.DefaultValue;
            set
            {
                if (selectedField != null && selectedField.DefaultValue != value)
                {
                    selectedField.DefaultValue = value;
                    OnPropertyChanged("SelectedFieldDefaultValue");
                }
            }
        }
        public DelegateCommand AddFieldCommand
        {
            get
            {
                addFieldCommand ??= new DelegateCommand(p => { AddField(); }, p => true);

                return addFieldCommand;
            }
        }
        public DelegateCommand RemoveFieldCommand
        {
            get
            {
                removeFieldCommand ??= new DelegateCommand(p => { RemoveField(); }, p => SelectedField != null);

                return removeFieldCommand;
            }
        }
        public DelegateCommand MoveUpFieldCommand
        {
            get
            {
                moveUpFieldCommand ??= new DelegateCommand(p => { MoveUpField(p as ApiImportFieldViewModel); }, p => SelectedField != null);

                return moveUpFieldCommand;
            }
        }
        public DelegateCommand MoveDownFieldCommand
        {
            get
            {
                moveDownFieldCommand ??= new DelegateCommand(p => { MoveDownField(p as ApiImportFieldViewModel); }, p => SelectedField != null);

                return moveDownFieldCommand;
            }
        }

        protected internal void AddField()
        {
            ApiImportField settings = new ApiImportField();
            int i = 1;
            settings.Name = "NewField" + i.ToString();
            // Keeps changing the number until no existing field has exactly that name; the
            // comparison is case-sensitive.
            while (Fields.Any(p => p.Name.Equals(settings.Name)))
            {
                settings.Name = "NewField" + (i++).ToString();
            }

            // The new view model goes through Fields, so the handler inserts its field into the
            // settings list at the same position.
            Fields.Add(new ApiImportFieldViewModel(settings, Settings.ApiImportFields, this));
            CECommonUI.MessageHandler.SendMessage(SolveRia.Properties.Resources.Message_Account_Added);
        }
        protected internal void RemoveField()
        {
            CECommonUI.MessageHandler.SendMessage("Field removed: " + SelectedField.Name);
            if (SelectedField != null)
            {
                // Removing from the collection triggers the handler, which also removes the field
                // from the settings list.
                fields.Remove(SelectedField);
            }
            OnPropertyChanged("Fields");
        }

        private void MoveUpField(ApiImportFieldViewModel p)
        {
            // Uses the command argument if one is given, otherwise the selection; an item not in
            // the list gets -1 and nothing moves.
            var field = p ?? SelectedField;
            var index = Fields.IndexOf(field);

            // The first item cannot move up; Move raises a Move event, which the handler copies
            // into the settings order.
            if (index > 0)
            {
                Fields.Move(index, index - 1);
            }
        }
        private void MoveDownField(ApiImportFieldViewModel p)
        {
            var field = p ?? SelectedField;
            var index = Fields.IndexOf(field);

            // The last item cannot move down, and an unknown item (-1) is ignored.
            if (index >= 0 && index < Fields.Count - 1)
            {
                Fields.Move(index, index + 1);
            }
        }

        private void RefreshFields()
        {
            // Without suspension, each Add would reach the handler, which removes and reinserts
            // into the same settings list this loop is enumerating.
            Fields.SuspendNotifications();
            fields.Clear();
            foreach (var item in Settings.ApiImportFields)
            {
                Fields.Add(new ApiImportFieldViewModel(item, Settings.ApiImportFields, this));
            }
            fields.ResumeNotifications();
        }
    }
}
