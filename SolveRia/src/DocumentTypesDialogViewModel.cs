/*
 * Backs a dialog that picks which document types an activity accepts and whether a script
 * condition filters it. The constructor builds one list of candidate types from the workflow's
 * classification activities. AvailableList and AssignedList rebuild themselves from that list and
 * the activity's AssignedDocumentTypeIds on every read. Edits made through the assigned collection
 * are written back to those ids by its change handler. The add and remove commands move items
 * between the two lists and raise AvailableList so the view reads it again.
 */
using CEActScripting.Settings;
using CEActClassification.Settings;
using CEImport.Settings;
using CECommon;
using CECommon.Interfaces;
using CECommon.Settings;
using CECommon.Structures;
using CECommonUI;
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Linq;
using System.Windows;
using Telerik.Windows.Controls;
using Telerik.Windows.Data;

namespace SolveRia
{
	public sealed class DocumentTypesDialogViewModel : TreeViewItemViewModel
	{

		/// <summary>
		/// Workflow whose activities supply the classification settings scanned in
		/// GenerateFieldsCollection.
		/// </summary>
		internal readonly CEImport.Settings.Workflow workflow;

		/// <summary>
		/// Activity being edited; its condition settings and assigned ids are read and written
		/// directly, with no separate copy to commit.
		/// </summary>
		private readonly ActivityContainer activityContainer;

		private RadObservableCollection<DocumentType> availableList;

		private RadObservableCollection<DocumentType> assignedList;

		private DocumentType selectedAvailable;

		private int selectedAssignedIndex;

		private Telerik.Windows.Controls.DelegateCommand saveCommand;

		private Telerik.Windows.Controls.DelegateCommand addAssignedCommand;

		private Telerik.Windows.Controls.DelegateCommand removeAssignedCommand;

		/// <summary>
		/// Leaves workflow and activityContainer null, so members that read activityContainer need
		/// the other constructor.
		/// </summary>
		public DocumentTypesDialogViewModel()
		{
		}

		public DocumentTypesDialogViewModel(CEImport.Settings.Workflow workflow, ActivityContainer activityContainer)
		{
			this.workflow = workflow;
			this.activityContainer = activityContainer;
			// Must run before either list getter is read, because both filter AllTypes.
			this.GenerateFieldsCollection();
			this.RefreshConditionScriptVm();
		}

		public string Header
		{
			get
			{
				return string.Concat(this.activityContainer.Name, " - Document Filtering");
			}
		}

		public ActivityConditionTypeScriptViewModel ActivityConditionVm
		{
			get;
			set;
		}

		public bool IsEnableScriptFilter
		{
			get
			{
				// The cast result is used without a null check, so the settings object must be an
				// ActivityConditionSettings.
				return (this.activityContainer.ActivityConditionSettings as ActivityConditionSettings).ActivityConditionType == ActivityConditionTypes.ScriptType;
			}
			set
			{
				// Acts only when the requested state differs from the current type, so setting the
				// same value raises nothing.
				if ((this.activityContainer.ActivityConditionSettings as ActivityConditionSettings).ActivityConditionType == ActivityConditionTypes.ScriptType != value)
				{
					if (value)
					{
						(this.activityContainer.ActivityConditionSettings as ActivityConditionSettings).SetActivityConditionType(ActivityConditionTypes.ScriptType);
					}
					else
					{
						(this.activityContainer.ActivityConditionSettings as ActivityConditionSettings).SetActivityConditionType(ActivityConditionTypes.AlwaysRuleActivity);
					}
					// Rebuilds ActivityConditionVm so the view shows or drops the script editor to
					// match the new type.
					this.RefreshConditionScriptVm();
					base.OnPropertyChanged("IsEnableScriptFilter");
				}
			}
		}

		public bool IsEnableAssignedDocumentTypes
		{
			get
			{
				return this.activityContainer.IsEnableAssignedDocumentTypes;
			}
			set
			{
				if (this.activityContainer.IsEnableAssignedDocumentTypes != value)
				{
					this.activityContainer.IsEnableAssignedDocumentTypes = value;
					base.OnPropertyChanged("IsEnableAssignedDocumentTypes");
					// AssignedDocumentTypesVisibility derives from the same flag, so its change is
					// raised here as well.
					base.OnPropertyChanged("AssignedDocumentTypesVisibility");
				}
			}
		}

		public Visibility AssignedDocumentTypesVisibility
		{
			get
			{
				if (!this.activityContainer.IsEnableAssignedDocumentTypes)
				{
					return Visibility.Collapsed;
				}
				return Visibility.Visible;
			}
		}

		/// <summary>
		/// Candidate types, deduplicated by name, with the Unclassified entry added and sorted by
		/// FullDescription; set once in GenerateFieldsCollection.
		/// </summary>
		private List<DocumentType> AllTypes
		{
			get;
			set;
		}

