using CECommon.Interfaces;
using CECommon.Structures;
using Telerik.Windows.Controls;
using CEActValidation.Settings.ValidationRules;
using VeltaRio;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;

namespace SolveRia
{
    /// <summary>
    /// ViewModel for element of Pattern type.
    /// This class is used to show Pattern's properties in ValidationRuleRegexUserControl.xaml Property form.
    /// </summary>
    public class ValidationRulePatternViewModel : ViewModelBase
    {
        /// <summary>
        /// Holds the text shown as the pattern's description; it has "Invalid pattern: " removed
        /// and is null when the pattern is valid.
        /// </summary>
        private string errDescription;

        /// <summary>
        /// Constructor of ValidationRulePatternViewModel.
        /// </summary>
        /// <param name="pattern">Target RegEx Pattern class for Pattern Type Form</param>
        public ValidationRulePatternViewModel(Pattern pattern)
        {
            this.Pattern = pattern;
            // Runs the validation at construction so that an already invalid stored pattern shows
            // its error straight away.
            this.ValidatePattern();
        }

        /// <summary>
        /// Nested target (conversion) Pattern for this ViewModel
        /// (This is a nested object in ViewModel, where ViewModel acts only as a wrapper class for UI to communicate)
        /// </summary>
        public Pattern Pattern { get; set; }

        /// <summary>
        /// Property of Enabled used in UI.
        /// It functions as an adapter for Pattern.Enabled.
        /// </summary>
        public bool Enabled
        {
            get
            {
                return this.Pattern.Enabled;
            }

            set
            {
                this.Pattern.Enabled = value;
                this.OnPropertyChanged(nameof(this.Enabled));
            }
        }

        /// <summary>
        /// Property of IgnoreCase used in UI.
        /// It functions as an adapter for Pattern.IgnoreCase.
        /// </summary>
        public bool IgnoreCase
        {
            get
            {
                return this.Pattern.IgnoreCase;
            }

            set
            {
                if (!this.Pattern.IgnoreCase.Equals(value))
                {
                    this.Pattern.IgnoreCase = value;
                    this.OnPropertyChanged(nameof(this.IgnoreCase));
                }
            }
        }

        /// <summary>
        /// Property of IgnoreSpaces used in UI.
        /// It functions as an adapter for Pattern.IgnoreSpaces.
        /// </summary>
        public bool IgnoreSpaces
        {
            get
            {
                return this.Pattern.IgnoreSpaces;
            }

            set
            {
                if (!this.Pattern.IgnoreSpaces.Equals(value))
                {
                    this.Pattern.IgnoreSpaces = value;
                    this.OnPropertyChanged(nameof(this.IgnoreSpaces));
                }
            }
        }

        /// <summary>
        /// Property of IgnoreChars used in UI.
        /// It functions as an adapter for Pattern.IgnoreChars.
        /// </summary>
        public string IgnoreChars
        {
            get
            {
                return this.Pattern.IgnoreChars;
            }

            set
            {
                // A null current value always counts as a change, which also avoids calling Equals
                // on null.
                if (this.Pattern.IgnoreChars == null || !this.Pattern.IgnoreChars.Equals(value))
                {
                    this.Pattern.IgnoreChars = value;
                    this.OnPropertyChanged(nameof(this.IgnoreChars));
                }
            }
        }

        /// <summary>
        /// Property of SearchPattern used in UI.
        /// It functions as an adapter for Pattern.SearchPattern.
        /// Keep in mind that in UI, the dictionary name is displayed in this property.
        /// (The actual settings do not have dictionary names, but only dictionary Ids.)
        /// </summary>
        public string SearchPattern
        {
            get
            {
                // The stored pattern keeps "§§" as a placeholder for the dictionary tag. For
                // display it is expanded to "§Name§"; for example "ab§§" with dictionary "Cities"
                // shows as "ab§Cities§".
                if (this.Pattern.SearchPattern.Contains("§§"))
                {
                    if (this.Pattern.Dictionary != null)
                    {
                        return this.Pattern.SearchPattern.Replace(
                            "§§",
                            "§" + this.Pattern.Dictionary.Name + "§");
                    }
                    // The getter has a side effect: a missing dictionary sets an error message and
                    // leaves the raw "§§" visible.
                    this.ErrDescription = "Dictionary does not exist";
                    return this.Pattern.SearchPattern;
                }
                return this.Pattern.SearchPattern;
            }

            set
            {
                // A null stored pattern always counts as a change.
                if (this.Pattern.SearchPattern == null || !this.Pattern.SearchPattern.Equals(value))
                {
                    // Any "§text§" tag is collapsed back to "§§" before storing, so a renamed or
                    // hand-typed dictionary name is never saved. For example "x§Cities§y" is
                    // stored as "x§§y".
                    this.Pattern.SearchPattern = Regex.Replace(value, "§[^§]+§", "§§");
                    this.OnPropertyChanged(nameof(this.SearchPattern));
                    // Validation runs after storing because Pattern.Validate checks the stored
                    // value.
                    this.ValidatePattern();
                }
            }
        }
        /// <summary>
        /// Property of Error Description used in UI.
        /// Errors may occur when saving SearchPattern.
        /// (Used as description of pattern in UI.)
        /// </summary>
        public string ErrDescription
        {
            get
            {
                return this.errDescription;
            }

            set
            {
                if (string.IsNullOrEmpty(value))
                {
                    this.errDescription = value;
                }
                else
                {
                    this.errDescription = value.Replace("Invalid pattern: ", "");//"Invalid pattern: " is already on the pattern side, so it's displayed twice.
                }
                this.OnPropertyChanged(nameof(this.ErrDescription));
            }
        }

        /// <summary>
        /// Validation check after saving SearchPattern.
        /// (It is confirmed whether it can be correctly processed as a regular expression.)
        /// </summary>
        protected void ValidatePattern()
        {
            // Only the first validation error is shown; an empty result clears the description.
            List<ValidateResult> result = this.Pattern.Validate();
            if (result.Count > 0)
            {
                this.ErrDescription = result[0].ErrString;
            }
            else
            {
                this.ErrDescription = null;
            }
        }
    }
}
