using System.Collections.Generic;

namespace CECommon.Structures
{
    /// <summary>
    /// A structure log (*.obl, JSON): the documents and extraction results after each activity of
    /// a process, in order.
    /// </summary>
    public class StructureLog
    {
        public List<StructureLogItem> Items { get; set; } = new List<StructureLogItem>();
    }
}
