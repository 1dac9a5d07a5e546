using System.ComponentModel;

namespace CEActAnnotations.Settings
{
    /// <summary>
    /// The pages of a document an annotation is printed on.
    /// </summary>
    public enum PageLocations
    {
        [Description("First page")]
        FirstPage,
        [Description("Last page")]
        LastPage,
        [Description("All pages")]
        AllPages
    }
}
