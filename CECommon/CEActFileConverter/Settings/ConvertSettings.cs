using System.Collections.Generic;
using System.Linq;
using CECommon.Enums;
using CECommon.Settings;
using CECommon.Structures;

namespace CEActFileConverter.Settings
{
    /// <summary>
    /// Settings of a conversion profile, stored as XML: the formats converted, how (the general
    /// settings, or settings of a format's own) and what happens to files of other formats.
    /// </summary>
    public class ConvertSettings : SettingsProfile
    {
        public List<SupportedFileFormats> SelectedFileFormats { get; set; } = new List<SupportedFileFormats>();

        public ConvertTypeSettings GeneralSettings { get; set; } = new ConvertTypeSettings();

        public List<ConvertTypeSettings> SpecificSettings { get; set; } = new List<ConvertTypeSettings>();

        public UnsupportedContentLogics UnsupportedContentLogic { get; set; }

        /// <summary>
        /// The format's own settings, or the general settings when it has none.
        /// </summary>
        public ConvertTypeSettings GetConvertTypeSettings(SupportedFileFormats format)
        {
            return SpecificSettings.FirstOrDefault(p => p.FileFormat == format) ?? GeneralSettings;
        }

        public bool IsSpecificSettings(SupportedFileFormats format)
        {
            return SpecificSettings.Any(p => p.FileFormat == format);
        }

        /// <summary>
        /// Gives the format settings of its own, starting as a copy of the general settings.
        /// </summary>
        public void AddSpecificSettings(SupportedFileFormats format)
        {
            if (IsSpecificSettings(format))
                return;
            ConvertTypeSettings specific = CECommon.ObjectCopier.Clone(GeneralSettings);
            specific.FileFormat = format;
            SpecificSettings.Add(specific);
        }

        public void RemoveSpecificSettings(SupportedFileFormats format)
        {
            SpecificSettings.RemoveAll(p => p.FileFormat == format);
        }
    }
}
