using System;
using CECommon.Interfaces;

namespace CEActValidation.Settings
{
    /// <summary>
    /// A formatter of field values (the classification and locator settings keep one).
    /// </summary>
    [Serializable]
    public class FieldFormatterBase : IFieldFormatter
    {
        public Guid Id { get; set; } = Guid.NewGuid();

        public string Name { get; set; }
    }
}
