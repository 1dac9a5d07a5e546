/*
 * Wraps one workflow activity as a diagram node view model. Its visibility flags pick a layout
 * from the activity's design detail and hide options that do not apply to its type. It builds a
 * text summary of the activity's document type filter from the types declared by Classifier
 * activities in the same workflow, and adds the script class when a script condition is set. A
 * command opens a dialog on a deep copy of the activity, copies the filter settings back only when
 * the dialog is accepted, and then raises a change notification so bound text refreshes.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using CECommon;
using CECommon.Interfaces;
using CECommon.Structures;
using CEImport.Settings;
using Telerik.Windows.Controls;
using Telerik.Windows.Controls.Diagrams.Extensions;
using Telerik.Windows.Controls.Diagrams.Extensions.ViewModels;
using System.Diagnostics.CodeAnalysis;
using System.Windows;
using Telerik.Windows.Controls.GridView;
using System.Windows.Controls;
using CEActScripting;
using CEActScripting.Settings;

namespace SolveRia
{
    public class ActivityNode : WorkflowNodeBase
	{
		#region Private variables

		/// <summary>
		/// Created on the first read of ShowDocumentTypesCommand and reused after that.
		/// </summary>
		DelegateCommand showDocumentTypesCommand;

		#endregion

		#region Constructors

		public ActivityNode(ActivityContainer activity, Workflow workflow) : base(activity, workflow)
		{
		}

        #endregion


        #region Properties

        /// <summary>
        /// For Small, Medium and Detailed, exactly one of these three is Visible; any other
        /// DesignDetail value collapses all three.
        /// </summary>
        public Visibility LayoutSmallVisibility { get { return ((Activity.DesignDetail == ActivityContainerBase.DesignDetails.Small) ? Visibility.Visible : Visibility.Collapsed); } }
        public Visibility LayoutMediumVisibility { get { return ((Activity.DesignDetail == ActivityContainerBase.DesignDetails.Medium) ? Visibility.Visible : Visibility.Collapsed); } }
        public Visibility LayoutHighVisibility { get { return ((Activity.DesignDetail == ActivityContainerBase.DesignDetails.Detailed) ? Visibility.Visible : Visibility.Collapsed); } }

        /// <summary>
        /// True for the connector, import-source and error completion types listed;
        /// StoreBatchStateVisibility and PreventNoDocsVisibility collapse when it is set.
        /// </summary>
        public bool IsError
		{
			get
			{
				return ((Activity.ActivityType == ActivityTypes.ErrorConnector) ||
					(Activity.ActivityType == ActivityTypes.ExportConnector) ||
					(Activity.ActivityType == ActivityTypes.ImportEmail) ||
					(Activity.ActivityType == ActivityTypes.ImportWatchFolder) ||
                    (Activity.ActivityType == ActivityTypes.ErrorCompletion) ||
                    (Activity.ActivityType == ActivityTypes.KofaxCaptureConnector));
			}
		}

		[SuppressMessage("Microsoft.Design", "CA1065:DoNotRaiseExceptionsInUnexpectedLocations")]
		public string AssignedDocumentTypesString
		{
			get
			{
				// Null unless the condition type object is an ActivityConditionTypeScript, so
				// other condition kinds add no script line.
				var activityConditionType = (((Activity.ActivityConditionSettings as ActivityConditionSettings).ActivityConditionTypeObject) as ActivityConditionTypeScript);
				// With the filter disabled and no script condition, a placeholder is returned
				// instead of a list.
				if (!Activity.IsEnableAssignedDocumentTypes && activityConditionType == null)
					return "<No filter>";

				var documentTypes = new List<DocumentType>();
				// Seeds an "Unclassified" entry so an assigned id matching it shows a name; a
				// classifier type with the same Id replaces it.
				documentTypes.Add(new DocumentType("Unclassified"));
				// Looks at indices 0 to 100 at most; with 3 activities c runs 0..2, and with none
				// the bound is -1 so the loop is skipped.
				for (var c = 0; c <= Math.Min(100, Workflow.Activities.Count - 1); c++)
				{
					if (Workflow.Activities[c].ActivityType == ActivityTypes.Classifier)
					{
						foreach (var type in (Workflow.Activities[c].ActivitySettings as CEActClassification.Settings.ClassificationSettings).DocumentTypes)
						{
							// Drops any earlier entry with this Id before adding, so each Id
							// appears once and a later classifier's type replaces an earlier one.
							documentTypes.RemoveAll(p => p.Id.Equals(type.Id) || (p.Id.Equals(type.Id) && !p.Id.Equals(default(Guid))));
							documentTypes.Add(type);
						}
					}
				}
				// Keeps the collected order and takes names of types whose Id is assigned; for
				// example, assigned {A} against [Unclassified, A named "Invoice"] gives
				// ["Invoice"].
				var returnValue = (documentTypes.Where(p => p != null && Activity.AssignedDocumentTypeIds.Any(q => q.Equals(p.Id))).Select(p => p.Name)).ToList();
				if (activityConditionType != null)
				{
					// The empty entry becomes a blank line between the type names and the script
					// line.
					returnValue.Add("");
					returnValue.Add("Script: " + activityConditionType.ScriptClass);
				}

				// With a script and no matching types this gives an empty first line followed by
				// "Script: " and the class name.
				return string.Join(Environment.NewLine, returnValue);
			}
		}

		public Visibility StoreInStatisticsVisibility
		{
			get
			{
				// Visible only when the activity's settings implement IExportSettings.
				return ((Activity.ActivitySettings is CECommon.Interfaces.IExportSettings) ? Visibility.Visible : Visibility.Collapsed);
			}
		}

		public Visibility StoreBatchStateVisibility
        {
			get
			{
				// Same rule as PreventNoDocsVisibility: hidden for IsError types and MoveBatch.
				return ((IsError || Activity.ActivityType == ActivityTypes.MoveBatch) ? Visibility.Collapsed : Visibility.Visible);
			}
		}

		public Visibility PreventNoDocsVisibility
        {
            get
            {
				return ((IsError || Activity.ActivityType == ActivityTypes.MoveBatch) ? Visibility.Collapsed : Visibility.Visible);
			}
		}

		public Visibility DocumentTypesVisibility
		{
			get
			{
				// Collapsed for the types listed, including None; every other type, such as
				// Classifier, shows the document type option.
				return ((Activity.ActivityType == ActivityTypes.ErrorConnector) ||
					(Activity.ActivityType == ActivityTypes.ExportConnector) ||
					(Activity.ActivityType == ActivityTypes.ImportEmail) ||
					(Activity.ActivityType == ActivityTypes.ImportWatchFolder) ||
					(Activity.ActivityType == ActivityTypes.MoveBatch) ||
					(Activity.ActivityType == ActivityTypes.ExportScript) ||
					(Activity.ActivityType == ActivityTypes.KofaxCaptureConnector) ||
					(Activity.ActivityType == ActivityTypes.Save) ||
					( Activity.ActivityType == ActivityTypes.None)) ? Visibility.Collapsed : Visibility.Visible;
			}
		}

		public DelegateCommand ShowDocumentTypesCommand
		{
			get
			{
				// The can-execute delegate returns true, so the command is always enabled.
				if (this.showDocumentTypesCommand == null)
					this.showDocumentTypesCommand = new DelegateCommand((object p) =>
					{
						ShowDocumentTypes();
					}, (object p) => { return true; });

				return this.showDocumentTypesCommand;
			}
		}

		#endregion Properties

		#region ** Private functions

		[SuppressMessage("Microsoft.Design", "CA1031:DoNotCatchGeneralExceptionTypes")]
		private void ShowDocumentTypes()
		{
			// The dialog edits a clone, so cancelling leaves Activity unchanged.
			var tempActivityContainer = (ActivityContainer)ObjectCopier.Clone(this.Activity);
			var dialog = new DocumentTypesDialog();
			var viewModel = new DocumentTypesDialogViewModel(Workflow, tempActivityContainer);
			dialog.DataContext = viewModel;

			// Owned by the first application window, so the dialog stays above it.
			dialog.Owner = Application.Current.Windows[0];
			dialog.ShowDialog();

			// DialogResult is a nullable bool; only an explicit true applies the edits.
			if (dialog.DialogResult == true)
			{
				Activity.IsEnableAssignedDocumentTypes = tempActivityContainer.IsEnableAssignedDocumentTypes;
				// Clear then AddRange replaces the contents while keeping the same list instance
				// on Activity.
				Activity.AssignedDocumentTypeIds.Clear();
				Activity.AssignedDocumentTypeIds.AddRange(tempActivityContainer.AssignedDocumentTypeIds);
				// Takes over the clone's condition settings object as is.
				Activity.ActivityConditionSettings = tempActivityContainer.ActivityConditionSettings;
			}
			// Raised whether the dialog was accepted or cancelled.
			this.OnPropertyChanged("AssignedDocumentTypesString");
		}

		#endregion
	}
}
