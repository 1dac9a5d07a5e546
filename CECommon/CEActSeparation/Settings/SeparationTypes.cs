using System.ComponentModel;

namespace CEActSeparation.Settings
{
    /// <summary>
    /// Where a document is separated: on pages a locator finds, every Step pages, or on the
    /// pages listed.
    /// </summary>
    public enum SeparationTypes
    {
        [Description("On a locator")]
        Locator,
        [Description("Every number of pages")]
        Step,
        [Description("On pages listed")]
        PageIndices
    }
}
