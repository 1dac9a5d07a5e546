using CECommon.Structures;

namespace CECommon.Interfaces
{
    /// <summary>
    /// One value a locator found, with the line it was found on.
    /// </summary>
    public interface IAlternative
    {
        string Value { get; set; }

        OcrLine Line { get; set; }

        int PageIndex { get; }

        /// <summary>
        /// The page of the value as a viewer shows it.
        /// </summary>
        int PageIndexViewer { get; }

        int Confidence { get; set; }

        string FileName { get; }

        /// <summary>
        /// For a check box zone: how much of it is filled, percent.
        /// </summary>
        double OmrFillPerc { get; set; }

        /// <summary>
        /// Validation of the value: whether it passed, its zone failed, it passes whatever it
        /// holds, a person confirmed it.
        /// </summary>
        bool IsValidationValid { get; set; }

        bool IsValidationZoneInvalid { get; set; }

        bool IsValidationAlwaysValid { get; set; }

        bool IsValidationConfirmed { get; set; }

        string FileNameFull { get; set; }

        /// <summary>
        /// The document the value was found in.
        /// </summary>
        WorkflowDocument Document { get; set; }

        /// <summary>
        /// The name of what the value was found as (a field), for display.
        /// </summary>
        string DescriptionValue { get; set; }
    }
}
