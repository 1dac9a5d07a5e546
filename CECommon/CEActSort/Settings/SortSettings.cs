using System;
using System.Collections.Generic;
using CECommon.Settings;

namespace CEActSort.Settings
{
    /// <summary>
    /// A sorting profile: the keys documents are sorted by.
    /// </summary>
    [Serializable]
    public class SortSettings : SettingsProfile
    {
        public List<SortField> SortFields { get; set; } = new List<SortField>();

        /// <summary>
        /// Documents are sorted within their parent only.
        /// </summary>
        public bool IsSortInParent { get; set; }

        public int ParentSortLevel { get; set; }

        public UnsortedDocumentLocations UnsortedDocumentLocation { get; set; }
    }
}
