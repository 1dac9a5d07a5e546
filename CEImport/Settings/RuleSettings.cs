using System;
using System.IO;
using System.Xml;
using System.Xml.Serialization;
using CECommon;
using CECommon.Settings;

namespace CEImport.Settings
{
    /// <summary>
    /// A rule profile: a named condition (its pattern tree) on the files or mails of an account.
    /// </summary>
    [Serializable]
    public class RuleSettings : SettingsProfile
    {
        public RuleSettings()
        {
            Pattern = new RulePattern(RuleApplication);
            Pattern.SetMatchLogic(VeltaRio.Settings.MatchLogic.AND);
        }

        public string Description { get; set; }

        public bool Enabled { get; set; } = true;

        public Applications RuleApplication { get; set; }

        public RulePattern Pattern { get; set; }

        public XmlElement SaveToXml(XmlDocument xml)
        {
            Pattern.StoreItems();
            try
            {
                using (var writer = new StringWriter())
                {
                    CreateSerializer().Serialize(writer, this);
                    XmlDocument rule = new XmlDocument();
                    rule.LoadXml(writer.ToString());
                    return (XmlElement)xml.ImportNode(rule.DocumentElement, true);
                }
            }
            finally
            {
                Pattern.UnStoreItems();
            }
        }

        /// <summary>
        /// The rule saved by SaveToXml, its locators found again among the loaded ones.
        /// </summary>
        public static RuleSettings LoadFromXml(XmlNode xnMain)
        {
            using (var reader = new XmlNodeReader(xnMain))
            {
                var rule = (RuleSettings)CreateSerializer().Deserialize(reader);
                rule.Pattern.UnStoreItems();
                return rule;
            }
        }

        private static XmlSerializer CreateSerializer()
        {
            return new XmlSerializer(typeof(RuleSettings), new XmlAttributeOverrides(), RulePattern.PatternTypes, new XmlRootAttribute("Rule"), null);
        }
    }
}
