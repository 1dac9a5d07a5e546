namespace CECommon.Interfaces
{
    /// <summary>
    /// How an extraction field's value is searched.
    /// </summary>
    public enum SearchTypes
    {
    }
}
