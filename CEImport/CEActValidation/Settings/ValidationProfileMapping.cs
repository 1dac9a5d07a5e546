using CECommon.Settings;

namespace CEActValidation.Settings
{
    /// <summary>
    /// The validation profile (by its Id) that documents of a type are validated with.
    /// </summary>
    [Serializable]
    public class ValidationProfileMapping
    {
        public string DocumentType { get; set; }

        public Guid ProfileId { get; set; }

        public SettingsProfile Profile
        {
            get { return CEImport.Settings.ProfilesCollection.ValidationSettingsProfiles.FirstOrDefault(p => p.Id.Equals(ProfileId)); }
        }
    }
}
