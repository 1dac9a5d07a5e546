using System.ComponentModel;

namespace CEActAnnotations.Settings
{
    /// <summary>
    /// The corner of the page an annotation is placed from.
    /// </summary>
    public enum DocumentLocations
    {
        [Description("Top left")]
        TopLeft,
        [Description("Top right")]
        TopRight,
        [Description("Bottom left")]
        BottomLeft,
        [Description("Bottom right")]
        BottomRight
    }
}
