using System;
using System.Xml;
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

        /// <summary>
        /// The rule as a "Profile" element; its patterns keep their locators as ids there, and
        /// find them again when the configuration has loaded its locators (UnStoreItems).
        /// </summary>
        public override XmlElement SaveToXml(XmlDocument xml)
        {
            Pattern.StoreItems();
            try
            {
                return base.SaveToXml(xml);
            }
            finally
            {
                Pattern.UnStoreItems();
            }
        }

        public override void StoreItems()
        {
            Pattern.StoreItems();
        }

        public override void UnStoreItems()
        {
            Pattern.UnStoreItems();
        }
    }
}
