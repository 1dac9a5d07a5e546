using System;

namespace VeltaRio.Settings
{
    /// <summary>
    /// Matches objects received (files: last written) after DateAfter and before DateBefore.
    /// </summary>
    [Serializable]
    public class PatternTypePeriod : PatternTypeSimple
    {
        public DateTime DateAfter { get; set; } = DateTime.MinValue;

        public DateTime DateBefore { get; set; } = DateTime.MaxValue;
    }
}
