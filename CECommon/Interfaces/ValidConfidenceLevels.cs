namespace CECommon.Interfaces
{
    /// <summary>
    /// The confidence a value needs to count as valid.
    /// </summary>
    public enum ValidConfidenceLevels
    {
        Low,
        Medium,
        High
    }
}
