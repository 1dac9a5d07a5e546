using System;
using CECommon.Settings;

namespace CEActBatchSplitting.Settings
{
    /// <summary>
    /// A batch splitting profile: batches are split into batches of at most so many
    /// documents or pages.
    /// </summary>
    [Serializable]
    public class BatchSplittingSettings : SettingsProfile
    {
        public BatchSplitTypes BatchSplitType { get; set; }

        public int MaxDocumentCount { get; set; }

        public int MaxPageCount { get; set; }
    }
}
