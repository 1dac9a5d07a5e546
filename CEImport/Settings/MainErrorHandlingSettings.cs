using System;
using System.Xml;
using CECommon;

namespace CEImport.Settings
{
    /// <summary>
    /// How the configuration handles errors outside the workflows: the outgoing mail profile that
    /// reports them.
    /// </summary>
    public class MainErrorHandlingSettings
    {
        public Guid OutgoingMailSettingsErrorId { get; set; }

        public void LoadFromXml(XmlNode xnMain, bool optional)
        {
            OutgoingMailSettingsErrorId = SettingsLoader.LoadGuid(xnMain, "OutgoingMailSettingsErrorId", true);
        }

        public XmlElement SaveToXml(XmlDocument xml)
        {
            XmlElement element = xml.CreateElement("MainErrorHandlingSettings");
            SettingsLoader.SaveString(element, "OutgoingMailSettingsErrorId", OutgoingMailSettingsErrorId.ToString());
            return element;
        }
    }
}
