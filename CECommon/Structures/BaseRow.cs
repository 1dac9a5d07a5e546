namespace CECommon.Structures
{
    /// <summary>
    /// One row of the lookup grid: one value per column, in column order.
    /// </summary>
    public abstract class BaseRow
    {
        public List<string> Results { get; set; } = new List<string>();
    }
}
