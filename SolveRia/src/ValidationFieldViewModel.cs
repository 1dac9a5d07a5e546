/*
 * Wraps one ValidationField as a tree node so a settings editor can bind to it and edit the field
 * in place. Each flag property reads and writes straight through to the wrapped field. It raises a
 * change notification only when the value actually changes. The formatter and rule pickers take
 * their option lists from the shared collections, with a placeholder named "<None>" at the top,
 * and their setters turn that placeholder into null on the field. The rule-field lists depend on
 * which rule is currently set, and TableName relies on the parent node being a
 * ValidationSettingsViewModel.
 */
using System;
using CECommon.Interfaces;
using CECommonUI;
using System.Linq;
using System.Collections.Generic;
using CEActValidation.Settings;
using CEActValidation.Settings.FieldFormatters;
using CEActValidation.Settings.ValidationRules;

namespace SolveRia
{
    public class ValidationFieldViewModel : TreeViewItemViewModel
    {
        /// <summary>
        /// The field is kept by reference, so every edit made through this view model changes the
        /// same object the caller passed in.
        /// </summary>
        public ValidationFieldViewModel(ValidationField field, ValidationSettings settings, TreeViewItemViewModel parent)
          : base(parent, false)
        {
            Field = field;
            Settings = settings;
        }
        /// <summary>
        /// The wrapped field that every pass-through property below reads and writes, so it must be
        /// non-null before any of them is used.
        /// </summary>
        public ValidationField Field
        { get; set; }

        /// <summary>
        /// TableName does not read this property; it goes through the parent's Settings instead.
        /// </summary>
        public ValidationSettings Settings
        { get; set; }

        public override string Name
        { get { return Field.Name; } }

        /// <summary>
        /// The same pattern holds for each flag below: the field is compared first, so assigning
        /// the current value again (true over true, say) writes nothing and raises no
        /// PropertyChanged.
        /// </summary>
        public bool IsRequired
        {
            get { return Field.IsRequired; }
            set
            {
                if (Field.IsRequired != value)
                {
                    Field.IsRequired = value;
                    OnPropertyChanged("IsRequired");
                }
            }
        }

        public bool IsRemoveZone
        {
            get { return Field.IsRemoveZone; }
            set
            {
                if (Field.IsRemoveZone != value)
                {
                    Field.IsRemoveZone = value;
                    OnPropertyChanged("IsRemoveZone");
                }
            }
        }

        public bool IsConfirm
        {
            get { return Field.IsConfirm; }
            set
            {
                if (Field.IsConfirm != value)
                {
                    Field.IsConfirm = value;
                    OnPropertyChanged("IsConfirm");
                }
            }
        }

        public bool IsReadOnly
        {
            get { return Field.IsReadOnly; }
            set
            {
                if (Field.IsReadOnly != value)
                {
                    Field.IsReadOnly = value;
                    OnPropertyChanged("IsReadOnly");
                }
            }
        }

        public bool IsConfirmUntrained
        {
            get { return Field.IsConfirmUntrained; }
            set
            {
                if (Field.IsConfirmUntrained != value)
                {
                    Field.IsConfirmUntrained = value;
                    OnPropertyChanged("IsConfirmUntrained");
                }
            }
        }

        public bool IsAlwaysValid
        {
            get { return Field.IsAlwaysValid; }
            set
            {
                if (Field.IsAlwaysValid != value)
                {
                    Field.IsAlwaysValid = value;
                    OnPropertyChanged("IsAlwaysValid");
                }
            }
        }

        /// <summary>
        /// These are read-only views of the field, and this class never raises a change
        /// notification for them.
        /// </summary>
        public bool IsVisible
        { get { return Field.IsVisible; } }

        public FieldTypes FieldType
        { get { return Field.FieldType; } }

        /// <summary>
        /// This value lives only on the view model and is never written to the field, so it starts
        /// false for every new node.
        /// </summary>
        private bool isApplicable = false;
        public bool IsApplicable
        {
            get { return isApplicable; }
            set
            {
                if (isApplicable != value)
                {
                    isApplicable = value;
                    OnPropertyChanged("IsApplicable");
                }
            }
        }

        #region FieldFormatter

        public FieldFormatterBase SelectedFieldFormatter
        {
            get
            {
                return Field.Formatter;
            }
            set
            {
                // A null value is ignored, so clearing the selection in the view leaves the
                // current formatter in place.
                if (value != null && Field.Formatter != value)
                {
                    // The placeholder is recognised by its name, not by reference, because
                    // FieldFormattersList creates a new placeholder object on every read. Choosing
                    // it stores null on the field.
                    if (value.Name.Equals("<None>"))
                    {
                        Field.Formatter = null;
                    }
                    else
                    {
                        Field.Formatter = value;
                        OnPropertyChanged("SelectedFieldFormatter");
                    }
                }
            }
        }

        /// <summary>
        /// Builds a fresh list on each read by sorting all formatters by Name and then inserting
        /// the placeholder at index 0. For formatters B and A the result is &lt;None&gt;, A, B.
        /// </summary>
        public List<FieldFormatterBase> FieldFormattersList
        {
            get
            {
                var list = FieldFormattersCollection.AllItems.OrderBy(p => p.Name).ToList();

                list.Insert(0, new FieldFormatterSimple()
                {
                    Name = "<None>"
                });

                return list;
            }
        }

        #endregion

        #region ValidationRule

