using System;
using System.Collections.Generic;
using System.Xml;
using CEActFileConverter.Settings;
using CEActImageCleanup.Settings;
using CEActRecognition.Settings;
using CECommon.Settings;

namespace CEImport.Settings
{
    /// <summary>
    /// The settings profiles of the loaded configuration, one list per kind. Members come with the
    /// parts that use them.
    /// </summary>
    public static class ProfilesCollection
    {
        public static List<SettingsProfile> RecognitionSettingsProfiles { get; } = new List<SettingsProfile>();

        public static List<SettingsProfile> OcrSettingsProfiles { get; } = new List<SettingsProfile>();

        public static List<SettingsProfile> OcrZoneSettingsProfiles { get; } = new List<SettingsProfile>();

        public static List<SettingsProfile> BarcodeSettingsProfiles { get; } = new List<SettingsProfile>();

        public static List<SettingsProfile> BarcodeZoneSettingsProfiles { get; } = new List<SettingsProfile>();

        public static List<SettingsProfile> IcrSettingsProfiles { get; } = new List<SettingsProfile>();

        public static List<SettingsProfile> OmrSettingsProfiles { get; } = new List<SettingsProfile>();

        public static List<SettingsProfile> ImageCleanupSettingsProfiles { get; } = new List<SettingsProfile>();

        public static List<SettingsProfile> ImageCleanupAdvancedSettingsProfiles { get; } = new List<SettingsProfile>();

        public static List<SettingsProfile> TifCompressionSettingsProfiles { get; } = new List<SettingsProfile>();

        public static List<SettingsProfile> JpegCompressionSettingsProfiles { get; } = new List<SettingsProfile>();

        public static List<SettingsProfile> PdfExportSettingsProfiles { get; } = new List<SettingsProfile>();

        public static List<SettingsProfile> ConvertSettingsProfiles { get; } = new List<SettingsProfile>();

        /// <summary>
        /// Each list with the element it is stored under and the type of its profiles.
        /// </summary>
        private static IEnumerable<(string Name, List<SettingsProfile> Profiles, Type Type)> Lists => new[]
        {
            ("RecognitionSettingsProfiles", RecognitionSettingsProfiles, typeof(RecognitionSettings)),
            ("OcrSettingsProfiles", OcrSettingsProfiles, typeof(OcrSettings)),
            ("OcrZoneSettingsProfiles", OcrZoneSettingsProfiles, typeof(OcrZoneSettings)),
            ("BarcodeSettingsProfiles", BarcodeSettingsProfiles, typeof(BarcodeSettings)),
            ("BarcodeZoneSettingsProfiles", BarcodeZoneSettingsProfiles, typeof(BarcodeZoneSettings)),
            ("IcrSettingsProfiles", IcrSettingsProfiles, typeof(IcrSettings)),
            ("OmrSettingsProfiles", OmrSettingsProfiles, typeof(OmrSettings)),
            ("ImageCleanupSettingsProfiles", ImageCleanupSettingsProfiles, typeof(CleanupSettings)),
            ("ImageCleanupAdvancedSettingsProfiles", ImageCleanupAdvancedSettingsProfiles, typeof(CleanupAdvancedSettings)),
            ("TifCompressionSettingsProfiles", TifCompressionSettingsProfiles, typeof(TifCompressionSettings)),
            ("JpegCompressionSettingsProfiles", JpegCompressionSettingsProfiles, typeof(JpegCompressionSettings)),
            ("PdfExportSettingsProfiles", PdfExportSettingsProfiles, typeof(PdfExportSettings)),
            ("ConvertSettingsProfiles", ConvertSettingsProfiles, typeof(ConvertSettings))
        };

        /// <summary>
        /// The profiles as the element Profiles, a child element per list.
        /// </summary>
        public static XmlElement SaveToXml(XmlDocument xml)
        {
            XmlElement element = xml.CreateElement("Profiles");
            foreach (var (name, profiles, _) in Lists)
            {
                XmlElement list = xml.CreateElement(name);
                foreach (SettingsProfile profile in profiles)
                    list.AppendChild(profile.SaveToXml(xml));
                element.AppendChild(list);
            }
            return element;
        }

        /// <summary>
        /// Replaces the profiles of every list with those stored under xnMain (the element
        /// Profiles); a configuration without profiles of a kind has none.
        /// </summary>
        public static void LoadFromXml(XmlNode xnMain, bool optional)
        {
            foreach (var (name, profiles, type) in Lists)
            {
                profiles.Clear();
                XmlNode list = xnMain?.SelectSingleNode(name);
                if (list == null)
                    continue;
                foreach (XmlNode node in list.ChildNodes)
                    profiles.Add((SettingsProfile)((SettingsProfile)Activator.CreateInstance(type)).LoadFromXml(node, optional));
            }
        }
    }
}
