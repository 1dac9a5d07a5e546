using System.Collections;
using System.Xml;
using CECommon.Interfaces;
using CEActValidation.Settings.ValidationRules;

namespace CEActValidation.Settings
{
    /// <summary>
    /// The validation rules of the loaded configuration, a list per kind.
    /// </summary>
    public static class ValidationRulesCollection
    {
        public static List<ValidationRuleBase> SimpleValidationRules { get; set; } = new List<ValidationRuleBase>();

        public static List<ValidationRuleBase> RegexValidationRules { get; set; } = new List<ValidationRuleBase>();

        public static List<ValidationRuleBase> ListValidationRules { get; set; } = new List<ValidationRuleBase>();

        public static List<ValidationRuleBase> LookupValidationRules { get; set; } = new List<ValidationRuleBase>();

        public static List<ValidationRuleBase> DateValidationRules { get; set; } = new List<ValidationRuleBase>();

        public static List<ValidationRuleBase> FunctionValidationRules { get; set; } = new List<ValidationRuleBase>();

        public static List<ValidationRuleBase> ScriptValidationRules { get; set; } = new List<ValidationRuleBase>();

        public static List<ValidationRuleBase> InvoiceValidationRules { get; set; } = new List<ValidationRuleBase>();

        /// <summary>
        /// The rules of every kind, in a new list.
        /// </summary>
        public static List<ValidationRuleBase> AllItems
        {
            get
            {
                return SimpleValidationRules.Concat(RegexValidationRules).Concat(ListValidationRules).Concat(LookupValidationRules)
                    .Concat(DateValidationRules).Concat(FunctionValidationRules).Concat(ScriptValidationRules).Concat(InvoiceValidationRules).ToList();
            }
        }

        /// <summary>
        /// The rules that check a single value: every kind but the invoice rules, which check
        /// several fields together.
        /// </summary>
        public static List<ValidationRuleBase> AllItemsSingle
        {
            get { return AllItems.Where(p => p.ValidationRuleType != ValidationRuleTypes.Invoice).ToList(); }
        }

        public static List<ValidationRuleBase> GetList(ValidationRuleTypes type)
        {
            switch (type)
            {
                case ValidationRuleTypes.Simple:
                    return SimpleValidationRules;
                case ValidationRuleTypes.Regex:
                    return RegexValidationRules;
                case ValidationRuleTypes.List:
                    return ListValidationRules;
                case ValidationRuleTypes.Lookup:
                    return LookupValidationRules;
                case ValidationRuleTypes.Date:
                    return DateValidationRules;
                case ValidationRuleTypes.Function:
                    return FunctionValidationRules;
                case ValidationRuleTypes.Script:
                    return ScriptValidationRules;
                default:
                    return InvoiceValidationRules;
            }
        }

        /// <summary>
        /// A copy of the rule with the id (through its XML), to edit without changing the rule.
        /// </summary>
        public static ValidationRuleBase LoadSettingsCopy(Guid id, List<ValidationRuleBase> items)
        {
            ValidationRuleBase item = items.First(p => p.Id.Equals(id));
            return (ValidationRuleBase)ValidationRuleBase.Create(item.ValidationRuleType).LoadFromXml(item.SaveToXml(new XmlDocument()), true);
        }

        /// <summary>
        /// Puts an edited rule in the place of the rule with its Id in items; saved as a new one
        /// (saveAs), it is added with a new Id.
        /// </summary>
        public static void SaveSettings(ISettingsObject settings, bool saveAs, IList items)
        {
            ValidationRuleBase item = (ValidationRuleBase)settings;
            if (saveAs)
            {
                item.Id = Guid.NewGuid();
                items.Add(item);
                return;
            }
            for (int i = 0; i < items.Count; i++)
            {
                if (((ValidationRuleBase)items[i]).Id.Equals(item.Id))
                    items[i] = item;
            }
        }

        public static XmlElement SaveToXml(XmlDocument xml)
        {
            XmlElement element = xml.CreateElement("ValidationRules");
            AllItems.ForEach(p => element.AppendChild(p.SaveToXml(xml)));
            return element;
        }

        /// <summary>
        /// Replaces the rules by those of the node (none without it).
        /// </summary>
        public static void LoadFromXml(XmlNode xnMain, bool optional)
        {
            foreach (ValidationRuleTypes type in Enum.GetValues<ValidationRuleTypes>().Distinct())
                GetList(type).Clear();
            if (xnMain == null)
                return;
            foreach (XmlNode xnRule in xnMain.SelectNodes("ValidationRule"))
            {
                ValidationRuleBase rule = ValidationRuleBase.Create((ValidationRuleTypes)int.Parse(xnRule.Attributes["Type"].Value, System.Globalization.CultureInfo.InvariantCulture));
                rule.LoadFromXml(xnRule, optional);
                GetList(rule.ValidationRuleType).Add(rule);
            }
        }
    }
}
