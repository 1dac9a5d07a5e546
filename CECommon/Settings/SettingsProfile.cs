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
        /// Writes the profile as an element named after its type; profiles add their own
        /// settings.
        /// </summary>
        public virtual XmlElement SaveToXml(XmlDocument xml)
        {
            XmlElement element = xml.CreateElement(GetType().Name);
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
        /// The base settings need no check; profiles add their own.
        /// </summary>
        public virtual List<ValidateResult> Validate(CancellationToken? ct)
        {
            return new List<ValidateResult>();
        }

        /// <summary>
        /// The base profile refers to no other items, so there is nothing to store before a copy,
        /// take out after it, or merge back after a paste; profiles that refer to others override
        /// these.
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
    }
}
