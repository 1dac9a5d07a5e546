/*
 * Presents a flow-condition field's settings for editing. The constructor fixes the extraction
 * type to boolean, and bindable properties read and write the field's formatter and validation
 * rule. Each option list is rebuilt on every read, sorted by name, with a "<None>" placeholder
 * first. Picking the placeholder clears the stored setting to null instead of storing the
 * placeholder.
 */
using System.Collections.Generic;
using System.Linq;
using CEActCondition.Settings;
using CEActValidation.Settings;
using CEActValidation.Settings.FieldFormatters;
using CEActValidation.Settings.ValidationRules;
using CECommon.Settings;
using CECommonUI;

namespace SolveRia
{
  public sealed class FlowConditionTypeFieldViewModel : ActivityProcessTypeFieldViewModel
  {
    public FlowConditionTypeFieldViewModel(TreeViewItemViewModel parent, ActivityProcessTypeField type) : base(parent, type)
    {
      this.ExtractionFieldType = CECommon.Interfaces.FieldTypes.kCeBooleanField;
    }

    #region | Public Properties |
    public new FlowConditionTypeField Settings => base.Settings as FlowConditionTypeField;
    #region |   Formatters and Validators |
    public FieldFormatterBase SelectedFieldFormatter
    {
      get => Settings.Formatter;
      set
      {
        // A null from the binding (the rebuilt list lacks the stored formatter) keeps the stored
        // formatter.
        if (value != null && Settings.Formatter != value)
        {
          // The placeholder is matched by name, not by reference, because each list read creates a
          // new placeholder instance. Any item named "<None>" clears the setting.
          if (value.Name.Equals("<None>"))
          {
            Settings.Formatter = null;
            return;
          }

          Settings.Formatter = value;
          OnPropertyChanged();
        }
      }
    }
    public List<FieldFormatterBase> FieldFormattersList
    {
      get
      {
        var formattersList = FieldFormattersCollection.AllItems.OrderBy(p => p.Name).ToList();
        // Formatters are sorted by name first, then the placeholder goes in at index 0 so it heads
        // the list.
        formattersList.Insert(0, new FieldFormatterSimple { Name = "<None>" });
        return formattersList;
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
          {
            Settings.ValidationRule = null;
            return;
          }

          Settings.ValidationRule = value;
          OnPropertyChanged();
        }
      }
    }
    public List<ValidationRuleBase> ValidationRulesList
    {
      get
      {
        // Rules implementing IValidationRuleMulti are left out of the choices, so only single
        // rules can be picked here.
        var validatorsList = ValidationRulesCollection.AllItems.Where(p => p is not CECommon.Interfaces.IValidationRuleMulti).OrderBy(p => p.Name).ToList();
        validatorsList.Insert(0, new ValidationRuleSimple { Name = "<None>" });
        return validatorsList;
      }
    }
    #endregion
    #endregion
  }
}
