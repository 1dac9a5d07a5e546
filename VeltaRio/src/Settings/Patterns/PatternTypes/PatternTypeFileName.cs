using System;

namespace VeltaRio.Settings.Patterns.PatternTypes
{
    /// <summary>
    /// A regular expression on the file name of a document.
    /// </summary>
    [Serializable]
    public class PatternTypeFileName : PatternTypeSimple
    {
        public string Pattern { get; set; }
    }
}
