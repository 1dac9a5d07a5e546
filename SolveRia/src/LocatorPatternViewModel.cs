/*
 * Edits one extraction Pattern and keeps an error text in step with its validity. The constructor
 * validates right away, so ErrDescription is correct from the start. Setters that affect matching
 * re-run ValidatePattern, which shows the first error returned by Pattern.Validate. Substitutions
 * are edited as a text "[key|value] ..." and parsed back into pairs. SearchPattern stores a "§§"
 * marker but shows it with the dictionary name filled in as "§Name§".
 */
using SolveRia.Properties;
using CECommon;
using CECommon.Interfaces;
using CECommonUI;
using VeltaRio;
using VeltaRio.Settings.ExtractionTypes;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using System.Windows.Media;
using Telerik.Windows.Controls;

namespace SolveRia
{
	#region class LocatorPatternViewModel

	#region class LocatorPatternViewModel : ViewModelBase

	public class LocatorPatternViewModel : ViewModelBase
    {
        #region Fields

		private	string errDescription;

		private SolidColorBrush background;
		#endregion

		#region Constructor(s)

		#region LocatorPatternViewModel(IExtractionPattern pattern)
		/// <summary>
		/// The argument must be a Pattern. Any other IExtractionPattern leaves Pattern null, and
		/// the ValidatePattern call then throws a NullReferenceException.
		/// </summary>
		public LocatorPatternViewModel(IExtractionPattern pattern)
		{
			Pattern = pattern as Pattern;
            ValidatePattern();
        }

		#endregion

		#endregion

		#region Properties

		#region Pattern

		public Pattern Pattern
        {
            get;
            set;
        }
		#endregion

        #region Enabled
        public bool Enabled
        {
            get { return Pattern.Enabled; }
            set
            {
                // This setter has no equality check, so every assignment notifies and revalidates.
                // Background is cleared after validation, and only when the pattern is being
                // disabled.
                Pattern.Enabled = value;
                OnPropertyChanged("Enabled");
                ValidatePattern();
                if (value == false)
                {
                    Background = null;
                }
            }
        }
        #endregion

        #region WholeWord

        public bool WholeWord
        {
            get { return Pattern.WholeWord; }
            set
            {
                Pattern.WholeWord = value;
                OnPropertyChanged("WholeWord");
                ValidatePattern();
            }
        }
        #endregion

        #region IgnoreCase
        public bool IgnoreCase
        {
            get { return Pattern.IgnoreCase; }
            set
            {
                Pattern.IgnoreCase = value;
                OnPropertyChanged("IgnoreCase");
                ValidatePattern();
            }
        }
        #endregion

        #region IgnoreSpaces
        public bool IgnoreSpaces
        {
            get { return Pattern.IgnoreSpaces; }
            set
            {
                Pattern.IgnoreSpaces = value;
                OnPropertyChanged("IgnoreSpaces");
                ValidatePattern();
            }
        }
        #endregion

        #region IgnoreChars
        public string IgnoreChars
        {
            get { return Pattern.IgnoreChars; }
            set
            {
                if (Pattern.IgnoreChars == null || !Pattern.IgnoreChars.Equals(value))
                {
                    Pattern.IgnoreChars = value;
                    OnPropertyChanged("IgnoreChars");
                    ValidatePattern();
                }
            }
        }
        #endregion

        #region Weight

        public int Weight
        {
            get { return Pattern.Weight; }
            set
            {
                // Weight does not feed validation, so ValidatePattern is not re-run here.
                Pattern.Weight = value;
                OnPropertyChanged("Weight");
            }
        }
        #endregion

