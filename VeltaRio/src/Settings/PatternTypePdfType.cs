using System;

namespace VeltaRio.Settings
{
    /// <summary>
    /// Counts the PDF documents of a kind and compares the count with Count.
    /// </summary>
    [Serializable]
    public class PatternTypePdfType : PatternTypeSimple
    {
        public PatternTypePdfTypes PdfType { get; set; }

        public CompareLogic CompareLogic { get; set; }

        public int Count { get; set; }
    }
}
