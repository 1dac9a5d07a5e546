using System;
using CECommon.Interfaces;

namespace CEActValidation.Settings.FieldFormatters
{
    /// <summary>
    /// A field formatter. Members come with the parts that use them.
    /// </summary>
    [Serializable]
    public abstract class FieldFormatterBase : IFieldFormatter, ISettingsObject
    {
        public string Name { get; set; }
    }
}
