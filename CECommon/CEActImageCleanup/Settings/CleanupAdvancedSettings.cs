using CECommon.Settings;

namespace CEActImageCleanup.Settings
{
    /// <summary>
    /// An advanced image cleanup profile, applied to pages before they are recognised.
    /// </summary>
    public class CleanupAdvancedSettings : SettingsProfile
    {
        public bool CorrectGeometricalDistortions { get; set; }

        public AdvancedCleanupOrientation CorrectOrientation { get; set; }

        public AdvancedCleanupBrightness EqualizeBrightness { get; set; }

        /// <summary>
        /// The resolution in dpi an image of another resolution is given; negative is off and 0
        /// keeps the resolution.
        /// </summary>
        public int CorrectResolution { get; set; } = -1;

        /// <summary>
        /// The size in points up to which specks are removed; negative is off and 0 removes
        /// the smallest.
        /// </summary>
        public int RemoveGarbage { get; set; } = -1;

        public bool RemoveMotionBlur { get; set; }

        public bool CropImage { get; set; }

        public bool DeskewImage { get; set; }

        public bool EnhanceLocalContrast { get; set; }

        public bool InvertImage { get; set; }

        public bool SmoothTexture { get; set; }

        public ConvertToBwSettings ConvertToBw { get; set; } = new ConvertToBwSettings();

        public RemoveObjectsSettings RemoveObjects { get; set; } = new RemoveObjectsSettings();

        public NoiseRemovalSettings NoiseRemoval { get; set; } = new NoiseRemovalSettings();
    }
}
