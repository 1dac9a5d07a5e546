namespace CECommon.Interfaces
{
    /// <summary>
    /// A field of a validation rule (a column of a lookup) whose value is taken.
    /// </summary>
    public interface IValidationRuleField
    {
    }
}
