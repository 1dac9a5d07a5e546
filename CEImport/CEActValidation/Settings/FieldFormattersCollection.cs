using System.Collections;
using System.Xml;
using CECommon.Interfaces;
using CEActValidation.Settings.FieldFormatters;

namespace CEActValidation.Settings
{
    /// <summary>
    /// The field formatters of the loaded configuration, a list per kind.
    /// </summary>
    public static class FieldFormattersCollection
    {
        public static List<FieldFormatterBase> SimpleFieldFormatters { get; set; } = new List<FieldFormatterBase>();

        public static List<FieldFormatterBase> DateFieldFormatters { get; set; } = new List<FieldFormatterBase>();

        public static List<FieldFormatterBase> AmountFieldFormatters { get; set; } = new List<FieldFormatterBase>();

        public static List<FieldFormatterBase> ScriptFieldFormatters { get; set; } = new List<FieldFormatterBase>();

        /// <summary>
        /// The formatters of every kind, in a new list.
        /// </summary>
        public static List<FieldFormatterBase> AllItems
        {
            get { return SimpleFieldFormatters.Concat(DateFieldFormatters).Concat(AmountFieldFormatters).Concat(ScriptFieldFormatters).ToList(); }
        }

        public static List<FieldFormatterBase> GetList(FieldFormatterBase item)
        {
            switch (item)
            {
                case FieldFormatterDate:
                    return DateFieldFormatters;
                case FieldFormatterAmount:
                    return AmountFieldFormatters;
                case FieldFormatterScript:
                    return ScriptFieldFormatters;
                default:
                    return SimpleFieldFormatters;
            }
        }

        /// <summary>
        /// A copy of the formatter with the id (through its XML), to edit without changing it.
        /// </summary>
        public static FieldFormatterBase LoadSettingsCopy(Guid id, List<FieldFormatterBase> items)
        {
            FieldFormatterBase item = items.First(p => p.Id.Equals(id));
            return (FieldFormatterBase)FieldFormatterBase.Create(item.GetType().Name).LoadFromXml(item.SaveToXml(new XmlDocument()), true);
        }

        /// <summary>
        /// Puts an edited formatter in the place of the one with its Id in items; saved as a new
        /// one (saveAs), it is added with a new Id.
        /// </summary>
        public static void SaveSettings(ISettingsObject settings, bool saveAs, IList items)
        {
            FieldFormatterBase item = (FieldFormatterBase)settings;
            if (saveAs)
            {
                item.Id = Guid.NewGuid();
                items.Add(item);
                return;
            }
            for (int i = 0; i < items.Count; i++)
            {
                if (((FieldFormatterBase)items[i]).Id.Equals(item.Id))
                    items[i] = item;
            }
        }

        public static XmlElement SaveToXml(XmlDocument xml)
        {
            XmlElement element = xml.CreateElement("FieldFormatters");
            AllItems.ForEach(p => element.AppendChild(p.SaveToXml(xml)));
            return element;
        }

        /// <summary>
        /// Replaces the formatters by those of the node (none without it).
        /// </summary>
        public static void LoadFromXml(XmlNode xnMain, bool optional)
        {
            SimpleFieldFormatters.Clear();
            DateFieldFormatters.Clear();
            AmountFieldFormatters.Clear();
            ScriptFieldFormatters.Clear();
            if (xnMain == null)
                return;
            foreach (XmlNode xnFormatter in xnMain.SelectNodes("FieldFormatter"))
            {
                FieldFormatterBase formatter = FieldFormatterBase.Create(xnFormatter.Attributes["Type"].Value);
                formatter.LoadFromXml(xnFormatter, optional);
                GetList(formatter).Add(formatter);
            }
        }
    }
}
