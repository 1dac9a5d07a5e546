using System;
using CECommon.Settings;

namespace CEActMerge.Settings
{
    /// <summary>
    /// A merge profile: how the documents of a batch are merged into documents of a
    /// document type.
    /// </summary>
    [Serializable]
    public class MergeSettings : SettingsProfile
    {
        public MergeTypes MergeType { get; set; }

        /// <summary>
        /// Documents merged into one.
        /// </summary>
        public int MergeCount { get; set; }

        /// <summary>
        /// A last document with fewer than MergeCount documents is merged too.
        /// </summary>
        public bool AllowMergeCountMismatch { get; set; }

        /// <summary>
        /// The media of the merged documents become one medium.
        /// </summary>
        public bool MergeMedia { get; set; }

        /// <summary>
        /// Only documents of the same parent are merged.
        /// </summary>
        public bool RestrictToParent { get; set; }

        /// <summary>
        /// The document type of the merged documents.
        /// </summary>
        public string DocumentTypeName { get; set; }
    }
}
