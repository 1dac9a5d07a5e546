using System.ComponentModel;

namespace CEActZoneRemoval.Settings
{
    /// <summary>
    /// What is done with the zones of the fields removed: nothing, or they are filled out.
    /// </summary>
    public enum ZoneRemovalModes
    {
        [Description("None")]
        None,
        [Description("Fill out")]
        FillOut
    }
}
