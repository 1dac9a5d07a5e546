/*
 * Editor for a classifier type object inside a pattern node, extending
 * ActivityProcessTypeClassifierViewModel with formatter and validation rule pickers. Each picker
 * list starts with a placeholder named "<None>"; choosing it clears the setting, and any other
 * choice stores it. After either change the parent node is told to refresh Name and ErrDesc, since
 * its label and error text are computed from these settings.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using CECommonUI;
using CEActValidation.Settings;
using CECommon.Interfaces;
using _ActivityProcessSettings = CECommon.Settings;
using _Classification = CEActClassification.Settings;
using CEActValidation.Settings.ValidationRules;
using CEActValidation.Settings.FieldFormatters;

namespace SolveRia
{
    public class ClassificationTypeClassifierViewModel : ActivityProcessTypeClassifierViewModel
    {
        public ClassificationTypeClassifierViewModel(TreeViewItemViewModel parent, _ActivityProcessSettings.ActivityProcessTypeClassifier type)
            : base(parent, type)
        {
        }

        #region Properties

        /// <summary>
        /// Base settings seen as a ClassificationTypeClassifier; the members below assume this cast
        /// succeeds.
        /// </summary>
        public _Classification.ClassificationTypeClassifier Settings => base.Settings as _Classification.ClassificationTypeClassifier;

        /// <summary>
        /// A null value is ignored; since the placeholder is a new object on each read of the list,
        /// it is recognised by name rather than by reference.
        /// </summary>
        public FieldFormatterBase SelectedFieldFormatter
        {
            get => Settings.Formatter;
            set
            {
                if (value != null && Settings.Formatter != value)
                {
                    if (value.Name.Equals("<None>"))
                        Settings.Formatter = null;
                    else
                    {
                        Settings.Formatter = value;
                        OnPropertyChanged(nameof(SelectedFieldFormatter));
                    }

                    Parent.OnPropertyChanged(nameof(Name));
                    Parent.OnPropertyChanged(nameof(ClassificationPatternTreeViewModel.ErrDesc));
                }
            }
        }

        public List<FieldFormatterBase> FieldFormattersList
        {
            get
            {
                // Sorted by name with the placeholder put at index 0, so "<None>" heads the list
                // whatever the formatter names are.
                var list = FieldFormattersCollection.AllItems.OrderBy(p => p.Name).ToList();
                list.Insert(0, new FieldFormatterSimple { Name = "<None>" });
                return list;
            }
        }

        public ValidationRuleBase SelectedValidationRule
        {
            get => Settings.ValidationRule;
            set
            {
                if (value != null && Settings.ValidationRule != value)
                {
                    if (value.Name.Equals("<None>"))
                        Settings.ValidationRule = null;
                    else
                    {
                        Settings.ValidationRule = value;
                        OnPropertyChanged(nameof(SelectedValidationRule));
                    }

                    Parent.OnPropertyChanged(nameof(Name));
                    Parent.OnPropertyChanged(nameof(ClassificationPatternTreeViewModel.ErrDesc));
                }
            }
        }

        public List<ValidationRuleBase> ValidationRulesList
        {
            get
            {
                // Rules implementing IValidationRuleMulti are left out of the choices, and the
                // placeholder again goes first.
                var list = ValidationRulesCollection.AllItems.Where(p => p is not IValidationRuleMulti).OrderBy(p => p.Name).ToList();
                list.Insert(0, new ValidationRuleSimple { Name = "<None>" });
                return list;
            }
        }
        #endregion Properties
    }
}
