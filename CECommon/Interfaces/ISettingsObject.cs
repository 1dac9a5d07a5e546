using System.Xml;

namespace CECommon.Interfaces
{
    /// <summary>
    /// An object of the settings tree that a view model edits and that is saved to and loaded from
    /// XML. Members come with the parts that use them.
    /// </summary>
    public interface ISettingsObject
    {
        string Name { get; set; }

        XmlElement SaveToXml(XmlDocument xml);
    }
}
