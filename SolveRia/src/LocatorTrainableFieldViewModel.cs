/*
 * Wraps one trainable-locator field as a tree node whose bindable properties read from and write
 * straight to the wrapped field. Besides name, alternatives, default value, locator and merge
 * settings, it adds margin, fixed-zone and auto-train switches. Each setter stores and notifies
 * only on a real change. Name is checked against the sibling list handed to the constructor, and
 * the two list properties feed selection controls.
 */
using System.Collections.Generic;
using System.Linq;
using CECommon.Interfaces;
using VeltaRio.Settings;
using VeltaRio.Settings.ExtractionTypes;
using CECommon;
using CECommonUI;

namespace SolveRia;
public class LocatorTrainableFieldViewModel : TreeViewItemViewModel
{
    public LocatorTrainableFieldViewModel(ITrainableLocatorField field, List<ITrainableLocatorField> fields, TreeViewItemViewModel parent) : base(parent, false)
    {
        LocatorField = field;
        LocatorFields = fields;
    }

    public ITrainableLocatorField LocatorField { get; set; }
    /// <summary>
    /// Holds the siblings consulted by the Name setter for duplicates; only the reference is
    /// stored, so later changes to the caller's list are seen here.
    /// </summary>
    public List<ITrainableLocatorField> LocatorFields { get; set; }

    public override string Name
    {
        get { return LocatorField.Name; }
        set
        {
            // A new name must be non-blank, differ from the current one, and match no sibling once
            // both sides are lower-cased. For example, with a sibling "Date", typing "date" is
            // ignored and no notification is raised.
            if (!string.IsNullOrWhiteSpace(value) && !LocatorField.Name.Equals(value) && !LocatorFields.Any(p => p.Name.ToLower().Equals(value.ToLower())))
            {
                LocatorField.Name = value;
                OnPropertyChanged("Name");
            }
        }
    }
    public int MaxAlternatives
    {
        get { return LocatorField.MaxAlternatives; }
        set
        {
            if (LocatorField.MaxAlternatives != value)
            {
                LocatorField.MaxAlternatives = value;
                OnPropertyChanged("MaxAlternatives");
            }
        }
    }

    public int AlternativeIndex
    {
        get { return LocatorField.AlternativeIndex; }
        set
        {
            if (LocatorField.AlternativeIndex != value)
            {
                LocatorField.AlternativeIndex = value;
                OnPropertyChanged("AlternativeIndex");
            }
        }
    }

    public string DefaultValue
    {
        get { return LocatorField.DefaultValue; }
        set
        {
            // A null current value lets any assignment through, so setting null twice notifies
            // twice; a non-null value is replaced only when Equals reports a difference.
            if (LocatorField.DefaultValue == null || !LocatorField.DefaultValue.Equals(value))
            {
                LocatorField.DefaultValue = value;
                OnPropertyChanged("DefaultValue");
            }
        }
    }
    public int MarginX
    {
        get { return LocatorField.MarginX; }
        set
        {
            // The integer and boolean settings from here on compare by value, so assigning the
            // current value does nothing.
            if (LocatorField.MarginX != value)
            {
                LocatorField.MarginX = value;
                OnPropertyChanged("MarginX");
            }
        }
    }
    public int MarginY
    {
        get { return LocatorField.MarginY; }
        set
        {
            if (LocatorField.MarginY != value)
            {
                LocatorField.MarginY = value;
                OnPropertyChanged("MarginY");
            }
        }
    }
    public bool IsFixedZone
    {
        get { return LocatorField.IsFixedZone; }
        set
        {
            if (LocatorField.IsFixedZone != value)
            {
                LocatorField.IsFixedZone = value;
                OnPropertyChanged("IsFixedZone");
            }
        }
    }
    public bool IsAutoTrain
    {
        get { return LocatorField.IsAutoTrain; }
        set
        {
            if (LocatorField.IsAutoTrain != value)
            {
                LocatorField.IsAutoTrain = value;
                OnPropertyChanged("IsAutoTrain");
            }
        }
    }

    public BaseLocator SelectedLocator
    {
        get
        {
            return LocatorField.Locator as BaseLocator;
        }
        set
        {
            // Reference comparison: a different object with the same settings still counts as a
            // change.
            if (LocatorField.Locator != value)
            {
                LocatorField.Locator = value;
                OnPropertyChanged("SelectedLocator");
            }
        }
    }

    public List<BaseLocator> LocatorsList
    {
        get
        {
            // Recomputed on each read, giving a fresh list of format locators ordered by Name.
            return LocatorsCollection.FormatLocators.OrderBy(p => p.Name).ToList<BaseLocator>();
        }
    }

    public IEnumerable<KeyValuePair<string, string>> AlternativeSortTypesList
    {
        get
        {
            // Value/description pairs for the AlternativeSortTypes enum, obtained from EnumHelper.
            return EnumHelper.GetAllValuesAndDescriptions<AlternativeSortTypes>();
        }
    }

    public string MergeChars
    {
        get { return LocatorField.MergeChars; }
        set
        {
            if (LocatorField.MergeChars == null || !LocatorField.MergeChars.Equals(value))
            {
                LocatorField.MergeChars = value;
                OnPropertyChanged("MergeChars");
            }
        }
    }
}
