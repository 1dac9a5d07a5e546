using System;

namespace CEActValidation.Settings.FieldFormatters
{
    /// <summary>
    /// A field formatter of plain replacements. Members come with the parts that use them.
    /// </summary>
    [Serializable]
    public class FieldFormatterSimple : FieldFormatterBase
    {
    }
}
