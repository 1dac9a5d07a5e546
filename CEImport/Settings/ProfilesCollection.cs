/*
 * Keeps the loaded configuration's settings profiles in static lists: one per activity kind, plus
 * lists for recognition engines, image cleanup, compression, PDF export, outgoing mail and
 * authentication. GetProfiles maps an activity kind to its list, and the lookup, copy, save and
 * change-check helpers work on whichever list the caller passes in. LoadFromXml and SaveToXml find
 * the lists by reflection and use each property's name as its XML element name. Workflow and
 * validation profiles are left out of that, so they are loaded and saved elsewhere.
 */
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
    /// The settings profiles of the loaded configuration, one list per kind of activity. Members
    /// come with the parts that use them.
    /// </summary>
    public static class ProfilesCollection
    {
        /// <summary>
        /// A static constructor runs before the class is first used, so SettingsProfile.Find stays
        /// unset until some member of ProfilesCollection has been touched. The lambda reads the six
        /// properties on every call, so it sees lists that LoadFromXml has replaced. An id of
        /// Guid.Empty matches no profile, even one whose own id is Guid.Empty.
        /// </summary>
        static ProfilesCollection()
        {
            // Settings that keep a profile by id find it here.
            SettingsProfile.Find = id => OcrSettingsProfiles.Concat(BarcodeSettingsProfiles).Concat(ImageCleanupSettingsProfiles).Concat(TifCompressionSettingsProfiles)
                .Concat(JpegCompressionSettingsProfiles).Concat(PdfExportSettingsProfiles).FirstOrDefault(p => p.Id.Equals(id) && !id.Equals(Guid.Empty));
        }

        /// <summary>
        /// Each list is read and written by the element of the same name under Profiles. Renaming a
        /// property therefore changes the XML, and saved configurations would no longer load into
        /// it.
        /// </summary>
        public static List<SettingsProfile> ContentSettingsProfiles { get; set; } = new List<SettingsProfile>();

        public static List<SettingsProfile> ArchiveSettingsImportedProfiles { get; set; } = new List<SettingsProfile>();

        public static List<SettingsProfile> ArchiveSettingsErrorProfiles { get; set; } = new List<SettingsProfile>();

        public static List<SettingsProfile> EmailNotificationSettingsImportedForwardProfiles { get; set; } = new List<SettingsProfile>();

        public static List<SettingsProfile> EmailNotificationSettingsImportedOriginatorProfiles { get; set; } = new List<SettingsProfile>();

        public static List<SettingsProfile> EmailNotificationSettingsImportedOtherProfiles { get; set; } = new List<SettingsProfile>();

        public static List<SettingsProfile> EmailNotificationSettingsErrorForwardProfiles { get; set; } = new List<SettingsProfile>();

        public static List<SettingsProfile> EmailNotificationSettingsErrorOriginatorProfiles { get; set; } = new List<SettingsProfile>();

        public static List<SettingsProfile> EmailNotificationSettingsErrorOtherProfiles { get; set; } = new List<SettingsProfile>();

        public static List<SettingsProfile> BarcodeAnnotationSettingsProfiles { get; set; } = new List<SettingsProfile>();

        public static List<SettingsProfile> TextAnnotationSettingsProfiles { get; set; } = new List<SettingsProfile>();

        public static List<SettingsProfile> ExtractionSettingsProfiles { get; set; } = new List<SettingsProfile>();

        /// <summary>
        /// Not saved under Profiles: Lists excludes this property by name.
        /// </summary>
        public static List<SettingsProfile> ValidationSettingsProfiles { get; set; } = new List<SettingsProfile>();

        public static List<SettingsProfile> ZoneSelectionSettingsProfiles { get; set; } = new List<SettingsProfile>();

        public static List<SettingsProfile> DocReviewSettingsProfiles { get; set; } = new List<SettingsProfile>();

        public static List<SettingsProfile> FileInsertionSettingsProfiles { get; set; } = new List<SettingsProfile>();

        public static List<SettingsProfile> StufImportSettingsProfiles { get; set; } = new List<SettingsProfile>();

        public static List<SettingsProfile> StufExportSettingsProfiles { get; set; } = new List<SettingsProfile>();

        public static List<SettingsProfile> MipSettingsProfiles { get; set; } = new List<SettingsProfile>();

        public static List<SettingsProfile> PackageSettingsProfiles { get; set; } = new List<SettingsProfile>();

        public static List<SettingsProfile> SortSettingsProfiles { get; set; } = new List<SettingsProfile>();

        public static List<SettingsProfile> ScriptSettingsProfiles { get; set; } = new List<SettingsProfile>();

        public static List<SettingsProfile> ScriptErrorSettingsProfiles { get; set; } = new List<SettingsProfile>();

        public static List<SettingsProfile> SeparationSettingsProfiles { get; set; } = new List<SettingsProfile>();

        public static List<SettingsProfile> MergeSettingsProfiles { get; set; } = new List<SettingsProfile>();

        public static List<SettingsProfile> DupRemovalSettingsProfiles { get; set; } = new List<SettingsProfile>();

        public static List<SettingsProfile> RemovalSettingsProfiles { get; set; } = new List<SettingsProfile>();

        public static List<SettingsProfile> ZoneRemovalSettingsProfiles { get; set; } = new List<SettingsProfile>();

        public static List<SettingsProfile> RecognitionSettingsProfiles { get; set; } = new List<SettingsProfile>();

        public static List<SettingsProfile> RoutingSettingsProfiles { get; set; } = new List<SettingsProfile>();

        public static List<SettingsProfile> BatchSplittingSettingsProfiles { get; set; } = new List<SettingsProfile>();

        public static List<SettingsProfile> BatchMergingSettingsProfiles { get; set; } = new List<SettingsProfile>();

        public static List<SettingsProfile> ClassificationSettingsProfiles { get; set; } = new List<SettingsProfile>();

        public static List<SettingsProfile> ConvertSettingsProfiles { get; set; } = new List<SettingsProfile>();

        public static List<SettingsProfile> ExportExtInfoProfiles { get; set; } = new List<SettingsProfile>();

        public static List<SettingsProfile> ExportGeneralProfiles { get; set; } = new List<SettingsProfile>();

        public static List<SettingsProfile> ExportKcProfiles { get; set; } = new List<SettingsProfile>();

        public static List<SettingsProfile> FlowConditionSettingsProfiles { get; set; } = new List<SettingsProfile>();

        public static List<SettingsProfile> CompletionProcessedSettingsProfiles { get; set; } = new List<SettingsProfile>();

        public static List<SettingsProfile> CompletionErrorSettingsProfiles { get; set; } = new List<SettingsProfile>();

        /// <summary>
        /// Also excluded from Lists, so LoadFromXml and SaveToXml here leave workflows alone.
        /// </summary>
        public static List<SettingsProfile> WorkflowProfiles { get; set; } = new List<SettingsProfile>();

        public static List<SettingsProfile> RuleProfiles { get; set; } = new List<SettingsProfile>();

        /// <summary>
        /// GetProfiles maps no activity kind to this list or to the other engine, cleanup,
        /// compression, mail and authentication lists below. They are reached by property or, for
        /// six of them, through SettingsProfile.Find.
        /// </summary>
        public static List<SettingsProfile> OcrSettingsProfiles { get; set; } = new List<SettingsProfile>();

        public static List<SettingsProfile> OcrZoneSettingsProfiles { get; set; } = new List<SettingsProfile>();

        public static List<SettingsProfile> BarcodeSettingsProfiles { get; set; } = new List<SettingsProfile>();

        public static List<SettingsProfile> BarcodeZoneSettingsProfiles { get; set; } = new List<SettingsProfile>();

        public static List<SettingsProfile> IcrSettingsProfiles { get; set; } = new List<SettingsProfile>();

        public static List<SettingsProfile> OmrSettingsProfiles { get; set; } = new List<SettingsProfile>();

        public static List<SettingsProfile> ImageCleanupSettingsProfiles { get; set; } = new List<SettingsProfile>();

        public static List<SettingsProfile> ImageCleanupAdvancedSettingsProfiles { get; set; } = new List<SettingsProfile>();

        public static List<SettingsProfile> TifCompressionSettingsProfiles { get; set; } = new List<SettingsProfile>();

        public static List<SettingsProfile> JpegCompressionSettingsProfiles { get; set; } = new List<SettingsProfile>();

        public static List<SettingsProfile> PdfExportSettingsProfiles { get; set; } = new List<SettingsProfile>();

        public static List<SettingsProfile> OutgoingMailSettingsProfiles { get; set; } = new List<SettingsProfile>();

        public static List<SettingsProfile> KcAuthenticationProfiles { get; set; } = new List<SettingsProfile>();

        public static List<SettingsProfile> DossierManagerAuthenticationProfiles { get; set; } = new List<SettingsProfile>();

        /// <summary>
        /// The profiles an activity of that kind can run with; null for kinds without profiles.
        /// </summary>
        public static List<SettingsProfile> GetProfiles(ActivityTypes activityType)
        {
            // Activity kinds with no case here fall to null. Callers such as GetDefaultSettingsId
            // must allow for that.
            return activityType switch
            {
                ActivityTypes.Import => ContentSettingsProfiles,
                ActivityTypes.Archiving => ArchiveSettingsImportedProfiles,
                ActivityTypes.ArchivingError => ArchiveSettingsErrorProfiles,
                ActivityTypes.NotificationForward => EmailNotificationSettingsImportedForwardProfiles,
                ActivityTypes.NotificationReply => EmailNotificationSettingsImportedOriginatorProfiles,
                ActivityTypes.NotificationOther => EmailNotificationSettingsImportedOtherProfiles,
                ActivityTypes.NotificationForwardError => EmailNotificationSettingsErrorForwardProfiles,
                ActivityTypes.NotificationReplyError => EmailNotificationSettingsErrorOriginatorProfiles,
                ActivityTypes.NotificationOtherError => EmailNotificationSettingsErrorOtherProfiles,
                ActivityTypes.Annotation4 => BarcodeAnnotationSettingsProfiles,
                ActivityTypes.Annotation => TextAnnotationSettingsProfiles,
                ActivityTypes.Extraction => ExtractionSettingsProfiles,
                ActivityTypes.Validation => ValidationSettingsProfiles,
                ActivityTypes.ZoneSelection => ZoneSelectionSettingsProfiles,
                ActivityTypes.DocReview => DocReviewSettingsProfiles,
                ActivityTypes.FileInsertion => FileInsertionSettingsProfiles,
                ActivityTypes.StUFImportSettings => StufImportSettingsProfiles,
                ActivityTypes.StUFExportSettings => StufExportSettingsProfiles,
                ActivityTypes.MipSettings => MipSettingsProfiles,
                ActivityTypes.Packaging => PackageSettingsProfiles,
                ActivityTypes.Sorting => SortSettingsProfiles,
                ActivityTypes.Script => ScriptSettingsProfiles,
                ActivityTypes.ScriptError => ScriptErrorSettingsProfiles,
                ActivityTypes.Separation => SeparationSettingsProfiles,
                ActivityTypes.Merge => MergeSettingsProfiles,
                ActivityTypes.DuplicatesRemoval => DupRemovalSettingsProfiles,
                ActivityTypes.Removal => RemovalSettingsProfiles,
                ActivityTypes.ZoneRemoval => ZoneRemovalSettingsProfiles,
                ActivityTypes.Recognition => RecognitionSettingsProfiles,
                ActivityTypes.Routing => RoutingSettingsProfiles,
                ActivityTypes.BatchSplitting => BatchSplittingSettingsProfiles,
                ActivityTypes.BatchMerging => BatchMergingSettingsProfiles,
                ActivityTypes.Classification => ClassificationSettingsProfiles,
                ActivityTypes.Convert => ConvertSettingsProfiles,
                ActivityTypes.ExportExtInfo => ExportExtInfoProfiles,
                ActivityTypes.Export => ExportGeneralProfiles,
                ActivityTypes.Export2Kofax => ExportKcProfiles,
                ActivityTypes.Condition => FlowConditionSettingsProfiles,
                ActivityTypes.Completed => CompletionProcessedSettingsProfiles,
                ActivityTypes.CompletionError => CompletionErrorSettingsProfiles,
                ActivityTypes.Workflow => WorkflowProfiles,
                ActivityTypes.RuleCondition => RuleProfiles,
                _ => null,
            };
        }

        /// <summary>
        /// Every profile list once.
        /// </summary>
        public static IEnumerable<List<SettingsProfile>> AllProfileLists => Enum.GetValues<ActivityTypes>().Select(GetProfiles).Where(p => p != null).Distinct();

        /// <summary>
        /// Id of the default profile of the kind; empty when it has none.
        /// </summary>
        public static Guid GetDefaultSettingsId(ActivityTypes activityType)
        {
            // Takes the first profile marked IsDefault, so with two defaults the earlier one in
            // the list wins. For example, for a kind with no list, or with no default in its list,
            // both null-conditionals give way to Guid.Empty.
            return GetProfiles(activityType)?.FirstOrDefault(p => p.IsDefault)?.Id ?? Guid.Empty;
        }

        /// <summary>
        /// A copy of the profile with that id, which an edit dialog changes without touching the
        /// profile itself.
        /// </summary>
        public static SettingsProfile LoadSettingsCopy(Guid id, List<SettingsProfile> items)
        {
            // The clone is what the edit dialog works on. SaveSettings later puts it back by id,
            // and CheckSettingsChanged compares it with the listed original.
            return ObjectCopier.Clone(items.FirstOrDefault(p => p.Id.Equals(id)));
        }

        /// <summary>
        /// Puts an edited profile in the place of the one with its id; saved as a new profile, it
        /// gets a new id, is no default and is added.
        /// </summary>
        public static Guid SaveSettings(CECommon.Interfaces.ISettingsObject settings, bool saveAs, IList items)
        {
            // Throws InvalidCastException when the settings object is not a SettingsProfile.
            SettingsProfile profile = (SettingsProfile)settings;
            // Save-as changes the passed object itself, giving it a new id and clearing IsDefault.
            // A caller still holding the old id will not find it in this entry.
            if (saveAs)
            {
                profile.Id = Guid.NewGuid();
                profile.IsDefault = false;
                // Appended at the end. The profile it was copied from stays in the list unchanged.
                items.Add(profile);
                return profile.Id;
            }
            // Cast throws if any item in the list is not a SettingsProfile. FindIndex gives -1
            // when no item has the id.
            int index = items.Cast<SettingsProfile>().ToList().FindIndex(p => p.Id.Equals(profile.Id));
            // An id that is not in the list, e.g. a profile new to this list, is appended instead
            // of replacing one.
            if (index < 0)
                items.Add(profile);
            else
                items[index] = profile;
            return profile.Id;
        }

        /// <summary>
        /// The profile with the id, null when the list has none.
        /// </summary>
        public static SettingsProfile LoadSettings(Guid id, List<SettingsProfile> settingsProfiles)
        {
            // Unlike SettingsProfile.Find, this searches only the list given and does not exclude
            // Guid.Empty.
            return settingsProfiles.FirstOrDefault(p => p.Id.Equals(id));
        }

        /// <summary>
        /// True when the profile differs from the listed one with its id.
        /// </summary>
        public static bool CheckSettingsChanged(ISettingsObject settings, IList settingsProfilesList)
        {
            // Finds the listed profile with the same id as the edited one.
            SettingsProfile stored = settingsProfilesList.Cast<SettingsProfile>().FirstOrDefault(p => p.Id.Equals(((SettingsProfile)settings).Id));
            // Two profiles count as equal when their serialized XML is the same string. A profile
            // with no listed counterpart always counts as changed, so a new profile is offered for
            // saving.
            return stored == null || !stored.SaveToXml(new XmlDocument()).OuterXml.Equals(settings.SaveToXml(new XmlDocument()).OuterXml);
        }

        /// <summary>
        /// Reads each list from the element named after it in a configuration's Profiles node; a
        /// list without its element is empty.
        /// </summary>
        public static void LoadFromXml(XmlNode xnMain, bool optional)
        {
            // Each list is replaced by a new List, so references taken earlier, e.g. from
            // GetProfiles, keep pointing at the old contents. With xnMain null every list becomes
            // empty. The optional flag is not passed on.
            foreach (PropertyInfo list in Lists)
                list.SetValue(null, xnMain?.SelectNodes(list.Name + "/Profile").Cast<XmlNode>().Select(p => (SettingsProfile)SettingsLoader.LoadObject(p, typeof(SettingsProfile))).ToList() ?? new List<SettingsProfile>());
        }

        /// <summary>
        /// The inverse of LoadFromXml: one child element per list, named after its property, each
        /// holding that list's profiles.
        /// </summary>
        public static XmlElement SaveToXml(XmlDocument xml)
        {
            XmlElement element = xml.CreateElement("Profiles");
            foreach (PropertyInfo list in Lists)
            {
                // Written even for an empty list, so loading the result back gives an empty list
                // rather than a missing one.
                XmlElement profiles = xml.CreateElement(list.Name);
                ((List<SettingsProfile>)list.GetValue(null)).ForEach(p => profiles.AppendChild(p.SaveToXml(xml)));
                // Lists are appended in the order reflection returns the properties. Loading looks
                // each one up by name, so that order does not matter.
                element.AppendChild(profiles);
            }
            // The caller attaches this Profiles element to the configuration document. Its
            // children match what LoadFromXml reads with list.Name + "/Profile".
            return element;
        }

        /// <summary>
        /// The profile lists saved under Profiles; workflows and validation profiles are saved on their own.
        /// </summary>
        private static IEnumerable<PropertyInfo> Lists => typeof(ProfilesCollection).GetProperties(BindingFlags.Public | BindingFlags.Static).Where(p => p.PropertyType == typeof(List<SettingsProfile>) && p.Name != nameof(WorkflowProfiles) && p.Name != nameof(ValidationSettingsProfiles));
    }
}
