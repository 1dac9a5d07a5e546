using System.Globalization;
using System.Xml;
using CECommon;
using CECommon.Interfaces;

namespace VeltaRio.Settings.ExtractionTypes
{
    /// <summary>
    /// A column of a table locator: the locator that finds its value in each row, how a row's hits
    /// are taken, and the values found, one a row.
    /// </summary>
    [Serializable]
    public class TableLocatorField : ITableLocatorField
    {
        public Guid Id { get; set; } = Guid.NewGuid();

        public string Name { get; set; }

        public string DefaultValue { get; set; }

        public Guid LocatorId { get; set; }

        public ILocator Locator
        {
            get => LocatorsCollection.GetItem(LocatorId);
            set => LocatorId = value?.Id ?? Guid.Empty;
        }

        public List<IAlternative> Results { get; set; } = new List<IAlternative>();

        public int AlternativeIndex { get; set; } = 1;

        public int MaxAlternatives { get; set; } = 1;

        public string MergeChars { get; set; } = " ";

        /// <summary>
        /// The field's locator, kept with the field while it is copied.
        /// </summary>
        public BaseLocator? StoredLocator { get; set; }

        public XmlElement SaveToXml(XmlDocument xml)
        {
            XmlElement element = xml.CreateElement("Field");
            foreach (var (name, value) in new[] { ("LocatorId", LocatorId.ToString()), ("AlternativeIndex", AlternativeIndex.ToString(CultureInfo.InvariantCulture)), ("MaxAlternatives", MaxAlternatives.ToString(CultureInfo.InvariantCulture)), ("MergeChars", MergeChars) })
            {
                XmlElement e = xml.CreateElement(name);
                e.InnerText = value;
                element.AppendChild(e);
            }
            return element;
        }

        public TableLocatorField LoadFromXml(XmlNode xnMain, bool optional)
        {
            LocatorId = SettingsLoader.LoadGuid(xnMain, "LocatorId", optional);
            AlternativeIndex = SettingsLoader.LoadInteger(xnMain, "AlternativeIndex", optional);
            MaxAlternatives = SettingsLoader.LoadInteger(xnMain, "MaxAlternatives", optional);
            MergeChars = SettingsLoader.LoadString(xnMain, "MergeChars", optional);
            return this;
        }

        public List<ValidateResult> Validate(List<Guid> parentIds)
        {
            List<ValidateResult> results = new List<ValidateResult>();
            if (Locator == null)
                results.Add(new ValidateResult("Table field: locator " + LocatorId + " not found"));
            return results;
        }

        public void StoreItems()
        {
            if (Locator is BaseLocator locator)
            {
                locator.StoreItems();
                StoredLocator = locator;
            }
        }

        public void UnStoreItems()
        {
            (Locator as BaseLocator)?.UnStoreItems();
            StoredLocator = null;
        }

        /// <summary>
        /// Registers the stored locator as the table locator does its own: Create adds it unless
        /// its id is taken, CreateNew adds it with a new id if it is, and both point the field at
        /// it; AssignSibling replaces the locator of its id.
        /// </summary>
        public void UpdateFromStored(RulePasteLogic logic)
        {
            if (StoredLocator == null)
                return;
            switch (logic)
            {
                case RulePasteLogic.Create:
                    LocatorsCollection.AddItemGlobal(StoredLocator, false);
                    LocatorId = StoredLocator.Id;
                    break;
                case RulePasteLogic.CreateNew:
                    LocatorsCollection.AddItemGlobal(StoredLocator, true);
                    LocatorId = StoredLocator.Id;
                    break;
                case RulePasteLogic.AssignSibling:
                    LocatorsCollection.ReplaceItemGlobal(StoredLocator);
                    break;
            }
            StoredLocator.UpdateFromStored(logic);
        }
    }
}
