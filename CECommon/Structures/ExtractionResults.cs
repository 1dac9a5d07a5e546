using System.Collections.Generic;
using CECommon.Interfaces;

namespace CECommon.Structures
{
    /// <summary>
    /// The extraction results of a document or batch. Members come with the parts that use them.
    /// </summary>
    public class ExtractionResults
    {
        public List<IExtractionResult> Results { get; set; } = new List<IExtractionResult>();
    }
}
