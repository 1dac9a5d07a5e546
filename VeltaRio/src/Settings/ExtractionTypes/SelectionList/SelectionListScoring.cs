namespace VeltaRio.Settings.ExtractionTypes.SelectionList
{
    /// <summary>
    /// Thresholds of the decision. A score is raw / (raw + ScoreNormalization); a best candidate at
    /// or above AutoMatchThreshold, with a margin over the second of at least MinimumMargin and at
    /// least MinimumDistinctSignals positive signals, is matched; at or above ReviewThreshold it
    /// goes to review.
    /// </summary>
    public sealed class SelectionListScoring
    {
        public double AutoMatchThreshold { get; set; } = 0.75;

        public double ReviewThreshold { get; set; } = 0.5;

        public double MinimumMargin { get; set; } = 0.2;

        public int MinimumDistinctSignals { get; set; } = 2;

        public double ScoreNormalization { get; set; } = 3;

        /// <summary>
        /// Weight of a match per channel (filename, path, metadata, page1, page2, page3,
        /// remaining); 1 for a channel not listed.
        /// </summary>
        public Dictionary<string, double> ChannelWeights { get; set; } = new();
    }
}
