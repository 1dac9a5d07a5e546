namespace CECommon.Structures
{
    /// <summary>
    /// A value found by a locator: its text, the line it stands on (whose page it is on), the
    /// anchors it matched and its confidence.
    /// </summary>
    public class Alternative : Interfaces.IAlternative
    {
        public string Value { get; set; }

        public OcrLine Line { get; set; }

        public int PageIndex => Line?.PageIndex ?? 0;

        public int PageIndexViewer => PageIndex;

        public string FileName => System.IO.Path.GetFileName(FileNameFull);

        public double OmrFillPerc { get; set; }

        public bool IsValidationValid { get; set; } = true;

        public bool IsValidationZoneInvalid { get; set; }

        public bool IsValidationAlwaysValid { get; set; }

        public bool IsValidationConfirmed { get; set; }

        public int MediaIndex { get; set; }

        public int Confidence { get; set; }

        public string FileNameFull { get; set; }

        public WorkflowDocument Document { get; set; }

        public string DescriptionValue { get; set; }

        /// <summary>
        /// The anchor this alternative is a match of, when it is one.
        /// </summary>
        public LocatorAnchor Anchor { get; set; }

        /// <summary>
        /// The anchors the value matched, separated by " | ".
        /// </summary>
        public string MatchedAnchorsString { get; set; }
    }
}
