using CECommon.Structures;

namespace CECommon.Interfaces
{
    /// <summary>
    /// A regular expression a locator searches text with.
    /// </summary>
    public interface IExtractionPattern
    {
        string SearchPattern { get; }

        bool Enabled { get; }

        bool IgnoreCase { get; }

        /// <summary>
        /// Characters left out of the text before it is matched.
        /// </summary>
        string IgnoreChars { get; }

        bool IgnoreSpaces { get; }

        /// <summary>
        /// Weight a match of this pattern starts with.
        /// </summary>
        int Weight { get; }

        /// <summary>
        /// The anchor the pattern was made for, if any; its matches report it.
        /// </summary>
        LocatorAnchor Anchor { get; }
    }
}
