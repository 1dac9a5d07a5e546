/*
 * A profile's list of files that are always inserted as they are, whatever the document holds.
 */
using System;
using System.Collections.Generic;
using CECommon.Settings;

namespace CEActFileInsertion.Settings
{
    /// <summary>
    /// Fixed files inserted.
    /// </summary>
    [Serializable]
    public class FileInsertionTypeFixed : ActivityProcessType
    {
        public List<string> Files { get; set; } = new List<string>();
    }
}
