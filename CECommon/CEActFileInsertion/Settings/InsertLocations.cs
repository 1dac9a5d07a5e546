using System.ComponentModel;

namespace CEActFileInsertion.Settings
{
    /// <summary>
    /// Where the inserted files go.
    /// </summary>
    public enum InsertLocations
    {
        [Description("Before the document")]
        Before,
        [Description("After the document")]
        After,
        [Description("Instead of the document")]
        Replace
    }
}
