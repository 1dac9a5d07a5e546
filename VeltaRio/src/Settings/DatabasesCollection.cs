using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Xml;
using CECommon;
using CECommon.Interfaces;
using CECommon.Structures;

namespace VeltaRio.Settings
{
    /// <summary>
    /// The datasets of the loaded configuration, by kind; others refer to them by id.
    /// </summary>
    public static class DatabasesCollection
    {
        public static List<BaseDataset> LocalDatabases { get; set; } = new List<BaseDataset>();

        public static List<BaseDataset> RelationalDatabases { get; set; } = new List<BaseDataset>();

        public static List<BaseDataset> Dictionaries { get; set; } = new List<BaseDataset>();

        public static List<BaseDataset> AllItems => Dictionaries.Concat(LocalDatabases).Concat(RelationalDatabases).ToList();

        /// <summary>
        /// A copy of the dataset with this id, for editing.
        /// </summary>
        public static BaseDataset LoadSettingsCopy(Guid id, List<BaseDataset> items)
        {
            BaseDataset item = items.First(p => p.Id.Equals(id));
            return (BaseDataset)SettingsLoader.LoadObject(item.SaveToXml(new XmlDocument()), item.GetType());
        }

        /// <summary>
        /// Puts the edited copy in the place of the dataset with its id; saved as a new dataset, it
        /// gets a new id and is added.
        /// </summary>
        public static void SaveSettings(ISettingsObject settings, bool saveAs, IList items)
        {
            BaseDataset dataset = (BaseDataset)settings;
            if (saveAs)
            {
                dataset.Id = Guid.NewGuid();
                items.Add(dataset);
                return;
            }
            int index = items.Cast<BaseDataset>().ToList().FindIndex(p => p.Id.Equals(dataset.Id));
            if (index < 0)
                items.Add(dataset);
            else
                items[index] = dataset;
        }

        /// <summary>
        /// Reads the datasets of a configuration's Databases node; a configuration without one
        /// has none.
        /// </summary>
        public static void LoadFromXml(XmlNode xnMain, bool optional)
        {
            Dictionaries = LoadList(xnMain, "Dictionaries");
            LocalDatabases = LoadList(xnMain, "LocalDatabases");
            RelationalDatabases = LoadList(xnMain, "RelationalDatabases");
        }

        public static XmlElement SaveToXml(XmlDocument xml)
        {
            XmlElement element = xml.CreateElement("Databases");
            foreach (var (name, items) in new[] { ("Dictionaries", Dictionaries), ("LocalDatabases", LocalDatabases), ("RelationalDatabases", RelationalDatabases) })
            {
                XmlElement list = xml.CreateElement(name);
                items.ForEach(p => list.AppendChild(p.SaveToXml(xml)));
                element.AppendChild(list);
            }
            return element;
        }

        private static List<BaseDataset> LoadList(XmlNode xnMain, string name)
        {
            XmlNode list = xnMain?.SelectSingleNode(name);
            return list == null ? new List<BaseDataset>() : list.SelectNodes("Dataset").Cast<XmlNode>().Select(p => (BaseDataset)SettingsLoader.LoadObject(p, typeof(BaseDataset))).ToList();
        }
    }
}
