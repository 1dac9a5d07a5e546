using System;
using System.Globalization;
using System.Xml;

namespace CECommon
{
    /// <summary>
    /// Reads the child elements of a settings node. A missing element gives the type's default
    /// when it is optional and throws otherwise. SaveString writes them.
    /// </summary>
    public static class SettingsLoader
    {
        public static string LoadString(XmlNode node, string name, bool optional)
        {
            XmlNode child = node.SelectSingleNode(name);
            if (child == null && !optional)
                throw new Exception("Setting '" + name + "' missing in '" + node.Name + "'");
            return child?.InnerText;
        }

        public static int LoadInteger(XmlNode node, string name, bool optional)
        {
            string value = LoadString(node, name, optional);
            return string.IsNullOrWhiteSpace(value) ? 0 : int.Parse(value, CultureInfo.InvariantCulture);
        }

        public static Guid LoadGuid(XmlNode node, string name, bool optional)
        {
            string value = LoadString(node, name, optional);
            return string.IsNullOrWhiteSpace(value) ? Guid.Empty : Guid.Parse(value);
        }

        /// <summary>
        /// Appends the child element name with the value as its text (empty for null).
        /// </summary>
        public static void SaveString(XmlElement node, string name, string value)
        {
            XmlElement child = node.OwnerDocument.CreateElement(name);
            child.InnerText = value ?? "";
            node.AppendChild(child);
        }
    }
}
