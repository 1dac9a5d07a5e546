/*
 * Stores a project's id, name, description and folder path, and writes them to and reads them from
 * an XML element holding one child element per property.
 */
using System;
using System.Xml;
using CECommon;
using CECommon.Interfaces;

namespace CEActRouting.Settings
{
    /// <summary>
    /// A project: the folder its relative paths start from.
    /// </summary>
    [Serializable]
    public class Project : ISettingsObject, IGuidIdentified, ICopyable
    {
        /// <summary>
        /// Each new project gets a fresh id, which LoadFromXml replaces with the stored one.
        /// </summary>
        public Guid Id { get; set; } = Guid.NewGuid();

        public string Name { get; set; }

        public string Description { get; set; }

        public string ProjectPath { get; set; }

        public XmlElement SaveToXml(XmlDocument xml)
        {
            XmlElement element = xml.CreateElement("Project");
            // The children are written in this fixed order, with the id as its Guid string.
            foreach (var (name, value) in new[] { ("Id", Id.ToString()), ("Name", Name), ("Description", Description), ("ProjectPath", ProjectPath) })
            {
                XmlElement e = xml.CreateElement(name);
                e.InnerText = value;
                element.AppendChild(e);
            }
            return element;
        }

        public ISettingsObject LoadFromXml(XmlNode xnMain, bool optional)
        {
            Id = SettingsLoader.LoadGuid(xnMain, "Id", optional);
            Name = SettingsLoader.LoadString(xnMain, "Name", optional);
            // The description is read with optional always true, whatever the caller passes.
            Description = SettingsLoader.LoadString(xnMain, "Description", true);
            ProjectPath = SettingsLoader.LoadString(xnMain, "ProjectPath", optional);
            // Returning this lets a caller chain the load onto a new object.
            return this;
        }

        /// <summary>
        /// A project refers to no other items, so a copy stores nothing with it.
        /// </summary>
        public void StoreItems()
        {
        }

        public void UnStoreItems()
        {
        }
    }
}
