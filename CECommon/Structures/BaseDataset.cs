using System;
using System.Xml.Serialization;
using System.Xml;
using CECommon.Interfaces;

namespace CECommon.Structures
{
    /// <summary>
    /// A set of values that locators, rules and validation look values up in: a dictionary or a
    /// database. ConnectionString names its file or server.
    /// </summary>
    [Serializable]
    [XmlInclude(typeof(Dictionary))]
    public abstract class BaseDataset : ISettingsObject
    {
        public Guid Id { get; set; } = Guid.NewGuid();

        public string Name { get; set; }

        public string Description { get; set; }

        public string ConnectionString { get; set; }

        /// <summary>
        /// Characters left out of values before they are compared.
        /// </summary>
        public string IgnoreChars { get; set; }

        public bool IsIgnoreSpaces { get; set; }

        public bool IsIgnoreCase { get; set; }

        /// <summary>
        /// The dataset as a "Dataset" element holding its type and its public read/write
        /// properties.
        /// </summary>
        public virtual XmlElement SaveToXml(XmlDocument xml)
        {
            return SettingsLoader.SaveObject(xml, "Dataset", this);
        }

        public virtual ISettingsObject LoadFromXml(XmlNode xnMain, bool optional)
        {
            return (ISettingsObject)SettingsLoader.LoadObject(xnMain, GetType(), this);
        }
    }
}
