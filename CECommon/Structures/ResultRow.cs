namespace CECommon.Structures
{
    /// <summary>
    /// A row found by a lookup search.
    /// </summary>
    public class ResultRow : BaseRow
    {
    }
}
