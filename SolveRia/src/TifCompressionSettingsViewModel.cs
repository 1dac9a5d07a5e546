/*
 * TIF compression profile editor, parallel to the JPEG one: quality comes from the shared base
 * class. This class adds the color and mono image compression types plus selectable lists of each
 * enum's values and descriptions. All values are read and written through the nested color and
 * mono objects of the selected profile.
 */
using CECommon;
using CECommonUI;
using CEActFileConverter.Settings;
using System.Collections.Generic;
using CECommon.Settings;

namespace SolveRia
{
    public class TifCompressionSettingsViewModel : BaseCompressionSettingsViewModel
    {   
        #region Constructors
        public TifCompressionSettingsViewModel(SettingsProfile selectedProfile, TreeViewItemViewModel parent) : base(selectedProfile, parent)
        {
        }
        #endregion

        #region Properties
        public TifCompressionSettings Settings
        {
            get
            {
                // The cast throws when the profile is not TifCompressionSettings, and the setter
                // swaps the profile that every property here reads.
                return (TifCompressionSettings)SelectedProfile;
            }
            set
            {
                SelectedProfile = value;
                OnPropertyChanged(nameof(Settings));
            }
        }

        public CompressionSettingsColor.CompressionTypesColorImage CompressionTypeColor
        {
            get
            {
                return BaseSettings.CompressionSettingsColor.CompressionTypeImage;
            }
            set
            {
                // Writes into the selected profile object itself, and only this property's notice
                // is raised.
                BaseSettings.CompressionSettingsColor.CompressionTypeImage = value;
                OnPropertyChanged(nameof(CompressionTypeColor));
            }
        }

        public CompressionSettingsMono.CompressionTypesMonoImage CompressionTypeMono
        {
            get
            {
                return BaseSettings.CompressionSettingsMono.CompressionTypeImage;
            }
            set
            {
                BaseSettings.CompressionSettingsMono.CompressionTypeImage = value;
                OnPropertyChanged(nameof(CompressionTypeMono));
            }
        }

        public IEnumerable<KeyValuePair<string, string>> CompressionTypesColorList
        {
            get
            {
                // Values and descriptions of the color compression enum, rebuilt on each read.
                return EnumHelper.GetAllValuesAndDescriptions<CompressionSettingsColor.CompressionTypesColorImage>();
            }
        }

        public IEnumerable<KeyValuePair<string, string>> CompressionTypesMonoList
        {
            get
            {
                return EnumHelper.GetAllValuesAndDescriptions<CompressionSettingsMono.CompressionTypesMonoImage>();
            }
        }
        #endregion
    }
}
