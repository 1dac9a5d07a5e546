namespace CECommon.Interfaces
{
    /// <summary>
    /// A field of a validation rule that a validated field can be mapped to (e.g. a column of a
    /// lookup rule's database).
    /// </summary>
    public interface IValidationRuleField
    {
        string Name { get; }
    }
}
