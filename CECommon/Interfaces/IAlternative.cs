using CECommon.Structures;

namespace CECommon.Interfaces
{
    /// <summary>
    /// One value a locator found, with the line it was found on.
    /// </summary>
    public interface IAlternative
    {
        string Value { get; set; }

        OcrLine Line { get; }

        int PageIndex { get; }

        int Confidence { get; }

        string FileNameFull { get; set; }

        /// <summary>
        /// The name of what the value was found as (a field), for display.
        /// </summary>
        string DescriptionValue { get; set; }
    }
}
