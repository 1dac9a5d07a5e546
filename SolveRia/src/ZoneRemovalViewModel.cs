/*
 * Presents a zone removal settings profile for editing. Most properties pass straight through to
 * the ZoneRemovalSettings cast from SelectedProfile, and the Visibility getters work out what the
 * editor shows from the type of Parent and the chosen mode. DocumentFields is built on first read
 * by GenerateFieldsCollection. That method walks up the parent chain to find the workflow and the
 * activity owning this profile. It collects text fields from extraction activities that pass
 * HasEndPointActivity against that activity and merges them with the saved fields, marking each
 * with IsApplicable. The merge also changes Settings.DocumentFields in place: it drops default and
 * "wl_" entries and appends newly found fields.
 */
using CECommon;
using CECommon.Interfaces;
using CECommon.Settings;
using CECommonUI;
using CEActZoneRemoval.Settings;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using Telerik.Windows.Data;
using Telerik.Windows.Controls;


namespace SolveRia
{
	public class ZoneRemovalViewModel : SettingsProfileViewModel
	{
        /// <summary>
        /// Null until DocumentFields is first read, then kept; nothing shown here rebuilds it.
        /// </summary>
        RadObservableCollection<ZoneRemovalFieldViewModel> documentFields;
        /// <summary>
        /// Drives SelectedFieldTextValue, which reads and writes through whichever field row is
        /// selected.
        /// </summary>
        ZoneRemovalFieldViewModel selectedField;

        public ZoneRemovalViewModel(SettingsProfile selectedProfile, TreeViewItemViewModel parent) :
            base(selectedProfile, parent)
        { }

        public ZoneRemovalSettings Settings
        {
            get
            {
                // A SelectedProfile of another type makes this explicit cast throw
                // InvalidCastException.
                return (ZoneRemovalSettings)SelectedProfile;
            }
            set
            {
                SelectedProfile = value;
                OnPropertyChanged("Settings");
            }
        }

        public RadObservableCollection<ZoneRemovalFieldViewModel> DocumentFields
        {
            get
            {
                if (documentFields == null) 
                {
                    documentFields = new RadObservableCollection<ZoneRemovalFieldViewModel>();
                    // With notifications suspended, bound controls see the filled list as one
                    // reset instead of one change per Add; Clear has nothing to remove on a fresh
                    // collection.
                    documentFields.SuspendNotifications();
                    documentFields.Clear();
                    GenerateFieldsCollection(Settings.DocumentFields, documentFields);
                    documentFields.ResumeNotifications();

                }
                return documentFields;
            }
        }

        public int MaxDegreeOfParallelism
        {
            get
            {
                return Settings.MaxDegreeOfParallelism;
            }
            set
            {
                // Stored as given; no range check is made here.
                Settings.MaxDegreeOfParallelism = value;
                OnPropertyChanged("MaxDegreeOfParallelism");
            }
        }

        public ZoneRemovalModes ZoneRemovalMode
        {
            get
            {
                return Settings.ZoneRemovalMode;
            }
            set
            {
                Settings.ZoneRemovalMode = value;
                OnPropertyChanged("ZoneRemovalMode");
                // Fill and annotation text visibility read ZoneRemovalMode, so their bindings are
                // re-raised together with the mode itself.
                OnPropertyChanged("ExtendedPropsFillVisibility");
                OnPropertyChanged("ExtendedPropsAnnotationTextVisibility");
                OnPropertyChanged("ExtendedPropsAnnotationBorderVisibility");
            }
        }

        public Visibility ExtendedPropsVisibility
        {
            get
            {
                // Only the direct parent is tested, so an editor hosted under
                // ProfileStringSelectViewModel hides the extended properties.
                if (this.Parent is ProfileStringSelectViewModel)
                {
                    return Visibility.Hidden;
                }
                else
                {
                    return Visibility.Visible;
                }
            }
        }

        public Visibility ExtendedPropsFillVisibility
        {
            get
            {
                // Under a BaseProfileSelectViewModel parent, the fill colour shows only in FillOut
                // mode; for example, mode None gives Hidden. Under any other parent it is always
                // Visible.
                if (this.Parent is BaseProfileSelectViewModel)
                {
                    if (ZoneRemovalMode == ZoneRemovalModes.FillOut) 
                    {
                        return Visibility.Visible;
                    }
                    else
                    {
                        return Visibility.Hidden;
                    }
                }
                else
                {
                    return Visibility.Visible;
                }
            }
        }

