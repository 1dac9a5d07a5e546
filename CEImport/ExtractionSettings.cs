using CEImport;
using CECommon;
using CECommon.Interfaces;
using CECommon.Settings;
using CEImport.Settings;

namespace VeltaRio.Settings
{
    /// <summary>
    /// An extraction profile: its fields, and the fields of its parent profile it inherits (a
    /// field of its own hides the parent's field of that name).
    /// </summary>
    [Serializable]
    public class ExtractionSettings : SettingsProfile, IExtractionSettings
    {
        public List<IExtractionField> ExtractionFields { get; set; } = new List<IExtractionField>();

        public Guid ParentProfileId { get; set; }

        public ExtractionSettings ParentProfile => ProfilesCollection.ExtractionSettingsProfiles.OfType<ExtractionSettings>().FirstOrDefault(p => !ParentProfileId.Equals(Guid.Empty) && p.Id.Equals(ParentProfileId));

        /// <summary>
        /// Keeps the values of the locators run for one field for the other fields of the
        /// document, instead of running them again.
        /// </summary>
        public bool IsRetainExecutedLocators { get; set; }

        /// <summary>
        /// The own fields and the inherited ones they do not hide, nearest parent first.
        /// </summary>
        public List<IExtractionField> LoadAllExtractionFields()
        {
            List<IExtractionField> fields = ExtractionFields.ToList();
            for (ExtractionSettings parent = ParentProfile; parent != null && parent != this; parent = parent.ParentProfile)
                fields.AddRange(parent.ExtractionFields.Where(p => !fields.Any(q => q.Name.Equals(p.Name, StringComparison.InvariantCultureIgnoreCase))));
            return fields;
        }

        private List<IExtractionField> extractionFieldsAll;

        /// <summary>
        /// LoadAllExtractionFields, read once until ResetExtractionFieldsAll.
        /// </summary>
        public List<IExtractionField> ExtractionFieldsAll => extractionFieldsAll ??= LoadAllExtractionFields();

        public void ResetExtractionFieldsAll()
        {
            extractionFieldsAll = null;
        }

        public override bool HasLocatorId(Guid id)
        {
            return ExtractionFields.Any(p => p.Locator?.Id == id);
        }

        public override void ReplaceLocatorId(Guid oldId, Guid newId)
        {
            ExtractionFields.OfType<VeltaRio.Settings.ExtractionField>().Where(p => p.LocatorId.Equals(oldId)).ToList().ForEach(p => p.LocatorId = newId);
        }
    }
}