		public RadObservableCollection<DocumentType> AvailableList
		{
			get
			{
				if (this.availableList == null)
				{
					this.availableList = new RadObservableCollection<DocumentType>();
				}
				// Suspending notifications keeps the Clear and re-add from raising a change event
				// for each item.
				this.availableList.SuspendNotifications();
				this.availableList.Clear();
				(
					from p in this.AllTypes
					where !this.activityContainer.AssignedDocumentTypeIds.Any((Guid q) => q.Equals(p.Id))
					orderby p.Name.ToString() ascending
					select p).ToList<DocumentType>().ForEach((DocumentType p) => this.availableList.Add(p));
				this.availableList.ResumeNotifications();
				return this.availableList;
			}
		}

		public RadObservableCollection<DocumentType> AssignedList
		{
			get
			{
				if (this.assignedList == null)
				{
					this.assignedList = new RadObservableCollection<DocumentType>();
					// Subscribed only once, when the collection is created, so rebuilding it on
					// later reads adds no extra handlers.
					this.assignedList.CollectionChanged += new NotifyCollectionChangedEventHandler(this.AssignedList_CollectionChanged);
				}
				this.assignedList.SuspendNotifications();
				this.assignedList.Clear();
				this.assignedList.AddRange(
					from p in this.AllTypes
					where (p == null ? false : this.activityContainer.AssignedDocumentTypeIds.Any((Guid q) => q.Equals(p.Id)))
					select p);
				this.assignedList.ResumeNotifications();
				return this.assignedList;
			}
		}

		private void RefreshConditionScriptVm()
		{
			if ((this.activityContainer.ActivityConditionSettings as ActivityConditionSettings).ActivityConditionType == ActivityConditionTypes.ScriptType)
			{
				// The script view model wraps the settings' current condition object, so its edits
				// go straight into the activity settings.
				this.ActivityConditionVm = new ActivityConditionTypeScriptViewModel(this, (this.activityContainer.ActivityConditionSettings as ActivityConditionSettings).ActivityConditionTypeObject as
					ActivityConditionTypeScript);
			}
			else
			{
				this.ActivityConditionVm = null;
			}
			base.OnPropertyChanged("ActivityConditionVm");
		}

		private void GenerateFieldsCollection()
		{
			List<IActivityContainer> list = (
				from p in this.workflow.Activities
				where (p.ActivityType != ActivityTypes.Classification ? false : !p.ActivitySettings.IsDefault)
				select p).ToList<IActivityContainer>();
			List<ClassificationSettings> classificationSettings = new List<ClassificationSettings>();
			foreach (IActivityContainer activityContainer in list)
			{
				// Skips activities for which HasEndPointActivity returns false against this
				// activity, and settings objects already collected from another activity.
				if (!this.workflow.HasEndPointActivity(activityContainer, this.activityContainer) || classificationSettings.Contains<SettingsProfile>(activityContainer.ActivitySettings))
				{
					continue;
				}
				classificationSettings.Add(activityContainer.ActivitySettings as ClassificationSettings);
			}
			List<DocumentType> documentTypes = new List<DocumentType>();
			foreach (ClassificationSettings classificationSetting in classificationSettings)
			{
				foreach (DocumentType documentType in classificationSetting.DocumentTypesAll)
				{
					// Names are compared ignoring case and the first one wins: with Invoice found
					// in one settings object and INVOICE in a later one, only Invoice is kept.
					if (documentTypes.Any<DocumentType>((DocumentType p) => p.Name.Equals(documentType.Name, StringComparison.OrdinalIgnoreCase)))
					{
						continue;
					}
					documentTypes.Add(documentType);
				}
			}
			this.AllTypes = documentTypes.ToList<DocumentType>();
			// Unclassified gets a fixed Id, so an assignment of it persists as that same Guid in
			// AssignedDocumentTypeIds.
			this.AllTypes.Insert(0, new DocumentType("Unclassified")
			{
				Id = new Guid("11111111-1111-1111-1111-111111111111")
			});
			// The re-sort by FullDescription means the Unclassified entry does not stay at index
			// 0.
			this.AllTypes = (
				from p in this.AllTypes
				orderby p.FullDescription
				select p).ToList<DocumentType>();
		}

