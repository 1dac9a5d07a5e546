using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Xml;
using CECommon;
using CECommon.Interfaces;
using VeltaRio.Settings.ExtractionTypes;
using VeltaRio.Settings.Locators;

namespace VeltaRio.Settings
{
    /// <summary>
    /// The locators of the loaded configuration, one list a kind; locators refer to each other by id.
    /// </summary>
    public static class LocatorsCollection
    {
        static LocatorsCollection()
        {
            // Settings that keep a locator by id find it here.
            CECommon.Settings.ActivityProcessTypeLocator.FindLocator = GetItem;
        }

        public static List<BaseLocator> BarcodeLocators { get; set; } = new List<BaseLocator>();
        public static List<BaseLocator> FormatLocators { get; set; } = new List<BaseLocator>();
        public static List<BaseLocator> TableLocators { get; set; } = new List<BaseLocator>();
        public static List<BaseLocator> ZoneLocators { get; set; } = new List<BaseLocator>();
        public static List<BaseLocator> DatabaseLocators { get; set; } = new List<BaseLocator>();
        public static List<BaseLocator> ScriptLocators { get; set; } = new List<BaseLocator>();
        public static List<BaseLocator> ComboLocators { get; set; } = new List<BaseLocator>();
        public static List<BaseLocator> TrainableLocators { get; set; } = new List<BaseLocator>();
        public static List<BaseLocator> InvoiceLocators { get; set; } = new List<BaseLocator>();
        public static List<BaseLocator> FunctionFileLocators { get; set; } = new List<BaseLocator>();
        public static List<BaseLocator> NlpLocators { get; set; } = new List<BaseLocator>();
        public static List<BaseLocator> PersonLocators { get; set; } = new List<BaseLocator>();
        public static List<BaseLocator> MailHeaderLocators { get; set; } = new List<BaseLocator>();
        public static List<BaseLocator> SignatureLocators { get; set; } = new List<BaseLocator>();
        public static List<BaseLocator> SelectionListLocators { get; set; } = new List<BaseLocator>();
        public static List<BaseLocator> SelectionListModelLocators { get; set; } = new List<BaseLocator>();
        public static List<BaseLocator> OnnxClassifierLocators { get; set; } = new List<BaseLocator>();

        /// <summary>
        /// The classification locators of the configuration.
        /// </summary>
        public static List<BaseLocator> ClassLocators { get; set; } = new List<BaseLocator>();

        /// <summary>
        /// Every locator of every kind (a new list on each read); setting it puts each locator in the
        /// list of its kind instead of what these held.
        /// </summary>
        public static List<BaseLocator> AllItems
        {
            get { return Groups.SelectMany(p => p.Items).ToList(); }
            set
            {
                Groups.ForEach(p => p.Items.Clear());
                value.ForEach(p => ListOf(p).Add(p));
            }
        }

        /// <summary>
        /// Each kind's list with the element it is saved under in the configuration and the type it
        /// loads; derived kinds come before the kinds they derive from.
        /// </summary>
        private static List<(string Name, List<BaseLocator> Items, Type Type)> Groups => new List<(string, List<BaseLocator>, Type)>
        {
            ("BarcodeLocators", BarcodeLocators, typeof(BarcodeLocator)),
            ("ClassLocators", ClassLocators, typeof(ClassLocator)),
            ("SelectionListLocators", SelectionListLocators, typeof(SelectionListLocator)),
            ("SelectionListModelLocators", SelectionListModelLocators, typeof(SelectionListModelLocator)),
            ("OnnxClassifierLocators", OnnxClassifierLocators, typeof(OnnxClassifierLocator)),
            ("DatabaseLocators", DatabaseLocators, typeof(DatabaseLocator)),
            ("MailHeaderLocators", MailHeaderLocators, typeof(MailHeaderLocator)),
            ("InvoiceLocators", InvoiceLocators, typeof(InvoiceLocator)),
            ("PersonLocators", PersonLocators, typeof(PersonLocator)),
            ("NlpLocators", NlpLocators, typeof(NlpLocator)),
            ("TableLocators", TableLocators, typeof(TableLocator)),
            ("ZoneLocators", ZoneLocators, typeof(ZoneLocator)),
            ("ScriptLocators", ScriptLocators, typeof(ScriptLocator)),
            ("ComboLocators", ComboLocators, typeof(ComboLocator)),
            ("TrainableLocators", TrainableLocators, typeof(TrainableLocator)),
            ("FunctionFileLocators", FunctionFileLocators, typeof(FunctionFileLocator)),
            ("SignatureLocators", SignatureLocators, typeof(SignatureLocator)),
            ("FormatLocators", FormatLocators, typeof(FormatLocator)),
        };

