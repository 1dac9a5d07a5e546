/*
 * Builds the locator group nodes of the side tree from the configuration settings. Settings is set
 * from outside on the shared Instance. Setting it empties the node list and raises a change for
 * TreeViewItems, and the next read of TreeViewItems fills the list again with one
 * LocatorsViewModel per locator group, all built on the new settings. The list is only filled
 * while it is empty and settings are set, so with no settings it stays empty.
 */
using SolveRia.Properties;
using CECommon;
using CECommon.Interfaces;
using CECommonUI;
using CEImport.Settings;
using System.Linq;
using System.Windows;
using Telerik.Windows.Data;

namespace SolveRia
{
    #region class LocatorsCollectionViewModel

	#region class LocatorsCollectionViewModel : TreeViewItemViewModel

	public sealed class LocatorsCollectionViewModel : TreeViewItemViewModel
    {
        #region Fields

		/// <summary>
		/// Read by TreeViewItems when it builds the groups; null until Settings is set.
		/// </summary>
		private CEBaseSettings settings;

		/// <summary>
		/// Created on the first read of TreeViewItems and kept afterwards; it is emptied but never
		/// replaced, so a view bound to it stays bound.
		/// </summary>
		private RadObservableCollection<LocatorsViewModel> treeViewItems;
		#endregion

		#region Constructor(s)

		#region LocatorsCollectionViewModel()
		public LocatorsCollectionViewModel()
		{
			this.Name = "Locators";
		}
		#endregion
		#endregion

		#region Properties

		#region Settings
		public CEBaseSettings Settings
		{
			get
			{
				return this.settings;
			}
			set
			{
				this.settings = value;

			    // Emptying the list makes the next read of TreeViewItems rebuild all groups on the
			    // new value. The null check covers a set that comes before the first read.
			    this.treeViewItems?.Clear();
				this.OnPropertyChanged("TreeViewItems");
			}
		}
		#endregion

		#region TreeViewItems
		public RadObservableCollection<LocatorsViewModel> TreeViewItems
		{
			get
			{
				if (this.treeViewItems == null)
				{
					this.treeViewItems = new RadObservableCollection<LocatorsViewModel>();
				}

				// Refilled on any read that finds the list empty, for example after Settings is
				// set; a filled list is returned as it is.
				if (this.treeViewItems.Any() == false)
				{
					if (this.settings != null)
					{
						// Change notifications are held until ResumeNotifications, so the view
						// gets the 16 groups, added in this fixed order, all at once.
						this.treeViewItems.SuspendNotifications();
						this.treeViewItems.Clear();
						this.treeViewItems.Add(new LocatorsViewModel(this.settings, LocatorsViewModel.LocatorGroups.Barcode));
						this.treeViewItems.Add(new LocatorsViewModel(this.settings, LocatorsViewModel.LocatorGroups.OnnxClassifier));
						this.treeViewItems.Add(new LocatorsViewModel(this.settings, LocatorsViewModel.LocatorGroups.Combo));
						this.treeViewItems.Add(new LocatorsViewModel(this.settings, LocatorsViewModel.LocatorGroups.SelectionList));
						this.treeViewItems.Add(new LocatorsViewModel(this.settings, LocatorsViewModel.LocatorGroups.SelectionListModel));
						this.treeViewItems.Add(new LocatorsViewModel(this.settings, LocatorsViewModel.LocatorGroups.Database));
						this.treeViewItems.Add(new LocatorsViewModel(this.settings, LocatorsViewModel.LocatorGroups.Format));
                        this.treeViewItems.Add(new LocatorsViewModel(this.settings, LocatorsViewModel.LocatorGroups.FunctionFile));
						this.treeViewItems.Add(new LocatorsViewModel(this.settings, LocatorsViewModel.LocatorGroups.Invoice));
						this.treeViewItems.Add(new LocatorsViewModel(this.settings, LocatorsViewModel.LocatorGroups.MailHeader));
						this.treeViewItems.Add(new LocatorsViewModel(this.settings, LocatorsViewModel.LocatorGroups.Person));
						this.treeViewItems.Add(new LocatorsViewModel(this.settings, LocatorsViewModel.LocatorGroups.Script));
						this.treeViewItems.Add(new LocatorsViewModel(this.settings, LocatorsViewModel.LocatorGroups.Signature));
						this.treeViewItems.Add(new LocatorsViewModel(this.settings, LocatorsViewModel.LocatorGroups.Table));
						this.treeViewItems.Add(new LocatorsViewModel(this.settings, LocatorsViewModel.LocatorGroups.Trainable));
						this.treeViewItems.Add(new LocatorsViewModel(this.settings, LocatorsViewModel.LocatorGroups.Zone));
						this.treeViewItems.ResumeNotifications();
					}
				}

				return this.treeViewItems;
			}
		}
		#endregion

		#region SelectedItem

		public TreeViewItemViewModel SelectedItem
		{
			get;
			set;
		}
		#endregion

		#region Instance

		/// <summary>
		/// The one instance the designer uses; its Settings is set each time a configuration is
		/// opened.
		/// </summary>
		public static LocatorsCollectionViewModel Instance { get; } = new LocatorsCollectionViewModel();
        #endregion

        #endregion
    }

	#endregion

	#endregion
}
