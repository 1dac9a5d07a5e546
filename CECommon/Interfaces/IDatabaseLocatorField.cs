/*
 * Declares what a database locator keeps for each column: search and matching flags, weight,
 * group, formatter and validation rule.
 */
namespace CECommon.Interfaces
{
    /// <summary>
    /// A column of a database locator's database.
    /// </summary>
    public interface IDatabaseLocatorField : ILocatorField
    {
        /// <summary>
        /// Declared with new, so it hides the Name of ILocatorField.
        /// </summary>
        new string Name { get; set; }

        bool IsSearch { get; set; }

        bool IsWholeWord { get; set; }

        bool IsSingleLine { get; set; }

        bool IsReplaceValue { get; set; }

        double Weight { get; set; }

        int GroupIndex { get; set; }

        IFieldFormatter Formatter { get; set; }

        IValidationRule ValidationRule { get; set; }
    }
}
