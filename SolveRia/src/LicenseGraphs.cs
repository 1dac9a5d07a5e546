namespace SolveRia
{
    /// <summary>
    /// The licence volume charts: per period, per type, and usage against the available volume.
    /// </summary>
    public enum LicenseGraphs
    {
        Total,
        Type,
        Usage
    }
}