        /// <summary>
        /// The list of the locator's kind.
        /// </summary>
        public static List<BaseLocator> ListOf(BaseLocator locator)
        {
            return Groups.First(p => p.Type.IsInstanceOfType(locator)).Items;
        }

        public static ILocator GetItem(Guid id)
        {
            return AllItems.FirstOrDefault(p => p.Id.Equals(id));
        }

        /// <summary>
        /// Adds a locator. When its id is taken, it is added with a new id if duplicateIfExists
        /// is set (the new id noted in Global.UpdatedStoredIds when that is kept) and left out
        /// otherwise, so that the existing locator stays.
        /// </summary>
        public static void AddItemGlobal(BaseLocator locator, bool duplicateIfExists)
        {
            if (AllItems.Any(p => p.Id.Equals(locator.Id)))
            {
                if (!duplicateIfExists)
                    return;
                Guid newId = Guid.NewGuid();
                if (Global.UpdatedStoredIds != null)
                    Global.UpdatedStoredIds[locator.Id] = newId;
                locator.Id = newId;
            }
            ListOf(locator).Add(locator);
        }

        /// <summary>
        /// Puts the locator in the place of the one with its id, or adds it when there is none.
        /// </summary>
        public static void ReplaceItemGlobal(BaseLocator locator)
        {
            BaseLocator existing = AllItems.FirstOrDefault(p => p.Id.Equals(locator.Id));
            if (existing == null)
                ListOf(locator).Add(locator);
            else
                ListOf(existing)[ListOf(existing).IndexOf(existing)] = locator;
        }

        /// <summary>
        /// A copy of the locator with the id in the list, for an editor to change.
        /// </summary>
        public static BaseLocator LoadSettingsCopy(Guid id, List<BaseLocator> locators)
        {
            return ObjectCopier.Clone(locators.First(p => p.Id.Equals(id)));
        }

        /// <summary>
        /// Stores an edited locator in the list: in the place of the locator with its id, or with a
        /// new id at the end when saved as a new one.
        /// </summary>
        public static void SaveSettings(ISettingsObject settings, bool saveAs, IList items)
        {
            BaseLocator locator = (BaseLocator)settings;
            int index = items.Cast<BaseLocator>().ToList().FindIndex(p => p.Id.Equals(locator.Id));
            if (saveAs || index < 0)
            {
                locator.Id = saveAs ? Guid.NewGuid() : locator.Id;
                items.Add(locator);
            }
            else
                items[index] = locator;
        }

        /// <summary>
        /// Loads the locators of the configuration node, each kind from its element, as the loaded
        /// ones; duplicateIfExists as in AddItemGlobal.
        /// </summary>
        public static void LoadFromXml(XmlNode xnMain, bool optional, bool duplicateIfExists)
        {
            AllItems = new List<BaseLocator>();
            foreach (var group in Groups)
            {
                foreach (XmlNode xnLocator in xnMain.SelectNodes(group.Name + "/Locator"))
                {
                    BaseLocator locator = (BaseLocator)Activator.CreateInstance(group.Type);
                    locator.LoadFromXml(xnLocator, optional);
                    SettingsXml.Load(xnLocator, locator);
                    AddItemGlobal(locator, duplicateIfExists);
                }
            }
        }

        /// <summary>
        /// Saves the locators, each kind under its element, into the configuration node.
        /// </summary>
        public static void SaveToXml(XmlDocument xml, XmlElement xeMain)
        {
            foreach (var group in Groups)
            {
                XmlElement xeGroup = xml.CreateElement(group.Name);
                group.Items.ForEach(p => xeGroup.AppendChild(SettingsXml.Save(xml, p.SaveToXml(xml), p)));
                xeMain.AppendChild(xeGroup);
            }
        }
    }
}
