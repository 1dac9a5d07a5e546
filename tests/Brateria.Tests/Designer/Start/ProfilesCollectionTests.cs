using System.Xml;
using CECommon.Settings;
using CEImport.Settings;
using Xunit;

namespace Brateria.Tests.Designer.Start
{
    // The designer edits a copy of a profile and saves it over the listed one or as a new one
    // (SettingsDialog, profile select screens); the configuration file holds each profile list.
    public class ProfilesCollectionTests
    {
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

            Assert.Equal("Scan", profiles[1].Name);
            Assert.True(ProfilesCollection.CheckSettingsChanged(copy, profiles));

            Guid id = ProfilesCollection.SaveSettings(copy, false, profiles);
            Assert.Equal(profiles[1].Id, id);
            Assert.Equal(new[] { "Default", "Scan A4" }, profiles.Select(p => p.Name));
            Assert.False(ProfilesCollection.CheckSettingsChanged(copy, profiles));

            SettingsProfile fromDefault = ProfilesCollection.LoadSettingsCopy(profiles[0].Id, profiles);
            fromDefault.Name = "Mine";
            Guid newId = ProfilesCollection.SaveSettings(fromDefault, true, profiles);
            Assert.Equal(3, profiles.Count);
            Assert.NotEqual(profiles[0].Id, newId);
            Assert.False(ProfilesCollection.LoadSettings(newId, profiles).IsDefault);
            Assert.True(profiles[0].IsDefault);
        }

        [Fact]
        public void ProfileListSavedToFileAndLoadedBack()
        {
            var profiles = new List<SettingsProfile> { Profile("Default", true), Profile("Scan") };
            string file = Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".xml");
            var xml = new XmlDocument();
            XmlNode root = xml.AppendChild(xml.CreateElement("Configuration"));
            ProfilesCollection.SaveToXml(xml, root, "OcrSettingsProfiles", profiles);
            xml.Save(file);

            var loaded = new List<SettingsProfile> { Profile("stale") };
            var read = new XmlDocument();
            read.Load(file);
            ProfilesCollection.LoadFromXml<SettingsProfile>(read.DocumentElement.SelectSingleNode("OcrSettingsProfiles"), loaded, false);
            File.Delete(file);

            Assert.Equal(profiles.Select(p => (p.Id, p.Name, p.IsDefault)), loaded.Select(p => (p.Id, p.Name, p.IsDefault)));
        }

        [Fact]
        public void MissingProfileListRefusedUnlessOptional()
        {
            var loaded = new List<SettingsProfile> { Profile("stale") };
            ProfilesCollection.LoadFromXml<SettingsProfile>(null, loaded, true);
            Assert.Empty(loaded);
            Assert.ThrowsAny<Exception>(() => ProfilesCollection.LoadFromXml<SettingsProfile>(null, loaded, false));
        }
    }
}
