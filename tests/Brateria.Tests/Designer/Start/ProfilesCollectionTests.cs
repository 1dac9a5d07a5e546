/*
 * Checks the profile list helpers of ProfilesCollection. A copy loaded from a list can be renamed
 * without touching the listed profile, and CheckSettingsChanged compares that copy with the list.
 * SaveSettings either writes the copy back under its own Id or appends it under a new one. The
 * last test writes the OCR profile list to XML and reads it back into the shared static list,
 * which Dispose then clears.
 */
using System.Xml;
using CEActValidation.Settings;
using CECommon.Settings;
using CEImport.Settings;
using Xunit;

namespace Brateria.Tests.Designer.Start
{
    // The designer edits a copy of a profile and saves it over the listed one or as a new one
    // (SettingsDialog, profile select screens); the configuration file holds each profile list.
    [Collection("Configuration")]
    public class ProfilesCollectionTests : IDisposable
    {
        public void Dispose() => ProfilesCollection.OcrSettingsProfiles.Clear();

        /// <summary>
        /// Each call draws a fresh Guid, so two profiles with the same name still differ by Id.
        /// </summary>
        private static SettingsProfile Profile(string name, bool isDefault = false)
        {
            return new SettingsProfile { Id = Guid.NewGuid(), Name = name, IsDefault = isDefault };
        }

        [Fact]
        public void EditedCopySavedOverOrAsNewProfile()
        {
            var profiles = new List<SettingsProfile> { Profile("Default", true), Profile("Scan") };
            SettingsProfile copy = ProfilesCollection.LoadSettingsCopy(profiles[1].Id, profiles);
            copy.Name = "Scan A4";

            // The copy is a separate object: renaming it leaves the listed profile named "Scan"
            // until SaveSettings runs.
            Assert.Equal("Scan", profiles[1].Name);
            Assert.True(ProfilesCollection.CheckSettingsChanged(copy, profiles));

            // With false, the copy is saved over the listed profile that has its Id. The returned
            // Id therefore equals profiles[1].Id, and the list keeps two entries in their order.
            Guid id = ProfilesCollection.SaveSettings(copy, false, profiles);
            Assert.Equal(profiles[1].Id, id);
            Assert.Equal(new[] { "Default", "Scan A4" }, profiles.Select(p => p.Name));
            // After saving, the list holds the copy's values, so the same copy no longer counts as
            // changed.
            Assert.False(ProfilesCollection.CheckSettingsChanged(copy, profiles));

            SettingsProfile fromDefault = ProfilesCollection.LoadSettingsCopy(profiles[0].Id, profiles);
            fromDefault.Name = "Mine";
            // With true, the copy is added as a new profile: the list grows to three and the copy
            // gets a new Id. The default flag is not carried over, so only the original stays
            // default.
            Guid newId = ProfilesCollection.SaveSettings(fromDefault, true, profiles);
            Assert.Equal(3, profiles.Count);
            Assert.NotEqual(profiles[0].Id, newId);
            Assert.False(ProfilesCollection.LoadSettings(newId, profiles).IsDefault);
            Assert.True(profiles[0].IsDefault);
        }

        [Fact]
        public void UnchangedCopyOfAValidationProfileIsNotChanged()
        {
            var profiles = new List<SettingsProfile> { new ValidationSettings { Id = Guid.NewGuid(), Name = "Invoices" } };
            SettingsProfile copy = ProfilesCollection.LoadSettingsCopy(profiles[0].Id, profiles);

            Assert.False(ProfilesCollection.CheckSettingsChanged(copy, profiles));
            copy.Name = "Orders";
            Assert.True(ProfilesCollection.CheckSettingsChanged(copy, profiles));
        }

        [Fact]
        public void ProfileListsSavedAndLoadedBackWithTheConfiguration()
        {
            var profiles = new List<SettingsProfile> { Profile("Default", true), Profile("Scan") };
            ProfilesCollection.OcrSettingsProfiles = profiles;
            XmlElement element = ProfilesCollection.SaveToXml(new XmlDocument());

            // The stale list must be replaced by the loaded one, not merged with it, or the
            // comparison of Id, name and default flag below would not match.
            ProfilesCollection.OcrSettingsProfiles = new List<SettingsProfile> { Profile("stale") };
            ProfilesCollection.LoadFromXml(element, false);

            Assert.Equal(profiles.Select(p => (p.Id, p.Name, p.IsDefault)), ProfilesCollection.OcrSettingsProfiles.Select(p => (p.Id, p.Name, p.IsDefault)));
        }
    }
}
