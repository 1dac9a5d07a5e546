using System.Collections.Generic;

namespace CECommon.Structures
{
    /// <summary>
    /// One step of a structure log: the activity and profile that ran, the document tree after it
    /// and the batch's extraction results.
    /// </summary>
    public class StructureLogItem
    {
        public string ActivityName { get; set; }

        public string ProfileName { get; set; }

        public List<WorkflowDocument> Documents { get; set; } = new List<WorkflowDocument>();

        public ExtractionResults ExtractionResults { get; set; }
    }
}
