using System;
using CECommon.Settings;

namespace CEActBatchMerging.Settings
{
    /// <summary>
    /// A batch merging profile: batches are merged into batches of at most so many
    /// documents (0: no limit).
    /// </summary>
    [Serializable]
    public class BatchMergingSettings : SettingsProfile
    {
        public int MaxDocumentCount { get; set; }
    }
}
