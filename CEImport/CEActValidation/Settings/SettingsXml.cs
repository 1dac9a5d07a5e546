/*
 * Serializes settings objects by reflection. Save and Load walk the same property set from
 * Properties, so each written element maps back to a settable property. Simple values become one
 * text element named after the property. Lists become an element with one Item child per entry,
 * recursing into Save and Load for class items. Load fills an existing object, so properties
 * without an element keep their current values.
 */
using System.Collections;
using System.Globalization;
using System.Reflection;
using System.Xml;

namespace CEActValidation.Settings
{
    /// <summary>
    /// Writes and reads the settable public properties of a settings object as child elements:
    /// strings, numbers, booleans, Guids and enums as their invariant text, lists of those or of
    /// plain classes as Item elements. Other properties (references to other settings objects)
    /// are left to the object itself.
    /// </summary>
    public static class SettingsXml
    {
        public static XmlElement Save(object source, XmlDocument xml, string name)
        {
            XmlElement element = xml.CreateElement(name);
            foreach (PropertyInfo property in Properties(source.GetType()))
            {
                object value = property.GetValue(source);
                // No element is written for a null value, so on Load the property keeps its
                // initial value instead of becoming null.
                if (value == null)
                    continue;
                if (IsSimple(property.PropertyType))
                {
                    AddText(element, property.Name, value);
                }
                else
                {
                    XmlElement list = xml.CreateElement(property.Name);
                    // Properties admits only List<T> besides simple types, so the single generic
                    // argument is the item type.
                    Type itemType = property.PropertyType.GetGenericArguments()[0];
                    foreach (object item in (IList)value)
                    {
                        if (IsSimple(itemType))
                            AddText(list, "Item", item);
                        else
                            list.AppendChild(Save(item, xml, "Item"));
                    }
                    element.AppendChild(list);
                }
            }
            return element;
        }

        public static void Load(object target, XmlNode node)
        {
            foreach (PropertyInfo property in Properties(target.GetType()))
            {
                // Element names must equal property names exactly; a missing element leaves the
                // property untouched.
                XmlNode child = node.SelectSingleNode(property.Name);
                if (child == null)
                    continue;
                if (IsSimple(property.PropertyType))
                {
                    property.SetValue(target, Parse(property.PropertyType, child.InnerText));
                }
                else
                {
                    Type itemType = property.PropertyType.GetGenericArguments()[0];
                    // A new list replaces the initial one, so loaded entries are never appended to
                    // entries set by the constructor.
                    IList list = (IList)Activator.CreateInstance(property.PropertyType);
                    foreach (XmlNode item in child.SelectNodes("Item"))
                    {
                        if (IsSimple(itemType))
                        {
                            list.Add(Parse(itemType, item.InnerText));
                        }
                        else
                        {
                            // Properties has already checked that the item type has a
                            // parameterless constructor.
                            object value = Activator.CreateInstance(itemType);
                            Load(value, item);
                            list.Add(value);
                        }
                    }
                    property.SetValue(target, list);
                }
            }
        }

        private static IEnumerable<PropertyInfo> Properties(Type type)
        {
            // GetSetMethod() returns only a public setter, so properties with private setters are
            // excluded. Lists of abstract item types, or of item types without a parameterless
            // constructor, are also excluded because Load could not create their items.
            return type.GetProperties(BindingFlags.Public | BindingFlags.Instance)
                .Where(p => p.CanRead && p.CanWrite && p.GetIndexParameters().Length == 0 && p.GetSetMethod() != null)
                .Where(p => IsSimple(p.PropertyType) || (p.PropertyType.IsGenericType && p.PropertyType.GetGenericTypeDefinition() == typeof(List<>)
                    && (IsSimple(p.PropertyType.GetGenericArguments()[0]) || (p.PropertyType.GetGenericArguments()[0].IsClass && !p.PropertyType.GetGenericArguments()[0].IsAbstract
                        && p.PropertyType.GetGenericArguments()[0].GetConstructor(Type.EmptyTypes) != null))));
        }

        private static bool IsSimple(Type type)
        {
            // bool and char are primitive, so Convert.ChangeType reads their text back.
            return type.IsEnum || type.IsPrimitive || type == typeof(string) || type == typeof(decimal) || type == typeof(Guid) || type == typeof(DateTime);
        }

        private static void AddText(XmlElement parent, string name, object value)
        {
            XmlElement element = parent.OwnerDocument.CreateElement(name);
            // The invariant culture makes the text independent of the machine: 1.5 is written
            // "1.5", never "1,5".
            element.InnerText = Convert.ToString(value, CultureInfo.InvariantCulture);
            parent.AppendChild(element);
        }

        private static object Parse(Type type, string text)
        {
            // Convert.ToString writes an enum's name; Enum.Parse reads it back case-sensitively
            // and also accepts numeric text.
            if (type.IsEnum)
                return Enum.Parse(type, text);
            if (type == typeof(Guid))
                return Guid.Parse(text);
            return Convert.ChangeType(text, type, CultureInfo.InvariantCulture);
        }
    }
}
