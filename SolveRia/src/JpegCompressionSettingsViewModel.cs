/*
 * JPEG compression profile editor built on the shared quality properties of its base class. It
 * adds the color and mono image compression types, which are written straight into the nested
 * color and mono settings of the profile. It also adds each enum's values with descriptions for
 * selection.
 */
using CECommon;
using CECommonUI;
using CEActFileConverter.Settings;
using System.Collections.Generic;
using CECommon.Settings;

namespace SolveRia
{
    public class JpegCompressionSettingsViewModel : BaseCompressionSettingsViewModel
    {
        #region Constructors
        public JpegCompressionSettingsViewModel(SettingsProfile selectedProfile, TreeViewItemViewModel parent) : base(selectedProfile, parent)
        {
        }
        #endregion

        #region Properties
        public JpegCompressionSettings Settings
        {
            get
            {
                // Typed view of the same profile that BaseSettings exposes; the cast throws if the
                // profile is not JpegCompressionSettings.
                return (JpegCompressionSettings)SelectedProfile;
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
                // Reads through BaseSettings, so the value comes from the selected profile's color
                // settings object, and assigning Settings replaces the profile these properties
                // read.
                return BaseSettings.CompressionSettingsColor.CompressionTypeImage;
            }
            set
            {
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
                // Rebuilt from the enum on each read.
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
