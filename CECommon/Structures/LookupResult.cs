namespace CECommon.Structures
{
    /// <summary>
    /// The picked lookup row: each value keyed by its column's binding name.
    /// </summary>
    public class LookupResult
    {
        public Dictionary<string, string> Results { get; } = new Dictionary<string, string>();
    }
}
