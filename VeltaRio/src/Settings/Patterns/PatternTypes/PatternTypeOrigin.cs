using System;

namespace VeltaRio.Settings.Patterns.PatternTypes
{
    /// <summary>
    /// Where a document must come from.
    /// </summary>
    [Serializable]
    public class PatternTypeOrigin : PatternTypeSimple
    {
        public OriginTypes OriginType { get; set; }
    }
}
