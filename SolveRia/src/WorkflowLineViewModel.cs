/*
 * Wraps one settings profile, a workflow or a rule set, as a tree node that can be renamed,
 * removed and opened for editing. It keeps the profile as Item and the shared list it came from as
 * Items. Renaming checks the new name against either the workflow profiles or the rule profiles,
 * depending on the profile's type. EditItem edits a copy of the profile in a maximized
 * SettingsDialog, reusing a dialog already open under the same title.
 */
using Telerik.Windows.Controls;
using CECommonUI;
using CECommon.Interfaces;
using CECommon.Settings;
using CEImport.Settings;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;

namespace SolveRia
{
    public class WorkflowLineViewModel : TreeViewItemViewModel,
                                         IGuidIdentified,
                                         ISettingsObjectViewModel, IDisposable
    {
        /// <summary>
        /// The list reference is kept, not copied, so RemoveItem and EditItem act on the caller's
        /// list.
        /// </summary>
        public WorkflowLineViewModel(TreeViewItemViewModel parent, SettingsProfile item, string typeDesc, string linkedTo, List<SettingsProfile> items) : base(parent, false)
        {
            Item = item;
            this.typeDesc = typeDesc;
            this.linkedTo = linkedTo;
            this.items = items;
        }

        #region Model

        private List<SettingsProfile> items;
        public List<SettingsProfile> Items { get => items; }



        /// <summary>
        /// Exposes the same profile as Item through the ISettingsObject interface.
        /// </summary>
        public ISettingsObject SettingsObject { get => Item; }
        public SettingsProfile Item { get; set; }
        public override string Name
        {
            get
            {
                return Item.Name;
            }
            set
            {
                // Trimmed before comparing, so surrounding spaces neither count as a change nor
                // reach the stored name.
                value = value?.Trim();
                if (Item.Name == null || !Item.Name.Equals(value))
                {
                    // Workflow names must be unique among workflow profiles, ignoring case and the
                    // profile itself: with "Import" taken, entering "import" shows the exists
                    // popup and keeps the old name.
                    if (Item is Workflow)
                    {
                        if (!ProfilesCollection.WorkflowProfiles.Any(p => p.Name.Equals(value, StringComparison.InvariantCultureIgnoreCase) && p != Item))
                        {
                            Item.Name = value;
                        }
                        else
                        {
                            MessageHandler.SendPopupError(
                                Properties.Resources.Message_ObjectName_Title,
                                string.Format(Properties.Resources.Message_Error_ProjectFileExists, value));
                        }
                    }

                    // Rule settings are checked against the rule profiles instead; a profile of
                    // neither type is never renamed.
                    if (Item is RuleSettings)
                    {
                        if (!ProfilesCollection.RuleProfiles.Any(p => p.Name.Equals(value, StringComparison.InvariantCultureIgnoreCase) && p != Item))
                        {
                            Item.Name = value;
                        }
                        else
                        {
                            MessageHandler.SendPopupError(
                                Properties.Resources.Message_ObjectName_Title,
                                string.Format(Properties.Resources.Message_Error_ProjectFileExists, value));
                        }
                    }
                    // Raised even when the rename was rejected, so bound editors read Item.Name
                    // back and show the unchanged name.
                    OnPropertyChanged("Name");
                }
            }
        }

        public Guid Id
        {
            get => Item.Id;
            set
            {
                if (!Item.Id.Equals(value))
                {
                    Item.Id = value;
                    OnPropertyChanged("Id");
                }
            }
        }

        /// <summary>
        /// Read-only mirror of the profile's IsDefault.
        /// </summary>
        public bool IsDefault
        {
            get => Item.IsDefault;
        }


        private string linkedTo, typeDesc;
        public string LinkedTo
        {
            get
            {
                return linkedTo;
            }
            set
            {
                linkedTo = value;
                OnPropertyChanged("LinkedTo");
            }
        }


        #endregion

        #region Actions
        /// <summary>
        /// Only the profile leaves the shared list; the node is not removed from any tree here.
        /// </summary>
        internal void RemoveItem()
        {
            items.Remove(Item);

        }

        /// <summary>
        /// Opens an editor dialog for a copy of the profile, or brings forward the dialog already
        /// editing it.
        /// </summary>
        public void EditItem()
        {
            MessageHandler.SendMessage(string.Format(Properties.Resources.Message_EditProfile, Name));

            SettingsProfile copy = null;

            // Workflows are copied by loading them by Id from Items; any other profile is cloned
            // with ObjectCopier.
            if (Item is Workflow)
            {
                copy = CEImport.Settings.ProfilesCollection.LoadSettingsCopy(Id, Items);
            }
            else
            {
                copy = CECommon.ObjectCopier.Clone<SettingsProfile>(Item);
            }


            // Both editor types are built with the copy and this node as constructor arguments.
            var paras = new List<object>() { copy, this };

            var type = typeof(object);
            var scrollbar = System.Windows.Controls.ScrollBarVisibility.Auto;

            // A Workflow copy gets WorkflowViewModel; every other profile gets
            // RuleSettingsViewModel.
            if (copy is Workflow)
            {
                type = typeof(WorkflowViewModel);
            }
            else
            {
                type = typeof(RuleSettingsViewModel);
            }

            var settingsViewModel = (ISettingsObjectViewModel)Activator.CreateInstance(type, paras.ToArray());

            var vm = new SettingsDialogViewModel(settingsViewModel, this, copy.GetType().ToString(), Items)
            {
                ScrollBarVisibility = scrollbar,
            };

            // check if dialog is running
            var dialog = Application.Current.Windows.OfType<Window>().FirstOrDefault(w => w.Title.Equals(vm.DialogName));

            // A window titled with the same DialogName means this profile is already open, so it
            // is activated instead of opening a second one.
            if (dialog == null)
            {
                // prepare dialog
                var dlg = new SettingsDialog();
                dlg.PreviewClosed += Dialog_PreviewClosed;
                dlg.DataContext = vm;
                // Profile editors always open maximized, owned by the first application window.
                dlg.WindowState = WindowState.Maximized;
                dlg.Owner = Application.Current.Windows[0];
                dlg.Show();
            }
            else
            {
                dialog.Activate();
            }
        }

        private void Dialog_PreviewClosed(object sender, WindowPreviewClosedEventArgs e)
        {
        }
        #endregion


    }
}
