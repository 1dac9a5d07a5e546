using System;
using CECommon.Interfaces;
using CECommon.Structures;

namespace VeltaRio
{
    /// <summary>
    /// A regular expression a locator searches for, with how the text is matched.
    /// </summary>
    [Serializable]
    public class Pattern : IExtractionPattern
    {
        public Pattern(bool enabled)
        {
            Enabled = enabled;
        }

        public string SearchPattern { get; set; } = "";

        public bool Enabled { get; set; }

        public bool IgnoreCase { get; set; }

        public string IgnoreChars { get; set; }

        public bool IgnoreSpaces { get; set; }

        public int Weight { get; set; }

        public Guid DictionaryId { get; set; }

        public LocatorAnchor Anchor { get; set; }
    }
}
