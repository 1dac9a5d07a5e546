using System.ComponentModel;

namespace CEActDuplicateRemoval.Settings
{
    /// <summary>
    /// What makes two documents duplicates.
    /// </summary>
    public enum DupRemovalTypes
    {
        [Description("Identical files")]
        IdenticalFiles,
        [Description("Identical text")]
        IdenticalText
    }
}
