using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Xml;
using CECommon.Interfaces;
using CECommon.Settings;

namespace CEImport.Settings
{
    /// <summary>
    /// The settings profiles of the loaded configuration, one list per kind of profile; each list
    /// holds profiles of one type. The configuration loads and saves each list with LoadFromXml and
    /// SaveToXml.
    /// </summary>
    public static class ProfilesCollection
    {
        public static List<SettingsProfile> ArchiveSettingsErrorProfiles { get; set; } = new List<SettingsProfile>();

        public static List<SettingsProfile> ArchiveSettingsImportedProfiles { get; set; } = new List<SettingsProfile>();

        public static List<SettingsProfile> BarcodeAnnotationSettingsProfiles { get; set; } = new List<SettingsProfile>();

        public static List<SettingsProfile> TextAnnotationSettingsProfiles { get; set; } = new List<SettingsProfile>();

        public static List<SettingsProfile> TifCompressionSettingsProfiles { get; set; } = new List<SettingsProfile>();

        public static List<SettingsProfile> JpegCompressionSettingsProfiles { get; set; } = new List<SettingsProfile>();

        public static List<SettingsProfile> PdfExportSettingsProfiles { get; set; } = new List<SettingsProfile>();

        public static List<SettingsProfile> ConvertSettingsProfiles { get; set; } = new List<SettingsProfile>();

        public static List<SettingsProfile> ExtractionSettingsProfiles { get; set; } = new List<SettingsProfile>();

        public static List<SettingsProfile> ValidationSettingsProfiles { get; set; } = new List<SettingsProfile>();

        public static List<SettingsProfile> ZoneSelectionSettingsProfiles { get; set; } = new List<SettingsProfile>();

        public static List<SettingsProfile> DocReviewSettingsProfiles { get; set; } = new List<SettingsProfile>();

        public static List<SettingsProfile> FileInsertionSettingsProfiles { get; set; } = new List<SettingsProfile>();

        public static List<SettingsProfile> StufImportSettingsProfiles { get; set; } = new List<SettingsProfile>();

        public static List<SettingsProfile> StufExportSettingsProfiles { get; set; } = new List<SettingsProfile>();

        public static List<SettingsProfile> MipSettingsProfiles { get; set; } = new List<SettingsProfile>();

        public static List<SettingsProfile> SeparationSettingsProfiles { get; set; } = new List<SettingsProfile>();

        public static List<SettingsProfile> ClassificationSettingsProfiles { get; set; } = new List<SettingsProfile>();

        public static List<SettingsProfile> MergeSettingsProfiles { get; set; } = new List<SettingsProfile>();

        public static List<SettingsProfile> DupRemovalSettingsProfiles { get; set; } = new List<SettingsProfile>();

        public static List<SettingsProfile> PackageSettingsProfiles { get; set; } = new List<SettingsProfile>();

        public static List<SettingsProfile> SortSettingsProfiles { get; set; } = new List<SettingsProfile>();

        public static List<SettingsProfile> RemovalSettingsProfiles { get; set; } = new List<SettingsProfile>();

        public static List<SettingsProfile> ZoneRemovalSettingsProfiles { get; set; } = new List<SettingsProfile>();

        public static List<SettingsProfile> RoutingSettingsProfiles { get; set; } = new List<SettingsProfile>();

        public static List<SettingsProfile> ScriptSettingsProfiles { get; set; } = new List<SettingsProfile>();

        public static List<SettingsProfile> ScriptErrorSettingsProfiles { get; set; } = new List<SettingsProfile>();

        public static List<SettingsProfile> RecognitionSettingsProfiles { get; set; } = new List<SettingsProfile>();

        public static List<SettingsProfile> OcrSettingsProfiles { get; set; } = new List<SettingsProfile>();

        public static List<SettingsProfile> OcrZoneSettingsProfiles { get; set; } = new List<SettingsProfile>();

        public static List<SettingsProfile> BarcodeSettingsProfiles { get; set; } = new List<SettingsProfile>();

        public static List<SettingsProfile> BarcodeZoneSettingsProfiles { get; set; } = new List<SettingsProfile>();

        public static List<SettingsProfile> IcrSettingsProfiles { get; set; } = new List<SettingsProfile>();

        public static List<SettingsProfile> OmrSettingsProfiles { get; set; } = new List<SettingsProfile>();

        public static List<SettingsProfile> OutgoingMailSettingsProfiles { get; set; } = new List<SettingsProfile>();

        public static List<SettingsProfile> EmailNotificationSettingsErrorOtherProfiles { get; set; } = new List<SettingsProfile>();

        public static List<SettingsProfile> EmailNotificationSettingsImportedOtherProfiles { get; set; } = new List<SettingsProfile>();

        public static List<SettingsProfile> EmailNotificationSettingsErrorForwardProfiles { get; set; } = new List<SettingsProfile>();

        public static List<SettingsProfile> EmailNotificationSettingsErrorOriginatorProfiles { get; set; } = new List<SettingsProfile>();

        public static List<SettingsProfile> EmailNotificationSettingsImportedForwardProfiles { get; set; } = new List<SettingsProfile>();

