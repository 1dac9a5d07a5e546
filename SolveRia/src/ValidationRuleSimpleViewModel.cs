using CECommon;
using CECommon.Interfaces;
using CECommon.Structures;
using CECommonUI;
using CEActValidation.Settings.ValidationRules;

namespace SolveRia
{
    /// <summary>
    /// ViewModel for Validation Rule of Simple type.
    /// This class is used to show Simple Validation Rule's properties in ValidationRuleSimpleUserControl.xaml Property form.
    /// </summary>
    public class ValidationRuleSimpleViewModel : ValidationRuleBaseViewModel
    {
        /// <summary>
        /// Constructor of ValidationRuleSimpleViewModel.
        /// </summary>
        /// <param name="item">Target Simple Validation Rule class for Simple Type Form</param>
        public ValidationRuleSimpleViewModel(ValidationRuleBase item) : base(item) { }


        /// <summary>
        /// Nested target (conversion) Settings for this ViewModel
        /// (This is a nested object in ViewModel, where ViewModel acts only as a wrapper class for UI to communicate)
        /// </summary>
        public ValidationRuleSimple Settings => Item as ValidationRuleSimple;

        /// <summary>
        /// Property of CheckMinLength used in UI.
        /// It functions as an adapter for Settings.CheckMinLength.
        /// </summary>
        public bool CheckMinLength
        {
            // Each setter writes to Settings and raises a change only when the value actually
            // differs.
            get
            {
                return this.Settings.CheckMinLength;
            }

            set
            {
                if (!this.Settings.CheckMinLength.Equals(value))
                {
                    this.Settings.CheckMinLength = value;
                    this.OnPropertyChanged(nameof(this.CheckMinLength));
                }
            }
        }
        /// <summary>
        /// Property of CheckMaxLength used in UI.
        /// It functions as an adapter for Settings.CheckMaxLength.
        /// </summary>
        public bool CheckMaxLength
        {
            get
            {
                return this.Settings.CheckMaxLength;
            }

            set
            {
                if (!this.Settings.CheckMaxLength.Equals(value))
                {
                    this.Settings.CheckMaxLength = value;
                    this.OnPropertyChanged(nameof(this.CheckMaxLength));
                }
            }
        }
        /// <summary>
        /// Property of CheckAllowedChars used in UI.
        /// It functions as an adapter for Settings.CheckAllowedChars.
        /// </summary>
        public bool CheckAllowedChars
        {
            get
            {
                return this.Settings.CheckAllowedChars;
            }

            set
            {
                if (!this.Settings.CheckAllowedChars.Equals(value))
                {
                    this.Settings.CheckAllowedChars = value;
                    this.OnPropertyChanged(nameof(this.CheckAllowedChars));
                }
            }
        }
        /// <summary>
        /// Property of CheckUnallowedChars used in UI.
        /// It functions as an adapter for Settings.CheckUnallowedChars.
        /// </summary>
        public bool CheckUnallowedChars
        {
            get
            {
                return this.Settings.CheckUnallowedChars;
            }

            set
            {
                if (!this.Settings.CheckUnallowedChars.Equals(value))
                {
                    this.Settings.CheckUnallowedChars = value;
                    this.OnPropertyChanged(nameof(this.CheckUnallowedChars));
                }
            }
        }

        /// <summary>
        /// Property of MinLength used in UI.
        /// It functions as an adapter for Settings.MinLength.
        /// </summary>
        public int MinLength
        {
            get
            {
                return this.Settings.MinLength;
            }

            set
            {
                if (!this.Settings.MinLength.Equals(value))
                {
                    this.Settings.MinLength = value;
                    this.OnPropertyChanged(nameof(this.MinLength));
                }
            }
        }
        /// <summary>
        /// Property of MaxLength used in UI.
        /// It functions as an adapter for Settings.MaxLength.
        /// </summary>
        public int MaxLength
        {
            get
            {
                return this.Settings.MaxLength;
            }

            set
            {
                if (!this.Settings.MaxLength.Equals(value))
                {
                    this.Settings.MaxLength = value;
                    this.OnPropertyChanged(nameof(this.MaxLength));
                }
            }
        }
        /// <summary>
        /// Property of AllowedChars used in UI.
        /// It functions as an adapter for Settings.AllowedChars.
        /// </summary>
        public string AllowedChars
        {
            get
            {
                return this.Settings.AllowedChars;
            }

            set
            {
                // A null current value always counts as a change, which also avoids calling Equals
                // on null.
                if (this.Settings.AllowedChars == null || !this.Settings.AllowedChars.Equals(value))
                {
                    this.Settings.AllowedChars = value;
                    this.OnPropertyChanged(nameof(this.AllowedChars));
                }
            }
        }
        /// <summary>
        /// Property of UnallowedChars used in UI.
        /// It functions as an adapter for Settings.UnallowedChars.
        /// </summary>
        public string UnallowedChars
        {
            get
            {
                return this.Settings.UnallowedChars;
            }

            set
            {
                // A null current value always counts as a change, which also avoids calling Equals
                // on null.
                if (this.Settings.UnallowedChars == null || !this.Settings.UnallowedChars.Equals(value))
                {
                    this.Settings.UnallowedChars = value;
                    this.OnPropertyChanged(nameof(this.UnallowedChars));
                }
            }
        }
    }
}
