/*
 * Presents one database locator field as a tree node. Each setter writes through to the field and
 * raises a change only when the value differs. The formatter, validation rule and group pickers
 * put a "<None>" sentinel at the start of their lists, and choosing it clears the formatter or
 * rule, or sets the group index to 0. Group lookups go through Parent, which must be a
 * DatabaseLocatorViewModel.
 */
using CECommon.Interfaces;
using CECommonUI;
using CEActValidation.Settings;
using CEActValidation.Settings.FieldFormatters;
using CEActValidation.Settings.ValidationRules;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Controls;

namespace SolveRia
{
  public class LocatorDatabaseFieldViewModel : TreeViewItemViewModel
  {
    #region Constructor
    public LocatorDatabaseFieldViewModel(IDatabaseLocatorField field, TreeViewItemViewModel parent) : base(parent, false)
    {
      LocatorField = field;
      Name = field.Name;
    }

    #endregion
    public IDatabaseLocatorField LocatorField { get; set; }

    public bool IsReplaceValue
    {
      get => LocatorField.IsReplaceValue;
      set
      {
        if (LocatorField.IsReplaceValue != value)
        {
          LocatorField.IsReplaceValue = value;
          OnPropertyChanged(nameof(IsReplaceValue));
        }
      }
    }

    public bool IsSearch
    {
      get => LocatorField.IsSearch;
      set
      {
        if (LocatorField.IsSearch != value)
        {
          LocatorField.IsSearch = value;
          OnPropertyChanged(nameof(IsSearch));
          // Weight is raised as well, so views bound to Weight re-read it when searching is
          // toggled.
          OnPropertyChanged(nameof(Weight));
        }
      }
    }

    public bool IsSingleLine
    {
      get => LocatorField.IsSingleLine;
      set
      {
        if (LocatorField.IsSingleLine != value)
        {
          LocatorField.IsSingleLine = value;
          OnPropertyChanged(nameof(IsSingleLine));
        }
      }
    }

    public bool IsWholeWord
    {
      get => LocatorField.IsWholeWord;
      set
      {
        if (LocatorField.IsWholeWord != value)
        {
          LocatorField.IsWholeWord = value;
          OnPropertyChanged(nameof(IsWholeWord));
        }
      }
    }

    public double Weight
    {
      get => LocatorField.Weight;
      set
      {
        if (LocatorField.Weight != value)
        {
          LocatorField.Weight = value;
          OnPropertyChanged(nameof(Weight));
        }
      }
    }

    /// <summary>
    /// A null value is ignored, and the sentinel is recognised by its Name rather than by
    /// reference.
    /// </summary>
    public IFieldFormatter SelectedFieldFormatter
    {
      get => LocatorField.Formatter;
      set
      {
        if (value != null && LocatorField.Formatter != value)
        {
          // The "<None>" entry clears the formatter and returns without PropertyChanged.
          if (value.Name.Equals("<None>"))
          {
            LocatorField.Formatter = null;
            return;
          }
          LocatorField.Formatter = value;
          OnPropertyChanged(nameof(SelectedFieldFormatter));
        }
      }
    }

    /// <summary>
    /// The list is built anew on every read, sorted by name, with a fresh "&lt;None&gt;" entry at
    /// index 0.
    /// </summary>
    public List<FieldFormatterBase> FieldFormattersList
    {
      get
      {
        var items = FieldFormattersCollection.AllItems.OrderBy(p => p.Name).ToList();
        items.Insert(0, new FieldFormatterSimple { Name = "<None>" });
        return items;
      }
    }

    /// <summary>
    /// This setter handles the "&lt;None&gt;" entry the same way as SelectedFieldFormatter.
    /// </summary>
    public IValidationRule SelectedValidationRule
    {
      get => LocatorField.ValidationRule;
      set
      {
        if (value != null && LocatorField.ValidationRule != value)
        {
          if (value.Name.Equals("<None>"))
          {
            LocatorField.ValidationRule = null;
            return;
          }
          LocatorField.ValidationRule = value;
          OnPropertyChanged(nameof(SelectedValidationRule));
        }
      }
    }

    public List<ValidationRuleBase> ValidationRulesList
    {
      get
      {
        var items = ValidationRulesCollection.AllItemsSingle.OrderBy(p => p.Name).ToList();
        items.Insert(0, new ValidationRuleSimple { Name = "<None>" });
        return items;
      }
    }

    /// <summary>
    /// The "&lt;None&gt;" group at index 0 makes list positions line up with GroupIndex, which
    /// counts real groups from 1.
    /// </summary>
    public List<IDatabaseLocatorGroup> GroupsList
    {
      get
      {
        var items = (Parent as DatabaseLocatorViewModel).DatabaseLocator.Groups.ToList();
        items.Insert(0, new VeltaRio.Settings.DatabaseLocatorGroup { Index = 0, Name = "<None>" });
        return items;
      }
    }

    /// <summary>
    /// GroupIndex 2 returns Groups[1], and GroupIndex 0 returns null rather than the sentinel.
    /// </summary>
    public IDatabaseLocatorGroup SelectedGroup
    {
      get
      {
        var locators = (Parent as DatabaseLocatorViewModel).DatabaseLocator;
        if (LocatorField.GroupIndex > 0)
        {
          return locators.Groups[LocatorField.GroupIndex - 1];
        }     
        return null;
      }
      set
      {
        var locators = (Parent as DatabaseLocatorViewModel).DatabaseLocator;
        if (value.Name.Equals("<None>"))
        {
          LocatorField.GroupIndex = 0;
          return;
        }
        // A group that is not found gives IndexOf -1, so GroupIndex becomes 0, meaning none.
        LocatorField.GroupIndex = locators.Groups.IndexOf(value) + 1;
        OnPropertyChanged(nameof(SelectedGroup));
      }
    }
  }

}
