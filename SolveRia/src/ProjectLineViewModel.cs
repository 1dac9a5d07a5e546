using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using CECommon.Interfaces;
using CECommon.Settings;
using CEActRouting.Settings;
using CECommonUI;
using CEImport.Settings;
using SolveRia.Properties;
using Telerik.Windows.Controls;
using Telerik.Windows.Data;

namespace SolveRia
{
    /// <summary>
    /// Display project file in tree view.
    /// </summary>
    public class ProjectLineViewModel : TreeViewItemViewModel, IGuidIdentified, ISettingsObjectViewModel
    {
        /// <summary>
        /// Shared list of all project items, used to load the edit copy and to remove this row's
        /// project.
        /// </summary>
        private List<Project> items;
        private string linkedTo;
        private string typeDesc;

        /// <summary>
        /// Initializes a new instance of the <see cref="ProjectLineViewModel"/> class.
        /// </summary>
        /// <param name="parent">Parent</param>
        /// <param name="item">Item</param>
        /// <param name="typeDesc">Type description</param>
        /// <param name="linkedTo">Linked to this profile</param>
        /// <param name="items">All items</param>
        public ProjectLineViewModel(TreeViewItemViewModel parent, Project item, string typeDesc, string linkedTo, List<Project> items)
            : base(parent, false)
        {
            Item = item;
            this.typeDesc = typeDesc;
            this.linkedTo = linkedTo;
            this.items = items;
        }

        /// <summary>
        /// Profiles available.
        /// </summary>
        public List<Project> Items
        {
            get
            {
                return items;
            }
        }

        public ISettingsObject SettingsObject
        {
            get
            {
                return Item;
            }
        }

        public Project Item { get; set; }

        public override string Name
        {
            get
            {
                return Item.Name;
            }

            set
            {
                // Trimmed before comparing; a duplicate is checked against
                // ProjectsCollection.Projects ignoring case and skipping this project itself.
                value = value?.Trim();
                if (Item.Name == null || !Item.Name.Equals(value))
                {
                    // check name uniqueness
                    if (!ProjectsCollection.Projects.Any(p => p.Name.Equals(value, StringComparison.InvariantCultureIgnoreCase) && p != Item))
                    {
                        Item.Name = value;
                    }
                    else
                    {
                        CECommonUI.MessageHandler.SendPopupError(Resources.Message_ObjectName_Title, string.Format(Resources.Message_Error_ProjectFileExists, value));
                    }

                    // Raised even when the rename was refused, so the view shows the current name
                    // again.
                    OnPropertyChanged("Name");
                }
            }
        }

        /// <summary>
        /// Gets or sets the user friendly name (Windows Format) for the Project.
        /// </summary>
        public string Description
        {
            get
            {
                return Item.Description;
            }

            set
            {
                if (Item.Description == null || !Item.Description.Equals(value))
                {
                    Item.Description = value;
                    OnPropertyChanged("Description");
                }
            }
        }

        /// <summary>
        /// Gets or sets Id of Project.
        /// </summary>
        public Guid Id
        {
            get
            {
                return Item.Id;
            }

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
        /// Gets or sets object name profile is linked to.
        /// </summary>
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

        /// <summary>
        /// Remove profile from underlying items.
        /// </summary>
        internal void RemoveItem()
        {
            // Removes only this project from the shared list; the tree row is not removed here.
            items.Remove(Item);
        }

        /// <summary>
        /// Edit profile - popup dialog.
        /// </summary>
        public void EditItem()
        {
            MessageHandler.SendMessage(string.Format(Resources.Message_EditProfile, Name));
            object viewModel = new object();
            // The dialog edits a copy, so cancelling changes nothing.
            Project item = ProjectsCollection.LoadSettingsCopy(Id, Items);
            var scrollbarVisibility = ScrollBarVisibility.Auto;

            // not in case of other types of project (to overload this method)
            if (item != null)
            {
                viewModel = new ProjectBaseViewModel(item);
            }
            else
            {
                return;
            }

            SettingsDialogViewModel vm = new SettingsDialogViewModel((ISettingsObjectViewModel)viewModel, this, item.GetType().ToString(), Items) { ScrollBarVisibility = scrollbarVisibility };
            // At most one dialog per dialog name; an open one is activated instead.
            var window = Application.Current.Windows.OfType<Window>().FirstOrDefault(w => w.Title.Equals(vm.DialogName));
            if (window == null)
            {
                var dialog = new SettingsDialog();
                dialog.PreviewClosed += new EventHandler<WindowPreviewClosedEventArgs>(Dialog_PreviewClosed);
                dialog.DataContext = vm;
                dialog.Owner = Application.Current.Windows[0];
                dialog.Show();
            }
            else
            {
                window.Activate();
            }
        }

        /// <summary>
        /// Copy new Project to underlying items.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void Dialog_PreviewClosed(object sender, WindowPreviewClosedEventArgs e)
        {
            // Takes the saved project back by Id from the global collection, then puts this row
            // back at its index in the parent to refresh the tree. The parent must be a
            // ProjectsViewModel.
            this.Item = ProjectsCollection.Projects.First(p => p.Id.Equals(Item.Id));
            for (int i = 0; i < (this.Parent as ProjectsViewModel).Items.Count; i++)
            {
                if (Id.Equals((this.Parent as ProjectsViewModel).Items[i].Id))
                {
                    (this.Parent as ProjectsViewModel).Items[i] = this; // trigger property changed event in underlying collection
                }
            }

            (sender as SettingsDialog).PreviewClosed -= Dialog_PreviewClosed;
            // Gives focus back to the main window.
            Application.Current.Windows[0].Activate();
        }
    }
}
