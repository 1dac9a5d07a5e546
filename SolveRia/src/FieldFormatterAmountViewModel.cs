/*
 * Wraps an amount formatter for data binding: each property reads and writes the
 * FieldFormatterAmount held in the base class's Item. A setter raises a change notification only
 * when the new value differs from the stored one. Settings casts Item and gives null when Item is
 * another formatter type, so every accessor here needs the view model to be built with an amount
 * formatter. OutputDecimalSignList supplies the choices offered for the decimal sign.
 */
using CEActValidation.Settings.FieldFormatters;

namespace SolveRia
{
    public class FieldFormatterAmountViewModel : FieldFormatterBaseViewModel
    {
        private List<string> outputDecimalSignList;

        public FieldFormatterAmountViewModel(FieldFormatterBase item) : base(item)
        {
        }

        /// <summary>
        /// Gives null when Item is not a FieldFormatterAmount, and each property below would then
        /// throw a NullReferenceException on first access.
        /// </summary>
        public FieldFormatterAmount Settings => (Item is FieldFormatterAmount) ? Item as FieldFormatterAmount : null;       

        public bool AllowNegativeAmounts
        {
            get
            {
                return Settings.AllowNegativeAmounts;
            }
            set
            {
                if (Settings.AllowNegativeAmounts != value)
                {
                    Settings.AllowNegativeAmounts = value;
                    OnPropertyChanged(nameof(AllowNegativeAmounts));
                }
            }
        }

        public bool AllowThreeDecimals
        {
            get
            {
                return Settings.AllowThreeDecimals;
            }
            set
            {
                if (Settings.AllowThreeDecimals != value)
                {
                    Settings.AllowThreeDecimals = value;
                    OnPropertyChanged(nameof(AllowThreeDecimals));
                }
            }
        }                
        
        public bool DefaultEmptyField
        {
            get
            {
                return Settings.DefaultEmptyField;
            }
            set
            {
                if (Settings.DefaultEmptyField != value)
                {
                    Settings.DefaultEmptyField = value;
                    OnPropertyChanged(nameof(DefaultEmptyField));
                }
            }
        }

        public int OutputDecimalCount
        {
            get
            {
                return Settings.OutputDecimalCount;
            }
            set
            {
                if (Settings.OutputDecimalCount != value)
                {
                    Settings.OutputDecimalCount = value;
                    OnPropertyChanged(nameof(OutputDecimalCount));
                }
            }
        }

        public string OutputDecimalSign
        {
            get
            {
                return Settings.OutputDecimalSign;
            }
            set
            {
                // The null test comes first because calling Equals on a null stored sign would
                // throw. A null stored sign therefore always takes the new value and raises the
                // notification, even when the new value is null too.
                if(Settings.OutputDecimalSign == null || !Settings.OutputDecimalSign.Equals(value))
                {
                    Settings.OutputDecimalSign = value;
                    OnPropertyChanged(nameof(OutputDecimalSign));
                }
            }
        }

        /// <summary>
        /// Created on first read and reused afterwards. It holds the comma and the period, in that
        /// order.
        /// </summary>
        public List<string> OutputDecimalSignList => outputDecimalSignList ??= new List<string>() { ",", "." };      
    }
}
