/*
 * Represents a named account group and writes it as an AccountGroup XML element, with each of Id,
 * Name and Description saved as a child through SettingsLoader.SaveString.
 */
using System;
using System.Xml;
using CECommon;
using CECommon.Interfaces;

namespace CEImport.Settings
{
    /// <summary>
    /// A named group of accounts.
    /// </summary>
    [Serializable]
    public class AccountGroup : ISettingsObject
    {
        public Guid Id { get; set; } = Guid.NewGuid();

        public string Name { get; set; }

        public string Description { get; set; }

        public XmlElement SaveToXml(XmlDocument xml)
        {
            XmlElement element = xml.CreateElement("AccountGroup");
            // The children are written in this array's order: Id, then Name, then Description.
            foreach (var (name, value) in new[] { ("Id", Id.ToString()), ("Name", Name), ("Description", Description) })
                SettingsLoader.SaveString(element, name, value);
            return element;
        }
    }
}