        public static List<SettingsProfile> EmailNotificationSettingsImportedOriginatorProfiles { get; set; } = new List<SettingsProfile>();

        public static List<SettingsProfile> ImageCleanupSettingsProfiles { get; set; } = new List<SettingsProfile>();

        public static List<SettingsProfile> ImageCleanupAdvancedSettingsProfiles { get; set; } = new List<SettingsProfile>();

        public static List<SettingsProfile> ExportGeneralProfiles { get; set; } = new List<SettingsProfile>();

        public static List<SettingsProfile> ExportExtInfoProfiles { get; set; } = new List<SettingsProfile>();

        public static List<SettingsProfile> ExportKcProfiles { get; set; } = new List<SettingsProfile>();

        public static List<SettingsProfile> KcAuthenticationProfiles { get; set; } = new List<SettingsProfile>();

        public static List<SettingsProfile> DossierManagerAuthenticationProfiles { get; set; } = new List<SettingsProfile>();

        public static List<SettingsProfile> CompletionProcessedSettingsProfiles { get; set; } = new List<SettingsProfile>();

        public static List<SettingsProfile> CompletionErrorSettingsProfiles { get; set; } = new List<SettingsProfile>();

        public static List<SettingsProfile> FlowConditionSettingsProfiles { get; set; } = new List<SettingsProfile>();

        public static List<SettingsProfile> ContentSettingsProfiles { get; set; } = new List<SettingsProfile>();

        public static List<SettingsProfile> BatchSplittingSettingsProfiles { get; set; } = new List<SettingsProfile>();

        public static List<SettingsProfile> BatchMergingSettingsProfiles { get; set; } = new List<SettingsProfile>();

        public static List<SettingsProfile> WorkflowProfiles { get; set; } = new List<SettingsProfile>();

        public static List<SettingsProfile> RuleProfiles { get; set; } = new List<SettingsProfile>();

        /// <summary>
        /// The profile with the id, null when the list has none.
        /// </summary>
        public static SettingsProfile LoadSettings(Guid id, List<SettingsProfile> settingsProfiles)
        {
            return settingsProfiles.FirstOrDefault(p => p.Id.Equals(id));
        }

        /// <summary>
        /// A copy of the profile with the id (made through its XML), so edits leave the listed
        /// profile unchanged until it is saved.
        /// </summary>
        public static SettingsProfile LoadSettingsCopy(Guid id, List<SettingsProfile> settingsProfiles)
        {
            SettingsProfile profile = LoadSettings(id, settingsProfiles);
            SettingsProfile copy = (SettingsProfile)Activator.CreateInstance(profile.GetType());
            copy.LoadFromXml(profile.SaveToXml(new XmlDocument()), true);
            return copy;
        }

        /// <summary>
        /// Puts the edited profile in the place of the listed one with its id; saved as a new profile
        /// it gets a new id, is no default, and is added. Returns the id it is saved under.
        /// </summary>
        public static Guid SaveSettings(ISettingsObject settings, bool bSaveAsNewProfile, IList settingsProfilesList)
        {
            SettingsProfile profile = (SettingsProfile)settings;
            if (bSaveAsNewProfile)
            {
                profile.Id = Guid.NewGuid();
                profile.IsDefault = false;
            }
            int index = settingsProfilesList.Cast<SettingsProfile>().ToList().FindIndex(p => p.Id.Equals(profile.Id));
            if (index < 0)
                settingsProfilesList.Add(profile);
            else
                settingsProfilesList[index] = profile;
            profile.IsDirty = false;
            return profile.Id;
        }

        /// <summary>
        /// True when the profile differs from the listed one with its id.
        /// </summary>
        public static bool CheckSettingsChanged(ISettingsObject settings, IList settingsProfilesList)
        {
            SettingsProfile stored = settingsProfilesList.Cast<SettingsProfile>().FirstOrDefault(p => p.Id.Equals(((SettingsProfile)settings).Id));
            return stored == null || !stored.SaveToXml(new XmlDocument()).OuterXml.Equals(settings.SaveToXml(new XmlDocument()).OuterXml);
        }

        /// <summary>
        /// Fills the list with the profiles (of type T) under the node; without the node the list
        /// stays empty when optional.
        /// </summary>
        public static void LoadFromXml<T>(XmlNode xnList, List<SettingsProfile> settingsProfiles, bool optional) where T : SettingsProfile, new()
        {
            if (xnList == null && !optional)
                throw new Exception("Profiles missing in the configuration");
            settingsProfiles.Clear();
            if (xnList == null)
                return;
            foreach (XmlNode xnProfile in xnList.ChildNodes)
                settingsProfiles.Add((SettingsProfile)new T().LoadFromXml(xnProfile, optional));
        }

        /// <summary>
        /// Writes the list's profiles under a node of the given name below xnParent.
        /// </summary>
        public static void SaveToXml(XmlDocument xml, XmlNode xnParent, string name, List<SettingsProfile> settingsProfiles)
        {
            XmlElement xnList = xml.CreateElement(name);
            foreach (SettingsProfile profile in settingsProfiles)
                xnList.AppendChild(profile.SaveToXml(xml));
            xnParent.AppendChild(xnList);
        }
    }
}
