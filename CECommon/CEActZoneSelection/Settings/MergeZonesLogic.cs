using System.ComponentModel;

namespace CEActZoneSelection.Settings
{
    /// <summary>
    /// How zones selected next to each other are merged.
    /// </summary>
    public enum MergeZonesLogic
    {
        [Description("Horizontally")]
        Horizontal,
        [Description("Vertically")]
        Vertical,
        [Description("All directions")]
        All
    }
}
