/*
 * Editor for a field type object inside a pattern node, built on
 * ActivityProcessTypeFieldViewModel, that sets the extraction field type to FieldTypes.Value when
 * created and offers formatter and validation rule pickers. Picking the "<None>" placeholder
 * clears a setting, any other pick stores it, and either way the parent node refreshes its
 * computed Name and ErrDesc. The picker lists are static because they read only the shared
 * formatter and rule collections.
 */
using CECommon.Interfaces;
using CECommon.Settings;
using _Classification = CEActClassification.Settings;
using CECommonUI;
using System.Collections.Generic;
using CEActValidation.Settings;
using CEActValidation.Settings.ValidationRules;
using CEActValidation.Settings.FieldFormatters;
using System.Linq;

namespace SolveRia
{
    public sealed class ClassificationTypeFieldViewModel : ActivityProcessTypeFieldViewModel
    {
        public ClassificationTypeFieldViewModel(TreeViewItemViewModel parent, ActivityProcessTypeField type)
            : base(parent, type)
        {
            // Runs after the base constructor, so this value replaces any the base set.
            ExtractionFieldType = FieldTypes.Value;
        }

        #region Properties

        /// <summary>
        /// Base settings seen as a ClassificationTypeField; the members below assume this cast
        /// succeeds.
        /// </summary>
        public _Classification.ClassificationTypeField Settings => base.Settings as _Classification.ClassificationTypeField;

        public FieldFormatterBase SelectedFieldFormatter
        {
            get => Settings.Formatter;
            set
            {
                // A null value, such as a selection reset by the binding, keeps the stored
                // formatter.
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

        public static List<FieldFormatterBase> FieldFormattersList
        {
            get
            {
                // The placeholder is a new instance on every read, which is why the setters match
                // it by name.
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
                // A value differing from the stored rule has its Name read, so it must not be null
                // here.
                if (Settings.ValidationRule != value)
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

        public static List<ValidationRuleBase> ValidationRulesList
        {
            get
            {
                // Rules implementing IValidationRuleMulti are excluded; the remaining rules are
                // sorted by name behind the placeholder.
                var list = ValidationRulesCollection.AllItems.Where(p => p is not IValidationRuleMulti).OrderBy(p => p.Name).ToList();
                list.Insert(0, new ValidationRuleSimple { Name = "<None>" });
                return list;
            }
        }
        #endregion Properties
    }
}
