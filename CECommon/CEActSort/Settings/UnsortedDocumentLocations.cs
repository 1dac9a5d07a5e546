using System.ComponentModel;

namespace CEActSort.Settings
{
    /// <summary>
    /// Where documents without sort values go.
    /// </summary>
    public enum UnsortedDocumentLocations
    {
        [Description("At the end")]
        End,
        [Description("At the start")]
        Start
    }
}
