/*
 * Edits the JPEG output settings of a convert profile by composing two profile selectors: one for
 * JPEG compression profiles and one for image cleanup profiles. Each selector is created once in
 * the constructor. It receives the matching shared profile collection, the profile currently named
 * in the settings, the view-model type for that profile kind, the settings object and this node as
 * parent.
 */
using CECommon;
using CECommon.Settings;
using CECommonUI;
using CEImport.Settings;
using CEActFileConverter.Settings;

namespace SolveRia
{
    public class JpegSettingsViewModel : TypeSettingsViewModel
    {
        #region Members
        private ProfileStringSelectViewModel jpegCompressionSettingsVm;
        private ProfileStringSelectViewModel imageCleanupSettingsVm;
        #endregion

        #region Constructors
        public JpegSettingsViewModel(JpegSettings settings, TreeViewItemViewModel parent) : base(settings, parent)
        {
            // Uses the constructor argument rather than Settings, which reads the same object
            // through BaseSettings.
            JpegCompressionSettingsVm = new ProfileStringSelectViewModel(SolveRia.Properties.Resources.CompressionSettingsView_Title, ProfilesCollection.JpegCompressionSettingsProfiles, settings.CompressionSettings, typeof(JpegCompressionSettingsViewModel), settings, this);
            ImageCleanupSettingsVm = new ProfileStringSelectViewModel(SolveRia.Properties.Resources.ImageCleanUpView_Title, ProfilesCollection.ImageCleanupSettingsProfiles, settings.ImageCleanupSettings, typeof(ImageCleanupSettingsViewModel), settings, this);
        }
        #endregion

        #region Properties
        public JpegSettings Settings
        {
            get
            {
                return BaseSettings as JpegSettings;
            }
        }

        /// <summary>
        /// Replacing a selector raises a notice so the view rebinds to the new instance.
        /// </summary>
        public ProfileStringSelectViewModel JpegCompressionSettingsVm
        {
            get
            {
                return jpegCompressionSettingsVm;
            }
            set
            {
                jpegCompressionSettingsVm = value;
                OnPropertyChanged(nameof(JpegCompressionSettingsVm));
            }
        }

        public ProfileStringSelectViewModel ImageCleanupSettingsVm
        {
            get
            {
                return imageCleanupSettingsVm;
            }
            set
            {
                imageCleanupSettingsVm = value;
                OnPropertyChanged(nameof(ImageCleanupSettingsVm));
            }
        }
        #endregion
    }
}
