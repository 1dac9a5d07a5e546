namespace CECommon.Interfaces
{
    /// <summary>
    /// A validation rule. Members come with the parts that use them.
    /// </summary>
    public interface IValidationRule
    {
        string Name { get; }

        ValidationRuleTypes ValidationRuleType { get; }
    }
}
