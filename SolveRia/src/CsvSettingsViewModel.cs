/*
 * Binds the CSV conversion options of a convert profile: the Excel output format and the text
 * separator. The format choices are built from the ExcelConversionFormats enum and its
 * descriptions. Setters write straight into the CsvSettings and raise a notice for the edited
 * property, and the separator is stored as given.
 */
using CECommon;
using CECommonUI;
using CEActFileConverter.Settings;
using System.Collections.Generic;
using CECommon.Settings;

namespace SolveRia
{
    public class CsvSettingsViewModel : TypeSettingsViewModel
    {
        #region Constructors
        public CsvSettingsViewModel(CsvSettings settings, TreeViewItemViewModel parent) : base(settings, parent)
        {
        }
        #endregion

        #region Properties
        public CsvSettings Settings
        {
            get
            {
                // The as-cast yields null when the wrapped settings are of another type, and the
                // properties below would then throw.
                return BaseSettings as CsvSettings;
            }
        }

        public ExcelConversionFormats ExcelConversionFormat
        {
            get
            {
                return Settings.ExcelConversionFormat;
            }
            set
            {
                Settings.ExcelConversionFormat = value;
                OnPropertyChanged(nameof(ExcelConversionFormat));
            }
        }

        public string ExcelTxtSeparator
        {
            get
            {
                return Settings.ExcelTxtSeparator;
            }
            set
            {
                Settings.ExcelTxtSeparator = value;
                OnPropertyChanged(nameof(ExcelTxtSeparator));
            }
        }

        public IEnumerable<KeyValuePair<string, string>> ExcelConversionFormatsList
        {
            get
            {
                return EnumHelper.GetAllValuesAndDescriptions<ExcelConversionFormats>();
            }
        }
        #endregion
    }
}