        public Visibility ExtendedPropsAnnotationTextVisibility
        {
            get
            {
                // Hidden when either condition holds, so mode None hides annotation text even
                // under a BaseProfileSelectViewModel parent.
                if (this.Parent is ProfileStringSelectViewModel || ZoneRemovalMode == ZoneRemovalModes.None)
                {
                    return Visibility.Hidden;
                }
                else
                {
                    return Visibility.Visible;
                }
            }
        }

        public Visibility ExtendedPropsAnnotationBorderVisibility
        {
            get
            {
                if (this.Parent is ProfileStringSelectViewModel)
                {
                    return Visibility.Hidden;
                }
                else
                {
                    return Visibility.Visible;
                }
            }
        }

        public bool IsExtendedProps
		{
			get
			{
				// Tests only the direct Parent, unlike GenerateFieldsCollection, which walks up
				// the whole chain.
				return this.Parent is BaseProfileSelectViewModel;
			}
		}

        public IEnumerable<KeyValuePair<string, string>> ZoneRemovalColorsList
        {
            get
            {
                // This list drops the entry keyed "None", while ZoneRemovalColorsBorderList below
                // keeps every value.
                return EnumHelper.GetAllValuesAndDescriptions<ZoneRemovalColors>().Where(p => !p.Key.Equals("None"));
            }
        }

        public IEnumerable<KeyValuePair<string, string>> ZoneRemovalColorsBorderList
        {
            get
            {
                return EnumHelper.GetAllValuesAndDescriptions<ZoneRemovalColors>();
            }
        }

        public IEnumerable<KeyValuePair<string, string>> ZoneRemovalModesList
        {
            get
            {
                return EnumHelper.GetAllValuesAndDescriptions<ZoneRemovalModes>();
            }
        }

        public ZoneRemovalColors BorderColor
        {
            get
            {
                return Settings.BorderColor;
            }
            set
            {
                Settings.BorderColor = value;
                OnPropertyChanged("BorderColor");
            }
        }

        public ZoneRemovalColors FillColor
        {
            get
            {
                return Settings.FillColor;
            }
            set
            {
                Settings.FillColor = value;
                OnPropertyChanged("FillColor");
            }
        }

        public ZoneRemovalColors TextColor
        {
            get
            {
                return Settings.TextColor;
            }
            set
            {
                Settings.TextColor = value;
                OnPropertyChanged("TextColor");
            }
        }

        public ZoneRemovalFieldViewModel SelectedField
        {
            get
            {
                return selectedField;
            }
            set
            {
                // Reference comparison, so selecting the same row again raises nothing.
                if (selectedField != value)
                {
                    selectedField = value;
                    OnPropertyChanged("SelectedField");
                }
            }
        }

        public string SelectedFieldTextValue
        {
            get
            {
                // Null when no row is selected.
                return selectedField != null ? selectedField.TextValue : null;
            }
            set
            {
                // With no selection the new text is dropped and nothing is raised; otherwise the
                // row's own TextValue setter also raises its change.
                if (selectedField != null)
                {
                    if (selectedField.TextValue != value)
                    {
                        selectedField.TextValue = value;
                        OnPropertyChanged("SelectedFieldTextValue");
                    }
                }
            }
        }

