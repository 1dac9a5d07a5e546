/*
 * Exposes a compression settings profile to the settings tree as a BaseCompressionSettings, with
 * the color and mono quality values bound for editing. Each setter writes straight into the nested
 * color or mono settings object of the selected profile and raises a notice for the edited
 * property. The derived JPEG and TIF view models share these quality controls.
 */
using CECommonUI;
using CEActFileConverter.Settings;
using System;
using CECommon.Settings;

namespace SolveRia
{
    public class BaseCompressionSettingsViewModel : SettingsProfileViewModel
    {
        #region Constructors
        public BaseCompressionSettingsViewModel(SettingsProfile selectedProfile, TreeViewItemViewModel parent) : base(selectedProfile, parent)
        {
        }
        #endregion

        #region Properties
        public BaseCompressionSettings BaseSettings
        {
            get
            {
                // The cast throws InvalidCastException if the selected profile is not a
                // BaseCompressionSettings.
                return (BaseCompressionSettings)SelectedProfile;
            }
            set
            {
                SelectedProfile = value;
                OnPropertyChanged(nameof(BaseSettings));
            }
        }

        public Int32 QualityColor
        {
            get
            {
                return BaseSettings.CompressionSettingsColor.Quality;
            }
            set
            {
                BaseSettings.CompressionSettingsColor.Quality = value;
                OnPropertyChanged(nameof(QualityColor));
            }
        }

        public Int32 QualityMono
        {
            get
            {
                return BaseSettings.CompressionSettingsMono.Quality;
            }
            set
            {
                BaseSettings.CompressionSettingsMono.Quality = value;
                OnPropertyChanged(nameof(QualityMono));
            }
        }
        #endregion
    }
}
