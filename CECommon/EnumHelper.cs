using System.ComponentModel;
using System.Reflection;

namespace CECommon
{
    /// <summary>
    /// Lists enum values for selection lists and menus.
    /// </summary>
    public static class EnumHelper
    {
        /// <summary>
        /// One pair per value (a value spelled two ways once) in declaration order: Key is the value's name, Value its description
        /// (the name when it has no Description attribute).
        /// </summary>
        public static List<KeyValuePair<string, string>> GetAllValuesAndDescriptions<T>() where T : struct
        {
            return Enum.GetValues(typeof(T)).Cast<Enum>().Distinct()
                .Select(value => new KeyValuePair<string, string>(value.ToString(), Description(value)))
                .ToList();
        }

        /// <summary>
        /// As above, without the excluded values.
        /// </summary>
        public static List<KeyValuePair<string, string>> GetAllValuesAndDescriptions<T>(List<Enum> excluded) where T : struct
        {
            return GetAllValuesAndDescriptions<T>().Where(p => !excluded.Any(e => e.ToString().Equals(p.Key))).ToList();
        }

        /// <summary>
        /// The text of the value's Description attribute, or its name.
        /// </summary>
        public static string Description(Enum value)
        {
            FieldInfo field = value.GetType().GetField(value.ToString());
            return field?.GetCustomAttribute<DescriptionAttribute>()?.Description ?? value.ToString();
        }
    }
}
