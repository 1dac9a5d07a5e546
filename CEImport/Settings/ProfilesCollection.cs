using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Xml;
using CECommon;
using CECommon.Interfaces;
using CECommon.Settings;

namespace CEImport.Settings
{
    /// <summary>
    /// The settings profiles of the loaded configuration, a list per kind; workflow steps and other
    /// settings refer to a profile by its id. Lists come with the parts that use them.
    /// </summary>
    public static class ProfilesCollection
    {
        public static List<SettingsProfile> RuleProfiles { get; set; } = new List<SettingsProfile>();

        public static List<SettingsProfile> ZoneSelectionSettingsProfiles { get; set; } = new List<SettingsProfile>();

        public static List<SettingsProfile> WorkflowProfiles { get; set; } = new List<SettingsProfile>();

        public static List<SettingsProfile> ArchiveSettingsImportedProfiles { get; set; } = new List<SettingsProfile>();

        public static List<SettingsProfile> ArchiveSettingsErrorProfiles { get; set; } = new List<SettingsProfile>();

        public static List<SettingsProfile> OutgoingMailSettingsProfiles { get; set; } = new List<SettingsProfile>();

        public static List<SettingsProfile> EmailNotificationSettingsImportedForwardProfiles { get; set; } = new List<SettingsProfile>();

        public static List<SettingsProfile> EmailNotificationSettingsImportedOriginatorProfiles { get; set; } = new List<SettingsProfile>();

        public static List<SettingsProfile> EmailNotificationSettingsImportedOtherProfiles { get; set; } = new List<SettingsProfile>();

        public static List<SettingsProfile> EmailNotificationSettingsErrorForwardProfiles { get; set; } = new List<SettingsProfile>();

        public static List<SettingsProfile> EmailNotificationSettingsErrorOriginatorProfiles { get; set; } = new List<SettingsProfile>();

        public static List<SettingsProfile> EmailNotificationSettingsErrorOtherProfiles { get; set; } = new List<SettingsProfile>();

        public static List<SettingsProfile> BarcodeAnnotationSettingsProfiles { get; set; } = new List<SettingsProfile>();

        public static List<SettingsProfile> TextAnnotationSettingsProfiles { get; set; } = new List<SettingsProfile>();

        public static List<SettingsProfile> DocReviewSettingsProfiles { get; set; } = new List<SettingsProfile>();

        public static List<SettingsProfile> FileInsertionSettingsProfiles { get; set; } = new List<SettingsProfile>();

        public static List<SettingsProfile> StufImportSettingsProfiles { get; set; } = new List<SettingsProfile>();

        public static List<SettingsProfile> StufExportSettingsProfiles { get; set; } = new List<SettingsProfile>();

        public static List<SettingsProfile> MipSettingsProfiles { get; set; } = new List<SettingsProfile>();

        public static List<SettingsProfile> PackageSettingsProfiles { get; set; } = new List<SettingsProfile>();

        public static List<SettingsProfile> SortSettingsProfiles { get; set; } = new List<SettingsProfile>();

        public static List<SettingsProfile> SeparationSettingsProfiles { get; set; } = new List<SettingsProfile>();

        public static List<SettingsProfile> MergeSettingsProfiles { get; set; } = new List<SettingsProfile>();

        public static List<SettingsProfile> DupRemovalSettingsProfiles { get; set; } = new List<SettingsProfile>();

        public static List<SettingsProfile> RemovalSettingsProfiles { get; set; } = new List<SettingsProfile>();

        public static List<SettingsProfile> ZoneRemovalSettingsProfiles { get; set; } = new List<SettingsProfile>();

        public static List<SettingsProfile> RoutingSettingsProfiles { get; set; } = new List<SettingsProfile>();

        public static List<SettingsProfile> BatchSplittingSettingsProfiles { get; set; } = new List<SettingsProfile>();

        public static List<SettingsProfile> BatchMergingSettingsProfiles { get; set; } = new List<SettingsProfile>();

        public static List<SettingsProfile> FlowConditionSettingsProfiles { get; set; } = new List<SettingsProfile>();

        public static List<SettingsProfile> ExportGeneralProfiles { get; set; } = new List<SettingsProfile>();

        public static List<SettingsProfile> ExportExtInfoProfiles { get; set; } = new List<SettingsProfile>();

        public static List<SettingsProfile> ExportKcProfiles { get; set; } = new List<SettingsProfile>();

        public static List<SettingsProfile> KcAuthenticationProfiles { get; set; } = new List<SettingsProfile>();

        public static List<SettingsProfile> DossierManagerAuthenticationProfiles { get; set; } = new List<SettingsProfile>();

        /// <summary>
        /// The profile with this id; null when the list has none.
        /// </summary>
        public static SettingsProfile LoadSettings(Guid id, List<SettingsProfile> items)
        {
            return items.FirstOrDefault(p => p.Id.Equals(id));
        }

        /// <summary>
        /// A copy of the profile with this id, for editing.
        /// </summary>
        public static SettingsProfile LoadSettingsCopy(Guid id, List<SettingsProfile> items)
        {
            SettingsProfile item = LoadSettings(id, items);
            return (SettingsProfile)SettingsLoader.LoadObject(item.SaveToXml(new XmlDocument()), item.GetType());
        }

        /// <summary>
        /// Puts the edited copy in the place of the profile with its id; saved as a new profile, it
        /// gets a new id and is added. Returns the id saved under.
        /// </summary>
        public static Guid SaveSettings(ISettingsObject settings, bool saveAs, IList items)
        {
            SettingsProfile profile = (SettingsProfile)settings;
            int index = items.Cast<SettingsProfile>().ToList().FindIndex(p => p.Id.Equals(profile.Id));
            if (saveAs || index < 0)
            {
                if (saveAs)
                    profile.Id = Guid.NewGuid();
                profile.IsDefault = false;
                items.Add(profile);
            }
            else
            {
                items[index] = profile;
            }
            return profile.Id;
        }

        /// <summary>
        /// Reads each list from the element named after it in a configuration's Profiles node; a
        /// list without its element is empty.
        /// </summary>
        public static void LoadFromXml(XmlNode xnMain, bool optional)
        {
            foreach (PropertyInfo list in Lists)
                list.SetValue(null, xnMain?.SelectNodes(list.Name + "/Profile").Cast<XmlNode>().Select(p => (SettingsProfile)SettingsLoader.LoadObject(p, typeof(SettingsProfile))).ToList() ?? new List<SettingsProfile>());
        }

        public static XmlElement SaveToXml(XmlDocument xml)
        {
            XmlElement element = xml.CreateElement("Profiles");
            foreach (PropertyInfo list in Lists)
            {
                XmlElement profiles = xml.CreateElement(list.Name);
                ((List<SettingsProfile>)list.GetValue(null)).ForEach(p => profiles.AppendChild(p.SaveToXml(xml)));
                element.AppendChild(profiles);
            }
            return element;
        }

        private static IEnumerable<PropertyInfo> Lists => typeof(ProfilesCollection).GetProperties(BindingFlags.Public | BindingFlags.Static).Where(p => p.PropertyType == typeof(List<SettingsProfile>));
    }
}
