using System;
using CECommon.Settings;

namespace CEActFileInsertion.Settings
{
    /// <summary>
    /// Duplicates of the documents of a document type ("--" for all) are inserted.
    /// </summary>
    [Serializable]
    public class FileInsertionTypeDuplicate : ActivityProcessType
    {
        public string DocumentTypeName { get; set; } = "--";

        public bool RemoveOriginalDoc { get; set; }
    }
}
