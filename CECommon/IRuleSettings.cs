namespace CECommon
{
    /// <summary>
    /// Settings of a rule.
    /// </summary>
    public interface IRuleSettings
    {
    }
}
