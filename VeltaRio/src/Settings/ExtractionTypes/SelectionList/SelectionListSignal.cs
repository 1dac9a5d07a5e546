namespace VeltaRio.Settings.ExtractionTypes.SelectionList
{
    /// <summary>
    /// A text whose presence counts for (positive) or against (negative) a process.
    /// </summary>
    public sealed class SelectionListSignal
    {
        public string SignalId { get; set; }

        public string Value { get; set; }

        /// <summary>
        /// exactPhrase, tokenSet or regex.
        /// </summary>
        public string MatchMode { get; set; } = "exactPhrase";

        public double Weight { get; set; } = 1;

        /// <summary>
        /// Channels searched; empty means all.
        /// </summary>
        public List<string> Channels { get; set; } = new();

        public string Group { get; set; }

        public string Source { get; set; }
    }
}
