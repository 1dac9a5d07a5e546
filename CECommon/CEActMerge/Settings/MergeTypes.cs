/*
 * Lists the ways documents can be merged. Each member carries a Description attribute that holds a
 * readable name for it.
 */
using System.ComponentModel;

namespace CEActMerge.Settings
{
    /// <summary>
    /// How documents are merged.
    /// </summary>
    public enum MergeTypes
    {
        [Description("No merging")]
        None,
        [Description("Merge all segments")]
        MergeAllSegments,
        [Description("Merge into the documents inserted")]
        MergeToDocumentsInserted
    }
}