		private void AssignedList_CollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
		{
			int num;
			NotifyCollectionChangedAction action = e.Action;
			switch (action)
			{
				case NotifyCollectionChangedAction.Add:
				{
					// An added item is appended, so its index is the last position. With ids A, B
					// and C newly added, num is 2, the Remove finds nothing, and Insert puts C at
					// 2, keeping ids in list order without duplicates.
					num = this.assignedList.IndexOf((DocumentType)e.NewItems[0]);
					this.activityContainer.AssignedDocumentTypeIds.Remove(((DocumentType)e.NewItems[0]).Id);
					this.activityContainer.AssignedDocumentTypeIds.Insert(num, ((DocumentType)e.NewItems[0]).Id);
					break;
				}
				case NotifyCollectionChangedAction.Remove:
				{
					this.activityContainer.AssignedDocumentTypeIds.Remove((e.OldItems[0] as DocumentType).Id);
					break;
				}
				// Reset changes nothing, so rebuilding the list in the getter never clears the
				// stored ids.
				case NotifyCollectionChangedAction.Reset:
				{
					break;
				}
				default:
				{
					// Moves, replacements and any other action are rejected with an exception.
					throw new Exception(string.Concat("Unhandled assignedList observablecollection action: ", e.Action.ToString()));
				}
			}
		}

		public DocumentType SelectedAvailable
		{
			get
			{
				return this.selectedAvailable;
			}
			set
			{
				if (this.selectedAvailable != value)
				{
					this.selectedAvailable = value;
					base.OnPropertyChanged("SelectedAvailable");
				}
				// Runs even when the value is unchanged, so a repeated selection still refreshes
				// the add button's state.
				this.AddAssignedCommand.InvalidateCanExecute();
			}
		}

		public int SelectedAssignedIndex
		{
			get
			{
				return this.selectedAssignedIndex;
			}
			set
			{
				this.selectedAssignedIndex = value;
				base.OnPropertyChanged("SelectedAssignedIndex");
				this.RemoveAssignedCommand.InvalidateCanExecute();
			}
		}

		public Telerik.Windows.Controls.DelegateCommand SaveCommand
		{
			get
			{
				if (this.saveCommand == null)
				{
					this.saveCommand = new Telerik.Windows.Controls.DelegateCommand((object p) => this.Save((Telerik.Windows.Controls.RadWindow)p), (object p) => true);
				}
				return this.saveCommand;
			}
		}

		public Telerik.Windows.Controls.DelegateCommand AddAssignedCommand
		{
			get
			{
				if (this.addAssignedCommand == null)
				{
					this.addAssignedCommand = new Telerik.Windows.Controls.DelegateCommand((object p) => this.AddAssignedDocumentType(), (object p) =>
					{
						// Reads the availableList field, so AvailableList must have been read once
						// before this check runs.
						if (!this.availableList.Any<DocumentType>())
						{
							return false;
						}
						return this.SelectedAvailable != null;
					});
				}
				return this.addAssignedCommand;
			}
		}

		public Telerik.Windows.Controls.DelegateCommand RemoveAssignedCommand
		{
			get
			{
				if (this.removeAssignedCommand == null)
				{
					this.removeAssignedCommand = new Telerik.Windows.Controls.DelegateCommand((object p) => this.RemoveAssignedDocumentType(), (object p) =>
					{
						if (this.assignedList == null)
						{
							return false;
						}
						if (!this.assignedList.Any<DocumentType>())
						{
							return false;
						}
						// An index of -1 means nothing is selected in the assigned list.
						return this.SelectedAssignedIndex != -1;
					});
				}
				return this.removeAssignedCommand;
			}
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing)
			{
				// Base cleanup runs only on explicit disposal, not from a finalizer path.
				base.Dispose(true);
			}
		}

		internal void AddAssignedDocumentType()
		{
			if (this.SelectedAvailable != null)
			{
				// Goes through the collection, so AssignedList_CollectionChanged records the new
				// Id in the activity.
				this.assignedList.Add(this.SelectedAvailable);
				// Lets the view read AvailableList again, which rebuilds it without the newly
				// assigned type.
				base.OnPropertyChanged("AvailableList");
				if (this.availableList.Any<DocumentType>())
				{
					// Selects the first remaining available type so that repeated adds can
					// continue.
					this.SelectedAvailable = this.availableList.First<DocumentType>();
				}
				this.AddAssignedCommand.InvalidateCanExecute();
			}
		}

		internal void RemoveAssignedDocumentType()
		{
			if (this.SelectedAssignedIndex > -1 && this.assignedList.Any<DocumentType>())
			{
				// Removal fires the Remove case of the change handler, which deletes that Id from
				// the activity.
				this.assignedList.RemoveAt(this.SelectedAssignedIndex);
			}
			if (this.assignedList.Any<DocumentType>())
			{
				// Selection falls back to the first entry, or to -1 when the list is empty, so the
				// remove command's state stays accurate.
				this.SelectedAssignedIndex = 0;
			}
			else
			{
				this.SelectedAssignedIndex = -1;
			}
			base.OnPropertyChanged("AvailableList");
			this.RemoveAssignedCommand.InvalidateCanExecute();
		}

		protected void Save(RadWindow w)
		{
			// The command parameter must be the dialog's RadWindow; true tells the caller the
			// edits are accepted, though they were already applied to the activity.
			w.DialogResult = new bool?(true);
			w.Close();
		}
	}
}
