using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;
using System.Xml;
using CECommon.Interfaces;

namespace CECommon
{
    /// <summary>
    /// Saves and loads the settings of a plain settings class that its own SaveToXml leaves out:
    /// every public read/write property of a simple type (text, number, flag, enum, id, date), of
    /// a settings class (as a child element) and every list of these, by property name.
    /// </summary>
    public static class SettingsXml
    {
        /// <summary>
        /// Adds to the element the settings of the object it does not hold yet; returns it.
        /// </summary>
        public static XmlElement Save(XmlDocument xml, XmlElement element, object settings)
        {
            foreach (PropertyInfo property in Properties(settings.GetType()).Where(p => element[p.Name] == null))
            {
                object value = property.GetValue(settings);
                if (value == null)
                    continue;
                XmlElement e = xml.CreateElement(property.Name);
                if (SettingsLoader.IsValue(property.PropertyType))
                    e.InnerText = Convert.ToString(value is Enum ? Convert.ToInt64(value) : value, CultureInfo.InvariantCulture);
                else if (value is IList list)
                    foreach (object item in list)
                    {
                        XmlElement xeItem = SettingsLoader.IsValue(item.GetType()) ? Text(xml, "Item", item) : Save(xml, xml.CreateElement("Item"), item);
                        xeItem.SetAttribute("Type", item.GetType().AssemblyQualifiedName);
                        e.AppendChild(xeItem);
                    }
                else
                {
                    Save(xml, e, value);
                    e.SetAttribute("Type", value.GetType().AssemblyQualifiedName);
                }
                element.AppendChild(e);
            }
            return element;
        }

        /// <summary>
        /// Sets the settings of the object that the node holds; returns the object.
        /// </summary>
        public static object Load(XmlNode node, object settings)
        {
            foreach (PropertyInfo property in Properties(settings.GetType()))
            {
                XmlNode child = node[property.Name];
                if (child == null)
                    continue;
                if (SettingsLoader.IsValue(property.PropertyType))
                    property.SetValue(settings, Parse(child.InnerText, property.PropertyType));
                else if (typeof(IList).IsAssignableFrom(property.PropertyType))
                {
                    IList list = (IList)Activator.CreateInstance(property.PropertyType);
                    foreach (XmlElement xeItem in child.SelectNodes("Item"))
                    {
                        Type type = Type.GetType(xeItem.GetAttribute("Type"));
                        list.Add(SettingsLoader.IsValue(type) ? Parse(xeItem.InnerText, type) : Load(xeItem, Create(type)));
                    }
                    property.SetValue(settings, list);
                }
                else
                {
                    Type type = Type.GetType(((XmlElement)child).GetAttribute("Type")) ?? property.PropertyType;
                    object value = property.GetValue(settings);
                    property.SetValue(settings, Load(child, value?.GetType() == type ? value : Create(type)));
                }
            }
            return settings;
        }

        private static XmlElement Text(XmlDocument xml, string name, object value)
        {
            XmlElement e = xml.CreateElement(name);
            e.InnerText = Convert.ToString(value is Enum ? Convert.ToInt64(value) : value, CultureInfo.InvariantCulture);
            return e;
        }

        private static object Create(Type type)
        {
            ConstructorInfo ctor = type.GetConstructor(Type.EmptyTypes);
            return ctor != null ? ctor.Invoke(null) : Activator.CreateInstance(type, type.GetConstructors()[0].GetParameters().Select(p => p.ParameterType.IsValueType ? Activator.CreateInstance(p.ParameterType) : null).ToArray());
        }

        private static object Parse(string text, Type type)
        {
            type = Nullable.GetUnderlyingType(type) ?? type;
            if (type.IsEnum)
                return Enum.ToObject(type, long.Parse(text, CultureInfo.InvariantCulture));
            if (type == typeof(Guid))
                return Guid.Parse(text);
            if (type == typeof(TimeSpan))
                return TimeSpan.Parse(text, CultureInfo.InvariantCulture);
            return Convert.ChangeType(text, type, CultureInfo.InvariantCulture);
        }

        /// <summary>
        /// The properties saved: public, read/write, not indexers, of simple types, lists or
        /// settings classes (or interfaces); not results, nor objects saved by their id (a property
        /// X beside XId), settings objects of their own, or formatters and validation rules (kept
        /// in their own collections).
        /// </summary>
        private static IEnumerable<PropertyInfo> Properties(Type type)
        {
            return type.GetProperties(BindingFlags.Public | BindingFlags.Instance)
                .Where(p => p.CanRead && p.CanWrite && p.GetSetMethod() != null && p.GetIndexParameters().Length == 0)
                .Where(p => p.Name != "Results" && (SettingsLoader.IsValue(p.PropertyType) || type.GetProperty(p.Name + "Id") == null))
                .Where(p => SettingsLoader.IsValue(p.PropertyType)
                    || (typeof(IList).IsAssignableFrom(p.PropertyType) && !p.PropertyType.IsArray && p.PropertyType.IsGenericType)
                    || ((p.PropertyType.IsClass || p.PropertyType.IsInterface) && !typeof(ISettingsObject).IsAssignableFrom(p.PropertyType) && p.PropertyType.Namespace?.StartsWith("System") != true))
                .Where(p => !typeof(IFieldFormatter).IsAssignableFrom(p.PropertyType) && !typeof(IValidationRule).IsAssignableFrom(p.PropertyType) && p.PropertyType != typeof(IValidationRuleField));
        }
    }
}
