using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Globalization;
using System.Linq;
using System.Reflection;
using System.Xml;
using System.Xml.Serialization;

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
        /// Writes an object as an element carrying its type: a value as text, a list as Item
        /// elements, an object as one child element per public read/write property (not
        /// [XmlIgnore]); null values are left out.
        /// </summary>
        public static XmlElement SaveObject(XmlDocument xml, string name, object value)
        {
            XmlElement element = xml.CreateElement(name);
            Type type = value.GetType();
            if (IsValue(type))
            {
                element.InnerText = TypeDescriptor.GetConverter(type).ConvertToInvariantString(value);
                return element;
            }
            element.SetAttribute("Type", type.FullName + ", " + type.Assembly.GetName().Name);
            if (value is IEnumerable list)
            {
                foreach (object item in list)
                    if (item != null)
                        element.AppendChild(SaveObject(xml, "Item", item));
                return element;
            }
            if (type.IsGenericType && type.GetGenericTypeDefinition() == typeof(KeyValuePair<,>))
            {
                foreach (string member in new[] { "Key", "Value" })
                    if (type.GetProperty(member).GetValue(value) is object part)
                        element.AppendChild(SaveObject(xml, member, part));
                return element;
            }
            foreach (PropertyInfo property in SavedProperties(type))
                if (property.GetValue(value) is object propertyValue)
                    element.AppendChild(SaveObject(xml, property.Name, propertyValue));
            return element;
        }

        /// <summary>
        /// Reads an element written by SaveObject as the type it carries, else as the given type;
        /// into the object given, when there is one. A property without its element keeps its
        /// value (a type without a parameterless constructor starts from none).
        /// </summary>
        public static object LoadObject(XmlNode node, Type type, object target = null)
        {
            string typeName = (node as XmlElement)?.GetAttribute("Type");
            if (!string.IsNullOrEmpty(typeName))
                type = Type.GetType(typeName, true);
            if (IsValue(type))
                return TypeDescriptor.GetConverter(type).ConvertFromInvariantString(node.InnerText);
            if (type.IsGenericType && type.GetGenericTypeDefinition() == typeof(KeyValuePair<,>))
            {
                Type[] parts = type.GetGenericArguments();
                return Activator.CreateInstance(type, LoadPart(node, "Key", parts[0]), LoadPart(node, "Value", parts[1]));
            }
            if (type.IsArray)
            {
                IList items = (IList)LoadObject(node, typeof(List<>).MakeGenericType(type.GetElementType()));
                Array array = Array.CreateInstance(type.GetElementType(), items.Count);
                items.CopyTo(array, 0);
                return array;
            }
            if (type.IsInterface && type.IsGenericType)
                type = typeof(List<>).MakeGenericType(type.GetGenericArguments());
            object value = target ?? (type.GetConstructor(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, Type.EmptyTypes) != null
                ? Activator.CreateInstance(type, true)
                : System.Runtime.CompilerServices.RuntimeHelpers.GetUninitializedObject(type));
            if (value is IList list)
            {
                Type itemType = type.IsGenericType ? type.GetGenericArguments()[0] : typeof(object);
                foreach (XmlNode item in node.SelectNodes("Item"))
                    list.Add(LoadObject(item, itemType));
                return value;
            }
            foreach (PropertyInfo property in SavedProperties(type))
            {
                XmlNode child = node.SelectSingleNode(property.Name);
                if (child != null)
                    property.SetValue(value, LoadObject(child, property.PropertyType));
            }
            return value;
        }

        private static object LoadPart(XmlNode node, string name, Type type)
        {
            XmlNode child = node.SelectSingleNode(name);
            return child == null ? null : LoadObject(child, type);
        }

        internal static bool IsValue(Type type)
        {
            type = Nullable.GetUnderlyingType(type) ?? type;
            return type.IsPrimitive || type.IsEnum || type == typeof(string) || type == typeof(Guid) || type == typeof(decimal) || type == typeof(DateTime) || type == typeof(TimeSpan);
        }

        private static IEnumerable<PropertyInfo> SavedProperties(Type type)
        {
            return type.GetProperties(BindingFlags.Public | BindingFlags.Instance)
                .Where(p => p.CanRead && p.CanWrite && p.GetSetMethod() != null && p.GetIndexParameters().Length == 0 && !p.IsDefined(typeof(XmlIgnoreAttribute), true));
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
