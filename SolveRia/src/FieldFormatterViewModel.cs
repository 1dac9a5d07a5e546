/*
 * Wraps one field formatter in a tree-view node that exposes its name, description and id for
 * binding, checks renames against every formatter and against script class-name rules, and opens
 * an editing dialog. Items is the list the formatter belongs to: RemoveItem deletes from it, and
 * EditItem loads an editable copy from it by Id. When the dialog is about to close, the handler
 * re-reads the formatter from FieldFormattersCollection.AllItems by Id and writes this view model
 * back into the parent's Items wherever the Id matches. That handler requires the parent to be a
 * FieldFormattersViewModel.
 */
using CECommon;
using CECommon.Interfaces;
using CECommonUI;
using CEActValidation.Settings;
using CEActValidation.Settings.FieldFormatters;
using CEScripting;
using SolveRia.Properties;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using Cevm = CEActValidation.Settings.FieldFormatters;

namespace SolveRia
{
    public class FieldFormatterViewModel : TreeViewItemViewModel, IGuidIdentified, ISettingsObjectViewModel, IDisposable
    {
        /// <summary>
        /// Holds the caller's list itself, not a copy, so RemoveItem changes the list the caller
        /// passed in.
        /// </summary>
        private List<FieldFormatterBase> items;
        private string linkedTo;
        private string typeDesc;

        /// <summary>
        /// item must not be null, because the Name, Description and Id getters read from it without
        /// a check.
        /// </summary>
        public FieldFormatterViewModel(TreeViewItemViewModel parent, FieldFormatterBase item, string typeDesc, string linkedTo, List<FieldFormatterBase> items)
            : base(parent, false)
        {
            Item = item;
            this.typeDesc = typeDesc;
            this.linkedTo = linkedTo;
            this.items = items;
        }

        public List<FieldFormatterBase> Items
        {
            get { return items; }
        }

        // ISettingsObjectViewModel

        public ISettingsObject SettingsObject
        {
            // Hands out the same instance that Name, Description and Id edit.
            get { return Item; }
        }

        /// <summary>
        /// Dialog_PreviewClosed replaces this with the instance found in AllItems, so after an edit
        /// it can point to a different object.
        /// </summary>
        public FieldFormatterBase Item { get; set; }

        // Item

        public override string Name
        {
            get
            {
                return Item.Name;
            }
            set
            {
                // Trimming happens before the comparison, so "Date " and "Date" count as the same
                // name; a null value stays null.
                value = value?.Trim();
                // Item.Name.Equals is case-sensitive, so changing only the letter case still goes
                // through the checks below.
                if ((Item.Name == null) || (!Item.Name.Equals(value)))
                {
                    // The duplicate check ignores case and skips Item itself. Renaming "Date" to
                    // "date" therefore passes, because the only match is this formatter.
                    if (!FieldFormattersCollection.AllItems.Any(p => (p.Name.Equals(value, StringComparison.InvariantCultureIgnoreCase)) && (!ReferenceEquals(p, Item))))
                    {
                        // A script formatter's name is checked as a scripting class name, so it
                        // has extra rules.
                        if (Item is Cevm.FieldFormatterScript)
                        {
                            if (MainSettings.IsAdvancedMode)
                            {
                                // An existing class name is reported before the validity check
                                // runs.
                                if (Scripting.ClassNameExists(value))
                                {
                                    MessageHandler.SendPopupError(Resources.Message_ObjectName_Title, string.Format(Resources.Message_Error_ScriptNameExists, value));
                                }
                                else if (Scripting.IsValidClassName(value))
                                {
                                    Item.Name = value;
                                }
                                else
                                {
                                    MessageHandler.SendPopupError(Resources.Message_ObjectName_Title, string.Format(Resources.Message_Error_CClassNameNotValid, value));
                                }
                            }
                            else
                            {
                                MessageHandler.SendPopupError(Resources.Message_ObjectName_Title, Resources.Message_Error_ScriptsNotInStandardMode);
                            }
                        }
                        else
                        {
                            Item.Name = value;
                        }
                    } 
                    else
                    {
                        MessageHandler.SendPopupError(Resources.Message_ObjectName_Title, string.Format(Resources.Message_Error_FormatterNameExists, value));
                    }
                    // Raised even when the rename was rejected, so a bound view reads Name again
                    // and shows the stored name, which is then the old one.
                    OnPropertyChanged("Name");
                }
            }
        }

