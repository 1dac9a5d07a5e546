using System.Collections.Generic;

namespace CECommon.Structures
{
    /// <summary>
    /// One file of a workflow document with the recognition results made of it.
    /// </summary>
    public class Medium
    {
        /// <summary>
        /// Path of the medium's file.
        /// </summary>
        public string FileName { get; set; }

        public List<OcrResult> OcrResults { get; set; } = new List<OcrResult>();

        /// <summary>
        /// True for a file the product made itself (e.g. a converted document).
        /// </summary>
        public bool IsGenerated { get; set; }
    }
}
