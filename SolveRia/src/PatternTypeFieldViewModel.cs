/*
 * Lets a field-based pattern type pick an extraction field, a formatter and a validation rule.
 * Field choices are gathered once from the enclosing workflow: the code walks up the tree to the
 * workflow and profile-selection nodes, keeps extraction activities linked by an endpoint to the
 * profile's activity, and collects their fields of ExtractionFieldType. The formatter and rule
 * lists each start with a "<None>" entry whose selection clears the setting.
 */
using CECommon;
using CECommonUI;
using VeltaRio.Settings;
using VeltaRio.Settings.Patterns.PatternTypes;
using System;
using System.Collections.Generic;
using System.Linq;
using CECommon.Interfaces;
using CEActValidation.Settings;
using CEActValidation.Settings.FieldFormatters;
using CEActValidation.Settings.ValidationRules;

namespace SolveRia
{
    public class PatternTypeFieldViewModel
        : PatternTypeSimpleViewModel
    {
        public PatternTypeFieldViewModel(TreeViewItemViewModel parent, PatternTypeSimple patternType)
            : base(parent, patternType)
        {}

        public PatternTypeField Settings
        {
            get { return this.PatternType as PatternTypeField; }
        }

        #region Properties
        public String ExtractionFieldName
        {
            // Returns the list entry matching the stored name ignoring case, so the bound value
            // uses the list's spelling; null when the stored name is blank or not listed.
            get { return this.ExtractionFieldNamesList.FirstOrDefault(p => (string.IsNullOrWhiteSpace(this.Settings.ExtractionFieldName) == false) && (p.ToLower().Equals(this.Settings.ExtractionFieldName.ToLower()))); }
            set
            {
                // A null value is always written; others only when they differ from the stored
                // name, compared case-sensitively.
                if (value == null || (value.Equals(this.Settings.ExtractionFieldName) == false))
                {
                    this.Settings.ExtractionFieldName = value;
                    this.OnPropertyChanged("ExtractionFieldName");
                    this.RefreshParentView();
                }
            }
        }

        List<String> extractionFieldNamesList;
        public List<String> ExtractionFieldNamesList
        {
            get
            {
                // Built on first read and cached, so later changes to the workflow or to
                // ExtractionFieldType are not picked up.
                if (extractionFieldNamesList == null)
                {
                    extractionFieldNamesList = new List<string>();

                    TreeViewItemViewModel workflowParent = this.Parent;
                    while (workflowParent != null && !(workflowParent is IWorkflowViewModel))
                        workflowParent = workflowParent.Parent;

                    TreeViewItemViewModel profileParent = this.Parent;
                    while (profileParent != null && !(profileParent is BaseProfileSelectViewModel))
                        profileParent = profileParent.Parent;

                    if (workflowParent != null)
                    {
                        IWorkflow iWorkflow = (workflowParent as IWorkflowViewModel).IWorkflow;

                        // Default activities are skipped, and an activity counts only when
                        // HasEndPointActivity links it to the profile's activity container.
                        List<IActivityContainer> nonDefaultActivities = iWorkflow.Activities.Where(p => p.ActivitySettings.IsDefault == false).ToList();
                        List<IActivityContainer> actlist = new List<IActivityContainer>();
                        foreach (IActivityContainer container in nonDefaultActivities)
                        {
                            if (iWorkflow.HasEndPointActivity(container, (profileParent as BaseProfileSelectViewModel).ActivityContainer) && !actlist.Contains(container))
                                actlist.Add(container);
                        }

                        foreach (IActivityContainer container in actlist.Where(p => p.ActivityType == CECommon.ActivityTypes.Extraction).ToList())
                        {
                            (container.ActivitySettings as IExtractionSettings).LoadAllExtractionFields().Where(p => p.FieldType == ExtractionFieldType).ToList().ForEach(p => extractionFieldNamesList.Add(p.Name));
                        }
                        extractionFieldNamesList = extractionFieldNamesList.Distinct().ToList();
                        extractionFieldNamesList.Sort();
                    }
                    else
                    {
                        // Without a workflow ancestor the list holds only the stored name, so the
                        // current value can still be shown.
                        extractionFieldNamesList.Add(this.Settings.ExtractionFieldName);
                    }
                    extractionFieldNamesList = extractionFieldNamesList.Distinct().ToList();
                }
                return extractionFieldNamesList;
            }
        }

        /// <summary>
        /// Filters the listed extraction fields, so it must be set before the list's first read.
        /// </summary>
        protected CECommon.Interfaces.FieldTypes ExtractionFieldType { get; set; }
        #endregion

        #region Formatters and validation rules

        public CECommon.Interfaces.IFieldFormatter SelectedFieldFormatter
        {
            get { return this.Settings.Formatter; }
            set
            {
                if(this.Settings.Formatter != value)
                {
                    // Picking the "<None>" entry, matched by Name, stores null and returns without
                    // a change notice; the value must implement ISettingsObject for this cast.
                    if(((CECommon.Interfaces.ISettingsObject)value).Name.Equals("<None>"))
                    {
                        this.Settings.Formatter = null;
                        return;
                    }
                    this.Settings.Formatter = value;
                    OnPropertyChanged("SelectedFieldFormatter");
                }
            }
        }
        public List<FieldFormatterBase> FieldFormattersList
        {
            get
            {
                // Each read builds a new list with a new "<None>" formatter at index 0 ahead of
                // the formatters sorted by name.
                List<FieldFormatterBase> list = FieldFormattersCollection.AllItems.OrderBy(p => p.Name).ToList();
                list.Insert(0, new FieldFormatterSimple() { Name = "<None>" });
                return list;
            }
        }

        public CECommon.Interfaces.IValidationRule SelectedValidationRule
        {
            get { return this.Settings.ValidationRule; }
            set
            {
                if (this.Settings.ValidationRule != value)
                {
                    if (((CECommon.Interfaces.ISettingsObject)value).Name.Equals("<None>"))
                    {
                        this.Settings.ValidationRule = null;
                        return;
                    }
                    this.Settings.ValidationRule = value;
                    OnPropertyChanged("SelectedValidationRule");
                }
            }
        }
        public List<ValidationRuleBase> ValidationRulesList
        {
            get
            {
                // Multi-field validation rules are left out of the choices.
                List<ValidationRuleBase> list = ValidationRulesCollection.AllItems.Where(p => !(p is CECommon.Interfaces.IValidationRuleMulti)).OrderBy(p => p.Name).ToList();
                list.Insert(0, new ValidationRuleSimple() { Name = "<None>" });
                return list;
            }
        }
        #endregion
    }
}
