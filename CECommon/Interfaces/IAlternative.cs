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
    }
}
