using System.Collections.Generic;
using CECommon.Interfaces;

namespace CECommon.Structures
{
    /// <summary>
    /// The field values an extraction gave a document.
    /// </summary>
    public class ExtractionResults
    {
        public List<IExtractionResult> Results { get; set; } = new List<IExtractionResult>();
    }
}