        /// <summary>
        /// fieldsColl is Settings.DocumentFields in practice and is changed in place: entries are
        /// removed here and new ones appended at the end.
        /// </summary>
        private void GenerateFieldsCollection(List<ZoneRemovalField> fieldsColl, RadObservableCollection<ZoneRemovalFieldViewModel> observableFieldsColl)
        {
            //We don't want to process Default Values or predefined system fields. 
            //To separate those from the rest, we check their IsDefaultSettings property, and "wl_" at the beggining
            fieldsColl.RemoveAll(p => p.IsDefaultSettings || p.Name.StartsWith("wl_", StringComparison.InvariantCultureIgnoreCase));
            // Nearest IWorkflowViewModel ancestor; when there is none, the else branch lists saved
            // fields without any matching.
            TreeViewItemViewModel workflowModel = this.Parent;
            while (workflowModel != null && !(workflowModel is IWorkflowViewModel)) { workflowModel = workflowModel.Parent; }
            // Nearest BaseProfileSelectViewModel ancestor; its ActivityContainer is the activity
            // this profile is tested against.
            TreeViewItemViewModel parentActivityModel = this.Parent;
            while (parentActivityModel != null && !(parentActivityModel is BaseProfileSelectViewModel)) { parentActivityModel = parentActivityModel.Parent; }
            if (workflowModel != null)
            {
                IWorkflow parentWorkflow = (workflowModel as IWorkflowViewModel).IWorkflow;
                //Get activities directly connected
                List<IActivityContainer> activities = parentWorkflow.Activities.Where(p => !p.ActivitySettings.IsDefault).ToList();
                List<IActivityContainer> parentDirectlyConnectedActivities = new List<IActivityContainer>();
                foreach (IActivityContainer actCont in activities) 
                {
                    // Keeps each activity for which HasEndPointActivity returns true; the Contains
                    // check stops the same container being added twice.
                    if (parentWorkflow.HasEndPointActivity(actCont, (parentActivityModel as BaseProfileSelectViewModel).ActivityContainer))
                    {
                        if (!parentDirectlyConnectedActivities.Contains(actCont))
                        {
                            parentDirectlyConnectedActivities.Add(actCont);
                        }
                    }                                                
                }
                List<IActivityContainer> extractionActivities = parentDirectlyConnectedActivities.Where(p => p.ActivityType == ActivityTypes.Extraction).ToList();
                
                List<IExtractionField> availableExtractionFields = new List<IExtractionField>();
                foreach (IActivityContainer actCont in extractionActivities)
                {
                    // Only TextField entries count. Lists from several extraction activities are
                    // concatenated, so one name can appear more than once.
                    availableExtractionFields.AddRange((actCont.ActivitySettings as IExtractionSettings).LoadAllExtractionFields().Where(p => p.FieldType == FieldTypes.TextField).ToList());
                }
                //Add only existing field
                foreach (ZoneRemovalField zrf in fieldsColl) 
                {
                    // Case-insensitive, so a saved "Invoice" matches an extraction field
                    // "INVOICE". RemoveAt takes out only that first match, and a second same-named
                    // entry is filtered later by the Any check.
                    int index = availableExtractionFields.FindIndex(p => p.Name.Equals(zrf.Name, StringComparison.InvariantCultureIgnoreCase));
                    if (index > -1)
                    {                 
                        observableFieldsColl.Add(new ZoneRemovalFieldViewModel(zrf, Settings, this) { IsApplicable = true });
                        availableExtractionFields.RemoveAt(index);
                    }
                    else 
                    {                        
                        // A saved field with no matching extraction field is still shown, marked
                        // not applicable, so its settings are kept.
                        observableFieldsColl.Add(new ZoneRemovalFieldViewModel(zrf, Settings, this) { IsApplicable = false } );
                    }
                }
                //Add all other that are not in collection yet (Except wl_ ones)
                foreach (IExtractionField field in availableExtractionFields)
                {
                    // Whatever is left in availableExtractionFields is offered as a new field with
                    // only Name set, unless it is a "wl_" field or a row of that name already
                    // exists.
                    if (!field.Name.StartsWith("wl_", StringComparison.InvariantCultureIgnoreCase)
                        && !observableFieldsColl.Any(p => p.Field.Name.Equals(field.Name, StringComparison.InvariantCultureIgnoreCase)))
                    {
                        observableFieldsColl.Add(new ZoneRemovalFieldViewModel(new ZoneRemovalField { Name = field.Name }, Settings, this) { IsApplicable = true });
                    }
                }
                //Also add every viewed field that is missing from the settings collection.
                foreach (ZoneRemovalFieldViewModel field in observableFieldsColl) 
                {
                    ZoneRemovalField existingField = fieldsColl.FirstOrDefault(p => p.Name.Equals(field.Field.Name, StringComparison.InvariantCultureIgnoreCase));
                    if (existingField == null)
                    {
                        // The same ZoneRemovalField instance is added to settings, so later edits
                        // through the row reach the saved list.
                        fieldsColl.Add(field.Field);
                    }
                }
            }
            else 
            {
                // RemoveAll above already dropped default entries, so every remaining saved field
                // is listed as applicable.
                IEnumerable<ZoneRemovalField> extractionFields = fieldsColl.Where(p => !p.IsDefaultSettings);
                foreach (ZoneRemovalField field in extractionFields)
                {
                    observableFieldsColl.Add(new ZoneRemovalFieldViewModel(field, Settings, this) { IsApplicable = true } );
                }
            }            
        }

		public override void ComposeContextMenu()
		{
            this.ComposeContextMenuFields(false, false, false, false);
		}
	}
}
