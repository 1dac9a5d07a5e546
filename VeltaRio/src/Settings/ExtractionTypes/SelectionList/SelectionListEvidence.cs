namespace VeltaRio.Settings.ExtractionTypes.SelectionList
{
    /// <summary>
    /// A signal match that added to (or, when negative, took from) a candidate's score.
    /// </summary>
    public sealed class SelectionListEvidence
    {
        public string SignalId { get; set; }

        public string Channel { get; set; }

        public string Group { get; set; }

        public bool Negative { get; set; }

        public double Contribution { get; set; }
    }
}
