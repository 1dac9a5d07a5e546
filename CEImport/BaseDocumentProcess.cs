using System.Collections.Generic;
using CECommon.Interfaces;
using CECommon.Structures;
using CEImport.ComponentProcess;
using CEImport.Data;

namespace CEImport
{
    /// <summary>
    /// The processing of one imported document set. Members come with the parts that use them.
    /// </summary>
    public class BaseDocumentProcess : IDocumentProcess
    {
        public BaseDocumentProcess()
        {
        }

        public BaseDocumentProcess(int processId, Processes entityProcess)
        {
            ProcessId = processId;
            EntityProcess = entityProcess;
        }

        /// <summary>
        /// The documents of the batch.
        /// </summary>
        public List<WorkflowDocument> Attachments { get; set; } = new List<WorkflowDocument>();

        public List<DocumentType> CurrentAssignedDocumentTypes { get; set; } = new List<DocumentType>();

        /// <summary>
        /// The documents as first imported, the configuration the process runs under and its
        /// cancellation.
        /// </summary>
        public List<WorkflowDocument> OriginalImportedFiles { get; set; } = new List<WorkflowDocument>();

        public Guid ConfigId { get; set; }

        public CancellationToken Ct { get; set; }

        public ImportInfo Info { get; set; }

        public int ProcessId { get; set; }

        /// <summary>
        /// The process's database record; null until it is stored.
        /// </summary>
        public Processes EntityProcess { get; set; }

        public List<ProcessException> Exceptions { get; } = new List<ProcessException>();

        public void AddException(ProcessException exception)
        {
            Exceptions.Add(exception);
        }
    }
}
