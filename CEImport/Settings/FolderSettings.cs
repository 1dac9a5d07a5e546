using System.Xml;
using CECommon;

namespace CEImport.Settings
{
    /// <summary>
    /// The folders of a configuration. Members come with the parts that use them.
    /// </summary>
    public class FolderSettings
    {
        /// <summary>
        /// The working folder imports and tests write their files to.
        /// </summary>
        public string TempFolder { get; set; }

        public void LoadFromXml(XmlNode xnMain, bool optional)
        {
            TempFolder = SettingsLoader.LoadString(xnMain, "TempFolder", optional);
        }

        public XmlElement SaveToXml(XmlDocument xml)
        {
            XmlElement element = xml.CreateElement("FolderSettings");
            SettingsLoader.SaveString(element, "TempFolder", TempFolder);
            return element;
        }
    }
}
