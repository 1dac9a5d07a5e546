/*
 * Each locator kind implements this; Execute searches the documents' text and returns its hits as
 * alternatives.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using CECommon.Structures;

namespace CECommon.Interfaces
{
    /// <summary>
    /// Finds values in documents.
    /// </summary>
    public interface ILocator
    {
        Guid Id { get; }

        string Name { get; }

        LocatorTypes LocatorType { get; }

        Region Region { get; set; }

        /// <summary>
        /// Defaults: ignorePageRestrictions and stopOnFirst off, fileCriteria the regex ".*" that
        /// matches any text, and no document process.
        /// </summary>
        List<IAlternative> Execute(List<string> targetText, List<WorkflowDocument> docs, int processId, IProgress<ProgressMessage> progress, CancellationToken ct, bool ignorePageRestrictions = false, string fileCriteria = ".*", IDocumentProcess docProcess = null, bool stopOnFirst = false);

        void StoreItems();

        void UnStoreItems();
    }
}
