using System;
using System.Collections.Generic;
using System.Xml;
using System.Xml.Serialization;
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
        [XmlIgnore]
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
        /// Reads into this profile what SaveToXml wrote.
        /// </summary>
        public virtual ISettingsObject LoadFromXml(XmlNode xnMain, bool optional)
        {
            return (ISettingsObject)SettingsLoader.LoadObject(xnMain, GetType(), this);
        }

        /// <summary>
        /// For profiles that write their settings themselves: their element, named after their
        /// type, with the Id, Name and IsDefault.
        /// </summary>
        protected XmlElement SaveProfileHeader(XmlDocument xml)
        {
            XmlElement element = xml.CreateElement(GetType().Name);
            SettingsLoader.SaveString(element, "Id", Id.ToString());
            SettingsLoader.SaveString(element, "Name", Name);
            SettingsLoader.SaveString(element, "IsDefault", IsDefault.ToString());
            return element;
        }

        protected void LoadProfileHeader(XmlNode xnMain, bool optional)
        {
            Id = SettingsLoader.LoadGuid(xnMain, "Id", optional);
            Name = SettingsLoader.LoadString(xnMain, "Name", optional);
            IsDefault = bool.Parse(SettingsLoader.LoadString(xnMain, "IsDefault", true) ?? "false");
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

        /// <summary>
        /// Whether the profile refers to the profile with the id; profiles that refer to others
        /// override it.
        /// </summary>
        public virtual bool HasProfileId(Guid id)
        {
            return false;
        }

        public virtual void ReplaceProfileId(Guid oldId, Guid newId)
        {
        }

        /// <summary>
        /// True when the profile looks values up in the dataset with this Id.
        /// </summary>
        public virtual bool HasDatabaseId(Guid id)
        {
            return false;
        }

        /// <summary>
        /// True when the profile uses the field formatter; profiles that use formatters override
        /// this and ReplaceFormatterId.
        /// </summary>
        public virtual bool HasFormatterId(Guid id)
        {
            return false;
        }

        public virtual void ReplaceFormatterId(Guid oldId, Guid newId)
        {
        }

        /// <summary>
        /// True when the profile uses the validation rule; profiles that use rules override this
        /// and ReplaceValidationRuleId.
        /// </summary>
        public virtual bool HasValidationRuleId(Guid id)
        {
            return false;
        }

        public virtual void ReplaceValidationRuleId(Guid oldId, Guid newId)
        {
        }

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
