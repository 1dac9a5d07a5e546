using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Serialization;
using CEActExtInfoExport.Settings;
using CECommon.Interfaces;
using CECommon.Settings;
using CECommon.Structures;
using CEImport.Settings;
using VeltaRio.Settings;

namespace CEActZoneSelection.Settings
{
    /// <summary>
    /// A zone selection profile: the extraction fields selected on the zone selection
    /// screen, its buttons and options, the dictionaries of its values and the Excel export
    /// it writes.
    /// </summary>
    [Serializable]
    public class ZoneSelectionSettings : SettingsProfile
    {
        public List<ZoneSelectionField> DocumentValFields { get; set; } = new List<ZoneSelectionField>();

        public List<ZoneSelectionActionButton> ActionButtons { get; set; } = new List<ZoneSelectionActionButton>();

        /// <summary>
        /// The field whose zone holds the zones of the other fields.
        /// </summary>
        public string ZoneSelectionContainerFieldName { get; set; }

        /// <summary>
        /// Folder of the black and white lists.
        /// </summary>
        public string BWListsPath { get; set; }

        public bool AllowBatchEditing { get; set; }

        public bool IsStoreExtInfoUsers { get; set; }

        public bool IsMergeZones { get; set; }

        public bool IsTrainingMode { get; set; }

        public bool IsDocumentTaggingAutomated { get; set; }

        public string ProfileTag { get; set; }

        public string ProfileTagExtra { get; set; }

        public string DocumentCaption1 { get; set; }

        public string DocumentCaption2 { get; set; }

        public MergeZonesLogic MergeZonesLogic { get; set; }

        public ZoneOverlapRestrictionLevels ZoneOverlapRestrictionLevel { get; set; }

        public ValidConfidenceLevels ValidConfidenceLevel { get; set; }

        public ValidationExportQuality ExportQuality { get; set; }

        public ValidationConfirmTypes ConfirmType { get; set; }

        public Guid DescriptionValueDictionaryId { get; set; }

        public Guid DocumentTagValueDictionaryId { get; set; }

        /// <summary>
        /// The ExtInfo export profile the screen exports with.
        /// </summary>
        public Guid XlsExportSettingsId { get; set; }

        /// <summary>
        /// The dictionary of DescriptionValueDictionaryId.
        /// </summary>
        [XmlIgnore]
        public Dictionary DescriptionValueDictionary
        {
            get { return DatabasesCollection.Dictionaries.FirstOrDefault(p => p.Id.Equals(DescriptionValueDictionaryId)) as Dictionary; }
            set { DescriptionValueDictionaryId = value?.Id ?? Guid.Empty; }
        }

        /// <summary>
        /// The dictionary of DocumentTagValueDictionaryId.
        /// </summary>
        [XmlIgnore]
        public Dictionary DocumentTagValueDictionary
        {
            get { return DatabasesCollection.Dictionaries.FirstOrDefault(p => p.Id.Equals(DocumentTagValueDictionaryId)) as Dictionary; }
            set { DocumentTagValueDictionaryId = value?.Id ?? Guid.Empty; }
        }

        /// <summary>
        /// The ExtInfo export profile of XlsExportSettingsId.
        /// </summary>
        [XmlIgnore]
        public ExtInfoExportSettings XlsExportSettings
        {
            get { return ProfilesCollection.ExportExtInfoProfiles.FirstOrDefault(p => p.Id.Equals(XlsExportSettingsId)) as ExtInfoExportSettings; }
            set { XlsExportSettingsId = value?.Id ?? Guid.Empty; }
        }

        public void RemoveDocumentField(string name)
        {
            DocumentValFields.RemoveAll(p => string.Equals(p.Name, name, StringComparison.InvariantCultureIgnoreCase));
        }

        public override bool HasDatabaseId(Guid id)
        {
            return id != Guid.Empty && (DescriptionValueDictionaryId.Equals(id) || DocumentTagValueDictionaryId.Equals(id));
        }

        /// <summary>
        /// Uses the dataset with the new id wherever the one with the old id was used.
        /// </summary>
        public void ReplaceDatabaseId(Guid oldId, Guid newId)
        {
            if (DescriptionValueDictionaryId.Equals(oldId))
                DescriptionValueDictionaryId = newId;
            if (DocumentTagValueDictionaryId.Equals(oldId))
                DocumentTagValueDictionaryId = newId;
        }
    }
}
