/*
 * Edits one API import field in place: each property reads from and writes straight into the
 * wrapped field and raises change notification after a write. Most setters skip unchanged values,
 * and the name setter checks the sibling list so names stay unique ignoring case. The validation
 * rule selector offers a global list of rules plus a placeholder that clears the rule.
 */
using CECommon;
using CECommonUI;
using CECommon.Structures;
using CECommon.Interfaces;
using System.Collections.Generic;
using System.Linq;
using CEActValidation.Settings;
using CEActValidation.Settings.ValidationRules;

namespace SolveRia
{
    /// <summary>
    /// Edits one API import field in place; Fields is the shared list of its siblings, used for the
    /// name uniqueness check.
    /// </summary>
    public sealed class ApiImportFieldViewModel : TreeViewItemViewModel
    {
        public ApiImportFieldViewModel(ApiImportField field, List<ApiImportField> fields, TreeViewItemViewModel parent) : base(parent, false)
        {
            Field = field;
            Fields = fields;
        }

        public ApiImportField Field { get; set; }
        public List<ApiImportField> Fields { get; }

        public override string Name
        {
            get => Field.Name;
            // The field being edited is itself in Fields, so a case-only rename such as "Amount"
            // to "amount" passes the case-sensitive first check but is then rejected because the
            // name matches the field itself.
            set
            {
                // Blank names and names already used by any field, compared ignoring case, are
                // rejected silently.
                if (!string.IsNullOrWhiteSpace(value) && !Field.Name.Equals(value) && !Fields.Any(p => p.Name.Equals(value, System.StringComparison.OrdinalIgnoreCase)))
                {
                    Field.Name = value;
                    OnPropertyChanged("Name");
                }
            }
        }
        public string Description
        {
            get => Field.Description;
            set
            {
                if (Field.Description != value)
                {
                    Field.Description = value;
                    OnPropertyChanged("Description");
                }
            }
        }
        public bool IsRequired
        {
            get => Field.IsRequired;
            set
            {
                if (Field.IsRequired != value)
                {
                    Field.IsRequired = value;
                    OnPropertyChanged("IsRequired");
                }
            }
        }
        public bool IsReadOnly
        {
            get => Field.IsReadOnly;
            set
            {
                if (Field.IsReadOnly != value)
                {
                    Field.IsReadOnly = value;
                    OnPropertyChanged("IsReadOnly");
                }
            }
        }
        public string DefaultValue
        {
            get => Field.DefaultValue;
            set
            {
                // While the stored value is null, every assignment writes and notifies, even null;
                // otherwise string Equals compares case-sensitively, so "abc" to "ABC" counts as a
                // change.
                if (Field.DefaultValue == null || !Field.DefaultValue.Equals(value))
                {
                    Field.DefaultValue = value;
                    OnPropertyChanged("DefaultValue");
                }
            }
        }

        public IValidationRule SelectedValidationRule
        {
            get => Field.ValidationRule;
            set
            {
                // A null selection is ignored; choosing "<None>" sets the rule to null without
                // raising SelectedValidationRule, while any other rule is stored and announced.
                if (value != null && Field.ValidationRule != value)
                {
                    // The "<None>" entry from ValidationRulesList clears the rule.
                    if (value.Name.Equals("<None>"))
                    {
                        Field.ValidationRule = null;
                    }
                    else
                    {
                        Field.ValidationRule = value;
                        OnPropertyChanged("SelectedValidationRule");
                    }
                }
            }
        }

        public List<ValidationRuleBase> ValidationRulesList
        {
            get
            {
                // A new list each read, sorted by name, with a "<None>" placeholder first so "no
                // rule" can be chosen in the same selector.
                var list = ValidationRulesCollection.AllItems.OrderBy(p => p.Name).ToList();
                // The placeholder is a new object on each read. A field with no rule returns null
                // from SelectedValidationRule, not this entry.
                list.Insert(0, new ValidationRuleSimple { Name = "<None>" });
                return list;
            }
        }
        public FieldTypes FieldType
        {
            get => Field.FieldType;
            set
            {
                if (Field.FieldType != value)
                {
                    Field.FieldType = value;
                    OnPropertyChanged(nameof(FieldType));
                }
            }
        }
        public static IEnumerable<KeyValuePair<string, string>> FieldTypesList => EnumHelper.GetAllValuesAndDescriptions<FieldTypes>();
    }
}
