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
        /// Set when the profile was changed outside its own properties (e.g. its items); edits of
        /// the properties are found by comparing the XML.
        /// </summary>
        public bool IsDirty { get; set; }

        public virtual XmlElement SaveToXml(XmlDocument xml)
        {
            XmlElement element = xml.CreateElement("Profile");
            foreach (var (name, value) in new[] { ("Id", Id.ToString()), ("Name", Name), ("IsDefault", IsDefault.ToString()) })
            {
                XmlElement e = xml.CreateElement(name);
                e.InnerText = value;
                element.AppendChild(e);
            }
            return element;
        }

        public virtual ISettingsObject LoadFromXml(XmlNode xnMain, bool optional)
        {
            Id = SettingsLoader.LoadGuid(xnMain, "Id", optional);
            Name = SettingsLoader.LoadString(xnMain, "Name", optional);
            IsDefault = bool.Parse(SettingsLoader.LoadString(xnMain, "IsDefault", true) ?? "false");
            return this;
        }

        /// <summary>
        /// The base profile refers to no other items, so there is nothing to store with it on the
        /// clipboard, restore or resolve on paste; profiles that refer to others override these.
        /// </summary>
        public virtual void StoreItems()
        {
        }

        public virtual void UnStoreItems()
        {
        }

        public virtual void UpdateFromStored(RulePasteLogic logic)
        {
        }

        /// <summary>
        /// Whether the profile refers to the profile with the id; profiles that refer to others
        /// override it.
        /// </summary>
        public virtual bool HasProfileId(Guid id)
        {
            return false;
        }
    }
}
