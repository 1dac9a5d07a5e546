using CECommon.Settings;

namespace CEActFileConverter.Settings
{
    /// <summary>
    /// A compression profile of converted images: colour and black-and-white.
    /// </summary>
    public abstract class BaseCompressionSettings : SettingsProfile
    {
        public CompressionSettingsColor CompressionSettingsColor { get; set; } = new CompressionSettingsColor();

        public CompressionSettingsMono CompressionSettingsMono { get; set; } = new CompressionSettingsMono();
    }
}
