using System.ComponentModel;

namespace CEActRemoval.Settings
{
    /// <summary>
    /// Which pages are removed.
    /// </summary>
    public enum RemovalPageTypes
    {
        [Description("Blank pages")]
        Blank,
        [Description("Separator sheets")]
        Separator
    }
}
