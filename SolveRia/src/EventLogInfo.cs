using System;

namespace SolveRia
{
    /// <summary>
    /// One entry of the Windows application event log written by a listed service.
    /// </summary>
    public class EventLogInfo
    {
        public DateTime TimeGenerated { get; set; }

        public string Source { get; set; }

        public string EntryType { get; set; }

        public string Message { get; set; }
    }
}
