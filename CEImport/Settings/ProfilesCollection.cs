using System.Collections;
using System.Xml;
using CECommon;
using CECommon.Settings;

namespace CEImport.Settings
{
    /// <summary>
    /// The settings profiles of the loaded configuration, a list a kind.
    /// </summary>
    public static class ProfilesCollection
    {
        static ProfilesCollection()
        {
            // Settings that keep a profile by id find it here.
            SettingsProfile.Find = id => OcrSettingsProfiles.Concat(BarcodeSettingsProfiles).FirstOrDefault(p => p.Id.Equals(id) && !id.Equals(Guid.Empty));
        }

        public static List<SettingsProfile> ExtractionSettingsProfiles { get; set; } = new List<SettingsProfile>();

        public static List<SettingsProfile> ClassificationSettingsProfiles { get; set; } = new List<SettingsProfile>();

        public static List<SettingsProfile> OcrSettingsProfiles { get; set; } = new List<SettingsProfile>();

        public static List<SettingsProfile> BarcodeSettingsProfiles { get; set; } = new List<SettingsProfile>();

        public static List<SettingsProfile> OcrZoneSettingsProfiles { get; set; } = new List<SettingsProfile>();

        public static List<SettingsProfile> OmrSettingsProfiles { get; set; } = new List<SettingsProfile>();

        public static List<SettingsProfile> BarcodeZoneSettingsProfiles { get; set; } = new List<SettingsProfile>();

        public static List<SettingsProfile> RuleProfiles { get; set; } = new List<SettingsProfile>();

        public static List<SettingsProfile> SeparationSettingsProfiles { get; set; } = new List<SettingsProfile>();

        public static List<SettingsProfile> RemovalSettingsProfiles { get; set; } = new List<SettingsProfile>();

        /// <summary>
        /// The lists loaded and saved here, each under its element with the type of its profiles.
        /// </summary>
        private static List<(string Name, List<SettingsProfile> Items, Type Type)> Groups => new List<(string, List<SettingsProfile>, Type)>
        {
            ("ExtractionSettingsProfiles", ExtractionSettingsProfiles, typeof(ExtractionSettings)),
            ("ClassificationSettingsProfiles", ClassificationSettingsProfiles, typeof(CEActClassification.Settings.ClassificationSettings)),
        };

        /// <summary>
        /// Stores an edited profile in the list: in the place of the profile with its id, or with
        /// a new id at the end when saved as a new one.
        /// </summary>
        public static void SaveSettings(CECommon.Interfaces.ISettingsObject settings, bool saveAs, IList items)
        {
            SettingsProfile profile = (SettingsProfile)settings;
            int index = items.Cast<SettingsProfile>().ToList().FindIndex(p => p.Id.Equals(profile.Id));
            if (saveAs || index < 0)
            {
                profile.Id = saveAs ? Guid.NewGuid() : profile.Id;
                items.Add(profile);
            }
            else
                items[index] = profile;
        }

        public static void LoadFromXml(XmlNode xnMain)
        {
            foreach (var group in Groups)
            {
                group.Items.Clear();
                foreach (XmlNode xnProfile in xnMain.SelectNodes(group.Name + "/Profile"))
                    group.Items.Add((SettingsProfile)SettingsXml.Load(xnProfile, Activator.CreateInstance(group.Type)));
            }
        }

        public static void SaveToXml(XmlDocument xml, XmlElement xeMain)
        {
            foreach (var group in Groups)
            {
                XmlElement xeGroup = xml.CreateElement(group.Name);
                group.Items.ForEach(p => xeGroup.AppendChild(SettingsXml.Save(xml, xml.CreateElement("Profile"), p)));
                xeMain.AppendChild(xeGroup);
            }
        }
    }
}
