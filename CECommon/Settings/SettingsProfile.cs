using System;
using CECommon.Interfaces;

namespace CECommon.Settings
{
    /// <summary>
    /// A named, stored set of settings of one activity, which other settings refer to by its Id.
    /// Members come with the parts that use them.
    /// </summary>
    [Serializable]
    public class SettingsProfile : ISettingsObject
    {
        public Guid Id { get; set; }

        public string Name { get; set; }

        /// <summary>
        /// True for the built-in default profile, which no workflow step has set up.
        /// </summary>
        public bool IsDefault { get; set; }

        /// <summary>
        /// Finds a profile of the loaded configuration by id; set by the library that holds the
        /// profiles, for settings that keep a profile by its id.
        /// </summary>
        public static Func<Guid, SettingsProfile> Find { get; set; }

        /// <summary>
        /// Whether the profile refers to the locator; profiles that refer to locators override it.
        /// </summary>
        public virtual bool HasLocatorId(Guid id)
        {
            return false;
        }

        public virtual void ReplaceLocatorId(Guid oldId, Guid newId)
        {
        }
    }
}