        public string Description
        {
            get { return Item.Description; }
            set
            {
                // A null stored description is always overwritten, even by null.
                if ((Item.Description == null) || (!Item.Description.Equals(value)))
                {
                    Item.Description = value;
                    OnPropertyChanged("Description");
                }
            }
        }

        public Guid Id
        {
            get { return Item.Id; }
            set
            {
                if (!Item.Id.Equals(value))
                {
                    Item.Id = value;
                    OnPropertyChanged("Id");
                }
            }
        }

        // LinkedTo

        public string LinkedTo
        {
            get { return linkedTo; }
            set
            {
                // Raises the notification on every set, even when the value is unchanged.
                linkedTo = value;
                OnPropertyChanged("LinkedTo");
            }
        }

        internal void RemoveItem()
        {
            // List.Remove drops the first entry equal to Item and does nothing if there is none.
            items.Remove(Item);
        }

        public void EditItem()
        {
            MessageHandler.SendMessage(string.Format(Resources.Message_EditProfile, this.Name));
            // The dialog edits a copy loaded by Id, not Item itself; Item is re-read from AllItems
            // when the dialog closes.
            FieldFormatterBase item = FieldFormattersCollection.LoadSettingsCopy(this.Id, this.Items);
            List<object> parameters = new List<object>();
            parameters.Add(item);
            // Any formatter type not matched below leaves object here, and the cast after
            // CreateInstance then throws InvalidCastException.
            Type vmType = typeof(object);
            ScrollBarVisibility scroll = ScrollBarVisibility.Auto;
            // The checks are not chained, so a type that matches more than one of them ends with
            // the last match.
            if (item is Cevm.FieldFormatterSimple)
            {
                vmType = typeof(FieldFormatterSimpleViewModel);
            }
            if (item is Cevm.FieldFormatterDate)
            {
                vmType = typeof(FieldFormatterDateViewModel);
            }
            if (item is Cevm.FieldFormatterAmount)
            {
                vmType = typeof(FieldFormatterAmountViewModel);
            }
            if (item is Cevm.FieldFormatterScript)
            {
                vmType = typeof(FieldFormatterScriptViewModel);
                // The script editor gets no outer scrollbar and opens maximized below.
                scroll = ScrollBarVisibility.Disabled;
            }
            // The copied formatter is the only constructor argument, so each of these view model
            // types needs a constructor that takes it.
            FieldFormatterBaseViewModel vm = (FieldFormatterBaseViewModel)Activator.CreateInstance(vmType, parameters.ToArray());
            SettingsDialogViewModel settingsDialogViewModel = new SettingsDialogViewModel(vm, this, (item).GetType().ToString(), this.Items) { ScrollBarVisibility = scroll };
            // An open window whose title equals DialogName is brought to the front instead of
            // opening a second dialog for it.
            var window = Application.Current.Windows.OfType<Window>().FirstOrDefault(w => w.Title.Equals(settingsDialogViewModel.DialogName));
            if (window == null)
            {
                SettingsDialog sdw = new SettingsDialog();
                // Subscribed once per new dialog and removed inside the handler, so this view
                // model stays referenced until that dialog closes.
                sdw.PreviewClosed += Dialog_PreviewClosed;
                sdw.DataContext = settingsDialogViewModel;
                // Application.Current.Windows[0] is the first window the application lists.
                sdw.Owner = Application.Current.Windows[0];
                if (item is Cevm.FieldFormatterScript)
                {
                    sdw.WindowState = WindowState.Maximized;
                }
                sdw.Show();
            }
            else
            {
                window.Activate();
            }
        }

        private void Dialog_PreviewClosed(object sender, Telerik.Windows.Controls.WindowPreviewClosedEventArgs e)
        {
            // First throws InvalidOperationException if AllItems no longer holds a formatter with
            // this Id.
            this.Item = FieldFormattersCollection.AllItems.First(p => p.Id.Equals(this.Item.Id));
            // The as-cast yields null if the parent is not a FieldFormattersViewModel, and the
            // loop then throws NullReferenceException.
            for (int i = 0; i < (this.Parent as FieldFormattersViewModel).Items.Count; i++)
            {
                // Every entry with the same Id is replaced, so the parent's list shows this view
                // model with the refreshed Item.
                if (this.Id.Equals((this.Parent as FieldFormattersViewModel).Items[i].Id))
                {
                    (this.Parent as FieldFormattersViewModel).Items[i] = this;
                }
            }
            (sender as SettingsDialog).PreviewClosed -= Dialog_PreviewClosed;
            // Returns focus to the first application window, which is also the dialog's owner.
            Application.Current.Windows[0].Activate();
        }
    }
}
