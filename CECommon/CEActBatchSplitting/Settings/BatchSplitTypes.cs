using System.ComponentModel;

namespace CEActBatchSplitting.Settings
{
    /// <summary>
    /// What a batch is split on.
    /// </summary>
    public enum BatchSplitTypes
    {
        [Description("Document count")]
        DocumentCount,
        [Description("Page count")]
        PageCount
    }
}
