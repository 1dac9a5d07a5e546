namespace CECommon.Interfaces
{
    /// <summary>
    /// Order of the values a locator returns.
    /// </summary>
    public enum AlternativeSortTypes
    {
        Confidence,
        Position,
        Value
    }
}
