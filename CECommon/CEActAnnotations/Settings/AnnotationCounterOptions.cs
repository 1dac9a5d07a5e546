using System.ComponentModel;

namespace CEActAnnotations.Settings
{
    /// <summary>
    /// When the counter of the counter file goes up: not at all, once a document, or once a page
    /// printed on.
    /// </summary>
    public enum AnnotationCounterOptions
    {
        [Description("No counter")]
        None,
        [Description("Per document")]
        PerDocument,
        [Description("Per page")]
        PerPage
    }
}