        /// <summary>
        /// Works like SelectedFieldFormatter but for the primary rule: null is ignored and the
        /// "&lt;None&gt;" entry clears the rule.
        /// </summary>
        public ValidationRuleBase SelectedValidationRule
        {
            get
            {
                return Field.ValidationRule;
            }
            set
            {
                if (value != null && Field.ValidationRule != value)
                {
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

        /// <summary>
        /// The second rule slot is handled exactly like the first but stored in ValidationRule2.
        /// </summary>
        public ValidationRuleBase SelectedValidationRule2
        {
            get
            {
                return Field.ValidationRule2;
            }
            set
            {
                if (value != null && Field.ValidationRule2 != value)
                {
                    if (value.Name.Equals("<None>"))
                    {
                        Field.ValidationRule2 = null;
                    }
                    else
                    {
                        Field.ValidationRule2 = value;
                        OnPropertyChanged("SelectedValidationRule2");
                    }
                }
            }
        }

        /// <summary>
        /// Both rule pickers share this option list, which is built anew on each read with the
        /// "&lt;None&gt;" placeholder first and the rules sorted by Name after it.
        /// </summary>
        public List<ValidationRuleBase> ValidationRulesList
        {
            get
            {
                var list = ValidationRulesCollection.AllItems.OrderBy(p => p.Name).ToList();

                list.Insert(0, new ValidationRuleSimple()
                {
                    Name = "<None>"
                });

                return list;
            }
        }

        /// <summary>
        /// Unlike the rule setters, this one accepts null and stores it on the field.
        /// </summary>
        public IValidationRuleField SelectedValidationRuleField
        {
            get
            {
                return Field.ValidationRuleField;
            }
            set
            {
                if (Field.ValidationRuleField != value)
                {
                    Field.ValidationRuleField = value;
                    OnPropertyChanged("SelectedValidationRuleField");
                }
            }
        }

        public IValidationRuleField SelectedValidationRuleField2
        {
            get
            {
                return Field.ValidationRuleField2;
            }
            set
            {
                if (Field.ValidationRuleField2 != value)
                {
                    Field.ValidationRuleField2 = value;
                    OnPropertyChanged("SelectedValidationRuleField2");
                }
            }
        }

        /// <summary>
        /// The options depend on the current primary rule. No rule gives null, lookup and invoice
        /// rules give a copy of their own Fields, the types grouped below give null, and any other
        /// type throws.
        /// </summary>
        public List<IValidationRuleField> ValidationRuleFieldsList
        {
            get
            {
                if (Field.ValidationRule == null)
                {
                    return null;
                }

                switch (Field.ValidationRule.ValidationRuleType)
                {
                    case ValidationRuleTypes.SearchRM :
                        // Select(p => p).ToList() copies the fields into a new list, so the picker
                        // gets a list separate from the rule's own collection.
                        return (Field.ValidationRule as ValidationRuleLookup).Fields.Select(p => p).ToList();
                    case ValidationRuleTypes.Sage50:
                    case ValidationRuleTypes.Sage200:
                    case ValidationRuleTypes.AX:
                    case ValidationRuleTypes.Calculation:
                    case ValidationRuleTypes.Computation:
                    case ValidationRuleTypes.Regexp:
                        return null;
                    case ValidationRuleTypes.InvoiceValidation:
                        return (Field.ValidationRule as ValidationRuleInvoice).Fields.Select(p => p).ToList();
                    // A rule type not named above stops the getter with an exception instead of
                    // returning an empty list.
                    default:
                        throw new Exception("Unhandled validation rule type: " + Field.ValidationRule.ValidationRuleType.ToString());
                }
            }
        }

        /// <summary>
        /// Mirrors ValidationRuleFieldsList for the second rule slot, keyed on ValidationRule2.
        /// </summary>
        public List<IValidationRuleField> ValidationRuleFieldsList2
        {
            get
            {
                if (Field.ValidationRule2 == null)
                {
                    return null;
                }

                switch (Field.ValidationRule2.ValidationRuleType)
                {
                    case ValidationRuleTypes.SearchRM:
                        return (Field.ValidationRule2 as ValidationRuleLookup).Fields.Select(p => p).ToList();
                    case ValidationRuleTypes.Sage50:
                    case ValidationRuleTypes.Sage200:
                    case ValidationRuleTypes.AX:
                    case ValidationRuleTypes.Calculation:
                    case ValidationRuleTypes.Computation:
                    case ValidationRuleTypes.Regexp:
                        return null;
                    case ValidationRuleTypes.InvoiceValidation:
                        return (Field.ValidationRule2 as ValidationRuleInvoice).Fields.Select(p => p).ToList();
                    default:
                        throw new Exception("Unhandled validation rule type: " + Field.ValidationRule2.ValidationRuleType.ToString());
                }
            }
        }

        #endregion ValidationRule

        /// <summary>
        /// Looks the field up by Name in the parent settings' batch template first. If that gives
        /// no table, or a table whose name is empty, it falls back to the document template. The
        /// result is null if neither template has a table.
        /// </summary>
        public string TableName
        {
            get
            {
                // The null-conditional ?.Name turns a missing table into a null name instead of an
                // exception.
                string name = ((base.Parent as ValidationSettingsViewModel).Settings.BatchTemplate.GetFieldTable(Name))?.Name;
                return string.IsNullOrEmpty(name) ? (base.Parent as ValidationSettingsViewModel).Settings.DocumentTemplate.GetFieldTable(Name)?.Name : name;
            }
        }
    }
}
