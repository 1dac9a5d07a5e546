using System.Collections.Generic;
using CEActValidation.Settings.FieldFormatters;

namespace CEActValidation.Settings
{
    /// <summary>
    /// The field formatters of the loaded configuration. Members come with the parts that use
    /// them.
    /// </summary>
    public static class FieldFormattersCollection
    {
        public static List<FieldFormatterBase> AllItems { get; set; } = new List<FieldFormatterBase>();
    }
}
