namespace CECommon.Interfaces
{
    /// <summary>
    /// A rule that field values are checked with.
    /// </summary>
    public interface IValidationRule
    {
        string Name { get; }

        ValidationRuleTypes ValidationRuleType { get; }
    }
}
