using System.ComponentModel;

namespace CEActZoneSelection.Settings
{
    /// <summary>
    /// How zones of different fields may overlap.
    /// </summary>
    public enum ZoneOverlapRestrictionLevels
    {
        [Description("Allowed")]
        None,
        [Description("Warn")]
        Warning,
        [Description("Not allowed")]
        Block
    }
}
