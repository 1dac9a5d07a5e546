/*
 * Wraps one table-locator field as a tree node and exposes its settings as bindable properties
 * that read from and write straight to the wrapped field. Setters raise a change notification only
 * when they store a new value, and Name is also checked against the sibling list passed to the
 * constructor. LocatorsList and AlternativeSortTypesList supply the choices for selection
 * controls.
 */
using System.Collections.Generic;
using System.Linq;
using CECommon;
using CECommon.Interfaces;
using VeltaRio.Settings;
using VeltaRio.Settings.ExtractionTypes;
using CECommonUI;

namespace SolveRia;
public class LocatorTableFieldViewModel : TreeViewItemViewModel
{
    public LocatorTableFieldViewModel(ITableLocatorField field, List<ITableLocatorField> fields, TreeViewItemViewModel parent) : base(parent, false)
    {
        TableLocatorField = field;
        TableLocatorFields = fields;
    }

    public ITableLocatorField TableLocatorField { get; set; }
    public List<ITableLocatorField> TableLocatorFields { get; set; }

    public override string Name
    {
        get { return TableLocatorField.Name; }
        set
        {
            // A rejected name is dropped without a notification: blank, unchanged, or equal to any
            // sibling name once both are lower-cased. For example, with siblings "Total" and
            // "Qty", entering "QTY" leaves the name as it was.
            if (!string.IsNullOrWhiteSpace(value) && !TableLocatorField.Name.Equals(value) && !TableLocatorFields.Any(p => p.Name.ToLower().Equals(value.ToLower())))
            {
                TableLocatorField.Name = value;
                OnPropertyChanged("Name");
            }
        }
    }
    public int MaxAlternatives
    {
        get { return TableLocatorField.MaxAlternatives; }
        set
        {
            if (TableLocatorField.MaxAlternatives != value)
            {
                TableLocatorField.MaxAlternatives = value;
                OnPropertyChanged("MaxAlternatives");
            }
        }
    }

    public int AlternativeIndex
    {
        get { return TableLocatorField.AlternativeIndex; }
        set
        {
            if (TableLocatorField.AlternativeIndex != value)
            {
                TableLocatorField.AlternativeIndex = value;
                OnPropertyChanged("AlternativeIndex");
            }
        }
    }

    public string DefaultValue
    {
        get { return TableLocatorField.DefaultValue; }
        set
        {
            // While the stored value is null, every assignment is written and notified, null
            // included; otherwise only a value that differs by Equals is stored.
            if (TableLocatorField.DefaultValue == null || !TableLocatorField.DefaultValue.Equals(value))
            {
                TableLocatorField.DefaultValue = value;
                OnPropertyChanged("DefaultValue");
            }
        }
    }

    public BaseLocator SelectedLocator
    {
        get
        {
            return TableLocatorField.Locator as BaseLocator;
        }
        set
        {
            // Compares references, so only a different locator object counts as a change.
            if (TableLocatorField.Locator != value)
            {
                TableLocatorField.Locator = value;
                OnPropertyChanged("SelectedLocator");
            }
        }
    }

    public List<BaseLocator> LocatorsList
    {
        get
        {
            // Builds a new list on every read from LocatorsCollection.FormatLocators, sorted by
            // Name.
            return LocatorsCollection.FormatLocators.OrderBy(p => p.Name).ToList<BaseLocator>();
        }
    }

    public IEnumerable<KeyValuePair<string, string>> AlternativeSortTypesList
    {
        get
        {
            return EnumHelper.GetAllValuesAndDescriptions<AlternativeSortTypes>();
        }
    }

    public string MergeChars
    {
        get { return TableLocatorField.MergeChars; }
        set
        {
            // Follows the same null rule as DefaultValue: a null current value lets any assignment
            // through.
            if (TableLocatorField.MergeChars == null || !TableLocatorField.MergeChars.Equals(value))
            {
                TableLocatorField.MergeChars = value;
                OnPropertyChanged("MergeChars");
            }
        }
    }
}
