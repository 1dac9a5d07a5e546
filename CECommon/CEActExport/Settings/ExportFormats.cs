using System.ComponentModel;

namespace CEActExport.Settings
{
    /// <summary>
    /// The format of the index file written beside each exported document.
    /// </summary>
    public enum ExportFormats
    {
        [Description("XML")]
        Xml,
        [Description("CSV")]
        Csv
    }
}
