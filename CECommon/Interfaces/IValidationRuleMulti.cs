namespace CECommon.Interfaces
{
    /// <summary>
    /// A validation rule over more than one field. Members come with the parts that use them.
    /// </summary>
    public interface IValidationRuleMulti
    {
    }
}
