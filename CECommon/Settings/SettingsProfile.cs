using System;
using System.Xml;
using CECommon.Interfaces;

namespace CECommon.Settings
{
    /// <summary>
    /// A named, stored set of settings of one activity, which other settings refer to by its Id.
    /// Members come with the parts that use them.
    /// </summary>
    [Serializable]
    public class SettingsProfile : ISettingsObject, IGuidIdentified
    {
        public Guid Id { get; set; }

        public string Name { get; set; }

        /// <summary>
        /// True for the built-in default profile, which no workflow step has set up.
        /// </summary>
        public bool IsDefault { get; set; }

        /// <summary>
        /// True when the profile was changed since it was loaded or saved.
        /// </summary>
        [System.Xml.Serialization.XmlIgnore]
        public bool IsDirty { get; set; }

        /// <summary>
        /// The profile as a "Profile" element holding its type and its public read/write
        /// properties.
        /// </summary>
        public virtual XmlElement SaveToXml(XmlDocument xml)
        {
            return SettingsLoader.SaveObject(xml, "Profile", this);
        }

        /// <summary>
        /// Reads the properties of a saved profile of this type into this profile.
        /// </summary>
        public virtual ISettingsObject LoadFromXml(XmlNode xnMain, bool optional)
        {
            return (ISettingsObject)SettingsLoader.LoadObject(xnMain, GetType(), this);
        }

        /// <summary>
        /// True when the profile looks values up in the dataset with this Id.
        /// </summary>
        public virtual bool HasDatabaseId(Guid id)
        {
            return false;
        }
    }
}
