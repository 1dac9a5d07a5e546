using System.ComponentModel;

namespace CEActAnnotations.Settings
{
    /// <summary>
    /// One counter for all documents, or one per value of a field of the document.
    /// </summary>
    public enum CounterFileTypes
    {
        [Description("Single counter")]
        Single,
        [Description("Counter per field value")]
        PerFieldValue
    }
}
