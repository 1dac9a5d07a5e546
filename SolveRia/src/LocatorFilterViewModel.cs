/*
 * Wraps a BaseLocator and exposes its filter settings as bindable properties: minimum confidence,
 * negative confidence, alternative sort, formatter, validation rule and rule field. Every setter
 * writes straight through to the locator, so the locator holds all the state and the view model
 * keeps none of its own. Most setters raise a change notification only when the value actually
 * differs. The formatter and rule lists are rebuilt on each read and start with a "<None>"
 * placeholder, and choosing that placeholder clears the locator's reference instead of storing it.
 * Changing the validation rule also refreshes the rule-field list, which only Lookup rules fill.
 */
using SolveRia.Properties;
using CECommon;
using CECommon.Interfaces;
using CECommonUI;
using VeltaRio.Settings.ExtractionTypes;
using CEActValidation.Settings;
using CEActValidation.Settings.FieldFormatters;
using CEActValidation.Settings.ValidationRules;
using System;
using System.Collections.Generic;
using System.Linq;

namespace SolveRia
{

    #region class LocatorFilterViewModel

    #region class LocatorFilterViewModel : ObservableObjectWithContext
    public class LocatorFilterViewModel : ObservableObjectWithContext
    {

        # region Constructor(s)

        #region LocatorFilterViewModel(BaseLocator locator)
        /// <summary>
        /// Locator must not be null before any other property is read, because every accessor below
        /// dereferences it.
        /// </summary>
        public LocatorFilterViewModel(BaseLocator locator)
        {
            Locator = locator;
        }
        #endregion

        #endregion

        #region Properties

        #region Locator

        public BaseLocator Locator
        {
            get;
            set;
        }
        #endregion

        #region MinConfidence
        public int MinConfidence 
        { 
            get { return Locator.MinConfidence; }
            set 
            {
                // Skipping the write when the value is unchanged avoids a redundant notification
                // each time a bound control pushes back the value it just read.
                if (Locator.MinConfidence != value)
                {
                    Locator.MinConfidence = value;
                    OnPropertyChanged("MinConfidence");
                }
            }
        }
        #endregion

        #region AllowNegativeConfidence
        public bool AllowNegativeConfidence
        {
            get { return Locator.AllowNegativeConfidence; }
            set
            {
                if (Locator.AllowNegativeConfidence != value)
                {
                    Locator.AllowNegativeConfidence = value;
                    OnPropertyChanged("AllowNegativeConfidence");
                }
            }
        }
        #endregion

        #region AlternativeSortType

        public AlternativeSortTypes AlternativeSortType
        {
            get { return Locator.AlternativeSortType; }
            set
            {
                if (Locator.AlternativeSortType != value)
                {
                    Locator.AlternativeSortType = value;
                    OnPropertyChanged("AlternativeSortType");
                }
            }
        }


        /// <summary>
        /// Yields value and description pairs for every AlternativeSortTypes member, built anew by
        /// EnumHelper on each read.
        /// </summary>
        public IEnumerable<KeyValuePair<string, string>> AlternativeSortTypesList
        {
            get { return EnumHelper.GetAllValuesAndDescriptions<AlternativeSortTypes>(); }
        }
        #endregion

        #region SelectedFieldFormatter 
        
        /// <summary>
        /// The getter returns null when no formatter is set or when the stored one is not a
        /// FieldFormatterBase.
        /// </summary>
        public FieldFormatterBase SelectedFieldFormatter
        {
            get { return Locator.Formatter as FieldFormatterBase; }
            set
            {
                // A null selection is ignored. A "<None>" selection, matched by name and ignoring
                // case, clears the locator's formatter. That branch raises no notification,
                // whereas a real formatter raises SelectedFieldFormatter.
                if (value != null && Locator.Formatter != value)
                {
                    if (value.Name.Equals("<None>", StringComparison.InvariantCultureIgnoreCase))
                    {
                        Locator.Formatter = null;
                    }
                    else
                    {
                        Locator.Formatter = value;
                        OnPropertyChanged("SelectedFieldFormatter");
                    }
                }
            }
        }
        
        public List<FieldFormatterBase> FieldFormattersList
        { 
            get 
            {
                // A fresh list is built, sorted by Name, on every read. The "<None>" entry is a
                // new FieldFormatterSimple each time, so it is never the same instance as anything
                // stored on the locator.
                List<FieldFormatterBase> retVal = CEActValidation.Settings.FieldFormattersCollection.AllItems.OrderBy(p => p.Name).ToList();
                retVal.Insert(0, new FieldFormatterSimple { Name = "<None>" });
                return retVal;
            } 
        }
        #endregion

        #region SelectedValidationRule

        public ValidationRuleBase SelectedValidationRule
        {
            get { return Locator.ValidationRule as ValidationRuleBase; }
            set
            {
                // Same selection rules as SelectedFieldFormatter: null is ignored and "<None>"
                // clears the rule.
                if (value != null && Locator.ValidationRule != value)
                {
                    if (value.Name.Equals("<None>", StringComparison.InvariantCultureIgnoreCase))
                    {
                        Locator.ValidationRule = null;
                    }
                    else
                    {
                        Locator.ValidationRule = value;
                        OnPropertyChanged("SelectedValidationRule");
                    }
                    // These notifications fire for both a real rule and "<None>", so the field
                    // picker rebinds to the fields of the new rule, or to null.
                    OnPropertyChanged("SelectedValidationRuleField");
                    OnPropertyChanged("ValidationRuleFieldsList");
                }
            }
        }
        
        public List<ValidationRuleBase> ValidationRulesList
        {
            get 
            {
                List<ValidationRuleBase> retVal = CEActValidation.Settings.ValidationRulesCollection.AllItems.OrderBy(p => p.Name).ToList();
                retVal.Insert(0, new ValidationRuleSimple { Name = "<None>" });
                return retVal; 
            }
        }
        #endregion

        #region SelectedValidationRuleField

        /// <summary>
        /// Unlike the two selectors above, null is accepted here and stored on the locator.
        /// </summary>
        public IValidationRuleField SelectedValidationRuleField
        {
            get { return Locator.ValidationRuleField; }
            set
            {
                if (Locator.ValidationRuleField != value)
                {
                    Locator.ValidationRuleField = value;
                    OnPropertyChanged("SelectedValidationRuleField");
                }
            }
        }

        /// <summary>
        /// Returns null when no rule is set or when the rule type carries no fields. Only a Lookup
        /// rule yields a list, copied into a new List from the rule's Fields.
        /// </summary>
        public List<IValidationRuleField> ValidationRuleFieldsList
        {
            get 
            {
                if (Locator.ValidationRule == null)
                {
                    return null;
                }
                switch (Locator.ValidationRule.ValidationRuleType)
                {
                    case ValidationRuleTypes.Lookup:
                        return (Locator.ValidationRule as ValidationRuleLookup).Fields.Select(p => p).ToList();
                    case ValidationRuleTypes.Normal:
                    case ValidationRuleTypes.Range:
                    case ValidationRuleTypes.RegEx:
                    case ValidationRuleTypes.Simple:
                    case ValidationRuleTypes.Addressing:
                    case ValidationRuleTypes.DomainList:
                    case ValidationRuleTypes.CheckDigit:
                        return null;
                    default:
                        // Any ValidationRuleTypes value not listed above throws, so a new rule
                        // type needs its own case here before this list is read.
                        throw new Exception("Unhandled validation rule type: " + Locator.ValidationRule.ValidationRuleType.ToString());
                }
            }
        }
        #endregion

        #endregion
    }
    #endregion

    #endregion
}