        #region Substitutions
        public string Substitutions
        {
            // Example: pairs (a, b) and (c, d) display as "[a|b] [c|d]".
            get { return string.Join(" ", Pattern.Substitutions.Select(p => "[" + p.Key + "|" + p.Value + "]")); }
            set
            {
                // The text is accepted only if the count of '[', the count of '|' and the count of
                // regex matches are all equal, and every match contains '|'. The regex takes each
                // run from '[' to the next ']' with no '[' inside. So "[a|b] [c|d]" gives 2, 2 and
                // 2 and is accepted, "[a|b|c]" gives 1 bracket against 2 pipes and is rejected,
                // and "[ab]" has no pipe and is rejected.
                var bracketsCounter = value.Count(f => f == '[');
                var expressionCounter = Regex.Matches(value, @"\[[^\[]*\]");
                if (expressionCounter.Cast<Match>().Any(m => !m.Value.Contains("|")) || value.Count(f => f == '|') != bracketsCounter || expressionCounter.Count != bracketsCounter)
                {
                    // On rejection a popup is shown and the existing substitutions stay untouched.
                    MessageHandler.SendPopupError.Invoke(Resources.Message_Error_InvalidSubstitution_Title, Resources.Message_Error_InvalidSubstitution);
                    return;
                }

                // The list is rebuilt from scratch, so pairs left out of the new text are dropped.
                Pattern.Substitutions.Clear();
                foreach (Match m in expressionCounter)
                {
                    // The key is the text after '[' up to the first '|', and the value is the text
                    // after that '|' with ']' removed. "[a|b]" yields key "a" and value "b".
                    var valueNew = m.Value.Replace("[", "").Split('|')[0];
                    var substitution = m.Value.Replace("]", "").Split('|')[1];
                    Pattern.Substitutions.Add(new KeyValuePair<string, string>(valueNew, substitution));
                }
                OnPropertyChanged("Substitutions");
            }
        }
        #endregion

        #region Description
        public string Description
        {
            get { return  Pattern.Description; }
            set
            {
                if (Pattern.Description == null || !Pattern.Description.Equals(value))
                {
                     Pattern.Description = value;
                     OnPropertyChanged("Description");
                }
            }
        }
        #endregion

        #region SearchPattern
        public string SearchPattern
        {
            get
            {
                // Every "§§" is replaced with the dictionary name between '§' marks. With a stored
                // "Inv §§" and dictionary "Cities", this returns "Inv §Cities§". Without a
                // dictionary, the read itself sets ErrDescription and returns the raw text.
                if (Pattern.SearchPattern.Contains("§§"))
                {
                    if (Pattern.Dictionary != null)
                    {
                        return Pattern.SearchPattern.Replace("§§", "§" + Pattern.Dictionary.Name + "§");
                    }
                    else
                    {
                        ErrDescription = "Dictionary does not exist";
                        return Pattern.SearchPattern;
                    }
                }
                else
                {
                    return Pattern.SearchPattern;
                }
            }
            set
            {
                if (Pattern.SearchPattern == null || !Pattern.SearchPattern.Equals(value))
                {
                    // Every "§name§" collapses to "§§", so the name typed between the marks is not
                    // stored and no dictionary is looked up from it. "§Cities§ x" becomes "§§ x".
                    Pattern.SearchPattern = Regex.Replace(value, "§[^§]+§", "§§");

                    // The existing Dictionary is kept while any '§' remains, and is cleared only
                    // once none is left.
                    if (Pattern.SearchPattern.Any(p => p == '§') == false)
                    {
                        Pattern.Dictionary = null;
                    }

                    OnPropertyChanged("SearchPattern");
                    ValidatePattern();
                }
            }
        }
        #endregion

        #region ErrDescription
		public string ErrDescription
		{
			get
			{
				return this.errDescription;
			}
			set
			{
                // A null or empty value is stored as given. Otherwise the "Invalid pattern: "
                // prefix is removed before storing. Both paths always notify.
                if (string.IsNullOrEmpty(value))
                {
                    this.errDescription = value;
                }
                else
                {
                    this.errDescription = value.Replace("Invalid pattern: ", "");
                }

				this.OnPropertyChanged("ErrDescription");
			}
		}
		#endregion

		#region Background

		public SolidColorBrush Background
		{
			get { return this.background; }
			set
			{
				// Raises a notification on every assignment, even when the brush is unchanged.
				this.background = value;
				this.OnPropertyChanged("Background");
			}
		}
		#endregion
        #endregion

        #region Methods

        protected internal void ValidatePattern()
        {
            // Validate is given a null Guid list. Only the first error is shown, and an empty
            // result clears the text, which overwrites any message set earlier by the
            // SearchPattern getter.
            var retVal = Pattern.Validate((List<Guid>)null); 
            if (retVal.Count > 0) 
            {
                ErrDescription = retVal[0].ErrString; 
            }
            else
            {
                ErrDescription = null;
            }
        }
        #endregion
    }
    #endregion

    #endregion
}
