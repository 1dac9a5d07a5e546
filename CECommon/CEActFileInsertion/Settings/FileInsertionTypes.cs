using System.ComponentModel;

namespace CEActFileInsertion.Settings
{
    /// <summary>
    /// Which files are inserted: fixed files, the file a field names, or duplicates of the
    /// documents.
    /// </summary>
    public enum FileInsertionTypes
    {
        [Description("Fixed files")]
        FIXED,
        [Description("File named by a field")]
        FIELD,
        [Description("Duplicate documents")]
        DUPLICATE
    }
}
