using System.Collections.Generic;

namespace CECommon.Structures
{
    /// <summary>
    /// One file of a workflow document with the recognition results made of it.
    /// </summary>
    public class Medium
    {
        public Medium()
        {
        }

        public Medium(string fullName)
        {
            FullName = fullName;
        }

        /// <summary>
        /// Path of the file.
        /// </summary>
        public string FullName { get; set; }

        /// <summary>
        /// The file of the medium: its path.
        /// </summary>
        public string FileName { get => FullName; set => FullName = value; }

        public List<OcrResult> OcrResults { get; set; } = new List<OcrResult>();

        /// <summary>
        /// True for a file the product made itself (e.g. a converted document).
        /// </summary>
        public bool IsGenerated { get; set; }
    }
}
